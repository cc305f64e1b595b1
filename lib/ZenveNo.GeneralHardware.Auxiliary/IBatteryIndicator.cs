namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Hardware that runs on a battery and reports its state.
    /// </summary>
    public interface IBatteryIndicator
    {
        event BatteryStatusChangedDelegate BatteryStatusChanged;
    }
}
