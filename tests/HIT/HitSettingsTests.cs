/*
 * Saves a changed copy of the shipped "Extended" HIT protocol through MainData and checks that a
 * second MainData, opened on the same install path, loads it back unchanged. The copy gets changes
 * in several of its test setups, each reached by test type through Test<T>, and is then inserted
 * and saved. The reloaded protocol is found by Guid, compared test by test through Xml, and
 * checked for the changed values.
 */
using System;
using System.Linq;
using System.Xml;
using Xunit;
using ZenveNo.XmlTools;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.SettingsData;
using ZALNERO.HIT.TestData;

namespace Tests.HIT
{
    /// <summary>
    /// HIT protocols and their per-test setups (ZALNERO.HIT.SettingsData) saved into the user settings and loaded back.
    /// </summary>
    public class HitSettingsTests
    {
        /// <summary>
        /// Serializes one test setup under a fresh "Test" root, so that a saved and a loaded setup
        /// can be compared as whole strings, including settings the test never touches.
        /// </summary>
        private static string Xml(TestSetup setup)
        {
            XmlDocument document = XmlHelper.CreateDocument("Test");
            setup.GetSettingsAsXml(document.DocumentElement, true);
            return document.OuterXml;
        }

        /// <summary>
        /// An explicit cast, so a setup of another class throws InvalidCastException instead of
        /// giving null.
        /// </summary>
        private static T Test<T>(ProtocolSetup protocol, HITTestTypes type) where T : TestSetup
        {
            return (T)protocol.GetTest(type);
        }

        [Fact]
        public void AProtocolWithChangedTestSetupsIsSavedAndLoadedBack()
        {
            using (var data = new HitData())
            {
                var main = new MainData(false, data.InstallPath, false);
                // Cloned so that the edits below leave the loaded Extended protocol as it is;
                // Single throws unless exactly one protocol has that name.
                var protocol = (ProtocolSetup)main.Protocols.Single(p => p.ProtocolName == "Extended").Clone();
                protocol.ProtocolName = "Changed";
                // Cleared before the insert; the reload finds the protocol by whatever Guid it
                // holds after InsertNewProtocol and SaveProtocol.
                protocol.Guid = Guid.Empty;
                protocol.FactoryProtocol = false;
                protocol.Readonly = false;
                protocol.DisplayCombinedScreen = true;

                var combined = Test<TestSetupResponseGainInputOutput>(protocol, HITTestTypes.ResponseGainInputOutput);
                combined.CurvePrintState = ResponseGainInputOutputCurveState.fgSPL | ResponseGainInputOutputCurveState.bg1Gain;
                combined.ResponseSetup.StopFreq = 8000;
                combined.InputOutputSetup.StimulusFrequency = 1000;
                combined.InputOutputSetup.ShowGainValues = true;

                var directionality = Test<TestSetupCommon>(protocol, HITTestTypes.Directionality);
                directionality.UpperLimits.Add(1000, 90.5);
                directionality.LowerLimits.Add(1000, 60);
                directionality.InputLevel[0] = 65;
                directionality.ShowAsResponseCurve = false;
                directionality.Coupler = CouplerType.Coupler_EarSimIEC711;
                Test<TestSetupCommon>(protocol, HITTestTypes.CoilResponseCurve).PercentileAnalysisSettings.Percentiles = new System.Collections.Generic.List<int> { 10, 50, 90 };

                var distortion = Test<TestSetupIntermodulationDistortion>(protocol, HITTestTypes.IntermodulationDistortion);
                // Read, changed and stored back, so the change reaches the list even if its
                // element is a value type.
                var limit = distortion.FrequencyLimits[0];
                limit.PercentTHD = 3.5;
                distortion.FrequencyLimits[0] = limit;

                var coil = Test<TestSetupHarmonicDistortion>(protocol, HITTestTypes.CoilHarmonicDistortion);
                // Cleared first, so the custom battery is the only entry and sits at index 0 when
                // read back.
                coil.BatterySimulator.Clear();
                coil.BatterySimulator.Add(new BatterySimulatorType(BatterySimulatorTypes.Custom, "Rechargeable", 1250, 2.5));

                Test<TestSetupSingleFrequency>(protocol, HITTestTypes.SingleFrequency).Frequency = 2500;
                Test<TestSetupDelay>(protocol, HITTestTypes.Delay).InputLevel = 65;
                Test<TestSetupPause>(protocol, HITTestTypes.Pause).Comment = "Change the battery";

                main.InsertNewProtocol(protocol);
                Assert.True(main.SaveProtocol(protocol));

                // A new MainData reads the protocols back from the saved settings, not from the
                // instance that saved them.
                ProtocolSetup loaded = new MainData(false, data.InstallPath, false).Protocols.Single(p => p.Guid == protocol.Guid);
                Assert.Equal("Changed", loaded.ProtocolName);
                Assert.True(loaded.DisplayCombinedScreen);
                // Not set above, so it is carried over from the cloned Extended protocol.
                Assert.Equal(ProtocolType.IEC805_Ed_2, loaded.ProtocolType);
                // Same test types in the same order, which lets the loop below pair the tests by
                // index.
                Assert.Equal(protocol.Tests.Select(t => t.TestType), loaded.Tests.Select(t => t.TestType));
                for (int i = 0; i < protocol.Tests.Count; i++)
                {
                    Assert.Equal(Xml(protocol.Tests[i]), Xml(loaded.Tests[i]));
                }

                Assert.Equal(90.5, Test<TestSetupCommon>(loaded, HITTestTypes.Directionality).UpperLimits[1000]);
                Assert.Equal(new[] { 10, 50, 90 }, Test<TestSetupCommon>(loaded, HITTestTypes.CoilResponseCurve).PercentileAnalysisSettings.Percentiles);
                Assert.Equal(3.5, Test<TestSetupIntermodulationDistortion>(loaded, HITTestTypes.IntermodulationDistortion).FrequencyLimits[0].PercentTHD);
                var battery = (BatterySimulatorType)Test<TestSetupHarmonicDistortion>(loaded, HITTestTypes.CoilHarmonicDistortion).BatterySimulator[0];
                Assert.Equal("Rechargeable", battery.Text);
                // The 1250 given at construction reads back as 1.25 volts, checked to six decimal
                // places.
                Assert.Equal(1.25, battery.VoltageInVolts, 6);
                var loadedCombined = Test<TestSetupResponseGainInputOutput>(loaded, HITTestTypes.ResponseGainInputOutput);
                Assert.Equal(ResponseGainInputOutputCurveState.fgSPL | ResponseGainInputOutputCurveState.bg1Gain, loadedCombined.CurvePrintState);
                Assert.Equal(1000, loadedCombined.InputOutputSetup.StimulusFrequency);
            }
        }
    }
}
