/*
 * Value type pairing X and Y audiogram coordinates with a ThresholdStatus for that point.
 */
using ZenveNo.AudiogramSuiteAndModuleInterface;

namespace ZenveNo.GeneralSuiteAndModuleInterface
{
    public struct AUDPoint
    {
        public double X;
        public double Y;
        public ThresholdStatus PointStatus;

        public AUDPoint(double x, double y, ThresholdStatus pointstatus)
        {
            X = x;
            Y = y;
            PointStatus = pointstatus;
        }
        public override string ToString()
        {
            // Formats X and Y to two decimals and leaves out PointStatus.
            return string.Format("({0:0.00},{1:0.00})", X, Y);
        }

    }

}
