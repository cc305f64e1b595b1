namespace ZenveNo.GeneralHardware.ABRIS
{
    /// <summary>
    /// The results of an ABRIS test: high (or both) and low.
    /// </summary>
    public struct ABRISTestResult
    {
        public TestResult Hi_or_both;
        public TestResult Lo;
    }
}
