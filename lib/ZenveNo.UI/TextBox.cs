using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A text box that can restrict its input to a regular expression.
    /// </summary>
    public class TextBox : System.Windows.Forms.TextBox
    {
        private string regularExpression;
        private Regex regex;
        private AutoValidate autoValidate = AutoValidate.EnablePreventFocusChange;

        /// <summary>
        /// The pattern the whole text must match, written plain or between slashes (/\d*/); null
        /// allows any text. Typing that would break the pattern is refused.
        /// </summary>
        [DefaultValue(null)]
        public string RegularExpression
        {
            get { return regularExpression; }
            set
            {
                regularExpression = value;
                if (string.IsNullOrEmpty(value))
                {
                    regex = null;
                    return;
                }
                string pattern = value.Length > 1 && value.StartsWith("/") && value.EndsWith("/")
                    ? value.Substring(1, value.Length - 2) : value;
                regex = new Regex("^(?:" + pattern + ")$");
            }
        }

        /// <summary>
        /// The colour behind the text.
        /// </summary>
        public Color TextBackColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        /// <summary>
        /// Whether leaving the box is refused while its text does not match RegularExpression.
        /// </summary>
        [DefaultValue(AutoValidate.EnablePreventFocusChange)]
        public AutoValidate AutoValidate
        {
            get { return autoValidate; }
            set { autoValidate = value; }
        }

        /// <summary>
        /// How the box sizes itself when AutoSize is set.
        /// </summary>
        public AutoSizeMode AutoSizeMode
        {
            get { return GetAutoSizeMode(); }
            set { SetAutoSizeMode(value); }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || regex == null || char.IsControl(e.KeyChar))
                return;
            string text = Text ?? string.Empty;
            string candidate = text.Substring(0, SelectionStart) + e.KeyChar + text.Substring(SelectionStart + SelectionLength);
            if (!regex.IsMatch(candidate))
                e.Handled = true;
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (regex != null && autoValidate == AutoValidate.EnablePreventFocusChange && !regex.IsMatch(Text ?? string.Empty))
                e.Cancel = true;
        }
    }
}
