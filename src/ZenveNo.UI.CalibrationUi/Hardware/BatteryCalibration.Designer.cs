namespace ZenveNo.UI.CalibrationUi.Hardware
{
	partial class BatteryCalibration
	{
		private System.ComponentModel.IContainer components = null;

		private InstructionsControl instructionsControl;
		private Button buttonProgram;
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
			this.buttonProgram = new Button();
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
			this.instructionsControl.Text = "Insert a fully charged battery, then press Program to set up the battery meter.";
			// 
			// buttonProgram
			// 
			this.buttonProgram.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonProgram.Location = new System.Drawing.Point(160, 218);
			this.buttonProgram.Name = "buttonProgram";
			this.buttonProgram.Size = new System.Drawing.Size(100, 25);
			this.buttonProgram.TabIndex = 1;
			this.buttonProgram.Text = "Program";
			this.buttonProgram.Click += new System.EventHandler(this.buttonProgram_Click);
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(6, 254);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelStatus.Size = new System.Drawing.Size(470, 20);
			this.labelStatus.TabIndex = 2;
			// 
			// BatteryCalibration
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.buttonProgram);
			this.Controls.Add(this.instructionsControl);
			this.Name = "BatteryCalibration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
