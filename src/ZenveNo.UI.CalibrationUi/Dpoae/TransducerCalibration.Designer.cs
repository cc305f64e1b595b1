namespace ZenveNo.UI.CalibrationUi.Dpoae
{
  partial class TransducerCalibration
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

    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransducerCalibration));
      this.instructionsControl = new InstructionsControl();
      this.adjustControlDamping = new AdjustControl();
      this.label1 = new Label();
      this.comboBoxOutput = new ComboBox();
      this.comboBoxSignal = new ComboBox();
      this.label2 = new Label();
      this.labelCalibrationLevel = new Label();
      this.buttonUploadDefaultsProbe = new Button();
      this.buttonCalculateGain = new Button();
      this.meterControlMicLevel = new MeterControl();
      this.labelStoredMic = new Label();
      this.SuspendLayout();
      // 
      // instructionsControl
      // 
      resources.ApplyResources(this.instructionsControl, "instructionsControl");
      this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
      this.instructionsControl.MinimumSize = new System.Drawing.Size(394, 205);
      this.instructionsControl.Name = "instructionsControl";
      this.instructionsControl.TabStop = false;
      // 
      // adjustControlDamping
      // 
      resources.ApplyResources(this.adjustControlDamping, "adjustControlDamping");
      this.adjustControlDamping.BackColor = System.Drawing.Color.Transparent;
      this.adjustControlDamping.LargeStep = 1D;
      this.adjustControlDamping.Maximum = -15D;
      this.adjustControlDamping.MaximumSize = new System.Drawing.Size(50000, 43);
      this.adjustControlDamping.Minimum = 15D;
      this.adjustControlDamping.MinimumSize = new System.Drawing.Size(0, 43);
      this.adjustControlDamping.Name = "adjustControlDamping";
      this.adjustControlDamping.StepSize = 0.1D;
      this.adjustControlDamping.Value = 0D;
      this.adjustControlDamping.ValueChanged += new System.EventHandler(this.adjustControlDamping_ValueChanged);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // comboBoxOutput
      // 
      this.comboBoxOutput.BackColor = System.Drawing.SystemColors.Control;
      this.comboBoxOutput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      resources.ApplyResources(this.comboBoxOutput, "comboBoxOutput");
      this.comboBoxOutput.FormattingEnabled = true;
      this.comboBoxOutput.Name = "comboBoxOutput";
      this.comboBoxOutput.TabStop = false;
      this.comboBoxOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxOutput_SelectedIndexChanged);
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
      // buttonUploadDefaultsProbe
      // 
      this.buttonUploadDefaultsProbe.ImageTransparentColor = System.Drawing.Color.Empty;
      resources.ApplyResources(this.buttonUploadDefaultsProbe, "buttonUploadDefaultsProbe");
      this.buttonUploadDefaultsProbe.Name = "buttonUploadDefaultsProbe";
      this.buttonUploadDefaultsProbe.Click += new System.EventHandler(this.buttonUploadDefaultsProbe_Click);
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
      this.meterControlMicLevel.Resolution = 1E-05D;
      this.meterControlMicLevel.Value = 0D;
      // 
      // labelStoredMic
      // 
      resources.ApplyResources(this.labelStoredMic, "labelStoredMic");
      this.labelStoredMic.Name = "labelStoredMic";
      this.labelStoredMic.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // TransducerCalibration
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Teal;
      this.Controls.Add(this.labelStoredMic);
      this.Controls.Add(this.buttonCalculateGain);
      this.Controls.Add(this.meterControlMicLevel);
      this.Controls.Add(this.buttonUploadDefaultsProbe);
      this.Controls.Add(this.labelCalibrationLevel);
      this.Controls.Add(this.instructionsControl);
      this.Controls.Add(this.adjustControlDamping);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.comboBoxOutput);
      this.Controls.Add(this.comboBoxSignal);
      this.Name = "TransducerCalibration";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private InstructionsControl instructionsControl;
    private AdjustControl adjustControlDamping;
    private Label label1;
    private ComboBox comboBoxOutput;
    private ComboBox comboBoxSignal;
    private Label label2;
    private Label labelCalibrationLevel;
    private Button buttonUploadDefaultsProbe;
    private Button buttonCalculateGain;
    private MeterControl meterControlMicLevel;
    private Label labelStoredMic;
  }
}
