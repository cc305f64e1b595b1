/*
 * Provides the shared base of the DPOAE print elements: a control that keeps its settings both as
 * a PrintSettings object and as the XML string the template stores, and that reads the last DPOAE
 * session from the sessions to print. SetData writes the object into the string, and setting
 * PrintSettings runs GetData, which reads the string back into the object and applies its font, so
 * the two stay in step only while each change passes through one of them. LoadDPSession
 * deserializes the protocol settings and each test record, unpacking test data first when
 * IsCompressed finds the header that DecompressWithHeader expects. The default Print fills the
 * bounds and writes the display name centered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZenveNo.Compress;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.Logic.Tools;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPTestUIPrint.Data;
using ZALNERO.DPOAE.DPTestUIPrint.UI;
using Serializer = ZenveNo.UI.Logic.Serializer;

namespace ZALNERO.DPOAE.DPTestUIPrint
{
    /// <summary>
    /// Base class of the DPOAE print elements: the print types, the element settings saved with
    /// the template, and reading a DPOAE session from the sessions to print.
    /// </summary>
    public class PrintElementBase : UserControl, IPrintable
    {
        /// <summary>
        /// Default compression method of the print data.
        /// </summary>
        internal static readonly ICompressor Compressor = CompressorFactory.GetCompressor(CompressionMethod.UI32XzBest);

        #region Variables

        /// <summary>
        /// Set through SetPrintTypes and read through GetPrintTypes; the constructor starts it with
        /// a single type named default, which also becomes printType.
        /// </summary>
        private PageElementTypeCollection printTypes;
        private PageElementType printType;
        private Bitmap printDisplayImage;
        private string printName;
        private string printText;
        private PrintSettings elementSettings;
        /// <summary>
        /// Serialized form of elementSettings, written by SetData and read back by GetData.
        /// </summary>
        private string printSettings;

        #endregion

        #region Properties

        /// <summary>
        /// Sets the print types this element supports.
        /// </summary>
        public PageElementTypeCollection SetPrintTypes
        {
            set
            {
                if (this.printTypes != value)
                    this.printTypes = value;
            }
        }

        /// <summary>
        /// The settings the element keeps with the template.
        /// </summary>
        public PrintSettings ElementSettings
        {
            get { return elementSettings; }
            set { elementSettings = value; }
        }

        /// <summary>
        /// The element settings as XML, as the template stores them.
        /// </summary>
        public string PrintSettings
        {
            get { return printSettings; }
            // A null or empty value leaves the stored XML unchanged, but GetData still runs, so
            // the element settings are read again from the previous string.
            set
            {
                if (value != printSettings)
                {
                    if (!string.IsNullOrEmpty(value))
                        printSettings = value;

                    // GetData replaces elementSettings with a new object built from the string, so
                    // a reference held to the old settings object no longer reaches the template.
                    GetData();
                }
            }
        }

        #endregion

        #region IPrintable Members

        public PageElementTypeCollection GetPrintTypes
        {
            get { return printTypes; }
        }

        public PageElementType PrintType
        {
            get { return printType; }
            set
            {
                if (this.printType != value)
                    this.printType = value;
            }
        }

        public string PrintName
        {
            get { return printName; }
            set { printName = value; }
        }

        /// <summary>
        /// The text shown for the element in the template editor.
        /// </summary>
        public string PrintDisplayName
        {
            get { return printText; }
            set { printText = value; }
        }

        public Bitmap PrintDisplayImage
        {
            get { return printDisplayImage; }
        }

        public void Print(Graphics content, IControl control, bool designMode)
        {
            // Truncate drops the fractions of the float bounds, e.g. a width of 80.7 becomes 80.
            PaintBackground(content, Rectangle.Truncate(control.PrintBounds));
            DrawText(content, PrintDisplayName, Rectangle.Truncate(control.PrintBounds));
        }

        #endregion

        #region Construction

        public PrintElementBase()
        {
            // The control paints itself, double-buffered and only in WM_PAINT, which reduces
            // flicker; with ResizeRedraw off a resize does not repaint the whole control by
            // itself.
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.SetStyle(ControlStyles.ContainerControl, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.InitializeComponent();
        }

        /// <summary>
        /// The settings object is created before SetData, so the PrintSettings string holds the
        /// defaults (right ear, no rotation, border on) from the start; GetData is not called here.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "PageElement";
            this.BackColor = Color.LightGray;
            this.Size = new Size(50, 50);
            this.Font = Fonts.Normal;
            elementSettings = new PrintSettings { Rotation = 0, EarSide = EarSide.Right, Border = true };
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
        /// Draws the border of the element, one pixel inside its bounds.
        /// </summary>
        public static void DrawBorder(Graphics g, Rectangle bounds)
        {
            Rectangle rect = bounds;
            // Inflate(-1, -1) moves each side in by one pixel, e.g. bounds 0,0,100,50 become
            // 1,1,98,48, keeping the pen's line inside the bounds.
            rect.Inflate(-1, -1);
            g.DrawRectangle(Pens.Black, rect);
        }

        /// <summary>
        /// The last DPOAE session among the sessions, loaded with its settings and tests; null
        /// when there is none.
        /// </summary>
        protected static Session LoadDPSession(IEnumerable<ISession> sessions)
        {
            // Each DPOAE session found overwrites this, so the last one in the enumeration is
            // returned.
            Session dpSession = null;
            if (sessions == null)
                return null;

            foreach (ISession iSession in sessions)
            {
                // Sessions of other modules are skipped without being loaded.
                if (iSession.Module != ModuleId.DPOAE)
                    continue;

                var session = new Session(iSession);
                try
                {
                    iSession.Load();
                    // The settings stream is rewound before reading, since an earlier read may
                    // have left it at its end.
                    iSession.Settings.Position = 0L;
                    var reader = new StreamReader(iSession.Settings);
                    ProtocolSession settings = Serializer<ProtocolSession>.LoadFromString(reader.ReadToEnd(), true);
                    // Cleared first so the collection holds just the one ProtocolSession read
                    // here.
                    session.Settings.Clear();
                    session.Settings.Add(settings);
                    foreach (ITest test in iSession.Tests)
                    {
                        StreamReader testReader;
                        // Test data with the UI32XzBest header is unpacked into a memory stream
                        // first; other data is read as text from its start.
                        if (IsCompressed(test.Data))
                        {
                            Stream s = new MemoryStream();
                            DecompressWithHeader(test.Data, s, Compressor);
                            s.Position = 0L;
                            testReader = new StreamReader(s);
                        }
                        else
                        {
                            test.Data.Position = 0L;
                            testReader = new StreamReader(test.Data);
                        }
                        session.Test.Add(Serializer<TestRecord>.LoadFromString(testReader.ReadToEnd(), true));
                    }
                }
                catch (Exception)
                {
                }
                // This runs also after a caught exception, so a session that failed part way is
                // kept with the settings and tests read before the failure.
                dpSession = session;
            }
            return dpSession;
        }

        #endregion

        #region Helpers

        protected virtual void GetData()
        {
            // Returns early only while settings are unset, as during construction.
            if (elementSettings == null)
                return;

            // Builds a new settings object from the XML string; a stored font string replaces the
            // control's font, while a null font keeps the current one.
            elementSettings = (PrintSettings)Serializer.XmlDeserialize(printSettings, typeof(PrintSettings));
            if (elementSettings.Font != null)
            {
                this.Font = Serializer.ToFont(elementSettings.Font);
            }
        }

        protected virtual void SetData()
        {
            // Every change to ElementSettings must be followed by this call, or the PrintSettings
            // string keeps the old values.
            printSettings = Serializer.XmlSerialize(elementSettings);
        }

        /// <summary>
        /// Has the same parameters as Print.
        /// </summary>
        protected delegate void PrintDelegate(Graphics content, IControl controlRef, bool designMode);

        #endregion

        #region Settings selectors

        /// <summary>
        /// The dialog starts at the stored ear; only OK changes it, and SetData then refreshes the
        /// XML so the template keeps the choice.
        /// </summary>
        protected void DisplayEarSideSelector()
        {
            EarSideSelector selector = new EarSideSelector();
            selector.EarSide = elementSettings.EarSide;
            if (selector.ShowDialog(this) == DialogResult.OK)
            {
                elementSettings.EarSide = selector.EarSide;
                SetData();
            }
        }

        #endregion

        #region Printing Helpers

        protected virtual void PaintBackground(Graphics g, Rectangle area)
        {
            // The fill colour is looked up by the name of the current print type.
            g.FillRectangle(new SolidBrush(Color.FromName(PrintType.Name)), area);
        }

        protected virtual void DrawText(Graphics g, String text, Rectangle area)
        {
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            // Nothing is drawn while the control's own client area is empty, even when the target
            // area is not.
            if (this.ClientRectangle.IsEmpty)
                return;

            // The text uses a fixed 12-pixel Tahoma, centered both ways, and text that does not
            // fit ends in an ellipsis.
            g.DrawString(text, new Font("Tahoma", 12f, GraphicsUnit.Pixel), Brushes.Black, area, sf);
        }

        #endregion

        #region Compression Helpers

        /// <summary>
        /// Determines if the data in a given stream starts with a compression header.
        /// </summary>
        protected static bool IsCompressed(Stream dataStream)
        {
            // The header is three Int32 values, 12 bytes, so a shorter stream cannot hold one.
            if (dataStream.Length < 12)
                return false;

            // Header layout: compressed length, compression method, original length, each a 4-byte
            // Int32; only the method is checked here.
            BinaryReader inputReader = new BinaryReader(dataStream);
            inputReader.BaseStream.Position = 0;
            inputReader.ReadInt32();// skip compressed length.
            CompressionMethod compressionMethod = (CompressionMethod)inputReader.ReadInt32();
            inputReader.ReadInt32();// skip original length.
            // Rewinds so the caller reads the data from the start whether or not it is compressed.
            dataStream.Position = 0;

            return compressionMethod == CompressionMethod.UI32XzBest;
        }

        /// <summary>
        /// Decompresses data that starts with a compression header.
        /// </summary>
        protected static void DecompressWithHeader(Stream compressedData, Stream outputStream, ICompressor compressor)
        {
            // Reads the same 12-byte header that IsCompressed checks, starting from position zero
            // whatever the stream's position was.
            BinaryReader headerReader = new BinaryReader(compressedData);
            headerReader.BaseStream.Position = 0;
            int compressedLength = headerReader.ReadInt32();
            // A compressed length of -1 is rejected before anything else is read.
            if (compressedLength == -1)
                throw new InvalidDataException("Compressed length is invalid.");

            compressedData.SetLength(compressedLength);

            CompressionMethod compression = (CompressionMethod)headerReader.ReadInt32();
            // Any method other than UI32XzBest is rejected, since only the given compressor's
            // format is expected.
            if (CompressionMethod.UI32XzBest != compression)
                throw new InvalidDataException("Decompression method is invalid.");
            // The original length is read only to move past the 12-byte header.
            headerReader.ReadInt32();

            // The stream now stands just past the 12-byte header, so the compressor reads the
            // packed bytes that follow it and writes the result to outputStream.
            compressor.Decompress(compressedData, outputStream);
        }

        #endregion
    }
}
