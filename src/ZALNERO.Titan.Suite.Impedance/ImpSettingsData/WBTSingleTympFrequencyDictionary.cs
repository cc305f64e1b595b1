/*
 * Maps the curves a wide band tympanogram graph can show to their display texts and back. It uses
 * one static table, and the private constructor keeps other code from creating instances.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Display texts of the curves a wide band tympanogram graph can show.
    /// </summary>
    public class WBTSingleTympFrequencyDictionary
    {
        /// <summary>
        /// Eight entries with distinct texts, so each text maps back to exactly one member;
        /// Undefined has no entry.
        /// </summary>
        private static Dictionary<WBTSingleTympFrequency, string> Dictionary = new Dictionary<WBTSingleTympFrequency, string>(10)
        {
            { WBTSingleTympFrequency.WBTF226, "226 Hz" },
            { WBTSingleTympFrequency.WBTF678, "678 Hz" },
            { WBTSingleTympFrequency.WBTF800, "800 Hz" },
            { WBTSingleTympFrequency.WBTF1000, "1000 Hz" },
            { WBTSingleTympFrequency.ResonanceFrequency, "Resonance frequency" },
            { WBTSingleTympFrequency.WBTAbsorbance, "Absorbance" },
            { WBTSingleTympFrequency.WBTAdultAbsorbance, "Absorbance 226 Hz - 2 kHz" },
            { WBTSingleTympFrequency.WBTChildAbsorbance, "Absorbance 795 Hz - 2 kHz" }
        };

        private WBTSingleTympFrequencyDictionary()
        {
        }

        public static string GetWBTSingleTympFrequencyText(WBTSingleTympFrequency frequency)
        {
            // A member without an entry, such as Undefined, gives the empty string, which
            // GetWBTSingleTympFrequencyEnum turns back into Undefined.
            return Dictionary.ContainsKey(frequency) ? Dictionary[frequency] : "";
        }

        /// <summary>
        /// Text not found in the table gives Undefined.
        /// </summary>
        public static WBTSingleTympFrequency GetWBTSingleTympFrequencyEnum(string text)
        {
            // A linear search with an exact, case-sensitive match: "1000 Hz" gives WBTF1000, while
            // "1000 hz" or "" gives Undefined.
            foreach (KeyValuePair<WBTSingleTympFrequency, string> kvp in Dictionary)
            {
                if (kvp.Value == text)
                    return kvp.Key;
            }
            return WBTSingleTympFrequency.Undefined;
        }

        /// <summary>
        /// Returns a new list of the eight texts, which the caller may change without touching the
        /// table.
        /// </summary>
        public static List<string> GetWBTSingleTympFrequencyTextList()
        {
            return Dictionary.Values.ToList();
        }
    }
}
