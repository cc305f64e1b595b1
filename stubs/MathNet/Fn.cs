// Stand-in for the old MathNet.Numerics API (not served under these names): the error function and its inverse, handed on to MathNet.Numerics 5 (SpecialFunctions).
namespace MathNet.Numerics
{
    /// <summary>
    /// Special functions.
    /// </summary>
    public static class Fn
    {
        /// <summary>
        /// The error function erf(x).
        /// </summary>
        public static double Erf(double x)
        {
            return SpecialFunctions.Erf(x);
        }

        /// <summary>
        /// The inverse of the error function, for -1 &lt; z &lt; 1.
        /// </summary>
        public static double ErfInverse(double z)
        {
            return SpecialFunctions.ErfInv(z);
        }
    }
}
