namespace ZenveNo.GeneralHardware.OAE
{
    /// <summary>
    /// The DP-gram: distortion product levels over frequency.
    /// </summary>
    public interface IDpGramMeasurement : IDpGeneralMeasurement
    {
        void AddMeasurePoint(DPGramPoint point);

        bool SimulationPass { get; set; }
    }
}
