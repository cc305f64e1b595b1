/*
 * Filters and corrects point lists and smooths them over a fixed ascending frequency table.
 * ConvertSPLtoHL keeps points inside a band and subtracts a per-Hz correction. SmoothData
 * validates input and either copies it through or calls EriksholmSmoothing. EriksholmSmoothing
 * interpolates the points to one value per Hz, averages that buffer around each table entry the
 * data spans, and writes table frequencies with those averages into the caller's list.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.HitRemCommon
{
    public static class HITREMTools
    {
        public static List<XYPoint> ConvertSPLtoHL(IEnumerable<XYPoint> list, double[] conversionValuesSPLtoHL)
        {
            var newList = new List<XYPoint>();

            // A null correction array yields an empty list.
            if (conversionValuesSPLtoHL != null)
            {
                double minValue = VisibleSpeechConstants.AudFrequencyValues[0];
                double maxValue = VisibleSpeechConstants.AudFrequencyValues[VisibleSpeechConstants.AudFrequencyValues.Length - 1];

                // Points strictly between the first and last AudFrequencyValues entries are kept;
                // the correction is read at the integer part of X, e.g. X = 1000.7, Y = 60 and a
                // correction of 7 at index 1000 give (1000.7, 53).
                foreach (XYPoint cxy in list)
                {
                    if (cxy.X > minValue && cxy.X < maxValue)
                    {
                        newList.Add(new XYPoint(cxy.X, cxy.Y - (conversionValuesSPLtoHL[(int) (cxy.X)])));
                    }
                }
            }
            return newList;
        }

        /// <summary>
        /// Ascending from 63 to 20000; outputs are placed at these entries and window widths are
        /// counted in table steps.
        /// </summary>
        private static readonly double[] freqtable = { 63, 64, 65, 66, 67, 68, 69, 70, 71, 72, 73, 74, 75, 76, 77, 78, 80, 81, 82, 83, 84, 85, 87, 88, 89, 90, 92, 93, 94, 95, 97, 98, 100, 101, 103, 104, 106, 107, 109, 110, 112, 113, 115, 117, 119, 120, 122, 123, 125, 127, 130, 131, 133, 135, 137, 139, 141, 143, 145, 147, 150, 152, 154, 157, 160, 161, 163, 165, 168, 170, 173, 175, 178, 180, 183, 185, 188, 191, 194, 197, 200, 202, 205, 208, 211, 214, 218, 221, 224, 227, 230, 233, 237, 240, 244, 247, 250, 254, 259, 262, 266, 270, 274, 278, 282, 286, 290, 294, 299, 303, 307, 311, 315, 320, 325, 330, 335, 340, 345, 350, 355, 360, 365, 370, 376, 381, 387, 393, 400, 405, 410, 416, 422, 428, 434, 440, 447, 453, 460, 466, 473, 480, 487, 493, 500, 510, 520, 525, 530, 540, 550, 555, 560, 570, 580, 590, 600, 605, 610, 620, 630, 640, 650, 660, 670, 680, 690, 700, 710, 720, 730, 740, 750, 760, 770, 785, 800, 810, 820, 830, 840, 855, 870, 880, 890, 905, 920, 930, 940, 955, 970, 985, 1000, 1015, 1030, 1045, 1060, 1075, 1090, 1105, 1120, 1135, 1150, 1170, 1190, 1205, 1220, 1235, 1250, 1275, 1300, 1315, 1330, 1350, 1370, 1390, 1410, 1430, 1450, 1475, 1500, 1520, 1540, 1570, 1600, 1615, 1630, 1655, 1680, 1705, 1730, 1755, 1780, 1805, 1830, 1855, 1880, 1910, 1940, 1970, 2000, 2025, 2050, 2080, 2110, 2145, 2180, 2210, 2240, 2270, 2300, 2335, 2370, 2405, 2440, 2470, 2500, 2545, 2590, 2625, 2660, 2700, 2740, 2780, 2820, 2860, 2900, 2950, 3000, 3035, 3070, 3110, 3150, 3200, 3250, 3300, 3350, 3400, 3450, 3500, 3550, 3600, 3650, 3705, 3760, 3815, 3870, 3934, 4000, 4050, 4100, 4160, 4220, 4280, 4340, 4405, 4470, 4535, 4600, 4665, 4730, 4799, 4870, 4935, 5000, 5099, 5200, 5250, 5300, 5399, 5500, 5550, 5600, 5699, 5800, 5899, 6000, 6050, 6100, 6199, 6300, 6399, 6500, 6599, 6700, 6799, 6900, 6999, 7100, 7199, 7300, 7399, 7500, 7599, 7700, 7849, 8000, 8099, 8200, 8299, 8400, 8549, 8700, 8849, 9000, 9099, 9200, 9299, 9400, 9549, 9700, 9849, 10000, 10149, 10300, 10449, 10600, 10749, 10900, 11049, 11200, 11349, 11500, 11698, 11900, 12049, 12200, 12349, 12500, 12748, 13000, 13149, 13300, 13499, 13700, 13849, 14000, 14248, 14500, 14748, 15000, 15199, 15400, 15697, 16000, 16149, 16300, 16548, 16800, 17048, 17300, 17647, 18000, 18149, 18300, 18548, 18800, 19098, 19400, 19698, 20000 };

        /// <summary>
        /// newData must not be null; it is cleared and refilled in place. Returns null for null or
        /// empty input, the original data when the factor is below 1, otherwise newData.
        /// </summary>
        public static IList<XYPoint> SmoothData(int smoothingfactorParam, IList<XYPoint> data, ref List<XYPoint> newData)
        {
            if (data == null)
            {
                newData.Clear();
                return null;
            }

            lock (data)
            {
                lock (newData)
                {
                    if (data == null || data.Count < 1)
                    {
                        newData.Clear();
                        return null;
                    }

                    newData.Clear();

                    if (smoothingfactorParam < 1)
                    {
                        foreach (XYPoint xYPoint in data)
                        {
                            newData.Add(xYPoint);
                        }
                        return data;
                    }

                    // The cast requires a List<XYPoint>, and interpolation reads data[1], so
                    // smoothing needs at least two points.
                    EriksholmSmoothing(smoothingfactorParam, (List<XYPoint>) data, newData);
                }
            }
            return newData;
        }

        /// <summary>
        /// First entry at or above freq: 63 or less gives 0, 64 gives 1, above 20000 gives
        /// freqtable.Length.
        /// </summary>
        private static int GetIndexForFrequency(int freq)
        {
            for (int i = 0; i < freqtable.Length; i++)
            {
                if (freqtable[i] >= freq)
                {
                    return i;
                }
            }
            return freqtable.Length;
        }

        /// <summary>
        /// Converts a table position into an offset in the per-Hz buffer: with the buffer starting
        /// at 500 Hz, entry 540 gives 40. Positions are clamped to the table and negative offsets
        /// become zero.
        /// </summary>
        private static int WindowOffset(int tableIndex, int windowStartFrequency)
        {
            tableIndex = Math.Max(0, Math.Min(tableIndex, freqtable.Length - 1));
            return Math.Max(Convert.ToInt32(freqtable[tableIndex]) - windowStartFrequency, 0);
        }

        private static void EriksholmSmoothing(int smoothingfactorP, List<XYPoint> data, List<XYPoint> newData)
        {
            List<double> smoothedData = new List<double>();
            List<double> xValues = new List<double>();

            double x1 = data[0].X;

            int index1 = GetIndexForFrequency(Convert.ToInt32(data[0].X));
            int index2 = GetIndexForFrequency(Convert.ToInt32(data[data.Count - 1].X));
            // The buffer runs from factor plus one table steps before the first point's entry (or
            // that entry itself near the table start) to factor steps past the last point's entry,
            // so every window below fits.
            int windowEndFrequency = Convert.ToInt32(freqtable[Math.Min(index2 + smoothingfactorP, freqtable.Length - 1)]);
            int windowStartFrequency;
            if ((index1 - smoothingfactorP - 1) < 0)
            {
                windowStartFrequency = Convert.ToInt32(freqtable[index1]);
            }
            else
            {
                windowStartFrequency = Convert.ToInt32(freqtable[index1 - smoothingfactorP - 1]);
            }

            // Element j holds the value at frequency windowStartFrequency + j.
            double[] linInterpolatedData = new double[windowEndFrequency - windowStartFrequency];

            double realX = 0;
            int dataIndex = 0;

            double interpolationY1 = data[dataIndex].Y;
            double interpolationY2 = data[dataIndex + 1].Y;
            double interpolationX1 = data[dataIndex].X;
            double interpolationX2 = data[dataIndex + 1].X;

            int j;

            // Below the first point this extends the first segment's line; past the last point
            // every value equals the last Y.
            for (j = 0; j < (windowEndFrequency - windowStartFrequency); j++)
            {
                if ((dataIndex + 1) >= data.Count)
                {
                    linInterpolatedData[j] = (data[(data.Count - 1)].Y);
                }
                else
                {
                    linInterpolatedData[j] = ((interpolationY2 - interpolationY1) * (windowStartFrequency + j - interpolationX1) / (interpolationX2 - interpolationX1)) + interpolationY1;
                }
                // Moves to the next segment once its right end is reached; realX keeps the
                // frequency just below the last crossing and later limits the output.
                if ((dataIndex + 1) < data.Count && (windowStartFrequency + j) >= interpolationX2)
                {
                    dataIndex++;
                    realX = windowStartFrequency + j - 1;
                    interpolationY1 = interpolationY2;
                    interpolationX1 = interpolationX2;
                    if (dataIndex + 1 < data.Count)
                    {
                        interpolationY2 = data[dataIndex + 1].Y;
                        interpolationX2 = data[dataIndex + 1].X;
                    }
                }
            }

            double smoothSum = 0.0;
            int smoothCount = 0;

            // This reads freqtable at index1 minus factor minus 1; positions outside the table are
            // clamped to its ends and offsets below the buffer start are clamped to zero.
            int startIndex = WindowOffset(index1 - smoothingfactorP - 1, windowStartFrequency);
            int stopIndex = WindowOffset(index1 + smoothingfactorP - 1, windowStartFrequency);

            int i;
            // Primes the running sum one table step behind the first window.
            for (i = startIndex; i < stopIndex; i++)
            {
                smoothSum += linInterpolatedData[i];
                smoothCount++;
            }

            // One average per table entry from index1 to index2: each pass drops one table step of
            // buffer at the low end and adds one at the high end, so the sum covers entry i −
            // factor up to entry i + factor. With factor 1 at the 1000 entry, that is the 30
            // values for 985 to 1014 Hz.
            for (i = index1; i <= index2; i++)
            {
                double removeSum = 0.0;
                double addSum = 0.0;
                startIndex = WindowOffset(i - smoothingfactorP - 1, windowStartFrequency);
                stopIndex = WindowOffset(i - smoothingfactorP, windowStartFrequency);

                for (j = startIndex; j < stopIndex; j++)
                {
                    removeSum += linInterpolatedData[j];
                    smoothCount--;
                }
                startIndex = WindowOffset(i - 1 + smoothingfactorP, windowStartFrequency);
                stopIndex = WindowOffset(i + smoothingfactorP, windowStartFrequency);
                for (j = startIndex; j < stopIndex; j++)
                {
                    addSum += linInterpolatedData[j];
                    smoothCount++;
                }

                smoothSum -= removeSum;
                smoothSum += addSum;
                smoothedData.Add(smoothSum / smoothCount);
            }

            int indexhelp = 0;
            int indexhelp2;
            // indexhelp2 + 190 walks table positions 30 to 404 where present. One slot is
            // overwritten until an entry reaches x1, then each entry gets its own slot; the scan
            // stops at the first entry above realX, which is still included.
            for (indexhelp2 = -160; indexhelp2 <= 214; indexhelp2++)
            {
                if (xValues.Count <= indexhelp)
                    xValues.Add(0);

                if (freqtable.Length > indexhelp2 - 1 + 191)
                    xValues[indexhelp] = freqtable[indexhelp2 - 1 + 191];

                if (xValues[indexhelp] > realX)
                {
                    // Slot n is paired with the average computed for table entry index1 + n.
                    for (indexhelp = 0; indexhelp < xValues.Count; indexhelp++)
                    {
                        newData.Add(new XYPoint(xValues[indexhelp], smoothedData[indexhelp]));
                    }
                    return;
                }
                if (freqtable.Length > indexhelp2 - 1 + 191 && freqtable[indexhelp2 - 1 + 191] >= x1)
                    indexhelp++;
            }
            // Reached only when no scanned entry exceeds realX.
            for (indexhelp2 = 0; indexhelp2 < xValues.Count; indexhelp2++)
            {
                newData.Add(new XYPoint(xValues[indexhelp2], smoothedData[indexhelp2]));
            }
        }
    }
}
