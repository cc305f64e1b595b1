/*
 * Rejects a file name containing any character the platform forbids in file names; an empty string
 * passes.
 */
using System.Text.RegularExpressions;
using System.IO;

namespace ZALNERO.DPOAE.DPCommon
{
    public class PathMethods
    {
        public static bool IsValidFilename(string testName)
        {
            Regex containsABadCharacter = new Regex("[" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]");
            if (containsABadCharacter.IsMatch(testName))
            {
                return false;
            }
            return true;
        }
    }
}
