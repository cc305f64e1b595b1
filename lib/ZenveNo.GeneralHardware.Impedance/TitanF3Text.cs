namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The text on the third function key.
    /// </summary>
    public enum TitanF3Text
    {
        Start,
        PlayStop,
        PlayGreenStop_NoIcon,
        ConductModuleControlStart,
    }
}
