/*
 * Shows a modal notice that the suite is a demonstration version. The static ShowDialog builds the
 * form, adds a second sentence when the client count is exceeded, shows it over the owner and
 * disposes it after it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;

namespace ZALNERO.Titan.CommonTools
{
    /// <summary>
    /// Tells the user that the suite is a demonstration version, and, when the database holds more
    /// clients than the demonstration allows, that the number of clients is limited.
    /// </summary>
    public class FormDemoDialog : GradientForm
    {
        private ZenveNo.UI.Label labelText;
        private ZenveNo.UI.Button buttonOK;

        private FormDemoDialog(bool clientCountExceeded)
        {
            InitializeComponent();
            labelText.Text = "This is a demonstration version of the suite.";
            if (clientCountExceeded)
                labelText.Text += " The database holds more clients than the demonstration version allows.";
        }

        public static DialogResult ShowDialog(IWin32Window owner, bool clientCountExceeded)
        {
            // The using block disposes the form once the modal loop ends, so each call builds a
            // fresh dialog.
            using (FormDemoDialog dialog = new FormDemoDialog(clientCountExceeded))
            {
                return dialog.ShowDialog(owner);
            }
        }

        private void InitializeComponent()
        {
            this.labelText = new ZenveNo.UI.Label();
            this.buttonOK = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.Location = new Point(12, 12);
            this.labelText.Name = "labelText";
            this.labelText.Size = new Size(336, 70);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(268, 90);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(80, 26);
            this.buttonOK.Text = "OK";
            // 
            // FormDemoDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new Size(360, 128);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDemoDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Demonstration version";
            this.ResumeLayout(false);
        }
    }
}
