/*
 * Holds the settings of a single-frequency test and moves them to and from XML on top of the
 * shared TestSetup base. GetSettingsAsXml writes TestName and then Settings/TypeSettings/<test
 * type> under the given parent. LoadSettings expects to be handed that innermost test-type element
 * and reaches the name three levels up. Clone gives the copy its own battery simulator list.
 */
using System.Xml;
using ZenveNo.XmlTools;
using System.Collections;
using ZALNERO.HIT.HITCommon;
using System;
using System.Drawing;

namespace ZALNERO.HIT.SettingsData
{
    public class TestSetupSingleFrequency : TestSetup
    {
        /// <summary>
        /// These are defaults used until LoadSettings or a setter replaces them. startFreq and
        /// stopFreq are neither loaded nor written to XML here.
        /// </summary>
        private int inputLevel = 70;
        private int frequency = 1000;
        private int startFreq = 100;
        private int stopFreq = 10000;

        public TestSetupSingleFrequency(HITTestTypes testType, ProtocolType protocolType)
            : base(testType, protocolType)
        {
            this.ColorLeft = Color.DarkGoldenrod.ToArgb();
            this.ColorRight = Color.DarkGoldenrod.ToArgb();
            this.Continuous = false;
            this.printTemplateID = "93f66b05-0eac-45c5-a525-b4c5b1e68fab";            
        }

        public override void LoadSettings(XmlElement parent)
        {
            try
            {
                // parent is the test-type element, so ../../../ climbs past TypeSettings and
                // Settings to the element holding TestName. If that node is absent, reading
                // InnerText throws.
                System.Xml.XmlNode testNameNode = parent.SelectSingleNode("../../../ns:TestName", XmlHelper.NsManager);
                this.TestName = testNameNode.InnerText;

                this.BatterySimulator.Clear();

                base.LoadSettings(parent);
                
                // int.Parse and Enum.Parse throw on an empty or malformed value. The catch below
                // rethrows it unchanged, so no field gets a default.
                this.InputLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "InputLevel").InnerText);
                this.StartFrequency = int.Parse(XmlHelper.SelectSingleNode(parent, "StartFrequency").InnerText);

                this.StimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), XmlHelper.SelectSingleNode(parent, "StimulusType").InnerText);
                this.CombinedScreenIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex").InnerText);
                // Continuous is the only field here read through ReadValue, which is given a
                // "false" argument. XmlConvert.ToBoolean then accepts only true, false, 1 or 0.
                this.Continuous = XmlConvert.ToBoolean(XmlHelper.ReadValue(parent, "Continuous", "false"));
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

            XmlElement settings = XmlHelper.AddElement(parent, "Settings");

            XmlElement typeSettings = XmlHelper.AddElement(settings, "TypeSettings");
            XmlElement testType = XmlHelper.AddElement(typeSettings, this.TestType.ToString());

            // The base writes its own part into the test-type element and returns the element that
            // the fields below are added to.
            testType = base.GetSettingsAsXml(testType, includeNameTag);
            XmlHelper.AddElement(testType, "Continuous", this.Continuous.ToString().ToLower());
            XmlHelper.AddElement(testType, "StimulusType", this.StimulusType.ToString());
            XmlHelper.AddElement(testType, "CombinedScreenIndex", this.CombinedScreenIndex.ToString());
            XmlHelper.AddElement(testType, "StartFrequency", this.StartFrequency.ToString());

            XmlHelper.AddElement(testType, "InputLevel", this.InputLevel.ToString());

            // This returns the caller's element, not the test-type element.
            return parent;
        }

        public int InputLevel
        {
            get { return inputLevel; }
            set { inputLevel = value; }
        }

        /// <summary>
        /// StartFrequency and Frequency both read and write the same frequency field, so setting
        /// one changes the other.
        /// </summary>
        public int StartFrequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        public int StartFreq
        {
            get { return startFreq; }
            set { startFreq = value; }
        }

        public int StopFreq
        {
            get { return stopFreq; }
            set { stopFreq = value; }
        }

        public int Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        /// <summary>
        /// MemberwiseClone alone would leave both objects sharing one BatterySimulator list. A new
        /// ArrayList holding the same entries lets either side add or remove without affecting the
        /// other.
        /// </summary>
        public override object Clone()
        {
            TestSetupSingleFrequency setup = MemberwiseClone() as TestSetupSingleFrequency;
            setup.BatterySimulator = new ArrayList();

            foreach (BatterySimulatorType b in this.BatterySimulator)
            {
                setup.BatterySimulator.Add(b);
            }

            return setup;
        }

        public override int SingleFrequencyStartLevel
        {
            get { return inputLevel; }
        }
    }
}
