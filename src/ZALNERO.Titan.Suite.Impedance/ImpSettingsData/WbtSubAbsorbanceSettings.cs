/*
 * Holds the display choices and frequency range of one absorbance graph. It writes them into an
 * element its owner creates and reads them back from the same element. It is not a TestSettings
 * itself: the owning settings call its SaveToXML, LoadFromXML and Clone from their own methods,
 * and it borrows TestSettings.Write to get culture-independent values.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of one absorbance graph of the wide band tympanometry screen.
    /// </summary>
    public class WbtSubAbsorbanceSettings
    {
        public bool ShowAbsorbanceGraph { get; set; } = true;

        public bool ShowOverlayGraph { get; set; } = false;

        public bool ShowResultAtPeakPressure { get; set; } = true;

        /// <summary>
        /// The two norm range flags are set independently; by default only the 5 to 95 percent
        /// range is shown.
        /// </summary>
        public bool ShowNormDataFor_10_To_90_Percent_Range { get; set; } = false;

        public bool ShowNormDataFor_5_To_95_Percent_Range { get; set; } = true;

        public bool ShowWBAExamples { get; set; } = false;

        public int StartFrequency { get; set; } = 226;

        public int StopFrequency { get; set; } = 8000;

        /// <summary>
        /// All properties are bools and ints, so MemberwiseClone gives a copy that shares no state
        /// with this one.
        /// </summary>
        public WbtSubAbsorbanceSettings Clone()
        {
            WbtSubAbsorbanceSettings clone = (WbtSubAbsorbanceSettings)MemberwiseClone();
            return clone;
        }

        /// <summary>
        /// Writes child elements straight into typeNode. The owner gives each instance its own
        /// element, so the two graphs' identically named values do not mix.
        /// </summary>
        public void SaveToXML(XmlElement typeNode)
        {
            TestSettings.Write(typeNode, "ShowAbsorbanceGraph", ShowAbsorbanceGraph);
            TestSettings.Write(typeNode, "ShowOverlayGraph", ShowOverlayGraph);
            TestSettings.Write(typeNode, "ShowResultAtPeakPressure", ShowResultAtPeakPressure);
            TestSettings.Write(typeNode, "ShowNormDataFor_10_To_90_Percent_Range", ShowNormDataFor_10_To_90_Percent_Range);
            TestSettings.Write(typeNode, "ShowNormDataFor_5_To_95_Percent_Range", ShowNormDataFor_5_To_95_Percent_Range);
            TestSettings.Write(typeNode, "ShowWBAExamples", ShowWBAExamples);
            TestSettings.Write(typeNode, "StartFrequency", StartFrequency);
            TestSettings.Write(typeNode, "StopFrequency", StopFrequency);
        }

        /// <summary>
        /// When the owner's lookup finds no element and passes null, every property keeps its
        /// current value.
        /// </summary>
        public void LoadFromXML(XmlElement typeNode)
        {
            if (typeNode == null)
                return;
            ShowAbsorbanceGraph = XmlHelper.ReadValue(typeNode, "ShowAbsorbanceGraph", ShowAbsorbanceGraph);
            ShowOverlayGraph = XmlHelper.ReadValue(typeNode, "ShowOverlayGraph", ShowOverlayGraph);
            ShowResultAtPeakPressure = XmlHelper.ReadValue(typeNode, "ShowResultAtPeakPressure", ShowResultAtPeakPressure);
            ShowNormDataFor_10_To_90_Percent_Range = XmlHelper.ReadValue(typeNode, "ShowNormDataFor_10_To_90_Percent_Range", ShowNormDataFor_10_To_90_Percent_Range);
            ShowNormDataFor_5_To_95_Percent_Range = XmlHelper.ReadValue(typeNode, "ShowNormDataFor_5_To_95_Percent_Range", ShowNormDataFor_5_To_95_Percent_Range);
            ShowWBAExamples = XmlHelper.ReadValue(typeNode, "ShowWBAExamples", ShowWBAExamples);
            StartFrequency = XmlHelper.ReadValue(typeNode, "StartFrequency", StartFrequency);
            StopFrequency = XmlHelper.ReadValue(typeNode, "StopFrequency", StopFrequency);
        }
    }
}
