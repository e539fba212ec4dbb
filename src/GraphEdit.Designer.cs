namespace SpringEmbedders
{
    partial class GraphEdit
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
            this.rbView = new System.Windows.Forms.RadioButton();
            this.rbEdit = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.cbLayout = new System.Windows.Forms.ComboBox();
            this.btNew = new System.Windows.Forms.Button();
            this.btOpen = new System.Windows.Forms.Button();
            this.btSave = new System.Windows.Forms.Button();
            this.ckSaveLayout = new System.Windows.Forms.CheckBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // rbView
            // 
            this.rbView.AutoSize = true;
            this.rbView.Checked = true;
            this.rbView.Location = new System.Drawing.Point(16, 11);
            this.rbView.Name = "rbView";
            this.rbView.Size = new System.Drawing.Size(48, 17);
            this.rbView.TabIndex = 0;
            this.rbView.TabStop = true;
            this.rbView.Text = "View";
            this.rbView.UseVisualStyleBackColor = true;
            this.rbView.Click += new System.EventHandler(this.rbView_Click);
            // 
            // rbEdit
            // 
            this.rbEdit.AutoSize = true;
            this.rbEdit.Location = new System.Drawing.Point(88, 11);
            this.rbEdit.Name = "rbEdit";
            this.rbEdit.Size = new System.Drawing.Size(43, 17);
            this.rbEdit.TabIndex = 1;
            this.rbEdit.Text = "Edit";
            this.rbEdit.UseVisualStyleBackColor = true;
            this.rbEdit.Click += new System.EventHandler(this.rbEdit_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Layout:";
            // 
            // cbLayout
            // 
            this.cbLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLayout.Items.AddRange(new object[] {
            "Euclidean",
            "Spheric",
            "Hyperbolic"});
            this.cbLayout.Location = new System.Drawing.Point(64, 37);
            this.cbLayout.Name = "cbLayout";
            this.cbLayout.Size = new System.Drawing.Size(101, 21);
            this.cbLayout.TabIndex = 3;
            this.cbLayout.SelectedIndexChanged += new System.EventHandler(this.cbLayout_SelectedIndexChanged);
            // 
            // btNew
            // 
            this.btNew.Location = new System.Drawing.Point(16, 67);
            this.btNew.Name = "btNew";
            this.btNew.Size = new System.Drawing.Size(47, 23);
            this.btNew.TabIndex = 4;
            this.btNew.Text = "New";
            this.btNew.UseVisualStyleBackColor = true;
            this.btNew.Click += new System.EventHandler(this.btNew_Click);
            // 
            // btOpen
            // 
            this.btOpen.Location = new System.Drawing.Point(67, 67);
            this.btOpen.Name = "btOpen";
            this.btOpen.Size = new System.Drawing.Size(47, 23);
            this.btOpen.TabIndex = 5;
            this.btOpen.Text = "Open";
            this.btOpen.UseVisualStyleBackColor = true;
            this.btOpen.Click += new System.EventHandler(this.btOpen_Click);
            // 
            // btSave
            // 
            this.btSave.Location = new System.Drawing.Point(118, 67);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(47, 23);
            this.btSave.TabIndex = 6;
            this.btSave.Text = "Save";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // ckSaveLayout
            // 
            this.ckSaveLayout.AutoSize = true;
            this.ckSaveLayout.Checked = true;
            this.ckSaveLayout.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckSaveLayout.Location = new System.Drawing.Point(16, 97);
            this.ckSaveLayout.Name = "ckSaveLayout";
            this.ckSaveLayout.Size = new System.Drawing.Size(115, 17);
            this.ckSaveLayout.TabIndex = 7;
            this.ckSaveLayout.Text = "Save with Layout";
            this.ckSaveLayout.UseVisualStyleBackColor = true;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Graph files (*.graph)|*.graph|All files (*.*)|*.*";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "graph";
            this.saveFileDialog.Filter = "Graph files (*.graph)|*.graph|All files (*.*)|*.*";
            // 
            // GraphEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ckSaveLayout);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.btOpen);
            this.Controls.Add(this.btNew);
            this.Controls.Add(this.cbLayout);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rbEdit);
            this.Controls.Add(this.rbView);
            this.Name = "GraphEdit";
            this.Size = new System.Drawing.Size(180, 122);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbView;
        private System.Windows.Forms.RadioButton rbEdit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbLayout;
        private System.Windows.Forms.Button btNew;
        private System.Windows.Forms.Button btOpen;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.CheckBox ckSaveLayout;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    }
}
