/*
 * Gives the UI namespace its own MessageBox whose overloads pass their arguments unchanged to the
 * Windows Forms message box. Each returns the DialogResult of the button the user chose. Overloads
 * come with and without an owner window, and with or without buttons, icon and default button.
 */
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// Shows a message in a dialog and returns the button the user chose.
    /// </summary>
    public static class MessageBox
    {
        public static DialogResult Show(string text)
        {
            // The full type name is required: a plain MessageBox.Show here would bind to this
            // class and call itself without end.
            return System.Windows.Forms.MessageBox.Show(text);
        }

        /// <summary>
        /// Blocks until the user closes the dialog; the caption is the window title.
        /// </summary>
        public static DialogResult Show(string text, string caption)
        {
            return System.Windows.Forms.MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>
        /// The default button is the one focused when the dialog opens, so Enter picks it.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// The owner overloads make the dialog modal to the given window instead of the active one.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return System.Windows.Forms.MessageBox.Show(owner, text, caption);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons, icon);
        }

        /// <summary>
        /// Takes the longest argument list; the other owner overloads leave out its trailing
        /// arguments.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }
    }
}
