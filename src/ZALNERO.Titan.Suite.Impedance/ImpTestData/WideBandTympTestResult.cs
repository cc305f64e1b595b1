using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The values of one tympanogram of a wide band tympanometry run (one probe frequency, the
    /// resonance frequency or an absorbance band). NaN marks a value the device could not find.
    /// </summary>
    public class WideBandTympTestResult
    {
        public WideBandTympTestResult()
        {
            Gradient = Gradient.Pressure;
            Compliance = double.NaN;
            VolumeGradient = double.NaN;
            PressureGradient = double.NaN;
            TympPeakPressure = double.NaN;
            Volume = double.NaN;
        }

        /// <summary>
        /// How the gradient is shown.
        /// </summary>
        public Gradient Gradient { get; set; }

        /// <summary>
        /// Peak compliance (ml).
        /// </summary>
        public double Compliance { get; set; }

        public double VolumeGradient { get; set; }
        public double PressureGradient { get; set; }

        /// <summary>
        /// Pressure (daPa) at the peak.
        /// </summary>
        public double TympPeakPressure { get; set; }

        /// <summary>
        /// Equivalent ear canal volume (ml).
        /// </summary>
        public double Volume { get; set; }

        public WideBandTympTestResult Clone()
        {
            return (WideBandTympTestResult)MemberwiseClone();
        }

        public void SaveToXML(XmlElement element)
        {
            TestSettings.Write(element, "Gradient", Gradient);
            TestSettings.Write(element, "Compliance", Compliance);
            TestSettings.Write(element, "VolumeGradient", VolumeGradient);
            TestSettings.Write(element, "PressureGradient", PressureGradient);
            TestSettings.Write(element, "TympPeakPressure", TympPeakPressure);
            TestSettings.Write(element, "Volume", Volume);
        }

        public void LoadFromXML(XmlElement element)
        {
            if (element == null)
                return;
            Gradient = XmlHelper.ReadValue(element, "Gradient", Gradient.Pressure);
            Compliance = XmlHelper.ReadValue(element, "Compliance", double.NaN);
            VolumeGradient = XmlHelper.ReadValue(element, "VolumeGradient", double.NaN);
            PressureGradient = XmlHelper.ReadValue(element, "PressureGradient", double.NaN);
            TympPeakPressure = XmlHelper.ReadValue(element, "TympPeakPressure", double.NaN);
            Volume = XmlHelper.ReadValue(element, "Volume", double.NaN);
        }
    }
}
