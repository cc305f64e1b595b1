using System.Collections.Generic;
using System.Linq;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Texts, frequencies and maximum levels of the reflex stimuli. The maximum levels start at the
    /// values below and are replaced by the device's own maxima (HWMaximalConvert) once they are
    /// read; a maximum of 0 means the stimulus cannot be played on that output.
    /// </summary>
    public class StimulusDictionary
    {
        private static Dictionary<Stimulus, string> Dictionary = new Dictionary<Stimulus, string>(10);

        private static Dictionary<Stimulus, int> maxIpsiLevel = new Dictionary<Stimulus, int>
        {
            { Stimulus.Hz500, 100 },
            { Stimulus.Hz1000, 105 },
            { Stimulus.Hz2000, 105 },
            { Stimulus.Hz4000, 100 },
            { Stimulus.BroadBandNoise, 95 }
        };

        private static Dictionary<Stimulus, int> maxContraLevel = new Dictionary<Stimulus, int>
        {
            { Stimulus.Hz500, 110 },
            { Stimulus.Hz1000, 120 },
            { Stimulus.Hz2000, 120 },
            { Stimulus.Hz4000, 115 },
            { Stimulus.BroadBandNoise, 115 }
        };

        /// <summary>
        /// Set before the entries are added, so a failed fill is never retried.
        /// </summary>
        private static bool isDirectotyInit = false;

        private StimulusDictionary()
        {
        }

        private static void InitDictionary()
        {
            isDirectotyInit = true;
            Dictionary.Add(Stimulus.Hz500, "500 Hz");
            Dictionary.Add(Stimulus.Hz1000, "1 kHz");
            Dictionary.Add(Stimulus.Hz2000, "2 kHz");
            Dictionary.Add(Stimulus.Hz4000, "4 kHz");
            Dictionary.Add(Stimulus.BroadBandNoise, "BBN");
        }

        public static string GetStimulusText(Stimulus stimulus)
        {
            if (!isDirectotyInit) InitDictionary();
            return Dictionary.ContainsKey(stimulus) ? Dictionary[stimulus] : "";
        }

        /// <summary>
        /// Text not found in the table gives the first stimulus, 500 Hz.
        /// </summary>
        public static Stimulus GetStimulusEnum(string text)
        {
            if (!isDirectotyInit) InitDictionary();
            return Dictionary.FirstOrDefault(x => x.Value == text).Key;
        }

        /// <summary>
        /// The stimulus frequency in Hz; a noise has none and gives 0.
        /// </summary>
        public static int GetStimulusAsInt(Stimulus stimulus)
        {
            switch (stimulus)
            {
                case Stimulus.Hz500: return 500;
                case Stimulus.Hz1000: return 1000;
                case Stimulus.Hz2000: return 2000;
                case Stimulus.Hz4000: return 4000;
                default: return 0;
            }
        }

        /// <summary>
        /// Texts of the stimuli the probe can play, in enum order.
        /// </summary>
        public static List<string> GetIpsiStimulusTextList()
        {
            return GetTextList(maxIpsiLevel);
        }

        /// <summary>
        /// Texts of the stimuli the contralateral earphone can play, in enum order.
        /// </summary>
        public static List<string> GetContraStimulusTextList()
        {
            return GetTextList(maxContraLevel);
        }

        private static List<string> GetTextList(Dictionary<Stimulus, int> maxLevels)
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<Stimulus, int> kvp in maxLevels.OrderBy(x => x.Key))
            {
                if (kvp.Value > 0)
                    list.Add(GetStimulusText(kvp.Key));
            }
            return list;
        }

        public static int GetMaxIpsiLevel(Stimulus stimulus)
        {
            return maxIpsiLevel.ContainsKey(stimulus) ? maxIpsiLevel[stimulus] : 0;
        }

        public static int GetMaxContraLevel(Stimulus stimulus)
        {
            return maxContraLevel.ContainsKey(stimulus) ? maxContraLevel[stimulus] : 0;
        }

        public static int GetMaxLevel(Output output, Stimulus stimulus)
        {
            return output == Output.Ipsi ? GetMaxIpsiLevel(stimulus) : GetMaxContraLevel(stimulus);
        }

        /// <summary>
        /// True when the stimulus can be played on the output at the level.
        /// </summary>
        public static bool IsValidCombination(Output output, Stimulus stimulus, int level)
        {
            int max = GetMaxLevel(output, stimulus);
            return max > 0 && 0 <= level && level <= max;
        }

        /// <summary>
        /// Stores a maximum read from the device.
        /// </summary>
        public static void SetMaxLevel(Output output, Stimulus stimulus, int level)
        {
            if (output == Output.Ipsi)
                maxIpsiLevel[stimulus] = level;
            else
                maxContraLevel[stimulus] = level;
        }
    }
}
