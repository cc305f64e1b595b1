/*
 * A modal dialog for changing a password that opens with the new-password fields hidden and every
 * password input disabled, with a mask placeholder in the old-password box. Change reveals and
 * enables the fields, clears all three boxes and turns on OK. OK passes the typed old password to
 * the caller's predicate and then requires the new and confirm entries to be equal before setting
 * DialogResult to OK, after which the caller reads Password. All three button handlers ignore
 * mouse clicks made with any button other than the left one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// Summary description for PasswordSettings.
    /// </summary>
    public class PasswordSettingsDialog : GradientForm
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Supplied by the caller to judge the typed old password and called only from
        /// buttonOK_Click; it must not be null, because OK invokes it without a check.
        /// </summary>
        private Predicate<string> passwordOk;
        private Button buttonCancel;
        private Button buttonOK;
        private Button buttonChange;
        private TextBox textBoxPassword;
        private TextBox textBoxPasswordConfirm;
        private Label labelPassword;
        private Label labelPasswordConfirm;
        private Label labelOldPassword;
        private TextBox textBoxOldPassword;

        public PasswordSettingsDialog(Predicate<string> passwordOk)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The old-password box is disabled too, so the placeholder cannot be edited until
            // Change is used.
            EnablePasswordFields = false;
            textBoxPassword.Visible = textBoxPasswordConfirm.Visible = labelPassword.Visible
                = labelPasswordConfirm.Visible = false;
            this.passwordOk = passwordOk;
            // A fixed mask, not the real password; Change clears it, and Change is the only path
            // that enables OK.
            textBoxOldPassword.Text = "********";
            // OK stays disabled until Change reveals the new-password fields, so the dialog can't
            // be accepted with the placeholder still shown.
            buttonOK.Enabled = false;
            
        }
        /// <summary>
        /// Write-only switch that sets Enabled on all six password boxes and labels together, so
        /// they never end up partly enabled.
        /// </summary>
        private bool EnablePasswordFields
        {
            set
            {
                if(value)
                {
                    textBoxPassword.Enabled = textBoxPasswordConfirm.Enabled
                        = labelPassword.Enabled = labelPasswordConfirm.Enabled
                        = textBoxOldPassword.Enabled = labelOldPassword.Enabled = true;
                }
                else
                {
                    textBoxPassword.Enabled = textBoxPasswordConfirm.Enabled
                        = labelPassword.Enabled = labelPasswordConfirm.Enabled
                        = textBoxOldPassword.Enabled = labelOldPassword.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose(		bool disposing)
		{
			// Only explicit disposal releases the designer components; the base call runs in both
			// cases.
			if(disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose(disposing);
		}
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordSettingsDialog));
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.buttonChange = new Button();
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
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonChange
            // 
            this.buttonChange.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonChange, "buttonChange");
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxPassword.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxPassword.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textBoxPasswordConfirm
            // 
            this.textBoxPasswordConfirm.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxPasswordConfirm.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxPasswordConfirm, "textBoxPasswordConfirm");
            this.textBoxPasswordConfirm.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxPasswordConfirm.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxPasswordConfirm.Name = "textBoxPasswordConfirm";
            this.textBoxPasswordConfirm.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPasswordConfirm
            // 
            resources.ApplyResources(this.labelPasswordConfirm, "labelPasswordConfirm");
            this.labelPasswordConfirm.Name = "labelPasswordConfirm";
            this.labelPasswordConfirm.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelOldPassword
            // 
            resources.ApplyResources(this.labelOldPassword, "labelOldPassword");
            this.labelOldPassword.Name = "labelOldPassword";
            this.labelOldPassword.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxOldPassword
            // 
            this.textBoxOldPassword.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxOldPassword.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxOldPassword, "textBoxOldPassword");
            this.textBoxOldPassword.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxOldPassword.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxOldPassword.Name = "textBoxOldPassword";
            this.textBoxOldPassword.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // PasswordSettingsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelOldPassword);
            this.Controls.Add(this.textBoxOldPassword);
            this.Controls.Add(this.labelPasswordConfirm);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPasswordConfirm);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.buttonChange);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private void buttonChange_Click(object sender, EventArgs e)
        {
            // Only a left click counts. Keyboard activation raises plain EventArgs, not
            // MouseEventArgs, so the exact type check still lets Enter and Space through.
            if(e != null && e.GetType() == typeof(MouseEventArgs) 
                && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // Visibility and Enabled are separate, so the fields must be both shown here and
            // enabled on the next line to accept input.
            textBoxPassword.Visible = textBoxPasswordConfirm.Visible = labelPassword.Visible
                = labelPasswordConfirm.Visible = true;
            EnablePasswordFields = true;
            textBoxPasswordConfirm.Text = textBoxPassword.Text = "";
            // Clearing the old box keeps the placeholder from reaching the predicate as if it were
            // typed.
            textBoxOldPassword.Text = "";
            textBoxOldPassword.Focus();
            buttonOK.Enabled = true;
        }

        /// <summary>
        /// Same left-click filter as Change, so a right click on OK neither validates nor closes
        /// the dialog.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if(e != null && e.GetType() == typeof(MouseEventArgs) 
                && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return; 

            // The typed text must be the stored password, as passwordOk checks it. On a mismatch
            // DialogResult stays unset, so the dialog stays open for another try.
            if(!passwordOk(textBoxOldPassword.Text))
            {
                MessageBox.Show(ZenveNo.UI.Properties.Keywords.IncorrectPassword);
                textBoxOldPassword.Focus();
                return;
            }
            // Two empty fields also count as a match.
            if(textBoxPassword.Text != textBoxPasswordConfirm.Text)
            {
                // Focus goes to the confirm box, and the typed text is kept so the user can
                // correct it.
                MessageBox.Show(ZenveNo.UI.Properties.Keywords.CannotConfirmPassword);
                textBoxPasswordConfirm.Focus();
                return;
            }

            // Setting DialogResult closes a modal dialog and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if(e != null && e.GetType() == typeof(MouseEventArgs) 
                && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // The designer also gives this button DialogResult.Cancel and makes it the form's
            // CancelButton, so Escape closes the dialog the same way.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Returns the new password text; read it only after the dialog returned OK.
        /// </summary>
        public string Password
        {
            // Reads the text box live, so after Cancel it still returns whatever was typed, or an
            // empty string if Change was never pressed.
            get{ return textBoxPassword.Text;}
        }

    }
}
