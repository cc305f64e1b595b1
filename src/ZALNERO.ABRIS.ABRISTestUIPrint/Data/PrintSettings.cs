using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.ABRIS.ABRISTestUIPrint.Data
{
    /// <summary>
    /// The settings an ABRIS print element keeps in its template (XML-serialized): the ear, the
    /// view, the summary's rows, rotation, border and font.
    /// </summary>
    public class PrintSettings
    {
        private bool showStimulusType = true;
        private bool showIntensity = true;
        private bool showNoise = true;
        private bool showTransducer = true;
        private bool showTime = true;
        private bool showElectrodes = true;
        private bool showGraphView = true;

        public PrintSettings()
        {
        }

        public EarSide EarSide { get; set; }

        public int Rotation { get; set; }

        public bool Border { get; set; }

        public string Font { get; set; }

        /// <summary>
        /// The result's graph (true) or its progress bars only (false).
        /// </summary>
        public bool ShowGraphView
        {
            get { return showGraphView; }
            set { showGraphView = value; }
        }

        public bool ShowStimulusType
        {
            get { return showStimulusType; }
            set { showStimulusType = value; }
        }

        public bool ShowIntensity
        {
            get { return showIntensity; }
            set { showIntensity = value; }
        }

        public bool ShowNoise
        {
            get { return showNoise; }
            set { showNoise = value; }
        }

        public bool ShowTransducer
        {
            get { return showTransducer; }
            set { showTransducer = value; }
        }

        public bool ShowTime
        {
            get { return showTime; }
            set { showTime = value; }
        }

        public bool ShowElectrodes
        {
            get { return showElectrodes; }
            set { showElectrodes = value; }
        }
    }
}
