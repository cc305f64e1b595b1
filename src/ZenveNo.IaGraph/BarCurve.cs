/*
 * Draws a bar series: each point of DataList becomes a vertical rectangle whose top is that point
 * and whose bottom is either the x-axis row or the matching point of DataList2. CheckUpdateUi
 * calls UpdateUi, which rebuilds the corner arrays and passes them to the Vertexes object. Render
 * then draws that object, but only when the last update produced points. A CurveTextMarker owned
 * by the curve takes the curve's colour and coordinate system and, when visible, is anchored at
 * the middle data point. The Vertexes object is rebuilt on each parent change.
 */
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.GeneralSuiteAndModuleInterface;
using Microsoft.DirectX;

namespace ZenveNo.IaGraph
{
    public class BarCurve : Curve
    {
        /// <summary>
        /// Rebuilt by UpdateParent and tracked as a disposable; it is still null during the first
        /// UpdateParent call from the GuiElement constructor.
        /// </summary>
        Vertexes vertexes;

        // Bar offset in screen coordinates.
        private int barOffset;

        // tops of squares.
        private Vector2[] points = new Vector2[0];
        // tops of squares2.
        private Vector2[] points2 = new Vector2[0];
        // Bar top.
        Vector3[] pointsTopLeft;
        //Bar bottom.
        Vector3[] pointsBottomRight;
        // Bar width.
        private int barWidth = 10;

        #region Public properties
        public CurveTextMarker CurveTextMarker
        {
            get { return textMarker; }
        }
        // For showing text marker.
        internal CurveTextMarker textMarker;
        private bool showTextMarker;

        /// <summary>
        /// Acts only on a real change: showing unlocks the marker and registers it with the parent
        /// chart, hiding removes it, so repeated sets never add the marker twice.
        /// </summary>
        public bool TextMarkerVisible
        {
            get { return showTextMarker; }
            set
            {
                if (showTextMarker != value)
                {
                    showTextMarker = value;
                    if (showTextMarker == true)
                    {
                        textMarker.MarkerLocked = false;
                        parent.AddMarker(textMarker);
                    }
                    else
                        parent.RemoveMarker(textMarker);
                }
            }
        }

        public override Color Color
        {
            get
            {
                return color;
            }
            set
            {
                // The marker text takes the curve colour on a transparent fill, and the curve is
                // flagged for a rebuild on the next CheckUpdateUi.
                color = value;
                textMarker.TextColor = value;
                textMarker.FillColor = Color.Transparent;
                uiChanged = true;
            }
        }

        public int BarWidth
        {
            get { return barWidth; }
            set { barWidth = value; }
        }

        public int BarOffset
        {
            get { return barOffset; }
            set { barOffset = value; }
        }
        #endregion

        public override CoordinateSystem CoordinateSystem
        {
            get
            {
                return coordinateSystem;
            }
            set
            {
                // textMarker must already exist, which holds once the constructor has run.
                coordinateSystem = value;
                textMarker.CoordinateSystem = value;
            }
        }

        // Second list of point - fourth corner of the square
        IList<XYPoint> dataList2;
        /// <summary>
        /// Unlike DataList, setting this only flags a rebuild and does not ask the parent to
        /// update; every get also flags one, because the caller may edit the returned list.
        /// </summary>
        public IList<XYPoint> DataList2
        {
            get
            {
                lock (this)
                    if (dataList2 == null)
                        dataList2 = new List<XYPoint>(256);

                uiChanged = true;

                return dataList2;
            }
            set
            {
                lock (this)
                {
                    dataList2 = value;
                    uiChanged = true;
                }
            }
        }

        /// <summary>
        /// The GuiElement constructor has already run the UpdateParent override before textMarker
        /// exists; the second call here disposes that first Vertexes and makes a new one.
        /// </summary>
        internal BarCurve(Chart parent)
            : base(parent, CurveType.Bars)
        {
            textMarker = new CurveTextMarker(parent, false, false, ContentAlignment.TopCenter);
            textMarker.Tag = this;
            textMarker.Position = new XYPoint(40, -0.5);
            textMarker.MarkerArrowVisible = true;
            textMarker.Text = "Text marker";
            textMarker.ShadowSize = 3;

            AddDisposable(textMarker);

            UpdateParent(parent);
        }

        internal override void UpdateUi(IDrawingStrategy drawingStrategy)
        {
            vertexes.shapeColor = color;

            coordinateSystem.ToScreen(dataList, ref points);

            // If no points.
            if (points.Length == 0)
                return;

            // Recreate the buffer.
            if (pointsTopLeft == null || pointsTopLeft.Length != points.Length)
            {
                // The corner arrays are reused while the point count stays the same and are
                // replaced only when it changes.
                pointsTopLeft = new Vector3[points.Length];
                pointsBottomRight = new Vector3[points.Length];
            }

            float halfBarWidth = barWidth / 2.0f;

            int index = 0;
            // By default every bar reaches down to the screen row of the x axis.
            int zeroOffset = coordinateSystem.XAxis.RealAxisLocation;

            if (dataList2 != null && dataList2.Count > 0)
            {
                coordinateSystem.ToScreen(dataList2, ref points2);
				// -1 flags that bottoms come straight from the DataList2 screen points instead of
				// the axis row.
				zeroOffset = -1;
            }
            else
            {
                // Without DataList2, points2 gets a zero Y for each point, so the bottom computed
                // below is zeroOffset - 0, the axis row.
                if (points2.Length != points.Length)
                    points2 = new Vector2[points.Length];
                int i = 0;
                foreach (Vector2 point in points)
                    points2[i++] = new Vector2(point.X, 0);
            }

            foreach (Vector2 point in points)
            {
                // Example: barWidth 10 gives halfBarWidth 5; a screen point (100, 40) with
                // barOffset 3 gives x 103, top-left (98, 40) and bottom-right (108, axis row).
                float x = point.X + barOffset;
                float y = point.Y;

                pointsTopLeft[index] = new Vector3(x - halfBarWidth, y, 0);
                if (zeroOffset != -1)
                    pointsBottomRight[index] = new Vector3(x + halfBarWidth, zeroOffset - points2[index].Y, 0);
                else
                    pointsBottomRight[index] = new Vector3(x + halfBarWidth, points2[index].Y, 0);
                index++;
            }

            vertexes.DrawSquares(pointsTopLeft, pointsBottomRight);



            // Update text marker position.
            if (TextMarkerVisible)
            {
                // Anchors the marker at the middle point: 7 points give index 3, and 6 points also
                // give index 3. Reading DataList sets uiChanged, which CheckUpdateUi clears right
                // after.
                int index1 = DataList.Count / 2;
                Point pos = coordinateSystem.ToScreen(dataList[index1]);
                textMarker.MarkerStartPos = pos;
            }
        }

        internal override void Render(IDrawingStrategy drawingStrategy)
        {
            // points holds the result of the last UpdateUi, so an empty series draws nothing.
            if (points.Length > 0)
                vertexes.Render(drawingStrategy);
        }

        internal override void UpdateParent(Chart parent)
        {
            DxDevice dev = parent.Device;

            // Removes the old Vertexes from the tracked list and disposes it before building one
            // on the new parent's device.
            RemoveDisposable(vertexes);
            vertexes = new Vertexes(dev.Device);
            AddDisposable(vertexes);

            base.UpdateParent(parent);
        }

        internal override void RemoveCurveMarkers()
        {
            parent.RemoveMarker(textMarker);
        }
        
        protected override void DoDispose()
        {
            base.DoDispose();
            // The base call has already disposed every tracked object and cleared parent.
            points = null;
            points2 = null;

            textMarker.Dispose();
            RemoveDisposable(vertexes);
        }
    }
}
