/*
 * Holds the settings of a test-gain test: an input level and a set of reference frequencies whose
 * starting values depend on the protocol. GetSettingsAsXml writes them under
 * Settings/TypeSettings/<test type> after the base class part, with one Frequency element per
 * reference frequency. LoadSettings reads the same fields back from the test-type element. Clone
 * gives the copy its own frequency and battery simulator lists.
 */
using System;
using System.Collections.Generic;
using ZALNERO.HIT.HITCommon;
using ZenveNo.XmlTools;
using System.Collections;
using System.Xml;

namespace ZALNERO.HIT.SettingsData
{
    public class TestSetupTestGain : TestSetup
    {
        /// <summary>
        /// Its Frequency list is created in the constructor. LoadSettings clears and refills that
        /// list rather than replacing it.
        /// </summary>
        private ReferenceFrequency referenceFrequencies;
        private int inputLevel = 60;

        public TestSetupTestGain(HITTestTypes type, ProtocolType protocolType) : base(type, protocolType)
        {
            referenceFrequencies.Frequency = new List<int>();
            // IEC1983 starts with the single reference frequency 1600. Every other protocol starts with
            // 1000, 1600 and 2500.
            if (protocolType == ProtocolType.IEC1983)
            {
                referenceFrequencies.RefType = ReferenceFrequencyType.ReferenceFrequency;
                referenceFrequencies.Frequency.Add(1600);
            }
            else
            {
                referenceFrequencies.RefType = ReferenceFrequencyType.HfaFrequency;
                referenceFrequencies.Frequency.Add(1000);
                referenceFrequencies.Frequency.Add(1600);
                referenceFrequencies.Frequency.Add(2500);
            }


            this.printTemplateID = "0184f0b0-13ec-460e-b88b-20778dc418b4";
            
        }

        public int InputLevel
        {
            get { return inputLevel; }
            set { inputLevel = value; }
        }
        public ReferenceFrequency ReferenceFrequencies
        {
            get { return referenceFrequencies; }
            set { referenceFrequencies = value; }
        }

        public override void LoadSettings(XmlElement parent)
        {
            try
            {
                // Unlike the single-frequency setup, the base part is loaded first, and the
                // battery simulator list is not cleared here.
                base.LoadSettings(parent);
                // From the test-type element, ../../../ climbs past TypeSettings and Settings to
                // the element holding TestName.
                System.Xml.XmlNode testNameNode = parent.SelectSingleNode("../../../ns:TestName", XmlHelper.NsManager);
                this.TestName = testNameNode.InnerText;
                this.InputLevel = int.Parse(XmlHelper.SelectSingleNode(parent, "InputLevel").InnerText);
                this.StimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), XmlHelper.SelectSingleNode(parent, "StimulusType").InnerText);
                try
                {
                    // Any failure here, such as a non-numeric value, sets the index to 0 instead
                    // of failing the whole load.
                    this.CombinedScreenIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex").InnerText);
                }
                catch
                {
                    this.CombinedScreenIndex = 0;
                }
                // The type is parsed by enum name, so the text must match a ReferenceFrequencyType
                // member exactly as ToString wrote it.
                this.referenceFrequencies.RefType = (ReferenceFrequencyType)Enum.Parse(typeof(ReferenceFrequencyType), XmlHelper.SelectSingleNode(parent, "ReferenceFrequencyType").InnerText);
                XmlElement refFreq = XmlHelper.SelectSingleNode(parent, "ReferenceFrequency");

                System.Xml.XmlNodeList freqNodes = XmlHelper.SelectNodes(refFreq, "Frequency");
                // The list is cleared before refilling, so it holds exactly the Frequency children
                // in document order. For example, children 1000 and 2500 give [1000, 2500].
                referenceFrequencies.Frequency.Clear();
                foreach (XmlNode freqNode in freqNodes)
                {
                    this.ReferenceFrequencies.Frequency.Add(int.Parse(freqNode.InnerText));
                }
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

            testType = base.GetSettingsAsXml(testType, includeNameTag);
            XmlHelper.AddElement(testType, "InputLevel", this.InputLevel.ToString());
            XmlHelper.AddElement(testType, "StimulusType", this.StimulusType.ToString());
            XmlHelper.AddElement(testType, "CombinedScreenIndex", this.CombinedScreenIndex.ToString());
            XmlHelper.AddElement(testType, "ReferenceFrequencyType", this.ReferenceFrequencies.RefType.ToString());
            // Each list entry becomes its own Frequency child. With the default non-IEC1983 setup
            // this writes 1000, 1600 and 2500.
            XmlElement freqGroup = XmlHelper.AddElement(testType, "ReferenceFrequency");
            foreach (int freq in this.ReferenceFrequencies.Frequency)
            {
                XmlHelper.AddElement(freqGroup, "Frequency", freq.ToString());
            }
            return parent;
        }

        public override object Clone()
        {
            TestSetupTestGain setup = MemberwiseClone() as TestSetupTestGain;

            // MemberwiseClone copies the reference to the same List<int>. A fresh list with the
            // same values is therefore built and given to the copy.
            ReferenceFrequency refFreq = default(ReferenceFrequency);
            refFreq.RefType = ReferenceFrequencies.RefType;
            refFreq.Frequency = new List<int>();
            foreach (int i in ReferenceFrequencies.Frequency)
            {
                refFreq.Frequency.Add(i);
            }

            setup.ReferenceFrequencies = refFreq;

            // The battery simulator list is rebuilt for the same reason, with the same entries.
            setup.BatterySimulator = new ArrayList();

            foreach (BatterySimulatorType b in this.BatterySimulator)
            {
                setup.BatterySimulator.Add(b);
            }

            return setup;
        }

        public override int SingleFrequencyStartLevel
        {
            // The starting level is InputLevel, which is 60 unless loaded or set.
            get { return inputLevel; }
        }

    }

    /// <summary>
    /// Explicit values 0 and 1 fix the integer each name stands for when stored or cast as a
    /// number.
    /// </summary>
    public enum EquivalentInputNoiseDisplay
    {
        /// <summary>
        /// Curve
        /// </summary>
        Curve = 0,

        /// <summary>
        /// Figure
        /// </summary>
        Figure = 1,
    }



}
