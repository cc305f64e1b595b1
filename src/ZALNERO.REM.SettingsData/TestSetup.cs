using System;
using System.ComponentModel;
using System.Xml;
using REMCommon;

namespace ZALNERO.REM.SettingsData
{
    /// <summary>
    /// Base of the REM test setups: the shared stimulus, display and run options. Each test type
    /// writes and reads its own XML form (Settings/TypeSettings/&lt;TestType&gt;) and raises
    /// PropertyChanged where its setters check for a real change.
    /// </summary>
    public abstract class TestSetup : ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// The general settings every setup takes its defaults from (sweep resolution, overlays).
        /// </summary>
        protected static GeneralSettings generalSettings = GeneralSettings.Instance;

        protected REMTestType testType;
        protected RecordingMethod recordingMethod;
        protected StimulusType stimulusType = StimulusType.PureTone;
        protected string printTemplateID = "";
        protected bool viewAsGain;
        protected bool showSpeechBanana;
        protected FMMode fmMode = FMMode.Disabled;
        protected int colorLeft;
        protected int colorRight;

        private string testName = "";
        private bool continuous;
        private int preconditioning;
        private int sweepDelay;
        private int smoothingIndex;
        private int combinedScreenIndex;
        private int measurementTime = 5;
        private bool temporary;
        private bool readonlyTest;

        /// <summary>
        /// The chart ranges start at the defaults of the test type (response and gain at those of
        /// the response and gain groups); stored protocols may override them.
        /// </summary>
        protected TestSetup(REMTestType type)
        {
            testType = type;
            MinimumChartIntensity = (int)YaxisDefines.DefaultMinValue(type);
            MaximumChartIntensity = (int)YaxisDefines.DefaultMaxValue(type);
            MinimumResponseChartIntensity = (int)YaxisDefines.DefaultMinValue(MeasurementGroup.Response);
            MaximumResponseChartIntensity = (int)YaxisDefines.DefaultMaxValue(MeasurementGroup.Response);
            MinimumGainChartIntensity = (int)YaxisDefines.DefaultMinValue(MeasurementGroup.Gain);
            MaximumGainChartIntensity = (int)YaxisDefines.DefaultMaxValue(MeasurementGroup.Gain);
            MinimumChartFrequency = 100;
            MaximumChartFrequency = 10000;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public REMTestType TestType
        {
            get { return testType; }
        }

        /// <summary>
        /// The name the protocol lists show.
        /// </summary>
        public string TestName
        {
            get { return testName; }
            set { testName = value; }
        }

        public virtual int ColorLeft
        {
            get { return colorLeft; }
            set { colorLeft = value; }
        }

        public virtual int ColorRight
        {
            get { return colorRight; }
            set { colorRight = value; }
        }

        public virtual bool Continuous
        {
            get { return continuous; }
            set { continuous = value; }
        }

        public int Preconditioning
        {
            get { return preconditioning; }
            set { preconditioning = value; }
        }

        public virtual StimulusType StimulusType
        {
            get { return stimulusType; }
            set { stimulusType = value; }
        }

        public int SweepDelay
        {
            get { return sweepDelay; }
            set { sweepDelay = value; }
        }

        public int SmoothingIndex
        {
            get { return smoothingIndex; }
            set { smoothingIndex = value; }
        }

        public virtual RecordingMethod RecordingMethod
        {
            get { return recordingMethod; }
            set { recordingMethod = value; }
        }

        /// <summary>
        /// Whether the curves are shown as gain rather than as response.
        /// </summary>
        public virtual bool ViewAsGain
        {
            get { return viewAsGain; }
            set { viewAsGain = value; }
        }

        public bool ShowSpeechBanana
        {
            get { return showSpeechBanana; }
            set { showSpeechBanana = value; }
        }

        public FMMode FMMode
        {
            get { return fmMode; }
            set { fmMode = value; }
        }

        public int CombinedScreenIndex
        {
            get { return combinedScreenIndex; }
            set { combinedScreenIndex = value; }
        }

        /// <summary>
        /// Measurement time in seconds.
        /// </summary>
        public int MeasurementTime
        {
            get { return measurementTime; }
            set { measurementTime = value; }
        }

        public int MinimumChartIntensity { get; set; }

        public int MaximumChartIntensity { get; set; }

        public int MinimumResponseChartIntensity { get; set; }

        public int MaximumResponseChartIntensity { get; set; }

        public int MinimumGainChartIntensity { get; set; }

        public int MaximumGainChartIntensity { get; set; }

        public int MinimumChartFrequency { get; set; }

        public int MaximumChartFrequency { get; set; }

        /// <summary>
        /// Set when a protocol written before ViewAsGain existed is loaded.
        /// </summary>
        public bool OldProtocol { get; set; }

        /// <summary>
        /// True while the setup holds changes not saved to its protocol.
        /// </summary>
        public bool TemporaryMode
        {
            get { return temporary; }
            set { temporary = value; }
        }

        public bool Readonly
        {
            get { return readonlyTest; }
            set { readonlyTest = value; }
        }

        public virtual string SoundFileName
        {
            get { return null; }
            set { }
        }

        public virtual string MediaPath
        {
            get { return null; }
            set { }
        }

        public virtual bool AllowCombinedScreenMode
        {
            get { return true; }
        }

        /// <summary>
        /// Reads the setup from its type element (Settings/TypeSettings/&lt;TestType&gt;); the test
        /// name is read three levels up.
        /// </summary>
        public abstract void LoadSettings(XmlElement parent, bool isImport);

        /// <summary>
        /// Writes TestName (when asked), Settings/TypeSettings/&lt;TestType&gt; under parent and
        /// returns parent.
        /// </summary>
        public abstract XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool isExport);

        /// <summary>
        /// A copy that raises its own change events.
        /// </summary>
        public virtual object Clone()
        {
            TestSetup copy = (TestSetup)MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }

        /// <summary>
        /// A copy of this setup for another test type (for example the insertion gain taken from
        /// the response of a combined test).
        /// </summary>
        public object Clone(REMTestType type)
        {
            TestSetup copy = (TestSetup)Clone();
            copy.testType = type;
            return copy;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
