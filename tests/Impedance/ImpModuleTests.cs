/*
 * Drives the impedance module through ImpModuleHost, which each test builds fresh (new settings
 * folder, database, client, simulated hardware and an activated tab) inside a ProgramData scope
 * for the simulation device's data folder. The tests act as a user would: they pick a protocol,
 * click buttons and choose combo entries, then read results from LogicManager and TestDataManager,
 * both reached through static Instance() calls, and sometimes from private fields by reflection.
 * Because those instances outlive one host, state such as combined mode has to be reset by the
 * test that sets it. A few tests build a single control without the host, and the print test adds
 * a template and reads the written PDF with PdfSharp.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;

namespace Tests.Impedance
{
    /// <summary>
    /// Jobs through the impedance module as the suite creates it, on simulated hardware.
    /// </summary>
    public class ImpModuleTests
    {
        [Fact]
        public void StartRunsTheProtocolAndShowsTheTympanogram()
        {
            // The using statements dispose in reverse order, so the host closes the module before
            // the ProgramData scope ends.
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                // The logic is read again after the run: its Earside picks which ear's line of
                // test 0 is checked.
                LogicManager logic = LogicManager.Instance();
                host.ChooseProtocol("Tympanometry");

                // RunProtocol waits up to 5 s for Playing, then up to 30 s for Stoped, and throws
                // TimeoutException if either wait runs out.
                host.RunProtocol(30000);

                // The cast holds only if the first test of the chosen protocol stores a
                // tympanometry line.
                var line = (TympanometryTestDataLine)TestDataManager.Instance().GetTestData(0).GetTestDataLineEarSide(logic.Earside);
                Assert.True(line.HasData());
                // The right ear's tympanogram on the screen shows the measured curve.
                var graph = host.Module.Controls.Find("TympControl", true).Cast<ImpUIControls.TympControl>().First();
                // Controls.Find searches all descendants; First takes the first match and throws
                // if there is none.
                Assert.True(graph.Visible);
            }
        }

        [Fact]
        public void AfterTheRightEarTheIdleScreenStartsTheLeftEar()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                LogicManager logic = LogicManager.Instance();
                host.ChooseProtocol("Tympanometry");
                host.RunProtocol(30000);

                // The idle screen after the test: protocol list, Start, ear selection and menu.
                foreach (string name in new[] { "protocolComboBox", "startButton", "earSelectionButton", "menuStrip1" })
                    Assert.True(host.Find<Control>(name).Enabled, name);
                // Each click on the ear button switches the logic's ear; starting from the right
                // ear, one click gives the left ear.
                host.Click("earSelectionButton");
                Assert.Equal(EarSide.Left, logic.Earside);
                host.RunProtocol(30000);

                // Both ears must hold data in the same test data: the left ear's run does not
                // clear the right ear's result.
                Assert.True(TestDataManager.Instance().GetTestData(0).HasData(EarSide.Right));
                Assert.True(TestDataManager.Instance().GetTestData(0).HasData(EarSide.Left));
            }
        }

        /// <summary>
        /// The host is built with activate: false, so the ear can be changed while the module's tab
        /// is still closed.
        /// </summary>
        [Fact]
        public void AnEarChosenInAnotherModuleBeforeTheTabIsOpenedIsTested()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost(activate: false))
            {
                // Another module's ear circle: the suite changes the ear while this module is inactive.
                host.Suite.EarSettings.CurrentEarSide = EarSide.Left;
                // Activate calls the module's Activate and then pumps the UI for 300 ms before
                // anything is read.
                host.Activate();
                // No protocol is chosen in this test, so the run uses whatever the list shows
                // after activation, which must be Tympanometry.
                Assert.Equal("Tympanometry", host.Find<ComboBox>("protocolComboBox").Text);
                host.RunProtocol(30000);

                Assert.True(TestDataManager.Instance().GetTestData(0).HasData(EarSide.Left));
                // Only the ear chosen before activation is measured; the default right ear stays
                // empty.
                Assert.False(TestDataManager.Instance().GetTestData(0).HasData(EarSide.Right));
            }
        }

        [Fact]
        public void ManualModeRecordsTheTympanogramUntilStopped()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                LogicManager logic = LogicManager.Instance();
                host.ChooseProtocol("Tympanometry");
                // Checked is set directly rather than clicked; the 300 ms wait gives the module
                // time to switch into manual mode.
                host.Find<RadioButton>("radioManual").Checked = true;
                UiPump.WaitFor(() => false, 300);
                Assert.True(logic.ManualMode);
                Assert.Contains(host.Find<Control>("manualTableLayoutPanel").Controls.Cast<Control>(), c => c is ZALNERO.Titan.Suite.Impedance.ManualSettings.ManualTympSettings);
                // Switching to manual starts recording at once, without a click on start.
                Assert.Equal(TitanTestState.Playing, logic.TestState);

                // Two seconds of recording; a second click on start then ends it.
                UiPump.WaitFor(() => false, 2000);
                host.Click("startButton");
                // The state is checked after only the 100 ms wait inside Click, so stopping has to
                // take effect within that time.
                Assert.Equal(TitanTestState.Stoped, logic.TestState);
                var line = TestDataManager.Instance().GetTestData(0).GetTestDataLineEarSide(logic.Earside);
                // More than five result points must have been collected during the two seconds.
                Assert.True(line.ResultData.Count > 5);
            }
        }

        [Fact]
        public void TestsTickedWhenTheDeviceIsChosenRunInOrder()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                // The license manager is reset and the hardware set again after the protocol is
                // chosen, so the protocol's tests are ticked only once the device is known.
                host.ChooseProtocol("Tympanometry with pause");
                // As at the suite's start: the protocol is listed before the simulated device is
                // chosen, when no test is licensed yet.
                ZALNERO.Titan.Suite.Impedance.ImpCommon.LicenseHolder.Instance().InitLicenseManager(null);
                ((ZenveNo.ModuleControlInterface.IModule)host.Module.Tag).SetHardware(host.Hardware);

                // 60 s allows for the protocol's pause before its later tests.
                host.RunProtocol(60000);

                // Index 2 is the third test of the protocol; it holding right-ear data shows the
                // run reached it.
                Assert.True(TestDataManager.Instance().GetTestData(2).HasData(EarSide.Right));
            }
        }

        [Fact]
        public void ReflexCurvesAreDrawnAgainTheWayTheyWereMeasured()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Reflex growth");
                host.RunProtocol(90000);
                // Single throws unless exactly one reflex matrix is visible after the run.
                var matrix = All(host.Module).OfType<ImpUIControls.ReflexMatrixControl.ReflexMatrixControl>().Single(m => m.Visible);

                // Drawn from the stored data (as after a change of ear), the reflexes point
                // downwards as the live graph drew them (display positive is off).
                matrix.UpdateReflexCurves();
                // The private reflexMatrix field is read and its GetCurve method called with
                // arguments 0 and 3 by reflection.
                var curves = typeof(ImpUIControls.ReflexMatrixControl.ReflexMatrixControl)
                    .GetField("reflexMatrix", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(matrix);
                var curve = (ZenveNo.IaGraph.Curve)curves.GetType().GetMethod("GetCurve").Invoke(curves, new object[] { 0, 3 });
                // A minimum below -0.01 means the redrawn curve goes below zero; the margin keeps
                // a flat curve at 0 from passing.
                Assert.True(curve.DataList.Min(p => p.Y) < -0.01);
            }
        }

        [Fact]
        public void ReflexHeadlineShowsProbeToneAndPressureOfTheLeftEarsRun()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Diagnostic");
                // The reflex page is looked at, then the left ear chosen (which blanks the headline).
                UiPump.Click(All(host.Module).OfType<ZALNERO.Titan.Suite.Impedance.Main.TestButton>().Single(b => b.Text == "Reflex threshold"));
                host.Click("earSelectionButton");
                host.RunProtocol(120000);

                // The page is opened again after the run so that the headline is rebuilt from the
                // left ear's results.
                UiPump.Click(All(host.Module).OfType<ZALNERO.Titan.Suite.Impedance.Main.TestButton>().Single(b => b.Text == "Reflex threshold"));
                UiPump.WaitFor(() => false, 300);
                var reflex = All(host.Module).OfType<ImpUIControls.ReflexMatrixControl.ReflexMatrixControlFinal>().Single(m => m.Visible);
                // The heading must end with, for example, "Probe: 226 Hz P: -15 daPa"; the
                // pressure may carry a minus sign and any number of digits.
                Assert.Matches(@"Probe: 226 Hz P: -?\d+ daPa$", All(reflex).OfType<ImpUIControls.HeadlineControl>().Single().Heading);
            }
        }

        [Fact]
        public void PatulousTubeTestSendsTheChangeAroundTheRestingValue()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("ETF patulous Eustachian tube");
                host.Click("startButton");
                ResultData result = null;
                // The lambda stores the line's ResultData in result on each poll; ?. yields null
                // while no right-ear line exists, and the wait ends once more than 40 points are
                // present or after 10 s.
                Assert.True(UiPump.WaitFor(() => (result = TestDataManager.Instance().GetTestData(0).GetTestDataLineEarSide(EarSide.Right)?.ResultData) != null && result.Count > 40, 10000));
                // The second click on start ends the running test before the points are checked.
                host.Click("startButton");

                // The ETF 3 chart shows -0.25 to 0.25 ml.
                Assert.All(result.DataList, p => Assert.InRange(p.Y, -0.25, 0.25));
            }
        }

        [Fact]
        public void SetupButtonOpensTheSetupOfTheSelectedTest()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Diagnostic");
                var pages = new System.Collections.Generic.List<string>();
                bool laidOut = false;
                // The dialog watch timer calls AnswerDialog for each new visible modal dialog;
                // this handler lists the SetupControl pages, checks the layout and then cancels.
                host.AnswerDialog = dialog =>
                {
                    foreach (Control c in All(dialog))
                        if (c is ZALNERO.Titan.Suite.Impedance.Common_controls.IAUserControl && c.GetType().Name.EndsWith("SetupControl"))
                            pages.Add(c.GetType().Name);
                    // The page beside the test list, OK below it inside the dialog.
                    Control ok = All(dialog).Single(c => c.Name == "buttonOK"), table = All(dialog).Single(c => c.Name == "tableLayoutPanel1");
                    // laidOut needs OK inside the dialog's client area, its top at or below the
                    // table's bottom, and panel1 not at the left edge.
                    laidOut = dialog.ClientRectangle.Contains(ok.Bounds) && ok.Top >= table.Bottom && All(dialog).Single(c => c.Name == "panel1").Left > 0;
                    dialog.DialogResult = DialogResult.Cancel;
                };
                host.Click("setupButton");

                Assert.Contains(host.Dialogs, d => d.StartsWith("SettingsDialog"));
                // Distinct folds repeated entries; the only setup page shown must be the
                // tympanometry one.
                Assert.Equal(new[] { "TympanometrySetupControl" }, pages.Distinct());
                Assert.True(laidOut);
            }
        }

        /// <summary>
        /// Yields every descendant depth-first, each control before its own children; a control
        /// without children yields nothing.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        [Fact]
        public void SavedSessionIsShownFromTheHistoryAndTheCurrentOneComesBack()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                LogicManager logic = LogicManager.Instance();
                host.ChooseProtocol("Tympanometry");
                host.RunProtocol(30000);
                // The peak pressure is kept to compare with the copy loaded back from the saved
                // session.
                double peak = ((TympanometryTestDataLine)TestDataManager.Instance().GetTestData(0).GetTestDataLineEarSide(EarSide.Right)).PeakPressure;

                // Saving stores one session for the client and clears the module's current test
                // data.
                host.Click("saveButton");
                Assert.Single(host.Client.GetSessions(ModuleId.IMP));
                Assert.False(TestDataManager.Instance().HasData());

                ComboBox sessions = host.Find<ComboBox>("sessionComboBox");
                // Two entries: index 0 is the current session and index 1 the saved one.
                Assert.Equal(2, sessions.Items.Count);
                host.Choose("sessionComboBox", 1);
                // Loading a saved session puts the logic into preview view, in which its data is
                // shown.
                Assert.Equal(TitanViewState.PreviewView, logic.ViewState);
                var stored = (TympanometryTestDataLine)TestDataManager.Instance().GetTestData(0).GetTestDataLineEarSide(EarSide.Right);
                // The stored peak must equal the measured one exactly, with no tolerance.
                Assert.Equal(peak, stored.PeakPressure);

                // jumptoActual goes back to entry 0 and to edit view.
                host.Click("jumptoActual");
                Assert.Equal(0, sessions.SelectedIndex);
                Assert.Equal(TitanViewState.EditView, logic.ViewState);
            }
        }

        [Fact]
        public void ExamplesButtonShowsTheAbsorbanceExamplesBesideTheMeasurement()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Wideband absorbance");
                host.RunProtocol(30000);
                var examples = All(host.Module).OfType<ImpUIControls.WideBandAbsorbanceExamplePanel>().Single();
                // The examples panel exists but stays hidden after the run until its button is
                // clicked.
                Assert.False(examples.Visible);

                host.Click("iconButtonAbsorbanceExamples");
                Assert.True(examples.Visible);
                var pictures = All(examples).OfType<ImpUIControls.WideBandAbsorbanceExampleControl>().ToList();
                // Seven example pictures are expected inside the panel.
                Assert.Equal(7, pictures.Count);

                // A second click on the same button hides the panel again.
                host.Click("iconButtonAbsorbanceExamples");
                Assert.False(examples.Visible);
            }
        }

        [Fact]
        public void CombinedProtocolStartsTheModulesTestAndHearsItsEnd()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                // The combined-protocol interface is taken from the module object held in the
                // control's Tag.
                var combined = ((ZenveNo.ModuleControlInterface.IModule)host.Module.Tag).GetInterface<ZenveNo.ModuleControlInterface.IModuleCombined>();
                // Single throws unless exactly one protocol in the list is named Tympanometry.
                Guid tymp = combined.ProtocolList.Single(guid => combined.GetProtocolName(guid) == "Tympanometry");
                Assert.Single(combined.GetTestList(tymp));
                bool ended = false;
                // The handler only sets a flag, which the wait below polls.
                combined.TestEnded += reason => ended = true;

                try
                {
                    // The test is started through the interface for the right side, not with the
                    // start button.
                    combined.StartTest(ZenveNo.GeneralHardware.DeviceSync.Side.Right, tymp, 0);

                    Assert.True(UiPump.WaitFor(() => ended, 30000));
                    Assert.True(combined.HasData(0));
                    Assert.True(TestDataManager.Instance().GetTestData(0).HasData(EarSide.Right));
                }
                finally
                {
                    // The logic stays in combined mode for the rest of the process; the next
                    // test's module runs its own protocols.
                    LogicManager.Instance().CombinedProtocol = false;
                }
            }
        }

        /// <summary>
        /// The same id is written into the template and into the logic's settings, so that printing
        /// uses this template.
        /// </summary>
        private const string TemplateId = "5f0e2b7c-1d3a-4e6b-9c8d-7a2f4b6e1c03";

        [Fact]
        public void PrintButtonWritesTheTympanogramIntoAPdf()
        {
            // The print data scope is created first so that its Folder can be used below; it is
            // disposed last.
            var print = new ProgramData(Path.Combine("Evrovex", "Print Wizard"));
            using (print)
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost(printToFile: true))
            {
                string templates = Path.Combine(print.Folder, "Templates");
                // The repository's print templates are copied into the print folder before
                // anything is printed.
                Directory.CreateDirectory(templates);
                foreach (string file in Directory.GetFiles(Repo.Path("data", "PrintWizard", "Templates")))
                    File.Copy(file, Path.Combine(templates, Path.GetFileName(file)));

                host.ChooseProtocol("Tympanometry");
                host.RunProtocol(30000);

                // The element's settings are stored in the template as the element writes them.
                string settings = ZenveNo.UI.Logic.Serializer.XmlSerialize(new ZALNERO.IMP.ImpTestUIPrint.Data.PrintSettings { EarSide = EarSide.Right, Index = 1, Border = true });
                IPrintWizard wizard = host.Suite.GetInterface<IPrintWizard>();
                // AddTemplate must return true.
                Assert.True(wizard.AddTemplate("<Templates xmlns=\"uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab\" Version=\"1\">"
                    + "<Template Id=\"" + TemplateId + "\" Name=\"Tymp\" Type=\"0\" Readonly=\"false\"><Image></Image><Pages>"
                    + "<Page Name=\"Page\" Zoom=\"1\" Width=\"793.92\" Height=\"1122.24\"><Margin Left=\"40\" Top=\"40\" Right=\"40\" Bottom=\"40\" /><PageElements>"
                    + "<PageElement Name=\"PageElement\" X=\"20\" Y=\"20\" Width=\"600\" Height=\"400\" Locked=\"false\" PrintName=\"PrintUITymp\" PrintTypename=\"PrintUITymp\" PrintType=\"ZALNERO.IMP.ImpTestUIPrint.PrintUITymp\"><Settings>" + System.Security.SecurityElement.Escape(settings) + "</Settings></PageElement>"
                    + "</PageElements></Page></Pages></Template></Templates>"));
                LogicManager.Instance().CurrentSettings.PrintTempletId = TemplateId;
                // The print folder is emptied so that exactly one PDF exists after the click;
                // Single throws otherwise.
                if (Directory.Exists(host.Suite.PrintFilePath))
                    Directory.Delete(host.Suite.PrintFilePath, true);

                host.Click("printButton");

                string pdf = Directory.GetFiles(host.Suite.PrintFilePath, "*.pdf").Single();
                // A PDF file begins with the four characters %PDF.
                Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 4));
                // Import mode opens the file for reading, enough to count its pages.
                PdfDocument document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import);
                Assert.Equal(1, document.PageCount);
            }
        }

        /// <summary>
        /// The manual ETF 2 panel stores the start pressure as the step of 50 nearest to the
        /// slider, below zero as above: -340 daPa is stored as -350.
        /// </summary>
        [Fact]
        public void ManualEtf2StartPressureBelowZeroGoesToTheNearestStep()
        {
            // The panel is built alone, without a host or hardware.
            using (var panel = new ZALNERO.Titan.Suite.Impedance.ManualSettings.ManualETF2Settings())
            {
                ((ZenveNo.UI.Slider)panel.Controls.Find("slider1", true).First()).Value = -340;
                // -340 lies 10 from -350 and 40 from -300, so the label shows -350.
                Assert.Equal("-350", panel.Controls.Find("label2", true).First().Text);
            }
        }

        /// <summary>
        /// Hiding the tympanogram's volume bar leaves the ear volume it was given: the normative
        /// box stays raised by 1.2 ml.
        /// </summary>
        [Fact]
        public void HidingTheVolumeGraphKeepsTheNormativeBoxOnTheEarVolume()
        {
            using (var graph = new ImpUIControls.GenerelTympControl())
            {
                graph.setPropeFrequency(226);
                // The ear volume is given after the box and before the volume bar is hidden.
                graph.SetNormativeBox(-100, 50, 0.3, 1.5);
                graph.SetEarVolume(1.2, EarSide.Right);
                graph.ShowVolumeGraph = false;
                var frame = NormativeFrame(graph);
                Assert.Equal(5, frame.DataList.Count);
                // The first point's height 2.7 equals the box's 1.5 plus the 1.2 ear volume,
                // compared to six decimal places.
                Assert.Equal(2.7, frame.DataList[0].Y, 6);
            }
        }

        /// <summary>
        /// An ear volume given while the volume bar is hidden still raises the normative box.
        /// </summary>
        [Fact]
        public void EarVolumeGivenWithTheVolumeGraphHiddenRaisesTheNormativeBox()
        {
            using (var graph = new ImpUIControls.GenerelTympControl())
            {
                // Unlike the test above, the volume bar is hidden first and the box and ear volume
                // are given after it.
                graph.ShowVolumeGraph = false;
                graph.setPropeFrequency(226);
                graph.SetNormativeBox(-100, 50, 0.3, 1.5);
                graph.SetEarVolume(1.2, EarSide.Right);
                var frame = NormativeFrame(graph);
                Assert.Equal(5, frame.DataList.Count);
                Assert.Equal(2.7, frame.DataList[0].Y, 6);
            }
        }

        /// <summary>
        /// Reads the graph's private normativeFrame field by reflection, so both tests check the
        /// frame the control itself holds.
        /// </summary>
        private static ZenveNo.IaGraph.LineCurve NormativeFrame(ImpUIControls.GenerelTympControl graph)
        {
            return (ZenveNo.IaGraph.LineCurve)typeof(ImpUIControls.GenerelTympControl)
                .GetField("normativeFrame", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(graph);
        }
    }
}
