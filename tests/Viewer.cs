using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpringEmbedders.Tests
{
    /// <summary>
    /// The main window started as Program.Main starts it, worked by real mouse input from the X
    /// server (XTest), which reaches the program's mouse hook and the render panel as a user's
    /// clicks do.
    /// </summary>
    public sealed class Viewer : IDisposable
    {
        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);
        [DllImport("libXtst.so.6")] static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);
        [DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, ulong delay);

        private readonly IntPtr display = XOpenDisplay(IntPtr.Zero);
        public readonly GraphViewer Form = new GraphViewer();
        public readonly Panel Panel;

        public Viewer()
        {
            Panel = Get<Panel>(Form, "pnRenderView");
            // Without a window manager each new window would stand further down the screen.
            Form.StartPosition = FormStartPosition.Manual;
            Form.Location = Point.Empty;
            Form.Show();
            Form.Init3D();
            Pump();
        }

        public Graph Graph { get { return Get<Graph>(Form, "graph"); } }
        public Camera Cam { get { return Get<Camera>(Form, "cam"); } }
        public GraphEdit Edit { get { return Get<GraphEdit>(Form, "graphEdit"); } }

        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Handles what the X server has sent, and draws a frame as the program's timer does.</summary>
        public void Pump()
        {
            for (int i = 0; i < 5; i++)
            {
                XFlush(display);
                Thread.Sleep(20);
                Application.DoEvents();
            }
            Form.Render();
        }

        /// <summary>Moves the mouse to a point of the render panel.</summary>
        public void MoveTo(Point p)
        {
            Point s = Panel.PointToScreen(p);
            XTestFakeMotionEvent(display, -1, s.X, s.Y, 0);
            Pump();
        }

        /// <summary>A left click in the middle of a control of the window.</summary>
        public void Click(Control c)
        {
            Point s = c.PointToScreen(new Point(c.Width / 2, c.Height / 2));
            XTestFakeMotionEvent(display, -1, s.X, s.Y, 0);
            Pump();
            Button(MouseButtons.Left, true);
            Button(MouseButtons.Left, false);
        }

        public void Press(MouseButtons button, Point p) { MoveTo(p); Button(button, true); }
        public void Release(MouseButtons button, Point p) { MoveTo(p); Button(button, false); }

        /// <summary>Two clicks on one spot count as a double-click only when the test means one.</summary>
        private void Apart(Point p)
        {
            if (p == lastClick)
                Thread.Sleep(SystemInformation.DoubleClickTime + 100);
            lastClick = p;
        }

        private static Point lastClick = new Point(-1, -1);

        public void Click(Point p)
        {
            Apart(p);
            Press(MouseButtons.Left, p);
            Release(MouseButtons.Left, p);
        }

        public void DoubleClick(Point p)
        {
            Apart(p);
            MoveTo(p);
            Button(MouseButtons.Left, true);
            Button(MouseButtons.Left, false);
            Button(MouseButtons.Left, true);
            Button(MouseButtons.Left, false);
        }

        public void Drag(MouseButtons button, Point from, Point to)
        {
            Press(button, from);
            MoveTo(new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2));
            Release(button, to);
        }

        /// <summary>One notch of the mouse wheel.</summary>
        public void Wheel(bool up)
        {
            XTestFakeButtonEvent(display, up ? 4u : 5u, true, 0);
            XTestFakeButtonEvent(display, up ? 4u : 5u, false, 0);
            Pump();
        }

        private void Button(MouseButtons button, bool press)
        {
            XTestFakeButtonEvent(display, button == MouseButtons.Left ? 1u : button == MouseButtons.Middle ? 2u : 3u, press, 0);
            Pump();
        }

        /// <summary>A key as the render panel receives it while it has the focus.</summary>
        public void Key(Keys key)
        {
            typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Panel, new object[] { new PreviewKeyDownEventArgs(key) });
            Pump();
        }

        /// <summary>Where a node is drawn, in panel pixels.</summary>
        public Point At(Graph.Node n)
        {
            global::Microsoft.DirectX.Vector3 p = Graph.projectNode(n, Cam);
            return new Point((int)Math.Round(p.X), (int)Math.Round(p.Y));
        }

        /// <summary>Runs act on the dialog of type T once it shows, from inside its modal loop.</summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f is T && f.Visible)
                    {
                        timer.Dispose();
                        act((T)f);
                        return;
                    }
            };
            timer.Start();
        }

        public void Dispose()
        {
            Application.RemoveMessageFilter(Get<IMessageFilter>(Form, "hook"));
            Form.Dispose();
            Pump();
            XCloseDisplay(display);
        }
    }
}
