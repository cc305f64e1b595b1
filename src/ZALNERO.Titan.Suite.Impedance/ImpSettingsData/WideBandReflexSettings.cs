/*
 * Extends the reflex settings with the wide band age group, growth mode, stop criteria and an
 * advanced block, and stores these after the base reflex values in the TypeSettings element. The
 * constructor seeds four ipsi stimuli. Save and Load first run the base versions, then handle
 * their own values, with the advanced block in a child element of its own. Clone copies the
 * advanced block, so a copy does not share it.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of a wide band reflex test.
    /// </summary>
    public class WideBandReflexSettings : ReflexSettings
    {
        public WideBandReflexSettings()
        {
            testtype = TestType.WideBandReflex;
            // Seeds four ipsi sub tests, at 500, 1000 and 2000 Hz and with broad band noise, each
            // with start level 70 and stop level 95.
            foreach (Stimulus stimulus in new[] { Stimulus.Hz500, Stimulus.Hz1000, Stimulus.Hz2000, Stimulus.BroadBandNoise })
            {
                SubReflexSettingsList.Add(new SubReflexSettings { Output = Output.Ipsi, Stimulus = stimulus, StartLevel = 70, StopLevel = 95 });
            }
        }

        public AgeCategory AgeCategory { get; set; } = AgeCategory.AllAges;

        public bool IsReflexGrowthMode { get; set; } = false;

        /// <summary>
        /// Level step (dB) of a growth run.
        /// </summary>
        public int LevelIncrease { get; set; } = 5;

        public StopCriteria Stopcriteria { get; set; } = StopCriteria.Ipsi;

        public TestStopCriteria TestStopCriteria { get; set; } = TestStopCriteria.Repeatability;

        public WBReflexAdvancedSettings WbreflexAdvancedSettings { get; set; } = new WBReflexAdvancedSettings();

        public override AgeCategory GetAgeCategory()
        {
            return AgeCategory;
        }

        public override TestSettings Clone()
        {
            // base.Clone gives the copy, and its advanced block is then replaced by a
            // MemberwiseClone of this one's, which carries PeakPressureOffset.
            WideBandReflexSettings clone = (WideBandReflexSettings)base.Clone();
            clone.WbreflexAdvancedSettings = WbreflexAdvancedSettings.Clone();
            return clone;
        }

        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            base.SaveTypeSettings(typeNode);
            Write(typeNode, "AgeCategory", AgeCategory);
            Write(typeNode, "IsReflexGrowthMode", IsReflexGrowthMode);
            Write(typeNode, "LevelIncrease", LevelIncrease);
            Write(typeNode, "Stopcriteria", Stopcriteria);
            Write(typeNode, "TestStopCriteria", TestStopCriteria);
            // The advanced block gets its own child element, WbreflexAdvancedSettings, which the
            // load looks up by the same name.
            WbreflexAdvancedSettings.SaveToXML(XmlHelper.AddElement(typeNode, "WbreflexAdvancedSettings"));
        }

        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            base.LoadTypeSettings(typeNode);
            AgeCategory = XmlHelper.ReadValue(typeNode, "AgeCategory", AgeCategory);
            IsReflexGrowthMode = XmlHelper.ReadValue(typeNode, "IsReflexGrowthMode", IsReflexGrowthMode);
            LevelIncrease = XmlHelper.ReadValue(typeNode, "LevelIncrease", LevelIncrease);
            Stopcriteria = XmlHelper.ReadValue(typeNode, "Stopcriteria", Stopcriteria);
            TestStopCriteria = XmlHelper.ReadValue(typeNode, "TestStopCriteria", TestStopCriteria);
            // If the lookup gives null, LoadFromXML returns at once and PeakPressureOffset keeps
            // its current value.
            WbreflexAdvancedSettings.LoadFromXML(XmlHelper.SelectSingleNode(typeNode, "WbreflexAdvancedSettings"));
        }
    }
}
