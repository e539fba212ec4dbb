/*
 * Stacks GroupBoxDrop children top to bottom inside the control, each placed at the running total
 * of the heights above it, and keeps every child as wide as the container. mSumHeights holds that
 * running total; AddDrop extends it, and Box_DropStateChanged rebuilds it from zero whenever a box
 * changes drop state or visibility, or one is removed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SpringEmbedders
{
    public class GroupBoxDropContainer : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Running bottom edge of the stack, where the next added box goes.
        /// </summary>
        int mSumHeights = 0;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GroupBoxDropContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GroupBoxDropContainer";
            this.Size = new System.Drawing.Size(100, 529);
            this.SizeChanged += new System.EventHandler(this.GroupBoxDropContainer_SizeChanged);
            this.ResumeLayout(false);

        }

        public GroupBoxDropContainer()
        {
 	        InitializeComponent();
        }

        #region methods
        public void AddDrop(GroupBoxDrop box)
        {
            box.Width = this.Width;
            box.DropStateChanged += new EventHandler(Box_DropStateChanged);
            box.VisibleChanged += new EventHandler(Box_DropStateChanged);
            this.Controls.Add(box);
            // Top is set after the add, so a box of height 40 followed by one of height 60 lands
            // at tops 0 and 40, leaving the total at 100.
            box.Top = mSumHeights;
            mSumHeights += box.Height;
        }

        public void RemoveDrop(int i)
        {
            this.Controls.RemoveAt(i);
            // Restacks the remaining boxes so the gap left by the removed index closes.
            Box_DropStateChanged(this, null);
        }

        void Box_DropStateChanged(object sender, EventArgs e)
        {
            mSumHeights = 0;
            // Every child is cast to GroupBoxDrop, so only GroupBoxDrop controls may be added.
            foreach (GroupBoxDrop box in this.Controls)
            {
                // Hidden boxes add no height, so the boxes below move up into their space.
                if (box.Visible)
                {
                    box.Top = mSumHeights;
                    mSumHeights += box.Height;
                }
            }
        }

        void GroupBoxDropContainer_SizeChanged(object sender, EventArgs e)
        {
            foreach (GroupBoxDrop box in this.Controls)
                box.Width = this.Width;
        }

        #endregion
    }
}
