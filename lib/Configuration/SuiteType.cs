namespace Configuration
{
    /// <summary>
    /// The product the suite is built as.
    /// </summary>
    public enum SuiteType
    {
        Titan = 0,
        HH,
        HHHistoric,
        HDHH
    }
}
