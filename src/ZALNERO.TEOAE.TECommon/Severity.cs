namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// How serious a reported message is; its number is the priority MessageEvent listeners get.
    /// </summary>
    public enum Severity
    {
        Message = 0,
        Error = 1,
        Assert = 2
    }
}
