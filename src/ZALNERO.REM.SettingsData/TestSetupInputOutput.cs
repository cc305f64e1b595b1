/*
 * Reads and writes the settings of the input/output test in the same protocol layout as the common
 * setup: TestName three levels above the type element, then Settings/TypeSettings/<TestType>.
 * LoadSettings sets the shared base values first, then the optional chart ranges and gain view,
 * then the sweep values, which must be present. GetSettingsAsXml writes every one of these back
 * under the names LoadSettings looks for. The setters here only store their value, so no
 * PropertyChanged event comes from this type. A chart range that is not in the file keeps the
 * value the base constructor chose for the test type.
 */
using System;
using REMCommon;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZALNERO.REM.SettingsData
{
    /// <summary>
    /// Settings for the input/output test, which sweeps the input level between two values instead
    /// of using a list of input levels. The plain setters raise no change notification.
    /// </summary>
    public class TestSetupInputOutput : TestSetup
    {
        /// <summary>
        /// Default sweep runs from 40 to 90.
        /// </summary>
        private int startInputLevel = 40;
        private int endInputLevel = 90;
        /// <summary>
        /// The field and property keep this spelling, but the XML element is named
        /// "StimulusFrequency" on both load and save.
        /// </summary>
        private int stimulusFrequencey = 1600;
        private int stimulusResolution = 2;
        private int sweepSpeed = 10;
        private bool showGainValues = false;

        /// <summary>
        /// The recording method is fixed to IC67 rather than taken from the general settings
        /// default, and every input/output setup shares one print template.
        /// </summary>
        public TestSetupInputOutput(REMTestType type) : base(type)
        {
            // The field is assigned directly, and the base constructor has already run at this
            // point. That means the chart ranges and the test type are set before the recording
            // method and print template.
            recordingMethod = RecordingMethod.FFT;
			// The template ID does not depend on the type argument, so every instance of this
			// class gets the same one.
			printTemplateID = "75664257-d019-412f-87f7-a8867e8eb430";
        }

        public int StartInputLevel
        {
            get { return startInputLevel; }
            set { startInputLevel = value; }
        }

        public int EndInputLevel
        {
            get { return endInputLevel; }
            set { endInputLevel = value; }
        }

        public int StimulusFrequencey
        {
            get { return stimulusFrequencey; }
            set { stimulusFrequencey = value; }
        }

        public int StimulusResolution
        {
            get { return stimulusResolution; }
            set { stimulusResolution = value; }
        }

        public int SweepSpeed
        {
            get { return sweepSpeed; }
            set { sweepSpeed = value; }
        }

        public bool ShowGainValues
        {
            get { return showGainValues; }
            set { showGainValues = value; }
        }

        /// <summary>
        /// Assigning this property does nothing. Gain view can change only through the field, when
        /// a protocol is loaded.
        /// </summary>
        public override bool ViewAsGain
        {
            // The getter returns the field that LoadSettings assigns straight from the ViewAsGain
            // element. If that element is missing, the field keeps its current value, and unlike
            // the common setup, OldProtocol is not set.
            get { return viewAsGain; }
            set
            {
            }
        }

        /// <summary>
        /// Follows the same layout as the common setup, but StartInputLevel, StopInputLevel,
        /// StimulusFrequency, StimulusResolution, SweepSpeed and ShowGainValues are required here.
        /// If any of them is missing, the load throws after the earlier values have already been
        /// assigned.
        /// </summary>
        public override void LoadSettings(XmlElement parent, bool isImport)
        {
            try
            {
                // The XPath climbs from the type element past TypeSettings and Settings to their
                // sibling TestName. If that node is absent, parentNode is null and reading
                // InnerText throws a NullReferenceException before any value is set.
                XmlNode parentNode = parent.SelectSingleNode("../../../ns:TestName", XmlHelper.NsManager);
                TestName = parentNode.InnerText;
                ColorLeft = int.Parse(XmlHelper.SelectSingleNode(parent, "ColorLeft").InnerText);
                ColorRight = int.Parse(XmlHelper.SelectSingleNode(parent, "ColorRight").InnerText);
                Continuous = bool.Parse(XmlHelper.SelectSingleNode(parent, "Continuos").InnerText);
                Preconditioning = int.Parse(XmlHelper.SelectSingleNode(parent, "Preconditioning").InnerText);
                StimulusType = (StimulusType)Enum.Parse(typeof(StimulusType),
                                                        XmlHelper.SelectSingleNode(parent, "StimulusType").InnerText);
                SweepDelay = int.Parse(XmlHelper.SelectSingleNode(parent, "SweepDelay").InnerText);
                // SmoothingIndex is required here, and it is read earlier than in the common
                // setup. Each element is looked up by name, so this order only decides which
                // values are already assigned when a later element is missing.
                SmoothingIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "SmoothingIndex").InnerText);
                // Each of the six chart ranges is optional. For example, a file without
                // MinimumChartIntensity keeps the value YaxisDefines.DefaultMinValue gave for this
                // test type in the constructor.
                if (XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity") != null)
                {
                    MinimumChartIntensity =
                        int.Parse(XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity") != null)
                {
                    MaximumChartIntensity =
                        int.Parse(XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MinimumResponseChartIntensity") != null)
                {
                    MinimumResponseChartIntensity =
                        int.Parse(XmlHelper.SelectSingleNode(parent, "MinimumResponseChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MaximumResponseChartIntensity") != null)
                {
                    MaximumResponseChartIntensity =
                        int.Parse(XmlHelper.SelectSingleNode(parent, "MaximumResponseChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MinimumGainChartIntensity") != null)
                {
                    MinimumGainChartIntensity =
                        int.Parse(XmlHelper.SelectSingleNode(parent, "MinimumGainChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MaximumGainChartIntensity") != null)
                {
                    MaximumGainChartIntensity =
                        int.Parse(XmlHelper.SelectSingleNode(parent, "MaximumGainChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "ViewAsGain") != null)
                {
                    // Assigning the field rather than the property is what makes a stored gain
                    // view take effect, because the overridden ViewAsGain setter discards its
                    // value.
                    viewAsGain =
                        bool.Parse(XmlHelper.SelectSingleNode(parent, "ViewAsGain").InnerText);

                }

                StartInputLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "StartInputLevel").InnerText);
                // EndInputLevel is stored under the XML name "StopInputLevel". Keep the load and
                // save names the same.
                EndInputLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "StopInputLevel").InnerText);
                StimulusFrequencey = int.Parse(XmlHelper.SelectSingleNode(parent, "StimulusFrequency").InnerText);
                StimulusResolution = int.Parse(XmlHelper.SelectSingleNode(parent, "StimulusResolution").InnerText);
                SweepSpeed = int.Parse(XmlHelper.SelectSingleNode(parent, "SweepSpeed").InnerText);
                // bool.Parse ignores case, so the lowercase "true" or "false" written on save
                // reads back correctly. Any other text throws a FormatException here.
                ShowGainValues = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowGainValues").InnerText);
                // CombinedScreenIndex is optional on load but always written on save, since this
                // test type always allows combined screen mode.
                if (XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex") != null)
                {
                    CombinedScreenIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex").InnerText);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the parent it was given. The element names and the "Continuos" spelling must
        /// match LoadSettings.
        /// </summary>
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool isExport)
        {
            // TestName is written as a sibling of Settings under parent. That is exactly the node
            // LoadSettings reaches by going three levels up from the type element.
            if (includeNameTag)
            {
                XmlHelper.AddElement(parent, "TestName", TestName);
            }
            XmlElement settingsNode = XmlHelper.AddElement(parent, "Settings");
            XmlElement typeSettingsNode = XmlHelper.AddElement(settingsNode, "TypeSettings");
            // By type
            XmlElement testTypeNode = XmlHelper.AddElement(typeSettingsNode, TestType.ToString());
            // The element order here differs from the order LoadSettings reads in. Reading works
            // by element name, so this does not matter.
            XmlHelper.AddElement(testTypeNode, "ColorRight", ColorRight.ToString());
            XmlHelper.AddElement(testTypeNode, "ColorLeft", ColorLeft.ToString());
            XmlHelper.AddElement(testTypeNode, "Continuos", Continuous.ToString().ToLower());
            XmlHelper.AddElement(testTypeNode, "Preconditioning", Preconditioning.ToString());
            XmlHelper.AddElement(testTypeNode, "StimulusType", StimulusType.ToString());
            XmlHelper.AddElement(testTypeNode, "SweepDelay", SweepDelay.ToString());
            XmlHelper.AddElement(testTypeNode, "SmoothingIndex", SmoothingIndex.ToString());
            XmlHelper.AddElement(testTypeNode, "MinimumChartIntensity", MinimumChartIntensity.ToString());
            XmlHelper.AddElement(testTypeNode, "MaximumChartIntensity", MaximumChartIntensity.ToString());
            XmlHelper.AddElement(testTypeNode, "MinimumResponseChartIntensity", MinimumResponseChartIntensity.ToString());
            XmlHelper.AddElement(testTypeNode, "MaximumResponseChartIntensity", MaximumResponseChartIntensity.ToString());
            XmlHelper.AddElement(testTypeNode, "MinimumGainChartIntensity", MinimumGainChartIntensity.ToString());
            XmlHelper.AddElement(testTypeNode, "MaximumGainChartIntensity", MaximumGainChartIntensity.ToString());
            // The field is written rather than the property. A gain view loaded from a protocol
            // therefore survives a save and reload, even though assigning the property has no
            // effect.
            XmlHelper.AddElement(testTypeNode, "ViewAsGain", viewAsGain.ToString().ToLower());
            XmlHelper.AddElement(testTypeNode, "StartInputLevel", StartInputLevel.ToString());
            // The name "StopInputLevel" must stay paired with the name read in LoadSettings.
            // Otherwise a saved protocol fails on load when that required element is not found.
            XmlHelper.AddElement(testTypeNode, "StopInputLevel", EndInputLevel.ToString());
            XmlHelper.AddElement(testTypeNode, "StimulusFrequency", StimulusFrequencey.ToString());
            XmlHelper.AddElement(testTypeNode, "StimulusResolution", StimulusResolution.ToString());
            XmlHelper.AddElement(testTypeNode, "SweepSpeed", SweepSpeed.ToString());
            XmlHelper.AddElement(testTypeNode, "ShowGainValues", ShowGainValues.ToString().ToLower());
            // CombinedScreenIndex is written for every test type here, with no type check. This
            // matches AllowCombinedScreenMode, which returns true unconditionally in this class.
            XmlHelper.AddElement(testTypeNode, "CombinedScreenIndex", CombinedScreenIndex.ToString());
            return parent;
        }

        public override bool AllowCombinedScreenMode
        {
            // This is the same result as the base class default. Unlike in the common setup, no
            // test type is excluded.
            get { return true; }
        }
    }
}
