/*
 * Translates a zero-based index into a pressure offset and back, with the table running from -50
 * at index 0 to 50 at index 20 in steps of 5, so offset = index × 5 − 50. The 21 entries are added
 * on the first call to either method and kept for the life of the process. Out-of-range indices
 * and unknown offsets fall back to 0 instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    class PeakPressureoffsetDictionary
    {
        /// <summary>
        /// Keys run from 0 without gaps, which lets GetFrequency test the index against Count
        /// instead of ContainsKey.
        /// </summary>
        private static Dictionary<int, int> peakPressureOffsetDictionary = new Dictionary<int, int>(40);
        private static bool isDirectotyInit = false;

        private PeakPressureoffsetDictionary()
        {
        }

        private static void InitDictionary()
        {
            // Set before the entries are added so later calls skip the fill, which would otherwise
            // throw on duplicate keys.
            isDirectotyInit = true;
            peakPressureOffsetDictionary.Add(0, -50);
            peakPressureOffsetDictionary.Add(1, -45);
            peakPressureOffsetDictionary.Add(2, -40);
            peakPressureOffsetDictionary.Add(3, -35);
            peakPressureOffsetDictionary.Add(4, -30);
            peakPressureOffsetDictionary.Add(5, -25);
            peakPressureOffsetDictionary.Add(6, -20);
            peakPressureOffsetDictionary.Add(7, -15);
            peakPressureOffsetDictionary.Add(8, -10);
            peakPressureOffsetDictionary.Add(9, -5);
            peakPressureOffsetDictionary.Add(10, 0);
            peakPressureOffsetDictionary.Add(11, 5);
            peakPressureOffsetDictionary.Add(12, 10);
            peakPressureOffsetDictionary.Add(13, 15);
            peakPressureOffsetDictionary.Add(14, 20);
            peakPressureOffsetDictionary.Add(15, 25);
            peakPressureOffsetDictionary.Add(16, 30);
            peakPressureOffsetDictionary.Add(17, 35);
            peakPressureOffsetDictionary.Add(18, 40);
            peakPressureOffsetDictionary.Add(19, 45);
            peakPressureOffsetDictionary.Add(20, 50);
        }

        public static int GetFrequency(int index)
        {
            if (!isDirectotyInit) InitDictionary();
            // Index 13 gives 13 × 5 − 50 = 15; index 21 or -1 returns 0, which is also the offset
            // stored at index 10.
            if (0 <= index && index < peakPressureOffsetDictionary.Count)
                return peakPressureOffsetDictionary[index];
            else return 0;
        }

        public static int GetFrequencyIndex(int Frequency)
        {
            if (!isDirectotyInit) InitDictionary();
            // Linear scan for the first key whose value matches exactly; an offset off the 5-step
            // grid, such as 12, finds nothing and returns index 0, whose offset is -50.
            foreach (var i in peakPressureOffsetDictionary)
            {
                if (i.Value == Frequency)
                    return i.Key;
            }
            return 0;
        }
    }
}
