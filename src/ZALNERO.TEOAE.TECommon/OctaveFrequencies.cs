using System;
using System.Collections.Generic;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Octave arithmetic for band edges: the width of a range in octaves, and the band edges of a
    /// fraction of an octave within a frequency range.
    /// </summary>
    public class OctaveFrequencies
    {
        private static OctaveFrequencies instance;

        public static OctaveFrequencies Instance
        {
            get
            {
                if (instance == null)
                    instance = new OctaveFrequencies();
                return instance;
            }
        }

        /// <summary>
        /// Width of lower..upper in octaves, e.g. 1000 and 2000 give 1.
        /// </summary>
        public static double GetResolution(int lower, int upper)
        {
            return Math.Log((double)upper / lower, 2.0);
        }

        /// <summary>
        /// Fills the band edges 1/res octave apart, counted from 1 kHz, that lie within min..max:
        /// el gets the exact edges and fl the nominal ones, the nearest standard frequency of each.
        /// </summary>
        public void GetList(int min, int max, Resolution res, ref List<int> fl, ref List<int> el)
        {
            fl.Clear();
            el.Clear();
            int steps = (int)res;
            int first = (int)Math.Ceiling(steps * Math.Log(min / 1000.0, 2.0) - 1e-9);
            for (int k = first; ; k++)
            {
                double exact = 1000.0 * Math.Pow(2.0, (double)k / steps);
                if (exact > max + 1e-6)
                    break;
                el.Add((int)Math.Round(exact));
                fl.Add(Nominal(exact));
            }
        }

        private static int Nominal(double frequency)
        {
            int best = ZenveNo.GeneralHardware.OctaveFrequencies.Frequencies[0];
            foreach (int f in ZenveNo.GeneralHardware.OctaveFrequencies.Frequencies)
            {
                if (Math.Abs(Math.Log(f / frequency)) < Math.Abs(Math.Log(best / frequency)))
                    best = f;
            }
            return best;
        }
    }
}
