using System.Collections.Generic;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One reflex measurement: the compliance change over time (ResultData) while the stimulus
    /// (Stimulus, Output, Level in dB) played, with the stimulus' on-time curve, the pressure it
    /// was measured at and the detection result.
    /// </summary>
    public class ReflexTestDataLine : TestDataLine
    {
        private List<XYPoint> stimulusCurve = new List<XYPoint>();

        public ReflexTestDataLine()
        {
            ReflexDetected = ReflexLabalMode.undifined;
        }

        public int Level { get; set; }
        public Output Output { get; set; }
        public Stimulus Stimulus { get; set; }
        public ProbeToneFrequency ProbeToneFrequency { get; set; }

        /// <summary>
        /// Pressure (daPa) the reflex was measured at.
        /// </summary>
        public double Pressure { get; set; }

        public ReflexLabalMode ReflexDetected { get; set; }
        /// <summary>
        /// Mean change while the stimulus was on (ml); -1 until the measurement reports it.
        /// </summary>
        public double MeanOfArea { get; set; } = -1;
        public double DeviationReflexCurve { get; set; }

        /// <summary>
        /// Set when the user marked this measurement as the threshold of its row.
        /// </summary>
        public bool IsReflexThreshold { get; set; }

        public void AddStimulusXYPoint(XYPoint point)
        {
            stimulusCurve.Add(point);
        }

        public List<XYPoint> GetCopyOfStimulusCurve()
        {
            return new List<XYPoint>(stimulusCurve);
        }

        /// <summary>
        /// X of the stimulus point added last; 0 when there is none.
        /// </summary>
        public double GetLastXStimulus()
        {
            return stimulusCurve.Count > 0 ? stimulusCurve[stimulusCurve.Count - 1].X : 0;
        }

        public double GetLastYStimulus()
        {
            return stimulusCurve.Count > 0 ? stimulusCurve[stimulusCurve.Count - 1].Y : 0;
        }

        public override void ClearData()
        {
            base.ClearData();
            stimulusCurve.Clear();
            ReflexDetected = ReflexLabalMode.undifined;
            IsReflexThreshold = false;
        }

        public override TestDataLine Clone()
        {
            ReflexTestDataLine clone = (ReflexTestDataLine)base.Clone();
            clone.stimulusCurve = new List<XYPoint>(stimulusCurve);
            return clone;
        }

        public override void SaveToXML(XmlElement measured)
        {
            base.SaveToXML(measured);
            TestSettings.Write(measured, "Level", Level);
            TestSettings.Write(measured, "Output", Output);
            TestSettings.Write(measured, "Stimulus", Stimulus);
            TestSettings.Write(measured, "ProbeToneFrequency", ProbeToneFrequency);
            TestSettings.Write(measured, "Pressure", Pressure);
            TestSettings.Write(measured, "ReflexDetected", ReflexDetected);
            TestSettings.Write(measured, "MeanOfArea", MeanOfArea);
            TestSettings.Write(measured, "DeviationReflexCurve", DeviationReflexCurve);
            TestSettings.Write(measured, "IsReflexThreshold", IsReflexThreshold);
            XmlHelper.AddElement(measured, "StimulusCurve", ResultData.ToText(stimulusCurve));
        }

        public override void LoadFromXML(XmlElement measured)
        {
            base.LoadFromXML(measured);
            Level = XmlHelper.ReadValue(measured, "Level", 0);
            Output = XmlHelper.ReadValue(measured, "Output", Output.Ipsi);
            Stimulus = XmlHelper.ReadValue(measured, "Stimulus", Stimulus.Hz1000);
            ProbeToneFrequency = XmlHelper.ReadValue(measured, "ProbeToneFrequency", ProbeToneFrequency.F226);
            Pressure = XmlHelper.ReadValue(measured, "Pressure", 0.0);
            ReflexDetected = XmlHelper.ReadValue(measured, "ReflexDetected", ReflexLabalMode.undifined);
            MeanOfArea = XmlHelper.ReadValue(measured, "MeanOfArea", 0.0);
            DeviationReflexCurve = XmlHelper.ReadValue(measured, "DeviationReflexCurve", 0.0);
            IsReflexThreshold = XmlHelper.ReadValue(measured, "IsReflexThreshold", false);
            stimulusCurve = ResultData.ToPoints(XmlHelper.ReadValue(measured, "StimulusCurve", ""));
        }
    }
}
