/*
 * Draws a text label for a chart marker: a text box at the marker's screen position plus a thin
 * triangular arrow running from a separate start point to the box. UpdateParent creates the box,
 * its properties and the arrow on the parent chart's DirectX device. UpdateUi recomputes
 * alignment, arrow geometry and frame color under the marker lock, and Render then draws the arrow
 * and the text through the drawing strategy. IsMouseOver uses the box bounds from the last layout,
 * and the width and height the base class asks for come from the same box.
 */
using System.Drawing;
using Microsoft.DirectX;
using ZenveNo.GeneralSuiteAndModuleInterface;
namespace ZenveNo.IaGraph
{
    public partial class CurveTextMarker:Marker,ITextBoxProperties
    {
        private Vector3 offset = new Vector3();
        private TextBoxProperties textBoxProperties;
        private TextBox textBox;
        private Vertexes textBoxArrorw;
        /// <summary>
        /// Screen-space origin of the arrow; markerstartPosXYPoint is a separate data-space value
        /// that this class only stores and returns.
        /// </summary>
        private Point markerStartPos;
        private XYPoint markerstartPosXYPoint;
        private bool marked;
        private bool markerLocked;
        private bool visible;
        private bool showmarkerArrow=true;
        private bool autoStartPos = true;
        private bool autoMarkerPos = true;
        private bool markerAdded;

        public string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public Color TextColor
        {
            get { return textBoxProperties.TextColor; }
            set
            {
                textBoxProperties.TextColor = value;
                // The arrow takes the text color. Render skips the arrow while this color is
                // Empty.
                textBoxArrorw.shapeColor = value;
            }
        }

        public bool Marked
        {
            get { return marked; }
            set
            {
                marked = value;
                // Swaps between Bold and Regular at the same family and size, which replaces any
                // other style such as Italic. Going through Font sets uiChanged.
                if (marked)
                    Font = new Font(textBoxProperties.Font.FontFamily, textBoxProperties.Font.Size, FontStyle.Bold);
                else
                    Font = new Font(textBoxProperties.Font.FontFamily, textBoxProperties.Font.Size, FontStyle.Regular);
            }
        }
        public bool AutoMarkerStartPosition
        {
            get { return autoStartPos; }
            set { autoStartPos = value; }
        }
        public bool AutoMarkerPosition
        {
            get { return autoMarkerPos; }
            set { autoMarkerPos = value; }
        }
        public XYPoint MarkerStartPosition
        {
            get { return markerstartPosXYPoint; }
            set { markerstartPosXYPoint = value; }
        }
        internal bool MarkerLocked
        {
            get { return markerLocked; }
            set { markerLocked = value; }
        }
        internal Point MarkerStartPos
        {
            get { return markerStartPos; }
            set { markerStartPos = value; }
        }
        internal bool MarkerArrowVisible
        {
            get { return showmarkerArrow; }
            set { showmarkerArrow = value; }
        }
        internal bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
        internal bool MarkerAdded
        {
            get { return markerAdded; }
            set { markerAdded = value; }
        }
        internal override int MarkerWidth
        {
            get { return textBox.Width; }
        }
        internal override int MarkerHight
        {
            get { return textBox.Height; }
        }
        /// <summary>
        /// UpdateParent must run first because textBoxProperties is created there. The MiddleCenter
        /// alignment holds only until the first UpdateUi, which chooses the alignment itself.
        /// </summary>
        internal CurveTextMarker(Chart parent, bool xPositionMoveable, bool yPositionMoveable,
            ContentAlignment alignment):base(parent,xPositionMoveable,yPositionMoveable)
        {
            UpdateParent(parent);
            textBoxProperties.Alignment = ContentAlignment.MiddleCenter;
        }
        internal override void UpdateUi(IDrawingStrategy drawingStrategy)
        {
            lock (this)
            {
                Point markerPos = ScreenPosition;
                int shift = 0;
                // A smaller screen Y means the marker is above the start point, so the box is
                // bottom-aligned and the arrow's marker end moves 5 px down. For example, marker
                // (100,50) with start (100,80) gives BottomCenter and base points (99,55) and
                // (101,55).
                if (markerPos.Y < markerStartPos.Y)
                {
                    textBoxProperties.Alignment = ContentAlignment.BottomCenter;
                    shift = 5;
                }
                else textBoxProperties.Alignment = ContentAlignment.TopCenter;

                if (showmarkerArrow)
                {
                    // The triangle runs from a single point at the start position to a
                    // 2-pixel-wide base at the marker, giving a thin wedge rather than a line.
                    Vector3 p1 = new Vector3(markerStartPos.X, markerStartPos.Y, 0);
                    Vector3 p2 = new Vector3(markerPos.X - 1, markerPos.Y+shift, 0);
                    Vector3 p3 = new Vector3(markerPos.X + 1, markerPos.Y+shift, 0);
                    textBoxArrorw.DrawTriangle(p1, p2, p3);
                }
                // Copied on every layout, so a Color change shows only after UpdateUi runs again.
                textBoxProperties.LineColor = color;
                textBox.Position=ScreenPosition;
                textBox.UpdateUi(false, drawingStrategy);
            }
        }
        internal override void Render(IDrawingStrategy drawingStrategy)
        {
            if (textBoxArrorw.shapeColor != Color.Empty) textBoxArrorw.Render(drawingStrategy);
            textBox.RenderWithSprite(drawingStrategy);
        }
        internal override bool IsMouseOver(Point Location)
        {
            lock (this)
            {
                // Reads under the same lock UpdateUi holds, so the bounds are not taken
                // mid-layout.
                Rectangle box = textBox.Bounds;
                return box.Contains(Location);
            }
        }

        internal override void UpdateParent(Chart parent)
        {
            // The device is read from the new parent before base.UpdateParent runs. All three
            // drawing objects are then built fresh on it, so earlier text box settings are
            // replaced by a new TextBoxProperties.
            DxDevice dxDevice = parent.Device;
            base.UpdateParent(parent);
            textBoxProperties = new TextBoxProperties(dxDevice);
            textBox = new TextBox(parent, textBoxProperties);
            textBoxArrorw = new Vertexes(dxDevice.Device);
        }
        protected override void DoDispose()
        {
            // Releases the text box and the arrow vertices after the base cleanup. The null checks
            // cover a marker whose UpdateParent never completed.
            base.DoDispose();
            if (textBox != null) textBox.Dispose();
            if (textBoxArrorw != null) textBoxArrorw.Dispose();
        }
    }

}
