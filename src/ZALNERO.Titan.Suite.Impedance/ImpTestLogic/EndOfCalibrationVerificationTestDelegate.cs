/*
 * Declares a callback type whose handlers receive one bool result and return nothing.
 */
namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public delegate void EndOfCalibrationVerificationTestDelegate(bool result);
}
