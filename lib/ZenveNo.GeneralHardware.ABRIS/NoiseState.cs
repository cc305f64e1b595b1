namespace ZenveNo.GeneralHardware.ABRIS
{
    /// <summary>
    /// What noise rejected an ABRIS sweep: the electrode with noise, or the kind of noise.
    /// </summary>
    public enum NoiseState
    {
        None,
        Cz,
        M1,
        Oz,
        M2,
        Ok,
        Movements,
        Noise,
        Electric,
        MyogenicNoise,
    }
}
