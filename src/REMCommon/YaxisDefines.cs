/*
 * Supplies a fixed ladder of 27 values from -60 to 200 in steps of 10, default upper and lower
 * limits per REMTestType or per MeasurementGroup, and helpers that step along the ladder or cut a
 * slice of it. The stepping and index helpers match values exactly, so a value off the ladder is
 * returned unchanged or gives index -1. Every default limit is a multiple of 10 within the ladder,
 * so the defaults can be passed straight to GetRange and the stepping methods.
 */
using System.Collections.Generic;

namespace REMCommon
{
    public class YaxisDefines
    {
        /// <summary>
        /// This must equal the number of ladder entries; MaxValue reads index rangeSize - 1.
        /// </summary>
        private const int rangeSize = 27;

        private static double[] intensityListList = new double[rangeSize] { -60, -50, -40, -30, -20, -10, 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 140, 150, 160, 170, 180, 190, 200 };

        /// <summary>
        /// Index 26 is the last entry, 200.
        /// </summary>
        public static double MaxValue()
        {
            return intensityListList[26];
        }

        /// <summary>
        /// Index 0 is the first entry, -60.
        /// </summary>
        public static double MinValue()
        {
            return intensityListList[0];
        }

        /// <summary>
        /// Test types share limits in groups; for example, REIG gives 100 here and -10 from
        /// DefaultMinValue. InputOutput matches the first group's 130 through its own branch, and
        /// unlisted types give 0.
        /// </summary>
        public static double DefaultMaxValue(REMTestType testtype)
        {
            if (testtype == REMTestType.OpenFit ||
                 testtype == REMTestType.REAR ||
                 testtype == REMTestType.REOR ||
                 testtype == REMTestType.ResponseGainInputOutput ||
                 testtype == REMTestType.REUR)
            {
                return 130;
            }
            else if (testtype == REMTestType.REAG || testtype == REMTestType.REIG ||
                     testtype == REMTestType.REOG || testtype == REMTestType.REUG || testtype == REMTestType.Directionality)
            {
                return 100;
            }
            else if (testtype == REMTestType.InputOutput)
            {
                return 130;
            }
            else if (testtype == REMTestType.RECD)
            {
                return 50;
            }
            else if (testtype == REMTestType.VisibleSpeech)
            {
                return 150;
            }
            else if (testtype == REMTestType.SpeechMap)
            {
                return 150;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// This pairs with DefaultMaxValue for the same test type. Unlisted types give 0 from both,
        /// so GetRange(0, 0) yields just {0}.
        /// </summary>
        public static double DefaultMinValue(REMTestType testtype)
        {
            if (testtype == REMTestType.OpenFit ||
                 testtype == REMTestType.REAR ||
                 testtype == REMTestType.REOR ||
                 testtype == REMTestType.ResponseGainInputOutput ||
                 testtype == REMTestType.REUR)
            {
                return 20;
            }
            else if (testtype == REMTestType.REAG || testtype == REMTestType.REIG ||
                     testtype == REMTestType.REOG || testtype == REMTestType.REUG || testtype == REMTestType.Directionality)
            {
                return -10;
            }
            else if (testtype == REMTestType.InputOutput)
            {
                return 20;
            }
            else if (testtype == REMTestType.RECD)
            {
                return -60;
            }
            else if (testtype == REMTestType.VisibleSpeech)
            {
                return 0;
            }
            else if (testtype == REMTestType.SpeechMap)
            {
                return 0;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// This mirrors the test-type overload for groups with matching names, except that
        /// VisibleSpeech gives 130 here while the VisibleSpeech test type gives 150.
        /// </summary>
        public static double DefaultMaxValue(MeasurementGroup group)
        {
            int maxValue = 0;

            switch (group)
            {
                case MeasurementGroup.Gain:
                    maxValue = 100;
                    break;
                case MeasurementGroup.InputOutput:
                    maxValue = 130;
                    break;
                case MeasurementGroup.RECD:
                    maxValue = 50;
                    break;
                case MeasurementGroup.Response:
                    maxValue = 130;
                    break;
                case MeasurementGroup.ResponseGainInputOutput:
                    maxValue = 130;
                    break;
                case MeasurementGroup.VisibleSpeech:
                    maxValue = 130;
                    break;
                case MeasurementGroup.SpeechMap:
                    maxValue = 150;
                    break;
                case MeasurementGroup.OpenFit:
                    maxValue = 130;
                    break;
                default:
                    maxValue = 0;
                    break;
            }

            return maxValue;
        }

        /// <summary>
        /// Gain gives -10 and RECD gives -60, matching the gain test types and the RECD test in
        /// DefaultMinValue(REMTestType).
        /// </summary>
        public static double DefaultMinValue(MeasurementGroup group)
        {
            int minValue = 0;

            switch (group)
            {
                case MeasurementGroup.Gain:
                    minValue = -10;
                    break;
                case MeasurementGroup.InputOutput:
                    minValue = 20;
                    break;
                case MeasurementGroup.RECD:
                    minValue = -60;
                    break;
                case MeasurementGroup.Response:
                    minValue = 20;
                    break;
                case MeasurementGroup.ResponseGainInputOutput:
                    minValue = 20;
                    break;
                case MeasurementGroup.VisibleSpeech:
                    minValue = 0;
                    break;
                case MeasurementGroup.SpeechMap:
                    minValue = 0;
                    break;
                case MeasurementGroup.OpenFit:
                    minValue = 20;
                    break;
                default:
                    minValue = 0;
                    break;
            }

            return minValue;
        }

        /// <summary>
        /// The scan has no early exit, but ladder values are distinct, so at most one index
        /// matches.
        /// </summary>
        public static double GetNextValue(double intensity)
        {
            int index = -1;

            for (int i = 0; i < intensityListList.GetLength(0); i++)
            {
                if (intensityListList[i] == intensity)
                {
                    index = i;
                }
            }

            // A value not on the ladder, such as 45, comes back unchanged.
            if (index == -1)
            {
                return intensity;
            }

            // The top entry clamps, so 200 returns 200; otherwise the value moves one step up, so
            // 40 gives 50.
            if (index == (intensityListList.GetLength(0) - 1))
            {
                return intensityListList[index];
            }
            else
            {
                return intensityListList[index + 1];
            }
        }

        /// <summary>
        /// Steps one entry down: 40 gives 30, -60 stays -60 at the bottom, and an off-ladder value
        /// comes back unchanged.
        /// </summary>
        public static double GetPreviousValue(double intensity)
        {
            int index = -1;

            for (int i = 0; i < intensityListList.GetLength(0); i++)
            {
                if (intensityListList[i] == intensity)
                {
                    index = i;
                }
            }

            if (index == -1)
            {
                return intensity;
            }

            if (index == 0)
            {
                return intensityListList[index];
            }
            else
            {
                return intensityListList[index - 1];
            }
        }

        /// <summary>
        /// double.ToString uses the current culture's number format; for example, -10 gives "-10".
        /// </summary>
        public static string GetText(double intensity)
        {
            return intensity.ToString();
        }


        /// <summary>
        /// Compares doubles with exact equality, so only ladder members match; 15 gives -1.
        /// </summary>
        public static int GetIndex(double val)
        {
            for (int i = 0; i < intensityListList.GetLength(0); i++)
            {
                if (intensityListList[i] == val)
                {
                    return i;
                }
            }

            return -1;
        }


        /// <summary>
        /// The bounds may come in either order, and the result runs upward between them inclusive.
        /// For example, GetRange(20, 130) and GetRange(130, 20) both give 20, 30, …, 130, which is
        /// 12 values from index 8 to 19. Equal bounds take the else branch and give one value.
        /// </summary>
        public static double[] GetRange(double min, double max)
        {
            int size = 0;
            int startindex = 0;
            if (max > min)
            {
                size = GetIndex(max) - GetIndex(min) + 1;
                startindex = GetIndex(min);
            }
            else
            {
                size = GetIndex(min) - GetIndex(max) + 1;
                startindex = GetIndex(max);
            }

            double[] range = new double[size];
            for (int i = 0; i < size; i++)
            {
                // Copies consecutive ladder entries starting at the lower bound's index.
                range[i] = intensityListList[startindex + i];
            }

            return range;
        }
    }
}
