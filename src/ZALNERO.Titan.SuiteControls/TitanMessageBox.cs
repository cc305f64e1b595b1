using System.Windows.Forms;

namespace ZALNERO.Titan.SuiteControls
{
    /// <summary>
    /// The suite's message box: the message in a dialog captioned with the suite's name.
    /// </summary>
    public static class TitanMessageBox
    {
        /// <summary>
        /// The caption of every message; the main window sets it first.
        /// </summary>
        public static string SuiteName { get; set; }

        public static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ZenveNo.UI.MessageBox.Show(owner, text, SuiteName, buttons, icon);
        }
    }
}
