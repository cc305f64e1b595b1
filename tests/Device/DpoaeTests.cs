/*
 * Checks the simulated DP-gram and the device's DP level limits. The first test sets up one
 * measure point, counts data frames and waits for the end event, whose status must be
 * ShutDownShown. The second test reads the limits through reflection.
 */
using System.Threading;
using Xunit;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.OAE;

namespace Tests.Device
{
    /// <summary>
    /// DPOAE family (DP-gram, DP-IO) on the simulated hardware, replaying the installed noise
    /// recording.
    /// </summary>
    public class DpoaeTests
    {
        [Fact]
        public void SimulatedDpGramFindsTheDpAndEnds()
        {
            using (new ProgramData(Simulation.DataFolder))
            {
                IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
                hardware.Connect(0);
                var dpGram = hardware.CreateMeasurement<IDpGramMeasurement>();
                dpGram.F2F1Ratio = 1.22;
                dpGram.L1 = 65;
                dpGram.L1L2Relation = 10;
                dpGram.MaxTestTime = 20;
                // SimulationPass asks the simulation for a passing run; the test then expects more
                // than five frames and the ShutDownShown status within 25 seconds.
                dpGram.SimulationPass = true;
                dpGram.AddMeasurePoint(new DPGramPoint { F2 = 2000, SignalNoiseRelation = 6 });

                int frames = 0;
                int endStatus = -1;
                var ended = new ManualResetEvent(false);
                dpGram.DataReady += delegate { frames++; };
                dpGram.EndMeasurement += status =>
                {
                    endStatus = status;
                    ended.Set();
                };
                dpGram.Start();

                Assert.True(ended.WaitOne(25000));
                Assert.True(frames > 5);
                Assert.Equal((int)TestStatusType.ShutDownShown, endStatus);
            }
        }

        [Fact]
        public void DeviceLimitAtATableFrequencyIsThatFrequencysLimit()
        {
            using (new ProgramData(Simulation.DataFolder))
            {
                IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
                IDPSpecs specs = hardware.GetInterface<IDeviceSpecs>().GetSpecifications<IDPSpecs>();
                // GetMaximal is looked up by name, so renaming or removing it breaks this test
                // only at run time, when Invoke is called.
                var getMaximal = specs.GetType().GetMethod("GetMaximal");

                // Each call passes a table frequency and a second argument of 1 or 2, and the
                // returned object is compared with the int; the test expects 65 at 125 and 8000
                // and 80 at 1000.
                Assert.Equal(65, getMaximal.Invoke(specs, new object[] { 125, 1 }));
                Assert.Equal(80, getMaximal.Invoke(specs, new object[] { 1000, 1 }));
                Assert.Equal(65, getMaximal.Invoke(specs, new object[] { 8000, 2 }));
            }
        }
    }
}
