namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// How a calibration signal is filtered.
    /// </summary>
    public enum FilterType
    {
        Pure,
        SpectralBased,
        CepstralBased,
        FreeFieldEQU,
    }
}
