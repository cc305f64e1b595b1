/*
 * Callback signature that takes an array of doubles and returns nothing.
 */
namespace ZenveNo.HitRemCommon
{
    public delegate void NewDataReadyDelegate(double[] newData);
}
