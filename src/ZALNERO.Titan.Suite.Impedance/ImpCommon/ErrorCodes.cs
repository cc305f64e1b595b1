namespace ZALNERO.Titan.Suite.Impedance.ImpCommon
{
    /// <summary>
    /// Error codes of measurement results. The codes share one table with ErrorCode and
    /// TitanSuiteError; the main control turns each code into its message text.
    /// </summary>
    public enum Codes
    {
        SUCCESS = 0,
        PROBE_SN_MISMATCH = 8,
        LARGE_SMALL_TUBE_LARGE_DIAMETER_MISMATCH = 9,
        BAD_PRESSURE_TEST = 10
    }

    /// <summary>
    /// Licence errors reported when a test is started.
    /// </summary>
    public enum ErrorCode
    {
        NoLicense = 1001,
        NoTympanometryLicense = 1002
    }

    /// <summary>
    /// Errors found when a reflex test checks its settings before it starts.
    /// </summary>
    public enum TitanSuiteError
    {
        ContraUnavailableAtStimulus = 3,
        IpsiUnavailableAtStimulus = 4,
        InvalidStartStopLevels = 1000,
        ReflexUnderlyingModuleMissing = 1001,
        ReflexContraNotLicensed = 1003
    }
}
