namespace ZenveNo.UI.CalibrationUi.Hardware
{
  partial class OutputCalibration
  {
    private System.ComponentModel.IContainer components;
    private AdjustControl adjustControlLevel;
    private ComboBox comboBoxOutput;
    private AdjustControl adjustControlOffset;
    private AdjustControl adjustControlThd;
    private AdjustControl adjustControlGain;
    private InstructionsControl instructionsControl;

    protected override void Dispose (bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose (disposing);
    }

    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager (typeof (OutputCalibration));
      adjustControlLevel = new AdjustControl();
      comboBoxOutput = new ComboBox();
      adjustControlOffset = new AdjustControl();
      adjustControlThd = new AdjustControl();
      adjustControlGain = new AdjustControl();
      instructionsControl = new InstructionsControl();
      SuspendLayout();

      resources.ApplyResources (adjustControlLevel, "adjustControlLevel");
      adjustControlLevel.BackColor = System.Drawing.Color.Transparent;
      adjustControlLevel.LargeStep = 60D;
      adjustControlLevel.Maximum = 0D;
      adjustControlLevel.MaximumSize = new System.Drawing.Size (50000, 43);
      adjustControlLevel.Minimum = -120D;
      adjustControlLevel.MinimumSize = new System.Drawing.Size (0, 43);
      adjustControlLevel.Name = "adjustControlLevel";
      adjustControlLevel.StepSize = 60D;
      adjustControlLevel.Value = 0D;
      adjustControlLevel.ValueChanged += new System.EventHandler (adjustControlLevel_ValueChanged);
      adjustControlLevel.KeyDown += new System.Windows.Forms.KeyEventHandler (OnEventKeyDown);

      comboBoxOutput.BackColor = System.Drawing.SystemColors.Control;
      comboBoxOutput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      resources.ApplyResources (comboBoxOutput, "comboBoxOutput");
      comboBoxOutput.FormattingEnabled = true;
      comboBoxOutput.Name = "comboBoxOutput";
      comboBoxOutput.SelectedIndexChanged += new System.EventHandler (comboBoxOutput_SelectedIndexChanged);

      resources.ApplyResources (adjustControlOffset, "adjustControlOffset");
      adjustControlOffset.BackColor = System.Drawing.Color.Transparent;
      adjustControlOffset.LargeStep = 10D;
      adjustControlOffset.Maximum = 13000D;
      adjustControlOffset.MaximumSize = new System.Drawing.Size (50000, 43);
      adjustControlOffset.Minimum = 11000D;
      adjustControlOffset.MinimumSize = new System.Drawing.Size (0, 43);
      adjustControlOffset.Name = "adjustControlOffset";
      adjustControlOffset.StepSize = 1D;
      adjustControlOffset.Value = 12000D;
      adjustControlOffset.ValueChanged += new System.EventHandler (adjustControlOffset_ValueChanged);
      adjustControlOffset.KeyDown += new System.Windows.Forms.KeyEventHandler (adjustControlOffset_KeyDown);

      resources.ApplyResources (adjustControlThd, "adjustControlThd");
      adjustControlThd.BackColor = System.Drawing.Color.Transparent;
      adjustControlThd.LargeStep = 10D;
      adjustControlThd.Maximum = 14000D;
      adjustControlThd.MaximumSize = new System.Drawing.Size (50000, 43);
      adjustControlThd.Minimum = 8000D;
      adjustControlThd.MinimumSize = new System.Drawing.Size (0, 43);
      adjustControlThd.Name = "adjustControlThd";
      adjustControlThd.StepSize = 1D;
      adjustControlThd.Value = 8000D;
      adjustControlThd.ValueChanged += new System.EventHandler (adjustControlThd_ValueChanged);
      adjustControlThd.KeyDown += new System.Windows.Forms.KeyEventHandler (OnEventKeyDown);

      resources.ApplyResources (adjustControlGain, "adjustControlGain");
      adjustControlGain.BackColor = System.Drawing.Color.Transparent;
      adjustControlGain.LargeStep = 0.01D;
      adjustControlGain.Maximum = 1D;
      adjustControlGain.MaximumSize = new System.Drawing.Size (50000, 43);
      adjustControlGain.Minimum = 0.9D;
      adjustControlGain.MinimumSize = new System.Drawing.Size (0, 43);
      adjustControlGain.Name = "adjustControlGain";
      adjustControlGain.StepSize = 0.001D;
      adjustControlGain.Value = 0.9D;
      adjustControlGain.ValueChanged += new System.EventHandler (adjustControlGain_ValueChanged);
      adjustControlGain.KeyDown += new System.Windows.Forms.KeyEventHandler (adjustControlGain_KeyDown);

      resources.ApplyResources (instructionsControl, "instructionsControl");
      instructionsControl.BackColor = System.Drawing.Color.Transparent;
      instructionsControl.MinimumSize = new System.Drawing.Size (394, 205);
      instructionsControl.Name = "instructionsControl";
      instructionsControl.TabStop = false;

      resources.ApplyResources (this, "$this");
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      BackColor = System.Drawing.Color.Teal;
      Controls.Add (instructionsControl);
      Controls.Add (adjustControlLevel);
      Controls.Add (comboBoxOutput);
      Controls.Add (adjustControlOffset);
      Controls.Add (adjustControlGain);
      Controls.Add (adjustControlThd);
      Name = "OutputCalibration";
      ResumeLayout (false);
    }
  }
}
