/*
 * Delegate that maps a point of any type to a double value.
 */
namespace ZenveNo.MathTools
{
  public delegate double GetValueDelegate<T>(T point);
}
