/*
 * Extends a test data line with two point lists, one for where the tube opened and one for where
 * it closed, filled one point at a time through addOpenPoint and addClosePoint. ClearData, Clone,
 * SaveToXML and LoadFromXML each call the base implementation first and then handle the two lists.
 * The lists are stored as TubeOpen and TubeClosed text elements inside the same measured element.
 */
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// One ear of the Eustachian tube function test for a perforated eardrum: the pressure curve
    /// and the points (time, pressure) where the tube opened and closed again.
    /// </summary>
    public class ETF2TestDataLine : TestDataLine
    {
        private XYPointList tubeOpenList = new XYPointList();
        private XYPointList tubeClosedList = new XYPointList();

        public XYPointList TubeOpenList
        {
            get { return tubeOpenList; }
        }

        public XYPointList TubeClosedList
        {
            get { return tubeClosedList; }
        }

        public void addOpenPoint(XYPoint point)
        {
            // The point goes straight into the list that TubeOpenList exposes. Nothing pairs an
            // open point with a close point, so the two lists can differ in length.
            tubeOpenList.PointList.Add(point);
        }

        public void addClosePoint(XYPoint point)
        {
            tubeClosedList.PointList.Add(point);
        }

        public override void ClearData()
        {
            base.ClearData();
            tubeOpenList.PointList.Clear();
            tubeClosedList.PointList.Clear();
        }

        public override TestDataLine Clone()
        {
            // The cast needs base.Clone to return an ETF2TestDataLine. The two new XYPointList
            // objects keep the clone from holding the same list objects as this line.
            ETF2TestDataLine clone = (ETF2TestDataLine)base.Clone();
            clone.tubeOpenList = new XYPointList(tubeOpenList.PointList);
            clone.tubeClosedList = new XYPointList(tubeClosedList.PointList);
            return clone;
        }

        public override void SaveToXML(XmlElement measured)
        {
            base.SaveToXML(measured);
            XmlHelper.AddElement(measured, "TubeOpen", ResultData.ToText(tubeOpenList.PointList));
            XmlHelper.AddElement(measured, "TubeClosed", ResultData.ToText(tubeClosedList.PointList));
        }

        public override void LoadFromXML(XmlElement measured)
        {
            base.LoadFromXML(measured);
            // Both lists are replaced by new objects built from the stored text, so objects
            // previously taken from TubeOpenList or TubeClosedList are no longer this line's
            // lists.
            tubeOpenList = new XYPointList(ResultData.ToPoints(XmlHelper.ReadValue(measured, "TubeOpen", "")));
            tubeClosedList = new XYPointList(ResultData.ToPoints(XmlHelper.ReadValue(measured, "TubeClosed", "")));
        }
    }
}
