/*
 * Draws a band between several data curves. One LineCurve per data list is drawn, and the area
 * between the first and the last list is filled in one of two ways: as a shaded polygon delegated
 * to a FilledCurve, or as vertical, horizontal or tilted bars computed here in screen coordinates.
 * Initialize must run first, because it creates the child curves that the Color, LineWidth and
 * CoordinateSystem setters and both drawing methods use. UpdateUi converts the outer lists to
 * screen points, builds geometry for the chosen fill and updates the children; Render then draws
 * that geometry followed by the child lines.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.IaGraph
{
    using Microsoft.DirectX;

    /// <summary>
    /// FilledCurveExtended is a class defines a curve that is filled,
    /// 
    /// It is created with several curves, i.e., it will be filled of the area between the first and the last lists
    /// of datapoints.
    /// </summary>
    public class FilledCurveExtended : Curve
    {
        #region User Interface

        #region Properties

        /// <summary>
        /// Alpha for the shaded fill; bars use barAlpha and are therefore drawn opaque.
        /// </summary>
        const int shadedAlpha = 60;
        const int barAlpha = 255;

        /// <summary>
        /// The shaded fill gets the colour at alpha 60 and each line curve gets it unchanged. The
        /// bar colour is derived from it at each UpdateUi.
        /// </summary>
        public override Color Color
        {
            get { return color; }
            set {
                color = value;
                filledCurve.Color = Color.FromArgb(shadedAlpha, value);
                foreach (LineCurve lc in lineCurves)
                {
                    lc.color = value;
                }
                uiChanged = true;
            }
        }

        /// <summary>
        /// BarWidth, Offset, Distance, TiltedSlope and Fill only store their value. Bar geometry
        /// picks them up at the next UpdateUi, while Render switches on Fill at once.
        /// </summary>
        public float BarWidth
        {
            get { return barWidth; }
            set
            {
                barWidth = value;
            }
        }

        public float Offset
        {
            get { return offset; }
            set
            {
                offset = value;
            }
        }

        public float Distance
        {
            get { return distance; }
            set
            {
                distance = value;
            }
        }

        public FillType Fill
        {
            set
            {
                fill = value;
            }
        }

        /// <summary>
        /// Only the child line curves receive the new width; the tilted-bar line keeps the width it
        /// had when UpdateParent last created it.
        /// </summary>
        public float LineWidth
        {
            get { return lineWidth; }
            set
            {
                lineWidth = value;
                foreach (LineCurve lc in lineCurves)
                {
                    lc.LineWidth = lineWidth;
                }
            }
        }

        public float TiltedSlope
        {
            get { return tiltedSlope; }
            set
            {
                tiltedSlope = value;
            }
        }


        /// <summary>
        /// Pushes the coordinate system down to the fill and every line curve, so the children map
        /// data with the same axes as this curve.
        /// </summary>
        public override CoordinateSystem CoordinateSystem
        {
            get { return coordinateSystem; }
            set
            {
                coordinateSystem = value;
                filledCurve.coordinateSystem = value;
                foreach (LineCurve lc in lineCurves)
                {
                    lc.CoordinateSystem = value;
                }
            }
        }
        /// <summary>
        /// The array cast succeeds only when the array passed was created as List&lt;XYPoint&gt;[];
        /// otherwise it throws InvalidCastException. The setter runs while lineCurves still holds
        /// its previous value (null on the first call), so each new LineCurve gets its list here,
        /// and nbCurves must not exceed the array length. With fewer than two lists the shaded fill
        /// gets no data. CoordinateSystem is set last because its setter needs the children to
        /// exist.
        /// </summary>
        public void Initialize(int nbCurves, CoordinateSystem cs, IList<XYPoint>[] datalists)
        {
            lock(this)
            {
                LineCurveData = (List<XYPoint>[])datalists;
                this.lineCurves = new LineCurve[nbCurves];
                for (int i = 0; i < nbCurves; i++)
                {
                    LineCurve lc = new LineCurve(parent);
                    AddDisposable(lc);
                    lc.DataList = lineCurveData[i];
                    lc.LineWidth = lineWidth;
                    this.lineCurves[i] = lc;
                }
                this.filledCurve = new FilledCurve(parent);
                AddDisposable(filledCurve);
                if (lineCurveData.Length >= 2)
                {
                    filledCurve.DataList = lineCurveData[0];
                    filledCurve.DataList2 = lineCurveData[lineCurveData.Length - 1];
                }
                this.CoordinateSystem = cs;
                this.uiChanged = true;
            }
        }

        #endregion

        double lastMinY = 0;
        bool parentSizeChanged = false;

        #region Drawing
        Vector2[] curveTopPoints = new Vector2[0];
        Vector2[] curveBottomPoints = new Vector2[0];

        internal override void UpdateUi(IDrawingStrategy drawingStrategy)
        {
            // Nothing is prepared unless the first list has points and the first and last lists
            // start at the same x.
            if (lineCurveData.Length == 0)
                return;
            if (lineCurveData[0].Count == 0)
                return;
            if (lineCurveData[0][0].X != lineCurveData[LineCurveData.Length - 1][0].X)
                return;

            lastMinY = coordinateSystem.YAxis.Min;
            parentSizeChanged = false;

            var topDataList = LineCurveData[LineCurveData.Length - 1];
            var bottomDataList = lineCurveData[0];
            vertexes.shapeColor = Color.FromArgb(barAlpha, color);
            coordinateSystem.ToScreen(topDataList, ref curveTopPoints);
            coordinateSystem.ToScreen(bottomDataList, ref curveBottomPoints);
            // Keeps curveTopPoints as the curve whose middle point has the larger screen Y. The
            // tests in GetLinePieces (below the top array, above the bottom array) then keep only
            // pieces inside the band.
            int middle = curveTopPoints.Length / 2;
            if (curveTopPoints[middle].Y < curveBottomPoints[middle].Y)
            {
                coordinateSystem.ToScreen(bottomDataList, ref curveTopPoints);
                coordinateSystem.ToScreen(topDataList, ref curveBottomPoints);
            }

            if (curveTopPoints.Length < 2 || curveBottomPoints.Length < 2)
                return;

            switch (fill)
            {
                case FillType.VerticalBars:
                    DrawVerticalBars();
                    break;
                case FillType.HorizontalBars:
                    DrawHorizontalBars();
                    break;
                case FillType.TiltedBars:
                    DrawTiltedBars();
                    break;
                case FillType.Shaded:
                    filledCurve.UpdateUi(drawingStrategy);
                    break;
                case FillType.None:
                    break;
                default:
                    break;
            }

            foreach (LineCurve lc in lineCurves)
            {
                lc.UpdateUi(drawingStrategy);
            }
        }

        /// <summary>
        /// Fill geometry is drawn before the line curves, so the lines appear over it. For tilted
        /// bars only the first usedLinePieces entries are current; the array can still hold entries
        /// from an earlier, larger update.
        /// </summary>
        internal override void Render(IDrawingStrategy drawingStrategy)
        {
            switch (fill)
            {
                case FillType.Shaded:
                    filledCurve.Render(drawingStrategy);
                    break;
                case FillType.TiltedBars:
                    lock (this)
                    {
                        for (int i = 0; i < usedLinePieces; i++)
                        {
                            var points = linePieces[i];
                            if (points.Length > 0)
                            {
                                drawingStrategy.DrawLine(curveLine, points, color, LineStyle.Continuous);
                            }
                        }
                    }
                    break;
                case FillType.VerticalBars:
                case FillType.HorizontalBars:
                    vertexes.Render(drawingStrategy);
                    break;
                case FillType.None:
                    break;
                default:
                    break;
            }

            foreach (LineCurve lc in lineCurves)
            {
                lc.Render(drawingStrategy);
            }
        }

        #endregion

        #region Misc
        // Points used to dispplay
        Microsoft.DirectX.Vector3[] pointsTopLeft;
        Microsoft.DirectX.Vector3[] pointsBottomRight;

        private List<XYPoint>[] lineCurveData;
        private LineCurve[] lineCurves;
        private FilledCurve filledCurve;
        private LineWrapper curveLine;
        private bool lineCurveDataChanged = true;
        int usedLinePieces;

        private FillType fill = FillType.VerticalBars;
        float lineWidth = 0.5f;
        float barWidth = 0.25f;
        float offset = 5.0f;
        float distance = 10.0f;

        float tiltedSlope = 1.0f;
        Vector3[][] linePieces = new Vector3[0][];

        /// <summary>
        /// UpdateParent runs here so that vertexes and curveLine exist before the first UpdateUi or
        /// Render.
        /// </summary>
        internal FilledCurveExtended(Chart parent)
            : base(parent, CurveType.FilledExtended) {
            UpdateParent(parent);
            parent.Resize += new EventHandler(ParentResize);
        }

        private void ParentResize(object sender, EventArgs e)
        {
            parentSizeChanged = true;
        }

        /// <summary>
        /// The getter marks the UI as changed because the caller may alter the returned lists. The
        /// setter writes each list into the matching line curve's dataList field by index, so the
        /// new array needs at least as many entries as there are line curves. The fill keeps the
        /// lists given at Initialize.
        /// </summary>
        public List<XYPoint>[] LineCurveData
        {
            get
            {
                this.uiChanged = true;
                return this.lineCurveData;
            }
            set
            {
                lock (this)
                {
                    lineCurveData = value;
                    if (this.lineCurves != null && value != null)
                    {
                        for (int i = 0; i < lineCurves.Length; i++)
                        {
                            lineCurves[i].dataList = lineCurveData[i];
                        }
                    }
                    this.lineCurveDataChanged = true;
                    this.uiChanged = true;
                }
            }
        }

        /// <summary>
        /// Returns the y-intercept of the line with slope b through point, i.e. Y - b·X; here b is
        /// a slope, not an intercept.
        /// </summary>
        float CalcIntersectionX0(Vector2 point, float b)
        {
            return point.X * -b + point.Y;
        }

        /// <summary>
        /// Clips the line y = a·x + b to the band between the top and bottom polylines. It collects
        /// the line's points at the first and last top x, plus every crossing with a top or bottom
        /// segment whose x falls inside that segment's top x span. It then keeps each piece between
        /// consecutive points whose midpoint Y is no more than the top curve's and no less than the
        /// bottom curve's.
        /// </summary>
        IEnumerable<LinePiece> GetLinePieces(float a, float b)
        {
            Line line = new Line();
            line.A = a;
            line.B = b;

            float xmin = curveTopPoints[0].X;
            float xmax = curveTopPoints[curveTopPoints.Length - 1].X;

            List<LinePiece> linePiecesList = new List<LinePiece>();
            List<XYPoint> intersectionpoints = new List<XYPoint>();
            intersectionpoints.Add(new XYPoint(xmin, Y(line, xmin)));

            for (int i = 0; i < curveTopPoints.Length - 1; i++)
            {
                LinePiece curveTopLinePiece = new LinePiece(); LinePiece curveBottomLinePiece = new LinePiece();
                curveTopLinePiece.X1 = curveTopPoints[i].X;
                curveBottomLinePiece.X1 = curveBottomPoints[i].X;

                curveTopLinePiece.Y1 = curveTopPoints[i].Y;
                curveBottomLinePiece.Y1 = curveBottomPoints[i].Y;

                curveTopLinePiece.X2 = curveTopPoints[i + 1].X;
                curveBottomLinePiece.X2 = curveBottomPoints[i + 1].X;
                curveTopLinePiece.Y2 = curveTopPoints[i + 1].Y;
                curveBottomLinePiece.Y2 = curveBottomPoints[i + 1].Y;

                // If the line is parallel to a segment, the slope difference is zero and the float
                // division yields infinity or NaN. Both range checks below then fail, so no
                // crossing is added.
                XYPoint intersectionTop = CalcIntersection(line, GetLineFromLinePiece(curveTopLinePiece));
                XYPoint intersectionBottom = CalcIntersection(line, GetLineFromLinePiece(curveBottomLinePiece));

                float minx = curveTopPoints[i].X;
                float maxx = curveTopPoints[i + 1].X;

                bool crossTopLeft = (intersectionTop.X <= maxx && intersectionTop.X >= minx);
                bool crossBottomRight = (intersectionBottom.X <= maxx && intersectionBottom.X >= minx);

                if (crossTopLeft && crossBottomRight)
                {
                    XYPoint lowXPoint;
                    XYPoint highXPoint;
                    if (intersectionTop.X < intersectionBottom.X)
                    {
                        lowXPoint = intersectionTop;
                        highXPoint = intersectionBottom;
                    }
                    else
                    {
                        lowXPoint = intersectionBottom;
                        highXPoint = intersectionTop;
                    }
                    intersectionpoints.Add(lowXPoint);
                    intersectionpoints.Add(highXPoint);
                }
                else 
                {
                    if (crossTopLeft)
                    {
                        intersectionpoints.Add(intersectionTop);
                    }
                    if (crossBottomRight)
                    {
                        intersectionpoints.Add(intersectionBottom);
                    }
                }
            }

            intersectionpoints.Add(new XYPoint(xmax, Y(line, xmax)));

            for (int i = 0; i < intersectionpoints.Count-1; i++)
            {
                LinePiece lp = new LinePiece();
                lp.X1 = (float)intersectionpoints[i].X;
                lp.Y1 = (float)intersectionpoints[i].Y;
                lp.X2 = (float)intersectionpoints[i+1].X;
                lp.Y2 = (float)intersectionpoints[i+1].Y;

                if (IsLinePieceBelow(lp, curveTopPoints) && IsLinePieceAbove(lp, curveBottomPoints))
                {
                    linePiecesList.Add(lp);
                }
            }

            return linePiecesList;
        }

        bool IsLinePieceAbove(LinePiece linePiece, Vector2[] points)
        {
            return IsLincePiece(linePiece, points, true);
        }

        bool IsLinePieceBelow(LinePiece linePiece, Vector2[] points)
        {
            return IsLincePiece(linePiece, points, false);
        }

        /// <summary>
        /// Evaluates the polyline at the midpoint's x on the first segment whose x span contains
        /// it, then compares Y values. A midpoint outside every segment counts as neither above nor
        /// below.
        /// </summary>
        bool IsLincePiece(LinePiece linePiece, Vector2[] points, bool above)
        {
            float x = linePiece.X1 + (linePiece.X2 - linePiece.X1) / 2;
            float y = linePiece.Y1 + (linePiece.Y2 - linePiece.Y1) / 2;
            for (int i = 0; i < points.Length - 1; i++)
            {
                if (points[i].X <= x && points[i + 1].X >= x)
                {
                    LinePiece lp = new LinePiece();
                    lp.X1 = points[i].X;
                    lp.Y1 = points[i].Y;
                    lp.X2 = points[i + 1].X;
                    lp.Y2 = points[i + 1].Y;
                    double yi = Y(GetLineFromLinePiece(lp), x);
                    if (above)
                    {
                        if (y >= yi)
                        {
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        if (y <= yi)
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            return false;
        }

        private struct LinePiece
        {
            public float X1;
            public float Y1;
            public float X2;
            public float Y2;
        };

        private struct Line
        {
            public float A;
            public float B;
        };

        /// <summary>
        /// Slope-intercept form from two points; a vertical piece (equal X) gives an infinite or
        /// NaN slope.
        /// </summary>
        static Line GetLineFromLinePiece(LinePiece lp)
        {
            Line line = new Line();
            line.A = (lp.Y2 - lp.Y1) / (lp.X2 - lp.X1);
            line.B = lp.Y1 - line.A * lp.X1;
            return line;
        }

        /// <summary>
        /// Solves a1·x + b1 = a2·x + b2 for x; for example, y = x and y = -x + 4 meet at (2, 2).
        /// </summary>
        static XYPoint CalcIntersection(Line line1, Line line2)
        {
            float x = (line2.B - line1.B) / (line1.A - line2.A);
            float y = Y(line1, x);

            return new XYPoint(x, y);
        }

        static float Y(Line line, float x)
        {
            return line.A * x + line.B;
        }

        /// <summary>
        /// Sweeps parallel lines of slope tiltedSlope across the band. Intercepts run from the
        /// floored lowest bottom intercept to the highest top intercept, and both bounds start at
        /// 0, so intercept 0 is always inside the range. The step distance / cos(atan(slope)) makes
        /// the perpendicular gap between lines equal distance; with slope 1 and distance 10 the
        /// intercepts advance by about 14.14.
        /// </summary>
        List<LinePiece> GetAllLinePieces()
        {
            float bmin = 0;
            float bmax = 0;
            for (int i = 0; i < curveTopPoints.Length; i++)
            {
                float topIntercept = CalcIntersectionX0(curveTopPoints[i], tiltedSlope);
                if (topIntercept > bmax)
                    bmax = topIntercept;

                float bottomIntercept = CalcIntersectionX0(curveBottomPoints[i], tiltedSlope);
                if (bottomIntercept < bmin)
                    bmin = bottomIntercept;
            }
            bmin = (float)Math.Floor(bmin);

            float interceptStep = distance / (float)Math.Cos(Math.Atan(tiltedSlope));
            List<LinePiece> linePiecesList = new List<LinePiece>();
            for (float b = bmin; b <= bmax; b += interceptStep)
            {
                IEnumerable<LinePiece> list = GetLinePieces(tiltedSlope, b);
                linePiecesList.AddRange(list);
            }
            return linePiecesList;
        }

        #region Drawing

        /// <summary>
        /// Replaces the vertex buffer with one on the chart's current device, swapping it in the
        /// disposables list, and recreates the bar line at the current width before the base
        /// update.
        /// </summary>
        internal sealed override void UpdateParent(Chart chartparent)
        {
            var dxDevice = chartparent.Device;
            RemoveDisposable(vertexes);
            vertexes = new Vertexes(dxDevice.Device);
            AddDisposable(vertexes);
            lock (this)
            {
                curveLine = dxDevice.NewLine(lineWidth);
            }

            base.UpdateParent(chartparent);
        }

        Vertexes vertexes;
        /// <summary>
        /// Each bar is a rectangle barWidth wide, centred on a sampled x and running from the
        /// interpolated top Y to the interpolated bottom Y. All rectangles go to vertexes in one
        /// call.
        /// </summary>
        private void DrawVerticalBars()
        {
            float halfWidth = barWidth / 2f;
            float[][] topbotton = CalculateTopBottomYValues();

            pointsTopLeft = new Vector3[topbotton.Length];
            pointsBottomRight = new Vector3[topbotton.Length];

            for (int i = 0; i < topbotton.Length; i++)
            {
                float[] points = topbotton[i];
                float x = points[0];
                float xstart = x - halfWidth;
                float xend = x + halfWidth;

                float ytop = points[1];
                float ybottom = points[2];

                pointsTopLeft[i] = new Vector3(xstart, ytop, 0);
                pointsBottomRight[i] = new Vector3(xend, ybottom, 0);
            }
            vertexes.DrawSquares(pointsTopLeft, pointsBottomRight);
            return;
        }

        /// <summary>
        /// xmin ends up holding the largest Y of the top points and xmax the smallest Y of the
        /// bottom points; they bound the sampled y values. With slope 0 each piece's Y1 equals its
        /// line's y, so each piece becomes a rectangle barWidth tall centred on it.
        /// </summary>
        private void DrawHorizontalBars()
        {
            float halfWidth = barWidth / 2f;
            float xmin = float.MinValue;
            float xmax = float.MaxValue;

            foreach (Vector2 point in curveTopPoints)
            {
                if (point.Y > xmin)
                    xmin = point.Y;
            }
            foreach (Vector2 point in curveBottomPoints)
            {
                if (point.Y < xmax)
                    xmax = point.Y;
            }

            IEnumerable<float> yValues = CalculateDistributedYValues(xmax, xmin);
            List<LinePiece> allLinePieces = new List<LinePiece>();
            
            foreach (float y in yValues)
            {
                allLinePieces.AddRange(GetLinePieces(0f, y));
            }

            pointsTopLeft = new Vector3[allLinePieces.Count];
            pointsBottomRight = new Vector3[allLinePieces.Count];

            for (int i = 0; i < allLinePieces.Count; i++)
            {
                LinePiece lp = allLinePieces[i];
                float xstart = lp.X1;
                float xend = lp.X2;
                float ytop = lp.Y1 + halfWidth;
                float ybottom = lp.Y1 - halfWidth;

                pointsTopLeft[i] = new Vector3(xstart, ytop, 0);
                pointsBottomRight[i] = new Vector3(xend, ybottom, 0);
            }
            vertexes.DrawSquares(pointsTopLeft, pointsBottomRight);
        }

        /// <summary>
        /// Reuses linePieces between updates and reallocates only when more pieces are needed. Each
        /// entry is a two-point line, and usedLinePieces tells Render how many entries are current.
        /// </summary>
        private void DrawTiltedBars()
        {
            List<LinePiece> allLinePieces = GetAllLinePieces();
            if (linePieces.Length < allLinePieces.Count)
            {
                linePieces = new Vector3[allLinePieces.Count][];
                for (int i = 0; i < linePieces.Length; i++)
                {
                    linePieces[i] = new Vector3[2];
                }
            }
            for (int i = 0; i < allLinePieces.Count; i++)
            {
                LinePiece lp = allLinePieces[i];
                linePieces[i][0] = new Vector3(lp.X1, lp.Y1, 0);
                linePieces[i][1] = new Vector3(lp.X2, lp.Y2, 0);
            }
            usedLinePieces = allLinePieces.Count;
        }

        /// <summary>
        /// Samples x from the first top point plus offset, in steps of distance, stopping before
        /// the last x of either curve. Example: first x 100, offset 5, distance 10 and last x 130
        /// give 105, 115 and 125.
        /// </summary>
        private List<float> CalculateDistributedXValues()
        {
            List<float> values = new List<float>();
            float x = curveTopPoints[0].X + offset;
            while (x < curveTopPoints[curveTopPoints.Length - 1].X && x < curveBottomPoints[curveBottomPoints.Length - 1].X)
            {
                values.Add(x);
                x += distance;
            }
            return values;
        }

        /// <summary>
        /// Values lie on a fixed grid offset, offset + distance, and so on, and only those strictly
        /// between min and max are kept. With offset 5, distance 10, min 12 and max 40 this gives
        /// 15, 25 and 35.
        /// </summary>
        private IEnumerable<float> CalculateDistributedYValues(float min, float max)
        {
            List<float> values = new List<float>();
            float y = offset;
            while (y < max)
            {
                if (y > min)
                {
                    values.Add(y);
                }
                y += distance;
            }
            return values;
        }

        /// <summary>
        /// For each sampled x, returns {x, top Y, bottom Y} by linear interpolation on each curve.
        /// Segment indexes carry over because the samples increase; each scan stops at the first
        /// point whose X is not below x, then steps back one. Example: segment (100, 50) to (120,
        /// 70) at x 105 gives 50 + 5/20 · 20 = 55.
        /// </summary>
        private float[][] CalculateTopBottomYValues()
        {
            var xValues = CalculateDistributedXValues();

            int indexLowerTop = 0;
            int indexLowerBottom = 0;
            float[][] points = new float[xValues.Count][];
            for (int i = 0; i < xValues.Count; i++)
            {
                float x = xValues[i];

                while (x > curveTopPoints[indexLowerTop].X && indexLowerTop < curveTopPoints.Length) indexLowerTop++; if (indexLowerTop > 0) indexLowerTop--;
                while (x > curveBottomPoints[indexLowerBottom].X && indexLowerBottom < curveBottomPoints.Length) indexLowerBottom++; if (indexLowerBottom > 0) indexLowerBottom--;

                float x1Top = curveTopPoints[indexLowerTop].X;
                float y1Top = curveTopPoints[indexLowerTop].Y;
                float x2Top = curveTopPoints[indexLowerTop + 1].X;
                float y2Top = curveTopPoints[indexLowerTop + 1].Y;

                float yTop = y1Top + (x - x1Top) / (x2Top - x1Top) * (y2Top - y1Top);

                float x1Bottom = curveBottomPoints[indexLowerBottom].X;
                float y1Bottom = curveBottomPoints[indexLowerBottom].Y;
                float x2Bottom= curveBottomPoints[indexLowerBottom + 1].X;
                float y2Bottom = curveBottomPoints[indexLowerBottom + 1].Y;

                float yBottom = y1Bottom + (x - x1Bottom) / (x2Bottom - x1Bottom) * (y2Bottom - y1Bottom);

                points[i] = new float[] { x, yTop, yBottom };
            }
            return points;
        }

        #endregion

        protected override void DoDispose()
        {
            base.DoDispose();
            lineCurves = null;
            filledCurve = null;
            pointsBottomRight = null;
            pointsTopLeft = null;
        }
        #endregion
        #endregion

        /// <summary>
        /// Fill drawn between the first and last lists; the field defaults to VerticalBars.
        /// </summary>
        public enum FillType
        {
            VerticalBars,
            HorizontalBars,
            Shaded,
            TiltedBars,
            None
        }

    }
}
