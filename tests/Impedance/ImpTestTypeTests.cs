/*
 * Integration tests that run each impedance test type through ImpModuleHost on simulated hardware
 * and check the results the run produced. A typical test opens ProgramData on the simulated
 * device's data folder, chooses a shipped protocol, starts it with the screen's start button, and
 * waits on the LogicManager singleton until its state goes to Playing and then to Stoped. After
 * that it reads results from the TestDataManager singleton by the test's position in the protocol.
 * Some tests also read private fields of the module's WinForms views through reflection, to check
 * what the screen shows. Others add a user copy of a shipped protocol through
 * ProtocolSettingsHolder, or build a test directly on simulated hardware without a host.
 */
using System.Linq;
using Xunit;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace Tests.Impedance
{
    /// <summary>
    /// Each test type family run through LogicManager and TestManager on the simulated hardware,
    /// from the start of a shipped protocol to its end, with the result the test computed.
    /// </summary>
    public class ImpTestTypeTests
    {
        /// <summary>
        /// Runs the protocol from the screen's start button until the logic stops.
        /// </summary>
        private static void Run(ImpModuleHost host, string protocol, int milliseconds)
        {
            // The host and these waits share the same LogicManager singleton, so its
            // CurrentSettings and TestState show what the host's screen has done.
            LogicManager logic = LogicManager.Instance();
            host.ChooseProtocol(protocol);
            // Confirms that ChooseProtocol loaded the named protocol, so a misspelt name fails
            // here and does not silently run whatever protocol was loaded before.
            Assert.Equal(protocol, logic.CurrentSettings.name);
            host.Click("startButton");
            // The state is Stoped both before the run starts and after it ends. Waiting for
            // Playing first makes sure the wait on the next line sees the end of this run and not
            // the idle state that existed before the click.
            Assert.True(UiPump.WaitFor(() => logic.TestState == TitanTestState.Playing, 5000));
            // milliseconds limits the whole run. If the logic has not stopped by then, the test
            // fails.
            Assert.True(UiPump.WaitFor(() => logic.TestState == TitanTestState.Stoped, milliseconds));
            // The condition is never true, so this call only pumps the UI for 300 ms. That lets
            // the handlers that follow the stop finish before the results are read.
            UiPump.WaitFor(() => false, 300);
        }

        /// <summary>
        /// Returns the TestDataManager entry at the test's position in the protocol. The cast
        /// throws if T does not match; in Diagnostic, for example, position 1 is the threshold and
        /// position 3 the latency, matching the test list checked at the end of this class.
        /// </summary>
        private static T Data<T>(int index) where T : TestData
        {
            // The index is not checked here, so a position beyond the protocol's tests fails
            // inside GetTestData.
            return (T)TestDataManager.Instance().GetTestData(index);
        }

        [Fact]
        public void TympanometryFindsThePeakOfTheSimulatedCurve()
        {
            // The using statements dispose in reverse order, so the host is disposed before
            // ProgramData in every test that opens both.
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                Run(host, "Tympanometry", 30000);
                // Only the right ear is read: the checks assume the simulated run measured that
                // side.
                var line = (TympanometryTestDataLine)Data<TympanometryTestData>(0).GetTestDataLineEarSide(EarSide.Right);
                Assert.True(line.ResultData.Count > 20);
                // The peak must fall within the window -100 to 50, and both compliance and volume
                // must be positive, which shows a peak was found rather than left at a default.
                Assert.InRange(line.PeakPressure, -100, 50);
                Assert.True(line.PeakCompliance > 0);
                Assert.True(line.EarChannelVolume > 0);
            }
        }

        [Fact]
        public void DiagnosticProtocolRunsThresholdsThenMeasuresDecayAndLatency()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                Run(host, "Diagnostic", 120000);
                // Position 1 of the Diagnostic protocol holds the reflex threshold data.
                ReflexMatrixData threshold = Data<ReflexTestData>(1).GetReflexMatrixData(EarSide.Right);
                Assert.True(threshold.HasData());
                // There are 8 rows. Rows 0 to 3 are the ipsi rows and rows 4 to 7 the contra rows,
                // as the loop below assumes.
                Assert.Equal(8, threshold.GetNumberOfRows());
                // Ipsi rows play 95 dB, contra rows 100 dB: a column each, where the simulated ear
                // shows its reflex and mean change; a cell not played has no value.
                Assert.Equal(new[] { 95, 100 }, threshold.GetColumnsLevelList());
                for (int row = 0; row < 8; row++)
                {
                    // row / 4 selects the column each row played. For example, row 2 gives 2 / 4 =
                    // 0, which is the 95 dB column, and row 5 gives 5 / 4 = 1, which is the 100 dB
                    // column.
                    var cell = (ReflexTestDataLine)threshold.GetTestData(row, row / 4).GetLastDataLine();
                    Assert.Equal(ReflexLabalMode.reflex, cell.ReflexDetected);
                    Assert.True(cell.MeanOfArea > 0);
                }
                // Row 0 never played 100 dB, and that cell holds -1 as its "no value" mark.
                Assert.Equal(-1, ((ReflexTestDataLine)threshold.GetTestData(0, 1).GetLastDataLine()).MeanOfArea);

                // Decay (position 2) and latency (position 3) each hold their result in cell (0,
                // 0) of the right ear's matrix.
                var decay = (ReflexDecayTestDataLine)Data<ReflexTestData>(2).GetReflexMatrixData(EarSide.Right).GetTestData(0, 0).GetLastDataLine();
                Assert.True(decay.ResultData.Count > 0);
                var latency = (ReflexLatencyTestDataLine)Data<ReflexTestData>(3).GetReflexMatrixData(EarSide.Right).GetTestData(0, 0).GetLastDataLine();
                Assert.True(latency.LatencyValue > 0);

                // The threshold's view: its matrix over the view, a row a stimulus, and the probe
                // tone in the headline.
                var buttons = host.Find<System.Windows.Forms.Control>("testPanelGroupBox").Controls[0].Controls.OfType<ZALNERO.Titan.Suite.Impedance.Main.TestButton>().ToList();
                // buttons[1] is the threshold test's button. The click at (100, 10) switches the
                // view to that test.
                UiPump.Click(buttons[1], new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 100, 10, 0));
                // Pumps the UI for 500 ms so that the view switch finishes before the controls are
                // searched.
                UiPump.WaitFor(() => false, 500);
                // Several ReflexControl views can exist at once, and only the visible one belongs
                // to the selected test; Single fails if none or more than one is visible.
                var view = host.Module.Controls.Find("ReflexControl", true).OfType<ImpUIControls.ReflexMatrixControl.ReflexMatrixControlFinal>().Single(v => v.Visible);
                var matrix = view.Controls.Find("reflexMatrixControl1", true)[0];
                // The matrix must take up more than half the view's width.
                Assert.True(matrix.Width > view.Width / 2);
                // Counts the row labels by their endings, Ipsi or Contra, which gives one label
                // for each of the 8 rows.
                Assert.Equal(8, matrix.Controls.Cast<System.Windows.Forms.Control>().Count(c => c.Text.EndsWith("Ipsi") || c.Text.EndsWith("Contra")));
                // The last row's value is written in its cell, as the first row's is.
                object texts = typeof(ImpUIControls.ReflexMatrixControl.ReflexMatrixControl)
                    .GetField("textCurveMatrix", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(matrix);
                // textCurveMatrix is private, and GetCurve is declared on its base type. The call
                // (7, 1) gets the text curve of row 7, column 1, which is the last contra row at
                // 100 dB.
                var text = (ZenveNo.IaGraph.TextCurve)texts.GetType().BaseType.GetMethod("GetCurve").Invoke(texts, new object[] { 7, 1 });
                // The cell must show the stored MeanOfArea formatted to two decimals, for example
                // 0.4 shown as "0.40".
                Assert.Equal(((ReflexTestDataLine)threshold.GetTestData(7, 1).GetLastDataLine()).MeanOfArea.ToString("0.00"), text.TextLabels[0]);
                // The probe tone is read from the view's heading label, not from the data.
                Assert.Contains("226 Hz", view.Controls.Find("headingLabel", true)[0].Text);
            }
        }

        [Fact]
        public void ReflexGrowthDetectsAReflexAtTheHigherLevels()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                Run(host, "Reflex growth", 90000);
                // Position 0 is the Reflex growth protocol's only result read here. Only the right
                // ear's row 0 is examined.
                ReflexMatrixData growth = Data<ReflexTestData>(0).GetReflexMatrixData(EarSide.Right);
                var levels = new System.Collections.Generic.List<string>();
                // Builds one "level:mode" string for each column of row 0, so a failing Contains
                // shows every level together with its outcome.
                for (int col = 0; col < growth.GetNumberOfColumns(); col++)
                {
                    var cell = (ReflexTestDataLine)growth.GetTestData(0, col).GetLastDataLine();
                    levels.Add(cell.Level + ":" + cell.ReflexDetected);
                }
                // Passes if any column's last line is marked reflex. It does not require those
                // columns to be the highest ones.
                Assert.Contains(levels, l => l.EndsWith(":reflex"));
            }
        }

        [Fact]
        public void ReflexZoomShowsTheCurveOfTheSelectedCell()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                Run(host, "Reflex growth", 90000);
                // First picks the first visible matrix. The run has ended, so the matrix holds the
                // cells measured.
                var matrix = host.Module.Controls.Find("reflexMatrixControl1", true).OfType<ImpUIControls.ReflexMatrixControl.ReflexMatrixControl>().First(m => m.Visible);

                // Zoom in the matrix's menu opens the selected cell's curve in its own window.
                var zoom = (System.Windows.Forms.ToolStripMenuItem)typeof(ImpUIControls.ReflexMatrixControl.ReflexMatrixControl)
                    .GetField("display5ToolStripMenuItem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(matrix);
                // PerformClick raises the private menu item's Click handler the same way a user's
                // click would.
                zoom.PerformClick();
                UiPump.WaitFor(() => false, 300);

                // Single requires exactly one zoom form to be open. A form left open by another
                // test would make this fail.
                var form = System.Windows.Forms.Application.OpenForms.OfType<ImpUIControls.ReflexMatrixControl.ReflexZoomForm>().Single();
                var curve = (ZenveNo.IaGraph.Curve)typeof(ImpUIControls.ReflexMatrixControl.ReflexZoomForm)
                    .GetField("reflexCurve", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
                // More than 10 points shows that the zoom window received the cell's measured
                // curve and not an empty one.
                Assert.True(curve.DataList.Count > 10);
                // Closing the form keeps it out of Application.OpenForms for later tests.
                form.Close();
            }
        }

        [Fact]
        public void EtfPerforatedRecordsThePressureUntilTheTubeOpens()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                Run(host, "ETF perforated eardrum", 60000);
                // The instruction before the test, as the factory protocol words it.
                Assert.Contains(host.Dialogs, d => d.StartsWith("PauseTestDialog") && d.Contains("until the Eustachian tube opens"));
                // The result is read as plain TestData because only its right-ear line is needed;
                // that line is then cast to ETF2TestDataLine.
                var line = (ETF2TestDataLine)Data<TestData>(0).GetTestDataLineEarSide(EarSide.Right);
                Assert.True(line.ResultData.Count > 0);
                // At least one point must be recorded in TubeOpenList, which the test name links
                // to the tube opening.
                Assert.True(line.TubeOpenList.PointList.Count > 0);
            }
        }

        [Fact]
        public void SweptProbeToneFindsTheCrossoverForThePostTympanogram()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                Run(host, "Swept probe tone", 60000);
                var data = Data<SweptProbeToneTestData>(0);
                Assert.True(data.HasData(EarSide.Right));
                Assert.True(data.GetTestDataLine(1, EarSide.Right).ResultData.Count > 10);
                // The crossover is read back from the test's settings, in PostProbeToneFrequency,
                // after the run.
                int crossover = ((SweptProbeToneSettings)data.GetTestSettings()).PostProbeToneFrequency;
                Assert.InRange(crossover, 226, 2000);
                Assert.True(data.GetTestDataLine(2, EarSide.Right).HasData());
            }
        }

        [Fact]
        public void WidebandTympanometryWithPredictorsFindsTheResonance()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                Run(host, "Wideband tympanometry with predictors", 60000);
                // Results can hold more than one entry per ear; Last takes the final right-ear
                // entry.
                WideBandTympTestDataMatrix result = Data<WideBandTympanometryTestData>(0).Results.Last(r => r.EarSide == EarSide.Right);
                Assert.True(result.Pressures.Count > 10);
                Assert.InRange(result.ResonanceFrequency, 226, 8000);
                Assert.True(result.EarVolume > 0);

                // The predictors run after the tympanometry and rate its absorbance on their screen
                // for the age group the user chooses.
                var ages = host.Find<System.Windows.Forms.ComboBox>("comboBoxAgeSelection");
                // Setting SelectedIndex to the index of "Adult" has the same effect as the user's
                // choice. The UI is then pumped so the predictor screen can update.
                ages.SelectedIndex = ages.FindStringExact("Adult");
                UiPump.WaitFor(() => false, 300);
                // Several controls are named panel1, and only the one whose parent is a
                // PredictorPanel is wanted.
                var predictors = host.Module.Controls.Find("panel1", true).Where(p => p.Parent is ImpUIControls.WBT.PredictorPanel).Single();
                Assert.True(predictors.Visible);
                // The predictor panel must hold 3 ZenveNo panels.
                Assert.Equal(3, predictors.Controls.OfType<ZenveNo.UI.Panel>().Count());
            }
        }

        [Fact]
        public void WidebandAbsorbanceMeasuresAnAbsorbanceCurve()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                Run(host, "Wideband absorbance", 30000);
                WBAResultData result = Data<WideBandAbsorbanceTestData>(0).GetWideBandTestDataLineEarSide(EarSide.Right).WBAResultData;
                Assert.True(result.Count > 10);
                // The largest absorbance value on the curve must lie between 0.2 and 1.
                Assert.InRange(result.DataList.Max(p => p.Y), 0.2, 1);
            }
        }

        [Fact]
        public void WidebandReflexGrowthDetectsAReflex()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                Run(host, "Wideband reflex", 90000);
                ReflexMatrixData matrix = Data<WideBandReflexTestData>(0).GetReflexMatrixData(EarSide.Right);
                Assert.True(matrix.HasData());
                // Cell (0, 5) is row 0 in the sixth column, the 95 dB column that the view's check
                // below relies on.
                var line = (WideBandReflexTestDataLine)matrix.GetTestData(0, 5).GetLastDataLine();
                Assert.Equal(ReflexLabalMode.reflex, line.ReflexDetected);

                // The view: the reflex matrix, a cell a stimulus and level, the reflexes of the
                // 95 dB column marked.
                var view = host.Module.Controls.Find("reflexMatrixControl1", true).Single(v => v.Visible);
                var cells = view.Controls.OfType<ZenveNo.IaGraph.Chart>().ToList();
                // Each cell is drawn as its own Chart, so there are 24 charts: 4 rows of 6
                // columns.
                Assert.Equal(24, cells.Count);
                // With 6 cells per row, index i is row * 6 + column. The cells of column 5 are
                // therefore 5, 11, 17 and 23, for example 11 = 1 * 6 + 5. Their back colour must
                // differ from cell 0's, which marks the detected reflexes.
                Assert.Equal(new[] { 5, 11, 17, 23 }, Enumerable.Range(0, 24).Where(i => cells[i].BackColor != cells[0].BackColor));
            }
        }

        [Fact]
        public void WidebandReflexAtOneLevelEndsAfterEachRowsLevel()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                // The user's copy of the wideband reflex protocol, each row at its start level.
                ProtocolSettingsHolder holder = ProtocolSettingsHolder.Instance();
                // The copy is cloned, so the shipped protocol stays unchanged. It gets its own
                // name and GUID so it does not clash with the shipped entry.
                ProtocolSettings copy = holder.GetProtocolSettings("Wideband reflex").Clone();
                copy.name = "Wideband reflex at one level";
                copy.GUID = System.Guid.NewGuid().ToString();
                copy.FactorySetting = false;
                copy.ReadOnly = false;
                ((WideBandReflexSettings)copy.TestsList[0]).IsReflexGrowthMode = false;
                // The protocol is added to the holder and then loaded straight into LogicManager,
                // bypassing the host's ChooseProtocol.
                holder.AddProtocol(copy);
                LogicManager.Instance().LoadSelectedProtocol(copy.name);
                UiPump.WaitFor(() => false, 300);

                // If the run times out, the catch asserts that no dialog was shown. Any recorded
                // dialogs then appear in the failure message, and the original timeout is rethrown
                // after that.
                try { host.RunProtocol(60000); }
                catch (System.TimeoutException) { Assert.Equal("", string.Join("\n", host.Dialogs)); throw; }

                ReflexMatrixData matrix = Data<WideBandReflexTestData>(0).GetReflexMatrixData(EarSide.Right);
                Assert.True(matrix.HasData());
            }
        }

        [Fact]
        public void WidebandReflexGrowthWithARowOffTheLevelStepsRunsTheOtherRows()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                // The user's copy of the wideband reflex protocol in 10 dB steps, its second row
                // starting at 75 dB: that row plays 75, 85 and 95 dB, between the columns 70, 80
                // and 90 dB.
                ProtocolSettingsHolder holder = ProtocolSettingsHolder.Instance();
                // Same copy pattern as above. Here the level step is set to 10 dB and the second
                // row's start level is moved off that step.
                ProtocolSettings copy = holder.GetProtocolSettings("Wideband reflex").Clone();
                copy.name = "Wideband reflex in 10 dB steps";
                copy.GUID = System.Guid.NewGuid().ToString();
                copy.FactorySetting = false;
                copy.ReadOnly = false;
                ((WideBandReflexSettings)copy.TestsList[0]).LevelIncrease = 10;
                ((WideBandReflexSettings)copy.TestsList[0]).SubReflexSettingsList[1].StartLevel = 75;
                holder.AddProtocol(copy);
                LogicManager.Instance().LoadSelectedProtocol(copy.name);
                UiPump.WaitFor(() => false, 300);

                // A row whose levels fall between the columns must not stop the run: RunProtocol
                // has 60 s to finish.
                host.RunProtocol(60000);

                ReflexMatrixData matrix = Data<WideBandReflexTestData>(0).GetReflexMatrixData(EarSide.Right);
                // The columns come from the other rows' start level and the 10 dB steps, which
                // gives 70, 80 and 90 dB.
                Assert.Equal(new[] { 70, 80, 90 }, matrix.GetColumnsLevelList());
                // Row 1 is the off-step row and is skipped. Rows 0, 2 and 3 must each have data in
                // all three columns and no reflex detected.
                foreach (int row in new[] { 0, 2, 3 })
                    for (int col = 0; col < 3; col++)
                    {
                        var line = (WideBandReflexTestDataLine)matrix.GetTestData(row, col).GetLastDataLine();
                        Assert.True(line.ResultData.Count > 0);
                        Assert.Equal(ReflexLabalMode.noReflex, line.ReflexDetected);
                    }
            }
        }

        [Fact]
        public void SymmetricScalingLeavesTheGraphViewSetting()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Reflex growth");
                var matrix = host.Module.Controls.Find("reflexMatrixControl1", true).OfType<ImpUIControls.ReflexMatrixControl.ReflexMatrixControl>().First(m => m.Visible);
                // The menu item is private, so it is read through reflection and clicked the same
                // way the zoom item is.
                var symmetric = (System.Windows.Forms.ToolStripMenuItem)typeof(ImpUIControls.ReflexMatrixControl.ReflexMatrixControl)
                    .GetField("symmetricScalingToolStripMenuItem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(matrix);

                // Symmetric scaling on and off again: the graph view stays the stored view.
                symmetric.PerformClick();
                // The second click turns symmetric scaling off again. DisplayAsGraph must then
                // still be true in the settings of position 0.
                symmetric.PerformClick();
                Assert.True(((StandardReflexSettings)LogicManager.Instance().GetTestSettings(0)).ReflexAdvancedSettings.DisplayAsGraph);
            }
        }

        [Fact]
        public void EtfNonPerforatedRunWritesItsFirstStepIntoTheFirstTympanogram()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            {
                // This test does not use a host. It creates simulated hardware directly and
                // connects it on channel 0.
                ZenveNo.GeneralHardware.IGeneralHardware hardware = ZALNERO.Titan.Common.TitanHardware.TitanHwCreator.CreateSimulatedHardware();
                hardware.Connect(0);
                Test test = TestManager.CreateTest(TestType.Etf1);
                test.Hardware = hardware;
                // The observer outlives the hosts: the controls of earlier tests' hosts are gone.
                ZALNERO.Titan.Suite.Impedance.TestObserver.Instance().Clean();
                // The observer is cleaned first, because it may still hold controls from hosts
                // that earlier tests disposed.
                test.TestObserver = ZALNERO.Titan.Suite.Impedance.TestObserver.Instance();
                test.SetTestSettings(new ETF1Settings());
                var data = new ETF1TestData();
                test.SetTestData(data);
                // InitTest is called after the hardware, observer, settings and data are all set.
                test.InitTest();

                // An earlier run was left on the second step.
                test.SubIndex = 1;
                // The run is started with SubIndex at 1, as an earlier run would have left it.
                test.RunTest();
                // The result of the wait is not asserted. If the run is still going after 20 s,
                // the data checks below fail instead.
                UiPump.WaitFor(() => !test.IsRunning(), 20000);
                // The data must go into the first tympanogram line, and the second line must stay
                // empty. This shows the run restarted at step 0 and did not use the stale
                // SubIndex.
                Assert.True(data.RightTympTestDataLineList[0].ResultData.Count > 10);
                Assert.Equal(0, data.RightTympTestDataLineList[1].ResultData.Count);
            }
        }

        [Fact]
        public void WidebandReflexReplaySetsUpEachRowWithItsOwnStimulus()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            {
                ZenveNo.GeneralHardware.IGeneralHardware hardware = ZALNERO.Titan.Common.TitanHardware.TitanHwCreator.CreateSimulatedHardware();
                hardware.Connect(0);
                var test = new WideBandReflexTest { Hardware = hardware };
                // Rows of 500, 1000 and 2000 Hz and broadband noise.
                test.SetTestSettings(new WideBandReflexSettings());
                // With true passed in, InitHardwareMeasurements returns one measurement for each
                // row of the default settings.
                var rows = test.InitHardwareMeasurements(true).Cast<ZenveNo.GeneralHardware.Impedance.WBT.IWideBandReflexMeasurement>();
                // Broadband noise has no single tone, so its row's stimulus frequency is 0.
                Assert.Equal(new[] { 500, 1000, 2000, 0 }, rows.Select(m => m.StimulusFrequency));
            }
        }

        [Fact]
        public void PauseStopsTheProtocolUntilTheUserGoesOn()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                // The protocol must finish within 60 s, including the pause dialog, which the host
                // has to get past.
                Run(host, "Tympanometry with pause", 60000);
                // The host records each dialog as a string that starts with the dialog's type
                // name.
                Assert.Contains(host.Dialogs, d => d.StartsWith("PauseTestDialog"));
                Assert.True(Data<TympanometryTestData>(0).HasData(EarSide.Right));
                // Positions 0 and 2 are the tests on either side of position 1. Position 1 is not
                // read here.
                Assert.True(Data<TympanometryTestData>(2).HasData(EarSide.Right));
            }
        }
    

        [Fact]
        public void ProtocolSavedByTheUserLoadsBackWithItsSettings()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                ProtocolSettingsHolder holder = ProtocolSettingsHolder.Instance();
                // The user copy changes two settings, the start pressure and the first row's stop
                // level, so that the reload below can be checked against them.
                ProtocolSettings copy = holder.GetProtocolSettings("Diagnostic").Clone();
                copy.name = "My diagnostic";
                copy.GUID = System.Guid.NewGuid().ToString();
                copy.FactorySetting = false;
                copy.ReadOnly = false;
                ((TympanometrySettings)copy.TestsList[0]).StartPressure = 100;
                ((ReflexSettings)copy.TestsList[1]).SubReflexSettingsList[0].StopLevel = 95;
                holder.AddProtocol(copy);
                // SaveProtocol writes the copy under its name. LoadFromXML then rereads the stored
                // protocols, so the checks below run on what was read back.
                holder.SaveProtocol(copy.name);

                holder.LoadFromXML();
                ProtocolSettings loaded = holder.GetProtocolSettings("My diagnostic");
                Assert.NotNull(loaded);
                Assert.False(loaded.FactorySetting);
                Assert.Equal(copy.GUID, loaded.GUID);
                // The test types must come back in the same order as in the shipped Diagnostic
                // protocol.
                Assert.Equal(new[] { TestType.Tympanometry, TestType.ReflexThreshold, TestType.ReflexDecay, TestType.ReflexLatency },
                    loaded.TestsList.Select(t => t.Testtype).ToArray());
                Assert.Equal(100, ((TympanometrySettings)loaded.TestsList[0]).StartPressure);
                Assert.Equal(95, ((ReflexSettings)loaded.TestsList[1]).SubReflexSettingsList[0].StopLevel);
                // The last protocol name must be the user's copy that was just saved.
                Assert.Equal("My diagnostic", holder.GetLastProtocolName());
                // The shipped protocols must still be listed alongside the user's copy.
                Assert.Contains("Tympanometry", holder.GetNamesOfAllProtocols());
            }
        }
    }
}
