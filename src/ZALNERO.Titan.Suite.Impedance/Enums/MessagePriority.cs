namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The lower the number, the more severe the message: below Error the tests are stopped, up to
    /// Error the message is shown. UserNotify is shown as plain information.
    /// </summary>
    public enum MessagePriority
    {
        Critical,
        Error,
        Warning,
        Info,
        UserNotify
    }
}
