namespace ZenveNo.UI.CalibrationUi.Impedance
{
	partial class VolumeCalibration
	{
		private System.ComponentModel.IContainer components = null;

		private InstructionsControl instructionsControl;
		private Label label1;
		private ComboBox comboBoxCavity;
		private Label label2;
		private ComboBox comboBoxFrequency;
		private Button buttonCalibrate;
		private Label labelVolume;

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
			this.label1 = new Label();
			this.comboBoxCavity = new ComboBox();
			this.label2 = new Label();
			this.comboBoxFrequency = new ComboBox();
			this.buttonCalibrate = new Button();
			this.labelVolume = new Label();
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
			this.instructionsControl.Text = "Place the probe in the chosen calibration cavity and press Calibrate for each probe tone frequency. After each calibration the next frequency is chosen.";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 222);
			this.label1.Name = "label1";
			this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label1.Size = new System.Drawing.Size(44, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Cavity:";
			// 
			// comboBoxCavity
			// 
			this.comboBoxCavity.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxCavity.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxCavity.FormattingEnabled = true;
			this.comboBoxCavity.Location = new System.Drawing.Point(160, 218);
			this.comboBoxCavity.Name = "comboBoxCavity";
			this.comboBoxCavity.Size = new System.Drawing.Size(150, 21);
			this.comboBoxCavity.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 252);
			this.label2.Name = "label2";
			this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label2.Size = new System.Drawing.Size(90, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Frequency [Hz]:";
			// 
			// comboBoxFrequency
			// 
			this.comboBoxFrequency.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxFrequency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxFrequency.FormattingEnabled = true;
			this.comboBoxFrequency.Location = new System.Drawing.Point(160, 248);
			this.comboBoxFrequency.Name = "comboBoxFrequency";
			this.comboBoxFrequency.Size = new System.Drawing.Size(100, 21);
			this.comboBoxFrequency.TabIndex = 4;
			// 
			// buttonCalibrate
			// 
			this.buttonCalibrate.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonCalibrate.Location = new System.Drawing.Point(160, 280);
			this.buttonCalibrate.Name = "buttonCalibrate";
			this.buttonCalibrate.Size = new System.Drawing.Size(100, 25);
			this.buttonCalibrate.TabIndex = 5;
			this.buttonCalibrate.Text = "Calibrate";
			this.buttonCalibrate.Click += new System.EventHandler(this.buttonCalibrate_Click);
			// 
			// labelVolume
			// 
			this.labelVolume.AutoSize = true;
			this.labelVolume.Location = new System.Drawing.Point(6, 316);
			this.labelVolume.Name = "labelVolume";
			this.labelVolume.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelVolume.Size = new System.Drawing.Size(150, 13);
			this.labelVolume.TabIndex = 6;
			this.labelVolume.Text = "Measured volume: {0:0.00} ml";
			// 
			// VolumeCalibration
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.labelVolume);
			this.Controls.Add(this.buttonCalibrate);
			this.Controls.Add(this.comboBoxFrequency);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBoxCavity);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.instructionsControl);
			this.Name = "VolumeCalibration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
