/*
 * Draws a per-band bar chart of echo signal and noise for one ear, hosting one TEBar child control
 * per configured band on top of a coordinate system it paints itself. Setting TestSettings clears
 * the bars and fixes the frequency axis. UpdateTest then recalculates the bands, derives bar
 * positions from band frequencies, creates the bars, feeds them signal and noise, and lays them
 * out. Band index i ties together Controls[i], startPoints[i], widths[i], bandResults[i] and
 * ts.TestLineData[i], so csRect and the position lists must be rebuilt before bars are created or
 * painted. Paint and Render4Print then draw axes, background, status image, checkmarks and, in
 * advanced view, norm curves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

using ZenveNo.GeneralHardware.TEOAE;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TECommonTestUI.Properties;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.TECommonTestUI {
	/// <summary>
	/// Bar graph view of the echo spectrum per band.
	/// </summary>
	public class EchoFFTBarView:
		UserControl {
		/// <summary>
		/// Margins between the control edges and csRect. CalculateRect subtracts them from Width
		/// and Height, and shifts the top edge by graphOffset.
		/// </summary>
		private const int MarginButtom = 23;
		private const int MarginTop = 80;
		private const int MarginLeft = 32; // on the left for labels
		private const int MarginRight = 33; // on the right for labels
		private const int NLabels = 7; // # labels in y axis

		/// <summary>
		/// Amount of pixels from the application top to draw the
		/// X axe in case the test is
		/// non pass refer.
		/// </summary>

		private int graphOffset;
		/// <summary>
		/// Plot area in client coordinates. It is recomputed by CalculateRect on each paint and
		/// resize, and read by bar layout, grid, labels and every frequency/value-to-pixel mapping.
		/// </summary>
		private Rectangle csRect;
		private Color bgColor;
		/// <summary>
		/// Selects which ear's data is read from the test, and which ear icon and colors are used.
		/// The default is Left until EarSide is assigned.
		/// </summary>
		private EarSide earside = EarSide.Left;
		private string title = "TITLE";

		private readonly Font titleFont;
		private readonly Font labelFont;

		private readonly Pen gridPen;
		private readonly Pen normDataPen;
		private readonly Pen minTEPen;

		private bool isLogarithmic;
		/// <summary>
		/// Parallel with widths and indexed by band: the left/top pixel of each bar. Both lists are
		/// filled only by UpdateBarWidthAndPosition.
		/// </summary>
		private readonly List<Point> startPoints = new List<Point>();
		private readonly List<int> widths = new List<int>();
		private bool render4Print;
		private bool isHistoric;
		/// <summary>
		/// Per-band result, indexed like Controls. SetTest and CreateTEBars rebuild it, and the
		/// value setters overwrite entries in place, so its count must match the band count.
		/// </summary>
		private List<ScreenerStatus> bandResults = new List<ScreenerStatus>();
		private bool overlay;
		private TETest overlayTest;
		private TETest currentTest;
		/// <summary>
		/// CreateTEBars sets this to true and SetTest sets it to false. The resize handler
		/// recreates bars only while it is false.
		/// </summary>
		private bool datashown = false;
		/// <summary>
		/// True only while Clear runs. DrawCheckmarks reads it to paint blank boxes with no check
		/// image.
		/// </summary>
		private bool clear;
		/// <summary>
		/// Visible value range. ZoomIn and ZoomOut keep the span at 60, offset from YMinStart by 10
		/// per zoom step.
		/// </summary>
		private int yMin = TEConstants.MinTEGraphLevel;
		private int yMax = TEConstants.MinTEGraphLevel + 60;
		private int YMinStart = TEConstants.MinTEGraphLevel;
		private readonly TestInfo testInfo = new TestInfo();
		private delegate void OnRunningDataDelegate(RunningData rData);
		private delegate void OnUpdateRunningTest(TETest teTest, TestStatus status, bool ishistoric);
		private int startFreq;
		private int stopFreq;
		/// <summary>
		/// Tick frequencies for the advanced view's grid lines and x labels, chosen by SetXAxis.
		/// </summary>
		private int[] xAxisAdvanced;
		/// <summary>
		/// Band of the bar under the mouse, or -1 for none. onRunningData updates the info popup
		/// only while this is set.
		/// </summary>
		private int barIndex = -1;
		/// <summary>
		/// Serializes SetTest's band recalculation and the rebuild of bandResults.
		/// </summary>
		private readonly object lockObject = new object();

		/// <summary>
		/// Norm Data
		/// </summary>
		private ITENormDataCollection normData;

		/// <summary>
		/// Percentile choices for the norm curves. Off suppresses that curve in
		/// CalculateNormDataCurvePoints.
		/// </summary>
		private NormDataSettings lowerNormDataLimit;
		private NormDataSettings upperNormDataLimit;
		private NormCategory normCategory;
		private List<Point> upperNormDataCurvePoints;
		private List<Point> lowerNormDataCurvePoints;
		/// <summary>
		/// DrawNormData draws nothing unless this is true.
		/// </summary>
		private bool hasNormDataLicense;

		private ScreenerStatus screenerStatus;
		/// <summary>
		/// Ranges from -2 to 2; ZoomIn and ZoomOut clamp it.
		/// </summary>
		private int zoomLevel;
		private TestSettings ts;
		private EchoViewType curveview = EchoViewType.Advanced;
		private TestStatus currentTestStatus;
		/// <summary>
		/// Pixels per Hz on a linear axis, or per decade on a logarithmic one.
		/// prepareGetPosFromFrequency must set it from the current csRect before
		/// getPosFromFrequency is used.
		/// </summary>
		double slope;
		private IContainer components;

		/// <summary>
		/// Enables user painting with double buffering and a transparent background, so the control
		/// fully paints its own axes behind the child bars.
		/// </summary>
		public EchoFFTBarView() {
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			base.BackColor = Color.Transparent;

			gridPen = new Pen(Color.LightGray);
			gridPen.DashStyle = DashStyle.Solid;
			gridPen.Width = 1f;

			normDataPen = new Pen(Color.DarkGray);
			normDataPen.DashStyle = DashStyle.Solid;
			normDataPen.Width = 2f;

			minTEPen = new Pen(Color.FromArgb(120, 120, 120));
			minTEPen.DashStyle = DashStyle.Dash;
			minTEPen.Width = 1.5f;

			// This runs before any settings exist. It does not fail only because curveview starts
			// as Advanced, so SetXAxis returns before it reads ts.TestLineData.
			SetXAxis(false);

			titleFont = new Font("Tahoma", 14f, FontStyle.Regular, GraphicsUnit.Point, 0);
			labelFont = new Font("Microsoft Sans Serif", 9.4f, FontStyle.Regular, GraphicsUnit.Point, 0);

			InitializeComponent();
			MouseEnter += EchoFFTBarView_MouseEnter;
		}

		/// <summary>
		/// This and the other norm setters only store the value and invalidate. The curve points
		/// are rebuilt from them on the next paint.
		/// </summary>
		public NormCategory NormCategory {
			get {
				return normCategory;
			}
			set {
				normCategory = value;
				RefreshWindow();
			}
		}

		public NormDataSettings UpperNormDataLimit {
			get {
				return upperNormDataLimit;
			}
			set {
				upperNormDataLimit = value;
				RefreshWindow();
			}
		}

		public NormDataSettings LowerNormDataLimit {
			get {
				return lowerNormDataLimit;
			}
			set {
				lowerNormDataLimit = value;
				RefreshWindow();
			}
		}

		public bool HasNormDataLicense {
			get {
				return hasNormDataLicense;
			}
			set {
				hasNormDataLicense = value;
				RefreshWindow();
			}
		}

		/// <summary>
		/// Null settings or settings without bands are ignored, leaving the previous settings in
		/// place. Otherwise the view resets its result and bars and rebuilds the x axis. Bars are
		/// not recreated here; that happens in UpdateTest or on resize.
		/// </summary>
		public TestSettings TestSettings {
			set {
				if (value == null || value.TestLineData.Count == 0)
					return;

				ts = value;
				screenerStatus = ScreenerStatus.Unknown;

				// With pass/refer disabled no status image is shown, so the plot moves up. With
				// MarginTop 80, csRect.Y is 45 instead of 65, and the height grows by the same
				// amount.
				if (!ts.PassReferEnable) {
					graphOffset = 35;
				} else {
					graphOffset = 15;
				}

				Clear();

				// Controls were just cleared, so this only records the view type for bars created
				// later.
				ViewType = ts.EchoViewType;

				var logarithmic = true;

				if (ts.OctavBandView) {
					logarithmic = true;
				}
				// The axis is set up logarithmic here. In Basic view SetXAxis derives its range
				// from ts.TestLineData, which is why ts is assigned first.
				SetXAxis(logarithmic);
			}
		}

		/// <summary>
		/// The order matters. SetTest recalculates bands, positions must exist before CreateTEBars
		/// (which returns early on an empty startPoints), values need the new bars, and UpdateUI
		/// sizes them. The overlay is reapplied last because the freshly created bars carry none.
		/// </summary>
		public void UpdateTest(TETest teTest, TestStatus status, bool ishistoric) {
			isHistoric = ishistoric;
			currentTest = teTest;
			currentTestStatus = status;
			SetTest(teTest, status, true);
			UpdateBarWidthAndPosition();
			CreateTEBars();
			SetSignalNoiseForBars();
			UpdateUI();
			if (overlayTest != null) {
				UpdateOverlay(overlayTest);
			}
		}

		/// <summary>
		/// The overlay test is stored even when the method returns early, so a later UpdateUI or
		/// UpdateTest can apply it. An overlay equal to the current test is not drawn. A null
		/// overlay switches the overlay flag off on every bar.
		/// </summary>
		public void UpdateOverlay(TETest overlaytest) {
			overlayTest = overlaytest;
			if (Controls.Count == 0 || ts == null || ts.TestLineData == null || ts.TestLineData.Count == 0 || currentTest == null) {
				return;
			}
			overlay = false;
			if (overlaytest != null && overlayTest != null && overlayTest.IsEqual(currentTest)) {
				return;
			}
			SuspendLayout();
			if (overlayTest != null) {
				// The overlay is recalculated with the current test's settings, so its bands line
				// up with the bars. Its line results then replace the entries in bandResults.
				overlaytest.RecalculateBands(currentTest.Settings, earside);
				var i = 0;
				foreach (TestLineSetting curve in ts.TestLineData) {
					double noise = overlaytest.GetNoise(i, earside);
					double signal = overlaytest.GetSignal(i, earside);
					bandResults[i] = overlaytest.GetLineResult(i, earside);
					var t = (TEBar) Controls[i++];
					t.Overlay = true;
					t.AddOverlay(signal, noise);
					overlay = true;
				}
			} else {
				foreach (Control c in Controls) {
					if (typeof(TEBar) == c.GetType()) {
						var t = (TEBar) c;
						t.Overlay = false;
					}
				}
			}
			ResumeLayout();
			Invalidate();
		}

		/// <summary>
		/// Called for live updates, possibly from a worker thread, so it re-posts itself to the UI
		/// thread. Unlike UpdateTest it keeps the existing bars and only refreshes their values,
		/// then paints at once with Refresh.
		/// </summary>
		public void UpdateRunningTest(TETest teTest, TestStatus status, bool ishistoric) {
			if (InvokeRequired) {
				BeginInvoke(new OnUpdateRunningTest(UpdateRunningTest), new object[] {teTest, status, ishistoric});
				return;
			}
			isHistoric = ishistoric;
			currentTest = teTest;
			currentTestStatus = status;
			SetTest(teTest, status, true);
			SetSignalNoiseForBars();
			Refresh();
		}

		/// <summary>
		/// Bands are recalculated when the computed line count differs from the configured band
		/// count, for historic tests, or on request. bandResults is then reset to one Unknown entry
		/// per computed line. The overall screener result is taken only once the test is no longer
		/// running, so a live test keeps its previous status.
		/// </summary>
		public void SetTest(TETest test, TestStatus status, bool recalculate) {
			lock (lockObject) {
				if (ts == null || ts.TestLineData == null)
					return;

				datashown = false;
				currentTest = test;
				currentTestStatus = status;
				if (test.GetCalcLinesCount(earside) != ts.TestLineData.Count || isHistoric || recalculate) {
					test.RecalculateBands(ts, earside);
					bandResults = new List<ScreenerStatus>(ts.TestLineData.Count);
					for (var i = 0; i < test.GetCalcLinesCount(earside); i++) {
						bandResults.Add(ScreenerStatus.Unknown);
					}
				}
			} //lock

			if (status != TestStatus.Running) {
				screenerStatus = test.GetScreenerResult(earside);
			}
		}

		/// <summary>
		/// Only stores the tests and the overlay flag. Nothing is recalculated or repainted until a
		/// later update or paint.
		/// </summary>
		public void SetTestClean(TETest teTest, TETest overlaytest) {
			currentTest = teTest;
			overlayTest = overlaytest;
			overlay = overlaytest != null;
		}

		/// <summary>
		/// Assumes Controls[i] is the TEBar for band i and that bandResults already holds one entry
		/// per band, as CreateTEBars or SetTest leave it.
		/// </summary>
		private void SetSignalNoiseForBars() {
			if (Controls.Count == 0 || ts == null || ts.TestLineData == null || ts.TestLineData.Count == 0 || currentTest == null) {
				return;
			}
			var i = 0;
			SuspendLayout();
			currentTest.RecalculateBands(ts, earside);
			foreach (TestLineSetting curve in ts.TestLineData) {
				double noise = currentTest.GetNoise(i, earside);
				double signal = currentTest.GetSignal(i, earside);
				bandResults[i] = currentTest.GetLineResult(i, earside);
				var t = (TEBar) Controls[i++];
				t.SetValues(signal, noise);
			}
			ResumeLayout();
		}

		/// <summary>
		/// Right selects red and Left selects blue as the title and background tint. Any other
		/// value keeps the previous color. Existing bars keep their own Earside.
		/// </summary>
		public EarSide EarSide {
			get {
				return (earside);
			}
			set {
				earside = value;
				if (earside == EarSide.Right)
					bgColor = Colors.Red;

				if (earside == EarSide.Left) {
					bgColor = Colors.Blue;
				}
			}
		}

		public ScreenerStatus ScreenerStatus {
			get {
				return (screenerStatus);
			}
			set {
				screenerStatus = value;
			}
		}

		public string Title {
			get {
				return (title);
			}
			set {
				title = value;
			}
		}

		/// <summary>
		/// Switches existing bars between simple and advanced drawing. Bars created later get the
		/// mode from UpdateUI.
		/// </summary>
		public EchoViewType ViewType {
			get {
				return (curveview);
			}
			set {
				foreach (Control c in Controls) {
					if (typeof(TEBar) == c.GetType()) {
						var t = (TEBar) c;
						if (value == EchoViewType.Basic) {
							t.SimpleView = true;
						} else if (value == EchoViewType.Advanced) {
							t.SimpleView = false;
						}
					}
				}

				curveview = value;

				if (Controls.Count > 100000)
				{
					Zoom();
				}
			}
		}

		/// <summary>
		/// Called when the mouse wheel has been rotated forwards
		/// Zoom control into TE BARS in/out
		/// </summary>

		public virtual void ZoomIn(Point mousePosition) {
			// Example: from level 0, one step gives yMin = YMinStart + 10 and yMax = YMinStart +
			// 70. Two steps is the limit.
			if (zoomLevel >= 2)
				return;

			zoomLevel++;
			yMin = 10*zoomLevel + YMinStart;
			yMax = 10*zoomLevel + YMinStart + 60;
			Zoom();
		}

		/// <summary>
		/// Called when the mouse wheel has been rotated backwards
		/// Zoom control into TE BARS in/out
		/// </summary>

		public virtual void ZoomOut(Point mousePosition) {
			// Example: from level 0, one step gives yMin = YMinStart - 10 and yMax = YMinStart +
			// 50. Two steps is the limit.
			if (zoomLevel <= -2)
				return;

			zoomLevel--;
			yMin = 10*zoomLevel + YMinStart;
			yMax = 10*zoomLevel + YMinStart + 60;
			Zoom();
		}

		/// <summary>
		/// Re-applies the new yMin as each bar's Offset, then repaints the axes and labels.
		/// </summary>
		public void Zoom() {
			UpdateUI();
			RefreshWindow();
		}

		/// <summary>
		/// Bars are removed and disposed from the last index down, so removal does not shift the
		/// indices still to be visited. During print rendering the overlay test is kept so
		/// Render4Print can draw it.
		/// </summary>
		public void Clear() {
			clear = true;
			screenerStatus = ScreenerStatus.Unknown;
			for (int i = Controls.Count - 1; i >= 0; i--) {
				var bar = (TEBar) Controls[i];
				Controls.Remove(bar);
				bar.Dispose();
			}
			Controls.Clear();
			Invalidate();
			if (!render4Print)
				overlayTest = null;
			clear = false;
		}

		/// <summary>
		/// Updates the UI value
		/// </summary>
		public void UpdateUI() {
			if (ts == null) {
				return;
			}

			if (Controls.Count > 0) {
				for (var i = 0; i < ts.TestLineData.Count; i++) {
					Control c = Controls[i];
					var t = (TEBar) c;
					t.Overlay = overlay;
					t.Offset = yMin;
					if (curveview == EchoViewType.Advanced) {
						t.SimpleView = false;
					} else {
						t.SimpleView = true;
					}
					c.Location = startPoints[i];
					c.Size = new Size(widths[i], csRect.Height);
				}
			}
			if (overlay) {
				UpdateOverlay(overlayTest);
			}
		}

		/// <summary>
		/// Refresh the window
		/// </summary>

		public void RefreshWindow() {
			Invalidate();
		}

		/// <summary>
		/// Ends the Test
		/// </summary>
		/// <param name="side">Side of the Test</param>
		/// <param name="status">Status of the Test</param>
		public void EndTest(EarSide side, TestStatus status) {
			if (earside != side)
				return;

			// The test has ended: while the manager still runs (a next test may follow), this
			// test is no longer in progress.
			if (status == TestStatus.Running)
				status = TestStatus.Stopped;
			currentTestStatus = status;
			// Reads currentTest without a null check, so a test must have been set first.
			screenerStatus = currentTest.Evaluate(earside, status, false);
			RefreshWindow();
		}

		/// <summary>
		/// Does nothing without computed positions, which keeps Controls and startPoints
		/// index-aligned. Each bar's Tag holds its band index for the mouse handlers. A right grid
		/// edge is drawn only when more than 5 px separate the bar from the next bar, or from the
		/// control edge for the last bar. Every band starts as Incomplete in bandResults.
		/// </summary>
		public void CreateTEBars() {
			Controls.Clear();
			bandResults.Clear();
			if (startPoints.Count == 0)
				return;

			var i = 0;

			if (ts == null) {
				return;
			}
			for (var j = i; j < ts.TestLineData.Count; j++) {
				var bar = new TEBar(j);
				bar.Earside = earside;
				// The bar's scale is the visible span, 60 at any zoom level. The zoom shift
				// reaches the bar through Offset in UpdateUI.
				bar.Maximum = yMax - yMin;
				bar.Location = startPoints[j];
				bar.MouseEnter += p_MouseEnter;
				bar.MouseLeave += p_MouseLeave;
				bar.MouseMove += p_MouseMove;
				bar.Tag = j;
				bar.ShowBarLabel = ts.ShowSnrLabels;
				bar.ShowProgressBehindNoise = ts.OAEVisibleBehindNoise;
				bar.SNRatio = ts.TestLineData[j].MinSNR;
				bar.GridInterval = 10;
				bar.GridPen = gridPen;
				bar.MinTEPen = minTEPen;
				bar.MinTEValue = ts.MinOAE;
				if (j == 0)
					bar.DrawLeftGrid = false;

				if (j < ts.TestLineData.Count - 1) {
					Point p = startPoints[j + 1];
					if (p.X - startPoints[j].X - widths[j] > 5) {
						bar.DrawRightGrid = true;
					}
				}

				if (j == ts.TestLineData.Count - 1) {
					if (Width - startPoints[j].X - widths[j] > 5) {
						bar.DrawRightGrid = true;
					}
				}

				Controls.Add(bar);
				bandResults.Add(ScreenerStatus.Incomplete);
			}
			datashown = true;
		}

		/// <summary>
		/// Example on the logarithmic axis with csRect.Width 600, from 250 to 8000: log10(32) ≈
		/// 1.505, so slope ≈ 398.7 px per decade.
		/// </summary>
		private void prepareGetPosFromFrequency() {
			if (isLogarithmic) {
				slope = (double) csRect.Width/(Math.Log10(stopFreq) - Math.Log10(startFreq));
			} else {
				slope = (float) csRect.Width/(float) (stopFreq - startFreq);
			}
		}

		/// <summary>
		/// Continuing the example: 1000 Hz maps to 398.7 × log10(4) ≈ 240, plus csRect.Left 32,
		/// giving pixel 272.
		/// </summary>
		private int getPosFromFrequency(int f) {
			double px;
			if (isLogarithmic) {
				px = (slope)*(Math.Log10(f) - Math.Log10(startFreq)) + csRect.Left;
			} else {
				px = (slope)*(f - startFreq) + csRect.Left;
			}
			return (int) px;
		}

		/// <summary>
		/// The lists are cleared before the rectangle check. An unusable size therefore leaves them
		/// empty, and CreateTEBars and the label drawing skip their work.
		/// </summary>
		private void UpdateBarWidthAndPosition() {
			if (ts == null || ts.TestLineData == null) {
				return;
			}
			startPoints.Clear();
			widths.Clear();

			if (!CalculateRect()) {
				return;
			}
			prepareGetPosFromFrequency();
			foreach (TestLineSetting curve in ts.TestLineData) {
				var p = new Point(getPosFromFrequency(curve.StartFrequency), csRect.Top);
				// Width is the pixel distance between the band's end and start frequency, so
				// adjacent bands sharing an edge touch.
				int w = getPosFromFrequency(curve.EndFrequency) - p.X;
				widths.Add(w);
				startPoints.Add(p);
			}
		}

		/// <summary>
		/// Sets the XAsix - Freqnecy Ranges
		/// </summary>
		/// <param name="logarithmic">If True it creates Logarithmic.</param>
		private void SetXAxis(bool logarithmic) {
			// The advanced view uses fixed ticks up to 8000: from 250 on a logarithmic axis, or
			// from 0 on a linear one. The basic view instead spans the lowest band start to the
			// highest band end, padded by 5% of the logarithmic span on each side.
			isLogarithmic = logarithmic;

			if (curveview != EchoViewType.Basic) {
				// advanced view
				if (isLogarithmic) {
					xAxisAdvanced = new[] {500, 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000};
					startFreq = 250;
				} else {
					xAxisAdvanced = new[] {1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000};
					startFreq = 0;
				}
				stopFreq = 8000;
				return;
			}

			// simple view
			int start = -1;
			int end = -1;
			foreach (TestLineSetting curve in ts.TestLineData) {
				if (curve.StartFrequency < start || start == -1) {
					start = curve.StartFrequency;
				}
				if (curve.EndFrequency > end || end == -1) {
					end = curve.EndFrequency;
				}
			}

			double d = Math.Log(end) - Math.Log(start);
			// Example: bands from 1000 to 4000 give d = ln 4 ≈ 1.386. The padding is then about
			// 0.069, so startFreq ≈ 933 and stopFreq ≈ 4287.
			startFreq = (int) Math.Exp(Math.Log(start) - d*0.05);
			stopFreq = (int) Math.Exp(Math.Log(end) + d*0.05);
		}

		/// <summary>
		/// Wheel turns are ignored unless the cursor is inside the control. A positive delta zooms
		/// in, and anything else zooms out.
		/// </summary>
		private void EchoFFTBar_MouseWheel(object sender, MouseEventArgs e) {
			if (!ClientRectangle.Contains(PointToClient(MousePosition))) {
				return;
			}
			Point mousePosition = PointToClient(MousePosition);
			if (e.Delta > 0) {
				ZoomIn(mousePosition);
			} else {
				ZoomOut(mousePosition);
			}
		}

		private void EchoFFTBarView_MouseEnter(object sender, EventArgs e) {
		}

		/// <summary>
		/// Positions the info popup in screen coordinates, 10 px right of and below the cursor.
		/// Near the control's bottom edge it is lifted so it stays above that edge. The event
		/// arguments are not read, which lets p_MouseEnter call this with null.
		/// </summary>
		private void p_MouseMove(object sender, MouseEventArgs e) {
			Point p = MousePosition;
			Point p2 = PointToScreen(new Point(p.X, ClientRectangle.Bottom));
			if (p.Y + testInfo.Height - 30 > p2.Y) {
				p = new Point(p.X + 10, p2.Y - testInfo.Hight + 10);
			} else {
				p.Offset(10, 10);
			}
			testInfo.Location = p;
		}

		private void p_MouseLeave(object sender, EventArgs e) {
			testInfo.Hide();
			barIndex = -1;
		}

		/// <summary>
		/// The info popup is shown only in the advanced view, without an overlay, and with a
		/// current test. It shows the hovered band's frequency range and center, the ear's running
		/// counts and time, the bar's values and the fail reason.
		/// </summary>
		private void p_MouseEnter(object sender, EventArgs e) {
			if (ts == null || ts.TestLineData.Count == 0) {
				return;
			}

			if (curveview == EchoViewType.Basic || currentTest == null)
				return;

			var t = (TEBar) sender;
			barIndex = (int) t.Tag;
			var center = (int) TEConstants.GetCenter(ts.TestLineData[barIndex].StartFrequency, ts.TestLineData[barIndex].EndFrequency);
			RunningData rd = currentTest.LeftRunningData;
			if (earside == EarSide.Right) {
				rd = currentTest.RightRunningData;
			}

			if (ts.EchoViewType == EchoViewType.Advanced && !overlay) {
				testInfo.SetSettings(ts.TestLineData[barIndex].StartFrequency, ts.TestLineData[barIndex].EndFrequency, center);
				testInfo.SetValues(rd.accepted, rd.rejected, t.TeValue, t.NoiseValue, (int) rd.time, currentTest.GetFailReason(earside, currentTestStatus));
				p_MouseMove(sender, null);
				testInfo.Show();
			}
			Focus();
		}

		/// <summary>
		/// Re-posts itself to the UI thread when needed. It refreshes the popup only while a bar is
		/// hovered. The center is the integer midpoint, for example 1000 to 2000 gives 1500.
		/// </summary>
		public void onRunningData(RunningData rData) {
			if (InvokeRequired) {
				var d = new OnRunningDataDelegate(onRunningData);
				BeginInvoke(d, new object[] {rData});
				return;
			}
			if (barIndex < 0)
				return;
			var t = (TEBar) Controls[barIndex];
			int center = ts.TestLineData[barIndex].StartFrequency + ((ts.TestLineData[barIndex].EndFrequency - ts.TestLineData[barIndex].StartFrequency)/2);
			testInfo.SetSettings(ts.TestLineData[barIndex].StartFrequency, ts.TestLineData[barIndex].EndFrequency, center);
			testInfo.SetValues(rData.accepted, rData.rejected, t.TeValue, t.NoiseValue, (int) rData.time, currentTest.GetFailReason(earside, currentTestStatus));
		}

		/// <summary>
		/// Axes and labels are drawn first, and the translucent gradient is painted over them. Norm
		/// points are recomputed on each paint with a zero offset, so they follow the current size
		/// and zoom. The child bars paint themselves over this surface.
		/// </summary>
		private void EchoFFTBarView_Paint(object sender, PaintEventArgs e) {
			// Draw the CS
			CalculateRect();
			var offset = new Rectangle(0, 0, 0, 0);
			DrawCoordinateSystem(e.Graphics, offset);
			DrawBackGround(e.Graphics);
			DrawStatusLabel(e.Graphics, offset);
			DrawCheckmarks(e.Graphics, offset);
			if (curveview == EchoViewType.Advanced) {
				CalculateNormDataCurvePoints(offset);
				DrawNormData(e.Graphics, offset);
				DrawMinTE(e.Graphics);
			}
		}

		/// <summary>
		/// Bars are recreated only while no data has been shown. Otherwise the existing bars are
		/// moved and resized to the new positions.
		/// </summary>
		private void EchoFFTBarView_Resize(object sender, EventArgs e) {
			if (!CalculateRect()) {
				return;
			}
			UpdateBarWidthAndPosition();
			if (!datashown) {
				CreateTEBars();
				SetSignalNoiseForBars();
			}
			UpdateUI();
		}

		/// <summary>
		/// Calculates the rectangle which can be used to set the bars.
		/// In other terms, the CS will be displayed in this rectangle.
		/// </summary>

		public bool CalculateRect() {
			csRect.X = MarginLeft;
			csRect.Y = MarginTop - graphOffset;
			csRect.Width = Width - MarginLeft - MarginRight;
			csRect.Height = Height - MarginTop - MarginButtom + graphOffset;
			if (csRect.Width < 0 || csRect.Height < 0) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Draws the x and y axes along csRect's left and bottom edges, then the title centered
		/// horizontally, in black for print or in the ear color otherwise. Outside print it adds an
		/// ear icon, left of the title for the left ear and right of it for the right ear. Y labels
		/// appear only in the advanced view; x labels and the grid always follow.
		/// </summary>
		private void DrawCoordinateSystem(Graphics g, Rectangle offSetRect) {
			if (g == null) {
				return;
			}
			var axisPen = new Pen(Color.Black);

			var p1 = new Point(csRect.Left, csRect.Bottom);
			p1.Offset(offSetRect.Location);
			var p2 = new Point(csRect.Right, csRect.Bottom);
			p2.Offset(offSetRect.Location);
			g.DrawLine(axisPen, p1.X, p1.Y, p2.X, p2.Y);

			var p3 = new Point(csRect.Left, csRect.Bottom);
			p3.Offset(offSetRect.Location);
			var p4 = new Point(csRect.Left, csRect.Top);
			p4.Offset(offSetRect.Location);
			g.DrawLine(axisPen, p3.X, p3.Y, p4.X, p4.Y);

			Brush bbgColor = new Pen(bgColor).Brush;
			if (render4Print) //If rendered for print, display always in black color
			{
				bbgColor = new Pen(Color.Black).Brush;
			}


			float middleX = g.MeasureString(title, titleFont).Width/2f;
			var titleP = new Point(Width/2 - ((int) middleX), 53 - graphOffset);
			titleP.Offset(offSetRect.Location);

			g.DrawString(title, titleFont, bbgColor, titleP.X, titleP.Y);

			SizeF stringSize = g.MeasureString(title, titleFont);

			// Draw the ear icon
			Bitmap earIcon;
			int earIconLeft_mir;

			if (!render4Print) {
				earIconLeft_mir = titleP.X - 20;
				if (earside == (EarSide.Left)) {
					earIcon = Resources.Ear_blue_24x24;
				} else {
					earIcon = Resources.Ear_red_24x24;
					earIconLeft_mir = (int) (titleP.X + stringSize.Width - 3f);
				}

				g.DrawImage(earIcon, earIconLeft_mir, titleP.Y, 24, 24);
			}

			axisPen.Dispose();
			bbgColor.Dispose();
			if (curveview == EchoViewType.Advanced) {
				DrawYAxisLabels(g, offSetRect);
			}
			DrawXAxisLabels(g, offSetRect);
			DrawGrid(g, offSetRect);
		}

		/// <summary>
		/// The new collection is used on the next paint, when CalculateNormDataCurvePoints rebuilds
		/// the curves.
		/// </summary>
		public void SetNormData(ITENormDataCollection normDataCollection) {
			normData = normDataCollection;
			RefreshWindow();
		}

		/// <summary>
		/// For each norm line it maps the center frequency and the chosen percentile to a pixel,
		/// then shifts it by the rectangle's location. A result of (0,0) is dropped, which also
		/// covers limits that match no branch when the offset is zero. Points are sorted by X so
		/// DrawLines joins them left to right.
		/// </summary>
		private void CalculateNormDataCurvePoints(Rectangle rectangle) {
			if (normData == null) {
				return;
			}
			upperNormDataCurvePoints = new List<Point>();
			if (upperNormDataLimit != NormDataSettings.Off) {
				foreach (ITENormDataLine nd in normData.GetItems(NormCategory)) {
					var tp = new Point();
					if (upperNormDataLimit == NormDataSettings._99Perc) {
						tp = GetGraphicsPointFromCoordinates(nd.CF, nd.P99);
					} else if (upperNormDataLimit == NormDataSettings._95Perc) {
						tp = GetGraphicsPointFromCoordinates(nd.CF, nd.P95);
					} else if (upperNormDataLimit == NormDataSettings._90Perc) {
						tp = GetGraphicsPointFromCoordinates(nd.CF, nd.P90);
					}
					tp.Offset(rectangle.Location);
					if (!tp.IsEmpty) {
						upperNormDataCurvePoints.Add(tp);
					}
				}
				upperNormDataCurvePoints.Sort(delegate(Point p1, Point p2) {
					return p1.X.CompareTo(p2.X);
				});
			}

			lowerNormDataCurvePoints = new List<Point>();
			if (lowerNormDataLimit != NormDataSettings.Off) {
				foreach (ITENormDataLine nd in normData.GetItems(NormCategory)) {
					Point bp = new Point();
					if (lowerNormDataLimit == NormDataSettings._1Perc) {
						bp = GetGraphicsPointFromCoordinates(nd.CF, nd.P1);
					} else if (lowerNormDataLimit == NormDataSettings._5Perc) {
						bp = GetGraphicsPointFromCoordinates(nd.CF, nd.P5);
					} else if (lowerNormDataLimit == NormDataSettings._10Perc) {
						bp = GetGraphicsPointFromCoordinates(nd.CF, nd.P10);
					}
					bp.Offset(rectangle.Location);
					if (!bp.IsEmpty) {
						lowerNormDataCurvePoints.Add(bp);
					}
				}
				lowerNormDataCurvePoints.Sort(delegate(Point p1, Point p2) {
					return p1.X.CompareTo(p2.X);
				});
			}
		}

		/// <summary>
		/// Draws a dashed horizontal line across the plot at the test's minimum level. Only the y
		/// of the mapped point is used, so the 2000 passed as frequency does not affect the line.
		/// </summary>
		private void DrawMinTE(Graphics g) {
			if (curveview != EchoViewType.Advanced || currentTest == null)
				return;

			g.SetClip(csRect);

			prepareGetPosFromFrequency();

			Point minTEP = GetGraphicsPointFromCoordinates(2000, currentTest.Settings.MinOAE);
			g.DrawLine(minTEPen, csRect.Left, minTEP.Y, csRect.Right, minTEP.Y);
		}

		/// <summary>
		/// Clips to the plot so curve segments above or below the visible range are cut. For print
		/// the clip is shifted to the target rectangle.
		/// </summary>
		private void DrawNormData(Graphics g, Rectangle r) {
			if (!hasNormDataLicense) {
				return;
			}
			if (!render4Print) {
				g.SetClip(csRect);
			} else {
				var rec = new Rectangle(csRect.Location, csRect.Size);
				rec.Offset(r.Location);
				g.SetClip(rec);
			}
			if (curveview != EchoViewType.Basic) {
				if (upperNormDataCurvePoints != null && upperNormDataCurvePoints.Count > 1) {
					g.DrawLines(normDataPen, upperNormDataCurvePoints.ToArray());
				}
				if (lowerNormDataCurvePoints != null && lowerNormDataCurvePoints.Count > 1) {
					g.DrawLines(normDataPen, lowerNormDataCurvePoints.ToArray());
				}
			}
			g.ResetClip();
		}

		/// <summary>
		/// Value yMin maps to csRect.Bottom and yMax to csRect.Top. Example: top 65, bottom 277,
		/// span 60 gives slopeY ≈ -0.283, so yMin + 30 lands at 277 - 106 = 171. The x mapping
		/// matches getPosFromFrequency; natural logarithms give the same ratio as log10.
		/// </summary>
		private Point GetGraphicsPointFromCoordinates(int frequency, double value) {
			// calculate y - position
			var slopeY = (float) (yMax - yMin)/(csRect.Top - csRect.Bottom);
			var y = ((float) value - yMin)/slopeY + csRect.Bottom; // plus CSRect.bottom
			float slopeX, x;

			// calculate X - Position
			if (isLogarithmic) {
				slopeX = (float) (Math.Log(stopFreq) - Math.Log(startFreq))/(csRect.Right - csRect.Left);
				x = (float) ((Math.Log(frequency) - Math.Log(startFreq))/slopeX) + csRect.Left; // plus CSRect.Left
			} else {
				slopeX = (float) (stopFreq - startFreq)/(csRect.Right - csRect.Left);
				x = (frequency - startFreq)/slopeX + csRect.Left; // plus CSRect.Left
			}
			var p = new Point((int) x, (int) y);
			return (p);
		}

		/// <summary>
		/// Draw the gradient 
		/// </summary>
		/// <param name="g">Graphics</param>
		private void DrawBackGround(Graphics g) {
			// The gradient runs from transparent at the top to the ear color at alpha 30 at the
			// bottom, tinting the plot area.
			if (csRect.IsEmpty) {
				return;
			}


			Brush gradientBrush = new LinearGradientBrush(csRect, Color.Transparent, Color.FromArgb(30, bgColor), 90);

			var graphPath = new GraphicsPath();
			graphPath.AddRectangle(csRect);
			g.FillPath(gradientBrush, graphPath);
			gradientBrush.Dispose();
		}

		/// <summary>
		/// Draws six horizontal lines, one per y label above the axis, the last on csRect.Top. In
		/// the basic view vertical lines go at each bar start except the first, or at nine even
		/// steps when there are fewer than two bars. In the advanced view they go at each tick
		/// frequency.
		/// </summary>
		private void DrawGrid(Graphics g, Rectangle offSetRect) {
			// horizontal lines
			double interval = (double) csRect.Height/6;
			for (int i = 1; i < NLabels; i++) {
				var p1 = new Point(csRect.Left + 1, (int) (csRect.Bottom - 1*(i*interval)));
				p1.Offset(offSetRect.Location);
				var p2 = new Point(csRect.Right - 1, (int) (csRect.Bottom - 1*(i*interval)));
				p2.Offset(offSetRect.Location);
				g.DrawLine(gridPen, p1.X, p1.Y, p2.X, p2.Y);
			}
			// vertical lines
			interval = (double) csRect.Width/9;
			if (curveview == EchoViewType.Basic) {
				if (startPoints.Count < 2) {
					for (var i = 0; i < 9; i++) {
						var p1 = new Point((int) (csRect.Right - 1*(i*interval)), csRect.Bottom - 1);
						p1.Offset(offSetRect.Location);
						var p2 = new Point((int) (csRect.Right - 1*(i*interval)), csRect.Top + 2);
						p2.Offset(offSetRect.Location);
						g.DrawLine(gridPen, p1.X, p1.Y, p2.X, p2.Y);
					}
				} else {
					for (var i = 1; i < startPoints.Count; i++) {
						var p1 = new Point(startPoints[i].X, csRect.Bottom - 1);
						p1.Offset(offSetRect.Location);
						var p2 = new Point(startPoints[i].X, csRect.Top + 2);
						p2.Offset(offSetRect.Location);
						g.DrawLine(gridPen, p1.X, p1.Y, p2.X, p2.Y);
					}
				}
			} else {
				prepareGetPosFromFrequency();
				foreach (int xa in xAxisAdvanced) {
					int xp = getPosFromFrequency(xa);
					var p1 = new Point(xp, csRect.Bottom - 1);
					p1.Offset(offSetRect.Location);
					var p2 = new Point(xp, csRect.Top);
					p2.Offset(offSetRect.Location);
					g.DrawLine(gridPen, p1.X, p1.Y, p2.X, p2.Y);
				}
			}
		}

		/// <summary>
		/// The labels read YMinStart + 10 × zoomLevel + i × interval, where interval is 10 for the
		/// 60 span. Example: at zoom 1 they run from YMinStart + 10 to YMinStart + 70. A negative
		/// value is written as its digits followed by "-" and drawn with DirectionRightToLeft. The
		/// unit string goes just inside the plot's top-left corner.
		/// </summary>
		private void DrawYAxisLabels(Graphics g, Rectangle offSetRect) {
			if (g == null) {
				return;
			}
			Brush textBrush = new Pen(Color.Black).Brush;

			var sf = new StringFormat();
			int interval = (yMax - yMin)/6;
			double intervalHelper = (double) (csRect.Height - 1)/6;
			for (int i = 0; i < NLabels; i++) {
				int tInterval = 10*zoomLevel + (YMinStart + (i*interval));
				bool neg = false;
				if (tInterval < 0) {
					tInterval *= -1;
					neg = true;
				}
				string s = tInterval.ToString(CultureInfo.InvariantCulture);
				if (neg) {
					s += "-";
				}
				sf.FormatFlags = StringFormatFlags.DirectionRightToLeft;
				var p = new Point(29, (int) (csRect.Bottom - 10 + 2 - i*intervalHelper));
				p.Offset(offSetRect.Location);
				g.DrawString(s, labelFont, textBrush, p.X, p.Y, sf);
			}

			//draw unit
			var p1 = new Point(csRect.Left + 7, csRect.Top + 9);
			p1.Offset(offSetRect.Location);
			g.DrawString(Resources.Str_DPSPL, labelFont, textBrush, p1);

			textBrush.Dispose();
		}

		/// <summary>
		/// Formats the value with the given number of decimals.
		/// </summary>

		private string ToString(double val, int decimals) {
			val = (Math.Round(val, decimals + 1));
			string format = "{0:0.0"; //always will have one decimal
			if (decimals == 0) {
				format = "{0:0}";
			} else {
				for (int i = 1; i < decimals; i++) {
					format += "0";
				}
				format += "}";
			}

			return (string.Format(CultureInfo.InvariantCulture, format, val));
		}

		/// <summary>
		/// Draw the labels in the X (frequency) axis.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="offSetRect"></param>
		private void DrawXAxisLabels(Graphics g, Rectangle offSetRect) {
			if (g == null || startPoints.Count == 0 || startPoints.Count != ts.TestLineData.Count) {
				return;
			}
			int yForHz = -1;
			Brush textBrush = new Pen(Color.Black).Brush;

			if (curveview != EchoViewType.Basic) {
				// writes Hz and kHz with values
				// advanced view

				int decimals = 1;
				prepareGetPosFromFrequency();
				foreach (int x in xAxisAdvanced) {
					if (x > 999) {
						decimals = 0;
					}
					int xp = getPosFromFrequency(x);
					var p = new Point(xp, csRect.Bottom + 5);
					string s = ToString(0.001*x, decimals);
					var mSS = g.MeasureString(s, labelFont);
					float textWidth = mSS.Width;
					p.X -= (int) (textWidth/2.0);
					p.Offset(offSetRect.Location);
					g.DrawString(s, labelFont, textBrush, p);
				}
			} else {
				// simple view
				var sf = new StringFormat();
				int tifOverSize = 1;
				var stringSize = g.MeasureString("XX", labelFont);
				float topFontSize = stringSize.Height;

				if (widths.Count > 0 && topFontSize > widths[0] && widths[0] > 0) {
					// Example: text height 15 and a first bar 10 px wide give (int)(0.9 + 1.5) =
					// 2, so every other vertical label is drawn.
					tifOverSize = (int) (0.9 + 1.0*topFontSize/widths[0]);
				}

				for (int i = 0; i < ts.TestLineData.Count; i++) {
					string s = ts.TestLineData[i].LineName;
					var ms = g.MeasureString(s, labelFont);
					float textWidth = ms.Width;
					float lx = (float) (widths[i] - textWidth)/2;
					Point p = startPoints[i];
					float posX = p.X + lx;
					float posY = csRect.Bottom;

					sf.FormatFlags = StringFormatFlags.NoWrap;
					if (textWidth > widths[i]) {
						posX = startPoints[i].X + (widths[i])/2 - 5;
						sf.FormatFlags = StringFormatFlags.DirectionVertical;
					}

					if (sf.FormatFlags != StringFormatFlags.DirectionVertical || (i%tifOverSize == 0)) {
						var p1 = new Point((int) posX, (int) posY);
						p1.Offset(offSetRect.Location);
						yForHz = p1.Y + 5;
						g.DrawString(s, labelFont, textBrush, p1.X, yForHz, sf);
					}
				}
			}

			//Draw the unit "kHz" at the end.
			var size = g.MeasureString(Resources.Str_kHz, labelFont);
			var unitWidth = (int) size.Width;
			var unitHeight = (int) g.MeasureString(Resources.Str_kHz, labelFont).Height;

			int width = csRect.Right;

			//If the number to show is not placed below y Axis
			// then show it on the right.
			if (yForHz == -1) {
				yForHz = csRect.Bottom - (unitHeight + 6);
				width = csRect.Right - (unitWidth + 5);
			}

			var p2 = new Point(width, yForHz);
			p2.Offset(offSetRect.Location);

			string kHzString = Resources.Str_kHz;
			g.DrawString(kHzString, labelFont, textBrush, p2);
			textBrush.Dispose();
		}

		/// <summary>
		/// Draws the test status label (PASS, REFER, INCOMPLETE).
		/// </summary>

		private void DrawStatusLabel(Graphics g, Rectangle offSetRect) {
			if (g == null || currentTestStatus == TestStatus.Running || ts == null || !ts.PassReferEnable)
			{
				return;
			}

			Image bitmap = null;
			Point center;
			if (screenerStatus != ScreenerStatus.Unknown) {
				if (screenerStatus == ScreenerStatus.Pass) {
					if (ViewType == EchoViewType.Basic) {
						bitmap = StatusBitmap.PassForSimpleView();
					} else {
						bitmap = StatusBitmap.Pass();
					}
				} else if (screenerStatus == ScreenerStatus.Refer) {
					if (ViewType == EchoViewType.Basic) {
						bitmap = StatusBitmap.ReferForSimpleView();
					} else {
						bitmap = StatusBitmap.Refer();
					}
				} else if (screenerStatus == ScreenerStatus.Incomplete) {
					if (ViewType == EchoViewType.Basic) {
						bitmap = StatusBitmap.IncompleteForSimpleView();
					} else {
						bitmap = StatusBitmap.Incomplete();
					}
				}

				if (bitmap == null) {
					return;
				}

				center = new Point(ClientRectangle.Width/2 - bitmap.Width/2, 2);
				center.Offset(offSetRect.Location);
				g.DrawImage(bitmap, new RectangleF(center.X, center.Y, bitmap.Width, bitmap.Height));
			} else {
				center = new Point(csRect.Right - 69, 5);
				center.Offset(offSetRect.Location);
				g.FillRectangle(new SolidBrush(Color.White), center.X, center.Y, 69, 29);
			}
		}

		/// <summary>
		/// For each bar that passes, it draws a 15 × 15 white box with a check image centered over
		/// the bar. In the Basic view the box sits 10% of the plot height lower. Requires
		/// startPoints and widths to hold at least one entry per bar.
		/// </summary>
		private void DrawCheckmarks(Graphics g, Rectangle offSetRect) {
			if (g == null || ViewType == EchoViewType.Spectrogram) {
				return;
			}

			Brush whiteBrush = new SolidBrush(Color.White);
			for (int i = 0; i < Controls.Count; i++) {
				var t = (TEBar) Controls[i];
				bool pass = t.Pass;

				Point p;
				if (ViewType == EchoViewType.Basic) {
					p = new Point(startPoints[i].X + (widths[i])/2 - 8, csRect.Y - 17 + (int) (csRect.Height*0.1));
				} else {
					p = new Point(startPoints[i].X + (widths[i])/2 - 8, csRect.Y - 5);
				}
				p.Offset(offSetRect.Location);
				if (pass || clear) {
					var r = new Rectangle(p.X, p.Y, 15, 15);
					g.FillRectangle(whiteBrush, r);

					if (!clear) {
						if (ViewType == EchoViewType.Advanced) {
							g.DrawImage(Resources.Check_White_15x15, r);
						} else {
							g.DrawImage(Resources.Check_Green_15x15, r);
						}
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the whole view for the given rectangle: settings, size, positions, bars, values
		/// and layout, before drawing onto the supplied Graphics. The screener status is
		/// re-evaluated from the test unless it is still running.
		/// </summary>
		public void Render4Print(Graphics g, Rectangle offSetRect) {
			render4Print = true;
			TestSettings = currentTest.Settings;
			screenerStatus = ScreenerStatus.Unknown;
			Width = offSetRect.Width;
			Height = offSetRect.Height;
			CalculateRect();
			UpdateBarWidthAndPosition();
			CreateTEBars();
			SetSignalNoiseForBars();
			UpdateUI();

			if (ts == null || ts.TestLineData == null) {
				return;
			}

			if (currentTest.GetCalcLinesCount(earside) != ts.TestLineData.Count || isHistoric) {
				currentTest.RecalculateBands(ts, earside);
			}

			if (currentTestStatus != TestStatus.Running) {
				screenerStatus = currentTest.Evaluate(earside, currentTestStatus, false);
			}
			DrawCoordinateSystem(g, offSetRect);

			var i = 0;
			var canDisplayBarLabel = true;
			// The first pass sets each bar's values and renders it to learn whether its label
			// fits. The following loop renders every bar again with ShowBarLabel true only if all
			// could draw it, so labels appear on all bars or on none.
			foreach (TestLineSetting curve in ts.TestLineData) {
				double noise = currentTest.GetNoise(i, earside);
				double signal = currentTest.GetSignal(i, earside);
				if (bandResults.Count == currentTest.GetCalcLinesCount(earside)) {
					bandResults[i] = currentTest.GetLineResult(i, earside);
				}
				if (Controls.Count == currentTest.GetCalcLinesCount(earside)) {
					var t = (TEBar) Controls[i];
					t.SetValues(signal, noise);
					t.Render4Print(g, offSetRect);
					if (!t.CanDrawLabel)
						canDisplayBarLabel = false;
				}
				i++;
			}
			foreach (TEBar t in Controls) {
				t.ShowBarLabel = canDisplayBarLabel;
				t.Render4Print(g, offSetRect);
			}

			DrawStatusLabel(g, offSetRect);
			DrawCheckmarks(g, offSetRect);
			if (curveview == EchoViewType.Advanced) {
				CalculateNormDataCurvePoints(offSetRect);
				DrawNormData(g, offSetRect);
			}
			if (overlay) {
				UpdateOverlay(overlayTest);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup: applies resources and hooks Paint and Resize, which drive drawing and
		/// bar layout.
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EchoFFTBarView));
			this.SuspendLayout();
			// 
			// EchoFFTBarView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.DoubleBuffered = true;
			this.Name = "EchoFFTBarView";
			this.Paint += new PaintEventHandler(this.EchoFFTBarView_Paint);
			this.Resize += new EventHandler(this.EchoFFTBarView_Resize);
			this.ResumeLayout(false);
		}
	}
}
