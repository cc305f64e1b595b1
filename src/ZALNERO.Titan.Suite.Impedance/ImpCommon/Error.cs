using System;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpCommon
{
    /// <summary>
    /// One message handed to the subscribers of MessageHandler. Each Report overload fills only
    /// some fields; the rest keep these defaults.
    /// </summary>
    public class Error
    {
        /// <summary>
        /// Codes of device command failures (CommandFailedException.ErrorCode). The low word of a
        /// full code holds the command result, the high word the cause.
        /// </summary>
        public enum ReportCodes : uint
        {
            WIDE_BAND_PROBE_SN_MISMATCH = 0x02080008,
            WIDE_BAND_LARGE_SMALL_TUBE_LARGE_DIAMETER_MISMATCH = 0x02100008,
            WIDE_BAND_PROBE_INVALID_PRESSURE_TEST = 0x02200000,
            WIDE_BAND_PROBE_BAD_PRESSURE = 0x02400000
        }

        public string messageString = "";
        public int errorCode;
        public MessagePriority messagePriority = MessagePriority.Error;
        public Exception exception;

        public Error()
        {
        }
    }
}
