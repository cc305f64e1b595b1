namespace ZenveNo.UI.CalibrationUi.Hardware
{
	partial class MonitorCalibration
	{
		private System.ComponentModel.IContainer components = null;

		private InstructionsControl instructionsControl;
		private ComboBox comboBoxOutput;
		private AdjustControl adjustControlVolume;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.instructionsControl = new InstructionsControl();
			this.comboBoxOutput = new ComboBox();
			this.adjustControlVolume = new AdjustControl();
			this.SuspendLayout();
			// 
			// instructionsControl
			// 
			this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
			this.instructionsControl.Location = new System.Drawing.Point(3, 3);
			this.instructionsControl.MinimumSize = new System.Drawing.Size(394, 205);
			this.instructionsControl.Name = "instructionsControl";
			this.instructionsControl.Size = new System.Drawing.Size(474, 205);
			this.instructionsControl.TabIndex = 0;
			this.instructionsControl.TabStop = false;
			this.instructionsControl.Text = "Choose the monitor output and adjust its volume until the monitor plays at its nominal level.";
			// 
			// comboBoxOutput
			// 
			this.comboBoxOutput.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxOutput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxOutput.FormattingEnabled = true;
			this.comboBoxOutput.Location = new System.Drawing.Point(6, 218);
			this.comboBoxOutput.Name = "comboBoxOutput";
			this.comboBoxOutput.Size = new System.Drawing.Size(200, 21);
			this.comboBoxOutput.TabIndex = 1;
			this.comboBoxOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxOutput_SelectedIndexChanged);
			// 
			// adjustControlVolume
			// 
			this.adjustControlVolume.BackColor = System.Drawing.Color.Transparent;
			this.adjustControlVolume.LargeStep = 10D;
			this.adjustControlVolume.Location = new System.Drawing.Point(6, 250);
			this.adjustControlVolume.Maximum = 0D;
			this.adjustControlVolume.MaximumSize = new System.Drawing.Size(50000, 43);
			this.adjustControlVolume.Minimum = -60D;
			this.adjustControlVolume.MinimumSize = new System.Drawing.Size(0, 43);
			this.adjustControlVolume.Name = "adjustControlVolume";
			this.adjustControlVolume.Size = new System.Drawing.Size(470, 43);
			this.adjustControlVolume.StepSize = 1D;
			this.adjustControlVolume.TabIndex = 2;
			this.adjustControlVolume.Text = "Volume = {0} dB";
			this.adjustControlVolume.Value = 0D;
			this.adjustControlVolume.ValueChanged += new System.EventHandler(this.adjustControlVolume_ValueChanged);
			// 
			// MonitorCalibration
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.adjustControlVolume);
			this.Controls.Add(this.comboBoxOutput);
			this.Controls.Add(this.instructionsControl);
			this.Name = "MonitorCalibration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
