/*
 * Edits a reflex decay test. The constructor loads the stimulus table, the choices and the check
 * boxes from ReflexDecaySettings, and Save reads each control back into that same object. The
 * duration list is built from Durations, so its selected index maps straight back to seconds. The
 * warning level goes through ShowWarningDictionary text in both directions.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Edits a ReflexDecaySettings object: the stimuli with their highest level, the test
    /// duration, the level warning and the display of the decay graphs.
    /// </summary>
    public class ReflexDecaySetupControl : SetupControlBase
    {
        /// <summary>
        /// The only durations Save can write. The list entries and their indices follow this order.
        /// </summary>
        private static readonly int[] Durations = { 10, 15, 20, 25, 30 };

        private readonly ReflexDecaySettings settings;
        private readonly DataGridView stimuli;
        private readonly ZenveNo.UI.ComboBox testDuration;
        private readonly ZenveNo.UI.CheckBox manualIntensity;
        private readonly ZenveNo.UI.ComboBox showWarning;
        private readonly ZenveNo.UI.CheckBox agc;
        private readonly ZenveNo.UI.CheckBox noPressureCompensation;
        private readonly ZenveNo.UI.CheckBox displayPositive;
        private readonly ZenveNo.UI.CheckBox displayAs_0_15;

        public ReflexDecaySetupControl(TestSettings tSettings)
            : base(tSettings)
        {
            // The cast throws InvalidCastException for any other settings type.
            settings = (ReflexDecaySettings)tSettings;

            AddHeading(Properties.Resources.ReflexDecay);
            // Save reads the table back with the same two false flags, so both calls must change
            // together.
            stimuli = AddSubReflexTable(settings.SubReflexSettingsList, false, false);
            List<string> durations = new List<string>();
            foreach (int duration in Durations)
                durations.Add(duration + " s");
            // The stored duration is preselected by its text, for example "20 s".
            testDuration = AddChoice("Test duration", durations, settings.TestDuration + " s");
            manualIntensity = AddCheck("Manual intensity selection", settings.ManualIntensitySelection);
            showWarning = AddChoice("Warn at level", ShowWarningDictionary.GetShowWarningList(),
                ShowWarningDictionary.GetLevelAsString(settings.ShowWarningLevel));
            agc = AddCheck("AGC", settings.AGC);
            noPressureCompensation = AddCheck("No pressure compensation", settings.NoPressureCompensation);
            displayPositive = AddCheck("Display positive", settings.DisplayPositive);
            displayAs_0_15 = AddCheck("Display 0 to 0.15 ml", settings.DisplayAs_0_15);

            DoneInitializing();
        }

        public override bool Save()
        {
            settings.TestName = nameOfSelectedTestTextBox.Text;
            settings.SubReflexSettingsList = ReadSubReflexTable(stimuli, false, false);
            // The index picks from Durations, so index 2 saves 20. With no selection, -1 is raised
            // to 0 and 10 is saved.
            settings.TestDuration = Durations[System.Math.Max(0, testDuration.SelectedIndex)];
            settings.ManualIntensitySelection = manualIntensity.Checked;
            // A warning level must be selected, because its text is read without a null check and
            // turned back into an int.
            settings.ShowWarningLevel = ShowWarningDictionary.GetLevelAsInt(showWarning.SelectedItem.ToString());
            settings.AGC = agc.Checked;
            settings.NoPressureCompensation = noPressureCompensation.Checked;
            settings.DisplayPositive = displayPositive.Checked;
            settings.DisplayAs_0_15 = displayAs_0_15.Checked;
            return true;
        }
    }
}
