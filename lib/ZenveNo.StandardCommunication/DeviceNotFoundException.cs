using System;

namespace ZenveNo.StandardCommunication
{
    /// <summary>
    /// No device answers: none is connected, or it was removed.
    /// </summary>
    public class DeviceNotFoundException : Exception
    {
        public DeviceNotFoundException()
            : base("The device was not found.")
        {
        }

        public DeviceNotFoundException(string message)
            : base(message)
        {
        }
    }
}
