namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// How the wide band tympanogram is shown on the device.
    /// </summary>
    public enum WbtViewingOption
    {
        Linear,
    }
}
