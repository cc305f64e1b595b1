namespace ImpUIControls
{
    partial class WideBandTympanometryControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandTympanometryControl));
            this.tabControl1 = new ZenveNo.UI.TabControl();
            this.tabPage3DGraph = new System.Windows.Forms.TabPage();
            this.panel3DTymp = new ZenveNo.UI.Panel();
            this.tabPageTympanograms = new System.Windows.Forms.TabPage();
            this.tabPageAbsorbances = new System.Windows.Forms.TabPage();
            this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage3DGraph.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage3DGraph);
            this.tabControl1.Controls.Add(this.tabPageTympanograms);
            this.tabControl1.Controls.Add(this.tabPageAbsorbances);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.PaintType = ZenveNo.UI.TabControl.PaintTypes.OfficeXp;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage3DGraph
            // 
            this.tabPage3DGraph.Controls.Add(this.panel3DTymp);
            resources.ApplyResources(this.tabPage3DGraph, "tabPage3DGraph");
            this.tabPage3DGraph.Name = "tabPage3DGraph";
            this.tabPage3DGraph.UseVisualStyleBackColor = true;
            // 
            // panel3DTymp
            // 
            this.panel3DTymp.CornerRadius = 10;
            resources.ApplyResources(this.panel3DTymp, "panel3DTymp");
            this.panel3DTymp.Name = "panel3DTymp";
            this.panel3DTymp.RoundCorners = ((ZenveNo.UI.Corners)((((ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight) 
            | ZenveNo.UI.Corners.BottomLeft) 
            | ZenveNo.UI.Corners.BottomRight)));
            // 
            // tabPageTympanograms
            // 
            resources.ApplyResources(this.tabPageTympanograms, "tabPageTympanograms");
            this.tabPageTympanograms.Name = "tabPageTympanograms";
            this.tabPageTympanograms.UseVisualStyleBackColor = true;
            // 
            // tabPageAbsorbances
            // 
            resources.ApplyResources(this.tabPageAbsorbances, "tabPageAbsorbances");
            this.tabPageAbsorbances.Name = "tabPageAbsorbances";
            this.tabPageAbsorbances.UseVisualStyleBackColor = true;
            // 
            // leftToolStripMenuItem
            // 
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            resources.ApplyResources(this.leftToolStripMenuItem, "leftToolStripMenuItem");
            this.leftToolStripMenuItem.Click += new System.EventHandler(this.leftToolStripMenuItem_Click);
            // 
            // rightToolStripMenuItem
            // 
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            resources.ApplyResources(this.rightToolStripMenuItem, "rightToolStripMenuItem");
            this.rightToolStripMenuItem.Click += new System.EventHandler(this.rightToolStripMenuItem_Click);
            // 
            // showSelectedToolStripMenuItem
            // 
            this.showSelectedToolStripMenuItem.Name = "showSelectedToolStripMenuItem";
            resources.ApplyResources(this.showSelectedToolStripMenuItem, "showSelectedToolStripMenuItem");
            this.showSelectedToolStripMenuItem.Click += new System.EventHandler(this.showSelectedToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // WideBandTympanometryControl
            // 
            this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tabControl1);
            resources.ApplyResources(this, "$this");
            this.Name = "WideBandTympanometryControl";
            this.Load += new System.EventHandler(this.WideBandTympanometryControl_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage3DGraph.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ZenveNo.UI.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage3DGraph;
        private ZenveNo.UI.Panel panel3DTymp;
        private System.Windows.Forms.TabPage tabPageTympanograms;
        private System.Windows.Forms.TabPage tabPageAbsorbances;
        private System.Windows.Forms.ToolStripMenuItem leftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showSelectedToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    }
}
