/*
 * Builds a one-page template holding one REM element and loads it into a print wizard over a fresh
 * standalone database in a temp folder. It prints once with no sessions and once after storing a
 * REM session, and expects the second PDF to carry more ink. Both prints share the wizard,
 * template and output folder, so the session is the only difference. The other tests create
 * elements through PrintElements with the flag that makes them without sessions.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using REMCommon;
using ZALNERO.REM.REMTestUIPrint;
using ZALNERO.REM.REMTestUIPrint.Data;

namespace Tests.REM
{
    /// <summary>
    /// A REM session in the database printed to PDF through the print wizard's list of page
    /// elements (ZALNERO.REM.REMTestUIPrint's PrintElements, registered in the wizard's factory).
    /// </summary>
    public class RemPrintTests
    {
        /// <summary>
        /// The template built below carries this Id, and the wizard is later pointed at the same
        /// value, so the two must match.
        /// </summary>
        private const string TemplateId = "2b7e4f10-9c3d-4a5e-8f61-0d2c3b4a5e71";

        /// <summary>
        /// Serializes the element's settings as XML: both ears, aided and unaided curves, every
        /// table column and the test types given by the case.
        /// </summary>
        private static string Settings(REMTestType types)
        {
            var settings = new REMPrintSettings
                {
                    TestTypes = types, EarSide = EarSide.Both, Border = true, Aided = true, UnAided = true,
                    SelectedColumns = REMPrintTable.All, HeaderOverideText = "", InstanceId = 1
                };
            return ZenveNo.UI.Logic.Serializer.XmlSerialize(settings);
        }

        /// <summary>
        /// The PrintType attribute is the print namespace plus the type argument, so each case's
        /// type must be a class in that namespace; the settings go inside CDATA, so their XML stays
        /// text within the template.
        /// </summary>
        private static string Template(string type, string typeName, REMTestType types)
        {
            return "<Templates xmlns=\"uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab\" Version=\"1\">"
                + "<Template Id=\"" + TemplateId + "\" Name=\"REM\" Type=\"0\" Readonly=\"false\"><Image></Image><Pages>"
                + "<Page Name=\"Page\" Zoom=\"1\" Width=\"793.92\" Height=\"1122.24\"><Margin Left=\"40\" Top=\"40\" Right=\"40\" Bottom=\"40\" /><PageElements>"
                + "<PageElement Name=\"PageElement\" X=\"20\" Y=\"20\" Width=\"680\" Height=\"500\" Locked=\"false\" PrintName=\"" + type
                + "\" PrintTypename=\"" + typeName + "\" PrintType=\"ZALNERO.REM.REMTestUIPrint." + type + "\"><Settings><![CDATA[" + Settings(types) + "]]></Settings></PageElement>"
                + "</PageElements></Page></Pages></Template></Templates>";
        }

        /// <summary>
        /// Each REM element (the report but prints its locked-report text) prints the stored
        /// session with more ink than without a REM session.
        /// </summary>
        [Theory]
        [InlineData("PrintUICommon", "REM Graph", REMTestType.REAR)]
        [InlineData("PrintUICommon", "REM Graph", REMTestType.REIG)]
        [InlineData("PrintUITable", "Curve Infomation", REMTestType.REIG | REMTestType.REUR)]
        [InlineData("PrintUIDataTable", "REM Table", REMTestType.REAR)]
        [InlineData("PrintUISpeechMap", "default", REMTestType.SpeechMap)]
        [InlineData("PrintUISpeech", "default", REMTestType.VisibleSpeech)]
        [InlineData("PrintUITargetInformation", "Target Infomation", REMTestType.REIG)]
        [InlineData("PrintUIResponseGainIOGraph", "ResponseGainIO", REMTestType.ResponseGainInputOutput)]
        [InlineData("PrintUIResponseGainIOTable", "ResponseGainIOTable", REMTestType.ResponseGainInputOutput)]
        [InlineData("PrintUISessionInformation", "Session Information", REMTestType.REIG)]
        public void ARemElementPrintsAStoredSessionToPdf(string type, string typeName, REMTestType types)
        {
            // A fresh folder holds both the database and the printed files, and is removed in the
            // finally block.
            string folder = Path.Combine(Path.GetTempPath(), "rem-pw-" + Guid.NewGuid());
            // The disposable returned here scopes the installed templates to this test.
            using (PrintFiles.InstallTemplates())
            {
                try
                {
                    // The database lives under the temp folder; its current client is cast to
                    // Client because RemSessions.Store takes it that way below.
                    var database = new SAInterface(Path.Combine(folder, "Database"));
                    var client = (Client)database.CurrentClient;
                    IPrintWizard wizard = PrintWizardFactory.Instance.GetPrintWizard(database, false);
                    wizard.SetDatabase((int)database.DatabaseType, database.DatabaseIdentifier);
                    // AddTemplate returns whether the wizard accepted the template XML, so a
                    // malformed template fails here rather than at print time.
                    Assert.True(wizard.AddTemplate(Template(type, typeName, types)));
                    wizard.TemplateId = TemplateId;
                    string output = Path.Combine(folder, "Output");

                    // With an empty session list the page prints the element with no results,
                    // giving the baseline for the ink comparison.
                    wizard.CurrentSessionsList = new string[0];
                    // PrintToFile returns the written path with backslashes, which are turned into
                    // the platform separator so the file can be opened here.
                    string empty = wizard.PrintToFile(output, "Empty", FileType.PDF, false).Replace('\\', Path.DirectorySeparatorChar);

                    RemSessions.Store(RemSessions.MakeSession(), client, DateTime.Now);
                    // After one session is stored, the list holds every REM session of the client
                    // in the wizard's string form.
                    wizard.CurrentSessionsList = SessionConverter.ToStringArray(client.GetSessions(ModuleId.REM));
                    string pdf = wizard.PrintToFile(output, "Report", FileType.PDF, false).Replace('\\', Path.DirectorySeparatorChar);

                    // A PDF file starts with the four characters "%PDF".
                    Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 4));
                    Assert.True(PrintFiles.Ink(pdf) > PrintFiles.Ink(empty), "the session's results add ink to the page");
                }
                finally
                {
                    if (Directory.Exists(folder))
                        Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void TheTableElementMenuOffersItsSequence()
        {
            // The true flag creates the element without sessions, the same way the wizard's lists
            // do.
            using (IPrintable table = new PrintElements().Create(typeof(PrintUITable), true))
            {
                // GetPrintTypes lists the element's menu entries; one of them must be named
                // Sequence.
                Assert.Contains(table.GetPrintTypes, t => t.Name == "Sequence");
            }
        }

        /// <summary>
        /// The wizard creates elements without sessions for its lists and editor: every element
        /// the list offers is created that way too (the visible speech element was missing).
        /// </summary>
        [Fact]
        public void EveryOfferedElementIsCreatedWithoutSessions()
        {
            var list = new PrintElements();
            foreach (Type type in list.Printables)
            {
                using (IPrintable element = list.Create(type, true))
                {
                    Assert.IsType(type, element);
                }
            }
        }
    }
}
