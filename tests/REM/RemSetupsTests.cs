/*
 * Checks that REM protocols survive a write to and read from settings XML, and that default target
 * settings reach the user settings file. ProtocolElement lays out a protocol as a Protocol element
 * of a REMSettings document, which ProtocolSetup.LoadSettings reads back into a fresh protocol;
 * Test<T> picks a test setup by type through RemData.IndexOf. The first test changes a setting of
 * each kind of test setup and swaps the NAL-NL1 target settings for DSL m[i/o] before the round
 * trip. The last test builds a program data folder of shipped files, a user file holding the
 * factory protocol, lets MainData save defaults, and reads that file back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;
using ZenveNo.FittingPrescription;
using ZenveNo.XmlTools;
using REMCommon;
using ZALNERO.REM.SettingsData;
using ZALNERO.REM.TestData;

namespace Tests.REM
{
    /// <summary>
    /// REM's protocols (ZALNERO.REM.SettingsData): the test setups and the NAL-NL1 and DSL m[i/o] target parameters as
    /// the settings files hold them, and the default target settings MainData saves.
    /// </summary>
    public class RemSetupsTests
    {
        /// <summary>
        /// The protocol as a Protocol element of the settings files.
        /// </summary>
        private static XmlElement ProtocolElement(ProtocolSetup protocol)
        {
            // The element holds the name (with the guid as an attribute), the protocol's own
            // settings and then one Test element per test, in the protocol's test order.
            XmlDocument document = XmlHelper.CreateDocument("REMSettings");
            XmlElement element = XmlHelper.AddElement(document.DocumentElement, "Protocol");
            XmlHelper.AddElement(element, "ProtocolName", protocol.ProtocolName).SetAttribute("guid", protocol.Guid.ToString());
            protocol.GetSettingsAsXml(XmlHelper.AddElement(element, "Settings"));
            foreach (TestSetup test in protocol.Tests)
            {
                test.GetSettingsAsXml(XmlHelper.AddElement(element, "Test"), true, false);
            }
            return element;
        }

        /// <summary>
        /// The cast throws InvalidCastException when the setup found for that type is not a T.
        /// </summary>
        private static T Test<T>(ProtocolSetup protocol, REMTestType type) where T : TestSetup
        {
            return (T)protocol.Tests[RemData.IndexOf(protocol, type)];
        }

        [Fact]
        public void TheTestSetupsAndTargetParametersOfAProtocolAreSavedAndReadBack()
        {
            ProtocolSetup protocol = RemData.FactoryProtocol();
            // Eight tests in this order; the other lookups by type rely on each type occurring
            // exactly once.
            Assert.Equal(new[] { REMTestType.REUR, REMTestType.REAR, REMTestType.REIG, REMTestType.RECD, REMTestType.InputOutput,
                                 REMTestType.SpeechMap, REMTestType.VisibleSpeech, REMTestType.ResponseGainInputOutput },
                         protocol.Tests.Select(t => t.TestType).ToArray());
            var nal = (TargetSettimgsNAL_NL1)protocol.TargetSettings;
            Assert.Equal(FittingPrescriptionType.NAL_NL1, nal.FittingPrescriptionType);
            // The factory REUR levels, so the 50 and 70 set below can only come back from the
            // stored XML.
            Assert.Equal(new List<int> { 55, 65, 80 }, Test<TestSetupCommon>(protocol, REMTestType.REUR).InputLevel);

            Test<TestSetupCommon>(protocol, REMTestType.REUR).InputLevel = new List<int> { 50, 70 };
            Test<TestSetupCommon>(protocol, REMTestType.REIG).SmoothingIndex = 2;
            var recd = Test<TestSetupRECD>(protocol, REMTestType.RECD);
            recd.CouplerUsed = CouplerType.Coupler_EarSimIEC711;
            recd.InputLevel = 60;
            var inputOutput = Test<TestSetupInputOutput>(protocol, REMTestType.InputOutput);
            inputOutput.EndInputLevel = 85;
            inputOutput.StimulusFrequencey = 2000;
            var speechMap = Test<TestSetupSpeechMap>(protocol, REMTestType.SpeechMap);
            // A fresh guid, so a match after reading can come only from what was written.
            Guid overlay = Guid.NewGuid();
            speechMap.ShowSII = true;
            speechMap.ListOverlays = new List<Guid> { overlay };
            var combined = Test<TestSetupResponseGainInputOutput>(protocol, REMTestType.ResponseGainInputOutput);
            // Two flags joined with a bitwise or; the whole combined value has to come back.
            combined.CurvePrintState = ResponseGainInputOutputCurveState.ShowInsertionGain | ResponseGainInputOutputCurveState.ShowInputOutSPL;
            combined.InputOutputSetup.SweepSpeed = 5;
            // The target settings change kind, not only values: reading back casts to
            // TargetSettingsDSLmio, which throws if the NAL-NL1 kind were restored instead.
            protocol.TargetSettings = new TargetSettingsDSLmio
                {
                    CircuitType = CircuitTypeDSL_mi_o.WDRC,
                    EnvironmentType = EnvironmentTypeDSL_mi_o.Noise,
                    ClientType = ClientType.Patriatic,
                    VentSize = VentTypes.OPEN,
                    HeadOrientation = AzimuthAngle.FortyFive
                };

            // LoadSettings returns the protocol it filled, so the new instance is read into and
            // kept in one step.
            ProtocolSetup read = new ProtocolSetup().LoadSettings(ProtocolElement(protocol), true);

            Assert.Equal(protocol.ProtocolName, read.ProtocolName);
            Assert.Equal(new List<int> { 50, 70 }, Test<TestSetupCommon>(read, REMTestType.REUR).InputLevel);
            Assert.Equal(2, Test<TestSetupCommon>(read, REMTestType.REIG).SmoothingIndex);
            Assert.Equal(CouplerType.Coupler_EarSimIEC711, Test<TestSetupRECD>(read, REMTestType.RECD).CouplerUsed);
            Assert.Equal(60, Test<TestSetupRECD>(read, REMTestType.RECD).InputLevel);
            Assert.Equal(85, Test<TestSetupInputOutput>(read, REMTestType.InputOutput).EndInputLevel);
            Assert.Equal(2000, Test<TestSetupInputOutput>(read, REMTestType.InputOutput).StimulusFrequencey);
            Assert.True(Test<TestSetupSpeechMap>(read, REMTestType.SpeechMap).ShowSII);
            Assert.Equal(new[] { overlay }, Test<TestSetupSpeechMap>(read, REMTestType.SpeechMap).ListOverlays);
            var readCombined = Test<TestSetupResponseGainInputOutput>(read, REMTestType.ResponseGainInputOutput);
            Assert.Equal(combined.CurvePrintState, readCombined.CurvePrintState);
            Assert.Equal(5, readCombined.InputOutputSetup.SweepSpeed);
            // The combined test's response part reads back as a REAR setup although nothing here
            // set it.
            Assert.Equal(REMTestType.REAR, readCombined.ResponseSetup.TestType);

            var dsl = (TargetSettingsDSLmio)read.TargetSettings;
            Assert.Equal(CircuitTypeDSL_mi_o.WDRC, dsl.CircuitType);
            Assert.Equal(EnvironmentTypeDSL_mi_o.Noise, dsl.EnvironmentType);
            Assert.Equal(ClientType.Patriatic, dsl.ClientType);
            Assert.Equal(VentTypes.OPEN, dsl.VentSize);
            Assert.Equal(AzimuthAngle.FortyFive, dsl.HeadOrientation);
        }

        [Fact]
        public void ACloneOfASpeechMapSetupHasItsOwnOverlays()
        {
            var setup = new TestSetupSpeechMap(REMTestType.SpeechMap) { ListOverlays = new List<Guid> { Guid.NewGuid() } };
            var clone = (TestSetupSpeechMap)setup.Clone();
            // Clearing the clone's list leaves the original's single guid in place, so the clone
            // has its own list, not a shared one.
            clone.ListOverlays.Clear();
            Assert.Single(setup.ListOverlays);
        }

        [Fact]
        public void TheDefaultTargetSettingsOfAProtocolAreSavedInTheUserSettings()
        {
            // The suite folder under the common application data folder, handed to MainData below.
            string suite = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evrovex", "Titan Suite");
            // The using block disposes the program data folder at the end of the test, also on a
            // failed assertion.
            using (var data = new ProgramData(Path.Combine("Evrovex", "Titan Suite", "Rem")))
            {
                foreach (string file in new[] { "FactorySettings.xml", "REMSettings.xsd" })
                {
                    // The shipped factory settings and their schema, copied from the source tree's
                    // data folder.
                    File.Copy(Repo.Path("data", "ZALNERO.REM.SettingsData", file), Path.Combine(data.Folder, file));
                }
                // The user's settings hold a copy of the factory protocol.
                var user = new XmlDocument();
                // The shipped user settings file, extended below and saved into the test folder.
                user.Load(Repo.Path("data", "ZALNERO.REM.SettingsData", "UserSettings.xml"));
                // ProtocolElement builds its element in its own XmlDocument, so it is imported
                // first; appending a node of another document throws ArgumentException.
                user.DocumentElement.AppendChild(user.ImportNode(ProtocolElement(RemData.FactoryProtocol()), true));
                string userFile = Path.Combine(data.Folder, "UserSettings.xml");
                user.Save(userFile);

                MainData main = MainData.Instance(false, suite);
                ProtocolSetup protocol = RemData.FactoryProtocol();
                // WDRC and a non-adult client type, both to be checked after saving.
                protocol.TargetSettings = new TargetSettingsDSLmio { CircuitType = CircuitTypeDSL_mi_o.WDRC, ClientType = ClientType.Patriatic };
                main.SaveDefaultFittingPrescription(protocol);

                // The protocol's default targets are now DSL m[i/o]; the client's type is not part of
                // the defaults.
                user.Load(userFile);
                // SelectSingleNode takes the first Protocol element of the reloaded user file.
                ProtocolSetup read = new ProtocolSetup().LoadSettings(XmlHelper.SelectSingleNode(user.DocumentElement, "Protocol"), true);
                var dsl = Assert.IsType<TargetSettingsDSLmio>(read.TargetSettings);
                Assert.Equal(CircuitTypeDSL_mi_o.WDRC, dsl.CircuitType);
                // Adult comes back in place of the Patriatic set before saving.
                Assert.Equal(ClientType.Adult, dsl.ClientType);
            }
        }
    }
}
