using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace ZenveNo.UI.CalibrationUi
{
	/// <summary>
	/// Asks for the calibration password before the program connects. The password is kept as a
	/// random salt and the PBKDF2 hash of its text with that salt ("salt:hash", Base64); "0" means
	/// that no password is set. A code kept by an earlier version, the number that is the hash code
	/// of the text, is still accepted.
	/// </summary>
	public partial class PromptPasswordForm : GradientForm
	{
		private readonly string passwordCode;

		public PromptPasswordForm(string passwordCode)
		{
			this.passwordCode = passwordCode;

			InitializeComponent();
		}

		/// <summary>
		/// Whether the entered password matches the stored code; with no password stored ("0")
		/// every entry is accepted.
		/// </summary>
		public static bool PasswordOk(string passwordCode, string enteredPassword)
		{
			int oldCode;
			if (int.TryParse(passwordCode, NumberStyles.Integer, CultureInfo.InvariantCulture, out oldCode))
				return oldCode == 0 || oldCode == enteredPassword.GetHashCode();

			string[] parts = passwordCode.Split(':');
			using (var hash = new Rfc2898DeriveBytes(enteredPassword, Convert.FromBase64String(parts[0]), 10000, HashAlgorithmName.SHA256))
				return Convert.ToBase64String(hash.GetBytes(32)) == parts[1];
		}

		/// <summary>
		/// The code kept for a new password: a new random salt and the password's hash with it.
		/// </summary>
		public static string PasswordCode(string password)
		{
			using (var hash = new Rfc2898DeriveBytes(password, 16, 10000, HashAlgorithmName.SHA256))
				return Convert.ToBase64String(hash.Salt) + ":" + Convert.ToBase64String(hash.GetBytes(32));
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// A wrong password keeps the form open for another try.
			if (!PasswordOk(passwordCode, textBoxPassword.Text))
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
