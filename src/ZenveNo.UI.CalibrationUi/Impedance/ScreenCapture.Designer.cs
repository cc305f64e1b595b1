namespace ZenveNo.UI.CalibrationUi.Impedance
{
	partial class ScreenCapture
	{
		private System.ComponentModel.IContainer components = null;

		private InstructionsControl instructionsControl;
		private Button buttonCapture;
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
			this.buttonCapture = new Button();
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
			this.instructionsControl.Text = "Bring the screen to capture up on the device, then press Capture. The device saves a picture of its screen.";
			// 
			// buttonCapture
			// 
			this.buttonCapture.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonCapture.Location = new System.Drawing.Point(160, 218);
			this.buttonCapture.Name = "buttonCapture";
			this.buttonCapture.Size = new System.Drawing.Size(100, 25);
			this.buttonCapture.TabIndex = 1;
			this.buttonCapture.Text = "Capture";
			this.buttonCapture.Click += new System.EventHandler(this.buttonCapture_Click);
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(6, 254);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelStatus.Size = new System.Drawing.Size(470, 20);
			this.labelStatus.TabIndex = 2;
			// 
			// ScreenCapture
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.buttonCapture);
			this.Controls.Add(this.instructionsControl);
			this.Name = "ScreenCapture";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
