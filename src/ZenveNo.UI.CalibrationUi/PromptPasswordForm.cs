using System;
using System.Windows.Forms;

namespace ZenveNo.UI.CalibrationUi
{
	/// <summary>
	/// Asks for the calibration password before the program connects. The password is kept as the
	/// hash code of its text; 0 means that no password is set.
	/// </summary>
	public partial class PromptPasswordForm : GradientForm
	{
		private readonly int passwordCode;

		public PromptPasswordForm(int passwordCode)
		{
			this.passwordCode = passwordCode;

			InitializeComponent();
		}

		/// <summary>
		/// Whether the entered password's code matches the stored one; with no password stored
		/// (0) every entry is accepted.
		/// </summary>
		public static bool PasswordOk(int passwordCode, int enteredCode)
		{
			return passwordCode == 0 || passwordCode == enteredCode;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// A wrong password keeps the form open for another try.
			if (!PasswordOk(passwordCode, textBoxPassword.Text.GetHashCode()))
			{
				textBoxPassword.SelectAll();
				textBoxPassword.Select();
				DialogResult = DialogResult.None;
			}
			else
				DialogResult = DialogResult.OK;
		}

		private void PromptPasswordForm_Load(object sender, EventArgs e)
		{
			textBoxPassword.Select();
		}
	}
}
