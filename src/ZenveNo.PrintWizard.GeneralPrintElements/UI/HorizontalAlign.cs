/*
 * Three radio buttons choose left, centre or right alignment. The property reads whichever button
 * is checked, and TextAlignChanged is raised once per change, whether a user clicks or code sets
 * the value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// Choice of left, centred or right text, for the text element's editor.
    /// </summary>
    public partial class HorizontalAlign : UserControl
    {
        /// <summary>
        /// True while the setter updates the buttons, so their CheckedChanged handlers stay silent
        /// and the setter raises the single event itself.
        /// </summary>
        private bool setting;

        [Category("Property Changed")]
        public event EventHandler TextAlignChanged;

        public HorizontalAlign()
        {
            InitializeComponent();
        }

        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                if (radioButtonCenter.Checked)
                    return HorizontalAlignment.Center;
                if (radioButtonRight.Checked)
                    return HorizontalAlignment.Right;
                // Left is the result when neither centre nor right is checked.
                return HorizontalAlignment.Left;
            }
            set
            {
                // The buttons raise the change once, after the new one is checked.
                setting = true;
                radioButtonLeft.Checked = value == HorizontalAlignment.Left;
                radioButtonCenter.Checked = value == HorizontalAlignment.Center;
                radioButtonRight.Checked = value == HorizontalAlignment.Right;
                setting = false;
                OnTextAlignChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// A click unchecks one button and checks another, raising CheckedChanged twice; only the
        /// newly checked button's call passes.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!setting && ((RadioButton)sender).Checked)
                OnTextAlignChanged(EventArgs.Empty);
        }

        protected virtual void OnTextAlignChanged(EventArgs e)
        {
            if (TextAlignChanged != null)
                TextAlignChanged(this, e);
        }
    }
}
