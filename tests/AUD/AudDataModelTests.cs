using System;
using System.IO;
using System.Linq;
using Xunit;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.AUDData.DataSets;
using ZALNERO.AUD.SettingsData;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace Tests.AUD
{
    /// <summary>
    /// The AUD data model as a test of the audiometer fills it: a current session with a protocol,
    /// whose tone curves give the pure tone average and the AMA percentage hearing loss, and which
    /// the session saves into the database and reads back.
    /// </summary>
    public class AudDataModelTests
    {
        /// <summary>
        /// A current session whose protocol averages 500, 1000 and 2000 Hz.
        /// </summary>
        internal static Session NewSession()
        {
            var session = new Session("Examiner One", false);
            var protocol = new Protocol { ProtocolName = "AUD test", Guid = Guid.NewGuid() };
            protocol.ToneSettings.FletcherFrequencies = new System.Collections.Generic.List<int> { 500, 1000, 2000 };
            session.Protocol = protocol;
            return session;
        }

        /// <summary>
        /// Unaided air conduction hearing levels of one ear at the four AMA frequencies.
        /// </summary>
        internal static ToneData AirCurve(EarSide side, double at500, double at1000, double at2000, double at4000)
        {
            var curve = new ToneData(side, THCondidtion.Unaided, ConductionTypes.AC, SubMeasurementTypes.HL, false);
            curve.AddThreshold(new TonePoint(500, at500, int.MinValue, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
            curve.AddThreshold(new TonePoint(1000, at1000, int.MinValue, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
            curve.AddThreshold(new TonePoint(2000, at2000, int.MinValue, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
            curve.AddThreshold(new TonePoint(4000, at4000, int.MinValue, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
            return curve;
        }

        [Fact]
        public void ThePureToneAverageAndTheAmaHearingLossComeFromTheAirConductionThresholds()
        {
            Session session = NewSession();
            ToneDataSet tones = session.TestDataSet.ToneDataSet;
            tones.Add(AirCurve(EarSide.Right, 40, 40, 50, 60));

            // The average of 40, 40 and 50 dB; the AMA table gives 4.9 + 10.2 + 22.4 + 11.2 %.
            Assert.Equal(130.0 / 3, tones.GetPTAValue(EarSide.Right), 6);
            Assert.Equal(48.7, tones.GetCPTValue(EarSide.Right), 6);
            // The other ear has no thresholds.
            Assert.Equal(double.MinValue, tones.GetPTAValue(EarSide.Left));

            // A masked threshold counts instead of the unmasked one at its frequency.
            tones[0].AddThreshold(new TonePoint(2000, 70, 60, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
            Assert.Equal(150.0 / 3, tones.GetPTAValue(EarSide.Right), 6);
            Assert.Equal(4.9 + 10.2 + 32.2 + 11.2, tones.GetCPTValue(EarSide.Right), 6);
        }

        [Fact]
        public void ASessionSavedIntoTheDatabaseReadsBackWithItsResults()
        {
            string folder = Path.Combine(Path.GetTempPath(), "aud-" + Guid.NewGuid());
            try
            {
                var database = new SAInterface(Path.Combine(folder, "Database"));
                var client = (Client)database.CurrentClient;

                Session session = NewSession();
                TestDataSet data = session.TestDataSet;
                ToneData right = AirCurve(EarSide.Right, 40, 40, 50, 60);
                right.AddThreshold(new TonePoint(2000, 70, 60, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
                data.ToneDataSet.Add(right);
                var bone = new ToneData(EarSide.Left, THCondidtion.Unaided, ConductionTypes.BC, SubMeasurementTypes.HL, false);
                bone.AddThreshold(new TonePoint(1000, 25, int.MinValue, ThresholdStatus.NotHeard, "B71", ConductionTypes.AC));
                data.ToneDataSet.Add(bone);

                var speech = new SpeechData(EarSide.Right, EarSide.Right, EarSide.Undefined, (Ch2EarSide)(-1), THCondidtion.Unaided,
                    ConductionTypes.AC, ConductionTypes.None, SpeechMeasurementTypes.WR1, SubMeasurementTypes.HL, false);
                speech.AddThreshold(new SpeechPoint(40, int.MinValue, 30, 25, ThresholdStatus.Heard));
                speech.AddThreshold(new SpeechPoint(50, int.MinValue, 70, 25, ThresholdStatus.Heard));
                data.SpeechDataSet.Add(speech);

                var weber = new WeberData(false);
                weber.AddThreshold(new WeberPoint(500, 30, ThresholdStatus.HeardCenter, InputTypes.Tone));
                data.WeberDataSet.Add(weber);
                data.SisiDataSet.Add(new SisiData(false) { EarSide = EarSide.Left, Frequency = 1000, Result = 80 });
                data.MLDDataSet.Add(new MLDData(500, false) { S0Threshold = 30, SPiThreshold = 20, NPiThreshold = 25 });
                // Six scored sentences of a track give the SNR loss 25.5 - (5 + 5 + 4 + 3 + 2 + 1).
                QuickSinData quickSin = data.GetQuickSinData(EarSide.Right);
                int[] scores = { 5, 5, 4, 3, 2, 1 };
                for (int i = 0; i < scores.Length; i++)
                    quickSin.Add("List 1", new QuickSinSentence("Sentence" + i + ".wav", scores[i], false));
                Assert.Equal(5.5, quickSin.SNR, 6);

                // The database session is named after the protocol, which names the protocol when read.
                ISession stored = client.NewSession(session.Protocol.ProtocolName, ModuleId.AUD, DateTime.Now);
                session.Save(stored);
                stored.Save();

                ISession found = client.GetSessions(ModuleId.AUD).Single();
                var loaded = new Session(found);
                TestDataSet back = loaded.TestDataSet;

                Assert.Equal("Examiner One", loaded.Tester);
                Assert.Equal("AUD test", loaded.Protocol.ProtocolName);
                Assert.Equal(2, back.ToneDataSet.Count);
                ToneData rightBack = back.GetToneData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.AC, SubMeasurementTypes.HL);
                TonePoint at2000 = rightBack.FindThreshold(2000);
                Assert.Equal(50, at2000.UnmaskedIntensity);
                Assert.Equal(70, at2000.MaskedThersholdIntensity);
                Assert.Equal(60, at2000.MaskedThresholdIntensityMasked);
                Assert.Equal(ThresholdStatus.NotHeard, back.GetToneData(EarSide.Left, THCondidtion.Unaided, ConductionTypes.BC, SubMeasurementTypes.HL).FindThreshold(1000).UmaskedThresholdStatus);

                // The stored protocol's averaging frequencies give the same indexes as before.
                back.ToneDataSet.SetFletcherFrequencies = loaded.Protocol.ToneSettings.FletcherFrequencies;
                Assert.Equal(150.0 / 3, back.ToneDataSet.GetPTAValue(EarSide.Right), 6);
                Assert.Equal(4.9 + 10.2 + 32.2 + 11.2, back.ToneDataSet.GetCPTValue(EarSide.Right), 6);

                SpeechData speechBack = back.SpeechDataSet.Single();
                Assert.Equal(new[] { 30, 70 }, speechBack.Curve.Select(p => p.Score).ToArray());
                Assert.Equal(45, speechBack.SRT, 6);
                Assert.Equal(ThresholdStatus.HeardCenter, back.WeberDataSet.Single().Curve.Single().Status);
                Assert.Equal(80, back.GetSISIData(1000, EarSide.Left).Result);
                Assert.Equal(20, back.GetMLDData(500).SPiThreshold);
                Assert.Equal(5.5, back.GetQuickSinData(EarSide.Right).SNR, 6);
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A test for both ears that starts after the table got its set shows its masking levels
        /// in each ear's table, as one that was in the set already does.
        /// </summary>
        [Fact]
        public void TheMaskingTableShowsToneDataForBothEarsAddedToItsSet()
        {
            var tones = new ToneDataSet();
            using (var table = new ZALNERO.AUD.AUDUIControls.Components.ToneMaskingTable { EarSide = EarSide.Right, AvailableFrequencies = new[] { 2000, 4000 } })
            {
                table.ToneDataSet = tones;
                var both = new ToneData(EarSide.Both, THCondidtion.Unaided, ConductionTypes.FF, SubMeasurementTypes.HL, false);
                both.AddThreshold(new TonePoint(2000, 70, 60, ThresholdStatus.Heard, "FF", ConductionTypes.FF));
                tones.Add(both);

                // A masked threshold found later in the test shows as well.
                both.AddThreshold(new TonePoint(4000, 75, 55, ThresholdStatus.Heard, "FF", ConductionTypes.FF));

                var texts = ZALNERO.AUD.AUDUIControls.Components.ToneMaskingTable.GetControls(table).Select(c => c.Text).ToList();
                Assert.Contains("60", texts);
                Assert.Contains("55", texts);
            }
        }

        /// <summary>
        /// Masking levels of a test moved to the other ear no longer show in this ear's table when
        /// a masked threshold of this ear at their frequency is deleted.
        /// </summary>
        [Fact]
        public void TheMaskingTableShowsNoLevelOfATestMovedToTheOtherEar()
        {
            var tones = new ToneDataSet();
            using (var table = new ZALNERO.AUD.AUDUIControls.Components.ToneMaskingTable { EarSide = EarSide.Right, AvailableFrequencies = new[] { 2000 } })
            {
                table.ToneDataSet = tones;
                var unaided = new ToneData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.AC, SubMeasurementTypes.HL, false);
                unaided.AddThreshold(new TonePoint(2000, 70, 60, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
                tones.Add(unaided);
                var aided = new ToneData(EarSide.Right, THCondidtion.Aided, ConductionTypes.AC, SubMeasurementTypes.HL, false);
                aided.AddThreshold(new TonePoint(2000, 65, 55, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
                tones.Add(aided);

                aided.Earside = EarSide.Left;
                // The right ear's masked threshold is measured again and then deleted.
                unaided.AddThreshold(new TonePoint(2000, 70, 60, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
                unaided.DeleteThreshold(2000, 70, true);

                var texts = ZALNERO.AUD.AUDUIControls.Components.ToneMaskingTable.GetControls(table).Select(c => c.Text).ToList();
                Assert.DoesNotContain("55", texts);
            }
        }

        /// <summary>
        /// When one test of an ear is moved to the other ear, the masking levels of the ear's other
        /// tests of the same conduction stay in its table.
        /// </summary>
        [Fact]
        public void TheMaskingTableKeepsTheLevelsOfTheEarsOtherTestsWhenOneMovesToTheOtherEar()
        {
            var tones = new ToneDataSet();
            using (var table = new ZALNERO.AUD.AUDUIControls.Components.ToneMaskingTable { EarSide = EarSide.Right, AvailableFrequencies = new[] { 2000, 4000 } })
            {
                table.ToneDataSet = tones;
                var unaided = new ToneData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.AC, SubMeasurementTypes.HL, false);
                unaided.AddThreshold(new TonePoint(2000, 70, 60, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
                tones.Add(unaided);
                var aided = new ToneData(EarSide.Right, THCondidtion.Aided, ConductionTypes.AC, SubMeasurementTypes.HL, false);
                aided.AddThreshold(new TonePoint(4000, 65, 55, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
                tones.Add(aided);

                aided.Earside = EarSide.Left;

                var texts = ZALNERO.AUD.AUDUIControls.Components.ToneMaskingTable.GetControls(table).Select(c => c.Text).ToList();
                Assert.Contains("60", texts);
                Assert.DoesNotContain("55", texts);
            }
        }

        /// <summary>
        /// A score changed on a speech-in-noise track read from a saved session reports the ear's
        /// new SNR loss, as it does on a track measured in this session.
        /// </summary>
        [Fact]
        public void AScoreChangedOnALoadedSpeechInNoiseTrackReportsTheNewSnr()
        {
            var data = new TestDataSet();
            QuickSinData quickSin = data.GetQuickSinData(EarSide.Right);
            int[] scores = { 5, 5, 4, 3, 2, 1 };
            for (int i = 0; i < scores.Length; i++)
                quickSin.Add("List 1", new QuickSinSentence("Sentence" + i + ".wav", scores[i], false));
            var xml = new System.Xml.XmlDocument();
            xml.LoadXml("<AUD/>");
            data.SaveQuickSinData(xml);

            var back = new TestDataSet();
            back.LoadQuickSinData((System.Xml.XmlElement)xml.SelectSingleNode("AUD/Data/RecordedData"));
            QuickSinData loaded = back.GetQuickSinData(EarSide.Right);
            double reported = int.MinValue;
            loaded.SnrChanged += (snr, snrAided) => reported = snr;

            // The first sentence is scored 4 instead of 5: 25.5 - 19.
            loaded.Add("List 1", new QuickSinSentence("Sentence0.wav", 4, false));
            Assert.Equal(6.5, loaded.SNR, 6);
            Assert.Equal(6.5, reported, 6);
        }

        /// <summary>
        /// A Weber point heard to the right is described for its symbol as unaided and heard
        /// right, as the centre and left points are with their own status.
        /// </summary>
        [Fact]
        public void AWeberPointHeardRightIsDescribedAsUnaidedWeberRight()
        {
            var weber = new WeberData(false);
            var right = new ZALNERO.AUD.TestUI.WeberThresholdInformation(weber, new WeberPoint(500, 30, ThresholdStatus.HeardRight, InputTypes.Tone));

            Assert.Equal(THCondidtion.Unaided, right.IsAided);
            Assert.Equal(ThresholdStatus.HeardRight, right.HeardStatus);

            // A point without reaction keeps its status, which has a Weber symbol of its own.
            var none = new ZALNERO.AUD.TestUI.WeberThresholdInformation(weber, new WeberPoint(500, 30, ThresholdStatus.NoReaction, InputTypes.Tone));
            Assert.Equal(ThresholdStatus.NoReaction, none.HeardStatus);
        }

        /// <summary>
        /// A copy of a session's results holds its Hughson-Westlake, Oldenburger sentence and tone
        /// decay results as well.
        /// </summary>
        [Fact]
        public void ACopyOfTheResultsKeepsTheHughsonWestlakeOldenburgerAndToneDecayResults()
        {
            var data = new TestDataSet();
            var auto = new AutoData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.AC, SubMeasurementTypes.HL, false);
            auto.AddThreshold(new TonePoint(1000, 35, int.MinValue, ThresholdStatus.Heard, "TDH39", ConductionTypes.AC));
            data.HughsonWestlakeDataSet.Add(auto);
            data.HoertechOldenburgerDataSet.DataSet.Add(new HoertechOldenburgerData(false) { Blob = new System.Xml.Linq.XElement("Result", "-7.1") });
            data.ToneDecayData.AddValueType(1000, EarSide.Left, 15);

            var copy = (TestDataSet)data.Clone();

            Assert.Equal(35, copy.HughsonWestlakeDataSet.Single().FindThreshold(1000).UnmaskedIntensity);
            Assert.Equal("-7.1", copy.HoertechOldenburgerDataSet.DataSet.Single().Blob.Value);
            ToneDecayPoint decay = copy.ToneDecayData.GetList().Single();
            Assert.Equal(15, decay.Left);
            Assert.Equal(int.MinValue, decay.Right);

            // A writable copy holds them as well.
            TestDataSet writable = data.CloneAsWritable();
            Assert.Equal("-7.1", writable.HoertechOldenburgerDataSet.DataSet.Single().Blob.Value);
            Assert.Equal(15, writable.ToneDecayData.GetList().Single().Left);
        }

        /// <summary>
        /// A Weber point not heard is described for both ears, as every other Weber point is.
        /// </summary>
        [Fact]
        public void AWeberPointNotHeardIsDescribedForBothEars()
        {
            var info = new ZALNERO.AUD.TestUI.WeberThresholdInformation(new WeberData(false), new WeberPoint(500, 30, ThresholdStatus.NotHeard, InputTypes.Tone));

            Assert.Equal(EarSide.Both, info.EarSide);
        }

        /// <summary>
        /// A speech point at a half-decibel level is saved and read back.
        /// </summary>
        [Fact]
        public void ASpeechPointAtAHalfDecibelLevelReadsBackFromItsXml()
        {
            var doc = new System.Xml.XmlDocument();
            System.Xml.XmlElement root = doc.CreateElement("SpeechData");
            doc.AppendChild(root);
            new SpeechPoint(42.5, int.MinValue, 70, 25, ThresholdStatus.Heard).SaveToXml(root);

            var back = new SpeechPoint((System.Xml.XmlElement)root.FirstChild);

            Assert.Equal(42.5, back.Intensity, 6);
            Assert.Equal(70, back.Score);
        }
    }
}
