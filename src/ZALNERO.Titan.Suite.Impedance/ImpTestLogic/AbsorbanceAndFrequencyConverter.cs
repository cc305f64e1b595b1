using System;
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// The frequencies of the wide band absorbance in fractional octave steps.
    /// </summary>
    public class AbsorbanceAndFrequencyConverter
    {
        private const double LowestFrequency = 226.0;
        private const double HighestFrequency = 8000.0;

        /// <summary>
        /// Frequencies from 226 Hz to 8 kHz, resolution steps per octave (24 gives 1/24 octave).
        /// </summary>
        public void CalculateFrequenciesForOctaveAveraging(int resolution, out double[] frequencies)
        {
            List<double> list = new List<double>();
            for (int step = 0; ; step++)
            {
                double frequency = LowestFrequency * Math.Pow(2.0, (double)step / resolution);
                if (frequency > HighestFrequency)
                    break;
                list.Add(frequency);
            }
            frequencies = list.ToArray();
        }
    }
}
