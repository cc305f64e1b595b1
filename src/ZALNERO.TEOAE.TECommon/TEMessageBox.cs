using System.Windows.Forms;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The module's message box: the suite's message box with the module caption.
    /// </summary>
    public static class TEMessageBox
    {
        /// <summary>
        /// "Suite name - TEOAE", or " - TEOAE" before the configuration is set.
        /// </summary>
        public static string Caption
        {
            get
            {
                string suiteName = TEConfig.TEConfig.Configuration != null ? TEConfig.TEConfig.Configuration.SuiteName : "";
                return suiteName + " - TEOAE";
            }
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ZenveNo.UI.MessageBox.Show(text, Caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ZenveNo.UI.MessageBox.Show(owner, text, Caption, buttons, icon);
        }
    }
}
