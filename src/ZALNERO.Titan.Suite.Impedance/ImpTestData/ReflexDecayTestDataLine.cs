using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One reflex decay measurement. DecayValue is the decay the device reported; 32700 means
    /// none was found.
    /// </summary>
    public class ReflexDecayTestDataLine : ReflexTestDataLine
    {
        public ReflexDecayTestDataLine()
        {
            DecayValue = 32700;
        }

        public double DecayValue { get; set; }

        /// <summary>
        /// Pressure (daPa) the decay was measured at.
        /// </summary>
        public double TestPressure { get; set; }

        public override void ClearData()
        {
            base.ClearData();
            DecayValue = 32700;
        }

        public override void SaveToXML(XmlElement measured)
        {
            base.SaveToXML(measured);
            TestSettings.Write(measured, "DecayValue", DecayValue);
            TestSettings.Write(measured, "TestPressure", TestPressure);
        }

        public override void LoadFromXML(XmlElement measured)
        {
            base.LoadFromXML(measured);
            DecayValue = XmlHelper.ReadValue(measured, "DecayValue", 32700.0);
            TestPressure = XmlHelper.ReadValue(measured, "TestPressure", 0.0);
        }
    }
}
