using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZALNERO.AUD.TestUI
{
    /// <summary>
    /// The segments joining the symbols of a curve, in screen points.
    /// </summary>
    public class LineCalculationArray : List<Line>
    {
        /// <summary>
        /// Turns the built entries into segments: an entry with a LineTo point is drawn from the
        /// point of the entry before it; entries that only start a segment are dropped. For the
        /// points a, b (drawn to), c (new start), d (drawn to) the result is a-b and c-d.
        /// </summary>
        public void CreateToFromPoints()
        {
            var segments = new List<Line>();
            PointEx previous = null;
            foreach (Line entry in this)
            {
                if (entry.LineTo != null)
                {
                    if (previous != null)
                        segments.Add(new Line { MoveTo = new PointEx(previous.GetCPoint(), previous.Frequency), LineTo = entry.LineTo });
                    previous = entry.LineTo;
                }
                else
                {
                    previous = entry.MoveTo;
                }
            }
            Clear();
            AddRange(segments);
        }

        /// <summary>
        /// Shortens every segment by gap pixels at both ends, so lines stop short of the symbols
        /// they join. A segment shorter than twice the gap shrinks to its middle point.
        /// </summary>
        public void Convert(int gap)
        {
            foreach (Line line in this)
            {
                Point from = line.MoveTo.GetCPoint();
                Point to = line.LineTo.GetCPoint();
                double dx = to.X - from.X;
                double dy = to.Y - from.Y;
                double length = Math.Sqrt(dx * dx + dy * dy);
                if (length == 0)
                    continue;
                double cut = Math.Min(gap, length / 2);
                double ux = dx / length * cut;
                double uy = dy / length * cut;
                line.MoveTo.SetCPoint(new Point((int)Math.Round(from.X + ux), (int)Math.Round(from.Y + uy)));
                line.LineTo = new PointEx(new Point((int)Math.Round(to.X - ux), (int)Math.Round(to.Y - uy)), line.LineTo.Frequency);
            }
        }
    }
}
