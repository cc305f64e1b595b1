/*
 * Builds a fixed-size password dialog in code, with a label, a masked text box, and OK and Cancel
 * buttons. The buttons are set as the accept and cancel buttons, so Enter and Escape close the
 * dialog with the matching DialogResult. Password gives the typed text only after an OK result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A dialog asking for the password that unlocks protected settings.
    /// </summary>
    public class UnLockPasswordForm : GradientForm
    {
        private readonly TextBox textBoxPassword;

        public UnLockPasswordForm()
        {
            // The dialog cannot be resized, has no maximize or minimize box, stays out of the
            // taskbar and opens centred over its owner.
            Text = "Unlock";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 110);

            Label labelPassword = new Label
            {
                Text = "Password:",
                BackColor = Color.Transparent,
                AutoSize = true,
                Location = new Point(12, 18)
            };
            // UseSystemPasswordChar masks each typed character with the system's password
            // character.
            textBoxPassword = new TextBox
            {
                UseSystemPasswordChar = true,
                Location = new Point(90, 15),
                Size = new Size(196, 20)
            };
            Button buttonOk = new Button
            {
                Text = "OK",
                DialogResult = DialogResult.OK,
                Size = new Size(80, 26),
                Location = new Point(116, 70)
            };
            Button buttonCancel = new Button
            {
                Text = "Cancel",
                DialogResult = DialogResult.Cancel,
                Size = new Size(80, 26),
                Location = new Point(206, 70)
            };
            Controls.Add(labelPassword);
            Controls.Add(textBoxPassword);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// The password typed; empty when the dialog was cancelled.
        /// </summary>
        public string Password
        {
            // DialogResult is None until the dialog closes, so this reads empty before then;
            // callers read it after ShowDialog returns OK.
            get { return DialogResult == DialogResult.OK ? textBoxPassword.Text : string.Empty; }
        }
    }
}
