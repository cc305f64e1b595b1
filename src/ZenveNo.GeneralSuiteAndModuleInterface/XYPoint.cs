/*
 * Two-dimensional coordinate value type with two-decimal text output and a sentinel point.
 */
namespace ZenveNo.GeneralSuiteAndModuleInterface
{
    public struct XYPoint
    {
        public double X;
        public double Y;

        public XYPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return string.Format("({0:0.00},{1:0.00})", X, Y);
        }

        /// <summary>
        /// Each access builds a new point with both coordinates at double.MinValue.
        /// </summary>
        public static XYPoint MinValue
        {
            get { return new XYPoint(double.MinValue, double.MinValue); }
        }

    }

}
