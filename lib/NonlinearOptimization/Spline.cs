namespace NonlinearOptimization
{
    /// <summary>
    /// Cubic spline and linear interpolation over points given in ascending x (arrays indexed from
    /// zero).
    /// </summary>
    public class Spline
    {
        /// <summary>
        /// The second derivatives at the points of the cubic spline through them with not-a-knot
        /// ends (the third derivative is continuous at the second and the last but one point).
        /// Needs at least four points.
        /// </summary>
        public void spline_NAK(double[] x, double[] y, out double[] y2)
        {
            int n = x.Length;
            double[] h = new double[n - 1];
            for (int i = 0; i < n - 1; i++)
            {
                h[i] = x[i + 1] - x[i];
            }

            // Unknowns M1 .. M(n-2); M0 and M(n-1) are eliminated through the not-a-knot
            // conditions h1*M0 - (h0+h1)*M1 + h0*M2 = 0 and the same at the other end.
            int m = n - 2;
            double[] lower = new double[m];
            double[] diagonal = new double[m];
            double[] upper = new double[m];
            double[] rhs = new double[m];
            for (int i = 1; i <= m; i++)
            {
                lower[i - 1] = h[i - 1];
                diagonal[i - 1] = 2 * (h[i - 1] + h[i]);
                upper[i - 1] = h[i];
                rhs[i - 1] = 6 * ((y[i + 1] - y[i]) / h[i] - (y[i] - y[i - 1]) / h[i - 1]);
            }

            diagonal[0] += h[0] * (h[0] + h[1]) / h[1];
            upper[0] -= h[0] * h[0] / h[1];
            diagonal[m - 1] += h[n - 2] * (h[n - 3] + h[n - 2]) / h[n - 3];
            lower[m - 1] -= h[n - 2] * h[n - 2] / h[n - 3];

            // Tridiagonal elimination and back substitution.
            for (int i = 1; i < m; i++)
            {
                double factor = lower[i] / diagonal[i - 1];
                diagonal[i] -= factor * upper[i - 1];
                rhs[i] -= factor * rhs[i - 1];
            }

            y2 = new double[n];
            y2[m] = rhs[m - 1] / diagonal[m - 1];
            for (int i = m - 2; i >= 0; i--)
            {
                y2[i + 1] = (rhs[i] - upper[i] * y2[i + 2]) / diagonal[i];
            }

            y2[0] = ((h[0] + h[1]) * y2[1] - h[0] * y2[2]) / h[1];
            y2[n - 1] = ((h[n - 3] + h[n - 2]) * y2[n - 2] - h[n - 2] * y2[n - 3]) / h[n - 3];
        }

        /// <summary>
        /// The value at x of the cubic spline through the first n points, given the second
        /// derivatives from spline_NAK; outside the points the end pieces are extended.
        /// </summary>
        public double splint_STARTZERO(double[] xa, double[] ya, double[] y2a, int n, double x)
        {
            int klo = FindInterval(xa, n, x);
            int khi = klo + 1;
            double h = xa[khi] - xa[klo];
            double a = (xa[khi] - x) / h;
            double b = (x - xa[klo]) / h;
            return a * ya[klo] + b * ya[khi] + ((a * a * a - a) * y2a[klo] + (b * b * b - b) * y2a[khi]) * (h * h) / 6.0;
        }

        /// <summary>
        /// The value at x0 of the straight lines between the points; outside the points the end
        /// lines are extended.
        /// </summary>
        public double Inrterpolate(double[] x, double[] y, double x0)
        {
            int k = FindInterval(x, x.Length, x0);
            return y[k] + (y[k + 1] - y[k]) * (x0 - x[k]) / (x[k + 1] - x[k]);
        }

        /// <summary>
        /// The index k of the interval x[k] .. x[k+1] holding the value (the first or last
        /// interval for a value outside), by bisection.
        /// </summary>
        private static int FindInterval(double[] x, int n, double value)
        {
            int klo = 0;
            int khi = n - 1;
            while (khi - klo > 1)
            {
                int k = (khi + klo) / 2;
                if (x[k] > value)
                {
                    khi = k;
                }
                else
                {
                    klo = k;
                }
            }

            return klo;
        }
    }
}
