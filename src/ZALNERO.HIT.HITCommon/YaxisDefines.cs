/*
 * Supplies y-axis limits and step values for the measurement charts of each test type. It works on
 * two fixed grids: an intensity grid running from -60 to 200 in steps of 10, and a percent grid of
 * whole numbers from 0 to 22. Per-type methods choose the grid and the default bounds. Stepping
 * methods move one grid position up or down, and switch to the percent grid when the current span
 * is exactly 11. GetRange turns a pair of bounds into tick values. All members are static, and the
 * grids are shared and never modified.
 */
using System;
using System.Collections.Generic;

namespace ZALNERO.HIT.HITCommon
{
    public class YaxisDefines
      {
            #region Private members

        /// <summary>
        /// Equals the length of intensityListList, so index IntensityRangeSize - 1 (26) is its last
        /// entry, 200.
        /// </summary>
        private const int IntensityRangeSize = 27;

        /// <summary>
        /// Twenty-three entries, 0 to 22, used for distortion, current-drain and delay axes and for
        /// stepping when the span is 11.
        /// </summary>
        private static double[] percenttList = new double[] {0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22};
        private static double[] intensityListList = new double[] {-60, -50, -40, -30, -20, -10, 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 140, 150, 160, 170, 180, 190, 200};

        /// <summary>
        /// Equals the length of percenttList, so index THDRangeSize - 1 (22) is its last entry, 22.
        /// </summary>
        private const int THDRangeSize = 23;
        private static double[] thdIntensityList = new double[] { -6, -5, -4, -3, -2, -1, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };

        private const int IMDRangeSize = 23;

        private const int mARangeSize = 23;
        
        private const int msRangeSize = 23;
        #endregion

        #region Public members

        /// <summary>
        /// Return max value of Y-axix for selected HITTestType
        /// </summary>
        public static double MaxValue(HITTestTypes testtype)
        {
            double maxLim = 0;

            // Intensity-type tests get the top of the intensity grid (200), percent-type tests get
            // the top of the percent grid (22), and any other type gets 0.
            switch (testtype)
            {
                case HITTestTypes.ResponseCurve:
                case HITTestTypes.InputOutput:
                case HITTestTypes.GainCurve:
                case HITTestTypes.AttackRecoveryTime:
                case HITTestTypes.ReferenceTestGain:
                case HITTestTypes.EquivalentInputNoise:
                case HITTestTypes.SingleFrequency:
                case HITTestTypes.ResponseGainInputOutput:
                case HITTestTypes.InputOutputGain:
                case HITTestTypes.OSPL90:
                case HITTestTypes.Directionality:
                case HITTestTypes.FullOnGain:
                case HITTestTypes.CoilFullOnGain:
                case HITTestTypes.CoilResponseCurve:
                    maxLim = intensityListList[IntensityRangeSize - 1];
                    break;
                case HITTestTypes.BatteryCurrentDrain:
                case HITTestTypes.IntermodulationDistortion:
                case HITTestTypes.CoilHarmonicDistortion:
                case HITTestTypes.HarmonicDistortion:
                case HITTestTypes.Delay:
                    maxLim = percenttList[THDRangeSize - 1];
                    break;
                default:
                    maxLim = 0;
                    break;
            }

            return maxLim;
        }

        /// <summary>
        /// Return min value of Y-axix for selected test type
        /// </summary>
        public static double MinValue(HITTestTypes testtype)
        {
            // Mirrors MaxValue: -60 for intensity-type tests, 0 for percent-type tests, and 0 for
            // Undefined or any other type.
            double minValue  = 0;

            switch (testtype)
            {
                case HITTestTypes.ResponseCurve:
                case HITTestTypes.InputOutput:
                case HITTestTypes.GainCurve:
                case HITTestTypes.AttackRecoveryTime:
                case HITTestTypes.ReferenceTestGain:
                case HITTestTypes.EquivalentInputNoise:
                case HITTestTypes.SingleFrequency:
                case HITTestTypes.ResponseGainInputOutput:
                case HITTestTypes.InputOutputGain:
                case HITTestTypes.OSPL90:
                case HITTestTypes.Directionality:
                case HITTestTypes.FullOnGain:
                case HITTestTypes.CoilFullOnGain:
                case HITTestTypes.CoilResponseCurve:
                    minValue = intensityListList[0];
                    break;
                case HITTestTypes.BatteryCurrentDrain:
                case HITTestTypes.IntermodulationDistortion:
                case HITTestTypes.CoilHarmonicDistortion:
                case HITTestTypes.HarmonicDistortion:
                case HITTestTypes.Delay:
                    minValue = percenttList[0];
                    break;
                case HITTestTypes.Undefined:
                default:
                    minValue = 0;
                    break;
            }

            return minValue;
        }

        /// <summary>
        /// Ignores the test type and always gives the top of the intensity grid, 200.
        /// </summary>
        public static double MaxValue()
        {
            return intensityListList[IntensityRangeSize - 1];
        }

        /// <summary>
        /// Ignores the test type and always gives the bottom of the intensity grid, -60.
        /// </summary>
        public static double MinValue()
        {
            return intensityListList[0];
        }

        /// <summary>
        /// Return max value of Y-axix if max value is not given
        /// </summary>
        public static double DefaultMaxValue(HITTestTypes testtype)
        {
            // The starting 150 is always overwritten, because every path through the switch
            // assigns a value.
            double maxValue = 150;
            
            switch (testtype)
            {
                case HITTestTypes.ResponseCurve:
                case HITTestTypes.InputOutput:
                case HITTestTypes.AttackRecoveryTime:
                case HITTestTypes.Directionality:
                case HITTestTypes.SingleFrequency:
                case HITTestTypes.ResponseGainInputOutput:
                case HITTestTypes.OSPL90:
                case HITTestTypes.CoilFullOnGain:
                case HITTestTypes.CoilResponseCurve:
                    maxValue = 150;
                    break;
                case HITTestTypes.GainCurve:
                case HITTestTypes.EquivalentInputNoise:
                case HITTestTypes.ReferenceTestGain:
                case HITTestTypes.InputOutputGain:
                case HITTestTypes.FullOnGain:
                    maxValue = 100;
                    break;
                case HITTestTypes.HarmonicDistortion:
                case HITTestTypes.IntermodulationDistortion:
                case HITTestTypes.BatteryCurrentDrain:
                case HITTestTypes.CoilHarmonicDistortion:
                    // Paired with DefaultMinValue 0, this gives a span of exactly 11, which makes
                    // the stepping methods and GetRange use whole-number steps.
                    maxValue = 11;
                        break;
                case HITTestTypes.Delay:
                    // Delay gets a span of 22; GetRange still uses whole numbers because it checks
                    // for Delay explicitly.
                    maxValue = 22;
                    break;
                default:
                    maxValue = 0;
                    break;
            }
            return maxValue;
        }

        /// <summary>
        /// Return min value of Y-axix if min value is not given
        /// </summary>
        public static double DefaultMinValue(HITTestTypes testtype)
        {
            double minValue = 0;

            switch (testtype)
            {

                case HITTestTypes.ResponseCurve:
                case HITTestTypes.InputOutput:
                case HITTestTypes.AttackRecoveryTime:
                case HITTestTypes.Directionality:
                case HITTestTypes.SingleFrequency:
                case HITTestTypes.ResponseGainInputOutput:
                case HITTestTypes.OSPL90:
                case HITTestTypes.CoilFullOnGain:
                case HITTestTypes.CoilResponseCurve:
                    // The default 40 to 150 lies on the intensity grid, so GetRange gives 12 ticks
                    // from index 10 to index 21.
                    minValue = 40;
                    break;
                case HITTestTypes.GainCurve:
                case HITTestTypes.EquivalentInputNoise:
                case HITTestTypes.ReferenceTestGain:
                case HITTestTypes.InputOutputGain:
                case HITTestTypes.FullOnGain:
                    // Gain-type tests default to -10 to 100, which is 12 grid points: index 5 to
                    // index 16.
                    minValue = -10;
                    break;
                case HITTestTypes.HarmonicDistortion:
                case HITTestTypes.IntermodulationDistortion:
                case HITTestTypes.BatteryCurrentDrain:
                case HITTestTypes.CoilHarmonicDistortion:
                case HITTestTypes.Delay:
                    minValue = 0;
                    break;
                default:
                    minValue = 0;
                    break;
            }
            return minValue;
        }

        /// <summary>
        /// Returns next value when value is increased
        /// </summary>
        public static double GetNextValue(double intensity)
        {
            // The match is an exact double comparison, so only the grid values themselves are
            // found; 45 or 40.0001 matches nothing.
            int index = -1;
            for (int c = 0; c < intensityListList.GetLength(0); c++)
                {
                    if (intensityListList[c] == intensity)
                    {
                        index = c;
                    }
                }
            
            // A value off the grid is returned unchanged: 45 gives 45.
            if (index == -1)
                 return intensity;

            // Clamps at the top, so 200 stays 200; otherwise it steps one position up, so 40 gives
            // 50.
            if (index == intensityListList.GetLength(0) - 1)
            {
                return intensityListList[index];
            }
            return intensityListList[index + 1];
        }

        /// <summary>
        /// Returns previous value when value is decreased
        /// </summary>
        public static double GetPreviousValue(double intensity)
        {
            // Uses the same exact matching as GetNextValue; a value off the grid is returned
            // unchanged.
            int index = -1;
            for (int c = 0; c < intensityListList.GetLength(0); c++)
            {
                if (intensityListList[c] == intensity)
                {
                    index = c;
                }
            }

            if (index == -1)
                return intensity;
            
            // Clamps at the bottom, so -60 stays -60; otherwise it steps one position down, so 40
            // gives 30.
            if (index == 0)
            {
                return intensityListList[index];
            }
            return intensityListList[index - 1];
        }

        public static double GetNextValue(double intensity, double currentMax, double currentMin)
        {
            // The span check is an exact floating-point comparison: max 11 with min 0 steps 5 to 6
            // on the percent grid, while max 150 with min 40 steps 40 to 50 on the intensity grid.
            if ((currentMax - currentMin) == 11)
            {
                return GetNext11Value(intensity);
            }
           
            int index = -1;
            for (int c = 0; c < intensityListList.GetLength(0); c++)
            {
                if (intensityListList[c] == intensity)
                {
                    index = c;
                }
            }

            if (index == -1)
                return intensity;

            if (index == intensityListList.GetLength(0) - 1)
            {
                return intensityListList[index];
            }
            return intensityListList[index + 1];
        }

        /// <summary>
        /// Returns previous value when value is decreased
        /// </summary>
        public static double GetPreviousValue(double intensity, double currentMax, double currentMin)
        {
            // Same rule as the two-bound GetNextValue: a span of exactly 11 steps down one
            // position on the percent grid, and any other span uses the intensity grid.
            if ((currentMax - currentMin) == 11)
            {
                return GetPrevious11Value(intensity);
            }
            int index = -1;
            for (int c = 0; c < intensityListList.GetLength(0); c++)
            {
                if (intensityListList[c] == intensity)
                {
                    index = c;
                }
            }

            if (index == -1)
                return intensity;

            if (index == 0)
            {
                return intensityListList[index];
            }
            return intensityListList[index - 1];
        }


        /// <summary>
        /// Steps one position up the percent grid: 21 gives 22, 22 stays 22, and an off-grid value
        /// such as 5.5 is returned unchanged.
        /// </summary>
        public static double GetNext11Value(double intensity)
        {
            int index = -1;
            for (int c = 0; c < percenttList.GetLength(0); c++)
            {
                if (percenttList[c] == intensity)
                {
                    index = c;
                }
            }

            if (index == -1)
                return intensity;

            if (index == percenttList.GetLength(0) - 1)
            {
                return percenttList[index];
            }
            return percenttList[index + 1];
        }

        /// <summary>
        /// Returns previous value when value is decreased
        /// </summary>
        public static double GetPrevious11Value(double intensity)
    {
        // Steps one position down the percent grid: 1 gives 0, 0 stays 0, and an off-grid value is
        // returned unchanged.
        int index = -1;
        for (int c = 0; c < percenttList.GetLength(0); c++)
        {
            if (percenttList[c] == intensity)
            {
                index = c;
            }
        }

        if (index == -1)
            return intensity;

        if (index == 0)
        {
            return percenttList[index];
  }
        return percenttList[index - 1];
    }



    #endregion

    #region Generic Functionality

    public static string GetText(double intensity)
        {
            // Parameterless double.ToString formats with the current culture, so the decimal
            // separator depends on the thread's culture.
            string intensityText = intensity.ToString();
           
            return intensityText;
        }

        public static int GetIndex(double val)
        {
            // Returns the position of an exact match on the intensity grid, or -1; for example 40
            // gives 10 and 45 gives -1.
            for (int c = 0; c < intensityListList.GetLength(0); c++)
            {
                if (intensityListList[c] == val)
                {
                    return c;
                }
            }
            return -1;
        }

        /// <summary>
        /// For a span of 11, or for Delay, returns every integer from min to max inclusive: 0 to 11
        /// gives 12 values. Otherwise returns the slice of the intensity grid between the two
        /// bounds inclusive. Min 40 and max 150 covers indices 10 to 21, which is 12 values.
        /// </summary>
        public static double[] GetRange(HITTestTypes testtype, double min, double max)
        {
            double[] range;

            // The whole-number path does not check against either grid, so any integer bounds are
            // accepted.
            if ((max - min) == 11 || testtype == HITTestTypes.Delay)
            {
                IList<double> tempList = new List<double>();
                // Bounds given in reverse order are swapped, so the result is always ascending;
                // equal bounds take the else branch and yield one value.
                if (max > min)
                {
                    // The casts truncate toward zero, so bounds 0.7 and 11.9 are treated as 0 and
                    // 11.
                    for (int c = (int) min; c <= (int) max; c++)
                    {
                        tempList.Add(c);
                    }
                }
                else
                {
                    for (int c = (int) max; c <= (int) min; c++)
                    {
                        tempList.Add(c);
                    }
                }
                range = new double[tempList.Count];
                tempList.CopyTo(range, 0);
                return range;


            }

            int count = 0;
            int minIndex = 0;
            // With equal bounds the else branch runs, and a value on the grid such as 40 gives a
            // count of 1.
            if (max > min)
            {
                count = GetIndex(max) - GetIndex(min) + 1;
                minIndex = GetIndex(min);
            }
            else
            {
                count = GetIndex(min) - GetIndex(max) + 1;
                minIndex = GetIndex(max);
            }

            // A count of zero or less, or a lower bound off the grid, gives an empty array instead
            // of a negative allocation.
            if (count <=0 || minIndex < 0)
            {
                count = 0;
            }

            // An off-grid upper bound also gives a non-positive count: min 40 and max 155 give -1
            // - 10 + 1 = -10, so the result is empty.
            range = new double[count];
            for (int c = 0; c < count; c++)
            {
                // Copies consecutive grid entries upward from the lower index, so the result is
                // ascending whatever order the bounds were given in.
                range[c] = intensityListList[minIndex + c];
            }

            return range;
        }
        #endregion
}
}
