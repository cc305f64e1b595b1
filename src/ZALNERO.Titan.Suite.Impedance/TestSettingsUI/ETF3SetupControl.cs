/*
 * Edits a patulous Eustachian tube test. The duration scale and the instruction are loaded from
 * ETF3Settings, and Save writes them, with the name from the base name box, back into that same
 * object.
 */
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Edits an ETF3Settings object (patulous Eustachian tube): the test duration and the
    /// instruction shown before the test.
    /// </summary>
    public class ETF3SetupControl : SetupControlBase
    {
        private readonly ETF3Settings settings;
        private readonly ZenveNo.UI.SetupScrollBar testDuration;
        private readonly ZenveNo.UI.TextBox instruction;

        public ETF3SetupControl(TestSettings tSettings)
            : base(tSettings)
        {
            // The cast throws InvalidCastException for any other settings type.
            settings = (ETF3Settings)tSettings;

            AddHeading(Properties.Resources.ETFPatulousEustachianTube);
            // TestDurationDictionary turns the stored seconds into a scale position, and Save
            // turns the position back.
            testDuration = AddScale("Test duration", 5, TestDurationDictionary.GetFrequency,
                TestDurationDictionary.GetFrequencyIndex(settings.TestDuration), "s");
            instruction = AddText("Instruction", settings.PauseSettings.Comment, true);

            DoneInitializing();
        }

        public override bool Save()
        {
            settings.TestName = nameOfSelectedTestTextBox.Text;
            settings.TestDuration = TestDurationDictionary.GetFrequency(testDuration.Value);
            settings.PauseSettings.Comment = instruction.Text;
            return true;
        }
    }
}
