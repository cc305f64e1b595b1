/*
 * Maps the level-increase steps 1 to 10, 15 and 20 between integer levels and display strings made
 * of the number, a space and Resources.dB. A static dictionary is filled on the first lookup in
 * either direction. A separately built list gives the same strings in ascending order for callers
 * that show the options. Both lookups return defaults instead of throwing on unknown input.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Titan.Suite.Impedance.Properties;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class LevelIncreaseDictionary
    {
        /// <summary>
        /// Keyed by level and holds the twelve entries added by InitDictionary once the first
        /// lookup has run.
        /// </summary>
        private static Dictionary<int, string> Dictionary = new Dictionary<int, string>(15);

        /// <summary>
        /// Guards the one-time fill, since a second InitDictionary call would throw on duplicate
        /// keys from Dictionary.Add.
        /// </summary>
        private static bool isDirectotyInit = false;

        private LevelIncreaseDictionary()
        {
        }

        private static void InitDictionary()
        {
            isDirectotyInit = true;
            Dictionary.Add(1, "1 " + Resources.dB);
            Dictionary.Add(2, "2 " + Resources.dB);
            Dictionary.Add(3, "3 " + Resources.dB);
            Dictionary.Add(4, "4 " + Resources.dB);
            Dictionary.Add(5, "5 " + Resources.dB);
            Dictionary.Add(6, "6 " + Resources.dB);
            Dictionary.Add(7, "7 " + Resources.dB);
            Dictionary.Add(8, "8 " + Resources.dB);
            Dictionary.Add(9, "9 " + Resources.dB);
            Dictionary.Add(10, "10 " + Resources.dB);
            Dictionary.Add(15, "15 " + Resources.dB);
            Dictionary.Add(20, "20 " + Resources.dB);
        }

        public static string GetLevelAsString(int level)
        {
            if (!isDirectotyInit) InitDictionary();
            // A level not in the table, such as 11 or 0, gives an empty string instead of an
            // exception.
            return Dictionary.ContainsKey(level) ? Dictionary[level] : "";
        }

        public static int GetLevelAsInt(string stringLevel)
        {
            if (!isDirectotyInit) InitDictionary();
            // Reverse lookup by exact string match; when nothing matches, FirstOrDefault yields a
            // default pair whose Key is 0, a level not in the table, so "12 " + Resources.dB
            // returns 0.
            return Dictionary.FirstOrDefault(x => x.Value == stringLevel).Key;
        }

        public static List<string> GetlevelIncreaseList()
        {
            // Built fresh on every call without reading Dictionary, so it does not trigger
            // initialization; its strings are composed the same way as the dictionary values, so
            // any item from it passed to GetLevelAsInt finds its level.
            return new List<string>(12)
            {
                "1 " + Resources.dB,
                "2 " + Resources.dB,
                "3 " + Resources.dB,
                "4 " + Resources.dB,
                "5 " + Resources.dB,
                "6 " + Resources.dB,
                "7 " + Resources.dB,
                "8 " + Resources.dB,
                "9 " + Resources.dB,
                "10 " + Resources.dB,
                "15 " + Resources.dB,
                "20 " + Resources.dB
            };
        }
    }
}
