using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Xunit;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.SettingsData;
using ZALNERO.HIT.TestData;
using ZenveNo.XmlTools;

namespace Tests.HIT
{
    /// <summary>
    /// The derived values of the HIT test results (ZALNERO.HIT.TestData), computed from measurements made here.
    /// </summary>
    public class HitResultsTests
    {
        private static readonly BatterySimulatorType Battery = new BatterySimulatorList().GetBattery(BatterySimulatorTypes.StandardBattery);

        [Fact]
        public void DerivedValuesComeFromTheMeasuredCurves()
        {
            // Input/output: linear gain of 30 dB up to 70 dB input, 3:1 compression above. The rule
            // takes the first input above 60 dB whose gain lies 2 dB under the RMS gain of the last
            // five points, confirmed by the five following points.
            var inputOutput = new InputOutputTest(new TestSetupInputOutput(HITTestTypes.InputOutput, ProtocolType.MANUFACTURING), EarSide.Right, Battery, 2000, 2, 10, false);
            for (int input = 50; input <= 90; input += 2)
            {
                inputOutput.AddPoint(new XYPoint(input, input <= 70 ? input + 30 : 100 + (input - 70) / 3.0));
            }
            inputOutput.CalculateKneePoint();
            Assert.Equal(76, inputOutput.KneePoint);

            // Attack and recovery: 1 ms samples, 50 ms before the high level, 300 ms time scale.
            // The output settles with 5 ms and 20 ms time constants from 60 to 90 dB and back.
            var attackSetup = new TestSetupAttactRecoveryTime(HITTestTypes.AttackRecoveryTime, ProtocolType.MANUFACTURING);
            var attackRecovery = new AttackRecoveryTest(attackSetup, EarSide.Right, Battery, false);
            for (int t = 0; t < 400; t++)
            {
                double level = t <= 50 ? 60 : t <= 200 ? 90 - 30 * Math.Exp(-(t - 50) / 5.0) : 60 + 30 * Math.Exp(-(t - 200) / 20.0);
                attackRecovery.AddPoint(new XYPoint(t, level));
            }
            attackRecovery.CalculateTimes();
            Assert.Equal(11, attackRecovery.AttackTime);   // last sample more than 3 dB off the high level
            Assert.Equal(40, attackRecovery.RecoveryTime); // last sample more than 4 dB off the low level

            // Response curve: high-frequency average of 1000, 1600 and 2500 Hz, and the frequency
            // range within 20 dB of it.
            var response = new ResponseCurveTest(new TestSetupCommon(HITTestTypes.ResponseCurve, ProtocolType.ANSI_S3_21_2004), EarSide.Left, 60, Battery, false);
            foreach (var point in new[] { new XYPoint(200, 60), new XYPoint(500, 80), new XYPoint(1000, 90), new XYPoint(1600, 93), new XYPoint(2500, 96), new XYPoint(4000, 85), new XYPoint(6000, 70) })
            {
                response.AddPoint(point);
            }
            response.CalculateReferenceLevels();
            Assert.Equal(93, response.ReferenceLevel, 6);
            Assert.Equal(200, response.LowerFrequency);
            Assert.Equal(4000, response.HigherFrequency);

            // Battery current at the reference frequency 1600 Hz, and the life of a zinc air 13
            // battery (240 mAh) at that current.
            var batterySetup = new TestSetupCommon(HITTestTypes.BatteryCurrentDrain, ProtocolType.MANUFACTURING);
            batterySetup.BatterySimulator[0] = new BatterySimulatorList().GetBattery(BatterySimulatorTypes.ZincAir13);
            var battery = new BatteryCurrentDrainTest(batterySetup, EarSide.Left, 65, Battery, false);
            battery.AddPoint(new XYPoint(1000, 1.1));
            battery.AddPoint(new XYPoint(1600, 1.2));
            battery.AddPoint(new XYPoint(2500, 1.3));
            battery.CalculateReferenceCurrent();
            Assert.Equal(1.2, battery.Current, 6);
            Assert.Equal(200, battery.EsitmatedBatteryLife, 6);

            // Directionality: right minus left, and the largest difference.
            var directionality = new DirectionalityTest(new TestSetupCommon(HITTestTypes.Directionality, ProtocolType.MANUFACTURING), EarSide.Both, 65, Battery, false);
            double[] frequencies = { 500, 1000, 2000, 4000 };
            double[] left = { 80, 82, 85, 83 };
            double[] right = { 80, 78, 70, 75 };
            for (int i = 0; i < frequencies.Length; i++)
            {
                directionality.AddPoint(new XYPoint(frequencies[i], left[i]), EarSide.Left);
                directionality.AddPoint(new XYPoint(frequencies[i], right[i]), EarSide.Right);
            }
            directionality.CalculateDifferences();
            Assert.Equal(new[] { 0.0, -4, -15, -8 }, directionality.MeasurementData.Select(p => p.Y).ToArray());
            Assert.Equal(new XYPoint(2000, -15), directionality.MaxDifference);

            // Delay: the mean of the samples nearest to 1000, 1600 and 2500 Hz.
            var delay = new DelayTest(new TestSetupDelay(HITTestTypes.Delay, ProtocolType.MANUFACTURING), EarSide.Left, 70, Battery, false);
            foreach (var point in new[] { new XYPoint(800, 4.0), new XYPoint(1100, 5.0), new XYPoint(1500, 5.5), new XYPoint(1700, 6.0), new XYPoint(2400, 6.5), new XYPoint(2600, 7.0) })
            {
                delay.AddPoint(point);
            }
            Assert.Equal((5.0 + 5.5 + 6.5) / 3, delay.AverageDelay, 6);

            // Harmonic distortion: the measured point is printed in percent.
            var distortion = new HarmonicDistortionTest(new TestSetupHarmonicDistortion(HITTestTypes.HarmonicDistortion, ProtocolType.MANUFACTURING), EarSide.Left, 70, Battery, false);
            distortion.AddPoint(new DistortionPoint { Frequency = 1600, DistortionTotal = 2.5, Distortion2 = 2.0, Distortion3 = 1.5 });
            var labels = new List<string>();
            var values = new List<string>();
            distortion.GetCurveInformation(labels, values);
            Assert.Equal(1600, distortion.Frequency);
            Assert.Contains(2.5.ToString("F2") + " %", values);
            Assert.Contains(1.5.ToString("F2") + " %", values);
        }

        [Fact]
        public void DistortionResultsMeasuredWithACustomBatteryAreReadBack()
        {
            var battery = new BatterySimulatorType(BatterySimulatorTypes.Custom, "Rechargeable", 1250, 2.5);
            var setup = new TestSetupHarmonicDistortion(HITTestTypes.HarmonicDistortion, ProtocolType.MANUFACTURING);
            var harmonic = new HarmonicDistortionTest(setup, EarSide.Left, 70, battery, false);
            harmonic.AddPoint(new DistortionPoint { Frequency = 800, DistortionTotal = 2.5, Distortion2 = 2.0, Distortion3 = 1.5 });
            var intermodulation = new IntermodulationDistortionTest(new TestSetupIntermodulationDistortion(HITTestTypes.IntermodulationDistortion, ProtocolType.MANUFACTURING), EarSide.Left, 70, battery, false);
            intermodulation.AddPoint(new DistortionPoint { Frequency = 1000, DistortionTotal = 3.0, Distortion2 = 2.0, Distortion3 = 1.0 });

            foreach (TestData saved in new TestData[] { harmonic, intermodulation })
            {
                XmlDocument document = XmlHelper.CreateDocument("Measured");
                saved.SaveData(document.DocumentElement);
                TestData loaded = saved is HarmonicDistortionTest
                    ? (TestData)new HarmonicDistortionTest(setup, EarSide.Left, 70, Battery, true)
                    : new IntermodulationDistortionTest(saved.Settings, EarSide.Left, 70, Battery, true);
                loaded.LoadData(document.DocumentElement, RecordingMethod.FFT);
                Assert.Equal("Rechargeable", loaded.BatteryType.Text);
                Assert.Equal(2.5, loaded.BatteryType.Impedance, 6);
            }
        }
    }
}
