namespace ZenveNo.UI.CalibrationUi
{
	partial class NewPasswordForm
	{
		private System.ComponentModel.IContainer components = null;

		private TextBox textBoxConfirmNewPassword;
		private TextBox textBoxNewPassword;
		private TextBox textBoxOldPassword;
		private Label label3;
		private Label label2;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewPasswordForm));
			this.textBoxConfirmNewPassword = new TextBox();
			this.textBoxNewPassword = new TextBox();
			this.textBoxOldPassword = new TextBox();
			this.label3 = new Label();
			this.label2 = new Label();
			this.label1 = new Label();
			this.buttonCancel = new Button();
			this.buttonOK = new Button();
			this.SuspendLayout();
			// 
			// textBoxConfirmNewPassword
			// 
			this.textBoxConfirmNewPassword.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
			this.textBoxConfirmNewPassword.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
			resources.ApplyResources(this.textBoxConfirmNewPassword, "textBoxConfirmNewPassword");
			this.textBoxConfirmNewPassword.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxConfirmNewPassword.Name = "textBoxConfirmNewPassword";
			this.textBoxConfirmNewPassword.UseSystemPasswordChar = true;
			this.textBoxConfirmNewPassword.TextChanged += new System.EventHandler(this.textBoxNewPassword_TextChanged);
			// 
			// textBoxNewPassword
			// 
			this.textBoxNewPassword.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
			this.textBoxNewPassword.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
			resources.ApplyResources(this.textBoxNewPassword, "textBoxNewPassword");
			this.textBoxNewPassword.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxNewPassword.Name = "textBoxNewPassword";
			this.textBoxNewPassword.UseSystemPasswordChar = true;
			this.textBoxNewPassword.TextChanged += new System.EventHandler(this.textBoxNewPassword_TextChanged);
			// 
			// textBoxOldPassword
			// 
			this.textBoxOldPassword.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
			this.textBoxOldPassword.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
			resources.ApplyResources(this.textBoxOldPassword, "textBoxOldPassword");
			this.textBoxOldPassword.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxOldPassword.Name = "textBoxOldPassword";
			this.textBoxOldPassword.UseSystemPasswordChar = true;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// NewPasswordForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textBoxConfirmNewPassword);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxNewPassword);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxOldPassword);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewPasswordForm";
			this.Load += new System.EventHandler(this.NewPasswordForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
