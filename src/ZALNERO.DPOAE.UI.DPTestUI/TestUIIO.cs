/*
 * Draws a DP input/output chart for one ear side, plotting each measured DP level against the
 * stimulus level, with a noise-floor band, per-level pass icons, selection and hover markers, a
 * delayed hover popup and optional overlays of recorded tests. Lines arrive through TestDataReady
 * or SetData and go to AddLine, which stores them sorted in dpLines. On the first line the curves
 * are built by AddCurve; later lines rebuild them in UpdateCurrentCurve. The settings field must
 * be assigned by SetTest or SetData before any line is added, because every plotted x value is
 * found by looking up the line's LevelGuid in it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.UI.DPTestUI.Properties;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    
	/// <summary>
	/// Chart control for DPIO tests. It accepts data only for its own EarSide, and ignores clicks
	/// and key selection while a test runs or while rendering for print.
	/// </summary>
	public class TestUIIO : TestUI
	{
		//**********************     Members    ***********************//
		private readonly PopupInfo pi; // Popup data display.
		/// <summary>
		/// Kept in List.Sort order; all drawing, hit testing and next/previous selection walk this
		/// list.
		/// </summary>
		protected readonly List<DPTestLine> dpLines;
		/// <summary>
		/// Keyed by the integer level value, so a later line at the same level reuses and re-icons
		/// the existing marker.
		/// </summary>
		protected readonly Dictionary<int, BitmapMarker> passMarkes; // dictionary with passes. Int for level (soundpressure/passes).

		/// <summary>
		/// Shaded band between DataList (bottom edge at YAxis.Min) and DataList2 (the measured
		/// noise level); it is null until AddCurve runs.
		/// </summary>
		private FilledCurve noiseFloor;
		// scatter points for measured DPs
		private PointsCurve dpAboveCurve;
		// scatter points for measured DPs under noise floor and triangles for DP level
		private PointsCurve dpBelowCurve;
		// a line in the background showing minimum level on xaxis
		private LineCurve minimumLevelCurve;
		// a marker on measured DP
		protected BitmapMarker dpAboveMarker;
		/// <summary>
		/// Orange selection marker used instead of dpAboveMarker when the selected DP is not above
		/// its noise level.
		/// </summary>
		protected BitmapMarker dpBelowMarker;
		// markers for levels in graph
		private readonly List<BitmapMarker> levelMarkers;
		// a marker when mouse hovers close to a data point
		protected BitmapMarker highlightMarker;
		// popup timer when hovering over chart
		private readonly Timer popupTimer;
		/// <summary>
		/// Source of the Level objects for LevelGuid lookups; it stays null until SetTest or
		/// SetData assigns it.
		/// </summary>
		private TestSettings settings;

		//*************************   Events    ************************//
		[Category("Action")]
		[Browsable(true)]
		public event SelectedLineChangedHandler SelectedLineChanged;

		//*********************   Properties    ************************//
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DPTestLine SelectedLine //Made public so program can set a point manually.
			{
			get;
			private set;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DPTestLine HighlightedLine //Made public so graph location of current DP may be set from outside...
			{
			get;
			private set;
		}

		//************************   Create    *************************//
		public TestUIIO()
		{
			dpLines = new List<DPTestLine>();
			levelMarkers = new List<BitmapMarker>();
			passMarkes = new Dictionary<int, BitmapMarker>();
			hovering = false;

			// Axis ranges are set before any marker is positioned in this coordinate system.
			InitializeAxis();

			// Created once and kept hidden; OnChartMouseMove shows it on the point under the
			// cursor.
			highlightMarker = Chart.NewBitmapMarker(Resources.Circle_orange_10x10, false, false, ContentAlignment.MiddleCenter);
			highlightMarker.CoordinateSystem = CoordinateSystem;
			highlightMarker.Position = new XYPoint(0, 0);
			highlightMarker.Hidden = true;
			Chart.AddMarker(highlightMarker);

			// setup popup timer
			popupTimer = new Timer { Interval = 250 };
			// Hovering must last until the next tick (about 250 ms) before OnPopupShow fills and
			// shows the popup.
			popupTimer.Tick += OnPopupShow;

			// initiate popup to display info about current point
			pi = new PopupInfo();
		}


		//************************   Events   **************************//
		protected override void OnChartMouseClick(object sender, MouseEventArgs e)
		{
			// Selection is locked while a test is running or while printing.
			if (RenderForPrint || (Test != null && Test.IsRunning()))
			{
				return;
			}
			if (dpLines.Count == 0)
			{
				return;
			}

			foreach (var line in dpLines)
			{
				// Hit box is 20 by 20 pixels centred on the cursor. A click at (100,50) hits a
				// point drawn at (108,45).
				var screenBoundary = new Rectangle(e.X - 10, e.Y - 10, 20, 20);
				var level = settings.CommonSettings.Levels.Find(l => l.Guid == line.LevelGuid);
				var xyPoint = new XYPoint(level.Value, line.DpLevel);
					
				// The loop has no break, so when points overlap, each hit raises the event and the
				// last match in sorted order stays selected.
				if (screenBoundary.Contains(CoordinateSystem.ToScreen(xyPoint)))
				{
					dpAboveMarker.Position = xyPoint;
					SelectedLine = line;
					OnSelectedLineChanged(this, SelectedLine);
					Chart.UpdateUi();
				}
			}

		}

		protected override void OnChartMouseMove(object sender, MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (RenderForPrint)
			{
				// rendering for print
				return;
			}

			// ignore if no data
			if (dpLines.Count == 0)
			{
				return;
			}

			// Bit 0 records that the marker was hidden and bit 1 that a point was hovered, so a
			// redraw can be skipped when nothing changed.
			var oldState = (highlightMarker.Hidden ? 1 : 0) | (hovering ? 2 : 0);

			// foreach to pass through all elements in List
			highlightMarker.Hidden = true;
			hovering = false;
			foreach (DPTestLine line in dpLines)
			{
				var level = settings.CommonSettings.Levels.Find(l => l.Guid == line.LevelGuid);
				var mesPoint = new XYPoint(level.Value, line.DpLevel);
				var screenBoundary = new Rectangle(e.X - 10, e.Y - 10, 20, 20);
				// The !hovering test means only the first matching point in list order is
				// highlighted.
				if (screenBoundary.Contains(CoordinateSystem.ToScreen(mesPoint)) && !hovering)
				{
					highlightMarker.Position = mesPoint;
					highlightMarker.Hidden = false;
					HighlightedLine = line;
					hovering = true;
					popupTimer.Enabled = true;
				}
			}
			// no active points found, but popup still active OR popup timer running
			if (!hovering && (pi.Visible || popupTimer.Enabled))
			{
				// -> hide popup and stop timer
				pi.Hide();
				popupTimer.Enabled = false;
			}

			// Because & binds before |, this compares hidden | (hovering & oldState) with
			// oldState. Old hidden and not hovering gives oldState 1; a new hover gives 0 | (2 &
			// 1) = 0, which differs, so the chart redraws.
			if (((highlightMarker.Hidden ? 1 : 0) | (hovering ? 2 : 0) & oldState) != oldState)
			{
				Chart.UpdateUi();
			}
		}

		private void OnPopupShow(object sender, EventArgs e)
		{
			// The timer is one-shot per hover: it is stopped on its first tick and restarted only
			// by OnChartMouseMove.
			popupTimer.Enabled = false;
			if (HighlightedLine == null || !hovering || pi.Visible) // juuuuust in case...
			{
				return;
			}

			// update values in popup
			pi.L1 = Math.Round(HighlightedLine.L1, 0).ToString();
			pi.L2 = Math.Round(HighlightedLine.L2, 0).ToString();
			pi.F1 = Math.Round(HighlightedLine.F1, 0).ToString();
			pi.F2 = Math.Round(HighlightedLine.F2, 0).ToString();
			pi.Noise = Math.Round(HighlightedLine.Noise, 1).ToString();
			pi.Measured = HighlightedLine.Measured.ToString();
			pi.Rejected = HighlightedLine.Rejected.ToString();
			pi.DpFrequency = Math.Round(HighlightedLine.DpFrequency, 0).ToString();
			pi.SnLevel = Math.Round(HighlightedLine.SnLevel, 1).ToString();
			pi.DpLevel = Math.Round(HighlightedLine.DpLevel, 1).ToString();
			pi.Time = HighlightedLine.RecordTime.ToString("0.0");
			pi.FailedCriteria = HighlightedLine.FailedCriteria;
			// Rounded to three decimals, not scaled to a percentage: 0.98765 becomes 987.65, then
			// 988, then 0.988.
			pi.ReliabilityPercentage = (Math.Round((HighlightedLine.Reliability) * 1000, 0) / 1000).ToString();

			// position popup
			var pos = MousePosition;
			// Popup opens 10 px right of and 20 px below the cursor.
			pos.Offset(10, 20);

			// Moves the popup up by its overflow: with screen height 1080, Y 1000 and popup height
			// 150, Y becomes 930.
			if (pos.Y + pi.Size.Height > Screen.FromControl(this).Bounds.Height)
			{
				pos.Offset(0, Screen.FromControl(this).Bounds.Height - (pi.Size.Height + pos.Y));
			}
			if (pos.X + pi.Size.Width > Screen.FromControl(this).Bounds.Width)
			{
				// Flips the popup to the left of the cursor, so its left edge ends at cursor X
				// minus width minus 10.
				pos.Offset(-(pi.Size.Width + 20), 0);
			}
			pi.Location = pos;

			// show popup
			pi.Show();
		}

		protected virtual void OnSelectedLineChanged(object sender, DPTestLine line)
		{
			// With no subscribers, no data set is built.
			if (SelectedLineChanged == null)
			{
				return;
			}

			// transfer data from line to data set
			var tmpData = new DPTestData(true, settings, TestType.DPIO, EarSide);
			tmpData.Add(line);

			// post event to interested parties
			SelectedLineChanged(sender, tmpData);
		}

		protected override void TestDataReady(TestData testData)
		{
			// Skips results for the other ear, calibration, rejected results and a null first
			// entry.
			if (testData.DataSet[0] == null || testData.EarSide != EarSide || testData.Calibrating || testData.Rejected)
				// if we have no data, return
				return;

			if (testData is ProbeCheckData)
			{
				return;
			}

			// Only the first entry of the data set is plotted.
			var dpLine = (DPTestLine)testData.DataSet[0];
			AddLine(dpLine);
		}

		private void AddLine(DPTestLine dpLine)
		{
			var level = settings.CommonSettings.Levels.Find(l => l.Guid == dpLine.LevelGuid);
			// A line whose level is not in the current settings is dropped entirely: it is not
			// stored, marked or drawn.
			if (level == null)
				return;

			// Writes the level value onto the passed line object itself.
			dpLine.TheoreticalLevel = level.Value;
			var argPoint = new XYPoint(level.Value, dpLine.DpLevel);

			// Store the line in our list
			if (dpLines.Contains(dpLine))
			{
				// Contains and IndexOf use the line's equality, so an equal line replaces the
				// stored one in place and no re-sort happens.
				dpLines[dpLines.IndexOf(dpLine)] = dpLine;
			}
			else
			{
				dpLines.Add(dpLine);
				dpLines.Sort();
			}

			AddPasses(dpLine, level);

			// We have a measured signal so set the selection point to the line
			SelectedLine = dpLine;

			// After SetTest, Curves holds only the minimum-level line, so more than one entry
			// means AddCurve already built the data curves.
			if (Curves.Count > 1)
			{
				UpdateCurrentCurve();
				if (!RenderForPrint)
				{
					// Strictly greater than noise counts as above; a DP equal to the noise uses
					// the orange marker, matching the <= test used for dpBelowCurve.
					UpdateMarker(argPoint, dpLine.DpLevel > dpLine.Noise);
				}
			}
			else
			{
				// Builds the curves from all of dpLines, which already contains this line.
				AddCurve(dpLine.MeasurementData);
				if (!RenderForPrint)
				{
					AddMarker(argPoint);
					// The selection markers are added to the chart only on this first build; later
					// lines just move them in UpdateMarker.
					Chart.AddMarker(dpAboveMarker);
					Chart.AddMarker(dpBelowMarker);
				}
			}
		}

		public virtual void UpdateMarker(XYPoint dpPoint, bool isAboveNoise)
		{
			if (isAboveNoise)
			{
				// Markers are null until AddMarker runs, for example when rendering for print.
				if (dpAboveMarker == null)
				{
					return;
				}
				
				dpAboveMarker.Position = dpPoint;
				dpAboveMarker.Hidden = false;
				dpBelowMarker.Hidden = true;
				return;
			}

			if (dpBelowMarker == null)
				return;

			dpBelowMarker.Position = dpPoint;
			dpAboveMarker.Hidden = true;
			dpBelowMarker.Hidden = false;
		}

		public virtual void AddMarker(XYPoint dpPoint)
		{
			// Because when printing we have two TestUIGraphs we need to create separate Markers for both
			// otherwise on print window resize a assert error occur because the marker can not be found.
			dpAboveMarker = Chart.NewBitmapMarker(Resources.Circle_10x10, false, false, ContentAlignment.MiddleCenter);
			dpAboveMarker.Position = dpPoint;
			dpAboveMarker.CoordinateSystem = CoordinateSystem;
			dpBelowMarker = Chart.NewBitmapMarker(Resources.Circle_orange_10x10, false, false, ContentAlignment.MiddleCenter);
			dpBelowMarker.Position = dpPoint;
			dpBelowMarker.CoordinateSystem = CoordinateSystem;
		}

		//*****************    Other Public functions     ****************//

		public void ClearMarkers()
		{
			// Removes only the markers created by AddLevel; pass and selection markers stay.
			foreach (var item in levelMarkers)
			{
				Chart.RemoveMarker(item);
			}

			levelMarkers.Clear();
		}

		public void AddLevel(Level level)
		{
			var mark = Chart.NewBitmapMarker(Resources.FreqMarker_10x10, false, false, ContentAlignment.MiddleCenter);
			// Each level marker sits on the bottom edge of the y axis at x equal to the level
			// value.
			mark.Position = new XYPoint(level.Value, CoordinateSystem.YAxis.Min);
			mark.CoordinateSystem = CoordinateSystem;

			levelMarkers.Add(mark);
			Chart.AddMarker(mark);
			Chart.UpdateUi();
		}


		public void AddOverlay(RecordedData overlaydata, Color col, int index)
		{
			// Overlays need data for this ear and at least one test line.
			if (overlaydata == null || overlaydata.Measured.TestLines.Count == 0 || overlaydata.Measured.Earside != EarSide)
			{
				return;
			}

			// DPOAE points
			var curveDp = Chart.NewCurve<PointsCurve>();
			curveDp.LineColor = col;
			curveDp.LineStyle = LineStyle.None;
			curveDp.LineVisible = true;
			curveDp.Color = col;
			curveDp.PointSize = 4;
			curveDp.LineWidth = 1;
			curveDp.PointType = PointType.FilledCircle;
			curveDp.CoordinateSystem = CoordinateSystem;
			// add data to curve
			foreach (DPTestLine line in overlaydata.Measured.TestLines)
			{
				// Overlay points use the overlay's own level list, not the current settings.
				Level level = overlaydata.Settings.Levels.Find(l => l.Guid == line.LevelGuid);
				XYPoint dataPoint = new XYPoint(level.Value, line.DpLevel);
				curveDp.DataList.Add(dataPoint);
			}
			// sort
			curveDp.DataList = settings.SortXYPointList(curveDp.DataList);
			// add dq to chart
			Chart.AddCurve(curveDp);

			// noise curves
			var curveNoise = Chart.NewCurve<LineCurve>();
			curveNoise.Color = col;
			curveNoise.LineStyle = LineStyle.Dotted;
			curveNoise.LineWidth = 1;
			curveNoise.CoordinateSystem = CoordinateSystem;

			// add data to curve
			foreach (DPTestLine line in overlaydata.Measured.TestLines)
			{
				Level level = overlaydata.Settings.Levels.Find(l => l.Guid == line.LevelGuid);
				XYPoint dataPoint = new XYPoint(level.Value, line.Noise);
				curveNoise.DataList.Add(dataPoint);
			}
			// sort
			curveNoise.DataList = settings.SortXYPointList(curveNoise.DataList);
			// add dq to chart
			Chart.AddCurve(curveNoise);
			// add to array for latter use
			overlayCurves.Add(curveDp);
			overlayNoiseCurves.Add(curveNoise);
			overlayIndexes.Add(index);
			overlayData.Add(overlaydata);
			overlayColors.Add(col);

			// hide minimum level in background graph
			if (minimumLevelCurve != null)
			{
				// The minimum-level line is hidden while any overlay is shown.
				minimumLevelCurve.Hidden = true;
			}

			// Update Chart
			Chart.UpdateUi();
		}


		public Color RemoveOverlay(int index)
		{
			// Returned when no overlay has the given index; otherwise the removed overlay's colour
			// is returned.
			var col = Color.Black;
			for (int i = 0; i < overlayData.Count; i++)
			{
				if (overlayIndexes[i] == index)
				{
					overlayCurves[i].DataList.Clear();
					Chart.RemoveCurve(overlayCurves[i]);
					overlayNoiseCurves[i].DataList.Clear();
					Chart.RemoveCurve(overlayNoiseCurves[i]);
					col = overlayColors[i];
					overlayData.RemoveAt(i);
					overlayColors.RemoveAt(i);
					overlayCurves.RemoveAt(i);
					overlayNoiseCurves.RemoveAt(i);
					overlayIndexes.RemoveAt(i);
					// Only the first match is removed, which also stops the loop before the
					// removed position shifts the lists.
					break;
				}
			}
			if (minimumLevelCurve != null)
			{
				// The minimum-level line comes back only when the last overlay is gone.
				if (overlayData.Count < 1)
				{
					minimumLevelCurve.Hidden = false;
				}
			}

			// Update Chart
			Chart.UpdateUi();

			return col;
		}

		public void ClearOverlay()
		{
			foreach (PointsCurve curve in overlayCurves)
			{
				curve.DataList.Clear();
				Chart.RemoveCurve(curve);
			}
			foreach(LineCurve curve in overlayNoiseCurves)
			{
				curve.DataList.Clear();
				Chart.RemoveCurve(curve);
			}

			overlayCurves.Clear();
			overlayNoiseCurves.Clear();
			overlayData.Clear();
			overlayColors.Clear();
			overlayIndexes.Clear();

			// Show minimum level is background graph
			if (minimumLevelCurve != null)
			{
				minimumLevelCurve.Hidden = false;
			}

			// Update Chart
			Chart.UpdateUi();
		}

        /// <summary>
        /// Sets the icon above a line's level: blank by default, a check when a DP was found, or a
        /// reason icon when none was found, each shown only when its display option is on.
        /// </summary>
        public virtual void AddPasses(DPTestLine line, Level level)
		{
			BitmapMarker passMark;

			// if passmark on this level does not exist -> create new
			if (passMarkes.ContainsKey(level.Value))
			{
				passMark = passMarkes[level.Value];
			}
			else
			{
				passMark = Chart.NewBitmapMarker(Resources.Blank_10x10, false, false, ContentAlignment.BottomCenter);
				passMark.CoordinateSystem = CoordinateSystem;
				Chart.AddMarker(passMark);
				passMarkes.Add(level.Value, passMark);	// add pass to dictionary
			}

			// update position and bitmap
			passMark.Position = new XYPoint(level.Value, line.DpLevel + 2);
			// Reset first so an icon from an earlier measurement at this level does not remain.
			passMark.Bitmap = Resources.Blank_10x10;

			// if to display Check mark when pass found
			if (DpSettingsDefaultValues.ShowDPCheckmarks)
			{
				// The check is green when DPFound is one of the configured stop conditions and
				// white otherwise.
				if (line.DPFound && settings.CommonSettings.StopCondition.HasFlag(StopCondition.DPFound))
				{
					passMark.Bitmap = Resources.Check_Green_15x15;
				}
				else if (line.DPFound)
				{
					passMark.Bitmap = Resources.Check_White_15x15;
				}
			}

			// failed ano no DP found -> check if icon needed
			if (!line.DPFound)
			{
				if (line.TimeElapsed && DpSettingsDefaultValues.ShowTimeoutIcons)
				{
					passMark.Bitmap = Resources.Time_15x15;
				}
				else if (line.StableSignal && DpSettingsDefaultValues.ShowNoiseStabilityIcons)
				{
					passMark.Bitmap = Resources.Flatline_15x15;
				}
				else if (line.ResidualNoiseReached && DpSettingsDefaultValues.ShowResidualNoiseReachedIcons)
				{
					passMark.Bitmap = Resources.Bounds_15x15;
				}
			}
		}

		/// <summary>
		/// Removes every pass marker and recreates one per stored line, so the icons reflect the
		/// current display options.
		/// </summary>
		public virtual void UpdateParses()
		{
			foreach (var p in passMarkes)
			{
				Chart.RemoveMarker(p.Value);
			}
			passMarkes.Clear();

			// add points for each level point
			foreach (var line in dpLines)
			{
				var level = settings.CommonSettings.Levels.Find(l => l.Guid == line.LevelGuid);
				AddPasses(line, level);
			}

			Chart.UpdateUi();
		}

		public void UpdateCurrentCurve()
		{
			// Does nothing until AddCurve has created the curves.
			if(noiseFloor == null || noiseFloor.DataList2 == null)
			{
				return;
			}

			noiseFloor.DataList2.Clear();
			noiseFloor.DataList.Clear();
			dpAboveCurve.DataList.Clear();
			dpBelowCurve.DataList.Clear();
			// Add data for curves
			dpAboveCurve.LineColor = dpAboveCurve.Color = GetCurveColor(EarSide);
			dpBelowCurve.Color = Color.FromArgb(200, Color.LightGray);

			foreach (var line in dpLines)
			{
				// Need the level object to get the corresponding y point.
				var level = settings.CommonSettings.Levels.Find(l => l.Guid == line.LevelGuid);
				var noisePoint = new XYPoint(level.Value, line.Noise);
				var dpPoint = new XYPoint(level.Value, line.DpLevel);

				dpAboveCurve.DataList.Add(dpPoint);
				// dpAboveCurve gets every point; points at or below noise are also put in the grey
				// dpBelowCurve.
				if (line.DpLevel <= line.Noise)
				{
					dpBelowCurve.DataList.Add(dpPoint);
				}

				// A single point gets a band of ±3% of its level so the fill is visible: level 60
				// gives a band from 58.2 to 61.8. With more points the band follows the points
				// directly.
				if (dpLines.Count == 1)
				{
					noiseFloor.DataList2.Add(new XYPoint(noisePoint.X - (noisePoint.X * 0.03), noisePoint.Y));
					noiseFloor.DataList2.Add(new XYPoint(noisePoint.X + (noisePoint.X * 0.03), noisePoint.Y));
					noiseFloor.DataList.Add(new XYPoint(noisePoint.X - (noisePoint.X * 0.03), CoordinateSystem.YAxis.Min));
					noiseFloor.DataList.Add(new XYPoint(noisePoint.X + (noisePoint.X * 0.03), CoordinateSystem.YAxis.Min));
				}
				else
				{
					noiseFloor.DataList2.Add(noisePoint);
					noiseFloor.DataList.Add(new XYPoint(noisePoint.X, CoordinateSystem.YAxis.Min));
				}
			}

			// dpBelowCurve is on the chart only while it has points.
			if (dpBelowCurve.DataList.Count == 0 && Chart.CurveExist(dpBelowCurve))
			{
				Chart.RemoveCurve(dpBelowCurve);
			}

			if (dpBelowCurve.DataList.Count > 0 && !Chart.CurveExist(dpBelowCurve))
			{
				Chart.AddCurve(dpBelowCurve);
			}

			Chart.UpdateUi();
		}

        /// <summary>
        /// Creates the noise band and both point curves from dpLines. Each point gets its own ±2%
        /// band here (level 50 spans 49 to 51). dpBelowCurve joins Curves but is placed on the
        /// chart only later by UpdateCurrentCurve.
        /// </summary>
        public override void AddCurve(List<XYPoint> points)
        {
            noiseFloor = Chart.NewCurve<FilledCurve>();
            noiseFloor.Color2 = Color.FromArgb(100, Color.Gray);
            noiseFloor.Color = Color.FromArgb(30, Color.Gray);
            noiseFloor.DataList2.Clear();
            noiseFloor.DataList.Clear();
            noiseFloor.CoordinateSystem = CoordinateSystem;

            // The Data points (dpAbove)
            // Create the DPline curve
            dpAboveCurve = Chart.NewCurve<PointsCurve>();
            dpAboveCurve.LineColor = GetCurveColor(EarSide);
            dpAboveCurve.LineStyle = LineStyle.None;
            dpAboveCurve.LineVisible = true;
            dpAboveCurve.Color = dpAboveCurve.LineColor;
            dpAboveCurve.PointSize = 4;
            dpAboveCurve.PointType = PointType.FilledCircle;
            dpAboveCurve.CoordinateSystem = CoordinateSystem;

            // Create the DPline curve under the noise floor (dpBelow)
            dpBelowCurve = Chart.NewCurve<PointsCurve>();
            dpBelowCurve.LineVisible = false;
            dpBelowCurve.Color = dpBelowCurve.LineColor;
            dpBelowCurve.PointSize = 5;
            dpBelowCurve.PointType = PointType.FilledCircle;
            dpBelowCurve.CoordinateSystem = CoordinateSystem;

            // Add data for curves
            foreach (var line in dpLines)
            {
                // Need the level object to get the corresponding y point.
                var level = settings.CommonSettings.Levels.Find(l => l.Guid == line.LevelGuid);
                var noisePoint = new XYPoint(level.Value, line.Noise);
                var dpPoint = new XYPoint(level.Value, line.DpLevel);

                dpAboveCurve.DataList.Add(dpPoint);
                if (line.DpLevel <= line.Noise)
                {
                    dpBelowCurve.DataList.Add(dpPoint);
                }

                noiseFloor.DataList2.Add(new XYPoint(noisePoint.X - (noisePoint.X * 0.02), noisePoint.Y));
                noiseFloor.DataList2.Add(new XYPoint(noisePoint.X + (noisePoint.X * 0.02), noisePoint.Y));
                noiseFloor.DataList.Add(new XYPoint(noisePoint.X - (noisePoint.X * 0.02), CoordinateSystem.YAxis.Min));
                noiseFloor.DataList.Add(new XYPoint(noisePoint.X + (noisePoint.X * 0.02), CoordinateSystem.YAxis.Min));
            }

            Chart.AddCurve(noiseFloor);
            Curves.Add(noiseFloor);

            Chart.AddCurve(dpAboveCurve);
            Curves.Add(dpAboveCurve);

            Curves.Add(dpBelowCurve);
        }

        #region TestUI Methods


		public override void SetData(TestRecord testRecord)
		{
			// Only DPIO records with data for this ear are loaded.
			if(testRecord == null || !testRecord.HasData(EarSide) || testRecord.Settings.TestType != TestType.DPIO)
			{
				return;
			}

			DPTestLine defaultLine = null;

			foreach (var data in testRecord.Data)
			{
				if (data.Measured.Earside == EarSide) // only add data for selected earside
				{
					// Settings are replaced before AddLine, because its level lookups depend on
					// them.
					settings = new TestSettings(data.Settings, testRecord.TestName);
					foreach (DPTestLine line in data.Measured.TestLines)
					{
						// The last loaded line becomes the default selection reported below.
						AddLine(defaultLine = line);
					}
				}
			}

			OnSelectedLineChanged(this, defaultLine);
		}

		public override void SetTest(IDpTest testLogic)
		{
			// Tests of other types leave the chart unchanged.
			if (testLogic.TestType == TestType.DPIO)
			{
				// only do this is testType matches
				base.SetTest(testLogic);
			}
			else
			{
				return;
			}

			//Create the minimum SNR level line
			minimumLevelCurve = Chart.NewCurve<LineCurve>();
			minimumLevelCurve.Color = Color.FromArgb(64, 64, 64);
			minimumLevelCurve.LineStyle = LineStyle.Dotted;
			minimumLevelCurve.LineWidth = 1;
			minimumLevelCurve.CoordinateSystem = CoordinateSystem;

			settings = Test.GetTestSettings();
			// A horizontal line across the whole x axis at the configured minimum level.
			minimumLevelCurve.DataList.Add(new XYPoint(CoordinateSystem.XAxis.Min, settings.CommonSettings.Frequency.MinimumLevel));
			minimumLevelCurve.DataList.Add(new XYPoint(CoordinateSystem.XAxis.Max, settings.CommonSettings.Frequency.MinimumLevel));

			Chart.TitleText = Resources.DPIO + " " + testLogic.GetTestSettings().CommonSettings.Frequency.Value + " " + Resources.Hz;

			Chart.AddCurve(minimumLevelCurve);
			Curves.Add(minimumLevelCurve);

			// Update Chart
			Chart.UpdateUi();
		}


		public override void Clear()
		{
			if (dpLines != null)
			{
				// Clears stored lines and removes the selection and pass markers before the base
				// Clear runs.
				dpLines.Clear();
			}

			// clear selection marker
			if (dpAboveMarker != null)
			{
				Chart.RemoveMarker(dpAboveMarker);
			}

			// clear selection marker
			if (dpBelowMarker != null)
			{
				Chart.RemoveMarker(dpBelowMarker);
			}

			// remove and clear pass markers
			foreach (var p in passMarkes)
			{
				Chart.RemoveMarker(p.Value);
			}
			passMarkes.Clear();

			base.Clear();

			// Update Chart
			Chart.UpdateUi();
		}

		#endregion

		//**********************    Private Functions    **************************//
		
		private void InitializeAxis()
		{
			// X axis spans 30 to 80 dB SPL and Y axis spans -40 to 40.
			DPChart.SetAxisParameters(CoordinateSystem.XAxis, 30, 80, 5, Resources.dBSPL, 5, false);
			DPChart.SetAxisParameters(CoordinateSystem.YAxis, -40, 40, 8, Resources.dBSPL, 8);
		}

		public void SelectNextPoint()
		{
			if (Test != null && Test.IsRunning())
			{
				return;
			}
			if (dpLines.Count == 0)
			{
				return;
			}

			foreach (var line in dpLines)
			{
				// If nothing is selected, IndexOf returns -1, so the line at index 0 is selected;
				// at the last line nothing changes.
				if (dpLines.IndexOf(SelectedLine) + 1 == dpLines.IndexOf(line))
				{
					var level = settings.CommonSettings.Levels.Find(l => l.Guid == line.LevelGuid);
					var argPoint = new XYPoint(level.Value, line.DpLevel);

					// Only dpAboveMarker is moved here, whatever the point's noise status.
					dpAboveMarker.Position = argPoint;
					SelectedLine = line;
					OnSelectedLineChanged(this, SelectedLine);
					Chart.UpdateUi();
					break;
				}
			}
		}

		public void SelectPreviousPoint()
		{
			if (Test != null && Test.IsRunning())
			{
				return;
			}
			if (dpLines.Count == 0)
			{
				return;
			}

			foreach (var line in dpLines)
			{
				// At index 0, or with nothing selected, no line matches, so the selection stays as
				// it is.
				if (dpLines.IndexOf(SelectedLine) - 1 == dpLines.IndexOf(line))
				{
					var level = settings.CommonSettings.Levels.Find(l => l.Guid == line.LevelGuid);
					var argPoint = new XYPoint(level.Value, line.DpLevel);

					dpAboveMarker.Position = argPoint;
					SelectedLine = line;
					OnSelectedLineChanged(this, SelectedLine);
					Chart.UpdateUi();
					break;
				}
			}
		}

	}
}
