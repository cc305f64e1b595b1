using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The measured curve of a data line: its points, the phase of each point and the actual and
    /// target pressures reported while it was measured.
    /// </summary>
    public class ResultData
    {
        private List<XYPoint> dataList = new List<XYPoint>();
        private List<double> phaseList = new List<double>();
        private List<int> measuredPressureList = new List<int>();
        private List<int> targetPressureList = new List<int>();

        public List<XYPoint> DataList
        {
            get { return dataList; }
        }

        /// <summary>
        /// Adds a point and returns the number of points, which the live views take as the
        /// 1-based number of the newest sample.
        /// </summary>
        public int AddXYPoint(XYPoint point)
        {
            dataList.Add(point);
            return dataList.Count;
        }

        public void AddPhase(double phase)
        {
            phaseList.Add(phase);
        }

        public void NewPressureMeasurement(int measuredPressure, int targetPressure)
        {
            measuredPressureList.Add(measuredPressure);
            targetPressureList.Add(targetPressure);
        }

        public double GetX(int index)
        {
            return dataList[index].X;
        }

        public double GetY(int index)
        {
            return dataList[index].Y;
        }

        /// <summary>
        /// Phase of the point at index; NaN when no phase was recorded for it.
        /// </summary>
        public double GetPhase(int index)
        {
            return index < phaseList.Count ? phaseList[index] : double.NaN;
        }

        /// <summary>
        /// The pressure measured last; 0 before any pressure was reported.
        /// </summary>
        public int GetMeasuredPressure()
        {
            return measuredPressureList.Count > 0 ? measuredPressureList[measuredPressureList.Count - 1] : 0;
        }

        public int GetTargetPressure()
        {
            return targetPressureList.Count > 0 ? targetPressureList[targetPressureList.Count - 1] : 0;
        }

        /// <summary>
        /// A copy of the points; without displayPositive the curve is turned upside down, as the
        /// live reflex graph draws it.
        /// </summary>
        public List<XYPoint> GetCopyOfDataList(bool displayPositive)
        {
            List<XYPoint> copy = new List<XYPoint>(dataList.Count);
            foreach (XYPoint point in dataList)
                copy.Add(new XYPoint(point.X, displayPositive ? point.Y : -point.Y));
            return copy;
        }

        /// <summary>
        /// X of the point added last; 0 when there is none.
        /// </summary>
        public double GetLastX()
        {
            return dataList.Count > 0 ? dataList[dataList.Count - 1].X : 0;
        }

        public double GetLastY()
        {
            return dataList.Count > 0 ? dataList[dataList.Count - 1].Y : 0;
        }

        /// <summary>
        /// Phase of the last point; NaN when there is none.
        /// </summary>
        public double GetLastPhase()
        {
            return DataList.Count > 0 ? GetPhase(DataList.Count - 1) : double.NaN;
        }

        /// <summary>
        /// A deep copy (same as Clone).
        /// </summary>
        public ResultData Copy()
        {
            return Clone();
        }

        public int Count
        {
            get { return dataList.Count; }
        }

        public void ClearResultData()
        {
            dataList.Clear();
            phaseList.Clear();
            measuredPressureList.Clear();
            targetPressureList.Clear();
        }

        public ResultData Clone()
        {
            ResultData clone = new ResultData();
            foreach (XYPoint point in dataList)
                clone.dataList.Add(new XYPoint(point.X, point.Y));
            clone.phaseList.AddRange(phaseList);
            clone.measuredPressureList.AddRange(measuredPressureList);
            clone.targetPressureList.AddRange(targetPressureList);
            return clone;
        }

        #region XML

        /// <summary>
        /// Writes the curve as lists of numbers (X, Y, Phase) under a ResultData element.
        /// </summary>
        public void SaveToXML(XmlElement parent)
        {
            XmlElement element = XmlHelper.AddElement(parent, "ResultData");
            List<double> x = new List<double>();
            List<double> y = new List<double>();
            foreach (XYPoint point in dataList)
            {
                x.Add(point.X);
                y.Add(point.Y);
            }
            XmlHelper.AddElement(element, "X", ToText(x));
            XmlHelper.AddElement(element, "Y", ToText(y));
            XmlHelper.AddElement(element, "Phase", ToText(phaseList));
        }

        public void LoadFromXML(XmlElement parent)
        {
            ClearResultData();
            XmlElement element = XmlHelper.SelectSingleNode(parent, "ResultData");
            if (element == null)
                return;
            List<double> x = ToList(XmlHelper.ReadValue(element, "X", ""));
            List<double> y = ToList(XmlHelper.ReadValue(element, "Y", ""));
            for (int i = 0; i < x.Count && i < y.Count; i++)
                dataList.Add(new XYPoint(x[i], y[i]));
            phaseList.AddRange(ToList(XmlHelper.ReadValue(element, "Phase", "")));
        }

        /// <summary>
        /// Numbers separated by spaces, culture-independent.
        /// </summary>
        internal static string ToText(IEnumerable<double> values)
        {
            StringBuilder text = new StringBuilder();
            foreach (double value in values)
            {
                if (text.Length > 0)
                    text.Append(' ');
                text.Append(XmlConvert.ToString(value));
            }
            return text.ToString();
        }

        internal static List<double> ToList(string text)
        {
            List<double> values = new List<double>();
            foreach (string item in text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                values.Add(XmlConvert.ToDouble(item));
            return values;
        }

        internal static string ToText(IEnumerable<XYPoint> points)
        {
            StringBuilder text = new StringBuilder();
            foreach (XYPoint point in points)
            {
                if (text.Length > 0)
                    text.Append(' ');
                text.Append(XmlConvert.ToString(point.X)).Append(';').Append(XmlConvert.ToString(point.Y));
            }
            return text.ToString();
        }

        internal static List<XYPoint> ToPoints(string text)
        {
            List<XYPoint> points = new List<XYPoint>();
            foreach (string item in text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] xy = item.Split(';');
                points.Add(new XYPoint(XmlConvert.ToDouble(xy[0]), XmlConvert.ToDouble(xy[1])));
            }
            return points;
        }

        #endregion
    }
}
