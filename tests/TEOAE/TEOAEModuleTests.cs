using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.Titan.SuiteControls;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;


namespace Tests.TEOAE
{
    /// <summary>
    /// The TEOAE module's jobs from its tab, on simulated hardware: the simulation's first test
    /// finds an emission, its next one none, and so on.
    /// </summary>
    public class TEOAEModuleTests
    {
        private const int TestTime = 30000;

        internal static void SelectProtocol(TeoaeHost host, string name)
        {
            ComboBox combo = host.Find<ComboBox>("comboBoxProtocols");
            int index = host.TestManager.SettingHolderObj.GetVisibleProtocols().FindIndex(p => p.Name == name);
            combo.SelectedIndex = index;
            Assert.Equal(name, host.TestManager.SettingHolderObj.CurrentProtocol.Name);
        }

        /// <summary>
        /// The tests of the session run for the given seconds: the simulation judges its bands on
        /// its own, so it is not let stop a test early.
        /// </summary>
        internal static void Timed(TeoaeHost host, int seconds)
        {
            foreach (TETest test in host.TestManager.DataManagerObj.CurrentSession.Tests)
            {
                test.Settings.TestDuration = seconds;
                test.Settings.DurationAsSeconds = true;
                test.Settings.EnableStopCriteria = false;
            }
        }

        private static TestButton[] TestButtons(TeoaeHost host)
        {
            return host.Find<Control>("scrollPanelTests").Controls.OfType<TestButton>().ToArray();
        }

        internal static void Start(TeoaeHost host)
        {
            host.Find<Button>("startButton1").PerformClick();
            Assert.Equal(TestStatus.Running, host.TestManager.TestStatus);
        }

        internal static void WaitForEnd(TeoaeHost host)
        {
            Assert.True(UiPump.WaitFor(() => host.TestManager.TestStatus == TestStatus.Stopped
                && host.Find<ComboBox>("comboBoxProtocols").Enabled, TestTime), "the test ends");
            UiPump.Pump(300);
        }

        [Fact]
        public void ScreeningPassesOnAnEmissionAndRefersWithoutOne()
        {
            using (var host = new TeoaeHost(tabLater: true))
            {
                // The tab opens ready to start, with the bands of its test.
                Assert.True(host.Find<Button>("startButton1").Enabled);
                Assert.Equal(host.TestManager.DataManagerObj.CurrentSession.Tests[0].Settings.TestLineData.Count,
                    All(host.Find<Control>("bandSummaryTable1")).OfType<ZALNERO.TEOAE.UI.TETestUI.BandSummaryItem>().Count());
                SelectProtocol(host, "Screening");
                Timed(host, 8);
                Start(host);
                WaitForEnd(host);

                TETest test = host.TestManager.DataManagerObj.CurrentSession.Tests[0];
                Assert.Equal(ScreenerStatus.Pass, test.GetScreenerResult(EarSide.Right));
                // The response view shows the result as soon as the test ends.
                var bars = host.Find<ZALNERO.TEOAE.TECommonTestUI.EchoFFTBarView>("echoFFTBarViewRight");
                Assert.Equal(ScreenerStatus.Pass, bars.ScreenerStatus);
                using (var picture = new System.Drawing.Bitmap(bars.Width, bars.Height))
                {
                    bars.DrawToBitmap(picture, new System.Drawing.Rectangle(0, 0, bars.Width, bars.Height));
                    Assert.Contains(Enumerable.Range(0, picture.Width * picture.Height / 4), i => picture.GetPixel(i % picture.Width, i / picture.Width).ToArgb() == System.Drawing.Color.LimeGreen.ToArgb());
                }
                Assert.True(TestButtons(host)[0].HasDataChecked);
                Assert.True(host.Find<Button>("iconButtonSave").Enabled);

                // The same ear again, now without an emission: the data is overwritten after asking.
                UiPump.AnswerMessageBox("OK");
                Start(host);
                WaitForEnd(host);
                Assert.Equal(ScreenerStatus.Refer, test.GetScreenerResult(EarSide.Right));
                Assert.Equal(0, Enumerable.Range(0, test.GetCalcLinesCount(EarSide.Right))
                    .Count(i => test.GetLineResult(i, EarSide.Right) == ScreenerStatus.Pass));
            }
        }

        /// <summary>
        /// The tab left and opened again at once, before the module's packet worker has ended: a
        /// screening still takes the emission and passes.
        /// </summary>
        [Fact]
        public void ScreeningPassesAfterTheTabIsLeftAndOpenedAgainAtOnce()
        {
            using (var host = new TeoaeHost())
            {
                IModule module = (IModule)((Control)host.Module).Tag;
                Assert.True(module.RequestDeactivate());
                module.Activate();
                UiPump.Pump(300);
                SelectProtocol(host, "Screening");
                Timed(host, 8);
                Start(host);
                WaitForEnd(host);
                Assert.Equal(ScreenerStatus.Pass, host.TestManager.DataManagerObj.CurrentSession.Tests[0].GetScreenerResult(EarSide.Right));
            }
        }

        /// <summary>
        /// Five screenings in a row, the ears alternating and the same ear repeated, each stopped
        /// by its own band criteria: the simulation's ears with and without an emission pass and
        /// refer in turn. A protocol change then saves the session and the box names the new
        /// protocol.
        /// </summary>
        [Fact]
        public void ScreeningsInARowAreEachJudgedByTheirOwnBands()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "Screening");
                TETest test = host.TestManager.DataManagerObj.CurrentSession.Tests[0];
                test.Settings.TestDuration = 5;
                Assert.True(test.Settings.EnableStopCriteria);
                EarSide[] ears = { EarSide.Right, EarSide.Left, EarSide.Right, EarSide.Right, EarSide.Left };
                for (int i = 0; i < ears.Length; i++)
                {
                    if (host.TestManager.EarSide != ears[i])
                    {
                        UiPump.Click(host.Find<Control>("roundButtonEar"));
                        UiPump.Pump(100);
                    }
                    if (test.HasData(ears[i]))
                    {
                        UiPump.AnswerMessageBox("OK");
                    }
                    Start(host);
                    WaitForEnd(host);
                    Assert.Equal(i % 2 == 0 ? ScreenerStatus.Pass : ScreenerStatus.Refer, test.GetScreenerResult(ears[i]));
                }

                UiPump.AnswerMessageBox("Yes");
                SelectProtocol(host, "Diagnostic");
                Assert.Equal("Diagnostic", host.Find<ComboBox>("comboBoxProtocols").Text);
            }
        }

        /// <summary>
        /// The test checks the probe fit; it runs on the ear chosen with the
        /// ear button, at the middle-ear pressure the suite holds, with the rejection level set
        /// on the screen, and the shoulder-box button starts it.
        /// </summary>
        [Fact]
        public void ProbeEarPressureRejectionAndShoulderBoxButtonGoToTheTest()
        {
            using (var host = new TeoaeHost(prepare: h =>
            {
                h.TestManager.SettingHolderObj.UserGuideData.showGuidance = false;
                h.Suite.Pressure = -45;
            }))
            {
                SelectProtocol(host, "Diagnostic");
                Timed(host, 3);
                Assert.Contains("-45", host.Find<RadioButton>("radioButtonPeakPressure").Text);

                UiPump.Click(host.Find<Control>("roundButtonEar"));
                UiPump.Pump(100);
                Assert.Equal(EarSide.Left, host.TestManager.EarSide);

                host.Find<RadioButton>("radioButtonPeakPressure").PerformClick();
                TETest test = host.TestManager.DataManagerObj.CurrentSession.Tests[0];
                Assert.False(test.Settings.MeasureAtAmbPressure);

                CheckBox off = host.Find<CheckBox>("checkBoxRLOff");
                Assert.True(off.Checked);
                UiPump.Click(off);
                ZenveNo.UI.VUSlider slider = host.Find<ZenveNo.UI.VUSlider>("vuSliderRejectionLevel");
                Assert.True(slider.Enabled);
                slider.Value = 40;
                Assert.Equal(40, test.Settings.MaxNoiseLevel);
                Assert.False(test.Settings.NoiseRejectionOff);

                var button = host.Hardware.GetInterface<ZenveNo.GeneralHardware.Impedance.IShoulderBoxButton>();
                button.GetType().GetMethod("Event_ShoulderBoxButtonPushed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(button, new object[] { (ushort)0, null, null, 0 });
                Assert.True(UiPump.WaitFor(() => host.TestManager.TestStatus == TestStatus.Running, TestTime), "the button starts the test");
                WaitForEnd(host);

                Assert.True(test.HasData(EarSide.Left));
                Assert.False(test.HasData(EarSide.Right));
                Assert.Equal(-45, test.LeftNeutralPressure);
                Assert.Equal(-45, test.LeftRunningData.pressure);
                // The probe check of the test: the stimulus spectrum matched the probe's.
                Assert.Equal(98, test.LeftProbeCheckCorrelation);
                Assert.NotEmpty(test.LeftProbeData);
            }
        }

        private static T Child<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Temporary settings make a starred copy of the protocol with the change; a protocol
        /// copied in the protocol setup is kept in the user settings; a hidden protocol leaves
        /// the list; the general setup's default ear goes to the suite.
        /// </summary>
        [Fact]
        public void TemporarySettingsProtocolSetupShowHideAndGeneralSetup()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "Diagnostic");
                ComboBox protocols = host.Find<ComboBox>("comboBoxProtocols");

                bool okEnabled = false;
                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.SettingsDialog>(dialog =>
                {
                    Child<ZenveNo.UI.Slider>(dialog, "sliderStimulusLevel").Value = 75;
                    Button ok = Child<Button>(dialog, "buttonOK");
                    okEnabled = ok.Enabled;
                    ok.PerformClick();
                });
                UiPump.Click(host.Find<Control>("iconButtonTempSetup"));
                Assert.True(okEnabled, "a change enables OK");
                ProtocolSettings temporary = host.TestManager.SettingHolderObj.CurrentProtocol;
                Assert.True(temporary.Temporary);
                Assert.Equal("Diagnostic*", temporary.Name);
                Assert.Equal(75, temporary.Tests[0].StimulusLevel);
                Assert.Equal("Diagnostic*", protocols.Text);

                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.ProtocolSetupDialog>(dialog =>
                {
                    UiPump.AnswerMessageBox("Yes");
                    Child<Button>(dialog, "newButton").PerformClick();
                    Child<Button>(dialog, "buttonOk").PerformClick();
                });
                host.MenuItem("Menu", "Setup", "Protocol setup").PerformClick();
                Assert.Contains(host.TestManager.SettingHolderObj.GetVisibleProtocols(), p => p.Name.StartsWith("Diagnostic") && p.Name.Length > "Diagnostic*".Length);
                string user = File.ReadAllText(Path.Combine(TeoaeHost.SettingsPath, "TEOAE", TEConstants.TEUserName));
                Assert.Contains("<NAME>Diagnostic", user);

                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.ShowHideProtocolsDialog>(dialog =>
                {
                    ListView list = Child<ListView>(dialog, "protocolView");
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == "Screening").Checked = false;
                    Child<Button>(dialog, "okButton").PerformClick();
                });
                host.MenuItem("Menu", "Setup", "Show hide protocols").PerformClick();
                Assert.DoesNotContain("Screening", protocols.Items.Cast<string>());
                Assert.Contains("Diagnostic", protocols.Items.Cast<string>());

                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.GeneralSetup>(dialog =>
                {
                    Child<RadioButton>(dialog, "radioButtonLeft").Checked = true;
                    Child<Button>(dialog, "buttonOK").PerformClick();
                });
                host.MenuItem("Menu", "Setup", "General setup").PerformClick();
                Assert.Equal(EarSide.Left, host.Suite.DefaultEarSide);
                Assert.Equal(EarSide.Left, host.TestManager.SettingHolderObj.GeneralSettings.DefaultEarside);
            }
        }

        /// <summary>
        /// A test time of 30 minutes stands on the settings' slider as 30 minutes, not as
        /// unlimited.
        /// </summary>
        [Fact]
        public void ThirtyMinutesOfTestTimeShowInTheSettingsAsThirtyMinutes()
        {
            using (var host = new TeoaeHost())
            {
                TestSettings test = host.TestManager.DataManagerObj.CurrentSession.ProtocolSettings.Tests[0];
                test.DurationAsSeconds = true;
                test.TestDuration = 30 * 60;
                int position = 0;
                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.SettingsDialog>(dialog =>
                {
                    position = Child<ZenveNo.UI.Slider>(dialog, "sliderMaxDurationTime").Value;
                    Child<Button>(dialog, "buttonCancel").PerformClick();
                });
                UiPump.Click(host.Find<Control>("iconButtonTempSetup"));
                Assert.Equal(148, position); // 2 to 30 minutes are 120 to 148; 149 is unlimited
            }
        }

        /// <summary>
        /// Another protocol chosen in the protocol setup and the dialog cancelled: the main
        /// screen's box, its tests and the session are all that protocol.
        /// </summary>
        [Fact]
        public void AfterProtocolSetupTheBoxAndTheLoadedProtocolAgree()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "Screening");
                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.ProtocolSetupDialog>(dialog =>
                {
                    ComboBox chosen = Child<ComboBox>(dialog, "selectedProtocolComboBox");
                    chosen.SelectedIndex = chosen.Items.IndexOf("Diagnostic");
                    Child<Button>(dialog, "buttonCancel").PerformClick();
                });
                host.MenuItem("Menu", "Setup", "Protocol setup").PerformClick();

                ComboBox protocols = host.Find<ComboBox>("comboBoxProtocols");
                Assert.True(UiPump.WaitFor(() => host.TestManager.SettingHolderObj.CurrentProtocol.Name == protocols.Text
                    && host.TestManager.DataManagerObj.CurrentSession.ProtocolSettings.Name == protocols.Text, 5000),
                    protocols.Text + " is shown, " + host.TestManager.SettingHolderObj.CurrentProtocol.Name + " is loaded");
                Assert.Equal("Diagnostic", protocols.Text);
                Assert.Equal(host.TestManager.SettingHolderObj.CurrentProtocol.Tests.Select(t => t.Name), TestButtons(host).Select(b => b.Text));
            }
        }

        /// <summary>
        /// A protocol edited in the protocol setup, then New with the edit discarded and a copy
        /// asked for: the copy is made of the stored protocol.
        /// </summary>
        [Fact]
        public void NewAfterADiscardedEditCopiesTheStoredProtocol()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "Diagnostic");
                string copy = null;
                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.ProtocolSetupDialog>(dialog =>
                {
                    UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.SettingsDialog>(settings =>
                    {
                        Child<ZenveNo.UI.Slider>(settings, "sliderStimulusLevel").Value = 75;
                        Child<Button>(settings, "buttonOK").PerformClick();
                    });
                    Child<Button>(dialog, "settingsButton").PerformClick();
                    foreach (string answer in new[] { "OK", "Yes" })
                        UiPump.WhenShown(f => f.GetType().Name.Contains("MessageBox") && f.Controls.OfType<Button>().Any(b => b.Text.Replace("&", "") == answer),
                            f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == answer).PerformClick());
                    try
                    {
                        Child<Button>(dialog, "newButton").PerformClick();
                        copy = Child<ComboBox>(dialog, "selectedProtocolComboBox").Text;
                    }
                    catch (NullReferenceException)
                    {
                    }
                    dialog.DialogResult = DialogResult.Cancel;
                });
                host.MenuItem("Menu", "Setup", "Protocol setup").PerformClick();
                Assert.Equal("Diagnostic (copy)", copy);
            }
        }

        /// <summary>
        /// A test of a user protocol moved up in the protocol setup, and nothing else changed: OK
        /// stores the protocol with its tests in the new order.
        /// </summary>
        [Fact]
        public void ATestMovedUpInTheProtocolSetupIsStoredInItsNewPlace()
        {
            using (var host = new TeoaeHost())
            {
                ProtocolSettings mine = AddUserProtocol(host);
                Assert.Equal(new[] { "Screening", "Diagnostic" }, mine.Tests.Select(t => t.Name));

                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.ProtocolSetupDialog>(dialog =>
                {
                    ComboBox chosen = Child<ComboBox>(dialog, "selectedProtocolComboBox");
                    chosen.SelectedIndex = chosen.Items.IndexOf("Mine");
                    Child<ListView>(dialog, "selectedListView").Items[1].Selected = true;
                    Child<Button>(dialog, "upButton").PerformClick();
                    PressOk(dialog);
                });
                host.MenuItem("Menu", "Setup", "Protocol setup").PerformClick();
                Assert.Equal(new[] { "Diagnostic", "Screening" }, host.TestManager.SettingHolderObj.GetFirstProtocol("Mine").Tests.Select(t => t.Name));
            }
        }

        /// <summary>
        /// A user protocol exported read-only, then a test moved up and OK: the file is read-only,
        /// the stored protocol stays editable.
        /// </summary>
        [Fact]
        public void AProtocolExportedReadOnlyIsStoredEditable()
        {
            using (var host = new TeoaeHost())
            {
                AddUserProtocol(host).isReadOnly = false;
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".teprotocol");

                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.ProtocolSetupDialog>(dialog =>
                {
                    ComboBox chosen = Child<ComboBox>(dialog, "selectedProtocolComboBox");
                    chosen.SelectedIndex = chosen.Items.IndexOf("Mine");
                    UiPump.AnswerMessageBox("Yes");
                    UiPump.AnswerFileDialog(file);
                    Child<Button>(dialog, "exportButton").PerformClick();
                    Child<ListView>(dialog, "selectedListView").Items[1].Selected = true;
                    Child<Button>(dialog, "upButton").PerformClick();
                    PressOk(dialog);
                });
                host.MenuItem("Menu", "Setup", "Protocol setup").PerformClick();
                Assert.Contains("<ReadOnly>true</ReadOnly>", File.ReadAllText(file));
                Assert.False(host.TestManager.SettingHolderObj.GetFirstProtocol("Mine").isReadOnly);
                File.Delete(file);
            }
        }

        /// <summary>
        /// A protocol exported into a folder that does not exist: the failure is shown and the
        /// protocol setup goes on.
        /// </summary>
        [Fact]
        public void AnExportThatCannotBeWrittenIsReported()
        {
            using (var host = new TeoaeHost())
            {
                AddUserProtocol(host);
                Exception thrown = null;
                bool reported = false;
                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.ProtocolSetupDialog>(dialog =>
                {
                    ComboBox chosen = Child<ComboBox>(dialog, "selectedProtocolComboBox");
                    chosen.SelectedIndex = chosen.Items.IndexOf("Mine");
                    UiPump.AnswerMessageBox("No");
                    UiPump.AnswerFileDialog(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Mine.teprotocol"));
                    UiPump.WhenShown(f => f.GetType().Name.Contains("MessageBox") && f.Controls.OfType<Button>().Any(b => b.Text.Replace("&", "") == "OK"), f =>
                    {
                        reported = true;
                        f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "OK").PerformClick();
                    });
                    try
                    {
                        Child<Button>(dialog, "exportButton").PerformClick();
                    }
                    catch (Exception e)
                    {
                        thrown = e;
                    }
                    dialog.DialogResult = DialogResult.Cancel;
                });
                host.MenuItem("Menu", "Setup", "Protocol setup").PerformClick();
                Assert.Null(thrown);
                Assert.True(reported);
            }
        }

        /// <summary>
        /// A test of a user protocol removed in the protocol setup, then a test's settings opened
        /// and cancelled: OK stores the protocol without the removed test.
        /// </summary>
        [Fact]
        public void ARemovedTestStaysRemovedAfterTheSettingsAreCancelled()
        {
            using (var host = new TeoaeHost())
            {
                AddUserProtocol(host);

                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.ProtocolSetupDialog>(dialog =>
                {
                    ComboBox chosen = Child<ComboBox>(dialog, "selectedProtocolComboBox");
                    chosen.SelectedIndex = chosen.Items.IndexOf("Mine");
                    ListView tests = Child<ListView>(dialog, "selectedListView");
                    tests.Items[1].Selected = true;
                    Child<Button>(dialog, "removeTestButton").PerformClick();
                    tests.Items[0].Selected = true;
                    UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.SettingsDialog>(settings => Child<Button>(settings, "buttonCancel").PerformClick());
                    Child<Button>(dialog, "settingsButton").PerformClick();
                    PressOk(dialog);
                });
                host.MenuItem("Menu", "Setup", "Protocol setup").PerformClick();
                Assert.Equal(new[] { "Screening" }, host.TestManager.SettingHolderObj.GetFirstProtocol("Mine").Tests.Select(t => t.Name));
            }
        }

        /// <summary>
        /// A new copy of a protocol made in the protocol setup, a test's settings changed and
        /// cancelled, then OK: the copy is stored without the cancelled change.
        /// </summary>
        [Fact]
        public void ACancelledSettingsChangeOfANewProtocolIsNotStored()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "Diagnostic");
                int level = host.TestManager.SettingHolderObj.GetFirstProtocol("Diagnostic").Tests[0].StimulusLevel;
                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.ProtocolSetupDialog>(dialog =>
                {
                    UiPump.AnswerMessageBox("Yes");
                    Child<Button>(dialog, "newButton").PerformClick();
                    UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.SettingsDialog>(settings =>
                    {
                        Child<ZenveNo.UI.Slider>(settings, "sliderStimulusLevel").Value = level - 5;
                        Child<Button>(settings, "buttonCancel").PerformClick();
                    });
                    Child<Button>(dialog, "settingsButton").PerformClick();
                    PressOk(dialog);
                });
                host.MenuItem("Menu", "Setup", "Protocol setup").PerformClick();
                Assert.Equal(level, host.TestManager.SettingHolderObj.GetFirstProtocol("Diagnostic (copy)").Tests[0].StimulusLevel);
            }
        }

        /// <summary>
        /// A new empty protocol in the protocol setup and the test type list left without a
        /// selection: Add adds no test and throws nothing.
        /// </summary>
        [Fact]
        public void AddWithNoTestTypeSelectedAddsNothingToANewProtocol()
        {
            using (var host = new TeoaeHost())
            {
                Exception thrown = null;
                int tests = -1;
                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.ProtocolSetupDialog>(dialog =>
                {
                    UiPump.AnswerMessageBox("No");
                    Child<Button>(dialog, "newButton").PerformClick();
                    Child<ListView>(dialog, "testSelectionListView").Items[0].Selected = false;
                    try
                    {
                        Child<Button>(dialog, "addButton").PerformClick();
                    }
                    catch (Exception e)
                    {
                        thrown = e;
                    }
                    tests = Child<ListView>(dialog, "selectedListView").Items.Count;
                    dialog.DialogResult = DialogResult.Cancel;
                });
                host.MenuItem("Menu", "Setup", "Protocol setup").PerformClick();
                Assert.Null(thrown);
                Assert.Equal(0, tests);
            }
        }

        /// <summary>
        /// A copy of the factory protocol "Screening and Diagnostic" (Screening, Diagnostic), stored
        /// as the user protocol "Mine".
        /// </summary>
        private static ProtocolSettings AddUserProtocol(TeoaeHost host)
        {
            ProtocolSettings mine = host.TestManager.SettingHolderObj.GetFirstProtocol("Screening and Diagnostic").Copy;
            mine.GUID = Guid.NewGuid().ToString();
            mine.Name = "Mine";
            host.TestManager.SettingHolderObj.AddProtocol(mine);
            return mine;
        }

        /// <summary>
        /// OK in the protocol setup; a setup that OK does not close is cancelled.
        /// </summary>
        private static void PressOk(Form dialog)
        {
            Child<Button>(dialog, "buttonOk").PerformClick();
            if (dialog.DialogResult != DialogResult.OK)
            {
                dialog.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Tests ticked to run before any test was started are taken into the queue.
        /// </summary>
        [Fact]
        public void TestsTickedBeforeAnyStartAreQueued()
        {
            using (var host = new TeoaeHost())
            {
                // The test manager outlives the hosts: it is put back to a start with no test run.
                typeof(TestManager).GetField("testsToRunIndex", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .SetValue(host.TestManager, -1);
                host.TestManager.UpdateTestsToRun(1, true);
                host.TestManager.UpdateTestsToRun(0, true);
                Assert.True(host.TestManager.HasMoreTestsToRun());
            }
        }

        /// <summary>
        /// The norm data set of the module's NormData folder shows in the response view for the
        /// client's category (a newborn here), the setup dialog keeps the chosen set, and the
        /// set and its limits are left for printing in the common data folder.
        /// </summary>
        [Fact]
        public void NormDataForTheClientsCategoryShowsAndIsHandedToPrinting()
        {
            using (var host = new TeoaeHost(prepare: h =>
            {
                h.TestManager.SettingHolderObj.UserGuideData.showGuidance = false;
                var client = (ZALNERO.Database.StandaloneDatabaseInterface.Client)h.Database.CurrentClient;
                client.BirthDate = DateTime.Now.AddDays(-30);
                client.Gender = ZenveNo.DatabaseInterface.Gender.Female;
                client.Save();
            }))
            {
                Assert.Equal(NormCategory.Newborn, host.TestManager.SettingHolderObj.GeneralSettings.NormCategory);
                Assert.Equal(NormCategory.Newborn, host.Find<ZALNERO.TEOAE.TECommonTestUI.EchoFFTBarView>("echoFFTBarViewRight").NormCategory);

                ITENormDataCollection normData = host.TestManager.GetNormData("");
                Assert.Equal("TEOAE norm data", normData.ToString());
                Assert.Equal(new[] { 1000, 1500, 2000, 3000, 4000 }, normData.GetItems(NormCategory.Newborn).Select(l => l.CF));

                string shown = null;
                UiPump.WhenShown<ZALNERO.TEOAE.TESettingsUI.NormDataSetupDialog>(dialog =>
                {
                    ListView lines = Child<ListView>(dialog, "listViewLines");
                    shown = lines.Items[0].SubItems[0].Text + "/" + lines.Items[0].SubItems[1].Text;
                    Child<Button>(dialog, "buttonOk").PerformClick();
                });
                host.MenuItem("Menu", "Setup", "Norm data setup").PerformClick();
                Assert.Equal("1000/12", shown);
                Assert.Same(normData, host.TestManager.GetNormData(""));

                // Printing takes the set and the limits from the common data folder.
                host.TestManager.CreatePrintNormDataSettings();
                string common = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evrovex", "Common", "TEOAENormData");
                TENormDataCollection printSet = TENormDataCollection.Load(Path.Combine(common, "CurrentPrintSet.xml"), Path.Combine(common, "NormData.xsd"));
                Assert.Equal(normData.Guid, printSet.Guid);
                string settings = File.ReadAllText(Path.Combine(common, "NormDataSettings.xml"));
                Assert.Contains("<Category>Newborn</Category>", settings);
                Assert.Contains("<Lower>_5Perc</Lower>", settings);
            }
        }

        private static string[] GuidanceTexts(Form dialog)
        {
            return dialog.Controls.OfType<ZenveNo.UI.Label>().Select(l => l.Text).ToArray();
        }

        /// <summary>
        /// The guide button brings up the user guide with the entries the setup changed.
        /// </summary>
        [Fact]
        public void UserGuideShowsOnTheButtonAsSetUp()
        {
            using (var host = new TeoaeHost())
            {
                UserGuideData guide = host.TestManager.SettingHolderObj.UserGuideData;

                UiPump.WhenShown<ZALNERO.TEOAE.UI.TEUserGuide.UserGuideSetup>(dialog =>
                {
                    Child<TextBox>(dialog, "textBox1").Text = "Seal the probe";
                    Child<CheckBox>(dialog, "checkBoxShow4").Checked = false;
                    Child<Button>(dialog, "buttonOK").PerformClick();
                });
                host.MenuItem("Menu", "Setup", "User guide setup").PerformClick();
                Assert.Equal("Seal the probe", guide.guideText[0]);
                Assert.False(guide.guideShow[3]);

                string[] onButton = null;
                UiPump.WhenShown<ZALNERO.TEOAE.UI.TEUserGuide.GuidanceDialog>(dialog =>
                {
                    onButton = GuidanceTexts(dialog);
                    Child<Button>(dialog, "buttonOK").PerformClick();
                });
                UiPump.Click(host.Find<Control>("iconButtonGuide"));
                Assert.Equal(3, onButton.Length);
                Assert.Equal("Seal the probe", onButton[0]);
            }
        }

        private static void Key(TeoaeHost host, Keys keys)
        {
            Message message = new Message { Msg = 0x0100 };
            object[] arguments = { message, keys };
            host.Module.GetType().GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(host.Module, arguments);
        }

        /// <summary>
        /// A saved session is listed and loads again from the list; it can lie over the current
        /// one, Ctrl+N starts a new one, and a session is exported to an XML file.
        /// </summary>
        [Fact]
        public void SessionsSaveLoadOverlayNewAndExport()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "Diagnostic");
                Timed(host, 3);
                Start(host);
                WaitForEnd(host);
                UiPump.Click(host.Find<Control>("iconButtonSave"));
                UiPump.Pump(300);

                ZenveNo.DatabaseInterface.ISession saved = host.Database.CurrentClient.GetSessions(ZenveNo.DatabaseInterface.ModuleId.TEOAE).Single();
                Assert.Equal("TEOAE Diagnostic", saved.Name);
                var sessions = host.Find<SessionListControl>("sessionListControl1");
                Assert.Equal(2, sessions.GetItemCount());
                Assert.False(host.TestManager.DataManagerObj.CurrentSession.HasData(EarSide.Both));

                sessions.SelectedIndex = 1;
                UiPump.Pump(200);
                Assert.True(host.TestManager.IsHistoric);
                Assert.True(host.TestManager.DataManagerObj.LoadedSession.HasData(EarSide.Right));
                Assert.False(host.Find<ComboBox>("comboBoxProtocols").Enabled);

                sessions.SelectedIndex = 0;
                UiPump.Pump(200);
                Assert.False(host.TestManager.IsHistoric);

                // The stored session's box in the list lays it over the current one.
                Control list = host.Find<Control>("sessionList1");
                int rowHeight = (int)list.GetType().GetField("RowHeight", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(null);
                list.GetType().GetMethod("OnMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 6, rowHeight + rowHeight / 2, 0) });
                object overlay = host.Module.GetType().GetField("overlaySession", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(host.Module);
                Assert.Same(host.TestManager.DataManagerObj.SessionList[0], overlay);

                Timed(host, 3);
                Start(host);
                WaitForEnd(host);
                Assert.True(host.TestManager.DataManagerObj.CurrentSession.HasData(EarSide.Both));
                Key(host, Keys.Control | Keys.N);
                Assert.False(host.TestManager.DataManagerObj.CurrentSession.HasData(EarSide.Both));
                Assert.False(host.Find<Button>("iconButtonSave").Enabled);

                sessions.SelectedIndex = 1;
                UiPump.Pump(200);
                string file = Path.Combine(Path.GetTempPath(), "teoae-export-" + Guid.NewGuid() + ".xml");
                UiPump.AnswerFileDialog(file);
                host.MenuItem("Menu", "Edit", "Export").PerformClick();
                string exported = File.ReadAllText(file);
                File.Delete(file);
                Assert.Contains("Diagnostic", exported);
                Assert.Contains("TEOAE", exported);
            }
        }

        /// <summary>
        /// The host's database, whose sessions fail to be stored (as on a full disk).
        /// </summary>
        internal sealed class FailingStore : System.Runtime.Remoting.Proxies.RealProxy
        {
            private readonly object target;

            private FailingStore(object target, Type type) : base(type) { this.target = target; }

            public static T Wrap<T>(T target) { return (T)new FailingStore(target, typeof(T)).GetTransparentProxy(); }

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage message)
            {
                var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)message;
                if (target is ZenveNo.DatabaseInterface.ISession && call.MethodName == "Save")
                {
                    return new System.Runtime.Remoting.Messaging.ReturnMessage(new IOException("There is not enough space on the disk."), call);
                }
                object result = call.MethodBase.Invoke(target, call.Args);
                if (result is ZenveNo.DatabaseInterface.IClient) result = Wrap((ZenveNo.DatabaseInterface.IClient)result);
                if (result is ZenveNo.DatabaseInterface.ISession) result = Wrap((ZenveNo.DatabaseInterface.ISession)result);
                return new System.Runtime.Remoting.Messaging.ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }

            /// <summary>
            /// From now on the suite's database fails to store a session.
            /// </summary>
            public static void Fail(HostSuite suite)
            {
                typeof(HostSuite).GetProperty("Database").SetValue(suite, Wrap(suite.Database));
            }
        }

        /// <summary>
        /// A session the database fails to store keeps its measurement on the screen, to be saved
        /// again.
        /// </summary>
        [Fact]
        public void FailedSaveKeepsTheMeasurement()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "Diagnostic");
                Timed(host, 3);
                Start(host);
                WaitForEnd(host);
                FailingStore.Fail(host.Suite);
                UiPump.AnswerMessageBox("OK");
                UiPump.Click(host.Find<Control>("iconButtonSave"));
                UiPump.Pump(300);

                Assert.True(host.TestManager.DataManagerObj.CurrentSession.HasData(EarSide.Both));
                Assert.True(host.Find<Button>("iconButtonSave").Enabled);
            }
        }

        private const string TemplateId = "6e2d4c81-3b5a-4f97-a0c8-5d1e7f9b2a64";

        /// <summary>
        /// A template page with all seven TEOAE elements, for the right ear's first test.
        /// </summary>
        private static string Template()
        {
            string settings = System.Security.SecurityElement.Escape(ZenveNo.UI.Logic.Serializer.XmlSerialize(
                new ZALNERO.TEOAE.TETestUIPrint.Data.PrintSettings { EarSide = EarSide.Right, Index = 1, Border = true, ViewType = EchoViewType.Advanced }));
            string[] types = { "PrintUITEResponse", "PrintUITestSummary", "PrintUIBandTable", "PrintUIClick", "PrintUIProbeCheck", "PrintUIResponseWaveform", "PrintUIReport" };
            string elements = "";
            for (int i = 0; i < types.Length; i++)
            {
                elements += "<PageElement Name=\"PageElement\" X=\"" + (20 + i % 2 * 360) + "\" Y=\"" + (20 + i / 2 * 240) + "\" Width=\"340\" Height=\"220\" Locked=\"false\" PrintName=\""
                    + types[i] + "\" PrintTypename=\"default\" PrintType=\"ZALNERO.TEOAE.TETestUIPrint." + types[i] + "\"><Settings>" + settings + "</Settings></PageElement>";
            }
            return "<Templates xmlns=\"uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab\" Version=\"1\">"
                + "<Template Id=\"" + TemplateId + "\" Name=\"TEOAE\" Type=\"0\" Readonly=\"false\"><Image></Image><Pages>"
                + "<Page Name=\"Page\" Zoom=\"1\" Width=\"793.92\" Height=\"1122.24\"><Margin Left=\"40\" Top=\"40\" Right=\"40\" Bottom=\"40\" /><PageElements>"
                + elements + "</PageElements></Page></Pages></Template></Templates>";
        }

        /// <summary>
        /// The dark samples of the images on the PDF's first page.
        /// </summary>
        private static int Ink(string pdfFile)
        {
            Assert.Equal(1, PdfSharp.Pdf.IO.PdfReader.Open(pdfFile, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount);
            return PrintFiles.Ink(pdfFile);
        }

        /// <summary>
        /// Ctrl+P prints the session to a PDF file with the protocol's template: the page
        /// elements draw the test's results once it has run.
        /// </summary>
        [Fact]
        public void CtrlPPrintsTheSessionToPdfWithThePageElements()
        {
            using (var print = new ProgramData(Path.Combine("Evrovex", "Print Wizard")))
            using (var host = new TeoaeHost())
            {
                string templates = Path.Combine(print.Folder, "Templates");
                Directory.CreateDirectory(templates);
                foreach (string file in Directory.GetFiles(Repo.Path("data", "PrintWizard", "Templates")))
                {
                    File.Copy(file, Path.Combine(templates, Path.GetFileName(file)));
                }
                Assert.True(host.Suite.GetInterface<ZenveNo.PrintWizard.IPrintWizard>().AddTemplate(Template()));
                host.Suite.PrintToFileEnable = true;
                SelectProtocol(host, "Diagnostic");
                host.TestManager.DataManagerObj.CurrentSession.ProtocolSettings.printTemplateID = TemplateId;

                Func<string> printed = () =>
                {
                    if (Directory.Exists(host.Suite.PrintFilePath))
                    {
                        Directory.Delete(host.Suite.PrintFilePath, true);
                    }
                    Key(host, Keys.Control | Keys.P);
                    return Directory.GetFiles(host.Suite.PrintFilePath, "*.pdf").Single();
                };
                int empty = Ink(printed());

                Timed(host, 3);
                Start(host);
                WaitForEnd(host);
                string pdf = printed();
                Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 4));
                Assert.True(Ink(pdf) > empty, "the test's results add ink to the page");
            }
        }

        /// <summary>
        /// A session the device stored with a protocol of its list: the protocol's setup and a
        /// test data per test of the protocol with the count of measurements the device stored,
        /// which takes the measurements the module hands over.
        /// </summary>
        private sealed class DeviceSession : ZenveNo.GeneralHardware.DeviceSync.ISession
        {
            public DeviceSession(ZenveNo.GeneralHardware.DeviceSync.IProtocol protocol)
            {
                Setup = protocol.Setup;
                TestData = protocol.TestSetups.Select(t => (ZenveNo.GeneralHardware.DeviceSync.ITestData)new DeviceTestData(t.Id, t.MeasurementsCount)).ToList();
            }

            public ZenveNo.DatabaseInterface.ModuleId ModuleId { get { return ZenveNo.DatabaseInterface.ModuleId.TEOAE; } }
            public ZenveNo.GeneralHardware.DeviceSync.Side Side { get { return ZenveNo.GeneralHardware.DeviceSync.Side.Right; } }
            public System.Xml.XmlElement Setup { get; private set; }
            public IList<ZenveNo.GeneralHardware.DeviceSync.ITestData> TestData { get; private set; }
        }

        private sealed class DeviceTestData : ZenveNo.GeneralHardware.DeviceSync.ITestData
        {
            public DeviceTestData(int testId, int measurements)
            {
                TestId = testId;
                HardwareMeasurementsCount = measurements;
            }

            public int TestId { get; private set; }
            public int HardwareMeasurementsCount { get; private set; }

            public ZenveNo.GeneralHardware.IMeasurement[] Measurements { get; private set; }

            public void SetHardwareMeasurements(params ZenveNo.GeneralHardware.IMeasurement[] measurements)
            {
                Measurements = measurements;
                HardwareMeasurementsCount = measurements.Length;
            }
        }

        /// <summary>
        /// The suite puts a TEOAE protocol on the device through the module's sync part: one test
        /// setup for each test, the protocol's settings in its setup, and the device lists it
        /// when its list is read again; a session made with it is prepared for the sync.
        /// </summary>
        [Fact]
        public void ProtocolGoesToTheDeviceAndItsSessionIsPreparedForTheSync()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new TeoaeHost())
            {
                IModule module = (IModule)host.Module.Tag;
                ZenveNo.GeneralHardware.DeviceSync.IDeviceSync device = host.Hardware.GetInterface<ZenveNo.GeneralHardware.DeviceSync.IDeviceSync>();
                ZenveNo.GeneralHardware.DeviceSync.ICombinedProtocolList protocols = device.CombinedProtocolList;
                protocols.Load();
                ZenveNo.GeneralHardware.DeviceSync.ICombinedProtocol combined = protocols.NewCombinedProtocol("Screening and Diagnostic", ZenveNo.DatabaseInterface.ModuleId.None);
                ZenveNo.GeneralHardware.DeviceSync.IProtocol protocol = combined.AddProtocol(ZenveNo.DatabaseInterface.ModuleId.TEOAE);
                module.ModuleSync.GetProtocolSetup("Screening and Diagnostic", protocol);

                ProtocolSettings settings = host.TestManager.SettingHolderObj.GetFirstProtocol("Screening and Diagnostic");
                Assert.Equal(settings.Tests.Count, protocol.TestSetups.Count);
                for (int i = 0; i < protocol.TestSetups.Count; i++)
                {
                    combined.AddTest(protocol.TestSetups[i], i);
                }
                protocols.Save();

                Assert.Contains("<NAME>Screening and Diagnostic</NAME>", protocol.Setup.OuterXml);

                protocols.Load();
                Assert.True(protocols.Contains("Screening and Diagnostic"));

                // A session the device stored with it is prepared for the sync: the module takes
                // the protocol and hands each test's measurement to the session's test data.
                var session = new DeviceSession(protocol);
                module.ModuleSync.PrepareSyncData(session);
                module.ModuleSync.CurrentSide = ZenveNo.GeneralHardware.DeviceSync.Side.Right;
                Assert.Equal(settings.GUID, host.TestManager.SettingHolderObj.CurrentProtocol.GUID);
                Assert.All(session.TestData, t => Assert.IsAssignableFrom<ZenveNo.GeneralHardware.TEOAE.ITEOAEMeasurement>(((DeviceTestData)t).Measurements.Single()));
                Assert.Equal(settings.Tests.Count, host.TestManager.DataManagerObj.CurrentSession.Tests.Count);
                Assert.Equal(EarSide.Right, host.TestManager.EarSide);
            }
        }

        /// <summary>
        /// Putting a protocol on the device gives each of its tests' measurements their bands and
        /// leaves the bands of the module's own measurement as they were.
        /// </summary>
        [Fact]
        public void AProtocolPutOnTheDeviceLeavesTheBandsOfTheModulesMeasurement()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new TeoaeHost())
            {
                IModule module = (IModule)host.Module.Tag;
                Func<object, string, object> field = (o, name) => o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
                Func<object, List<ZenveNo.GeneralHardware.TEOAE.TEBandSettings>> bands = m => (List<ZenveNo.GeneralHardware.TEOAE.TEBandSettings>)field(m, "bandSettings");
                object live = field(host.TestManager, "teMeasurement");
                var before = bands(live).ToList();

                ZenveNo.GeneralHardware.DeviceSync.ICombinedProtocolList protocols = host.Hardware.GetInterface<ZenveNo.GeneralHardware.DeviceSync.IDeviceSync>().CombinedProtocolList;
                protocols.Load();
                ZenveNo.GeneralHardware.DeviceSync.IProtocol protocol = protocols.NewCombinedProtocol("Screening and Diagnostic", ZenveNo.DatabaseInterface.ModuleId.None)
                    .AddProtocol(ZenveNo.DatabaseInterface.ModuleId.TEOAE);
                module.ModuleSync.GetProtocolSetup("Screening and Diagnostic", protocol);

                ProtocolSettings settings = host.TestManager.SettingHolderObj.GetFirstProtocol("Screening and Diagnostic");
                for (int i = 0; i < settings.Tests.Count; i++)
                {
                    object measurement = ((ZenveNo.GeneralHardware.IMeasurement[])field(protocol.TestSetups[i], "measurements")).Single();
                    Assert.Equal(settings.Tests[i].TestLineData.Count, bands(measurement).Count);
                }
                Assert.Equal(before, bands(live));
            }
        }

        /// <summary>
        /// Back from a stored session, the current session's tests and protocol hold the same
        /// settings again: the peak pressure chosen then is what the test is run with.
        /// </summary>
        [Fact]
        public void AfterLookingAtAStoredSessionThePressureChoiceGoesToTheTest()
        {
            using (var host = new TeoaeHost(prepare: h =>
            {
                h.TestManager.SettingHolderObj.UserGuideData.showGuidance = false;
                h.Suite.Pressure = -45;
            }))
            {
                SelectProtocol(host, "Diagnostic");
                Timed(host, 3);
                Start(host);
                WaitForEnd(host);
                UiPump.Click(host.Find<Control>("iconButtonSave"));
                UiPump.Pump(300);

                var sessions = host.Find<SessionListControl>("sessionListControl1");
                sessions.SelectedIndex = 1;
                UiPump.Pump(200);
                sessions.SelectedIndex = 0;
                UiPump.Pump(200);

                host.Find<RadioButton>("radioButtonPeakPressure").PerformClick();
                Assert.False(host.TestManager.DataManagerObj.CurrentSession.Tests[0].Settings.MeasureAtAmbPressure);
            }
        }

        /// <summary>
        /// The module closed (as the suite does on exit) while a stored session of the last
        /// protocol is shown: the box keeps all protocols and the settings are written.
        /// </summary>
        [Fact]
        public void ClosingOnAStoredSessionOfTheLastProtocolWritesTheSettings()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "Screening and Diagnostic");
                Timed(host, 3);
                Start(host);
                WaitForEnd(host);
                UiPump.Click(host.Find<Control>("iconButtonSave"));
                UiPump.Pump(300);
                host.Find<SessionListControl>("sessionListControl1").SelectedIndex = 1;
                UiPump.Pump(200);

                string user = Path.Combine(TeoaeHost.SettingsPath, "TEOAE", TEConstants.TEUserName);
                File.Delete(user);
                host.Module.Close();
                Assert.True(File.Exists(user));
                Assert.Equal(host.TestManager.SettingHolderObj.GetVisibleProtocols().Select(p => p.Name), host.Find<ComboBox>("comboBoxProtocols").Items.Cast<string>());
            }
        }

        /// <summary>
        /// The judgement of a screening with an emission, made again with other limits as a stored
        /// session is judged again when loaded: a band passes when its signal is at least its
        /// SNR above the noise; a mandatory band that does not pass refers the ear although enough
        /// other bands pass; too few passing bands refer a test run to its end and leave one
        /// stopped early incomplete.
        /// </summary>
        [Fact]
        public void BandsPassBySnrAndTheEarIsJudgedByItsMandatoryAndCountedBands()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "Screening");
                Timed(host, 8);
                Start(host);
                WaitForEnd(host);
                TETest test = host.TestManager.DataManagerObj.CurrentSession.Tests[0];
                Assert.Equal(ScreenerStatus.Pass, test.GetScreenerResult(EarSide.Right));

                TestSettings limits = test.Settings.Copy;
                Func<ScreenerStatus> judge = () =>
                {
                    test.RecalculateBands(limits, EarSide.Right);
                    return test.Evaluate(EarSide.Right, TestStatus.Stopped, true);
                };
                Assert.Equal(ScreenerStatus.Pass, judge());
                int bands = limits.TestLineData.Count;
                for (int i = 0; i < bands; i++)
                {
                    double snr = test.GetSignal(i, EarSide.Right) - test.GetNoise(i, EarSide.Right);
                    Assert.Equal(snr >= limits.TestLineData[i].MinSNR ? ScreenerStatus.Pass : ScreenerStatus.Refer, test.GetLineResult(i, EarSide.Right));
                }
                int passing = Enumerable.Range(0, bands).First(i => test.GetLineResult(i, EarSide.Right) == ScreenerStatus.Pass);
                double passingSnr = test.GetSignal(passing, EarSide.Right) - test.GetNoise(passing, EarSide.Right);
                int minSnr = limits.TestLineData[passing].MinSNR;
                limits.TestLineData[passing].MinSNR = (int)Math.Ceiling(passingSnr + 1);
                limits.MinNumberBandsToPass = 1;
                Assert.Equal(ScreenerStatus.Pass, judge());
                Assert.Equal(ScreenerStatus.Refer, test.GetLineResult(passing, EarSide.Right));
                limits.TestLineData[passing].Mandatory = true;
                Assert.Equal(ScreenerStatus.Refer, judge());
                limits.TestLineData[passing].Mandatory = false;
                limits.TestLineData[passing].MinSNR = minSnr;

                limits.MinNumberBandsToPass = bands + 1;
                Assert.Equal(ScreenerStatus.Refer, judge());
                limits.TestDuration = 60;
                Assert.Equal(ScreenerStatus.Incomplete, judge());
            }
        }

        /// <summary>
        /// After a diagnostic test each band's bar of the response view stands over its band's
        /// frequency range on the chart's logarithmic axis, as high as the chart.
        /// </summary>
        [Fact]
        public void EachBarOfTheResponseViewStandsOverItsBand()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "Diagnostic");
                Timed(host, 3);
                Start(host);
                WaitForEnd(host);

                var view = host.Find<ZALNERO.TEOAE.TECommonTestUI.EchoFFTBarView>("echoFFTBarViewRight");
                Func<string, object> field = name => view.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view);
                var chart = (System.Drawing.Rectangle)field("csRect");
                int start = (int)field("startFreq");
                int stop = (int)field("stopFreq");
                Func<int, double> x = f => chart.Left + chart.Width * Math.Log((double)f / start) / Math.Log((double)stop / start);
                List<TestLineSetting> bands = host.TestManager.DataManagerObj.CurrentSession.Tests[0].Settings.TestLineData;
                Assert.Equal(bands.Count, view.Controls.Count);
                for (int i = 0; i < bands.Count; i++)
                {
                    System.Drawing.Rectangle bar = view.Controls[i].Bounds;
                    Assert.InRange(bar.Left - x(bands[i].StartFrequency), -1, 1);
                    Assert.InRange(bar.Right - x(bands[i].EndFrequency), -1, 1);
                    Assert.Equal(chart.Top, bar.Top);
                    Assert.Equal(chart.Height, bar.Height);
                }
            }
        }

        /// <summary>
        /// The tests of a protocol run one after the other from one start; a running test pauses
        /// and resumes with the pause button.
        /// </summary>
        [Fact]
        public void TheProtocolsTestsRunInTurnAndATestPausesAndResumes()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "Screening and Diagnostic");
                Timed(host, 3);
                Start(host);
                Button pause = host.Find<Button>("pauseButton1");
                pause.PerformClick();
                Assert.Equal(TestStatus.Paused, host.TestManager.TestStatus);
                pause.PerformClick();
                Assert.Equal(TestStatus.Running, host.TestManager.TestStatus);
                WaitForEnd(host);

                Assert.All(host.TestManager.DataManagerObj.CurrentSession.Tests, t => Assert.True(t.HasData(EarSide.Right)));
                Assert.True(TestButtons(host).All(b => b.HasDataChecked));
            }
        }

        /// <summary>
        /// A paused diagnostic test (without pass/refer) is extended from the response view's
        /// menu and runs on.
        /// </summary>
        [Fact]
        public void APausedDiagnosticTestIsExtendedFromTheResponseView()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "Diagnostic");
                // Long enough that the first data is on screen before the test has ended, however slow the screen is.
                Timed(host, 6);
                TETest test = host.TestManager.DataManagerObj.CurrentSession.Tests[0];
                Assert.False(test.Settings.PassReferEnable);
                Start(host);
                Assert.True(UiPump.WaitFor(() => test.HasData(EarSide.Right), TestTime), "the test records");
                host.Find<Button>("pauseButton1").PerformClick();
                Assert.Equal(TestStatus.Paused, host.TestManager.TestStatus);

                Control view = host.Find<Control>("echoView1");
                ContextMenuStrip menu = (ContextMenuStrip)view.GetType().GetField("contextMenuStrip1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view);
                view.GetType().GetMethod("contextMenuStrip1_Opening", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(view, new object[] { menu, new System.ComponentModel.CancelEventArgs() });
                ToolStripItem extend = menu.Items.Find("ExtendToolStripMenuItem", true).Single();
                Assert.True(extend.Enabled);
                extend.PerformClick();
                Assert.Equal(TestStatus.Running, host.TestManager.TestStatus);
                Assert.Equal("Pause", host.Find<Button>("pauseButton1").Text);
                Assert.True(test.extendedRun);
                WaitForEnd(host);
                Assert.True(test.RightRunningData.time > 6, "the test ran on past its duration");
            }
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                {
                    yield return d;
                }
            }
        }
    }
}
