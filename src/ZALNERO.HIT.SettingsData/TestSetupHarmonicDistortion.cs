/*
 * Holds the settings of a harmonic distortion test, including a list of per-frequency limits. It
 * saves and loads them under the same Settings/TypeSettings/element-named-after-TestType layout.
 * The constructor picks signal output and print template from the test type. LoadSettings reads
 * the base fields, the test name three levels up, a few flags and then rebuilds the limit list,
 * and GetSettingsAsXml writes these back. InputLevel and SingleFrequencyStartLevel derive levels
 * from the stored limits, and Clone returns a copy with its own lists.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using ZALNERO.HIT.HITCommon;
using ZenveNo.XmlTools;
using System.Collections;

namespace ZALNERO.HIT.SettingsData
{
    public class TestSetupHarmonicDistortion : TestSetup
    {
        #region Поля

        private bool displayToleranceLimits;
        /// <summary>
        /// Not read or written by LoadSettings or GetSettingsAsXml here. It is reachable only
        /// through its property.
        /// </summary>
        private ReferenceFrequency referenceFrequencies;

        /// <summary>
        /// Order matters: SingleFrequencyStartLevel takes its value from the first entry.
        /// </summary>
        private List<FrequencyLimit> frequencyLimits = new List<FrequencyLimit>();

        #endregion

        #region Конструкторы

        public TestSetupHarmonicDistortion(HITTestTypes type, ProtocolType protocolType)
            : base(type, protocolType)
        {
            // Every type gets this template unless the branch below replaces it.
            this.printTemplateID = "b1f78f62-0961-453c-be7c-9c89b85e1f98";
            
            // The coil variant switches signal output to mAm and uses its own template. A later
            // LoadSettings can still override SignalOutput from the XML.
            if (type == HITTestTypes.CoilHarmonicDistortion)
            {
                this.SignalOutput = SignalOutputTypes.mAm;
                this.printTemplateID = "2fb39094-4233-46fd-8495-6fa829a98459";
            }
        }

        #endregion

        #region Приватные методы

        /// <summary>
        /// Заполняет частотные границы для тестов АНСИ и IEC-2005.
        /// </summary>
        private void SetupAnsiAndIec2005()
        {
            // Appends three entries without clearing the list, so entries already present remain.
            // All three use 10 %THD; the levels are 70 at 500 and 800 and 65 at 1600.
            FrequencyLimit limit;

            limit = new FrequencyLimit();
            limit.Frequency = 500;
            limit.PercentTHD = 10;
            limit.Level = 70;
            frequencyLimits.Add(limit);

            limit = new FrequencyLimit();
            limit.Frequency = 800;
            limit.PercentTHD = 10;
            limit.Level = 70;
            frequencyLimits.Add(limit);

            limit = new FrequencyLimit();
            limit.Frequency = 1600;
            limit.PercentTHD = 10;
            limit.Level = 65;
            frequencyLimits.Add(limit);
        }

        /// <summary>
        /// Заполняет частотные границы для теста IEC-1983.
        /// </summary>
        private void SetupIEC1983()
        {
            // Appends seven entries from 400 to 1600, all at level 70 and 10 %THD, again without
            // clearing first.
            FrequencyLimit limit;

            limit = new FrequencyLimit();
            limit.Frequency = 400;
            limit.PercentTHD = 10;
            limit.Level = 70;
            frequencyLimits.Add(limit);

            limit = new FrequencyLimit();
            limit.Frequency = 500;
            limit.PercentTHD = 10;
            limit.Level = 70;
            frequencyLimits.Add(limit);

            limit = new FrequencyLimit();
            limit.Frequency = 630;
            limit.PercentTHD = 10;
            limit.Level = 70;
            frequencyLimits.Add(limit);

            limit = new FrequencyLimit();
            limit.Frequency = 800;
            limit.PercentTHD = 10;
            limit.Level = 70;
            frequencyLimits.Add(limit);

            limit = new FrequencyLimit();
            limit.Frequency = 1000;
            limit.PercentTHD = 10;
            limit.Level = 70;
            frequencyLimits.Add(limit);

            limit = new FrequencyLimit();
            limit.Frequency = 1250;
            limit.PercentTHD = 10;
            limit.Level = 70;
            frequencyLimits.Add(limit);

            limit = new FrequencyLimit();
            limit.Frequency = 1600;
            limit.PercentTHD = 10;
            limit.Level = 70;
            frequencyLimits.Add(limit);
        }

        #endregion

        #region Свойства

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

        public List<FrequencyLimit> FrequencyLimits
        {
            get { return this.frequencyLimits; }
            set { this.frequencyLimits = value; }
        }

        /// <summary>
        /// Scans every limit and keeps the Level of the last one whose Frequency matches, truncated
        /// to int. With the 500/800/1600 set above, InputLevel(1600) gives 65 and InputLevel(1000)
        /// gives 0.
        /// </summary>
        public int InputLevel(int frequency)
        {

            int inputLev = 0;
            foreach (FrequencyLimit limit in frequencyLimits)
            {
                if (limit.Frequency == frequency)
                {
                    if (SignalOutput == SignalOutputTypes.dBSPL)
                        inputLev = (int)limit.Level;
                    else
                        inputLev = (int)limit.Level;
                }

            }
            return inputLev;
        }
        #endregion

        #region Публичные методы

        public override void LoadSettings(XmlElement parent)
        {
            try
            {
                base.LoadSettings(parent);

                // Queries the node directly with the shared namespace manager, so the path names
                // the ns prefix itself. As on save, it climbs through TypeSettings and Settings to
                // the element holding TestName.
                XmlNode node = parent.SelectSingleNode("../../../ns:TestName", XmlHelper.NsManager);
                this.TestName = node.InnerText;

                // Takes only FrequencyLimit children of FrequencyLimits. The list is selected
                // before the fields below are read.
                XmlNodeList parameters = XmlHelper.SelectNodes(parent, "FrequencyLimits/FrequencyLimit");
                this.DisplayToleranceLimits = bool.Parse(XmlHelper.SelectSingleNode(parent, "DisplayToleranceLimits").InnerText);
                // The value from the XML replaces the constructor's choice, including mAm for the
                // coil type.
                this.SignalOutput = (SignalOutputTypes)Enum.Parse(typeof(SignalOutputTypes), XmlHelper.SelectSingleNode(parent, "SignalOutput").InnerText);
                this.CombinedScreenIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex").InnerText);

                // Cleared, so a load replaces the limits rather than appending to them.
                this.frequencyLimits.Clear();

                foreach (XmlNode parameter in parameters)
                {
                    XmlElement el = (XmlElement)parameter;

                    FrequencyLimit limit = new FrequencyLimit();

                    // Each entry needs all five children. For example, Frequency 500 with Level 70
                    // and PercentTHD 10 yields one limit with those values plus its two bounds.
                    limit.Frequency = int.Parse(XmlHelper.SelectSingleNode(el, "Frequency").InnerText);
                    limit.Level = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "Level").InnerText);
                    limit.PercentTHD = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "PercentTHD").InnerText);
                    limit.LowerLimit = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "LowerLimit").InnerText);
                    limit.UpperLimit = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "UpperLimit").InnerText);

                    frequencyLimits.Add(limit);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the same nesting that LoadSettings climbs out of, appends the flags and one
        /// FrequencyLimit element per list entry in list order, and returns parent.
        /// </summary>
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag)
        {

            #region Запись основных настроек
            if (includeNameTag)
            {
                XmlHelper.AddElement(parent, "TestName", this.TestName);
            }

            XmlElement toPars = XmlHelper.AddElement(parent, "Settings");
            XmlElement TypeSettings = XmlHelper.AddElement(toPars, "TypeSettings");

            XmlElement settings = XmlHelper.AddElement(TypeSettings, this.TestType.ToString());
            settings = base.GetSettingsAsXml(settings, includeNameTag);
            
            XmlHelper.AddElement(settings, "SignalOutput", this.SignalOutput.ToString());
            XmlHelper.AddElement(settings, "CombinedScreenIndex", this.CombinedScreenIndex.ToString());
            // Lowercased for consistency with the other boolean elements. bool.Parse on load would
            // accept either case.
            XmlHelper.AddElement(settings, "DisplayToleranceLimits", this.DisplayToleranceLimits.ToString().ToLower());

            #endregion

            #region Запись параметров частотной коррекции

            XmlElement parameters = XmlHelper.AddElement(settings, "FrequencyLimits");
            foreach (FrequencyLimit limit in this.FrequencyLimits)
            {
                XmlElement el = XmlHelper.AddElement(parameters, "FrequencyLimit");
                XmlHelper.AddElement(el, "Frequency", limit.Frequency.ToString());
                XmlHelper.AddElement(el, "Level", XmlConvert.ToString(limit.Level));
                XmlHelper.AddElement(el, "PercentTHD", XmlConvert.ToString(limit.PercentTHD));
                XmlHelper.AddElement(el, "LowerLimit", XmlConvert.ToString(limit.LowerLimit));
                XmlHelper.AddElement(el, "UpperLimit", XmlConvert.ToString(limit.UpperLimit));
            }
#endregion
            
            return parent;
        }

        /// <summary>
        /// The copy gets a new limit list holding the same entries, so adding or removing limits on
        /// the copy does not change this setup's list. BatterySimulator is rebuilt the same way.
        /// </summary>
        public override object Clone()
        {
            TestSetupHarmonicDistortion that = this.MemberwiseClone() as TestSetupHarmonicDistortion;
            that.FrequencyLimits = new List<FrequencyLimit>();
            foreach (FrequencyLimit copyLimit in this.FrequencyLimits)
            {
                that.frequencyLimits.Add(copyLimit);
            }
            that.BatterySimulator = new ArrayList();
            foreach (BatterySimulatorType item in this.BatterySimulator)
            {
                that.BatterySimulator.Add(item);
            }

            return that;
        }

        /// <summary>
        /// Example: a first limit with Level 70.9 gives 70. With no limits, the result is 70 for
        /// dBSPL output and 316 for every other output type.
        /// </summary>
        public override int SingleFrequencyStartLevel
        {
            get 
            {
                if (this.FrequencyLimits.Count > 0)
                    return (int)this.FrequencyLimits[0].Level;

                if (this.SignalOutput == SignalOutputTypes.dBSPL)
                    return 70;

                return 316;
            }
        }

        #endregion

    }
}
