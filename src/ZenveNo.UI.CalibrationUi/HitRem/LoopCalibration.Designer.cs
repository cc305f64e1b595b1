namespace ZenveNo.UI.CalibrationUi.HitRem
{
  partial class LoopCalibration
  {
    private System.ComponentModel.IContainer components;
    private InstructionsControl instructionsControl;
    private AdjustControl adjustControl;
    private CheckBox checkBoxUncalibrated;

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
      var resources = new System.ComponentModel.ComponentResourceManager (typeof (LoopCalibration));
      instructionsControl = new InstructionsControl();
      adjustControl = new AdjustControl();
      checkBoxUncalibrated = new CheckBox();
      SuspendLayout();

      resources.ApplyResources (instructionsControl, "instructionsControl");
      instructionsControl.BackColor = System.Drawing.Color.Transparent;
      instructionsControl.MinimumSize = new System.Drawing.Size (394, 205);
      instructionsControl.Name = "instructionsControl";

      resources.ApplyResources (adjustControl, "adjustControl");
      adjustControl.BackColor = System.Drawing.Color.Transparent;
      adjustControl.LargeStep = 10D;
      adjustControl.Maximum = 8300D;
      adjustControl.MaximumSize = new System.Drawing.Size (50000, 43);
      adjustControl.Minimum = 16000D;
      adjustControl.MinimumSize = new System.Drawing.Size (0, 43);
      adjustControl.Name = "adjustControl";
      adjustControl.StepSize = 1D;
      adjustControl.Value = 12500D;
      adjustControl.ValueChanged += new System.EventHandler (adjustControl_ValueChanged);

      resources.ApplyResources (checkBoxUncalibrated, "checkBoxUncalibrated");
      checkBoxUncalibrated.ForeColor = System.Drawing.Color.White;
      checkBoxUncalibrated.Image = null;
      checkBoxUncalibrated.MinimumSize = new System.Drawing.Size (0, 0);
      checkBoxUncalibrated.Name = "checkBoxUncalibrated";
      checkBoxUncalibrated.UseVisualStyleBackColor = true;
      checkBoxUncalibrated.CheckedChanged += new System.EventHandler (checkBoxUncalibrated_CheckedChanged);

      resources.ApplyResources (this, "$this");
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      BackColor = System.Drawing.Color.Teal;
      Controls.Add (checkBoxUncalibrated);
      Controls.Add (adjustControl);
      Controls.Add (instructionsControl);
      Name = "LoopCalibration";
      ResumeLayout (false);
      PerformLayout();
    }
  }
}
