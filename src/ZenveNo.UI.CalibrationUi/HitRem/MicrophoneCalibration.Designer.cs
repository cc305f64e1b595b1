namespace ZenveNo.UI.CalibrationUi.HitRem
{
    partial class MicrophoneCalibration
    {
        InstructionsControl instructionsControl;
        GroupBox groupBox1;
        CheckBox checkBoxUncalibrated;
        RadioButton radioButton1000Hz;
        RadioButton radioButton250Hz;
        AdjustControl adjustControl;
        MeterControl meterControlMeasured;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MicrophoneCalibration));
            this.instructionsControl = new InstructionsControl();
            this.groupBox1 = new GroupBox();
            this.radioButton1000Hz = new RadioButton();
            this.radioButton250Hz = new RadioButton();
            this.checkBoxUncalibrated = new CheckBox();
            this.adjustControl = new AdjustControl();
            this.meterControlMeasured = new MeterControl();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // instructionsControl
            // 
            resources.ApplyResources(this.instructionsControl, "instructionsControl");
            this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
            this.instructionsControl.MinimumSize = new System.Drawing.Size(394, 205);
            this.instructionsControl.Name = "instructionsControl";
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = Wrap.None;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.radioButton1000Hz);
            this.groupBox1.Controls.Add(this.radioButton250Hz);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // radioButton1000Hz
            // 
            resources.ApplyResources(this.radioButton1000Hz, "radioButton1000Hz");
            this.radioButton1000Hz.Checked = true;
            this.radioButton1000Hz.ForeColor = System.Drawing.Color.White;
            this.radioButton1000Hz.Image = null;
            this.radioButton1000Hz.Name = "radioButton1000Hz";
            this.radioButton1000Hz.TabStop = true;
            this.radioButton1000Hz.UseVisualStyleBackColor = true;
            this.radioButton1000Hz.CheckedChanged += new System.EventHandler(this.OnFrequencyChanged);
            // 
            // radioButton250Hz
            // 
            resources.ApplyResources(this.radioButton250Hz, "radioButton250Hz");
            this.radioButton250Hz.ForeColor = System.Drawing.Color.White;
            this.radioButton250Hz.Image = null;
            this.radioButton250Hz.Name = "radioButton250Hz";
            this.radioButton250Hz.UseVisualStyleBackColor = true;
            this.radioButton250Hz.CheckedChanged += new System.EventHandler(this.OnFrequencyChanged);
            // 
            // checkBoxUncalibrated
            // 
            resources.ApplyResources(this.checkBoxUncalibrated, "checkBoxUncalibrated");
            this.checkBoxUncalibrated.ForeColor = System.Drawing.Color.White;
            this.checkBoxUncalibrated.Image = null;
            this.checkBoxUncalibrated.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxUncalibrated.Name = "checkBoxUncalibrated";
            this.checkBoxUncalibrated.UseVisualStyleBackColor = true;
            this.checkBoxUncalibrated.CheckedChanged += new System.EventHandler(this.checkBoxUncalibrated_CheckedChanged);
            // 
            // adjustControl
            // 
            resources.ApplyResources(this.adjustControl, "adjustControl");
            this.adjustControl.BackColor = System.Drawing.Color.Transparent;
            this.adjustControl.LargeStep = 1d;
            this.adjustControl.Maximum = 20d;
            this.adjustControl.MaximumSize = new System.Drawing.Size(50000, 43);
            this.adjustControl.Minimum = -20d;
            this.adjustControl.MinimumSize = new System.Drawing.Size(0, 43);
            this.adjustControl.Name = "adjustControl";
            this.adjustControl.StepSize = 0.1;
            this.adjustControl.Value = 0d;
            this.adjustControl.ValueChanged += new System.EventHandler(this.adjustControl_ValueChanged);
            // 
            // meterControlMeasured
            // 
            resources.ApplyResources(this.meterControlMeasured, "meterControlMeasured");
            this.meterControlMeasured.BackColor = System.Drawing.Color.Transparent;
            this.meterControlMeasured.Maximum = 100d;
            this.meterControlMeasured.Minimum = 80d;
            this.meterControlMeasured.Name = "meterControlMeasured";
            this.meterControlMeasured.Resolution = 0.01;
            this.meterControlMeasured.Value = 94d;
            // 
            // MicrophoneCalibration
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.meterControlMeasured);
            this.Controls.Add(this.adjustControl);
            this.Controls.Add(this.checkBoxUncalibrated);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.instructionsControl);
            this.Name = "MicrophoneCalibration";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
