using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Advanced settings of a wide band reflex test.
    /// </summary>
    public class WBReflexAdvancedSettings
    {
        /// <summary>
        /// Added to the peak pressure of the tympanogram to get the test pressure (daPa).
        /// </summary>
        public int PeakPressureOffset { get; set; } = 0;

        public WBReflexAdvancedSettings Clone()
        {
            WBReflexAdvancedSettings clone = (WBReflexAdvancedSettings)MemberwiseClone();
            return clone;
        }

        public void SaveToXML(XmlElement typeNode)
        {
            TestSettings.Write(typeNode, "PeakPressureOffset", PeakPressureOffset);
        }

        public void LoadFromXML(XmlElement typeNode)
        {
            if (typeNode == null)
                return;
            PeakPressureOffset = XmlHelper.ReadValue(typeNode, "PeakPressureOffset", PeakPressureOffset);
        }
    }
}
