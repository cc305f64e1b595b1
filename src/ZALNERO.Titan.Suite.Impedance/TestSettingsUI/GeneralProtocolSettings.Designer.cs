namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    partial class GeneralProtocolSettings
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralProtocolSettings));
            this.groupBoxStartMode = new ZenveNo.UI.GroupBox();
            this.radioButtonManualStart = new ZenveNo.UI.RadioButton();
            this.radioButtonAutomaticStart = new ZenveNo.UI.RadioButton();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.buttonSave = new ZenveNo.UI.Button();
            this.groupBoxStartMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxStartMode
            // 
            this.groupBoxStartMode.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.groupBoxStartMode.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxStartMode.Controls.Add(this.radioButtonManualStart);
            this.groupBoxStartMode.Controls.Add(this.radioButtonAutomaticStart);
            resources.ApplyResources(this.groupBoxStartMode, "groupBoxStartMode");
            this.groupBoxStartMode.Name = "groupBoxStartMode";
            this.groupBoxStartMode.TabStop = false;
            // 
            // radioButtonManualStart
            // 
            resources.ApplyResources(this.radioButtonManualStart, "radioButtonManualStart");
            this.radioButtonManualStart.ForeColor = System.Drawing.Color.White;
            this.radioButtonManualStart.Name = "radioButtonManualStart";
            this.radioButtonManualStart.TabStop = true;
            this.radioButtonManualStart.UseVisualStyleBackColor = false;
            this.radioButtonManualStart.CheckedChanged += new System.EventHandler(this.radioButtonManualStart_CheckedChanged);
            // 
            // radioButtonAutomaticStart
            // 
            resources.ApplyResources(this.radioButtonAutomaticStart, "radioButtonAutomaticStart");
            this.radioButtonAutomaticStart.ForeColor = System.Drawing.Color.White;
            this.radioButtonAutomaticStart.Name = "radioButtonAutomaticStart";
            this.radioButtonAutomaticStart.TabStop = true;
            this.radioButtonAutomaticStart.UseVisualStyleBackColor = false;
            this.radioButtonAutomaticStart.CheckedChanged += new System.EventHandler(this.radioButtonAutomaticStart_CheckedChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSave.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // GeneralProtocolSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxStartMode);
            this.Name = "GeneralProtocolSettings";
            this.groupBoxStartMode.ResumeLayout(false);
            this.groupBoxStartMode.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ZenveNo.UI.GroupBox groupBoxStartMode;
        private ZenveNo.UI.RadioButton radioButtonManualStart;
        private ZenveNo.UI.RadioButton radioButtonAutomaticStart;
        private ZenveNo.UI.Button buttonCancel;
        private ZenveNo.UI.Button buttonSave;
    }
}
