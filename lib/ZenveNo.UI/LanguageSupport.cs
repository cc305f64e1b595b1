using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace ZenveNo.UI
{
    /// <summary>
    /// The languages the program's screens are available in: English, and each culture that has
    /// a folder of translated resources beside the program.
    /// </summary>
    public class LanguageSupport
    {
        public IEnumerable<CultureInfo> GetListLanguages()
        {
            var languages = new List<CultureInfo> { CultureInfo.GetCultureInfo("en") };
            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return languages;
            }
            foreach (string directory in Directory.GetDirectories(folder))
            {
                if (Directory.GetFiles(directory, "*.resources.dll").Length == 0)
                {
                    continue;
                }
                try
                {
                    languages.Add(CultureInfo.GetCultureInfo(Path.GetFileName(directory)));
                }
                catch (CultureNotFoundException)
                {
                }
            }
            return languages;
        }
    }
}
