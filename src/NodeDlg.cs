using System;
using System.Windows.Forms;

namespace SpringEmbedders
{
    /// <summary>
    /// Edits a node's caption. OK keeps the new caption, Cancel the old one.
    /// </summary>
    public partial class NodeDlg : Form
    {
        private Graph.Node node;

        public NodeDlg()
        {
            InitializeComponent();
        }

        public void SetNode(Graph.Node node)
        {
            this.node = node;
            tbCaption.Text = node.caption;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            node.caption = tbCaption.Text;
        }
    }
}
