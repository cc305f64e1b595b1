/*
 * Builds the editing panel for a tympanometry test and writes the edits back into the same
 * TympanometrySettings on Save. Pressures pass through PressureFrequenciesDictionary as scale
 * indexes, pump speed through PumpSpeedDictionary as text, and gradient as an enum name. The
 * normative box is a child control that gets a NormativeBoxSettings copy of the five box fields.
 * Save takes a new copy back from that control and copies its fields into the settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Edits a TympanometrySettings object: pressure sweep, probe tone, pump speed, gradient, the
    /// manual-mode pressure range and the normative box.
    /// </summary>
    public class TympanometrySetupControl : SetupControlBase
    {
        /// <summary>
        /// Probe tone item i is built from ProbeTones[i], and Save reads the array at the selected
        /// index, so reordering it changes which tone each item saves.
        /// </summary>
        private static readonly int[] ProbeTones = { 226, 678, 800, 1000 };

        private readonly TympanometrySettings settings;
        private readonly ZenveNo.UI.SetupScrollBar startPressure;
        private readonly ZenveNo.UI.SetupScrollBar stopPressure;
        private readonly ZenveNo.UI.ComboBox probeTone;
        private readonly ZenveNo.UI.ComboBox pumpSpeed;
        private readonly ZenveNo.UI.ComboBox gradient;
        private readonly ZenveNo.UI.SetupScrollBar manualMinPressure;
        private readonly ZenveNo.UI.SetupScrollBar manualMaxPressure;
        /// <summary>
        /// It is created with the field, so it already exists when the constructor configures it.
        /// </summary>
        private readonly NormativeBoxControl normativeBox = new NormativeBoxControl();

        public TympanometrySetupControl(TestSettings tSettings)
            : base(tSettings)
        {
            settings = (TympanometrySettings)tSettings;
            string daPa = Properties.Resources.daPa;

            startPressure = AddScale(Properties.Resources.startPressure, 37, PressureFrequenciesDictionary.GetFrequency,
                PressureFrequenciesDictionary.GetFrequencyIndex(settings.StartPressure), daPa);
            stopPressure = AddScale(Properties.Resources.stopPressure, 37, PressureFrequenciesDictionary.GetFrequency,
                PressureFrequenciesDictionary.GetFrequencyIndex(settings.StopPressure), daPa);

            List<string> tones = new List<string>();
            foreach (int tone in ProbeTones)
                tones.Add(tone + " " + Properties.Resources.Hz);
            // The list holds only the four tones in ProbeTones, so a stored frequency outside them
            // has no matching item.
            probeTone = AddChoice("Probe tone", tones, settings.ProbeToneFrequency + " " + Properties.Resources.Hz);

            List<string> speeds = new List<string>();
            foreach (PumpSpeed speed in Enum.GetValues(typeof(PumpSpeed)))
                speeds.Add(PumpSpeedDictionary.GetPumpSpeedText(speed));
            pumpSpeed = AddChoice("Pump speed", speeds, PumpSpeedDictionary.GetPumpSpeedText(settings.PumpSpeed));
            gradient = AddChoice("Gradient", Enum.GetNames(typeof(Gradient)), settings.Gradient.ToString());

            AddHeading("Manual mode");
            // The manual mode limits use the same index conversion as the sweep pressures.
            manualMinPressure = AddScale("Min. pressure", 37, PressureFrequenciesDictionary.GetFrequency,
                PressureFrequenciesDictionary.GetFrequencyIndex(settings.ManualModeMinPressure), daPa);
            manualMaxPressure = AddScale("Max. pressure", 37, PressureFrequenciesDictionary.GetFrequency,
                PressureFrequenciesDictionary.GetFrequencyIndex(settings.ManualModeMaxPressure), daPa);

            normativeBox.Title = Properties.Resources.NormativeBoxParameters;
            normativeBox.CheckBoxText = Properties.Resources.ShowNormativeBox;
            // 226 picks WBTF226, while 678, 800 and 1000 all pick WBTF1000. The value comes from
            // the stored probe tone, not from the combo box.
            normativeBox.wBTSingleTympFrequency = settings.ProbeToneFrequency == 226 ? WBTSingleTympFrequency.WBTF226 : WBTSingleTympFrequency.WBTF1000;
            NormativeBoxSettings box = new NormativeBoxSettings();
            box.NormativeBoxVisable = settings.NormativeBoxVisable;
            box.NormativeBoxMinPRessure = settings.NormativeBoxMinPRessure;
            box.NormativeBoxMaxPressure = settings.NormativeBoxMaxPressure;
            box.NormativeBoxMinVolume = settings.NormativeBoxMinVolume;
            box.NormativeBoxMaxVolume = settings.NormativeBoxMaxVolume;
            normativeBox.SetNormativeBoxSettings(box);
            // The box is placed 10 pixels below the bottom of the max pressure scale, so this line
            // must come after that scale is added.
            normativeBox.Location = new System.Drawing.Point(10, manualMaxPressure.Bottom + 10);
            // Every edit inside the box is forwarded to PropertyChanged, and the sender and
            // arguments are dropped.
            normativeBox.TestPropertyChangedEvent += (s, e) => PropertyChanged();
            Controls.Add(normativeBox);

            DoneInitializing();
        }

        public override bool Save()
        {
            settings.TestName = nameOfSelectedTestTextBox.Text;
            settings.StartPressure = PressureFrequenciesDictionary.GetFrequency(startPressure.Value);
            settings.StopPressure = PressureFrequenciesDictionary.GetFrequency(stopPressure.Value);
            // A SelectedIndex of -1 becomes 0 through Math.Max, so an empty selection saves 226.
            settings.ProbeToneFrequency = ProbeTones[Math.Max(0, probeTone.SelectedIndex)];
            settings.PumpSpeed = PumpSpeedDictionary.GetPumpSpeedEnum(pumpSpeed.SelectedItem.ToString());
            settings.Gradient = (Gradient)Enum.Parse(typeof(Gradient), gradient.SelectedItem.ToString());
            settings.ManualModeMinPressure = PressureFrequenciesDictionary.GetFrequency(manualMinPressure.Value);
            settings.ManualModeMaxPressure = PressureFrequenciesDictionary.GetFrequency(manualMaxPressure.Value);
            NormativeBoxSettings box = normativeBox.Save();
            settings.NormativeBoxVisable = box.NormativeBoxVisable;
            settings.NormativeBoxMinPRessure = box.NormativeBoxMinPRessure;
            settings.NormativeBoxMaxPressure = box.NormativeBoxMaxPressure;
            settings.NormativeBoxMinVolume = box.NormativeBoxMinVolume;
            settings.NormativeBoxMaxVolume = box.NormativeBoxMaxVolume;
            return true;
        }
    }
}
