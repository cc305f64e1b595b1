/*
 * Exercises the probe status monitor and the LED control of the simulated hardware. The first test
 * records every status and waits up to two seconds for ProbeTipInEar. It expects Unknown as the
 * first status and a stopped monitor afterwards. The second test only checks that setting each LED
 * state throws nothing.
 */
using System.Collections.Generic;
using System.Threading;
using Xunit;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;

namespace Tests.Device
{
    /// <summary>
    /// Probe status monitor on the simulated hardware.
    /// </summary>
    public class ProbeStatusTests
    {
        [Fact]
        public void SimulatedProbeIsFoundInTheEar()
        {
            using (new ProgramData(Simulation.DataFolder))
            {
                IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
                hardware.Connect(0);
                var monitor = hardware.GetInterface<IProbeStatusMonitor>();

                var statuses = new List<ProbeStatus>();
                var inEar = new ManualResetEvent(false);
                monitor.ProbeStatusEvent += status =>
                {
                    // The list is locked because status events may be raised on a thread other
                    // than the test's.
                    lock (statuses) statuses.Add(status);
                    if (status == ProbeStatus.ProbeTipInEar) inEar.Set();
                };
                monitor.Start();
                bool found = inEar.WaitOne(2000);
                // Stopping before the asserts is what makes IsRunning false at the end, and it
                // also runs when the wait timed out.
                monitor.Stop();

                Assert.True(found);
                Assert.Equal(ProbeStatus.Unknown, statuses[0]);
                Assert.True(monitor.ProbeConnected);
                Assert.False(monitor.IsRunning);
            }
        }

        [Fact]
        public void ProbeLedIsSwitchedOnFlashingAndOffWithoutAColour()
        {
            using (new ProgramData(Simulation.DataFolder))
            {
                IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
                hardware.Connect(0);
                var led = hardware.GetInterface<ILedControl>();

                // Record.Exception returns null when the call throws nothing, so each assert only
                // proves that diode 0 accepts the state.
                Assert.Null(Record.Exception(() => led.SetSingleDiode(0, LedState.On)));
                Assert.Null(Record.Exception(() => led.SetSingleDiode(0, LedState.Flashing)));
                Assert.Null(Record.Exception(() => led.SetSingleDiode(0, LedState.Off)));
            }
        }
    }
}
