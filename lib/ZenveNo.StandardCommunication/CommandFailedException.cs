using System;

namespace ZenveNo.StandardCommunication
{
    /// <summary>
    /// The device refused a command. ErrorCode holds the device's result: the low 16 bits the
    /// error type (see CommandResultCode), the high 16 bits more information.
    /// </summary>
    public class CommandFailedException : Exception
    {
        public CommandFailedException(ushort command, uint errorCode)
            : base(string.Format("Command 0x{0:X4} failed with error 0x{1:X8}.", command, errorCode))
        {
            Command = command;
            ErrorCode = errorCode;
        }

        public ushort Command { get; private set; }

        public uint ErrorCode { get; private set; }
    }
}
