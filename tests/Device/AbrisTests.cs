/*
 * Runs the simulated ABRIS measurement inside a set-aside program data folder and checks the
 * events it raises. Handlers count impedance checks, raw data blocks and progress events, and they
 * collect one result for each ended test. A reset event is set once two results have arrived, so
 * two ended tests must arrive before the timeout.
 */
using System.Threading;
using Xunit;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.ABRIS;

namespace Tests.Device
{
    /// <summary>
    /// ABRIS on the simulated hardware, replaying the installed recordings.
    /// </summary>
    public class AbrisTests
    {
        [Fact]
        public void SimulatedAbrisReplaysAPassedTest()
        {
            using (new ProgramData(Simulation.DataFolder))
            {
                IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
                hardware.Connect(0);
                var abris = hardware.CreateMeasurement<IABRISMeasurement>();

                int impedanceChecks = 0;
                int blocks = 0;
                int progress = 0;
                var results = new System.Collections.Generic.List<TestResult>();
                var ended = new ManualResetEvent(false);
                abris.onMessage += (type, message) => { };
                abris.onElectrodeCheck += (i1, i2, i3, i4, e1, e2, e3, e4) => impedanceChecks++;
                abris.onRawData += (earSide, samples, averaging, noise) => blocks++;
                abris.onDataReady += data => progress++;
                // Each end-of-test call keeps only its Hi_or_both result; the wait is released on
                // the second call, so one ended test alone is not enough.
                abris.onEndTest += (result, earSide) =>
                {
                    results.Add(result.Hi_or_both);
                    if (results.Count == 2)
                    {
                        ended.Set();
                    }
                };
                abris.Start();
                abris.StartMeasurement();

                bool done = ended.WaitOne(20000);
                // Stop runs before the asserts, so the measurement is halted even when the wait
                // timed out.
                abris.Stop();
                Assert.True(done);
                Assert.True(impedanceChecks > 0);
                Assert.True(blocks > 10);
                Assert.True(progress > 10);
                Assert.Equal(new[] { TestResult.OK, TestResult.OK }, results.ToArray());
            }
        }
    }
}
