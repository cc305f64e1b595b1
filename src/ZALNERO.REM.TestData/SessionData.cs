/*
 * Keeps a REM test session in memory and moves it to and from a database session. A new session
 * gets default chart ranges, and setting Protocol builds one empty TestDataSet per protocol test.
 * Load reads the session's settings document (report, display, audiogram, speech banana), then the
 * protocol, then one stored test document per protocol test. Save writes the same parts back into
 * the settings stream and one new database test per test set. testSets and protocol.Tests are
 * paired by index throughout, and the dB HL and dB SPL conversions are computed from the HLToSPL
 * offsets on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.REM.SettingsData;
using REMCommon;

namespace ZALNERO.REM.TestData
{
    /// <summary>
    /// A REM test session: its protocol, the recorded curves and stored targets of each protocol
    /// test, the client's audiogram (in dB HL) and speech banana, and the display settings of the
    /// printout. The audiogram is shown in dB SPL through the HL to SPL offsets (HLToSPL), and
    /// curves in dB SPL can be shown in dB HL through the reverse.
    /// </summary>
    public class SessionData
    {
        /// <summary>
        /// Entries of ConversionSPLtoHL: one per hertz up to 20 kHz.
        /// </summary>
        private const int conversionSize = 20001;

        /// <summary>
        /// Set to the current time for a new session and replaced by the stored create date in
        /// Load.
        /// </summary>
        private DateTime createTime;
        private ProtocolSetup protocol;
        /// <summary>
        /// Holds one entry per protocol test, at the same index as protocol.Tests; Save reads
        /// protocol.Tests[i] for each entry. It starts empty so loops over it work before any
        /// protocol is set.
        /// </summary>
        private TestDataSet[] testSets = new TestDataSet[0];
        /// <summary>
        /// Stays null unless Load finds a Report value; Save then writes an empty Report element.
        /// </summary>
        private string report;
        /// <summary>
        /// True for a new session and false for one built from the database; the Protocol setter
        /// checks it.
        /// </summary>
        private bool isActual = true;

        /// <summary>
        /// Audiogram curves in dB HL. Each starts as an empty list, and LoadDisplay replaces it
        /// with a new list even when the stored element is missing.
        /// </summary>
        private IList<XYPoint> hearingThresholdLeft = new List<XYPoint>();
        private IList<XYPoint> hearingThresholdRight = new List<XYPoint>();
        private IList<XYPoint> uncomfortableLevelLeft = new List<XYPoint>();
        private IList<XYPoint> uncomfortableLevelRight = new List<XYPoint>();
        /// <summary>
        /// The speech banana lists have no setters; only LoadDisplay replaces them.
        /// </summary>
        private IList<XYPoint> speechBananaNormalMin = new List<XYPoint>();
        private IList<XYPoint> speechBananaNormalMax = new List<XYPoint>();
        private IList<XYPoint> speechBananaWithHearingLossMinLeft = new List<XYPoint>();
        private IList<XYPoint> speechBananaWithHearingLossMaxLeft = new List<XYPoint>();
        private IList<XYPoint> speechBananaWithHearingLossMinRight = new List<XYPoint>();
        private IList<XYPoint> speechBananaWithHearingLossMaxRight = new List<XYPoint>();

        /// <summary>
        /// A new (current) session.
        /// </summary>
        public SessionData()
        {
            // These defaults stay in place when a stored session has no Display values, because
            // LoadDisplay passes the current value as its fallback.
            createTime = DateTime.Now;
            MinimumResponseChartIntensity = (int)YaxisDefines.DefaultMinValue(MeasurementGroup.Response);
            MaximumResponseChartIntensity = (int)YaxisDefines.DefaultMaxValue(MeasurementGroup.Response);
            MinimumGainChartIntensity = (int)YaxisDefines.DefaultMinValue(MeasurementGroup.Gain);
            MaximumGainChartIntensity = (int)YaxisDefines.DefaultMaxValue(MeasurementGroup.Gain);
        }

        /// <summary>
        /// A stored session, read from the database session.
        /// </summary>
        public SessionData(ISession dbSession)
            : this()
        {
            // Cleared before Load runs, so a stored session can never have its protocol replaced
            // through the setter. Load assigns the field directly.
            isActual = false;
            Load(dbSession);
        }

        public DateTime CreateDateTime
        {
            get { return createTime; }
        }

        /// <summary>
        /// The protocol of the session. Setting a protocol starts one empty test set per protocol
        /// test.
        /// </summary>
        public ProtocolSetup Protocol
        {
            get { return protocol; }
            set
            {
                // Stored sessions reject a new protocol, so their recorded curves stay matched to
                // the protocol they were saved with.
                if (!isActual)
                {
                    throw new InvalidOperationException("Only the actual session can change protocol setup.");
                }
                // A null value clears the protocol but leaves the existing test sets as they are.
                protocol = value;
                if (protocol != null)
                {
                    // Rebuilding discards every curve and target recorded under the previous
                    // protocol.
                    testSets = new TestDataSet[protocol.Tests.Count];
                    for (int i = 0; i < protocol.Tests.Count; i++)
                    {
                        testSets[i] = NewTestDataSet(protocol.Tests[i]);
                    }
                }
            }
        }

        public IList<TestDataSet> TestDataSets
        {
            // The array is returned as an IList, so callers can change entries but Add or Remove
            // throws NotSupportedException.
            get { return testSets; }
        }

        public string Report
        {
            // Read-only; the value is only set by Load, from the Base64 text of the Report
            // element.
            get { return report; }
        }

        /// <summary>
        /// Whether the printout shows the curves in dB HL (reversed axis) instead of dB SPL.
        /// </summary>
        public bool PrintShowReversedCoords { get; set; }

        /// <summary>
        /// The chart ranges are stored in the Display element by SaveDisplay and read back by
        /// LoadDisplay.
        /// </summary>
        public int MinimumResponseChartIntensity { get; set; }

        public int MaximumResponseChartIntensity { get; set; }

        public int MinimumGainChartIntensity { get; set; }

        public int MaximumGainChartIntensity { get; set; }

        /// <summary>
        /// The hearing threshold of the left ear in dB HL.
        /// </summary>
        public IList<XYPoint> HearingThresholdLevelLeft
        {
            get { return hearingThresholdLeft; }
            // The setter replaces the list. The InSPL properties read the field on each get, so
            // they follow the new list.
            set { hearingThresholdLeft = value; }
        }

        public IList<XYPoint> HearingThresholdLevelRight
        {
            get { return hearingThresholdRight; }
            set { hearingThresholdRight = value; }
        }

        /// <summary>
        /// The uncomfortable level of the right ear in dB HL.
        /// </summary>
        public IList<XYPoint> UncomfortableLevelRight
        {
            get { return uncomfortableLevelRight; }
            set { uncomfortableLevelRight = value; }
        }

        public IList<XYPoint> HearingThresholdLevelInSPLLeft
        {
            // Builds a new converted list on each get, so changes made to the returned list are
            // not kept.
            get { return ConvertHLtoSPL(hearingThresholdLeft); }
        }

        public IList<XYPoint> HearingThresholdLevelInSPLRight
        {
            get { return ConvertHLtoSPL(hearingThresholdRight); }
        }

        public IList<XYPoint> UncomfortableLevelInSPLLeft
        {
            get { return ConvertHLtoSPL(uncomfortableLevelLeft); }
        }

        public IList<XYPoint> UncomfortableLevelInSPLRight
        {
            get { return ConvertHLtoSPL(uncomfortableLevelRight); }
        }

        /// <summary>
        /// The lower edge of the speech banana of normal hearing, in dB SPL.
        /// </summary>
        public IList<XYPoint> SpeechBananaNormalMin
        {
            get { return speechBananaNormalMin; }
        }

        public IList<XYPoint> SpeechBananaNormalMax
        {
            get { return speechBananaNormalMax; }
        }

        /// <summary>
        /// The lower edge of the speech banana of the left ear with its hearing loss, in dB SPL.
        /// </summary>
        public IList<XYPoint> SpeechBananaWithHearingLossMinLeft
        {
            get { return speechBananaWithHearingLossMinLeft; }
        }

        public IList<XYPoint> SpeechBananaWithHearingLossMaxLeft
        {
            get { return speechBananaWithHearingLossMaxLeft; }
        }

        public IList<XYPoint> SpeechBananaWithHearingLossMinRight
        {
            get { return speechBananaWithHearingLossMinRight; }
        }

        public IList<XYPoint> SpeechBananaWithHearingLossMaxRight
        {
            get { return speechBananaWithHearingLossMaxRight; }
        }

        /// <summary>
        /// Whether curves in dB SPL can be shown in dB HL (the offsets cover at least two
        /// frequencies).
        /// </summary>
        public bool SPLtoHLExists
        {
            // Interpolating needs two points; with one or none, ConversionSPLtoHL would be flat or
            // all zero.
            get { return OffsetPoints().Count > 1; }
        }

        /// <summary>
        /// The dB SPL minus dB HL offset at every hertz (index = frequency), from the HL to SPL
        /// offsets: linear in log frequency between their frequencies, constant beyond the first
        /// and last.
        /// </summary>
        public double[] ConversionSPLtoHL
        {
            get
            {
                // The new array is all zero, so with no offsets ConvertSPLtoHL returns the levels
                // unchanged.
                double[] conversion = new double[conversionSize];
                List<XYPoint> offsets = OffsetPoints();
                if (offsets.Count == 0)
                {
                    return conversion;
                }
                // Frequencies rise through the loop, so the segment index only ever moves forward
                // and is kept between iterations.
                int segment = 0;
                for (int frequency = 0; frequency < conversionSize; frequency++)
                {
                    // Frequencies at or below the first offset frequency, including 0 Hz, take the
                    // first offset. This also keeps Math.Log(0) out of the interpolation.
                    if (frequency <= offsets[0].X)
                    {
                        conversion[frequency] = offsets[0].Y;
                        continue;
                    }
                    if (frequency >= offsets[offsets.Count - 1].X)
                    {
                        conversion[frequency] = offsets[offsets.Count - 1].Y;
                        continue;
                    }
                    // Moves up until the segment's upper frequency is at or above the current
                    // frequency. The check above guarantees the current frequency is below the
                    // last offset frequency, so the loop stops before it runs past the list.
                    while (offsets[segment + 1].X < frequency)
                    {
                        segment++;
                    }
                    XYPoint low = offsets[segment];
                    XYPoint high = offsets[segment + 1];
                    // Interpolation is done on the log of the frequency. Example: with offsets of
                    // 10 at 1000 Hz and 20 at 2000 Hz, 1414 Hz lies about halfway in log frequency
                    // (ln 1.414 / ln 2 ≈ 0.5), which gives about 15.
                    conversion[frequency] = REMUtility.Interpolate(new XYPoint(Math.Log(low.X), low.Y),
                                                                   new XYPoint(Math.Log(high.X), high.Y),
                                                                   Math.Log(frequency));
                }
                return conversion;
            }
        }

        /// <summary>
        /// The points in dB HL: each level less the offset at its frequency. Points beyond 20 kHz
        /// are left out.
        /// </summary>
        public List<XYPoint> ConvertSPLtoHL(IList<XYPoint> list)
        {
            // The whole 20001-entry table is rebuilt on each call.
            double[] conversion = ConversionSPLtoHL;
            List<XYPoint> result = new List<XYPoint>();
            foreach (XYPoint point in list)
            {
                // X is rounded to the nearest hertz (999.6 becomes 1000). Points below 0 or above
                // 20000 are dropped, so the result can be shorter than the input.
                int index = (int)Math.Round(point.X);
                if (index >= 0 && index < conversionSize)
                {
                    // Keeps the original X value and shifts only the level.
                    result.Add(new XYPoint(point.X, point.Y - conversion[index]));
                }
            }
            return result;
        }

        /// <summary>
        /// The title (the prescription rule) and the rows (frequency, level) of the target table:
        /// the points of the first target stored in the session.
        /// </summary>
        public void GetTargetInformationForPrint(out string title, out List<string> frequencies, out List<string> levels)
        {
            frequencies = new List<string>();
            levels = new List<string>();
            // The default title is kept for prescription types other than the two named below.
            title = REMCommon.Properties.Resource.textTarget;
            if (protocol != null)
            {
                switch (protocol.TargetSettings.FittingPrescriptionType)
                {
                    case ZenveNo.FittingPrescription.FittingPrescriptionType.NAL_NL1:
                        title = REMCommon.Properties.Resource.textFittingPrescriptionNAL_NL1;
                        break;
                    case ZenveNo.FittingPrescription.FittingPrescriptionType.DSLMIO:
                        title = REMCommon.Properties.Resource.textFittingPrescriptionDSL;
                        break;
                }
            }
            // Only the first test set that has targets is used, and only its first target. If no
            // set has targets, both lists stay empty and the title gets no handle.
            foreach (TestDataSet testSet in testSets)
            {
                if (testSet.Targets.Count > 0)
                {
                    TargetData target = testSet.Targets[0];
                    title = title + " - " + target.TargetHandle();
                    foreach (XYPoint point in target.TargetDataList)
                    {
                        frequencies.Add(point.X + " " + REMCommon.Properties.Resource.textHz);
                        levels.Add(point.Y.ToString("0.0") + " " + REMCommon.Properties.Resource.textDB);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the session from the database: the session document (report, protocol settings,
        /// audiogram, speech banana, display) and one document per protocol test with its curves
        /// and targets.
        /// </summary>
        public void Load(ISession iSession)
        {
            // Load must run first so that CreateDate, Settings and Tests hold the stored values.
            iSession.Load();
            createTime = iSession.CreateDate;

            // The stream is rewound because an earlier read or write may have left its position at
            // the end.
            iSession.Settings.Position = 0;
            string settingsText = new StreamReader(iSession.Settings).ReadToEnd();
            // An empty settings document stops loading here, so protocol and test sets stay as
            // they were (null and empty for a new instance).
            if (settingsText == "")
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(settingsText);
            XmlElement root = doc.DocumentElement;

            string reportText = XmlHelper.ReadValue(root, "Report", "");
            if (reportText != "")
            {
                report = XmlHelper.Base64Decode(reportText);
            }
            // Display, audiogram and speech banana are read before the protocol, so they are
            // filled even if the test count check below stops the load.
            LoadDisplay(root);

            protocol = new ProtocolSetup().LoadSettings(iSession);

            List<ITest> tests = new List<ITest>(iSession.Tests);
            // Curves are paired with protocol tests by index. When the counts differ, loading
            // stops and testSets keeps its previous value.
            if (tests.Count != protocol.Tests.Count)
            {
                return;
            }
            // Every protocol test gets a set, even one whose stored document has no Data element.
            testSets = new TestDataSet[protocol.Tests.Count];
            for (int i = 0; i < tests.Count; i++)
            {
                TestSetup setup = protocol.Tests[i];
                testSets[i] = NewTestDataSet(setup);

                XmlDocument testDoc = new XmlDocument();
                // The stream is rewound before loading, as with the settings stream.
                tests[i].Data.Position = 0;
                testDoc.Load(tests[i].Data);
                XmlElement data = XmlHelper.SelectSingleNode(testDoc.DocumentElement, "Data");
                if (data == null)
                {
                    continue;
                }

                // For this type, each RecordedData holds one part. The element name under
                // Settings/TypeSettings is parsed as REMTestType, and a name that is not a member
                // makes Enum.Parse throw.
                if (setup.TestType == REMTestType.ResponseGainInputOutput)
                {
                    testSets[i].CurvePrintState = ((TestSetupResponseGainInputOutput)setup).CurvePrintState;
                    foreach (XmlElement recorded in XmlHelper.SelectNodes(data, "RecordedData"))
                    {
                        XmlElement typeElement = XmlHelper.SelectSingleNode(recorded, "Settings/TypeSettings/*");
                        REMTestType part = (REMTestType)Enum.Parse(typeof(REMTestType), typeElement.LocalName);
                        foreach (XmlElement measured in XmlHelper.SelectNodes(recorded, "Measured"))
                        {
                            // A fresh combined test is built for each Measured element, and only
                            // the curve matching the part is kept. Parts other than REAR, REIG and
                            // InputOutput add nothing.
                            ResponseGainInputOutputTest rgio = new ResponseGainInputOutputTest(setup, ReadEarSide(measured), ReadInputLevel(measured), true);
                            TestData test = null;
                            switch (part)
                            {
                                case REMTestType.REAR:
                                    test = rgio.ResponseCurve;
                                    break;
                                case REMTestType.REIG:
                                    test = rgio.InsertionGainCurve;
                                    break;
                                case REMTestType.InputOutput:
                                    test = rgio.InputOutput;
                                    break;
                            }
                            if (test != null)
                            {
                                // Uses the recording method from the curve's own settings, not
                                // from the protocol setup.
                                test.LoadData(measured, test.Settings.RecordingMethod);
                                testSets[i].Tests.Add(test);
                            }
                        }
                    }
                }
                else
                {
                    foreach (XmlElement measured in XmlHelper.SelectNodes(data, "RecordedData/Measured"))
                    {
                        // NewTestData returns null for a pause, which adds no curve.
                        TestData test = NewTestData(setup, measured);
                        if (test == null)
                        {
                            continue;
                        }
                        if (setup.TestType == REMTestType.VisibleSpeech)
                        {
                            // Each of its curves is a Measured element of its own; those of empty
                            // curves hold no points.
                            foreach (XmlElement curve in XmlHelper.SelectNodes(measured, "Measured[XYData]"))
                            {
                                test.LoadData(curve, setup.RecordingMethod);
                            }
                        }
                        else
                        {
                            test.LoadData(measured, setup.RecordingMethod);
                        }
                        testSets[i].Tests.Add(test);
                    }
                }

                // Targets are read for every test type, including the combined one.
                foreach (XmlElement target in XmlHelper.SelectNodes(data, "Targets/Target"))
                {
                    testSets[i].Targets.Add(new TargetData(target));
                }
            }
        }

        /// <summary>
        /// Saves the session to the database session: the session document into xmlDoc (then the
        /// session's settings stream) and one test document per test set with the curves of the
        /// ear side (all for Both) and the stored targets.
        /// </summary>
        public void Save(XmlDocument xmlDoc, ISession theSession, EarSide side)
        {
            // xmlDoc must already have a document element. The session parts are written under it
            // and saved to the settings stream before any test document is created.
            XmlElement root = xmlDoc.DocumentElement;
            XmlElement reportElement = XmlHelper.AddElement(root, "Report");
            if (report != null)
            {
                reportElement.InnerText = XmlHelper.base64Encode(report);
            }
            // Writes an empty Guid element.
            XmlHelper.AddElement(root, "Guid");
            protocol.GetSettingsAsXml(XmlHelper.AddElement(root, "Settings"));
            // The audiogram and speech banana are saved for both ears whatever the side argument
            // is; only curves and targets are filtered by side.
            SaveDisplay(root);
            xmlDoc.Save(theSession.Settings);

            for (int i = 0; i < testSets.Length; i++)
            {
                TestDataSet testSet = testSets[i];
                TestSetup setup = protocol.Tests[i];
                XmlDocument testDoc = XmlHelper.CreateDocument("Test");
                // Each test document starts from the setup's settings, and the curves go under its
                // Data child.
                XmlElement testRoot = setup.GetSettingsAsXml(testDoc.DocumentElement, true, false);
                XmlElement data = XmlHelper.AddElement(testRoot, "Data");

                // Each curve gets its own RecordedData with its own settings, which is what Load
                // reads back to find its part type.
                if (testSet.TestType == REMTestType.ResponseGainInputOutput)
                {
                    foreach (TestData test in testSet.Tests)
                    {
                        if (side == EarSide.Both || test.EarSide == side)
                        {
                            XmlElement recorded = XmlHelper.AddElement(data, "RecordedData");
                            test.Settings.GetSettingsAsXml(recorded, false, false);
                            SaveTestData(test, recorded);
                        }
                    }
                }
                else if (testSet.TestType != REMTestType.Pause && testSet.Tests.Count > 0)
                {
                    // Pause sets and sets without curves get no RecordedData, so Load finds no
                    // curves for them.
                    XmlElement recorded = XmlHelper.AddElement(data, "RecordedData");
                    setup.GetSettingsAsXml(recorded, false, false);
                    foreach (TestData test in testSet.Tests)
                    {
                        if (side == EarSide.Both || test.EarSide == side)
                        {
                            SaveTestData(test, recorded);
                        }
                    }
                }

                // A Targets element is added whenever the set has targets, even if none of them
                // matches the side.
                if (testSet.Targets.Count > 0)
                {
                    XmlElement targets = XmlHelper.AddElement(data, "Targets");
                    foreach (TargetData target in testSet.Targets)
                    {
                        if (side == EarSide.Both || target.EarSide == side)
                        {
                            target.SaveData(targets);
                        }
                    }
                }

                // One database test per test set, in test set order; Load depends on that order
                // and on the count matching the protocol.
                ITest dbTest = theSession.NewTest(testSet.ToString());
                testDoc.Save(dbTest.Data);
            }
        }

        /// <summary>
        /// A curve's Measured element (speech map and visible speech tests write their own).
        /// </summary>
        private static void SaveTestData(TestData test, XmlElement recorded)
        {
            // A speech map test writes its own elements straight into RecordedData, with no
            // Measured wrapper and no calculated data added here.
            if (test is SpeechMapTest)
            {
                test.SaveData(recorded);
                return;
            }
            XmlElement measured = XmlHelper.AddElement(recorded, "Measured");
            test.SaveData(measured);
            test.SaveCalculatedData(measured);
        }

        private static TestDataSet NewTestDataSet(TestSetup setup)
        {
            // Chart range defaults are copied from the setup when the set is created.
            TestDataSet testSet = new TestDataSet(setup.TestType, setup.TestName);
            testSet.MinimumChartIntensity = setup.MinimumChartIntensity;
            testSet.MaximumChartIntensity = setup.MaximumChartIntensity;
            return testSet;
        }

        /// <summary>
        /// The (read-only) test of the setup's type for a stored curve; null for a pause.
        /// </summary>
        private static TestData NewTestData(TestSetup setup, XmlElement measured)
        {
            // Ear side and input level are read before the switch. Input/output and visible speech
            // tests do not use the input level, but every curve must still hold an EarSide.
            EarSide side = ReadEarSide(measured);
            int inputLevel = ReadInputLevel(measured);
            switch (setup.TestType)
            {
                case REMTestType.REUR:
                    return new REURTest(setup, side, inputLevel, true);
                case REMTestType.REOR:
                    return new REORTest(setup, side, inputLevel, true);
                case REMTestType.REAR:
                    return new REARTest(setup, side, inputLevel, true);
                case REMTestType.REAG:
                    return new REAGTest(setup, side, inputLevel, true);
                case REMTestType.REIG:
                    return new REIGTest(setup, side, inputLevel, true);
                case REMTestType.REOG:
                    return new REOGTest(setup, side, inputLevel, true);
                case REMTestType.REUG:
                    return new REUGTest(setup, side, inputLevel, true);
                case REMTestType.RECD:
                    return new RECDTest(setup, side, inputLevel, true);
                case REMTestType.Directionality:
                    return new DirectionalityTest(setup, side, inputLevel, true);
                case REMTestType.SpeechMap:
                    return new SpeechMapTest(setup, side, inputLevel, true);
                case REMTestType.VisibleSpeech:
                    return new VisibleSpeechTest(setup, side, true);
                case REMTestType.InputOutput:
                    // A missing Frequency, Resolution or SweepSpeed element parses as 0.
                    return new InputOutputTest(setup, side,
                                               int.Parse(XmlHelper.ReadValue(measured, "Frequency", "0")),
                                               int.Parse(XmlHelper.ReadValue(measured, "Resolution", "0")),
                                               int.Parse(XmlHelper.ReadValue(measured, "SweepSpeed", "0")), true);
                case REMTestType.Pause:
                    return null;
                default:
                    // Any other type is loaded as a REARTest.
                    return new REARTest(setup, side, inputLevel, true);
            }
        }

        /// <summary>
        /// The ear of a stored curve (the first EarSide in it: the curves of directionality and
        /// visible speech tests keep theirs one level down).
        /// </summary>
        private static EarSide ReadEarSide(XmlElement measured)
        {
            // The search includes all descendants, so the first EarSide in document order is used.
            // A value that is not an EarSide name makes Enum.Parse throw.
            return (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(measured, ".//EarSide").InnerText);
        }

        private static int ReadInputLevel(XmlElement measured)
        {
            XmlElement inputLevel = XmlHelper.SelectSingleNode(measured, ".//InputLevel");
            // A missing InputLevel gives 0; text that is not an integer makes int.Parse throw.
            return inputLevel == null ? 0 : int.Parse(inputLevel.InnerText);
        }

        /// <summary>
        /// The HL to SPL offsets at the audiometric frequencies the offset table covers (those it
        /// changes), in rising frequency.
        /// </summary>
        private static List<XYPoint> OffsetPoints()
        {
            List<XYPoint> offsets = new List<XYPoint>();
            // Offsets keep the order of the audiometric frequency list; ConversionSPLtoHL depends
            // on that order rising.
            foreach (double frequency in ZenveNo.HitRemCommon.VisibleSpeechConstants.AudFrequencyValues)
            {
                // Converting 0 dB HL gives the bare offset at that frequency.
                double offset = HLToSPL.GetSPLValue(new XYPoint(frequency, 0)).Y;
                // A frequency whose offset is exactly 0 is treated as not covered and left out.
                if (offset != 0)
                {
                    offsets.Add(new XYPoint(frequency, offset));
                }
            }
            return offsets;
        }

        private static IList<XYPoint> ConvertHLtoSPL(IList<XYPoint> list)
        {
            List<XYPoint> result = new List<XYPoint>();
            foreach (XYPoint point in list)
            {
                // Each point is converted on its own through HLToSPL.GetSPLValue, in the list's
                // order.
                result.Add(HLToSPL.GetSPLValue(point));
            }
            return result;
        }

        private void SaveDisplay(XmlElement root)
        {
            XmlElement display = XmlHelper.AddElement(root, "Display");
            // Written in lower case ("true" or "false"); bool.Parse in LoadDisplay ignores case
            // anyway.
            XmlHelper.AddElement(display, "PrintShowReversedCoords", PrintShowReversedCoords.ToString().ToLower());
            XmlHelper.AddElement(display, "MinimumResponseChartIntensity", MinimumResponseChartIntensity.ToString());
            XmlHelper.AddElement(display, "MaximumResponseChartIntensity", MaximumResponseChartIntensity.ToString());
            XmlHelper.AddElement(display, "MinimumGainChartIntensity", MinimumGainChartIntensity.ToString());
            XmlHelper.AddElement(display, "MaximumGainChartIntensity", MaximumGainChartIntensity.ToString());

            XmlElement audiogram = XmlHelper.AddElement(root, "Audiogram");
            SavePoints(audiogram, "HearingThresholdLeft", hearingThresholdLeft);
            SavePoints(audiogram, "HearingThresholdRight", hearingThresholdRight);
            SavePoints(audiogram, "UncomfortableLevelLeft", uncomfortableLevelLeft);
            SavePoints(audiogram, "UncomfortableLevelRight", uncomfortableLevelRight);

            XmlElement banana = XmlHelper.AddElement(root, "SpeechBanana");
            SavePoints(banana, "NormalMin", speechBananaNormalMin);
            SavePoints(banana, "NormalMax", speechBananaNormalMax);
            SavePoints(banana, "WithHearingLossMinLeft", speechBananaWithHearingLossMinLeft);
            SavePoints(banana, "WithHearingLossMaxLeft", speechBananaWithHearingLossMaxLeft);
            SavePoints(banana, "WithHearingLossMinRight", speechBananaWithHearingLossMinRight);
            SavePoints(banana, "WithHearingLossMaxRight", speechBananaWithHearingLossMaxRight);
        }

        /// <summary>
        /// Reads what SaveDisplay wrote; a missing element keeps the value.
        /// </summary>
        private void LoadDisplay(XmlElement root)
        {
            // Each read uses the current value as its fallback, so a missing element keeps the
            // constructor default.
            PrintShowReversedCoords = bool.Parse(XmlHelper.ReadValue(root, "Display/PrintShowReversedCoords", PrintShowReversedCoords.ToString().ToLower()));
            MinimumResponseChartIntensity = XmlHelper.ReadValue(root, "Display/MinimumResponseChartIntensity", MinimumResponseChartIntensity);
            MaximumResponseChartIntensity = XmlHelper.ReadValue(root, "Display/MaximumResponseChartIntensity", MaximumResponseChartIntensity);
            MinimumGainChartIntensity = XmlHelper.ReadValue(root, "Display/MinimumGainChartIntensity", MinimumGainChartIntensity);
            MaximumGainChartIntensity = XmlHelper.ReadValue(root, "Display/MaximumGainChartIntensity", MaximumGainChartIntensity);

            // A missing element gives an empty list, which replaces whatever list was there
            // before.
            hearingThresholdLeft = LoadPoints(root, "Audiogram/HearingThresholdLeft");
            hearingThresholdRight = LoadPoints(root, "Audiogram/HearingThresholdRight");
            uncomfortableLevelLeft = LoadPoints(root, "Audiogram/UncomfortableLevelLeft");
            uncomfortableLevelRight = LoadPoints(root, "Audiogram/UncomfortableLevelRight");

            speechBananaNormalMin = LoadPoints(root, "SpeechBanana/NormalMin");
            speechBananaNormalMax = LoadPoints(root, "SpeechBanana/NormalMax");
            speechBananaWithHearingLossMinLeft = LoadPoints(root, "SpeechBanana/WithHearingLossMinLeft");
            speechBananaWithHearingLossMaxLeft = LoadPoints(root, "SpeechBanana/WithHearingLossMaxLeft");
            speechBananaWithHearingLossMinRight = LoadPoints(root, "SpeechBanana/WithHearingLossMinRight");
            speechBananaWithHearingLossMaxRight = LoadPoints(root, "SpeechBanana/WithHearingLossMaxRight");
        }

        private static void SavePoints(XmlElement parent, string name, IList<XYPoint> points)
        {
            XmlElement list = XmlHelper.AddElement(parent, name);
            foreach (XYPoint point in points)
            {
                XmlElement element = XmlHelper.AddElement(list, "XYData");
                XmlHelper.AddElement(element, "X", XmlConvert.ToString(point.X));
                XmlHelper.AddElement(element, "Y", XmlConvert.ToString(point.Y));
            }
        }

        private static IList<XYPoint> LoadPoints(XmlElement root, string path)
        {
            List<XYPoint> points = new List<XYPoint>();
            foreach (XmlElement element in XmlHelper.SelectNodes(root, path + "/XYData"))
            {
                points.Add(new XYPoint(XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "X").InnerText),
                                       XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "Y").InnerText)));
            }
            return points;
        }
    }
}
