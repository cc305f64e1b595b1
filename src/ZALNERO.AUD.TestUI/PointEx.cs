using System.Drawing;

namespace ZALNERO.AUD.TestUI
{
    /// <summary>
    /// A screen point of a curve together with the x value (frequency or level) it was drawn for.
    /// </summary>
    public class PointEx
    {
        private Point point;

        public PointEx(Point point, double frequency)
        {
            this.point = point;
            Frequency = frequency;
        }

        /// <summary>
        /// The x value in chart units; it is not changed when the screen point is moved.
        /// </summary>
        public double Frequency { get; set; }

        /// <summary>
        /// The screen point.
        /// </summary>
        public Point GetCPoint()
        {
            return point;
        }

        internal void SetCPoint(Point newPoint)
        {
            point = newPoint;
        }
    }
}
