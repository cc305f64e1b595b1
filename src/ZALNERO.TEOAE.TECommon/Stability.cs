namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Stimulus stability classes, named through the print resources (EnumWrapper). The band table
    /// registers the resources; no class is defined yet.
    /// </summary>
    public enum Stability
    {
    }
}
