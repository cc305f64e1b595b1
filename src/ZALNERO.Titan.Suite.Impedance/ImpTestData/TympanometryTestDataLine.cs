using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// A tympanogram: compliance against pressure, with the peak, the gradient and the ear canal
    /// volume the device found. The swept probe tone test keeps its sweep (compliance against
    /// frequency) in a line of the same kind; TympType tells the curves apart.
    /// </summary>
    public class TympanometryTestDataLine : TestDataLine
    {
        private bool isSelected;

        public TympanometryTestDataLine()
        {
            PeakPressure = double.NaN;
            PeakCompliance = double.NaN;
            VolumeGradient = double.NaN;
            PressureGradient = double.NaN;
            EarChannelVolume = 0.0;
            TympType = "";
            ProbeFrequcncy = 226;
            GradientType = Gradient.Pressure;
            ZoomFactor = 1.0;
        }

        /// <summary>
        /// Pressure (daPa) at the peak of the curve.
        /// </summary>
        public double PeakPressure { get; set; }

        /// <summary>
        /// Compliance (ml) at the peak.
        /// </summary>
        public double PeakCompliance { get; set; }

        public double VolumeGradient { get; set; }
        public double PressureGradient { get; set; }

        /// <summary>
        /// Equivalent ear canal volume (ml); 0 until measured, as the graphs draw it as a bar.
        /// </summary>
        public double EarChannelVolume { get; set; }

        /// <summary>
        /// Which curve of a swept probe tone test the line holds ("PreTymp", "SPT", "PostTymp").
        /// </summary>
        public string TympType { get; set; }

        /// <summary>
        /// Probe tone (Hz) of the tympanogram.
        /// </summary>
        public int ProbeFrequcncy { get; set; }

        /// <summary>
        /// How the gradient is shown.
        /// </summary>
        public Gradient GradientType { get; set; }

        /// <summary>
        /// Zoom of the graph the line is shown in.
        /// </summary>
        public double ZoomFactor { get; set; }

        /// <summary>
        /// The line shown when an ear has several.
        /// </summary>
        public bool IsSelected()
        {
            return isSelected;
        }

        public void Select()
        {
            isSelected = true;
        }

        public void Deselect()
        {
            isSelected = false;
        }

        public override void ClearData()
        {
            base.ClearData();
            PeakPressure = double.NaN;
            PeakCompliance = double.NaN;
            VolumeGradient = double.NaN;
            PressureGradient = double.NaN;
            EarChannelVolume = 0.0;
        }

        public override void SaveToXML(XmlElement measured)
        {
            base.SaveToXML(measured);
            TestSettings.Write(measured, "PeakPressure", PeakPressure);
            TestSettings.Write(measured, "PeakCompliance", PeakCompliance);
            TestSettings.Write(measured, "VolumeGradient", VolumeGradient);
            TestSettings.Write(measured, "PressureGradient", PressureGradient);
            TestSettings.Write(measured, "EarChannelVolume", EarChannelVolume);
            TestSettings.Write(measured, "TympType", TympType);
            TestSettings.Write(measured, "ProbeFrequency", ProbeFrequcncy);
            TestSettings.Write(measured, "GradientType", GradientType);
            TestSettings.Write(measured, "ZoomFactor", ZoomFactor);
            TestSettings.Write(measured, "IsSelected", isSelected);
        }

        public override void LoadFromXML(XmlElement measured)
        {
            base.LoadFromXML(measured);
            PeakPressure = XmlHelper.ReadValue(measured, "PeakPressure", double.NaN);
            PeakCompliance = XmlHelper.ReadValue(measured, "PeakCompliance", double.NaN);
            VolumeGradient = XmlHelper.ReadValue(measured, "VolumeGradient", double.NaN);
            PressureGradient = XmlHelper.ReadValue(measured, "PressureGradient", double.NaN);
            EarChannelVolume = XmlHelper.ReadValue(measured, "EarChannelVolume", double.NaN);
            TympType = XmlHelper.ReadValue(measured, "TympType", "");
            ProbeFrequcncy = XmlHelper.ReadValue(measured, "ProbeFrequency", 226);
            GradientType = XmlHelper.ReadValue(measured, "GradientType", Gradient.Pressure);
            ZoomFactor = XmlHelper.ReadValue(measured, "ZoomFactor", 1.0);
            isSelected = XmlHelper.ReadValue(measured, "IsSelected", false);
        }
    }
}
