/*
 * Draws the TE measurement charts on top of ShadedChart. Setting ChartType lays out the axes,
 * markers and zoom limits for one of four views, and the other members keep that view current.
 * Mouse-wheel input goes through ZoomIn or ZoomOut into Zoom, which computes a new window in
 * screen pixels, converts it back to data values, clamps it to the full range captured by
 * ZoomAble, and passes it to UpdateAxis for the axis and per-view redraw. In the EchoClick view,
 * four draggable markers bound the response window (gray curtains) and the reproducibility window
 * (X-axis highlight); their MarkerMoved handlers clamp and snap each drag, and the MouseUp handler
 * settles the final positions. Norm curves for the EchoFFT view are rebuilt from percentile
 * columns whenever the data, category or limits change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TECommon;

using ZALNERO.TEOAE.TECommonTestUI.Properties;


namespace ZALNERO.TEOAE.TECommonTestUI
{
	/// <summary>
	/// Chart control whose behaviour depends on ChartType; most members assume ChartType has
	/// already been set, because that setter creates the markers they use.
	/// </summary>
	public class TEChart : ShadedChart
	{
        #region Events and delegates

        /// <summary>
        /// Signature for a moved response marker: which marker it is and its X position, snapped to
        /// 0.1.
        /// </summary>
        public delegate void ResponseClickMarkerMovedDelegate(bool isLowerMarker, double position);
        /// <summary>
        /// Raised while a response marker is dragged, but only when the pointer is inside the
        /// chart.
        /// </summary>
        public event ResponseClickMarkerMovedDelegate ResponseClickMarkerMoved;

        public delegate void ReproClickMarkerMovedDelegate(bool isLowerMarker, double position);
        /// <summary>
        /// Raised for reproducibility markers while they are dragged, and again from MouseUp when
        /// the two markers had to be pulled apart.
        /// </summary>
        public event ReproClickMarkerMovedDelegate ReproClickMarkerMoved;
        
        #endregion

        #region Local variables

        #region Clicks
				
		/// <summary>
		/// Selects the view. ChartType sets it, and UpdateXAxis, UpdateYAxis and the norm-data
		/// builders branch on it.
		/// </summary>
		private TEChartType chartType;
		/// <summary>
		/// Gap that MouseUp opens when both reproducibility markers end on the same X. For example,
		/// both at 8 gives 7 and 8.
		/// </summary>
		private int minMarkerDiff=1;
		
		/// <summary>
		/// The four EchoClick markers keep the order lowResponse ≤ lowReproducability ≤
		/// highReproducability ≤ highResponse, and each drag handler enforces it.
		/// </summary>
		private PointMarker lowResponseMarker;
		private PointMarker highResponseMarker;
		private PointMarker lowReproducabilityMarker;
		private PointMarker highReproducabilityMarker;
		/// <summary>
		/// True while the pointer is inside the control; drag handlers only publish a move when it
		/// is set.
		/// </summary>
		private bool isSelected;
		/// <summary>
		/// Set for the duration of Zoom so the marker handlers ignore position changes caused by
		/// rescaling.
		/// </summary>
		private bool zooming;
        /// <summary>
        /// Last marker whose handler ran, even when the drag was rejected; MouseUp uses it to
        /// decide which way to widen.
        /// </summary>
        private MarkerType selectedMarker;

		#endregion
		
		#region FFT

		/// <summary>
		/// Source of the norm rows; null leaves both norm curves empty.
		/// </summary>
		private ITENormDataCollection normData;
		private NormDataSettings lowerNormDataLimit;
		private NormDataSettings upperNormDataLimit;
		/// <summary>
		/// Point lists rebuilt from scratch on every norm-data refresh and then handed to the
		/// curves.
		/// </summary>
		private List<XYPoint> upperNormDataCurvePoints;
		private List<XYPoint> lowerNormDataCurvePoints;
    	
		#endregion

		/// <summary>
		/// Marker whose drag was last accepted; MouseUp does nothing unless a handler set it since
		/// the previous release.
		/// </summary>
		private MarkerType activemarker;
		/// <summary>
		/// Amount added above the captured Y maximum and below the captured Y minimum for each zoom
		/// level above 1, outside the EchoFFT zoom path.
		/// </summary>
		private double zoomFactor=1;
		private bool zoomAble;
		/// <summary>
		/// 1 means the full captured range; higher values narrow the window, up to maxZoomLevels.
		/// </summary>
		private int zoomLevel;
		private int maxZoomLevels;
		/// <summary>
		/// Full data range captured when zooming is enabled; Zoom clamps every window to it and
		/// returns to it at level 1.
		/// </summary>
		private double chartMinimumX;
		private double chartMaximumX;
		private double chartMinimumY;
		private double chartMaximumY;
		private int MinTEFrequencyClinical;
		private int MaxTEFrequencyClinical=8000;
		
		/// <summary>
		/// Text markers created by the ProbeClick and ProbeFFT cases of ChartType; they are null in
		/// the other views.
		/// </summary>
		private TextMarker actualStimulusMarker;
		private TextMarker probeFitMarker;
		private TestStatus testStatus;
		
		private ScreenerStatus screenerStatus;
		
		private bool markerDisabled;

        #endregion

        /// <summary>
        /// Raised with null event arguments after a marker drag ends, once all marker positions
        /// have been settled.
        /// </summary>
        public event MouseEventHandler OnMouseUp;

        /// <summary>
        /// InitializeComponent wires Paint and Load before any chart type is chosen.
        /// </summary>
        public TEChart()
		{
			InitializeComponent();

			this.markerDisabled = false;
			this.IsPrint = false;

            // Focusing on hover lets Windows Forms deliver mouse-wheel events, which go to the
            // focused control, to the zoom handler.
            this.MouseMove += new MouseEventHandler(TEChart_MouseMove);
		}


		/// <summary>
		/// Last DPI scale applied to the fonts; starting at 1 means fonts are left untouched at 96
		/// DPI.
		/// </summary>
		double xFactor = 1;

		/// <summary>
		/// Rescales axis and probe-fit fonts when the drawing DPI differs from the last one seen.
		/// </summary>
		private void TEChart_Paint(object sender, PaintEventArgs e)
		{
			double factor = (96.0 / e.Graphics.DpiX);
			// Rebuilding fonts only on a change avoids creating new Font objects on every paint.
			if (factor != xFactor)
			{
				xFactor = factor;
				// Moves the 10-pixel base size halfway towards the DPI scale. At 144 DPI the
				// factor is 0.667, giving (0.667 + 0.167) × 10 ≈ 8.3 pixels.
				double stretch = (factor + (1 - factor) / 2) * 10;
				CoordinateSystem.XAxis.NormalFont = new Font("Tahoma", (float)stretch, FontStyle.Regular, GraphicsUnit.Pixel);
				CoordinateSystem.YAxis.NormalFont = new Font("Tahoma", (float)stretch, FontStyle.Regular, GraphicsUnit.Pixel);

				if (this.probeFitMarker != null)
				{
					this.probeFitMarker.Font = new Font("Tahoma", (float)stretch, FontStyle.Regular, GraphicsUnit.Pixel);

				}
			}
		}


        /// <summary>
        /// Stores the clinical frequency limits passed in by the caller.
        /// </summary>
        public void SetLicenseFrequencies(int minClicinal,int maxClinical)
		{
			this.MinTEFrequencyClinical=minClicinal;
			this.MaxTEFrequencyClinical=maxClinical;
		}


        /// <summary>
        /// Write-only property: shows the bitmap that matches the status and sizes the top margin
        /// to fit it.
        /// </summary>
        public ScreenerStatus ScreenerStatus
        {

            set
            {

                this.screenerStatus = value;

                Image actual = null;

                if (screenerStatus == ScreenerStatus.Pass)
                    actual = StatusBitmap.Pass();
                else if (screenerStatus == ScreenerStatus.Refer)
                    actual = StatusBitmap.Refer();
                else if (screenerStatus == ScreenerStatus.Incomplete)
                    actual = StatusBitmap.Incomplete();

                // A status image needs a 78-pixel top margin; with no matching status the margin
                // drops back to 40.
                this.Margin = new Padding(this.Margin.Left, 78, this.Margin.Right, this.Margin.Bottom);
                if (actual == null)
                {
                    this.Margin = new Padding(this.Margin.Left, 40, this.Margin.Right, this.Margin.Bottom);
                }

                this.SetStatusLabel(actual);

            }

        }

		
		
		/// <summary>
		/// On load, applies the starting zoom level to the Y axis and runs the per-view refresh.
		/// </summary>
		private void TEChart_Load(object sender, EventArgs e)
		{
			
			// Passing equal min and max forces the zoom-level branch of UpdateYAxis, even for
			// EchoFFT.
			UpdateYAxis(0, 0);

		}

        private void TEChart_MouseMove(object sender, MouseEventArgs e)
        {

            this.Focus();
        }
		

		/// <summary>
		/// Turning zoom on hooks the wheel handler and records the axis range as it stands now as
		/// the full zoom range, so the axes must be set up first.
		/// </summary>
		public bool ZoomAble
		{
			get
			{
				return this.zoomAble;
			}
			
			set
			{
				this.zoomAble = value;
				
				if (this.zoomAble)
				{
					// Each true assignment adds another subscription, and false removes one.
					this.MouseWheel += new MouseEventHandler(this.TEChart_MouseWheel);
					
					this.chartMinimumX = CoordinateSystem.XAxis.Min;
					this.chartMaximumX = CoordinateSystem.XAxis.Max;
					this.chartMinimumY = CoordinateSystem.YAxis.Min;
					this.chartMaximumY = CoordinateSystem.YAxis.Max;
				}
				else
				{
					this.MouseWheel -= new MouseEventHandler(this.TEChart_MouseWheel);
				}
			}
		}

		/// <summary>
		/// Write-only; it needs the EchoClick markers to exist. Disabled markers turn gray and lose
		/// horizontal drag, and enabled ones turn black and regain it.
		/// </summary>
		public bool MarkerDisabled
		{
			set
			{

				markerDisabled = value;
				if (markerDisabled)
				{
					highResponseMarker.Color = System.Drawing.Color.Gray;
					lowResponseMarker.Color = System.Drawing.Color.Gray;
					lowReproducabilityMarker.Color = System.Drawing.Color.Gray;
					highReproducabilityMarker.Color = System.Drawing.Color.Gray;
					lowResponseMarker.XPositionMoveable = false;
					highResponseMarker.XPositionMoveable = false;
					lowReproducabilityMarker.XPositionMoveable = false;
					highReproducabilityMarker.XPositionMoveable = false;
				}
				else
				{
					highResponseMarker.Color = System.Drawing.Color.Black;
					lowResponseMarker.Color = System.Drawing.Color.Black;
					lowReproducabilityMarker.Color = System.Drawing.Color.Black;
					highReproducabilityMarker.Color = System.Drawing.Color.Black;
					lowResponseMarker.XPositionMoveable = !value;
					highResponseMarker.XPositionMoveable = !value;
					lowReproducabilityMarker.XPositionMoveable = !value;
					highReproducabilityMarker.XPositionMoveable = !value;
				}

			}
		}


		/// <summary>
		/// Read-only view of the marker whose drag was last accepted; it reads Undefined after a
		/// mouse release.
		/// </summary>
		public MarkerType Activemarker
		{
			get
			{
				return this.activemarker;
			}
		}

		/// <summary>
		/// Translates a wheel notch into one zoom step centred on the data point under the cursor.
		/// </summary>
		private void TEChart_MouseWheel(object sender, MouseEventArgs e)
		{

		 	if(RenderForPrint)
				return;
			
			if(!zoomAble)
				return;

			//cursor has to be over the chart
			if(!this.ClientRectangle.Contains(this.PointToClient(Control.MousePosition)))
				return;


			// The cursor is read again in client coordinates and converted to data coordinates, so
			// the zoom centres on the value under it.
			Point p=this.PointToClient(Control.MousePosition);
			XYPoint shift=CoordinateSystem.FromScreen(p);

			// Wheeling forward zooms in; any other delta, including zero, zooms out.
			if(e.Delta>0)
				ZoomIn(shift);
			else
				ZoomOut(shift);
		}
		
		/// <summary>
		/// Raises the level by one, up to maxZoomLevels, and redraws around the given data point.
		/// </summary>
		public virtual void ZoomIn(XYPoint mousePosition)
		{
			if(zoomLevel>=maxZoomLevels)
				return;
			
			zoomLevel++;
			Zoom(mousePosition);
		}



        /// <summary>
        /// Lowers the level but never below 1; Zoom still runs, so at level 1 it restores the full
        /// range.
        /// </summary>
        public virtual void ZoomOut(XYPoint mousePosition)
		{
			if(zoomLevel>1)
				zoomLevel--;
			
			Zoom(mousePosition);
		}



        /// <summary>
        /// Only resets the level; the axes keep their current range until the next Zoom or
        /// UpdateYAxis applies it.
        /// </summary>
        public virtual void ZoomRestore()
		{
			if(RenderForPrint)
				return;
			
			if(!zoomAble)
				return;
			
			zoomLevel=1;
		}

		
		/// <summary>
		/// Computes the visible window for the current zoomLevel around the cursor, clamps it to
		/// the captured full range, and applies it through UpdateAxis.
		/// </summary>
		protected virtual void Zoom(XYPoint cursor)
		{
			// Set so marker handlers skip the position updates that rescaling triggers.
			zooming=true;
			Point p=CoordinateSystem.ToScreen(cursor);
			// Each edge moves towards the cursor by the scale (1 + maxZoomLevels − zoomLevel) /
			// maxZoomLevels. With 5 levels at level 3 the scale is 0.6, so a cursor at pixel 300
			// and a left edge at 100 give a new left edge at 300 − 200 × 0.6 = 180.
			Point coordSysMin=CoordinateSystem.ToScreen(new XYPoint(chartMinimumX,chartMinimumY));
			Point coordSysMax=CoordinateSystem.ToScreen(new XYPoint(chartMaximumX,chartMaximumY));

			//chartzoom
			double xMin=1*(p.X-(p.X-coordSysMin.X)*(1.0F+maxZoomLevels-zoomLevel)/maxZoomLevels);
			double xMax=1*(p.X+(coordSysMax.X-p.X)*(1.0F+maxZoomLevels-zoomLevel)/maxZoomLevels);
			double yMin=1*(p.Y-(p.Y-coordSysMin.Y)*(1.0F+maxZoomLevels-zoomLevel)/maxZoomLevels);
			double yMax=1*(p.Y+(coordSysMax.Y-p.Y)*(1.0F+maxZoomLevels-zoomLevel)/maxZoomLevels);

			XYPoint xyMin=CoordinateSystem.FromScreen(new Point((int)xMin,(int)yMin));
			XYPoint xyMax=CoordinateSystem.FromScreen(new Point((int)xMax,(int)yMax));

			// At level 1 the exact captured range is used, not the pixel round trip, so a full
			// zoom-out loses no precision.
			if(zoomLevel==1)
			{
				xMin=chartMinimumX;
				xMax=chartMaximumX;
				yMin=chartMinimumY;
				yMax=chartMaximumY;
			}
			else
			{
				xMin=xyMin.X;
				xMax=xyMax.X;
				yMin=xyMin.Y;
				yMax=xyMax.Y;
			}

			// The widths are kept so that the clamping below shifts the window rather than
			// shrinking it.
			double diffX=xMax-xMin;
			double diffY=yMax-yMin;
			
			// The X minimum keeps a fractional bound such as 0.25. The other bounds are truncated
			// to integers.
			if (xMin<chartMinimumX)
			{
				xMin=chartMinimumX;
				xMax=xMin+diffX;
			}

			if (xMax>chartMaximumX)
			{
				xMax=(int)chartMaximumX;
				xMin=xMax-diffX;
			}

			if (yMin<chartMinimumY)
			{
				yMin=(int)chartMinimumY;
				yMax=yMin+diffY;
			}

			if (yMax>chartMaximumY)
			{
				yMax=(int)chartMaximumY;
				yMin=yMax-diffY;
			}
			
			
			// UpdateAxis skips any axis whose max is not above its min.
			UpdateAxis(xMin,xMax,yMin,yMax);
			
			
			zooming=false;
		}
		
		
		/// <summary>
		/// Only the EchoFFT view rescales X; the axis is held inside 0 to 8, and a line and label
		/// are added at each whole number inside the requested range.
		/// </summary>
		protected virtual void UpdateXAxis(double min,double max)
		{
			if(chartType!=TEChartType.EchoFFT)
				return;
			
			CoordinateSystem.XAxis.Min=Math.Max(min,(0));
			CoordinateSystem.XAxis.Max=Math.Min(max,8);
			
			CoordinateSystem.XAxis.ClearGridLines();
			CoordinateSystem.XAxis.ClearLabels();

			//major gridlines
			double[] gridlines= new double[(int)(CoordinateSystem.XAxis.Max-CoordinateSystem.XAxis.Min)+2];
			int index=0;
			// Example: min 2.3, max 5.7 makes an array of (int)3.4 + 2 = 5 slots; the values 3, 4
			// and 5 fill slots 0 to 2, and the last slot takes 5.7.
			for(int i=1;i<=8;i++)
			{
				if(i<=max && i>=min)
				{
					gridlines[index]=i;
					index++;
					CoordinateSystem.XAxis.AddCustomLabel(i, i.ToString());
				}
			}
			
			// The final slot always draws a line at the axis maximum.
			gridlines[gridlines.Length-1]=CoordinateSystem.XAxis.Max;

		
			CoordinateSystem.XAxis.AddGridLines(LineStyle.Continuous, gridlines);
			
		}


		/// <summary>
		/// The default zoomlevel of −32000 means keep the current zoom level. EchoFFT with a real
		/// range uses min and max directly; every other case derives the range from the zoom level.
		/// </summary>
		public void UpdateYAxis(double min, double max, int zoomlevel=-32000)
		{
			if (zoomlevel!=-32000)
				this.zoomLevel=zoomlevel;

			// Example for ProbeFFT: captured Y range 10 to 60, level 3 and factor 5 give 60 + 2 ×
			// 5 = 70 and 10 − 10 = 0.
			if(chartType!=TEChartType.EchoFFT || min==max)
			{
				CoordinateSystem.YAxis.Max=chartMaximumY+(zoomLevel-1)*zoomFactor;
				CoordinateSystem.YAxis.Min=chartMinimumY-(zoomLevel-1)*zoomFactor;
			}
			else
			{
				
				CoordinateSystem.YAxis.Max=max;
				CoordinateSystem.YAxis.Min=min;
			
				CoordinateSystem.YAxis.ClearGridLines();
				CoordinateSystem.YAxis.ClearLabels();

				//major gridlines
				double[] gridlines= new double[((int)(max-min)/10)+2];
				int index=0;
				// Grid lines fall on multiples of 10 dB from −50 to 50 within range. For −20 to 40
				// the array has 60/10 + 2 = 8 slots: 7 values, then max in the last slot.
				for(int i=-50;i<=50;i+=10)
				{
					if(i<=max && i>=min)
					{
						gridlines[index]=i;
						index++;
						CoordinateSystem.YAxis.AddCustomLabel(i, i.ToString());
					}
				}
				
				gridlines[gridlines.Length-1]=max;
		
				CoordinateSystem.YAxis.AddGridLines(LineStyle.Continuous, gridlines);
			}
			
                // Per-view refresh after the Y range changes; EchoFFT needs none.
                if (this.chartType == TEChartType.ProbeFFT)
                    UpdateProbeFFT();
                else if (this.chartType == TEChartType.ProbeClick)
                    UpdateZoomProbeClick();
                else if (this.chartType == TEChartType.EchoClick)
                    UpdateEchoClick();					
			

		}
		

		
		/// <summary>
		/// Entry point from Zoom: applies each axis only when its range is non-empty, then redraws
		/// the background shade.
		/// </summary>
		protected virtual void UpdateAxis(double xMin, double xMax, double yMin, double yMax)
		{

			if (xMax>xMin)
				UpdateXAxis(xMin,xMax);


			if (yMax>yMin)
				UpdateYAxis(yMin,yMax,-32000);

            DrawbackgroundShade();


		}


        /// <summary>
        /// Rebuilds the ProbeFFT Y grid at one tenth of the range and keeps the probe-fit text in
        /// the top-right corner.
        /// </summary>
        private void UpdateProbeFFT()
        {
            CoordinateSystem.YAxis.ClearGridLines();
            // The cast truncates. A 0 to 70 range gives a 7 dB spacing.
            int majorGridLineDistance = (int)(1*(CoordinateSystem.YAxis.Max - CoordinateSystem.YAxis.Min) / 10);
            CoordinateSystem.YAxis.SetAutoGrid(CoordinateSystem.YAxis.Min, CoordinateSystem.YAxis.Max, majorGridLineDistance, LineStyle.Continuous);
            CoordinateSystem.YAxis.ClearLabels();
            CoordinateSystem.YAxis.AddLabels(majorGridLineDistance);

            // Places the marker 1/20 of each range in from the top-right. For X 0 to 6 that gives
            // x = 5.7.
            double x = CoordinateSystem.XAxis.Max - (CoordinateSystem.XAxis.Max - CoordinateSystem.XAxis.Min) / 20;
            double y = CoordinateSystem.YAxis.Max - (CoordinateSystem.YAxis.Max - CoordinateSystem.YAxis.Min) / 20;
            probeFitMarker.Position = new XYPoint(x, y);

            DrawbackgroundShade();

        }

        /// <summary>
        /// Rebuilds the ProbeClick Y grid and keeps the stimulus text 1/20 in from the top-right
        /// corner.
        /// </summary>
        private void UpdateZoomProbeClick()
        {

            CoordinateSystem.YAxis.ClearGridLines();
            CoordinateSystem.YAxis.SetAutoGrid(CoordinateSystem.YAxis.Min, CoordinateSystem.YAxis.Max, 4, LineStyle.Continuous);
            CoordinateSystem.YAxis.ClearLabels();
            CoordinateSystem.YAxis.AddLabels(2);

            double x = CoordinateSystem.XAxis.Max - (CoordinateSystem.XAxis.Max - CoordinateSystem.XAxis.Min) / 20;
            double y = CoordinateSystem.YAxis.Max - (CoordinateSystem.YAxis.Max - CoordinateSystem.YAxis.Min) / 20;
            actualStimulusMarker.Position = new XYPoint(x, y);

            DrawbackgroundShade();

        }



        /// <summary>
        /// Keeps the EchoClick markers on the plot edges after a Y rescale, then redraws the grid,
        /// curtains and highlight.
        /// </summary>
        private void UpdateEchoClick()
        {

            // Response markers ride on the top edge and reproducibility markers on the bottom
            // edge; only their X carries meaning.
            this.highResponseMarker.Position = new XYPoint(this.highResponseMarker.Position.X, CoordinateSystem.YAxis.Max);
            this.lowResponseMarker.Position = new XYPoint(this.lowResponseMarker.Position.X, CoordinateSystem.YAxis.Max);
            this.highReproducabilityMarker.Position = new XYPoint(this.highReproducabilityMarker.Position.X, CoordinateSystem.YAxis.Min);
            this.lowReproducabilityMarker.Position = new XYPoint(this.lowReproducabilityMarker.Position.X, CoordinateSystem.YAxis.Min);

            CoordinateSystem.YAxis.ClearGridLines();
            CoordinateSystem.YAxis.SetAutoGrid(CoordinateSystem.YAxis.Min, CoordinateSystem.YAxis.Max, 6, LineStyle.Continuous);
            CoordinateSystem.YAxis.ClearLabels();
            CoordinateSystem.YAxis.AddLabels(2);

            DrawbackgroundShade();
            DrawLeftCurtin();
            DrawRightCurtin();
            DrawXAxisLineCurve();

        }

        /// <summary>
        /// Finishes a marker drag: it separates coinciding reproducibility markers, snaps all four
        /// markers to the stored borders and highlight, refreshes, and notifies listeners.
        /// </summary>
        private void TEChart_MouseUp(object sender, MouseEventArgs e)
        {

            // Ignores releases that did not end an accepted drag.
            if (this.activemarker == MarkerType.Undefined)
                return;

            // Equal positions would leave an empty reproducibility window, so one side is pushed
            // out by minMarkerDiff: the low marker down if it was the one dragged, otherwise the
            // high marker up.
            double minReprodMarkerPos = lowReproducabilityMarker.Position.X;
            double maxReprodMarkerPos = highReproducabilityMarker.Position.X;

            // The widened values become the highlight limits applied below.
            if (minReprodMarkerPos == maxReprodMarkerPos)
            {
                if (selectedMarker == MarkerType.ReproLow)
                    minReprodMarkerPos -= minMarkerDiff;
                else
                    maxReprodMarkerPos += minMarkerDiff;
                this.XAxisHighlightMin = minReprodMarkerPos;
                this.XAxisHighlightMax = maxReprodMarkerPos;
                if (this.ReproClickMarkerMoved != null)
                {
                    this.ReproClickMarkerMoved(true, minReprodMarkerPos);
                    this.ReproClickMarkerMoved(false, maxReprodMarkerPos);
                }
            }


            // Reapplying from the stored border and highlight values moves each marker onto its
            // 0.1-snapped value.
            SetResponseClickMarkerPosition(false, this.RightGrayBorder);
            SetResponseClickMarkerPosition(true, this.LeftGrayBorder);
            SetReproClickMarkerPosition(true, this.XAxisHighlightMin);
            SetReproClickMarkerPosition(false, this.XAxisHighlightMax);

            this.UpdateUi();

            //trigger the use of the parameters
            if (this.OnMouseUp != null)
                this.OnMouseUp(this, null);

            // Reset so the next release without a drag is ignored.
            this.activemarker = MarkerType.Undefined;
        }

        /// <summary>
        /// Clearing isSelected stops drag handlers from publishing moves while the pointer is
        /// outside.
        /// </summary>
        private void TEChart_MouseLeave(object sender, EventArgs e)
        {
            this.isSelected = false;
        }

        private void TEChart_MouseEnter(object sender, EventArgs e)
        {
            this.isSelected = true;
        }
		#region ComponentDesigner

		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TEChart));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.IsSelectedEar = true;
            this.Name = "TEChart";
            
            this.TitleTextColor = Color.FromArgb(0, 89, 157);
 
            
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TEChart_Paint);
            
            this.Load += new System.EventHandler(this.TEChart_Load);
            this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Rounds val to the nearest multiple of precission, with midpoints going to even as
		/// Math.Round does by default. Example: 3.46 with 0.1 gives 34.6, then 35, then 3.5.
		/// </summary>
		private double Round (double val, double precission)
		{

			double temp=val/precission;
			int fullNumbers=(int)Math.Round(temp,0);
			temp=fullNumbers*precission;
			return temp;

		}

		#region Stimulus Markers

		/// <summary>
		/// Low response drag: keeps it at or left of the low reproducibility marker, at or above
		/// TEConstants.MinRecordingWindow, and at least MinRecordingWindowRange below the high
		/// response marker.
		/// </summary>
		private void lowResponseMarker_MarkerMoved(XYPoint position)
		{
            // Skipped during programmatic updates and zooming so the clamps do not act on
            // intermediate positions.
            if (markerValuesAreChanging || zooming) return;

            this.selectedMarker = MarkerType.ResponseLow;
			
			// A rejected position moves the marker to the nearest allowed X and returns without
			// publishing anything.
			if (position.X>lowReproducabilityMarker.Position.X)
			{
				this.lowResponseMarker.Position=new XYPoint(this.lowReproducabilityMarker.Position.X, position.Y);
				return;
			}
			
			if (position.X<TEConstants.MinRecordingWindow)
			{
				this.lowResponseMarker.Position=new XYPoint(TEConstants.MinRecordingWindow, position.Y);
				return;
			}
			
			// Neatly catch upper limit by snapping small lower marker in range if the difference is too small.
			if (highResponseMarker.Position.X-position.X<TEConstants.MinRecordingWindowRange )
			{
				this.lowResponseMarker.Position=new XYPoint(this.highResponseMarker.Position.X-TEConstants.MinRecordingWindowRange, position.Y);
				return;
			}

		    // Accepted positions are snapped to 0.1 before they reach the border and the event.
		    double snappedResult = this.Round(position.X, 0.1);
		    // Needs both a subscriber and the pointer inside the chart; otherwise the gray border
		    // is left unchanged.
		    if (this.ResponseClickMarkerMoved != null && this.isSelected)
		    {
		        this.activemarker = MarkerType.ResponseLow;
		        this.LeftGrayBorder = snappedResult;
		        this.ResponseClickMarkerMoved(true, snappedResult); 
		        this.DrawLeftCurtin();
		    }

		}

        /// <summary>
        /// High response drag: keeps it at or right of the high reproducibility marker and at least
        /// MinRecordingWindowRange above the low response marker.
        /// </summary>
        private void highResponseMarker_MarkerMoved(XYPoint position)
		{
            if (markerValuesAreChanging || zooming) return;

            this.selectedMarker = MarkerType.ResponseHigh;
			
			if (position.X<this.highReproducabilityMarker.Position.X)
			{
				this.highResponseMarker.Position=new XYPoint(this.highReproducabilityMarker.Position.X, position.Y);
				return;
			}

		    // Neatly catch lower limit by snapping large upper marker in range if the difference is too small.
		    if (position.X - this.lowResponseMarker.Position.X < TEConstants.MinRecordingWindowRange)
		    {
		        this.highResponseMarker.Position = new XYPoint(this.lowResponseMarker.Position.X + TEConstants.MinRecordingWindowRange, position.Y);
		        return;
		    }

		    // Snapped to 0.1; the right gray border and event update only when someone listens and
		    // the pointer is inside.
		    double snappedResult = this.Round(position.X, 0.1);
		    if (this.ResponseClickMarkerMoved != null && this.isSelected)
		    {
		        this.activemarker = MarkerType.ResponseHigh;
		        this.RightGrayBorder = snappedResult;
		        this.ResponseClickMarkerMoved(false, snappedResult);
		        this.DrawRightCurtin();
		    }
		}

        /// <summary>
        /// Low reproducibility drag: held between the low response marker and the high
        /// reproducibility marker, inclusive.
        /// </summary>
        private void lowReproducabilityMarker_MarkerMoved(XYPoint position)
		{
            if (markerValuesAreChanging || zooming) return;

            this.selectedMarker = MarkerType.ReproLow;
			
			if (position.X<this.lowResponseMarker.Position.X)
			{
				this.lowReproducabilityMarker.Position=new XYPoint(this.lowResponseMarker.Position.X, position.Y);
				return;
			}
			
			if (position.X>this.highReproducabilityMarker.Position.X)
			{
				this.lowReproducabilityMarker.Position=new XYPoint(this.highReproducabilityMarker.Position.X, position.Y);
				return;
			}
			
			

		    double snappedResult = this.Round(position.X, 0.1);
		    if (this.ReproClickMarkerMoved != null && this.isSelected)
		    {
		        this.activemarker = MarkerType.ReproLow;
		        this.XAxisHighlightMin = snappedResult;
		        this.ReproClickMarkerMoved(true, snappedResult);
		        this.DrawXAxisLineCurve();
		    }
		}

		/// <summary>
		/// High reproducibility drag: held between the low reproducibility marker and the high
		/// response marker, inclusive.
		/// </summary>
		private void highReproducabilityMarker_MarkerMoved(XYPoint position)
		{
            if (markerValuesAreChanging || zooming) return;

            this.selectedMarker = MarkerType.ReproHigh;
			
			if (position.X>this.highResponseMarker.Position.X)
			{
				this.highReproducabilityMarker.Position=new XYPoint(this.highResponseMarker.Position.X, position.Y);
				return;
			}
			
			if (position.X<this.lowReproducabilityMarker.Position.X)
			{
				this.highReproducabilityMarker.Position=new XYPoint(this.lowReproducabilityMarker.Position.X, position.Y);
				return;
			}
			
		    double snappedResult = this.Round(position.X, 0.1);
		    // Unlike the other three, the highlight updates even without a subscriber; only
		    // raising the event depends on one.
		    if (this.isSelected)
		    {
		        this.activemarker = MarkerType.ReproHigh;
		        this.XAxisHighlightMax = snappedResult;
		        if (this.ReproClickMarkerMoved != null)
		            this.ReproClickMarkerMoved(false, snappedResult);
		        this.DrawXAxisLineCurve();
		    }
		}

				
		/// <summary>
		/// Moves a response marker without range checks and updates the matching gray border and
		/// curtain.
		/// </summary>
		public void SetResponseClickMarkerPosition(bool low, double pos)
		{
			if (low)
			{
				this.lowResponseMarker.Position=new XYPoint(pos, this.lowResponseMarker.Position.Y);
				this.LeftGrayBorder = pos;
				this.DrawLeftCurtin();
				return;
			}
			else
			{
				this.highResponseMarker.Position=new XYPoint(pos, this.highResponseMarker.Position.Y);
				this.RightGrayBorder = pos;
				this.DrawRightCurtin();
				return;
			}
			
		}

		/// <summary>
		/// Moves a reproducibility marker without range checks and sets the highlight bound from
		/// the marker's resulting X.
		/// </summary>
		public void SetReproClickMarkerPosition(bool low, double pos)
		{
			if (low)
			{
				this.lowReproducabilityMarker.Position=new XYPoint(pos, this.lowReproducabilityMarker.Position.Y);
				this.XAxisHighlightMin = this.lowReproducabilityMarker.Position.X;
			}
			else
			{
			    // An unchanged high position returns early and skips the redraw.
			    if (pos == this.highReproducabilityMarker.Position.X) return;
				this.highReproducabilityMarker.Position=new XYPoint(pos, this.highReproducabilityMarker.Position.Y);
				this.XAxisHighlightMax = this.highReproducabilityMarker.Position.X;
			}
			
			this.DrawXAxisLineCurve();
		}

        /// <summary>
        /// Applies all four window bounds at once, then updates the borders, highlight, curtains
        /// and line.
        /// </summary>
        public void SetResponseWindowParams(double respmin, double respmax, double repromin, double repromax)
        {
            // The flag makes the four MarkerMoved handlers return at once, so clamping against the
            // other markers cannot alter these positions while they are set one after another.
            this.markerValuesAreChanging = true;
            this.lowReproducabilityMarker.Position = new XYPoint(repromin, this.lowReproducabilityMarker.Position.Y);
            this.highReproducabilityMarker.Position = new XYPoint(repromax, this.highReproducabilityMarker.Position.Y);
			this.XAxisHighlightMax = this.highReproducabilityMarker.Position.X;
			this.XAxisHighlightMin = this.lowReproducabilityMarker.Position.X;

            this.lowResponseMarker.Position = new XYPoint(respmin, this.lowResponseMarker.Position.Y);
            this.highResponseMarker.Position = new XYPoint(respmax, this.highResponseMarker.Position.Y);
            this.LeftGrayBorder = this.lowResponseMarker.Position.X;
            this.RightGrayBorder = this.highResponseMarker.Position.X;
            this.markerValuesAreChanging = false;
            DrawLeftCurtin();
            DrawRightCurtin();
            DrawXAxisLineCurve();
			
		}

		/// <summary>
		/// Shows the stimulus level in dB, 1/20 in from the right and 1/10 down from the top of the
		/// current axes.
		/// </summary>
		public void SetProbeClickRunningData(int stimlevel, double stimstart, int stimtol)
		{
			
			double x=CoordinateSystem.XAxis.Max-(CoordinateSystem.XAxis.Max-CoordinateSystem.XAxis.Min)/20;
			double y=CoordinateSystem.YAxis.Max-(CoordinateSystem.YAxis.Max-CoordinateSystem.YAxis.Min)/10;
			this.actualStimulusMarker.Position=new XYPoint(x,y);
			this.actualStimulusMarker.Text=stimlevel+" "+Resources.Str_DB;
		}

		/// <summary>
		/// A negative percentage hides the probe-fit text; otherwise it is placed in the top-right
		/// corner and shown as a whole-number percentage.
		/// </summary>
		public void SetProbeFitResult(int pct)
		{
			if (pct<0)
			{
				this.probeFitMarker.Hidden=true;
				return;
			}

			this.probeFitMarker.Hidden=false;

			double x=CoordinateSystem.XAxis.Max-(CoordinateSystem.XAxis.Max-CoordinateSystem.XAxis.Min)/20;
			double y=CoordinateSystem.YAxis.Max-(CoordinateSystem.YAxis.Max-CoordinateSystem.YAxis.Min)/20;
            probeFitMarker.Position = new XYPoint(x, y);
            // The invariant culture keeps the number format the same whatever the UI culture is.
            probeFitMarker.Text = string.Format(CultureInfo.InvariantCulture, Resources.Str_ProbeCorrelation + " {0:0}%", pct);
		}


		public void UpdateProbeClick(TestStatus status)
		{
			// The stimulus level is visible only while the status is Running. The UI is
			// refreshed on every call.
			if (testStatus!=status)
			{
				//testStatus changed
				if (status==TestStatus.Running)
				{
					this.actualStimulusMarker.Hidden=false;
				}
				else
				{
					this.actualStimulusMarker.Hidden=true;
				}
				// Storing the status means a repeated status skips the visibility change but still
				// refreshes.
				testStatus=status;
				

			}
			this.UpdateUi();

		}

		#endregion
		
		#region NormData

		/// <summary>
		/// For EchoFFT only: builds the upper norm curve from the chosen 90th, 95th or 99th
		/// percentile column of each row in the current category.
		/// </summary>
		public void SetUpperNormDataLimit()
		{

			if (chartType==TEChartType.EchoFFT)
			{

				upperNormDataCurvePoints=new List<XYPoint>();

				// With no norm data the new empty list is not assigned, so the curve keeps its
				// previous points.
				if (normData==null)
					return;
				
				foreach(ITENormDataLine normDataLine in normData.GetItems(this.normCategory))
				{
					XYPoint dp=new XYPoint();
					    
					// X is CF divided by 1000 to suit the kHz X axis, and the percentile is
					// truncated to a whole dB. A limit setting that matches none of the three adds
					// a default point.
					if (upperNormDataLimit==NormDataSettings._99Perc)
					{
						dp=new XYPoint(normDataLine.CF/1000,(int)normDataLine.P99);
					}
					else if(upperNormDataLimit==NormDataSettings._95Perc)
					{
						dp=new XYPoint(normDataLine.CF/1000,(int)normDataLine.P95);
					}
					else if(upperNormDataLimit==NormDataSettings._90Perc)
					{
						dp=new XYPoint(normDataLine.CF/1000,(int)normDataLine.P90);
					}

					upperNormDataCurvePoints.Add(dp);
				}
				

				// Sorting by X lets the line run left to right whatever order the rows arrive in.
				this.upperNormDataCurvePoints.Sort(delegate(XYPoint p1,XYPoint p2){return (p1.X.CompareTo(p2.X));});

                this.upperNormDataCurve.DataList = this.upperNormDataCurvePoints;

			}
		}

		/// <summary>
		/// Lower counterpart of SetUpperNormDataLimit, using the 1st, 5th or 10th percentile
		/// column.
		/// </summary>
		private void SetLowerNormDataLimit()
		{

			if (chartType==TEChartType.EchoFFT)
			{
				this.lowerNormDataCurvePoints=new List<XYPoint>();
				
				if (normData==null)
					return;
				
				foreach (ITENormDataLine normDataLine in normData.GetItems(this.normCategory))
				{
					XYPoint dp=new XYPoint();

					if (lowerNormDataLimit==NormDataSettings._1Perc)
					{
						dp=new XYPoint(normDataLine.CF/1000,(int)normDataLine.P1);
					}
					else if(lowerNormDataLimit==NormDataSettings._5Perc)
					{
						dp=new XYPoint(normDataLine.CF/1000,(int)normDataLine.P5);
					}
					else if(lowerNormDataLimit==NormDataSettings._10Perc)
					{
						dp=new XYPoint(normDataLine.CF/1000,(int)normDataLine.P10);
					}
					
					lowerNormDataCurvePoints.Add(dp);
				}

				this.lowerNormDataCurvePoints.Sort(delegate(XYPoint p1,XYPoint p2){return (p1.X.CompareTo(p2.X));});

                this.lowerNormDataCurve.DataList = this.lowerNormDataCurvePoints;

			}

		}

		/// <summary>
		/// Stores the collection and rebuilds both norm curves; InitNormData must already have
		/// created the curves.
		/// </summary>
		public void SetNormData(ITENormDataCollection iTeNormDataCollection)
		{
			normData=iTeNormDataCollection;
			
			this.SetUpperNormDataLimit();
			SetLowerNormDataLimit();
		}

		/// <summary>
		/// Setting the limit rebuilds the upper curve straight away.
		/// </summary>
		public NormDataSettings UpperNormDataLimit
		{
			get{return this.upperNormDataLimit;}
			set
			{
				this.upperNormDataLimit=value;
				this.SetUpperNormDataLimit();
			}
		}

		public NormDataSettings LowerNormDataLimit
		{
			get{return this.lowerNormDataLimit;}
			set
			{
				this.lowerNormDataLimit=value;
				this.SetLowerNormDataLimit();
			}
		}

		
		private NormCategory normCategory;
		/// <summary>
		/// A new category changes which rows GetItems returns, so both curves are rebuilt.
		/// </summary>
		public NormCategory NormCategory
		{
			get{return this.normCategory;}
			set
			{
				this.normCategory=value;
				this.SetUpperNormDataLimit();
				this.SetLowerNormDataLimit();
			}
		}
        /// <summary>
        /// Setting a type configures axes, labels, markers and zoom for that view. Setting it again
        /// adds markers and event subscriptions again.
        /// </summary>
        public TEChartType ChartType
		{
			get
			{
				return this.chartType;
			}

			set
			{
				this.chartType=value;
				
				switch (chartType)
				{

					case TEChartType.ProbeFFT:
                      	CoordinateSystem.XAxis.ClearGridLines();
                      	CoordinateSystem.XAxis.ClearLabels();
                      	CoordinateSystem.XAxis.Min=0;
                      	CoordinateSystem.XAxis.Max=6;
                      	CoordinateSystem.XAxis.SetAutoGrid(0, 6, 6, LineStyle.Continuous);
                      	CoordinateSystem.XAxis.SetUnits(Resources.Str_kHz,1.0);
                      	CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

						CoordinateSystem.XAxis.AddLabels(6);
						
						CoordinateSystem.XAxis.Logarithmic=false;


						CoordinateSystem.YAxis.Min=10;
						CoordinateSystem.YAxis.Max=60;
						
						CoordinateSystem.YAxis.SetAutoGrid(10,60,5,LineStyle.Continuous);
						CoordinateSystem.YAxis.SetUnits(" "+Resources.Str_DB + " "+ Resources.Str_SPL,1.0);
						CoordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
						CoordinateSystem.YAxis.AddLabels(5);
						
		
						// The probe-fit text is created here, so SetProbeFitResult and
						// UpdateProbeFFT need this view.
						this.probeFitMarker=this.NewTextMarker(false, false, ContentAlignment.TopRight);
						this.probeFitMarker.CoordinateSystem=CoordinateSystem;
						this.probeFitMarker.FillColor=Color.White;
						this.probeFitMarker.TextBoxStyle=TextBoxStyle.Frame;

						this.AddMarker(this.probeFitMarker);
						
						// Enabled after the axes are set, so the captured full range is 0 to 6 kHz
						// by 10 to 60 dB.
						this.ZoomAble=true;
						maxZoomLevels=5;
						zoomLevel=3;
						zoomFactor=5;

						break;

					case TEChartType.ProbeClick:

						CoordinateSystem.XAxis.Logarithmic=false;
						CoordinateSystem.XAxis.Min=0;
						CoordinateSystem.XAxis.Max=7;
						CoordinateSystem.XAxis.SetAutoGrid(0,7,7,LineStyle.Continuous);
						CoordinateSystem.XAxis.AddCustomLabel(0.0,"0");
						CoordinateSystem.XAxis.AddCustomLabel(2.0,"2");
						CoordinateSystem.XAxis.AddCustomLabel(4.0,"4");
						CoordinateSystem.XAxis.AddCustomLabel(6.0,"6");

						CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
                      	CoordinateSystem.XAxis.SetUnits(Resources.Str_ms,1.0);
                      	
						
                      	// The Y range is ±0.1 Pa. This case sets zoom levels but does not assign
                      	// ZoomAble, so no wheel handler is hooked here.
                      	CoordinateSystem.YAxis.Min=-0.1;
                      	CoordinateSystem.YAxis.Max=0.1;

                       CoordinateSystem.YAxis.SetAutoGrid(CoordinateSystem.YAxis.Min,CoordinateSystem.YAxis.Max,4, LineStyle.Continuous);
                       CoordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
                       CoordinateSystem.YAxis.SetUnits(" " + Resources.Str_PA ,1.0);
					   CoordinateSystem.YAxis.LabelFormat="0.0";

						CoordinateSystem.YAxis.AddLabels(2);
						
						this.ShowVertical=true;
						this.VerticalLine=3;

						maxZoomLevels=200;
						zoomLevel=90;

						zoomFactor=0.01;

						// The stimulus text is created here for SetProbeClickRunningData and
						// UpdateZoomProbeClick.
						this.actualStimulusMarker=this.NewTextMarker(false, false, ContentAlignment.TopRight);
                       	this.actualStimulusMarker.CoordinateSystem=CoordinateSystem;
						this.actualStimulusMarker.ShadowSize=0;
						
						
						break;
					
					case TEChartType.EchoClick:

						CoordinateSystem.XAxis.Logarithmic=false;
						CoordinateSystem.XAxis.Min=0;
						CoordinateSystem.XAxis.Max=23;
						CoordinateSystem.XAxis.SetAutoGrid(0,22,11,LineStyle.Continuous);

						CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
                      	CoordinateSystem.XAxis.SetUnits(Resources.Str_ms,1.0);
                      	
                      	CoordinateSystem.XAxis.AddCustomLabel(2.0, "2");
                      	CoordinateSystem.XAxis.AddCustomLabel(4.0, "4");
                      	CoordinateSystem.XAxis.AddCustomLabel(6.0, "6");
                      	CoordinateSystem.XAxis.AddCustomLabel(8.0, "8");
                      	CoordinateSystem.XAxis.AddCustomLabel(10.0, "10");
                      	CoordinateSystem.XAxis.AddCustomLabel(12.0, "12");
                      	CoordinateSystem.XAxis.AddCustomLabel(14.0, "14");
                      	CoordinateSystem.XAxis.AddCustomLabel(16.0, "16");
                      	CoordinateSystem.XAxis.AddCustomLabel(18.0, "18");
                      	CoordinateSystem.XAxis.AddCustomLabel(20.0, "20");
                      	CoordinateSystem.XAxis.AddCustomLabel(22.0, "22");
						
                      	CoordinateSystem.YAxis.Min=-0.1;
                      	CoordinateSystem.YAxis.Max=0.1;
                      	
                      	CoordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
                      	CoordinateSystem.YAxis.SetUnits(" " + Resources.Str_mPa,1.0);
					    CoordinateSystem.YAxis.LabelFormat="0.0";
					
                      	CoordinateSystem.YAxis.AddLabels(2);

						// Gray curtains shade both sides outside the response window, and the
						// highlight from 4 to 12 marks the reproducibility window.
						this.GrayLeftSide=true;
						this.GrayRightSide=true;
						
					   this.XAxisHighlightMax=12;
					   this.XAxisHighlightMin=4;


						// All four markers are created even for printing, so the methods that use
						// them have objects to work with.
						this.highResponseMarker=this.NewPointMarker(true, false, ContentAlignment.TopCenter);
                      	this.highResponseMarker.CoordinateSystem=CoordinateSystem;						
						this.lowResponseMarker=this.NewPointMarker(true, false, ContentAlignment.TopCenter);
                      	this.lowResponseMarker.CoordinateSystem=CoordinateSystem;
						
						this.highReproducabilityMarker=this.NewPointMarker(true, false, ContentAlignment.BottomCenter);
                      	this.highReproducabilityMarker.CoordinateSystem=CoordinateSystem;
						this.highReproducabilityMarker.XPositionMoveable=true;
						this.lowReproducabilityMarker=this.NewPointMarker(true, false, ContentAlignment.BottomCenter);
                      	this.lowReproducabilityMarker.CoordinateSystem=CoordinateSystem;
						this.lowReproducabilityMarker.XPositionMoveable=true;
						
						this.highResponseMarker.PointType=PointType.FilledSquare;
						this.highResponseMarker.PointSize=10;
						this.highResponseMarker.Color=System.Drawing.Color.Black;

						this.lowResponseMarker.PointType=PointType.FilledSquare;
						this.lowResponseMarker.PointSize=10;
						this.lowResponseMarker.Color=System.Drawing.Color.Black;
						
						this.highReproducabilityMarker.PointType=PointType.FilledTriangleUp;
						this.highReproducabilityMarker.PointSize=10;
						this.highReproducabilityMarker.Color=System.Drawing.Color.Black;
						this.highReproducabilityMarker.Hidden=false;
						
						this.lowReproducabilityMarker.PointType=PointType.FilledTriangleUp;
						this.lowReproducabilityMarker.PointSize=10;
						this.lowReproducabilityMarker.Color=System.Drawing.Color.Black;
						this.lowReproducabilityMarker.Hidden=false;
						
						// Markers are only added to the chart when not printing, so they are not
						// drawn on printed output.
						if (!this.IsPrint)
						{
							this.AddMarker(this.highResponseMarker);
							this.AddMarker(this.lowResponseMarker);
							this.AddMarker(this.highReproducabilityMarker);
						    this.AddMarker(this.lowReproducabilityMarker);
						}

						// The starting positions 3, 4, 12 and 18 already satisfy the marker order
						// the drag handlers enforce.
						highResponseMarker.Position=new XYPoint(18,CoordinateSystem.YAxis.Max);
						lowResponseMarker.Position=new XYPoint(3,CoordinateSystem.YAxis.Max);
						highReproducabilityMarker.Position=new XYPoint(12,CoordinateSystem.YAxis.Min);
						lowReproducabilityMarker.Position=new XYPoint(4,CoordinateSystem.YAxis.Min);
						
						// Enter and leave track isSelected; MouseUp settles drags.
						this.MouseEnter += new EventHandler(TEChart_MouseEnter);
						this.MouseLeave += new EventHandler(TEChart_MouseLeave);
						this.MouseUp += new MouseEventHandler(TEChart_MouseUp);
						
						highResponseMarker.MarkerMoved+=new MarkerMovedDelegate(highResponseMarker_MarkerMoved);
						lowResponseMarker.MarkerMoved+=new MarkerMovedDelegate(lowResponseMarker_MarkerMoved);
						highReproducabilityMarker.MarkerMoved+=new MarkerMovedDelegate(highReproducabilityMarker_MarkerMoved);
						lowReproducabilityMarker.MarkerMoved+=new MarkerMovedDelegate(lowReproducabilityMarker_MarkerMoved);
						
						// This captures the Y range of ±0.1 as the full range; levels run from 1
						// to 50 and start at 12.
						this.ZoomAble=true;
						maxZoomLevels=50;
						zoomLevel=12;
						
						zoomFactor=0.1;
						break;

					case TEChartType.EchoFFT:

						this.ShowTitlePicture = true;
						
						// The range is set before ZoomAble reads it back from the axis, so zoom
						// clamps to 0.25 to 8 kHz and −20 to 40 dB.
						chartMinimumX=0.25;
						chartMaximumX=8;
						
						CoordinateSystem.XAxis.Min=chartMinimumX;
						CoordinateSystem.XAxis.Max=chartMaximumX;
						CoordinateSystem.XAxis.Logarithmic=true;
						CoordinateSystem.XAxis.AddGridLines(LineStyle.Continuous,0.5,1,2,3,4,5,6,7,8);

						CoordinateSystem.XAxis.AddCustomLabel(0.5, "0.5");
						CoordinateSystem.XAxis.AddCustomLabel(1.0, "1");
						CoordinateSystem.XAxis.AddCustomLabel(2.0, "2");
						CoordinateSystem.XAxis.AddCustomLabel(3.0, "3");
						CoordinateSystem.XAxis.AddCustomLabel(4.0, "4");
						CoordinateSystem.XAxis.AddCustomLabel(5.0, "5");
						CoordinateSystem.XAxis.AddCustomLabel(6.0, "6");
						CoordinateSystem.XAxis.AddCustomLabel(7.0, "7");
						CoordinateSystem.XAxis.AddCustomLabel(8.0, "8");
						CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
                      	CoordinateSystem.XAxis.SetUnits(Resources.Str_kHz,1.0);
                      	
                      	CoordinateSystem.YAxis.Min=-20;
                      	CoordinateSystem.YAxis.Max=40;
                      	
                      	CoordinateSystem.YAxis.SetAutoGrid(-50,50,10,LineStyle.Continuous);
                      	CoordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
                      	CoordinateSystem.YAxis.SetUnits(" "+Resources.Str_DB + " "+ Resources.Str_SPL,1.0);
					
                      	CoordinateSystem.YAxis.AddCustomLabel(-20, "-20");
                      	CoordinateSystem.YAxis.AddCustomLabel(-10, "-10");
                      	CoordinateSystem.YAxis.AddCustomLabel(0, "0");
                      	CoordinateSystem.YAxis.AddCustomLabel(10, "10");
                      	CoordinateSystem.YAxis.AddCustomLabel(20, "20");
                      	CoordinateSystem.YAxis.AddCustomLabel(30, "30");
                      	CoordinateSystem.YAxis.AddCustomLabel(40, "40");
                      	
                      	// This view starts fully zoomed out, at level 1 of 100.
                      	this.ZoomAble=true;
						maxZoomLevels=100;
						zoomLevel=1;
						
						zoomFactor=1;
						
						this.UpdateLayout();

						break;

					default:
						break;
				}
			}
            
		}




		/// <summary>
		/// Created by InitNormData; the norm-limit builders assign their sorted points to these
		/// curves.
		/// </summary>
		private LineCurve upperNormDataCurve;
		private LineCurve lowerNormDataCurve;
        /// <summary>
        /// True only inside SetResponseWindowParams; it mutes all four marker handlers.
        /// </summary>
        private bool markerValuesAreChanging = false;
		
		
		/// <summary>
		/// Creates and registers the two norm curves on the chart's coordinate system. Call it
		/// before any norm data, category or limit is set for EchoFFT.
		/// </summary>
		public void InitNormData()
		{

            this.upperNormDataCurve = this.NewCurve<LineCurve>();
            this.upperNormDataCurve.CoordinateSystem = this.CoordinateSystem;
            this.AddCurve(this.upperNormDataCurve);
						
            this.lowerNormDataCurve = this.NewCurve<LineCurve>();
            this.lowerNormDataCurve.CoordinateSystem = this.CoordinateSystem;
            this.AddCurve(this.lowerNormDataCurve);

		}


		#endregion
	}
}
