/*
 * Holds a probe's calibration click curves as four integer lists, chosen by tube length and
 * diameter, along with the probe's serial number, firmware and hardware versions and the two tube
 * diameters. AddCalibrationClickValue appends values one at a time, using the same selector that
 * CalibrationClick uses for reading. The whole set is written to and read from a single
 * CalibrationClick child element. Clone gives a copy whose curves can change without touching this
 * object's.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The probe's calibration clicks a wide band measurement reports: one curve for each tube
    /// (long or short) and diameter (large or small), with the probe's serial number and versions.
    /// </summary>
    public class CalibrationClickData
    {
        /// <summary>
        /// There is one list per tube and diameter pair. CalibrationClick is the only method that
        /// maps the two flags to a list, so adding and reading pick the same list.
        /// </summary>
        private List<int> longLarge = new List<int>();
        private List<int> shortLarge = new List<int>();
        private List<int> longSmall = new List<int>();
        private List<int> shortSmall = new List<int>();

        public int ProbeSN { get; set; }
        public short FwVersion { get; set; }
        public short HwVersion { get; set; }
        public float LargeTubeDiameter { get; set; }
        public float SmallTubeDiameter { get; set; }

        public void AddCalibrationClickValue(int value, bool longTube, bool largeDiameter)
        {
            CalibrationClick(longTube, largeDiameter).Add(value);
        }

        /// <summary>
        /// Returns the live list, not a copy, so a caller that changes it changes this object's
        /// data.
        /// </summary>
        public List<int> CalibrationClick(bool longTube, bool largeDiameter)
        {
            // For example, longTube false and largeDiameter true picks shortLarge.
            if (largeDiameter)
                return longTube ? longLarge : shortLarge;
            return longTube ? longSmall : shortSmall;
        }

        public CalibrationClickData Clone()
        {
            // MemberwiseClone copies the serial number, versions and diameters, but it would leave
            // both objects sharing the four lists. Each list is therefore replaced with a new one,
            // so adding to the clone leaves this object's curves unchanged.
            CalibrationClickData clone = (CalibrationClickData)MemberwiseClone();
            clone.longLarge = new List<int>(longLarge);
            clone.shortLarge = new List<int>(shortLarge);
            clone.longSmall = new List<int>(longSmall);
            clone.shortSmall = new List<int>(shortSmall);
            return clone;
        }

        public void SaveToXML(XmlElement parent)
        {
            XmlElement element = XmlHelper.AddElement(parent, "CalibrationClick");
            TestSettings.Write(element, "ProbeSN", ProbeSN);
            TestSettings.Write(element, "FwVersion", (int)FwVersion);
            TestSettings.Write(element, "HwVersion", (int)HwVersion);
            TestSettings.Write(element, "LargeTubeDiameter", (double)LargeTubeDiameter);
            TestSettings.Write(element, "SmallTubeDiameter", (double)SmallTubeDiameter);
            // Curves are stored through ResultData's double-based text, so each int is widened to
            // double here and cast back to int on load.
            XmlHelper.AddElement(element, "LongLarge", ResultData.ToText(longLarge.ConvertAll(x => (double)x)));
            XmlHelper.AddElement(element, "ShortLarge", ResultData.ToText(shortLarge.ConvertAll(x => (double)x)));
            XmlHelper.AddElement(element, "LongSmall", ResultData.ToText(longSmall.ConvertAll(x => (double)x)));
            XmlHelper.AddElement(element, "ShortSmall", ResultData.ToText(shortSmall.ConvertAll(x => (double)x)));
        }

        public void LoadFromXML(XmlElement parent)
        {
            XmlElement element = XmlHelper.SelectSingleNode(parent, "CalibrationClick");
            // Without a CalibrationClick element the method returns early, and every property and
            // curve keeps the value it had before the call.
            if (element == null)
                return;
            ProbeSN = XmlHelper.ReadValue(element, "ProbeSN", 0);
            FwVersion = (short)XmlHelper.ReadValue(element, "FwVersion", 0);
            HwVersion = (short)XmlHelper.ReadValue(element, "HwVersion", 0);
            LargeTubeDiameter = (float)XmlHelper.ReadValue(element, "LargeTubeDiameter", 0.0);
            SmallTubeDiameter = (float)XmlHelper.ReadValue(element, "SmallTubeDiameter", 0.0);
            // The (int) cast truncates any fractional part toward zero, so 12.7 in the text would
            // become 12.
            longLarge = ResultData.ToList(XmlHelper.ReadValue(element, "LongLarge", "")).ConvertAll(x => (int)x);
            shortLarge = ResultData.ToList(XmlHelper.ReadValue(element, "ShortLarge", "")).ConvertAll(x => (int)x);
            longSmall = ResultData.ToList(XmlHelper.ReadValue(element, "LongSmall", "")).ConvertAll(x => (int)x);
            shortSmall = ResultData.ToList(XmlHelper.ReadValue(element, "ShortSmall", "")).ConvertAll(x => (int)x);
        }
    }
}
