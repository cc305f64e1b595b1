/*
 * Prints a text element and lets the user edit or rotate it. The constructor seeds ElementSettings
 * with a default font and text. The font is kept both as the TextFont object and as a serialized
 * string. Assigning PrintType works as a command: enterText opens the TextEditor dialog and
 * rotateText turns the element by 90 degrees, and each ends in SetData. Print reads the same
 * ElementSettings to build a StringFormat, rotate the bounds and draw the text in black.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using ZenveNo.PrintWizard.GeneralPrintElements.UI;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using ZenveNo.PrintWizard.GeneralPrintElements.Logic;

namespace ZenveNo.PrintWizard.GeneralPrintElements
{
    public class Text : PrintElementBase, IPrintable
    {
        #region Public Methods

        /// <summary>
        /// The setter acts on value.Name without storing value. Null, and names other than
        /// enterText and rotateText (printElementName among them), do nothing.
        /// </summary>
        public PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case enterText:
                            DisplayTextDialog();
                            break;
                        case rotateText:
                            // rotate text
                            ElementSettings.Rotation += 90;
                            // Rotation steps 0, 90, 180, 270 and back to 0, since 270 + 90 = 360
                            // meets this test.
                            if (ElementSettings.Rotation >= 360)
                                ElementSettings.Rotation = 0;
                            SetData();
                            break;
                    }
                }
            }
        }

        #region Constructor

        public Text()
        {
            PrintName = printElementName;

            // The default font is kept twice: as the TextFont object for drawing, and serialized
            // into ElementSettings.Font for the dialog to read back.
            TextFont = ZenveNo.UI.Fonts.Header2;
            base.ElementSettings.Font = ZenveNo.UI.Logic.Serializer.ToString(this.TextFont);

            ElementSettings.Text = ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.Text;
            base.SetData();

            PrintDisplayName = ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.Text;
            // Only index 0, the display entry, is built with true, and it becomes the current type
            // below. The other two names match the cases the PrintType setter handles.
            SetPrintTypes = new PageElementTypeCollection(new PageElementType[] {
                new PageElementType(printElementName, ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.DisplayText, true),
                new PageElementType(enterText, ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.EnterText, false),
                new PageElementType(rotateText, ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.Rotate, false) });

            base.PrintType = GetPrintTypes[0];
        }

        #endregion

        #region Print

        public void Print(Graphics content, IControl control, bool designMode)
        {
            #region Graphics Setup

            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

            // prepare printing & graphics conditions
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.Trimming = StringTrimming.None;
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

            if (ElementSettings.Wrap == false)
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
            }

            // NoClip lets glyphs draw past the bounds, and clearing LineLimit keeps a partly
            // fitting last line visible instead of dropping it.
            format.FormatFlags |= StringFormatFlags.NoClip;
            format.FormatFlags = format.FormatFlags & ~StringFormatFlags.LineLimit;

            // HorizontalAlignment is stored as an int. Center maps to Center, Right to Far, and
            // Left or any other value to Near.
            if (ElementSettings.HorizontalAlignment == (int)HorizontalAlignment.Center)
                format.Alignment = StringAlignment.Center;
            else if (ElementSettings.HorizontalAlignment == (int)HorizontalAlignment.Right)
                format.Alignment = StringAlignment.Far;
            else
                format.Alignment = StringAlignment.Near;

            format.LineAlignment = StringAlignment.Center;

            #endregion

            if (ElementSettings.Text != null)
            {
                // Truncate drops fractions, so a bounds width of 120.8 becomes 120.
                Rectangle bounds = Rectangle.Truncate(control.PrintBounds);

                // bounds is passed by ref, so the rectangle drawn into below is whatever Rotate
                // leaves in it for the element's Rotation.
                ZenveNo.UI.Shapes.Rotate(content, ref bounds, ElementSettings.Rotation);
                                
                Font printFont =  (this.TextFont != null) ? this.TextFont : ZenveNo.UI.Fonts.Header2;

                // With FitToSize set, the font is replaced by the one ScaleFont returns for the
                // rotated bounds size, the text and the same format.
                if (ElementSettings.FitToSize == true)
                    printFont = ZenveNo.UI.Shapes.ScaleFont(content, 4.0f, 500.0f, bounds.Size, ElementSettings.Text, printFont, format);

                #region Print

                content.DrawString(ElementSettings.Text, printFont, Brushes.Black, bounds, format);

                #endregion

            }
        }

        #endregion

        #region Constants

        // printable element names
        private const string printElementName = "Text";
        private const string displayText = "Text";
        private const string enterText = "EnterText";
        private const string rotateText = "Rotate";

        #endregion

        #endregion

        #region Private Methods

        // displays and handles the TextEditor dialog box
        private void DisplayTextDialog()
        {
            // The dialog starts from the current settings. A null serialized font falls back to
            // Header2, as Print does.
            UI.TextEditor textEditor = new UI.TextEditor(ElementSettings.Text);
            if (ElementSettings.Font != null)
            {
                textEditor.TextFont = ZenveNo.UI.Logic.Serializer.ToFont(ElementSettings.Font);
            }
            else
            {
                textEditor.TextFont = ZenveNo.UI.Fonts.Header2;
            }

            textEditor.FitToSize = ElementSettings.FitToSize;
            textEditor.Wrap = ElementSettings.Wrap;
            textEditor.HorizontalAlignment = (HorizontalAlignment)ElementSettings.HorizontalAlignment;

            // Settings change only on OK. Cancel leaves ElementSettings and TextFont as they were.
            if (textEditor.ShowDialog() == DialogResult.OK)
            {
                TextFont = textEditor.TextFont;
                ElementSettings.Text = textEditor.EditText;
                ElementSettings.Font = ZenveNo.UI.Logic.Serializer.ToString(TextFont);
                ElementSettings.FitToSize = textEditor.FitToSize;
                ElementSettings.Wrap = textEditor.Wrap;
                ElementSettings.HorizontalAlignment = (int)textEditor.HorizontalAlignment;
                SetData();
            }
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            this.disposed = true;

            base.Dispose(disposing);
        }

        // Flag: Has Dispose already been called?
        private bool disposed = false;

        #endregion

        #endregion
    }
}
