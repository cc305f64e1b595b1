/*
 * Holds the settings of an intermodulation distortion test: input level, frequency difference, a
 * flag for showing tolerance limits, a combined-screen index and a list of per-frequency limits.
 * LoadSettings and GetSettingsAsXml use the same element names, with the test name three levels
 * above the type element and doubles in the invariant XmlConvert form. Clone gives the copy its
 * own limit list, dictionaries and battery simulator list. SingleFrequencyStartLevel reports the
 * input level.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using ZenveNo.XmlTools;
using ZALNERO.HIT.HITCommon;

namespace ZALNERO.HIT.SettingsData
{
    public class TestSetupIntermodulationDistortion : TestSetup
    {
        #region fields

        private bool displayToleranceLimits = false;

        private ReferenceFrequency referenceFrequencies;

        /// <summary>
        /// Defaults are 125 for the frequency difference and 70 for the input level, which
        /// SingleFrequencyStartLevel reports.
        /// </summary>
        private int frequencyDifference = 125;
        private int inputLevel = 70;

        /// <summary>
        /// Within this class only Clone touches these two dictionaries, copying them entry by
        /// entry.
        /// </summary>
        private Dictionary<int, double> intermodulationLevels = new Dictionary<int, double>();
        private Dictionary<int, bool> selectedFrequencies = new Dictionary<int, bool>();

        private List<FrequencyLimit> frequencyLimits = new List<FrequencyLimit>();

        #endregion

        #region constructors

        /// <summary>
        /// Starts with an empty reference frequency list, an empty limit list and the fixed print
        /// template of this test type.
        /// </summary>
        public TestSetupIntermodulationDistortion(HITTestTypes type, ProtocolType protocolType) 
            :base(type, protocolType)
        {
            //set reference frequenices

            referenceFrequencies.Frequency = new List<int>();
            printTemplateID = "911af2b1-3ea3-4b1b-8f1e-0b64188b324a";
        }

        /// <summary>
        /// Appends six limits at frequencies 500, 630, 800, 1000, 1250 and 1600, each allowing 10
        /// percent THD; Level and the lower and upper limits keep their defaults, and existing
        /// entries are kept.
        /// </summary>
        private void SetupIec1983()
        {
            FrequencyLimit newFL = new FrequencyLimit();
            newFL.Frequency = 500;
            newFL.PercentTHD = 10.0d;
            frequencyLimits.Add(newFL);

            newFL = new FrequencyLimit();
            newFL.Frequency = 630;
            newFL.PercentTHD = 10.0d;
            frequencyLimits.Add(newFL);

            newFL = new FrequencyLimit();
            newFL.Frequency = 800;
            newFL.PercentTHD = 10.0d;
            frequencyLimits.Add(newFL);

            newFL = new FrequencyLimit();
            newFL.Frequency = 1000;
            newFL.PercentTHD = 10.0d;
            frequencyLimits.Add(newFL);

            newFL = new FrequencyLimit();
            newFL.Frequency = 1250;
            newFL.PercentTHD = 10.0d;
            frequencyLimits.Add(newFL);

            newFL = new FrequencyLimit();
            newFL.Frequency = 1600;
            newFL.PercentTHD = 10.0d;
            frequencyLimits.Add(newFL);
        }

        #endregion 

        #region properties

        public bool DisplayToleranceLimits
        {
            get { return displayToleranceLimits; }
            set { displayToleranceLimits = value; }
        }

        public int InputLevel
        {
            get { return inputLevel; }
            set { inputLevel = value; }
        }

        public int FrequencyDifference
        {
            get { return frequencyDifference; }
            set { frequencyDifference = value; }
        }

        public ReferenceFrequency ReferenceFrequencies 
        {
            get { return referenceFrequencies; }
            set { referenceFrequencies = value; }
        }

        public List<FrequencyLimit> FrequencyLimits
        {
            get { return frequencyLimits; } 
            set { frequencyLimits = value;} 
        }

        #endregion

        #region methods

        /// <summary>
        /// loads the test setups from xml
        /// </summary>
        public override void LoadSettings(XmlElement parent)
        {
            try
            {
                //get test name node
                base.LoadSettings(parent);
                // parent is the type element; going up through TypeSettings and Settings reaches
                // the enclosing Test element and its TestName, so when that element is absent
                // testNameNode is null and the next line throws.
                XmlNode testNameNode = parent.SelectSingleNode(@"../../../ns:TestName", XmlHelper.NsManager);
                TestName = testNameNode.InnerText;

                // test parameters, these nodes must exist
                InputLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "InputLevel").InnerText);
                FrequencyDifference = int.Parse(XmlHelper.SelectSingleNode(parent, "FrequencyDifference").InnerText);
                DisplayToleranceLimits = bool.Parse(XmlHelper.SelectSingleNode(parent, "DisplayToleranceLimits").InnerText);
                // the combined screen index is optional to be compatible with earlier versions
                try
                {
                    // A missing or unparsable index falls back to 0 through the catch below
                    // instead of failing the whole load.
                    CombinedScreenIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex").InnerText);
                }
                catch 
                {
                    CombinedScreenIndex = 0; // default value
                }

                //load limits from xml
                XmlNodeList limitNodes = XmlHelper.SelectNodes(parent, "FrequencyLimits/FrequencyLimit");

                XmlElement limitElement;
                // Each FrequencyLimit child is appended to the current list rather than replacing
                // it, and all five of its child elements must be present and parse.
                foreach (XmlNode limitNode in limitNodes)
                {
                    limitElement = (XmlElement)limitNode;

                    FrequencyLimit limit = new FrequencyLimit();
                    limit.Frequency = int.Parse(XmlHelper.SelectSingleNode(limitElement, "Frequency").InnerText);
                    // XmlConvert keeps the text culture-independent and matches the
                    // XmlConvert.ToString calls in GetSettingsAsXml, so 10.5 is written and read
                    // with a dot under any culture.
                    limit.Level = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(limitElement, "Level").InnerText);
                    limit.PercentTHD = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(limitElement, "PercentTHD").InnerText);
                    limit.LowerLimit = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(limitElement, "LowerLimit").InnerText);
                    limit.UpperLimit = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(limitElement, "UpperLimit").InnerText);


                    frequencyLimits.Add(limit);
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged; fields set before the failure keep their new values.
                throw;
            }
        }

        /// <summary>
        /// Converts the given setup object in to settings element
        /// </summary>
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag)
        {
            // LoadSettings reads this element back from three levels above the type element, so it
            // finds it only when the XML was written with includeNameTag true.
            if (includeNameTag)
            {
                XmlHelper.AddElement(parent, "TestName", TestName);
            }

            XmlElement settings = XmlHelper.AddElement(parent, "Settings");
            XmlElement typeSettings = XmlHelper.AddElement(settings, "TypeSettings");

            // Named after TestType, which lets ProtocolSetup recover the test type from the
            // element name.
            XmlElement testSetup = XmlHelper.AddElement(typeSettings, TestType.ToString());

            
                // The base class adds its common settings to the type element and returns the
                // element the test parameters are added to.
                testSetup = base.GetSettingsAsXml(testSetup,includeNameTag);


            // test parameters
            XmlHelper.AddElement(testSetup, "InputLevel", InputLevel.ToString());
            XmlHelper.AddElement(testSetup, "FrequencyDifference", FrequencyDifference.ToString());
            XmlHelper.AddElement(testSetup, "DisplayToleranceLimits", DisplayToleranceLimits.ToString().ToLower());
            // Always written, though LoadSettings tolerates its absence.
            XmlHelper.AddElement(testSetup, "CombinedScreenIndex", CombinedScreenIndex.ToString());

            // frequency limits
            XmlElement freqLimitElement = XmlHelper.AddElement(testSetup, "FrequencyLimits");
            foreach(FrequencyLimit limit in frequencyLimits)
            {
                XmlElement singleLimitElement = XmlHelper.AddElement(freqLimitElement, "FrequencyLimit");
                XmlHelper.AddElement(singleLimitElement, "Frequency", limit.Frequency.ToString());
                XmlHelper.AddElement(singleLimitElement, "Level", XmlConvert.ToString(limit.Level));
                XmlHelper.AddElement(singleLimitElement, "PercentTHD", XmlConvert.ToString(limit.PercentTHD));
                XmlHelper.AddElement(singleLimitElement, "LowerLimit", XmlConvert.ToString(limit.LowerLimit));
                XmlHelper.AddElement(singleLimitElement, "UpperLimit", XmlConvert.ToString(limit.UpperLimit));
            }
            // Returns the outer element passed in, not the type element.
            return parent;
        }

        public override object Clone()
        {
            TestSetupIntermodulationDistortion newSetup = MemberwiseClone() as TestSetupIntermodulationDistortion;

            //make deep copies
            newSetup.FrequencyLimits = new List<FrequencyLimit>();
            // MemberwiseClone leaves the copy sharing every collection, so each gets a new
            // instance filled from the original; the limit entries themselves are added as they
            // are.
            foreach (FrequencyLimit limit in this.FrequencyLimits)
            {
                newSetup.FrequencyLimits.Add(limit);
            }

            newSetup.selectedFrequencies = new Dictionary<int, bool>();
            foreach (KeyValuePair<int, bool> pair in this.selectedFrequencies)
            {
                newSetup.selectedFrequencies.Add(pair.Key, pair.Value);
            }

            newSetup.intermodulationLevels = new Dictionary<int, double>();
            foreach (KeyValuePair<int, double> pair in this.intermodulationLevels)
            {
                newSetup.intermodulationLevels.Add(pair.Key, pair.Value);
            }

            //battery simulator as deep copy
            newSetup.BatterySimulator = new System.Collections.ArrayList();
            // Rebuilt the same way, so adding or removing simulator types on the copy leaves the
            // original list untouched.
            foreach (BatterySimulatorType type in this.BatterySimulator)
            {
                newSetup.BatterySimulator.Add(type);
            }
            return newSetup;
        }

        /// <summary>
        /// Override SingleFrequencyStartLevel with Input Level for Save Listener dialog.
        /// </summary>
        public override int SingleFrequencyStartLevel
        {
            get
            {
                // With the default input level this reports 70.
                return this.inputLevel;
            }
        }

        #endregion

    }
}
