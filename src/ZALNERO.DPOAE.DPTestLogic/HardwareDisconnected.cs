namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// Raised when the connection to the hardware is lost.
    /// </summary>
    public delegate void HardwareDisconnected();
}
