/*
 * Tests MainData against a HitData folder. A session with input/output and equivalent input noise
 * results is saved to a standalone database and read back. A user protocol is created, renamed,
 * exported to a zip archive with a print template, imported and deleted. Each persistence check
 * builds a new MainData or SAInterface on the same path, so the values come back from disk rather
 * than from the object that wrote them. Test indexes come from protocol.Tests and are used for
 * session.TestDataSets, which line up once Settings is set.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.SettingsData;
using ZALNERO.HIT.TestData;

namespace Tests.HIT
{
    /// <summary>
    /// HIT's back end (ZALNERO.HIT.TestData's MainData): the protocols of the factory and user settings, sessions in
    /// the database, and protocols exported to and imported from zip archives.
    /// </summary>
    public class HitSessionsTests
    {
        /// <summary>
        /// FindIndex returns -1 when the protocol has no test of that type.
        /// </summary>
        private static int IndexOf(ProtocolSetup protocol, HITTestTypes type)
        {
            return protocol.Tests.FindIndex(t => t.TestType == type);
        }

        [Fact]
        public void ASessionIsSavedToTheDatabaseAndReadBackWithItsResults()
        {
            using (var data = new HitData())
            {
                string folder = Path.Combine(data.InstallPath, "Database");
                var main = new MainData(false, data.InstallPath, false);
                // Exactly one loaded protocol must be marked current, or Single throws.
                ProtocolSetup protocol = main.Protocols.Single(p => p.IsCurrentProtocol);
                SessionData session = main.CurrentSession;
                session.Settings = protocol;
                Assert.Equal(protocol.Tests.Count, session.TestDataSets.Count);

                int io = IndexOf(protocol, HITTestTypes.InputOutput);
                var inputOutput = new InputOutputTest(protocol.Tests[io], EarSide.Right, main.GeneralSettingsData.DefaultBattery, 1600, 2, 10, false);
                for (int input = 50; input <= 90; input += 2)
                {
                    inputOutput.AddPoint(new XYPoint(input, input <= 70 ? input + 30 : 100 + (input - 70) / 3.0));
                }
                session.TestDataSets[io].Tests.Add(inputOutput);

                int noise = IndexOf(protocol, HITTestTypes.EquivalentInputNoise);
                var equivalentNoise = new EquivalentInputNoiseTest(protocol.Tests[noise], EarSide.Right, 60, main.GeneralSettingsData.DefaultBattery, false);
                // Both points are at 1600 Hz. The first, 95, yields the gain against the 60 dB
                // level passed to the constructor; the second, 40, is the noise output.
                equivalentNoise.AddPoint(new XYPoint(1600, 95));
                equivalentNoise.AddPoint(new XYPoint(1600, 40));
                session.TestDataSets[noise].Tests.Add(equivalentNoise);

                var database = new SAInterface(folder);
                ISession dbSession = database.CurrentClient.NewSession(protocol.ProtocolName, ModuleId.HIT, DateTime.Now);
                Assert.True(main.SaveSession(session, dbSession));
                dbSession.Save();

                // A second SAInterface on the same folder reads the sessions back, and
                // HistoricalSessions must then hold exactly the one saved.
                main.ReadSessions(new SAInterface(folder).CurrentClient.GetSessions(ModuleId.HIT));
                SessionData stored = main.HistoricalSessions.Single();
                Assert.Equal(protocol.ProtocolName, stored.Settings.ProtocolName);
                Assert.Equal(protocol.Tests.Count, stored.TestDataSets.Count);

                var storedInputOutput = (InputOutputTest)stored.GetTestDataSet(HITTestTypes.InputOutput).Tests.Single();
                // xUnit compares the two collections element by element, so each stored point must
                // equal the measured one.
                Assert.Equal(inputOutput.MeasurementData, storedInputOutput.MeasurementData);
                Assert.Equal(inputOutput.GainValues, storedInputOutput.GainValues);
                // The knee is recomputed on the loaded points and must give 76, the same input as
                // for the measured curve.
                storedInputOutput.CalculateKneePoint();
                Assert.Equal(76, storedInputOutput.KneePoint);

                // Gain at the reference frequency 95 - 60 = 35 dB, equivalent input noise 40 - 35 = 5 dB.
                var storedNoise = (EquivalentInputNoiseTest)stored.GetTestDataSet(HITTestTypes.EquivalentInputNoise).Tests.Single();
                Assert.Equal(35, storedNoise.GainLevel, 6);
                Assert.Equal(5, storedNoise.EQUNoiseInput, 6);
            }
        }

        [Fact]
        public void ProtocolsAreCreatedUpdatedDeletedAndGoThroughAZipArchive()
        {
            using (var data = new HitData())
            {
                var main = new MainData(false, data.InstallPath, false);
                // The factory settings supply exactly these two protocols, in this order.
                Assert.Equal(new[] { "IEC 60118-7", "Extended" }, main.Protocols.Select(p => p.ProtocolName).ToArray());

                // Create: a user copy of a factory protocol goes into the user settings.
                var copy = (ProtocolSetup)main.Protocols[0].Clone();
                copy.ProtocolName = "Clinic";
                // Guid.Empty marks the copy as unsaved. SaveProtocol is expected to give it a new
                // Guid, which the later lookups use since the name changes.
                copy.Guid = Guid.Empty;
                copy.FactoryProtocol = false;
                copy.Readonly = false;
                main.InsertNewProtocol(copy);
                Assert.True(main.SaveProtocol(copy));
                Assert.NotEqual(Guid.Empty, copy.Guid);

                // Read and update.
                main = new MainData(false, data.InstallPath, false);
                // Found by Guid in a MainData freshly loaded from disk, so this proves the copy
                // was written.
                ProtocolSetup user = main.Protocols.Single(p => p.Guid == copy.Guid);
                Assert.False(user.FactoryProtocol);
                Assert.Equal(copy.Tests.Count, user.Tests.Count);
                var renamed = (ProtocolSetup)user.Clone();
                renamed.ProtocolName = "Clinic 2";
                // UpdateProtocol finds the entry by its old name, "Clinic". SaveProtocol then
                // writes the renamed copy, which is checked after another reload.
                Assert.True(main.UpdateProtocol(renamed, "Clinic"));
                main.SaveProtocol(renamed);
                main = new MainData(false, data.InstallPath, false);
                Assert.Equal("Clinic 2", main.Protocols.Single(p => p.Guid == copy.Guid).ProtocolName);

                // Export and import through a zip archive, with a print template beside it.
                string archive = Path.Combine(data.InstallPath, "protocol.zip");
                main.ExportProtocol(archive, main.Protocols.Single(p => p.Guid == copy.Guid), "<Template Name=\"Clinic\" />");
                string setupFile = null;
                string templateFile = null;
                // Both paths start as null and are filled by PrepareSettingsForImport from the
                // archive; ref needs the variables assigned first.
                main.PrepareSettingsForImport(archive, ref setupFile, ref templateFile);
                var imported = new XmlDocument();
                imported.Load(setupFile);
                // The protocol is read from the first Protocol element of the extracted settings
                // file.
                var importedProtocol = new ProtocolSetup().LoadSettings((XmlElement)imported.DocumentElement.GetElementsByTagName("Protocol")[0], true);
                Assert.Equal("Clinic 2", importedProtocol.ProtocolName);
                Assert.Equal(copy.Tests.Count, importedProtocol.Tests.Count);
                Assert.Equal("<Template Name=\"Clinic\" />", File.ReadAllText(templateFile));

                // Delete: the user protocol leaves the file, a factory protocol is only hidden.
                main.DeleteProtocol(main.Protocols.Single(p => p.Guid == copy.Guid));
                ProtocolSetup factory = main.Protocols.Single(p => p.ProtocolName == "Extended");
                main.DeleteProtocol(factory);
                // Reloading reads the deletions back from disk. The IEC protocol, which was not
                // deleted, must stay visible.
                main = new MainData(false, data.InstallPath, false);
                Assert.DoesNotContain(main.Protocols, p => p.Guid == copy.Guid);
                Assert.False(main.Protocols.Single(p => p.ProtocolName == "Extended").Visible);
                Assert.True(main.Protocols.Single(p => p.ProtocolName == "IEC 60118-7").Visible);
            }
        }
    }
}
