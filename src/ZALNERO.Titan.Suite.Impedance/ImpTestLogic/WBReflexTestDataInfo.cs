using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Sent to the controls while a wide band reflex cell is measured: the cell (Row, Col) and its
    /// curves, either the signal strength over time (IsWaveDataOnly) or the reflex and absorbance
    /// curves with the detection result.
    /// </summary>
    public class WBReflexTestDataInfo
    {
        private List<XYPoint> waveDataList = new List<XYPoint>();
        private List<XYPoint> reflexDataList = new List<XYPoint>();
        private List<XYPoint> frequencyDataList = new List<XYPoint>();

        public WBReflexTestDataInfo()
        {
            TestType = TestType.WideBandReflex;
            Earside = EarSide.Left;
        }

        public int RtTestId { get; set; }
        public int Row { get; set; }
        public int Col { get; set; }
        public TestType TestType { get; set; }
        public EarSide Earside { get; set; }
        public bool IsFirstTime { get; set; }
        public bool IsWaveDataOnly { get; set; }
        public ReflexLabalMode ReflexDetected { get; set; }
        public double BiggestValueInTheCurve { get; set; }

        /// <summary>
        /// Time span (ms) of the signal strength curve.
        /// </summary>
        public double WaveStartTime { get; private set; }
        public double WaveEndTime { get; private set; }

        public List<XYPoint> WaveDataList
        {
            get { return waveDataList; }
        }

        public List<XYPoint> ReflexDataList
        {
            get { return reflexDataList; }
        }

        public List<XYPoint> FrequencyDataList
        {
            get { return frequencyDataList; }
        }

        public void SetWaveXYPoint(double startTime, double endTime, List<XYPoint> points)
        {
            WaveStartTime = startTime;
            WaveEndTime = endTime;
            waveDataList = points;
        }

        public void SetReflexDataList(List<XYPoint> points)
        {
            reflexDataList = points;
        }

        public void SetFrequencyDataList(List<XYPoint> points)
        {
            frequencyDataList = points;
        }

        /// <summary>
        /// The test type name, as the controls tell the messages apart by it.
        /// </summary>
        public override string ToString()
        {
            return TestType.ToString();
        }
    }
}
