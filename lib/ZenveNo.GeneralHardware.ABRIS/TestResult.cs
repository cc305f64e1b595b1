namespace ZenveNo.GeneralHardware.ABRIS
{
    /// <summary>
    /// The result of one ABRIS test (high or both, and low).
    /// </summary>
    public enum TestResult
    {
        None,
        OK,
        Warning,
        Interupted,
        Unknown,
    }
}
