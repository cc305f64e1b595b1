using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZenveNo.UI.Logic;
using ZenveNo.DatabaseInterface;
using ZALNERO.IMP.ImpTestUIPrint.Data;
using ZALNERO.IMP.ImpTestUIPrint.UI;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Defines a primary graphical element in a printable page.
    /// </summary>
    public class PrintElementBase : UserControl, IPrintable
    {
        #region Delegates

        /// <summary>
        /// Matches the public Print signature so a derived element can marshal a print call onto
        /// the UI thread through Control.Invoke.
        /// </summary>
        protected delegate void PrintDelegate(Graphics content, IControl controlRef, bool designMode);

        #endregion

        #region Variables

        private PageElementTypeCollection printTypes;
        private PageElementType printType;
        private Bitmap printDisplayImage;
        private string printName;
        private string printText;

        private string printSettings;
        private PrintSettings elementSettings = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// Sets the print types.
        /// </summary>
        /// <value>The print types.</value>
        public PageElementTypeCollection SetPrintTypes
        {
            // Write-only; read the collection back through GetPrintTypes. An equal reference is
            // ignored.
            set
            {
                if (printTypes != value)
                {
                    printTypes = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the element settings.
        /// </summary>
        /// <value>The element settings.</value>
        public PrintSettings ElementSettings
        {
            get
            {
                return elementSettings;
            }
            set
            {
                elementSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the element settings as a serialized string.
        /// </summary>
        /// <value>The element settings as a serialized string.</value>
        public string PrintSettings
        {
            get
            {
                return printSettings;
            }
            // Assigning a different string deserializes it at once into ElementSettings and may
            // replace the control font; assigning the same string does nothing.
            set
            {
                if (value != this.printSettings)
                {
                    this.printSettings = value;
                    GetData();
                }
            }
        }

        #endregion

        #region Public Accessor Properties

        /// <summary>
        /// Gets the print styles. These are shown on the content block.
        /// </summary>
        /// <value>The print styles.</value>
        public PageElementTypeCollection GetPrintTypes
        {
            get
            {
                return printTypes;
            }
        }

        /// <summary>
        /// Gets or sets the style used to display this element.
        /// </summary>
        /// <value>The type.</value>
        public PageElementType PrintType
        {
            get
            {
                return printType;
            }
            set
            {
                if (printType != value)
                {
                    printType = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the printable item.
        /// </summary>
        /// <value>The name.</value>
        public string PrintName
        {
            get
            {
                return printName;
            }
            set
            {
                printName = value;
            }
        }

        /// <summary>
        /// Get or sets the text displaye when this item is shown in a list.
        /// </summary>
        /// <value>The text.</value>
        public string PrintDisplayName
        {
            get
            {
                return printText;
            }
            set
            {
                printText = value;
            }
        }

        /// <summary>
        /// Gets the print display image.
        /// </summary>
        /// <value>The print display image.</value>
        public Bitmap PrintDisplayImage
        {
            get
            {
                return printDisplayImage;
            }
        }

        #endregion

        #region Printing

        /// <summary>
        /// Draws this instance's graphical represenation on the GDI+ surrogate.
        /// </summary>
        /// <param name="content">The graphical content.</param>
        /// <param name="control">The graphical representation, whose properties will be used to draw on the surrogate.</param>
        /// <param name="designMode">True if it is in design/preview mode, false in printing mode.</param>
        public void Print(Graphics content, IControl control, bool designMode)
        {
            // Both steps use the print bounds truncated to whole pixels, so fractional bounds lose
            // their fractional part.
            PaintBackground(content, Rectangle.Truncate(control.PrintBounds));
            DrawText(content, PrintDisplayName, Rectangle.Truncate(control.PrintBounds));
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintElementBase"/> class.
        /// </summary>
        public PrintElementBase()
        {
            // Derived elements draw through Print rather than repainting on resize, and the
            // control is not meant to hold child controls.
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.SetStyle(ControlStyles.ContainerControl, false);
            // Double buffering needs AllPaintingInWmPaint and UserPaint set together to take
            // effect.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Runs after the styles are set, so the default settings and print types exist before
            // any derived constructor uses them.
            InitializeComponent();
        }

        #endregion

        #region Initializer and Finalizer

        /// <summary>
        /// Builds a default settings object (no rotation, both ears, index 1, border on) and
        /// serializes it at once, so PrintSettings is never null after construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "PageElement";
            this.BackColor = Color.LightGray;
            this.Size = new Size(50, 50);
            this.Font = ZenveNo.UI.Fonts.Normal;

            //Then set the elementSettings.
            this.elementSettings = new PrintSettings();
            this.elementSettings.Rotation = 0;
            this.elementSettings.EarSide = EarSide.Both;
            this.elementSettings.Index = 1;

            this.elementSettings.Border = true;
            this.SetData();

            //Create the available styles with which this element can appear.
            this.printTypes = new PageElementTypeCollection(new PageElementType[] {
				new PageElementType("default", "default", true),
			});

            this.printType = printTypes[0];
            this.printName = this.Name;
            this.printText = string.Empty;
            this.printDisplayImage = null;
        }

        #endregion

        #region Printing

        /// <summary>
        /// Draws the border.
        /// </summary>
        /// <param name="g">a GDI+ surface to print to.</param>
        /// <param name="bounds">The bounds around which the border is drawn.</param>
        public static void DrawBorder(Graphics g, Rectangle bounds)
        {
            // Inflating by -1 on each side shrinks the rectangle by 2 in width and height, keeping
            // the 1-pixel pen inside the bounds; a 100x50 area gives a 98x48 border.
            Rectangle borderInflated = bounds;
            borderInflated.Inflate(-1, -1);
            g.DrawRectangle(Pens.Black, borderInflated);
        }

        #endregion

        #region Print Type Execution

        /// <summary>
        /// Populates the display properties elementSettings.
        /// </summary>
        protected virtual void GetData()
        {
            // Deserialization only runs once the constructor has created the default settings
            // object.
            if (elementSettings == null) return;

            // Replaces the settings object outright, so references to the old ElementSettings
            // instance no longer see later changes.
            elementSettings = (PrintSettings)Serializer.XmlDeserialize(printSettings, typeof(PrintSettings));

            // Font is kept as a string in the settings and turned into a Font with the standard
            // TypeConverter.
            if (elementSettings.Font != null)
            {
                System.ComponentModel.TypeConverter c = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
                this.Font = (Font)c.ConvertFromString(elementSettings.Font);
            }
        }

        /// <summary>
        /// Serializes the display properties elementSettings.
        /// </summary>
        protected virtual void SetData()
        {
            printSettings = Serializer.XmlSerialize(elementSettings);
        }

        #endregion

        #region Print Display Functions

        /// <summary>
        /// Displays the ear side selector.
        /// </summary>
        protected void DisplayEarSideSelector()
        {
            DisplayEarSideSelector(false);
        }

        /// <summary>
        /// Settings are changed and reserialized only when the dialog returns OK; a cancel leaves
        /// them unchanged.
        /// </summary>
        protected void DisplayEarSideSelector(bool showBothEarSideChoice)
        {
            EarSideSelector dlg = new EarSideSelector(showBothEarSideChoice);
            dlg.EarSide = elementSettings.EarSide;

            // Modal to this control, so the designer stays blocked until the user chooses.
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                elementSettings.EarSide = dlg.EarSide;
                SetData();
            }
        }

        /// <summary>
        /// Displays the index selector.
        /// </summary>
        protected void DisplayIndexSelector()
        {
            IndexSelector dlg = new IndexSelector();
            dlg.Index = elementSettings.Index;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                elementSettings.Index = dlg.Index;
                SetData();
            }
        }

        /// <summary>
        /// Displays the set zoom factor.
        /// </summary>
        protected void DisplaySetZoomFactor()
        {
            ZoomSelector dlg = new ZoomSelector();
            dlg.ZoomFactor = elementSettings.ZoomFactor;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                elementSettings.ZoomFactor = dlg.ZoomFactor;
                SetData();
            }
        }

        #endregion

        #region Protected Print Functions

        /// <summary>
        /// Paints the canvas background in the given area.
        /// </summary>
        /// <param name="g">a GDI+ drawing context.</param>
        /// <param name="area">The area to paint.</param>
        protected virtual void PaintBackground(Graphics g, Rectangle area)
        {
            // The brush color comes from the print type name by color name; a name that is not a
            // known color gives an empty color.
            g.FillRectangle(new SolidBrush(Color.FromName(PrintType.Name)), area);
        }

        /// <summary>
        /// Draws a string inside the given area.
        /// </summary>
        /// <param name="g">a GDI+ context to draw on.</param>
        /// <param name="text">The text.</param>
        /// <param name="area">The area to draw in.</param>
        protected virtual void DrawText(Graphics g, string text, Rectangle area)
        {
            // Starts from the typographic format so the text is not padded, then centers it both
            // ways in the area.
            StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            // XOR toggles LineLimit, so its final state depends on what GenericTypographic sets.
            stringFormat.FormatFlags ^= StringFormatFlags.LineLimit;

            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;

            // Nothing is drawn while the control has no client area, even if the print area is not
            // empty.
            if (this.ClientRectangle.IsEmpty == true) return;

            g.DrawString(text, new Font("Tahoma", 12, GraphicsUnit.Pixel), Brushes.Black, area, stringFormat);
        }

        #endregion
    }    
}
