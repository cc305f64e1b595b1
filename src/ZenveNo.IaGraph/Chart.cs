using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.IaGraph
{
    /// <summary>
    /// The chart control. It holds coordinate systems, curves and markers, lays the plot area out
    /// from the title and the axes' label sizes, and draws everything through a drawing strategy:
    /// the DirectX device when it initialised and GDI is not forced, GDI otherwise, and GDI print
    /// drawing for RenderForPrint.
    /// </summary>
    public class Chart : UserControl
    {
        /// <summary>
        /// Gap in pixels between an axis line and its labels, and between stacked label columns.
        /// </summary>
        private const int labelPadding = 5;

        private static readonly object dxDeviceLock = new object();
        private static DxDevice dxDevice;

        /// <summary>
        /// Every coordinate system of the chart with the plot rectangle it got at the last render;
        /// a locked aspect ratio can make that rectangle smaller than the chart's plot area.
        /// </summary>
        protected readonly Dictionary<CoordinateSystem, Rectangle> coordSystems = new Dictionary<CoordinateSystem, Rectangle>();

        /// <summary>
        /// Curves in drawing order: ascending sorting key, and in order of addition within a key.
        /// </summary>
        private readonly List<KeyValuePair<double, Curve>> curves = new List<KeyValuePair<double, Curve>>();
        private readonly List<Marker> markers = new List<Marker>();

        private bool uiChanged = true;
        private bool forceGdiDrawing;
        private bool curvesInFront = true;
        private bool showCoordinateSystems = true;
        private bool showGridLines = true;
        private Padding customMargin = new Padding(-1);

        private string titleText = "";
        private Color titleTextColor = Color.Black;
        private Font titleTextFont;
        private Image titlePicture;
        private BitmapVertexes titleBitmap;

        /// <summary>
        /// The strategy of the render in progress; between renders text is measured through a GDI
        /// strategy without a Graphics.
        /// </summary>
        private IDrawingStrategy renderingStrategy;
        private readonly IDrawingStrategy measuringStrategy = new GdiDrawing(null);

        private Marker lockedMarker;
        private Marker draggedMarker;

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            titleTextFont = Font;
        }

        #region Drawing device

        /// <summary>
        /// The DirectX device shared by all charts, created on first use. Without Direct3D it does
        /// not initialise, and its lines and fonts carry only width and font for GDI drawing.
        /// </summary>
        internal static DxDevice DxDevice
        {
            get
            {
                lock (dxDeviceLock)
                {
                    if (dxDevice == null)
                        dxDevice = new DxDevice();
                    return dxDevice;
                }
            }
        }

        internal DxDevice Device
        {
            get { return DxDevice; }
        }

        internal IDrawingStrategy DrawingStrategy
        {
            get { return renderingStrategy ?? measuringStrategy; }
        }

        /// <summary>
        /// Draws through GDI even when the DirectX device is ready.
        /// </summary>
        public bool ForceGdiDrawing
        {
            get { return forceGdiDrawing; }
            set
            {
                forceGdiDrawing = value;
                UpdateUi();
            }
        }

        #endregion

        #region Appearance

        public string TitleText
        {
            get { return titleText; }
            set
            {
                titleText = value ?? "";
                UpdateUi();
            }
        }

        public Color TitleTextColor
        {
            get { return titleTextColor; }
            set
            {
                titleTextColor = value;
                UpdateUi();
            }
        }

        public Font TitleTextFont
        {
            get { return titleTextFont; }
            set
            {
                titleTextFont = value;
                UpdateUi();
            }
        }

        /// <summary>
        /// Picture drawn left of the title text, for example the ear symbol.
        /// </summary>
        [DefaultValue(null)]
        public Image TitlePicture
        {
            get { return titlePicture; }
            set
            {
                titlePicture = value;
                if (titleBitmap != null)
                {
                    titleBitmap.Dispose();
                    titleBitmap = null;
                }
                if (value != null)
                {
                    titleBitmap = new BitmapVertexes(Device.Device);
                    titleBitmap.Bitmap = value as Bitmap ?? new Bitmap(value);
                }
                UpdateUi();
            }
        }

        public EarSide Earside { get; set; }

        /// <summary>
        /// Space between the control's edges and the plot area. A negative side is calculated from
        /// the title and the axis labels; new Padding(-1) calculates all four.
        /// </summary>
        public Padding CustomMargin
        {
            get { return customMargin; }
            set
            {
                customMargin = value;
                UpdateUi();
            }
        }

        /// <summary>
        /// True draws the curves over the grid and the axes, false draws the grid and the axes
        /// over the curves, so filled backgrounds do not hide the grid.
        /// </summary>
        public bool CurvesInFront
        {
            get { return curvesInFront; }
            set
            {
                curvesInFront = value;
                UpdateUi();
            }
        }

        /// <summary>
        /// Draws the axes, their labels and their grid lines.
        /// </summary>
        public bool ShowCoordinateSystems
        {
            get { return showCoordinateSystems; }
            set
            {
                showCoordinateSystems = value;
                UpdateUi();
            }
        }

        public bool ShowGridLines
        {
            get { return showGridLines; }
            set
            {
                showGridLines = value;
                UpdateUi();
            }
        }

        #endregion

        #region Coordinate systems, curves and markers

        public CoordinateSystem NewCoordinateSystem()
        {
            CoordinateSystem coordinateSystem = new CoordinateSystem(this);
            lock (this)
                coordSystems.Add(coordinateSystem, Rectangle.Empty);
            FitCoordinateSystems();
            UpdateUi();
            return coordinateSystem;
        }

        /// <summary>
        /// The coordinate systems are fitted to a new size at once, so ToScreen and FromScreen use
        /// the new scales before the next drawing.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitCoordinateSystems();
        }

        /// <summary>
        /// Fits the coordinate systems into the plot area of the chart's client rectangle, as a
        /// drawing does.
        /// </summary>
        private void FitCoordinateSystems()
        {
            lock (this)
                UpdateCoordinateSystems(CalculateCoordinateRectangle(DrawingStrategy, ClientRectangle));
        }

        public IList<CoordinateSystem> CoordinateSystems
        {
            get
            {
                lock (this)
                    return new List<CoordinateSystem>(coordSystems.Keys);
            }
        }

        internal Axis NewAxis(bool isXAxis)
        {
            return new Axis(this, isXAxis);
        }

        /// <summary>
        /// Creates a curve of the given type for this chart; it is drawn once added with AddCurve.
        /// </summary>
        public T NewCurve<T>() where T : Curve
        {
            return (T)Activator.CreateInstance(typeof(T),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public,
                null, new object[] { this }, null);
        }

        public void AddCurve(Curve curve)
        {
            AddCurve(0, curve);
        }

        /// <summary>
        /// Curves with a lower sorting key are drawn first, behind the others. A curve that is
        /// already in the chart keeps its place.
        /// </summary>
        public void AddCurve(double sortingKey, Curve curve)
        {
            lock (this)
            {
                if (CurveExist(curve))
                    return;
                int index = curves.Count;
                while (index > 0 && curves[index - 1].Key > sortingKey)
                    index--;
                curves.Insert(index, new KeyValuePair<double, Curve>(sortingKey, curve));
                KeepCoordinateSystem(curve);
            }
            curve.UiChanged = true;
            UpdateUi();
        }

        public void RemoveCurve(Curve curve)
        {
            lock (this)
            {
                curves.RemoveAll(entry => entry.Value == curve);
            }
            if (curve != null)
                curve.RemoveCurveMarkers();
            UpdateUi();
        }

        public bool CurveExist(Curve curve)
        {
            lock (this)
                return curves.Exists(entry => entry.Value == curve);
        }

        public TextMarker NewTextMarker(bool xPositionMoveable, bool yPositionMoveable, ContentAlignment alignment)
        {
            return new TextMarker(this, xPositionMoveable, yPositionMoveable, alignment);
        }

        public PointMarker NewPointMarker(bool xPositionMoveable, bool yPositionMoveable, ContentAlignment alignment)
        {
            return new PointMarker(this, xPositionMoveable, yPositionMoveable, alignment);
        }

        public BitmapMarker NewBitmapMarker(Bitmap bitmap, bool xPositionMoveable, bool yPositionMoveable, ContentAlignment alignment)
        {
            return new BitmapMarker(this, bitmap, xPositionMoveable, yPositionMoveable, alignment);
        }

        /// <summary>
        /// Markers are drawn over the curves, in order of addition; adding one twice keeps it once.
        /// </summary>
        public void AddMarker(Marker marker)
        {
            lock (this)
            {
                if (markers.Contains(marker))
                    return;
                markers.Add(marker);
                KeepCoordinateSystem(marker);
            }
            CurveTextMarker curveTextMarker = marker as CurveTextMarker;
            if (curveTextMarker != null)
                curveTextMarker.MarkerAdded = true;
            marker.UiChanged = true;
            UpdateUi();
        }

        /// <summary>
        /// An element added after ClearAll brings its coordinate system back into the chart.
        /// </summary>
        private void KeepCoordinateSystem(GuiElement element)
        {
            if (element.coordinateSystem != null && !coordSystems.ContainsKey(element.coordinateSystem))
                coordSystems.Add(element.coordinateSystem, Rectangle.Empty);
        }

        public void RemoveMarker(Marker marker)
        {
            lock (this)
                markers.Remove(marker);
            if (lockedMarker == marker)
                lockedMarker = null;
            if (draggedMarker == marker)
                draggedMarker = null;
            UpdateUi();
        }

        public bool MarkerExist(Marker marker)
        {
            lock (this)
                return markers.Contains(marker);
        }

        /// <summary>
        /// While set, the marker follows the mouse over the chart (within the directions it may
        /// move in); set null to release it.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public Marker LockMarkerToMouse
        {
            get { return lockedMarker; }
            set { lockedMarker = value; }
        }

        /// <summary>
        /// Removes every curve, marker and coordinate system; the removed objects are not disposed.
        /// </summary>
        public void ClearAll()
        {
            List<Curve> removedCurves = new List<Curve>();
            lock (this)
            {
                foreach (KeyValuePair<double, Curve> entry in curves)
                    removedCurves.Add(entry.Value);
                curves.Clear();
                markers.Clear();
                coordSystems.Clear();
            }
            // A curve disposed before ClearAll has no chart left to take its markers from.
            foreach (Curve curve in removedCurves)
                if (curve.parent != null)
                    curve.RemoveCurveMarkers();
            lockedMarker = null;
            draggedMarker = null;
            UpdateUi();
        }

        #endregion

        #region Updating

        /// <summary>
        /// Something changed that needs the layout and every element to be recalculated.
        /// </summary>
        internal bool UiChanged
        {
            set
            {
                if (value)
                    uiChanged = true;
            }
        }

        /// <summary>
        /// Asks for a redraw with recalculated elements; callable from any thread.
        /// </summary>
        public void UpdateUi()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(DoUpdateUi));
                return;
            }
            DoUpdateUi();
        }

        protected virtual void DoUpdateUi()
        {
            uiChanged = true;
            Invalidate();
        }

        /// <summary>
        /// Recalculates every element and redraws the chart and the controls on it.
        /// </summary>
        public void InvalidateAll()
        {
            uiChanged = true;
            Invalidate(true);
        }

        #endregion

        #region Rendering

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The drawing strategy fills the background itself.
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            IDrawingStrategy strategy;
            if (!forceGdiDrawing && DxDevice.Initalized && !DxDevice.DrawingError)
                strategy = DxDevice.CreateDrawingStrategy();
            else
                strategy = new GdiDrawing(e.Graphics);

            using (strategy)
            {
                strategy.ClientRectangle = ClientRectangle;
                if (strategy.CanRender)
                    strategy.Render(this);
            }
        }

        /// <summary>
        /// Draws the chart into rect of the given Graphics with the print drawing, which uses
        /// solid colours and no antialiasing.
        /// </summary>
        public void RenderForPrint(Graphics graphics, Rectangle rect)
        {
            uiChanged = true;
            using (GdiPrintDrawing strategy = new GdiPrintDrawing(graphics))
            {
                strategy.ClientRectangle = rect;
                strategy.Render(this);
            }
            // The next screen render rebuilds the elements for the screen's rectangle and fonts.
            uiChanged = true;
        }

        /// <summary>
        /// Space that the title, the axis labels and the margins take from a chart of the given
        /// size, that is the chart size less the plot area.
        /// </summary>
        public Size CalculateCoordinateSpace(Rectangle clientRect)
        {
            Rectangle coordRect;
            lock (this)
                coordRect = CalculateCoordinateRectangle(DrawingStrategy, clientRect);
            return new Size(clientRect.Width - coordRect.Width, clientRect.Height - coordRect.Height);
        }

        /// <summary>
        /// Draws the whole chart through the strategy, whose ClientRectangle is the area to fill:
        /// title, grid, curves and axes (their order set by CurvesInFront), then the markers.
        /// </summary>
        internal void RenderInternal(IDrawingStrategy drawingStrategy)
        {
            lock (this)
            {
                renderingStrategy = drawingStrategy;
                try
                {
                    Rectangle clientRect = drawingStrategy.ClientRectangle;
                    Rectangle coordRect = CalculateCoordinateRectangle(drawingStrategy, clientRect);
                    UpdateCoordinateSystems(coordRect);

                    if (uiChanged)
                    {
                        foreach (KeyValuePair<double, Curve> entry in curves)
                            entry.Value.UiChanged = true;
                        foreach (Marker marker in markers)
                            marker.UiChanged = true;
                        uiChanged = false;
                    }

                    drawingStrategy.CoordinateRectangle = coordRect;
                    drawingStrategy.Clipping = false;
                    RenderTitle(drawingStrategy, clientRect);

                    if (!curvesInFront)
                        RenderCurves(drawingStrategy);
                    RenderCoordinateSystems(drawingStrategy, coordRect);
                    if (curvesInFront)
                        RenderCurves(drawingStrategy);
                    RenderMarkers(drawingStrategy);
                    drawingStrategy.Clipping = false;
                }
                finally
                {
                    renderingStrategy = null;
                }
            }
        }

        /// <summary>
        /// Each side of the plot area is the custom margin when it is not negative, otherwise the
        /// room the title, the stacked axis labels and the unit texts need on that side.
        /// </summary>
        private Rectangle CalculateCoordinateRectangle(IDrawingStrategy drawingStrategy, Rectangle clientRect)
        {
            int left = labelPadding;
            int top = labelPadding;
            int right = labelPadding;
            int bottom = labelPadding;

            if (showCoordinateSystems)
            {
                foreach (Axis axis in GetAxes())
                {
                    if (axis.IsXAxis)
                    {
                        axis.CalculateLabelSizes(ref top, ref bottom, labelPadding);
                        if (axis.UnitTextPosition == UnitTextPlacement.OutsideCoordinate)
                            right = Math.Max(right, axis.UnitTextSize + labelPadding);
                        // The labels are centred on their tics: the one at the axis end reaches
                        // half its width past the plot area.
                        right = Math.Max(right, (axis.EndLabelWidth + 1) / 2);
                    }
                    else
                    {
                        axis.CalculateLabelSizes(ref left, ref right, labelPadding);
                        if (axis.UnitTextPosition == UnitTextPlacement.OutsideCoordinate)
                            top = Math.Max(top, axis.UnitTextSize + labelPadding);
                    }
                }
            }

            top += TitleHeight(drawingStrategy);

            if (customMargin.Left >= 0) left = customMargin.Left;
            if (customMargin.Top >= 0) top = customMargin.Top;
            if (customMargin.Right >= 0) right = customMargin.Right;
            if (customMargin.Bottom >= 0) bottom = customMargin.Bottom;

            return new Rectangle(clientRect.Left + left, clientRect.Top + top,
                Math.Max(1, clientRect.Width - left - right), Math.Max(1, clientRect.Height - top - bottom));
        }

        /// <summary>
        /// Fits every coordinate system into the plot area (a locked aspect ratio may shrink it),
        /// sets its scales to that rectangle and places its axes and labels.
        /// </summary>
        private void UpdateCoordinateSystems(Rectangle coordRect)
        {
            // Coordinate systems share axes; the ones in use are fitted last, so the shared axes
            // get the scales of the systems that are drawn.
            List<CoordinateSystem> used = UsedCoordinateSystems();
            List<CoordinateSystem> ordered = new List<CoordinateSystem>();
            foreach (CoordinateSystem coordinateSystem in coordSystems.Keys)
            {
                if (!used.Contains(coordinateSystem))
                    ordered.Add(coordinateSystem);
            }
            ordered.AddRange(used);
            foreach (CoordinateSystem coordinateSystem in ordered)
            {
                Rectangle rect = coordinateSystem.CalculateAspectRatio(coordRect);
                coordinateSystem.XAxis.UpdateScale(rect);
                coordinateSystem.YAxis.UpdateScale(rect);
                coordinateSystem.OnUpdateUi(rect);
                coordSystems[coordinateSystem] = rect;
            }
        }

        /// <summary>
        /// The axes of the coordinate systems in use, each once, in OrderIndex order. A chart
        /// holding curves shows only the coordinate systems its curves are drawn in; a chart
        /// without curves shows all of them.
        /// </summary>
        private List<Axis> GetAxes()
        {
            List<Axis> axes = new List<Axis>();
            foreach (CoordinateSystem coordinateSystem in UsedCoordinateSystems())
            {
                if (!axes.Contains(coordinateSystem.XAxis))
                    axes.Add(coordinateSystem.XAxis);
                if (!axes.Contains(coordinateSystem.YAxis))
                    axes.Add(coordinateSystem.YAxis);
            }
            axes.Sort();
            return axes;
        }

        /// <summary>
        /// The coordinate systems the curves are drawn in, in the order of the chart's systems;
        /// all of them when the chart holds no curve.
        /// </summary>
        private List<CoordinateSystem> UsedCoordinateSystems()
        {
            List<CoordinateSystem> used = new List<CoordinateSystem>();
            foreach (CoordinateSystem coordinateSystem in coordSystems.Keys)
            {
                foreach (KeyValuePair<double, Curve> entry in curves)
                {
                    if (entry.Value.CoordinateSystem == coordinateSystem)
                    {
                        used.Add(coordinateSystem);
                        break;
                    }
                }
            }
            if (used.Count == 0)
                used.AddRange(coordSystems.Keys);
            return used;
        }

        private void RenderCoordinateSystems(IDrawingStrategy drawingStrategy, Rectangle coordRect)
        {
            if (!showCoordinateSystems)
                return;

            List<Axis> axes = GetAxes();
            if (showGridLines)
            {
                drawingStrategy.CoordinateRectangle = coordRect;
                drawingStrategy.Clipping = true;
                foreach (Axis axis in axes)
                    axis.RenderGrid(drawingStrategy);
            }
            drawingStrategy.Clipping = false;
            foreach (Axis axis in axes)
                axis.RenderAxis(drawingStrategy);
        }

        private void RenderCurves(IDrawingStrategy drawingStrategy)
        {
            foreach (KeyValuePair<double, Curve> entry in curves)
                RenderElement(entry.Value, drawingStrategy, true);
        }

        private void RenderMarkers(IDrawingStrategy drawingStrategy)
        {
            foreach (Marker marker in markers)
            {
                CurveTextMarker curveTextMarker = marker as CurveTextMarker;
                if (curveTextMarker != null)
                    PlaceCurveTextMarker(curveTextMarker);
                RenderElement(marker, drawingStrategy, false);
            }
        }

        /// <summary>
        /// Draws an element in the plot rectangle of its coordinate system; elements without one
        /// of this chart's coordinate systems are not drawn.
        /// </summary>
        private void RenderElement(GuiElement element, IDrawingStrategy drawingStrategy, bool clipping)
        {
            Rectangle rect;
            if (element.coordinateSystem == null || !coordSystems.TryGetValue(element.coordinateSystem, out rect))
                return;
            drawingStrategy.CoordinateRectangle = rect;
            drawingStrategy.Clipping = clipping;
            element.CheckUpdateUi(drawingStrategy);
            if (!element.Hidden)
                element.Render(drawingStrategy);
        }

        /// <summary>
        /// A curve's text marker starts on the middle point of its curve when its start is
        /// automatic (the arrow is drawn from there) and sits 20 pixels above that point when its
        /// position is automatic; otherwise the marker keeps the start and position it was given.
        /// </summary>
        private void PlaceCurveTextMarker(CurveTextMarker marker)
        {
            Curve curve = marker.Tag as Curve;
            CoordinateSystem coordinateSystem = marker.CoordinateSystem;
            if (coordinateSystem == null)
                return;

            IList<XYPoint> data = curve == null ? null : curve.dataList;
            bool hasPoint = data != null && data.Count > 0;
            XYPoint curvePoint = hasPoint ? data[data.Count / 2] : new XYPoint();

            if (marker.AutoMarkerStartPosition && hasPoint)
                marker.MarkerStartPosition = curvePoint;
            marker.MarkerArrowVisible = marker.AutoMarkerStartPosition && hasPoint;

            Point start = coordinateSystem.ToScreen(marker.MarkerStartPosition);
            if (marker.MarkerStartPos != start)
            {
                marker.MarkerStartPos = start;
                marker.UiChanged = true;
            }

            if (marker.AutoMarkerPosition && hasPoint)
            {
                Point position = coordinateSystem.ToScreen(curvePoint);
                if (marker.AutoMarkerStartPosition)
                    position.Y -= 20;
                XYPoint newPosition = coordinateSystem.FromScreen(position);
                if (newPosition.X != marker.Position.X || newPosition.Y != marker.Position.Y)
                    marker.Position = newPosition;
            }
        }

        private int TitleHeight(IDrawingStrategy drawingStrategy)
        {
            int height = 0;
            if (titleText.Length > 0)
                height = drawingStrategy.MeasureString(Device.NewFontWrapper(titleTextFont), titleText, ContentAlignment.TopLeft).Height;
            if (titlePicture != null)
                height = Math.Max(height, titlePicture.Height);
            return height == 0 ? 0 : height + labelPadding;
        }

        /// <summary>
        /// The title picture and, right of it, the title text, at the top left of the chart.
        /// </summary>
        private void RenderTitle(IDrawingStrategy drawingStrategy, Rectangle clientRect)
        {
            int x = clientRect.Left + labelPadding;
            int y = clientRect.Top + labelPadding;
            if (titleBitmap != null)
            {
                titleBitmap.Draw2DBitmap(x, y);
                titleBitmap.Render(drawingStrategy, 1.0);
                x += titlePicture.Width + labelPadding;
            }
            if (titleText.Length > 0)
            {
                FontWrapper font = Device.NewFontWrapper(titleTextFont);
                drawingStrategy.BeginSprite();
                Rectangle rect = drawingStrategy.MeasureString(font, titleText, ContentAlignment.TopLeft);
                rect.Offset(x, y);
                drawingStrategy.DrawText(font, titleText, ContentAlignment.TopLeft, rect, titleTextColor);
                drawingStrategy.EndSprite();
            }
        }

        #endregion

        #region Mouse

        /// <summary>
        /// The topmost marker under the point, or null.
        /// </summary>
        private Marker FindMarker(Point location)
        {
            lock (this)
            {
                for (int i = markers.Count - 1; i >= 0; i--)
                {
                    Marker marker = markers[i];
                    if (marker.coordinateSystem != null && !marker.Hidden && marker.IsMouseOver(location))
                        return marker;
                }
            }
            return null;
        }

        /// <summary>
        /// A press on a marker is reported to it; a marker that may move is then dragged with the
        /// mouse until the button is released.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Marker marker = FindMarker(e.Location);
            if (marker != null)
            {
                marker.OnMouseDown(marker, e);
                if (marker.XPositionMoveable || marker.YPositionMoveable)
                    draggedMarker = marker;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Marker marker = lockedMarker ?? draggedMarker;
            if (marker != null && marker.coordinateSystem != null)
            {
                marker.ScreenPosition = e.Location;
                marker.UiChanged = true;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Marker marker = lockedMarker ?? draggedMarker ?? FindMarker(e.Location);
            draggedMarker = null;
            if (marker != null)
                marker.OnMouseUp(marker, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // A chart can be disposed twice (by its parent and by the control that built it); the
            // measuring strategy is disposed the first time only.
            if (disposing && !IsDisposed)
            {
                if (titleBitmap != null)
                    titleBitmap.Dispose();
                measuringStrategy.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
