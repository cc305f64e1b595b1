/*
 * Plots measured curves against pressure on a chart, with an x axis from -600 to 450 daPa, a
 * separate volume bar and a dashed normative box, and lets the user zoom and steer pressure in
 * manual mode. UpdateGraph rebuilds everything from stored data lines into three lists of Y, G and
 * B curves, and AddDataPoint appends live samples to the last curve of each list from any thread
 * by marshalling onto the UI thread. ZoomRatio, ResizeGraph and maxY work together: ResizeGraph
 * derives the y range from the panel size and the zoom ratio, and auto zoom doubles the ratio
 * whenever a sample exceeds maxY. In manual mode a marker drag hands the desired pressure to a
 * background worker, while a second worker slowly drains the point tracer. The compensated view
 * and the G and B views exclude each other through ShowCompensated, ShowG and ShowB.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZALNERO.Titan.Suite.Impedance.Common_controls;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using System.ComponentModel;
using ZenveNo.UI;
using ImpCommon = ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ImpUIControls {

    [ToolboxItem("ImpUIControls")]
    public partial class GenerelTympControl : IAUserControl {

		/// <summary>
		/// Delegate types used with BeginInvoke so that the matching public methods can re-enter
		/// themselves on the UI thread when they are called from another thread.
		/// </summary>
		private delegate void DataReadyDelegate(double x, double y, double p);
		private delegate void RemoveDefaultPointsDelegate();
		private delegate void ResetGraph_Delegate();
		private delegate void UpdateDelegate();
		
		private Chart chart1;
		/// <summary>
		/// Single-bar curve that shows ear volume at x = 375; it has its own coordinate system with
		/// a right-hand y axis.
		/// </summary>
		private BarCurve volCurve;
		private FilledCurve backgroundCurve;
		private LineCurve frameCurve;

		private FilledCurve normativeBackground;
		private LineCurve normativeFrame;

		/// <summary>
		/// Shared coordinate system for the background, frame, normative box, markers, tracer and
		/// every Y, G and B curve.
		/// </summary>
		private CoordinateSystem coordinateSystem;

		private bool showY = true;
		private bool isSPTPreTymp;
		/// <summary>
		/// Cross-point curve that collects manual-mode samples taken while not recording;
		/// RemoveDefaultPoints_Worker drains it one point at a time.
		/// </summary>
		private PointsCurve manualModeTracer;
		private EarSide earSide = EarSide.Left;
		private int currentTestIndex = -1;
		private PointMarker truePressureMarker;
		private PointMarker wantedPressureMarker;
		private PointMarker bottomMarker;
		private string graphTitle;
		private bool showVolumeGraph = true;
		private bool showGraphTitle = true;
		private double zoomRatio = 1;
		/// <summary>
		/// Probe frequency divided by 226, set by setPropeFrequency; it scales ear volume into the
		/// offset used by compensation and by the normative box.
		/// </summary>
		private double convertionRatioBetweenMlMmoh;
		private List<LineCurve> yCurves;
		private List<LineCurve> gCurves;
		/// <summary>
		/// One curve per data line in each list; AddDataPoint and ResetGraph always work on the
		/// last entry of each list.
		/// </summary>
		private List<LineCurve> bCurves;
		private bool showB;
		private bool showG;
		private bool showCompensated;
		/// <summary>
		/// Offset subtracted from every y value in the compensated view, equal to volume times the
		/// conversion ratio at the time it was last computed.
		/// </summary>
		private double compensate;
		private LogicManager logicManager = LogicManager.Instance();
		private TympZoomIndex zoomIndex = TympZoomIndex.medium;
		private double xFactor = 1;
		private bool autoZoom;
		private bool isRunning;
		private bool isInDisplayWizard;
		/// <summary>
		/// Upper y limit set by ResizeGraph; auto zoom compares incoming y values against it.
		/// </summary>
		private double maxY;
		private bool normativeBoxVisable;
		private int normativeBoxMinPressure;
		private int normativeBoxMaxPressure;
		private double normativeBoxMinVolume;
		private double normativeBoxMaxVolume;
		private double volume;
		private bool isManualMode;

		/// <summary>
		/// True while the mouse pointer is over the chart (set on MouseEnter, cleared on
		/// MouseLeave); it decides whether marker moves come from the user or from the test logic.
		/// </summary>
		private bool isSelected;
		private bool isRecording;
		private bool oldShowCompensated;
		private int minPressure;
		private int maxPressure;
		private BackgroundWorker backgroundWorker;
		private DoWorkEventHandler removeDefaultPoints;
		private BackgroundWorker backgroundWorker_ManualtympSendPressure;
		private DoWorkEventHandler manualtympSendPressure;

		/// <summary>
		/// Handoff between the UI thread and the pressure-sending worker: the marker handler writes
		/// desiredPosition and raises the flag, and the worker clears it before each send.
		/// </summary>
		private bool newDesiredPressureAvailebel = false;
		private int desiredPosition;

		public GenerelTympControl() {
			InitializeComponent();
			// Runs before anything is created, so it only has null fields to skip; its
			// DisposeAllCurves call also drops any manual-pressure subscription before the
			// constructor adds one again at the end.
			DisposeAllUIElements();

			chart1 = new Chart();
			volCurve = chart1.NewCurve<BarCurve>();
			backgroundCurve = chart1.NewCurve<FilledCurve>();
			frameCurve = chart1.NewCurve<LineCurve>();

			normativeBackground = chart1.NewCurve<FilledCurve>();
			normativeFrame = chart1.NewCurve<LineCurve>();

			backgroundCurve.Color = Color.Transparent;

			// Create coordinatesystems and add them to each curve
			coordinateSystem = chart1.NewCoordinateSystem();

			// The volume bar gets a coordinate system of its own so that its axis labels can sit
			// on the right, and ResizeGraph keeps its y range equal to the main one.
			volCurve.CoordinateSystem = chart1.NewCoordinateSystem();
			backgroundCurve.CoordinateSystem = coordinateSystem;
			frameCurve.CoordinateSystem = coordinateSystem;

			normativeBackground.CoordinateSystem = coordinateSystem;
			normativeFrame.CoordinateSystem = coordinateSystem;

			// Layer -100 keeps the tinted background behind every other curve; UpdateGraph and the
			// EarSide setter re-add it at the same layer.
			chart1.AddCurve(-100, backgroundCurve);

			bottomMarker = chart1.NewPointMarker(true, false, ContentAlignment.TopCenter);
			bottomMarker.CoordinateSystem = coordinateSystem;
			
			truePressureMarker = chart1.NewPointMarker(false, false, ContentAlignment.TopCenter);
			truePressureMarker.CoordinateSystem = coordinateSystem;

			wantedPressureMarker = chart1.NewPointMarker(false, false, ContentAlignment.TopCenter);
			wantedPressureMarker.CoordinateSystem = coordinateSystem;


			chart1.MouseEnter += new EventHandler(bottomMarker_MarkerSelected);
			chart1.MouseLeave += new EventHandler(bottomMarker_MarkerDeselected);

			bottomMarker.MarkerMoved += new MarkerMovedDelegate(bottomMarker_MarkerMoved);

			GraphTitle = "";
			chart1.BackColor = Color.Transparent;
			chart1.Location = new Point(0, 0);
			chart1.Name = "chart1";
			chart1.ShowCoordinateSystems = true;
			chart1.Size = tympControlPanel.Size;
			chart1.TabIndex = 0;
			chart1.Dock = DockStyle.Bottom;
			chart1.CurvesInFront = true;

			// Koordinatsystem
			Axis xAxis = coordinateSystem.XAxis;
			// The range runs past the last labelled tick at 300 so that the volume bar at x = 375
			// has room beside the curves.
			xAxis.Min = -600.0;
			xAxis.Max = 450.0;
			xAxis.SetUnits("daPa", 1.0);
			xAxis.Logarithmic = false;
			xAxis.LabelFormat = "0";
			xAxis.AddCustomLabel(-600.0, "-600");
			xAxis.AddCustomLabel(-300.0, "-300");
			xAxis.AddCustomLabel(300, "300");
			xAxis.SetAutoGrid(-600, 300, 3, LineStyle.Dashed);
			xAxis.OrderIndex = -1;
			xAxis.AxisPlacement = Placement.Floating;
			xAxis.FloatingAxisLocation = 0;
			xAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
			xAxis.TextPlacement = Placement.Bottom;
			
			// Y axis units are set by setPropeFrequency later

			Axis yAxis = coordinateSystem.YAxis;
			yAxis.TextPlacement = (Placement)(-1);
			yAxis.TextPlacementSide = (Placement)(-1);
			yAxis.LabelFormat = "0";
			yAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

			tympControlPanel.Controls.Add(this.chart1);

			iconButtonUp.Image = ZenveNo.UI.Properties.Resources.Up_green_24x24;
			iconButtonDown.Image = ZenveNo.UI.Properties.Resources.Down_green_24x24;

			iconButtonUp.Click += new EventHandler(iconButtonUp_Click);
			iconButtonDown.Click += new EventHandler(iconButtonDown_Click);

			coordinateSystem.YAxis.SetUnits("ml", 1.0);

			yAxis.AxisPlacement = Placement.Floating;
			yAxis.FloatingAxisLocation = 0;
			// Initial range only; ResizeGraph replaces Min and Max from the panel size as soon as
			// it runs.
			yAxis.Min = -0.5;
			yAxis.Max = 3.5;

			// The volume bar is set up here, while chart1 still has the panel's size, so its bar
			// width comes from that width.
			InitVolumeCurves();
			bottomMarker.PointType = PointType.FilledTriangleUp;
			bottomMarker.PointSize = 15;
			bottomMarker.Color = Color.Black;

			truePressureMarker.PointType = PointType.FilledSquare;
			truePressureMarker.PointSize = 15;
			truePressureMarker.Color = Color.Black;

			truePressureMarker.Position = new XYPoint(0, 0);

			wantedPressureMarker.PointType = PointType.LineSquare;
			wantedPressureMarker.PointSize = 15;
			wantedPressureMarker.Color = Color.Black;
			
			manualModeTracer = chart1.NewCurve<PointsCurve>();
			manualModeTracer.CoordinateSystem = coordinateSystem;
			manualModeTracer.PointSize = 3;
			manualModeTracer.PointType = PointType.Cross;
			manualModeTracer.Color = Color.Black;
			// Seeds the tracer with one default point, which the removal worker clears after
			// manual mode starts.
			manualModeTracer.DataList.Add(new XYPoint());

			normativeBackground.Color = Color.FromArgb(128, Color.White);
			normativeBackground.Color2 = Color.FromArgb(128, Color.White);
			normativeFrame.LineStyle = LineStyle.DashDotDotDash;
			normativeFrame.Color = Color.Black;

			this.Name = ImpCommon.ImpConstants.TympControlName;
			zoomIndex = TympZoomIndex.medium;

			yCurves = new List<LineCurve>();
			gCurves = new List<LineCurve>();
			bCurves = new List<LineCurve>();
			frameCurve.Color = ZenveNo.UI.Colors.BackgroundColorDark;
			// Layer 1 draws the frame in front of the curves on the negative layers.
			chart1.AddCurve(1, frameCurve);

			backgroundWorker = new BackgroundWorker();
			removeDefaultPoints = new DoWorkEventHandler(RemoveDefaultPoints_Worker);

			backgroundWorker_ManualtympSendPressure = new BackgroundWorker();
			manualtympSendPressure = new DoWorkEventHandler(ManualtypmSendPressure_DoWork);

			// UpdateGraph and DisposeAllCurves later remove and re-add this same subscription with
			// each curve rebuild.
			TestManager.Instance().newManualPressure += new NewManualPressureDelegate(GenerelTympControl_newManualPressure);
		}

		public void InvalidateAll() {
			chart1.InvalidateAll();
		}
		/// <summary>
		/// Drains the tracer while manual mode is on and afterwards until it is empty, removing the
		/// oldest point on each pass through RemoveDefaultPoints; with 100 points it sleeps 5 ms
		/// per removal, and below 40 points it slows to 40 ms, so the trail fades gradually.
		/// </summary>
		private void RemoveDefaultPoints_Worker(object sender, DoWorkEventArgs e) {
			if (manualModeTracer == null) {
				return;
			}
			if (!isManualMode) {
				return;
			}
			try {
				// The loop ends only once manual mode is off and the tracer is empty; any
				// exception, such as the tracer being released on dispose, ends it silently
				// through the empty catch.
				while (isManualMode ||
						manualModeTracer.DataList.Count > 0) {
					RemoveDefaultPoints();
					// Tömm snabbare om det finns många punkter
					if (manualModeTracer.DataList.Count < 40) {
						Thread.Sleep(40);
					}
					else {
						Thread.Sleep(5);
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Coalesces marker moves: when the marker moves again during a send, the flag is set once
		/// more and the loop sends the newest desiredPosition, so a burst of moves produces few
		/// sends and the last one always goes out.
		/// </summary>
		private void ManualtypmSendPressure_DoWork(object sender, DoWorkEventArgs e) {
			while (newDesiredPressureAvailebel) {
				newDesiredPressureAvailebel = false;
				ZALNERO.Titan.Suite.Impedance.ManualTestInfo.ManualTympTestInfo manualTestInfo = new ZALNERO.Titan.Suite.Impedance.ManualTestInfo.ManualTympTestInfo();
				manualTestInfo.desiredPressure = desiredPosition;
				manualTestInfo.isRecording = isRecording;
				logicManager.SetManualTestInfo(currentTestIndex, manualTestInfo);
			}
		}

		/// <summary>
		/// Called from the worker thread, so it posts itself to the UI thread before touching the
		/// chart; the count check covers the queued call arriving after the list is already empty.
		/// </summary>
		private void RemoveDefaultPoints() {
			if (InvokeRequired) {
				RemoveDefaultPointsDelegate del = new RemoveDefaultPointsDelegate(RemoveDefaultPoints);
				BeginInvoke(del);
			}
			else {
				if (manualModeTracer.DataList.Count > 0) {
					manualModeTracer.DataList.RemoveAt(0);
					manualModeTracer.DataChanged();
					chart1.UpdateUi();
				}
			}
		}

		public void StartRecording() {
			isRecording = true;
		}

		public void StopRecording() {
			isRecording = false;
		}

		/// <summary>
		/// Live sample entry point, safe to call from any thread because it re-posts itself to the
		/// UI thread with the same arguments.
		/// </summary>
		public void AddDataPoint(double x, double y, double phase) {
			if (InvokeRequired) {
				DataReadyDelegate del = new DataReadyDelegate(AddDataPoint);
				BeginInvoke(del, new object[] { x, y, phase });
			}
			else {
				// While in manual mode and not recording, samples only leave a tracer trail and
				// are not added to the stored curves.
				if (isManualMode && !isRecording) {
					manualModeTracer.DataList.Add(new XYPoint(x, y));
				}
				else {
					try {

						if (showCompensated) {
							yCurves[yCurves.Count - 1].DataList.Add(new XYPoint(x, y - compensate));
							// G and B are the y magnitude projected by the phase in degrees; for y
							// = 1.0 and phase 60, G = 0.5 and B ≈ 0.866, and in the compensated
							// view y - compensate is projected instead.
							gCurves[gCurves.Count - 1].DataList.Add(new XYPoint(x, (y - compensate) * Math.Cos(phase * (Math.PI / 180))));
							bCurves[bCurves.Count - 1].DataList.Add(new XYPoint(x, (y - compensate) * Math.Sin(phase * (Math.PI / 180))));
							if (y - compensate > maxY && autoZoom) {
								// Doubling goes through the ZoomRatio setter, which clamps the
								// ratio to 4 and calls ResizeGraph, and that also raises maxY.
								ZoomRatio *= 2;
							}
						} else {
							yCurves[yCurves.Count - 1].DataList.Add(new XYPoint(x, y));
							gCurves[gCurves.Count - 1].DataList.Add(new XYPoint(x, y * Math.Cos(phase * (Math.PI / 180))));
							bCurves[bCurves.Count - 1].DataList.Add(new XYPoint(x, y * Math.Sin(phase * (Math.PI / 180))));
							if (y > maxY && autoZoom) {
								ZoomRatio *= 2;
							}
						}
					}
					catch {

					}
				}

				// When the pointer is not over the chart, the marker follows the latest sample's
				// pressure; while the user hovers, their drag position is left untouched.
				if (!isSelected && isManualMode) {
					XYPoint markerPosition = bottomMarker.Position;
					markerPosition.X = x;
					bottomMarker.Position = markerPosition;
				}
				chart1.UpdateUi();
			}
		}

		/// <summary>
		/// Scales the graph to the zoomfactor setted by the user
		/// MAX 400% Min 50%
		/// </summary>
		private void ScaleGraph() {
			// An index outside the four cases leaves ZoomRatio unchanged.
			switch (zoomIndex) {
				case TympZoomIndex.small:
					ZoomRatio = 0.5;
					break;
				case TympZoomIndex.medium:
					ZoomRatio = 1;
					break;
				case TympZoomIndex.large:
					ZoomRatio = 2;
					break;
				case TympZoomIndex.xlarge:
					ZoomRatio = 4;
					break;
				default:
					break;
			}
		}

		public void LoadedByDisplayWizard() {
			isInDisplayWizard = true;

			chart1.UpdateUi();
		}

		public void UnloadedByDisplayWizard() {
			isInDisplayWizard = false;
		}


		public void ChangeSelectedEar(EarSide side) {
			earSide = side;
		}

		/// <summary>
		/// Only a real change of mode does anything, so repeated calls with the same value do not
		/// restart the worker or re-add the marker.
		/// </summary>
		public void SetManualMode(bool isManual) {
			if (isManual != isManualMode) {
				isManualMode = isManual;

				if (isManual) {
					// Compensation is switched off for manual mode and its previous state is
					// saved, so leaving manual mode restores it.
					oldShowCompensated = showCompensated;
					ShowCompensated(false);

					// isManualMode is already true at this point, so the empty rebuild also adds
					// the marker and the tracer.
					UpdateGraph(new List<TympanometryTestDataLine>());

					if (!chart1.CurveExist(manualModeTracer)) {
						chart1.AddCurve(-10, manualModeTracer);
					}
					chart1.AddMarker(bottomMarker);
					isRecording = false;
					
					// The drain worker is started only when it is idle; an earlier run that is
					// still draining keeps going, because its loop condition reads isManualMode
					// again.
					if (!backgroundWorker.IsBusy) {
						backgroundWorker.DoWork += removeDefaultPoints;
						backgroundWorker.RunWorkerAsync();
					}
				}
				else {
					ShowCompensated(oldShowCompensated);
					
					if (chart1.MarkerExist(bottomMarker)) {
						chart1.RemoveMarker(bottomMarker);
					}
					if (chart1.CurveExist(manualModeTracer)) {
						chart1.RemoveCurve(manualModeTracer);
					}
					chart1.UpdateUi();
				}
			}
		}

		/// <summary>
		/// Only moves made while the pointer is over the chart are treated as user requests; each
		/// one is clamped to MinPressure..MaxPressure and truncated to an int (for a range of
		/// -400..200, a drag to 250.7 sends 200).
		/// </summary>
		private void bottomMarker_MarkerMoved(XYPoint position) {
			if (isSelected) {
				// Begär stegmotorförflyttning
				// Kolla minstej och maxpressure i den aktuella platformen
				if (position.X < MinPressure) {
					position.X = MinPressure;
				}
				if (position.X > MaxPressure) {
					position.X = MaxPressure;
				}
				desiredPosition = (int)position.X;
				newDesiredPressureAvailebel = true;

				// Removing before adding keeps exactly one subscription of the handler, however
				// often the marker moves.
				backgroundWorker_ManualtympSendPressure.DoWork -= manualtympSendPressure;
				backgroundWorker_ManualtympSendPressure.DoWork += manualtympSendPressure;
				if (!backgroundWorker_ManualtympSendPressure.IsBusy) {
					backgroundWorker_ManualtympSendPressure.RunWorkerAsync();
				}
			}
		}

		/// <summary>
		/// Test logic reports a new desired pressure; the marker is moved only when the user is not
		/// hovering, so an update cannot fight a drag in progress.
		/// </summary>
		private void GenerelTympControl_newManualPressure(Test tympTest) {
			if (!isSelected && tympTest.GetType() == typeof(TympanometryTest)) {
				TympanometryTest t = (TympanometryTest)tympTest;

				bottomMarker.Position = new XYPoint(t.DesiredManualPressure, 0);
			}
		}

		/// <summary>
		/// In the display wizard only the flag is stored, and the next UpdateGraph adds or skips
		/// the curves based on it.
		/// </summary>
		public void ShowY(bool show) {
			showY = show;
			if (isInDisplayWizard) {
				return;
			}
			if (show) {
				// Lägg till kurvorna
				foreach (LineCurve curve in yCurves) {
					chart1.AddCurve(curve);
				}
			}
			else {
				// ta bort kurvorna
				foreach (LineCurve curve in yCurves) {
					chart1.RemoveCurve(curve);
				}
			}
			chart1.UpdateUi();
		}

		/// <summary>
		/// Event triggered when "show compensated" visibility changes
		/// </summary>
		public event ShowCompensatedChangedDelegate ShowCompensatedChanged;

		/// <summary>
		/// Event triggered when "show B" visibility changes
		/// </summary>
		public event ShowCompensatedChangedDelegate ShowBChanged;

		/// <summary>
		/// Event triggered when "show G" visibility changes
		/// </summary>
		public event ShowCompensatedChangedDelegate ShowGChanged;

		/// <summary>
		/// Turning G on forces the compensated view off; listeners are told before the display
		/// wizard check, so they hear of the change even when the chart is not touched.
		/// </summary>
		public void ShowG(bool show) {
			showG = show;
			if (showG) {
				ShowCompensated(false);
			}
			if (ShowGChanged != null) {
				ShowGChanged(showG);
			}
			if (isInDisplayWizard) {
				return;
			}
			if (show) {
				// Lägg till kurvorna
				foreach (LineCurve curve in gCurves) {
					chart1.AddCurve(curve);
				}
			}
			else {
				// ta bort kurvorna
				foreach (LineCurve curve in gCurves) {
					chart1.RemoveCurve(curve);
				}
			}
			chart1.UpdateUi();
		}

		public void ShowB(bool show) {
			showB = show;
			if (showB) {
				ShowCompensated(false);
			}
			if (ShowBChanged != null) {
				ShowBChanged(showB);
			}

			if (isInDisplayWizard) {
				return;
			}
			if (show) {
				// Lägg till kurvorna
				foreach (LineCurve curve in bCurves) {
					chart1.AddCurve(curve);
				}
			}
			else {
				// ta bort kurvorna
				foreach (LineCurve curve in bCurves) {
					chart1.RemoveCurve(curve);
				}
			}
			chart1.UpdateUi();
		}

		/// <summary>
		/// Turning compensation on switches G and B off first, which cannot loop back because
		/// ShowB(false) and ShowG(false) never call this method; curves that are already built keep
		/// their values, and only curves built or extended afterwards use the new offset.
		/// </summary>
		public void ShowCompensated(bool show) {
			if (show != showCompensated) {
				if (show) {
					ShowB(false);
					ShowG(false);
					// The offset is captured now; for a volume of 1.2 at probe frequency 678
					// (ratio 3.0) it is 3.6.
					compensate = volume * convertionRatioBetweenMlMmoh;
				}

				showCompensated = show;
				if (ShowCompensatedChanged != null) {
					ShowCompensatedChanged(show);
				}

				SetupNormativeBox();
			}
		}

		private void iconButtonDown_Click(object sender, EventArgs e) {
			// Only MouseEventArgs are filtered by button; a click raised without mouse arguments
			// always zooms.
			if (e != null && e.GetType() == typeof(MouseEventArgs)) {
				MouseEventArgs me = (MouseEventArgs)e;
				if (me.Button != MouseButtons.Left) {
					return;
				}
			}
			iconButtonUp.Enabled = true;
			// The button is disabled before the decrement, so stepping down from medium leaves the
			// index at small with Down disabled; the comparisons treat the zoom indices as ordered
			// values.
			if (zoomIndex <= TympZoomIndex.medium) {
				iconButtonDown.Enabled = false;
			}
			zoomIndex -= 1;
			ScaleGraph();
		}

		private void iconButtonUp_Click(object sender, EventArgs e) {
			if (e != null && e.GetType() == typeof(MouseEventArgs)) {
				MouseEventArgs me = (MouseEventArgs)e;
				if (me.Button != MouseButtons.Left) {
					return;
				}
			}
			iconButtonDown.Enabled = true;
			// Mirror of the Down button: stepping up from large reaches xlarge and disables Up.
			if (zoomIndex >= TympZoomIndex.large) {
				iconButtonUp.Enabled = false;
			}
			zoomIndex += 1;
			ScaleGraph();
		}

		public void SetZoomVisible(bool visible) {
			iconButtonUp.Visible = visible;
			iconButtonDown.Visible = visible;
		}

		public void SetZoomEnable(bool enableUp, bool enableDown) {
			iconButtonUp.Enabled = enableUp;
			iconButtonDown.Enabled = enableDown;
		}

		private void UpdateUI() {
			if (InvokeRequired) {
				UpdateDelegate del = new UpdateDelegate(UpdateUI);
				BeginInvoke(del);
			}
			else {
				chart1.UpdateUi();
			}
		}

		private void InitVolumeCurves() {
			// Width / 60, but never under 7 px; a 600 px chart gives 10 px bars.
			volCurve.BarWidth = Math.Max(chart1.Width / 60, 7);

			volCurve.Color = ZenveNo.UI.Colors.Red;

			Axis yAxis = volCurve.CoordinateSystem.YAxis;
			yAxis.TextPlacement = Placement.Right;
			yAxis.TextPlacementSide = Placement.Right;
			yAxis.Min = -0.5;
			yAxis.Max = 3.5;
			yAxis.LabelFormat = "0";
			yAxis.SetUnits("ml", 1.0);
			yAxis.AxisPlacement = Placement.Floating;
			yAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

			Axis xAxis = volCurve.CoordinateSystem.XAxis;
			xAxis.Min = -600.0;
			xAxis.Max = 450.0;

			xAxis.AxisPlacement = Placement.Floating;

			int nofTicks = 3;
			// Labels start at 0 with three ticks; ResizeGraph later changes only Min and Max of
			// this axis and leaves these labels as they are.
			yAxis.AddLabels(0.0, nofTicks, nofTicks);

			chart1.AddCurve(volCurve);
		}

		/// <summary>
		/// The earSide parameter, not the field, chooses the bar color; the volume is always stored
		/// so that compensation and the normative box can use it even when the bar is hidden.
		/// </summary>
		public void SetEarVolume(double value, EarSide earSide) {
			volume = value;

			if (showCompensated) {
				compensate = value * convertionRatioBetweenMlMmoh;
			}

			// A hidden volume graph still takes a zero value.
			if (value > 0 && !showVolumeGraph) {
				SetupNormativeBox();
				return;
			}

			volCurve.DataList.Clear();
			volCurve.DataList.Add(new XYPoint(375, value));
			if (earSide == EarSide.Left) {
				volCurve.Color = ZenveNo.UI.Colors.Blue;
			} else {
				volCurve.Color = ZenveNo.UI.Colors.Red;
			}

			SetupNormativeBox();
		}

		/// <summary>
		/// Rebuilds the whole chart from scratch: every old Y, G and B curve is disposed, ClearAll
		/// removes all curves and markers, and the fixed layers, markers and new curves are then
		/// added back in order.
		/// </summary>
		public void UpdateGraph(List<TympanometryTestDataLine> testDataLines) {
			DisposeAllCurves();
			if (TestManager.Instance() != null) {
				TestManager.Instance().newManualPressure += new NewManualPressureDelegate(GenerelTympControl_newManualPressure);
			}

			// ClearAll also removes the pressure marker, so its visibility is checked first and
			// the marker is restored afterwards.
			bool markerVisible = false;
			if (chart1.MarkerExist(truePressureMarker)) {
				// Marker is visible right now.
				markerVisible = true;
			}
			chart1.ClearAll();
			volCurve.DataList.Clear();
			chart1.AddCurve(-100, backgroundCurve);
			chart1.AddCurve(volCurve);

			if (normativeBoxVisable) {
				chart1.AddCurve(-50, normativeBackground);
				chart1.AddCurve(-49, normativeFrame);
			}
			chart1.AddCurve(1, frameCurve);

			yCurves.Clear();
			gCurves.Clear();
			bCurves.Clear();
			if (isManualMode) {
				chart1.AddMarker(bottomMarker);
				
				chart1.AddCurve(-10, manualModeTracer);
			}

			if (markerVisible) {
				chart1.AddMarker(truePressureMarker);
			}

			// Only the first line's volume and ear side drive the volume bar; an empty list leaves
			// the bar cleared.
			if (testDataLines.Count != 0) {
				SetEarVolume(testDataLines[0].EarChannelVolume, testDataLines[0].earSide);
			}
			bool showText = false;
			// Text labels are turned on only when G or B is shown, the case where several curves
			// per line share the chart.
			if (showG || showB) {
				showText = true;
			}

			foreach (TympanometryTestDataLine testDataLine in testDataLines) {
				LineCurve curveY = CreateCurveY(testDataLine);
				if (showText && curveY.DataList.Count > 0) {
					curveY.TextMarkerVisible = true;
				} else {
					curveY.TextMarkerVisible = false;
				}
				// Hidden curves are still stored, so ShowY, ShowG and ShowB can add them later
				// without a rebuild.
				yCurves.Add(curveY);
				if (showY) {
					chart1.AddCurve(curveY);
				}

				LineCurve curveG = CreateCurveG(testDataLine);
				if (showText && curveG.DataList.Count > 0) {
					curveG.TextMarkerVisible = true;
				} else {
					curveG.TextMarkerVisible = false;
				}
				gCurves.Add(curveG);
				if (showG) {
					chart1.AddCurve(curveG);
				}

				LineCurve curveB = CreateCurveB(testDataLine);
				if (showText && curveB.DataList.Count > 0) {
					curveB.TextMarkerVisible = true;
				} else {
					curveB.TextMarkerVisible = false;
				}
				bCurves.Add(curveB);
				if (showB) {
					chart1.AddCurve(curveB);
				}
			}

			chart1.Invalidate(true);
		}

		/// <summary>
		/// The label color follows the control's earSide field, while the line color follows the
		/// data line's own ear side; the label is placed at the first point.
		/// </summary>
		private LineCurve CreateCurveY(TympanometryTestDataLine testDataLine) {
			LineCurve curve = chart1.NewCurve<LineCurve>();

			if (earSide == EarSide.Left) {
				curve.CurveTextMarker.Color = ZenveNo.UI.Colors.Blue;
			} else {
				curve.CurveTextMarker.Color = ZenveNo.UI.Colors.Red;
			}
			
			curve.CurveTextMarker.TextBoxStyle = TextBoxStyle.Frame;
			curve.CurveTextMarker.Text = Resources.StringY;

			if (testDataLine.earSide == EarSide.Left) {
				curve.Color = ZenveNo.UI.Colors.Blue;
			} else {
				curve.Color = ZenveNo.UI.Colors.Red;
			}
			List<XYPoint> list = new List<XYPoint>();

			ResultData ad = testDataLine.ResultData;
			for (int i = 0; i < ad.DataList.Count; i++) {
				if (showCompensated) {
					list.Add(new XYPoint(ad.GetX(i), ad.GetY(i) - compensate));
					// Each point above maxY doubles the zoom, and ResizeGraph raises maxY each
					// time, so a run of high points stops doubling once they fit or the ratio
					// reaches 4.
					if (ad.GetY(i) - compensate > maxY && autoZoom) {
						ZoomRatio *= 2;
					}
				} else {
					list.Add(new XYPoint(ad.GetX(i), ad.GetY(i)));
					if (ad.GetY(i) > maxY && autoZoom) {
						ZoomRatio *= 2;
					}
				}
			}
			curve.DataList = list;
			curve.CoordinateSystem = coordinateSystem;

			if (list.Count > 0) {
				curve.CurveTextMarker.Position = new XYPoint(list[0].X, list[0].Y);
			}
			return curve;
		}

		private LineCurve CreateCurveG(TympanometryTestDataLine testDataLine) {
			LineCurve curve = chart1.NewCurve<LineCurve>();

			if (earSide == EarSide.Left) {
				curve.CurveTextMarker.Color = ZenveNo.UI.Colors.Blue;
			} else {
				curve.CurveTextMarker.Color = ZenveNo.UI.Colors.Red;
			}

			curve.CurveTextMarker.TextBoxStyle = TextBoxStyle.Frame;
			curve.CurveTextMarker.Text = Resources.StringG;

			if (testDataLine.earSide == EarSide.Left) {
				curve.Color = ZenveNo.UI.Colors.Blue;
			} else {
				curve.Color = ZenveNo.UI.Colors.Red;
			}
			curve.LineStyle = LineStyle.DashDotDotDash;
			List<XYPoint> list = new List<XYPoint>();

			ResultData ad = testDataLine.ResultData;
			for (int i = 0; i < ad.DataList.Count; i++) {
				if (showCompensated) {
					list.Add(new XYPoint(ad.GetX(i), (ad.GetY(i) - compensate) * Math.Cos(ad.GetPhase(i) * (Math.PI / 180))));
				} else {
					list.Add(new XYPoint(ad.GetX(i), ad.GetY(i) * Math.Cos(ad.GetPhase(i) * (Math.PI / 180))));
				}

			}
			curve.DataList = list;
			curve.CoordinateSystem = coordinateSystem;
			if (list.Count > 0) {
				// The label sits at index 5n/6 with integer division, which is always a valid
				// index; with 12 points it is index 10.
				curve.CurveTextMarker.Position = new XYPoint(list[(5 * list.Count) / 6].X, list[(5 * list.Count) / 6].Y);
			}
			return curve;
		}

		private LineCurve CreateCurveB(TympanometryTestDataLine testDataLine) {
			LineCurve curve = chart1.NewCurve<LineCurve>();

			if (earSide == EarSide.Left) {
				curve.CurveTextMarker.Color = ZenveNo.UI.Colors.Blue;
			} else {
				curve.CurveTextMarker.Color = ZenveNo.UI.Colors.Red;
			}

			curve.CurveTextMarker.TextBoxStyle = TextBoxStyle.Frame;
			curve.CurveTextMarker.Text = Resources.StringB;

			if (testDataLine.earSide == EarSide.Left) {
				curve.Color = ZenveNo.UI.Colors.Blue;
			} else {
				curve.Color = ZenveNo.UI.Colors.Red;
			}
			curve.LineStyle = LineStyle.Dashed;
			List<XYPoint> list = new List<XYPoint>();
			ResultData ad = testDataLine.ResultData;
			for (int i = 0; i < ad.DataList.Count; i++) {
				if (showCompensated) {
					list.Add(new XYPoint(ad.GetX(i), (ad.GetY(i) - compensate) * Math.Sin(ad.GetPhase(i) * (Math.PI / 180))));
				} else {
					list.Add(new XYPoint(ad.GetX(i), ad.GetY(i) * Math.Sin(ad.GetPhase(i) * (Math.PI / 180))));
				}

			}
			curve.DataList = list;
			curve.CoordinateSystem = coordinateSystem;
			if (list.Count > 0) {
				// The B label sits at index 2n/3, apart from the G label; with 12 points it is
				// index 8.
				curve.CurveTextMarker.Position = new XYPoint(list[(2 * list.Count) / 3].X, list[(2 * list.Count) / 3].Y);
			}
			return curve;
		}

		/// <summary>
		/// Clears the live curves before a new sweep; it needs at least one curve in each list,
		/// which means UpdateGraph must have run with at least one data line.
		/// </summary>
		public void ResetGraph() {
			if (InvokeRequired) {
				ResetGraph_Delegate del = new ResetGraph_Delegate(ResetGraph);
				BeginInvoke(del);
			}
			else {
				yCurves[yCurves.Count - 1].DataList.Clear();
				bCurves[bCurves.Count - 1].DataList.Clear();
				gCurves[gCurves.Count - 1].DataList.Clear();
			}
		}

		public void setPropeFrequency(int value) {
			// A value of 226 gives a ratio of 1 and ml units; 678 gives 3.0 and mmho units.
			convertionRatioBetweenMlMmoh = value / 226.0;
			if (value == 226) {
				coordinateSystem.YAxis.SetUnits(Properties.Resources.StringMl, 1.0);
			}
			else {
				coordinateSystem.YAxis.SetUnits(Properties.Resources.StringMmho, 1.0);
			}
		}

		/// <summary>
		/// Derives the y range from the panel's aspect ratio and the zoom: a 380 x 315 panel gives
		/// (315 - 35 - 30) / ((380 - 30) * 0.2857142857142857) = 250 / 100 = 2.5, which becomes 5
		/// at zoom 2, with min -0.75 and labels 0..5.
		/// </summary>
		public void ResizeGraph() {
			double ratio = 1;

			Size newSize = tympControlPanel.Size;
			// Panels under 35 px tall are skipped, because the subtractions below would leave a
			// negative chart height.
			if (newSize.Height < 35) {
				return;
			}
			newSize.Height -= 25;
			chart1.Size = newSize;

			int width = tympControlPanel.Width;
			int height = tympControlPanel.Height - 35;

			ratio = ((double)(height - 30)) / ((double)((width - 30) * 0.2857142857142857));

			ratio *= ZoomRatio;

			// The cap keeps very tall panels or high zoom from stretching the axis past 15 units.
			if (ratio > 15) {
				ratio = 15;
			}

			double min = -ratio * 0.15;
			int intMax = (int)ratio;

			Axis yAxis = coordinateSystem.YAxis;

			int numLabels = intMax;

			yAxis.Max = ratio;
			maxY = ratio;

			yAxis.Min = min;

			// The volume axis copies the main range so that the bar's height reads against the
			// same scale as the curves.
			volCurve.CoordinateSystem.YAxis.Max = ratio;
			volCurve.CoordinateSystem.YAxis.Min = min;

			// DataList is the top edge of the fill and DataList2 the bottom edge, both spanning
			// the full x range.
			backgroundCurve.DataList.Clear();
			backgroundCurve.DataList2.Clear();

			// Sätter upp bakgrundskurvan. 
			backgroundCurve.DataList.Add(new XYPoint(-600, yAxis.Max));
			backgroundCurve.DataList.Add(new XYPoint(450, yAxis.Max));
			backgroundCurve.DataList2.Add(new XYPoint(-600, yAxis.Min));
			backgroundCurve.DataList2.Add(new XYPoint(450, yAxis.Min));

			// Sätter upp kanten av grafen
			frameCurve.DataList.Clear();
			// Five points, with the last one returning to the first, close the rectangle.
			frameCurve.DataList.Add(new XYPoint(-600, yAxis.Max));
			frameCurve.DataList.Add(new XYPoint(450, yAxis.Max));
			frameCurve.DataList.Add(new XYPoint(450, yAxis.Min));
			frameCurve.DataList.Add(new XYPoint(-600, yAxis.Min));
			frameCurve.DataList.Add(new XYPoint(-600, yAxis.Max));

			//sätter upp grid i "containern"
			yAxis.ClearLabels();
			yAxis.AddLabels(0, intMax, numLabels);
			yAxis.SetAutoGrid(0, intMax, numLabels, LineStyle.None);
		}

		#region Mouse eventhandlers

		/// <summary>
		/// Mouse enter and mouse down eventhandlers is content independent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void bottomMarker_MarkerSelected(object sender, EventArgs e) {			
			// Hooked to chart MouseEnter in the constructor, so hovering over the chart counts as
			// selecting the marker.
			isSelected = true;
		}

		/// <summary>
		/// Mouse enter and mouse release eventhandlers is content independent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void bottomMarker_MarkerDeselected(object sender, EventArgs e) {
			isSelected = false;
		}
		#endregion

		public int MaxPressure {
			get { return maxPressure; }
			set { maxPressure = value; }
		}

		public int MinPressure {
			get { return minPressure; }
			set { minPressure = value; }
		}

		public bool ShowGraphTitle {
			get { return showGraphTitle; }
			set {
				showGraphTitle = value;
				if (showGraphTitle) {
					chart1.TitleText = graphTitle;
				} else {
					chart1.TitleText = "";
				}
			}
		}

		public bool IsSPTPreTymp {
			get { return isSPTPreTymp; }
			set { isSPTPreTymp = value; }
		}

		public EarSide EarSide {
			get { return earSide; }
			set {
				// Tints the background at alpha 30 by ear, then removes and re-adds it at layer
				// -100 so that the chart picks up the new color.
				earSide = value;
				switch (earSide) {
					case EarSide.Left:
						backgroundCurve.Color2 = Color.FromArgb(30, Color.Blue);
						break;

					case EarSide.Right:
						backgroundCurve.Color2 = Color.FromArgb(30, Color.Red);
						break;

					case EarSide.Undefined:
						backgroundCurve.Color2 = Color.FromArgb(30, Color.Black);
						break;
				}
				chart1.RemoveCurve(backgroundCurve);
				chart1.AddCurve(-100, backgroundCurve);
				chart1.UpdateUi();

			}
		}

		public bool IsRunning {
			get { return isRunning; }
			set { isRunning = value; }
		}

		public int CurrentTestIndex {
			get { return currentTestIndex; }
			set { currentTestIndex = value; }
		}


		/// <summary>
		/// The title text is kept even when hidden, so turning ShowGraphTitle on later shows the
		/// latest value.
		/// </summary>
		public string GraphTitle {
			get { return graphTitle; }
			set {
				graphTitle = value;
				if (ShowGraphTitle) {
					chart1.TitleText = value;
				}
			}
		}

		public int GraphWidth {
			get { return chart1.ClientRectangle.Width; }
		}

		public int GraphHeight {
			get { return chart1.ClientRectangle.Height; }
		}

		public bool ShowVolumeGraph {
			get { return showVolumeGraph; }
			set {
				showVolumeGraph = value;
				// Clearing the bar here matches SetEarVolume, which skips positive volumes while
				// the graph is hidden.
				if (!value) {
					volCurve.DataList.Clear();
				}

				chart1.UpdateUi();
			}
		}

		public bool AutoZoom {
			get { return autoZoom; }
			set { autoZoom = value; }
		}

		public event ZoomFactorChangedDelegate ZoomFactorChanged;
		
		public double ZoomRatio {
			get { return zoomRatio; }
			set {

				// The equality check uses the value before clamping, so requesting 8 when already
				// at 4 still clamps to 4, resizes and fires the event again.
				if (zoomRatio != value) {
					if (value > 4) {
						value = 4;
					}
					if (value < 0.5) {
						value = 0.5;
					}
					zoomRatio = value;

					ResizeGraph();
					if (ZoomFactorChanged != null) {
						ZoomFactorChanged(zoomRatio);
					}
				}

			}
		}

		public bool NormativeBoxVisable {
			get { return normativeBoxVisable; }
			set {
				// Layers -50 and -49 put the box above the background and below the curves on
				// layer 1; removal checks existence first, because UpdateGraph may have omitted
				// the curves.
				if (normativeBoxVisable != value) {
					normativeBoxVisable = value;
					if (normativeBoxVisable) {
						chart1.AddCurve(-49, normativeFrame);
						chart1.AddCurve(-50, normativeBackground);
					}
					else {
						if (chart1.CurveExist(normativeFrame)) {
							chart1.RemoveCurve(normativeFrame);
						}
						if (chart1.CurveExist(normativeBackground)) {
							chart1.RemoveCurve(normativeBackground);
						}
					}
				}
			}
		}

		public void SetNormativeBox(int minPressure, int maxPressure,
				double minVolume, double maxVolume) {
			normativeBoxMinPressure = minPressure;
			normativeBoxMaxPressure = maxPressure;
			normativeBoxMinVolume = minVolume;
			normativeBoxMaxVolume = maxVolume;
			SetupNormativeBox();
		}

		/// <summary>
		/// In the compensated view the box is drawn at the raw normative volumes, because the
		/// curves already have the ear volume subtracted; otherwise it is raised by volume times
		/// the conversion ratio, so a volume of 1.0 at 226 turns a 0.3..1.5 box into 1.3..2.5.
		/// </summary>
		private void SetupNormativeBox() {
			double val = convertionRatioBetweenMlMmoh;
			val = 1;
			if (showCompensated) {
				normativeBackground.DataList.Clear();
				normativeBackground.DataList.Add(new XYPoint(
						normativeBoxMinPressure, normativeBoxMaxVolume * val));
				normativeBackground.DataList.Add(new XYPoint(
						normativeBoxMaxPressure, normativeBoxMaxVolume * val));

				normativeBackground.DataList2.Clear();
				normativeBackground.DataList2.Add(new XYPoint(
						normativeBoxMinPressure, normativeBoxMinVolume * val));
				normativeBackground.DataList2.Add(new XYPoint(
						normativeBoxMaxPressure, normativeBoxMinVolume * val));

				normativeFrame.DataList.Clear();
				normativeFrame.DataList.Add(new XYPoint(
						normativeBoxMinPressure, normativeBoxMaxVolume * val));
				normativeFrame.DataList.Add(new XYPoint(
						normativeBoxMaxPressure, normativeBoxMaxVolume * val));
				normativeFrame.DataList.Add(new XYPoint(
						normativeBoxMaxPressure, normativeBoxMinVolume * val));
				normativeFrame.DataList.Add(new XYPoint(
						normativeBoxMinPressure, normativeBoxMinVolume * val));
				normativeFrame.DataList.Add(new XYPoint(
						normativeBoxMinPressure, normativeBoxMaxVolume * val));
			}
			else {
                normativeBackground.DataList.Clear();
                normativeFrame.DataList.Clear();
				// With no ear volume known, the uncompensated box is left empty instead of being
				// drawn at an unshifted height.
				if (volume == 0) {
                    return;
                }
				double compensate = volume * convertionRatioBetweenMlMmoh;
				normativeBackground.DataList.Add(new XYPoint(
						normativeBoxMinPressure,
						(normativeBoxMaxVolume + compensate) * val));
				normativeBackground.DataList.Add(new XYPoint(
						normativeBoxMaxPressure,
						(normativeBoxMaxVolume + compensate) * val));

				normativeBackground.DataList2.Clear();
				normativeBackground.DataList2.Add(new XYPoint(
						normativeBoxMinPressure,
						(normativeBoxMinVolume + compensate) * val));
				normativeBackground.DataList2.Add(new XYPoint(
						normativeBoxMaxPressure,
						(normativeBoxMinVolume + compensate) * val));

				normativeFrame.DataList.Add(new XYPoint(
						normativeBoxMinPressure,
						(normativeBoxMaxVolume + compensate) * val));
				normativeFrame.DataList.Add(new XYPoint(
						normativeBoxMaxPressure,
						(normativeBoxMaxVolume + compensate) * val));
				normativeFrame.DataList.Add(new XYPoint(
						normativeBoxMaxPressure,
						(normativeBoxMinVolume + compensate) * val));
				normativeFrame.DataList.Add(new XYPoint(
						normativeBoxMinPressure,
						(normativeBoxMinVolume + compensate) * val));
				normativeFrame.DataList.Add(new XYPoint(
						normativeBoxMinPressure,
						(normativeBoxMaxVolume + compensate) * val));
			}
			
			chart1.UpdateUi();
		}

		#region IPressureInfoObject Members

		/// <summary>
		/// The square marker sits at the measured pressure on the y = 0 line.
		/// </summary>
		internal void SetPressure(int measured, int target) {
			truePressureMarker.Position = new XYPoint(measured, 0);
			chart1.UpdateUi();
		}

		internal void ShowPressureMarker(bool reset) {
			if (!chart1.MarkerExist(truePressureMarker)) {
				chart1.AddMarker(truePressureMarker);
			}
			// Reset puts the marker back at pressure 0 even when it was already shown.
			if (reset) {
				truePressureMarker.Position = new XYPoint(0, 0);
			}
		}

		internal void HidePressureMarker() {
			if (chart1.MarkerExist(truePressureMarker)) {
				chart1.RemoveMarker(truePressureMarker);
			}
            chart1.UpdateUi();
		}

		#endregion

        private void GenerelTympControl_Paint(object sender, PaintEventArgs e) {
			// The factor is 1 at 96 DPI and 0.6667 at 144 DPI; xFactor starts at 1, so at 96 DPI
			// the axis fonts are never replaced here.
			double newFactor = 96 / e.Graphics.DpiX;
			if (newFactor!=xFactor) {
				xFactor = newFactor;
				// The conversion for the text size is obtained by trial and error, only approximated.
				// will be different for different renderers and monitors

				double conversion = (newFactor + (1-newFactor)/2)*10;
				coordinateSystem.XAxis.NormalFont = new Font("Tahoma", (float)conversion, FontStyle.Regular, GraphicsUnit.Pixel);
				coordinateSystem.YAxis.NormalFont = new Font("Tahoma", (float)conversion, FontStyle.Regular, GraphicsUnit.Pixel);
			}
        }

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
			// UI elements are released after the base dispose. They are also released at
			// construction, so this method has to cope with fields that are already null.
			// A finalizer leaves them to their own.
			if (disposing)
				DisposeAllUIElements();
		}

		/// <summary>
		/// Releases the chart parts in a fixed order, each behind a null check, so it can run at
		/// construction and again on Dispose.
		/// </summary>
		private void DisposeAllUIElements() {
			if (volCurve != null) {
				volCurve.Dispose();
				volCurve = null;
			}
			if (backgroundCurve != null) {
				backgroundCurve.Dispose();
				backgroundCurve = null;
			}
			if (frameCurve != null) {
				frameCurve.Dispose();
				frameCurve = null;
			}
			if (normativeBackground != null) {
				normativeBackground.Dispose();
				normativeBackground = null;
			}
			if (normativeFrame != null) {
				normativeFrame.Dispose();
				normativeFrame = null;
			}
			coordinateSystem = null;

			if (manualModeTracer != null) {
				// Clearing isManualMode and emptying the tracer make the drain worker's loop
				// condition false, so that loop stops.
				isManualMode = false;
				manualModeTracer.DataList.Clear();
				manualModeTracer.Dispose();
				manualModeTracer = null;
			}

			DisposeAllCurves();

			yCurves = null;
			bCurves = null;
			gCurves = null;

			if (chart1 != null) {
				// Unsubscribing with a new delegate instance works because delegate removal
				// matches on target and method.
				chart1.MouseEnter -= new EventHandler(bottomMarker_MarkerSelected);
				chart1.MouseLeave -= new EventHandler(bottomMarker_MarkerDeselected);
			}
			if (bottomMarker != null) {
				bottomMarker.MarkerMoved -= new MarkerMovedDelegate(bottomMarker_MarkerMoved);
				bottomMarker = null;
			}

			chart1 = null;
			coordinateSystem = null;
			
		}

		/// <summary>
		/// Disposes every Y, G and B curve and empties the lists, keeping the list objects
		/// themselves so that UpdateGraph can refill them.
		/// </summary>
		private void DisposeAllCurves() {
			if (yCurves != null) {
				for (int i = 0; i < yCurves.Count; i++) {
					yCurves[i].Dispose();
					yCurves[i] = null;
				}
				yCurves.Clear();
			}
			if (gCurves != null) {
				for (int i = 0; i < gCurves.Count; i++) {
					gCurves[i].Dispose();
					gCurves[i] = null;
				}
				gCurves.Clear();
			}
			if (bCurves != null) {
				for (int i = 0; i < bCurves.Count; i++) {
					bCurves[i].Dispose();
					bCurves[i] = null;
				}
				bCurves.Clear();
			}

			// Each curve rebuild also unsubscribes from manual pressure events; UpdateGraph
			// subscribes again right after its rebuild.
			if (TestManager.Instance() != null) {
				TestManager.Instance().newManualPressure -= new NewManualPressureDelegate(GenerelTympControl_newManualPressure);
			}
		}
    }
}
