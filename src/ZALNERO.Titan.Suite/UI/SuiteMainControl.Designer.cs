namespace ZALNERO.Titan.Suite.UI
{
    partial class SuiteMainControl
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuiteMainControl));
            this.tabPageTeoae = new System.Windows.Forms.TabPage();
            this.tabPageDpoae = new System.Windows.Forms.TabPage();
            this.tabPageWbr = new System.Windows.Forms.TabPage();
            this.panelMain = new ZenveNo.UI.Panel();
            this.tabPanelModules = new ZenveNo.UI.TabPanel();
            this.combinedOverlay = new ZALNERO.Titan.Suite.UI.CombinedProtocols.CombinedOverlayControl();
            this.SuspendLayout();
            // 
            // tabPageTeoae
            // 
            this.tabPageTeoae.BackColor = System.Drawing.Color.FromArgb(58, 112, 125);
            resources.ApplyResources(this.tabPageTeoae, "tabPageTeoae");
            this.tabPageTeoae.Name = "tabPageTeoae";
            this.tabPageTeoae.UseVisualStyleBackColor = true;
            // 
            // tabPageDpoae
            // 
            resources.ApplyResources(this.tabPageDpoae, "tabPageDpoae");
            this.tabPageDpoae.Name = "tabPageDpoae";
            this.tabPageDpoae.UseVisualStyleBackColor = true;
            // 
            // tabPageWbr
            // 
            this.tabPageWbr.BackColor = System.Drawing.Color.FromArgb(58, 112, 125);
            resources.ApplyResources(this.tabPageWbr, "tabPageWbr");
            this.tabPageWbr.Name = "tabPageWbr";
            this.tabPageWbr.UseVisualStyleBackColor = true;
            // 
            // panelMain
            // 
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            // 
            // tabPanelModules
            // 
            resources.ApplyResources(this.tabPanelModules, "tabPanelModules");
            this.tabPanelModules.Name = "tabPanelModules";
            this.tabPanelModules.SelectedItem = null;
            this.tabPanelModules.TabColor = System.Drawing.Color.White;
            // 
            // combinedOverlay
            // 
            resources.ApplyResources(this.combinedOverlay, "combinedOverlay");
            this.combinedOverlay.BackColor = System.Drawing.Color.Transparent;
            this.combinedOverlay.Name = "combinedOverlay";
            // 
            // SuiteMainControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.combinedOverlay);
            this.Controls.Add(this.tabPanelModules);
            this.Controls.Add(this.panelMain);
            this.Name = "SuiteMainControl";
            this.Load += new System.EventHandler(this.SuiteMainForm_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabPage tabPageTeoae;
        private System.Windows.Forms.TabPage tabPageWbr;
        private System.Windows.Forms.TabPage tabPageDpoae;
        private ZenveNo.UI.TabPanel tabPanelModules;
        private ZenveNo.UI.Panel panelMain;
        private ZALNERO.Titan.Suite.UI.CombinedProtocols.CombinedOverlayControl combinedOverlay;
    }
}
