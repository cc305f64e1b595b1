using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using ZALNERO.TEOAE.TECommon;
using TESettingsUI;
using ZALNERO.TEOAE.TETestData;
namespace ZALNERO.TEOAE.TESettingsUI
{
    public partial class TEOAEControl : TestControlInterface
    {
        /// <summary>
        /// Get the text for the range between two frequencies
        /// </summary>
        /// <param name="val1">Frequency value 1</param>
        /// <param name="val2">Frequency value 2</param>
        /// <returns>String with the frequency range</returns>
        private string GetFrequencyText(Int32 val1, int val2)
        {
            return String.Format(CultureInfo.InvariantCulture, "{0:0} - {1:0} Hz", val1, val2);
        }

        /// <summary>
        /// Get the maximum overlap in octaves to the supplied list of frequencies starting
        /// from the lower frequency param and ending with the upper
        /// </summary>
        /// <param name="list">List of BandItemObject</param>
        /// <param name="lower">Lower frequency</param>
        /// <param name="upper">Upper frequency</param>
        /// <returns>The largest octave overlap</returns>
        private double GetMaxOverlap(List<BandItem> list, int lower, int upper)
        {
            double maxVal = 0;
            double val = 0;
            foreach (BandItem item in list)
            {

                // Only bands that overlap the range [lower, upper] count. Bands that merely touch
                // at an edge are ignored.
                if (lower < item.end && upper > item.start)
                {
                    // When an existing band edge falls inside the new range, the larger of the two
                    // parts on either side of that edge is measured. For example, with a new range
                    // of 1000-2000 and an existing start at 1200, the part 1200-2000 is measured.
                    if (item.start < upper && item.start > lower)
                    {
                        if (item.start - lower > upper - item.start)
                            val = OctaveFrequencies.GetResolution(lower, item.start);
                        else
                            val = OctaveFrequencies.GetResolution(item.start, upper);
                    }
                    else if (item.end < upper && item.end > lower)
                    {
                        if (item.end - lower > upper - item.end)
                            val = OctaveFrequencies.GetResolution(lower, item.end);
                        else
                            val = OctaveFrequencies.GetResolution(item.end, upper);
                    }
                    else if (item.start <= lower)
                        val = OctaveFrequencies.GetResolution(lower, upper);
                    else
                        val = OctaveFrequencies.GetResolution(item.start, item.end);
                    if (val > maxVal)
                        maxVal = val;
                }
            }

            // Returns 0 when nothing overlaps or the list is empty.
            return maxVal;
        }
    }

}
