namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The units of the device that have a serial number and calibration data.
    /// </summary>
    public enum UnitType
    {
        TitanMainUnit,
        Probe,
        ShoulderBox,
        Cable,
    }
}
