using System;
using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The versions of the device's hardware and firmware.
    /// </summary>
    public interface IVersionInfo
    {
        Version HardwareVersion { get; }

        Version FirmwareVersion { get; }

        Version ReadAdditionalVersion(string name);
    }
}
