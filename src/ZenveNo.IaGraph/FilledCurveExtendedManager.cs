/*
 * Keeps a list of FilledCurveExtended curves. Each time a curve is added, it restyles every listed
 * curve as tilted bars that differ only by slope. Dispose detaches each curve from its coordinate
 * system and disposes it, while ClearCurves only empties the list.
 */
using System;
using System.Collections.Generic;

namespace ZenveNo.IaGraph
{
    /// <summary>
    /// Manages FilledCurveManager's extensions
    /// </summary>
    public class FilledCurveExtendedManager : IDisposable
    {
        /// <summary>
        /// Slopes alternate in sign and grow by 0.25 per pair: indexes 0 to 7 get ±0.25 up to
        /// ±1.00, and the third curve (i=2) gets 0.50. Index 8 and above get 0. Distance and offset
        /// are the same for every curve.
        /// </summary>
        private void AdjustCurves()
        {
            int counter = curveList.Count;
            for (int i = 0; i < counter; i++)
            {
                FilledCurveExtended filledCurve = curveList[i];
                float slope;
                switch (i)
                {
                    case 0:
                        slope = 0.25F;
                        break;
                    case 1:
                        slope = -0.25F;
                        break;
                    case 2:
                        slope = 0.50F;
                        break;
                    case 3:
                        slope = -0.50F;
                        break;
                    case 4:
                        slope = 0.75F;
                        break;
                    case 5:
                        slope = -0.75F;
                        break;
                    case 6:
                        slope = 1.00F;
                        break;
                    case 7:
                        slope = -1.00F;
                        break;
                    default:
                        slope = 0.00F;
                        break;
                }
                filledCurve.Fill = FilledCurveExtended.FillType.TiltedBars;
                filledCurve.Distance = 1.75F;
                filledCurve.Offset = 10F;
                filledCurve.TiltedSlope = slope;
            }
        }
        /// <summary>
        /// Because all curves are restyled, any Fill, Distance, Offset or TiltedSlope set earlier
        /// on a listed curve is overwritten.
        /// </summary>
        public void AddCurve(FilledCurveExtended curve)
        {
            curveList.Add(curve);
            AdjustCurves();
        }

        /// <summary>
        /// Curves are removed without being disposed, so they stay usable by the caller.
        /// </summary>
        public void ClearCurves()
        {
            curveList.Clear();
        }

        public void Dispose()
        {
            foreach (FilledCurveExtended curve in curveList)
            {
                // The coordinate system is cleared before each curve is disposed.
                curve.CoordinateSystem = null;
                curve.Dispose();
            }
            curveList.Clear();
        }

        private readonly List<FilledCurveExtended> curveList = new List<FilledCurveExtended>();
    }
}
