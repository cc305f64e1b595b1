/*
 * Checks REM results on curves made in the tests: gains derived from responses, manual gain
 * entries and their edit lists, and a session holding every result type written to and read back
 * from a standalone database. It also checks the 1/24-octave frequency grid, HL to SPL offsets,
 * the MLE table, and overlays and standard curves read from a temporary install. Tests that call
 * LoadSettings share the GeneralSettings singleton, so each of those reloads from its own RemData
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using REMCommon;
using REMCommon.Overlay;
using ZALNERO.REM.SettingsData;
using ZALNERO.REM.TestData;

namespace Tests.REM
{
    /// <summary>
    /// REM's results (ZALNERO.REM.TestData) on curves made here: the gains derived from the responses, every
    /// result type and the stored targets through a session in the database, and REMCommon's frequency
    /// grid, HL to SPL offsets, MLE table and overlays.
    /// </summary>
    public class RemResultsTests
    {
        [Fact]
        public void TheInsertionGainIsTheAidedLessTheUnaidedResponse()
        {
            // The protocol comes from the shipped factory settings; IndexOf returns the first test
            // of a type, and -1 when there is none, which would make the indexing throw.
            ProtocolSetup protocol = RemData.FactoryProtocol();
            // The arguments are the test's settings, the ear, an input level of 65 and false,
            // which leaves the test open for new points.
            var reig = new REIGTest(protocol.Tests[RemData.IndexOf(protocol, REMTestType.REIG)], EarSide.Right, 65, false);
            // At 1000 Hz the unaided curve is 67 and the aided 86; at 4000 Hz they are 80 and 89.
            XYPoint[] reur = RemData.Curve(f => 65 + (f > 2000 ? 15 : 2));
            XYPoint[] rear = RemData.Curve(f => 85 + f / 1000.0);
            for (int i = 0; i < reur.Length; i++)
            {
                // Points are paired by index, so both curves must share the same frequency list.
                reig.AddPoint(reur[i], rear[i]);
            }

            Assert.Equal(rear, reig.REARData);
            // Gain at 1000 Hz is 86 − 67 = 19, compared to 9 decimal places.
            Assert.Equal(86 - 67, reig.REAGData[Array.FindIndex(reur, p => p.X == 1000)].Y, 9);
            // At 4000 Hz the unaided step above 2000 Hz gives 89 − 80 = 9.
            Assert.Equal(89 - 80, reig.REAGData[Array.FindIndex(reur, p => p.X == 4000)].Y, 9);

            // A stored test is read-only: it takes no new points.
            var stored = new REIGTest(protocol.Tests[RemData.IndexOf(protocol, REMTestType.REIG)], EarSide.Right, 65, true);
            // The last constructor argument, true, marks the test as stored.
            Assert.Throws<InvalidOperationException>(() => stored.AddPoint(reur[0], rear[0]));
        }

        [Fact]
        public void TheUnaidedGainOfASpeechRecordingIsReadAtTheEditIntensities()
        {
            ProtocolSetup protocol = RemData.FactoryProtocol();
            var reur = new REURTest(protocol.Tests[RemData.IndexOf(protocol, REMTestType.REUR)], EarSide.Left, 65, false);
            // A gain of f/1000 gives 1 dB at 1000 Hz and 4 dB at 4000 Hz.
            foreach (XYPoint point in RemData.Curve(f => f / 1000.0))
            {
                reur.GainData.Add(point);
            }

            // The factory REUR plays a noise (a spectrum recording): its gain is interpolated at the
            // edit frequencies and cut to whole dB; a manual entry is returned as it was set.
            Assert.Equal(RecordingType.FFT, REMUtility.RecordingType(reur.Settings.StimulusType));
            // Both asked frequencies are points of the curve, so the expected values are exactly 1
            // and 4.
            var edit = reur.GetEditDataGain(new[] { 1000, 4000 });
            Assert.Equal(new[] { new XYPoint(1000, 1), new XYPoint(4000, 4) }, edit);

            reur.SetManualDataGain(new[] { new XYPoint(500, 4.5) });
            Assert.Equal(RecordedMethod.ManualyEntered, reur.CurveRecordedMethod);
            // The manual point at 500 Hz is returned although 1000 Hz was asked for, so a manual
            // entry is not read at the requested frequencies.
            Assert.Equal(new[] { new XYPoint(500, 4.5) }, reur.GetEditDataGain(new[] { 1000 }));
        }

        [Fact]
        public void ASessionWithEveryResultAndItsTargetsGoesThroughTheDatabase()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rem-db-" + Guid.NewGuid());
            try
            {
                SessionData session = RemSessions.MakeSession();
                // The session is written through one database interface and read back below
                // through a second one opened on the same folder.
                IClient client = new SAInterface(folder).CurrentClient;
                RemSessions.Store(session, client, DateTime.Now);

                // Single fails unless exactly one REM session was stored.
                var stored = new SessionData(new SAInterface(folder).CurrentClient.GetSessions(ModuleId.REM).Single());
                ProtocolSetup protocol = stored.Protocol;
                // The protocol read back must list the same test types in the same order.
                Assert.Equal(session.Protocol.Tests.Select(t => t.TestType).ToArray(), protocol.Tests.Select(t => t.TestType).ToArray());
                // The data sets are looked up by the position of their type in the protocol, so
                // the sets follow the protocol's test order.
                Func<REMTestType, TestDataSet> set = type => stored.TestDataSets[RemData.IndexOf(protocol, type)];

                var reur = (REURTest)set(REMTestType.REUR).Tests.Single();
                Assert.Equal(RemSessions.Unaided, reur.MeasurementData);
                // The unaided gain is the response less the 65 dB input level, point by point.
                Assert.Equal(RemSessions.Unaided.Select(p => new XYPoint(p.X, p.Y - 65)), reur.GainData);

                var reig = (REIGTest)set(REMTestType.REIG).Tests.Single();
                Assert.Equal(RemSessions.InsertionGain, reig.MeasurementData);
                TargetData target = set(REMTestType.REIG).Targets.Single();
                Assert.Equal(EarSide.Right, target.EarSide);
                Assert.Equal(65, target.InputLevel);
                Assert.Equal(RemSessions.Target, target.TargetDataList);

                var recd = (RECDTest)set(REMTestType.RECD).Tests.Single();
                Assert.Equal(RemSessions.Coupler, recd.CouplerMeasurementData);
                Assert.Equal(RemSessions.Ear, recd.EarMeasurementData);
                // RECD is the ear measurement less the coupler measurement at the same index.
                Assert.Equal(RemSessions.Ear.Select((p, i) => new XYPoint(p.X, p.Y - RemSessions.Coupler[i].Y)), recd.MeasurementData);

                var inputOutput = (InputOutputTest)set(REMTestType.InputOutput).Tests.Single();
                Assert.Equal(1600, inputOutput.Frequency);
                Assert.Equal(RemSessions.Output, inputOutput.MeasurementData);

                var speech = (SpeechMapTest)set(REMTestType.SpeechMap).Tests.Single();
                Assert.Equal(RemSessions.Aided, speech.MeasurementData);
                Assert.Equal(RemSessions.Unaided, speech.ReferenceData);
                Assert.Equal(0.62, speech.SIIValueAided, 9);

                var visible = (VisibleSpeechTest)set(REMTestType.VisibleSpeech).Tests.Single();
                Assert.Equal(RemSessions.Aided, visible.AidedMeasurementDataAverage);
                Assert.Equal(RemSessions.Unaided, visible.UnaidedMeasurementDataAverage);

                TestDataSet combined = set(REMTestType.ResponseGainInputOutput);
                // The combined type holds two tests, an aided response and then an input-output
                // test, in that order.
                Assert.Equal(new[] { REMTestType.REAR, REMTestType.InputOutput }, combined.Tests.Select(t => t.Settings.TestType).ToArray());
                Assert.Equal(RemSessions.Aided, combined.Tests[0].MeasurementData);

                Assert.Equal(RemSessions.ThresholdHL, stored.HearingThresholdLevelRight);
                Assert.Equal(-20, stored.MinimumGainChartIntensity);
                Assert.True(reig.ShowCurveAsGain);
            }
            finally
            {
                if (Directory.Exists(folder))
                {
                    // Runs in finally, so the database folder is removed even when an assertion
                    // fails.
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void TheGridTheHLToSPLOffsetsAndTheMLETableGiveTheirValues()
        {
            // The 1/24-octave grid: 1000 Hz at index 96, 2000 Hz one octave (24 steps) higher.
            var grid = new OctaveFrequencyList();
            // Index 96 is 1000 Hz, and 24 steps make one octave, so index 120 is 2000 Hz.
            Assert.Equal(1000, grid.GetFrequency(96));
            Assert.Equal(2000, grid.GetFrequency(96 + 24));

            // HL to SPL adds the offset of the frequency; the session shows its audiogram in SPL
            // and takes the offsets back off (interpolated between the table's frequencies).
            Assert.Equal(new XYPoint(1000, 47.5), HLToSPL.GetSPLValue(new XYPoint(1000, 40)));
            var session = new SessionData();
            session.HearingThresholdLevelLeft = new[] { new XYPoint(500, 30), new XYPoint(1000, 40) };
            // At 500 Hz the offset is 13.5, so 30 HL becomes 43.5 SPL.
            Assert.Equal(new[] { new XYPoint(500, 43.5), new XYPoint(1000, 47.5) }, session.HearingThresholdLevelInSPLLeft);
            // The conversion array is indexed by frequency in Hz.
            double[] conversion = session.ConversionSPLtoHL;
            Assert.Equal(7.5, conversion[1000], 9);
            Assert.Equal(13.5, conversion[500], 9);
            // 707 Hz lies about half an octave above 500 Hz, and the expected value is the
            // midpoint 10.5, compared to one decimal place.
            Assert.Equal((13.5 + 7.5) / 2, conversion[707], 1);
            // Converting 47.5 SPL back at 1000 Hz subtracts the same 7.5 and gives 40 HL.
            Assert.Equal(new[] { new XYPoint(1000, 40) }, session.ConvertSPLtoHL(new[] { new XYPoint(1000, 47.5) }));

            // The MLE of a BTE at the table's own frequencies, on the grid.
            var mle = new MLETable(RecordingMethod.Octave_1_24, 100, 10000, ZenveNo.FittingPrescription.HearingAidStyle.BTE);
            // Indices 96 and 120 are 1000 Hz and 2000 Hz on the same grid, giving 1.0 and 3.3.
            Assert.Equal(1.0, mle.MLECompensation[96], 6);
            Assert.Equal(3.3, mle.MLECompensation[120], 6);
        }

        [Fact]
        public void AThirdOctaveStepFindsTheGridEntryBelowAFrequencyBetweenTwoSteps()
        {
            // 1031 Hz lies between the third-octave entries 1000 Hz (index 96) and 1250 Hz (104).
            var grid = new OctaveFrequencyList();
            // The third-octave step finds the grid entry at or below the frequency, index 96, and
            // not the next step at 104.
            Assert.Equal(96, grid.GetNearestFrequencyIndex(1031, OctaveFrequencyList.octaveStep.STEP_3_OCT));
        }

        [Fact]
        public void TheFactoryOverlaysAndTheUsersImportedOnesAreKeptApart()
        {
            using (var data = new RemData())
            {
                // GeneralSettings is a singleton, so loading from this test's install path
                // replaces whatever an earlier test loaded.
                GeneralSettings settings = GeneralSettings.Instance;
                settings.LoadSettings(data.InstallPath);
                var factory = new[] { new Guid("1d0c6e3a-5b7f-4c2e-8a90-3f1e2d4c5b01"), new Guid("1d0c6e3a-5b7f-4c2e-8a90-3f1e2d4c5b03") };
                // Assert.Equal compares sequences in order, so the overlays come back in the order
                // of the Guids asked for.
                Assert.Equal(new[] { "u", "s" }, settings.OverlayManager.GetOverlays(factory.ToList()).Select(o => o.Phoneme));

                var imported = new Overlay { Guid = Guid.NewGuid() };
                imported.SetPhoneme(2000, 35, "f");
                settings.OverlayManager.Import(new[] { imported }.ToList());
                // SaveSettings writes UserSettings.xml in the module folder.
                settings.SaveSettings();

                // The user file holds only the imported overlay; a new reading finds all four.
                string user = File.ReadAllText(Path.Combine(data.ModuleFolder, "UserSettings.xml"));
                Assert.Contains(imported.Guid.ToString(), user);
                Assert.DoesNotContain(factory[0].ToString(), user);
                // A new manager drops the overlays held in memory, so the reload below can only
                // find what the two settings files hold.
                settings.OverlayManager = new OverlayManager();
                settings.LoadSettings(data.InstallPath);
                Assert.Equal("f", settings.OverlayManager.GetOverlays(new[] { imported.Guid }.ToList()).Single().Phoneme);
                // Both factory overlays are still found after the reload, though the user file
                // holds neither.
                Assert.Equal(2, settings.OverlayManager.GetOverlays(factory.ToList()).Count);
            }
        }

        [Fact]
        public void AnRECDStandardCurveIsReadFromTheModuleFolder()
        {
            using (var data = new RemData())
            {
                // Settings are loaded first so the module folder is known when the standard curve
                // file is read later.
                GeneralSettings.Instance.LoadSettings(data.InstallPath);
                File.WriteAllText(Path.Combine(data.ModuleFolder, "RECDStandardCurves.xml"),
                    "<REURStandardCurves><Standard Name=\"Oticon\"><Curve Angle=\"0\"><Age AgeInterval=\"Adult\">"
                    + "<Point><Frequency>1000</Frequency><Level>5.5</Level></Point></Age></Curve></Standard></REURStandardCurves>");
                ProtocolSetup protocol = RemData.FactoryProtocol();
                var recd = new RECDTest(protocol.Tests[RemData.IndexOf(protocol, REMTestType.RECD)], EarSide.Right, 65, false);

                // Right ear, angle zero and adult match the single curve written above, whose one
                // point at 1000 Hz becomes the measurement.
                recd.LoadStandardCurve(new StandardCurve(EarSide.Right, ZenveNo.FittingPrescription.AzimuthAngle.Zero, ZenveNo.FittingPrescription.Age.Adult, false));
                Assert.Equal(new[] { new XYPoint(1000, 5.5) }, recd.MeasurementData);
            }
        }

        [Fact]
        public void AManualGainPassedBackFromItsEditListIsKept()
        {
            ProtocolSetup protocol = RemData.FactoryProtocol();
            var reur = new REURTest(protocol.Tests[RemData.IndexOf(protocol, REMTestType.REUR)], EarSide.Left, 65, false);
            XYPoint[] gain = { new XYPoint(500, 4.5), new XYPoint(1000, 6) };
            reur.SetManualDataGain(gain);

            // The edit list of a manual entry is handed back unchanged, as an editor would.
            reur.SetManualDataGain(reur.GetEditDataGain(new[] { 1000 }));
            Assert.Equal(gain, reur.GainData);
        }
    }
}
