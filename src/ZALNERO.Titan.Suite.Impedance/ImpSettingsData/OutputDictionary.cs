using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Display texts of the reflex outputs, in full and in the short form of the matrix labels.
    /// </summary>
    public class OutputDictionary
    {
        private OutputDictionary()
        {
        }

        public static string GetOutputText(Output output)
        {
            return output == Output.Ipsi ? "Ipsilateral" : "Contralateral";
        }

        public static string GetOutputTextAsSmallFormat(Output output)
        {
            return output == Output.Ipsi ? "I" : "C";
        }
    }
}
