namespace ImpUIControls.ReflexMatrixControl
{
    partial class ReflexMatrixControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReflexMatrixControl));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.display5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.RemoveIndication = new System.Windows.Forms.ToolStripMenuItem();
            this.IndicateThreshold = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteRowContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.stimulusToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ipsiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.retestStimulusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteColumnContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.intensitiesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ContraToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.symmetricScalingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.deleteRowContextMenuStrip.SuspendLayout();
            this.DeleteColumnContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.display5ToolStripMenuItem,
            this.changeViewToolStripMenuItem,
            this.symmetricScalingToolStripMenuItem,
            this.toolStripSeparator1,
            this.RemoveIndication,
            this.IndicateThreshold});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowCheckMargin = true;
            this.contextMenuStrip1.ShowImageMargin = false;
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // display5ToolStripMenuItem
            // 
            this.display5ToolStripMenuItem.Name = "display5ToolStripMenuItem";
            resources.ApplyResources(this.display5ToolStripMenuItem, "display5ToolStripMenuItem");
            this.display5ToolStripMenuItem.Click += new System.EventHandler(this.ZoomToolStripMenuItem_Click);
            // 
            // changeViewToolStripMenuItem
            // 
            this.changeViewToolStripMenuItem.Name = "changeViewToolStripMenuItem";
            resources.ApplyResources(this.changeViewToolStripMenuItem, "changeViewToolStripMenuItem");
            this.changeViewToolStripMenuItem.Click += new System.EventHandler(this.changeViewToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // RemoveIndication
            // 
            this.RemoveIndication.Name = "RemoveIndication";
            resources.ApplyResources(this.RemoveIndication, "RemoveIndication");
            this.RemoveIndication.Click += new System.EventHandler(this.RemoveIndication_Click);
            // 
            // IndicateThreshold
            // 
            this.IndicateThreshold.Name = "IndicateThreshold";
            resources.ApplyResources(this.IndicateThreshold, "IndicateThreshold");
            this.IndicateThreshold.Click += new System.EventHandler(this.IndicateThreshold_Click);
            // 
            // deleteRowContextMenuStrip
            // 
            this.deleteRowContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stimulusToolStripMenuItem1,
            this.deleteRowToolStripMenuItem,
            this.retestStimulusToolStripMenuItem});
            this.deleteRowContextMenuStrip.Name = "deleteRowContextMenuStrip";
            resources.ApplyResources(this.deleteRowContextMenuStrip, "deleteRowContextMenuStrip");
            // 
            // stimulusToolStripMenuItem1
            // 
            this.stimulusToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ipsiToolStripMenuItem,
            this.contraToolStripMenuItem});
            this.stimulusToolStripMenuItem1.Name = "stimulusToolStripMenuItem1";
            resources.ApplyResources(this.stimulusToolStripMenuItem1, "stimulusToolStripMenuItem1");
            this.stimulusToolStripMenuItem1.DropDownOpening += new System.EventHandler(this.stimulusToolStripMenuItem1_DropDownOpening);
            // 
            // ipsiToolStripMenuItem
            // 
            this.ipsiToolStripMenuItem.Name = "ipsiToolStripMenuItem";
            resources.ApplyResources(this.ipsiToolStripMenuItem, "ipsiToolStripMenuItem");
            // 
            // contraToolStripMenuItem
            // 
            this.contraToolStripMenuItem.Name = "contraToolStripMenuItem";
            resources.ApplyResources(this.contraToolStripMenuItem, "contraToolStripMenuItem");
            // 
            // deleteRowToolStripMenuItem
            // 
            this.deleteRowToolStripMenuItem.Name = "deleteRowToolStripMenuItem";
            resources.ApplyResources(this.deleteRowToolStripMenuItem, "deleteRowToolStripMenuItem");
            this.deleteRowToolStripMenuItem.Click += new System.EventHandler(this.deleteRowToolStripMenuItem_Click);
            // 
            // retestStimulusToolStripMenuItem
            // 
            this.retestStimulusToolStripMenuItem.Name = "retestStimulusToolStripMenuItem";
            resources.ApplyResources(this.retestStimulusToolStripMenuItem, "retestStimulusToolStripMenuItem");
            this.retestStimulusToolStripMenuItem.Click += new System.EventHandler(this.retestStimulusToolStripMenuItem_Click);
            // 
            // DeleteColumnContextMenuStrip
            // 
            this.DeleteColumnContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.intensitiesToolStripMenuItem1,
            this.deleteColumnToolStripMenuItem});
            this.DeleteColumnContextMenuStrip.Name = "DeleteColumnContextMenuStrip";
            resources.ApplyResources(this.DeleteColumnContextMenuStrip, "DeleteColumnContextMenuStrip");
            // 
            // intensitiesToolStripMenuItem1
            // 
            this.intensitiesToolStripMenuItem1.Name = "intensitiesToolStripMenuItem1";
            resources.ApplyResources(this.intensitiesToolStripMenuItem1, "intensitiesToolStripMenuItem1");
            // 
            // deleteColumnToolStripMenuItem
            // 
            this.deleteColumnToolStripMenuItem.Name = "deleteColumnToolStripMenuItem";
            resources.ApplyResources(this.deleteColumnToolStripMenuItem, "deleteColumnToolStripMenuItem");
            this.deleteColumnToolStripMenuItem.Click += new System.EventHandler(this.deleteColumnToolStripMenuItem_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 2000;
            this.toolTip1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // ContraToolTip
            // 
            this.ContraToolTip.AutoPopDelay = 2000;
            this.ContraToolTip.BackColor = System.Drawing.Color.Khaki;
            this.ContraToolTip.InitialDelay = 500;
            this.ContraToolTip.ReshowDelay = 100;
            // 
            // symmetricScalingToolStripMenuItem
            // 
            this.symmetricScalingToolStripMenuItem.Name = "symmetricScalingToolStripMenuItem";
            resources.ApplyResources(this.symmetricScalingToolStripMenuItem, "symmetricScalingToolStripMenuItem");
            this.symmetricScalingToolStripMenuItem.Click += new System.EventHandler(this.symmetricScalingToolStripMenuItem_Click);
            // 
            // ReflexMatrixControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Name = "ReflexMatrixControl";
            this.DoubleClick += new System.EventHandler(this.ReflexMatrixControl_Click_1);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReflexMatrixControl_Paint);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ReflexMatrixControl_PreviewKeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ReflexMatrixControl_KeyUp);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ReflexMatrixControl_MouseClick);
            this.Resize += new System.EventHandler(this.ReflexMatrixControl_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.deleteRowContextMenuStrip.ResumeLayout(false);
            this.DeleteColumnContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem display5ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip deleteRowContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem deleteRowToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip DeleteColumnContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem deleteColumnToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip ContraToolTip;
        private System.Windows.Forms.ToolStripMenuItem RemoveIndication;
        private System.Windows.Forms.ToolStripMenuItem IndicateThreshold;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem stimulusToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem intensitiesToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem ipsiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem retestStimulusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem symmetricScalingToolStripMenuItem;
    }
}
