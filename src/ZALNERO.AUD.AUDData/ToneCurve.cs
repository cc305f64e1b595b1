/*
 * A list of tone points with lookups by frequency. Each lookup is a linear scan using exact double
 * equality, and when frequencies repeat the first match wins.
 */
namespace ZALNERO.AUD.AUDData
{
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using System.Collections.Generic;
    public class ToneCurve : List<TonePoint>
    {
        public double GetIntensity(double frequency)
        {
            foreach (TonePoint point in this)
            {
                if (point.Frequency == frequency)
                {
                    return point.GetMostValuableIntensity();
                }
            }
            // double.MinValue signals that no point has this frequency. Callers must check for it
            // before using the result as a level.
            return double.MinValue;
        }

        public TonePoint GetTonePoint(double frequency)
        {
            foreach (TonePoint point in this)
            {
                if (point.Frequency == frequency)
                {
                    return point;
                }
            }
            return null;
        }
    }
}
