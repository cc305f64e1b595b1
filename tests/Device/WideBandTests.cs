using System.Collections.Generic;
using System.Threading;
using Xunit;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance.WBT;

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
                wbt.NewTympValues += values => peaks[values.TympFrequency] = values.PeakPressure;
                wbt.EndMeasurement += code => ended.Set();
                wbt.Start();

                Assert.True(ended.WaitOne(15000));
                Assert.Equal(21, points.Count);
                Assert.Equal(100, points[0]);
                Assert.Equal(-100, points[20]);
                Assert.Equal(107, absorbanceBands);
                Assert.Equal(-9, peaks[226]);
            }
        }
    }
}
