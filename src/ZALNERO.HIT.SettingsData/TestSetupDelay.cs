/*
 * Settings for a test kind with a fixed frequency range of 200 to 5000, a single integer input
 * level, chirp stimulus and one standard battery by default. LoadSettings and GetSettingsAsXml use
 * the same Settings/TypeSettings/<TestType> layout as TestSetupCommon and add only InputLevel and
 * CombinedScreenIndex after the base values. Clone rebuilds the battery list so a copy can change
 * it alone.
 */
using System;
using System.Collections;
using System.Drawing;
using ZALNERO.HIT.HITCommon;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZALNERO.HIT.SettingsData
{
    public class TestSetupDelay : TestSetup
    {
        public TestSetupDelay(HITTestTypes testType, ProtocolType protocolType) :
            base(testType,protocolType)
        {
            ColorLeft = Color.DarkGoldenrod.ToArgb();
            ColorRight = Color.DarkGoldenrod.ToArgb();
            StimulusType = HITCommon.StimulusType.Chirp;
            BatterySimulator.Clear();
            BatterySimulatorList batteryList = new BatterySimulatorList();
            BatterySimulator.Add(batteryList.GetBattery(BatterySimulatorTypes.StandardBattery));
            printTemplateID = "d5fbe6d1-a8ac-4e22-8499-6d5119d07071";
            
        }

        public override void LoadSettings(XmlElement parent)
        {
            try
            {
                // This path uses the ns prefix through XmlHelper.NsManager, so TestName must sit
                // in the namespace that manager maps to ns.
                XmlNode nodeTestName = parent.SelectSingleNode("../../../ns:TestName",XmlHelper.NsManager);
                TestName = nodeTestName.InnerText;
                // Clearing before the base load keeps the constructor's standard battery out of
                // the list alongside anything base.LoadSettings adds.
                BatterySimulator.Clear();
                base.LoadSettings(parent);
                
                // MUST BE LAST as CombinedScreen must not be overwritten
                InputLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "InputLevel").InnerText);
                CombinedScreenIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex").InnerText);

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
                XmlHelper.AddElement(parent, "TestName", TestName);
            }

            XmlElement pairnerNode = parent.AddElement("Settings");
            XmlElement typeSettingsNode = pairnerNode.AddElement("TypeSettings");
            
            XmlElement settingsInfoNode = typeSettingsNode.AddElement(TestType.ToString());

            settingsInfoNode = base.GetSettingsAsXml(settingsInfoNode, includeNameTag);

            // MUST BE LAST as CombinedScreen must not be overwritten
            settingsInfoNode.AddElement("CombinedScreenIndex", CombinedScreenIndex.ToString());
            // Written as plain integer text, which LoadSettings reads back with int.Parse.
            settingsInfoNode.AddElement("InputLevel", InputLevel.ToString());

            return parent;
        }
        public int InputLevel
        {
            get
            {
                return inputLevel;
            }
            set
            {
                inputLevel = value;
            }
        }
        /// <summary>
        /// Fixed at 200 and 5000, with no setter and nothing read from XML.
        /// </summary>
        public int StartFreq
        {
            get { return 200; }
        }

        public int StopFreq
        {
            get { return 5000; }
        }
        public override object Clone()
        {
            // Only BatterySimulator gets a new list.
            TestSetupDelay cloned_object = MemberwiseClone() as TestSetupDelay;
            cloned_object.BatterySimulator = new ArrayList();
            foreach (BatterySimulatorType battery in BatterySimulator)
            {
                cloned_object.BatterySimulator.Add(battery);
            }
            return cloned_object;
        }
        public override int SingleFrequencyStartLevel
        {
            get { return inputLevel; }
        }

        private int inputLevel = 70;
    }
}
