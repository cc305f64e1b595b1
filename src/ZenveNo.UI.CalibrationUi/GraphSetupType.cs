namespace ZenveNo.UI.CalibrationUi
{
    /// <summary>
    /// The graph setups that a Graph can be given by type (see GraphSetupFactory).
    /// </summary>
    public enum GraphSetupType
    {
        Other,
        HardwareFft,
        PreRecordedCoupler,
        TubeCalibration,
        PressureTest
    }
}
