namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// Raised when the licences read from the hardware have changed.
    /// </summary>
    public delegate void LicenseChangeDelegate();
}
