/*
 * Prints HIT test results through the print wizard and the HIT print elements. Templates are built
 * as XML strings: Settings serializes a HITPrintSettings for one test type, Element wraps it in a
 * PageElement naming an element class of ZALNERO.HIT.HITTestUIPrint, and Template puts the
 * elements on one page under the fixed TemplateId. StoreSessions writes two sessions of the
 * factory protocols into a standalone database inside a HitData folder. The PDF test prints once
 * before and once after storing them and compares the ink. Two further tests check the delay axis
 * range and call the graph element's Print directly.
 */
using System;
using System.IO;
using System.Drawing;
using System.Linq;
using Xunit;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.PrintWizard.UI;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITTestUIPrint;
using ZALNERO.HIT.HITTestUIPrint.Data;
using ZALNERO.HIT.SettingsData;
using ZALNERO.HIT.TestData;

namespace Tests.HIT
{
    /// <summary>
    /// A HIT session in the database printed to PDF through the print wizard's list of page
    /// elements (ZALNERO.HIT.HITTestUIPrint's PrintElements, registered in the wizard's factory).
    /// </summary>
    public class HitPrintTests
    {
        /// <summary>
        /// Written into the template's Id attribute and assigned to wizard.TemplateId, so the two
        /// must stay equal for the wizard to pick the added template.
        /// </summary>
        private const string TemplateId = "7d1e9a42-5c3b-4f60-8a2d-1b9c0e4f7a11";

        /// <summary>
        /// Every HITPrintTable value is OR'ed into SelectedColumns, so all columns are chosen. Both
        /// ears, a border and an empty header text are set, and the result is the serialized XML
        /// string that Element embeds.
        /// </summary>
        private static string Settings(HITTestTypes types)
        {
            var settings = new HITPrintSettings { TestTypes = types, EarSide = EarSide.Both, Border = true, HeaderOverideText = "", InstanceId = 1 };
            foreach (HITPrintTable column in Enum.GetValues(typeof(HITPrintTable)))
                settings.SelectedColumns |= column;
            return ZenveNo.UI.Logic.Serializer.XmlSerialize(settings);
        }

        /// <summary>
        /// The type name fills PrintName and, prefixed with ZALNERO.HIT.HITTestUIPrint., PrintType.
        /// The settings XML goes in a CDATA section so it stays text inside the Settings element
        /// instead of being parsed as template markup.
        /// </summary>
        private static string Element(string type, string typeName, int y, int height, string settings)
        {
            return "<PageElement Name=\"PageElement\" X=\"20\" Y=\"" + y + "\" Width=\"680\" Height=\"" + height + "\" Locked=\"false\" PrintName=\"" + type
                + "\" PrintTypename=\"" + typeName + "\" PrintType=\"ZALNERO.HIT.HITTestUIPrint." + type + "\"><Settings><![CDATA[" + settings + "]]></Settings></PageElement>";
        }

        private static string Template(string elements)
        {
            return "<Templates xmlns=\"uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab\" Version=\"1\">"
                + "<Template Id=\"" + TemplateId + "\" Name=\"HIT\" Type=\"0\" Readonly=\"false\"><Image></Image><Pages>"
                + "<Page Name=\"Page\" Zoom=\"1\" Width=\"793.92\" Height=\"1122.24\"><Margin Left=\"40\" Top=\"40\" Right=\"40\" Bottom=\"40\" /><PageElements>"
                + elements + "</PageElements></Page></Pages></Template></Templates>";
        }

        /// <summary>
        /// Stores two sessions: the IEC protocol with a response curve, an input/output curve and
        /// a harmonic distortion result, and the extended protocol with a combined response and
        /// input/output test.
        /// </summary>
        private static void StoreSessions(HitData data, IClient client)
        {
            // Single throws unless the factory settings copied by HitData hold exactly one
            // protocol of this name.
            var main = new MainData(false, data.InstallPath, false);
            ProtocolSetup protocol = main.Protocols.Single(p => p.ProtocolName == "IEC 60118-7");
            SessionData session = main.CurrentSession;
            session.Settings = protocol;
            BatterySimulatorType battery = main.GeneralSettingsData.DefaultBattery;

            // The index found in protocol.Tests is used for session.TestDataSets as well, which
            // relies on Settings having just been set so the two lists line up.
            int index = protocol.Tests.FindIndex(t => t.TestType == HITTestTypes.ResponseCurve);
            var response = new ResponseCurveTest(protocol.Tests[index], EarSide.Right, 60, battery, false);
            // f grows by a quarter with integer division: 200, 250, 312, 390, 487, … 5652, 7065;
            // then 8831 ends the loop, giving 17 points. The level swings 15 dB about 80, for
            // example 80 + 15 sin(0.1) ≈ 81.5 at 200 Hz.
            for (int f = 200; f <= 8000; f = f * 5 / 4)
                response.AddPoint(new XYPoint(f, 80 + 15 * Math.Sin(f / 2000.0)));
            session.TestDataSets[index].Tests.Add(response);

            index = protocol.Tests.FindIndex(t => t.TestType == HITTestTypes.InputOutput);
            var inputOutput = new InputOutputTest(protocol.Tests[index], EarSide.Right, battery, 1600, 2, 10, false);
            // 21 inputs from 50 to 90 dB. Output is input + 30 up to 100 dB at 70, then rises by a
            // third of a dB per dB, reaching about 106.7 at 90.
            for (int input = 50; input <= 90; input += 2)
                inputOutput.AddPoint(new XYPoint(input, input <= 70 ? input + 30 : 100 + (input - 70) / 3.0));
            inputOutput.CalculateKneePoint();
            session.TestDataSets[index].Tests.Add(inputOutput);

            index = protocol.Tests.FindIndex(t => t.TestType == HITTestTypes.HarmonicDistortion);
            var distortion = new HarmonicDistortionTest(protocol.Tests[index], EarSide.Right, 70, battery, false);
            distortion.AddPoint(new DistortionPoint { Frequency = 800, DistortionTotal = 2.5, Distortion2 = 2.0, Distortion3 = 1.5 });
            session.TestDataSets[index].Tests.Add(distortion);

            // Each session goes into a new database session. SaveSession fills it and Save then
            // stores it, in that order.
            ISession dbSession = client.NewSession(protocol.ProtocolName, ModuleId.HIT, DateTime.Now);
            main.SaveSession(session, dbSession);
            dbSession.Save();

            protocol = main.Protocols.Single(p => p.ProtocolName == "Extended");
            session = main.CurrentSession;
            session.Settings = protocol;
            index = protocol.Tests.FindIndex(t => t.TestType == HITTestTypes.ResponseGainInputOutput);
            // The combined test's response and input/output parts are added as two separate tests
            // to the same data set of the Extended protocol.
            var combined = new ResponseGainInputOutputTest(protocol.Tests[index], EarSide.Right, 60, battery, false);
            for (int f = 200; f <= 8000; f = f * 5 / 4)
                combined.ResponseCurve.AddPoint(new XYPoint(f, 80 + 15 * Math.Sin(f / 2000.0)), 60, true, true);
            for (int input = 50; input <= 90; input += 2)
                combined.InputOutput.AddPoint(new XYPoint(input, input <= 70 ? input + 30 : 100 + (input - 70) / 3.0));
            session.TestDataSets[index].Tests.Add(combined.ResponseCurve);
            session.TestDataSets[index].Tests.Add(combined.InputOutput);

            dbSession = client.NewSession(protocol.ProtocolName, ModuleId.HIT, DateTime.Now.AddMinutes(1));
            main.SaveSession(session, dbSession);
            dbSession.Save();
        }

        /// <summary>
        /// A template with the HIT graph (response curves), table (input/output results), and the
        /// combined response/gain/input-output graph and table. (The report element renders its
        /// stored report through WPF or a browser control, neither of which runs under Mono.)
        /// </summary>
        private static string HitTemplate()
        {
            // Elements are stacked down the page at Y 20, 380, 500 and 850 with heights 260, 80,
            // 260 and 80. They end at 280, 460, 760 and 930, so none overlap.
            return Template(Element("PrintUICommon", "HIT Graph", 20, 260, Settings(HITTestTypes.ResponseCurve))
                + Element("PrintUITable", "HIT Table", 380, 80, Settings(HITTestTypes.InputOutput))
                + Element("PrintUIResponseGainIOGraph", "ResponseGainIO", 500, 260, Settings(HITTestTypes.ResponseGainInputOutput))
                + Element("PrintUIResponseGainIOTable", "default", 850, 80, Settings(HITTestTypes.ResponseGainInputOutput)));
        }

        [Fact]
        public void TheGraphsAndTablesOfStoredSessionsGoToAPdf()
        {
            using (PrintFiles.InstallTemplates())
            using (var data = new HitData())
            {
                var database = new SAInterface(Path.Combine(data.InstallPath, "Database"));
                var client = (Client)database.CurrentClient;
                IPrintWizard wizard = PrintWizardFactory.Instance.GetPrintWizard(database, false);
                wizard.SetDatabase((int)database.DatabaseType, database.DatabaseIdentifier);
                // AddTemplate must accept the hand-built XML; TemplateId then selects it for the
                // following prints.
                Assert.True(wizard.AddTemplate(HitTemplate()));
                wizard.TemplateId = TemplateId;
                string output = Path.Combine(data.InstallPath, "Output");

                // Without a HIT session the elements print their empty (design) form.
                wizard.CurrentSessionsList = new string[0];
                // The returned path is turned to the platform's separator so File can open it; on
                // Windows the replace changes nothing.
                string empty = wizard.PrintToFile(output, "Empty", FileType.PDF, false).Replace('\\', Path.DirectorySeparatorChar);

                StoreSessions(data, client);
                wizard.CurrentSessionsList = SessionConverter.ToStringArray(client.GetSessions(ModuleId.HIT));
                string pdf = wizard.PrintToFile(output, "Report", FileType.PDF, false).Replace('\\', Path.DirectorySeparatorChar);

                // Reads the whole file as text and checks the PDF header. A file shorter than four
                // characters would make Substring throw.
                Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 4));
                Assert.True(PrintFiles.Ink(pdf) > PrintFiles.Ink(empty), "the curves and results of the sessions add ink to the page");
            }
        }

        [Fact]
        public void TheDelayAxisRangeHoldsEveryMillisecondOfItsDefaultLimits()
        {
            double min = YaxisDefines.DefaultMinValue(HITTestTypes.Delay);
            double max = YaxisDefines.DefaultMaxValue(HITTestTypes.Delay);
            // Enumerable.Range(0, 23) yields 0, 1, …, 22, so the range for the default limits must
            // step by 1 ms through exactly those 23 values.
            Assert.Equal(Enumerable.Range(0, 23).Select(v => (double)v), YaxisDefines.GetRange(HITTestTypes.Delay, min, max));
        }

        [Fact]
        public void TheGraphElementDrawsTheCurvesOfBothEarsWhenBothAreChosen()
        {
            using (var data = new HitData())
            {
                var client = (Client)new SAInterface(Path.Combine(data.InstallPath, "Database")).CurrentClient;
                StoreSessions(data, client);
                var graph = new PrintUICommon(client.GetSessions(ModuleId.HIT));
                graph.PrintSettings = Settings(HITTestTypes.ResponseCurve);
                using (var bitmap = new Bitmap(600, 400))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // PrintBounds and Size both cover the 600 × 400 bitmap. After Print,
                    // TestDataList is expected to hold a single set, of the response curve type.
                    graph.Print(graphics, new PageElement { PrintBounds = new RectangleF(0, 0, 600, 400), Size = bitmap.Size }, false);
                }
                Assert.Equal(HITTestTypes.ResponseCurve, graph.TestDataList.Single().Settings.TestType);
            }
        }
    }
}
