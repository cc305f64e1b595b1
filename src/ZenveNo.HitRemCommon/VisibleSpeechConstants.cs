/*
 * Holds fixed audiometric tables as static data (frequency lists in Hz, dB correction lists and a
 * one-third-octave band table) and two methods that move a point between hearing level and sound
 * pressure level. Both conversions look up the point's X frequency in HLtoSPLCorrectionValues and
 * add or subtract that row's correction to Y. Nothing in the class changes its tables after
 * initialization. The array properties hand out the static arrays themselves, while the two
 * dictionary properties build a new dictionary from oneThirdOctaveBands on every read. Several
 * value lists have the same entry count as a frequency list and line up with it entry for entry.
 */
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.HitRemCommon
{
    public static class VisibleSpeechConstants
    {
        #region Constants

        // ATTENTION: TO CHANGE FOR THE CONCATENATION OF NEW FREQUENCES
        // OR NEW SPEECH LEVEL FOR THE REUR 50 DB SPEECH SIGNAL
        private const int reurSize = 19;

        // ATTENTION: TO CHANGE FOR THE CONCATENATION OF NEW FREQUENCIES
        // OR NEW SPEECH LEVEL FOR THE REDD 55 DB SPEECH SIGNAL
        private const int reddSize = 11;

        // ATTENTION: TO CHANGE FOR THE CONCATENATION OF NEW FREQUENCIES
        // OR NEW SPEECH LEVEL FOR THE STANDARD LEVE OF 40 dB SPEECH SIGNAL : THE "LOW" SPEECH LEVEL
        private const int banaLowSize = 15;

        // ATTENTION: TO CHANGE FOR THE CONCATENATION OF NEW FREQUENCIES
        // OR NEW SPEECH LEVEL FOR THE STANDARD LEVE OF 40 dB SPEECH SIGNAL : THE "HIGH" SPEECH LEVEL
        private const int bananaFreqSize = 15;

        // ATTENTION: TO CHANGE WHEN NEW FREQUENCIES PARAMETERS ARE MEASURED
        // (FREQUENCIES AND CORRECTION)
        private const int audFreqSize = 15;

        #endregion

        // METHODS FOR CONVERTING SPL AND HL
        #region Conversion Methods

        public static XYPoint ConvertSPL2HL(XYPoint SPLPoint)
        {
            // Works on a new point built from the input's X and Y, so the argument itself is left
            // as it was; if X matches no frequency in the table, Y comes back unchanged.
            var hlPoint = new XYPoint(SPLPoint.X, SPLPoint.Y);

            // The loop scans the whole table with exact double equality on X, and each frequency
            // appears once, so at most one correction applies; every frequency of
            // AudFrequencyValues, SIIFreq, StandardREURFreq and BananaFrequencyValues has a row
            // here.
            foreach (var xyPoint in HLtoSPLCorrectionValues)
            {
                if (xyPoint.X == hlPoint.X)
                {
                    // The table holds SPL minus HL per frequency, so subtracting turns SPL into
                    // HL: (1000, 60) dB SPL gives 60 - 8.5 = 51.5 dB HL, while (1100, 60) matches
                    // nothing and stays 60.
                    hlPoint.Y = hlPoint.Y - xyPoint.Y;
                }
            }

            return hlPoint;
        }

        /// <summary>
        /// Despite its name, the parameter holds the hearing level point here; the same lookup as
        /// ConvertSPL2HL is done but the correction is added.
        /// </summary>
        public static XYPoint ConvertHL2SPL(XYPoint SPLPoint)
        {
            var hlPoint = new XYPoint(SPLPoint.X, SPLPoint.Y);

            foreach (var xyPoint in HLtoSPLCorrectionValues)
            {
                if (xyPoint.X == hlPoint.X)
                {
                    // Adding undoes ConvertSPL2HL: (1000, 51.5) dB HL becomes 51.5 + 8.5 = 60 dB
                    // SPL, so a round trip through both methods returns the original Y for any
                    // listed frequency, up to floating-point rounding.
                    hlPoint.Y = hlPoint.Y + xyPoint.Y;
                }
            }

            return hlPoint;
        }

        #endregion

        #region Prperties

        // To use the visible Speech with different recomendation !!

        public static double[] OneThirdOctaveFrequencies
        {
            // Returns the static array itself, not a copy, so writing into it changes what every
            // later caller reads; the same holds for each array property in this class.
            get { return oneThirdOctaveFrequencies; }
        }

        public static double[][] OneThirdOctaveBands
        {
            // Each row is {lower edge, centre, upper edge} in Hz, e.g. {891, 1000.0, 1122}; as a
            // jagged array, its inner rows are shared with callers too.
            get { return oneThirdOctaveBands; }
        }

        public static Dictionary<double, double> DictionaryOneThirdOctaveLowerLimits
        {
            get
            {
                // A new dictionary is built on each read, keyed by band centre and giving the
                // lower edge, e.g. key 1000 yields 891; Add throws on a repeated key, so the
                // centres in oneThirdOctaveBands must stay distinct.
                var dictionnary = new Dictionary<double, double>();
                foreach (var oneThirdOctaveBand in OneThirdOctaveBands)
                {
                    dictionnary.Add(oneThirdOctaveBand[1], oneThirdOctaveBand[0]);
                }

                return dictionnary;
            }
        }

        public static Dictionary<double, double> DictionaryOneThirdOctaveUpperLimits
        {
            get
            {
                // Same construction as the lower-limit dictionary but taking the third column, so
                // key 1000 yields 1122 and key 16 yields 17.8.
                var dictionary = new Dictionary<double, double>();
                foreach (var oneThirdOctaveBand in OneThirdOctaveBands)
                {
                    dictionary.Add(oneThirdOctaveBand[1], oneThirdOctaveBand[2]);
                }

                return dictionary;
            }
        }

        public static double[] ConversionCorrection
        {
            // Holds 19 dB values, the same count as StandardREURFreq and StandardREUR, from 3.3 at
            // the first entry down to -5.0 at the last.
            get { return conversionCorrection; }
        }

        public static double[] StandardREURFreq
        {
            get { return standardREURFreq; }
        }

        public static double[] StandardREUR
        {
            // Its 19 values match StandardREURFreq in count, running from 125 Hz to 8000 Hz.
            get { return standardREUR; }
        }

        public static double[] SIIFreq
        {
            // 18 frequencies from 160 Hz to 8000 Hz, all of them one-third-octave centres from
            // oneThirdOctaveFrequencies.
            get { return sIIFreq; }
        }

        public static double[] REDDValues
        {
            // 11 values, one per AudFrequencyValues entry as marked in the list; each equals the
            // HLtoSPLCorrectionValues correction at that frequency, e.g. 8.5 at 1000 Hz and 22.4
            // at 125 Hz.
            get { return reddList; }
        }

        public static double[] BananaLowValues
        {
            // 15 levels, as many as BananaFrequencyValues has frequencies, so index i here belongs
            // to frequency i there (37.4 at 250 Hz, 20.2 at 6300 Hz).
            get { return bananaLowList; }
        }

        public static double[] BananaFrequencyValues
        {
            get { return bananaFreqList; }
        }

        public static int AudFrequenceSize()
        {
            return audFreqSize;
        }

        public static int BananaFrequencySize
        {
            // Returns the constant 15, which equals the length of BananaFrequencyValues; both must
            // change together if frequencies are added or removed.
            get { return bananaFreqSize; }
        }

        public static double[] CorrectionValues
        {
            // 11 dB values, the same count as AudFrequencyValues, so the first value 0 belongs to
            // 125 Hz and the last value -2 to 8000 Hz.
            get { return correctionList; }
        }

        public static double[] AudFrequencyValues
        {
            get { return audFreqList; }
        }

        public static double SingleMeasurementLength
        {
            get { return 45.5; }
        }

        #endregion

        #region Values

        #region HL to SPL values

        // HL to SPL couples (FREQ , CORRECTION)
        // For reference : http://www.diracdelta.co.uk/science/source/r/e/reference%20equivalent%20threshold%20sound%20pressure/source.html
        private static XYPoint[] HLtoSPLCorrectionValues = new[]
                                                               {
                                                                   new XYPoint(125, 22.4),
                                                                   new XYPoint(160, 19.4),
                                                                   new XYPoint(200, 16.6),
                                                                   new XYPoint(250, 13.9),
                                                                   new XYPoint(315, 12.4),
                                                                   new XYPoint(400, 10.9),
                                                                   new XYPoint(500, 09.5),
                                                                   new XYPoint(630, 9.3),
                                                                   new XYPoint(750, 9.2),
                                                                   new XYPoint(800, 9.0),
                                                                   new XYPoint(1000, 8.5),
                                                                   new XYPoint(1250, 9.5),
                                                                   new XYPoint(1500, 10.4),
                                                                   new XYPoint(1600, 11.4),
                                                                   new XYPoint(2000, 14.7),
                                                                   new XYPoint(2500, 13.8),
                                                                   new XYPoint(3000, 13.1),
                                                                   new XYPoint(3150, 12.6),
                                                                   new XYPoint(4000, 12.1),
                                                                   new XYPoint(5000, 13.5),
                                                                   new XYPoint(6000, 14.7),
                                                                   new XYPoint(6300, 15.4),
                                                                   new XYPoint(8000, 18.8)
                                                               };

        #endregion

        #region REDD Color list

        // RECEPTIVE DOWNWARD SPREAD DATA
        // CONVERTED FROM Hearing level to SPL values

        private static double[] reddList = new[]
                                               {
                                                   22.4, // 125Hz
                                                   13.9, // 250Hz
                                                   9.5, // 500Hz
                                                   9.2, // 750Hz
                                                   8.5, // 1000Hz
                                                   10.4, // 1500Hz
                                                   14.7, // 2000Hz
                                                   13.1, // 3000Hz
                                                   12.1, // 4000Hz
                                                   14.7, // 6000Hz
                                                   18.8, // 8000Hz
                                               };

        #endregion

        #region BANANA Color list 1 : LOW SPEECH LEVEL

        // LOW SPEECH LEVEL
        private static double[] bananaLowList = new[]
                                                    {
                                                        37.4, 37.0, 38.0, 38.3, 36.8, 34.2, 30.8, 29.8, 30.8, 34.5,
                                                        36.5, 34.2, 32.6, 26.0, 20.2
                                                    };

        #endregion

        #region BANANA Color list 2 : HIGH SPEECH LEVEL

        // HIGH SPEECH LEVEL
        private static double[] bananaFreqList =
            new double[] {250, 315, 400, 500, 630, 800, 1000, 1250, 1600, 2000, 2500, 3150, 4000, 5000, 6300};

        #endregion

        #region AUDIOMETRIC FREQUENCIES

        /// <summary>
        /// The standard audiometric test frequencies in Hz, 11 in all and ascending; REDDValues and
        /// CorrectionValues each have one entry per frequency here, and 750, 1500, 3000 and 6000 Hz
        /// fall outside the one-third-octave centres.
        /// </summary>
        private static double[] audFreqList = new double[]
                                                  {
                                                      125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000
                                                  };

        #endregion

        #region HEADPHONE CORRECTION VALUES

        // transform from dB HL to dB SPL
        // http://www.audiologyonline.com/articles/relationship-between-hearing-thresholds-clinically-830
        private static double[] correctionList = new double[]
                                                     {
                                                         0, -17, -8, -6, -3, 1, 1, -1, -2, -2, -2
                                                     };

        #endregion

        #region SII  CALCULATION - FREQUENCY  VALUES

        // SII Band importance functions
        private static double[] sIIFreq = new double[]
                                              {
                                                  160, 200, 250, 315, 400, 500, 630, 800, 1000, 1250, 1600, 2000, 2500,
                                                  3150, 4000, 5000,
                                                  6300, 8000
                                              };

        #endregion

        #region 25 1/3 etc...
        /// <summary>
        /// 29 centre frequencies from 16 Hz to 10 kHz, in the same order as the centre column of
        /// oneThirdOctaveBands, row for row.
        /// </summary>
        private static readonly double[] oneThirdOctaveFrequencies = new[]
                                                                         {
                                                                             16.0, 20.0, 25.0, 31.5, 40.0, 50.0, 63.0,
                                                                             80.0, 100.0,
                                                                             125.0, 160.0, 200.0, 250.0, 315.0, 400.0,
                                                                             500.0,
                                                                             630.0, 800.0, 1000.0, 1250.0, 1600.0,
                                                                             2000.0, 2500.0, 3150.0, 4000.0, 5000.0,
                                                                             6300.0, 8000, 10000
                                                                         };


        /// <summary>
        /// Rows run parallel to oneThirdOctaveFrequencies, and each row's upper edge equals the
        /// next row's lower edge (17.8, 22.4 and so on), so the bands cover 14.1 Hz to 11220 Hz
        /// without gaps or overlap.
        /// </summary>
        private static readonly double[][] oneThirdOctaveBands = new[]
                                                                     {
                                                                         new double[] {14.1, 16.0, 17.8},
                                                                         new double[] {17.8, 20.0, 22.4},
                                                                         new double[] {22.4, 25.0, 28.2},
                                                                         new double[] {28.2, 31.5, 35.5},
                                                                         new double[] {35.5, 40.0, 44.7},
                                                                         new double[] {44.7, 50.0, 56.2},
                                                                         new double[] {56.2, 63.0, 70.8},
                                                                         new double[] {70.8, 80.0, 89.1},
                                                                         new double[] {89.1, 100.0, 112.0},
                                                                         new double[] {112.0, 125.0, 141.0},
                                                                         new double[] {141.0, 160.0, 178},
                                                                         new double[] {178, 200.0, 224},
                                                                         new double[] {224, 250.0, 282},
                                                                         new double[] {282, 315.0, 355},
                                                                         new double[] {355, 400.0, 447},
                                                                         new double[] {447, 500.0, 562},
                                                                         new double[] {562, 630.0, 708},
                                                                         new double[] {708, 800.0, 891},
                                                                         new double[] {891, 1000.0, 1122},
                                                                         new double[] {1122, 1250.0, 1413},
                                                                         new double[] {1413, 1600.0, 1778},
                                                                         new double[] {1778, 2000.0, 2239},
                                                                         new double[] {2239, 2500.0, 2818},
                                                                         new double[] {2818, 3150.0, 3548},
                                                                         new double[] {3548, 4000.0, 4467},
                                                                         new double[] {4467, 5000.0, 5623},
                                                                         new double[] {5623, 6300.0, 7079},
                                                                         new double[] {7079, 8000.0, 8913},
                                                                         new double[] {8913, 10000, 11220}
                                                                     };
        #endregion

        #region REUR (Record Earphone User Real-Ear) VALUES

        // MAXIMUM PERCEIVED LOUDNESS MEASURED WITH 50 db SPEECH SIGNAL + 0db OF NG
        // now replaced by : Standard REUR (2008), for reference, see 'Standard REUR Explanation'
        private static double[] standardREUR =
            new[]
                {0, 0, 0, 0.5, 0.6, 0.4, 0.6, 1.3, 2.2, 2.3, 2.4, 3.6, 7.9, 13.3, 12.2, 10.6, 11.9, 4.8, -1.5};

        #endregion

        #region REUR FREQUENCIES

        /// <summary>
        /// 19 frequencies from 125 Hz to 8000 Hz: the HLtoSPLCorrectionValues frequencies without
        /// 750, 1500, 3000 and 6000 Hz, so each one also has an HL to SPL correction.
        /// </summary>
        private static double[] standardREURFreq = new double[]
                                                       {
                                                           125, 160, 200, 250, 315, 400, 500, 630, 800, 1000, 1250,
                                                           1600, 2000,
                                                           2500, 3150, 4000, 5000, 6300, 8000
                                                       };

        #endregion

        #region Conversion CORRECTION VALUE

        // FLAT RETURN for non-earphone used, 
        // in addition to the REUR or the REDD (in function of the soundFieldType = "free" or "diffuse")
        // no longer applied (since 09-2009)
        private static double[] conversionCorrection = new[]
                                                           {
                                                               3.3, 2.0, 0.3, -1.0, -2.0, -2.8, -3.4, -4.3, -4.9, -5.5,
                                                               -5.8, -6.2,
                                                               -6.5, -6.1, -6.0, -5.7, -5.6, -5.4, -5.0
                                                           };

        #endregion

        #endregion
    }
}
