/*
 * Holds the limits and visibility of the normative box, with defaults, and copies, writes and
 * reads them. SaveToXML writes each value through TestSettings.Write under the same element names
 * the ETF1 settings use. LoadFromXML reads those names back with the current values as defaults.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// The normative box drawn on a tympanogram: pressure (daPa) and volume (ml) limits.
    /// </summary>
    public class NormativeBoxSettings
    {
        public bool NormativeBoxVisable { get; set; } = true;

        public int NormativeBoxMinPRessure { get; set; } = -100;

        public int NormativeBoxMaxPressure { get; set; } = 50;

        public double NormativeBoxMinVolume { get; set; } = 0.3;

        public double NormativeBoxMaxVolume { get; set; } = 1.6;

        public NormativeBoxSettings Clone()
        {
            // A member-wise copy is enough: every property is a bool, int or double, so the copy
            // shares nothing with this instance.
            NormativeBoxSettings clone = (NormativeBoxSettings)MemberwiseClone();
            return clone;
        }

        public void SaveToXML(XmlElement typeNode)
        {
            TestSettings.Write(typeNode, "NormativeBoxVisable", NormativeBoxVisable);
            TestSettings.Write(typeNode, "NormativeBoxMinPRessure", NormativeBoxMinPRessure);
            TestSettings.Write(typeNode, "NormativeBoxMaxPressure", NormativeBoxMaxPressure);
            TestSettings.Write(typeNode, "NormativeBoxMinVolume", NormativeBoxMinVolume);
            TestSettings.Write(typeNode, "NormativeBoxMaxVolume", NormativeBoxMaxVolume);
        }

        public void LoadFromXML(XmlElement typeNode)
        {
            // A null element leaves every value as it is, which is the defaults for a new
            // instance.
            if (typeNode == null)
                return;
            NormativeBoxVisable = XmlHelper.ReadValue(typeNode, "NormativeBoxVisable", NormativeBoxVisable);
            // This key must stay spelled as SaveToXML writes it.
            NormativeBoxMinPRessure = XmlHelper.ReadValue(typeNode, "NormativeBoxMinPRessure", NormativeBoxMinPRessure);
            NormativeBoxMaxPressure = XmlHelper.ReadValue(typeNode, "NormativeBoxMaxPressure", NormativeBoxMaxPressure);
            NormativeBoxMinVolume = XmlHelper.ReadValue(typeNode, "NormativeBoxMinVolume", NormativeBoxMinVolume);
            NormativeBoxMaxVolume = XmlHelper.ReadValue(typeNode, "NormativeBoxMaxVolume", NormativeBoxMaxVolume);
        }
    }
}
