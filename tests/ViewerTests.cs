/*
 * Drives the main window through Viewer with real clicks, drags, wheel notches and keys, then
 * checks the program's state through the InfoViewer counts, private fields read by reflection, and
 * node positions projected to panel pixels. Most tests start from EditingViewer, so nodes only
 * move when a step is asked for. Each test disposes its Viewer through using, which closes the
 * window and the X display before the next test opens its own. A dialog is answered by a WhenShown
 * callback registered before the action that opens it, because that action returns only after the
 * modal dialog has closed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.DirectX;
using Xunit;

namespace SpringEmbedders.Tests
{
    /// <summary>
    /// What a user does in the main window, done as a user does it.
    /// </summary>
    public class ViewerTests
    {
        /// <summary>
        /// A and B lie about 255 pixels apart (dx 220, dy 130), far beyond the 60 pixels at which
        /// the default scale picks nothing, so a click on one never hits the other's node.
        /// </summary>
        private static readonly Point A = new Point(200, 200), B = new Point(420, 330), Middle = new Point(350, 350);

        /// <summary>
        /// Clicking the radio button with the mouse, instead of setting Checked, runs its handlers
        /// as a user's click does.
        /// </summary>
        private static void Choose(Viewer v, Control owner, string radio)
        {
            v.Click(Viewer.Get<RadioButton>(owner, radio));
        }

        /// <summary>Edit mode and Single Step, so that nodes stay where they are put.</summary>
        private static Viewer EditingViewer()
        {
            Viewer v = new Viewer();
            // Single Step is chosen before Edit mode, so no node moves while the later clicks are
            // pumped.
            Choose(v, v.Graph.Simulation, "rdSingle");
            Choose(v, v.Edit, "rbEdit");
            return v;
        }

        /// <summary>
        /// The tail of the private mNodes list, read right after the click that added a node.
        /// </summary>
        private static Graph.Node Added(Viewer v)
        {
            return Viewer.Get<System.Collections.Generic.LinkedList<Graph.Node>>(v.Graph, "mNodes").Last.Value;
        }

        /// <summary>
        /// Pixel distance between two points; (3, 4) apart gives 5.
        /// </summary>
        private static float Distance(Point a, Point b)
        {
            return new Vector2(a.X - b.X, a.Y - b.Y).Length();
        }

        [Fact]
        public void StartShowsTheFourRollOutsAndKeepsRendering()
        {
            using (Viewer v = new Viewer())
            {
                GroupBoxDropContainer rollouts = Viewer.Get<GroupBoxDropContainer>(v.Form, "gbdcEditRollout");
                Assert.Equal(new[] { "General", "Graph Info", "Simulation Parameters", "Visual Parameters" },
                    rollouts.Controls.Cast<GroupBoxDrop>().Select(b => b.Title));
                // Pump calls Form.Render once after handling events, so one Pump must raise the
                // frames count by exactly one.
                int frames = Viewer.Get<int>(v.Form, "frames");
                v.Pump();
                Assert.Equal(frames + 1, Viewer.Get<int>(v.Form, "frames"));
            }
        }

        [Fact]
        public void TheFileMenuSwitchesBetweenViewAndEditMode()
        {
            using (Viewer v = new Viewer())
            {
                // After start the window is in view mode, where a click on empty space adds no
                // node.
                v.Click(A);
                Assert.Equal(0, v.Graph.InfoViewer.NodeCount);
                // PerformClick runs the menu handler without opening the menu with the mouse.
                Viewer.Get<ToolStripMenuItem>(v.Form, "editModeToolStripMenuItem").PerformClick();
                Assert.True(v.Edit.InEditMode);
                v.Click(A);
                Assert.Equal(1, v.Graph.InfoViewer.NodeCount);
                Viewer.Get<ToolStripMenuItem>(v.Form, "viewModeToolStripMenuItem").PerformClick();
                Assert.False(v.Edit.InEditMode);
                v.Click(B);
                Assert.Equal(1, v.Graph.InfoViewer.NodeCount);
            }
        }

        /// <summary>
        /// After a right-drag has scrolled the view, a click still puts the node under the
        /// cursor, and the node is then found there.
        /// </summary>
        [Theory]
        [InlineData(Graph.LayoutType.Euclidean)]
        [InlineData(Graph.LayoutType.Spheric)]
        [InlineData(Graph.LayoutType.Hyperbolic)]
        public void ClickOnEmptySpaceAddsANodeUnderTheCursor(Graph.LayoutType layout)
        {
            using (Viewer v = EditingViewer())
            {
                v.Graph.Layout = layout;
                // The view is scrolled by (40, 25) first, so the click must be mapped through the
                // scrolled view to land under the cursor.
                v.Drag(MouseButtons.Right, Middle, new Point(Middle.X + 40, Middle.Y + 25));
                v.Click(Middle);
                Assert.Equal(1, v.Graph.InfoViewer.NodeCount);
                Graph.Node n = Added(v);
                // Three pixels of slack cover the rounding in Viewer.At.
                Assert.InRange(Distance(v.At(n), Middle), 0, 3);
                Assert.Same(n, v.Graph.pickNode(Middle, v.Cam));
            }
        }

        [Fact]
        public void ClicksOnTwoNodesAddAnEdgeAndOnTheSameNodeTwiceNone()
        {
            using (Viewer v = EditingViewer())
            {
                // The first two clicks land on empty space and add the nodes A and B; the next two
                // both hit node A, which must not create an edge to itself.
                v.Click(A);
                v.Click(B);
                v.Click(A);
                // Viewer waits past the double-click time between these repeated clicks on A, so
                // they stay two single clicks.
                v.Click(A);
                Assert.Equal(0, v.Graph.InfoViewer.EdgeCount);
                v.Click(A);
                // A then B joins the two nodes, giving the one edge.
                v.Click(B);
                Assert.Equal(1, v.Graph.InfoViewer.EdgeCount);
                Assert.Equal(2, v.Graph.InfoViewer.NodeCount);
            }
        }

        [Fact]
        public void BoxSelectionAndDeleteRemoveTheNodesInsideWithTheirEdges()
        {
            using (Viewer v = EditingViewer())
            {
                v.Click(A);
                Graph.Node a = Added(v);
                v.Click(B);
                v.Click(A);
                v.Click(B);
                // The 40 by 40 box holds only node A, since B is more than 100 pixels away.
                v.Drag(MouseButtons.Left, new Point(A.X - 20, A.Y - 20), new Point(A.X + 20, A.Y + 20));
                Assert.True(a.sel);
                v.Key(Keys.Delete);
                Assert.Equal(1, v.Graph.InfoViewer.NodeCount);
                Assert.Equal(0, v.Graph.InfoViewer.EdgeCount);
                // The remaining node is B, and deleting A must also drop the edge from B's
                // adjacency.
                Assert.Empty(Added(v).adjacency);
            }
        }

        [Fact]
        public void DoubleClickOnANodeEditsItsCaptionAndCancelKeepsIt()
        {
            using (Viewer v = EditingViewer())
            {
                v.Click(A);
                Graph.Node n = Added(v);
                // The timer fires inside the dialog's modal loop, so the caption is set while
                // DoubleClick is still waiting for the dialog to close.
                Viewer.WhenShown<NodeDlg>(d =>
                {
                    Viewer.Get<TextBox>(d, "tbCaption").Text = "hub";
                    Viewer.Get<Button>(d, "btOK").PerformClick();
                });
                v.DoubleClick(A);
                Assert.Equal("hub", n.caption);
                // Cancel must leave the caption set by the first dialog.
                Viewer.WhenShown<NodeDlg>(d =>
                {
                    Viewer.Get<TextBox>(d, "tbCaption").Text = "other";
                    Viewer.Get<Button>(d, "btCancel").PerformClick();
                });
                v.DoubleClick(A);
                Assert.Equal("hub", n.caption);
            }
        }

        [Theory]
        [InlineData(Graph.LayoutType.Euclidean)]
        [InlineData(Graph.LayoutType.Spheric)]
        [InlineData(Graph.LayoutType.Hyperbolic)]
        public void RightDragScrollsTheView(Graph.LayoutType layout)
        {
            using (Viewer v = EditingViewer())
            {
                v.Graph.Layout = layout;
                v.Click(B);
                Graph.Node n = Added(v);
                Point before = v.At(n);
                // A 60 pixel right-drag must shift the node by at least 3 pixels in every layout.
                v.Drag(MouseButtons.Right, Middle, new Point(Middle.X + 60, Middle.Y));
                Assert.InRange(Distance(v.At(n), before), 3, float.MaxValue);
            }
        }

        [Fact]
        public void AFarRightDragKeepsTheHyperbolicNodesInsideTheDisk()
        {
            using (Viewer v = EditingViewer())
            {
                v.Graph.Layout = Graph.LayoutType.Hyperbolic;
                // A 600 pixel drag, far more than the panel's middle to its edge, is the case
                // checked here.
                v.Drag(MouseButtons.Right, new Point(50, Middle.Y), new Point(650, Middle.Y));
                // The point at (0, 0) is mapped to world space after the drag; its length must
                // stay below 0.995.
                Assert.InRange(new Graph.Node("", v.Graph, 0, 0).toWorld().Length(), 0, 0.995f);
            }
        }

        [Fact]
        public void TheWheelZooms()
        {
            using (Viewer v = EditingViewer())
            {
                v.Click(A);
                Graph.Node n = Added(v);
                // The drawn origin serves as the zoom centre; one wheel notch up must push node A
                // at least 2 pixels further from it.
                Point centre = v.At(new Graph.Node("", v.Graph, 0, 0));
                float before = Distance(v.At(n), centre);
                v.Wheel(true);
                Assert.InRange(Distance(v.At(n), centre), before + 2, float.MaxValue);
            }
        }

        [Fact]
        public void RealtimeMovesTheNodesEveryFrameAndShowsTension()
        {
            using (Viewer v = EditingViewer())
            {
                v.Click(A);
                v.Click(B);
                Graph.Node n = Added(v);
                Vector2 before = n.Position;
                // In Single Step a frame alone does not move the nodes.
                v.Pump();
                Assert.Equal(before, n.Position);
                // Clicking the radio button pumps several frames, which in Realtime are enough to
                // move the node and give a tension above zero.
                Choose(v, v.Graph.Simulation, "rdRealtime");
                Assert.NotEqual(before, n.Position);
                Assert.True(v.Graph.InfoViewer.Tension > 0);
            }
        }

        [Fact]
        public void SpaceMovesTheNodesOnceInSingleStep()
        {
            using (Viewer v = EditingViewer())
            {
                v.Click(A);
                v.Click(B);
                Graph.Node n = Added(v);
                Vector2 before = n.Position;
                // Space runs exactly one step, and the frame after it moves nothing.
                v.Key(Keys.Space);
                Vector2 after = n.Position;
                Assert.NotEqual(before, after);
                v.Pump();
                Assert.Equal(after, n.Position);
                Assert.True(v.Graph.InfoViewer.Tension > 0);
            }
        }

        [Theory]
        [InlineData(Graph.LayoutType.Euclidean, 0, 0)]
        [InlineData(Graph.LayoutType.Spheric, 1.57f, 1.57f)]
        [InlineData(Graph.LayoutType.Hyperbolic, 0, 0)]
        public void InViewModeANodeIsPulledTowardTheCursorWhileTheButtonIsHeld(Graph.LayoutType layout, float x, float y)
        {
            using (Viewer v = new Viewer())
            {
                Choose(v, v.Graph.Simulation, "rdSingle");
                v.Graph.Layout = layout;
                Graph.Node n = new Graph.Node("", v.Graph, x, y);
                v.Graph.addNode(n);
                Point start = v.At(n), target = new Point(start.X + 150, start.Y);
                // The target is 150 pixels to the right, so a distance under 149 shows the node
                // followed the held button.
                v.Press(MouseButtons.Left, start);
                v.MoveTo(target);
                Assert.InRange(Distance(v.At(n), target), 0, 149);
                v.Release(MouseButtons.Left, target);
                Point released = v.At(n);
                // Once the button is up, moving the cursor back must leave the node where it was
                // released.
                v.MoveTo(start);
                Assert.Equal(released, v.At(n));
            }
        }

        [Fact]
        public void ALargerNodeScaleWidensThePickingRadius()
        {
            using (Viewer v = EditingViewer())
            {
                v.Click(A);
                Point near = new Point(A.X + 60, A.Y);
                // At the default node scale, a point 60 pixels from node A picks no node.
                Assert.Null(v.Graph.pickNode(near, v.Cam));
                // Setting Value directly raises the scale to 3 without mouse input; the pick
                // radius must grow enough to reach the same point.
                Viewer.Get<NumericUpDown>(v.Graph.Visual, "nsNodeScale").Value = 3;
                Assert.Same(Added(v), v.Graph.pickNode(near, v.Cam));
            }
        }

        [Fact]
        public void ARollOutCollapsesAndTheOnesBelowMoveUpAndBack()
        {
            using (Viewer v = new Viewer())
            {
                GroupBoxDrop[] boxes = Viewer.Get<GroupBoxDropContainer>(v.Form, "gbdcEditRollout").Controls.Cast<GroupBoxDrop>().ToArray();
                // boxes[1] is Graph Info and boxes[2] is Simulation Parameters, in the order
                // checked at start.
                int top = boxes[2].Top;
                CheckBox title = Viewer.Get<CheckBox>(boxes[1], "OpenButton");
                v.Click(title);
                Assert.False(boxes[1].Content.Visible);
                // Collapsed, the box below moves up to touch the shrunken box's bottom edge.
                Assert.Equal(boxes[1].Bottom, boxes[2].Top);
                Assert.True(boxes[2].Top < top);
                v.Click(title);
                // A second click on the title reopens the box, and the box below returns to its
                // first Top.
                Assert.Equal(top, boxes[2].Top);
            }
        }

        [Fact]
        public void AboutOpensEachTimeAndExitCloses()
        {
            using (Viewer v = new Viewer())
            {
                ToolStripMenuItem about = Viewer.Get<ToolStripMenuItem>(v.Form, "aBoutToolStripMenuItem");
                int shown = 0;
                for (int i = 0; i < 2; i++)
                {
                    // PerformClick blocks in the About box's modal loop until the callback presses
                    // OK, so each of the two rounds counts once.
                    Viewer.WhenShown<AboutBox>(d => { shown++; Viewer.Get<Button>(d, "btOK").PerformClick(); });
                    about.PerformClick();
                }
                Assert.Equal(2, shown);
                // Exit must dispose the form.
                Viewer.Get<ToolStripMenuItem>(v.Form, "exitToolStripMenuItem").PerformClick();
                Assert.True(v.Form.IsDisposed);
            }
        }
    }
}
