namespace ZALNERO.Titan.Common.TitanHardware.Oae.Calibration
{
    /// <summary>
    /// What a calibration-and-results request does with the level it carries; 0 (no value) only
    /// switches the tone on or off.
    /// </summary>
    internal enum CalResCommand : short
    {
        SetGain = 1,
        GetGain = 2,
    }

    /// <summary>
    /// How the probe is coupled while the gain is measured; 0 is no flag.
    /// </summary>
    internal enum CalResFlags : short
    {
        EarSimulator = 1,
    }
}
