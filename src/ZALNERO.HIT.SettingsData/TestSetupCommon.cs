/*
 * Holds the settings for the curve-style test kinds and moves them to and from XML. The
 * constructor first sets shared defaults, then calls one of two setup helpers that choose
 * reference frequencies and one input level from the protocol and TestType, and finally picks a
 * print template by test kind. LoadSettings expects the element layout that GetSettingsAsXml
 * produces, and both treat Directionality apart: it has ShowAsResponse in place of reference
 * frequencies and SignalOutput. Four HFA and peak limits use int.MinValue as their unset marker,
 * which decides whether they are written at all.
 */
using System;
using System.Collections;
using ZALNERO.HIT.HITCommon;
using System.Xml;
using System.Collections.Generic;
using ZenveNo.HitRemCommon.PercentileAnalysis;
using ZenveNo.XmlTools;

namespace ZALNERO.HIT.SettingsData
{

    /// <summary>
    /// Settings for the common curve test kinds. Defaults come from the test kind and protocol
    /// in the constructor, LoadSettings overwrites them from XML, GetSettingsAsXml writes them
    /// back, and Clone copies the collections so a copy can be edited alone.
    /// </summary>
    public class TestSetupCommon : TestSetup
    {
        /// <summary>
        /// Field initializers have already run, so inputLevel exists and the frequency range is 200
        /// to 5000. The 70 added here survives only for protocols outside the four handled by the
        /// helpers, because both helpers clear the list and add their own level.
        /// </summary>
        public TestSetupCommon(HITTestTypes type,ProtocolType protocolType) : base(type,protocolType)
        {
            recordingMethod = RecordingMethod.Octave_1_3;
            inputLevel.Add(70);
            // IEC1983 and the three newer protocols each get a fresh ReferenceFrequency object
            // from their helper; the newer ones use the HFA type with three frequencies instead of
            // one.
            if (protocolType == ProtocolType.IEC1983)
            {
                SetupIEC1983();
            }
            else if (protocolType == ProtocolType.ANSI_S3_21_2004 ||
                     protocolType == ProtocolType.IEC805_Ed_2 ||
                     protocolType == ProtocolType.IEC60318_1_Ed_1)
            {
                SetupAnsiAndIec2005();
            }
            else
            {
                // Any other protocol keeps level 70 and gets a single-frequency reference of 1600.
                referenceFrequencies.RefType = ReferenceFrequencyType.ReferenceFrequency;
                referenceFrequencies.Frequency = new List<int>();
                referenceFrequencies.Frequency.Add(1600);
            }
            ColorLeft = System.Drawing.Color.Red.ToArgb();
            ColorRight = System.Drawing.Color.Red.ToArgb();
            // Each listed test kind maps to a fixed print template identifier; any other kind gets
            // an empty string.
            switch (type)
            {
                case HITTestTypes.ResponseCurve:
                    printTemplateID = "f2519202-f37f-427d-aa16-d64a49609283";
                    break;
                case HITTestTypes.FullOnGain:
                    printTemplateID = "3074421f-7e61-482c-a6c1-43c301702db1";
                    break;
                case HITTestTypes.GainCurve:
                    printTemplateID = "2074c59e-5581-4d32-9366-9760672cfa50";
                    break;
                case HITTestTypes.OSPL90:
                    printTemplateID = "1d7c02f3-e724-4299-bcb8-2dde8992013f";
                    break;
                case HITTestTypes.Directionality:
                    printTemplateID = "555cdecc-8e7e-4b91-8c43-20a40374f391";
                    break;
                case HITTestTypes.BatteryCurrentDrain:
                    printTemplateID = "ba8f6f01-c440-433c-ae84-83f3430074b4";
                    break;
                case HITTestTypes.CoilResponseCurve:
                    printTemplateID = "f2af822e-b029-4b07-98c0-ded44f8fa164";
                    break;
                case HITTestTypes.CoilFullOnGain:
                    printTemplateID = "12f02128-7287-400c-bf36-5a57938565fa";
                    break;
                default:
                    printTemplateID = "";
                    break;
            }

        }

        /// <summary>
        /// Filled only by LoadSettings from the older PercentileAnalysis element, and then assigned
        /// to percentileAnalysisSettings.Percentiles.
        /// </summary>
        public List<int> ListPercentileValues
        {
            get { return listPercentileValues; }
            set { listPercentileValues = value; }
        }

        /// <summary>
        /// HFA-type defaults for ANSI S3.21-2004, IEC805 Ed 2 and IEC60318-1 Ed 1: reference
        /// frequencies 1000, 1600 and 2500, then one level chosen by TestType. TestType must
        /// already be set when the constructor calls this; a kind not named in the switch leaves
        /// inputLevel empty.
        /// </summary>
        private void SetupAnsiAndIec2005()
        {
            referenceFrequencies = new ReferenceFrequency();
            referenceFrequencies.RefType = ReferenceFrequencyType.HfaFrequency;
            referenceFrequencies.Frequency = new List<int>();
            referenceFrequencies.Frequency.Add(1000);
            referenceFrequencies.Frequency.Add(1600);
            referenceFrequencies.Frequency.Add(2500);
            // Clearing drops the 70 added by the constructor, so every listed kind ends with
            // exactly one level.
            inputLevel.Clear();
            switch (TestType)
            {
                case HITTestTypes.ResponseCurve:
                {
                    inputLevel.Add(60);
                    break;
                }
                case HITTestTypes.FullOnGain:
                {
                    inputLevel.Add(50);
                    break;
                }
                case HITTestTypes.GainCurve:
                {
                    inputLevel.Add(65);
                    break;
                }
                case HITTestTypes.OSPL90:
                {
                    inputLevel.Add(90);
                    break;
                }
                case HITTestTypes.Directionality:
                {
                    inputLevel.Add(50);
                    break;
                }
                case HITTestTypes.BatteryCurrentDrain:
                {
                    inputLevel.Add(50);
                    break;
                }
                case HITTestTypes.CoilResponseCurve:
                case HITTestTypes.CoilFullOnGain:
                {
                    // The telecoil kinds switch the signal output to the coil field, and their level of
                    // 316 (31.6 mA/m) is far above the other levels.
                    this.SignalOutput = SignalOutputTypes.mAm;
                    inputLevel.Add(316);
                    break;
                }
            }
        }

        /// <summary>
        /// IEC1983 defaults: five-percent reference type with the single reference frequency 1600.
        /// The levels match the other protocols except GainCurve, which gets 60 here instead
        /// of 65.
        /// </summary>
        private void SetupIEC1983()
        {
            referenceFrequencies = new ReferenceFrequency();
            referenceFrequencies.RefType = ReferenceFrequencyType.ReferenceFrequency;
            referenceFrequencies.Frequency = new List<int>();
            referenceFrequencies.Frequency.Add(1600);
            inputLevel.Clear();
            switch (TestType)
            {
                case HITTestTypes.ResponseCurve:
                {
                    inputLevel.Add(60);
                    break;
                }
                case HITTestTypes.FullOnGain:
                {
                    inputLevel.Add(50);
                    break;
                }
                case HITTestTypes.GainCurve:
                {
                    inputLevel.Add(60);
                    break;
                }
                case HITTestTypes.OSPL90:
                {
                    inputLevel.Add(90);
                    break;
                }
                case HITTestTypes.Directionality:
                {
                    inputLevel.Add(50);
                    break;
                }
                case HITTestTypes.BatteryCurrentDrain:
                {
                    inputLevel.Add(50);
                    break;
                }
                case HITTestTypes.CoilResponseCurve:
                case HITTestTypes.CoilFullOnGain:
                {
                    this.SignalOutput = SignalOutputTypes.mAm;
                    inputLevel.Add(316);
                    break;
                }
            }
        }

        /// <summary>
        /// True as soon as any of the four limits differs from its int.MinValue initial value.
        /// GetSettingsAsXml uses this to write all four limits or none. The last check reads the
        /// peakMax field directly, which holds the same value PeakMax returns.
        /// </summary>
        public bool HasHFAOrPeakLimits
        {
            get
            {
                return this.HFAMin != int.MinValue ||
                        this.HFAMax != int.MinValue ||
                        this.PeakMin != int.MinValue ||
                        this.peakMax != int.MinValue;
            }
        }

        /// <summary>
        /// int.MinValue means unset; LoadSettings overwrites this only when an HFAMin element
        /// exists.
        /// </summary>
        public int HFAMin
        {
            get
            {
                return this.hfaMin;
            }
            set
            {
                this.hfaMin = value;
            }
        }

        public int HFAMax
        {
            get
            {
                return this.hfaMax;
            }
            set
            {
                this.hfaMax = value;
            }
        }

        public int PeakMin
        {
            get
            {
                return this.peakMin;
            }
            set
            {
                this.peakMin = value;
            }
        }

        public int PeakMax
        {
            get
            {
                return this.peakMax;
            }
            set
            {
                this.peakMax = value;
            }
        }

        public bool ShowAsResponseCurve
        {
            get { return showAsResponseCurve; }
            set { showAsResponseCurve = value; }
        }

        public bool ShowAsLineCurve
        {
            get { return showAsLineCurve; }
            set { showAsLineCurve = value; }
        }

        /// <summary>
        /// Untyped list of boxed ints. GetSettingsAsXml and Clone iterate it as int and
        /// SingleFrequencyStartLevel casts its first item, so an item of any other type makes those
        /// casts throw InvalidCastException.
        /// </summary>
        public ArrayList InputLevel
        {
            get { return inputLevel; }
            set { inputLevel = value; }
        }

        public int StartFreq
        {
            get { return startFreq; }
            set { startFreq = value; }
        }

        public int StopFreq
        {
            get { return stopFreq; }
            set { stopFreq = value; }
        }


        public bool DisplayToleranceLimits
        {
            get { return displayToleranceLimits; }
            set { displayToleranceLimits = value; }
        }

        public ReferenceFrequency ReferenceFrequencies
        {
            get { return referenceFrequencies; }
            set { referenceFrequencies = value; }
        }

        /// <summary>
        /// Maps a frequency to a limit value. Keys must be unique, so LoadSettings throws
        /// ArgumentException when a FrequencyUpperLimit element repeats a Frequency.
        /// </summary>
        public Dictionary<int, double> UpperLimits
        {
            get { return upperLimits; }
            set { upperLimits = value; }
        }


        public Dictionary<int, double> LowerLimits
        {
            get { return lowerLimits; }
            set { lowerLimits = value; }
        }

        public bool ShowLowerLimitLine
        {
            get { return showLowerLimitLine; }
            set { showLowerLimitLine = value; }
        }

        public bool ShowUpperLimitLine
        {
            get { return showUpperLimitLine; }
            set { showUpperLimitLine = value; }
        }

        public int FrequencyOffsetNegative
        {
            get { return frequencyOffsetNegative; }
            set { frequencyOffsetNegative = value; }
        }


        public int FrequencyOffsetPositive
        {
            get { return frequencyOffsetPositive; }
            set { frequencyOffsetPositive = value; }
        }

        public int FrequencyOffsetStep
        {
            get { return frequencyOffsetStep; }
            set { frequencyOffsetStep = value; }
        }

        /// <summary>
        /// Read-only; LoadSettings fills this object in place, and only Clone gives the copy a
        /// different instance.
        /// </summary>
        public PercentileAnalysisSettings PercentileAnalysisSettings
        {
            get { return this.percentileAnalysisSettings; }
        }

        public override StimulusType StimulusType
        {
            get
            {
                return base.StimulusType;
            }
            set
            {
                base.StimulusType = value;
            }
        }

        /// <summary>
        /// Always true for these kinds, with no stored setting behind it.
        /// </summary>
        public override bool CombinedScreenModeEnabled
        {
            get { return true; }
        }


        public override string SoundFileName
        {
            get
            {
                return this.soundFileName;
            }
            set
            {
                this.soundFileName = value;
            }
        }

        /// <summary>
        /// parent must be the per-kind element that GetSettingsAsXml builds under
        /// Settings/TypeSettings, which puts TestName three levels up. Most elements are read as
        /// SelectSingleNode(...).InnerText, so a missing one yields a null node whose InnerText
        /// access throws, and a malformed value throws FormatException. Both are rethrown
        /// unchanged, and fields assigned before the failure keep their new values.
        /// </summary>
        public override void LoadSettings(XmlElement parent)
        {
            try
            {
                // The base values load first, so any property below that base also sets ends with
                // the value read here.
                base.LoadSettings(parent);

                XmlNode nodeTestName = XmlHelper.SelectSingleNode(parent, "../../../TestName");

                TestName = nodeTestName.InnerText;
                // Continuous is optional and defaults to false. XmlConvert.ToBoolean accepts only
                // true, false, 1 or 0, while the bool.Parse calls further down accept true and
                // false in any letter case.
                Continuous = XmlConvert.ToBoolean(XmlHelper.ReadValue(parent, "Continuous", "false"));
                SweepDelay = int.Parse(XmlHelper.SelectSingleNode(parent, "SweepDelay").InnerText);
                StimulusType = (StimulusType)(Enum.Parse(typeof(StimulusType), XmlHelper.SelectSingleNode(parent, "StimulusType").InnerText));

                // CombinedScreenIndex is optional: if the element is missing or unparsable the
                // index becomes 0 and the load goes on.
                try
                {
                    CombinedScreenIndex =  int.Parse(XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex").InnerText);
                }
                catch
                {
                    CombinedScreenIndex = 0;
                }

                MeasurementTime = int.Parse(XmlHelper.SelectSingleNode(parent, "MeasurementTime").InnerText);
                StartFreq = int.Parse(XmlHelper.SelectSingleNode(parent, "StartFrequency").InnerText);
                StopFreq = int.Parse(XmlHelper.SelectSingleNode(parent, "StopFrequency").InnerText);
                RecordingMethod = (RecordingMethod)(Enum.Parse(typeof(RecordingMethod), XmlHelper.SelectSingleNode(parent, "RecordingMethod").InnerText));
                SmoothingIndex = int.Parse(XmlHelper.SelectSingleNode(parent, "SmoothingIndex").InnerText);
                SoundFileName = XmlHelper.SelectSingleNode(parent, "StimulusSoundFileName").InnerText;

                XmlNodeList inputLevelNodeList = XmlHelper.SelectNodes(parent, "InputLevel/*");

                // Clearing first makes the loaded levels replace the constructor default instead
                // of adding to it. Every child of InputLevel counts whatever its name, so the
                // Level elements written by GetSettingsAsXml are matched.
                InputLevel.Clear();
                foreach (XmlNode node in inputLevelNodeList)
                {
                    InputLevel.Add(int.Parse(node.InnerText));
                }

                DisplayToleranceLimits = bool.Parse(XmlHelper.SelectSingleNode(parent, "DisplayToleranceLimits").InnerText);

                XmlElement lowerLimitNode = XmlHelper.SelectSingleNode(parent, "FrequencyLowerLimit");

                XmlNodeList lowerLimitLst = XmlHelper.SelectNodes(lowerLimitNode, "FrequencyLimit");

                lowerLimits.Clear();

                foreach (XmlNode node in lowerLimitLst)
                {
                    XmlElement frequencyLimitNode = (XmlElement)node;

                    // A FrequencyLimit holding Frequency 1000 and Limit -3.5 adds key 1000 with
                    // value -3.5. The limit is parsed with culture-invariant XmlConvert, matching
                    // XmlConvert.ToString on the write side, so 2.5 round-trips whatever the
                    // machine's decimal separator.
                    lowerLimits.Add(Int32.Parse(XmlHelper.SelectSingleNode(frequencyLimitNode, "Frequency").InnerText),
                        XmlConvert.ToDouble(XmlHelper.SelectSingleNode(frequencyLimitNode, "Limit").InnerText));
                }

                XmlElement UpperLimitNode = XmlHelper.SelectSingleNode(parent, "FrequencyUpperLimit");

                XmlNodeList upperLimitLst = XmlHelper.SelectNodes(UpperLimitNode, "FrequencyLimit");

                upperLimits.Clear();

                foreach (XmlNode node in upperLimitLst)
                {
                    XmlElement frequencyLimitNode = (XmlElement)node;

                    upperLimits.Add(Int32.Parse(XmlHelper.SelectSingleNode(frequencyLimitNode, "Frequency").InnerText),
                        XmlConvert.ToDouble(XmlHelper.SelectSingleNode(frequencyLimitNode, "Limit").InnerText));
                }

                frequencyOffsetNegative = (int)XmlConvert.ToDouble(XmlHelper.SelectSingleNode(parent, "NegativeFrequencyOffset").InnerText);

                frequencyOffsetPositive = (int)XmlConvert.ToDouble(XmlHelper.SelectSingleNode(parent, "PositiveFrequencyOffset").InnerText);

                frequencyOffsetStep = (int)XmlConvert.ToDouble(XmlHelper.SelectSingleNode(parent, "FrequencyOffsetStep").InnerText);

                showLowerLimitLine = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowLowerLimitLine").InnerText);

                showUpperLimitLine = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowUpperLimitLine").InnerText);

                // Each limit is read only when its element is present, so a file without them
                // keeps int.MinValue. XmlConvert.ToInt32 expects a plain invariant integer such as
                // -12.
                if (XmlHelper.SelectSingleNode(parent, "HFAMin") != null)
                {
                    this.HFAMin = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(parent, "HFAMin").InnerText);
                }

                if (XmlHelper.SelectSingleNode(parent, "HFAMax") != null)
                {
                    this.HFAMax = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(parent, "HFAMax").InnerText);
                }

                if (XmlHelper.SelectSingleNode(parent, "PeakMin") != null)
                {
                    this.PeakMin = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(parent, "PeakMin").InnerText);
                }

                if (XmlHelper.SelectSingleNode(parent, "PeakMax") != null)
                {
                    this.PeakMax = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(parent, "PeakMax").InnerText);
                }

                // Directionality files carry no reference frequencies or signal output. They carry
                // ShowAsResponse instead, matching what GetSettingsAsXml writes.
                if (TestType != HITTestTypes.Directionality)
                {
                    // RefType and the frequency list are changed on the existing object, and the
                    // list is cleared first so loaded frequencies replace defaults such as 1000,
                    // 1600 and 2500.
                    referenceFrequencies.RefType = (ReferenceFrequencyType)(Enum.Parse(typeof(ReferenceFrequencyType), XmlHelper.SelectSingleNode(parent, "ReferenceFrequencyType").InnerText));

                    referenceFrequencies.Frequency.Clear();
                    XmlElement referenceFreqsNode = XmlHelper.SelectSingleNode(parent, "ReferenceFrequency");
                    XmlNodeList refFreqNodeList = XmlHelper.SelectNodes(referenceFreqsNode, "Frequency");

                    foreach (XmlNode node in refFreqNodeList)
                    {
                        ReferenceFrequencies.Frequency.Add(Int32.Parse(node.InnerText));
                    }
                }

                if (TestType == HITTestTypes.Directionality)
                {
                    showAsResponseCurve = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowAsResponse").InnerText);
                }

                if (this.TestType != HITTestTypes.Directionality)
                {
                    // A missing SignalOutput falls back to dBSPL and overrides the mAm
                    // default set for the telecoil kinds.
                    this.SignalOutput = (SignalOutputTypes)(Enum.Parse(typeof(SignalOutputTypes), XmlHelper.ReadValue(parent, "SignalOutput", "dBSPL")));
                }

                // Two percentile formats load. The older PercentileAnalysis element, with one
                // integer per child, is tried first, and only when it is absent does
                // PercentileAnalysisSettings go to the settings object. With neither present, the
                // percentile settings stay as they were.
                if (XmlHelper.SelectSingleNode(parent, "PercentileAnalysis") != null)
                {
                    XmlNodeList percentileList = XmlHelper.SelectNodes(parent, "PercentileAnalysis/*");
                    if (percentileList != null)
                    {
                        this.listPercentileValues.Clear();
                        foreach (XmlElement node in percentileList)
                        {
                            this.listPercentileValues.Add(int.Parse(node.InnerText));
                        }
                        this.percentileAnalysisSettings.Percentiles = this.listPercentileValues;
                    }
                }
                else
                {
                    XmlElement percentileAnalysisSettingsNode = XmlHelper.SelectSingleNode(parent, "PercentileAnalysisSettings");

                    if (percentileAnalysisSettingsNode != null)
                    {
                        this.percentileAnalysisSettings.LoadFromXML(percentileAnalysisSettingsNode);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Builds Settings/TypeSettings/&lt;TestType name&gt; under parent and returns parent, not
        /// the new element. includeNameTag adds TestName directly under parent, where LoadSettings
        /// looks for it three levels up from the per-kind element. Element names match what
        /// LoadSettings reads.
        /// </summary>
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag)
        {
            if (includeNameTag)
            {
                XmlHelper.AddElement(parent, "TestName", TestName);
            }

            XmlElement partnerNode = parent.AddElement("Settings");
            XmlElement typeSettingsNode = partnerNode.AddElement("TypeSettings");

            XmlElement settingsInfoNode = typeSettingsNode.AddElement(TestType.ToString());
            // Every later element goes into whatever element the base call returns.
            settingsInfoNode = base.GetSettingsAsXml(settingsInfoNode, includeNameTag);
            // Booleans are lowercased, turning True into true, because XmlConvert.ToBoolean in
            // LoadSettings rejects the capitalised form.
            settingsInfoNode.AddElement("Continuous", Continuous.ToString().ToLower());
            settingsInfoNode.AddElement("SweepDelay", SweepDelay.ToString());
            settingsInfoNode.AddElement("StimulusType", StimulusType.ToString());
            settingsInfoNode.AddElement("CombinedScreenIndex", CombinedScreenIndex.ToString());
            settingsInfoNode.AddElement("MeasurementTime", MeasurementTime.ToString());
            settingsInfoNode.AddElement("StartFrequency", StartFreq.ToString());
            settingsInfoNode.AddElement("StopFrequency", StopFreq.ToString());
            settingsInfoNode.AddElement("RecordingMethod", RecordingMethod.ToString());
            settingsInfoNode.AddElement("SmoothingIndex", SmoothingIndex.ToString());
            settingsInfoNode.AddElement("StimulusSoundFileName", SoundFileName.ToString());

            XmlElement inputLevelNode = settingsInfoNode.AddElement("InputLevel");

            foreach (int level in InputLevel)
            {
                inputLevelNode.AddElement("Level", level.ToString());
            }

            settingsInfoNode.AddElement("DisplayToleranceLimits", DisplayToleranceLimits.ToString().ToLower());

            XmlElement frequencyLowerLimitNode = settingsInfoNode.AddElement("FrequencyLowerLimit");

            foreach (KeyValuePair<int, double> limit in lowerLimits)
            {
                XmlElement frequencyLimitNode = frequencyLowerLimitNode.AddElement("FrequencyLimit");
                frequencyLimitNode.AddElement("Frequency", limit.Key.ToString());
                frequencyLimitNode.AddElement("Limit", XmlConvert.ToString(limit.Value));
            }

            XmlElement frequencyUpperLimitNode = settingsInfoNode.AddElement("FrequencyUpperLimit");

            foreach (KeyValuePair<int, double> limit in upperLimits)
            {
                XmlElement frequencyLimitNode = frequencyUpperLimitNode.AddElement("FrequencyLimit");
                frequencyLimitNode.AddElement("Frequency", limit.Key.ToString());
                frequencyLimitNode.AddElement("Limit", XmlConvert.ToString(limit.Value));
            }

            settingsInfoNode.AddElement("NegativeFrequencyOffset", XmlConvert.ToString(frequencyOffsetNegative));
            settingsInfoNode.AddElement("PositiveFrequencyOffset", XmlConvert.ToString(frequencyOffsetPositive));
            settingsInfoNode.AddElement("FrequencyOffsetStep", XmlConvert.ToString(frequencyOffsetStep));
            settingsInfoNode.AddElement("ShowLowerLimitLine", showLowerLimitLine.ToString().ToLower());
            settingsInfoNode.AddElement("ShowUpperLimitLine", showUpperLimitLine.ToString().ToLower());
            // When any limit is set all four are written, so an unset one appears as -2147483648
            // and loads back as int.MinValue, staying unset.
            if (this.HasHFAOrPeakLimits)
            {
                settingsInfoNode.AddElement("HFAMin", XmlConvert.ToString(this.HFAMin));
                settingsInfoNode.AddElement("HFAMax", XmlConvert.ToString(this.HFAMax));
                settingsInfoNode.AddElement("PeakMin", XmlConvert.ToString(this.PeakMin));
                settingsInfoNode.AddElement("PeakMax", XmlConvert.ToString(this.PeakMax));
            }


            if (TestType != HITTestTypes.Directionality)
            {
                settingsInfoNode.AddElement("ReferenceFrequencyType", ReferenceFrequencies.RefType.ToString());
                XmlElement referenceFrequencyNode = settingsInfoNode.AddElement("ReferenceFrequency");
                foreach (int freq in ReferenceFrequencies.Frequency)
                {
                    referenceFrequencyNode.AddElement("Frequency", freq.ToString());
                }
            }

            if (TestType == HITTestTypes.Directionality)
            {
                settingsInfoNode.AddElement("ShowAsResponse", showAsResponseCurve.ToString().ToLower());
            }

            if (this.TestType != HITTestTypes.Directionality)
            {
                settingsInfoNode.AddElement("SignalOutput", this.SignalOutput.ToString());
            }

            // Only the response curve kinds write percentile settings, and always in
            // the newer PercentileAnalysisSettings form.
            if ((this.TestType == HITTestTypes.ResponseCurve) || (this.TestType == HITTestTypes.CoilResponseCurve))
            {
                XmlElement paSettingsNode = settingsInfoNode.AddElement("PercentileAnalysisSettings");
                this.percentileAnalysisSettings.GetAsXML(paSettingsNode);
            }

            return parent;
        }
        /// <summary>
        /// MemberwiseClone copies field references, so the reference frequencies, both limit maps,
        /// the input levels, the battery list and the percentile settings are each replaced here
        /// with new instances filled from the original. This lets the copy change those collections
        /// without touching the original.
        /// </summary>
        public override object Clone()
        {
            TestSetupCommon cloned_object = MemberwiseClone() as TestSetupCommon;
            ReferenceFrequency cloned_reference_frequency = new ReferenceFrequency();
            cloned_reference_frequency.RefType = this.ReferenceFrequencies.RefType;
            cloned_reference_frequency.Frequency = new List<int>();
            foreach (int freq in this.ReferenceFrequencies.Frequency)
            {
                cloned_reference_frequency.Frequency.Add(freq);
            }
            cloned_object.ReferenceFrequencies = cloned_reference_frequency;
            cloned_object.UpperLimits = new Dictionary<int, double>();
            foreach (KeyValuePair<int, double> freq in this.UpperLimits)
            {
                cloned_object.UpperLimits.Add(freq.Key, freq.Value);
            }
            cloned_object.LowerLimits = new Dictionary<int, double>();
            foreach (KeyValuePair<int, double> freq in this.LowerLimits)
            {
                cloned_object.LowerLimits.Add(freq.Key, freq.Value);
            }
            cloned_object.inputLevel = new ArrayList();
            foreach (int level in this.inputLevel)
            {
                cloned_object.inputLevel.Add(level);
            }
            // The list is new; its entries are the same items the original holds.
            cloned_object.BatterySimulator = new ArrayList();
            foreach (BatterySimulatorType battery in BatterySimulator)
            {
                cloned_object.BatterySimulator.Add(battery);
            }
            cloned_object.percentileAnalysisSettings = (PercentileAnalysisSettings)this.PercentileAnalysisSettings.Clone();
            return cloned_object;
        }

        private bool displayToleranceLimits;
        private int frequencyOffsetNegative;
        private int frequencyOffsetPositive;
        private int frequencyOffsetStep;
        private ReferenceFrequency referenceFrequencies;
        /// <summary>
        /// Frequency range defaults, kept until LoadSettings reads StartFrequency and
        /// StopFrequency.
        /// </summary>
        private int startFreq = 200;
        private int stopFreq = 5000;
        private bool showAsLineCurve = true;
        private bool showLowerLimitLine = true;
        private bool showUpperLimitLine = true;
        private bool showAsResponseCurve = true;
        private string soundFileName = "";
        private Dictionary<int, double> upperLimits = new Dictionary<int, double>();
        private Dictionary<int, double> lowerLimits = new Dictionary<int, double>();
        private ArrayList inputLevel = new ArrayList();
        private List<int> listPercentileValues = new List<int>();
        private PercentileAnalysisSettings percentileAnalysisSettings = new PercentileAnalysisSettings();

        /// <summary>
        /// int.MinValue marks each limit as unset; HasHFAOrPeakLimits and LoadSettings depend on
        /// this marker.
        /// </summary>
        private int hfaMin = int.MinValue;
        private int hfaMax = int.MinValue;
        private int peakMin = int.MinValue;
        private int peakMax = int.MinValue;
        /// <summary>
        /// Returns the first input level, unboxed from the ArrayList. If the list is empty, the
        /// indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public override int SingleFrequencyStartLevel
        {
            get { return (int)inputLevel[0]; }
        }
    }
}
