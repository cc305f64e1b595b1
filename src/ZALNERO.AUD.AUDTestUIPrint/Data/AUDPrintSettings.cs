/*
 * Holds the options for one printed AUD element as private fields, each exposed through a property
 * whose getter and setter only read or write that field, with no checks, conversions or change
 * notifications. Nothing here acts on a value; what each flag, number and enum means is decided by
 * the code that reads the object. Fields without an initializer start at the language default:
 * null strings, zero numbers and enums, and false flags. Only header, the phoneme font size, the
 * normcurve flag and OffSetBC are given explicit starting values.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using ZALNERO.AUD.AUDCommon;
using ZALNERO.AUD.AUDData;
using ZenveNo;

namespace ZALNERO.AUD.AUDTestUIPrint.Data
{
    /// <summary>
    /// Settings for printing AUD elements.
    /// </summary>
    [Serializable]
    public class AUDPrintSettings
    {
        /// <summary>
        /// Because the class is marked Serializable, the runtime formatters write these private
        /// fields by name, so renaming or retyping a field changes the serialized form. The font is
        /// kept as a plain string, so a null or unknown name is stored as given, and it stays null
        /// until set.
        /// </summary>
        private string font;
        private int rotation;
        /// <summary>
        /// Starts at the enum's zero value, which need not be one of its named members, until a
        /// value is assigned.
        /// </summary>
        private ZALNERO.AUD.AUDCommon.Enums.AUDTestType testTypes;
        /// <summary>
        /// Declared without an access modifier, so it is private like the fields around it; it
        /// backs the EarSide property rather than a property of its own name.
        /// </summary>
        ZenveNo.GeneralSuiteAndModuleInterface.EarSide channel;
        private Symbols symbols;
        private SISImode sisiMode;
        private bool border;
        /// <summary>
        /// This general flag and the AC, BC, FF and IP flags below are independent fields; setting
        /// one leaves the others unchanged, so a reader has to combine them itself.
        /// </summary>
        private bool showMaskingTable;
        private bool showACMaskingTable;
        private bool showBCMaskingTable;
        private bool showFFMaskingTable;
        private bool showIPMaskingTable;
        private TableType speechTableType;
        private bool showSpeechBanana;
        private bool showClassificationAreas;
        private bool showMaskedThresholdsOnly;
        private bool showPhonemes;
        private bool showSoundExamples;
        private bool fitToSize;
        private bool wrap;
        /// <summary>
        /// Both alignments are raw integers with no range check, so any value, including a negative
        /// one, is stored as given.
        /// </summary>
        private int horizontalAlignment;
        private int verticalAlignment;
        /// <summary>
        /// Null until set; the setter does no trimming or validation.
        /// </summary>
        private string examiner;
        /// <summary>
        /// The explicit false matches the language default, so a new instance has this flag off
        /// until it is set.
        /// </summary>
        private bool offSetBC = false;

        public bool OffSetBC
        {
            get { return this.offSetBC; }
            set { this.offSetBC = value; }
        }


        /// <summary>
        /// Name of the examiner.
        /// </summary>
        public string Examiner
        {
            get
            {
                return this.examiner;
            }
            set
            {
                this.examiner = value;
            }
        }
        /// <summary>
        /// Show the normcurve descriptions?
        /// </summary>
        public bool ShowNormcurveDescriptions
        {
            // Reads a field declared at the end of the class. Field initializers run before any
            // constructor body, wherever they appear, so this returns true on a fresh instance.
            get { return showNormcurveDescriptions; }
            set { showNormcurveDescriptions = value; }
        }
        /// <summary>
        /// Horizontal text alignment.
        /// </summary>
        public int HorizontalAlignment
        {
            get
            {
                return this.horizontalAlignment;
            }
            set
            {
                this.horizontalAlignment = value;
            }
        }
        /// <summary>
        /// Vertical text alignment.
        /// </summary>
        public int VerticalAlignment
        {
            get
            {
                return this.verticalAlignment;
            }
            set
            {
                this.verticalAlignment = value;
            }
        }
        /// <summary>
        /// Size of the control. Scaling or Clipping the image when fitting to the control.
        /// </summary>
        public bool FitToSize
        {
            get { return this.fitToSize; }
            set { this.fitToSize = value; }
        }
        /// <summary>
        /// Wrap the text and determine the height of the control? Or only fit width and clip the text when needed?
        /// </summary>
        public bool Wrap
        {
            get { return this.wrap; }
            set { this.wrap = value; }
        }
        /// <summary>
        /// Border available?
        /// </summary>
        public bool Border
        {
            get
            {
                return this.border;
            }
            set
            {
                this.border = value;
            }
        }
        /// <summary>
        /// The testtypes included.
        /// </summary>
        public ZALNERO.AUD.AUDCommon.Enums.AUDTestType TestTypes
        {
            get
            {
                return this.testTypes;
            }
            set
            {
                this.testTypes = value;
            }
        }
        /// <summary>
        /// The test ear to display.
        /// </summary>
        public ZenveNo.GeneralSuiteAndModuleInterface.EarSide EarSide
        {
            get
            {
                return this.channel;
            }
            set
            {
                this.channel = value;
            }
        }
        /// <summary>
        /// The font to be used for the title.
        /// </summary>
        public string Font
        {
            get
            {
                return this.font;
            }
            set
            {
                this.font = value;
            }
        }
        /// <summary>
        /// The rotation of the text.
        /// </summary>
        public int Rotation
        {
            // Any integer is accepted; no reduction to a range such as 0 to 359 happens here.
            get
            {
                return this.rotation;
            }
            set
            {
                this.rotation = value;
            }
        }
        /// <summary>
        /// The symbols.
        /// </summary>
        public Symbols Symbols
        {
            get
            {
                return this.symbols;
            }
            set
            {
                this.symbols = value;
            }
        }
        /// <summary>
        /// The SISI mode.
        /// </summary>
        public SISImode SISImode
        {
            get
            {
                return this.sisiMode;
            }
            set
            {
                this.sisiMode = value;
            }
        }

        public bool ShowMaskingTable
        {
            get
            {
                return this.showMaskingTable;
            }
            set
            {
                this.showMaskingTable = value;
            }
        }
        public bool ShowACMaskingTable
        {
            get
            {
                return this.showACMaskingTable;
            }
            set
            {
                this.showACMaskingTable = value;
            }
        }
        public bool ShowBCMaskingTable
        {
            get
            {
                return this.showBCMaskingTable;
            }
            set
            {
                this.showBCMaskingTable = value;
            }
        }
        public bool ShowFFMaskingTable
        {
            get
            {
                return this.showFFMaskingTable;
            }
            set
            {
                this.showFFMaskingTable = value;
            }
        }
        public bool ShowIPMaskingTable
        {
            get
            {
                return this.showIPMaskingTable;
            }
            set
            {
                this.showIPMaskingTable = value;
            }
        }

        public bool ShowSpeechBanana
        {
            get
            {
                return this.showSpeechBanana;
            }
            set
            {
                this.showSpeechBanana = value;
            }
        }

        public bool ShowClassificationAreas
        {
            get
            {
                return this.showClassificationAreas;
            }
            set
            {
                this.showClassificationAreas = value;
            }
        }

        public bool ShowMaskedThresholdsOnly
        {
            get
            {
                return this.showMaskedThresholdsOnly;
            }
            set
            {
                this.showMaskedThresholdsOnly = value;
            }
        }

        public bool ShowSoundExamples
        {
            get
            {
                return this.showSoundExamples;
            }
            set
            {
                this.showSoundExamples = value;
            }
        }
        public bool ShowPhonemes
        {
            get
            {
                return this.showPhonemes;
            }
            set
            {
                this.showPhonemes = value;
            }
        }
        /// <summary>
        /// Font size use to display the phonemes during printing
        /// </summary>
        private int PhonemesSize = 20;
        /// <summary>
        /// Wraps the PhonemesSize field declared just above, so a new instance reports 20; the
        /// setter accepts any integer, including zero or a negative value.
        /// </summary>
        public int PhonemesFontSize
        {
            get
            {
                return PhonemesSize;
            }
            set
            {
                PhonemesSize = value;
            }
        }
        /// <summary>
        /// Starts at the TableType zero value until assigned.
        /// </summary>
        public TableType SpeechTableType
        {
            get
            {
                return this.speechTableType;
            }
            set
            {
                this.speechTableType = value;
            }
        }

        /// <summary>
        /// Starts as an empty string instead of null, so a fresh instance can be read and
        /// concatenated without a null check until something assigns null.
        /// </summary>
        private string header = string.Empty;
        public string Header
        {
            get
            {
                return this.header;
            }
            set
            {
                this.header = value;
            }
        }
        /// <summary>
        /// Initialized to true, so normcurve descriptions are on by default, unlike the Show flags,
        /// which all start false.
        /// </summary>
        private bool showNormcurveDescriptions = true;
    }
}
