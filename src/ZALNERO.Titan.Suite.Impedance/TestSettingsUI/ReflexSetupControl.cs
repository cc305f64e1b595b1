/*
 * Edits reflex threshold and reflex growth tests, both of which the settings dialog sends here.
 * The constructor fills a main section and an Advanced section; the advanced values come from
 * settings.ReflexAdvancedSettings. Save writes the main values into the settings and the advanced
 * values into that nested object in place. Enum choices use member names in both directions, while
 * level step, probe tone and peak pressure offset go through their dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Edits the settings of a reflex threshold or growth test: the stimuli with their level
    /// search, the level step, the stop criteria and the advanced reflex settings.
    /// </summary>
    public class ReflexSetupControl : SetupControlBase
    {
        private readonly StandardReflexSettings settings;
        private readonly DataGridView stimuli;
        private readonly ZenveNo.UI.ComboBox levelIncrease;
        private readonly ZenveNo.UI.ComboBox stopCriteria;
        private readonly ZenveNo.UI.ComboBox testStopCriteria;
        private readonly ZenveNo.UI.ComboBox probeTone;
        private readonly ZenveNo.UI.SetupScrollBar peakPressureOffset;
        private readonly ZenveNo.UI.CheckBox agc;
        private readonly ZenveNo.UI.CheckBox compensateDrifting;
        private readonly ZenveNo.UI.CheckBox noPressureCompensation;
        private readonly ZenveNo.UI.CheckBox pumpActive;
        private readonly ZenveNo.UI.CheckBox integration;
        private readonly ZenveNo.UI.CheckBox displayAsGraph;
        private readonly ZenveNo.UI.CheckBox displayPositive;
        private readonly ZenveNo.UI.CheckBox displayAs_0_15;
        private readonly ZenveNo.UI.CheckBox showMean;
        private readonly ZenveNo.UI.CheckBox individualSelection;
        private readonly ZenveNo.UI.CheckBox reducePrinted;

        public ReflexSetupControl(TestSettings tSettings)
            : base(tSettings)
        {
            // The cast throws InvalidCastException unless the settings are StandardReflexSettings.
            settings = (StandardReflexSettings)tSettings;
            // Read once here for the initial values; Save reads the property again and edits
            // whatever object it returns then.
            ReflexAdvancedSettings advanced = settings.ReflexAdvancedSettings;

            AddHeading(Properties.Resources.Reflex);
            // Unlike the decay and latency editors, both table flags are true here, and Save reads
            // the table back with the same flags.
            stimuli = AddSubReflexTable(settings.SubReflexSettingsList, true, true);
            // The list and the preselection use LevelIncreaseDictionary text; Save turns the
            // chosen text back into an int with GetLevelAsInt.
            levelIncrease = AddChoice("Level step", LevelIncreaseDictionary.GetlevelIncreaseList(),
                LevelIncreaseDictionary.GetLevelAsString(settings.LevelIncrease));
            // The lists are the enum member names and the stored value is preselected by ToString,
            // so Enum.Parse in Save always finds the chosen name. Renaming a member changes the
            // text shown here.
            stopCriteria = AddChoice("Stop criteria", Enum.GetNames(typeof(StopCriteria)), settings.Stopcriteria.ToString());
            testStopCriteria = AddChoice("Reflex detection", Enum.GetNames(typeof(TestStopCriteria)), settings.TestStopCriteria.ToString());
            reducePrinted = AddCheck("Print fewer graphs", settings.ReduceNumberOfGraphsPrinted);

            AddHeading("Advanced");
            List<string> tones = new List<string>();
            // One entry per ProbeToneFrequency value, in enum order, shown by its dictionary text
            // and mapped back with GetProbeToneFrequencyEnum.
            foreach (ProbeToneFrequency tone in Enum.GetValues(typeof(ProbeToneFrequency)))
                tones.Add(ProbeToneFrequencyDictionary.GetProbeToneFrequencyText(tone));
            probeTone = AddChoice("Probe tone", tones, ProbeToneFrequencyDictionary.GetProbeToneFrequencyText(advanced.ProbeToneFrequency));
            // The scale holds an index; PeakPressureoffsetDictionary turns the stored daPa offset
            // into it here and back in Save.
            peakPressureOffset = AddScale("Peak pressure offset", 21, PeakPressureoffsetDictionary.GetFrequency,
                PeakPressureoffsetDictionary.GetFrequencyIndex(advanced.PeakPressureOffset), Properties.Resources.daPa);
            agc = AddCheck("AGC", advanced.AGC);
            compensateDrifting = AddCheck("Compensate for drifting", advanced.CompensateforGeneralDrifting);
            noPressureCompensation = AddCheck("No pressure compensation", advanced.NoPressureCompensation);
            pumpActive = AddCheck("Pump active between reflexes", advanced.PumpActiveBetweenReflexes);
            integration = AddCheck("Integration in reflex detection", advanced.UseIntegrationInReflexDetection);
            displayAsGraph = AddCheck("Display as graph", advanced.DisplayAsGraph);
            displayPositive = AddCheck("Display positive", advanced.DisplayPositive);
            displayAs_0_15 = AddCheck("Display 0 to 0.15 ml", advanced.DisplayAs_0_15);
            showMean = AddCheck("Show mean on graph", advanced.ShowMeanNumberOnGraph);
            individualSelection = AddCheck("Individual reflex selection", advanced.IndividualReflexSelection);

            DoneInitializing();
        }

        public override bool Save()
        {
            // Every choice box must have a selection, since SelectedItem is read below without
            // null checks.
            settings.TestName = nameOfSelectedTestTextBox.Text;
            settings.SubReflexSettingsList = ReadSubReflexTable(stimuli, true, true);
            settings.LevelIncrease = LevelIncreaseDictionary.GetLevelAsInt(levelIncrease.SelectedItem.ToString());
            settings.Stopcriteria = (StopCriteria)Enum.Parse(typeof(StopCriteria), stopCriteria.SelectedItem.ToString());
            settings.TestStopCriteria = (TestStopCriteria)Enum.Parse(typeof(TestStopCriteria), testStopCriteria.SelectedItem.ToString());
            settings.ReduceNumberOfGraphsPrinted = reducePrinted.Checked;

            // The existing advanced object is edited in place, not replaced.
            ReflexAdvancedSettings advanced = settings.ReflexAdvancedSettings;
            advanced.ProbeToneFrequency = ProbeToneFrequencyDictionary.GetProbeToneFrequencyEnum(probeTone.SelectedItem.ToString());
            advanced.PeakPressureOffset = PeakPressureoffsetDictionary.GetFrequency(peakPressureOffset.Value);
            advanced.AGC = agc.Checked;
            advanced.CompensateforGeneralDrifting = compensateDrifting.Checked;
            advanced.NoPressureCompensation = noPressureCompensation.Checked;
            advanced.PumpActiveBetweenReflexes = pumpActive.Checked;
            advanced.UseIntegrationInReflexDetection = integration.Checked;
            advanced.DisplayAsGraph = displayAsGraph.Checked;
            advanced.DisplayPositive = displayPositive.Checked;
            advanced.DisplayAs_0_15 = displayAs_0_15.Checked;
            advanced.ShowMeanNumberOnGraph = showMean.Checked;
            advanced.IndividualReflexSelection = individualSelection.Checked;
            return true;
        }
    }
}
