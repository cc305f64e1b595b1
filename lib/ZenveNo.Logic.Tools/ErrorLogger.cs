using System;
using System.Text;

namespace ZenveNo.Logic.Tools
{
    /// <summary>
    /// Describes exceptions for the trace and error logs.
    /// </summary>
    public static class ErrorLogger
    {
        /// <summary>
        /// The type, message and stack trace of the exception and of each inner exception.
        /// </summary>
        public static string GetError(Exception exception)
        {
            StringBuilder text = new StringBuilder();
            for (Exception current = exception; current != null; current = current.InnerException)
            {
                if (current != exception)
                {
                    text.AppendLine("Inner exception:");
                }

                text.AppendLine(current.GetType().FullName + ": " + current.Message);
                text.AppendLine(current.StackTrace);
            }

            return text.ToString();
        }
    }
}
