/*
 * Extends the shared chart control with zooming and left-drag panning, both of which do nothing
 * unless CanZoom is set and RenderForPrint is clear. OnChartMouseWheel(MouseEventArgs) maps the
 * wheel direction to ZoomIn or ZoomOut, which step zoomLevel and call Zoom to shrink or grow the
 * visible window around the cursor. Dragging works across two handlers: OnChartMouseDown sets
 * dragging, then each MouseMove sets dragOffset from the previous mouse position, and OffsetChart
 * shifts the window by that amount. Both paths clamp the new window to fixed chart limits and end
 * in UpdateAxis, which rebuilds the X axis labels and hands the Y limits to the base class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TECommonTestUI;
using ZenveNo.IaGraph;
using ZenveNo.GeneralHardware;

namespace ZALNERO.TEOAE.UI.TETestUI
{
    public class TestUI : TEOAE.TECommonTestUI.TEChart
    {
        /// <summary>
        /// Number of zoom steps. ZoomIn and ZoomOut keep zoomLevel between 1, which shows the full
        /// limits, and this value.
        /// </summary>
        protected int zoomLevels;
        protected int zoomLevel;
        protected bool hovering;

        /// <summary>
        /// Set by a left-button press in OnChartMouseDown and cleared by the first MouseMove
        /// without the left button held; MouseMove pans only while it is set.
        /// </summary>
        protected bool dragging;
        /// <summary>
        /// Pixel step from the current mouse position back to the previous one; OffsetChart
        /// converts it to the matching shift in chart values.
        /// </summary>
        protected Point dragOffset;
        /// <summary>
        /// Updated on every MouseMove that passes the print and zoom checks, including moves that
        /// are not drags, so the first drag step is measured from the last hover position.
        /// </summary>
        protected Point lastMousePosition;

        // Clamp chart min/maxs
        protected double chartMinimumX { get { return 0.25; } }
        protected double chartMaximumX { get { return 8; } }
        /// <summary>
        /// The limits are fixed: X at the full EchoFFT range of 0.25 to 8, Y at -50 and 50.
        /// </summary>
        protected double chartMinimumY { get { return -50; } }
        protected double chartMaximumY { get { return 50; } }

        [Category("ZALNERO")]
        [Browsable(true)]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Boolean CanZoom { get; set; }
        /// <summary>
        /// True once ZoomIn has raised zoomLevel above the full-range level 1.
        /// </summary>
        public bool IsZoomed { get { return zoomLevel > 1; } }

        /// <summary>
        /// Starts unzoomed with zoom disabled, so the drag and zoom handlers stay inert until
        /// CanZoom is turned on.
        /// </summary>
        public TestUI()
        {
            RenderForPrint = false;

            CanZoom = false;

            // Zoom setup
            zoomLevels = 7;
            zoomLevel = 1;

            // Movement setup
            dragging = false;
            dragOffset = new Point(0, 0);

            // These subscriptions target the virtual (object, EventArgs) handlers, which
            // subclasses can override; MouseWheel is wired to the two-argument OnChartMouseWheel
            // overload.
            Click                   += new EventHandler(OnChartClick);
            MouseClick              += new MouseEventHandler(OnChartMouseClick);
            MouseMove               += new MouseEventHandler(OnChartMouseMove);
            MouseEnter              += new EventHandler(OnChartMouseEnter);
            MouseLeave              += new EventHandler(OnChartMouseLeave);
            MouseWheel              += new MouseEventHandler(OnChartMouseWheel);
            MouseDown               += new MouseEventHandler(OnChartMouseDown);
        }

        /// <summary>
        /// Zoom chart wheeling out/in
        /// CanZoom must also be enabled
        /// </summary>
        public virtual void OnChartMouseWheel(MouseEventArgs e)
        {
            if (RenderForPrint)
                return;

            if (CanZoom == false)
                return; // Zoom disabled

            // The client-area check ignores wheel events while the pointer is outside the chart.
            if (!ClientRectangle.Contains(PointToClient(MousePosition)))
                return;

            // Transform screen coordinates to chart coordinates
            Point pos = PointToClient(MousePosition);
            // The pixel under the cursor is converted to chart values so Zoom can keep that data
            // point fixed. A positive Delta, from rotating the wheel away from the user, zooms in.
            XYPoint chartPosition = CoordinateSystem.FromScreen(pos);

            // Zoom
            if (e.Delta > 0)
                ZoomIn(chartPosition);
            else // mouse wheel scroll down
                ZoomOut(chartPosition);
        }

        protected virtual void OnChartMouseDown(object sender, MouseEventArgs e)
        {
            if (RenderForPrint)
                return;

            if (CanZoom == false)
                return; // Zoom disabled

            // Only a left press starts a drag. The size-all cursor stays until a move without the
            // left button restores the default.
            if (e.Button != MouseButtons.Left)
                return;

            Cursor = Cursors.SizeAll;
            dragging = true;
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
            if (RenderForPrint)
                return;

            if (CanZoom == false)
                return; // Zoom disabled

            // Panning continues only while the left button is still held after a drag began.
            // dragOffset is the previous position minus the current one, so moving 10 px right
            // gives dragOffset.X = -10.
            if (e.Button == MouseButtons.Left && dragging)
            {
                dragOffset = new Point(lastMousePosition.X - e.X, 
                                       lastMousePosition.Y - e.Y);

                OffsetChart();
            }
            else
            {
                // The drag ends at the first move seen without the left button, and the cursor and
                // offset are reset.
                dragging = false;

                Cursor = Cursors.Default;
                dragOffset = new Point(0, 0);
            }

            // Recorded after panning, so each move shifts the chart by its own increment instead
            // of by the total distance from the press.
            lastMousePosition = e.Location;

            // Shade background for half octave bands
            DrawbackgroundShade();
        }

        protected virtual void OnChartMouseClick(object sender, MouseEventArgs e)
        {
        }

        protected virtual void OnChartClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Zoom in and draw chart
        /// </summary>
        public virtual void ZoomIn(XYPoint mousePosition)
        {
            // Stops at zoomLevels, 7 as set in the constructor.
            if (zoomLevel >= zoomLevels)
                return; // Big enough

            ++zoomLevel;

            Zoom(mousePosition);
        }

        /// <summary>
        /// Zoom out and draw chart
        /// </summary>
        public virtual void ZoomOut(XYPoint mousePosition)
        {
            // Level 1 already shows the full limits, so zooming out stops there.
            if (zoomLevel <= 1)
                return; // Small enough

            --zoomLevel;

            Zoom(mousePosition);
        }

        /// <summary>
        /// Zoom in place based on the current zoomLevel
        /// </summary>
        protected virtual void Zoom(XYPoint cursor)
        {
            // Works in pixels: the cursor and the fixed limits are converted to screen points, the
            // distance from the cursor to each edge is scaled, and the result is converted back.
            Point mousePosition = CoordinateSystem.ToScreen(cursor);

            // Get boundaries
            Point upperLeft = CoordinateSystem.ToScreen(
                new XYPoint(chartMinimumX, chartMinimumY));
            Point lowerRight = CoordinateSystem.ToScreen(
                new XYPoint(chartMaximumX, chartMaximumY));

            // Calculate screen positions based on max and min
            int minX = (int)(mousePosition.X - (mousePosition.X - upperLeft.X) * (1f + zoomLevels - zoomLevel) / zoomLevels);
            int maxX = (int)(mousePosition.X + (lowerRight.X - mousePosition.X) * (1f + zoomLevels - zoomLevel) / zoomLevels);
            int minY = (int)(mousePosition.Y - (mousePosition.Y - upperLeft.Y) * (1f + zoomLevels - zoomLevel) / zoomLevels);
            int maxY = (int)(mousePosition.Y + (lowerRight.Y - mousePosition.Y) * (1f + zoomLevels - zoomLevel) / zoomLevels);

            // Transform screen positions into chart coordinates
            XYPoint upperLeftEnd = CoordinateSystem.FromScreen(
                new Point(minX, minY));
            XYPoint lowerRightEnd = CoordinateSystem.FromScreen(
                new Point(maxX, maxY));

            // The chart values are truncated toward zero, for example 2.9 becomes 2, so the window
            // edges land on whole numbers.
            minX = (int)upperLeftEnd.X;
            maxX = (int)lowerRightEnd.X;
            minY = (int)upperLeftEnd.Y;
            maxY = (int)lowerRightEnd.Y;

            // Zoom in the same amount as the aspect ratio will not be changed
            int xRange = maxX - minX;
            int yRange = maxY - minY;

            // Edge checking
            if (minX < chartMinimumX)
            {
                minX = (int)chartMinimumX;
                maxX = minX + xRange;
            }

            if (maxX > chartMaximumX)
            {
                maxX = (int)chartMaximumX;
                minX = maxX - xRange;
            }

            if (minY < chartMinimumY)
            {
                minY = (int)chartMinimumY;
                maxY = minY + yRange;
            }

            if (maxY > chartMaximumY)
            {
                maxY = (int)chartMaximumY;
                minY = maxY - yRange;
            }

            // Set axis min and max, and redraw
            UpdateAxis(minX, maxX, minY, maxY);
        }

        /// <summary>
        /// Offset chart in place based on the current pan offset
        /// </summary>
        protected virtual void OffsetChart()
        {
            // Store cursor, current relative position
            Point cursor = this.PointToClient(Cursor.Position);

            // Calculate original coordinate ranges
            double OriginalRangeLogX = 
                Math.Log10(CoordinateSystem.XAxis.Max) - 
                Math.Log10(CoordinateSystem.XAxis.Min);
            // Spans are kept in both log10 and linear form, so each axis keeps its width while
            // shifting, whichever scale it uses.
            double OriginalRangeLogY =
                Math.Log10(CoordinateSystem.YAxis.Max) -
                Math.Log10(CoordinateSystem.YAxis.Min);
            double OriginalRangeX =
                CoordinateSystem.XAxis.Max - CoordinateSystem.XAxis.Min;
            double OriginalRangeY =
                CoordinateSystem.YAxis.Max - CoordinateSystem.YAxis.Min;

            // Scale offset by mouse motion
            XYPoint cursorPosition = CoordinateSystem.FromScreen(cursor);
            // The pan amount is the chart-space difference between the cursor and the cursor moved
            // by dragOffset, so one pixel of drag moves the data by one pixel's worth of axis at
            // the current zoom.
            XYPoint cursorEndPoint = CoordinateSystem.FromScreen(
                Point.Add(cursor, new Size(dragOffset.X, dragOffset.Y)));

            // On a log axis the shift is a ratio. With the cursor at 2 and the end point at 4,
            // LogOffsetX is about -0.301, which doubles both X limits.
            double LogOffsetX = Math.Log10(cursorPosition.X) - Math.Log10(cursorEndPoint.X);
            double LogOffsetY = Math.Log10(cursorPosition.Y) - Math.Log10(cursorEndPoint.Y);
            double OffsetX = cursorPosition.X - cursorEndPoint.X;
            double OffsetY = cursorPosition.Y - cursorEndPoint.Y;

            // Get boundaries    
            double minX, maxX, minY, maxY;

            // Edge checking
            if (CoordinateSystem.XAxis.Logarithmic == true)
            {
                // Shifts the lower bound in log space and clamps it to chartMinimumX. The upper
                // bound is then rebuilt from the saved log span, so the zoom width is unchanged.
                double lowerBound = Math.Log10(CoordinateSystem.XAxis.Min) - LogOffsetX;
                minX = Math.Pow(10, lowerBound);

                if (minX < chartMinimumX)
                {
                    minX = chartMinimumX;
                    lowerBound = Math.Log10(chartMinimumX);
                }

                double upperBound = lowerBound + OriginalRangeLogX;
                maxX = Math.Pow(10, upperBound);

                // If the upper bound overflows, it is pinned to chartMaximumX and the lower bound
                // is recomputed from the span, so the upper clamp takes precedence.
                if (maxX > chartMaximumX)
                {
                    maxX = chartMaximumX;
                    upperBound = Math.Log10(chartMaximumX);
                    minX = Math.Pow(10, upperBound - OriginalRangeLogX);
                }
            }
            else
            {
                // The linear case subtracts the chart-space offset from both limits and clamps
                // them to 0 and 8 while keeping the linear span.
                minX = CoordinateSystem.XAxis.Min - OffsetX;
                maxX = CoordinateSystem.XAxis.Max - OffsetX;

                if (minX < 0)
                {
                    minX = 0;
                    maxX = minX + OriginalRangeX;
                }

                if (maxX > 8)
                {
                    maxX = 8;
                    minX = maxX - OriginalRangeX;
                }
            }

            // Y follows the same steps as X. In the linear branch the literals -50 and 50 equal
            // chartMinimumY and chartMaximumY.
            if (CoordinateSystem.YAxis.Logarithmic == true)
            {
                double lowerBound = Math.Log10(CoordinateSystem.YAxis.Min) - LogOffsetY;
                minY = Math.Pow(10, lowerBound);

                if (minY < chartMinimumY)
                {
                    minY = chartMinimumY;
                    lowerBound = Math.Log10(chartMinimumY);
                }

                double upperBound = lowerBound + OriginalRangeLogY;
                maxY = Math.Pow(10, upperBound);

                if (maxY > chartMaximumY)
                {
                    maxY = chartMaximumY;
                    upperBound = Math.Log10(chartMaximumY);
                    minY = Math.Pow(10, upperBound - OriginalRangeLogY);
                }
            }
            else
            {
                minY = CoordinateSystem.YAxis.Min - OffsetY;
                maxY = CoordinateSystem.YAxis.Max - OffsetY;

                if (minY < -50)
                {
                    minY = chartMinimumY;
                    maxY = minY + OriginalRangeY;
                }

                if (maxY > 50)
                {
                    maxY = chartMaximumY;
                    minY = maxY - OriginalRangeY;
                }
            }     

            // Set axis min and max, and redraw
            UpdateAxis(minX, maxX, minY, maxY);
        }

        /// <summary>
        /// Update the chart with given coordinate boundaries
        /// </summary>
        protected void UpdateXAxis(double min, double max)
        {
            // Get min and max counts                   
            double range = max - min;
            double minorMark = range / 3;
            minorMark -= minorMark % 100;

            if (minorMark < 100)
                minorMark = 100;

            // The axis changes only when the requested span is no wider than the full 7.75. A
            // wider request keeps the old limits but still triggers the redraw below.
            if (!(range > (chartMaximumX - chartMinimumX)))
            {
                CoordinateSystem.XAxis.Min = min;
                CoordinateSystem.XAxis.Max = max;

                CoordinateSystem.XAxis.ClearGridLines();
                CoordinateSystem.XAxis.ClearLabels();

                // One slot for each visible whole-number band plus one for max, and slots left
                // unfilled stay 0. For min 2 and max 5 the length is 5: bands 2 to 5 fill slots 0
                // to 3 and max goes in the last slot.
                double[] currentXValues = new double[(int)(max - min) + 2];
                int index = 0;

                // Labels are the whole numbers 1 to 8, and each is added only if it lies inside
                // [min, max].
                for (int octaveBand = 1; octaveBand <= 8; ++octaveBand)
                {
                    // X boundary visible check
                    if (octaveBand <= max && octaveBand >= min)
                    {
                        currentXValues[index] = octaveBand;
                        ++index;
                        CoordinateSystem.XAxis.AddCustomLabel(octaveBand, String.Format("{0}", octaveBand));
                    }
                }

                currentXValues[currentXValues.Length - 1] = max;
                CoordinateSystem.XAxis.AddGridLines(LineStyle.None, currentXValues);
            }

            // Redraw with changed X axis labels
            UpdateUi();
        }

        /// <summary>
        /// Integer overload with an empty body; UpdateAxis calls the base class's three-argument
        /// method instead.
        /// </summary>
        protected void UpdateYAxis(int min, int max)
        {

        }

        /// <summary>
        /// Update the visible portion of the chart
        /// </summary>
        protected void UpdateAxis(
            double xMin, double xMax, double yMin, double yMax)
        {
            // X is handled here with whole-number labels. Y goes to the base class with a fixed
            // third argument of -32000.
            UpdateXAxis(xMin, xMax);
            base.UpdateYAxis(yMin, yMax, -32000);
        }

        /// <summary>
        /// Applies the designer resources stored for this control under "$this" and sets its Name,
        /// with layout suspended while it runs.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TestUI));
            this.SuspendLayout();
            // 
            // TestUI
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "TestUI";
            this.ResumeLayout(false);
        }
    }
}
