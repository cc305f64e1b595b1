namespace ZenveNo.UI.CalibrationUi.Impedance
{
	partial class WideBandCalibration
	{
		private System.ComponentModel.IContainer components = null;

		private InstructionsControl instructionsControl;
		private RadioButton radioButtonLongTube;
		private RadioButton radioButtonShortTube;
		private Button buttonMeasure;
		private ListBox listBoxMessages;
		private Label labelResult;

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
			this.radioButtonLongTube = new RadioButton();
			this.radioButtonShortTube = new RadioButton();
			this.buttonMeasure = new Button();
			this.listBoxMessages = new ListBox();
			this.labelResult = new Label();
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
			this.instructionsControl.Text = "Insert the wide band probe in the long calibration tube and press Measure. Then insert it in the short tube and press Measure again. The calibration is computed from both measurements.";
			// 
			// radioButtonLongTube
			// 
			this.radioButtonLongTube.AutoSize = true;
			this.radioButtonLongTube.ForeColor = System.Drawing.Color.White;
			this.radioButtonLongTube.Location = new System.Drawing.Point(10, 218);
			this.radioButtonLongTube.Name = "radioButtonLongTube";
			this.radioButtonLongTube.Size = new System.Drawing.Size(80, 17);
			this.radioButtonLongTube.TabIndex = 1;
			this.radioButtonLongTube.TabStop = true;
			this.radioButtonLongTube.Text = "Long tube";
			this.radioButtonLongTube.UseVisualStyleBackColor = true;
			// 
			// radioButtonShortTube
			// 
			this.radioButtonShortTube.AutoSize = true;
			this.radioButtonShortTube.ForeColor = System.Drawing.Color.White;
			this.radioButtonShortTube.Location = new System.Drawing.Point(130, 218);
			this.radioButtonShortTube.Name = "radioButtonShortTube";
			this.radioButtonShortTube.Size = new System.Drawing.Size(80, 17);
			this.radioButtonShortTube.TabIndex = 2;
			this.radioButtonShortTube.Text = "Short tube";
			this.radioButtonShortTube.UseVisualStyleBackColor = true;
			// 
			// buttonMeasure
			// 
			this.buttonMeasure.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonMeasure.Location = new System.Drawing.Point(260, 214);
			this.buttonMeasure.Name = "buttonMeasure";
			this.buttonMeasure.Size = new System.Drawing.Size(100, 25);
			this.buttonMeasure.TabIndex = 3;
			this.buttonMeasure.Text = "Measure";
			this.buttonMeasure.Click += new System.EventHandler(this.buttonMeasure_Click);
			// 
			// listBoxMessages
			// 
			this.listBoxMessages.ForeColor = System.Drawing.Color.Black;
			this.listBoxMessages.Location = new System.Drawing.Point(6, 250);
			this.listBoxMessages.Name = "listBoxMessages";
			this.listBoxMessages.Size = new System.Drawing.Size(470, 150);
			this.listBoxMessages.TabIndex = 4;
			this.listBoxMessages.TabStop = false;
			// 
			// labelResult
			// 
			this.labelResult.Location = new System.Drawing.Point(6, 410);
			this.labelResult.Name = "labelResult";
			this.labelResult.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelResult.Size = new System.Drawing.Size(470, 40);
			this.labelResult.TabIndex = 5;
			// 
			// WideBandCalibration
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.labelResult);
			this.Controls.Add(this.listBoxMessages);
			this.Controls.Add(this.buttonMeasure);
			this.Controls.Add(this.radioButtonShortTube);
			this.Controls.Add(this.radioButtonLongTube);
			this.Controls.Add(this.instructionsControl);
			this.Name = "WideBandCalibration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
