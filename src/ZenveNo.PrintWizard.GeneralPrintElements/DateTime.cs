/*
 * Prints the current date and time as a single string, formatted with the pattern and culture
 * chosen in DateSetup. The string is aligned in the bounds and can be scaled to fit. The text is
 * built inside Print, so each print shows the moment it is drawn. Menu choices come through the
 * PrintType setter, and changes are stored with SetData.
 */
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing;
using System.Threading;
using System;

using ZenveNo.PrintWizard.GeneralPrintElements.UI;
using ZenveNo.PrintWizard.GeneralPrintElements.Properties;
using ZenveNo.UI;
using ZenveNo.UI.Logic;

namespace ZenveNo.PrintWizard.GeneralPrintElements
{
    /// <summary>
    /// Displays the current date and time.
    /// </summary>
    public class DateTime : PrintElementBase, IPrintable
    {
        private const string defaultType = "default";    
        private const string enterSetup = "Setup";
        private const string printElementName = "DateTime";
        private const string rotateText = "Rotate";

        #region PrintElementBase 

        /// <summary>
        /// Only reloads settings; there are no child controls to rebuild.
        /// </summary>
        public new string PrintSettings
        {
            get { return base.PrintSettings; }
            set
            {
                base.PrintSettings = value;
                GetData();
            }
        }

        /// <summary>
        /// Dispatches menu commands without storing the choice. The default entry does nothing, and
        /// null is ignored.
        /// </summary>
        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case defaultType:
                            break;
                        case enterSetup:
                            DisplaySetup();
                            break;
                        case rotateText:
                            // Steps through 0, 90, 180 and 270, wrapping back to 0 at 360.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                                ElementSettings.Rotation = 0;
                            SetData();
                            break;
                    }
                }
            }
        }
        #endregion // PrintElementBase.

        #region IPrintable Members

        public void Print(System.Drawing.Graphics content, IControl control, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            
            // A new format is built for each call from the current settings.
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.Trimming = StringTrimming.None;
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            
            if (!ElementSettings.Wrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;

            format.FormatFlags |= StringFormatFlags.NoClip;
            format.FormatFlags ^= StringFormatFlags.LineLimit;
            
            // HorizontalAlignment 2 centres the text, 1 pushes it to the far edge, and any other
            // value keeps it near.
            if (ElementSettings.HorizontalAlignment == 2)
                format.Alignment = StringAlignment.Center;
            else if (ElementSettings.HorizontalAlignment == 1)
                format.Alignment = StringAlignment.Far;
            else
                format.Alignment = StringAlignment.Near;

            format.LineAlignment = StringAlignment.Center;
            
            Rectangle bounds = Rectangle.Truncate(control.PrintBounds);
            Shapes.Rotate(content, ref bounds, ElementSettings.Rotation);

            // Falls back to the normal font when no TextFont has been set.
            Font font = TextFont ?? Fonts.Normal;            
            string text = GetText();

            if (ElementSettings.FitToSize)
                font = Shapes.ScaleFont(content, 4f, 500f, bounds.Size, text, font, format);
            content.DrawString(text, font, Brushes.Black, bounds, format);
        }
        #endregion // IPrintable Members.
        
        public DateTime()
            : base()
        {
            PrintName = printElementName;
            // CultureInfo is only read when UseCurrentCulture is false, so it is unused under
            // these defaults.
            ElementSettings.CultureInfo = "";
            ElementSettings.UseCurrentCulture = true;
            ElementSettings.DateTimeFormat = Data.DateTimeFormat.GeneralDateLongTime;
            ElementSettings.FitToSize = true;
            // Stores the default settings before the menu entries are set up.
            base.SetData();
            
            PrintDisplayName = GeneralPrintElements.Properties.Resources.DateTime;
            var displayText = new PageElementType(defaultType, GeneralPrintElements.Properties.Resources.DisplayText, true);
            var textFormat = new PageElementType(enterSetup, GeneralPrintElements.Properties.Resources.EnterSetup, false);
            var rotate = new PageElementType(rotateText, GeneralPrintElements.Properties.Resources.Rotate, false);
            
            SetPrintTypes = new PageElementTypeCollection(new PageElementType[] { displayText, textFormat, rotate });
            base.PrintType = GetPrintTypes[0];
        }

        #region IDisposable Members

        private bool disposed;

        protected override void Dispose(bool disposing)
        {
            disposed = true;

            base.Dispose(disposing);
        }

        #endregion // IDisposable Members.

        private string GetText()
        {
            // The pattern comes from DateSetup.GetFormat, and the culture is either the named one
            // or the current thread's culture.
            string formatString = DateSetup.GetFormat(ElementSettings.DateTimeFormat);
            System.Globalization.CultureInfo ci;
            if (!ElementSettings.UseCurrentCulture)
                ci = DateSetup.GetCultureInfo(ElementSettings.CultureInfo);
            else
                ci = Thread.CurrentThread.CurrentCulture;
            return System.DateTime.Now.ToString(formatString, ci);
        }

        private void DisplaySetup()
        {
            DateSetup setup = new DateSetup();
            // Wrap is disabled in the dialog, but its TextWrap value is still copied back to Wrap
            // on OK.
            setup.EnableTextWrap = false;
            setup.TextFont = (ElementSettings.Font != null) ? Serializer.ToFont(ElementSettings.Font) : Fonts.Normal;
            setup.FitToSize = ElementSettings.FitToSize;
            setup.TextWrap = ElementSettings.Wrap;
            setup.CultureInfo = ElementSettings.CultureInfo;
            setup.UseCurrentCulture = ElementSettings.UseCurrentCulture;
            setup.Format = ElementSettings.DateTimeFormat;

            // Every dialog value is copied back only on OK, then saved with SetData; the next
            // Print uses them.
            if (setup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ElementSettings.Font = Serializer.ToString(setup.TextFont);
                ElementSettings.FitToSize = setup.FitToSize;
                ElementSettings.Wrap = setup.TextWrap;
                ElementSettings.UseCurrentCulture = setup.UseCurrentCulture;
                TextFont = setup.TextFont;
                ElementSettings.DateTimeFormat = setup.Format;
                ElementSettings.CultureInfo = setup.CultureInfo;
                SetData();
            }
        }
    }
}
