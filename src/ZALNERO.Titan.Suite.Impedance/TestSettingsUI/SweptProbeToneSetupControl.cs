/*
 * Builds the editing panel for a swept probe tone test and writes the edits back on Save. The
 * constructor turns each stored value into the form its control shows. Pressures become scale
 * indexes, pump speed becomes display text, probe tones become "<n> Hz" items and the frequency
 * steps become enum names. Save reverses each conversion into the same SweptProbeToneSettings
 * object.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Edits a SweptProbeToneSettings object: the pressure sweep of the tympanograms before and
    /// after, their probe tones, and the swept frequency range and steps.
    /// </summary>
    public class SweptProbeToneSetupControl : SetupControlBase
    {
        /// <summary>
        /// Each probe tone item is built from this array in order, and Save reads the array at the
        /// selected index, so item i always stands for ProbeTones[i].
        /// </summary>
        private static readonly int[] ProbeTones = { 226, 678, 800, 1000 };

        private readonly SweptProbeToneSettings settings;
        private readonly ZenveNo.UI.SetupScrollBar startPressure;
        private readonly ZenveNo.UI.SetupScrollBar stopPressure;
        private readonly ZenveNo.UI.ComboBox pumpSpeed;
        private readonly ZenveNo.UI.ComboBox preProbeTone;
        private readonly ZenveNo.UI.ComboBox postProbeTone;
        private readonly System.Windows.Forms.NumericUpDown startFrequency;
        private readonly System.Windows.Forms.NumericUpDown stopFrequency;
        private readonly ZenveNo.UI.ComboBox interval;

        public SweptProbeToneSetupControl(TestSettings tSettings)
            : base(tSettings)
        {
            // The cast throws InvalidCastException if another settings type is passed in.
            settings = (SweptProbeToneSettings)tSettings;
            string daPa = Properties.Resources.daPa;
            string hz = Properties.Resources.Hz;

            // The stored pressure becomes a scale index here, and Save maps the scale's Value back
            // with GetFrequency, so these two lookups have to stay inverses.
            startPressure = AddScale(Properties.Resources.startPressure, 37, PressureFrequenciesDictionary.GetFrequency,
                PressureFrequenciesDictionary.GetFrequencyIndex(settings.StartPressure), daPa);
            stopPressure = AddScale(Properties.Resources.stopPressure, 37, PressureFrequenciesDictionary.GetFrequency,
                PressureFrequenciesDictionary.GetFrequencyIndex(settings.StopPressure), daPa);
            List<string> speeds = new List<string>();
            foreach (PumpSpeed speed in Enum.GetValues(typeof(PumpSpeed)))
                speeds.Add(PumpSpeedDictionary.GetPumpSpeedText(speed));
            pumpSpeed = AddChoice("Pump speed", speeds, PumpSpeedDictionary.GetPumpSpeedText(settings.PumpSpeed));

            List<string> tones = new List<string>();
            foreach (int tone in ProbeTones)
                tones.Add(tone + " " + hz);
            preProbeTone = AddChoice("Probe tone before", tones, settings.PreProbeToneFrequency + " " + hz);
            postProbeTone = AddChoice("Probe tone after", tones, settings.PostProbeToneFrequency + " " + hz);

            startFrequency = AddNumber("Start frequency (Hz)", 250, 2000, 50, settings.StartFreq, 0);
            stopFrequency = AddNumber("Stop frequency (Hz)", 250, 2000, 50, settings.StopFreq, 0);
            interval = AddChoice("Frequency steps", Enum.GetNames(typeof(SweptProbeToneFreqInterval)), settings.SweptProbeToneFreqInterval.ToString());

            DoneInitializing();
        }

        public override bool Save()
        {
            settings.TestName = nameOfSelectedTestTextBox.Text;
            settings.StartPressure = PressureFrequenciesDictionary.GetFrequency(startPressure.Value);
            settings.StopPressure = PressureFrequenciesDictionary.GetFrequency(stopPressure.Value);
            settings.PumpSpeed = PumpSpeedDictionary.GetPumpSpeedEnum(pumpSpeed.SelectedItem.ToString());
            // With nothing selected, SelectedIndex is -1 and Math.Max makes it 0, so 226 is saved;
            // selecting the third item gives index 2 and saves 800.
            settings.PreProbeToneFrequency = ProbeTones[Math.Max(0, preProbeTone.SelectedIndex)];
            settings.PostProbeToneFrequency = ProbeTones[Math.Max(0, postProbeTone.SelectedIndex)];
            // The cast drops any fraction of the decimal Value.
            settings.StartFreq = (int)startFrequency.Value;
            settings.StopFreq = (int)stopFrequency.Value;
            // The items are the enum's own names, so Enum.Parse maps the selected text straight
            // back to its member.
            settings.SweptProbeToneFreqInterval = (SweptProbeToneFreqInterval)Enum.Parse(typeof(SweptProbeToneFreqInterval), interval.SelectedItem.ToString());
            return true;
        }
    }
}
