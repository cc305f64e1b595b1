using System;

namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// Converts wide band data (absorbance, admittance, phase) from the device's linearly spaced
    /// FFT bins, which cover 226 Hz to 8000 Hz, to fractional octave bands: with a resolution of N
    /// bands per octave the band centres lie 1/N octave apart, from 8000 Hz down to the 1/24
    /// octave band at 376 Hz (107 bands at N = 24).
    /// </summary>
    public class WideBandAbsorbanceAndFrequencyConverter
    {
        /// <summary>
        /// Frequency of the first FFT bin (Hz).
        /// </summary>
        private const double LowestBinFrequency = 226.0;

        /// <summary>
        /// Frequency of the last FFT bin and centre of the highest band (Hz).
        /// </summary>
        private const double HighestFrequency = 8000.0;

        /// <summary>
        /// Centre of the lowest band (Hz).
        /// </summary>
        private const double LowestBandFrequency = 376.0;

        /// <summary>
        /// The band centres for a resolution of octaveResolution bands per octave, lowest first.
        /// </summary>
        public void CalculateFrequenciesForOctaveAveraging(int octaveResolution, out double[] frequencies)
        {
            int count = 1 + (int)Math.Round(octaveResolution * Math.Log(HighestFrequency / LowestBandFrequency, 2));
            frequencies = new double[count];
            for (int i = 0; i < count; i++)
                frequencies[i] = HighestFrequency * Math.Pow(2, -(double)(count - 1 - i) / octaveResolution);
        }

        /// <summary>
        /// Averages the FFT bins in data over each band. The lowest band also takes every bin below
        /// it; a band that holds no bin gets the value interpolated at its centre.
        /// </summary>
        public void CalculateOctaveAveragedAbsorbances(int octaveResolution, double[] data, out double[] averages)
        {
            double[] centres;
            CalculateFrequenciesForOctaveAveraging(octaveResolution, out centres);
            averages = new double[centres.Length];
            double halfBand = Math.Pow(2, 0.5 / octaveResolution);
            for (int band = 0; band < centres.Length; band++)
            {
                double lower = band == 0 ? 0 : centres[band] / halfBand;
                double upper = centres[band] * halfBand;
                double sum = 0;
                int bins = 0;
                for (int bin = 0; bin < data.Length; bin++)
                {
                    double frequency = BinFrequency(bin, data.Length);
                    if (frequency >= lower && frequency < upper)
                    {
                        sum += data[bin];
                        bins++;
                    }
                }
                averages[band] = bins > 0 ? sum / bins : Interpolate(data, centres[band]);
            }
        }

        private static double BinFrequency(int bin, int binCount)
        {
            if (binCount < 2)
                return LowestBinFrequency;
            return LowestBinFrequency + bin * (HighestFrequency - LowestBinFrequency) / (binCount - 1);
        }

        private static double Interpolate(double[] data, double frequency)
        {
            if (data.Length == 0)
                return 0;
            if (data.Length == 1)
                return data[0];
            double position = (frequency - LowestBinFrequency) * (data.Length - 1) / (HighestFrequency - LowestBinFrequency);
            int bin = Math.Max(0, Math.Min(data.Length - 2, (int)Math.Floor(position)));
            double fraction = Math.Max(0, Math.Min(1, position - bin));
            return data[bin] + fraction * (data[bin + 1] - data[bin]);
        }
    }
}
