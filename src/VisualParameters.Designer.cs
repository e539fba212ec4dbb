namespace SpringEmbedders
{
    partial class VisualParameters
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
            this.pbNodeColor = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.colorPicker = new System.Windows.Forms.ColorDialog();
            this.label2 = new System.Windows.Forms.Label();
            this.pbEdgeColor = new System.Windows.Forms.PictureBox();
            this.pbLayoutColor = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbCaptions = new System.Windows.Forms.CheckBox();
            this.nsNodeScale = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbNodeColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEdgeColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLayoutColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nsNodeScale)).BeginInit();
            this.SuspendLayout();
            // 
            // pbNodeColor
            // 
            this.pbNodeColor.BackColor = System.Drawing.Color.YellowGreen;
            this.pbNodeColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbNodeColor.Location = new System.Drawing.Point(109, 36);
            this.pbNodeColor.Name = "pbNodeColor";
            this.pbNodeColor.Size = new System.Drawing.Size(28, 26);
            this.pbNodeColor.TabIndex = 3;
            this.pbNodeColor.TabStop = false;
            this.pbNodeColor.Click += new System.EventHandler(this.pbNodeColor_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Node Color:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Edge Color:";
            // 
            // pbEdgeColor
            // 
            this.pbEdgeColor.BackColor = System.Drawing.Color.Black;
            this.pbEdgeColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbEdgeColor.Location = new System.Drawing.Point(109, 67);
            this.pbEdgeColor.Name = "pbEdgeColor";
            this.pbEdgeColor.Size = new System.Drawing.Size(28, 26);
            this.pbEdgeColor.TabIndex = 5;
            this.pbEdgeColor.TabStop = false;
            this.pbEdgeColor.Click += new System.EventHandler(this.pbEdgeColor_Click);
            // 
            // pbLayoutColor
            // 
            this.pbLayoutColor.BackColor = System.Drawing.Color.PaleTurquoise;
            this.pbLayoutColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbLayoutColor.Location = new System.Drawing.Point(109, 98);
            this.pbLayoutColor.Name = "pbLayoutColor";
            this.pbLayoutColor.Size = new System.Drawing.Size(28, 26);
            this.pbLayoutColor.TabIndex = 7;
            this.pbLayoutColor.TabStop = false;
            this.pbLayoutColor.Click += new System.EventHandler(this.pbLayoutColor_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 103);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Layout Color:";
            // 
            // cbCaptions
            // 
            this.cbCaptions.AutoSize = true;
            this.cbCaptions.Location = new System.Drawing.Point(22, 11);
            this.cbCaptions.Name = "cbCaptions";
            this.cbCaptions.Size = new System.Drawing.Size(95, 17);
            this.cbCaptions.TabIndex = 8;
            this.cbCaptions.Text = "Draw Captions";
            this.cbCaptions.UseVisualStyleBackColor = true;
            // 
            // nsNodeScale
            // 
            this.nsNodeScale.DecimalPlaces = 1;
            this.nsNodeScale.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nsNodeScale.Location = new System.Drawing.Point(100, 138);
            this.nsNodeScale.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nsNodeScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nsNodeScale.Name = "nsNodeScale";
            this.nsNodeScale.Size = new System.Drawing.Size(46, 20);
            this.nsNodeScale.TabIndex = 12;
            this.nsNodeScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 140);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Node Scale:";
            // 
            // VisualParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nsNodeScale);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbCaptions);
            this.Controls.Add(this.pbLayoutColor);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pbEdgeColor);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pbNodeColor);
            this.Controls.Add(this.label1);
            this.Name = "VisualParameters";
            this.Size = new System.Drawing.Size(180, 168);
            ((System.ComponentModel.ISupportInitialize)(this.pbNodeColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEdgeColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLayoutColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nsNodeScale)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbNodeColor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ColorDialog colorPicker;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pbEdgeColor;
        private System.Windows.Forms.PictureBox pbLayoutColor;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbCaptions;
        private System.Windows.Forms.NumericUpDown nsNodeScale;
        private System.Windows.Forms.Label label4;
    }
}
