/*
 * Provides the shared base for the printable page elements: a user control that keeps its options
 * in a PrintSettings object and mirrors them as an XML string. SetData writes the object into the
 * string, and assigning a new string through PrintSettings reads it back with GetData. Both are
 * virtual, so a derived element can refresh itself after either direction. The selector helpers
 * open modal dialogs and call SetData on OK, which keeps the string in step with the object.
 * Static helpers read a 12-byte compression header made of three Int32 values.
 */
using System.Windows.Forms;
using ZenveNo.PrintWizard;
using ZALNERO.TEOAE.TETestUIPrint.UI;
using ZenveNo.UI;
using ZenveNo.UI.Logic;
using System.Drawing;
using System;
using System.IO;
using ZenveNo.Compress;
using ZALNERO.TEOAE.TETestUIPrint.SelectionDialogs;
using ZALNERO.TEOAE.TETestUIPrint.Data;
using ZALNERO.TEOAE.TECommon;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.TEOAE.TETestUIPrint
{
    /// <summary>
    /// Base class for all ui pint elements
    /// </summary>
    public class PrintElementBase : UserControl, IPrintable
    {
        /// <summary>
        /// Default compression method.
        /// </summary>
        internal static readonly ICompressor Compressor = CompressorFactory.GetCompressor(CompressionMethod.UI32XzBest);

        #region Variables

        /// <summary>
        /// Element Settings.
        /// </summary>
        private PageElementTypeCollection printTypes;
        /// <summary>
        /// The type currently chosen; the constructor sets it to the first entry of printTypes.
        /// </summary>
        private PageElementType printType;
        private Bitmap printDisplayImage;
        private string printName;
        private string printText;

        #endregion
        #region Properties

        /// <summary>
        /// Get the print types this element supports.
        /// </summary>
        public PageElementTypeCollection SetPrintTypes
        {
            // Write-only counterpart of GetPrintTypes. The reference is replaced only when a
            // different collection is passed, and derived elements use this to swap in their own
            // list of types.
            set
            {
                if (this.printTypes != value)
                    this.printTypes = value;
            }
        }

        /// <summary>
        /// PrintSettings that the element needs to remember before printing.
        /// </summary>
        #region ElementSettings
        private PrintSettings elementSettings;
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
        #endregion

        #region PrintSettings

        /// <summary>
        /// XML form of elementSettings. After construction it holds the serialized defaults, so it
        /// is not null.
        /// </summary>
        private string printSettings;
        public string PrintSettings
        {
            get
            {
                return printSettings;
            }
            set
            {
                // Assigning the same string again does nothing, so GetData runs only on a change.
                if (value != printSettings)
                {
                    // An empty string keeps the previous text but still reloads, so
                    // elementSettings is rebuilt from the last non-empty value.
                    if (value.Length > 0)
                        printSettings = value;

                    GetData(); // retrieves print-settings
                }
            }
        }

        #endregion

        /// <summary>
        /// Implmentaion of IPrintable
        /// </summary>
        #region IPrintable Members

        /// <summary>
        /// Property to get the print types
        /// </summary>
        public PageElementTypeCollection GetPrintTypes
        {
            get { return printTypes; }
        }

        /// <summary>
        /// Property to set print types
        /// </summary>
        public PageElementType PrintType
        {
            get { return printType; }
            set
            {
                if (this.printType != value)
                    this.printType = value;
            }
        }

        /// <summary>
        /// Property for name of the element.
        /// </summary>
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
        /// Property to set the text that should be displayed in the Ui.
        /// </summary>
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

        public Bitmap PrintDisplayImage
        {
            get
            {
                return printDisplayImage;
            }
        }

        /// <summary>
        /// Default output for elements that do not replace it. The print bounds are truncated to
        /// whole pixels and filled, then the display name is drawn centred on top.
        /// </summary>
        public void Print(System.Drawing.Graphics content, IControl control, bool designMode)
        {
            PaintBackground(content, Rectangle.Truncate(control.PrintBounds));
            DrawText(content, PrintDisplayName, Rectangle.Truncate(control.PrintBounds));
        }
        #endregion
        #endregion

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public PrintElementBase()
        {
            // Resizing alone does not force a repaint. Double buffering, with all painting done in
            // WM_PAINT, draws the element in one pass.
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.SetStyle(ControlStyles.ContainerControl, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true); // We eat in background torender this ourselves.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // InitializeComponent calls the virtual SetData, so a derived override runs before the
            // derived constructor body and must cope with fields that are still unset. The
            // probe-check override returns early because its session is still null at that point.
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes the display.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "PageElement";
            this.BackColor = Color.LightGray;
            this.Size = new Size(50, 50);
            this.Font = Fonts.Normal;
            elementSettings = new PrintSettings();
            elementSettings.Rotation = 0;
            elementSettings.EarSide = EarSide.Right;
            elementSettings.Index = 1;
            elementSettings.Border = true;
            elementSettings.ViewType = EchoViewType.Advanced;
            SetData();

            this.printTypes = new PageElementTypeCollection(new PageElementType[] {
				new PageElementType("default", "default", true)
				});

            this.printType = printTypes[0];
            this.printName = this.Name;
            this.printText = String.Empty;
            this.printDisplayImage = null;
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Draw border if element acts a border to print out,This is toggled depending on element settings
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bounds"></param>
        public static void DrawBorder(Graphics g, Rectangle bounds)
        {
            // Shrinking by one pixel on each side keeps the one-pixel pen inside the bounds. For
            // bounds 0,0,100,50 the frame is drawn at 1,1 with size 98 by 48.
            Rectangle rect = bounds;
            rect.Inflate(-1, -1);
            g.DrawRectangle(Pens.Black, rect);
        }
        #endregion
        #region Helpers

        protected virtual void GetData()
        {
            // Loading is skipped while no settings object exists. Otherwise the object is replaced
            // by a new one deserialized from printSettings, so references to the old object no
            // longer follow later changes.
            if (elementSettings == null)
                return;

            elementSettings = (PrintSettings)Serializer.XmlDeserialize(printSettings, typeof(PrintSettings));
            if (elementSettings.Font != null)
            {
                System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font));
                this.Font = (Font)converter.ConvertFromString(elementSettings.Font);
            }
        }

        protected virtual void SetData()
        {
            // Call this after any change to elementSettings, so the string read through
            // PrintSettings matches the object.
            printSettings = Serializer.XmlSerialize(elementSettings);
        }
        #endregion
        /// <summary>
        /// Matches the probe-check element's Print signature, so Print can be re-invoked on the UI
        /// thread through Control.Invoke.
        /// </summary>
        protected delegate void PrintDelegate(Graphics content,IControl controlRef,bool designMode);


        #region Settings selectors

        /// <summary>
        /// Each selector seeds its dialog with the current value and writes back only on OK,
        /// followed by SetData. Cancel leaves both the object and the string untouched.
        /// </summary>
        protected void DisplayEarSideSelector()
        {
            EarSelectionForm selector = new EarSelectionForm();
            selector.EarSide = elementSettings.EarSide;
            if (selector.ShowDialog(this) == DialogResult.OK)
            {
                elementSettings.EarSide = selector.EarSide;
                SetData();
            }
        }

        protected void DisplayViewTypeSelector()
        {
            ViewTypeSelectionForm selector = new ViewTypeSelectionForm();
            selector.ViewType = elementSettings.ViewType;
            if (selector.ShowDialog(this) == DialogResult.OK)
            {
                elementSettings.ViewType = selector.ViewType;
                SetData();
            }
        }
        
        protected void DisplayIndexSelector()
        {
            IndexSelector selector = new IndexSelector();
            selector.Index = elementSettings.Index;
            if (selector.ShowDialog(this) == DialogResult.OK)
            {
                elementSettings.Index = selector.Index;
                SetData();
            }
        }

        protected void DisplaySetZoomFactor()
        {
        }

        #endregion

        #region Printing Helpers

        protected virtual void PaintBackground(Graphics g, Rectangle area)
        {
            // The fill colour is looked up by the print type's name, so the element gets a known
            // colour only when its type is named after one.
            g.FillRectangle(new SolidBrush(Color.FromName(PrintType.Name)), area);
        }

        protected virtual void DrawText(Graphics g, String text, Rectangle area)
        {
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            // XOR flips LineLimit instead of setting it, so whether the flag ends up set depends
            // on the flags copied from the typographic preset.
            sf.FormatFlags ^= StringFormatFlags.LineLimit;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            // The check uses the control's own client area, not the print area. A control of zero
            // size therefore draws no text, even when the print bounds are large.
            if (this.ClientRectangle.IsEmpty)
                return;
            
            g.DrawString(text, new Font("Tahoma", 12f, GraphicsUnit.Pixel), Brushes.Black, area, sf);
        }

        #endregion

        #region Compression Helpers

        /// <summary>
        /// Determines if the data in a given stream is compressed.
        /// </summary>
        /// <param name="dataStream">The data to examine.</param>
        /// <returns><c>true</c> if the data was compressed.</returns>
        protected static bool IsCompressed(Stream dataStream) {
            // The header needs three Int32 values, which is 12 bytes, so any shorter stream counts
            // as uncompressed.
            if (dataStream.Length < 12)
                return false;

            BinaryReader inputReader = new BinaryReader(dataStream);
            inputReader.BaseStream.Position = 0;
            inputReader.ReadInt32();// skip compressed length.
            CompressionMethod compressionMethod =
                (CompressionMethod)inputReader.ReadInt32();
            inputReader.ReadInt32();// skip original length.
            // Rewinds so callers read the stream from the start whatever the result. Only the
            // middle value, the method, decides the answer.
            dataStream.Position = 0;

            if (compressionMethod == CompressionMethod.UI32XzBest)
                return true;

            return false;
        }

        /// <summary>
        /// Decompresses data that starts with a compression header.
        /// </summary>
        /// <param name="compressedData">The compressed data to decompress.</param>
        /// <param name="outputStream">The output stream to receive the decompressed data.</param>
        /// <param name="compressor">The compressor to use.</param>
        protected static void DecompressWithHeader(
            Stream compressedData, Stream outputStream, ICompressor compressor) {
            BinaryReader headerReader = new BinaryReader(compressedData);
            headerReader.BaseStream.Position = 0;
            int compressedLength = headerReader.ReadInt32();
            if (compressedLength == -1)
                throw new InvalidDataException("Compressed length is invalid.");

            // Cuts the stream to the length recorded in the header, so bytes beyond it are removed
            // from the stream itself, not just ignored.
            compressedData.SetLength(compressedLength);

            CompressionMethod compression = 
                (CompressionMethod)headerReader.ReadInt32();
            if (CompressionMethod.UI32XzBest != compression)
                throw new InvalidDataException("Decompression method is invalid.");
            // Skips the original length, so the compressor starts reading right after the 12-byte
            // header.
            headerReader.ReadInt32();

            compressor.Decompress(compressedData, outputStream);
        }

        #endregion
    }
}
