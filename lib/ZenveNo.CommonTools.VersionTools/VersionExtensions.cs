using System;

namespace ZenveNo.CommonTools.VersionTools
{
    /// <summary>
    /// Helpers for assembly versions numbered by the compiler ("1.0.*").
    /// </summary>
    public static class VersionExtensions
    {
        /// <summary>
        /// The build time such a version encodes: the build number counts the days since
        /// 1 January 2000, the revision half the seconds since midnight (local time).
        /// </summary>
        public static DateTime GetDatetimeFromVersion(this Version version)
        {
            return new DateTime(2000, 1, 1).AddDays(version.Build).AddSeconds(2.0 * version.Revision);
        }

        /// <summary>
        /// The version in a composite format whose items 0 to 3 are major, minor, build and
        /// revision, e.g. "{0:#}.{1:00}.{2:0000}" gives "3.01.0042"; a part the version lacks
        /// (a device's hardware version has two) is 0.
        /// </summary>
        public static string FormatVersion(this Version version, string format)
        {
            return string.Format(format, version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }
    }
}
