namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// How the reference level of a curve is taken: not at all, at one reference frequency, as the
    /// high-frequency average or as the special-purpose average of the reference frequencies.
    /// </summary>
    public enum ReferenceFrequencyType
    {
        NoReference = 0,
        ReferenceFrequency = 1,
        HfaFrequency = 2,
        SpaFrequencies = 3
    }
}
