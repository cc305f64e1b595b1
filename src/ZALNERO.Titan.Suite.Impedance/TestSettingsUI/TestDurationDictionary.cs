/*
 * Converts between a zero-based index and the five durations 30, 60, 90, 120 and 150, where value
 * = (index + 1) × 30. The table is filled on the first call to either method.
 */
using System;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    class TestDurationDictionary
    {
        private static Dictionary<int, int> Dictionary = new Dictionary<int, int>(40);
        private static bool isDirectotyInit = false;

        private TestDurationDictionary()
        {
        }

        private static void InitDictionary()
        {
            isDirectotyInit = true;
            Dictionary.Add(0, 30);
            Dictionary.Add(1, 60);
            Dictionary.Add(2, 90);
            Dictionary.Add(3, 120);
            Dictionary.Add(4, 150);
        }

        public static int GetFrequency(int index)
        {
            if (!isDirectotyInit) InitDictionary();
            // Index 2 gives 90; indices outside 0 to 4 return 0, which is not one of the
            // durations.
            if (0 <= index && index < Dictionary.Count)
                return Dictionary[index];
            else return 0;
        }

        public static int GetFrequencyIndex(int Frequency)
        {
            if (!isDirectotyInit) InitDictionary();
            // An unmatched duration such as 45 returns index 0, which maps back to 30.
            foreach (var i in Dictionary)
            {
                if (i.Value == Frequency)
                    return i.Key;
            }
            return 0;
        }
    }
}
