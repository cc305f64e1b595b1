/*
 * Wraps a list of XYPoint values that the constructor can fill from any sequence, and PointList
 * returns that list itself, for reading and changing.
 */
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// A curve as a list of points.
    /// </summary>
    public class XYPointList
    {
        private List<XYPoint> pointList = new List<XYPoint>();

        public XYPointList()
        {
        }

        public XYPointList(IEnumerable<XYPoint> points)
        {
            pointList.AddRange(points);
        }

        public List<XYPoint> PointList
        {
            get { return pointList; }
        }
    }
}
