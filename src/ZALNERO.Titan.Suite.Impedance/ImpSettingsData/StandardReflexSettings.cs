/*
 * Extends the shared reflex settings with the options of a threshold or growth test and a nested
 * ReflexAdvancedSettings object, saved and loaded after the base values. The TestType constructor
 * runs the default one first, so both test types start from the same rows and differ only in
 * testtype. Clone and load both pass through to the nested object, so it is copied rather than
 * shared and is read from its own child element.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of a reflex threshold test (one level per row) or a reflex growth test (levels from
    /// start to stop in LevelIncrease steps).
    /// </summary>
    public class StandardReflexSettings : ReflexSettings
    {
        public StandardReflexSettings()
        {
            testtype = TestType.ReflexThreshold;
            // Four ipsilateral rows from 80 to 100 dB; 100 is within every starting ipsilateral
            // maximum in StimulusDictionary (100 for 500 Hz and 4 kHz, 105 for 1 and 2 kHz).
            foreach (Stimulus stimulus in new[] { Stimulus.Hz500, Stimulus.Hz1000, Stimulus.Hz2000, Stimulus.Hz4000 })
            {
                SubReflexSettingsList.Add(new SubReflexSettings { Output = Output.Ipsi, Stimulus = stimulus, StartLevel = 80, StopLevel = 100 });
            }
        }

        /// <summary>
        /// Level step (dB) of a growth test.
        /// </summary>
        public int LevelIncrease { get; set; } = 5;

        public StopCriteria Stopcriteria { get; set; } = StopCriteria.Ipsi;

        public TestStopCriteria TestStopCriteria { get; set; } = TestStopCriteria.Repeatability;

        public bool ReduceNumberOfGraphsPrinted { get; set; } = false;

        public ReflexAdvancedSettings ReflexAdvancedSettings { get; set; } = new ReflexAdvancedSettings();

        public StandardReflexSettings(TestType testType)
            : this()
        {
            // Overrides the ReflexThreshold value the chained constructor set, keeping its four
            // rows.
            testtype = testType;
        }

        public override TestSettings Clone()
        {
            StandardReflexSettings clone = (StandardReflexSettings)base.Clone();
            // base.Clone already copies the rows; without this line the original and the clone
            // would share one advanced settings object.
            clone.ReflexAdvancedSettings = ReflexAdvancedSettings.Clone();
            return clone;
        }

        /// <summary>
        /// The fixed name the reflex control checks before it reads these settings.
        /// </summary>
        public override string ToString()
        {
            return "StandardReflexSettings";
        }

        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            base.SaveTypeSettings(typeNode);
            Write(typeNode, "LevelIncrease", LevelIncrease);
            Write(typeNode, "Stopcriteria", Stopcriteria);
            Write(typeNode, "TestStopCriteria", TestStopCriteria);
            Write(typeNode, "ReduceNumberOfGraphsPrinted", ReduceNumberOfGraphsPrinted);
            ReflexAdvancedSettings.SaveToXML(XmlHelper.AddElement(typeNode, "ReflexAdvancedSettings"));
        }

        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            base.LoadTypeSettings(typeNode);
            LevelIncrease = XmlHelper.ReadValue(typeNode, "LevelIncrease", LevelIncrease);
            Stopcriteria = XmlHelper.ReadValue(typeNode, "Stopcriteria", Stopcriteria);
            TestStopCriteria = XmlHelper.ReadValue(typeNode, "TestStopCriteria", TestStopCriteria);
            ReduceNumberOfGraphsPrinted = XmlHelper.ReadValue(typeNode, "ReduceNumberOfGraphsPrinted", ReduceNumberOfGraphsPrinted);
            // When the element is missing, SelectSingleNode gives null, and LoadFromXML then
            // leaves the advanced settings as they were.
            ReflexAdvancedSettings.LoadFromXML(XmlHelper.SelectSingleNode(typeNode, "ReflexAdvancedSettings"));
        }
    }
}
