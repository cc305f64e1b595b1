/*
 * Linearly interpolates y at x on the line through (x1, y1) and (x2, y2).
 */
namespace ZALNERO.AUD.TestUI
{
    public class Interpolation
    {
        public static double Linear(double x, double x1, double x2, double y1, double y2)
        {
            // Example: x=1.5 between (1,10) and (2,20) gives 10/1*0.5+10 = 15.
            return (y2 - y1) / (x2 - x1) * (x - x1) + y1;
        }

    }
}
