namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Where a measured calibration value lies against its norm.
    /// </summary>
    public enum ErrorRange
    {
        None,
        High,
        Low,
    }
}
