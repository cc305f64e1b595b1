/*
 * Builds an editor for wide-band reflex test settings and writes the edits back into the same
 * object. The constructor adds one input per setting through the base class helpers, with the
 * stored value preselected, and then calls DoneInitializing. Save reads each input back. It turns
 * display strings into ints and enums through the same dictionaries and enum names that filled the
 * choices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Edits a WideBandReflexSettings object: the stimuli with their level search, threshold or
    /// growth mode, the level step, the stop criteria, the age group and the peak pressure offset.
    /// </summary>
    public class WideBandReflexSetupControl : SetupControlBase
    {
        /// <summary>
        /// Holds the same object the base receives, because the cast does not copy it, so Save
        /// changes the caller's settings in place.
        /// </summary>
        private readonly WideBandReflexSettings settings;
        private readonly DataGridView stimuli;
        private readonly ZenveNo.UI.CheckBox growthMode;
        private readonly ZenveNo.UI.ComboBox levelIncrease;
        private readonly ZenveNo.UI.ComboBox stopCriteria;
        private readonly ZenveNo.UI.ComboBox testStopCriteria;
        private readonly ZenveNo.UI.ComboBox ageCategory;
        private readonly ZenveNo.UI.SetupScrollBar peakPressureOffset;

        public WideBandReflexSetupControl(TestSettings tSettings)
            : base(tSettings)
        {
            // The cast throws InvalidCastException for settings of another test type.
            settings = (WideBandReflexSettings)tSettings;

            AddHeading(Properties.Resources.Reflex);
            // These two flags match the ones Save passes to ReadSubReflexTable, so the table is
            // read back with the options it was built with.
            stimuli = AddSubReflexTable(settings.SubReflexSettingsList, true, true);
            growthMode = AddCheck("Reflex growth", settings.IsReflexGrowthMode);
            levelIncrease = AddChoice("Level step", LevelIncreaseDictionary.GetlevelIncreaseList(),
                LevelIncreaseDictionary.GetLevelAsString(settings.LevelIncrease));
            // The choices are the enum member names, so Save can turn the selected text back into
            // the value with Enum.Parse; ToString of the stored value picks the matching entry.
            stopCriteria = AddChoice("Stop criteria", Enum.GetNames(typeof(StopCriteria)), settings.Stopcriteria.ToString());
            testStopCriteria = AddChoice("Reflex detection", Enum.GetNames(typeof(TestStopCriteria)), settings.TestStopCriteria.ToString());
            Dictionary<AgeCategory, string> ages = WBTAgeGroupDictionary.GetDictionary();
            ageCategory = AddChoice("Age group", ages.Values,
                ages.ContainsKey(settings.AgeCategory) ? ages[settings.AgeCategory] : null);
            // GetFrequencyIndex turns the stored offset into a position, and GetFrequency maps
            // positions back to offset values, both here and in Save.
            peakPressureOffset = AddScale("Peak pressure offset", 21, PeakPressureoffsetDictionary.GetFrequency,
                PeakPressureoffsetDictionary.GetFrequencyIndex(settings.WbreflexAdvancedSettings.PeakPressureOffset), Properties.Resources.daPa);

            DoneInitializing();
        }

        public override bool Save()
        {
            // The test name comes from the base class's name box, not from an input added here.
            settings.TestName = nameOfSelectedTestTextBox.Text;
            settings.SubReflexSettingsList = ReadSubReflexTable(stimuli, true, true);
            settings.IsReflexGrowthMode = growthMode.Checked;
            // The level step goes back from its display string to an int through the dictionary
            // that produced the list.
            settings.LevelIncrease = LevelIncreaseDictionary.GetLevelAsInt(levelIncrease.SelectedItem.ToString());
            settings.Stopcriteria = (StopCriteria)Enum.Parse(typeof(StopCriteria), stopCriteria.SelectedItem.ToString());
            settings.TestStopCriteria = (TestStopCriteria)Enum.Parse(typeof(TestStopCriteria), testStopCriteria.SelectedItem.ToString());
            // The age group is looked up by its display text, the reverse of the dictionary lookup
            // in the constructor.
            settings.AgeCategory = WBTAgeGroupDictionary.GetAgeCategoryEnum(ageCategory.SelectedItem.ToString());
            settings.WbreflexAdvancedSettings.PeakPressureOffset = PeakPressureoffsetDictionary.GetFrequency(peakPressureOffset.Value);
            // Returns true in every case; nothing is validated here.
            return true;
        }
    }
}
