/*
 * Runs the simulated acoustic reflex from level 90 to 100 in steps of 5. Each ReflexStart adds its
 * level, and each EndOfSubReflex adds whether a reflex was found. Each NewMeasurement is counted,
 * and the end event releases the wait.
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
    /// Reflex family (reflex, decay, latency) on the simulated hardware.
    /// </summary>
    public class ReflexTests
    {
        [Fact]
        public void SimulatedReflexGrowsWithTheStimulusLevel()
        {
            using (new ProgramData(Simulation.DataFolder))
            {
                IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
                hardware.Connect(0);
                var reflex = hardware.CreateMeasurement<IReflexMeasurement>();
                reflex.StartLevel = 90;
                reflex.MaxLevel = 100;
                reflex.LevelIncrement = 5;
                reflex.OnTime = 250;

                var levels = new List<double>();
                var detected = new List<bool>();
                int samples = 0;
                var ended = new ManualResetEvent(false);
                reflex.ReflexStart += (level, pressure) => levels.Add(level);
                reflex.NewMeasurement += (time, impedance, level, pressure) => samples++;
                reflex.EndOfSubReflex += (found, mean, deviation) => detected.Add(found);
                reflex.EndMeasurement += code => ended.Set();
                reflex.Start();

                Assert.True(ended.WaitOne(10000));
                // The levels 90, 95 and 100 come from StartLevel, LevelIncrement and MaxLevel,
                // with the maximum itself included; the simulation finds no reflex at 90 and finds
                // one at the two higher levels.
                Assert.Equal(new double[] { 90, 95, 100 }, levels);
                Assert.Equal(new[] { false, true, true }, detected);
                // More than 90 samples means over 30 per level across the three levels.
                Assert.True(samples > 3 * 30);
            }
        }
    }
}
