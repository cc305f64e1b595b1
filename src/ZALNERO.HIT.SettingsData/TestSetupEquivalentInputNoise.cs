/*
 * Holds the settings of an equivalent-input-noise test and moves them to and from XML. The
 * constructor sets defaults, and the properties expose plain fields. LoadSettings fills the fields
 * from a type-settings element after the base class has read its share. GetSettingsAsXml writes
 * the same elements back in the shape LoadSettings reads, so a saved setup reloads with the values
 * it was saved with. Tolerance limits are kept as two frequency-to-limit maps, input levels as an
 * untyped list of ints, and reference frequencies as a type plus a list. Clone returns a copy
 * whose collections are separate from this setup's.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;

using ZALNERO.HIT.HITCommon;
using ZenveNo.XmlTools;
using System.Collections;

namespace ZALNERO.HIT.SettingsData
{
    /// <summary>
    /// Uses the common test fields inherited from TestSetup (test name, sweep delay, stimulus type,
    /// recording method, smoothing index, battery simulator list) and adds the fields of the noise
    /// test.
    /// </summary>
    public class TestSetupEquivalentInputNoise : TestSetup
    {
        #region fields

        /// <summary>
        /// The default sweep runs from 100 to 10000. LoadSettings overwrites both ends from
        /// StartFrequency and StopFrequency.
        /// </summary>
        private int startFreq = 100;
        private int stopFreq = 10000;
        /// <summary>
        /// The offsets and the step are held as whole numbers. LoadSettings truncates the decimal
        /// text it reads, so "12.7" becomes 12 and "-3.9" becomes -3.
        /// </summary>
        private int frequencyOffsetNegative;
        private int frequencyOffsetPositive;
        private int frequencyOffsetStep;
        /// <summary>
        /// Saved and loaded under the element name MeasurementTime, not PauseTime.
        /// </summary>
        private int pauseTime = 1;
        private bool displayToleranceLimits;
        private bool showLowerLimitLine = true;
        private bool showUpperLimitLine = true;
        /// <summary>
        /// The constructor gives this the type ReferenceFrequency and the single frequency 1000.
        /// Its list is replaced on load only when TestType is not Undefined.
        /// </summary>
        private ReferenceFrequency referenceFrequencies;
        private string soundFileName = "";
        /// <summary>
        /// On load, any DisplayType text other than the name Curve maps to Figure.
        /// </summary>
        private EquivalentInputNoiseDisplay displayType = EquivalentInputNoiseDisplay.Figure;
        /// <summary>
        /// Keyed by frequency, so each frequency has at most one upper and one lower limit. A
        /// duplicate Frequency in the XML makes Dictionary.Add throw ArgumentException during load.
        /// </summary>
        private Dictionary<int,double> upperLimits = new Dictionary<int,double>();
        private Dictionary<int,double> lowerLimits = new Dictionary<int,double>();
        /// <summary>
        /// Holds boxed ints and starts with the single level 60. Saving unboxes each entry as int,
        /// so any other kind of object stored through the setter makes saving throw
        /// InvalidCastException.
        /// </summary>
        private ArrayList inputLevel = new ArrayList();

        #endregion

        public TestSetupEquivalentInputNoise(HITTestTypes type, ProtocolType protocolType): base(type, protocolType)
        {
            // Constructor defaults are third-octave recording, input level 60, reference frequency
            // 1000, red for both channels and a fixed print template id.
            this.recordingMethod = RecordingMethod.Octave_1_3;
            this.inputLevel.Add(60);
            this.referenceFrequencies.Frequency = new List<int>();
            this.referenceFrequencies.RefType = ReferenceFrequencyType.ReferenceFrequency;
            this.referenceFrequencies.Frequency.Add(1000);
            this.ColorLeft = Color.Red.ToArgb();
            this.ColorRight = Color.Red.ToArgb();
            this.printTemplateID = "ace29aa6-56dd-4c27-bfcf-00f69ff5e861";
        }

        #region properties

        /// <summary>
        /// Returns the live list, not a copy, so a caller that adds to it changes this setup
        /// directly.
        /// </summary>
        public ArrayList InputLevel
        {
            get { return this.inputLevel; }
            set { this.inputLevel = value; }
        }

        public int StartFreq
        {
            get { return this.startFreq; }
            set { this.startFreq = value; }
        }

        public int StopFreq
        {
            get { return this.stopFreq; }
            set { this.stopFreq = value; }
        }

        public bool DisplayToleranceLimits
        {
            get { return this.displayToleranceLimits; }
            set { this.displayToleranceLimits = value; }
        }

        public ReferenceFrequency ReferenceFrequencies
        {
            get { return this.referenceFrequencies; }
            set { this.referenceFrequencies = value; }
        }

        public Dictionary<int, double> UpperLimits
        {
            get { return this.upperLimits; }
            set { this.upperLimits = value; }
        }

        public Dictionary<int, double> LowerLimits
        {
            get { return this.lowerLimits; }
            set { this.lowerLimits = value; }
        }

        public bool ShowLowerLimitLine
        {
            get { return this.showLowerLimitLine; }
            set { this.showLowerLimitLine = value; }
        }

        public bool ShowUpperLimitLine
        {
            get { return this.showUpperLimitLine; }
            set { this.showUpperLimitLine = value; }
        }

        public int FrequencyOffsetNegative
        {
            get { return this.frequencyOffsetNegative; }
            set { this.frequencyOffsetNegative = value; }
        }
        
        public int FrequencyOffsetPositive
        {
            get { return this.frequencyOffsetPositive; }
            set { this.frequencyOffsetPositive = value; }
        }
        
        public int FrequencyOffsetStep
        {
            get { return this.frequencyOffsetStep; }
            set { this.frequencyOffsetStep = value; }
        }

        public int PauseTime
        {
            get { return this.pauseTime; }
            set { this.pauseTime = value; }
        }
        
        public EquivalentInputNoiseDisplay DisplayType
        {
            get { return this.displayType; }
            set { this.displayType = value; }
        }

        /// <summary>
        /// Always true for this test type, whatever the other settings are.
        /// </summary>
        public override bool CombinedScreenModeEnabled
        {
            get { return true; }
        }

        public override string SoundFileName
        {
            get { return this.soundFileName; }
            set { this.soundFileName = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Expects parent to be the element named after the test type. Any parse or lookup failure
        /// leaves the method with the exception unchanged, and fields already assigned keep their
        /// new values.
        /// </summary>
        public override void LoadSettings(XmlElement parent)
        {
            try
            {
                // The base class reads its own fields first. Values assigned below then win for
                // any property that both set.
                base.LoadSettings(parent);

                // Walks up from parent through TypeSettings and then Settings to the element
                // holding TestName. This mirrors the nesting that GetSettingsAsXml builds.
                XmlNode node = XmlHelper.SelectSingleNode(parent, "../../../TestName");
                this.TestName = node.InnerText;
                // Continuous falls back to "false" when absent. The other elements are read
                // without any fallback.
                this.Continuous = XmlConvert.ToBoolean(XmlHelper.ReadValue(parent, "Continuous", "false").ToString());
                this.SweepDelay = int.Parse(XmlHelper.SelectSingleNode(parent, "SweepDelay").InnerText);
                // Enum.Parse needs a defined member name and throws ArgumentException on any other
                // text.
                this.StimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), XmlHelper.SelectSingleNode(parent, "StimulusType").InnerText);
                this.CombinedScreenIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex").InnerText);
                this.PauseTime = int.Parse(XmlHelper.SelectSingleNode(parent, "MeasurementTime").InnerText);
                this.StartFreq = int.Parse((XmlHelper.SelectSingleNode(parent, "StartFrequency")).InnerText);
                this.StopFreq = int.Parse((XmlHelper.SelectSingleNode(parent, "StopFrequency")).InnerText);
                this.RecordingMethod = (RecordingMethod)Enum.Parse(typeof(RecordingMethod), XmlHelper.SelectSingleNode(parent, "RecordingMethod").InnerText);                
                this.SmoothingIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "SmoothingIndex").InnerText);
                this.soundFileName = XmlHelper.SelectSingleNode(parent, "StimulusSoundFileName").InnerText;
                
                // Any child element of InputLevel counts, whatever its name. Saving writes them as
                // Level, and document order becomes list order.
                XmlNodeList xmlInputLevelList = XmlHelper.SelectNodes(parent, "InputLevel/*");
                // Cleared first, so a load replaces the constructor's 60 or an earlier load's
                // levels instead of appending to them.
                this.inputLevel.Clear();
                foreach (XmlNode iLevel in xmlInputLevelList)
                {
                    this.inputLevel.Add((int.Parse(iLevel.InnerText)));
                }   

                // bool.Parse ignores case, so both "true" and "True" are accepted here.
                this.displayToleranceLimits = bool.Parse(XmlHelper.SelectSingleNode(parent, "DisplayToleranceLimits").InnerText);

                //Загрузка нижней границы.
                XmlElement lowerLimit = (XmlElement)XmlHelper.SelectSingleNode(parent, "FrequencyLowerLimit");
                XmlNodeList params_ = XmlHelper.SelectNodes(lowerLimit, "FrequencyLimit");

                // Cleared before refilling, so limits from an earlier load do not survive.
                this.lowerLimits.Clear();

                foreach (XmlElement el in params_)
                {
                    // Example: Frequency 1000 with Limit 25.5 adds key 1000 with value 25.5.
                    // XmlConvert parses the dot-decimal text the same way under any culture,
                    // matching how it is written.
                    this.lowerLimits.Add(
                        int.Parse((XmlHelper.SelectSingleNode(el, "Frequency")).InnerText),
                        XmlConvert.ToDouble((XmlHelper.SelectSingleNode(el, "Limit")).InnerText));
                }

                //Загрузка верхней границы.
                XmlElement upperLimit = (XmlElement)XmlHelper.SelectSingleNode(parent, "FrequencyUpperLimit");
                params_ = XmlHelper.SelectNodes(upperLimit, "FrequencyLimit");

                this.upperLimits.Clear();

                foreach (XmlElement el in params_)
                {
                    this.upperLimits.Add(
                        int.Parse((XmlHelper.SelectSingleNode(el, "Frequency")).InnerText),
                        XmlConvert.ToDouble((XmlHelper.SelectSingleNode(el, "Limit")).InnerText));
                }

                // Read as a double and then cast, so a stored "250" gives 250 and a stored "250.9"
                // gives 250.
                this.frequencyOffsetNegative = (int)XmlConvert.ToDouble(XmlHelper.SelectSingleNode(parent, "NegativeFrequencyOffset").InnerText);
                this.frequencyOffsetPositive = (int)XmlConvert.ToDouble(XmlHelper.SelectSingleNode(parent, "PositiveFrequencyOffset").InnerText);
                this.frequencyOffsetStep = (int)XmlConvert.ToDouble(XmlHelper.SelectSingleNode(parent, "FrequencyOffsetStep").InnerText);

                this.showLowerLimitLine = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowLowerLimitLine").InnerText);
                this.showUpperLimitLine = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowUpperLimitLine").InnerText);
              
                // Same condition as on save, so a setup with an Undefined test type neither reads
                // nor writes reference frequencies and keeps the constructor's 1000.
                if (TestType != HITTestTypes.Undefined)
                {
                    this.referenceFrequencies.RefType = (HITCommon.ReferenceFrequencyType)Enum.Parse(typeof(HITCommon.ReferenceFrequencyType), XmlHelper.SelectSingleNode(parent, "ReferenceFrequencyType").InnerText);

                    XmlElement frequencies = (XmlElement)XmlHelper.SelectSingleNode(parent, "ReferenceFrequency");
                    XmlNodeList list = XmlHelper.SelectNodes(frequencies, "Frequency");
                    // The property returns a holder whose Frequency list is the stored one, so the
                    // Clear and Add calls change this setup's list.
                    this.ReferenceFrequencies.Frequency.Clear();

                    foreach (XmlNode node2 in list)
                    {
                        this.ReferenceFrequencies.Frequency.Add(int.Parse(node2.InnerText));
                    }
                }

                // Example: "Curve" selects Curve, while "Figure", an empty text or any unknown
                // name selects Figure.
                string disType = XmlHelper.SelectSingleNode(parent, "DisplayType").InnerText;

                if (disType == EquivalentInputNoiseDisplay.Curve.ToString())
                {
                    this.displayType = EquivalentInputNoiseDisplay.Curve;
                }
                else
                {
                    this.displayType = EquivalentInputNoiseDisplay.Figure;
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds Settings/TypeSettings/element-named-after-TestType under parent, with an optional
        /// TestName beside Settings. It lets the base write into that innermost element and then
        /// appends this test's fields there. It returns parent, not the innermost element.
        /// </summary>
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag)
        {
            if (includeNameTag)
            {
                XmlHelper.AddElement(parent, "TestName", this.TestName);
            }

            XmlElement toPars = XmlHelper.AddElement(parent, "Settings");
            XmlElement TypeSettings = XmlHelper.AddElement(toPars, "TypeSettings");

            XmlElement settings = XmlHelper.AddElement(TypeSettings, this.TestType.ToString());
            // Later elements go into whatever element the base returns.
            settings = base.GetSettingsAsXml(settings, includeNameTag);
            
            // Lowercased because LoadSettings reads Continuous with XmlConvert.ToBoolean, which
            // accepts "true" but not the "True" that bool.ToString produces.
            XmlHelper.AddElement(settings, "Continuous", this.Continuous.ToString().ToLower());
            XmlHelper.AddElement(settings, "SweepDelay", this.SweepDelay.ToString());
            XmlHelper.AddElement(settings, "StimulusType", this.StimulusType.ToString());
            XmlHelper.AddElement(settings, "CombinedScreenIndex", this.CombinedScreenIndex.ToString());
            XmlHelper.AddElement(settings, "MeasurementTime", this.PauseTime.ToString());
            XmlHelper.AddElement(settings, "StartFrequency", this.StartFreq.ToString());
            XmlHelper.AddElement(settings, "StopFrequency", this.StopFreq.ToString());
            XmlHelper.AddElement(settings, "RecordingMethod", this.RecordingMethod.ToString());
            XmlHelper.AddElement(settings, "SmoothingIndex", this.SmoothingIndex.ToString());
            XmlHelper.AddElement(settings, "StimulusSoundFileName", this.SoundFileName.ToString());

            XmlElement xmlInputLevel = XmlHelper.AddElement(settings, "InputLevel");
            // Each entry is unboxed as int here.
            foreach (int item in this.inputLevel)
            {
                XmlHelper.AddElement(xmlInputLevel, "Level", item.ToString());
            }

            XmlHelper.AddElement(settings, "DisplayToleranceLimits", this.displayToleranceLimits.ToString().ToLower());

            //Запись нижней частотной границы.
            XmlElement xmlLowerLimits = XmlHelper.AddElement(settings, "FrequencyLowerLimit");
            // Each pair becomes a FrequencyLimit element with Frequency and Limit children, which
            // is the shape LoadSettings reads back.
            foreach (KeyValuePair<int, double> item in this.lowerLimits)
            {
                XmlElement xmlLowerLimit = XmlHelper.AddElement(xmlLowerLimits, "FrequencyLimit");
                XmlHelper.AddElement(xmlLowerLimit, "Frequency", item.Key.ToString());
                // XmlConvert writes the value culture-independently, for example 25.5 always with
                // a dot.
                XmlHelper.AddElement(xmlLowerLimit, "Limit", XmlConvert.ToString(item.Value));
            }

            //Запись верхней частотной границы.
            XmlElement xmlUpperLimits = XmlHelper.AddElement(settings, "FrequencyUpperLimit");
            foreach (KeyValuePair<int, double> item in this.upperLimits)
            {
                XmlElement xmlUpperLimit = XmlHelper.AddElement(xmlUpperLimits, "FrequencyLimit");
                XmlHelper.AddElement(xmlUpperLimit, "Frequency", item.Key.ToString());
                XmlHelper.AddElement(xmlUpperLimit, "Limit", XmlConvert.ToString(item.Value));
            }

            XmlHelper.AddElement(settings, "NegativeFrequencyOffset", XmlConvert.ToString(this.frequencyOffsetNegative));
            XmlHelper.AddElement(settings, "PositiveFrequencyOffset", XmlConvert.ToString(this.frequencyOffsetPositive));
            XmlHelper.AddElement(settings, "FrequencyOffsetStep", XmlConvert.ToString(this.frequencyOffsetStep));
            XmlHelper.AddElement(settings, "ShowLowerLimitLine", this.showLowerLimitLine.ToString().ToLower());
            XmlHelper.AddElement(settings, "ShowUpperLimitLine", this.showUpperLimitLine.ToString().ToLower());

            if (this.TestType != HITTestTypes.Undefined)
            {
                XmlHelper.AddElement(settings, "ReferenceFrequencyType", this.ReferenceFrequencies.RefType.ToString());

                XmlElement frequencies = XmlHelper.AddElement(settings, "ReferenceFrequency");
                foreach (int frequency in this.ReferenceFrequencies.Frequency)
                {
                    XmlHelper.AddElement(frequencies, "Frequency", frequency.ToString());
                }
            }
            XmlHelper.AddElement(settings, "DisplayType", this.displayType.ToString());

            // The caller gets its own element back with the new subtree appended.
            return parent;
        }

        /// <summary>
        /// MemberwiseClone copies every field. Value fields then stand as they are, while the
        /// collection fields would still be shared, so each one is replaced below.
        /// </summary>
        public override object Clone()
        {
            // inputLevel is rebuilt below, so the copy and the original do not share the same input
            // level list.
            TestSetupEquivalentInputNoise that = this.MemberwiseClone() as TestSetupEquivalentInputNoise;

            // A fresh holder with its own list of the same frequencies, so editing the copy's
            // reference frequencies leaves this setup's list untouched.
            ReferenceFrequency copyFrequencies;
            copyFrequencies = new ReferenceFrequency();

            copyFrequencies.RefType = this.ReferenceFrequencies.RefType;
            copyFrequencies.Frequency = new List<int>();
            foreach (int frequency in this.ReferenceFrequencies.Frequency)
            {
                copyFrequencies.Frequency.Add(frequency);
            }
            that.ReferenceFrequencies = copyFrequencies; 
             
            // New dictionaries are filled entry by entry, so limits added or removed on the copy
            // do not affect the original.
            that.UpperLimits = new Dictionary<int, double>();
            foreach (KeyValuePair<int, double> item in this.UpperLimits)
            {
                that.UpperLimits.Add(item.Key, item.Value);
            }
            that.LowerLimits = new Dictionary<int, double>();
            foreach (KeyValuePair<int, double> item in this.LowerLimits)
            {
                that.LowerLimits.Add(item.Key, item.Value);
            }
            that.inputLevel = new ArrayList(this.inputLevel);
            // BatterySimulator comes from the base class. It is rebuilt so the copy has its own
            // list holding the same items.
            that.BatterySimulator = new ArrayList();
            foreach (BatterySimulatorType item in this.BatterySimulator)
            {
                that.BatterySimulator.Add(item);
            }
            
            return that;
        }

        /// <summary>
        /// Fixed at 70 for this test type, regardless of the other settings.
        /// </summary>
        public override int SingleFrequencyStartLevel
        {
            get { return 70; }
        }

        #endregion
    }
}
