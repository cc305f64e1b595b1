using System;
using System.IO;
using System.Linq;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.REM.SettingsData;

namespace Tests.REM
{
    /// <summary>
    /// A REM install folder of the test's own: the module data folder (install path + "Rem")
    /// holding the shipped factory settings, the schema and a fresh user settings file.
    /// </summary>
    internal sealed class RemData : IDisposable
    {
        public RemData()
        {
            InstallPath = Path.Combine(Path.GetTempPath(), "rem-" + Guid.NewGuid());
            Directory.CreateDirectory(ModuleFolder);
            foreach (string file in new[] { "FactorySettings.xml", "REMSettings.xsd", "UserSettings.xml" })
            {
                File.Copy(Repo.Path("data", "ZALNERO.REM.SettingsData", file), Path.Combine(ModuleFolder, file));
            }
        }

        /// <summary>
        /// The install path (no trailing separator; the code appends "\Rem").
        /// </summary>
        public string InstallPath { get; private set; }

        public string ModuleFolder
        {
            get { return Path.Combine(InstallPath, "Rem"); }
        }

        /// <summary>
        /// The factory protocol of the shipped settings, read as the protocols are read.
        /// </summary>
        public static ProtocolSetup FactoryProtocol()
        {
            var document = new XmlDocument();
            document.Load(Repo.Path("data", "ZALNERO.REM.SettingsData", "FactorySettings.xml"));
            return new ProtocolSetup().LoadSettings(XmlHelper.SelectSingleNode(document.DocumentElement, "Protocol"), true);
        }

        public static int IndexOf(ProtocolSetup protocol, REMCommon.REMTestType type)
        {
            return protocol.Tests.FindIndex(t => t.TestType == type);
        }

        /// <summary>
        /// Points over frequency (200 Hz to 8 kHz in fifth-octave-like steps) of the given level
        /// function.
        /// </summary>
        public static XYPoint[] Curve(Func<double, double> level)
        {
            return new[] { 200.0, 250, 315, 400, 500, 630, 800, 1000, 1250, 1600, 2000, 2500, 3150, 4000, 5000, 6300, 8000 }
                .Select(f => new XYPoint(f, level(f))).ToArray();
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
