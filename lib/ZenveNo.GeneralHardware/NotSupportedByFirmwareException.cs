using System;

namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// The device's firmware is older than the version a function needs.
    /// </summary>
    public class NotSupportedByFirmwareException : GeneralHardwareException
    {
        public NotSupportedByFirmwareException(Version requiredVersion)
            : base("This function needs firmware version " + requiredVersion + " or later.")
        {
            RequiredVersion = requiredVersion;
        }

        public Version RequiredVersion { get; private set; }
    }
}
