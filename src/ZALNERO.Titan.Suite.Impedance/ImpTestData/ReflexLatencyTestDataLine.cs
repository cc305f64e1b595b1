/*
 * Holds one reflex latency result and the pressure it was measured at, with NaN meaning no latency
 * both after construction and after ClearData.
 */
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One reflex latency measurement: the latency (ms) the device reported for the reflex.
    /// </summary>
    public class ReflexLatencyTestDataLine : ReflexTestDataLine
    {
        public ReflexLatencyTestDataLine()
        {
            LatencyValue = double.NaN;
        }

        public double LatencyValue { get; set; }

        /// <summary>
        /// Pressure (daPa) the latency was measured at.
        /// </summary>
        public double TestPressure { get; set; }

        public override void ClearData()
        {
            base.ClearData();
            // Only LatencyValue is reset here, and TestPressure keeps its last value. Because NaN
            // never equals itself, callers must test it with double.IsNaN.
            LatencyValue = double.NaN;
        }

        public override void SaveToXML(XmlElement measured)
        {
            base.SaveToXML(measured);
            TestSettings.Write(measured, "LatencyValue", LatencyValue);
            TestSettings.Write(measured, "TestPressure", TestPressure);
        }

        public override void LoadFromXML(XmlElement measured)
        {
            base.LoadFromXML(measured);
            // A missing LatencyValue element reads back as NaN, the same as a cleared line, and a
            // missing TestPressure reads back as 0.
            LatencyValue = XmlHelper.ReadValue(measured, "LatencyValue", double.NaN);
            TestPressure = XmlHelper.ReadValue(measured, "TestPressure", 0.0);
        }
    }
}
