/*
 * Runs the simulated tympanogram from +100 to -200 at fast pump speed. Each NewMeasurement adds
 * its pressure, and TympResult keeps the last peak pressure reported. The end event releases the
 * wait.
 */
using System.Collections.Generic;
using System.Threading;
using Xunit;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;

namespace Tests.Device
{
    /// <summary>
    /// Tymp family (tymp, manual tymp, ETF, swept probe tone) on the simulated hardware.
    /// </summary>
    public class TympTests
    {
        [Fact]
        public void SimulatedTympSweepsThePressureAndReportsItsPeak()
        {
            using (new ProgramData(Simulation.DataFolder))
            {
                IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
                Assert.True(hardware.Connect(0));
                var tymp = hardware.CreateMeasurement<ITympMeasurement>();
                tymp.StartPressure = 100;
                tymp.StopPressure = -200;
                tymp.PumpSpeed = TympPumpSpeed.Fast;

                var pressures = new List<double>();
                // NaN remains if TympResult never fires, and InRange then fails, because NaN lies
                // in no range.
                double peakPressure = double.NaN;
                var ended = new ManualResetEvent(false);
                tymp.NewMeasurement += (pressure, compliance, phase) => pressures.Add(pressure);
                tymp.TympResult += (pressure, compliance, gradient, width) => peakPressure = pressure;
                tymp.EndMeasurement += code => ended.Set();
                tymp.Start();

                Assert.True(ended.WaitOne(10000));
                // 31 points from +100 to -200 with both ends included fit an even step of 10: 300
                // / 10 + 1 = 31.
                Assert.Equal(31, pressures.Count);
                Assert.Equal(100, pressures[0]);
                Assert.Equal(-200, pressures[30]);
                Assert.InRange(peakPressure, -100, 50);
                Assert.False(tymp.Running);
            }
        }
    }
}
