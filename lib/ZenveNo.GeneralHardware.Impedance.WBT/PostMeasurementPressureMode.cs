namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// What happens to the pressure after a wide band tympanogram.
    /// </summary>
    public enum PostMeasurementPressureMode
    {
        Leave,
    }
}
