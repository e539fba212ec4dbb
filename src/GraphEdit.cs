using System;
using System.Windows.Forms;

namespace SpringEmbedders
{
    /// <summary>
    /// The "General" roll-out: view or edit mode, the layout geometry, and New, Open and Save of
    /// the graph file.
    /// </summary>
    public partial class GraphEdit : UserControl
    {
        private Graph graph;

        /// <summary>
        /// Raised whenever View or Edit is chosen, by a click or from the menu.
        /// </summary>
        public event EventHandler ModeChanged;

        public bool InEditMode
        {
            get { return rbEdit.Checked; }
        }

        public Graph Graph
        {
            get { return graph; }
            set { graph = value; cbLayout.SelectedIndex = (int)graph.Layout; }
        }

        public GraphEdit()
        {
            InitializeComponent();
        }

        public void rbView_Click(object sender, EventArgs e)
        {
            Choose(rbView);
        }

        public void rbEdit_Click(object sender, EventArgs e)
        {
            Choose(rbEdit);
        }

        private void Choose(RadioButton mode)
        {
            mode.Checked = true;
            if (ModeChanged != null)
                ModeChanged(this, new EventArgs());
        }

        /// <summary>
        /// The items stand in the order of Graph.LayoutType.
        /// </summary>
        private void cbLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (graph != null)
                graph.Layout = (Graph.LayoutType)cbLayout.SelectedIndex;
        }

        private void btNew_Click(object sender, EventArgs e)
        {
            graph.clear();
        }

        private void btOpen_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                graph.open(openFileDialog.FileName);
                // The file may have set another layout.
                cbLayout.SelectedIndex = (int)graph.Layout;
            }
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                graph.save(saveFileDialog.FileName, ckSaveLayout.Checked);
        }
    }
}
