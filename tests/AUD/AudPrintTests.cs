using System;
using System.IO;
using System.Linq;
using Xunit;
using ZALNERO.AUD.AUDData;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;

namespace Tests.AUD
{
    /// <summary>
    /// The AUD page elements as the print wizard reaches them: an AUD session saved into the
    /// standalone database as the module saves it, a user template holding an AUD element, and the
    /// wizard printing the template to a PDF file.
    /// </summary>
    public class AudPrintTests
    {
        private const string TemplateId = "7a31c2d4-5e6f-4a8b-9c0d-1e2f3a4b5c6d";

        /// <summary>
        /// A user template with one element of the type, filling most of an A4 page.
        /// </summary>
        private static string Template(Type element)
        {
            return "<Templates xmlns=\"uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab\" Version=\"1\">"
                + "<Template Id=\"" + TemplateId + "\" Name=\"AUD\" Type=\"0\" Readonly=\"false\"><Image></Image><Pages>"
                + "<Page Name=\"Page\" Zoom=\"1\" Width=\"793.92\" Height=\"1122.24\"><Margin Left=\"40\" Top=\"40\" Right=\"40\" Bottom=\"40\" /><PageElements>"
                + "<PageElement Name=\"PageElement\" X=\"20\" Y=\"20\" Width=\"600\" Height=\"600\" Locked=\"false\" PrintName=\"" + element.Name + "\" PrintTypename=\"default\" "
                + "PrintType=\"" + element.FullName + "\"><Settings></Settings></PageElement>"
                + "</PageElements></Page></Pages></Template></Templates>";
        }

        /// <summary>
        /// Saves an AUD session with tone, speech, SISI and MLD results for the database's client,
        /// as the module saves it.
        /// </summary>
        private static Client SaveSession(SAInterface database)
        {
            var client = (Client)database.CurrentClient;
            Session session = AudDataModelTests.NewSession();
            ToneData right = AudDataModelTests.AirCurve(EarSide.Right, 40, 40, 50, 60);
            right.AddThreshold(new TonePoint(2000, 70, 60, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
            session.TestDataSet.ToneDataSet.Add(right);
            session.TestDataSet.ToneDataSet.Add(AudDataModelTests.AirCurve(EarSide.Left, 20, 25, 30, 45));
            var speech = new SpeechData(EarSide.Right, EarSide.Right, EarSide.Undefined, (Ch2EarSide)(-1), THCondidtion.Unaided,
                ConductionTypes.AC, ConductionTypes.None, SpeechMeasurementTypes.WR1, SubMeasurementTypes.HL, false);
            speech.AddThreshold(new SpeechPoint(60, int.MinValue, 88, 25, ThresholdStatus.Heard));
            session.TestDataSet.SpeechDataSet.Add(speech);
            session.TestDataSet.SisiDataSet.Add(new SisiData(false) { EarSide = EarSide.Right, Frequency = 1000, Result = 80 });
            session.TestDataSet.MLDDataSet.Add(new MLDData(500, false) { S0Threshold = 30, SPiThreshold = 20, NPiThreshold = 25 });
            ISession stored = client.NewSession(session.Protocol.ProtocolName, ModuleId.AUD, DateTime.Now);
            session.Save(stored);
            stored.Save();
            return client;
        }

        /// <summary>
        /// The texts of the table's cells, each row's cells in order.
        /// </summary>
        private static System.Collections.Generic.List<string> Cells(System.Windows.Forms.Control table)
        {
            var cells = new System.Collections.Generic.List<string>();
            var pending = new System.Collections.Generic.Stack<System.Windows.Forms.Control>();
            pending.Push(table);
            while (pending.Count > 0)
                foreach (System.Windows.Forms.Control child in pending.Pop().Controls)
                {
                    cells.Add(child.Text);
                    pending.Push(child);
                }
            return cells;
        }

        /// <summary>
        /// Prints the element's template for the client's AUD sessions to a PDF and gives its ink.
        /// </summary>
        private static int PrintToPdf(Type element)
        {
            string folder = Path.Combine(Path.GetTempPath(), "aud-pw-" + Guid.NewGuid());
            try
            {
                var database = new SAInterface(Path.Combine(folder, "Database"));
                Client client = SaveSession(database);

                IPrintWizard wizard = PrintWizardFactory.Instance.GetPrintWizard(database, false);
                wizard.SetDatabase((int)database.DatabaseType, database.DatabaseIdentifier);
                Assert.True(wizard.AddTemplate(Template(element)));
                wizard.CurrentSessionsList = SessionConverter.ToStringArray(client.GetSessions(ModuleId.AUD));
                wizard.TemplateId = TemplateId;
                string file = wizard.PrintToFile(Path.Combine(folder, "Output"), "Report", FileType.PDF, false).Replace('\\', Path.DirectorySeparatorChar);
                Assert.StartsWith("%PDF", File.ReadAllText(file).Substring(0, 4));
                return PrintFiles.Ink(file);
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Every AUD element but the report, whose stored report is drawn through WPF (the XAML
        /// renderer of the print wizard), which does not run here.
        /// </summary>
        [Theory]
        [InlineData("PrintUIAudiogram")]
        [InlineData("PrintUIHWAudiogram")]
        [InlineData("PrintUIAudiogramTable")]
        [InlineData("PrintUISpeech")]
        [InlineData("PrintUISpeechTable")]
        [InlineData("PrintUISISI")]
        [InlineData("PrintUIMLD")]
        [InlineData("PrintUIQuickSin")]
        [InlineData("PrintUISymbols")]
        [InlineData("PrintUIWRComments")]
        [InlineData("PrintUIExaminer")]
        public void AnAudElementPrintsToPdf(string name)
        {
            Type element = typeof(ZALNERO.AUD.AUDTestUIPrint.PrintElements).Assembly.GetType("ZALNERO.AUD.AUDTestUIPrint." + name);
            using (PrintFiles.InstallTemplates())
            {
                Assert.True(PrintToPdf(element) > 0);
            }
        }

        /// <summary>
        /// A word recognition result without masking has no masking level in the table; the
        /// speech point marks such a level with int.MinValue.
        /// </summary>
        [Fact]
        public void TheSpeechTableLeavesTheMaskingOfAnUnmaskedTestEmpty()
        {
            string folder = Path.Combine(Path.GetTempPath(), "aud-table-" + Guid.NewGuid());
            try
            {
                Client client = SaveSession(new SAInterface(Path.Combine(folder, "Database")));
                using (var table = new ZALNERO.AUD.AUDTestUIPrint.PrintUISpeechTable(client.GetSessions(ModuleId.AUD)))
                {
                    var cells = Cells(table);
                    int row = cells.IndexOf("WR1");
                    Assert.True(row > 0);
                    // Transducer, WR, intensity, masking, score: the row's cells follow in order.
                    Assert.Equal(new[] { "60", "", "88" }, cells.Skip(row + 1).Take(3).ToArray());
                }
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A word recognition test whose only point was deleted keeps its row in the table, with
        /// the point's cells left empty.
        /// </summary>
        [Fact]
        public void TheSpeechTableShowsATestWhoseOnlyPointWasDeleted()
        {
            string folder = Path.Combine(Path.GetTempPath(), "aud-table-" + Guid.NewGuid());
            try
            {
                var database = new SAInterface(Path.Combine(folder, "Database"));
                var client = (Client)database.CurrentClient;
                Session session = AudDataModelTests.NewSession();
                var speech = new SpeechData(EarSide.Right, EarSide.Right, EarSide.Undefined, (Ch2EarSide)(-1), THCondidtion.Unaided,
                    ConductionTypes.AC, ConductionTypes.None, SpeechMeasurementTypes.WR1, SubMeasurementTypes.HL, false);
                speech.AddThreshold(new SpeechPoint(60, int.MinValue, 88, 25, ThresholdStatus.Heard));
                Assert.True(speech.DeleteThreshold(60, 88));
                session.TestDataSet.SpeechDataSet.Add(speech);
                ISession stored = client.NewSession(session.Protocol.ProtocolName, ModuleId.AUD, DateTime.Now);
                session.Save(stored);
                stored.Save();

                using (var table = new ZALNERO.AUD.AUDTestUIPrint.PrintUISpeechTable(client.GetSessions(ModuleId.AUD)))
                {
                    var cells = Cells(table);
                    int row = cells.IndexOf("WR1");
                    Assert.True(row > 0);
                    Assert.Equal(new[] { "", "", "" }, cells.Skip(row + 1).Take(3).ToArray());
                }
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A binaural word recognition test without response shows "No response" in its intensity
        /// cell, as the threshold table does, not the levels of its two channels.
        /// </summary>
        [Fact]
        public void TheSpeechTableShowsNoResponseForABinauralTestWithoutResponse()
        {
            string folder = Path.Combine(Path.GetTempPath(), "aud-table-" + Guid.NewGuid());
            try
            {
                var database = new SAInterface(Path.Combine(folder, "Database"));
                var client = (Client)database.CurrentClient;
                Session session = AudDataModelTests.NewSession();
                var speech = new SpeechData(EarSide.Both, EarSide.Right, EarSide.Left, (Ch2EarSide)(-1), THCondidtion.Unaided,
                    ConductionTypes.AC, ConductionTypes.AC, SpeechMeasurementTypes.WR1, SubMeasurementTypes.HL, false);
                speech.AddThreshold(new SpeechPoint(60, int.MinValue, 0, 25, ThresholdStatus.NoReaction) { IntensityCh1 = 60, IntensityCh2 = 60 });
                session.TestDataSet.SpeechDataSet.Add(speech);
                ISession stored = client.NewSession(session.Protocol.ProtocolName, ModuleId.AUD, DateTime.Now);
                session.Save(stored);
                stored.Save();

                using (var table = new ZALNERO.AUD.AUDTestUIPrint.PrintUISpeechTable(client.GetSessions(ModuleId.AUD)))
                {
                    var cells = Cells(table);
                    int row = cells.IndexOf("WR1");
                    Assert.True(row > 0);
                    Assert.Equal("No response", cells[row + 1]);
                }
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
    }
}
