using ZALNERO.AUD.AUDTestUIPrint.Properties;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// The word recognition table: a PTA line, the column headers and one row of seven cells per
    /// test (transducer, WR, intensity, masking, score, aided, word list).
    /// </summary>
    public class SpeechTableWR : SpeechTableBase
    {
        /// <summary>
        /// Normal shows the transducers in words, US in their short forms.
        /// </summary>
        public enum DisplayMode
        {
            Normal,
            US
        }

        public DisplayMode CurrentDisplayMode { get; set; }

        public void SetMode(DisplayMode mode)
        {
            CurrentDisplayMode = mode;
        }

        protected override string[] Lines
        {
            get { return new[] { PTA }; }
        }

        protected override string[] ColumnHeaders
        {
            get
            {
                return new[]
                {
                    Resources.textTransducer, Resources.textWR, Resources.textIntensity, Resources.textMasking,
                    Resources.textScore, Resources.textAided, Resources.textISF440List
                };
            }
        }
    }
}
