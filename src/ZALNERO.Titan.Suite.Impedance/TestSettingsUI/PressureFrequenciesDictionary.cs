/*
 * Maps a zero-based index onto pressure values from -600 to 300 in steps of 25, giving 37 entries
 * where value = index × 25 − 600, and maps values back to their index. The table is built once, on
 * the first call to either public method, and shared by all later calls. GetFrequency and
 * GetFrequencyIndex are inverses for values on the grid. Anything else falls back to 0 without an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Titan.Suite.Impedance.Properties;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    class PressureFrequenciesDictionary
    {
        /// <summary>
        /// Keyed 0 to 36 without gaps, so the index check against Count covers exactly the stored
        /// keys.
        /// </summary>
        private static Dictionary<int, int> pessureFrequenciesDictionary = new Dictionary<int, int>(40);
        /// <summary>
        /// Lets each public method fill the table only on first use; a second fill would throw from
        /// Dictionary.Add on key 0.
        /// </summary>
        private static bool isDirectotyInit = false;

        private PressureFrequenciesDictionary()
        {
        }

        private static void InitPressureFrequenciesDirectory()
        {
            isDirectotyInit = true;
            pessureFrequenciesDictionary.Add(0,-600);
            pessureFrequenciesDictionary.Add(1,-575);
            pessureFrequenciesDictionary.Add(2,-550);
            pessureFrequenciesDictionary.Add(3,-525);
            pessureFrequenciesDictionary.Add(4,-500);
            pessureFrequenciesDictionary.Add(5,-475);
            pessureFrequenciesDictionary.Add(6,-450);
            pessureFrequenciesDictionary.Add(7,-425);
            pessureFrequenciesDictionary.Add(8,-400);
            pessureFrequenciesDictionary.Add(9,-375);
            pessureFrequenciesDictionary.Add(10,-350);
            pessureFrequenciesDictionary.Add(11,-325);
            pessureFrequenciesDictionary.Add(12,-300);
            pessureFrequenciesDictionary.Add(13,-275);
            pessureFrequenciesDictionary.Add(14,-250);
            pessureFrequenciesDictionary.Add(15,-225);
            pessureFrequenciesDictionary.Add(16,-200);
            pessureFrequenciesDictionary.Add(17,-175);
            pessureFrequenciesDictionary.Add(18,-150);
            pessureFrequenciesDictionary.Add(19,-125);
            pessureFrequenciesDictionary.Add(20,-100);
            pessureFrequenciesDictionary.Add(21, -75);
            pessureFrequenciesDictionary.Add(22, -50);
            pessureFrequenciesDictionary.Add(23, -25);
            pessureFrequenciesDictionary.Add(24, 0);
            pessureFrequenciesDictionary.Add(25, 25);
            pessureFrequenciesDictionary.Add(26, 50);
            pessureFrequenciesDictionary.Add(27, 75);
            pessureFrequenciesDictionary.Add(28, 100);
            pessureFrequenciesDictionary.Add(29, 125);
            pessureFrequenciesDictionary.Add(30, 150);
            pessureFrequenciesDictionary.Add(31, 175);
            pessureFrequenciesDictionary.Add(32, 200);
            pessureFrequenciesDictionary.Add(33, 225);
            pessureFrequenciesDictionary.Add(34, 250);
            pessureFrequenciesDictionary.Add(35, 275);
            pessureFrequenciesDictionary.Add(36, 300);
        }

        public static int GetFrequency(int index)
        {
            if (!isDirectotyInit) InitPressureFrequenciesDirectory();
            // Index 26 gives 26 × 25 − 600 = 50; index 37 fails the Count test and returns 0, the
            // same value index 24 holds.
            if (index >= 0 && index < pessureFrequenciesDictionary.Count)
                return pessureFrequenciesDictionary[index];
            else return 0;
        }

        public static int GetFrequencyIndex(int Frequency)
        {
            if (!isDirectotyInit) InitPressureFrequenciesDirectory();
            // Stops at the first exact match, so 50 returns 26; a value off the grid such as 60
            // returns index 0, whose value is -600, not index 24 where 0 is stored.
            foreach (var i in pessureFrequenciesDictionary)
            {
                if (i.Value == Frequency)
                    return i.Key;
            }
            return 0;
        }
    }
}
