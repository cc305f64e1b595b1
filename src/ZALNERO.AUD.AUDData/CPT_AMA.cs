/*
 * Turns one threshold, given as a frequency and an intensity, into a weight read from a fixed 19
 * by 4 table. Two switch methods map the exact frequency and the intensity to a column and a row.
 * GetIndex combines them and returns 0 for anything off the grid. ToneDataSet.RecalculateCPT sums
 * these weights over the four frequencies to get an ear's CPT value.
 */
namespace ZALNERO.AUD.AUDData
{
    public class CPT_AMA
    {
        /// <summary>
        /// Only whole multiples of 5 from 10 to 100 have a row, so 10 gives 0 and 100 gives 18.
        /// Anything else, such as 42 or 5, gives -1.
        /// </summary>
        private int IntensityIndex(int intensity)
        // intensity in dB HL
        {
            switch (intensity)
            {
                case 10:
                    return 0;
                case 15:
                    return 1;
                case 20:
                    return 2;
                case 25:
                    return 3;
                case 30:
                    return 4;
                case 35:
                    return 5;
                case 40:
                    return 6;
                case 45:
                    return 7;
                case 50:
                    return 8;
                case 55:
                    return 9;
                case 60:
                    return 10;
                case 65:
                    return 11;
                case 70:
                    return 12;
                case 75:
                    return 13;
                case 80:
                    return 14;
                case 85:
                    return 15;
                case 90:
                    return 16;
                case 95:
                    return 17;
                case 100:
                    return 18;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Only the four exact frequencies have a column. Values such as 750 or 3000 give -1, so
        /// they add nothing to a CPT sum.
        /// </summary>
        private int FrequencyIndex(int frequency)
        // frequency in Hz
        {
            switch (frequency)
            {
                case 500:
                    return 0;
                case 1000:
                    return 1;
                case 2000:
                    return 2;
                case 4000:
                    return 3;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// The intensity is clamped to 100, so a 110 dB threshold reads the last row. The casts
        /// then truncate, so 42.7 becomes 42, which has no row, and the method returns 0.
        /// Intensities below 10 also return 0.
        /// </summary>
        public double GetIndex(double frequency, double intensity)
        {
            if (intensity > 100)
            {
                intensity = 100;
            }

            int intensityIndex = IntensityIndex((int)intensity);

            int frequencyIndex = FrequencyIndex((int)frequency);

            if (intensityIndex != -1 && frequencyIndex != -1)
            {
                return data[intensityIndex, frequencyIndex];
            }

            return 0;
        }

        /// <summary>
        /// Rows run from 10 dB in 5 dB steps, and columns are 500, 1000, 2000 and 4000 Hz. For
        /// example, 50 dB at 2000 Hz gives row 8, column 2, which is 22.4. The last two rows are
        /// equal, so 95 and 100 dB weigh the same.
        /// </summary>
        private double[,] data =
        {
            {0.2,0.3,0.4,0.1},
            {0.5,0.9,1.3,0.3},
            {1.1,2.1,2.9,0.9},
            {1.8,3.6,4.9,1.7},
            {2.6,5.4,7.3,2.7},
            {3.7,7.7,9.8,3.8},
            {4.9,10.2,12.9,5.0},
            {6.3,13.0,17.3,6.4},
            {7.9,15.7,22.4,8.0},
            {9.6,19.0,25.7,9.7},
            {11.3,21.5,28.0,11.2},
            {12.8,23.5,30.2,12.5},
            {13.8,25.5,32.2,13.5},
            {14.6,27.2,34.0,14.2},
            {14.8,28.8,35.8,14.6},
            {14.9,29.8,37.5,14.8},
            {15.0,29.9,39.2,14.9},
            {15.0,30.0,40.0,15.0},
            {15.0,30.0,40.0,15.0}
        };
    }
}
