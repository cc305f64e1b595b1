namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Notification that all tests have been stopped
    /// </summary>
    public delegate void AllTestsStoped();
}
