/*
 * Holds the configuration of one TEOAE test: stimulus, noise, duration, pass criteria, display
 * options and a list of per-band TestLineSetting entries. An instance starts from the
 * parameterless constructor's defaults and may get five preset bands from CreateDefault. SaveToXML
 * persists it and LoadFromXML restores it, so the two methods must walk the same element path and
 * use the same element names. Copy goes through the copy constructor to give a separate instance
 * whose band list holds a copy of each line. Both XML methods set the private isSaved flag to
 * true.
 */
using ZenveNo.XmlTools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using ZALNERO.TEOAE.TECommon;

namespace ZALNERO.TEOAE.TETestData
{
    /// <summary>
    /// No property does any validation, since every property is a plain auto-property. Ranges such
    /// as StimulusLevel, or keeping each window's start below its end, are kept only by callers.
    /// </summary>
    public class TestSettings
    {
        /// <summary>
        /// Starts true and is set true again by SaveToXML and LoadFromXML. The copy constructor
        /// carries it over from the source instance.
        /// </summary>
        private bool isSaved = true;

        /// <summary>
        /// Sets the defaults for a new test. TestLineData starts empty, so a test built here has no
        /// bands until CreateDefault or LoadFromXML fills the list. Name is left null.
        /// </summary>
        public TestSettings()
        {
            Testtype = TestType.TEOAE;
            StimulusLevel = 83;
            StimulusPolarity = StimulusPolarity.Linear;
            Stimulustype = StimulusType.NewClickNonLinear;
            StimulusTolerance = 1;
            MaxNoiseLevel = 47;
            TestDuration = 120;
            DurationAsSeconds = true;
            // Starts at TEConstants.OFF, whereas LoadFromXML passes 0 as the default for the
            // MinTotalOAE element.
            MinTotalOAE = TEConstants.OFF;
            MinOAE = -10;
            MinNumberBandsToPass = 1;
            PassReferEnable = false;
            NoiseRejectionOff = true;
            MeasureAtAmbPressure = true;
            ViewBothEar = false;
            EchoViewType = EchoViewType.Advanced;
            ViewType = ViewType.ClickAndResponse;
            Fmp = 0;
            WaveReproducability = 0;
            // -1 cast to the enum need not be a named member. If it is not, SaveToXML's ToString
            // writes it as "-1".
            BandInformation = (BandInformation)(-1);
            TestLineData = new List<TestLineSetting>();
            // The reproducibility window and the recording window both default to 4.0 to 12.5.
            // They are still separate values, saved under separate elements.
            WaveReproducabilityStart = 4.0;
            WaveReproducabilityEnd = 12.5;
            RecordingWindowStart = 4.0;
            RecordingWindowEnd = 12.5;
            ShowSnrLabels = true;
            OAEVisibleBehindNoise = false;
            Masking = MaskingSignal.Off;
            HiPassCutOff = 450;
            MinSweepCount = 40;
            PressureTolerance = 10;
            ShowSummaryView = true;
            EnableStopCriteria = true;
            OctavBandView = false;
            AutoRun = true;
            IsNew = false;
        }

        /// <summary>
        /// Copies every value of ts into a new instance. Scalar and enum properties are assigned
        /// directly. TestLineData is rebuilt as a new list filled with l.Copy of each source line,
        /// so adding or removing bands on the copy leaves the list of ts unchanged.
        /// </summary>
        public TestSettings(TestSettings ts)
        {
            AutoRun = ts.AutoRun;
            Testtype = ts.Testtype;
            StimulusLevel = ts.StimulusLevel;
            Name = ts.Name;
            StimulusPolarity = ts.StimulusPolarity;
            Stimulustype = ts.Stimulustype;
            StimulusTolerance = ts.StimulusTolerance;
            MaxNoiseLevel = ts.MaxNoiseLevel;
            TestDuration = ts.TestDuration;
            DurationAsSeconds = ts.DurationAsSeconds;
            MinNumberBandsToPass = ts.MinNumberBandsToPass;
            PassReferEnable = ts.PassReferEnable;
            ViewBothEar = ts.ViewBothEar;
            EchoViewType = ts.EchoViewType;
            ViewType = ts.ViewType;
            BandInformation = ts.BandInformation;
            WaveReproducabilityStart = ts.WaveReproducabilityStart;
            WaveReproducabilityEnd = ts.WaveReproducabilityEnd;
            RecordingWindowStart = ts.RecordingWindowStart;
            RecordingWindowEnd = ts.RecordingWindowEnd;
            WaveReproducability = ts.WaveReproducability;
            Fmp = ts.Fmp;
            NoiseRejectionOff = ts.NoiseRejectionOff;
            // isSaved is private, but C# allows access through another instance of the same class,
            // so the copy takes on the source's saved state.
            isSaved = ts.isSaved;
            IsNew = ts.IsNew;
            ShowSnrLabels = ts.ShowSnrLabels;
            MinSweepCount = ts.MinSweepCount;
            PressureTolerance = ts.PressureTolerance;
            Masking = ts.Masking;
            OAEVisibleBehindNoise = ts.OAEVisibleBehindNoise;
            MeasureAtAmbPressure = ts.MeasureAtAmbPressure;
            MinTotalOAE = ts.MinTotalOAE;
            MinOAE = ts.MinOAE;
            HiPassCutOff = ts.HiPassCutOff;
            ShowSummaryView = ts.ShowSummaryView;
            EnableStopCriteria = ts.EnableStopCriteria;

            TestLineData = new List<TestLineSetting>();
            foreach (TestLineSetting l in ts.TestLineData)
                TestLineData.Add(l.Copy);
        }

        /// <summary>
        /// Appends five bands whose edges meet exactly: each EndFrequency is the next band's
        /// StartFrequency (840–1189, 1189–1682, 1682–2379, 2379–3365, 3365–4759), and the Exact
        /// edges equal the nominal ones. The list is not cleared first, so calling this twice, or
        /// after a load, adds the bands again; two calls leave ten entries.
        /// </summary>
        public void CreateDefault()
        {
            // Sets -2, a value distinct from the -1 used by the constructor and passed as the
            // LoadFromXML default. If -2 is not a named member, SaveToXML writes it as "-2".
            BandInformation = (BandInformation)(-2);
            // The lowest band asks for MinSNR 8, the other four for 6.
            TestLineData.Add(new TestLineSetting { StartFrequency = 840, EndFrequency = 1189, CenterFrequency = 1000, ExactStartFrequency = 840, ExactEndFrequency = 1189, MinSNR = 8 });
            TestLineData.Add(new TestLineSetting { StartFrequency = 1189, EndFrequency = 1682, CenterFrequency = 1500, ExactStartFrequency = 1189, ExactEndFrequency = 1682, MinSNR = 6 });
            TestLineData.Add(new TestLineSetting { StartFrequency = 1682, EndFrequency = 2379, CenterFrequency = 2000, ExactStartFrequency = 1682, ExactEndFrequency = 2379, MinSNR = 6 });
            TestLineData.Add(new TestLineSetting { StartFrequency = 2379, EndFrequency = 3365, CenterFrequency = 3000, ExactStartFrequency = 2379, ExactEndFrequency = 3365, MinSNR = 6 });
            TestLineData.Add(new TestLineSetting { StartFrequency = 3365, EndFrequency = 4759, CenterFrequency = 4000, ExactStartFrequency = 3365, ExactEndFrequency = 4759, MinSNR = 6 });
        }

        /// <summary>
        /// Each read builds a new instance through the copy constructor, so two reads return two
        /// distinct objects.
        /// </summary>
        public TestSettings Copy
        {
            get { return new TestSettings(this); }
        }

        public TestType Testtype { get; set; }

        public int StimulusLevel { get; set; }

        public MaskingSignal Masking { get; set; }

        /// <summary>
        /// Written and read under the element name HiPassCut.
        /// </summary>
        public int HiPassCutOff { get; set; }

        public StimulusType Stimulustype { get; set; }

        public StimulusPolarity StimulusPolarity { get; set; }

        public int StimulusTolerance { get; set; }

        /// <summary>
        /// Written and read under the element name NoiseLevel.
        /// </summary>
        public int MaxNoiseLevel { get; set; }

        public int MinTotalOAE { get; set; }

        public int MinOAE { get; set; }

        public int TestDuration { get; set; }

        public int MinSweepCount { get; set; }

        public bool DurationAsSeconds { get; set; }

        public int MinNumberBandsToPass { get; set; }

        public bool PassReferEnable { get; set; }

        public bool EnableStopCriteria { get; set; }

        public bool ViewBothEar { get; set; }

        public EchoViewType EchoViewType { get; set; }

        public ViewType ViewType { get; set; }

        /// <summary>
        /// SaveToXML writes the bands in list order, and LoadFromXML rebuilds the list in document
        /// order.
        /// </summary>
        public List<TestLineSetting> TestLineData { get; set; }

        public string Name { get; set; }

        public BandInformation BandInformation { get; set; }

        public double WaveReproducabilityStart { get; set; }

        public double WaveReproducabilityEnd { get; set; }

        public double RecordingWindowStart { get; set; }

        public double RecordingWindowEnd { get; set; }

        public bool IsNew { get; set; }

        public int WaveReproducability { get; set; }

        /// <summary>
        /// Written and read under the element name FMP.
        /// </summary>
        public int Fmp { get; set; }

        /// <summary>
        /// Written and read under the element name NoiseOff.
        /// </summary>
        public bool NoiseRejectionOff { get; set; }

        public bool ShowSnrLabels { get; set; }

        public bool OAEVisibleBehindNoise { get; set; }

        public bool MeasureAtAmbPressure { get; set; }

        public int PressureTolerance { get; set; }

        public bool ShowSummaryView { get; set; }

        public bool OctavBandView { get; set; }

        public bool AutoRun { get; set; }

        /// <summary>
        /// Writes the settings under parent in one of two layouts. With toDB, Name and Settings are
        /// added straight to parent and the values go into Settings. Otherwise a Test element is
        /// created holding Name and the path Settings/TypeSettings/TEOAE/TestSettings, and the
        /// values go into that innermost element. isSaved is set before anything is written.
        /// </summary>
        public void SaveToXML(XmlElement parent, bool toDB)
        {
            isSaved = true;
            XmlElement testElement = null;
            if (toDB)
            {
                parent.AddElement("Name", Name);
                testElement = parent.AddElement("Settings");
            }
            else
            {
                XmlElement myTest = parent.AddElement("Test");
                myTest.AddElement("Name", Name);
                XmlElement mySettings = myTest.AddElement("Settings");
                XmlElement typeStetting = mySettings.AddElement("TypeSettings");
                XmlElement teoae = typeStetting.AddElement("TEOAE");
                testElement = teoae.AddElement("TestSettings");
            }
            // Booleans go through ToLower because bool.ToString gives "True" or "False", so the
            // XML holds "true" or "false". Numbers use the invariant culture, so a double such as
            // 4.5 is written with a dot under any system culture.
            testElement.AddElement("AutoRun", AutoRun.ToString(CultureInfo.InvariantCulture).ToLower());
            testElement.AddElement("StimulusLevel", StimulusLevel.ToString(CultureInfo.InvariantCulture));
            testElement.AddElement("StimulusTolerance", StimulusTolerance.ToString(CultureInfo.InvariantCulture));
            testElement.AddElement("NoiseLevel", MaxNoiseLevel.ToString(CultureInfo.InvariantCulture));
            testElement.AddElement("NoiseOff", NoiseRejectionOff.ToString(CultureInfo.InvariantCulture).ToLower());
            // Enums are written by member name through ToString, for example ClickAndResponse, so
            // renaming an enum member changes what is stored.
            testElement.AddElement("StimulusType", Stimulustype.ToString());
            testElement.AddElement("StimulusPolarity", StimulusPolarity.ToString());
            testElement.AddElement("Masking", Masking.ToString());
            testElement.AddElement("TestDuration", TestDuration.ToString(CultureInfo.InvariantCulture));
            testElement.AddElement("DurationAsSeconds", DurationAsSeconds.ToString(CultureInfo.InvariantCulture).ToLower());
            testElement.AddElement("MinSweepCount", MinSweepCount.ToString(CultureInfo.InvariantCulture));
            testElement.AddElement("MinTotalOAE", MinTotalOAE.ToString(CultureInfo.InvariantCulture));
            testElement.AddElement("MinOAE", MinOAE.ToString(CultureInfo.InvariantCulture));
            testElement.AddElement("WaveReproducability", WaveReproducability.ToString());
            testElement.AddElement("FMP", Fmp.ToString());
            testElement.AddElement("HiPassCut", HiPassCutOff.ToString());
            testElement.AddElement("PassReferEnable", PassReferEnable.ToString(CultureInfo.InvariantCulture).ToLower());
            testElement.AddElement("MeasureAtAmbPressure", MeasureAtAmbPressure.ToString(CultureInfo.InvariantCulture).ToLower());
            testElement.AddElement("PressureTolerance", PressureTolerance.ToString(CultureInfo.InvariantCulture).ToLower());
            testElement.AddElement("MinNumberBandsToPass", MinNumberBandsToPass.ToString(CultureInfo.InvariantCulture));
            testElement.AddElement("RecordingWindowStart", RecordingWindowStart.ToString(CultureInfo.InvariantCulture));
            testElement.AddElement("RecordingWindowEnd", RecordingWindowEnd.ToString(CultureInfo.InvariantCulture));
            testElement.AddElement("WaveReproducabilityStart", WaveReproducabilityStart.ToString(CultureInfo.InvariantCulture));
            testElement.AddElement("WaveReproducabilityEnd", WaveReproducabilityEnd.ToString(CultureInfo.InvariantCulture));
            testElement.AddElement("ViewBothEar", ViewBothEar.ToString(CultureInfo.InvariantCulture).ToLower());
            testElement.AddElement("ViewType", ViewType.ToString());
            testElement.AddElement("EchoViewType", EchoViewType.ToString());
            testElement.AddElement("ShowSnrLabels", ShowSnrLabels.ToString(CultureInfo.InvariantCulture).ToLower());
            testElement.AddElement("OAEVisibleBehindNoise", OAEVisibleBehindNoise.ToString(CultureInfo.InvariantCulture).ToLower());
            testElement.AddElement("ShowSummaryView", ShowSummaryView.ToString(CultureInfo.InvariantCulture).ToLower());
            testElement.AddElement("EnableStopCriteria", EnableStopCriteria.ToString(CultureInfo.InvariantCulture).ToLower());
            testElement.AddElement("BandInformation", BandInformation.ToString());
            // Band entries follow all the scalar elements as further children of the same element,
            // one per TestLineSetting.
            foreach (TestLineSetting l in TestLineData)
                l.SaveToXML(testElement);
        }

        /// <summary>
        /// Reads settings in the layouts SaveToXML writes. In file mode, element must be the Test
        /// element itself, the one SaveToXML creates under parent; any other element name makes the
        /// method return with the instance unchanged. In DB mode, element is the node that holds
        /// Name and Settings directly.
        /// </summary>
        public void LoadFromXML(XmlElement element, bool fromDB)
        {
            if (!fromDB && element.Name != "Test")
                return;

            XmlElement testSettings = null;
            if (fromDB)
            {
                Name = XmlHelper.SelectSingleNode(element, "Name").InnerText;
                testSettings = XmlHelper.SelectSingleNode(element, "Settings");
            }
            else
            {
                Name = XmlHelper.SelectSingleNode(element, "Name").InnerText;
                XmlElement mySetting = XmlHelper.SelectSingleNode(element, "Settings");
                XmlElement typeSetting = XmlHelper.SelectSingleNode(mySetting, "TypeSettings");
                XmlElement teoae = XmlHelper.SelectSingleNode(typeSetting, "TEOAE");
                testSettings = XmlHelper.SelectSingleNode(teoae, "TestSettings");
            }
            // The second ReadValue argument is the default given for each element, and several
            // differ from the constructor's defaults. StimulusLevel gets -1 here against 83,
            // MinSweepCount 0 against 40, and RecordingWindowEnd 0.0 against 12.5.
            AutoRun = testSettings.ReadValue<bool>("AutoRun", true);
            StimulusLevel = testSettings.ReadValue<int>("StimulusLevel", -1);
            StimulusTolerance = testSettings.ReadValue<int>("StimulusTolerance", 1);
            MaxNoiseLevel = testSettings.ReadValue<int>("NoiseLevel", -100);
            NoiseRejectionOff = testSettings.ReadValue<bool>("NoiseOff", false);
            Stimulustype = testSettings.ReadValue<StimulusType>("StimulusType", StimulusType.NewClickNonLinear);
            StimulusPolarity = testSettings.ReadValue<StimulusPolarity>("StimulusPolarity", StimulusPolarity.Linear);
            Masking = testSettings.ReadValue<MaskingSignal>("Masking", MaskingSignal.Off);
            TestDuration = testSettings.ReadValue<int>("TestDuration", 0);
            DurationAsSeconds = testSettings.ReadValue<bool>("DurationAsSeconds", true);
            MinSweepCount = testSettings.ReadValue<int>("MinSweepCount", 0);
            MinTotalOAE = testSettings.ReadValue<int>("MinTotalOAE", 0);
            MinOAE = testSettings.ReadValue<int>("MinOAE", -10);
            WaveReproducability = testSettings.ReadValue<int>("WaveReproducability", 0);
            Fmp = testSettings.ReadValue<int>("FMP", 1);
            HiPassCutOff = testSettings.ReadValue<int>("HiPassCut", 50);
            PassReferEnable = testSettings.ReadValue<bool>("PassReferEnable", false);
            MeasureAtAmbPressure = testSettings.ReadValue<bool>("MeasureAtAmbPressure", false);
            PressureTolerance = testSettings.ReadValue<int>("PressureTolerance", 10);
            MinNumberBandsToPass = testSettings.ReadValue<int>("MinNumberBandsToPass", 0);
            ViewBothEar = testSettings.ReadValue<bool>("ViewBothEar", true);
            EchoViewType = testSettings.ReadValue<EchoViewType>("EchoViewType", EchoViewType.Basic);
            ViewType = testSettings.ReadValue<ViewType>("ViewType", ViewType.ClickAndResponse);
            ShowSnrLabels = testSettings.ReadValue<bool>("ShowSnrLabels", false);
            OAEVisibleBehindNoise = testSettings.ReadValue<bool>("OAEVisibleBehindNoise", false);
            ShowSummaryView = testSettings.ReadValue<bool>("ShowSummaryView", true);
            EnableStopCriteria = testSettings.ReadValue<bool>("EnableStopCriteria", false);
            RecordingWindowStart = testSettings.ReadValue<double>("RecordingWindowStart", 0.0);
            RecordingWindowEnd = testSettings.ReadValue<double>("RecordingWindowEnd", 0.0);
            WaveReproducabilityStart = testSettings.ReadValue<double>("WaveReproducabilityStart", 0.0);
            WaveReproducabilityEnd = testSettings.ReadValue<double>("WaveReproducabilityEnd", 0.0);
            BandInformation = testSettings.ReadValue<BandInformation>("BandInformation", (BandInformation)(-1));

            // When TEConstants.IsScreener is true, fixed values replace whatever was just read for
            // ViewBothEar, EchoViewType, ViewType and ShowSummaryView.
            if (TEConstants.IsScreener)
            {
                ViewBothEar = true;
                EchoViewType = EchoViewType.Basic;
                ViewType = ViewType.ClickAndResponse;
                ShowSummaryView = false;
            }

            // Only children named LineSettings directly under the settings element are read as
            // bands.
            XmlNodeList lineNodes = XmlHelper.SelectNodes(testSettings, "LineSettings");
            // Existing bands are dropped first, so loading replaces the list rather than merging
            // into it, including bands added earlier by CreateDefault.
            TestLineData.Clear();
            foreach (XmlElement line in lineNodes)
            {
                TestLineSetting newLine = new TestLineSetting();
                // A line is kept only when its own LoadFromXML returns true. A rejected line is
                // skipped without affecting the other lines or the scalar values already read.
                if (newLine.LoadFromXML(line))
                    TestLineData.Add(newLine);
            }
            // Marks the loaded instance the same way SaveToXML does after writing.
            isSaved = true;
        }
    }
}
