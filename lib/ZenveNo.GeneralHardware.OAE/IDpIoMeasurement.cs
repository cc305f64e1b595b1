namespace ZenveNo.GeneralHardware.OAE
{
    /// <summary>
    /// The DP input/output function: distortion product levels over stimulus level.
    /// </summary>
    public interface IDpIoMeasurement : IDpGeneralMeasurement
    {
        void AddMeasurePoint(DPIoPoint point);

        bool SimulationPass { get; set; }
    }
}
