/*
 * Converts warning thresholds between integers and display strings, with 0 standing for
 * Resources.OFF and 95 to 120 in steps of 5 shown as that number followed by Resources.dB. The
 * dictionary is filled on the first lookup, while GetShowWarningList builds the same seven strings
 * in order on its own.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Titan.Suite.Impedance.Properties;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    class ShowWarningDictionary
    {
        private static Dictionary<int, string> Dictionary = new Dictionary<int, string>(15);

        private static bool isDirectotyInit = false;

        private ShowWarningDictionary()
        {
        }

        private static void InitDictionary()
        {
            isDirectotyInit = true;
            // Key 0 carries the OFF text, so both fallbacks below land on the off state.
            Dictionary.Add(0, Resources.OFF);
            Dictionary.Add(95, "95 " + Resources.dB);
            Dictionary.Add(100, "100 " + Resources.dB);
            Dictionary.Add(105, "105 " + Resources.dB);
            Dictionary.Add(110, "110 " + Resources.dB);
            Dictionary.Add(115, "115 " + Resources.dB);
            Dictionary.Add(120, "120 " + Resources.dB);
        }

        public static string GetLevelAsString(int level)
        {
            if (!isDirectotyInit) InitDictionary();
            // An unknown level such as 97 is shown as OFF rather than as an empty string.
            return Dictionary.ContainsKey(level) ? Dictionary[level] : Resources.OFF;
        }

        public static int GetLevelAsInt(string stringLevel)
        {
            if (!isDirectotyInit) InitDictionary();
            // An unmatched string yields the default pair's Key 0, which is the OFF entry, so
            // unrecognized text reads back as off.
            return Dictionary.FirstOrDefault(x => x.Value == stringLevel).Key;
        }

        public static List<string> GetShowWarningList()
        {
            return new List<string>(12)
            {
                Resources.OFF,
                "95 " + Resources.dB,
                "100 " + Resources.dB,
                "105 " + Resources.dB,
                "110 " + Resources.dB,
                "115 " + Resources.dB,
                "120 " + Resources.dB
            };
        }
    }
}
