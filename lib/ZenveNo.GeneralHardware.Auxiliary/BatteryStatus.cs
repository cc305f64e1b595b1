namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The state of the device's battery.
    /// </summary>
    public enum BatteryStatus
    {
    }
}
