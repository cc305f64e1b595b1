/*
 * Declares ProtocolEnded, a callback type with no parameters that returns nothing.
 */
namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public delegate void ProtocolEnded();
}
