namespace ZenveNo.UI.CalibrationUi.Hardware
{
	partial class TalkbackCalibration
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TalkbackCalibration));
			this.adjustControlLevel = new ZenveNo.UI.CalibrationUi.AdjustControl();
			this.adjustControlOffset = new ZenveNo.UI.CalibrationUi.AdjustControl();
			this.adjustControlThd = new ZenveNo.UI.CalibrationUi.AdjustControl();
			this.adjustControlGain = new ZenveNo.UI.CalibrationUi.AdjustControl();
			this.instructionsControl = new InstructionsControl();
			this.SuspendLayout();
			// 
			// adjustControlLevel
			// 
			resources.ApplyResources(this.adjustControlLevel, "adjustControlLevel");
			this.adjustControlLevel.BackColor = System.Drawing.Color.Transparent;
			this.adjustControlLevel.LargeStep = 60;
			this.adjustControlLevel.Maximum = 0;
			this.adjustControlLevel.MaximumSize = new System.Drawing.Size(50000, 43);
			this.adjustControlLevel.Minimum = -120;
			this.adjustControlLevel.MinimumSize = new System.Drawing.Size(0, 43);
			this.adjustControlLevel.Name = "adjustControlLevel";
			this.adjustControlLevel.StepSize = 60;
			this.adjustControlLevel.Value = 0;
			this.adjustControlLevel.ValueChanged += new System.EventHandler(this.adjustControlLevel_ValueChanged);
			this.adjustControlLevel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEventKeyDown);
			// 
			// adjustControlOffset
			// 
			resources.ApplyResources(this.adjustControlOffset, "adjustControlOffset");
			this.adjustControlOffset.BackColor = System.Drawing.Color.Transparent;
			this.adjustControlOffset.LargeStep = 10;
			this.adjustControlOffset.Maximum = 13000;
			this.adjustControlOffset.MaximumSize = new System.Drawing.Size(50000, 43);
			this.adjustControlOffset.Minimum = 12200;
			this.adjustControlOffset.MinimumSize = new System.Drawing.Size(0, 43);
			this.adjustControlOffset.Name = "adjustControlOffset";
			this.adjustControlOffset.StepSize = 1;
			this.adjustControlOffset.Value = 13000;
			this.adjustControlOffset.ValueChanged += new System.EventHandler(this.adjustControlOffset_ValueChanged);
			this.adjustControlOffset.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEventKeyDown);
			// 
			// adjustControlThd
			// 
			resources.ApplyResources(this.adjustControlThd, "adjustControlThd");
			this.adjustControlThd.BackColor = System.Drawing.Color.Transparent;
			this.adjustControlThd.LargeStep = 10;
			this.adjustControlThd.Maximum = 14000;
			this.adjustControlThd.MaximumSize = new System.Drawing.Size(50000, 43);
			this.adjustControlThd.Minimum = 8000;
			this.adjustControlThd.MinimumSize = new System.Drawing.Size(0, 43);
			this.adjustControlThd.Name = "adjustControlThd";
			this.adjustControlThd.StepSize = 1;
			this.adjustControlThd.Value = 8000;
			this.adjustControlThd.ValueChanged += new System.EventHandler(this.adjustControlThd_ValueChanged);
			this.adjustControlThd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEventKeyDown);
			// 
			// adjustControlGain
			// 
			resources.ApplyResources(this.adjustControlGain, "adjustControlGain");
			this.adjustControlGain.BackColor = System.Drawing.Color.Transparent;
			this.adjustControlGain.LargeStep = 0.01;
			this.adjustControlGain.Maximum = 1.05;
			this.adjustControlGain.MaximumSize = new System.Drawing.Size(50000, 43);
			this.adjustControlGain.Minimum = 0.95;
			this.adjustControlGain.MinimumSize = new System.Drawing.Size(0, 43);
			this.adjustControlGain.Name = "adjustControlGain";
			this.adjustControlGain.StepSize = 0.001;
			this.adjustControlGain.Value = 1;
			this.adjustControlGain.ValueChanged += new System.EventHandler(this.adjustControlGain_ValueChanged);
			this.adjustControlGain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEventKeyDown);
			// 
			// instructionsControl
			// 
			resources.ApplyResources(this.instructionsControl, "instructionsControl");
			this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
			this.instructionsControl.MinimumSize = new System.Drawing.Size(394, 205);
			this.instructionsControl.Name = "instructionsControl";
			this.instructionsControl.TabStop = false;
			// 
			// TalkbackCalibration
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.instructionsControl);
			this.Controls.Add(this.adjustControlLevel);
			this.Controls.Add(this.adjustControlOffset);
			this.Controls.Add(this.adjustControlGain);
			this.Controls.Add(this.adjustControlThd);
			this.Name = "TalkbackCalibration";
			this.ResumeLayout(false);

		}

		#endregion

		private AdjustControl adjustControlLevel;
		private AdjustControl adjustControlOffset;
		private AdjustControl adjustControlThd;
		private AdjustControl adjustControlGain;
		private InstructionsControl instructionsControl;
	}
}
