/*
 * Holds a graph of captioned nodes and undirected edges, lays it out with a spring embedder in a
 * Euclidean square, on a unit sphere or in a Poincaré disk, and draws and picks it through
 * Direct3D and an effect file. Node positions are stored as layout-specific 2D coordinates.
 * toWorld, invWorld, toTangent and moveTangentOffset convert between those coordinates, the 3D
 * world and tangent offsets, and the force loop, drawing and picking are built on them. With GPU
 * acceleration on, positions also live in a pair of float textures that render passes update in
 * turn, and switching modes copies them between the texture and the nodes. save and open write and
 * read a line-based text format.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Drawing;
using Font = Microsoft.DirectX.Direct3D.Font;

namespace SpringEmbedders
{
    /// <summary>
    /// Owns the node and edge lists, the Direct3D resources built in the constructor and the
    /// adaptive layout values. The Layout setter, addNode, delSel and the GPU toggle keep k and the
    /// nodes texture in step with the node list.
    /// </summary>
    public class Graph
    {
        /// <summary>
        /// This must be a power of 2, as the note beside it says. 32x32 texels gives the 1024 node
        /// slots that the loops and addNode's limit assume.
        /// </summary>
        private const int mNodesTexSize = 32; // must be a power of 2! 

        /// <summary>
        /// Selects how every node coordinate is read: Euclidean uses plain (x, y), Spheric uses
        /// (azimuth, polar angle) in radians, and Hyperbolic uses a point inside the unit disk. The
        /// name is also appended to effect technique names, so the effect file has to define a
        /// technique for each combination.
        /// </summary>
        public enum LayoutType
        {
            Euclidean,
            Spheric,
            Hyperbolic
        }
        public GraphInfo InfoViewer
        {
            get { return infoviewer; }
            set { infoviewer = value; }
        }
        public VisualParameters Visual
        {
            get { return visual; }
            set { visual = value; }
        }

        public SimulationParameters Simulation
        {
            get { return simulation; }
            set { simulation = value; }
        }

        public Effect FX
        {
            get { return mEffect; }
        }

        public LayoutType Layout
        {
            get { return layout; }
            set
            {
                // Changing the layout invalidates every stored position. The view orientation and
                // disk center are reset, all nodes get fresh random coordinates for the new
                // geometry, k is recomputed from the new area and the GPU texture is refilled.
                // layout is assigned first because Node.randomizePos reads it. Assigning the
                // current value does nothing.
                if (layout != value)
                {
                    layout = value;
                    orientation = Matrix.Identity;
                    hyperbolicCenter = new Complex(0, 0);
                    randomizePos();
                    lChange();
                    if (simulation.UseGPUAcceleration) setupNodesTexture();
                }
            }
        }

        public Complex HyperbolicCenter
        {
            get { return hyperbolicCenter; }
            set { hyperbolicCenter = value; }
        }
        /// <summary>
        /// A vertex of the graph. p is read according to graph.Layout. tu and tv cache the unit
        /// tangent directions at p on the sphere and are refreshed only through the Position
        /// setter, so code that writes p directly does not update them. Only the spheric branches
        /// of toTangent and moveTangentOffset read them.
        /// </summary>
        public class Node
        {
            private Vector2 p; // euclidean coordinates
            private Vector3 tu; // respective tangent vectors (3d)
            private Vector3 tv;
            public string caption;
            private static Random rnd = new Random();
            public LinkedList<Edge> adjacency;
            public Graph graph;
            public bool sel;
            /// <summary>
            /// Setting Position also recomputes the spheric tangent basis, whatever the layout.
            /// </summary>
            public Vector2 Position
            {
                get { return p; }
                set
                {
                    p = value;
                    tu = u();
                    tv = v();
                }
            }
            /// <summary>
            /// Unit tangent along increasing azimuth: the derivative of toWorld's spheric formula
            /// with respect to p.X, normalized. At the poles (p.Y exactly 0 or π) that derivative
            /// is zero, so a fixed axis is returned instead.
            /// </summary>
            public Vector3 u()
            {
                if (p.Y == 0)
                    return new Vector3(1.0f, 0.0f, 0.0f);
                else if (p.Y == Math.PI)
                    return new Vector3(1.0f, 0.0f, 0.0f);
                else
                    return Vector3.Normalize(new Vector3((float)-Math.Sin(p.X) * (float)Math.Sin(p.Y), 0.0f, (float)Math.Cos(p.X) * (float)Math.Sin(p.Y)));
            }

            /// <summary>
            /// Unit tangent along increasing polar angle: the derivative of toWorld's spheric
            /// formula with respect to p.Y. For a node at (0, π/2), world (1,0,0), it is (0,-1,0)
            /// while u() is (0,0,1). At the poles, as in u(), fixed axes are returned.
            /// </summary>
            public Vector3 v()
            {
                if (p.Y == 0)
                    return new Vector3(0.0f, 0.0f, -1.0f);
                else if (p.Y == Math.PI)
                    return new Vector3(0.0f, 0.0f, 1.0f);
                else
                    return Vector3.Normalize(new Vector3((float)Math.Cos(p.X) * (float)Math.Cos(p.Y), -(float)Math.Sin(p.Y), (float)Math.Sin(p.X) * (float)Math.Cos(p.Y)));
            }

            /// <summary>
            /// used by the gpu code path: index of the texel in the nodes texture that holds the node's position
            /// </summary>
            public int texIndex = -1;
            /// <summary>
            /// Builds a node at given layout coordinates, as open does with stored X and Y. graph
            /// is set first because Layout is read right after. Only the spheric case goes through
            /// the Position setter, so the other layouts leave tu and tv unset here.
            /// </summary>
            public Node(string caption, Graph g, float x, float y)
            {
                graph = g;
                if (g.Layout != LayoutType.Spheric)
                    p = new Vector2(x, y);
                else 
                    Position = new Vector2(x,y);

                this.caption = caption;
                adjacency = new LinkedList<Edge>();
            }

            /// <summary>
            /// Builds a node at a random spot in the current layout. graph must be assigned before
            /// randomizePos, which reads graph.Layout.
            /// </summary>
            public Node(string caption, Graph g)
            {
                graph = g;
                this.caption = caption;
                randomizePos();
                adjacency = new LinkedList<Edge>();
            }

            /// <summary>
            /// Draws a fresh position for the current layout: uniform in [-1,1]² for Euclidean,
            /// azimuth in [0, 2π) and polar angle in [0, π) for Spheric. Hyperbolic samples the
            /// same square and retries until the point lies strictly inside the unit disk.
            /// </summary>
            public void randomizePos()
            {
                switch (graph.Layout)
                {
                    case LayoutType.Euclidean:
                        p = new Vector2((float)(rnd.NextDouble() * 2.0 - 1.0), (float)(rnd.NextDouble() * 2.0 - 1.0));
                        break;

                    case LayoutType.Spheric:
                        Position = new Vector2((float)(rnd.NextDouble() * Math.PI * 2.0), (float)(rnd.NextDouble() * Math.PI));
                        break;

                    case LayoutType.Hyperbolic:
                        do
                        {
                            Position = new Vector2((float)(rnd.NextDouble() * 2.0 - 1.0), (float)(rnd.NextDouble() * 2.0 - 1.0));
                        } while (p.Length() >= 1.0);
                        break;
                }
            }

            /// <summary>
            /// Maps the node into world space for drawing and picking. Euclidean lies in the z = 0
            /// plane. Spheric gives the unit-sphere point with Y as the pole axis, so p.Y = 0 is
            /// (0,1,0). Hyperbolic applies the disk Möbius map that sends HyperbolicCenter to the
            /// origin, so scrolling changes this view map and not the stored positions.
            /// </summary>
            public Vector3 toWorld()
            {
                switch (graph.Layout)
                {
                    case LayoutType.Euclidean:
                        return new Vector3(p.X, p.Y, 0.0f);

                    case LayoutType.Spheric:
                        return new Vector3((float)Math.Cos(p.X) * (float)Math.Sin(p.Y), (float)Math.Cos(p.Y), (float)Math.Sin(p.X) * (float)Math.Sin(p.Y));

                    case LayoutType.Hyperbolic:
                        Complex c = new Complex(p.X, p.Y);
                        // With a center of 0.5, a node at 0.5 lands at 0 and a node at 0 lands at
                        // -0.5.
                        Complex projected = (c - graph.HyperbolicCenter) / (new Complex(1.0f, 0) - Complex.Conj(graph.HyperbolicCenter) * c);
                        return new Vector3(projected.Real, projected.Imag, 0);

                    default:
                        return new Vector3(p.X, p.Y, 0.0f);
                }
            }

            /// <summary>
            /// Inverse of toWorld for the given graph's layout. drawEdges and pickCoord use it to
            /// turn world points back into layout coordinates, so it must stay consistent with
            /// toWorld.
            /// </summary>
            public static Vector2 invWorld(Vector3 pos, Graph g)
            {
                switch (g.Layout)
                {
                    case LayoutType.Euclidean:

                        return new Vector2(pos.X, pos.Y);

                    case LayoutType.Spheric:
                        // Normalizing projects any point, such as a chord point from drawEdges,
                        // onto the unit sphere before converting. Atan2 gives the azimuth in (-π,
                        // π], and negative values are shifted by 2π into [0, 2π). For example,
                        // world (0,0,1) gives (π/2, π/2).
                        pos.Normalize();
                        float z = (float)Math.Atan2(pos.Z, pos.X);
                        if (z < 0)
                            z = (float)(Math.PI + Math.PI + z);

                        // The Y component is clamped to [-1, 1] because rounding can push it just
                        // outside Acos's domain, where Acos returns NaN.
                        Vector2 tmp = new Vector2(z, (float)Math.Acos(Math.Max(Math.Min(pos.Y, 1.0f), -1.0f)));

                        if (tmp.Y > Math.PI)
                        {
                            tmp.X = (float)(tmp.X + Math.PI);
                            tmp.Y = (float)(Math.PI - (tmp.Y - Math.PI));
                        }
                        else if (tmp.Y < 0)
                        {
                            tmp.X = (float)(tmp.X + Math.PI);
                            tmp.Y = -tmp.Y;
                        }
                        tmp.X = (float)(tmp.X % (Math.PI * 2));
                        return tmp;
                    case LayoutType.Hyperbolic:

                        Complex zc = new Complex(pos.X, pos.Y);
                        // Algebraically this is (w + c) / (1 + conj(c)·w) for center c, the
                        // inverse of toWorld's map, so toWorld followed by invWorld gives back the
                        // stored point.
                        Complex iprojected = (-zc - g.HyperbolicCenter) / (-Complex.Conj(g.HyperbolicCenter) * zc - new Complex(1, 0));
                        return new Vector2(iprojected.Real, iprojected.Imag);

                    default:
                        return new Vector2(pos.X, pos.Y);
                }
            }

            /// <summary>
            /// tangent vector at this node, pointing toward node n
            /// </summary>
            /// <param name="n"></param>
            /// <returns></returns>
            public Vector2 toTangent(Node n)
            {
                // The result has a length equal to the layout's distance between the two nodes.
                // updateLayout divides by that length to get a direction and feeds the length to
                // the force laws.
                Vector2 tangent = new Vector2(0, 0);
                switch (graph.layout)
                {
                    // In the Euclidean case the difference runs from n to this node.
                    case LayoutType.Euclidean:
                        tangent = p - n.p;
                        break;

                    // The direction comes from projecting n's world point onto tu and tv, and its
                    // length is replaced by the great-circle angle from the spherical law of
                    // cosines. For example, this node at (0, π/2) and n at (π/2, π/2) give
                    // direction (1, 0), cos_gamma 0 and a tangent of (π/2, 0).
                    case LayoutType.Spheric:
                        Vector3 pn = n.toWorld();
                        tangent = new Vector2(Vector3.Dot(pn, tu), Vector3.Dot(pn, tv));
                        tangent.Normalize();
                        float cos_gamma = (float)Math.Sin(p.Y) * (float)Math.Sin(n.p.Y) * (float)Math.Cos(n.p.X - p.X) + (float)Math.Cos(p.Y) * (float)Math.Cos(n.p.Y);
                        // Clamped for the same Acos domain reason as in invWorld.
                        cos_gamma = Math.Max(Math.Min(cos_gamma, 1.0f), -1.0f);
                        tangent *= (float)Math.Acos(cos_gamma);
                        break;

                    // Carries n through the Möbius map that moves this node to the origin, then
                    // rescales to the hyperbolic distance ln((1+r)/(1-r)). For example, this node
                    // at 0 and n at 0.5 give r = 0.5 and a tangent of length ln 3 ≈ 1.0986
                    // pointing toward n.
                    case LayoutType.Hyperbolic:
                        Complex z = new Complex(p.X, p.Y);
                        Complex zden = new Complex(n.p.X, n.p.Y);
                        Complex one = new Complex(1.0f, 0);
                        Complex projected = (zden - z) / (one - Complex.Conj(z) * zden);
                        float absValue = Complex.Abs(projected);
                        if (absValue != 0)
                        {
                            // The Max keeps the logarithm's argument positive. When n coincides
                            // with this node, r is 0 and the vector stays zero.
                            float newAbs = (float)Math.Max((1.0 + absValue) / (1.0 - absValue), 0.000001);
                            projected = projected * (1.0f / absValue) * (float)Math.Log(newAbs);
                        }
                        tangent = new Vector2(projected.Real, projected.Imag);
                        break;

                }
                return tangent;
            }

            /// <summary>
            /// moves a node along the tangent space by adding an offset to its coordinates. No adjacent nodes are moved.
            /// </summary>
            /// <param name="t">the offset in the tangent space</param>
            public void moveTangentOffset(Vector2 t)
            {
                // Euclidean adds t directly. Combined with toTangent's vector from n toward this
                // node, a positive force magnitude moves the node away from n.
                switch (graph.Layout)
                {
                    case LayoutType.Euclidean:
                        p = p + t;
                        break;

                    case LayoutType.Spheric:
                        // Spheric turns t into a rotation of the world point. The axis is t turned
                        // a quarter turn within the tangent plane, and the angle is t's length in
                        // radians. The result is converted back with invWorld and stored through
                        // Position, so tu and tv follow the node.
                        Vector3 t0 = new Vector3(-t.Y, t.X, 0);
                        t0.Normalize();
                        // direction we move in
                        Vector3 t2 = tu * t0.X + tv * t0.Y;
                        t2.Normalize();
                        Matrix rot = Matrix.RotationAxis(t2, -t.Length());
                        Vector3 newWorldPos = Vector3.TransformNormal(
                            toWorld(),
                            rot);
                        Position = invWorld(newWorldPos, graph);
                        break;

                    case LayoutType.Hyperbolic:
                        // Hyperbolic moves by -t. Tracing toTangent's example, a node at 0 given t
                        // = (1.0986, 0) ends at -0.5, a hyperbolic step of ln 3 directly away from
                        // n at 0.5, so positive magnitudes push away here as well.
                        Complex z = new Complex(p.X, p.Y);
                        Complex jt = new Complex(-t.X, -t.Y);
                        Complex t3 = jt;
                        float t2abs = Complex.Abs(jt);
                        // |(1 - e^s)/(1 + e^s)| equals tanh(s/2), the Euclidean radius whose
                        // hyperbolic distance from the origin is s. A zero offset skips this step,
                        // and the map below then returns z unchanged.
                        if (t2abs != 0)
                            t3 = jt * (1.0f / t2abs) * (float)Math.Abs((1.0 - Math.Exp(t2abs)) / (1.0 + Math.Exp(t2abs)));
                        // This is (t3 + z)/(1 + conj(z)·t3), the disk map that carries the origin
                        // to z.
                        t3 = (-t3 - z) / (-(Complex.Conj(z) * t3) - new Complex(1, 0));

                        p = new Vector2(t3.Real, t3.Imag);                       
                        break;
                }
            }
        }

        /// <summary>
        /// An undirected link. The constructor registers it in both endpoints' adjacency lists, but
        /// Graph.addEdge must still be called to put it in the graph's edge list, which drawing,
        /// saving and the GPU attraction pass read.
        /// </summary>
        public class Edge
        {
            public Node n1, n2;
            public Edge(Node n1, Node n2)
            {
                // Self-loops are rejected before any adjacency list is touched, so a failed
                // construction leaves both nodes unchanged.
                if (n1 == n2)
                    throw new Exception("self-loops not allowed!");
                this.n1 = n1;
                this.n2 = n2;
                n1.adjacency.AddLast(this);
                n2.adjacency.AddLast(this);
            }
            /// <summary>
            /// Returns the endpoint opposite n, or null when n is not on this edge. The force loop
            /// and delSel pass nodes taken from the edge's own adjacency, so they always get an
            /// endpoint.
            /// </summary>
            public Node getOtherNode(Node n)
            {
                if (n == n1)
                    return n2;
                else if (n == n2)
                    return n1;
                else
                    return null;
            }
        }

        /// <summary>
        /// Backing field for Layout. Its default value, Euclidean, matters in the constructor.
        /// </summary>
        LayoutType layout;

        /// <summary>
        /// The order of this list fixes the IDs written by save and the texIndex values assigned by
        /// setupNodesTexture.
        /// </summary>
        LinkedList<Node> mNodes = new LinkedList<Node>();
        LinkedList<Edge> mEdges = new LinkedList<Edge>();
        /// <summary>
        /// Extra world transform applied before the camera view. scroll accumulates translations or
        /// rotations into it, and drawing, projecting and unprojecting all include it. The Layout
        /// setter resets it.
        /// </summary>
        Matrix orientation = Matrix.Identity;

        /// <summary>
        /// Disk point that toWorld moves to the view's center in the hyperbolic layout. scroll
        /// keeps its length at most 0.99.
        /// </summary>
        Complex hyperbolicCenter = new Complex(0, 0);

        VertexDeclaration vdLayout;
        VertexDeclaration vdNode;
        VertexDeclaration vdNodeGPU;
        VertexDeclaration vdPickNode;
        VertexDeclaration vdFullscreen;
        VertexDeclaration vdCalcForce;
        VertexDeclaration vdMoveNodes;

        Device mDevice;
        Effect mEffect;
        Mesh sphere;
        Font font;
        OffscreenRT[] mNodesTexture; // holds the position of all nodes
        OffscreenRT mPickedNode; // result of the gpu node picker
        OffscreenRT mPickedIntermediate; // holds the result of the gpu intermediate picking stage
        OffscreenRT mNodesForces; // texture that hold the sum of all forces for each line
        int mNodesTexUsedLines; // how many of the lines in mNodesTexture are in use? Depends on nodes count
        /// <summary>
        /// Which of the two mNodesTexture entries holds the current positions. updateLayoutGPU
        /// renders into the other one and then flips this value between 0 and 1.
        /// </summary>
        int mCurrNodeTex;
        /// <summary>
        /// Nodes whose sel flag is set, in selection order. delSel and unselect empty it.
        /// </summary>
        LinkedList<Node> selnodes=new LinkedList<Node>();

        // adaptive values
        float area;
        /// <summary>
        /// Ideal edge length, derived by lChange from the layout area and the node count. It also
        /// scales the drawn node size.
        /// </summary>
        float k;
        float t;

        GraphInfo infoviewer = new GraphInfo();
        VisualParameters visual = new VisualParameters();
        SimulationParameters simulation = new SimulationParameters();
        /// <summary>
        /// Sentinel position written into unused texels of the nodes texture. addNodeToTexture
        /// searches for it to find a free slot, and the move pass clears its target to it.
        /// </summary>
        Vector2 INVALID_NODE = new Vector2(-1e+30f, -1e+30f);

        DynamicVB mDynVB; // avoids static vertexbuffer creation and use

        /// <summary>
        /// Takes the Direct3D device that all resources are created on. The GPU path's declarations
        /// and render targets are built only when the device reports pixel shader 3.0 or higher.
        /// Only then is SupportGPUAcceleration turned on and the toggle event hooked.
        /// </summary>
        public Graph(Device dv)
        {
            mDevice = dv;
            // layout already holds its default Euclidean, so this assignment takes the setter's
            // no-change branch. area and k are first computed when addNode calls lChange.
            this.Layout = LayoutType.Euclidean;
            
            // layout vertex declaration. used for layout background quad/circle.
            VertexElement[] velayout = new VertexElement[]
            {
                new VertexElement(0, 0, DeclarationType.Float3, DeclarationMethod.Default, DeclarationUsage.Position, 0 ),
                VertexElement.VertexDeclarationEnd
            };
            vdLayout = new VertexDeclaration(mDevice, velayout);

            // dynamic vertexbuffer for points and lines
            VertexElement[] vedyn = new VertexElement[]
            {
                new VertexElement(0, 0, DeclarationType.Float2, DeclarationMethod.Default, DeclarationUsage.Position, 0 ),
                new VertexElement(0, 8, DeclarationType.Color, DeclarationMethod.Default, DeclarationUsage.Color, 0 ),
                VertexElement.VertexDeclarationEnd
            };
            // A 12-byte vertex: two floats of layout coordinates followed by a packed ARGB color,
            // matching what drawNodes and drawEdges write.
            vdNode = new VertexDeclaration(mDevice, vedyn);

            string errMsg;
            // load the effect shader. this is the basis for all drawings
            mEffect = Effect.FromFile(mDevice, "SpringEmbedders.fx", null, null, ShaderFlags.None, null, out errMsg);
            // Shader errors are only shown in a message box. draw checks mEffect for null before
            // it renders anything.
            if (errMsg != null && errMsg != "")
                MessageBox.Show(errMsg);

            // The sphere's radius of 0.99 sits just inside the unit sphere the nodes live on. It
            // is cloned to a position-only managed mesh so pickCoord can read its vertex buffer as
            // plain Vector3 values.
            sphere = Mesh.Sphere(mDevice, 0.99f, 100, 50);
            // Create mesh that holds positions only
            sphere = sphere.Clone(
                MeshFlags.Managed, VertexFormats.Position,
                mDevice
                );

            // A single shared dynamic buffer that each draw routine refills just before its own
            // DrawPrimitives call.
            mDynVB = new DynamicVB(mDevice, 2048);

            font = new Font(mDevice, 14,0, FontWeight.Normal, 0, false, CharacterSet.Default, Precision.Default, FontQuality.Default, PitchAndFamily.DefaultPitch, "Arial");
            if (mDevice.DeviceCaps.PixelShaderVersion >= new Version(3, 0))
            {
                VertexElement[] vepick = new VertexElement[]
                {
                    new VertexElement(0, 0, DeclarationType.Float1, DeclarationMethod.Default, DeclarationUsage.TextureCoordinate, 0 ),
                    VertexElement.VertexDeclarationEnd
                };
                // One float per vertex: the row index used by the picking passes.
                vdPickNode = new VertexDeclaration(mDevice, vepick);
                
                VertexElement[] vef2 = new VertexElement[]
                {
                    new VertexElement(0, 0, DeclarationType.Float4, DeclarationMethod.Default, DeclarationUsage.PositionTransformed, 0 ),
                    VertexElement.VertexDeclarationEnd
                };
                // Pretransformed screen-space positions, used for quads that cover a whole render
                // target.
                vdFullscreen = new VertexDeclaration(mDevice, vef2);

                VertexElement[] vef3 = new VertexElement[]
                {
                    new VertexElement(0, 0, DeclarationType.Float1, DeclarationMethod.Default, DeclarationUsage.TextureCoordinate, 0 ),
                    new VertexElement(0, 4, DeclarationType.Float1, DeclarationMethod.Default, DeclarationUsage.TextureCoordinate, 1 ),
                    VertexElement.VertexDeclarationEnd
                };
                // Two floats per vertex, used by the force passes: node and row for repulsion,
                // node and partner for attraction.
                vdCalcForce = new VertexDeclaration(mDevice, vef3);

                VertexElement[] vef4 = new VertexElement[]
                {
                    new VertexElement(0, 0, DeclarationType.Float4, DeclarationMethod.Default, DeclarationUsage.PositionTransformed, 0 ),
                    new VertexElement(0, 16, DeclarationType.Float2, DeclarationMethod.Default, DeclarationUsage.TextureCoordinate, 0 ),
                    VertexElement.VertexDeclarationEnd
                };
                // Pretransformed position plus texture coordinate, used for the quad of the move
                // pass.
                vdMoveNodes = new VertexDeclaration(mDevice, vef4);

                VertexElement[] vef5 = new VertexElement[]
                {
                    new VertexElement(0, 0, DeclarationType.Float1, DeclarationMethod.Default, DeclarationUsage.TextureCoordinate, 0 ),
                    new VertexElement(0, 4, DeclarationType.Color, DeclarationMethod.Default, DeclarationUsage.Color, 0 ),
                    VertexElement.VertexDeclarationEnd
                };
                // The node's texel index plus a color, 8 bytes per vertex, written by drawNodesGPU
                // and drawEdgesGPU.
                vdNodeGPU = new VertexDeclaration(mDevice, vef5);

                try
                {
                    // rg, 32bit per channel, means 64bits per texel
                    mNodesTexture = new OffscreenRT[2];
                    // Two position textures, so that one can be read while the other is rendered
                    // into. Each G32R32F texel holds one node's (x, y).
                    mNodesTexture[0] = new OffscreenRT(mDevice, mNodesTexSize, mNodesTexSize, Format.G32R32F, true, true, false);
                    mNodesTexture[1] = new OffscreenRT(mDevice, mNodesTexSize, mNodesTexSize, Format.G32R32F, true, true, false);
                    mNodesForces = new OffscreenRT(mDevice, mNodesTexSize, mNodesTexSize, Format.G32R32F, true, true, false);
                    // One row: the first picking stage writes one result for each used row of the
                    // nodes texture.
                    mPickedIntermediate = new OffscreenRT(mDevice, mNodesTexSize, 1, Format.G32R32F, true, false, false);
                    // Single texel that receives the reduced pick result.
                    mPickedNode = new OffscreenRT(mDevice, 1, 1, Format.G32R32F, true, true, true);
                }
                catch (Exception d)
                {
                    MessageBox.Show(d.ToString(), "Error creating rendertargets");
                    // On failure the constructor returns before SupportGPUAcceleration is set, so
                    // the GPU option is never offered.
                    return;
                }

                // The GPU option is offered only after all render targets exist. Toggling it later
                // calls simulation_OnGPUAccelUseChange.
                simulation.SupportGPUAcceleration = true;
                simulation.OnGPUAccelUseChange += new EventHandler(simulation_OnGPUAccelUseChange);
            }
        }

        /// <summary>
        /// Recomputes the layout-dependent scale after a change of layout or node count: area comes
        /// from the layout and k = sqrt(area / nodes). k is copied to the simulation settings when
        /// AutoK is on.
        /// </summary>
        private void lChange()
        {
            area = layoutArea(layout);
            k = calcK(area);
            if (simulation.AutoK)
                simulation.KOpt = k;
            t = 1.0f;
        }

        public void randomizePos()
        {
            foreach (Node n in mNodes)
                n.randomizePos();
        }

        /// <summary>
        /// Appends the node, updates the counts and k, and on the active GPU path also writes the
        /// node into a free texel. 1024 is the texel count of the 32×32 nodes texture.
        /// </summary>
        public void addNode(Node node)
        {
            if (mNodes.Count >= 1024)
                MessageBox.Show("Can't add node, because maximum number of nodes reached.", "Add Node", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            mNodes.AddLast(node);
            if (infoviewer != null)
                infoviewer.NodeCount = mNodes.Count;
            lChange();
            if (Simulation.UseGPUAcceleration)
                addNodeToTexture(node);

        }

        /// <summary>
        /// Only records an edge built by the Edge constructor, which has already linked it into
        /// both nodes' adjacency lists.
        /// </summary>
        public void addEdge(Edge e)
        {
            mEdges.AddLast(e);
            if (infoviewer != null)
                infoviewer.EdgeCount = mEdges.Count;
        }

        private void drawCaptions(Camera cam)
        {
            foreach (Node n in mNodes)
                if (n.caption.Length > 0)
                {
                    Vector3 p = projectNode(n, cam);
                    // Estimated on-screen radius, the same formula pickNode uses: 3 pixels plus
                    // half the node size over (camera z minus projected depth).
                    float actRadius = 3.0f + getNodesize() / 2.0f / (cam.Position.Z - p.Z);
                    if (actRadius > 10)
                    {
                        // A 1×1 rectangle with NoClip and Center draws the caption centered on the
                        // node, 10 pixels above its projected point.
                        Rectangle r = new Rectangle(new Point((int)p.X, (int)p.Y - 10), new Size(1,1));
                        font.DrawText(null, n.caption, r, DrawTextFormat.SingleLine | DrawTextFormat.Center | DrawTextFormat.NoClip, Color.Black);
                    }
                }
        }

        /// <summary>
        /// Draws the translucent backdrop of the layout with alpha 0.7: a square, the sphere mesh
        /// or a disk. It runs after edges and nodes, and depth testing decides which of them it
        /// covers.
        /// </summary>
        private void drawLayout()
        {
            mDevice.RenderState.PointSpriteEnable = false;
            mDevice.RenderState.AlphaBlendEnable = true;
            mDevice.RenderState.AlphaTestEnable = true;
            mDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            mDevice.RenderState.DestinationBlend = Blend.InvSourceAlpha;
            mDevice.RenderState.AlphaBlendOperation = BlendOperation.Add;
            mDevice.RenderState.AlphaFunction = Compare.Greater;
            mDevice.RenderState.ReferenceAlpha = 0;
            mDevice.RenderState.ZBufferEnable = true;
            mDevice.RenderState.ZBufferWriteEnable = true;
            mDevice.RenderState.ZBufferFunction = Compare.Less;
            mDevice.RenderState.CullMode = Cull.CounterClockwise;
            mDevice.RenderState.FillMode = FillMode.Solid;

            Mesh mRenderMesh = null;
            int pointCount = 0;
            PrimitiveType pt = PrimitiveType.TriangleList;
            switch (layout)
            {
                case LayoutType.Euclidean:
                    {
                        // The four corners of the [-1,1] square at z = -0.1, drawn as a
                        // two-triangle strip.
                        GraphicsStream layoutMem = mDynVB.Lock(4 * Marshal.SizeOf(typeof(Vector3)));
                        CustomVertex.PositionOnly[] vertices =
						   new CustomVertex.PositionOnly[]
						{
								 new CustomVertex.PositionOnly(-1, -1, -0.1f),
								 new CustomVertex.PositionOnly(1, -1, -0.1f),
								 new CustomVertex.PositionOnly(-1, 1, -0.1f),
                                 new CustomVertex.PositionOnly(1, 1, -0.1f)
						};
                        layoutMem.Write(vertices);
                        mDynVB.Unlock();
                        pointCount = 2;
                        pt = PrimitiveType.TriangleStrip;
                        break;
                    }
                case LayoutType.Spheric:
                    {
                        mRenderMesh = sphere;
                        // Scales the sphere by 1 - 0.05·size/64, so a node size of 64 gives 0.95.
                        // The scaling stays in matWorld until draw resets it next frame.
                        float dx = 1.0f - 0.05f*getNodesize()/64.0f;
                        mEffect.SetValue("matWorld", Matrix.Scaling(dx,dx,dx));
                        break;
                    }
                case LayoutType.Hyperbolic:
                    {
                        // A fan of 66 vertices: the center, then 65 rim points from angle 0 to 2π
                        // inclusive. The last rim point repeats the first and closes the 64
                        // triangles.
                        GraphicsStream layoutMem = mDynVB.Lock(66 * Marshal.SizeOf(typeof(Vector3)));
                        layoutMem.Write(new Vector3(0, 0, -0.1f));
                        float fak;
                        for (int i = 0; i <= 64; i++)
                        {
                            fak = i / 64.0f * (float)Math.PI * 2;
                            layoutMem.Write(new Vector3((float)Math.Cos(fak), (float)Math.Sin(fak), -0.1f));
                        }
                        mDynVB.Unlock();
                        pointCount = 64;
                        pt = PrimitiveType.TriangleFan;
                        break;
                    }
            }
            // The sphere mesh binds its own buffers and declaration, so only the other layouts
            // bind the shared buffer.
            if (layout != LayoutType.Spheric)
            {
                mDynVB.SetVBStream(Marshal.SizeOf(typeof(Vector3)), 0);
                mDevice.VertexDeclaration = vdLayout;
            }

            mEffect.Technique = "Layout";
            mEffect.SetValue("color", new Vector4(visual.LayoutColor.R / 255.0f, visual.LayoutColor.G / 255.0f, visual.LayoutColor.B / 255.0f, 0.7f));

            int passes = mEffect.Begin(0);
            for (int pass = 0; pass < passes; pass++)
            {
                mEffect.BeginPass(pass);
                if (layout != LayoutType.Spheric)
                    mDevice.DrawPrimitives(pt, 0, pointCount);
                else if (mRenderMesh != null)
                    mRenderMesh.DrawSubset(0);
                mEffect.EndPass();
            }
            mEffect.End();
        }

        /// <summary>
        /// Uploads each node's stored layout coordinates, not toWorld results, together with its
        /// color, red when selected. It then draws them as point sprites sized by getNodesize. The
        /// hyperbolic center is passed for the hyperbolic technique.
        /// </summary>
        private void drawNodes()
        {
            if (mNodes.Count == 0) return;
            mDevice.RenderState.AlphaBlendEnable = false;
            mDevice.RenderState.AlphaTestEnable = true;
            mDevice.RenderState.ReferenceAlpha = 0;
            mDevice.RenderState.ZBufferEnable = true;
            mDevice.RenderState.ZBufferFunction = Compare.Less;
            mDevice.RenderState.ZBufferWriteEnable = true;

            // The GPU path takes positions from the nodes texture instead of the node list.
            if (simulation.UseGPUAcceleration)
            {
                drawNodesGPU();
                return;
            }

            // Each vertex is 8 bytes of position plus 4 bytes of color.
            GraphicsStream nodeMem = mDynVB.Lock(mNodes.Count * (Marshal.SizeOf(typeof(Vector2)) + 4));
            foreach (Node n in mNodes)
            {
                nodeMem.Write(n.Position);
                if (n.sel)
                    nodeMem.Write(Color.Red.ToArgb());
                else
                    nodeMem.Write(visual.NodeColor.ToArgb());
            }
            mDynVB.Unlock();
            mDynVB.SetVBStream(Marshal.SizeOf(typeof(Vector2)) + 4, 0);
            if (layout == LayoutType.Hyperbolic)
            {
                float[] hyperbolicCenterf = { hyperbolicCenter.Real, hyperbolicCenter.Imag };
                mEffect.SetValue("hyperbolicCenter", hyperbolicCenterf);
            }
            // Gives technique names such as EuclideanNodes, SphericNodes or HyperbolicNodes.
            mEffect.Technique = layout.ToString() + "Nodes";
            mEffect.SetValue("psize", getNodesize());
            mDevice.VertexDeclaration = vdNode;
            mDevice.RenderState.PointSpriteEnable = true;
            int passes = mEffect.Begin(0);
            for (int pass = 0; pass < passes; pass++)
            {
                mEffect.BeginPass(pass);
                mDevice.DrawPrimitives(PrimitiveType.PointList, 0, mNodes.Count);
                mEffect.EndPass();
            }
            mEffect.End();
        }

        /// <summary>
        /// Draws every edge as line segments. On the sphere an edge is split into 5 pieces: points
        /// on the straight chord between the endpoints' world positions are passed through
        /// invWorld, which projects them onto the sphere, so the pieces follow the surface. Other
        /// layouts use one segment between the stored coordinates.
        /// </summary>
        private void drawEdges()
        {
            if (mEdges.Count == 0) return;

            mDevice.RenderState.AlphaBlendEnable = false;
            mDevice.RenderState.AlphaTestEnable = false;
            mDevice.RenderState.ZBufferEnable = true;
            mDevice.RenderState.ZBufferFunction = Compare.Less;
            mDevice.RenderState.ZBufferWriteEnable = true;

            if (simulation.UseGPUAcceleration)
            {
                drawEdgesGPU();
                return;
            }

            int dividers;
            if (layout == LayoutType.Spheric)
                dividers = 5;
            else
                dividers = 1;
            // For example, 3 edges on the sphere need 3 × 5 × 2 vertices of 12 bytes, which is 360
            // bytes.
            GraphicsStream lineMem = mDynVB.Lock(mEdges.Count * dividers * 2 * (Marshal.SizeOf(typeof(Vector2)) + 4));

            foreach (Edge e in mEdges)
            {
                for (int i = 0; i < dividers; i++)
                {
                    lineMem.Write(
                        Node.invWorld(
                        e.n1.toWorld() + (e.n2.toWorld() - e.n1.toWorld()) * ((float)i / dividers),
                        this));
                    lineMem.Write(visual.EdgeColor.ToArgb());
                    lineMem.Write(
                        Node.invWorld(
                        e.n1.toWorld() + (e.n2.toWorld() - e.n1.toWorld()) * ((float)(i + 1) / dividers),
                        this));
                    lineMem.Write(visual.EdgeColor.ToArgb());
                }
            }
            mDynVB.Unlock();
            mDynVB.SetVBStream(Marshal.SizeOf(typeof(Vector2)) + 4, 0);

            if (layout == LayoutType.Hyperbolic)
            {
                float[] hyperbolicCenterf = { hyperbolicCenter.Real, hyperbolicCenter.Imag };
                mEffect.SetValue("hyperbolicCenter", hyperbolicCenterf);
            }
            mEffect.Technique = layout.ToString() + "Edges";
            mDevice.VertexDeclaration = vdNode;
            mDevice.RenderState.PointSpriteEnable = false;
            int passes = mEffect.Begin(0);
            for (int pass = 0; pass < passes; pass++)
            {
                mEffect.BeginPass(pass);
                mDevice.DrawPrimitives(PrimitiveType.LineList, 0, mEdges.Count * dividers);
                mEffect.EndPass();
            }
            mEffect.End();
        }

        /// <summary>
        /// Sets the shared matrices (orientation, then camera view and projection) and draws edges,
        /// nodes, backdrop and captions in that order. matWorld is reset to the identity here
        /// because drawLayout sets a scaling for the sphere.
        /// </summary>
        public void draw(Camera cam)
        {
            if (mEffect != null)
            {
                mEffect.SetValue("matWorld", Matrix.Identity);
                mEffect.SetValue("matVP", Matrix.Multiply(Matrix.Multiply(orientation, cam.View),cam.Proj));
                mEffect.SetValue("matView", cam.View);
                
                drawEdges();
                drawNodes();
                drawLayout();
                if (visual.DrawCaptions)
                    drawCaptions(cam);
            }
        }

        /// <summary>
        /// Advances the layout by one time step, capped at MaxTimestep, on the GPU or the CPU, and
        /// stores the elapsed wall time in the info viewer.
        /// </summary>
        public void updateLayout(float dt)
        {
            if (mNodes.Count == 0) return;

            DateTime n = DateTime.Now;
            if (dt > simulation.MaxTimestep) dt = simulation.MaxTimestep;

            if (simulation.UseGPUAcceleration)
            {
                updateLayoutGPU(dt);
            }
            else
            {
                // Nodes are moved one at a time inside this loop, so later nodes already see the
                // earlier nodes' new positions within the same step.
                float tension = 0.0f;
                // update the particule coordinates
                for (LinkedListNode<Node> i = mNodes.First; i != null; i = i.Next)
                {
                    Vector2 f = new Vector2(0.0f, 0.0f);  // f holds the sum of all forces affecting this node

                    // handle repulsion forces, which affect all nodes
                    for (LinkedListNode<Node> j = mNodes.First; j != null; j = j.Next)
                        if (i != j)
                        {
                            // toTangent's length is the layout distance, so dividing by d leaves a
                            // unit direction that is then scaled by the force magnitude.
                            Vector2 vx = i.Value.toTangent(j.Value);
                            float d = vx.Length();
                            f += vx * (1 / d) * repulsionForce(d);
                        }
                    // handle attraction forces, which only affect adjacent nodes
                    for (LinkedListNode<Edge> j = i.Value.adjacency.First; j != null; j = j.Next)
                    {
                        // An edge sits in the adjacency of both endpoints, so each end is pulled
                        // when its own turn comes.
                        Vector2 vx = i.Value.toTangent(j.Value.getOtherNode(i.Value));
                        float d = vx.Length();
                        f += vx * (1 / d) * attractionForce(d);
                    }
                    // cap displacement
                    float size = f.Length();
                    // For example, with MaxDisp 0.1 and a net force of length 0.4, the node moves
                    // 0.1·dt along the force direction. tension sums these capped magnitudes.
                    if (size > simulation.MaxDisp) size = simulation.MaxDisp;
                    i.Value.moveTangentOffset(Vector2.Normalize(f) * size * dt);
                    tension += size;
                }

                cool(dt);
                // Average capped force per node, scaled by 100 for display.
                tension /= mNodes.Count;
                infoviewer.Tension = tension * 100;
            }

            TimeSpan diff = DateTime.Now.Subtract(n);
            // Milliseconds plus whole seconds, so 1.25 s elapsed reports 1250.
            infoviewer.Time = diff.Milliseconds + diff.Seconds * 1000;

        }

        /// <summary>
        /// Repulsion k²/d with k = KOpt·ForceScale. It is positive, so it pushes away along
        /// toTangent's direction. With k = 0.5 and d = 0.25 it is 1.
        /// </summary>
        private float repulsionForce(float d)
        {
            return simulation.KOpt * simulation.ForceScale * simulation.KOpt * simulation.ForceScale / d;
        }

        /// <summary>
        /// Attraction -d²/k, negative so it pulls along the same direction. With k = 0.5 and d =
        /// 0.25 it is -0.125. Repulsion and attraction balance where d³ = k³, that is at d = k.
        /// </summary>
        private float attractionForce(float d)
        {
            return -d * d / (simulation.KOpt * simulation.ForceScale);
        }

        /// <summary>
        /// Area used to size k: 1 for the Euclidean square, 2π for the sphere and 4π for the
        /// hyperbolic disk.
        /// </summary>
        private static float layoutArea(LayoutType l)
        {
            switch (l)
            {
                case LayoutType.Euclidean:
                    return 1 * 1;
                case LayoutType.Spheric:
                    return (float)(2 * Math.PI);
                case LayoutType.Hyperbolic:
                    return (float)(2 * Math.PI * 2);
                default:
                    return 1f;
            }
        }

        /// <summary>
        /// k = sqrt(area / node count), so 4 Euclidean nodes give 0.5. An empty graph uses the
        /// whole area, giving sqrt(1) = 1.
        /// </summary>
        private float calcK(float area)
        {
            if (mNodes.Count > 0)
                return (float)Math.Sqrt(area / mNodes.Count);
            else
                return (float)Math.Sqrt(area);
        }

        private void cool(float dt)
        {
            float f = 1.0f/(float)Math.Pow(t, 0.25);
            float fa = f + dt;
            t = 1 / (float)Math.Pow(fa, 4);

            t = 1;
        }

        // given mouse position, unproject into layout specific coordinates
        // the given value can be invalid (outside of the projected layout)
        public Vector2 pickCoord(Point mauspos, Camera cam)
        {
            // Builds the mouse ray by unprojecting the pixel at depth 0 and at depth 1, with
            // orientation as the world matrix so the ray is in layout world space.
            Vector3 scrPosNear = new Vector3(mauspos.X, mauspos.Y, 0);
            Vector3 scrPosFar = new Vector3(mauspos.X, mauspos.Y, 1);
            Vector3 posN = Vector3.Unproject(scrPosNear, mDevice.Viewport, cam.Proj, cam.View, orientation);
            Vector3 posF = Vector3.Unproject(scrPosFar, mDevice.Viewport, cam.Proj, cam.View, orientation);

            Vector2 pos = new Vector2();
            switch (layout)
            {
                case LayoutType.Euclidean:
                    // see http://en.wikipedia.org/wiki/Line-plane_intersection
                    // calc stretching parameter t of formula ray=posN+t*(posF-posN)
                    // put formula into plane: <N,ray-p0>=0, <.,.> = scalar product, x*x+y*y+z*z=0
                    // put the ray formula into the equation and solve for t. Then compute ray=posN+t*(posF-posN)
                    Vector3 tmp = Plane.IntersectLine(new Plane(0, 0, 1, 0), posN, posF);
                    pos = new Vector2(tmp.X, tmp.Y);
                    break;

                case LayoutType.Spheric:
                    IntersectInformation Info = new IntersectInformation();
                    // Intersects the ray with the 0.99-radius mesh. The hit point is rebuilt from
                    // the triangle's three vertices and the hit's barycentric U and V, then
                    // invWorld normalizes it onto the unit sphere. A miss returns NaN coordinates.
                    if (sphere.Intersect(posN, Vector3.Normalize(posF - posN), out Info))
                    {
                        // The index buffer is read as 16-bit values, and both buffers are unlocked
                        // before the point is used.
                        int[] s = new int[] { sphere.NumberFaces * 3 };
                        System.Array ia = sphere.LockIndexBuffer(typeof(short), LockFlags.ReadOnly, s);
                        short pointIdx0 = (short)ia.GetValue(Info.FaceIndex * 3);
                        short pointIdx1 = (short)ia.GetValue(Info.FaceIndex * 3 + 1);
                        short pointIdx2 = (short)ia.GetValue(Info.FaceIndex * 3 + 2);

                        s = new int[] { sphere.NumberVertices };
                        System.Array va = sphere.LockVertexBuffer(typeof(Vector3), LockFlags.ReadOnly, s);
                        Vector3 point0 = (Vector3)va.GetValue(pointIdx0);
                        Vector3 point1 = (Vector3)va.GetValue(pointIdx1);
                        Vector3 point2 = (Vector3)va.GetValue(pointIdx2);

                        sphere.UnlockIndexBuffer();
                        sphere.UnlockVertexBuffer();
                        Vector3 p = (1.0f - Info.U - Info.V) * point0 + Info.U * point1 + Info.V * point2; // we are in mesh coordinates here
                        pos = Node.invWorld(p, this);        // so project back to the spheric coordinate system
                    }
                    else
                        pos = new Vector2(float.NaN, float.NaN);
                    break;

                case LayoutType.Hyperbolic:

                    // The ray meets the z = 0 plane, and invWorld then undoes the Möbius view so
                    // the result is in stored disk coordinates. Points at radius 1 or beyond are
                    // reported as NaN.
                    Vector3 tmp2 = Plane.IntersectLine(new Plane(0, 0, 1, 0), posN, posF);
                    pos = Node.invWorld(new Vector3(tmp2.X, tmp2.Y, 0), this);
                    if (pos.Length() >= 1)
                    {
                        pos = new Vector2(float.NaN, float.NaN);
                    }
                    break;
            }
            return pos;
        }

        // given mouse position, find the nearest node under the cursor
        // returns null if no node is close enough
        public Node pickNode(Point mauspos, Camera cam)
        {
            // An empty graph returns null before anything else, and the GPU path has its own
            // picker.
            if (mNodes.Count == 0) return null;
            if (simulation.UseGPUAcceleration) return pickNodeGPU(mauspos,cam);
            Vector2 scrPos = new Vector2(mauspos.X, mauspos.Y);
            Node p = null;
            float mindist = float.MaxValue;
            float minz = 1.0f;
            // Finds the node whose projected screen point is nearest the mouse and keeps its
            // projected depth for the radius test.
            foreach (Node n in mNodes)
            {
                Vector3 ppos = Vector3.Project(n.toWorld(), mDevice.Viewport, cam.Proj, cam.View, orientation);
                Vector2 diffvec = new Vector2(ppos.X, ppos.Y) - scrPos;
                float ldiff = diffvec.Length();
                if (ldiff < mindist)
                {
                    p = n;
                    mindist = ldiff;
                    minz = ppos.Z;
                }
            }
            // The nearest node is returned only if it lies within this radius: 3 pixels plus half
            // the node size over (camera z minus projected depth).
            float actRadius = 3.0f + getNodesize() / 2.0f / (cam.Position.Z - minz); 
            if (mindist < actRadius)
                return p;
            else
                return null;
        }

        /// <summary>
        /// Adds every node whose projected screen point lies inside r, edges included, to the
        /// selection without clearing earlier selections.
        /// </summary>
        public void selRect(Rectangle r, Camera cam)
        {
            foreach (Node n in mNodes)
            {
                Vector3 ppos = Vector3.Project(n.toWorld(), mDevice.Viewport, cam.Proj, cam.View, orientation);
                if (ppos.X >= r.Left && ppos.X <= r.Right && ppos.Y >= r.Top && ppos.Y <= r.Bottom)
                {
                    this.selectNode(n);
                }
            }
        }

        /// <summary>
        /// Removes each selected node with all its edges. Each edge is taken out of the other
        /// endpoint's adjacency and out of the graph's edge list, then the node and its texel are
        /// removed. k is recomputed afterwards from the new count.
        /// </summary>
        public void delSel()
        {
            foreach (Node n in selnodes)
            {
                foreach (Edge edge in n.adjacency)
                {
                    edge.getOtherNode(n).adjacency.Remove(edge);
                    mEdges.Remove(edge);
                }
                mNodes.Remove(n);
                if (Simulation.UseGPUAcceleration)
                    removeNodeFromTexture(n);
            }
            selnodes.Clear();
            if (infoviewer != null)
            {
                infoviewer.NodeCount = mNodes.Count;
                infoviewer.EdgeCount = mEdges.Count;
            }

            lChange();
        }

        /// <summary>
        /// Marks the node and appends it to selnodes. drawNodes shows marked nodes in red, and
        /// delSel removes them.
        /// </summary>
        public void selectNode(Node node)
        {
            node.sel = true;
            selnodes.AddLast(node);
        }

        public void unselect()
        {
            foreach (Node node in selnodes)
            {
                node.sel = false;
            }
            selnodes.Clear();
        }

        /// <summary>
        /// Sprite size grows with k and the visual scale: k = 0.5 and NodeScale 1 give 64.
        /// </summary>
        private float getNodesize()
        {
            return 128.0f*k*visual.NodeScale;
        }

        public Edge pickEdge()
        {
            return null;
        }

        /// <summary>
        /// Euclidean and spheric scrolling change the view matrix. Hyperbolic scrolling moves the
        /// Möbius center instead, with the multiplication by the identity leaving the orientation
        /// unchanged. The center is pulled back to length 0.99 if it leaves the disk's inside.
        /// </summary>
        public void scroll(Vector2 d)
        {
            // Input deltas are scaled to 1/100, so a drag of (10, 0) becomes a translation of 0.1
            // or a rotation of 0.1 radians about Y.
            d *= 0.01f;
            Matrix trans = Matrix.Identity;
            switch (layout)
            {
                case LayoutType.Euclidean:
                    trans = Matrix.Translation(d.X, d.Y, 0);
                    break;
                case LayoutType.Spheric:                 
                    trans = Matrix.RotationX(-d.Y)*Matrix.RotationY(d.X);
                    break;
                case LayoutType.Hyperbolic:
                    hyperbolicCenter += new Complex(d.X * 0.2f, d.Y * 0.2f);
                    if (Complex.Abs(hyperbolicCenter) > 0.99)
                        hyperbolicCenter *= (0.99f/Complex.Abs(hyperbolicCenter));
                    break;
            }
            // Each scroll is multiplied onto the existing orientation, so movements accumulate
            // until the Layout setter resets it.
            orientation = Matrix.Multiply(orientation, trans);
        }
        /// <summary>
        /// Gives a node's screen position and depth under the current orientation. Captions and the
        /// GPU picker's radius test use it.
        /// </summary>
        public Vector3 projectNode(Node n, Camera cam)
        {
            return Vector3.Project(n.toWorld(), mDevice.Viewport, cam.Proj, cam.View, orientation);
        }

        /// <summary>
        /// pulls a node by applying force f to it
        /// </summary>
        /// <param name="n"></param>
        /// <param name="f"></param>
        /// <param name="dt"></param>
        public void pullNode(Node n, Vector2 f, float dt)
        {
            // Moves a dragged node directly, outside the force loop. The pull is scaled, capped at
            // MaxDisp and multiplied by the clamped dt. For example, a pull of (4, 0) becomes
            // (0.2, 0), stays under a MaxDisp of 0.5, and with dt 0.1 moves 0.02.
            if (dt > simulation.MaxTimestep) dt = simulation.MaxTimestep;

            f *= 0.05f; // experimentell best
            if (f.Length() > simulation.MaxDisp)
                f *= (1.0f / f.Length()) * simulation.MaxDisp;

            f *= dt;
            switch (layout)
            {
                case LayoutType.Euclidean:
                    n.moveTangentOffset(f);
                    break;
                case LayoutType.Spheric:
                    n.moveTangentOffset(f);
                    break;
                // Hyperbolic moveTangentOffset moves opposite to its argument, so the negated pull
                // makes the node follow f.
                case LayoutType.Hyperbolic:
                    n.moveTangentOffset(-f);
                    break;
            }
        }


        /// <summary>
        /// Reads the current nodes texture back and scans texels in order for the first one holding
        /// INVALID_NODE. It writes the node's position there, records the slot in texIndex and
        /// pushes the texture back. If no texel is free, texIndex stays -1.
        /// </summary>
        private void addNodeToTexture(Node n)
        {
            if (mNodesTexture != null)
            {
                mNodesTexture[mCurrNodeTex].UpdateOffscreenSurface();

                GraphicsStream data = mNodesTexture[mCurrNodeTex].GetLockedData();

                Vector2 t = new Vector2();

                for (int i = 0; i < 1024; i++)
                {
                    t = (Vector2)data.Read(t.GetType());
                    if (t == INVALID_NODE)
                    {
                        // Read has already advanced past texel i, so the stream is moved back to
                        // i·8 bytes to overwrite it.
                        data.Seek(i * Marshal.SizeOf(typeof(Vector2)), SeekOrigin.Begin);
                        data.Write(n.Position);
                        n.texIndex = i;
                        // The rows in use must cover the new slot: texel 33 lies on row 1, so at
                        // least 2 rows.
                        mNodesTexUsedLines = Math.Max(mNodesTexUsedLines, (i + mNodesTexSize) / mNodesTexSize);
                        break;
                    }
                }
                mNodesTexture[mCurrNodeTex].UpdateGPUSurface();
            }
        }

        /// <summary>
        /// Marks the node's texel, found by its texIndex, INVALID_NODE; the GPU may have moved the
        /// node since its Position was last set.
        /// </summary>
        private void removeNodeFromTexture(Node n)
        {
            if (mNodesTexture != null)
            {
                mNodesTexture[mCurrNodeTex].UpdateOffscreenSurface();

                GraphicsStream data = mNodesTexture[mCurrNodeTex].GetLockedData();
                // A node without a slot is skipped. A cleared texel holds INVALID_NODE again, so
                // addNodeToTexture can reuse it.
                if (n.texIndex >= 0)
                {
                    data.Seek(n.texIndex * Marshal.SizeOf(typeof(Vector2)), SeekOrigin.Begin);
                    data.Write(INVALID_NODE);
                    n.texIndex = -1;
                }

                mNodesTexture[mCurrNodeTex].UpdateGPUSurface();
            }
        }

        /// <summary>
        /// sets the full rendertarget to a given color. The viewport is supposed to be resetted to the size of the backbuffer.
        /// used internally to draw a fullscreen quad, e.g. for use in pixel shaders as threads (every pixel only requesting one piece of data).
        /// </summary>
        /// <param name="size"></param>
        /// <param name="color"></param>
        private void clearScreen(Size size, Vector4 color)
        {
            // Draws a screen-space quad from (0,0) to the given size with the FullscreenQuad
            // technique, so every texel of the bound target is written with color. Callers pass
            // the target's own size.
            mEffect.Technique = "FullscreenQuad";
            mEffect.SetValue("color", color);

            GraphicsStream vbMem = mDynVB.Lock(Marshal.SizeOf(typeof(Vector4))*4);
            vbMem.Write(new Vector4(0, 0, 0, 1));
            vbMem.Write(new Vector4(size.Width, 0, 0, 1));
            vbMem.Write(new Vector4(-0.5f, size.Height, 0, 1));
            vbMem.Write(new Vector4(size.Width, size.Height, 0, 1));
            mDynVB.Unlock();
            mDynVB.SetVBStream(Marshal.SizeOf(typeof(Vector4)), 0);
            mDevice.VertexDeclaration = vdFullscreen;

            int np = mEffect.Begin(0);
            for (int i = 0; i < np; i++)
            {
                mEffect.BeginPass(i);
                mDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
                mEffect.EndPass();
            }
            mEffect.End();
        }

        /// <summary>
        /// Picks on the GPU in up to two reductions. The first pass draws one point per used row of
        /// the nodes texture into a one-row target. When more than one row is in use, a second pass
        /// reduces that row to a single texel. The result's first channel is read as a node index
        /// and the second is compared with the hit radius.
        /// </summary>
        private Node pickNodeGPU(Point mauspos, Camera cam)
        {
            // Converts the mouse position to normalized device coordinates with y pointing up. On
            // an 800-pixel-wide viewport, x = 200 gives -0.5, and the top edge gives y = 1.
            float fx = ((float)mauspos.X * 2) / mDevice.Viewport.Width - 1;
            float fy = 1 - (float)mauspos.Y * 2 / mDevice.Viewport.Height;
            float[] smpos = {fx, fy};
            mEffect.SetValue("mouseScreenPos", smpos);
            mEffect.SetValue("viewportSize", new float[] { mDevice.Viewport.Width, mDevice.Viewport.Height });

            mEffect.SetValue("matVP", Matrix.Multiply(Matrix.Multiply(orientation, cam.View), cam.Proj));

            mDevice.RenderState.AlphaBlendEnable = false;
            mDevice.RenderState.AlphaTestEnable = false;
            mDevice.RenderState.ZBufferEnable = false;
            mDevice.RenderState.CullMode = Cull.None;

            //****************************************
            // intermediate stage
            //****************************************
            mPickedIntermediate.StartRender();

            // Cleared to -1 so that untouched texels read as no node.
            clearScreen(new Size(mPickedIntermediate.GetXl(), mPickedIntermediate.GetYl()), new Vector4(-1, -1, -1, -1));

            float[] rtSize = { mPickedIntermediate.GetXl(), mPickedIntermediate.GetYl() };
            mEffect.SetValue("rtSize", rtSize);
            mEffect.Technique = "PickNearest" + layout.ToString() + "First";
            mEffect.SetValue("nodesTex", mNodesTexture[mCurrNodeTex].GetGPUSurface());
            // One vertex per used row, carrying the row index as a float.
            GraphicsStream indices = mDynVB.Lock(mNodesTexUsedLines * 4);
            for (int i = 0; i < mNodesTexUsedLines; i++)
                indices.Write((float)i);
            mDynVB.Unlock();
            mDynVB.SetVBStream(4, 0);
            mDevice.RenderState.PointSpriteEnable = false;
            mDevice.VertexDeclaration = vdPickNode;

            int passes = mEffect.Begin(0);
            for (int i = 0; i < passes; i++)
            {
                mEffect.BeginPass(i);
                mDevice.DrawPrimitives(PrimitiveType.PointList, 0, mNodesTexUsedLines);
                mEffect.EndPass();
            }
            mEffect.End();

            mPickedIntermediate.EndRender();

            float fbest = -1;
            float fbestt = 1e+30f;

            // With a single row, texel 0 of the intermediate target already holds the answer, so
            // the second stage is skipped.
            if (mNodesTexUsedLines > 1)
            {
                // picking stage
                mPickedNode.StartRender();
                clearScreen(new Size(mPickedNode.GetXl(), mPickedNode.GetYl()), new Vector4(-1, -1, -1, -1));
                float[] rtSize2 = { mPickedNode.GetXl() , mPickedNode.GetYl() };
                mEffect.SetValue("rtSize", rtSize2);
                mEffect.Technique = "PickNearest" + layout.ToString() + "Second";
                mEffect.SetValue("pickIntermediate", mPickedIntermediate.GetGPUSurface());
                indices = mDynVB.Lock(4);
                indices.Write(0.0f);
                mDynVB.Unlock();
                mDynVB.SetVBStream(4, 0);
                mDevice.RenderState.PointSpriteEnable = false;
                mDevice.VertexDeclaration = vdPickNode;

                passes = mEffect.Begin(0);
                for (int i = 0; i < passes; i++)
                {
                    mEffect.BeginPass(i);
                    mDevice.DrawPrimitives(PrimitiveType.PointList, 0, 1);
                    mEffect.EndPass();
                }
                mEffect.End();

                mPickedNode.EndRender();


                mPickedNode.UpdateOffscreenSurface();
                mPickedNode.GetLockedData().Seek(0, SeekOrigin.Begin);
                // Read advances the stream, so the second read gets the texel's second channel.
                fbest = (float)mPickedNode.GetLockedData().Read(fbest.GetType());
                fbestt = (float)mPickedNode.GetLockedData().Read(fbestt.GetType()); 
            }
            else
            {
                mPickedIntermediate.UpdateOffscreenSurface();
                mPickedIntermediate.GetLockedData().Seek(0, SeekOrigin.Begin);
                fbest = (float)mPickedIntermediate.GetLockedData().Read(fbest.GetType());
                fbestt = (float)mPickedIntermediate.GetLockedData().Read(fbestt.GetType()); 
            }

            // we must search for a node which has the same index fbest
            
            if (fbest >= 0)
            {
                foreach (Node n in mNodes)
                {
                    if (n.texIndex == fbest)
                    {
                        float minz = projectNode(n, cam).Z;
                        // Radius here is half the node size over (camera z minus projected depth).
                        // The node is returned only if the second value is below it.
                        float actRadius = getNodesize() / 2.0f / (cam.Position.Z - minz);
                        return (fbestt < actRadius) ? n : null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the nodes texture from the node list. Nodes get consecutive texIndex values in
        /// list order and their positions are written from texel 0. All remaining texels of the
        /// 1024 get INVALID_NODE, and the row count is rounded up, so 40 nodes occupy 2 rows.
        /// </summary>
        private void setupNodesTexture()
        {
            if (mNodesTexture != null)
            {
                mNodesTexture[mCurrNodeTex].GetLockedData().Seek(0, SeekOrigin.Begin);
                int i = 0;
                foreach (Node n in mNodes)
                {
                    n.texIndex = i++;
                    mNodesTexture[mCurrNodeTex].GetLockedData().Write(n.Position);
                }
                for (int j = 1024-i; j > 0; j--)
                    mNodesTexture[mCurrNodeTex].GetLockedData().Write(INVALID_NODE);
                mNodesTexture[mCurrNodeTex].UpdateGPUSurface();
                mNodesTexUsedLines = (i + mNodesTexSize - 1) / mNodesTexSize;
            }
        }

        /// <summary>
        /// Copies the positions computed on the GPU back into the nodes through the Position
        /// setter, so spheric tangents are refreshed. Nodes without a slot keep their old position.
        /// </summary>
        private void retrieveNodePositions()
        {
            if (mNodesTexture != null)
            {
                mNodesTexture[mCurrNodeTex].UpdateOffscreenSurface();
                GraphicsStream data = mNodesTexture[mCurrNodeTex].GetLockedData();
                foreach (Node n in mNodes)
                {
                    if (n.texIndex >= 0)
                    {
                        data.Seek(n.texIndex * Marshal.SizeOf(typeof(Vector2)), SeekOrigin.Begin);
                        n.Position = (Vector2)data.Read(n.Position.GetType());
                    }
                }
            }
        }

        /// <summary>
        /// Runs one GPU simulation step in three passes. The forces target is cleared, then
        /// repulsion is summed with one point per pair of node and used row, and attraction with
        /// one point per edge direction. The next positions are rendered into the other nodes
        /// texture from the forces, MaxDisp and dt, and the two textures swap roles.
        /// </summary>
        private void updateLayoutGPU(float dt)
        {
            mNodesForces.StartRender();

            clearScreen(new Size(mNodesForces.GetXl(), mNodesForces.GetYl()), new Vector4(0, 0, 0, 0));

            // first pass, sum repulsion of all nodes for every node
            GraphicsStream forceIndices = mDynVB.Lock(mNodes.Count * mNodesTexUsedLines * 4 * 2);
            // Pairs of (texIndex, row): 40 nodes over 2 rows give 80 points of 8 bytes.
            foreach (Node n in mNodes)
            {
                for (int i = 0; i < mNodesTexUsedLines; i++)
                {
                    forceIndices.Write((float)n.texIndex); forceIndices.Write((float)i);
                }
            }
            mDynVB.Unlock();
            mDynVB.SetVBStream(8, 0);
            mDevice.VertexDeclaration = vdCalcForce;
            mDevice.RenderState.PointSpriteEnable = false;
            mEffect.Technique = "SumRepulsion" + layout.ToString();
            mEffect.SetValue("nodesTex", mNodesTexture[mCurrNodeTex].GetGPUSurface());
            // The same k = KOpt·ForceScale as the CPU force laws.
            mEffect.SetValue("k", simulation.KOpt* simulation.ForceScale);

            int passes = mEffect.Begin(0);
            for (int i = 0; i < passes; i++)
            {
                mEffect.BeginPass(i);
                mDevice.DrawPrimitives(PrimitiveType.PointList, 0, mNodes.Count * mNodesTexUsedLines);
                mEffect.EndPass();
            }
            mEffect.End();


            if (mEdges.Count > 0)
            {
                // adding attraction of all linked nodes
                forceIndices = mDynVB.Lock(8 * mEdges.Count * 2);
                foreach (Edge e in mEdges)
                {
                    // Each edge yields both (n1, n2) and (n2, n1) so that both endpoints receive
                    // the attraction, as the CPU loop does through each adjacency list.
                    forceIndices.Write((float)e.n1.texIndex); forceIndices.Write((float)e.n2.texIndex);
                    forceIndices.Write((float)e.n2.texIndex); forceIndices.Write((float)e.n1.texIndex);
                }
                mDynVB.Unlock();
                mDynVB.SetVBStream(8, 0);
                mEffect.Technique = "AddAttraction" + layout.ToString();
                passes = mEffect.Begin(0);
                for (int i = 0; i < passes; i++)
                {
                    mEffect.BeginPass(i);
                    mDevice.DrawPrimitives(PrimitiveType.PointList, 0, mEdges.Count * 2);
                    mEffect.EndPass();
                }
                mEffect.End();
            }
            

            mNodesForces.EndRender();

            mNodesTexture[1-mCurrNodeTex].StartRender();

            // The target starts as all INVALID_NODE, then the quad below covers the whole 32×32
            // texture.
            clearScreen(new Size(mNodesTexSize, mNodesTexSize), new Vector4(INVALID_NODE.X, INVALID_NODE.Y, 0, 0));
            
            // third pass, update node positions
            mEffect.Technique = "MoveNodes" + layout.ToString();
            mEffect.SetValue("forcesTex", mNodesForces.GetGPUSurface());
            mEffect.SetValue("maxNodeMove", simulation.MaxDisp);
            mEffect.SetValue("dTime", dt );

            // Four vertices, each a pretransformed Vector4 position plus a Vector2 texture
            // coordinate running from (0,0) to (1,1) across the texture.
            GraphicsStream vbMem = mDynVB.Lock((Marshal.SizeOf(typeof(Vector4))+Marshal.SizeOf(typeof(Vector2))) * 4);
            vbMem.Write(new Vector4(0, 0, 0, 1));
            vbMem.Write(new Vector2(0, 0));
            vbMem.Write(new Vector4(mNodesTexSize, 0, 0, 1));
            vbMem.Write(new Vector2(1, 0));
            vbMem.Write(new Vector4(-0.5f, mNodesTexSize, 0, 1));
            vbMem.Write(new Vector2(0, 1));
            vbMem.Write(new Vector4(mNodesTexSize, mNodesTexSize, 0, 1));
            vbMem.Write(new Vector2(1, 1));
            mDynVB.Unlock();
            mDynVB.SetVBStream(Marshal.SizeOf(typeof(Vector4)) + Marshal.SizeOf(typeof(Vector2)), 0);
            mDevice.VertexDeclaration = vdMoveNodes;
            passes = mEffect.Begin(0);
            for (int i = 0; i < passes; i++)
            {
                mEffect.BeginPass(i);
                mDevice.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);
                mEffect.EndPass();
            }
            mEffect.End();
            // Once the pass ends, the freshly written texture becomes current, and drawing,
            // picking and the next step read from it.
            mNodesTexture[1 - mCurrNodeTex].EndRender();

            // swap
            mCurrNodeTex = 1 - mCurrNodeTex;
        }

        /// <summary>
        /// Hands positions over between modes: switching on uploads the current node positions, and
        /// switching off reads the GPU positions back.
        /// </summary>
        private void simulation_OnGPUAccelUseChange(object sender, EventArgs e)
        {
            if (simulation.UseGPUAcceleration)
                setupNodesTexture();
            else
                retrieveNodePositions();
        }

        /// <summary>
        /// Works like drawNodes, but each vertex carries only the node's texel index and color, and
        /// the NodesGPU technique is given the current nodes texture to read positions from.
        /// </summary>
        private void drawNodesGPU()
        {
            GraphicsStream nodeMem = mDynVB.Lock(mNodes.Count * 8);
            foreach (Node n in mNodes)
            {
                nodeMem.Write((float)n.texIndex);
                if (n.sel)
                    nodeMem.Write(Color.Red.ToArgb());
                else
                    nodeMem.Write(visual.NodeColor.ToArgb());
            }
            mDynVB.Unlock();
            mDynVB.SetVBStream(8, 0);
            if (layout == LayoutType.Hyperbolic)
            {
                float[] hyperbolicCenterf = { hyperbolicCenter.Real, hyperbolicCenter.Imag };
                mEffect.SetValue("hyperbolicCenter", hyperbolicCenterf);
            }
            mEffect.Technique = layout.ToString() + "NodesGPU";
            mEffect.SetValue("psize", getNodesize());
            mEffect.SetValue("nodesTex", mNodesTexture[mCurrNodeTex].GetGPUSurface());
            mDevice.VertexDeclaration = vdNodeGPU;
            mDevice.RenderState.PointSpriteEnable = true;
            int passes = mEffect.Begin(0);
            for (int pass = 0; pass < passes; pass++)
            {
                mEffect.BeginPass(pass);
                mDevice.DrawPrimitives(PrimitiveType.PointList, 0, mNodes.Count);
                mEffect.EndPass();
            }
            mEffect.End();
        }

        /// <summary>
        /// Two vertices per edge, one for each endpoint's texel index, drawn as a list of
        /// mEdges.Count lines. Spheric edges are not subdivided on this path.
        /// </summary>
        private void drawEdgesGPU()
        {
            GraphicsStream lineMem = mDynVB.Lock(mEdges.Count * 2 * 8);
            foreach (Edge e in mEdges)
            {
                lineMem.Write((float)e.n1.texIndex);
                lineMem.Write(visual.EdgeColor.ToArgb());
                lineMem.Write((float)e.n2.texIndex);
                lineMem.Write(visual.EdgeColor.ToArgb());
            }
            mDynVB.Unlock();
            mDynVB.SetVBStream(8, 0);
            if (layout == LayoutType.Hyperbolic)
            {
                float[] hyperbolicCenterf = { hyperbolicCenter.Real, hyperbolicCenter.Imag };
                mEffect.SetValue("hyperbolicCenter", hyperbolicCenterf);
            }
            mEffect.Technique = layout.ToString() + "EdgesGPU";
            mEffect.SetValue("nodesTex", mNodesTexture[mCurrNodeTex].GetGPUSurface());
            mDevice.VertexDeclaration = vdNodeGPU;
            mDevice.RenderState.PointSpriteEnable = false;
            int passes = mEffect.Begin(0);
            for (int pass = 0; pass < passes; pass++)
            {
                mEffect.BeginPass(pass);
                mDevice.DrawPrimitives(PrimitiveType.LineList, 0, mEdges.Count);
                mEffect.EndPass();
            }
            mEffect.End();
        }


        /// <summary>
        /// Empties nodes and edges, resets the displayed counts and tension, and on the GPU path
        /// refills the texture with INVALID_NODE.
        /// </summary>
        public void clear()
        {
            mNodes.Clear();
            mEdges.Clear();
            infoviewer.EdgeCount = mEdges.Count;
            infoviewer.NodeCount = mNodes.Count;
            infoviewer.Tension = 0;
            if (simulation.UseGPUAcceleration)
                setupNodesTexture();

        }

        // graph description writer
        public void save(string fn, bool layout)
        {
            // Writes ';'-prefixed header lines, an optional LAYOUT line, then one NODE line per
            // node and one EDGE line per edge. Node IDs start at 1 and follow list order, and the
            // Hashtable maps each node to its ID for the EDGE lines. Numbers use float.ToString
            // with the current culture, and open reads them back with float.Parse.
            TextWriter output = new StreamWriter(fn);

            output.WriteLine("; Graph file");
            output.WriteLine(";###########");
            output.WriteLine(";");
            // LAYOUT is written before any NODE line so that open switches the layout before it
            // creates nodes, because setting Layout afterwards would re-randomize them.
            if (layout)
            {
                output.WriteLine(";General:");
                output.WriteLine("LAYOUT: " + this.Layout.ToString());
            }
            output.WriteLine(";Nodes:");
            Hashtable h = new Hashtable();

            int id = 1;
            String s;
            foreach (Node n in mNodes)
            {
                h.Add(n, id);
                s = "NODE: ID=" + id.ToString() + "; CAPTION=\"" + n.caption + "\";";

                if (layout)
                {
                    // An example line: NODE: ID=1; CAPTION="a"; X=0.5; Y=0.25;
                    s += " X=" + n.Position.X.ToString() + "; Y=" + n.Position.Y.ToString() + ";";
                }
                output.WriteLine(s);
                id++;
            }

            output.WriteLine(";Edges:");
            foreach (Edge e in mEdges)
            {
                output.WriteLine("EDGE: START=" + h[e.n1] + "; END=" + h[e.n2] + ";");
            }

            output.Close();
        }

        // graph description reader
        public void open(String fn)
        {
            // clear everything
            mNodes.Clear();
            // Rebuilds the graph from a file written by save. Lines starting with ';' are skipped
            // and spaces outside quotes are removed. NODE, EDGE and LAYOUT lines are parsed by
            // finding each KEY= marker and the next ';'. A Hashtable maps file IDs to nodes so
            // that EDGE lines can link them.
            mEdges.Clear();
            selnodes.Clear();
            Hashtable ht = new Hashtable();

            // The whole file is read at once and then walked line by line.
            TextReader input = new StringReader(File.ReadAllText(fn));
            string s;
            while ((s = input.ReadLine()) != null)
            {
                if (!s.StartsWith(";"))
                {
                    // Drops the spaces outside quotes, so a caption keeps its own.
                    s = Regex.Replace(s, " (?=[^\"]*(\"[^\"]*\"[^\"]*)*$)", "");
                    if (s.StartsWith("NODE:"))
                    {
                        int p1 = s.IndexOf("ID=");
                        int p2 = s.IndexOf("CAPTION=");
                        int p3 = s.IndexOf("X=");
                        int p4 = s.IndexOf("Y=");
                        // After space removal a line reads NODE:ID=1;CAPTION="ab";X=0.5;Y=0.25;
                        // and ID= is found at 5 with its ';' at 9, giving length 9 - 1 - 5 - 2 = 1
                        // and the text 1. A marker is never at index 0 because the line starts
                        // with NODE:, so a result above 0 means found.
                        string id = (p1 > 0) ? s.Substring(p1 + 3, s.IndexOf(';', p1) - 1 - p1 - 2) : "";
                        // The start skips the marker and the opening quote, and the length stops
                        // before the closing quote. With the marker at 10 and ';' at 22, it yields
                        // ab.
                        string caption = (p2 > 0) ? s.Substring(p2 + 9, s.IndexOf(';', p2) - 2 - p2 - 8) : "";
                        string x = (p3 > 0) ? s.Substring(p3 + 2, s.IndexOf(';', p3) - p3 - 2) : "";
                        string y = (p4 > 0) ? s.Substring(p4 + 2, s.IndexOf(';', p4) - p4 - 2) : "";

                        Node n;
                        // Without both coordinates the node is placed randomly for the current
                        // layout.
                        if (x.Length > 0 && y.Length > 0)
                            n = new Node(caption, this, float.Parse(x), float.Parse(y));
                        else
                            n = new Node(caption, this);
                        // A repeated ID makes Hashtable.Add throw. addNode also places the node in
                        // the texture when the GPU path is active.
                        ht.Add(Int32.Parse(id), n);
                        addNode(n);
                    }
                    else if (s.StartsWith("EDGE:"))
                    {
                        int p1 = s.IndexOf("START=");
                        int p2 = s.IndexOf("END=");
                        // EDGE:START=1;END=2; is parsed the same way: START= is at 5 and its ';'
                        // at 12, giving length 1. A missing marker gives -1.
                        string start = (p1 > 0) ? s.Substring(p1 + 6, s.IndexOf(';', p1) - 1 - p1 - 5) : "-1";
                        string end = (p2 > 0) ? s.Substring(p2 + 4, s.IndexOf(';', p2) - 1 - p2 - 3) : "-1";

                        // An ID that is not in the table makes the Hashtable indexer return null
                        // for that endpoint.
                        Edge e = new Edge((Node)ht[Int32.Parse(start)], (Node)ht[Int32.Parse(end)]);
                        addEdge(e);
                    }
                    else if (s.StartsWith("LAYOUT:"))
                    {
                        // After space removal the line reads LAYOUT:Spheric, so the name starts at
                        // index 7. An unknown name leaves the layout unchanged.
                        string layoutName = s.Substring(7);
                        if (layoutName == LayoutType.Euclidean.ToString())
                            this.Layout = LayoutType.Euclidean;
                        else if (layoutName == LayoutType.Spheric.ToString())
                            this.Layout = LayoutType.Spheric;
                        else if (layoutName == LayoutType.Hyperbolic.ToString())
                            this.Layout = LayoutType.Hyperbolic;
                    }
                }
            }
            input.Close();
            infoviewer.EdgeCount = mEdges.Count;
            infoviewer.NodeCount = mNodes.Count;
            infoviewer.Tension = 0;
            // The texture is rebuilt from all loaded nodes whenever the device supports the GPU
            // path, assigning fresh texIndex values in list order.
            if (simulation.SupportGPUAcceleration)
                setupNodesTexture();
        }
    }
}
