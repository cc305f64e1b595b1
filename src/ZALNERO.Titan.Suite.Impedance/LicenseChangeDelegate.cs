/*
 * Declares LicenseChangeDelegate, a callback type with no parameters that returns nothing.
 */
namespace ZALNERO.Titan.Suite.Impedance
{
    public delegate void LicenseChangeDelegate();
}
