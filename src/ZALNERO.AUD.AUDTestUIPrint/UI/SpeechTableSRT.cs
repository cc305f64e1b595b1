using ZALNERO.AUD.AUDTestUIPrint.Properties;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// The speech reception threshold table: a header line, a PTA line, the column headers and
    /// one row of six cells per test (transducer, test type, intensity, masking, aided, word list).
    /// </summary>
    public class SpeechTableSRT : SpeechTableBase
    {
        /// <summary>
        /// Normal shows the transducers in words, US in their short forms.
        /// </summary>
        public enum DisplayMode
        {
            Normal,
            US
        }

        private string headerLabel = string.Empty;

        public DisplayMode CurrentDisplayMode { get; set; }

        public void SetMode(DisplayMode mode)
        {
            CurrentDisplayMode = mode;
        }

        /// <summary>
        /// The text shown above the table, such as a comment of the test.
        /// </summary>
        public string HeaderLabel
        {
            get { return headerLabel; }
            set
            {
                headerLabel = value ?? string.Empty;
                Build();
            }
        }

        protected override string[] Lines
        {
            get { return new[] { headerLabel, PTA }; }
        }

        protected override string[] ColumnHeaders
        {
            get
            {
                return new[]
                {
                    Resources.textTransducer, Resources.textTestType, Resources.textIntensity, Resources.textMasking,
                    Resources.textAided, Resources.textISF440List
                };
            }
        }
    }
}
