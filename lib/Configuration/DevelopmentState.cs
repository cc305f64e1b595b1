namespace Configuration
{
    /// <summary>
    /// Release state of the suite build, shown in the about box.
    /// </summary>
    public enum DevelopmentState
    {
        Alpha,
        Beta,
        ReleaseCand,
        Clinical
    }
}
