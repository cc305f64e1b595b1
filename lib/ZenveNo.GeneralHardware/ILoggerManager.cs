using ZenveNo.StandardCommunication.Tools;

namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Logging of the hardware's communication.
    /// </summary>
    public interface ILoggerManager
    {
        /// <summary>
        /// Receivers of the log lines.
        /// </summary>
        event LoggerDelegate Loggers;

        bool EnableLogging { get; set; }
    }
}
