/*
 * Extends a reflex data line with two point curves: the frequency domain curve and the minimum
 * wave acquisition curve. Points are appended one at a time while recording. Readers get copies of
 * the lists, and Clone copies both lists. Save and load add the curves as text elements next to
 * the base line data, using the ResultData text helpers.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One wide band reflex measurement: the reflex curve (ResultData), the absorbance change over
    /// frequency and the minimum and maximum signal strength over time while it was recorded.
    /// </summary>
    public class WideBandReflexTestDataLine : ReflexTestDataLine
    {
        private List<XYPoint> frequencyDomainCurve = new List<XYPoint>();
        private List<XYPoint> waveAcquisitionCurveMinimum = new List<XYPoint>();

        public void AddFrequencyDomainCurveXYPoint(XYPoint point)
        {
            frequencyDomainCurve.Add(point);
        }

        public void AddWaveAcquisitionCurveMinimum(XYPoint point)
        {
            waveAcquisitionCurveMinimum.Add(point);
        }

        public List<XYPoint> GetCopyOfFrequencyDomainCurve()
        {
            // Returns a new list, so a caller can add or remove points without touching the line's
            // curve.
            return new List<XYPoint>(frequencyDomainCurve);
        }

        public List<XYPoint> GetCopyOfWaveAcquisitionCurveMinimum()
        {
            return new List<XYPoint>(waveAcquisitionCurveMinimum);
        }

        /// <summary>
        /// Removes every curve of the measurement.
        /// </summary>
        public void ClearAllData()
        {
            // Goes through the virtual ClearData, so an override in a derived class also runs.
            ClearData();
        }

        public override void ClearData()
        {
            base.ClearData();
            // The base data is cleared first, then both curves, so a cleared line keeps no
            // leftover points.
            frequencyDomainCurve.Clear();
            waveAcquisitionCurveMinimum.Clear();
        }

        public override TestDataLine Clone()
        {
            WideBandReflexTestDataLine clone = (WideBandReflexTestDataLine)base.Clone();
            // The lists are copied rather than shared, so adding points to one line does not
            // change its clone.
            clone.frequencyDomainCurve = new List<XYPoint>(frequencyDomainCurve);
            clone.waveAcquisitionCurveMinimum = new List<XYPoint>(waveAcquisitionCurveMinimum);
            return clone;
        }

        public override void SaveToXML(XmlElement measured)
        {
            base.SaveToXML(measured);
            XmlHelper.AddElement(measured, "FrequencyDomainCurve", ResultData.ToText(frequencyDomainCurve));
            // The element names are the stored format. The minimum curve is saved as
            // "WaveAcquisitionCurve", and LoadFromXML reads that exact name.
            XmlHelper.AddElement(measured, "WaveAcquisitionCurve", ResultData.ToText(waveAcquisitionCurveMinimum));
        }

        public override void LoadFromXML(XmlElement measured)
        {
            base.LoadFromXML(measured);
            frequencyDomainCurve = ResultData.ToPoints(XmlHelper.ReadValue(measured, "FrequencyDomainCurve", ""));
            waveAcquisitionCurveMinimum = ResultData.ToPoints(XmlHelper.ReadValue(measured, "WaveAcquisitionCurve", ""));
        }
    }
}
