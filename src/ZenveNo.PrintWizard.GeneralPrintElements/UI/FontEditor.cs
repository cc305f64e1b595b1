using System;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing;
using ZenveNo.UI;

namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// This class encapsulates the different attributes of a particular Font
    /// like Size,Underline,Bold,Italic,Font Family and Text wrap.
    /// </summary>
    public partial class FontEditor : UserControl
    {
       
        #region Properties

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Property Changed")]
        public event EventHandler TextFontChanged;
        /// <summary>
        /// Gets or sets a value indicating whether the panel uses the white background.
        /// </summary>
        /// <value><c>true</c> if white; otherwise, <c>false</c>.</value>
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        public bool White
        {
            set
            {
                if (value == true)
                {
                    panel1.BackColor = Color.FromArgb(60, 255, 255, 255);
                }
                else
                {

                    // Alpha 60 gives the same translucency as the white variant, over the dark
                    // green instead.
                    panel1.BackColor = Color.FromArgb(60, Colors.GreenDark);
                }
            }
            get
            {
                // Only the exact colour the setter uses, alpha 60 over white, reads as true. Any
                // other back colour reads as false, including one set on panel1 some other way.
                if (panel1.BackColor.Equals(Color.FromArgb(60, 255, 255, 255)) == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [fit to size container].
        /// </summary>
        /// <value><c>true</c> if [fit to size container]; otherwise, <c>false</c>.</value>
        public bool FitToSize
        {
            set
            {
                // Setting this does not raise TextFontChanged. A change does run the handler that
                // toggles the size entry.
                checkBoxFitToSize.Checked = value;
            }
            get
            {
                return checkBoxFitToSize.Checked;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable fit to size container].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [enable fit to size container]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableFitToSize
        {
            set
            {
                checkBoxFitToSize.Enabled = value;
            }
            get
            {
                return checkBoxFitToSize.Enabled;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="FontEditor"/> is wrap.
        /// </summary>
        /// <value><c>true</c> if wrap; otherwise, <c>false</c>.</value>
        public bool Wrap
        {
            set
            {
                checkBoxWrap.Checked = value;
                // This raises TextFontChanged even when the value is unchanged. When the value
                // does change, the CheckStateChanged handler raises it as well, so listeners can
                // see it twice.
                this.SetEvent();
            }
            get
            {
                return checkBoxWrap.Checked;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable wrap].
        /// </summary>
        /// <value><c>true</c> if [enable wrap]; otherwise, <c>false</c>.</value>
        public bool EnableWrap
        {
            set
            {
                checkBoxWrap.Enabled = value;
            }
            get
            {
                return checkBoxWrap.Enabled;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FontEditor"/> class.
        /// </summary>
        public FontEditor()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates the combo box filled here.
            this.SetupFontComboBox();
        }

        /// <summary>
        /// Handles the CheckStateChanged event of the checkBoxFitToSize control.
        /// If the Check box (Fit to Size) is checked then the Numeric up down is disabled.
        /// Initially the numericupdown is enabled when the check box is unchecked.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxFitToSize_CheckStateChanged(object sender, EventArgs e)
        {
            // Only the entry is disabled; GetFont still reads the size shown.
            this.numericUpDownFontSize.Enabled = !this.checkBoxFitToSize.Checked;
        }

        /// <summary>
        /// Handles the FontChanged event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MyFontChanged(object sender, System.EventArgs e)
        {
            // The font list, size, bold, italic, underline and wrap controls share this handler,
            // so a change in any of them raises TextFontChanged.
            this.SetEvent();
        }

        /// <summary>
        /// Retrieves the font.
        /// </summary>
        /// <returns></returns>
        public Font GetFont()
        {
            FontStyle currentFontStyle = FontStyle.Regular;
            Font returnValue;
            try
            {
                if (this.checkBoxUnderline.Checked)
                {
                    currentFontStyle |= FontStyle.Underline;
                }
                if (this.checkBoxItalic.Checked)
                {
                    currentFontStyle |= FontStyle.Italic;
                }
                if (this.checkBoxBold.Checked)
                {
                    currentFontStyle |= FontStyle.Bold;
                }
                // Text is used rather than the selected item because the combo box accepts typed
                // names. An unknown family name or a size of zero makes a constructor throw, and
                // the catch below handles both cases.
                FontFamily fontFamily = new FontFamily(this.comboBoxFonts.Text);
                // The size is in pixels, not points, so a value of 11 gives an 11-pixel em height.
                returnValue = new Font(fontFamily, (float)this.numericUpDownFontSize.Value, currentFontStyle, GraphicsUnit.Pixel);
            }
            catch
            {
                // This falls back to the shared default font, so the chosen style and size are
                // lost rather than an exception reaching the caller.
                returnValue = System.Windows.Forms.Control.DefaultFont;
            }
            return returnValue;
        }

        /// <summary>
        /// Sets the font.
        /// </summary>
        /// <param name="font">The font.</param>
        public void SetFont(Font font)
        {
            // FindString picks the first item that starts with the name, ignoring case. With no
            // match it returns -1, which clears the selection.
            this.comboBoxFonts.SelectedIndex = this.comboBoxFonts.FindString(font.FontFamily.Name);
            this.checkBoxBold.Checked = font.Bold;
            this.checkBoxItalic.Checked = font.Italic;
            this.checkBoxUnderline.Checked = font.Underline;
            // The incoming size is truncated and read as a plain number in the font's own unit, so
            // 11.7 becomes 11. A value outside the control's Minimum and Maximum throws.
            this.numericUpDownFontSize.Value = (int)font.Size;
        }

        /// <summary>
        /// Setups the font combo box.
        /// </summary>
        private void SetupFontComboBox()
        {
            AutoCompleteStringCollection allowedFonts = new AutoCompleteStringCollection();
            foreach (FontFamily family in FontFamily.Families)
            {
                this.comboBoxFonts.Items.Add(family.Name);
                allowedFonts.Add(family.Name);
            }
            // Suggest only offers matches, so typed text that is not a family name still reaches
            // GetFont.
            this.comboBoxFonts.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.comboBoxFonts.AutoCompleteSource = AutoCompleteSource.CustomSource;
            this.comboBoxFonts.AutoCompleteCustomSource = allowedFonts;
        }

        /// <summary>
        /// Sets the event.
        /// </summary>
        private void SetEvent()
        {
            // The event is null when there are no subscribers.
            if (this.TextFontChanged != null)
            {
                this.TextFontChanged(this, new EventArgs());
            }
        }
    }
}
