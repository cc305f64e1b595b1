/*
 * Packs versions into integers and back: major in the top byte, minor in the next byte, build in
 * the low 16 bits, and major and minor bytes in the 16-bit form.
 */
using System;

namespace ZenveNo.FirmwareUpdate.Common
{
    static class HardwareHelper
    {
        internal static Version VersionFromInt32(int version)
        {
            // Example: 0x0102000A gives 1.2.10.
            return new Version(version >> 24, (version >> 16) & 0xff, version & 0xffff);
        }

        internal static Version VersionFromInt16(short version)
        {
            return new Version(version >> 8, version & 0xff);
        }

        internal static int VersionToInt32(Version version)
        {
            return (version.Major << 24) | ((version.Minor << 16) | (version.Build & 0xffff));
        }
    }
}
