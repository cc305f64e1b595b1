/*
 * Holds the settings of an input/output level sweep and moves them to and from XML.
 * GetSettingsAsXml writes an optional TestName into the given parent, then nests Settings,
 * TypeSettings and an element named after TestType. It fills that element first through the base
 * class and then with this class's values. LoadSettings must be handed that innermost element: it
 * reads the same names back and climbs three levels to find TestName. Clone gives the copy its own
 * battery simulator list.
 */
using System;
using System.Xml;

using ZALNERO.HIT.HITCommon;
using ZenveNo.XmlTools;
using System.Collections;

namespace ZALNERO.HIT.SettingsData
{
    /// <summary>
    /// Settings for the input/output test: a level sweep from StartInputLevel to EndInputLevel at
    /// one stimulus frequency.
    /// </summary>
    public class TestSetupInputOutput : TestSetup
    {
        /// <summary>
        /// The defaults span 60 dB, from 40 up to 100.
        /// </summary>
        private int startInputLevel = 40;
        private int endInputLevel = 100;
        private int stimulusFrequency = 2000;
        private int stimulusResolution = 2;
        private int sweepSpeed = 10;
        private bool showGainValues;

        public TestSetupInputOutput(HITTestTypes type, ProtocolType protocolType)
            : base(type, protocolType)
        {
            // Protocol IEC1983 uses 1600 instead of the 2000 default. Under every protocol,
            // LoadSettings falls back to 1600 when the element is absent.
            if (protocolType == ProtocolType.IEC1983)
            {
                this.stimulusFrequency = 1600;
            }
            this.recordingMethod = RecordingMethod.FFT;
            // -32768 as an ARGB int is 0xFFFF8000: opaque, red 255, green 128, blue 0.
            this.ColorLeft = -32768;
            this.ColorRight = -32768;
            this.printTemplateID = "bce16b00-e1c2-4fe7-9460-811177e948c9";
        }

        #region Свойства

        public int StartInputLevel
        {
            get { return this.startInputLevel; }
            set { this.startInputLevel = value; }
        }

        public int EndInputLevel
        {
            get { return this.endInputLevel; }
            set { this.endInputLevel = value; }
        }

        public int StimulusFrequency
        {
            get { return this.stimulusFrequency; }
            set { this.stimulusFrequency = value; }
        }

        public int StimulusResolution
        {
            get { return this.stimulusResolution; }
            set { this.stimulusResolution = value; }
        }

        public int SweepSpeed
        {
            get { return this.sweepSpeed; }
            set { this.sweepSpeed = value; }
        }

        public bool ShowGainValues
        {
            get { return this.showGainValues; }
            set { this.showGainValues = value; }
        }

        #endregion

        #region Публичные методы

        public override void LoadSettings(XmlElement parent)
        {
            try
            {
                base.LoadSettings(parent);

                // From the TestType element, three levels up passes TypeSettings and Settings to
                // the element holding TestName, which GetSettingsAsXml writes only when
                // includeNameTag is true.
                XmlNode node = XmlHelper.SelectSingleNode(parent, "../../../TestName");
                this.TestName = node.InnerText;
                // XmlConvert.ToBoolean accepts only lower-case true and false (or 1 and 0), which
                // is why GetSettingsAsXml lowers Continuous; a missing element reads as false.
                this.Continuous = XmlConvert.ToBoolean(XmlHelper.ReadValue(parent, "Continuous", "false").ToString());

                // These elements are required, and int.Parse throws FormatException on non-integer
                // text such as "40.5".
                this.StartInputLevel = int.Parse((XmlHelper.SelectSingleNode(parent, "StartInputLevel")).InnerText);
                this.EndInputLevel = int.Parse((XmlHelper.SelectSingleNode(parent, "EndInputLevel")).InnerText);
                this.SweepSpeed = int.Parse((XmlHelper.SelectSingleNode(parent, "SweepSpeed")).InnerText);
                // This is the only optional numeric element. Files without it load 1600, whatever
                // the protocol.
                this.StimulusFrequency = int.Parse(XmlHelper.ReadValue(parent, "StimulusFrequency", "1600"));
        
                this.SweepDelay = int.Parse(XmlHelper.SelectSingleNode(parent, "SweepDelay").InnerText);
                // Enum.Parse matches the member name that GetSettingsAsXml writes with ToString,
                // case-sensitively, and throws ArgumentException on an unknown name.
                this.StimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), XmlHelper.SelectSingleNode(parent, "StimulusType").InnerText);
                this.CombinedScreenIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex").InnerText);

                this.StimulusResolution = int.Parse(XmlHelper.SelectSingleNode(parent, "StimulusResolution").InnerText);
                // bool.Parse ignores case, so both "true" and "True" load.
                this.ShowGainValues = bool.Parse((XmlHelper.SelectSingleNode(parent, "ShowGainValues")).InnerText);

            }
            catch (Exception)
            {
                throw;
            }
        }

        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag)
        {
            if (includeNameTag)
            {
                XmlHelper.AddElement(parent, "TestName", this.TestName);
            }

            XmlElement toPars = XmlHelper.AddElement(parent, "Settings");
            XmlElement TypeSettings = XmlHelper.AddElement(toPars, "TypeSettings");

            // The element name is the enum member name, so renaming a HITTestTypes member changes
            // the XML layout, and files written with the old name no longer load.
            XmlElement settings = XmlHelper.AddElement(TypeSettings, this.TestType.ToString());
            // Later values go into whatever element the base returns, after the base's own values.
            settings = base.GetSettingsAsXml(settings, includeNameTag);

            XmlHelper.AddElement(settings, "Continuous", this.Continuous.ToString().ToLower());
            XmlHelper.AddElement(settings, "SweepDelay", this.SweepDelay.ToString());
            XmlHelper.AddElement(settings, "StimulusType", this.StimulusType.ToString());
            XmlHelper.AddElement(settings, "CombinedScreenIndex", this.CombinedScreenIndex.ToString());

            XmlHelper.AddElement(settings, "StartInputLevel", this.StartInputLevel.ToString());
            XmlHelper.AddElement(settings, "EndInputLevel", this.EndInputLevel.ToString());
            XmlHelper.AddElement(settings, "SweepSpeed", this.SweepSpeed.ToString());
            XmlHelper.AddElement(settings, "StimulusFrequency", this.StimulusFrequency.ToString());
            XmlHelper.AddElement(settings, "StimulusResolution", this.StimulusResolution.ToString());
            XmlHelper.AddElement(settings, "ShowGainValues", this.showGainValues.ToString().ToLower());

            // Returns the parent that was passed in, not the Settings subtree.
            return parent;
        }

        public override bool CombinedScreenModeEnabled
        {
            // Always true for this setup, unlike the combined response, gain and input-output
            // test.
            get { return true; }
        }

        /// <summary>
        /// Every field here is a value type or a string, so only the battery simulator list needs
        /// its own copy.
        /// </summary>
        public override object Clone()
        {
            TestSetupInputOutput that = this.MemberwiseClone() as TestSetupInputOutput;
            // Without a new list the copy would share the original's ArrayList, and adding or
            // removing a battery in one would change the other.
            that.BatterySimulator = new ArrayList();
            foreach (BatterySimulatorType item in this.BatterySimulator)
            {
                that.BatterySimulator.Add(item);
            }

            return that;
        }

        public override int SingleFrequencyStartLevel
        {
            // A fixed 70, independent of StartInputLevel and EndInputLevel.
            get { return 70; }
        }

        #endregion
    }
}
