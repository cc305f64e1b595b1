using System;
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
            Assert.True(TeoaeHost.WaitFor(() => host.TestManager.TestStatus == TestStatus.Stopped
                && host.Find<ComboBox>("comboBoxProtocols").Enabled, TestTime), "the test ends");
            TeoaeHost.Pump(300);
        }

        [Fact]
        public void ScreeningPassesOnAnEmissionAndRefersWithoutOne()
        {
            using (var host = new TeoaeHost())
            {
                SelectProtocol(host, "TEOAE Screening");
                Timed(host, 8);
                Start(host);
                WaitForEnd(host);

                TETest test = host.TestManager.DataManagerObj.CurrentSession.Tests[0];
                Assert.Equal(ScreenerStatus.Pass, test.GetScreenerResult(EarSide.Right));
                Assert.True(TestButtons(host)[0].HasDataChecked);
                Assert.True(host.Find<Button>("iconButtonSave").Enabled);

                // The same ear again, now without an emission: the data is overwritten after asking.
                TeoaeHost.AnswerMessageBox("OK");
                Start(host);
                WaitForEnd(host);
                Assert.Equal(ScreenerStatus.Refer, test.GetScreenerResult(EarSide.Right));
                Assert.Equal(0, Enumerable.Range(0, test.GetCalcLinesCount(EarSide.Right))
                    .Count(i => test.GetLineResult(i, EarSide.Right) == ScreenerStatus.Pass));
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
                SelectProtocol(host, "TEOAE Diagnostic");
                Timed(host, 3);
                Assert.Contains("-45", host.Find<RadioButton>("radioButtonPeakPressure").Text);

                TeoaeHost.Click(host.Find<Control>("roundButtonEar"));
                TeoaeHost.Pump(100);
                Assert.Equal(EarSide.Left, host.TestManager.EarSide);

                host.Find<RadioButton>("radioButtonPeakPressure").PerformClick();
                TETest test = host.TestManager.DataManagerObj.CurrentSession.Tests[0];
                Assert.False(test.Settings.MeasureAtAmbPressure);

                CheckBox off = host.Find<CheckBox>("checkBoxRLOff");
                Assert.True(off.Checked);
                TeoaeHost.Click(off);
                ZenveNo.UI.VUSlider slider = host.Find<ZenveNo.UI.VUSlider>("vuSliderRejectionLevel");
                Assert.True(slider.Enabled);
                slider.Value = 40;
                Assert.Equal(40, test.Settings.MaxNoiseLevel);
                Assert.False(test.Settings.NoiseRejectionOff);

                var button = host.Hardware.GetInterface<ZenveNo.GeneralHardware.Impedance.IShoulderBoxButton>();
                button.GetType().GetMethod("Event_ShoulderBoxButtonPushed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(button, new object[] { (ushort)0, null, null, 0 });
                Assert.True(TeoaeHost.WaitFor(() => host.TestManager.TestStatus == TestStatus.Running, 2000), "the button starts the test");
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
    }
}
