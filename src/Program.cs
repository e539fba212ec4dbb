using System;
using System.Windows.Forms;

namespace SpringEmbedders
{
    static class Program
    {
        /// <summary>
        /// Opens the main window, makes its device and keeps frames coming. Frames come from a
        /// timer inside Application.Run rather than a DoEvents loop, so key messages still reach
        /// the render panel's PreviewKeyDown.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            using (GraphViewer viewer = new GraphViewer())
            {
                viewer.Show();
                viewer.Init3D();
                Timer frames = new Timer();
                frames.Interval = 1;
                frames.Tick += delegate { viewer.Render(); };
                frames.Start();
                Application.Run(viewer);
            }
        }
    }
}
