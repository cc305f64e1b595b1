using System;

namespace ZALNERO.AUD.TestUI
{
    /// <summary>
    /// One segment of a curve between two screen points. While a curve is built an entry holds
    /// either the point a segment starts at (MoveTo) or the point it is drawn to (LineTo);
    /// LineCalculationArray.CreateToFromPoints joins them into whole segments.
    /// </summary>
    public class Line : ICloneable
    {
        public PointEx MoveTo { get; set; }

        public PointEx LineTo { get; set; }

        /// <summary>
        /// Clears both points so the line can be filled again.
        /// </summary>
        public void Reset()
        {
            MoveTo = null;
            LineTo = null;
        }

        /// <summary>
        /// The copy shares the points, which the builder replaces rather than changes.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
