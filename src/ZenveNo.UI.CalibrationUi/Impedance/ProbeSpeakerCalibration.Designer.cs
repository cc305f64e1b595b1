namespace ZenveNo.UI.CalibrationUi.Impedance
{
	partial class ProbeSpeakerCalibration
	{
		private System.ComponentModel.IContainer components = null;

		private InstructionsControl instructionsControl;
		private ComboBox comboBoxFrequency;
		private Label label2;
		private Label labelCalibrationLevel;
		private MeterControl meterControlGain;
		private Button buttonCalculateGain;
		private AdjustControl adjustControlAdjust;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProbeSpeakerCalibration));
			this.instructionsControl = new InstructionsControl();
			this.adjustControlAdjust = new AdjustControl();
			this.comboBoxFrequency = new ComboBox();
			this.label2 = new Label();
			this.labelCalibrationLevel = new Label();
			this.meterControlGain = new MeterControl();
			this.buttonCalculateGain = new Button();
			this.SuspendLayout();
			// 
			// instructionsControl
			// 
			resources.ApplyResources(this.instructionsControl, "instructionsControl");
			this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
			this.instructionsControl.Name = "instructionsControl";
			this.instructionsControl.TabStop = false;
			// 
			// adjustControlAdjust
			// 
			resources.ApplyResources(this.adjustControlAdjust, "adjustControlAdjust");
			this.adjustControlAdjust.BackColor = System.Drawing.Color.Transparent;
			this.adjustControlAdjust.LargeStep = 1D;
			this.adjustControlAdjust.Maximum = 10D;
			this.adjustControlAdjust.Minimum = -10D;
			this.adjustControlAdjust.Name = "adjustControlAdjust";
			this.adjustControlAdjust.StepSize = 0.1D;
			this.adjustControlAdjust.Value = 0D;
			this.adjustControlAdjust.ValueChanged += new System.EventHandler(this.adjustControlAdjust_ValueChanged);
			this.adjustControlAdjust.Enter += new System.EventHandler(this.adjustControlAdjust_Enter);
			// 
			// comboBoxFrequency
			// 
			resources.ApplyResources(this.comboBoxFrequency, "comboBoxFrequency");
			this.comboBoxFrequency.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxFrequency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxFrequency.FormattingEnabled = true;
			this.comboBoxFrequency.Name = "comboBoxFrequency";
			this.comboBoxFrequency.SelectedIndexChanged += new System.EventHandler(this.comboBoxFrequency_SelectedIndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
			this.label2.BorderWidth = 1F;
			this.label2.Name = "label2";
			this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelCalibrationLevel
			// 
			resources.ApplyResources(this.labelCalibrationLevel, "labelCalibrationLevel");
			this.labelCalibrationLevel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
			this.labelCalibrationLevel.BorderWidth = 1F;
			this.labelCalibrationLevel.Name = "labelCalibrationLevel";
			this.labelCalibrationLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// meterControlGain
			// 
			this.meterControlGain.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.meterControlGain, "meterControlGain");
			this.meterControlGain.Maximum = 5D;
			this.meterControlGain.Minimum = -5D;
			this.meterControlGain.Name = "meterControlGain";
			this.meterControlGain.Resolution = 1E-06D;
			this.meterControlGain.Value = 1D;
			// 
			// buttonCalculateGain
			// 
			this.buttonCalculateGain.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.buttonCalculateGain, "buttonCalculateGain");
			this.buttonCalculateGain.Name = "buttonCalculateGain";
			this.buttonCalculateGain.Click += new System.EventHandler(this.buttonCalculateGain_Click);
			// 
			// ProbeSpeakerCalibration
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.buttonCalculateGain);
			this.Controls.Add(this.meterControlGain);
			this.Controls.Add(this.labelCalibrationLevel);
			this.Controls.Add(this.instructionsControl);
			this.Controls.Add(this.adjustControlAdjust);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBoxFrequency);
			this.Name = "ProbeSpeakerCalibration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
