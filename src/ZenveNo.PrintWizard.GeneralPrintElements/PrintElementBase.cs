using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.Windows.Forms;
using ZenveNo.UI;
using ZenveNo.UI.Logic;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;

namespace ZenveNo.PrintWizard.GeneralPrintElements
{
    /// <summary>
    /// Represents a base class for print element controls
    /// </summary>
    [Serializable]
    public class PrintElementBase : UserControl, IPrintable
    {
        #region Fields

        private PageElementTypeCollection printTypes;
        private PageElementType printType;
        private Bitmap printDisplayImage;
        private string printName;
        private string printText;
        private string printSettings;
        private Font textFont;
        private SettingsData elementSettings;

        /// <summary>
        /// Sets the list of available print elements
        /// </summary>
        public PageElementTypeCollection SetPrintTypes
        {
            // Assigning the same collection again does nothing; a different one re-reads the
            // element settings through GetData.
            set
            {
                if (this.printTypes != value)
                {
                    this.printTypes = value;
                    GetData();
                }
            }
        }

        /// <summary>
        /// Gets or sets the settings data
        /// </summary>
        public SettingsData ElementSettings
        {
            get { return elementSettings; }
            set { elementSettings = value; }
        }

        /// <summary>
        /// Gets or sets the Font of the printed text
        /// </summary>
        public Font TextFont
        {
            get { return textFont; }
            set { textFont = value; }
        }

        /// <summary>
        /// Holds the element settings as XML. Setting a new value replaces ElementSettings and
        /// TextFont with the deserialized copy; setting the same string does nothing.
        /// </summary>
        public string PrintSettings
        {
            get { return printSettings; }
            set
            {
                if (value != printSettings)
                {
                    printSettings = value;
                    this.GetData();
                }
            }
        }
        /// <summary>
        /// Gets the list of print elements
        /// </summary>
        public PageElementTypeCollection GetPrintTypes { get { return printTypes; } }

        /// <summary>
        /// Gets or sets the PrintType
        /// </summary>
        public PageElementType PrintType
        {
            get { return printType; }
            set
            {
                // Stores the new type only when it differs; the base class runs no action on
                // selection.
                if (printType != value)
                {

                    printType = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the element's name
        /// </summary>
        public string PrintName
        {
            get { return printName; }
            set { printName = value; }
        }

        /// <summary>
        /// Gets or sets the element's DisplayName
        /// </summary>
        public string PrintDisplayName
        {
            get { return printText; }
            set { printText = value; }
        }

        /// <summary>
        /// Gets the element's displayImage
        /// </summary>
        public Bitmap PrintDisplayImage
        {
            get { return printDisplayImage; }
        }

        #endregion Fields

        #region Actions

        /// <summary>
        /// Represents methods that will draw the print element's
        /// content
        /// </summary>
        /// <param name="content">The graphics object to draw on</param>
        /// <param name="controlRef">The reference to the current page element</param>
        /// <param name="designMode">Indicates whether to print in place or for an actual printout</param>
        protected delegate void PrintDelegate(Graphics content, IControl controlRef, bool designMode);

        /// <summary>
        /// Prints the content
        /// </summary>
        /// <param name="content">The graphics object to draw on</param>
        /// <param name="control">The reference to the current page element</param>
        /// <param name="designMode">Indicates whether to print in place or for an actual printout</param>
        public void Print(Graphics content, IControl control, bool designMode)
        {
            // PrintBounds is truncated toward zero, so a bounds of 10.7 by 20.9 paints a 10 by 20
            // area.
            this.PaintBackground(content, Rectangle.Truncate(control.PrintBounds));
            this.DrawText(content, this.PrintDisplayName, Rectangle.Truncate(control.PrintBounds));
        }

        #endregion Actions

        #region Constructors

        /// <summary>
        /// Turns off redraw on resize and turns on double-buffered user painting, so the element
        /// draws only through its own painting code.
        /// </summary>
        public PrintElementBase()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.SetStyle(ControlStyles.ContainerControl, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.InitializeComponent();
        }

        /// <summary>
        /// Intializes this control
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "PageElement";
            this.BackColor = System.Drawing.Color.LightGray;
            this.Size = new System.Drawing.Size(50, 50);
            this.textFont = ZenveNo.UI.Fonts.Normal;

            elementSettings = new SettingsData();
            elementSettings.Text = string.Empty;
            elementSettings.Rotation = 0;
            elementSettings.Border = true;
            elementSettings.RoundedCorners = true;
            elementSettings.Font = Serializer.ToString(TextFont);
            elementSettings.ShowLabels = true;
            elementSettings.Modules = 0x07FF;
            elementSettings.UseGlobalSettings = true;
            elementSettings.LocalSettings = new LocalSettings();
            this.Font = ZenveNo.UI.Fonts.Normal;
            SetData();

            this.printTypes = new PageElementTypeCollection(new PageElementType("default", "default", true));
            this.printType = printTypes[0];
            this.printName = this.Name;
            this.printText = String.Empty;
            this.printDisplayImage = null;
        }

        #endregion Constructors

        #region Helper Methods
        /// <summary>
        /// Shrinks the rectangle by one pixel on each side so the one-pixel pen stays inside the
        /// bounds: a 50 by 50 area gives a 48 by 48 frame at offset 1.
        /// </summary>
        public static void DrawBorder(Graphics g, Rectangle bounds)
        {
            Rectangle rect = bounds;
            rect.Inflate(-1, -1);
            g.DrawRectangle(System.Drawing.Pens.Black, rect);
        }

        protected virtual void GetData()
        {
            // With no stored settings the defaults set at construction stay in place.
            if (this.printSettings == null) return;
            this.elementSettings = (SettingsData)Serializer.XmlDeserialize(this.printSettings, typeof(SettingsData));
            // A stored font is optional; when it is absent, the current TextFont is kept.
            if (this.elementSettings.Font != null)
            {
                this.textFont = Serializer.ToFont(this.ElementSettings.Font);
            }
        }
        /// <summary>
        /// Must run after every change to ElementSettings, or PrintSettings goes on holding the old
        /// XML.
        /// </summary>
        protected virtual void SetData()
        {
            this.printSettings = Serializer.XmlSerialize(this.elementSettings);
        }

        protected virtual void PaintBackground(Graphics g, Rectangle area)
        {
            // The brush color comes from the type name, so a name that is not a known color gives
            // an empty color.
            g.FillRectangle(new SolidBrush(Color.FromName(this.PrintType.Name)), area);
        }

        protected virtual void DrawText(Graphics g, string text, Rectangle area)
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);

            format.Trimming = StringTrimming.EllipsisCharacter;
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            // The XOR toggles LineLimit, so the result depends on whether GenericTypographic
            // already sets it.
            format.FormatFlags ^= StringFormatFlags.LineLimit;
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            // Nothing is drawn while the control has no client area, even though the text goes
            // into the given area.
            if (this.ClientRectangle.IsEmpty) return;

            g.DrawString(text, new System.Drawing.Font("Tahoma", 12, GraphicsUnit.Pixel), Brushes.Black, area, format);
        }
        #endregion Helper Methods
    }
}
