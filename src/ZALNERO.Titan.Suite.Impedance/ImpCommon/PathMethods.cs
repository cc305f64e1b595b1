using System.IO;

namespace ZALNERO.Titan.Suite.Impedance.ImpCommon
{
    /// <summary>
    /// Checks on file names typed by the user (protocol export and import).
    /// </summary>
    public static class PathMethods
    {
        /// <summary>
        /// True when the name is not empty and holds none of the characters Windows forbids in a
        /// file name (and no path separator), so it can be written on either system.
        /// </summary>
        public static bool IsValidFilename(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || fileName.Trim().Length == 0)
                return false;
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return false;
            return fileName.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) < 0;
        }
    }
}
