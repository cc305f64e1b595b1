using System;
using System.ComponentModel;
using ZenveNo.UI;
using System.Windows.Forms;
namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// This class encapsulates the Format of an Panel,it composeonts the Font Editor and few other
    /// details like Border.
    /// </summary>
    public partial class Format : GradientForm
    {
        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Format"/> is border.
        /// </summary>
        /// <value><c>true</c> if border; otherwise, <c>false</c>.</value>
        public bool Border
        {
            get
            {
                return this.checkBoxBorder.Checked;
            }
            set
            {
                // A change here runs the handler that enables or disables the rounded-corners box.
                this.checkBoxBorder.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Format"/> is rounded corners.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if rounded corners; otherwise, <c>false</c>.
        /// </value>
        public bool RoundedCorners
        {
            get
            {
                return this.checkBoxRoundedCorners.Checked;
            }
            set
            {
                this.checkBoxRoundedCorners.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>The font.</value>
        public System.Drawing.Font TextFont
        {
            get
            {
                // Each read builds a new Font from the editor's controls, or returns
                // Control.DefaultFont when that fails.
                return this.fontEditor.GetFont();
            }
            set
            {
                // A null value throws when SetFont reads its family name.
                this.fontEditor.SetFont(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text should wrap or not depending on the size.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [text wrap]; otherwise, <c>false</c>.
        /// </value>
        public bool TextWrap
        {
            get
            {
                return this.fontEditor.Wrap;
            }
            set
            {
                // This raises the editor's TextFontChanged even if the value is unchanged.
                this.fontEditor.Wrap = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Format"/> is enable text wrap.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if enable text wrap; otherwise, <c>false</c>.
        /// </value>
        public bool EnableTextWrap
        {
            get
            {
                return this.fontEditor.EnableWrap;
            }
            set
            {
                this.fontEditor.EnableWrap = value;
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
                // Unlike TextWrap, this does not raise TextFontChanged.
                this.fontEditor.FitToSize = value;
            }
            get
            {
                return this.fontEditor.FitToSize;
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
                this.fontEditor.EnableFitToSize = value;
            }
            get
            {
                return this.fontEditor.EnableFitToSize;
            }
        }
        #endregion

       
        /// <summary>
        /// Initializes a new instance of the <see cref="Format"/> class.
        /// </summary>
        public Format()
        {
            // OK and Cancel carry their dialog results and serve as the Accept and Cancel buttons,
            // and the control box is hidden, so the dialog is closed through these buttons or with
            // Enter and Escape.
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles the CheckStateChanged event of the checkBoxBorder control.
        /// If the Border Check box is checked then the roundend corners checkbox should be enabled.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void checkBoxBorder_CheckStateChanged(object sender, EventArgs e)
        {
            // The rounded-corners box keeps its checked state while disabled, so RoundedCorners
            // can read true when Border is false.
            this.checkBoxRoundedCorners.Enabled = this.checkBoxBorder.Checked;
        }
    }
}
