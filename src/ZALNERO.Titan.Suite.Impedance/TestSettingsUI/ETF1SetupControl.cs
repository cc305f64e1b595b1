/*
 * Builds the editor for one Eustachian tube function test on a non-perforated eardrum and writes
 * the edits back into the same settings object it was given. The constructor fills each control
 * from the settings through the base helpers, turns stored values into control positions with the
 * dictionaries, and calls DoneInitializing last. Save turns positions back into values, copies
 * every field and always returns true. The normative box is edited in a NormativeBoxControl that
 * works on a NormativeBoxSettings copy, so its five fields are copied out on load and copied back
 * in on save.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Edits an ETF1Settings object (Eustachian tube function, non-perforated eardrum): the
    /// pressure sweep, the pump speed, the normative box and the two instructions shown between
    /// the tympanograms.
    /// </summary>
    public class ETF1SetupControl : SetupControlBase
    {
        private readonly ETF1Settings settings;
        private readonly ZenveNo.UI.SetupScrollBar startPressure;
        private readonly ZenveNo.UI.SetupScrollBar stopPressure;
        private readonly ZenveNo.UI.ComboBox pumpSpeed;
        private readonly ZenveNo.UI.TextBox instruction1;
        private readonly ZenveNo.UI.TextBox instruction2;
        private readonly NormativeBoxControl normativeBox = new NormativeBoxControl();

        public ETF1SetupControl(TestSettings tSettings)
            : base(tSettings)
        {
            // The cast throws InvalidCastException unless the dialog passes ETF1Settings.
            settings = (ETF1Settings)tSettings;
            string daPa = Properties.Resources.daPa;

            AddHeading(Properties.Resources.ETFNonPerforatedEardrum);
            // Both scales hold indices: GetFrequencyIndex turns the stored daPa value into a start
            // position, and Save turns the position back with GetFrequency.
            startPressure = AddScale(Properties.Resources.startPressure, 37, PressureFrequenciesDictionary.GetFrequency,
                PressureFrequenciesDictionary.GetFrequencyIndex(settings.StartPressure), daPa);
            stopPressure = AddScale(Properties.Resources.stopPressure, 37, PressureFrequenciesDictionary.GetFrequency,
                PressureFrequenciesDictionary.GetFrequencyIndex(settings.StopPressure), daPa);
            // One entry per PumpSpeed value, in enum order. The stored speed is preselected by its
            // text, and Save maps the chosen text back with GetPumpSpeedEnum.
            List<string> speeds = new List<string>();
            foreach (PumpSpeed speed in Enum.GetValues(typeof(PumpSpeed)))
                speeds.Add(PumpSpeedDictionary.GetPumpSpeedText(speed));
            pumpSpeed = AddChoice("Pump speed", speeds, PumpSpeedDictionary.GetPumpSpeedText(settings.PumpSpeed));
            instruction1 = AddText("Instruction after the 1st tympanogram", settings.PauseSettingsInstruction1.Comment, true);
            instruction2 = AddText("Instruction after the 2nd tympanogram", settings.PauseSettingsInstruction2.Comment, true);

            normativeBox.Title = Properties.Resources.NormativeBoxParameters;
            normativeBox.CheckBoxText = Properties.Resources.ShowNormativeBox;
            // wBTSingleTympFrequency is left at its default, so the compliance rows are labelled
            // in ml.
            NormativeBoxSettings box = new NormativeBoxSettings();
            box.NormativeBoxVisable = settings.NormativeBoxVisable;
            box.NormativeBoxMinPRessure = settings.NormativeBoxMinPRessure;
            box.NormativeBoxMaxPressure = settings.NormativeBoxMaxPressure;
            box.NormativeBoxMinVolume = settings.NormativeBoxMinVolume;
            box.NormativeBoxMaxVolume = settings.NormativeBoxMaxVolume;
            normativeBox.SetNormativeBoxSettings(box);
            // Placed 10 pixels under the second instruction box, so it moves with that box.
            normativeBox.Location = new System.Drawing.Point(10, instruction2.Bottom + 10);
            // Hooked after SetNormativeBoxSettings, so loading the box reports nothing. Later box
            // edits raise the same PropertyChanged as the other controls.
            normativeBox.TestPropertyChangedEvent += (s, e) => PropertyChanged();
            Controls.Add(normativeBox);

            DoneInitializing();
        }

        public override bool Save()
        {
            settings.TestName = nameOfSelectedTestTextBox.Text;
            settings.StartPressure = PressureFrequenciesDictionary.GetFrequency(startPressure.Value);
            settings.StopPressure = PressureFrequenciesDictionary.GetFrequency(stopPressure.Value);
            // SelectedItem is read without a null check, so a pump speed must be selected when
            // Save runs.
            settings.PumpSpeed = PumpSpeedDictionary.GetPumpSpeedEnum(pumpSpeed.SelectedItem.ToString());
            settings.PauseSettingsInstruction1.Comment = instruction1.Text;
            settings.PauseSettingsInstruction2.Comment = instruction2.Text;
            // A new NormativeBoxSettings built from the control's current values. Min and max are
            // copied as edited, with no check on their order.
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
