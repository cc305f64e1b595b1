/*
 * Holds which curves (Y, B, G, phase) one tympanogram graph of a wide band run shows. New settings
 * show only Y, and the load defaults match that. Settings are written as flags into an element
 * chosen by the caller.
 */
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// Which curves a tympanogram graph of a wide band run shows.
    /// </summary>
    public class WbtViewSettings
    {
        public WbtViewSettings()
        {
            ShowY = true;
        }

        public bool ShowY { get; set; }
        public bool ShowB { get; set; }
        public bool ShowG { get; set; }
        public bool ShowPhase { get; set; }

        public WbtViewSettings Clone()
        {
            // Every field is a bool, so the memberwise copy is fully independent of the original.
            return (WbtViewSettings)MemberwiseClone();
        }

        public void SaveToXML(XmlElement element)
        {
            TestSettings.Write(element, "ShowY", ShowY);
            TestSettings.Write(element, "ShowB", ShowB);
            TestSettings.Write(element, "ShowG", ShowG);
            TestSettings.Write(element, "ShowPhase", ShowPhase);
        }

        public void LoadFromXML(XmlElement element)
        {
            // With no element to read, the current choices are kept rather than reset to the
            // defaults.
            if (element == null)
                return;
            ShowY = XmlHelper.ReadValue(element, "ShowY", true);
            ShowB = XmlHelper.ReadValue(element, "ShowB", false);
            ShowG = XmlHelper.ReadValue(element, "ShowG", false);
            ShowPhase = XmlHelper.ReadValue(element, "ShowPhase", false);
        }
    }
}
