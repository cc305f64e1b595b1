using System;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Delegates are started when first reflex pressure is triggered
    /// </summary>
    /// <param name="startPressureLevel">the pressure that triggers the start</param>
    public delegate void StartReflexPressureLevelDelegate(Int32 startPressureLevel);
}
