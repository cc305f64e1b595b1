/*
 * Turns versions into display text with a caller-supplied format and converts DateTime to and from
 * packed 16-bit date and time words. When Build is above 2000, Build and Revision are read as a
 * packed date and time (the form McuCodeUpgrade builds), and that date is appended to the text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ZenveNo.FirmwareUpdate.Interfaces;

namespace ZenveNo.FirmwareUpdate.Common
{
    public static class VersionFormatter
    {
        /// <summary>
        /// Returns string represent version number and in case of date build time.
        /// </summary>
        /// <param name="version">Version number that should be appended</param>
        /// <param name="format">Format of version to be represented following arguments as they obtained from <see cref="IFirmwareUpgrade.VersionFormat"/></param>
        public static string GetVersion(Version version, string format)
        {
            const string unknown = "Version: Unknown";
            // Null, and all-zero versions of two, three or four parts, count as unknown.
            if ((version == null) || (version == new Version(0, 0, 0, 0)) || (version == new Version(0, 0, 0)) || (version == new Version(0, 0)))
                return unknown;

            var versionText = ToString(version, format);
            // Plain build numbers stay up to 2000, while any packed date from year offset 4 upward
            // is at least 2048 and so passes this test.
            if (version.Build <= 2000)
                return versionText;

            return string.Format("{0}    ({1:D} {1:T})", versionText, ReadRawDate(version.Build, version.Revision));
        }

        internal static string GetFileVersionText(IFirmwareUpgrade upgrade)
        {
            if (upgrade == null)
                return "";
            return GetVersion(upgrade.FileFirmwareVersion, upgrade.VersionFormat);
        }

        internal static string ToString(Version version, string format)
        {
            if (version != null)
                return string.Format(format, version.Major, version.Minor, version.Build, version.Revision);
            else
                return "Unknown";
        }

        internal static int GetDigitCount(Version version)
        {
            // Unset Version parts are -1, so the first -1 gives the part count; 1.2 gives 2.
            if (version.Major == -1)
                return 0;
            if (version.Minor == -1)
                return 1;
            if (version.Build == -1)
                return 2;
            if (version.Revision == -1)
                return 3;
            return 4;
        }

        internal static DateTime ReadDaysFrom2000(int days, int seconds)
        {
            DateTime d = new DateTime(2000, 1, 1, 0, 0, 0);
            return d.AddDays(days).AddSeconds(seconds);
        }

        internal static DateTime ReadRawDate(int date, int time)
        {
            // Date word: bits 9 and up are years since 1980, bits 5-8 the month, bits 0-4 the day.
            // Time word: bits 11 and up the hour, 5-10 the minute, 0-4 the seconds halved.
            // Example: time 29637 gives 14:30:10.
            var year = (date >> 9) + 1980;
            var month = (date >> 5) & 0x0F;
            var day = date & 0x1F;
            var hour = time >> 11;
            var min = (time >> 5) & 0x3F;
            var sec = (time & 0x1F) * 2;
            try
            {
                return new DateTime(year, month, day, hour, min, sec);
            }
            catch (Exception)
            {
                // Out-of-range fields such as month 0 make the constructor throw, so the fixed
                // fallback is returned instead.
                return new DateTime(2000, 1, 1, 0, 0, 0);
            }
        }

        internal static ushort ToRawDate(DateTime dateTime)
        {
            var ret = 0U;
            ret += (uint)((dateTime.Year - 1980) << 9);
            ret += (uint)(dateTime.Month << 5);
            ret += (uint)(dateTime.Day);
            return (ushort)ret;
        }

        internal static ushort ToRawTime(DateTime dateTime)
        {
            var ret = 0U;
            ret += (uint)(dateTime.Hour << 11);
            ret += (uint)(dateTime.Minute << 5);
            // Seconds are halved, so 14:30:11 packs the same as 14:30:10.
            ret += (uint)(dateTime.Second / 2);
            return (ushort)ret;
        }
    }
}
