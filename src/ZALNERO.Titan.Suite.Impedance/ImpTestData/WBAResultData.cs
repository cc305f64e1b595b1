/*
 * Stores one wide band absorbance result: the admittance magnitude and phase lists, raw time
 * blocks of int samples, click counts, the pressure, and the probe calibration clicks held in a
 * CalibrationClickData. Save writes the base data into the parent and everything else into a child
 * "WBAResult" element. Load reads both back, and Clone is built on that XML round trip. The
 * members hidden with `new` run only through a WBAResultData-typed reference. A call through a
 * ResultData reference reaches the base version and skips everything this class adds.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The result of a wide band absorbance measurement: absorbance against frequency (the
    /// points), the admittance (magnitude YAdmittance and Phase), the raw time data blocks, the
    /// clicks and the pressure it was measured at, and the probe's calibration clicks.
    /// </summary>
    public class WBAResultData : ResultData
    {
        private List<double> yAdmittance = new List<double>();
        private List<double> phase = new List<double>();
        /// <summary>
        /// One inner list per raw time block, in the order AddTimeData was called.
        /// </summary>
        private List<List<int>> timeData = new List<List<int>>();
        private CalibrationClickData calibration = new CalibrationClickData();

        public double Pressure { get; set; }
        public int MeasuredClicks { get; set; }
        public int RejectedClicks { get; set; }

        public List<double> YAdmittance
        {
            get { return yAdmittance; }
        }

        public List<double> Phase
        {
            get { return phase; }
        }

        public List<List<int>> TimeData
        {
            get { return timeData; }
        }

        public List<int> GetTimeData(int index)
        {
            return timeData[index];
        }

        public void AddTimeData(int[] data)
        {
            // Copies the array, so a caller that reuses its buffer does not change a stored block.
            timeData.Add(new List<int>(data));
        }

        public void AddY(double value)
        {
            yAdmittance.Add(value);
        }

        /// <summary>
        /// Hides the base AddPhase rather than overriding it, so a value lands in this list only
        /// when called through a WBAResultData reference.
        /// </summary>
        public new void AddPhase(double value)
        {
            phase.Add(value);
        }

        public void ClearAdmittanceData()
        {
            yAdmittance.Clear();
            phase.Clear();
        }

        #region Calibration clicks

        /// <summary>
        /// These properties pass straight through to the calibration object; they hold no state of
        /// their own.
        /// </summary>
        public int ProbeSN
        {
            get { return calibration.ProbeSN; }
            set { calibration.ProbeSN = value; }
        }

        public short FwVersion
        {
            get { return calibration.FwVersion; }
            set { calibration.FwVersion = value; }
        }

        public short HwVersion
        {
            get { return calibration.HwVersion; }
            set { calibration.HwVersion = value; }
        }

        public float LargeTubeDiameter
        {
            get { return calibration.LargeTubeDiameter; }
            set { calibration.LargeTubeDiameter = value; }
        }

        public float SmallTubeDiameter
        {
            get { return calibration.SmallTubeDiameter; }
            set { calibration.SmallTubeDiameter = value; }
        }

        public void AddCalibrationClickValue(int value, bool longTube, bool largeDiameter)
        {
            calibration.AddCalibrationClickValue(value, longTube, largeDiameter);
        }

        public List<int> CalibrationClick(bool longTube, bool largeDiameter)
        {
            return calibration.CalibrationClick(longTube, largeDiameter);
        }

        #endregion

        public new WBAResultData Clone()
        {
            // The clone is deep because it goes through XML: it holds exactly what SaveToXML
            // writes and LoadFromXML reads, and nothing more.
            XmlDocument doc = XmlHelper.CreateDocument("Clone");
            SaveToXML(doc.DocumentElement);
            WBAResultData clone = new WBAResultData();
            clone.LoadFromXML(doc.DocumentElement);
            return clone;
        }

        public new void SaveToXML(XmlElement parent)
        {
            base.SaveToXML(parent);
            XmlElement element = XmlHelper.AddElement(parent, "WBAResult");
            TestSettings.Write(element, "Pressure", Pressure);
            TestSettings.Write(element, "MeasuredClicks", MeasuredClicks);
            TestSettings.Write(element, "RejectedClicks", RejectedClicks);
            XmlHelper.AddElement(element, "YAdmittance", ToText(yAdmittance));
            XmlHelper.AddElement(element, "AdmittancePhase", ToText(phase));
            foreach (List<int> block in timeData)
                XmlHelper.AddElement(element, "TimeData", ToText(block.ConvertAll(x => (double)x)));
            calibration.SaveToXML(element);
        }

        public new void LoadFromXML(XmlElement parent)
        {
            base.LoadFromXML(parent);
            XmlElement element = XmlHelper.SelectSingleNode(parent, "WBAResult");
            // If there is no "WBAResult" element, only the base data is loaded, and this class's
            // fields keep their current values.
            if (element == null)
                return;
            Pressure = XmlHelper.ReadValue(element, "Pressure", 0.0);
            MeasuredClicks = XmlHelper.ReadValue(element, "MeasuredClicks", 0);
            RejectedClicks = XmlHelper.ReadValue(element, "RejectedClicks", 0);
            yAdmittance = ToList(XmlHelper.ReadValue(element, "YAdmittance", ""));
            phase = ToList(XmlHelper.ReadValue(element, "AdmittancePhase", ""));
            timeData.Clear();
            foreach (XmlElement block in XmlHelper.SelectNodes(element, "TimeData"))
                timeData.Add(ToList(block.InnerText).ConvertAll(x => (int)x));
            calibration.LoadFromXML(element);
        }
    }
}
