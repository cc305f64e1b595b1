namespace ZenveNo.UI.CalibrationUi.Impedance
{
	partial class PressureCalibration
	{
		private System.ComponentModel.IContainer components = null;

		private InstructionsControl instructionsControl;
		private Label label1;
		private ComboBox comboBoxSensor;
		private Label label2;
		private ComboBox comboBoxPressure;
		private Button buttonCalibrate;
		private Label labelResult;
		private Label labelStatus;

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
			this.comboBoxSensor = new ComboBox();
			this.label2 = new Label();
			this.comboBoxPressure = new ComboBox();
			this.buttonCalibrate = new Button();
			this.labelResult = new Label();
			this.labelStatus = new Label();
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
			this.instructionsControl.Text = "Connect the probe to the pressure calibration set. Choose the sensor and the calibration pressure, apply that pressure with the set and press Calibrate.";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 222);
			this.label1.Name = "label1";
			this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label1.Size = new System.Drawing.Size(44, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Sensor:";
			// 
			// comboBoxSensor
			// 
			this.comboBoxSensor.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxSensor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxSensor.FormattingEnabled = true;
			this.comboBoxSensor.Location = new System.Drawing.Point(160, 218);
			this.comboBoxSensor.Name = "comboBoxSensor";
			this.comboBoxSensor.Size = new System.Drawing.Size(200, 21);
			this.comboBoxSensor.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 252);
			this.label2.Name = "label2";
			this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label2.Size = new System.Drawing.Size(140, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Calibration pressure [daPa]:";
			// 
			// comboBoxPressure
			// 
			this.comboBoxPressure.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxPressure.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxPressure.FormattingEnabled = true;
			this.comboBoxPressure.Location = new System.Drawing.Point(160, 248);
			this.comboBoxPressure.Name = "comboBoxPressure";
			this.comboBoxPressure.Size = new System.Drawing.Size(100, 21);
			this.comboBoxPressure.TabIndex = 4;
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
			// labelResult
			// 
			this.labelResult.Location = new System.Drawing.Point(6, 316);
			this.labelResult.Name = "labelResult";
			this.labelResult.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelResult.Size = new System.Drawing.Size(470, 60);
			this.labelResult.TabIndex = 6;
			this.labelResult.Text = "{0}: {1}";
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(6, 380);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelStatus.Size = new System.Drawing.Size(470, 40);
			this.labelStatus.TabIndex = 7;
			// 
			// PressureCalibration
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.labelResult);
			this.Controls.Add(this.buttonCalibrate);
			this.Controls.Add(this.comboBoxPressure);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBoxSensor);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.instructionsControl);
			this.Name = "PressureCalibration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
