/*
 * Declares LostConnection, a callback type with no parameters that returns nothing; it cannot be
 * implicitly converted to HWlostConnection, which has the same shape.
 */
namespace ZALNERO.Titan.Suite.Impedance
{
    public delegate void LostConnection();
}
