namespace ZenveNo.UI.CalibrationUi.TEOAE
{
    partial class TeoaeCalibration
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeoaeCalibration));
            this.instructionsControl = new InstructionsControl();
            this.adjustControlDamping = new AdjustControl();
            this.comboBoxSignal = new ComboBox();
            this.label2 = new Label();
            this.labelCalibrationLevel = new Label();
            this.buttonCalculateGain = new Button();
            this.meterControlMicLevel = new MeterControl();
            this.labelStoredMic = new Label();
            this.labelStoreWarning = new Label();
            this.panelStoreWarning = new Panel();
            this.panelStoreWarning.SuspendLayout();
            this.SuspendLayout();
            // 
            // instructionsControl
            // 
            resources.ApplyResources(this.instructionsControl, "instructionsControl");
            this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
            this.instructionsControl.Name = "instructionsControl";
            this.instructionsControl.TabStop = false;
            // 
            // adjustControlDamping
            // 
            resources.ApplyResources(this.adjustControlDamping, "adjustControlDamping");
            this.adjustControlDamping.BackColor = System.Drawing.Color.Transparent;
            this.adjustControlDamping.LargeStep = 1D;
            this.adjustControlDamping.Maximum = 0D;
            this.adjustControlDamping.Minimum = 30D;
            this.adjustControlDamping.Name = "adjustControlDamping";
            this.adjustControlDamping.StepSize = 0.1D;
            this.adjustControlDamping.Value = 0D;
            this.adjustControlDamping.ValueChanged += new System.EventHandler(this.adjustControlDamping_ValueChanged);
            // 
            // comboBoxSignal
            // 
            resources.ApplyResources(this.comboBoxSignal, "comboBoxSignal");
            this.comboBoxSignal.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxSignal.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxSignal.FormattingEnabled = true;
            this.comboBoxSignal.Name = "comboBoxSignal";
            this.comboBoxSignal.SelectedIndexChanged += new System.EventHandler(this.comboBoxSignal_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelCalibrationLevel
            // 
            resources.ApplyResources(this.labelCalibrationLevel, "labelCalibrationLevel");
            this.labelCalibrationLevel.Name = "labelCalibrationLevel";
            this.labelCalibrationLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonCalculateGain
            // 
            resources.ApplyResources(this.buttonCalculateGain, "buttonCalculateGain");
            this.buttonCalculateGain.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCalculateGain.Name = "buttonCalculateGain";
            this.buttonCalculateGain.Click += new System.EventHandler(this.buttonCalculateGain_Click);
            // 
            // meterControlMicLevel
            // 
            resources.ApplyResources(this.meterControlMicLevel, "meterControlMicLevel");
            this.meterControlMicLevel.BackColor = System.Drawing.Color.Transparent;
            this.meterControlMicLevel.Maximum = 5D;
            this.meterControlMicLevel.Minimum = -5D;
            this.meterControlMicLevel.Name = "meterControlMicLevel";
            this.meterControlMicLevel.Resolution = 0.01D;
            this.meterControlMicLevel.Value = 0D;
            // 
            // labelStoredMic
            // 
            resources.ApplyResources(this.labelStoredMic, "labelStoredMic");
            this.labelStoredMic.Name = "labelStoredMic";
            this.labelStoredMic.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStoreWarning
            // 
            resources.ApplyResources(this.labelStoreWarning, "labelStoreWarning");
            this.labelStoreWarning.ForeColor = System.Drawing.Color.FromArgb(174, 27, 27);
            this.labelStoreWarning.Name = "labelStoreWarning";
            this.labelStoreWarning.PaintType = Label.PaintTypes.Warning;
            this.labelStoreWarning.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelStoreWarning
            // 
            this.panelStoreWarning.BackColor = System.Drawing.Color.FromArgb(217, 232, 233);
            this.panelStoreWarning.Controls.Add(this.labelStoreWarning);
            resources.ApplyResources(this.panelStoreWarning, "panelStoreWarning");
            this.panelStoreWarning.Name = "panelStoreWarning";
            this.panelStoreWarning.RoundCorners = Corners.All;
            // 
            // TeoaeCalibration
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.panelStoreWarning);
            this.Controls.Add(this.labelStoredMic);
            this.Controls.Add(this.buttonCalculateGain);
            this.Controls.Add(this.meterControlMicLevel);
            this.Controls.Add(this.labelCalibrationLevel);
            this.Controls.Add(this.instructionsControl);
            this.Controls.Add(this.adjustControlDamping);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxSignal);
            this.Name = "TeoaeCalibration";
            this.panelStoreWarning.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private InstructionsControl instructionsControl;
        private AdjustControl adjustControlDamping;
        private ComboBox comboBoxSignal;
        private Label label2;
        private Label labelCalibrationLevel;
        private Button buttonCalculateGain;
        private MeterControl meterControlMicLevel;
        private Label labelStoredMic;
        private Label labelStoreWarning;
        private Panel panelStoreWarning;
    }
}
