using System;
using System.Drawing;
using ZenveNo.CommonTools;
using ZenveNo.GeneralSuiteAndModuleInterface;
using Microsoft.DirectX;

namespace ZenveNo.IaGraph
{
    /// <summary>
    /// Represent a horizontal or vertical line marker on the chart.
    /// </summary>
    public class LineMarker : Marker
    {
        /// <summary>
        /// Internal backing field for the <see cref="LineWidth"/> properties.     
        /// </summary>
        private float lineWidth = 1.0f;

        /// <summary>
        /// Gets or sets the width of the lines
        /// </summary>
        public float LineWidth
        {
            set
            {
                if (lineWidth != value)
                {
                    lineWidth = value;
                    // A new line object is created only when the width really changes, since the
                    // width is fixed when the line is built.
                    CreateLine(Chart.DxDevice);
                }
            }
            get { return lineWidth; }
        }

        /// <summary>
        /// Internal backing field for the <see cref="LineStyle"/> properties.     
        /// </summary>
        private LineStyle lineStyle = LineStyle.Continuous;

        /// <summary>
        /// Gets or sets the line style.
        /// </summary>
        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set { this.lineStyle = value; }
        }

        /// <summary>
        /// Internal backing field for the <see cref="HigherFillColor"/> properties.     
        /// </summary>
        private Color higherFillColor = Color.Empty;

        /// <summary>
        /// Gets or sets the color of the area above the marker.
        /// </summary>
        public Color HigherFillColor
        {
            get { return higherFillColor; }
            set
            {
                // Transparent is stored as Empty, because Empty is the value that turns the fill
                // off in UpdateUi and Render; either value disables the shaded area.
                higherFillColor = value == Color.Transparent ? Color.Empty : value;
                uiChanged = true;
            }
        }

        /// <summary>
        /// Internal backing field for the <see cref="LowerFillColor"/> properties.     
        /// </summary>
        private Color lowerFillColor = Color.Empty;

        /// <summary>
        /// Gets or sets the color of the area under the marker.
        /// </summary>
        public Color LowerFillColor
        {
            get { return lowerFillColor; }
            set
            {
                // Same rule as the higher fill: Transparent is stored as Empty, so no lower area
                // is built or drawn.
                lowerFillColor = value == Color.Transparent ? Color.Empty : value;
                uiChanged = true;
            }
        }

        /// <summary>
        /// The type (vertical or horizontal) of this marker.
        /// </summary>
        private readonly LineMarkerType lineMakerType;

        /// <summary>
        /// The internal object used to draw the line.
        /// </summary>
        private LineWrapper curveLine;

        /// <summary>
        /// The line in screen coordinates.
        /// </summary>
        protected Vector3[] lines;

        /// <summary>
        /// Used to draw and present the fill above the <see cref="LineMarker">marker</see>.
        /// </summary>
        private Vertexes higherVertexes;

        /// <summary>
        /// Used to draw and present the fill under the <see cref="LineMarker">marker</see>.
        /// </summary>
        private Vertexes lowerVertexes;

        /// <summary>
        /// The position of the _points array in the coordinate system.
        /// </summary>
        protected internal XYPoint[] points = new XYPoint[2];

        /// <summary>
        /// Creates a new line marker of the given type.
        /// </summary>
        internal LineMarker(Chart parent, LineMarkerType lineMakerType, bool xPositionMoveable, bool yPositionMoveable)
            : base(parent, xPositionMoveable, yPositionMoveable)
        {
            this.lineMakerType = lineMakerType;
            // Always two screen points, one at each end of the marker line across the plot area.
            this.lines = new Vector3[2];

            // The fill vertexes and the line are created here through UpdateParent, so UpdateUi
            // and Render can use them right away.
            UpdateParent(parent);
        }

        #region Virtual method override

        internal override void UpdateUi(IDrawingStrategy drawingStrategy)
        {
            lock (this)
            {
                Vector3 bottomLeft = new Vector3(coordRect.Left, coordRect.Bottom, 0);
                Vector3 bottomRight = new Vector3(coordRect.Right, coordRect.Bottom, 0);
                Vector3 topLeft = new Vector3(coordRect.Left, coordRect.Top, 0);
                Vector3 topRight = new Vector3(coordRect.Right, coordRect.Top, 0);

                // A vertical marker spans the plot from top to bottom at the screen X of its
                // position. The higher fill runs from the marker to the right edge and the lower
                // fill from the marker to the left edge.
                if (lineMakerType == LineMarkerType.MoveableX)
                {
                    // Only X is converted here; the Y ends come straight from coordRect, so a
                    // vertical marker ignores position.Y.
                    int cursorX = coordinateSystem.XAxis.Scale.ToScreen(position.X);
                    lines[0].X = cursorX;
                    lines[0].Y = coordRect.Top;
                    lines[1].X = cursorX;
                    lines[1].Y = coordRect.Bottom;

                    Vector3 newTopLeft = new Vector3(cursorX, coordRect.Top, 0);
                    if (higherFillColor != Color.Empty)
                    {
                        higherVertexes.shapeColor = higherFillColor;
                        higherVertexes.DrawSquare(newTopLeft, bottomRight);
                    }
                    if (lowerFillColor != Color.Empty)
                    {
                        lowerVertexes.shapeColor = lowerFillColor;
                        lowerVertexes.DrawSquare(newTopLeft, bottomLeft);
                    }
                }
                else
                {
                    // A horizontal marker spans the plot from left to right at the screen Y of its
                    // position. The higher fill lies between the top edge and the marker, the
                    // lower fill between the marker and the bottom edge.
                    int cursorY = coordinateSystem.YAxis.Scale.ToScreen(position.Y);
                    lines[0].X = coordRect.Left;
                    lines[0].Y = cursorY;
                    lines[1].X = coordRect.Right;
                    lines[1].Y = cursorY;

                    if (higherFillColor != Color.Empty)
                    {
                        Vector3 newTopRight = new Vector3(coordRect.Right, cursorY, 0);
                        higherVertexes.shapeColor = higherFillColor;
                        higherVertexes.DrawSquare(topLeft, newTopRight);
                    }
                    if (lowerFillColor != Color.Empty)
                    {
                        Vector3 newBottomLeft = new Vector3(coordRect.Left, cursorY, 0);
                        lowerVertexes.shapeColor = lowerFillColor;
                        lowerVertexes.DrawSquare(newBottomLeft, bottomRight);
                    }
                }
            }
        }

        internal override void Render(IDrawingStrategy drawingStrategy)
        {
            base.Render(drawingStrategy);

            if (lines != null && lines.Length > 1)
            {
                lock (this)
                {
                    // curveLine is null after disposal, so the line is skipped while the fills can
                    // still be drawn.
                    if (curveLine != null)
                    {
                        drawingStrategy.DrawLine(curveLine, lines, color, lineStyle);
                    }

                    if (higherFillColor != Color.Empty)
                    {
                        higherVertexes.Render(drawingStrategy);
                    }

                    if (lowerFillColor != Color.Empty)
                    {
                        lowerVertexes.Render(drawingStrategy);
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether the mouse is on the marker or not.
        /// </summary>
        /// <param name="Location">The mouse location in the client region.</param>
        internal override bool IsMouseOver(Point Location)
        {
            bool returnValue;
            lock (this)
            {
                // After disposal lines is still set, because DoDispose clears points and curveLine
                // rather than lines.
                if (lines == null)
                {
                    returnValue = false;
                }
                else if (xPositionMoveable)
                {
                    // The hit test uses a tolerance of 3 pixels on either side of the line.
                    // X-moveable markers test X first, so a marker that moves on both axes is
                    // tested on X only.
                    returnValue = (Math.Abs(lines[0].X - (float)Location.X) < 3 ? true : false);
                }
                else if (yPositionMoveable)
                {
                    returnValue = (Math.Abs(lines[0].Y - (float)Location.Y) < 3 ? true : false);
                }
                else
                {
                    returnValue = false;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// updates the object with information about the parent
        /// <see cref="Chart"/> object. Is called from within
        /// the <see cref="Chart"/> when the object is 
        /// <see cref="Chart.AddMarker">added as a marker.</see>
        /// </summary>
        internal override void UpdateParent(Chart parent)
        {
            DxDevice device = parent.Device;
            base.UpdateParent(parent);
            // The old fill vertexes are taken off the disposal list before being replaced, so that
            // only objects for the current device are disposed with the marker.
            RemoveDisposable(higherVertexes);
            RemoveDisposable(lowerVertexes);
            higherVertexes = new Vertexes(device.Device);
            lowerVertexes = new Vertexes(device.Device);
            AddDisposable(higherVertexes);
            AddDisposable(lowerVertexes);
            CreateLine(parent.Device);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            curveLine = null;
            points = null;
        }

        #endregion

        private void CreateLine(DxDevice dxDevice)
        {
            lock (this)
            {
                curveLine = dxDevice.NewLine(lineWidth);
            }
            // uiChanged is set so that the next update pass rebuilds the screen geometry after the
            // line is replaced.
            uiChanged = true;
        }
    }
}
