namespace ZenveNo.UI.CalibrationUi
{
	partial class PromptPasswordForm
	{
		private System.ComponentModel.IContainer components = null;

		private TextBox textBoxPassword;
		private Label label1;
		private Button buttonCancel;
		private Button buttonOK;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.textBoxPassword = new TextBox();
			this.label1 = new Label();
			this.buttonCancel = new Button();
			this.buttonOK = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label1.Size = new System.Drawing.Size(120, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Calibration password:";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
			this.textBoxPassword.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
			this.textBoxPassword.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxPassword.Location = new System.Drawing.Point(12, 35);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.Size = new System.Drawing.Size(260, 20);
			this.textBoxPassword.TabIndex = 1;
			this.textBoxPassword.UseSystemPasswordChar = true;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonOK.Location = new System.Drawing.Point(116, 70);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 25);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonCancel.Location = new System.Drawing.Point(197, 70);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 25);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// PromptPasswordForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(284, 107);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxPassword);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PromptPasswordForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Password";
			this.Load += new System.EventHandler(this.PromptPasswordForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
