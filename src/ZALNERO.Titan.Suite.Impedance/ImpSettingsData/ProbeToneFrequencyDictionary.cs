using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Frequency in Hz and display text of the reflex probe tones.
    /// </summary>
    public class ProbeToneFrequencyDictionary
    {
        private ProbeToneFrequencyDictionary()
        {
        }

        public static int ConvertProbeToneFrequencyToInt(ProbeToneFrequency probeToneFrequency)
        {
            switch (probeToneFrequency)
            {
                case ProbeToneFrequency.F678: return 678;
                case ProbeToneFrequency.F800: return 800;
                case ProbeToneFrequency.F1000: return 1000;
                default: return 226;
            }
        }

        /// <summary>
        /// The probe tone of a text such as "678 Hz" or "678"; 226 Hz when the text names none.
        /// </summary>
        public static ProbeToneFrequency GetProbeToneFrequencyEnum(string text)
        {
            foreach (ProbeToneFrequency f in System.Enum.GetValues(typeof(ProbeToneFrequency)))
            {
                if (text != null && (text.Trim() == GetProbeToneFrequencyText(f) || text.Trim() == ConvertProbeToneFrequencyToInt(f).ToString()))
                    return f;
            }
            return ProbeToneFrequency.F226;
        }

        public static string GetProbeToneFrequencyText(ProbeToneFrequency probeToneFrequency)
        {
            return ConvertProbeToneFrequencyToInt(probeToneFrequency) + " Hz";
        }
    }
}
