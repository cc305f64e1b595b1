using System;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Delegate for informing a test has finished.
    /// </summary>
    /// <param name="testID">The ID of the Test.</param>
    public delegate void EndOfTest(Int32 testID);
}
