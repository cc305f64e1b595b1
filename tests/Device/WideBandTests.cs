/*
 * Tests the wide-band family in two ways. The WBT test runs the simulated sweep from +100 to -100,
 * records each point's pressure and absorbance count, and keeps the peak pressure for each probe
 * tone. The reflex test uses the PC-controlled hardware with no device connected. It feeds the
 * private packet handlers by reflection and checks the level that each measured signal reports.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance.WBT;
using ZenveNo.StandardCommunication;

namespace Tests.Device
{
    /// <summary>
    /// Wide-band family (WBT, WBA, WBR) on the simulated hardware.
    /// </summary>
    public class WideBandTests
    {
        [Fact]
        public void SimulatedWideBandTympSweepsAndReportsThePeakOfEachProbeTone()
        {
            using (new ProgramData(Simulation.DataFolder))
            {
                IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
                hardware.Connect(0);
                var wbt = hardware.CreateMeasurement<IWideBandTympMeasurement>();
                wbt.StartPressure = 100;
                wbt.StopPressure = -100;

                var points = new List<double>();
                int absorbanceBands = 0;
                var peaks = new Dictionary<int, double>();
                var ended = new ManualResetEvent(false);
                wbt.NewMeasurement += single =>
                {
                    points.Add(single.Pressure);
                    absorbanceBands = single.Absorbances.Length;
                };
                // Entries are keyed by TympFrequency, so a later value for the same tone
                // overwrites an earlier one; the 226 entry must exist or the indexer below throws.
                wbt.NewTympValues += values => peaks[values.TympFrequency] = values.PeakPressure;
                wbt.EndMeasurement += code => ended.Set();
                wbt.Start();

                Assert.True(ended.WaitOne(15000));
                // 21 points over the 200 range with both ends included fit an even step of 10.
                Assert.Equal(21, points.Count);
                Assert.Equal(100, points[0]);
                Assert.Equal(-100, points[20]);
                Assert.Equal(107, absorbanceBands);
                Assert.Equal(-9, peaks[226]);
            }
        }

        [Fact]
        public void DeviceWideBandReflexRaisesTheLevelOncePerReflexStep()
        {
            // The device's packets as it sends them: one reflex step is five time-domain blocks
            // (512 samples) each followed by its absorbance block; then two wave sweeps start.
            IGeneralHardware hardware = TitanHwCreator.CreateHardware(PcConnectionType.PcControlled);
            var reflex = hardware.CreateMeasurement<IWideBandReflexMeasurement>();
            var levels = new List<int>();
            reflex.NewMeasuredSignal += (start, end, minimum, maximum, level) => levels.Add(level);
            // Each packet call looks up the named non-public handler and invokes it with id 0,
            // empty Parameters, a zero-filled stream of the given length and that length. This
            // drives the handlers without any device.
            System.Action<string, int> packet = (handler, length) => reflex.GetType()
                .GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(reflex, new object[] { (ushort)0, new Parameters(), new MemoryStream(new byte[length]), length });
            for (int block = 0; block < 5; block++)
            {
                // The 2048 bytes of each time-domain block hold the 512 samples at four bytes
                // each.
                packet("Event_TimeDomainData", 2048);
                packet("Event_AbsFrequencyDomain", 160);
            }
            packet("Event_WaveAcquisition", 400);
            packet("Event_WaveAcquisition", 400);

            // Each of the two wave sweeps reports one measured signal, and both report level 5.
            Assert.Equal(new[] { 5, 5 }, levels);
        }
    }
}
