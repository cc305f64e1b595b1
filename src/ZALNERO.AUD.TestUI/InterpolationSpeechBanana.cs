using System;
using System.Collections.Generic;
using System.Linq;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.TestUI
{
    /// <summary>
    /// One edge of the speech banana as a smooth curve: the given frequency/level points joined
    /// straight on the logarithmic frequency axis, with steps fine enough to draw.
    /// </summary>
    public class InterpolationSpeechBanana
    {
        /// <summary>
        /// Points added between two given points, evenly spaced in log frequency.
        /// </summary>
        private const int StepsBetweenPoints = 10;

        private readonly List<XYPoint> curve = new List<XYPoint>();

        public InterpolationSpeechBanana(IList<XYPoint> points)
        {
            // Points are taken in frequency order, so the curve runs from left to right.
            List<XYPoint> sorted = points.Where(p => p.X > 0).OrderBy(p => p.X).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                curve.Add(sorted[i]);
                if (i + 1 == sorted.Count)
                    break;
                double logFrom = Math.Log10(sorted[i].X);
                double logTo = Math.Log10(sorted[i + 1].X);
                for (int step = 1; step < StepsBetweenPoints; step++)
                {
                    double logX = logFrom + (logTo - logFrom) * step / StepsBetweenPoints;
                    double y = Interpolation.Linear(logX, logFrom, logTo, sorted[i].Y, sorted[i + 1].Y);
                    curve.Add(new XYPoint(Math.Pow(10, logX), y));
                }
            }
        }

        /// <summary>
        /// The curve's points in frequency order.
        /// </summary>
        public IList<XYPoint> Curve
        {
            get { return curve; }
        }
    }
}
