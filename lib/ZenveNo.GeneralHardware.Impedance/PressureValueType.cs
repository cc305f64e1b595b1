namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The pressure left in the ear after a measurement.
    /// </summary>
    public enum PressureValueType
    {
        AmbientPressure_N,
        UserDifined,
        eSameAsMeasurementStart,
    }
}
