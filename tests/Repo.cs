using System;
using System.Linq;

namespace Tests
{
    /// <summary>
    /// The files of the source tree the tests read (the shipped data under data/).
    /// </summary>
    internal static class Repo
    {
        public static string Path(params string[] parts)
        {
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".." }.Concat(parts).ToArray()));
        }
    }
}
