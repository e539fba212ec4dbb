using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace SpringEmbedders
{
	/// <summary>
	/// Main program window class
	/// </summary>
	public partial class GraphViewer : System.Windows.Forms.Form
	{
		/// <summary>
		/// camera used for rendering
		/// </summary>
		private Camera cam = new Camera();

		/// <summary>
		/// zoom factor in orthogonal projection (height of projection space)
		/// </summary>
		private float zoom = 2.2f;
		private Microsoft.Win32.MouseHook hook = new Microsoft.Win32.MouseHook();

		/// <summary>
		/// current state of the mouse action
		/// </summary>
		enum STATE
		{
			/// <summary>
			/// EDITMODE is idle editing, SCROLL is a right-drag pan, SEL is a box drag, CANCREATE
			/// lets the next click add a node or start an edge, CREATEEDGE waits for the end node,
			/// and VIEWMODE drags nodes.
			/// </summary>
			EDITMODE = 0,
			SCROLL = 1,
			SEL = 2,
			CANCREATE = 3,
			CREATEEDGE = 4,
			VIEWMODE = 5,
		};

		/// <summary>
		/// The program starts in VIEWMODE, where left clicks pick a node to drag.
		/// </summary>
		private STATE state = STATE.VIEWMODE;
		private STATE State
		{
			get { return state; }
			set { state = value; }
		}


		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem aBoutToolStripMenuItem;

		private System.Windows.Forms.Panel pnRenderView;
		private System.Windows.Forms.Panel pnControls;

		/// <summary>
		/// UI components
		/// for graph edit mode
		/// </summary>
		private GraphEdit graphEdit = new GraphEdit();
		private GroupBoxDropContainer gbdcEditRollout = new GroupBoxDropContainer();
		private System.Windows.Forms.ToolStripMenuItem viewModeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editModeToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;

		/// <summary>
		/// About dialog box
		/// </summary>
		private AboutBox mAboutBox = new AboutBox();

		/// <summary>
		/// D3DDevice
		/// Children:
		/// Graph
		/// </summary>
		private Device device = null;

		/// <summary>
		/// main graph object
		/// </summary>
		private Graph graph = null;

		/// <summary>
		/// Time of last frame calculation
		/// </summary>
		private DateTime time;

		/// <summary>
		/// Last mouse position while scrolling, in screen coordinates, as the hook delivers them.
		/// </summary>
		private Vector2 mauspos = new Vector2(0, 0);

		/// <summary>
		/// Start corner of the selection box, in render panel client coordinates.
		/// </summary>
		private System.Drawing.Point selstart = new System.Drawing.Point(0, 0);
		/// <summary>
		/// The first node of an edge being created. It is non-null only in CREATEEDGE.
		/// </summary>
		private Graph.Node startnode = null;

		/// <summary>
		/// The node being dragged toward the cursor in VIEWMODE. It is null when no drag is active.
		/// </summary>
		private Graph.Node pullnode = null;

		/// <summary>
		/// used to draw mouse helper
		/// </summary>
		private VertexDeclaration vdSel = null;
		private GroupBoxDrop gbdEdit;

		private bool bNoDraw = false;

		private global::Microsoft.DirectX.Direct3D.Font font;
		private int frames;

		private NodeDlg mNodeDlg = new NodeDlg();

		private int currFPS = 1;
		private DateTime frameCountStart = DateTime.Now;

		/// <summary>
		/// Constructor
		/// </summary>
		public GraphViewer()
		{
			InitializeComponent();

			// init UI
			this.gbdEdit = new GroupBoxDrop(this.graphEdit, "General");

			// State follows the edit panel's mode on every change, which discards any
			// half-finished selection, scroll or edge.
			this.graphEdit.ModeChanged += new EventHandler(graphEdit_ModeChanged);

			// init input handler
			this.hook.Install();
			// The hook sees mouse releases and moves anywhere, so scrolling and box selection
			// still end when the button is released outside the panel.
			this.hook.MouseUp += new SpringEmbedders.Microsoft.Win32.MouseHookEventHandler(hook_MouseUp);
			this.hook.MouseMove += new SpringEmbedders.Microsoft.Win32.MouseHookEventHandler(hook_MouseMove);
			// The wheel is also taken from the form, because the panel only gets wheel messages
			// while it has focus.
			pnRenderView.MouseWheel += new MouseEventHandler(pnRenderView_MouseWheel);
			this.MouseWheel += new MouseEventHandler(pnRenderView_MouseWheel);

			this.gbdcEditRollout.Dock = DockStyle.Fill;
			this.pnControls.Controls.Add(this.gbdcEditRollout);
			this.gbdcEditRollout.AddDrop(this.gbdEdit);
			// Called once here so that the first layout sizes the render panel before the camera
			// uses its aspect ratio.
			GraphViewer_SizeChanged(this, new System.EventArgs());

			// init camera
			cam.Position = new Vector3(0f, 0f, zoom);
			cam.lookAt(new Vector3(0f, 0f, 0f), new Vector3(0f, -1f, 0f));
			// The orthographic width is zoom times the panel's aspect ratio, so the view is not
			// stretched. For an 800x600 panel at zoom 2.2, the projection space is about 2.93 by
			// 2.2.
			cam.orthoProj(zoom * this.pnRenderView.Width / this.pnRenderView.Height, zoom, 0f, 1000f);

			this.time = System.DateTime.Now;
		}

		/// <summary>
		/// Method to set State according to mode of GraphEdit.
		/// GraphEdit throws event on every change.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void graphEdit_ModeChanged(object sender, System.EventArgs e)
		{
			//if edit mode
			if (this.graphEdit.InEditMode)
				this.State = STATE.EDITMODE;
			else
				this.State = STATE.VIEWMODE;
		}

		/// <summary>
		/// Method to execute on MouseMove event of Hook
		/// Scrolls graph if in scroll mode
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void hook_MouseMove(object sender, SpringEmbedders.Microsoft.Win32.MouseHookEventArgs e)
		{
			//if scroll mode
			if (this.State == STATE.SCROLL)
			{
				//create vector2 of mouse position
				Vector2 actmouspos = new Vector2(e.X, e.Y);
				//tell graph to scoll with difference between actual mouspos and last mouspos
				graph.scroll(actmouspos - mauspos);
				//set last mouspos to actual mouspos
				mauspos = actmouspos;
			}
		}

		/// <summary>
		/// Method to execute on MouseWheel event of renderview
		/// Zooms graphview
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">determines amount of zoom by e.Delta (amount of wheel rotation)</param>
		private void pnRenderView_MouseWheel(object sender, MouseEventArgs e)
		{
			//recalculate zoom
			zoom *= 1.0f - e.Delta / 2000.0f;
			//reposition camera
			cam.Position = new Vector3(cam.Position.X, cam.Position.Y, zoom);
			//recalculate projection matrix
			cam.orthoProj(zoom * this.pnRenderView.Width / this.pnRenderView.Height, zoom, -1f, 1000f);
		}

		/// <summary>
		/// Method to create a D3D9 device
		/// The device is created in full_screen_mode = NO
		/// with a "BackBufferCount = 1" ...
		/// </summary>
		public void Init3D()
		{
			// If the device constructor throws, device stays null, and Render and Reset return
			// early.
			try
			{
				// Fill in the presentParameters structure
				PresentParameters presentParameters = new PresentParameters();
				presentParameters.Windowed = true;
				presentParameters.SwapEffect = SwapEffect.Discard;
				presentParameters.BackBufferCount = 1;
				presentParameters.BackBufferWidth = this.pnRenderView.Width;
				presentParameters.BackBufferHeight = this.pnRenderView.Height;
				presentParameters.BackBufferFormat = Format.X8R8G8B8;
				presentParameters.DeviceWindow = this.pnRenderView;
				presentParameters.EnableAutoDepthStencil = true;
				presentParameters.AutoDepthStencilFormat = DepthFormat.D24X8;
				// Immediate presentation does not wait for vertical sync, so the frame rate is not
				// capped by the display.
				presentParameters.PresentationInterval = PresentInterval.Immediate;

				//create direct3d device
				device = new Device(0, DeviceType.Hardware, this.pnRenderView, CreateFlags.HardwareVertexProcessing, new PresentParameters[] { presentParameters } );
				//setup eventhandler for device reset event
				device.DeviceReset += new System.EventHandler(this.OnResetDevice);
				//set presentparameters to new device
				this.OnResetDevice(this.device, null);

				//create graph with device
				graph = new Graph(device);

				//add UI for simulation, visualization and infoviewer
				gbdcEditRollout.AddDrop(new GroupBoxDrop(graph.InfoViewer, "Graph Info"));
				gbdcEditRollout.AddDrop(new GroupBoxDrop(graph.Simulation, "Simulation Parameters"));
				gbdcEditRollout.AddDrop(new GroupBoxDrop(graph.Visual, "Visual Parameters"));

				//tell editor to link graph
				((GraphEdit)this.gbdEdit.Content).Graph = this.graph;

				//create mouse helper drawer
				VertexElement[] VertexElements = new VertexElement[]
                {
                            new VertexElement(0, 0, DeclarationType.Float4, DeclarationMethod.Default, DeclarationUsage.PositionTransformed, 0),
                            VertexElement.VertexDeclarationEnd
                };
				// PositionTransformed float4 vertices are screen pixels (x, y, z = 0, rhw = 1).
				// The helper lines are therefore drawn in panel pixels without the camera
				// matrices.
				vdSel = new VertexDeclaration(this.device, VertexElements);

				// create font
				font = new global::Microsoft.DirectX.Direct3D.Font(device,
					20,
					0,
					FontWeight.Normal,
					0,
					false,
					CharacterSet.Default,
					Precision.Default,
					FontQuality.Default,
					PitchAndFamily.DefaultPitch,
					"Arial Black");

				bNoDraw = false;
			}
			catch (DirectXException e)
			{
				MessageBox.Show(e.ToString());
			}
		}

		/// <summary>
		/// Method to reset the device properters like color and matrices
		/// </summary>
		public void OnResetDevice(object sender, System.EventArgs e)
		{
			// not neccessary here
		}

		/// <summary>
		/// Method to render the whole 3d scene
		/// </summary>
		public void Render()
		{
			// bNoDraw is set by OnResize while the window is minimized or hidden, and device stays
			// null until Init3D succeeds.
			if (device == null || bNoDraw) return;

			bool inScene = false;
			try
			{
				// set background
				device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, System.Drawing.Color.White, 1.0f, 0);
				// start scene
				device.BeginScene();
				inScene = true;

				//get current time
				DateTime now = DateTime.Now;
				//calc span between now and last frame time
				TimeSpan elapsed = now.Subtract(time);
				//set newframe to last frame time
				time = now;
				//get elapsed time in seconds
				double elapsedSeconds = elapsed.TotalMilliseconds / 1000.0;

				// pullnode is only set by a left press in VIEWMODE without GPU acceleration, and
				// any mouse release clears it. Dragging therefore lasts only while the button is
				// held.
				if (pullnode != null)
				{
					//in dragmode
					//create point for mousepos
					System.Drawing.Point mousepoint = this.pnRenderView.PointToClient(Cursor.Position);
					//project center of focus node to get screencoords
					Vector3 nodecoords = graph.projectNode(pullnode, cam);

					//calc difference vector
					Vector2 distdrag = new Vector2(mousepoint.X - nodecoords.X, mousepoint.Y - nodecoords.Y);

					//if graph is layouted in window plane, there is nothing to transform, so only do this if sphere
					if (graph.Layout == Graph.LayoutType.Spheric)
					{
						//get spherecoords
						Vector2 nodecoordswin = graph.pickCoord(mousepoint, cam);
						//if point is on sphere
						if (!float.IsNaN(nodecoordswin.X) && !float.IsNaN(nodecoordswin.Y))
						{
							//pull nodes by vector
							graph.pullNode(pullnode, distdrag, (float)elapsedSeconds);
						}
					}
					else
					{
						// In the flat layout every screen point maps to the plane, so the node is
						// always pulled.
						graph.pullNode(pullnode, distdrag, (float)elapsedSeconds);
					}
				}

				// The layout advances by the real time since the last frame, so simulation speed
				// does not depend on the frame rate.
				if (this.graph.Simulation.Realtime)
					graph.updateLayout((float)elapsedSeconds);

				graph.draw(cam);

				//zeichne mauszeiger je nach state, und je nach anderen faktoren
				if (this.State == STATE.SEL)
					drawSelRect();
				else if (this.State == STATE.CREATEEDGE)
					this.drawCreateEdge();
				else if (this.State == STATE.VIEWMODE)
					drawPull();

				//calc frames

				frames++;
				TimeSpan spanCount = now.Subtract(this.frameCountStart);
				// The FPS figure refreshes after more than one second or more than 100 frames,
				// whichever comes first. For example, 101 frames in 500 ms gives 101 * 1000 / 500
				// = 202.
				if (spanCount.TotalMilliseconds > 1000 || frames > 100)
				{
					this.frameCountStart = now;
					this.currFPS = (int)((frames * 1000) / spanCount.TotalMilliseconds);
					this.frames = 0;
				}

				// With NoClip, the 1x1 rectangle only anchors the text's top-left corner at (3,
				// 0).
				Rectangle pos = new Rectangle(new System.Drawing.Point(3, 0), new Size(1, 1));
				font.DrawText(null, "FPS: " + this.currFPS, pos, DrawTextFormat.SingleLine | DrawTextFormat.NoClip, Color.Black);

				// end scene
				device.EndScene();
				inScene = false;
				device.Present();
			}
			catch (Exception e)
			{
				// Any failure during a frame ends the scene it began and is shown in a message box,
				// and the next paint tries again.
				if (inScene)
					device.EndScene();
				MessageBox.Show(e.ToString());
			}
		}

		/// <summary>
		/// event executed when window is minimized
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			//set bNoDraw = true if not visible or minimized
			bNoDraw = (this.WindowState == FormWindowState.Minimized || !this.Visible);
		}

		/// <summary>
		/// Method to reset the device to new width and height
		/// </summary>
		public void Reset()
		{
			if (this.device == null) return;

			Console.WriteLine("Reset");

			// Fill in the presentparameters structure with new size
			PresentParameters presentParameters = new PresentParameters();
			presentParameters.Windowed = true;
			presentParameters.SwapEffect = SwapEffect.Discard;
			presentParameters.BackBufferCount = 1;
			presentParameters.BackBufferWidth = this.pnRenderView.Width;
			presentParameters.BackBufferHeight = this.pnRenderView.Height;
			presentParameters.BackBufferFormat = Format.X8R8G8B8;
			presentParameters.DeviceWindow = this.pnRenderView;
			presentParameters.EnableAutoDepthStencil = true;
			presentParameters.AutoDepthStencilFormat = DepthFormat.D24X8;
		}

		/// <summary>
		/// Method to draw a helper line from focus node to mouse position
		/// </summary>
		private void drawPull()
		{
			//do not draw if not focus node
			if (pullnode == null)
				return;

			//get mouse position relative to renderview
			System.Drawing.Point mousepoint = this.pnRenderView.PointToClient(Cursor.Position);
			//project focus node to screen window to estimate vertexpositions too
			Vector3 nodecoords = graph.projectNode(pullnode, cam);

			//create vertexbuffer with 2 points
			VertexBuffer vSel = new VertexBuffer(this.device, System.Runtime.InteropServices.Marshal.SizeOf(typeof(Vector4)) * 2, Usage.Dynamic | Usage.WriteOnly, VertexFormats.None, Pool.Default);
			//Lock, get stream, unlock
			GraphicsStream vStream = vSel.Lock(0, 0, LockFlags.Discard);
			//write vertices into stream
			vStream.Write(new Vector4(mousepoint.X, mousepoint.Y, 0.0f, 1f));
			// Two vertices in a LineStrip make one primitive, hence the count of 1 in
			// DrawPrimitives.
			vStream.Write(new Vector4(nodecoords.X, nodecoords.Y, 0.0f, 1f));
			vSel.Unlock();

			//choose technique
			this.graph.FX.Technique = "ProjColor";
			//set color (must be done each frame)
			this.graph.FX.SetValue("color", new Vector4(1, 1, 0, 1));
			//set stream source and vertexdeclaration
			device.SetStreamSource(0, vSel, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(Vector4)));
			device.VertexDeclaration = vdSel;
			//disable pointsprite
			device.RenderState.PointSpriteEnable = false;
			//begin rendering current effect (number of passes, with flags 0 = untouched)
			int numPasses = this.graph.FX.Begin(0);
			//for each pass
			for (int i = 0; i < numPasses; i++)
			{
				//begin ith pass
				this.graph.FX.BeginPass(i);
				//draw, start vertex, primitive count
				device.DrawPrimitives(PrimitiveType.LineStrip, 0, 1);
				//end ith pass
				this.graph.FX.EndPass();
			}
			//end rendering current effect
			this.graph.FX.End();

			//delete vertexbuffer
			vSel.Dispose();
		}

		/// <summary>
		/// Method to draw a helper rectangle from start of drag to mouse position
		/// </summary>
		private void drawSelRect()
		{
			//analog to drawPull (STATE SEL...)
			//get current mouse position
			System.Drawing.Point cur = this.pnRenderView.PointToClient(Cursor.Position);

			//calc and write vertexbuffer
			VertexBuffer vSel = new VertexBuffer(this.device, System.Runtime.InteropServices.Marshal.SizeOf(typeof(Vector4)) * 5, Usage.Dynamic | Usage.WriteOnly, VertexFormats.None, Pool.Default);
			GraphicsStream vStream = vSel.Lock(0, 0, LockFlags.Discard);
			vStream.Write(new Vector4(this.selstart.X, this.selstart.Y, 0.0f, 1f));
			vStream.Write(new Vector4(cur.X, this.selstart.Y, 0.0f, 1f));
			vStream.Write(new Vector4(cur.X, cur.Y, 0.0f, 1f));
			vStream.Write(new Vector4(this.selstart.X, cur.Y, 0.0f, 1f));
			// The first corner is repeated so the five-vertex LineStrip closes the box with 4
			// segments.
			vStream.Write(new Vector4(this.selstart.X, this.selstart.Y, 0.0f, 1f));
			vSel.Unlock();

			//draw
			this.graph.FX.Technique = "ProjColor";
			this.graph.FX.SetValue("color", new Vector4(0, 1, 1, 1));
			device.SetStreamSource(0, vSel, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(Vector4)));
			device.VertexDeclaration = vdSel;
			device.RenderState.PointSpriteEnable = false;
			int numPasses = this.graph.FX.Begin(0);
			for (int i = 0; i < numPasses; i++)
			{
				this.graph.FX.BeginPass(i);
				// The count is 4 segments for the 5 vertices written above.
				device.DrawPrimitives(PrimitiveType.LineStrip, 0, 4);
				this.graph.FX.EndPass();
			}

			this.graph.FX.End();

			//delete vertexbuffer
			vSel.Dispose();
		}

		/// <summary>
		/// Method to draw a helper line from start node to mouse position
		/// </summary>
		private void drawCreateEdge()
		{
			//analog to drawSelRect and drawPull
			System.Drawing.Point cur = this.pnRenderView.PointToClient(Cursor.Position);
			// startnode is non-null here, because CREATEEDGE is only entered together with setting
			// startnode in pnRenderView_MouseClick.
			Vector3 nodecoords = graph.projectNode(this.startnode, cam);

			VertexBuffer vSel = new VertexBuffer(this.device, System.Runtime.InteropServices.Marshal.SizeOf(typeof(Vector4)) * 2, Usage.Dynamic | Usage.WriteOnly, VertexFormats.None, Pool.Default);
			GraphicsStream vStream = vSel.Lock(0, 0, LockFlags.Discard);
			vStream.Write(new Vector4(nodecoords.X, nodecoords.Y, 0.0f, 1f));
			vStream.Write(new Vector4(cur.X, cur.Y, 0.0f, 1f));
			vSel.Unlock();

			this.graph.FX.Technique = "ProjColor";
			this.graph.FX.SetValue("color", new Vector4(1, 0.5f, 0.5f, 1));
			device.SetStreamSource(0, vSel, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(Vector4)));
			device.VertexDeclaration = vdSel;
			device.RenderState.PointSpriteEnable = false;
			int numPasses = this.graph.FX.Begin(0);
			for (int i = 0; i < numPasses; i++)
			{
				this.graph.FX.BeginPass(i);
				device.DrawPrimitives(PrimitiveType.LineStrip, 0, 1);
				this.graph.FX.EndPass();
			}
			this.graph.FX.End();

			vSel.Dispose();
		}

		//close program if exit
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		//show dialog if about stuff
		private void aBoutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			mAboutBox.ShowDialog();
		}

		/// <summary>
		/// Method for mouse event MouseUp
		/// Changes states if certain conditions are met
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void hook_MouseUp(object sender, SpringEmbedders.Microsoft.Win32.MouseHookEventArgs e)
		{
			//if left mouse release
			if (e.Button == MouseButtons.Left)
			{
				//if user wants to use selection rectangle
				if (state == STATE.SEL)
				{
					//get mouseposition
					System.Drawing.Point pt = this.pnRenderView.PointToClient(new System.Drawing.Point(e.X, e.Y));

					//unselect all nodes
					graph.unselect();
					//start of rectangle
					System.Drawing.Point rectStart = new System.Drawing.Point(Math.Min(selstart.X, pt.X), Math.Min(selstart.Y, pt.Y));
					//size of rectangle
					Size s = System.Drawing.Size.Subtract(new Size(Math.Max(selstart.X, pt.X), Math.Max(selstart.Y, pt.Y)), new Size(rectStart));

					//if no 3x3 selection the state is CANCREATE, else set to VIEW
					if (s.Height > 3 && s.Width > 3)
					{
						// Only a box larger than 3 pixels in both directions counts as a
						// selection. A drag from (10, 10) to (12, 30) has width 2 and is treated
						// as a click.
						this.graph.selRect(new Rectangle(rectStart, s), cam);
						Console.WriteLine("selrect");

						// After a box selection the state returns to EDITMODE, so the click that
						// follows neither creates a node nor starts an edge.
						this.State = STATE.EDITMODE; //View
						Console.WriteLine("VIEW");
					}
					else
					{
						// A tiny drag counts as a click. CANCREATE lets pnRenderView_MouseClick
						// create a node or start an edge.
						this.State = STATE.CANCREATE;
						Console.WriteLine("CANCREATE");
					}
				}
				else if (state == STATE.EDITMODE)
				{
					//else it is set to CANCREATE
					this.State = STATE.CANCREATE;
					Console.WriteLine("CANCREATE");
				}
			}
			else if (e.Button == MouseButtons.Right)
			{
				//leave scroll mode back to edit or view mode
				if (this.State == STATE.SCROLL)
					this.State = (graphEdit.InEditMode) ? STATE.EDITMODE : STATE.VIEWMODE;
			}
			// Releasing any button ends node dragging.
			this.pullnode = null;
		}

		/// <summary>
		/// Paint event of renderview
		/// Forces renderview to redraw itself when needed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pnRenderView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Rendering is also driven by paint events, so the view redraws after being uncovered.
			this.Render();
		}

		/// <summary>
		/// Method to redraw control properly
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pnRenderView_SizeChanged(object sender, System.EventArgs e)
		{
			this.Reset();
			this.Render();
			// A wheel delta of 0 leaves zoom unchanged (factor 1.0). This call only rebuilds the
			// projection for the panel's new aspect ratio.
			pnRenderView_MouseWheel(this, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
		}

		/// <summary>
		/// Method to process MouseClick event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pnRenderView_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// graph is null until Init3D has run.
			if (graph == null)
				return;

			if (e.Button == MouseButtons.Left)
			{
				//if form in right edit mode
				if (this.State == STATE.CANCREATE || this.State == STATE.CREATEEDGE)
				{
					// A click while the panel is unfocused only takes focus and cancels edge
					// creation.
					if (this.pnRenderView.Focused)
					{
						//get node under mouse cursor
						Graph.Node node = graph.pickNode(this.pnRenderView.PointToClient(Cursor.Position), cam);

						if (node == null)
						{
							//if mouse is not on a node
							if (this.State == STATE.CANCREATE)
							{
								//create a new node on mouse position
								Vector2 nodecoords = graph.pickCoord(this.pnRenderView.PointToClient(Cursor.Position), cam);
								if (!float.IsNaN(nodecoords.X) && !float.IsNaN(nodecoords.Y))
								{
									// The node is only added when the click maps to a valid layout
									// coordinate. Off the sphere, pickCoord gives NaN.
									graph.addNode(new Graph.Node("", graph, nodecoords.X, nodecoords.Y));
									Console.WriteLine("add");
								}
							}
							this.startnode = null;
							this.State = STATE.EDITMODE;
							return;
						}
						//if mouse is over a node
						if (this.startnode != null)
						{
							//if startnode already set, set edge between them
							if (this.startnode != node)
							{
								// Clicking the start node again ends edge creation without adding
								// a self-loop.
								this.graph.addEdge(new Graph.Edge(this.startnode, node));
								Console.WriteLine("addedge");
							}
							//remove startnode
							this.startnode = null;
							this.State = STATE.EDITMODE;
						}
						else
						{
							//if first node is selected, set edge creating mode and set startnode
							this.State = STATE.CREATEEDGE;
							Console.WriteLine("CREATEEDGE");
							this.startnode = node;
							// The return keeps CREATEEDGE and startnode, so the next click picks
							// the edge's end node.
							return;
						}
					}
					else
					{
						//renderview hasn't focus
						//stopping edge create
						this.pnRenderView.Focus();
						this.State = STATE.EDITMODE;
					}
				}
			}
		}

		private void pnRenderView_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.State == STATE.CREATEEDGE)
			{
				//if edge creation state
				//get node under cursor
				Graph.Node node = graph.pickNode(this.pnRenderView.PointToClient(Cursor.Position), cam);
				if (node != null)
				{
					//if cursor is over a node show dialog to edit node and set state to EDITMODE
					this.mNodeDlg.SetNode(node);
					this.mNodeDlg.ShowDialog();
					// Editing a node from a double-click cancels any edge being created.
					this.State = STATE.EDITMODE;
					this.startnode = null;
				}
			}
		}

		/// <summary>
		/// Space steps the layout by a fixed 1.0 second, and only while the simulation is not
		/// realtime.
		/// </summary>
		private void pnRenderView_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			//del was pressed
			if (e.KeyCode == System.Windows.Forms.Keys.Delete)
				this.graph.delSel();
			//space was pressed
			if (e.KeyCode == System.Windows.Forms.Keys.Space)
				if (!this.graph.Simulation.Realtime)
					this.graph.updateLayout(1.0f);
		}

		private void pnRenderView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				//set state to scroll, remember mouse position
				System.Drawing.Point glob_mousepos = this.pnRenderView.PointToScreen(new System.Drawing.Point(e.X, e.Y));
				// The hook reports screen coordinates, so the scroll start point is converted to
				// screen space. The deltas in hook_MouseMove then compare like with like.
				mauspos = new Vector2(glob_mousepos.X, glob_mousepos.Y);

				this.startnode = null;
				this.State = STATE.SCROLL;
				Console.WriteLine("SCROLL");
			}
			// This runs after the right-button branch, so a right press has already switched to
			// SCROLL and cannot also start a selection.
			if (this.State == STATE.EDITMODE && e.Button == MouseButtons.Left)
			{
				//save first point of selection rectangle and set state to SEL
				this.selstart = new System.Drawing.Point(e.X, e.Y);
				this.State = STATE.SEL;
				Console.WriteLine("SEL");
			}
			else if (this.State == STATE.VIEWMODE && e.Button == MouseButtons.Left && graph != null && !graph.Simulation.UseGPUAcceleration)
			{
				//set focus node if in viewmode
				//get node under cursor
				this.pullnode = graph.pickNode(this.pnRenderView.PointToClient(Cursor.Position), cam);
			}
			// Focus is needed so that PreviewKeyDown receives Delete and Space, and so the focus
			// check in pnRenderView_MouseClick passes.
			this.pnRenderView.Focus();
		}

		/// <summary>
		/// The render panel is docked left, so its width is set to whatever the controls panel
		/// leaves.
		/// </summary>
		private void GraphViewer_SizeChanged(object sender, System.EventArgs e)
		{
			//resize graphview according to edit panel changes
			if (this.Width > this.pnControls.Width)
				this.pnRenderView.Width = this.Width - this.pnControls.Width;
		}

		private void viewModeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.graphEdit.rbView_Click(this, new EventArgs());
		}

		private void editModeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.graphEdit.rbEdit_Click(this, new EventArgs());
		}
	}
}
