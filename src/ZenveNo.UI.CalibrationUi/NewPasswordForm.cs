/*
 * A password-change dialog. OK is enabled only while the new and confirmation fields match. On
 * click, the old password is checked with PromptPasswordForm.PasswordOk against passwordCode, and
 * only then does the dialog close with OK.
 */
using System;
using ZenveNo.UI.CalibrationUi.Properties;
using System.Windows.Forms;

namespace ZenveNo.UI.CalibrationUi
{
	public partial class NewPasswordForm : GradientForm
	{
		private readonly string passwordCode;

		public NewPasswordForm(string passwordCode)
		{
			this.passwordCode = passwordCode;

			InitializeComponent();
		}

		public string NewPassword
		{
			get { return textBoxNewPassword.Text; }
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			var oldPassword = textBoxOldPassword.Text;

			// Setting DialogResult to None keeps the dialog open after a wrong old password or a
			// mismatch.
			if(!PromptPasswordForm.PasswordOk(passwordCode, oldPassword))
				DialogResult = DialogResult.None;
			else if(textBoxNewPassword.Text != textBoxConfirmNewPassword.Text)
			{
				// Re-runs the match check so that OK becomes disabled.
				textBoxNewPassword_TextChanged(null, null);
				DialogResult = DialogResult.None;
			}
			else
			{
				MessageBox.Show(Resources.PasswordChanged);
				DialogResult = DialogResult.OK;
			}
		}

		private void textBoxNewPassword_TextChanged(object sender, EventArgs e)
		{
			var valid = textBoxNewPassword.Text == textBoxConfirmNewPassword.Text;

			// Both text boxes share this handler, so an edit to either field updates the button.
			buttonOK.Enabled = valid;
		}

    private void NewPasswordForm_Load(object sender, EventArgs e)
    {
      textBoxOldPassword.Select();
    }

	}
}
