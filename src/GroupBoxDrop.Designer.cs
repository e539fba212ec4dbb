namespace SpringEmbedders
{
    partial class GroupBoxDrop
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Border = new System.Windows.Forms.GroupBox();
            this.OpenButton = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // Border
            // 
            this.Border.Location = new System.Drawing.Point(0, 0);
            this.Border.Name = "Border";
            this.Border.Size = new System.Drawing.Size(285, 228);
            this.Border.TabIndex = 0;
            this.Border.TabStop = false;
            // 
            // OpenButton
            // 
            this.OpenButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.OpenButton.Checked = true;
            this.OpenButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.OpenButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.OpenButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.OpenButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.OpenButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OpenButton.Location = new System.Drawing.Point(7, 1);
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.Size = new System.Drawing.Size(235, 23);
            this.OpenButton.TabIndex = 0;
            this.OpenButton.Text = "Title";
            this.OpenButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.OpenButton.UseVisualStyleBackColor = true;
            this.OpenButton.CheckedChanged += new System.EventHandler(this.OpenButton_CheckedChanged);
            // 
            // GroupBoxDrop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.OpenButton);
            this.Controls.Add(this.Border);
            this.Name = "GroupBoxDrop";
            this.Size = new System.Drawing.Size(306, 269);
            this.SizeChanged += new System.EventHandler(this.GroupBoxDrop_SizeChanged);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox Border;
        private System.Windows.Forms.CheckBox OpenButton;
    }
}
