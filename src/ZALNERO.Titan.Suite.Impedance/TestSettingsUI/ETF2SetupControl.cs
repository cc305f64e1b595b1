/*
 * Edits one Eustachian tube function test on a perforated eardrum. The start pressure scale, the
 * duration scale and the instruction are loaded from ETF2Settings in the constructor. Save writes
 * them back into that same object and always returns true.
 */
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Edits an ETF2Settings object (Eustachian tube function, perforated eardrum): the start
    /// pressure, the test duration and the instruction shown before the test.
    /// </summary>
    public class ETF2SetupControl : SetupControlBase
    {
        private readonly ETF2Settings settings;
        private readonly ZenveNo.UI.SetupScrollBar startPressure;
        private readonly ZenveNo.UI.SetupScrollBar testDuration;
        private readonly ZenveNo.UI.TextBox instruction;

        public ETF2SetupControl(TestSettings tSettings)
            : base(tSettings)
        {
            // The cast throws InvalidCastException for any other settings type.
            settings = (ETF2Settings)tSettings;

            AddHeading(Properties.Resources.ETFPerforatedEardrum);
            // Each scale holds an index: the dictionaries turn the stored daPa or seconds value
            // into a position here, and Save turns the position back into a value.
            startPressure = AddScale(Properties.Resources.startPressure, 37, PressureFrequenciesDictionary.GetFrequency,
                PressureFrequenciesDictionary.GetFrequencyIndex(settings.StartPressure), Properties.Resources.daPa);
            testDuration = AddScale("Test duration", 5, TestDurationDictionary.GetFrequency,
                TestDurationDictionary.GetFrequencyIndex(settings.TestDuration), "s");
            instruction = AddText("Instruction", settings.PauseSettings.Comment, true);

            DoneInitializing();
        }

        public override bool Save()
        {
            settings.TestName = nameOfSelectedTestTextBox.Text;
            settings.StartPressure = PressureFrequenciesDictionary.GetFrequency(startPressure.Value);
            settings.TestDuration = TestDurationDictionary.GetFrequency(testDuration.Value);
            // The instruction lives in the settings' PauseSettings object, which is changed in
            // place.
            settings.PauseSettings.Comment = instruction.Text;
            return true;
        }
    }
}
