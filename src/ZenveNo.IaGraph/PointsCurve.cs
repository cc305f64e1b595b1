using System;
using System.Drawing;
using Microsoft.DirectX;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.IaGraph
{
    /// <summary>
    /// IaGraph <see cref="Curve"/> implementation that represents data as
    /// a set of points, optionally connected by lines.
    ///
    /// <para>The appearence of the line may be configured with the <see cref="LineColor"/>,
    /// <see cref="LineStyle"/> and <see cref="LineWidth"/> properties.</para>
    ///
    /// <para>The points may be represented as a set of boxx, cirlces or triangles which
    /// size and type may be configured with the <see cref="PointsCurve.PointSize">PointSize</see> and 
    /// <see cref="PointsCurve.PointType">PointType</see> properties.</para>
    /// </summary>
    public class PointsCurve : Curve
    {
        #region Public properties

        private float lineWidth = 1.0f;

        /// <summary>
        /// Gets or sets the width of the lines
        /// </summary>
        public float LineWidth
        {
            get { return lineWidth; }
            set
            {
                lineWidth = value;
                // Setting the width recreates both the point vertexes and the line, because the
                // line width is fixed when the line is built.
                UpdateParent(parent);
            }
        }

        /// <summary>
        /// Gets or sets the size of the points.
        /// </summary>
        public int PointSize
        {
            get { return pointSize; }
            set { pointSize = value; }
        }

        /// <summary>
        /// Gets or sets the type of the points.
        /// </summary>
        public PointType PointType
        {
            get { return pointType; }
            set
            {
                pointType = value;
                uiChanged = true;
            }
        }

        private bool lineVisible;

        /// <summary>
        /// Gets or sets whether the line is drawn or not.
        /// </summary>
        public bool LineVisible
        {
            get { return lineVisible; }
            set { lineVisible = value; }
        }

        private LineStyle lineStyle = LineStyle.Continuous;

        /// <summary>
        /// Gets or sets the line style of the line.
        /// </summary>
        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set { lineStyle = value; }
        }

        private Color lineColor = Color.Black;

        /// <summary>
        /// Gets or sets the color of the line.
        /// </summary>
        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; }
        }

        #endregion

        #region Private member variables

        /// <summary>
        /// Array of lines in screen coordinates.
        /// </summary>
        protected internal Vector3[] lines = new Vector3[0];

        /// <summary>
        /// The vertexes of the points.
        /// </summary>
        private MultiShapeVertexes vertexes;

        /// <summary>
        /// The internal object used to draw all of the lines of the curve.
        /// </summary>
        private LineWrapper curveLine;

        /// <summary>
        /// Array of points in screen coordinates.
        /// </summary>
        private Vector3[] points = new Vector3[0];

        /// <summary>
        /// Pixel size of the point to draw.
        /// </summary>
        private int pointSize = 5;

        /// <summary>
        /// The type of points to be drawn.
        /// </summary>
        private PointType pointType;

        /// <summary>
        /// The vertexes of the point to be drawn.
        /// </summary>
        private UnitShape pointVertexes;

        #endregion

        internal PointsCurve(Chart parent) : base(parent, CurveType.Points)
        {
            UpdateParent(parent);
        }

        #region Virtual overrides

        internal override void UpdateUi(IDrawingStrategy drawingStrategy)
        {
            // The colour is set before DrawUnitShapes, because each vertex takes its colour when
            // it is added.
            vertexes.ShapeColor = color;
            lock (this)
            {
                coordinateSystem.ToScreen(dataList, 0.0f, ref points);
            }

            pointVertexes = null;
            switch (pointType)
            {
                case PointType.FilledCircle:
                    pointVertexes = UnitShape.FilledCircle(10);
                    break;
                case PointType.FilledSquare:
                    pointVertexes = UnitShape.FilledSquare();
                    break;
                case PointType.FilledTriangleUp:
                    pointVertexes = UnitShape.FilledTriangleUp();
                    break;
                case PointType.FilledTriangleDown:
                    pointVertexes = UnitShape.FilledTriangleDown();
                    break;
                case PointType.LineCircle:
                    pointVertexes = UnitShape.LineCircle(10);
                    break;
                case PointType.LineSquare:
                    pointVertexes = UnitShape.LineSquare();
                    break;
                case PointType.LineTriangleUp:
                    pointVertexes = UnitShape.LineTriangleUp();
                    break;
                case PointType.LineTriangleDown:
                    pointVertexes = UnitShape.LineTriangleDown();
                    break;
                case PointType.Cross:
                    pointVertexes = UnitShape.Cross();
                    break;
                default:
                    // Unknown point types throw here, whereas PointMarker leaves the shape null.
                    throw new NotImplementedException();
            }

            // DrawUnitShapes is skipped for empty data, so the vertexes are replaced with empty
            // ones and Render draws no points.
            if (points.Length > 0)
            {
                // The full PointSize is used as the scale here, whereas PointMarker uses half of
                // it, so the same value draws larger symbols on a curve.
                vertexes.DrawUnitShapes(pointVertexes, pointSize, this.points,
                    new Vector3());
            }
            else
            {
                lock (this)
                {
                    RemoveDisposable(vertexes);
                    vertexes = new MultiShapeVertexes(parent.Device.Device);
                    AddDisposable(vertexes);
                    vertexes.ShapeColor = color;
                }
            }

            if (lineVisible)
            {
                // Recalculate lines
                lock (this)
                {
                    // The lines are recomputed only while they are visible; after LineVisible is
                    // turned on they stay stale until the next UpdateUi.
                    coordinateSystem.ToScreen(dataList, 0.0f, ref lines);
                }
            }
        }

        internal override void Render(IDrawingStrategy drawingStrategy)
        {
            if (lineVisible && lines != null && lines.Length > 1 && lineStyle != LineStyle.None)
            {
                lock (this)
                {
                    // The line uses lineColor, while the points use the curve's color, so the two
                    // can differ.
                    drawingStrategy.DrawLine(curveLine, lines, lineColor, lineStyle);
                }
            }
            vertexes.Render(drawingStrategy);
        }

        internal override void UpdateParent(Chart parent)
        {
            DxDevice device = parent.Device;
            base.UpdateParent(parent);
            lock (this)
            {
                RemoveDisposable(vertexes);
                vertexes = new MultiShapeVertexes(device.Device);
                AddDisposable(vertexes);
                // The new vertexes and line are swapped in under the lock so that Render never
                // sees one object replaced and the other not.
                curveLine = device.NewLine(lineWidth);
            }
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            RemoveDisposable(vertexes);
            lines = null;
            points = null;
        }

        #endregion
    }
}
