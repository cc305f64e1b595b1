using System.Diagnostics;

namespace ZenveNo.StandardCommunication.Tools
{
    /// <summary>
    /// Receives one line of the communication log.
    /// </summary>
    public delegate void LoggerDelegate(string message);

    /// <summary>
    /// Writes the communication log to the trace listeners.
    /// </summary>
    public class TraceLogger
    {
        public void Logger(string message)
        {
            Trace.WriteLine(message);
        }
    }
}
