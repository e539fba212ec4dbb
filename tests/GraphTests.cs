using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.DirectX;
using Xunit;

namespace SpringEmbedders.Tests
{
    /// <summary>
    /// The rules under what a user does: the graph file, the geometries, the forces and the effect file,
    /// on the Graph that the main window makes.
    /// </summary>
    public class GraphTests
    {
        private static Graph.Node[] Nodes(Graph g)
        {
            return Viewer.Get<System.Collections.Generic.LinkedList<Graph.Node>>(g, "mNodes").ToArray();
        }

        private static Graph.Node Add(Graph g, float x, float y, string caption = "")
        {
            Graph.Node n = new Graph.Node(caption, g, x, y);
            g.addNode(n);
            return n;
        }

        private static Viewer SingleStepViewer()
        {
            Viewer v = new Viewer();
            v.Click(Viewer.Get<RadioButton>(v.Graph.Simulation, "rdSingle"));
            return v;
        }

        [Fact]
        public void SaveAndOpenKeepNodesCaptionsEdgesLayoutAndCoordinates()
        {
            using (Viewer v = new Viewer())
            {
                Graph g = v.Graph;
                string file = Path.GetTempFileName();
                g.Layout = Graph.LayoutType.Spheric;
                Graph.Node a = Add(g, 1, 2.25f, "first"), b = Add(g, 4.5f, 0.53f);
                g.addEdge(new Graph.Edge(a, b));
                g.save(file, true);
                v.Click(Viewer.Get<Button>(v.Edit, "btNew"));
                Assert.Equal(0, g.InfoViewer.NodeCount);
                g.Layout = Graph.LayoutType.Euclidean;

                g.open(file);
                Graph.Node[] n = Nodes(g);
                Assert.Equal(Graph.LayoutType.Spheric, g.Layout);
                Assert.Equal(new[] { "first", "" }, n.Select(x => x.caption));
                Assert.Equal(new[] { new Vector2(1, 2.25f), new Vector2(4.5f, 0.53f) }, n.Select(x => x.Position));
                Assert.Same(n[1], n[0].adjacency.Single().getOtherNode(n[0]));
                Assert.Equal(1, g.InfoViewer.EdgeCount);

                g.save(file, false);
                g.Layout = Graph.LayoutType.Hyperbolic;
                g.open(file);
                File.Delete(file);
                Assert.Equal(Graph.LayoutType.Hyperbolic, g.Layout);
                Assert.Equal(2, g.InfoViewer.NodeCount);
                Assert.All(Nodes(g), x => Assert.InRange(x.Position.Length(), 0, 0.99999f));
            }
        }

        [Fact]
        public void ChoosingAGeometryScattersTheNodesIntoIt()
        {
            using (Viewer v = new Viewer())
            {
                ComboBox geometry = Viewer.Get<ComboBox>(v.Edit, "cbLayout");
                for (int i = 0; i < 20; i++)
                    Add(v.Graph, 5, 5);
                geometry.SelectedIndex = (int)Graph.LayoutType.Spheric;
                Assert.Equal(Graph.LayoutType.Spheric, v.Graph.Layout);
                Assert.All(Nodes(v.Graph), n =>
                {
                    Assert.InRange(n.Position.X, 0, (float)(2 * Math.PI));
                    Assert.InRange(n.Position.Y, 0, (float)Math.PI);
                });
                geometry.SelectedIndex = (int)Graph.LayoutType.Hyperbolic;
                Assert.All(Nodes(v.Graph), n => Assert.InRange(n.Position.Length(), 0, 0.99999f));
                Assert.True(Nodes(v.Graph).Select(n => n.Position).Distinct().Count() > 1);
            }
        }

        /// <summary>
        /// In every geometry one step pushes two close nodes apart and pulls two far, linked nodes
        /// together, distances measured along the geometry.
        /// </summary>
        [Theory]
        [InlineData(Graph.LayoutType.Euclidean, -0.05f, 0, 0.05f, 0, -0.9f, 0, 0.9f, 0)]
        [InlineData(Graph.LayoutType.Spheric, 1, 1.5f, 1.1f, 1.5f, 0.5f, 1.57f, 2.5f, 1.57f)]
        [InlineData(Graph.LayoutType.Hyperbolic, -0.05f, 0, 0.05f, 0.01f, -0.8f, 0, 0.8f, 0.1f)]
        public void AStepSeparatesCloseNodesAndJoinsFarLinkedOnes(Graph.LayoutType layout,
            float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
        {
            using (Viewer v = SingleStepViewer())
            {
                Graph g = v.Graph;
                g.Layout = layout;
                Graph.Node a = Add(g, x1, y1), b = Add(g, x2, y2);
                float close = a.toTangent(b).Length();
                v.Key(Keys.Space);
                Assert.True(a.toTangent(b).Length() > close);

                g.clear();
                Graph.Node c = Add(g, x3, y3), d = Add(g, x4, y4);
                g.addEdge(new Graph.Edge(c, d));
                float far = c.toTangent(d).Length();
                v.Key(Keys.Space);
                Assert.True(c.toTangent(d).Length() < far);
            }
        }

        [Fact]
        public void AStepMovesANodeAtMostMaxDisplacementTimesMaxTimestep()
        {
            using (Viewer v = SingleStepViewer())
            {
                Graph.Node a = Add(v.Graph, 0, 0);
                Add(v.Graph, 0.01f, 0);
                v.Key(Keys.Space);
                float moved = a.Position.Length();
                Assert.Equal(v.Graph.Simulation.MaxDisp * v.Graph.Simulation.MaxTimestep, moved, 4);
            }
        }

        [Fact]
        public void AutoKOptFollowsTheNodeCountAndManualKOptStays()
        {
            using (Viewer v = SingleStepViewer())
            {
                SimulationParameters s = v.Graph.Simulation;
                for (int i = 0; i < 4; i++)
                    Add(v.Graph, i * 0.1f, 0);
                Assert.Equal(0.5f, s.KOpt, 3);
                v.Click(Viewer.Get<CheckBox>(s, "ckAutoK"));
                Viewer.Get<NumericUpDown>(s, "nsK").Value = 0.2m;
                Add(v.Graph, 0.5f, 0.5f);
                Assert.Equal(0.2f, s.KOpt, 3);
            }
        }

        /// <summary>
        /// Every technique and parameter that Graph names is in the effect file: the ones it
        /// draws with here, and the GPU ones, which the stand-in device (pixel shader 2.0) does
        /// not offer.
        /// </summary>
        [Theory]
        [InlineData(Graph.LayoutType.Euclidean)]
        [InlineData(Graph.LayoutType.Spheric)]
        [InlineData(Graph.LayoutType.Hyperbolic)]
        public void TheEffectFileHoldsWhatEachGeometryUses(Graph.LayoutType layout)
        {
            using (Viewer v = new Viewer())
            {
                Graph g = v.Graph;
                g.Layout = layout;
                g.addEdge(new Graph.Edge(Add(g, 0.1f, 0.2f, "a"), Add(g, 0.3f, 0.4f)));
                Viewer.Get<CheckBox>(g.Visual, "cbCaptions").Checked = true;
                g.draw(v.Cam);

                Assert.False(g.Simulation.SupportGPUAcceleration);
                foreach (string technique in new[] { "{0}NodesGPU", "{0}EdgesGPU", "SumRepulsion{0}", "AddAttraction{0}",
                    "MoveNodes{0}", "PickNearest{0}First", "PickNearest{0}Second", "FullscreenQuad" })
                {
                    g.FX.Technique = string.Format(technique, layout);
                    Assert.Equal(1, g.FX.Begin(0));
                }
                foreach (string parameter in new[] { "nodesTex", "pickIntermediate", "forcesTex", "mouseScreenPos",
                    "viewportSize", "rtSize", "k", "maxNodeMove", "dTime" })
                    g.FX.SetValue(parameter, 0f);
            }
        }
    }
}
