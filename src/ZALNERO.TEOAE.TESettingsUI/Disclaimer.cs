using System;
using System.Windows.Forms;
using ZenveNo.UI;

namespace ZALNERO.TEOAE.TESettingsUI
{
    /// <summary>
    /// Shows a disclaimer the user must accept with OK before a setting is switched on.
    /// </summary>
    public partial class Disclaimer : GradientForm
    {
        public Disclaimer(string text)
        {
            InitializeComponent();
            labelText.Text = text;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
