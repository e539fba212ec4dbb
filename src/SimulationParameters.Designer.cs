namespace SpringEmbedders
{
    partial class SimulationParameters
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
            this.rdRealtime = new System.Windows.Forms.RadioButton();
            this.rdSingle = new System.Windows.Forms.RadioButton();
            this.ckGPUAccel = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.nsMaxDT = new System.Windows.Forms.NumericUpDown();
            this.nsMaxDisp = new System.Windows.Forms.NumericUpDown();
            this.nsForceScale = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.nsK = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.ckAutoK = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nsMaxDT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nsMaxDisp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nsForceScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nsK)).BeginInit();
            this.SuspendLayout();
            // 
            // rdRealtime
            // 
            this.rdRealtime.AutoSize = true;
            this.rdRealtime.Checked = true;
            this.rdRealtime.Location = new System.Drawing.Point(16, 11);
            this.rdRealtime.Name = "rdRealtime";
            this.rdRealtime.Size = new System.Drawing.Size(66, 17);
            this.rdRealtime.TabIndex = 0;
            this.rdRealtime.TabStop = true;
            this.rdRealtime.Text = "Realtime";
            this.rdRealtime.UseVisualStyleBackColor = true;
            // 
            // rdSingle
            // 
            this.rdSingle.AutoSize = true;
            this.rdSingle.Location = new System.Drawing.Point(88, 11);
            this.rdSingle.Name = "rdSingle";
            this.rdSingle.Size = new System.Drawing.Size(79, 17);
            this.rdSingle.TabIndex = 1;
            this.rdSingle.TabStop = true;
            this.rdSingle.Text = "Single Step";
            this.rdSingle.UseVisualStyleBackColor = true;
            // 
            // ckGPUAccel
            // 
            this.ckGPUAccel.AutoSize = true;
            this.ckGPUAccel.Enabled = false;
            this.ckGPUAccel.Location = new System.Drawing.Point(16, 37);
            this.ckGPUAccel.Name = "ckGPUAccel";
            this.ckGPUAccel.Size = new System.Drawing.Size(133, 17);
            this.ckGPUAccel.TabIndex = 2;
            this.ckGPUAccel.Text = "Use GPU Acceleration";
            this.ckGPUAccel.UseVisualStyleBackColor = true;
            this.ckGPUAccel.CheckedChanged += new System.EventHandler(this.ckGPUAccel_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 92);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Max Timestep:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 116);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Max Displacement:";
            // 
            // nsMaxDT
            // 
            this.nsMaxDT.DecimalPlaces = 2;
            this.nsMaxDT.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nsMaxDT.Location = new System.Drawing.Point(119, 90);
            this.nsMaxDT.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nsMaxDT.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nsMaxDT.Name = "nsMaxDT";
            this.nsMaxDT.Size = new System.Drawing.Size(46, 20);
            this.nsMaxDT.TabIndex = 7;
            this.nsMaxDT.Value = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            // 
            // nsMaxDisp
            // 
            this.nsMaxDisp.Location = new System.Drawing.Point(119, 114);
            this.nsMaxDisp.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nsMaxDisp.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nsMaxDisp.Name = "nsMaxDisp";
            this.nsMaxDisp.Size = new System.Drawing.Size(46, 20);
            this.nsMaxDisp.TabIndex = 8;
            this.nsMaxDisp.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // nsForceScale
            // 
            this.nsForceScale.DecimalPlaces = 1;
            this.nsForceScale.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nsForceScale.Location = new System.Drawing.Point(119, 139);
            this.nsForceScale.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nsForceScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nsForceScale.Name = "nsForceScale";
            this.nsForceScale.Size = new System.Drawing.Size(46, 20);
            this.nsForceScale.TabIndex = 10;
            this.nsForceScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 141);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Force Scale:";
            // 
            // nsK
            // 
            this.nsK.DecimalPlaces = 3;
            this.nsK.Enabled = false;
            this.nsK.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.nsK.Location = new System.Drawing.Point(110, 66);
            this.nsK.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nsK.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.nsK.Name = "nsK";
            this.nsK.Size = new System.Drawing.Size(55, 20);
            this.nsK.TabIndex = 12;
            this.nsK.Value = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "K-Opt:";
            // 
            // ckAutoK
            // 
            this.ckAutoK.AutoSize = true;
            this.ckAutoK.Checked = true;
            this.ckAutoK.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckAutoK.Location = new System.Drawing.Point(56, 67);
            this.ckAutoK.Name = "ckAutoK";
            this.ckAutoK.Size = new System.Drawing.Size(48, 17);
            this.ckAutoK.TabIndex = 13;
            this.ckAutoK.Text = "Auto";
            this.ckAutoK.UseVisualStyleBackColor = true;
            this.ckAutoK.CheckedChanged += new System.EventHandler(this.ckAutoK_CheckedChanged);
            // 
            // SimulationParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ckAutoK);
            this.Controls.Add(this.nsK);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nsForceScale);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nsMaxDisp);
            this.Controls.Add(this.nsMaxDT);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ckGPUAccel);
            this.Controls.Add(this.rdSingle);
            this.Controls.Add(this.rdRealtime);
            this.Name = "SimulationParameters";
            this.Size = new System.Drawing.Size(180, 163);
            ((System.ComponentModel.ISupportInitialize)(this.nsMaxDT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nsMaxDisp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nsForceScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nsK)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rdRealtime;
        private System.Windows.Forms.RadioButton rdSingle;
        private System.Windows.Forms.CheckBox ckGPUAccel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nsMaxDT;
        private System.Windows.Forms.NumericUpDown nsMaxDisp;
        private System.Windows.Forms.NumericUpDown nsForceScale;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nsK;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox ckAutoK;
    }
}
