namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The code an impedance measurement ends with (EndMeasurementDelegate). The measurements
    /// name the normal end differently; all of those names are 0.
    /// </summary>
    public enum ErrorCode
    {
        NoError = 0,
        Success = 0,
        OK = 0,
        None = 0,
        MeasurementFailed = 1,
        MeasurementCanceled = 2,
        Unknown = 3,
        TooLarge = 4,
        TooSmall = 5,
        PressureNotConfirmed = 6,
        NoStapedialMuscleResponse = 7,
        ResponseExceedsMaximumImpedance = 8,
        WBTympReversedTemporomandibularProblem = 9,
    }
}
