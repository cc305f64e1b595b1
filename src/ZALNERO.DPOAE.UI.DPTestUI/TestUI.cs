using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZALNERO.DPOAE.Data.DPTestData;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// abstract class for the different test user interface
    /// </summary>
    public abstract class TestUI : UserControl
    {
        private bool disposed = false;
        private IContainer components;
        protected TestData data;
        protected int zoomLevels = 7;
        protected int zoomLevel = 1;

		protected bool hovering = false;
        protected bool dragging = false;
        protected Point dragOffset = new Point(0, 0);
        protected Point lastMousePosition;

        protected int chartMinimumX = 500;
        protected int chartMaximumX = 8000;
        protected int chartMinimumY = -40;
        protected int chartMaximumY = 90;

        protected List<RecordedData> overlayData = new List<RecordedData>();
        protected List<Color> overlayColors = new List<Color>();
        protected List<PointsCurve> overlayCurves = new List<PointsCurve>();
        protected List<LineCurve> overlayNoiseCurves = new List<LineCurve>();
        protected List<int> overlayIndexes = new List<int>();

        /// <summary>
        /// Event is raised when a chart mouse wheel is rolled
        /// </summary>
        public event MouseEventHandler ChartMouseWheelRolled;

        #region Publics, Getters & Setters

        private EarSide earSide;

        /// <summary>
        /// Gets whether the chart is zoomed in or not.
        /// </summary>
        public bool IsZoomed { get { return this.zoomLevel > 1; } }

        /// <summary>
        /// Gets whether the chart mode is allowed to zoom in/out of the chart or not
        /// </summary>
        [Category("IA")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(false)]
        public bool CanZoom { get; set; }

        /// <summary>
        /// Gets or sets the Test
        /// </summary>
        public IDpTest Test { get; set; }

        /// <summary>
        /// Gets or sets the curves in the chart.
        /// </summary>
        public List<Curve> Curves { get; private set; }

        /// <summary>
        /// Gets or sets the business object DPChart
        /// </summary>
        [Category("IA")]
        public DPChart Chart { get; private set; }

        /// <summary>
        /// Gets or sets the CoordinateSystem
        /// </summary>
        [Category("IA")]
        public CoordinateSystem CoordinateSystem { get; set; }

        /// <summary>
        /// Gets or sets the background and foreground shading of the chart.
        /// </summary>
        [Category("IA")]
        public FilledCurve CurveShading { get; set; }

        /// <summary>
        /// Gets or sets the chart's margin*
        /// </summary>
        [Category("IA")]
        public Padding CustomMargin
        {
            get
            {
                return this.Chart.CustomMargin;
            }
            set
            {
                Chart.CustomMargin = value;
            }
        }

        /// <summary>
        /// Gets or sets the chart title text.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("IA")]
        [Localizable(true)]
        [Browsable(true)]
        public override string Text
        {
            get
            {
                return this.Chart.TitleText;
            }
            set
            {
                this.Chart.TitleText = value;
            }
        }

        /// <summary>
        /// Gets or sets the chart ear side
        /// </summary>
        [Browsable(true)]
        [Localizable(false)]
        [Category("IA")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public EarSide EarSide
        {
            get
            {
                return earSide;
            }
            set
            {
                earSide = value;
                this.UpdateLayout();
            }
        }

        /// <summary>
        /// Gets or sets the SelectedEarSide
        /// </summary>
        [Localizable(false)]
        [Category("IA")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public EarSide SelectedEarSide { get; set; }

        /// <summary>
        /// Gets or sets the TestData
        /// </summary>
        public virtual TestData Data { get; set; }

        public Curve Curve 
        { 
            get; 
            set;
        }

        public virtual Curve HighlightedCurve
        {
            get;
            set;
        }

        public virtual bool HighlightCurve
        {
            get;
            set;
        }

        public int PrintNumber
        {
            get;
            set;
        }

        public bool RenderForPrint
        {
            get;
            set;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor initializing objects
        /// </summary>
        protected TestUI()
        {
            // EarSide is set after InitializeComponent has not yet run, so Chart is null here.
            // UpdateLayout returns early, and the layout is applied later by InitializeBackground
            // and any later EarSide set.
            SelectedEarSide = EarSide = EarSide.Left;

            RenderForPrint = false;

            CanZoom = false;

            this.Curves = new List<Curve>();

            // parse Visual Studio designer code
            this.InitializeComponent();

			dragging = false;
			dragOffset = new Point(0, 0);

		    // The coordinate system must exist before InitializeBackground, which assigns it to
		    // the shading curve.
		    this.CoordinateSystem = Chart.NewCoordinateSystem();

            // create the background
            this.InitializeBackground();

            this.Chart.Click += OnChartClick;
            this.Chart.MouseClick += OnChartMouseClick;
            this.Chart.MouseMove += OnChartMouseMove;
            this.Chart.MouseEnter += OnChartMouseEnter;
            this.Chart.MouseLeave += OnChartMouseLeave;
            this.Chart.MouseWheel += OnChartMouseWheel;
            this.Chart.MouseDown += OnChartMouseDown;
            // PreviewKeyDown from the child chart is forwarded, so the arrow keys, which are
            // normally used for focus navigation, reach the pan and zoom handling.
            this.Chart.PreviewKeyDown += (o, e) => OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Method for sending chart mousewheel move information
        /// </summary>
        /// <param name="e">MouseEventArgs information</param>
        public virtual void OnChartMouseWheel(MouseEventArgs e)
        {
            if (this.RenderForPrint || !this.CanZoom)
            {
                return;
            }

            // The wheel is ignored unless the cursor is over the chart, because
            // Control.MousePosition is global and wheel messages can arrive while the pointer is
            // elsewhere.
            if (!this.Chart.ClientRectangle.Contains(this.PointToClient(Control.MousePosition)))
            {
                return;
            }

            // mouse position relative to the chart control
            Point p = this.Chart.PointToClient(Control.MousePosition);

            // translate into chart coordinate system
            XYPoint point = this.CoordinateSystem.FromScreen(p);

            // mouse wheel rolled
            if (e.Delta > 0)
            {
                this.ZoomIn(point);
                return;
            }

            this.ZoomOut(point);
        }

       /// <summary>
        /// Event handler for the mouse button pressed on the chart. Starts dragging the chart
        /// when the left button is pressed.
        /// </summary>
        protected virtual void OnChartMouseDown(object sender, MouseEventArgs e)
        {
            if (this.RenderForPrint || !this.CanZoom)
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            this.Cursor = Cursors.SizeAll;
            this.dragging = true;
        }

        protected virtual void OnChartMouseLeave(object sender, EventArgs e)
        {
        }

        protected virtual void OnChartMouseEnter(object sender, EventArgs e)
        {
        }

        protected virtual void OnChartMouseWheel(object sender, MouseEventArgs e)
        {
        }

        protected virtual void OnChartMouseMove(object sender, MouseEventArgs e)
        {
            if (this.RenderForPrint || !this.CanZoom)
            {
                return;
            }

            if (e.Button == MouseButtons.Left && dragging)
            {
                // move chart
                dragOffset = new Point(lastMousePosition.X - e.X, lastMousePosition.Y - e.Y);

                // offset
                this.OffsetChart();
            }

            else
            {
                // Any move without the left button ends the drag. The button-up event is not
                // handled, so this is where dragging stops.
                this.dragging = false;
                this.Cursor = Cursors.Default;
                this.dragOffset = new Point(0, 0);
            }

            // Storing the position on every move, even when not dragging, gives the first drag
            // move a valid start point after the button goes down.
            this.lastMousePosition = e.Location;
        }

        /// <summary>
        /// Event handler for a mouse click on the chart.
        /// </summary>
        protected virtual void OnChartMouseClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Event handler for a click on the chart.
        /// </summary>
        protected virtual void OnChartClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handles the Data Ready notification from the DpTestBase class when a data update is received
        /// from the the Control.
        /// </summary>
        /// <param name="testData">DP test data</param>
        private void OnTestDataReady(TestData testData)
        {
            // Test data can arrive on a worker thread. It is marshalled to the UI thread with
            // BeginInvoke so the chart is only touched there and the sender does not block.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => this.OnTestDataReady(testData)));
                return;
            }

            // This runs only on the UI thread.
            TestDataReady(testData);
        }

        #endregion

        #region UI Methods

        /// <summary>
        /// Gets the curve color for the ear side.
        /// </summary>
        /// <param name="side">The EarSide</param>
        /// <returns>The color</returns>
        public static Color GetCurveColor(EarSide side)
        {
            switch (side)
            {
                case EarSide.Left:
                    return Colors.Blue;

                case EarSide.Right:
                    return Colors.Red;

                default:
                    return Colors.GreenMedium;
            }
        }

        /// <summary>
        /// Get the curves for complex UIs. Return null for simple UIs.
        /// </summary>
        /// <returns>An array of curves.</returns>
        public virtual Curve[] GetCurves()
        {
            return null;
        }

        /// <summary>
        /// Detaches the test and clears the chart.
        /// </summary>
        public virtual void ClearTest()
        {
            if (this.Test == null)
            {
                return;
            }

            // The handler is detached before the test is dropped, so a cleared chart stops
            // receiving updates and the test holds no reference to this control.
            this.Test.DataReady -= this.OnTestDataReady;
            this.Test = null;

            // clear chart
            this.Clear();
        }

        /// <summary>
        /// Sets the data from a test record.
        /// </summary>
        /// <param name="testRecord">DP test record</param>
        public virtual void SetData(TestRecord testRecord)
        {
            if (null != testRecord)
            {
                testRecord.HasData(this.EarSide);
            }
        }

        /// <summary>
        /// Sets the DPTest object to use for test input.
        /// </summary>
        /// <param name="testLogic">DPTest object</param>
        public virtual void SetTest(IDpTest testLogic)
        {
            if (null == testLogic)
            {
                return;
            }

            // SetTest does not detach a previous test. Call ClearTest first so no two tests feed
            // the chart at once.
            this.Test = testLogic;
            this.Test.DataReady += this.OnTestDataReady;

            // update ui
            this.UpdateLayout();
        }

        /// <summary>
        /// Clears out the current curve points and loads a new set.
        /// </summary>
        /// <param name="points">points that will be displayed in the current curve in the test ui.</param>
        public virtual void UpdateCurrentCurve(List<XYPoint> points)
        {
            this.Chart.UpdateUi();
        }

        /// <summary>
        /// Adds a new curve to the chart and loads the points.
        /// </summary>
        /// <param name="points">Points to draw</param>
        public virtual void AddCurve(List<XYPoint> points)
        {
            this.Chart.UpdateUi();
        }

        /// <summary>
        /// Removes a curve from the user interface
        /// </summary>
        /// <param name="curve">Curve to remove</param>
        public virtual void RemoveCurve(Curve curve)
        {
            this.Chart.RemoveCurve(curve);
            this.Curves.Remove(curve);
            // A highlight pointing at a removed curve is dropped so it does not refer to a curve
            // that is no longer on the chart.
            if (this.HighlightedCurve == curve)
            {
                this.HighlightedCurve = null;
            }
        }

        /// <summary>
        /// Removes the curves.
        /// </summary>
        public void RemoveCurves()
        {
            // Unlike Clear, this leaves the Curves list and the overlays in place, so the curves
            // can be added again.
            foreach (Curve curve in this.Curves)
            {
                this.Chart.RemoveCurve(curve);
            }

            this.HighlightedCurve = null;
        }

        /// <summary>
        /// Setup the chart based on the ear side setting.
        /// </summary>
        public virtual void UpdateLayout()
        {
            if (null == this.Chart)
            {
                return;
            }

            switch (this.EarSide)
            {
                case EarSide.Left:
                    this.Chart.TitlePicture = ZALNERO.DPOAE.UI.DPTestUI.Properties.Resources.Ear_blue_24x24;
                    this.Chart.TitleTextColor = Colors.Blue;
                    this.Chart.Earside = EarSide.Left;
                    break;

                case EarSide.Right:
                    this.Chart.TitlePicture = ZALNERO.DPOAE.UI.DPTestUI.Properties.Resources.Ear_red_24x24;
                    this.Chart.TitleTextColor = Colors.Red;
                    this.Chart.Earside = EarSide.Right;
                    break;

                case EarSide.Both:
                    this.Chart.TitlePicture = null;
                    this.Chart.TitleTextColor = Colors.GreenMedium;
                    break;

                default:
                    this.Chart.TitlePicture = null;
                    this.Chart.TitleTextColor = Colors.GreenMedium;
                    break;
            }

            // Print rendering overrides the ear colour with black after the switch, so it takes
            // precedence.
            if (this.RenderForPrint)
            {
                this.Chart.TitleTextColor = Color.Black;
            }

            // The background is rebuilt because its shading depends on the ear side.
            this.InitializeBackground();
        }

        /// <summary>
        /// Initializes the chart background.
        /// </summary>
        public virtual void InitializeBackground()
        {
            // see RenderForPrint
            if (this.RenderForPrint)
            {
                return;
            }

            // remove existing shading
            if (null != this.CurveShading)
            {
                // The old shading is removed from the chart before it is disposed, so the chart
                // never draws a disposed curve.
                this.Chart.RemoveCurve(this.CurveShading);
                this.CurveShading.Dispose();
                this.CurveShading = null;
            }

            // create new background
            this.CurveShading = this.Chart.NewCurve<FilledCurve>();
            this.CurveShading.CoordinateSystem = this.CoordinateSystem;
            DPChart.SetChartBackground(this.Chart, this.CurveShading, earSide);
        }

        /// <summary>
        /// Updates the chart background.
        /// </summary>
        public virtual void UpdateBackground()
        {
            // see RenderForPrint
            if (this.RenderForPrint)
            {
                return;
            }

            // update background
            this.CurveShading.CoordinateSystem = this.CoordinateSystem;
            DPChart.UpdateChartBackground(this.CurveShading, earSide);
            this.CurveShading.DataChanged();
        }

        /// <summary>
        /// Clear the chart and the data
        /// </summary>
        public virtual void Clear()
        {
            // remove curves
            foreach (Curve curve in this.Curves)
            {
                this.Chart.RemoveCurve(curve);
            }

            this.Curves.Clear();

            // overlay curves
            foreach (PointsCurve curve in this.overlayCurves)
            {
                this.Chart.RemoveCurve(curve);
            }

            this.overlayCurves.Clear();

            // Remove noise curves
            foreach (LineCurve noiseCurve in this.overlayNoiseCurves)
            {
                this.Chart.RemoveCurve(noiseCurve);
            }

            this.overlayNoiseCurves.Clear();

            // clear other stuff
            this.overlayData.Clear();
            this.overlayColors.Clear();
            this.overlayIndexes.Clear();

            // update the ui
            this.Chart.UpdateUi();
        }

        /// <summary>
        /// Zoom the chart
        /// </summary>
        /// <param name="mousePosition">Coordinate to center the zoom on</param>
        public virtual void ZoomIn(XYPoint mousePosition)
        {
            // zoomLevel stays between 1 and zoomLevels, and level 1 means no zoom (see IsZoomed).
            if (this.zoomLevel >= this.zoomLevels)
            {
                return;
            }

            this.zoomLevel++;

            this.Zoom(mousePosition);
        }

        /// <summary>
        /// Zoom out of the chart
        /// </summary>
        /// <param name="mousePosition">Coordinate to center the zoom on</param>
        public virtual void ZoomOut(XYPoint mousePosition)
        {
            if (this.zoomLevel <= 1)
            {
                return;
            }

            this.zoomLevel--;

            this.Zoom(mousePosition);
        }

        /// <summary>
        /// Restore from a zoomed view
        /// </summary>
        public virtual void ZoomRestore()
        {
            if (this.RenderForPrint || !this.CanZoom)
            {
                return;
            }

            // ZoomRestore only resets the level and does not change the axes. The view updates on
            // the next Zoom or UpdateAxis.
            this.zoomLevel = 1;
        }

        /// <summary>
        /// Zoom the chart by XYPoint in chart coordinates
        /// </summary>
        /// <param name="cursor">Point to set the zoom around</param>
        protected virtual void Zoom(XYPoint cursor)
        {
            // convert cursor to screen coordinates
            Point screenCursor = this.CoordinateSystem.ToScreen(cursor);

            // lets work off a linear coordinate system in pixels
            // determine the screen point that the chart maxes at and mins at
            // we'll use those pixels as our bounds

            // top left max
            Point maxTopLeft = this.CoordinateSystem.ToScreen(new XYPoint(this.chartMinimumX, this.chartMinimumY));

            // bottom right max
            Point maxBottomRight = this.CoordinateSystem.ToScreen(new XYPoint(this.chartMaximumX, this.chartMaximumY));

            // scale the bounds around the cursor
            int topLeftX = (int)(screenCursor.X - ((screenCursor.X - maxTopLeft.X) * (1.0f + this.zoomLevels - this.zoomLevel) / this.zoomLevels));
            int bottomRightX = (int)(screenCursor.X + ((maxBottomRight.X - screenCursor.X) * (1.0f + this.zoomLevels - this.zoomLevel) / this.zoomLevels));

            int topLeftY = (int)(screenCursor.Y - ((screenCursor.Y - maxTopLeft.Y) * (1.0f + this.zoomLevels - this.zoomLevel) / this.zoomLevels));
            int bottomRightY = (int)(screenCursor.Y + ((maxBottomRight.Y - screenCursor.Y) * (1.0f + this.zoomLevels - this.zoomLevel) / this.zoomLevels));

            // convert from screen to XYPoints
            XYPoint topLeft = this.CoordinateSystem.FromScreen(new Point(topLeftX, topLeftY));
            XYPoint bottomRight = this.CoordinateSystem.FromScreen(new Point(bottomRightX, bottomRightY));

            // get new bounds into coordinate system
            topLeftX = (int)topLeft.X;
            bottomRightX = (int)bottomRight.X;
            topLeftY = (int)topLeft.Y;
            bottomRightY = (int)bottomRight.Y;

            // get widths
            int width = bottomRightX - topLeftX;
            int height = bottomRightY - topLeftY;

            // keep in bounds
            if (topLeftX < this.chartMinimumX)
            {
                topLeftX = this.chartMinimumX;
                bottomRightX = topLeftX + width;
            }

            // The maximum is checked after the minimum has been shifted. If the span is wider than
            // the full range, the maximum wins and the minimum can fall below chartMinimumX.
            if (bottomRightX > this.chartMaximumX)
            {
                bottomRightX = this.chartMaximumX;
                topLeftX = bottomRightX - width;
            }

            if (topLeftY < this.chartMinimumY)
            {
                topLeftY = this.chartMinimumY;
                bottomRightY = topLeftY + height;
            }

            if (bottomRightY > this.chartMaximumY)
            {
                bottomRightY = this.chartMaximumY;
                topLeftY = bottomRightY - height;
            }

            // update axes
            this.UpdateAxis(topLeftX, bottomRightX, topLeftY, bottomRightY);
        }

        /// <summary>
        /// Preview keypressed event used to pan and zoom the chart
        /// </summary>
        /// <param name="e">Key info</param>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            base.OnPreviewKeyDown(e);
			if (this.RenderForPrint || !this.CanZoom)
            {
                return;
            }

            // Keys only act while the mouse is over the chart, because zooming centres on the
            // cursor position.
            if (!this.Chart.ClientRectangle.Contains(this.PointToClient(Control.MousePosition)))
            {
                return;
            }

            // mouse position relative to the chart control
            Point p = this.Chart.PointToClient(Control.MousePosition);

            // translate into chart coordinate system
            XYPoint point = this.CoordinateSystem.FromScreen(p);

            switch (e.KeyCode)
            {
                // magic keys...
                case Keys.Left:

                    // move the chart
                    this.dragOffset = new Point(-5, 0);
                    this.OffsetChart();
                    break;

                case Keys.Right:

                    // move the chart
                    this.dragOffset = new Point(5, 0);
                    this.OffsetChart();
                    break;

                case Keys.Up:

                    // move the chart
                    this.dragOffset = new Point(0, -5);
                    this.OffsetChart();
                    break;

                case Keys.Down:

                    // move the chart
                    this.dragOffset = new Point(0, 5);
                    this.OffsetChart();
                    break;

                case Keys.Add:

                    // ZOOM IN! LETS MAKE THIS MORE LIKE ACTUAL CAD SOFTWARE!
                    this.ZoomIn(point);
                    break;

                case Keys.Subtract:

                    // ZOOM OUT! LETS MAKE THIS MORE LIKE ACTUAL CAD SOFTWARE!
                    this.ZoomOut(point);
                    break;

                case Keys.Separator:
                    break;
            }
        }
        
        /// <summary>
        /// workflow for updating the chart based on new data
        /// </summary>
        /// <param name="testData"></param>
        protected virtual void TestDataReady(TestData testData)
        {
            // update chart with data
            if (null != this.Curve)
            {
                this.UpdateCurrentCurve(testData.DataSet[0].MeasurementData);
            }
            else
            {
                this.AddCurve(testData.DataSet[0].MeasurementData);
            }
        }

        /// <summary>
        /// offset the chart
        /// </summary>
        protected virtual void OffsetChart()
        {
            // chart size
            Point mouseOrigin = this.Chart.PointToClient(Control.MousePosition);

            // chart metrics
            double chartWidth = Math.Log10(CoordinateSystem.XAxis.Max) - Math.Log10(CoordinateSystem.XAxis.Min);
            double chartHeight = Math.Log10(CoordinateSystem.YAxis.Max) - Math.Log10(CoordinateSystem.YAxis.Min);
            double chartWidthNonLog = CoordinateSystem.XAxis.Max - CoordinateSystem.XAxis.Min;
            double chartHeightNonLog = CoordinateSystem.YAxis.Max - CoordinateSystem.YAxis.Min;
            XYPoint originPoint = this.CoordinateSystem.FromScreen(mouseOrigin);
            XYPoint offsetPoint = this.CoordinateSystem.FromScreen(Point.Add(mouseOrigin, new Size(this.dragOffset.X, this.dragOffset.Y)));

            // ulltimate goal here is to determine the new chart boundaries
            double deltaX = Math.Log10(originPoint.X) - Math.Log10(offsetPoint.X);
            double deltaY = Math.Log10(originPoint.Y) - Math.Log10(offsetPoint.Y);
            double nonLogDeltaX = originPoint.X - offsetPoint.X;
            double nonLogDeltaY = originPoint.Y - offsetPoint.Y;

            double newMinX;
            double newMaxX;
            double newMinY;
            double newMaxY;

            // determine new chart dimensions
            if (this.CoordinateSystem.XAxis.Logarithmic)
            {
                // work from log x-axis values
                double newMinLogX = Math.Log10(this.CoordinateSystem.XAxis.Min) - deltaX;
                newMinX = Math.Pow(10, newMinLogX);

                // The clamp also resets newMinLogX, so the maximum is computed from the clamped
                // minimum and the visible width is kept.
                if (newMinX < this.chartMinimumX)
                {
                    newMinX = this.chartMinimumX;
                    newMinLogX = Math.Log10(this.chartMinimumX);
                }

                double newMaxLogX = newMinLogX + chartWidth;
                newMaxX = Math.Pow(10, newMaxLogX);

                if (newMaxX > this.chartMaximumX)
                {
                    newMaxX = this.chartMaximumX;
                    newMaxLogX = Math.Log10(this.chartMaximumX);
                    // When the maximum is clamped, the minimum is recomputed from the log width.
                    // This can put it back under chartMinimumX only if the view is wider than the
                    // full range.
                    newMinX = Math.Pow(10, newMaxLogX - chartWidth);
                }
            }
            else
            {
                newMinX = this.CoordinateSystem.XAxis.Min - nonLogDeltaX;
                newMaxX = this.CoordinateSystem.XAxis.Max - nonLogDeltaX;

                if (newMinX < this.chartMinimumX)
                {
                    newMinX = this.chartMinimumX;
                    newMaxX = newMinX + chartWidthNonLog;
                }

                if (newMaxX > this.chartMaximumX)
                {
                    newMaxX = this.chartMaximumX;
                    newMinX = newMaxX - chartWidthNonLog;
                }
            }

            if (this.CoordinateSystem.YAxis.Logarithmic)
            {
                // work from log y-axis values
                double newMinLogY = Math.Log10(this.CoordinateSystem.YAxis.Min) - deltaY;
                newMinY = Math.Pow(10, newMinLogY);

                // The log branch for Y needs Y values above zero for Math.Log10. With
                // chartMinimumY at -40, Log10 of it is NaN, so this branch only works when the Y
                // range has been set positive.
                if (newMinY < this.chartMinimumY)
                {
                    newMinY = this.chartMinimumY;
                    newMinLogY = Math.Log10(this.chartMinimumY);
                }

                double newMaxLogY = newMinLogY + chartHeight;
                newMaxY = Math.Pow(10, newMaxLogY);

                if (newMaxY > this.chartMaximumY)
                {
                    newMaxY = this.chartMaximumY;
                    newMaxLogY = Math.Log10(this.chartMaximumY);
                    newMinY = Math.Pow(10, newMaxLogY - chartHeight);
                }
            }
            else
            {
                newMinY = this.CoordinateSystem.YAxis.Min - nonLogDeltaY;
                newMaxY = this.CoordinateSystem.YAxis.Max - nonLogDeltaY;

                if (newMinY < this.chartMinimumY)
                {
                    newMinY = this.chartMinimumY;
                    newMaxY = newMinY + chartHeightNonLog;
                }

                if (newMaxY > this.chartMaximumY)
                {
                    newMaxY = this.chartMaximumY;
                    newMinY = newMaxY - chartHeightNonLog;
                }
            }

            // update axes
            UpdateAxis((int)Math.Round(newMinX, MidpointRounding.ToEven), (int)Math.Round(newMaxX, MidpointRounding.ToEven),
            (int)Math.Round(newMinY, MidpointRounding.ToEven), (int)Math.Round(newMaxY, MidpointRounding.ToEven));
        }

        /// <summary>
        /// Update the X axis.  This is required because the UIs are set up differently.
        /// </summary>
        /// <param name="min">new minimum</param>
        /// <param name="max">new maximum</param>
        protected virtual void UpdateXAxis(int min, int max)
        { 
        }

        /// <summary>
        /// Update the Y axis.  This is required because the UIs are set up differently.
        /// </summary>
        /// <param name="min">new minimum</param>
        /// <param name="max">new maximum</param>
        protected virtual void UpdateYAxis(int min, int max)
        {
        }

        /// <summary>
        /// Update the axes
        /// </summary>
        /// <param name="xMin">Min xaxis value</param>
        /// <param name="xMax">Max xaxis value</param>
        /// <param name="yMin">Min yaxis value</param>
        /// <param name="yMax">Max yaxis value</param>
        protected virtual void UpdateAxis(int xMin, int xMax, int yMin, int yMax)
        {
            this.UpdateXAxis(xMin, xMax);
            this.UpdateYAxis(yMin, yMax);
        }

        /// <summary>
        /// Override the dispose function
        /// </summary>
        /// <param name="disposing">Disposing?</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }

                // Chart is disposed even when disposing is false, and only once thanks to the
                // disposed flag.
                this.Chart.Dispose();
            }

            this.disposed = true;

            // call base
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            this.Chart = new DPTestUI.DPChart();
            this.SuspendLayout();
            // 
            // Chart
            // 
            this.Chart.BackColor = System.Drawing.Color.White;
            this.Chart.CurvesInFront = false;
            this.Chart.CustomMargin = new System.Windows.Forms.Padding(30, 30, 10, 25);
            this.Chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chart.ForceGdiDrawing = true;
            this.Chart.Location = new System.Drawing.Point(0, 0);
            this.Chart.LockMarkerToMouse = null;
            this.Chart.Margin = new System.Windows.Forms.Padding(0);
            this.Chart.Name = "Chart";
            this.Chart.ShowCoordinateSystems = true;
            this.Chart.Size = new System.Drawing.Size(208, 181);
            this.Chart.TabIndex = 1;
            this.Chart.TitleText = "Chart";
            this.Chart.TitleTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(89)))), ((int)(((byte)(157)))));
            this.Chart.TitleTextFont = new System.Drawing.Font("Tahoma", 14F);
            // 
            // TestUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Chart);
            this.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TestUI";
            this.Size = new System.Drawing.Size(208, 181);
            this.ResumeLayout(false);

        }
    }
}
