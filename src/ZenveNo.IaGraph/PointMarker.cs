using System.Drawing;
using Microsoft.DirectX;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.IaGraph
{
    /// <summary>
    /// A point marker within a <see cref="Chart"/>.
    /// </summary>
    public class PointMarker : Marker
    {
        /// <summary>
        /// The internal class used to draw the point.
        /// </summary>
        private MultiShapeVertexes vertexes;

        /// <summary>
        /// A "offset" into the position of the point, used because the marker may
        /// be displayed slightly off from the actual position of the point.
        /// </summary>
        private Vector3 offset = new Vector3();

        /// <summary>
        /// The pixel size of the point.
        /// </summary>
        private int pointSize = 5;

        /// <summary>
        /// Gets or sets the size of the point.
        /// </summary>
        public int PointSize
        {
            get { return pointSize; }
            set { pointSize = value; }
        }

        private PointType pointType;

        /// <summary>
        /// Gets or sets the type (ex, circle, square) of the point.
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

        /// <summary>
        /// The vertexes of the point to be drawn.
        /// </summary>
        private UnitShape pointVertexes;

        /// <summary>
        /// The points at which the pointVertexes are drawn.
        /// </summary>
        private Vector3[] points = new Vector3[1];

        internal PointMarker(Chart parent, bool xPositionMoveable, bool yPositionMoveable, ContentAlignment alignment)
            : base(parent, xPositionMoveable, yPositionMoveable)
        {
            UpdateParent(parent);

            // The offset is derived once from the alignment, in whole shape units: -1, 0 or 1 on
            // each axis.
            CalculateOffset(alignment);
        }

        #region Virtual method overrides

        internal override void UpdateUi(IDrawingStrategy drawingStrategy)
        {
            vertexes.ShapeColor = color;
            Point pos;
            lock (this)
            {
                // The screen position is read under the lock, because IsMouseOver reads it too.
                pos = ScreenPosition;
                this.points[0] = new Vector3(pos.X, pos.Y, 0);
            }

            // Point types not listed leave the shape null, and that null is then passed on to
            // DrawUnitShapes.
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
            }

            // Half the point size is passed because the unit shape is scaled like a radius, so a
            // PointSize of 5 gives a shape about 5 pixels across.
            vertexes.DrawUnitShapes(pointVertexes, pointSize / 2.0f, this.points, offset);
        }

        internal override void Render(IDrawingStrategy drawingStrategy)
        {
            base.Render(drawingStrategy);

            vertexes.Render(drawingStrategy);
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
                Point offsetLoc = new Point();
                // The hit box corner is moved by (offset - 1) times half the size. With
                // MiddleCenter and a size of 5, the offset is 0 and the corner shifts by (0 - 1) *
                // 5 / 2 = -2 in integer arithmetic, which roughly centres a 5 by 5 box on the
                // point.
                offsetLoc.X = ((int)(offset.X) - 1) * pointSize / 2;
                offsetLoc.Y = ((int)(offset.Y) - 1) * pointSize / 2;

                Point pos = ScreenPosition;
                pos.Offset(offsetLoc);

                Rectangle rectangle = new Rectangle(pos.X, pos.Y, pointSize, pointSize);
                returnValue = rectangle.Contains(Location);

            }
            return returnValue;
        }

        /// <summary>
        /// Calculate the offset depending on ContentAlignment.
        /// </summary>
        /// <param name="alignment">System.Drawing.ContentAlignent</param>
        private void CalculateOffset(ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.BottomLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.TopLeft:
                    // Left alignment puts the symbol to the right of the position, and right
                    // alignment puts it to the left.
                    offset.X = 1f;
                    break;
                case ContentAlignment.BottomCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.TopCenter:
                    offset.X = 0f;
                    break;
                case ContentAlignment.BottomRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.TopRight:
                    offset.X = -1f;
                    break;
            }

            switch (alignment)
            {
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    // Bottom alignment gives -1 and top alignment gives +1 in screen units, where
                    // Y grows downward.
                    offset.Y = -1f;
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    offset.Y = 0;
                    break;
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    offset.Y = 1;
                    break;
            }
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            // The vertexes are taken off the disposal list after base.DoDispose has run.
            RemoveDisposable(vertexes);
            vertexes = null;
            points = null;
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
            RemoveDisposable(vertexes);
            vertexes = new MultiShapeVertexes(device.Device);
            // The point vertexes are rebuilt for the new parent's device, and the old ones are
            // removed from disposal first so only the current set is owned.
            AddDisposable(vertexes);
        }

        #endregion
    }
}
