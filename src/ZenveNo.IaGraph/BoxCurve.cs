/*
 * Draws a series of boxes as outlines. Entries of DataList and DataList2 at the same index give a
 * box's (x, ylow) and (xhigh, yhigh) corners. UpdateData turns each pair into a six-point outline
 * in data coordinates, UpdateUi maps the outlines to screen coordinates, and Render draws each one
 * as a polyline with the line object that UpdateParent creates from the chart's device. The data
 * lists and both outline caches are shared between these steps under lock(this).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.GeneralSuiteAndModuleInterface;
using Microsoft.DirectX;

namespace ZenveNo.IaGraph
{
    /// <summary>
    /// BoxCurve is a class defines a curve that has points that are
    /// linked together.
    /// </summary>
    public class BoxCurve : Curve
    {
        #region User Interface

        #region Properties

        // Drawing properties
        private float lineWidth = 1.0f;
        /// <summary>
        /// Setting the width calls UpdateParent with the current chart, which recreates the line
        /// object at the new width.
        /// </summary>
        public float LineWidth
        {
            get { return lineWidth; }
            set
            {
                lineWidth = value;
                UpdateParent(parent);
            }
        }
        private LineStyle lineStyle = LineStyle.Continuous;

        public override Color Color
        {
            get { return color; }
            set
            {
                color = value;
                uiChanged = true;
            }
        }

        /// <summary>
        /// Unlike Color, a new style does not set uiChanged; Render passes the current style at
        /// each draw.
        /// </summary>
        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set
            {
                lineStyle = value;
            }
        }

        public bool HideLine
        {
            get { return Hidden; }
            set { Hidden = value; }
        }

        /// <summary>
        /// The getter creates an empty list on first use and marks the UI as changed, but only a
        /// setter rebuilds the outlines. Items added to the returned list therefore produce no
        /// boxes until either setter runs again.
        /// </summary>
        public IList<XYPoint> DataList
        {
            get {
                lock(this)
                {
                    if (dataList == null)
                    {
                        dataList = new List<XYPoint>(256);
                    }
                }
                uiChanged = true;
                return dataList;
            }
            set
            {
                lock(this)
                {
                    dataList = value;
                    UpdateData();
                    uiChanged = true;
                }
            }
        }

        public IList<XYPoint> DataList2
        {
            get
            {
                lock(this)
                {
                    if (dataList2 == null)
                    {
                        dataList2 = new List<XYPoint>(256);
                    }
                }
                uiChanged = true;
                return dataList2;
            }
            set
            {
                lock(this)
                {
                    dataList2 = value;
                    UpdateData();
                    uiChanged = true;
                }
            }
        }
        #endregion

        #region Non-Public

        protected internal Vector3[] lines = new Vector3[0];
        private LineWrapper curveLine;

        private List<XYPoint[]> listOfBoxes = new List<XYPoint[]>();
        private List<Vector3[]> listOfBoxesVector3 = new List<Vector3[]>();

        internal BoxCurve(Chart parent)
            : base(parent, CurveType.Boxes) { }

        #region Drawing
        public override CoordinateSystem CoordinateSystem
        {
            get { return coordinateSystem; }
            set {
                coordinateSystem = value;
            }
        }
        
        private IList<XYPoint> dataList2;

        /// <summary>
        /// Rebuilds listOfBoxes from scratch. When either list is null or their counts differ, the
        /// cache stays empty and the next UpdateUi yields no boxes.
        /// </summary>
        private void UpdateData()
        {
            listOfBoxes.Clear();
            if (dataList == null || dataList2 == null)
                return;

            if (dataList.Count != dataList2.Count)
                return;

            for (int i=0;  i < dataList.Count; i++)
            {
                // Corners
                double x = dataList[i].X;
                double ylow = dataList[i].Y;
                double xhigh = dataList2[i].X;
                double yhigh = dataList2[i].Y;

                bool yhighCorrected = false;
                bool ylowCorrected = false;
                bool oldAvailable = true;
                double ylowOld = 0.0f;
                double yhighOld = 150;

                // When this box's left x equals the previous box's right x, the previous bottom
                // and top decide how much of the left edge still has to be drawn. A previous range
                // lying wholly outside the current one is treated as having no neighbour.
                if (i > 0 && dataList[i].X == dataList2[i - 1].X)
                {
                    ylowOld = dataList[i-1].Y;
                    yhighOld = dataList2[i-1].Y;
                    if (ylowOld > yhigh || yhighOld < ylow)
                    {
                        // The old entries are outside of current entries. Normal box.
                        oldAvailable = false;
                    }
                    if (yhighOld < yhigh)
                    {
                        // The height of the box has to be increased.
                        yhighCorrected = true;
                    }
                    if (ylowOld > ylow)
                    {
                        // The lower part of the box must be raised.
                        ylowCorrected = true;
                    }
                }
                else
                {
                    oldAvailable = false;
                }

                XYPoint xylowold = new XYPoint(x, ylowOld);
                XYPoint xylow = new XYPoint(x, ylow);
                XYPoint xyhigh = new XYPoint(xhigh, ylow);
                XYPoint xyhigh2 = new XYPoint(xhigh, yhigh);
                XYPoint xyhigh3 = new XYPoint(x, yhigh);
                XYPoint xyhighold = new XYPoint(x, yhighOld);
                // The outline runs start, (x, ylow), (xhigh, ylow), (xhigh, yhigh), (x, yhigh),
                // end. Without a neighbour, start and end are both (x, ylow), which closes a full
                // rectangle. Example: the previous box spans y 0..10 and ends at x 5, and this one
                // starts at x 5 spanning y 2..14. Only the top is corrected, so start is (5, 2)
                // and end is (5, 10), and the left edge is drawn only from 14 down to 10.
                if (!oldAvailable)
                {
                    xylowold = xylow;
                    xyhighold = xylow;
                }
                else
                {
                    if (!yhighCorrected)
                        xyhighold = xyhigh3;
                    if (!ylowCorrected)
                        xylowold = xylow;
                }
                XYPoint[] boxes = new XYPoint[6];
                boxes[0] = xylowold; // Can be corrected from the previous box
                boxes[1] = xylow;
                boxes[2] = xyhigh;
                boxes[3] = xyhigh2;
                boxes[4] = xyhigh3;
                boxes[5] = xyhighold; // Can be corrected by the next box

                listOfBoxes.Add(boxes);
            }
        }

        /// <summary>
        /// Converts every cached outline into a newly allocated screen-space array of the same
        /// length, which Render then draws without further conversion.
        /// </summary>
        internal override void UpdateUi(IDrawingStrategy drawingStrategy)
        {
            lock (this)
            {
                listOfBoxesVector3.Clear();

                foreach (var xyPoints in listOfBoxes)
                {
                    var daBoxR = new Vector3[xyPoints.Length];
                    coordinateSystem.ToScreen(xyPoints, 0, ref daBoxR);
                    listOfBoxesVector3.Add(daBoxR);
                }
            }
        }
        #endregion

        #region Drawing

        /// <summary>
        /// Each box is a separate polyline in the curve colour and line style.
        /// </summary>
        internal override void Render(IDrawingStrategy drawingStrategy)
        {
            if (listOfBoxesVector3.Count > 0)
            {
                lock (this)
                {
                    foreach(var box in listOfBoxesVector3)
                    {
                        drawingStrategy.DrawLine(curveLine, box, color, lineStyle);
                    }
                }
            }
        }

        #endregion

        #region Misc
  
        /// <summary>
        /// The line object is rebuilt under the same lock that Render holds while drawing with it.
        /// </summary>
        internal override void UpdateParent(Chart parent)
        {
            var dxDevice = parent.Device;
            base.UpdateParent(parent);
            lock (this)
            {
                curveLine = dxDevice.NewLine(lineWidth);
            }
        }

        #endregion

        /// <summary>
        /// After disposal the box caches are null, so UpdateData, UpdateUi and Render must not run
        /// again.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            lines = null;
            listOfBoxes = null;
            listOfBoxesVector3 = null;
        }
        #endregion
        #endregion
    }
}
