namespace ZenveNo.UI.CalibrationUi.Hardware
{
	partial class InputCalibration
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputCalibration));
			this.comboBoxInput = new ComboBox();
			this.checkBoxShowFft = new CheckBox();
			this.instructionsControl = new InstructionsControl();
			this.meterControlThd = new MeterControl();
			this.meterControlVu = new MeterControl();
			this.adjustControlGain = new AdjustControl();
			this.adjustControlThd = new AdjustControl();
			this.adjustControlOffset = new AdjustControl();
			this.adjustControlLevel = new AdjustControl();
			this.SuspendLayout();
			// 
			// comboBoxInput
			// 
			this.comboBoxInput.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxInput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.comboBoxInput, "comboBoxInput");
			this.comboBoxInput.FormattingEnabled = true;
			this.comboBoxInput.Name = "comboBoxInput";
			this.comboBoxInput.SelectedIndexChanged += new System.EventHandler(this.comboBoxInput_SelectedIndexChanged);
			this.comboBoxInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEventKeyDown);
			// 
			// checkBoxShowFft
			// 
			resources.ApplyResources(this.checkBoxShowFft, "checkBoxShowFft");
			this.checkBoxShowFft.Checked = true;
			this.checkBoxShowFft.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxShowFft.ForeColor = System.Drawing.Color.White;
			this.checkBoxShowFft.Image = null;
			this.checkBoxShowFft.MinimumSize = new System.Drawing.Size(0, 0);
			this.checkBoxShowFft.Name = "checkBoxShowFft";
			this.checkBoxShowFft.TabStop = false;
			this.checkBoxShowFft.UseVisualStyleBackColor = true;
			this.checkBoxShowFft.CheckedChanged += new System.EventHandler(this.checkBoxShowFft_CheckedChanged);
			// 
			// instructionsControl
			// 
			resources.ApplyResources(this.instructionsControl, "instructionsControl");
			this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
			this.instructionsControl.MinimumSize = new System.Drawing.Size(394, 205);
			this.instructionsControl.Name = "instructionsControl";
			this.instructionsControl.TabStop = false;
			// 
			// meterControlThd
			// 
			resources.ApplyResources(this.meterControlThd, "meterControlThd");
			this.meterControlThd.BackColor = System.Drawing.Color.Transparent;
			this.meterControlThd.Maximum = 0.5;
			this.meterControlThd.Minimum = 0;
			this.meterControlThd.Name = "meterControlThd";
			this.meterControlThd.Resolution = 0.01;
			this.meterControlThd.TabStop = false;
			this.meterControlThd.Value = 0.0123;
			// 
			// meterControlVu
			// 
			resources.ApplyResources(this.meterControlVu, "meterControlVu");
			this.meterControlVu.BackColor = System.Drawing.Color.Transparent;
			this.meterControlVu.Maximum = 10;
			this.meterControlVu.Minimum = -10;
			this.meterControlVu.Name = "meterControlVu";
			this.meterControlVu.Resolution = 0.01;
			this.meterControlVu.TabStop = false;
			this.meterControlVu.Value = 0;
			// 
			// adjustControlGain
			// 
			resources.ApplyResources(this.adjustControlGain, "adjustControlGain");
			this.adjustControlGain.BackColor = System.Drawing.Color.Transparent;
			this.adjustControlGain.LargeStep = 0.01;
			this.adjustControlGain.Maximum = 1;
			this.adjustControlGain.MaximumSize = new System.Drawing.Size(50000, 43);
			this.adjustControlGain.Minimum = 0.9;
			this.adjustControlGain.MinimumSize = new System.Drawing.Size(0, 43);
			this.adjustControlGain.Name = "adjustControlGain";
			this.adjustControlGain.StepSize = 0.001;
			this.adjustControlGain.Value = 0.9;
			this.adjustControlGain.ValueChanged += new System.EventHandler(this.adjustControlGain_ValueChanged);
			this.adjustControlGain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.adjustControlGain_KeyDown);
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
			// adjustControlOffset
			// 
			resources.ApplyResources(this.adjustControlOffset, "adjustControlOffset");
			this.adjustControlOffset.BackColor = System.Drawing.Color.Transparent;
			this.adjustControlOffset.LargeStep = 10;
			this.adjustControlOffset.Maximum = 15500;
			this.adjustControlOffset.MaximumSize = new System.Drawing.Size(50000, 43);
			this.adjustControlOffset.Minimum = 13200;
			this.adjustControlOffset.MinimumSize = new System.Drawing.Size(0, 43);
			this.adjustControlOffset.Name = "adjustControlOffset";
			this.adjustControlOffset.StepSize = 1;
			this.adjustControlOffset.Value = 13800;
			this.adjustControlOffset.ValueChanged += new System.EventHandler(this.adjustControlOffset_ValueChanged);
			this.adjustControlOffset.KeyDown += new System.Windows.Forms.KeyEventHandler(this.adjustControlOffset_KeyDown);
			// 
			// adjustControlLevel
			// 
			resources.ApplyResources(this.adjustControlLevel, "adjustControlLevel");
			this.adjustControlLevel.BackColor = System.Drawing.Color.Transparent;
			this.adjustControlLevel.LargeStep = 30;
			this.adjustControlLevel.Maximum = 30;
			this.adjustControlLevel.MaximumSize = new System.Drawing.Size(50000, 43);
			this.adjustControlLevel.Minimum = -60;
			this.adjustControlLevel.MinimumSize = new System.Drawing.Size(0, 43);
			this.adjustControlLevel.Name = "adjustControlLevel";
			this.adjustControlLevel.StepSize = 30;
			this.adjustControlLevel.Value = 0;
			this.adjustControlLevel.ValueChanged += new System.EventHandler(this.adjustControlLevel_ValueChanged);
			this.adjustControlLevel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEventKeyDown);
			// 
			// InputCalibration
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.instructionsControl);
			this.Controls.Add(this.checkBoxShowFft);
			this.Controls.Add(this.meterControlThd);
			this.Controls.Add(this.meterControlVu);
			this.Controls.Add(this.adjustControlGain);
			this.Controls.Add(this.adjustControlThd);
			this.Controls.Add(this.adjustControlOffset);
			this.Controls.Add(this.comboBoxInput);
			this.Controls.Add(this.adjustControlLevel);
			this.Name = "InputCalibration";
			this.Load += new System.EventHandler(this.InputCalibration_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private ComboBox comboBoxInput;
		private AdjustControl adjustControlLevel;
		private AdjustControl adjustControlOffset;
		private AdjustControl adjustControlThd;
		private AdjustControl adjustControlGain;
		private MeterControl meterControlVu;
		private MeterControl meterControlThd;
		private CheckBox checkBoxShowFft;
		private InstructionsControl instructionsControl;

	}
}
