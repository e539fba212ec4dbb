/*
 * Exposes drawing settings chosen by the user: node, edge and layout colors, whether to draw
 * captions, and a node scale. Each color is stored as the background of its swatch. Clicking a
 * swatch opens a shared color dialog seeded with the current color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpringEmbedders
{
    public partial class VisualParameters : UserControl
    {
        public Color NodeColor { get { return pbNodeColor.BackColor; } }
        public Color EdgeColor { get { return pbEdgeColor.BackColor; } }
        public Color LayoutColor { get { return pbLayoutColor.BackColor; } }
        public bool DrawCaptions { get { return cbCaptions.Checked; } }
        public float NodeScale { get { return (float)nsNodeScale.Value; } }
        public VisualParameters()
        {
            InitializeComponent(); 
        }

        private void pbNodeColor_Click(object sender, EventArgs e)
        {
            // The swatch changes only when the dialog returns OK; a cancel keeps the old color.
            colorPicker.Color=pbNodeColor.BackColor;
            if (colorPicker.ShowDialog()==DialogResult.OK)
                pbNodeColor.BackColor=colorPicker.Color;
        }

        private void pbEdgeColor_Click(object sender, EventArgs e)
        {
            colorPicker.Color=pbEdgeColor.BackColor;
            if (colorPicker.ShowDialog()==DialogResult.OK)
                pbEdgeColor.BackColor=colorPicker.Color;
        }

        private void pbLayoutColor_Click(object sender, EventArgs e)
        {
            colorPicker.Color=pbLayoutColor.BackColor;
            if (colorPicker.ShowDialog()==DialogResult.OK)
                pbLayoutColor.BackColor=colorPicker.Color;
        }
    }
}
