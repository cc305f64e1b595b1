/*
 * Holds the options of one test run and serializes them to XML under a Settings root. The
 * two-argument constructor picks defaults by test type: DPIO gets a 500 Hz start point and a
 * longer run that runs descending. The parameterless constructor is the one XmlSerializer uses to
 * rebuild an object, and the file then overwrites the properties it contains. IsComparable checks
 * whether two settings objects describe the same setup. It compares test type, protocol, view
 * flags, the DPIO frequency and the level values in order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    [Serializable]
    [XmlRoot("Settings")]
    public class CommonSettings
    {
        public bool AutomaticGainControl { get; set; }
        /// <summary>
        /// The XML element is spelled Autorun, so files must use that name and not the property
        /// name.
        /// </summary>
        [XmlElement("Autorun")] 
        public bool AutoRun { get; set; }
        public bool EnablePassRefer { get; set; }
        /// <summary>
        /// Serialized as a Frequencies element with one Frequency child per entry; Levels follows
        /// the same pattern with Level children.
        /// </summary>
        [XmlArrayItem("Frequency")]
        [XmlArray("Frequencies")]
        public List<Frequency> Frequencies { get; set; }
        public Frequency Frequency { get; set; }
        public double FrequencyRatio { get; set; }
        public Level Level { get; set; }
        public int LevelRelation { get; set; }
        [XmlArrayItem("Level")]
        [XmlArray("Levels")]
        public List<Level> Levels { get; set; }
        public int MaxTestTime { get; set; }
        public int MaxPointTestTime { get; set; }
        public int MinPasses { get; set; }
        public StabilityStopCriteria NoiseStopCondition { get; set; }
        public ProtocolType ProtocolType { get; set; }
        public bool Readonly { get; set; }
        public int RejectionLevel { get; set; }
        public bool RejectionLevelOff { get; set; }
        public float Reliability { get; set; }
        public bool RunDescending { get; set; }
        public bool RunInLoops { get; set; }
        public bool ProbeCheckVisible { get; set; }
        public bool ResponseVisible { get; set; }
        public bool SingleView { get; set; }
        public StopCondition StopCondition { get; set; }
        public TestType TestType { get; set; }
        public int Tolerance { get; set; }
        public bool AdvancedView { get; set; }
        public bool SummaryView { get; set; }
        public EarPressureType DpPressureType { get; set; }
        /// <summary>
        /// Excluded from XML, so a deserialized object has false here from the constructor.
        /// </summary>
        [XmlIgnore]
        public bool PointsAdded { get; set; }

        /// <summary>
        /// Defaults here differ from the parameterless constructor: MaxPointTestTime 61 instead of
        /// 3, Tolerance 7 instead of 10, RejectionLevelOff true and SingleView false.
        /// </summary>
        public CommonSettings(TestType testType, ProtocolType protocolType)
        {
            TestType = testType;
            ProtocolType = protocolType;

            AutoRun = true;
            EnablePassRefer = false;
            // Example: TestType.DPIO gives 80, every other type gives 30.
            MaxTestTime = TestType == TestType.DPIO ? 80 : 30;
            MaxPointTestTime = 61;
            StopCondition = StopCondition.None;
            NoiseStopCondition = StabilityStopCriteria.Fast;
            RejectionLevel = 30;
            RejectionLevelOff = true;
            Tolerance = 7;
            FrequencyRatio = 1.22;
            LevelRelation = 10;
            RunInLoops = true;
            RunDescending = TestType == TestType.DPIO;
            MinPasses = 0;
            SingleView = false;
            Reliability = 98f;
            AdvancedView = true;
            DpPressureType = EarPressureType.Ambient;
            ProbeCheckVisible = true;
            ResponseVisible = true;

            // prepare the frequency list
            Frequencies = new List<Frequency>();
            Levels = new List<Level>();
            Level = new Level();
            Level.Value = 65;
            Frequency = new Frequency();
            // Overrides the Frequency constructor defaults of -10 and -20, so a DPIO start point
            // is 500 Hz with minimum level -25 and residual noise -10; other test types keep Value
            // 0.
            if (TestType == TestType.DPIO)
            {
                Frequency.Value = 500;
                Frequency.MinimumLevel = -25;
                Frequency.ResidualNoise = -10;
            }
            Readonly = false;
            PointsAdded = false;
        }
        
        /// <summary>
        /// Values set here survive only where the loaded XML has no matching element, so a file
        /// without TestType or Frequency yields DPGram at 4000 Hz.
        /// </summary>
        public CommonSettings()
        {
            AutoRun = true;
            EnablePassRefer = false;
            MaxTestTime = 30;
            MaxPointTestTime = 3;
            StopCondition = StopCondition.None;
            NoiseStopCondition = StabilityStopCriteria.Fast;
            RejectionLevel = 30;
            RejectionLevelOff = false;
            Tolerance = 10;
            FrequencyRatio = 1.22;
            LevelRelation = 10;
            RunInLoops = true;
            RunDescending = false;
            MinPasses = 0;
            SingleView = true;
            Reliability = 98f;
            ProtocolType = ProtocolType.Undefined;
            AdvancedView = true;
            DpPressureType = EarPressureType.Ambient;
            ProbeCheckVisible = true;
            ResponseVisible = true;

            // prepare the frequency list
            Frequencies = new List<Frequency>();
            Levels = new List<Level>();
            Level = new Level();
            Level.Value = 65;
            Frequency = new Frequency();
            Frequency.Value = 4000;
            TestType = TestType.DPGram;
            Readonly = false;
            PointsAdded = false;
        }

        /// <summary>
        /// Returns false at the first mismatch and true only when every check passes; the
        /// Frequencies list is not compared.
        /// </summary>
        public bool IsComparable(CommonSettings cs)
        {
            if(TestType != cs.TestType)
                return false;
            if(ProtocolType != cs.ProtocolType)
                return false;
            // An object with pass/refer enabled is never comparable, not even to an identical
            // copy.
            if (EnablePassRefer || cs.EnablePassRefer)
                return false;
            if (!AdvancedView || !cs.AdvancedView)
                return false;

            // The single Frequency matters only for DPIO; other test types ignore differing
            // values.
            if (TestType == TestType.DPIO)
            {
                if (cs.Frequency.Value != Frequency.Value)
                    return false;
            }            
            // Levels are compared by position against cs.Levels. If cs has fewer entries, the
            // index throws and the catch returns false; extra entries in cs are ignored. Example:
            // [55, 65] against [55, 65, 70] is true, the reverse is false.
            try
            {
                for (int i = 0; i < Levels.Count; i++)
                {
                    if (Levels[i].Value != cs.Levels[i].Value)
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
