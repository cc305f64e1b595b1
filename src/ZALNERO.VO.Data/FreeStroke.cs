/*
 * Holds one freehand stroke as an ordered list of integer points, together with the pen color and
 * width used to draw it. Points are added through the inherited list methods. CurrentPoint and
 * LastPoint read the final two points, and Rotate turns every point about a center in place.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace ZALNERO.VO.Data
{
    [Serializable]
    public class FreeStroke : List<Point>
    {
        private Color lineColor;
        public Color LineColor
        {
            get { return this.lineColor; }          
            set { this.lineColor = value; }
        }      

        private int width;
		public int Width
		{
			get	{ return width;	}
			set	{ width = value; }
		}

        public Point CurrentPoint
        {
            get
            {
                // An empty stroke has no current point, so this throws instead of indexing at -1.
                if (Count <= 0)
                    throw new Exception("No points in the stroke!");
                return (this[Count - 1]);
            }            
        }
        public Point LastPoint
        {
            get
            {
                // This needs at least two points. A stroke with only one point also throws, even
                // though the message says there are none.
                if (Count <= 1)
                    throw new Exception("No points in the stroke!");
                return (this[Count - 2]);
            }
        }

        public FreeStroke(Color lineColor, int width) {

            this.lineColor = lineColor;
            this.width = width;
        }

        /// <summary>
        /// Rotates a point around the specified origin (angle in degrees).
        /// </summary>        
        private Point rotatePoint(Point point, Point origin, double angle)
        {
            // Multiplying by pi/180 converts degrees to radians. For example, point (10,0) rotated
            // about (0,0) by 90 gives x = 10·cos90 ≈ 0 and y = 10·sin90 = 10, so the result is
            // (0,10).
            angle = angle * 0.0174532925;
            double x = origin.X + (point.X - origin.X) * Math.Cos(angle) - (point.Y - origin.Y) * Math.Sin(angle);
            double y = origin.Y + (point.X - origin.X) * Math.Sin(angle) + (point.Y - origin.Y) * Math.Cos(angle);
            // Convert.ToInt32 rounds to the nearest integer, with halves going to even, so each
            // rotation can move a point by up to half a pixel.
            return new Point(System.Convert.ToInt32(x), System.Convert.ToInt32(y));
        }

        public void Rotate(Point center, int angle)
        {
            // Each point is replaced in the list itself, so the caller's stroke changes and no
            // copy is returned.
            for (int i = 0; i < this.Count; i++)
                this[i] = rotatePoint(this[i], center, angle);
        }
    }
}
