using ZenveNo.GeneralSuiteAndModuleInterface;

namespace REMCommon
{
    /// <summary>
    /// Helpers shared by the REM and HIT/REM analyses.
    /// </summary>
    public static class REMUtility
    {
        /// <summary>
        /// The value at x on the straight line through p1 and p2. Example: (1000, 60) and
        /// (2000, 70) give 65 at 1500.
        /// </summary>
        public static double Interpolate(XYPoint p1, XYPoint p2, double x)
        {
            return p1.Y + (p2.Y - p1.Y) * (x - p1.X) / (p2.X - p1.X);
        }
    }
}
