namespace SpringEmbedders
{
	partial class GraphViewer
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.aBoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pnRenderView = new System.Windows.Forms.Panel();
			this.pnControls = new System.Windows.Forms.Panel();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolStripMenuItem1});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(1016, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewModeToolStripMenuItem,
            this.editModeToolStripMenuItem,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// viewModeToolStripMenuItem
			// 
			this.viewModeToolStripMenuItem.Name = "viewModeToolStripMenuItem";
			this.viewModeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.viewModeToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.viewModeToolStripMenuItem.Text = "View Mode";
			this.viewModeToolStripMenuItem.Click += new System.EventHandler(this.viewModeToolStripMenuItem_Click);
			// 
			// editModeToolStripMenuItem
			// 
			this.editModeToolStripMenuItem.Name = "editModeToolStripMenuItem";
			this.editModeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
			this.editModeToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.editModeToolStripMenuItem.Text = "Edit Mode";
			this.editModeToolStripMenuItem.Click += new System.EventHandler(this.editModeToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(171, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aBoutToolStripMenuItem});
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
			this.toolStripMenuItem1.Text = "?";
			// 
			// aBoutToolStripMenuItem
			// 
			this.aBoutToolStripMenuItem.Name = "aBoutToolStripMenuItem";
			this.aBoutToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
			this.aBoutToolStripMenuItem.Text = "About";
			this.aBoutToolStripMenuItem.Click += new System.EventHandler(this.aBoutToolStripMenuItem_Click);
			// 
			// pnRenderView
			// 
			this.pnRenderView.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnRenderView.Location = new System.Drawing.Point(0, 24);
			this.pnRenderView.Name = "pnRenderView";
			this.pnRenderView.Size = new System.Drawing.Size(200, 717);
			this.pnRenderView.TabIndex = 2;
			this.pnRenderView.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.pnRenderView_PreviewKeyDown);
			this.pnRenderView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnRenderView_MouseDown);
			this.pnRenderView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnRenderView_MouseClick);
			this.pnRenderView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnRenderView_MouseDoubleClick);
			this.pnRenderView.Paint += new System.Windows.Forms.PaintEventHandler(this.pnRenderView_Paint);
			this.pnRenderView.SizeChanged += new System.EventHandler(this.pnRenderView_SizeChanged);
			// 
			// pnControls
			// 
			this.pnControls.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnControls.Location = new System.Drawing.Point(816, 24);
			this.pnControls.Name = "pnControls";
			this.pnControls.Size = new System.Drawing.Size(200, 717);
			this.pnControls.TabIndex = 3;
			// 
			// GraphViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1016, 741);
			this.Controls.Add(this.pnControls);
			this.Controls.Add(this.pnRenderView);
			this.Controls.Add(this.menuStrip1);
			this.Name = "GraphViewer";
			this.Text = "Spring Embedders";
			this.SizeChanged += new System.EventHandler(this.GraphViewer_SizeChanged);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
