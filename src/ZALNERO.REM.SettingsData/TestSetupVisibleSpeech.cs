/*
 * Holds the settings of a speech display test and copies them to and from XML. GetSettingsAsXml
 * writes an optional TestName into the given parent, nests Settings, TypeSettings and an element
 * named after TestType below it, and writes one child per setting there. LoadSettings expects that
 * innermost element, reads each child by tag name and finds TestName three levels up. Booleans are
 * written lower-case, enums by name and the rolling average as en-US text with two decimals, so a
 * save followed by a load gives back the same values except for finer decimal precision.
 */
using ZenveNo.XmlTools;
using REMCommon;
using System;
using System.Xml;

namespace ZALNERO.REM.SettingsData
{
    /// <summary>
    /// Settings for the live speech display test; the stimulus starts as None.
    /// </summary>
    public class TestSetupVisibleSpeech : TestSetup
    {
        /// <summary>
        /// Starts at 0 and is saved and loaded as a plain integer under the UCLCorrection tag.
        /// </summary>
        private int uclCorrection;
        private bool playSound;
        /// <summary>
        /// Default 0.5 is saved as "0.50".
        /// </summary>
        private double rollingAverage = 0.5;
        private DisplayStyle displayStyle = DisplayStyle.Boxes;
        private DisplayRange displayRange = DisplayRange.None;
        private bool standardSpeech = true;
        private bool showExsample = true;
        /// <summary>
        /// Starts empty rather than null, so a setup that was never given a file still writes an
        /// empty SoundFileName element.
        /// </summary>
        private string soundFileName = "";
        public TestSetupVisibleSpeech(REMTestType type)
            : base(type)
        {
            // Overrides the stimulus type the base class set up. A later LoadSettings replaces it
            // with the stored StimulusType.
            stimulusType = StimulusType.UNDEF;
        }

        public override string SoundFileName
        {
            get
            {
                return soundFileName;
            }
            set
            {
                soundFileName = value;
            }
        }
        public DisplayStyle DisplayStyle
        {
            get { return displayStyle; }
            set { displayStyle = value; }
        }
        public DisplayRange DisplayRange
        {
            get { return displayRange; }
            set { displayRange = value; }
        }
        public bool StandardSpeech
        {
            get { return standardSpeech; }
            set { standardSpeech = value; }
        }
        public bool ShowExsamples
        {
            get { return showExsample; }
            set { showExsample = value; }
        }

        public int UCLCorrection
        {
            get { return uclCorrection; }
            set { uclCorrection = value; }
        }

        public bool PlaySound
        {
            get { return playSound; }
            set { playSound = value; }
        }

        public double RollingAverage
        {
            get { return rollingAverage; }
            set { rollingAverage = value; }
        }

        /// <summary>
        /// Always false for this test type, whatever the base class allows.
        /// </summary>
        public override bool AllowCombinedScreenMode
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Every tag except the chart intensity limits is required; a missing one throws
        /// NullReferenceException and a malformed value throws from Parse.
        /// </summary>
        public override void LoadSettings(XmlElement parent, bool isImport)
        {
            try
            {
                // With the parent being the TestType element written by GetSettingsAsXml, three
                // steps up pass TypeSettings and Settings and reach the element that holds
                // TestName.
                XmlNode result = parent.SelectSingleNode("../../../ns:TestName", XmlHelper.NsManager);
                TestName = result.InnerText;
                // Read through the properties so that any override of ColorLeft, ColorRight or
                // Continuous also runs on load.
                this.ColorLeft = int.Parse(XmlHelper.SelectSingleNode(parent, "ColorLeft").InnerText);
                this.ColorRight = int.Parse(XmlHelper.SelectSingleNode(parent, "ColorRight").InnerText);
                // The tag is spelled "Continuos" here and in GetSettingsAsXml, so the two must
                // stay in step.
                this.Continuous = bool.Parse(XmlHelper.SelectSingleNode(parent, "Continuos").InnerText);
                this.Preconditioning = int.Parse(XmlHelper.SelectSingleNode(parent, "Preconditioning").InnerText);
                // Enum.Parse matches names case-sensitively. GetSettingsAsXml writes the names
                // with ToString, so saved values parse again, and an unknown name throws
                // ArgumentException.
                this.StimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), XmlHelper.SelectSingleNode(parent, "StimulusType").InnerText);
                this.SweepDelay = int.Parse(XmlHelper.SelectSingleNode(parent, "SweepDelay").InnerText);
                this.SmoothingIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "SmoothingIndex").InnerText);

                // The chart intensity limits are optional, so XML without them keeps the current
                // values. GetSettingsAsXml always writes both.
                if (XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity") != null)
                {
                    this.MinimumChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity") != null)
                {
                    this.MaximumChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity").InnerText);
                }

                this.DisplayRange = (DisplayRange)Enum.Parse(typeof(DisplayRange), XmlHelper.SelectSingleNode(parent, "DisplayRange").InnerText);
                this.DisplayStyle = (DisplayStyle)Enum.Parse(typeof(DisplayStyle), XmlHelper.SelectSingleNode(parent, "DisplayStyle").InnerText);
                this.PlaySound = bool.Parse(XmlHelper.SelectSingleNode(parent, "PlaySound").InnerText);
                // Parsed with a fixed en-US culture so a decimal written as "0.50" still reads
                // correctly when the user's culture uses a comma separator.
                System.Globalization.CultureInfo invariantCulture = new System.Globalization.CultureInfo("en-us");
                this.RollingAverage = double.Parse(XmlHelper.SelectSingleNode(parent, "RollingAverage").InnerText, invariantCulture); ;
                this.ShowExsamples = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowExamples").InnerText);
                this.SoundFileName = XmlHelper.SelectSingleNode(parent, "SoundFileName").InnerText;
                this.StandardSpeech = bool.Parse(XmlHelper.SelectSingleNode(parent, "StandardSpeech").InnerText);
                this.MeasurementTime = int.Parse(XmlHelper.SelectSingleNode(parent, "MeasurementTime").InnerText);
                this.UCLCorrection = int.Parse(XmlHelper.SelectSingleNode(parent, "UCLCorrection").InnerText);
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its stack trace, so callers see
                // the failing Parse or lookup directly.
                throw;
            }
        }

        /// <summary>
        /// Parent is returned unchanged. With includeNameTag false, no TestName is written, and
        /// LoadSettings will then fail when it looks that name up.
        /// </summary>
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool isExport)
        {
            // Needed when the result is later loaded, because LoadSettings reads TestName from
            // this level.
            if (includeNameTag)
            {
                XmlHelper.AddElement(parent, "TestName", TestName);
            }

            XmlElement tagSettings = XmlHelper.AddElement(parent, "Settings");
            XmlElement tagTypeSettings = XmlHelper.AddElement(tagSettings, "TypeSettings");
            // This element's name comes from TestType, so a test type such as X gives
            // Settings/TypeSettings/X. LoadSettings must be handed this element.
            XmlElement tagType = XmlHelper.AddElement(tagTypeSettings, this.TestType.ToString());

            XmlHelper.AddElement(tagType, "ColorRight", ColorRight.ToString());
            XmlHelper.AddElement(tagType, "ColorLeft", ColorLeft.ToString());
            // bool.ToString gives "True" or "False". The lower-case "true" or "false" still reads
            // back, because bool.Parse ignores case.
            XmlHelper.AddElement(tagType, "Continuos", this.Continuous.ToString().ToLower());
            XmlHelper.AddElement(tagType, "Preconditioning", this.Preconditioning.ToString());
            XmlHelper.AddElement(tagType, "StimulusType", this.StimulusType.ToString());
            XmlHelper.AddElement(tagType, "SweepDelay", this.SweepDelay.ToString());
            XmlHelper.AddElement(tagType, "SmoothingIndex", this.SmoothingIndex.ToString());
            // Written even when a value was never set, so a saved file always has both limits.
            XmlHelper.AddElement(tagType, "MinimumChartIntensity", MinimumChartIntensity.ToString());
            XmlHelper.AddElement(tagType, "MaximumChartIntensity", MaximumChartIntensity.ToString()); 
            XmlHelper.AddElement(tagType, "DisplayRange", DisplayRange.ToString());
            XmlHelper.AddElement(tagType, "DisplayStyle", DisplayStyle.ToString());
            XmlHelper.AddElement(tagType, "PlaySound", PlaySound.ToString().ToLower());
            System.Globalization.CultureInfo invariantCulture = new System.Globalization.CultureInfo("en-us");
            // "N" gives two decimals with group separators, so 0.5 is saved as "0.50" and 1234.5
            // as "1,234.50". Finer precision is lost, e.g. 0.125 comes back as 0.13.
            XmlHelper.AddElement(tagType, "RollingAverage", this.RollingAverage.ToString("N", invariantCulture.NumberFormat));
           
            // The field is spelled "Exsample", but the tag is "ShowExamples", and the reader uses
            // the same tag.
            XmlHelper.AddElement(tagType, "ShowExamples", this.ShowExsamples.ToString().ToLower());
            // Written as is, so an empty file name gives an empty element, and LoadSettings reads
            // its InnerText back as an empty string.
            XmlHelper.AddElement(tagType, "SoundFileName", SoundFileName);
            XmlHelper.AddElement(tagType, "StandardSpeech", this.StandardSpeech.ToString().ToLower());
            XmlHelper.AddElement(tagType, "MeasurementTime", this.MeasurementTime.ToString());
            XmlHelper.AddElement(tagType, "UCLCorrection", this.UCLCorrection.ToString());
            // The caller gets back the same element it passed in, now with TestName (if asked) and
            // the Settings subtree added.
            return parent;
        }
    }
}
