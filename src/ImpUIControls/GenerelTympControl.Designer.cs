namespace ImpUIControls {
    partial class GenerelTympControl {
		private System.ComponentModel.IContainer components = null;
		private ZenveNo.UI.Panel tympControlPanel;
		private ZenveNo.UI.IconButton iconButtonDown;
		private ZenveNo.UI.IconButton iconButtonUp;

		#region Component Designer generated code

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenerelTympControl));
			this.tympControlPanel = new ZenveNo.UI.Panel();
			this.iconButtonDown = new ZenveNo.UI.IconButton();
			this.iconButtonUp = new ZenveNo.UI.IconButton();
			this.tympControlPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tympControlPanel
			// 
			this.tympControlPanel.Controls.Add(this.iconButtonDown);
			this.tympControlPanel.Controls.Add(this.iconButtonUp);
			resources.ApplyResources(this.tympControlPanel, "tympControlPanel");
			this.tympControlPanel.Name = "tympControlPanel";
			// 
			// iconButtonDown
			// 
			this.iconButtonDown.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
			resources.ApplyResources(this.iconButtonDown, "iconButtonDown");
			this.iconButtonDown.ImageTransparentColor = System.Drawing.Color.Empty;
			this.iconButtonDown.Name = "iconButtonDown";
			// 
			// iconButtonUp
			// 
			this.iconButtonUp.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
			resources.ApplyResources(this.iconButtonUp, "iconButtonUp");
			this.iconButtonUp.ImageTransparentColor = System.Drawing.Color.Empty;
			this.iconButtonUp.Name = "iconButtonUp";
			// 
			// GenerelTympControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.tympControlPanel);
			resources.ApplyResources(this, "$this");
			this.MinimumSize = new System.Drawing.Size(0, 10);
			this.Name = "GenerelTympControl";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.GenerelTympControl_Paint);
			this.tympControlPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
    }
}
