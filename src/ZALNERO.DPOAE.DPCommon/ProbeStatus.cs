namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// Status of the otoacoustic probe
    /// </summary>
    public enum ProbeStatus
    {
        Undefined = 0,
        Open = 1,
        Blocked = 2,
        Leaking = 3,
        InEar = 4,
        /// <summary>
        /// Value 5 stays reserved so stored statuses keep their meaning.
        /// </summary>
        EarWax = 5, // No longer used
        NoProbe = 6,
        /// <summary>
        /// The hardware's probe monitor has started; statuses before it mean no probe.
        /// </summary>
        HardwareStarting = 7,
        HardwareError = 8,
        TooNoisy = 9,
        LevelExceeded = 10,
        LevelNormal = 11,
        CalibrationMissing = 12,
        /// <summary>
        /// Level adjustment of the stimuli before a measurement.
        /// </summary>
        CalibrationStarted = 13,
        CalibrationOK = 14,
        PreRunFailed = 15,
    }
}
