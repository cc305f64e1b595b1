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

        private static void SelectProtocol(TeoaeHost host, string name)
        {
            ComboBox combo = host.Find<ComboBox>("comboBoxProtocols");
            int index = host.TestManager.SettingHolderObj.GetVisibleProtocols().FindIndex(p => p.Name == name);
            combo.SelectedIndex = index;
            Assert.Equal(name, host.TestManager.SettingHolderObj.CurrentProtocol.Name);
        }

        /// <summary>
        /// The tests of the session last the given seconds at most.
        /// </summary>
        private static void Shorten(TeoaeHost host, int seconds)
        {
            foreach (TETest test in host.TestManager.DataManagerObj.CurrentSession.Tests)
            {
                test.Settings.TestDuration = seconds;
                test.Settings.DurationAsSeconds = true;
            }
        }

        private static TestButton[] TestButtons(TeoaeHost host)
        {
            return host.Find<Control>("scrollPanelTests").Controls.OfType<TestButton>().ToArray();
        }

        private static void Start(TeoaeHost host)
        {
            host.Find<Button>("startButton1").PerformClick();
            Assert.Equal(TestStatus.Running, host.TestManager.TestStatus);
        }

        private static void WaitForEnd(TeoaeHost host)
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
                Shorten(host, 4);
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
    }
}
