/*
 * Wraps a control in a collapsible group box whose title is a toggle button. Checking the button
 * sizes the box to fit the content, and unchecking shrinks it to the title strip. The resulting
 * size change then shows or hides the content. The constructor places the content under the button
 * and makes it a child of the box.
 */
using System;
using System.Windows.Forms;

namespace SpringEmbedders
{
    public partial class GroupBoxDrop : UserControl
    {
        private Control mContent;
        public Control Content { get { return mContent; } }
        public String Title { get { return OpenButton.Text; } set { OpenButton.Text = value; } }
        public bool DropState 
        { 
            set 
            {
                if (value!=OpenButton.Checked)
                {
                    // Setting Checked runs OpenButton_CheckedChanged, which raises
                    // DropStateChanged.
                    OpenButton.Checked=value;
                }
            }
            
            get { return OpenButton.Checked; }
        }
        public event EventHandler DropStateChanged;
        public GroupBoxDrop(Control content, String title)
        {
            InitializeComponent();
            OpenButton.Text=title;
            mContent=content;
            mContent.Top=25;
            mContent.Left=3;                        
            mContent.Parent=this;
            this.Height=mContent.Height+30;
            // Keeps the border drawn behind the button and the content.
            Border.SendToBack();
        }
        private void GroupBoxDrop_SizeChanged(object sender, EventArgs e)
        {
            // Auto-scaling for a font of another size resizes the box inside InitializeComponent,
            // before there is any content.
            if (mContent == null) return;
            OpenButton.Width=this.Width-14;
            Border.Width=this.Width;
            if (DropState)
            {
                Border.Height=this.Height;
                mContent.Visible=true;
            }
            else
            {
                Border.Height=this.Height-6;
                mContent.Visible=false;
            }
        }
        private void OpenButton_CheckedChanged(object sender, EventArgs e)
        {
            // Open height is content height plus 30, matching the constructor; 27 leaves only the
            // title button showing. A real change of Height fires SizeChanged, which sets content
            // visibility before DropStateChanged is raised.
            if (OpenButton.Checked)
                this.Height=mContent.Height+30;
            else
                this.Height=27;
            if (DropStateChanged != null)
                DropStateChanged(this,new EventArgs());
        }
    }
}
