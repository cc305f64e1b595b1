namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Notification of a new Tymp test result
    /// </summary>
    /// <param name="tympTest">the new tymp test</param>
    public delegate void NewManualPressureDelegate(Test tympTest);
}
