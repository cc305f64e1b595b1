using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPMainUI;
using ZALNERO.DPOAE.DPSettingsUI;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.DPTestUIPrint;
using ZALNERO.DPOAE.UI.DPTestUI;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.PrintWizard;

namespace Tests.DPOAE
{
    /// <summary>
    /// The DPOAE module's jobs from its screen on the simulated hardware (see DpoaeModule). The
    /// factory protocols: "DP-gram" (1 to 6 kHz, an SNR of 6 dB a point), "DP-I/O 2 kHz" (40 to
    /// 70 dB) and a protocol running both.
    /// </summary>
    [Collection("DPOAE module")]
    public class DpoaeModuleTests
    {
        private const string DpGram = "DP-gram";
        private const string DpIo = "DP-I/O 2 kHz";

        private readonly DpoaeModule module;

        public DpoaeModuleTests(DpoaeModule module)
        {
            this.module = module;
        }

        /// <summary>
        /// After a DP-gram the points table (Summary ticked) shows each point's values: the DP cell
        /// of a point's row, drawn as the row draws itself, holds text in a colour other than the
        /// row's face.
        /// </summary>
        [Fact]
        public void PointsTableShowsThePointsValuesAfterADpGram()
        {
            SelectProtocol(DpGram);
            if (module.Ui(() => module.Field<CheckBox>("checkBoxSummary").Checked))
                module.Click("checkBoxSummary");
            module.Click("checkBoxSummary");
            Measure(DpGram, () => module.Click("startButton1"));

            var rows = (Control)typeof(PointSummaryTable).GetField("tableLayoutPanel1", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(GraphsField<PointSummaryTable>("pointSummaryTable1"));
            bool drawn = module.Ui(() =>
            {
                PointSummaryItem item = rows.Controls.OfType<PointSummaryItem>().First();
                using (var bitmap = new Bitmap(item.Width, item.Height))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                        typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(item, new object[] { new PaintEventArgs(g, item.ClientRectangle) });
                    // The DP cell, the second of six, above the line under the row.
                    int cell = item.Width / 6;
                    for (int x = cell; x < 2 * cell; x++)
                        for (int y = 0; y < item.Height - 1; y++)
                            if (bitmap.GetPixel(x, y).ToArgb() != item.BackColor.ToArgb())
                                return true;
                    return false;
                }
            });
            module.Click("checkBoxSummary");
            Assert.True(drawn, "the first point's DP cell is empty or drawn in the row's face colour");
        }

        /// <summary>
        /// Selects the protocol in the screen's list. Measured data is discarded on the way (the
        /// module asks, the fixture answers No), so the protocol starts without data.
        /// </summary>
        private ProtocolSettings SelectProtocol(string name)
        {
            module.Ui(() =>
            {
                var combo = module.Field<ComboBox>("comboBoxProtocols");
                List<ProtocolSettings> items = combo.Items.Cast<ProtocolSettings>().ToList();
                int index = items.FindIndex(p => p.Name == name);
                if (combo.SelectedIndex == index)
                    combo.SelectedIndex = index == 0 ? 1 : 0;
                combo.SelectedIndex = index;
            });
            return module.Ui(() => LogicManager.Instance().CurrentProtocol);
        }

        /// <summary>
        /// Runs the action that starts the measurement and waits until the test is done and the
        /// screen has taken the end; returns the recorded test.
        /// </summary>
        private TestRecord Measure(string testName, Action start)
        {
            var done = new ManualResetEvent(false);
            TestHandler onDone = test => done.Set();
            TestManager.Instance().TestDone += onDone;
            try
            {
                start();
                Assert.True(done.WaitOne((DpoaeModule.MaxTestTime + 40) * 1000), "the test did not end");
            }
            finally
            {
                TestManager.Instance().TestDone -= onDone;
            }
            return module.Ui(() => DpSessionManager.Instance().GetTestRecordByName(testName));
        }

        private static List<DPTestLine> Lines(TestRecord record, EarSide earSide)
        {
            return record.Data.Single(d => d.Measured.Earside == earSide).Measured.TestLines.Cast<DPTestLine>().ToList();
        }

        private T GraphsField<T>(string name)
        {
            DPGraphs graphs = module.Field<DPGraphs>("dpGraphs1");
            return (T)typeof(DPGraphs).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(graphs);
        }

        [Fact]
        public void DpGramGivesAPointPerProtocolFrequencyFoundOnlyAboveItsSnr()
        {
            ProtocolSettings protocol = SelectProtocol(DpGram);
            List<Frequency> frequencies = protocol.Tests[0].CommonSettings.Frequencies;

            TestRecord record = Measure(DpGram, () => module.Click("startButton1"));

            List<DPTestLine> lines = Lines(record, EarSide.Right);
            Assert.Equal(frequencies.Select(f => f.Guid).OrderBy(g => g), lines.Select(l => l.FrequencyGuid).OrderBy(g => g));
            foreach (Frequency frequency in frequencies)
            {
                DPTestLine line = lines.Single(l => l.FrequencyGuid == frequency.Guid);
                Assert.InRange(line.F2, frequency.Value * 0.98, frequency.Value * 1.02);
                // The simulated ear passes: each point's DP is found.
                Assert.True(line.DPFound, frequency.Value + " Hz not found");
                Assert.True(line.SnRelation > frequency.SignalNoiseRelation, frequency.Value + " Hz found below its SNR");
            }
            // The right ear's DP-gram chart follows the test that ran, so its points were drawn.
            Assert.Same(TestManager.Instance().CurrentTest, module.Ui(() => GraphsField<TestUIGram>("chartLowerRight").Test));
            Assert.Equal("Start", module.Ui(() => module.Field<Control>("startButton1").Text));
            // A test with data keeps the pressure it was measured at.
            Assert.False(module.Ui(() => module.Field<Control>("radioButtonPeak").Enabled));
        }

        /// <summary>
        /// With pass/refer off, a frequency added from the DP-gram chart's menu after a test makes
        /// the protocol a temporary copy and the start button Continue, which measures the added
        /// point alone into the same test.
        /// </summary>
        [Fact]
        public void FrequencyAddedOnTheChartIsMeasuredOnContinue()
        {
            CommonSettings settings = SelectProtocol(DpGram).Tests[0].CommonSettings;
            bool passRefer = settings.EnablePassRefer;
            module.Ui(() => settings.EnablePassRefer = false);
            try
            {
                SelectProtocol(DpGram);
                Dictionary<string, double> measured = Lines(Measure(DpGram, () => module.Click("startButton1")), EarSide.Right)
                    .ToDictionary(l => l.FrequencyGuid, l => l.Reliability);

                module.Ui(() =>
                {
                    DPGraphs graphs = module.Field<DPGraphs>("dpGraphs1");
                    var menu = GraphsField<ContextMenuStrip>("contextMenuStripGraph");
                    var frequency = GraphsField<ToolStripMenuItem>("frequencyToolStripMenuItem");
                    // The chart asked for its menu, as a right click asks.
                    TestUIGram chart = GraphsField<TestUIGram>("chartLowerRight");
                    typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(chart, new object[] { Message.Create(chart.Handle, 0x007B, chart.Handle, new IntPtr(-1)) });
                    menu.Close();
                    Assert.True(frequency.Enabled, "the chart's menu offers no frequency to add");
                    frequency.Tag = 1500;
                    typeof(DPGraphs).GetMethod("frequencyToolStripMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(graphs, new object[] { frequency, EventArgs.Empty });
                });
                Assert.Equal(DpGram + "*", module.Ui(() => LogicManager.Instance().CurrentProtocol.Name));
                Assert.Equal("Continue", module.Ui(() => module.Field<Control>("startButton1").Text));

                List<DPTestLine> lines = Lines(Measure(DpGram, () => module.Click("startButton1")), EarSide.Right);
                DPTestLine added = lines.Single(l => !measured.ContainsKey(l.FrequencyGuid));
                Assert.InRange(added.F2, 1470, 1530);
                // The points measured before keep their values.
                Assert.Equal(measured, lines.Where(l => l != added).ToDictionary(l => l.FrequencyGuid, l => l.Reliability));
            }
            finally
            {
                module.Ui(() => settings.EnablePassRefer = passRefer);
            }
        }

        /// <summary>
        /// A running DP-gram stands still while paused from the pause button and goes on from it;
        /// the right arrow key ends the point being measured unfound and goes to the next one.
        /// </summary>
        [Fact]
        public void DpGramPausesGoesOnAndSkipsToTheNextPoint()
        {
            // A point gives way to the next on its own when the test runs in loops, as the factory
            // DP-gram does, and only on the key otherwise.
            CommonSettings settings = SelectProtocol(DpGram).Tests[0].CommonSettings;
            module.Ui(() => settings.RunInLoops = false);
            try
            {
                SelectProtocol(DpGram);
                Func<int> sweeps = () => module.Ui(() =>
                {
                    TestRecord running = DpSessionManager.Instance().GetTestRecordByName(DpGram);
                    var data = running == null ? null : running.Data.FirstOrDefault(d => d.Measured != null && d.Measured.Earside == EarSide.Right);
                    return data == null ? 0 : data.Measured.TestLines.Cast<DPTestLine>().Sum(l => l.Measured);
                });
                TestRecord record = Measure(DpGram, () =>
                {
                    module.Click("startButton1");
                    DpoaeModule.WaitFor(() => sweeps() > 0, 30, "the first point is measured");
                    module.Click("pauseButton1");
                    DpoaeModule.WaitFor(() => module.Ui(() => module.Field<Control>("pauseButton1").Text) == "Resume", 10, "the test pauses");
                    Thread.Sleep(1000);
                    int paused = sweeps();
                    Thread.Sleep(2000);
                    Assert.Equal(paused, sweeps());
                    module.Click("pauseButton1");
                    module.Ui(() => typeof(DPMainUI).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(module.Module, new object[] { new Message(), Keys.Right }));
                });
                Assert.Single(Lines(record, EarSide.Right), l => l.TimeElapsed);
            }
            finally
            {
                module.Ui(() => settings.RunInLoops = true);
            }
        }

        /// <summary>
        /// With the simulated device's licence to edit the peak pressure, the pressure buttons set
        /// the pressure the test is run at.
        /// </summary>
        [Fact]
        public void PressureButtonsSetTheTestsPressure()
        {
            SelectProtocol(DpGram);
            Assert.True(module.Ui(() => module.Field<Control>("radioButtonPeak").Enabled));

            module.Click("radioButtonPeak");
            Assert.Equal(EarPressureType.Peak, module.Ui(() => TestManager.Instance().CurrentTest.TestSettings.CommonSettings.DpPressureType));

            module.Click("radioButtonAmbient");
            Assert.Equal(EarPressureType.Ambient, module.Ui(() => TestManager.Instance().CurrentTest.TestSettings.CommonSettings.DpPressureType));
        }

        [Fact]
        public void DpIoGivesAPointPerProtocolLevel()
        {
            ProtocolSettings protocol = SelectProtocol(DpIo);
            List<Level> levels = protocol.Tests[0].CommonSettings.Levels;

            TestRecord record = Measure(DpIo, () => module.Click("startButton1"));

            List<DPTestLine> lines = Lines(record, EarSide.Right);
            Assert.Equal(levels.Select(l => l.Guid).OrderBy(g => g), lines.Select(l => l.LevelGuid).OrderBy(g => g));
            foreach (Level level in levels)
                Assert.Equal(level.Value, lines.Single(l => l.LevelGuid == level.Guid).L1);
        }

        [Fact]
        public void EarButtonMovesTheTestsToTheOtherEarAndBack()
        {
            SelectProtocol(DpGram);

            module.Click("roundButtonEar");
            DpoaeModule.WaitFor(() => module.Ui(() => LogicManager.Instance().EarSide) == EarSide.Left, 10, "the left ear is chosen");
            Assert.All(module.Ui(() => TestManager.Instance().ToList()), test => Assert.Equal(EarSide.Left, test.EarSide));

            module.Click("roundButtonEar");
            DpoaeModule.WaitFor(() => module.Ui(() => LogicManager.Instance().EarSide) == EarSide.Right, 10, "the right ear is chosen again");
            Assert.All(module.Ui(() => TestManager.Instance().ToList()), test => Assert.Equal(EarSide.Right, test.EarSide));
        }

        /// <summary>
        /// The simulated probe monitor sends its probe check spectra, which the right ear's probe
        /// check chart draws, and reports the probe put in the ear; the unknown statuses it sends
        /// after that leave the status in the ear.
        /// </summary>
        [Fact]
        public void ProbeCheckChartAndStatusShowTheProbeInTheEar()
        {
            SelectProtocol(DpGram);
            TestUIProbeCheck chart = GraphsField<TestUIProbeCheck>("chartUpperRightAlternate");
            DpoaeModule.WaitFor(() => module.Ui(() => chart.Curves.Count == 2 && chart.Curves.All(c => c.DataList.Count > 0)), 10, "the probe check chart draws both channels");

            object monitor = module.Hardware.GetInterface<ZenveNo.GeneralHardware.Auxiliary.IProbeStatusMonitor>();
            MethodInfo report = monitor.GetType().GetMethod("InvokeProbeStatus", BindingFlags.Instance | BindingFlags.NonPublic);
            lock (monitor)
            {
                foreach (var status in new[] { ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.DetectingStimulus, ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.ProbeTipInEar, ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.Unknown })
                    report.Invoke(monitor, new object[] { status });
            }
            // The screen takes the statuses in order, before this call.
            module.Ui(() => { });
            Assert.Equal("Probe in ear", module.Ui(() => module.Field<Control>("labelProbeStatus").Text));
        }

        [Fact]
        public void DualViewShowsBothEarsAndSingleViewTheTestEar()
        {
            SelectProtocol(DpGram);
            DPGraphs graphs = module.Field<DPGraphs>("dpGraphs1");

            // The box is ticked and unticked as the user clicks it (from where the last run left it).
            if (module.Ui(() => module.Field<CheckBox>("checkBoxDualView").Checked))
                module.Click("checkBoxDualView");
            module.Click("checkBoxDualView");
            Assert.Equal(EarSide.Both, module.Ui(() => graphs.EarSide));

            module.Click("checkBoxDualView");
            Assert.Equal(EarSide.Right, module.Ui(() => graphs.EarSide));
        }

        [Fact]
        public void SummaryViewFitsItsColumn()
        {
            SelectProtocol(DpGram);
            var column = GraphsField<Control>("tableLayoutPanel2");

            if (module.Ui(() => module.Field<CheckBox>("checkBoxSummary").Checked))
                module.Click("checkBoxSummary");
            module.Click("checkBoxSummary");
            // The test summary stands above the points, both inside the column.
            Rectangle tests = module.Ui(() => GraphsField<Control>("testSummaryTable1").Bounds);
            Rectangle points = module.Ui(() => GraphsField<Control>("pointSummaryTable1").Bounds);
            Assert.True(module.Ui(() => column.ClientRectangle.Contains(tests) && column.ClientRectangle.Contains(points)), tests + " " + points);
            Assert.True(tests.Bottom <= points.Top);
            module.Click("checkBoxSummary");
        }

        /// <summary>
        /// Unticks or ticks the protocol in the module's show/hide dialog, opened from its menu,
        /// and confirms.
        /// </summary>
        private void ShowProtocol(string name, bool show)
        {
            module.Click("showHideProtocolsToolStripMenuItem");
            DpoaeModule.WaitFor(() => module.Ui(() => Application.OpenForms.OfType<ShowHideProtocolsDialog>().Any()), 10, "the show/hide dialog opens");
            module.Ui(() =>
            {
                ShowHideProtocolsDialog dialog = Application.OpenForms.OfType<ShowHideProtocolsDialog>().Single();
                var view = (ListView)dialog.Controls.Find("protocolView", true).Single();
                view.Items.Cast<ListViewItem>().Single(i => i.Text == name).Checked = show;
                ((ZenveNo.UI.Button)dialog.Controls.Find("okButton", true).Single()).PerformClick();
            });
            DpoaeModule.WaitFor(() => ListedProtocols().Contains(name) == show, 10, "the protocol list follows");
        }

        private List<string> ListedProtocols()
        {
            return module.Ui(() => module.Field<ComboBox>("comboBoxProtocols").Items.Cast<ProtocolSettings>().Select(p => p.Name).ToList());
        }

        [Fact]
        public void HiddenProtocolLeavesTheListAndIsStoredInTheValidUserSettings()
        {
            ProtocolSettings dpIo = SelectProtocol(DpIo);
            SelectProtocol(DpGram);

            ShowProtocol(DpIo, false);
            try
            {
                Assert.DoesNotContain(DpIo, ListedProtocols());
                Assert.Contains(DpGram, ListedProtocols());

                // Saving writes the user settings as their schema has them.
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evrovex", "Titan Suite", "DPOAE");
                var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
                settings.Schemas.Add(null, Path.Combine(folder, "DPOAESettings.xsd"));
                var document = new XmlDocument();
                using (XmlReader reader = XmlReader.Create(Path.Combine(folder, "UserSettings.xml"), settings))
                    document.Load(reader);
                Assert.Contains(dpIo.Guid.ToString(), document.DocumentElement.InnerXml);
            }
            finally
            {
                ShowProtocol(DpIo, true);
            }
            Assert.Contains(DpIo, ListedProtocols());
        }

        private static T DialogControl<T>(Control dialog, string name) where T : Control
        {
            return (T)dialog.Controls.Find(name, true).Single();
        }

        private static void Press(Control button)
        {
            button.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null)
                .Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
        }

        /// <summary>
        /// A new protocol made in the protocol setup as a copy of the chosen DP-I/O protocol,
        /// renamed and applied (the setup then shows DP-I/O with its own test), picked and
        /// confirmed, is listed on the screen, chosen, and stored in the user settings.
        /// Exported from the setup opened again and imported from that file, it comes back as a new
        /// protocol of its name and tests.
        /// Its test unticked in the setup opened again, then Cancel (Yes to losing the change): the
        /// screen still runs the test. A factory protocol's test unticked, then Cancel answered No:
        /// the setup stays open, and Ok makes the screen skip the test.
        /// </summary>
        [Fact]
        public void ProtocolCopiedInTheSetupIsListedChosenAndStored()
        {
            const string name = "Screening I/O";
            ProtocolSettings dpIo = SelectProtocol(DpIo);
            module.Click("protocolSetupToolStripMenuItem");
            DpoaeModule.WaitFor(() => module.Ui(() => Application.OpenForms.OfType<ProtocolSetupDialog>().Any()), 10, "the protocol setup opens");
            ProtocolSetupDialog dialog = module.Ui(() => Application.OpenForms.OfType<ProtocolSetupDialog>().Single());

            // Yes to the copy and to the new name.
            module.Answer = "Yes";
            try
            {
                module.Ui(() => Press(DialogControl<Control>(dialog, "newButton")));
                module.Ui(() =>
                {
                    dialog.selectedProtocolComboBox.Text = name;
                    Press(DialogControl<Control>(dialog, "buttonApply"));
                });
                // Applied, the box returns to the screen's protocol and the list holds its test.
                module.Ui(() =>
                {
                    ComboBox box = dialog.selectedProtocolComboBox;
                    Assert.Equal(DpIo, ((ProtocolSettings)box.SelectedItem).Name);
                    Assert.Same(((ProtocolSettings)box.SelectedItem).Tests.Single(), DialogControl<ListView>(dialog, "selectedListView").Items.Cast<ListViewItem>().Single().Tag);
                    Impedance.ImpModuleHost.Choose(box, box.FindStringExact(name));
                    Press(DialogControl<Control>(dialog, "buttonOk"));
                });
                DpoaeModule.WaitFor(() => ListedProtocols().Contains(name), 10, "the new protocol is listed");
            }
            finally
            {
                module.Answer = "No";
            }

            ProtocolSettings chosen = module.Ui(() => LogicManager.Instance().CurrentProtocol);
            Assert.Equal(name, chosen.Name);
            Assert.NotEqual(dpIo.Guid, chosen.Guid);
            Assert.Equal(dpIo.Tests.Single().CommonSettings.Levels.Count, chosen.Tests.Single().CommonSettings.Levels.Count);
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evrovex", "Titan Suite", "DPOAE");
            Assert.Contains(chosen.Guid.ToString(), File.ReadAllText(Path.Combine(folder, "UserSettings.xml")));

            Test shown = module.Ui(() => TestManager.Instance()[0]);
            module.Click("protocolSetupToolStripMenuItem");
            DpoaeModule.WaitFor(() => module.Ui(() => Application.OpenForms.OfType<ProtocolSetupDialog>().Any(d => d != dialog)), 10, "the protocol setup opens again");
            dialog = module.Ui(() => Application.OpenForms.OfType<ProtocolSetupDialog>().Single(d => d != dialog));

            // Exported (No to read-only) and imported back: a new protocol of its name and tests.
            string file = Path.Combine(Path.GetTempPath(), "dpoae-protocol-" + Guid.NewGuid() + ".dp");
            int listed = module.Ui(() => dialog.selectedProtocolComboBox.Items.Count);
            module.Ui(() => UiPump.AnswerFileDialog(file));
            dialog.BeginInvoke((Action)(() => Press(DialogControl<Control>(dialog, "exportButton"))));
            DpoaeModule.WaitFor(() => File.Exists(file), 10, "the protocol file is written");
            module.Ui(() => UiPump.AnswerFileDialog(file));
            dialog.BeginInvoke((Action)(() => Press(DialogControl<Control>(dialog, "importButton"))));
            DpoaeModule.WaitFor(() => module.Ui(() => dialog.selectedProtocolComboBox.Items.Count) > listed, 10, "the protocol is imported");
            ProtocolSettings imported = module.Ui(() => (ProtocolSettings)dialog.selectedProtocolComboBox.SelectedItem);
            File.Delete(file);
            Assert.Equal(name, imported.Name);
            Assert.NotEqual(chosen.Guid, imported.Guid);
            Assert.Equal(chosen.Tests.Select(t => t.TestName), imported.Tests.Select(t => t.TestName));

            module.Answer = "Yes";
            try
            {
                module.Ui(() =>
                {
                    DialogControl<ListView>(dialog, "selectedListView").Items[0].Checked = false;
                    Press(DialogControl<Control>(dialog, "buttonCancel"));
                });
                DpoaeModule.WaitFor(() => module.Ui(() => TestManager.Instance()[0]) != shown, 10, "the screen loads the protocol again");
            }
            finally
            {
                module.Answer = "No";
            }
            Assert.True(module.Ui(() => TestManager.Instance()[0].AutoRun));

            SelectProtocol("DP-gram and DP-I/O");
            shown = module.Ui(() => TestManager.Instance()[0]);
            module.Click("protocolSetupToolStripMenuItem");
            DpoaeModule.WaitFor(() => module.Ui(() => Application.OpenForms.OfType<ProtocolSetupDialog>().Any(d => d != dialog)), 10, "the protocol setup opens a third time");
            dialog = module.Ui(() => Application.OpenForms.OfType<ProtocolSetupDialog>().Single(d => d != dialog));
            module.Ui(() =>
            {
                DialogControl<ListView>(dialog, "selectedListView").Items[0].Checked = false;
                Press(DialogControl<Control>(dialog, "buttonCancel"));
            });
            Assert.True(module.Ui(() => dialog.Visible));
            module.Ui(() => Press(DialogControl<Control>(dialog, "buttonOk")));
            DpoaeModule.WaitFor(() => module.Ui(() => TestManager.Instance()[0]) != shown, 10, "the screen loads the protocol again");
            Assert.False(module.Ui(() => TestManager.Instance()[0].AutoRun));
        }

        /// <summary>
        /// In a suite without a print wizard, the print wizard button of the protocol setup,
        /// pressed on a new copy of the DP-gram protocol (where it is enabled), leaves the copy's
        /// template as it was and the setup open.
        /// </summary>
        [Fact]
        public void PrintWizardButtonWithoutAPrintWizardKeepsTheTemplate()
        {
            SelectProtocol(DpGram);
            ISuite suite = module.Ui(() => LogicManager.Instance().SuiteControl);
            module.Click("protocolSetupToolStripMenuItem");
            DpoaeModule.WaitFor(() => module.Ui(() => Application.OpenForms.OfType<ProtocolSetupDialog>().Any()), 10, "the protocol setup opens");
            ProtocolSetupDialog dialog = module.Ui(() => Application.OpenForms.OfType<ProtocolSetupDialog>().Single());

            // Yes to the copy, and to losing it on Cancel.
            module.Answer = "Yes";
            try
            {
                module.Ui(() => Press(DialogControl<Control>(dialog, "newButton")));
                string template = module.Ui(() => dialog.SelectedProtocol.GeneralProtocolSettings.PrintTemplateID);
                module.Ui(() =>
                {
                    LogicManager.Instance().SuiteControl = new SuiteWithoutPrintWizard(module.Database);
                    Control button = DialogControl<Control>(dialog, "printWizardButton");
                    Assert.True(button.Enabled);
                    Press(button);
                });
                Assert.Equal(template, module.Ui(() => dialog.SelectedProtocol.GeneralProtocolSettings.PrintTemplateID));
                Assert.True(module.Ui(() => dialog.Visible));
            }
            finally
            {
                module.Ui(() =>
                {
                    LogicManager.Instance().SuiteControl = suite;
                    Press(DialogControl<Control>(dialog, "buttonCancel"));
                });
                module.Answer = "No";
            }
            DpoaeModule.WaitFor(() => !module.Ui(() => dialog.Visible), 10, "the protocol setup closes");
        }

        /// <summary>
        /// In the protocol setup, DP-I/O picked while the screen runs the DP-gram and its test
        /// unticked, then New with the change dropped (OK) and a copy asked for (Yes): the copy
        /// is one of DP-I/O.
        /// </summary>
        [Fact]
        public void NewAfterADroppedChangeCopiesTheShownProtocol()
        {
            SelectProtocol(DpGram);
            module.Click("protocolSetupToolStripMenuItem");
            DpoaeModule.WaitFor(() => module.Ui(() => Application.OpenForms.OfType<ProtocolSetupDialog>().Any()), 10, "the protocol setup opens");
            ProtocolSetupDialog dialog = module.Ui(() => Application.OpenForms.OfType<ProtocolSetupDialog>().Single());

            // OK to dropping the change, Yes to the copy, and to losing it on Cancel.
            module.Answer = "Yes";
            try
            {
                module.Ui(() =>
                {
                    ComboBox box = dialog.selectedProtocolComboBox;
                    Impedance.ImpModuleHost.Choose(box, box.FindStringExact(DpIo));
                    DialogControl<ListView>(dialog, "selectedListView").Items[0].Checked = false;
                    Press(DialogControl<Control>(dialog, "newButton"));
                });
                ProtocolSettings copy = module.Ui(() => dialog.SelectedProtocol);
                Assert.True(copy.IsNew);
                Assert.StartsWith(DpIo, copy.Name);
                Assert.Equal(TestType.DPIO, copy.Tests.Single().CommonSettings.TestType);
            }
            finally
            {
                module.Ui(() => Press(DialogControl<Control>(dialog, "buttonCancel")));
                module.Answer = "No";
            }
            DpoaeModule.WaitFor(() => !module.Ui(() => dialog.Visible), 10, "the protocol setup closes");
        }

        /// <summary>
        /// The suite as a host whose print wizard is not available.
        /// </summary>
        private sealed class SuiteWithoutPrintWizard : HostSuite
        {
            public SuiteWithoutPrintWizard(IDatabase database)
                : base(database, Path.GetTempPath, null)
            {
            }

            public override T GetInterface<T>()
            {
                return typeof(T) == typeof(IPrintWizard) ? null : base.GetInterface<T>();
            }
        }

        /// <summary>
        /// A stop criterion changed in the temporary setup (the DP-gram run in loops, on the common
        /// settings' stop criteria tab in view) and confirmed is what the test runs with, in a
        /// temporary "*" copy that the screen lists and chooses and the session records as
        /// temporary; the stored protocol and the user settings keep what they had.
        /// </summary>
        [Fact]
        public void TemporarySetupChangeIsUsedForTheSessionOnly()
        {
            ProtocolSettings stored = SelectProtocol(DpGram);
            bool inLoops = stored.Tests[0].CommonSettings.RunInLoops;
            try
            {
                module.Click("temporarySetupToolStripMenuItem");
                DpoaeModule.WaitFor(() => module.Ui(() => Application.OpenForms.OfType<SettingsDialog>().Any()), 10, "the temporary setup opens");
                module.Ui(() =>
                {
                    Form dialog = Application.OpenForms.OfType<SettingsDialog>().Single();
                    ListViewItem test = DialogControl<ListView>(dialog, "testListView").Items[0];
                    test.Selected = false;
                    test.Selected = true;
                    CheckBox runInLoops = DialogControl<CheckBox>(dialog, "checkBoxRunInLoops");
                    Rectangle box = runInLoops.RectangleToScreen(runInLoops.ClientRectangle);
                    for (Control parent = runInLoops.Parent; parent != dialog; parent = parent.Parent)
                        Assert.True(parent.RectangleToScreen(parent.ClientRectangle).Contains(box), "the stop criteria are cut off by " + parent.Name);
                    Press(runInLoops);
                    Press(DialogControl<Control>(dialog, "buttonOK"));
                });
                DpoaeModule.WaitFor(() => module.Ui(() => LogicManager.Instance().CurrentProtocol.Name) == DpGram + "*", 10, "the temporary protocol is chosen");

                ProtocolSettings used = module.Ui(() => LogicManager.Instance().CurrentProtocol);
                Assert.True(used.Temporary);
                Assert.Equal(!inLoops, module.Ui(() => TestManager.Instance()[0].TestSettings.CommonSettings.RunInLoops));
                Assert.Same(used, module.Ui(() => module.Field<ComboBox>("comboBoxProtocols").SelectedItem));
                Assert.True(module.Ui(() => DpSessionManager.Instance().SelectedSession.Settings[0].Settings.Temporary));

                Assert.False(stored.Temporary);
                Assert.Equal(inLoops, stored.Tests[0].CommonSettings.RunInLoops);
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evrovex", "Titan Suite", "DPOAE");
                Assert.DoesNotContain(DpGram + "*", File.ReadAllText(Path.Combine(folder, "UserSettings.xml")));
            }
            finally
            {
                SelectProtocol(DpGram);
            }
        }

        /// <summary>
        /// The norm data set chosen in the norm data setup, opened from the menu, shows its lines
        /// and, confirmed, is the set the DP-gram charts draw.
        /// </summary>
        [Fact]
        public void NormDataSetChosenInTheSetupIsTheChartsNormData()
        {
            SelectProtocol(DpGram);
            module.Click("templateSetupToolStripMenuItem");
            DpoaeModule.WaitFor(() => module.Ui(() => Application.OpenForms.OfType<NormDataSetupDialog>().Any()), 10, "the norm data setup opens");
            IDPNormDataCollection chosen = module.Ui(() =>
            {
                Form dialog = Application.OpenForms.OfType<NormDataSetupDialog>().Single();
                ListBox sets = DialogControl<ListBox>(dialog, "listBoxNormDataSets");
                sets.SelectedIndex = -1;
                sets.SelectedIndex = sets.Items.Count - 1;
                Assert.NotEmpty(DialogControl<ListView>(dialog, "listViewLines").Items.Cast<ListViewItem>());
                Press(DialogControl<Control>(dialog, "buttonOk"));
                return (IDPNormDataCollection)sets.SelectedItem;
            });
            DpoaeModule.WaitFor(() => module.Ui(() => GraphsField<TestUIGram>("chartLowerRight").NormData) == chosen, 10, "the charts draw the chosen norm data");

            Assert.Same(chosen, module.Ui(() => TestManager.Instance().GetNormData(string.Empty)));
        }

        /// <summary>
        /// The last of the shipped guide's four items removed in the user guide setup and
        /// confirmed: the guide file keeps three, and the guide opened from its button pages
        /// through those three.
        /// </summary>
        [Fact]
        public void GuideItemRemovedInTheSetupLeavesTheGuide()
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evrovex", "Titan Suite", "DPOAE", "GuideData", "default.xml");
            string shipped = File.ReadAllText(file);
            try
            {
                module.Click("userGuideSetupToolStripMenuItem");
                DpoaeModule.WaitFor(() => module.Ui(() => Application.OpenForms.OfType<ZALNERO.DPOAE.DPUserGuide.UserGuideSetup>().Any()), 10, "the guide setup opens");
                module.Ui(() =>
                {
                    Form setup = Application.OpenForms.OfType<ZALNERO.DPOAE.DPUserGuide.UserGuideSetup>().Single();
                    Control items = DialogControl<Control>(setup, "flowLayoutPanel1");
                    Assert.Equal(4, items.Controls.Count);
                    Press(DialogControl<Control>(items.Controls[3], "buttonRemove"));
                    Press(DialogControl<Control>(setup, "buttonOk"));
                });
                DpoaeModule.WaitFor(() => module.Ui(() => !Application.OpenForms.OfType<ZALNERO.DPOAE.DPUserGuide.UserGuideSetup>().Any()), 10, "the guide setup closes");
                Assert.Equal(3, new XmlDocument { InnerXml = File.ReadAllText(file) }.GetElementsByTagName("UserGuideItem").Count);

                module.Click("iconButtonGuide");
                DpoaeModule.WaitFor(() => module.Ui(() => Application.OpenForms.OfType<ZALNERO.DPOAE.DPUserGuide.UserGuideDialog>().Any()), 10, "the guide opens");
                module.Ui(() =>
                {
                    Form guide = Application.OpenForms.OfType<ZALNERO.DPOAE.DPUserGuide.UserGuideDialog>().Single();
                    Assert.Equal("1 / 3", DialogControl<Control>(guide, "labelPage").Text);
                    Assert.StartsWith("Congratulations", DialogControl<Control>(guide, "labelText").Text);
                    Press(DialogControl<Control>(guide, "buttonNext"));
                    Press(DialogControl<Control>(guide, "buttonNext"));
                    Assert.Equal("3 / 3", DialogControl<Control>(guide, "labelPage").Text);
                    Press(DialogControl<Control>(guide, "buttonClose"));
                });
                DpoaeModule.WaitFor(() => module.Ui(() => !Application.OpenForms.OfType<ZALNERO.DPOAE.DPUserGuide.UserGuideDialog>().Any()), 10, "the guide closes");
            }
            finally
            {
                File.WriteAllText(file, shipped);
            }
        }

        /// <summary>
        /// The left ear chosen as the default ear in the general setup and confirmed becomes the
        /// suite's default and current ear, and the module's test ear.
        /// </summary>
        [Fact]
        public void DefaultEarChosenInTheGeneralSetupIsTheTestEar()
        {
            SelectProtocol(DpGram);
            try
            {
                module.Click("generalSetupToolStripMenuItem");
                DpoaeModule.WaitFor(() => module.Ui(() => Application.OpenForms.OfType<GeneralSetupDialog>().Any()), 10, "the general setup opens");
                module.Ui(() =>
                {
                    Form setup = Application.OpenForms.OfType<GeneralSetupDialog>().Single();
                    Press(DialogControl<Control>(setup, "radioButtonLeft"));
                    Press(DialogControl<Control>(setup, "buttonOK"));
                });
                DpoaeModule.WaitFor(() => module.Ui(() => module.Suite.DefaultEarSide == EarSide.Left), 10, "the left ear is the default");
                Assert.Equal(EarSide.Left, module.Suite.CurrentEarSide);
                Assert.Equal(EarSide.Left, module.Ui(() => LogicManager.Instance().EarSide));
            }
            finally
            {
                module.Ui(() =>
                {
                    module.Suite.DefaultEarSide = EarSide.Right;
                    module.Suite.CurrentEarSide = EarSide.Right;
                });
            }
        }

        /// <summary>
        /// Export writes the session on the screen into the XML file named in the save dialog:
        /// the DPOAE session of the protocol with a test per protocol test.
        /// </summary>
        [Fact]
        public void ExportWritesTheSessionIntoTheChosenXmlFile()
        {
            ProtocolSettings protocol = SelectProtocol(DpIo);
            string file = Path.Combine(Path.GetTempPath(), "dpoae-export-" + Guid.NewGuid() + ".xml");
            try
            {
                module.Ui(() => UiPump.AnswerFileDialog(file));
                module.Click("exportToolStripMenuItem");
                DpoaeModule.WaitFor(() => File.Exists(file) && new FileInfo(file).Length > 0, 10, "the file is written");
                // The export runs on the screen's thread, which has closed the file once it takes the next call.
                module.Ui(() => { });
                var document = new XmlDocument();
                document.Load(file);
                Assert.Equal(protocol.Name, document.SelectSingleNode("/Session/Name").InnerText);
                Assert.Equal("DPOAE", document.SelectSingleNode("/Session/Module").InnerText);
                Assert.Equal(protocol.Tests.Select(t => t.TestName), document.SelectNodes("/Session/Test").Cast<XmlElement>().Select(t => t.GetAttribute("Name")));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PasswordLockTakesTheSetupAwayUntilUnlocked()
        {
            module.Suite.Password = "1234";
            try
            {
                module.Ui(() => module.Suite.Lock(true));
                Assert.False(module.Ui(() => module.Field<ToolStripMenuItem>("protocolSetupToolStripMenuItem").Enabled));
                Assert.True(module.Ui(() => module.Field<ToolStripMenuItem>("unlockProtectionToolStripMenuItem").Enabled));

                module.Ui(() => module.Suite.Lock(false));
                Assert.True(module.Ui(() => module.Field<ToolStripMenuItem>("protocolSetupToolStripMenuItem").Enabled));
                Assert.False(module.Ui(() => module.Field<ToolStripMenuItem>("unlockProtectionToolStripMenuItem").Enabled));
            }
            finally
            {
                module.Suite.Password = "";
            }
        }

        [Fact]
        public void CtrlShiftDOpensTheTraceWindow()
        {
            SelectProtocol(DpGram);
            module.Ui(() =>
            {
                var message = new Message();
                MethodInfo processCmdKey = typeof(DPMainUI).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.True((bool)processCmdKey.Invoke(module.Module, new object[] { message, Keys.Control | Keys.Shift | Keys.D }));
            });
            Form trace = module.Ui(() => Application.OpenForms.Cast<Form>().SingleOrDefault(f => f.GetType().Name == "TraceOutput"));
            Assert.NotNull(trace);
            module.Ui(() => trace.Close());
        }

        [Fact]
        public void ShippedNormDataIsTheModulesNormData()
        {
            IDPNormDataCollection normData = module.Ui(() => TestManager.Instance().GetNormData(string.Empty));
            Assert.NotNull(normData);
            Assert.Equal("8e2d1c0b-7a6f-4e5d-9c3b-2a1908f7e6d5", normData.Guid);
        }

        private static string PrintTemplate(string id)
        {
            const string settings = "<PrintSettings><Rotation>0</Rotation><Border>true</Border><EarSide>Right</EarSide></PrintSettings>";
            string elements = "";
            int y = 20;
            foreach (string type in new[] { "PrintUIDPGram", "PrintUIDPTable" })
            {
                elements += "<PageElement Name=\"" + type + "\" X=\"20\" Y=\"" + y + "\" Width=\"500\" Height=\"360\" Locked=\"false\" PrintName=\"" + type
                    + "\" PrintTypename=\"" + type + "\" PrintType=\"ZALNERO.DPOAE.DPTestUIPrint." + type + "\"><Settings><![CDATA[" + settings + "]]></Settings></PageElement>";
                y += 400;
            }
            return "<Templates xmlns=\"uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab\" Version=\"1\"><Template Id=\"" + id + "\" Name=\"DPOAE\" Type=\"0\" Readonly=\"false\"><Image></Image><Pages>"
                + "<Page Name=\"Page\" Zoom=\"1\" Width=\"793.92\" Height=\"1122.24\"><Margin Left=\"40\" Top=\"40\" Right=\"40\" Bottom=\"40\" /><PageElements>" + elements
                + "</PageElements></Page></Pages></Template></Templates>";
        }

        /// <summary>
        /// A DP-gram run as the suite's combined test starts it, saved to the database as the suite saves on
        /// exit; it is listed as the client's history, loads with its points when chosen, reaches
        /// the print elements through the print wizard's session documents and prints to a PDF.
        /// </summary>
        [Fact]
        public void CombinedStartDpGramIsSavedListedAsHistoryAndPrintsToPdf()
        {
            const string templateId = "7d0c2a8e-3b6d-4c1a-9e7f-2d4b8a6c1e02";
            string output = Path.Combine(Path.GetTempPath(), "dpoae-print-" + Guid.NewGuid());
            using (var printWizard = new ProgramData(Path.Combine("Evrovex", "Print Wizard")))
            {
                string templates = Path.Combine(printWizard.Folder, "Templates");
                Directory.CreateDirectory(templates);
                foreach (string file in Directory.GetFiles(Repo.Path("data", "PrintWizard", "Templates")))
                    File.Copy(file, Path.Combine(templates, Path.GetFileName(file)));
                Assert.True(module.Ui(() => module.Suite.GetInterface<IPrintWizard>().AddTemplate(PrintTemplate(templateId))));

                ProtocolSettings protocol = SelectProtocol(DpGram);
                module.Ui(() => protocol.GeneralProtocolSettings.PrintTemplateID = templateId);
                // The session takes a copy of the protocol's settings when the protocol is chosen.
                SelectProtocol(DpGram);
                int stored = module.Database.CurrentClient.GetSessions(ModuleId.DPOAE).Count();

                Measure(DpGram, () => module.Ui(() => ((IModuleCombined)module.Module).StartTest(Side.Right, protocol.Guid, 0)));
                module.Ui(() => module.Module.SaveToDatabase(module.Database.CurrentClient, DateTime.Now));
                Assert.Equal(stored + 1, module.Database.CurrentClient.GetSessions(ModuleId.DPOAE).Count());

                // The newest stored session follows the current one in the session list.
                module.Ui(() => module.Field<ZALNERO.Titan.SuiteControls.SessionListControl>("sessionListControl1").SelectedIndex = 1);
                Session history = module.Ui(() => DpSessionManager.Instance().SelectedSession);
                Assert.False(history.IsCurrent);
                int points = protocol.Tests[0].CommonSettings.Frequencies.Count;
                Assert.Equal(points, Lines(history.Test.Single(t => t.TestName == DpGram), EarSide.Right).Count);

                // The print wizard hands the elements its own copies of the sessions. They are made on
                // the screen's thread: text drawn on two threads at once breaks the drawing library.
                Assert.Equal(points, module.Ui(() =>
                {
                    var manager = new PrintManager();
                    manager.CurrentSessionsList = SessionConverter.ToStringArray(module.Module.Sessions);
                    using (var table = new PrintUIDPTable(manager.CurrentISessionsList))
                        return ((ZALNERO.DPOAE.DPTestUIPrint.UI.DPTable)typeof(PrintUIDPTable).GetField("table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(table)).Rows.Count;
                }));

                module.Suite.PrintToFileEnable = true;
                module.Suite.PrintFilePath = output;
                try
                {
                    module.Click("iconButtonPrint");
                    DpoaeModule.WaitFor(() => Directory.Exists(output) && Directory.GetFiles(output, "*.pdf").Any(), 60, "the PDF is written");
                    // The click runs on the screen's thread, which has closed the file once it takes the next call.
                    module.Ui(() => { });
                }
                finally
                {
                    module.Suite.PrintToFileEnable = false;
                }
                string pdf = Directory.GetFiles(output, "*.pdf").Single();
                Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 4));
                Assert.True(PrintFiles.Ink(pdf) > 0);

                module.Ui(() => module.Field<ZALNERO.Titan.SuiteControls.SessionListControl>("sessionListControl1").SelectedIndex = 0);
            }
            Directory.Delete(output, true);
        }

        /// <summary>
        /// A session the device stored with a protocol of its list: the protocol's setup and a
        /// test data per test of the protocol, which takes the measurements its test hands over.
        /// </summary>
        private sealed class DeviceSession : ZenveNo.GeneralHardware.DeviceSync.ISession
        {
            public DeviceSession(ZenveNo.GeneralHardware.DeviceSync.IProtocol protocol)
            {
                Setup = protocol.Setup;
                TestData = protocol.TestSetups.Select(t => (ITestData)new DeviceTestData(t.Id)).ToList();
            }

            public ModuleId ModuleId { get { return ModuleId.DPOAE; } }
            public Side Side { get { return Side.Right; } }
            public System.Xml.XmlElement Setup { get; private set; }
            public IList<ITestData> TestData { get; private set; }
        }

        private sealed class DeviceTestData : ITestData
        {
            public DeviceTestData(int testId)
            {
                TestId = testId;
            }

            public int TestId { get; private set; }
            public int HardwareMeasurementsCount { get; private set; }

            public void SetHardwareMeasurements(params ZenveNo.GeneralHardware.IMeasurement[] measurements)
            {
                HardwareMeasurementsCount = measurements.Length;
            }
        }

        /// <summary>
        /// The DP-I/O protocol goes to the simulated device's protocol list as the suite sends it
        /// (each test with its hardware measurements, the protocol in the setup); a session made
        /// with it is prepared for the sync: the module takes the protocol (without
        /// auto run) and hands each test's measurements to the session's test data.
        /// </summary>
        [Fact]
        public void ProtocolSentToTheDeviceComesBackWithItsSyncedSession()
        {
            ProtocolSettings dpIo = SelectProtocol(DpIo);
            IDeviceSync device = module.Hardware.GetInterface<IDeviceSync>();
            ICombinedProtocolList protocols = device.CombinedProtocolList;
            protocols.Load();
            ICombinedProtocol combined = protocols.NewCombinedProtocol(DpIo, ModuleId.None);
            ZenveNo.GeneralHardware.DeviceSync.IProtocol sent = combined.AddProtocol(ModuleId.DPOAE);
            module.Ui(() => module.Module.ModuleSync.GetProtocolSetup(DpIo, sent));
            combined.AddTest(sent.TestSetups[0], 0);
            protocols.Save();

            Assert.Equal((int)TestType.DPIO, sent.TestSetups.Single().Id);
            Assert.True(sent.TestSetups.Single().MeasurementsCount > 0);
            protocols.Load();
            Assert.True(protocols.Contains(DpIo));

            // The device's session carries the protocol as it was sent.
            var session = new DeviceSession(sent);
            module.Ui(() =>
            {
                module.Module.ModuleSync.PrepareSyncData(session);
                module.Module.ModuleSync.CurrentSide = Side.Right;
            });
            ProtocolSettings synced = module.Ui(() => LogicManager.Instance().CurrentProtocol);
            Assert.Equal(dpIo.Guid, synced.Guid);
            Assert.False(synced.Tests.Single().CommonSettings.AutoRun);
            Assert.True(session.TestData.Single().HardwareMeasurementsCount > 0);
            Assert.Equal(EarSide.Right, module.Ui(() => LogicManager.Instance().EarSide));
        }

        /// <summary>
        /// A ratio of 1.15 loaded into the advanced settings reads back as 1.15, so opening and
        /// saving the protocol setup keeps the stored F2/F1 ratio.
        /// </summary>
        [Fact]
        public void AdvancedSettingsKeepTheStoredRatio()
        {
            double ratio = module.Ui(() =>
            {
                using (var control = new AdvancedFeaturesControl())
                {
                    control.SetValues(10, 1.15, EarPressureType.Ambient, 5);
                    return control.Ratio;
                }
            });
            Assert.Equal(1.15, ratio);
        }

        /// <summary>
        /// The common settings disabled and enabled again take input again.
        /// </summary>
        [Fact]
        public void CommonSettingsEnabledAgainTakeInput()
        {
            bool enabled = module.Ui(() =>
            {
                using (var control = new CommonDPSettingsControl())
                {
                    control.Enabled = false;
                    control.Enabled = true;
                    return ((Control)typeof(CommonDPSettingsControl).GetField("tabPageStopCriteria", BindingFlags.Instance | BindingFlags.NonPublic)
                        .GetValue(control)).Enabled;
                }
            });
            Assert.True(enabled);
        }

        /// <summary>
        /// A test run in loops for 5 minutes, opened in the common settings: changing another
        /// setting keeps the 5 minutes.
        /// </summary>
        [Fact]
        public void CommonSettingsKeepTheTotalTimeOfALoopedTest()
        {
            int seconds = module.Ui(() =>
            {
                using (var control = new CommonDPSettingsControl())
                {
                    var settings = new TestSettings(TestType.DPGram);
                    settings.CommonSettings.RunInLoops = true;
                    settings.CommonSettings.MaxTestTime = 300;
                    control.SetValues(settings);
                    var probeCheck = (CheckBox)typeof(CommonDPSettingsControl).GetField("checkBoxProbeCheck", BindingFlags.Instance | BindingFlags.NonPublic)
                        .GetValue(control);
                    probeCheck.Checked = !probeCheck.Checked;
                    return settings.CommonSettings.MaxTestTime;
                }
            });
            Assert.Equal(300, seconds);
        }

        /// <summary>
        /// A DP-gram test of three frequencies stored with five minimum passes, opened in the
        /// common settings, shows three passes.
        /// </summary>
        [Fact]
        public void CommonSettingsShowNoMorePassesThanFrequencies()
        {
            decimal passes = module.Ui(() =>
            {
                using (var control = new CommonDPSettingsControl())
                {
                    var settings = new TestSettings(TestType.DPGram);
                    foreach (int hz in new[] { 1000, 2000, 4000 })
                        settings.CommonSettings.Frequencies.Add(new Frequency { Value = hz });
                    settings.CommonSettings.MinPasses = 5;
                    control.SetValues(settings);
                    return ((NumericUpDown)typeof(CommonDPSettingsControl).GetField("numericUpDownNumberOfPasses", BindingFlags.Instance | BindingFlags.NonPublic)
                        .GetValue(control)).Value;
                }
            });
            Assert.Equal(3m, passes);
        }

        /// <summary>
        /// The common settings loaded with a DP-I/O test and then with a DP-gram test offer the
        /// basic view again.
        /// </summary>
        [Fact]
        public void CommonSettingsOfferTheBasicViewAgainAfterADpIo()
        {
            bool enabled = module.Ui(() =>
            {
                using (var control = new CommonDPSettingsControl())
                {
                    control.SetValues(new TestSettings(TestType.DPIO));
                    control.SetValues(new TestSettings(TestType.DPGram));
                    return ((Control)typeof(CommonDPSettingsControl).GetField("radioButtonBasicView", BindingFlags.Instance | BindingFlags.NonPublic)
                        .GetValue(control)).Enabled;
                }
            });
            Assert.True(enabled);
        }

        /// <summary>
        /// A test point's clone is a test point with the same values.
        /// </summary>
        [Fact]
        public void TestPointCloneIsAPointWithItsValues()
        {
            var copy = (TestPoint)new TestPoint { DpFrequency = 2000, Noise = -10 }.Clone();
            Assert.Equal(2000, copy.DpFrequency);
            Assert.Equal(-10, copy.Noise);
        }
    }
}
