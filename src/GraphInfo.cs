using System;
using System.Windows.Forms;

namespace SpringEmbedders
{
    /// <summary>
    /// Shows what Graph reports: node and edge counts, the tension and the time of the last
    /// layout step.
    /// </summary>
    public partial class GraphInfo : UserControl
    {
        private int nodeCount;
        private int edgeCount;
        private float tension;
        private int time;

        public int NodeCount
        {
            get { return nodeCount; }
            set { nodeCount = value; lbNodeCount.Text = value.ToString(); }
        }

        public int EdgeCount
        {
            get { return edgeCount; }
            set { edgeCount = value; lbEdgeCount.Text = value.ToString(); }
        }

        public float Tension
        {
            get { return tension; }
            set { tension = value; lbTension.Text = value.ToString("0.00"); }
        }

        /// <summary>
        /// Milliseconds of the last layout step.
        /// </summary>
        public int Time
        {
            get { return time; }
            set { time = value; lbTime.Text = value.ToString() + " ms"; }
        }

        public GraphInfo()
        {
            InitializeComponent();
        }
    }
}
