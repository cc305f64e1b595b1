using System;

namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Base of the errors the hardware reports.
    /// </summary>
    public class GeneralHardwareException : Exception
    {
        public GeneralHardwareException(string message)
            : base(message)
        {
        }
    }
}
