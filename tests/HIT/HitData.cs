using System;
using System.IO;
using System.Xml;

namespace Tests.HIT
{
    /// <summary>
    /// A HIT install folder of the test's own: the module data folder (install path + "Hit") holding
    /// the shipped factory protocols, schemas and a fresh user settings file. MainData and the
    /// settings singleton are given this install path.
    /// </summary>
    internal sealed class HitData : IDisposable
    {
        public HitData()
        {
            InstallPath = Path.Combine(Path.GetTempPath(), "hit-" + Guid.NewGuid());
            Directory.CreateDirectory(ModuleFolder);
            foreach (string file in new[] { Repo.Path("data", "ZALNERO.HIT.TestData", "FactorySettings.xml"), Repo.Path("data", "ZALNERO.HIT.TestData", "HITData.xsd"),
                                            Repo.Path("data", "ZALNERO.HIT.SettingsData", "HITSettings.xsd"), Repo.Path("data", "ZALNERO.HIT.SettingsData", "UserSettings.xml") })
            {
                File.Copy(file, Path.Combine(ModuleFolder, Path.GetFileName(file)));
            }
        }

        /// <summary>
        /// The install path given to MainData (no trailing separator; the code appends "\Hit").
        /// </summary>
        public string InstallPath { get; private set; }

        public string ModuleFolder
        {
            get { return Path.Combine(InstallPath, "Hit"); }
        }

        /// <summary>
        /// The user settings file as it is on disk.
        /// </summary>
        public XmlDocument UserSettings()
        {
            var document = new XmlDocument();
            document.Load(Path.Combine(ModuleFolder, "UserSettings.xml"));
            return document;
        }

        public void Dispose()
        {
            if (Directory.Exists(InstallPath))
            {
                Directory.Delete(InstallPath, true);
            }
        }
    }
}
