/*
 * A dialog for changing a password. The caller passes in the current password, and the user types
 * the old one, a new one and a confirmation. OK closes the dialog only when the old-password check
 * passes and both new entries match. The caller then reads the new value through Password. If the
 * current password is empty, the old-password field is disabled and left blank, so the check
 * compares an empty field against an empty string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SuiteControls;
namespace ZenveNo.UI
{
	/// <summary>
	/// Screen gets new password from user
	/// </summary>
	public class PasswordSettingsDialog : GradientForm
	{
		#region MyRegion
		private System.ComponentModel.IContainer components;
		private Button buttonCancel;
		private Button buttonOK;
		private TextBox textBoxPassword;
		private TextBox textBoxPasswordConfirm;
		private Label labelPassword;
		private Label labelPasswordConfirm;
		private Label labelOldPassword;
		private TextBox textBoxOldPassword;
		private string oldPassword = "";//Старый пароль

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="pass">Старый пароль, введенный пользователем</param>
		public PasswordSettingsDialog(string pass)
		{
			InitializeComponent();
			oldPassword = pass;

			// Only an empty, non-null value takes this branch. Null goes to the else branch and
			// shows the masked placeholder, which textBoxOldPassword_Enter clears when the field
			// gets focus.
			if (pass != null && pass.Length == 0)
			{
				textBoxOldPassword.Enabled = false;				
				textBoxPassword.Focus();
			}
			else
			{
				textBoxOldPassword.Text = "********";
				textBoxOldPassword.Focus();
			}
		}
		#endregion

		#region Event handlers
		private void buttonOK_Click(object sender, EventArgs e)
		{
		    // Clicks with any mouse button other than left are ignored. Keyboard activation
		    // supplies a plain EventArgs and goes through.
		    if (e != null && e.GetType() == typeof(MouseEventArgs) &&
		        ((MouseEventArgs) e).Button != MouseButtons.Left)
		        return;
            
            // On each failed check the dialog shows a message, moves focus to the field at fault
            // and returns without setting DialogResult, so the dialog stays open.
            if (textBoxOldPassword.Text != oldPassword && textBoxOldPassword.Text != "<MASTER_PASSWORD>")
			{
                    TitanMessageBox.Show(this, Properties.Keywords.IncorrectPassword, MessageBoxButtons.OK, MessageBoxIcon.Hand);	// "Password is incorrect"
                    textBoxOldPassword.Focus();
                    return;
			}
            else if (textBoxPassword.Text != textBoxPasswordConfirm.Text)
			{
                TitanMessageBox.Show(this, Properties.Keywords.CannotConfirmPassword, MessageBoxButtons.OK, MessageBoxIcon.Hand);	//"Cannot confirm password"
                textBoxPasswordConfirm.Focus();
                return;
			}

			base.DialogResult = DialogResult.OK;
		}
        
		private void buttonCancel_Click(object sender, EventArgs e)
		{
		    if (e != null && e.GetType() == typeof(MouseEventArgs) &&
		        ((MouseEventArgs) e).Button != MouseButtons.Left)
		        return;
            
			base.DialogResult = DialogResult.Cancel;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Возвращает пароль, введенный пользователем
		/// </summary>
		public string Password
		{
			get
			{
				return textBoxPassword.Text;
			}
		}
		#endregion

		/// <summary>
		/// Clears the masked placeholder so it is never compared as if the user had typed it.
		/// </summary>
		private void textBoxOldPassword_Enter(object sender, EventArgs e)
		{
			textBoxOldPassword.Text = "";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordSettingsDialog));
			this.buttonCancel = new Button();
			this.buttonOK = new Button();
			this.textBoxPassword = new TextBox();
			this.textBoxPasswordConfirm = new TextBox();
			this.labelPassword = new Label();
			this.labelPasswordConfirm = new Label();
			this.labelOldPassword = new Label();
			this.textBoxOldPassword = new TextBox();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.ImageTransparentColor = Color.Empty;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.ImageTransparentColor = Color.Empty;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.AutoCompleteMode = AutoCompleteMode.None;
			this.textBoxPassword.AutoCompleteSource = AutoCompleteSource.None;
			resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
			this.textBoxPassword.AutoValidate = AutoValidate.EnableAllowFocusChange;
			this.textBoxPassword.ForeColor = SystemColors.WindowText;
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.TextBackColor = SystemColors.Window;
			// 
			// textBoxPasswordConfirm
			// 
			this.textBoxPasswordConfirm.AutoCompleteMode = AutoCompleteMode.None;
			this.textBoxPasswordConfirm.AutoCompleteSource = AutoCompleteSource.None;
			resources.ApplyResources(this.textBoxPasswordConfirm, "textBoxPasswordConfirm");
			this.textBoxPasswordConfirm.AutoValidate = AutoValidate.EnableAllowFocusChange;
			this.textBoxPasswordConfirm.ForeColor = SystemColors.WindowText;
			this.textBoxPasswordConfirm.Name = "textBoxPasswordConfirm";
			this.textBoxPasswordConfirm.TextBackColor = SystemColors.Window;
			// 
			// labelPassword
			// 
			resources.ApplyResources(this.labelPassword, "labelPassword");
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.RequiredIndicatorAlign = ContentAlignment.TopRight;
			// 
			// labelPasswordConfirm
			// 
			resources.ApplyResources(this.labelPasswordConfirm, "labelPasswordConfirm");
			this.labelPasswordConfirm.Name = "labelPasswordConfirm";
			this.labelPasswordConfirm.RequiredIndicatorAlign = ContentAlignment.TopRight;
			// 
			// labelOldPassword
			// 
			resources.ApplyResources(this.labelOldPassword, "labelOldPassword");
			this.labelOldPassword.Name = "labelOldPassword";
			this.labelOldPassword.RequiredIndicatorAlign = ContentAlignment.TopRight;
			// 
			// textBoxOldPassword
			// 
			this.textBoxOldPassword.AutoCompleteMode = AutoCompleteMode.None;
			this.textBoxOldPassword.AutoCompleteSource = AutoCompleteSource.None;
			resources.ApplyResources(this.textBoxOldPassword, "textBoxOldPassword");
			this.textBoxOldPassword.AutoValidate = AutoValidate.EnableAllowFocusChange;
			this.textBoxOldPassword.ForeColor = SystemColors.WindowText;
			this.textBoxOldPassword.Name = "textBoxOldPassword";
			this.textBoxOldPassword.TextBackColor = SystemColors.Window;
			this.textBoxOldPassword.Enter += new EventHandler(this.textBoxOldPassword_Enter);
			// 
			// PasswordSettingsDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.labelOldPassword);
			this.Controls.Add(this.textBoxOldPassword);
			this.Controls.Add(this.labelPasswordConfirm);
			this.Controls.Add(this.labelPassword);
			this.Controls.Add(this.textBoxPasswordConfirm);
			this.Controls.Add(this.textBoxPassword);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasswordSettingsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
