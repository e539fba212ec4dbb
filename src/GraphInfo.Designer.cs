namespace SpringEmbedders
{
    partial class GraphInfo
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbNodeCount = new System.Windows.Forms.Label();
            this.lbEdgeCount = new System.Windows.Forms.Label();
            this.lbTension = new System.Windows.Forms.Label();
            this.lbTime = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Nodes:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Edges:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Tension:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Time:";
            // 
            // lbNodeCount
            // 
            this.lbNodeCount.AutoSize = true;
            this.lbNodeCount.Location = new System.Drawing.Point(100, 8);
            this.lbNodeCount.Name = "lbNodeCount";
            this.lbNodeCount.Size = new System.Drawing.Size(13, 13);
            this.lbNodeCount.TabIndex = 4;
            this.lbNodeCount.Text = "0";
            // 
            // lbEdgeCount
            // 
            this.lbEdgeCount.AutoSize = true;
            this.lbEdgeCount.Location = new System.Drawing.Point(100, 28);
            this.lbEdgeCount.Name = "lbEdgeCount";
            this.lbEdgeCount.Size = new System.Drawing.Size(13, 13);
            this.lbEdgeCount.TabIndex = 5;
            this.lbEdgeCount.Text = "0";
            // 
            // lbTension
            // 
            this.lbTension.AutoSize = true;
            this.lbTension.Location = new System.Drawing.Point(100, 48);
            this.lbTension.Name = "lbTension";
            this.lbTension.Size = new System.Drawing.Size(28, 13);
            this.lbTension.TabIndex = 6;
            this.lbTension.Text = "0.00";
            // 
            // lbTime
            // 
            this.lbTime.AutoSize = true;
            this.lbTime.Location = new System.Drawing.Point(100, 68);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(29, 13);
            this.lbTime.TabIndex = 7;
            this.lbTime.Text = "0 ms";
            // 
            // GraphInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbTime);
            this.Controls.Add(this.lbTension);
            this.Controls.Add(this.lbEdgeCount);
            this.Controls.Add(this.lbNodeCount);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "GraphInfo";
            this.Size = new System.Drawing.Size(180, 88);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbNodeCount;
        private System.Windows.Forms.Label lbEdgeCount;
        private System.Windows.Forms.Label lbTension;
        private System.Windows.Forms.Label lbTime;
    }
}
