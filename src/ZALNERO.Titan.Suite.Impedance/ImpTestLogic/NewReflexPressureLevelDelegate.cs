using System;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Notification for a new pressure level
    /// </summary>
    /// <param name="pressureLevel">the new pressure level</param>
    public delegate void NewReflexPressureLevelDelegate(Int32 pressureLevel);
}
