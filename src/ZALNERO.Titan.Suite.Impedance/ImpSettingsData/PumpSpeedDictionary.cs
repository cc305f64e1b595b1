using System.Collections.Generic;
using System.Linq;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Display texts of the pump speeds. GetPumpSpeedTextListWBT lists the speeds a wide band
    /// tympanogram can use, in the same texts.
    /// </summary>
    public class PumpSpeedDictionary
    {
        private static Dictionary<PumpSpeed, string> Dictionary = new Dictionary<PumpSpeed, string>(5)
        {
            { PumpSpeed.PumpSpeedSlow, "Slow" },
            { PumpSpeed.PumpSpeedMedium, "Medium" },
            { PumpSpeed.PumpSpeedFast, "Fast" },
            { PumpSpeed.PumpSpeedFast2, "Very fast" }
        };

        private PumpSpeedDictionary()
        {
        }

        public static string GetPumpSpeedText(PumpSpeed pumpSpeed)
        {
            return Dictionary.ContainsKey(pumpSpeed) ? Dictionary[pumpSpeed] : "";
        }

        /// <summary>
        /// Text not found in the table gives the first speed, slow.
        /// </summary>
        public static PumpSpeed GetPumpSpeedEnum(string text)
        {
            return Dictionary.FirstOrDefault(x => x.Value == text).Key;
        }

        public static List<string> GetPumpSpeedTextListWBT()
        {
            return new List<string>(Dictionary.Values);
        }
    }
}
