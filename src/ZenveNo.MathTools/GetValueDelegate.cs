/*
 * Declares a delegate that maps a point of any type T to a double.
 */
using MathNet.Numerics;

namespace ZenveNo.MathTools
{
    public delegate double GetValueDelegate<T>(T point);
}
