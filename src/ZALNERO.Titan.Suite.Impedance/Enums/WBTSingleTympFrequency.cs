namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Which curve a wide band tympanogram graph shows: one probe frequency, the resonance
    /// frequency or an absorbance band.
    /// </summary>
    public enum WBTSingleTympFrequency
    {
        Undefined,
        WBTF226,
        WBTF678,
        WBTF800,
        WBTF1000,
        ResonanceFrequency,
        WBTAbsorbance,
        WBTAdultAbsorbance,
        WBTChildAbsorbance
    }
}
