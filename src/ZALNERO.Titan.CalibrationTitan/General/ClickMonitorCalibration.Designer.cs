namespace ZALNERO.Titan.CalibrationTitan.General
{
	partial class ClickMonitorCalibration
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClickMonitorCalibration));
			this.instructionsControl = new ZenveNo.UI.CalibrationUi.InstructionsControl();
			this.adjustControlDamping = new ZenveNo.UI.CalibrationUi.AdjustControl();
			this.comboBoxSignal = new ZenveNo.UI.ComboBox();
			this.label2 = new ZenveNo.UI.Label();
			this.labelCalibrationLevel = new ZenveNo.UI.Label();
			this.buttonCalculateGain = new ZenveNo.UI.Button();
			this.meterControlMicLevel = new ZenveNo.UI.CalibrationUi.MeterControl();
			this.labelStoredMic = new ZenveNo.UI.Label();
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
			this.adjustControlDamping.Maximum = 0D;
			this.adjustControlDamping.MaximumSize = new System.Drawing.Size(50000, 43);
			this.adjustControlDamping.Minimum = 30D;
			this.adjustControlDamping.MinimumSize = new System.Drawing.Size(0, 43);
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
			this.meterControlMicLevel.Resolution = 1E-05D;
			this.meterControlMicLevel.Value = 0D;
			// 
			// labelStoredMic
			// 
			resources.ApplyResources(this.labelStoredMic, "labelStoredMic");
			this.labelStoredMic.Name = "labelStoredMic";
			this.labelStoredMic.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// ClickMonitorCalibration
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.labelStoredMic);
			this.Controls.Add(this.buttonCalculateGain);
			this.Controls.Add(this.meterControlMicLevel);
			this.Controls.Add(this.labelCalibrationLevel);
			this.Controls.Add(this.instructionsControl);
			this.Controls.Add(this.adjustControlDamping);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBoxSignal);
			this.Name = "ClickMonitorCalibration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private ZenveNo.UI.CalibrationUi.InstructionsControl instructionsControl;
		private ZenveNo.UI.CalibrationUi.AdjustControl adjustControlDamping;
		private ZenveNo.UI.ComboBox comboBoxSignal;
		private ZenveNo.UI.Label label2;
		private ZenveNo.UI.Label labelCalibrationLevel;
		private ZenveNo.UI.Button buttonCalculateGain;
		private ZenveNo.UI.CalibrationUi.MeterControl meterControlMicLevel;
		private ZenveNo.UI.Label labelStoredMic;
	}
}
