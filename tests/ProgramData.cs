using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Moves a folder under the common application data aside for one test and puts it back afterwards,
    /// so that a test sees only what it made there.
    /// </summary>
    public sealed class ProgramData : IDisposable
    {
        private readonly string path;
        private readonly string saved;

        public ProgramData(string relative)
        {
            path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), relative);
            saved = path + ".saved-by-test";
            if (Directory.Exists(saved)) Directory.Delete(saved, true);
            if (Directory.Exists(path)) Directory.Move(path, saved);
            Directory.CreateDirectory(path);
        }

        public string Folder => path;

        public void Dispose()
        {
            if (Directory.Exists(path)) Directory.Delete(path, true);
            if (Directory.Exists(saved)) Directory.Move(saved, path);
        }
    }
}
