/*
 * Displays a probe check chart, a stimulus chart and a response waveform chart for each ear, and
 * fills them from the events of the instance returned by TestManager.Instance(). The session load,
 * test index change, bulk data and probe data handlers copy a stored test's or a live
 * measurement's lists into fresh curve lists, derive the noise and average curves from the two
 * response buffers, and place the A and B markers through SetWaveformMarkers. Handlers that can
 * arrive off the UI thread repost themselves there with BeginInvoke. The bulk, probe, index change
 * and clear paths share one lock, and the bulkData flag stops the marker handlers from shifting
 * buffers while code moves the markers. Dragging a response or reproducibility window marker
 * mirrors it to the other ear's chart and writes the value into the current session's test and the
 * current protocol, while resizing splits the table columns between the ears and between each
 * ear's response and stimulus panels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralHardware.TEOAE;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TECommonTestUI;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.UI.TETestUI.Properties;

namespace ZALNERO.TEOAE.UI.TETestUI
{
    /// <summary>
    /// Shows, per ear, the probe check, the stimulus and the response waveforms, and keeps them in
    /// step with the test manager's session, protocol and live data.
    /// </summary>
    public class ProbeView : UserControl
    {
        /// <summary>
        /// Raised when either ear's response-window marker is moved; isLowerMarker tells the start
        /// marker from the end marker.
        /// </summary>
        public delegate void ClickMarkerMovedDelegate(bool isLowerMarker, double position);
        /// <summary>
        /// Raised by both response charts' ResponseClickMarkerMoved handlers before the other chart
        /// is moved to match. Subscribers get the same position that is also written into the
        /// current session test and protocol at the current index.
        /// </summary>
        public event ClickMarkerMovedDelegate ClickMarkerMoved;

        /// <summary>
        /// Used with BeginInvoke to re-run a handler on the UI thread.
        /// </summary>
        private delegate void onBulkDelegate(int testIndex);
        /// <summary>
        /// Matches tm_onProbeData so BeginInvoke can pass the probe data back into it as its only
        /// argument on the UI thread.
        /// </summary>
        private delegate void onProbeDelegate(TEProbeData probedata);
        /// <summary>
        /// Matches tm_onRunningData for the same reposting through BeginInvoke.
        /// </summary>
        private delegate void onRunningDataDelegate(RunningData rData);

        /// <summary>
        /// True puts both ears side by side, each waveform panel at half the control width. False
        /// gives the full width to the ear held in earside and zero width to the other.
        /// </summary>
        private bool dualView = true;
        /// <summary>
        /// The ear this view follows. Live probe and bulk data are accepted only when it equals the
        /// manager's active ear, and in single view it decides which ear's panels get the width.
        /// </summary>
        private EarSide earside = EarSide.Right;
        /// <summary>
        /// Row split that SetTableLayout applies. The constructor sets it to Both, which falls into
        /// the even 50/50 branch there.
        /// </summary>
        private ProbeViewType curveview;
        /// <summary>
        /// Shared manager. The constructor subscribes to its events, and every handler reads
        /// sessions, the protocol, the current test index, the active ear and the test status from
        /// it.
        /// </summary>
        private readonly TestManager tm = TestManager.Instance();
        /// <summary>
        /// -1 means no bulk update has been shown yet.
        /// </summary>
        private int currentIndex = -1;
        /// <summary>
        /// True only inside the locked body of tm_onBulkData. All four marker-moved handlers return
        /// at once while it is set.
        /// </summary>
        private bool bulkData;
        /// <summary>
        /// Extra resize passes still to run, set through Activate.
        /// </summary>
        private int timestoupdate;
        /// <summary>
        /// Last version passed to the BulkVersion setter. Equal values are ignored there, so the Y
        /// axis is only rescaled when the data version changes.
        /// </summary>
        private int currentBulkVersion;

        // Curves
        private LineCurve probeCurveLeft;
        private LineCurve probeCurveRight;
        private LineCurve clickCurveLeft;
        private LineCurve clickCurveRight;
        /// <summary>
        /// A and B curves hold copies of a test's two response buffers. The marker handlers replace
        /// their points in place when a marker is dragged.
        /// </summary>
        private LineCurve responseBufALeft;
        private LineCurve responseBufBLeft;
        private LineCurve responseBufARight;
        private LineCurve responseBufBRight;
        /// <summary>
        /// Noise curves hold A minus B per sample, built by GetAccumulatedNoise. Only the Noise
        /// view shows them.
        /// </summary>
        private LineCurve responseNoiseLeft;
        private LineCurve responseNoiseRight;
        /// <summary>
        /// Average curves hold the per-sample mean of A and B, built by GetAverageResponse. Only
        /// the Average view shows them.
        /// </summary>
        private LineCurve responseAverageLeft;
        private LineCurve responseAverageRight;

        // Markers
        private PointMarker responseLeftAMarker;
        private PointMarker responseLeftBMarker;
        private PointMarker responseRightAMarker;
        private PointMarker responseRightBMarker;
        /// <summary>
        /// Sample positions in each buffer where the A and B markers sit. GetXIndex finds them from
        /// the recording window start and end, and they are kept across bulk updates until the
        /// matching found flag is cleared.
        /// </summary>
        private int leftAMarkerIndex, leftBMarkerIndex, rightAMarkerIndex, rightBMarkerIndex;
        /// <summary>
        /// False makes the next SetWaveformMarkers call look up that ear's marker indices again.
        /// Session load, test start and test index change clear both flags; Clear leaves them as
        /// they are.
        /// </summary>
        private bool leftMarkerIndexFound, rightMarkerIndexFound;
        /// <summary>
        /// Guards the curve lists between the bulk, probe, index change and clear paths.
        /// </summary>
        private object lockObject = new object();

        /// <summary>
        /// Last shift each marker handler applied to its buffer. Each value is written and read
        /// only inside its own handler.
        /// </summary>
        private double leftAOffset, leftBOffset, rightAOffset, rightBOffset;
        /// <summary>
        /// Current response view, stored by the ResponseViewType setter. SetWaveformMarkers reads
        /// it to decide whether a newly placed marker may be shown.
        /// </summary>
        private ResponseViewType responseView;

        public ProbeView()
        {
            // Must come first, because every chart, panel and menu item used below is created
            // there.
            InitializeComponent();
            this.curveview = ProbeViewType.Both;
            // Each curve is created by the chart it belongs to, takes that chart's coordinate
            // system and is then added to it. Each response chart ends up with four curves: A, B,
            // noise and average.
            this.probeCurveLeft = this.shadedChartProbeLeft.NewCurve<LineCurve>();
            this.probeCurveRight = this.shadedChartProbeRight.NewCurve<LineCurve>();
            this.clickCurveLeft = this.teChartClickLeft.NewCurve<LineCurve>();
            this.clickCurveRight = this.teChartClickRight.NewCurve<LineCurve>();
            this.responseBufALeft = this.teChartClickResponceLeft.NewCurve<LineCurve>();
            this.responseBufBLeft = this.teChartClickResponceLeft.NewCurve<LineCurve>();
            this.responseBufARight = this.teChartClickResponceRight.NewCurve<LineCurve>();
            this.responseBufBRight = this.teChartClickResponceRight.NewCurve<LineCurve>();
            this.responseNoiseLeft = this.teChartClickResponceLeft.NewCurve<LineCurve>();
            this.responseNoiseRight = this.teChartClickResponceRight.NewCurve<LineCurve>();
            this.responseAverageLeft = this.teChartClickResponceLeft.NewCurve<LineCurve>();
            this.responseAverageRight = this.teChartClickResponceRight.NewCurve<LineCurve>();
            this.probeCurveLeft.CoordinateSystem = this.shadedChartProbeLeft.CoordinateSystem;
            this.probeCurveRight.CoordinateSystem = this.shadedChartProbeRight.CoordinateSystem;
            this.clickCurveLeft.CoordinateSystem = this.teChartClickLeft.CoordinateSystem;
            this.clickCurveRight.CoordinateSystem = this.teChartClickRight.CoordinateSystem;
            this.responseBufALeft.CoordinateSystem = this.teChartClickResponceLeft.CoordinateSystem;
            this.responseBufBLeft.CoordinateSystem = this.teChartClickResponceLeft.CoordinateSystem;
            this.responseBufARight.CoordinateSystem = this.teChartClickResponceRight.CoordinateSystem;
            this.responseBufBRight.CoordinateSystem = this.teChartClickResponceRight.CoordinateSystem;
            this.responseNoiseLeft.CoordinateSystem = this.teChartClickResponceLeft.CoordinateSystem;
            this.responseNoiseRight.CoordinateSystem = this.teChartClickResponceRight.CoordinateSystem;
            this.responseAverageLeft.CoordinateSystem = this.teChartClickResponceLeft.CoordinateSystem;
            this.responseAverageRight.CoordinateSystem = this.teChartClickResponceRight.CoordinateSystem;
            this.probeCurveLeft.Color = Color.DarkOrange;
            this.probeCurveRight.Color = Color.DarkOrange;
            this.clickCurveLeft.Color = Color.Gray;
            this.clickCurveRight.Color = Color.Gray;
            // Buffers A and B and their markers take their colours from the same TEConstants
            // values, so each marker matches its curve on both ears.
            this.responseBufALeft.Color = TEConstants.ResponseColorA;
            this.responseBufBLeft.Color = TEConstants.ResponseColorB;
            this.responseBufARight.Color = TEConstants.ResponseColorA;
            this.responseBufBRight.Color = TEConstants.ResponseColorB;
            this.responseNoiseLeft.Color = Color.Gray;
            this.responseNoiseRight.Color = Color.Gray;
            this.responseAverageLeft.Color = Colors.Blue;
            this.responseAverageRight.Color = Colors.Red;
            this.clickCurveLeft.LineWidth = 1f;
            this.clickCurveLeft.LineWidth = 1f;
            this.responseBufALeft.LineWidth = 1f;
            this.responseBufBLeft.LineWidth = 1f;
            this.responseBufARight.LineWidth = 1f;
            this.responseBufBRight.LineWidth = 1f;
            this.responseNoiseLeft.LineWidth = 1f;
            this.responseNoiseRight.LineWidth = 1f;
            // Noise and average curves start hidden; Buffer is the starting view.
            this.responseNoiseLeft.Hidden = true;
            this.responseNoiseRight.Hidden = true;
            this.responseAverageLeft.LineWidth = 1f;
            this.responseAverageRight.LineWidth = 1f;
            this.responseAverageLeft.Hidden = true;
            this.responseAverageRight.Hidden = true;
            this.shadedChartProbeLeft.AddCurve(this.probeCurveLeft);
            this.shadedChartProbeRight.AddCurve(this.probeCurveRight);
            this.teChartClickLeft.AddCurve(this.clickCurveLeft);
            this.teChartClickRight.AddCurve(this.clickCurveRight);
            this.teChartClickResponceLeft.AddCurve(this.responseBufALeft);
            this.teChartClickResponceLeft.AddCurve(this.responseBufBLeft);
            this.teChartClickResponceRight.AddCurve(this.responseBufARight);
            this.teChartClickResponceRight.AddCurve(this.responseBufBRight);
            this.teChartClickResponceLeft.AddCurve(this.responseNoiseLeft);
            this.teChartClickResponceRight.AddCurve(this.responseNoiseRight);
            this.teChartClickResponceLeft.AddCurve(this.responseAverageLeft);
            this.teChartClickResponceRight.AddCurve(this.responseAverageRight);
            // One point marker per buffer per ear, all on the response charts. Each marker's
            // MarkerMoved handler shifts the buffer it belongs to.
            this.responseLeftAMarker = this.teChartClickResponceLeft.NewPointMarker(
                false, true, ContentAlignment.MiddleCenter);
            this.responseLeftBMarker = this.teChartClickResponceLeft.NewPointMarker(
                false, true, ContentAlignment.MiddleCenter);
            this.responseRightAMarker = this.teChartClickResponceRight.NewPointMarker(
                false, true, ContentAlignment.MiddleCenter);
            this.responseRightBMarker = this.teChartClickResponceRight.NewPointMarker(
                false, true, ContentAlignment.MiddleCenter);
            this.responseLeftAMarker.PointType = PointType.FilledSquare;
            this.responseLeftBMarker.PointType = PointType.FilledSquare;
            this.responseRightAMarker.PointType = PointType.FilledSquare;
            this.responseRightBMarker.PointType = PointType.FilledSquare;
            this.responseLeftAMarker.PointSize = 10;
            this.responseLeftBMarker.PointSize = 10;
            this.responseRightAMarker.PointSize = 10;
            this.responseRightBMarker.PointSize = 10;
            this.responseLeftAMarker.Color = TEConstants.ResponseColorA;
            this.responseLeftBMarker.Color = TEConstants.ResponseColorB;
            this.responseRightAMarker.Color = TEConstants.ResponseColorA;
            this.responseRightBMarker.Color = TEConstants.ResponseColorB;
            this.responseLeftAMarker.CoordinateSystem =
                this.teChartClickResponceLeft.CoordinateSystem;
            this.responseLeftBMarker.CoordinateSystem =
                this.teChartClickResponceLeft.CoordinateSystem;
            this.responseRightAMarker.CoordinateSystem =
                this.teChartClickResponceRight.CoordinateSystem;
            this.responseRightBMarker.CoordinateSystem =
                this.teChartClickResponceRight.CoordinateSystem;
            this.teChartClickResponceLeft.AddMarker(this.responseLeftAMarker);
            this.teChartClickResponceLeft.AddMarker(this.responseLeftBMarker);
            this.teChartClickResponceRight.AddMarker(this.responseRightAMarker);
            this.teChartClickResponceRight.AddMarker(this.responseRightBMarker);
            // Markers stay hidden until an ear has both buffers to place them on.
            this.responseLeftAMarker.Hidden = true;
            this.responseLeftBMarker.Hidden = true;
            this.responseRightAMarker.Hidden = true;
            this.responseRightBMarker.Hidden = true;
            // Response window and reproducibility window marker moves on either response chart go
            // to handlers that mirror the move to the other ear's chart and store the value.
            this.teChartClickResponceRight.ResponseClickMarkerMoved
                += teChartClickResponceRight_clickMarkerMoved;
            this.teChartClickResponceLeft.ResponseClickMarkerMoved
                += teChartClickResponceLeft_clickMarkerMoved;
            this.teChartClickResponceRight.ReproClickMarkerMoved
                += teChartClickResponceRight_ReproClickMarkerMoved;
            this.teChartClickResponceLeft.ReproClickMarkerMoved
                += teChartClickResponceLeft_ReproClickMarkerMoved;
            // Mouse-up on either response chart hides the vertical line on both stimulus charts,
            // ending what the lower response marker drag started.
            this.teChartClickResponceRight.OnMouseUp
                += teChartClickResponceRight_MouseUp;
            this.teChartClickResponceLeft.OnMouseUp
                += teChartClickResponceLeft_MouseUp;
            this.responseLeftAMarker.MarkerMoved += responseLeftAMarker_MarkerMoved;
            this.responseLeftBMarker.MarkerMoved += responseLeftBMarker_MarkerMoved;
            this.responseRightAMarker.MarkerMoved += responseRightAMarker_MarkerMoved;
            this.responseRightBMarker.MarkerMoved += responseRightBMarker_MarkerMoved;
            // The manager is a shared instance; several of its events arrive off the UI thread and
            // are marshalled in their handlers.
            this.tm.onBulkData += tm_onBulkData;
            this.tm.onRunningData += tm_onRunningData;
            this.tm.onProbeData += tm_onProbeData;
            this.tm.onTestIndexChange += tm_TestIndexChange;
            this.tm.onSessionLoaded += tm_onSessionLoaded;
            this.tm.onStartTest += tm_onStartTest;
            this.tm.onEndTest += tm_onEndTest;
            this.tm.onProtocolLoaded += tm_onProtocolLoaded;
            // These resource titles replace the titles set in InitializeComponent.
            this.teChartClickLeft.TitleText = Resources.String_Stimulus;
            this.teChartClickRight.TitleText = Resources.String_Stimulus;
            this.shadedChartProbeLeft.TitleText = Resources.String_ProbeCheck;
            this.shadedChartProbeRight.TitleText = Resources.String_ProbeCheck;
            this.teChartClickResponceLeft.TitleText = Resources.String_ResponseWaveform;
            this.teChartClickResponceRight.TitleText = Resources.String_ResponseWaveform;
            // Both response charts share one context menu, so a view chosen on either ear applies
            // to both.
            this.teChartClickResponceLeft.ContextMenu = contextmenu1;
            this.teChartClickResponceRight.ContextMenu = contextmenu1;
            // Must run after the curves and markers exist, since the view setter touches all of
            // them; it starts the panel in Buffer view with the matching menu check.
            bufferMenuItem_Click(null, null);
        }

        /// <summary>
        /// Hides every response curve and marker, then shows only the chosen view. Markers appear
        /// only in Buffer view, and only for an ear whose A and B buffers both hold data.
        /// </summary>
        private ResponseViewType ResponseViewType
        {
            set
            {
                // Stored before any curve is touched, so SetWaveformMarkers can later check which
                // view is active.
                this.responseView = value;
                this.responseBufALeft.Hidden = true;
                this.responseBufBLeft.Hidden = true;
                this.responseBufARight.Hidden = true;
                this.responseBufBRight.Hidden = true;
                this.responseNoiseLeft.Hidden = true;
                this.responseNoiseRight.Hidden = true;
                this.responseAverageLeft.Hidden = true;
                this.responseAverageRight.Hidden = true;
                this.responseLeftAMarker.Hidden = true;
                this.responseLeftBMarker.Hidden = true;
                this.responseRightAMarker.Hidden = true;
                this.responseRightBMarker.Hidden = true;
                // Every curve and marker was hidden above, so only the branch taken decides what
                // shows. A view value not named in the switch leaves both response charts empty.
                switch (this.responseView)
                {
                    case ResponseViewType.Average:
                        this.responseAverageLeft.Hidden = false;
                        this.responseAverageRight.Hidden = false;
                        break;
                    case ResponseViewType.Noise:
                        this.responseNoiseLeft.Hidden = false;
                        this.responseNoiseRight.Hidden = false;
                        break;
                    case ResponseViewType.Buffer:
                        this.responseBufALeft.Hidden = false;
                        this.responseBufBLeft.Hidden = false;
                        this.responseBufARight.Hidden = false;
                        this.responseBufBRight.Hidden = false;
                        // Checks the displayed lists, so an ear emptied by Clear or by an index
                        // change without data keeps its markers hidden even in Buffer view.
                        if (this.responseBufALeft.DataList.Count > 0
                            && this.responseBufBLeft.DataList.Count > 0)
                        {
                            this.responseLeftAMarker.Hidden = false;
                            this.responseLeftBMarker.Hidden = false;
                        }
                        if (this.responseBufARight.DataList.Count > 0
                            && this.responseBufBRight.DataList.Count > 0)
                        {
                            this.responseRightAMarker.Hidden = false;
                            this.responseRightBMarker.Hidden = false;
                        }
                        break;
                }
                // Both response charts are redrawn because the setter changed curves and markers
                // on each of them.
                this.teChartClickResponceLeft.UpdateUi();
                this.teChartClickResponceRight.UpdateUi();
            }
        }

        /// <summary>
        /// The three menu items act as a radio group: the chosen item is checked, the other two are
        /// unchecked, and then the view setter does the curve work.
        /// </summary>
        private void AverageMenuitem_Click(object sender, EventArgs e)
        {
            this.menuItemAvarage.Checked = true;
            this.menuItemBuffer.Checked = false;
            this.menuItemNoise.Checked = false;
            this.ResponseViewType = ResponseViewType.Average;
        }

        /// <summary>
        /// Also called with null arguments from the constructor; neither argument is read.
        /// </summary>
        private void bufferMenuItem_Click(object sender, EventArgs e)
        {
            this.menuItemAvarage.Checked = false;
            this.menuItemBuffer.Checked = true;
            this.menuItemNoise.Checked = false;
            this.ResponseViewType = ResponseViewType.Buffer;
        }

        private void noiseMenuitem_Click(object sender, EventArgs e)
        {
            this.menuItemAvarage.Checked = false;
            this.menuItemBuffer.Checked = false;
            this.menuItemNoise.Checked = true;
            this.ResponseViewType = ResponseViewType.Noise;
        }
        
        private void responseRightBMarker_MarkerMoved(XYPoint position)
        {
            // While a bulk update moves this marker to a stored sample, the move must not shift
            // the right B buffer.
            if (this.bulkData) { return; }
            // Same shift as the left A marker: the offset is taken against the current, already
            // shifted value, so repeated drags do not add up twice.
            this.rightBOffset = position.Y - this.responseBufBRight.DataList[this.rightBMarkerIndex].Y;
            // Every point keeps its X and gets the same Y offset. A marker index at or past the
            // end of the list would fail on the read above, so the index must still fit the
            // displayed buffer.
            for (int i = 0; i < this.responseBufBRight.DataList.Count; i++)
            { this.responseBufBRight.DataList[i] = new XYPoint(
              this.responseBufBRight.DataList[i].X,
              this.responseBufBRight.DataList[i].Y + this.rightBOffset); }
            // Only the right response chart is redrawn, since the shifted buffer lives there.
            this.teChartClickResponceRight.UpdateUi();
        }

        private void responseRightAMarker_MarkerMoved(XYPoint position)
        {
            if (this.bulkData) { return; }
            // Same shift for the right A buffer, measured at rightAMarkerIndex. With the sample at
            // -0.02 and the marker dragged to 0.08, every point rises by 0.10.
            this.rightAOffset = position.Y - this.responseBufARight.DataList[this.rightAMarkerIndex].Y;
            for (int i = 0; i < this.responseBufARight.DataList.Count; i++)
            { this.responseBufARight.DataList[i] = new XYPoint(
              this.responseBufARight.DataList[i].X,
              this.responseBufARight.DataList[i].Y + this.rightAOffset); }
            this.teChartClickResponceRight.UpdateUi();
        }

        private void responseLeftBMarker_MarkerMoved(XYPoint position)
        {
            if (this.bulkData) { return; }
            // The left B buffer is shifted so its sample at leftBMarkerIndex lands on the dragged
            // marker's Y.
            this.leftBOffset = position.Y - this.responseBufBLeft.DataList[this.leftBMarkerIndex].Y;
            for (int i = 0; i < this.responseBufBLeft.DataList.Count; i++)
            {
                this.responseBufBLeft.DataList[i] = new XYPoint(
                    this.responseBufBLeft.DataList[i].X,
                    this.responseBufBLeft.DataList[i].Y + this.leftBOffset);
            }
            this.teChartClickResponceLeft.UpdateUi();
        }

        private void responseLeftAMarker_MarkerMoved(XYPoint position)
        {
            // Skipped while bulk data is being loaded, because the loader moves the markers itself
            // and that must not shift the buffers.
            if (this.bulkData) { return; }
            // The whole A buffer is shifted by the gap between the dragged marker and the sample
            // at its stored index, so that sample lands on the marker. If the sample is at 0.05
            // and the marker is dragged to 0.15, every point moves up by 0.10. Only the displayed
            // list changes; the noise and average curves and the stored test keep their values.
            this.leftAOffset = position.Y - this.responseBufALeft.DataList[this.leftAMarkerIndex].Y;
            for (int i = 0; i < this.responseBufALeft.DataList.Count; i++)
            { this.responseBufALeft.DataList[i] = new XYPoint(
                this.responseBufALeft.DataList[i].X,
                this.responseBufALeft.DataList[i].Y + this.leftAOffset); }
            this.teChartClickResponceLeft.UpdateUi();
        }

        /// <summary>
        /// Shows one test after a session load. It fills both ears' probe, stimulus and response
        /// curves, sets both response windows from that test's settings, places the markers and
        /// shows the probe fit results.
        /// </summary>
        private void tm_onSessionLoaded(bool iscurrent)
        {
            // With -1, the next bulk update counts as a new index and refreshes both ears.
            this.currentIndex = -1;

            TETest td = null;
            if (iscurrent)
            {
                // Prefers the first test of the current session. If that has none, it falls back
                // to the loaded session's first test and turns off marker dragging on both
                // response charts.
                if (tm.DataManagerObj.CurrentSession.Tests.Count > 0)
                {
                    td = tm.DataManagerObj.CurrentSession.Tests[0].Copy;
                }
                else
                {
                    if (tm.DataManagerObj.LoadedSession.Tests.Count > 0)
                    {
                        td = tm.DataManagerObj.LoadedSession.Tests[0].Copy;
                    }

                    teChartClickResponceLeft.MarkerDisabled = true;
                    teChartClickResponceRight.MarkerDisabled = true;
                }
            }
            // Nothing is shown when iscurrent is false or neither session has a test.
            if (td == null) { return; }
            // Both ears are filled whatever earside or the test status is, unlike the bulk
            // handler. Each curve gets a new list built from the test's data.
            this.probeCurveLeft.DataList = new System.Collections.Generic.List<XYPoint>(td.LeftProbeData);
            this.clickCurveLeft.DataList = new System.Collections.Generic.List<XYPoint>(td.LeftSpikeData);
            this.responseBufALeft.DataList = new System.Collections.Generic.List<XYPoint>(td.LeftBufferA);
            this.responseBufBLeft.DataList = new System.Collections.Generic.List<XYPoint>(td.LeftBufferB);
            // Noise and average are built from the test's buffers, not from the lists just
            // assigned, so they never include a marker shift.
            this.responseNoiseLeft.DataList = GetAccumulatedNoise(td.LeftBufferA, td.LeftBufferB);
            this.responseAverageLeft.DataList = GetAverageResponse(td.LeftBufferA, td.LeftBufferB);
            this.teChartClickLeft.UpdateProbeClick(this.tm.TestStatus);
            this.probeCurveRight.DataList = new System.Collections.Generic.List<XYPoint>(td.RightProbeData);
            this.clickCurveRight.DataList = new System.Collections.Generic.List<XYPoint>(td.RightSpikeData);
            this.responseBufARight.DataList = new System.Collections.Generic.List<XYPoint>(td.RightBufferA);
            this.responseBufBRight.DataList = new System.Collections.Generic.List<XYPoint>(td.RightBufferB);
            this.responseNoiseRight.DataList = GetAccumulatedNoise(td.RightBufferA, td.RightBufferB);
            this.responseAverageRight.DataList = GetAverageResponse(td.RightBufferA, td.RightBufferB);
            this.teChartClickRight.UpdateProbeClick(this.tm.TestStatus);
            // Both response charts get the same recording and reproducibility window from the
            // chosen test's settings.
            this.teChartClickResponceRight.SetResponseWindowParams(
                td.Settings.RecordingWindowStart, td.Settings.RecordingWindowEnd,
                td.Settings.WaveReproducabilityStart, td.Settings.WaveReproducabilityEnd);
            this.teChartClickResponceLeft.SetResponseWindowParams(
                td.Settings.RecordingWindowStart, td.Settings.RecordingWindowEnd,
                td.Settings.WaveReproducabilityStart, td.Settings.WaveReproducabilityEnd);

            // Cleared before SetWaveformMarkers so the marker indices are looked up again from
            // this test's recording window.
            this.rightMarkerIndexFound = this.leftMarkerIndexFound = false;
            // SetWaveformMarkers reads the new test's buffers and windows, and each call only
            // touches the ear it is given.
            this.SetWaveformMarkers(EarSide.Left, td);
            this.SetWaveformMarkers(EarSide.Right, td);
            // Applied after the markers are placed so their visibility reflects the new buffers.
            this.ResponseViewType = ResponseViewType.Buffer;
            // A correlation of zero or below is shown as -1, no result.
            if (td.RightProbeCheckCorrelation > 0)
            {
                this.shadedChartProbeRight.SetProbeFitResult(td.RightProbeCheckCorrelation);
            }
            else
            {
                this.shadedChartProbeRight.SetProbeFitResult(-1);
            }
            if (td.LeftProbeCheckCorrelation > 0)
            {
                this.shadedChartProbeLeft.SetProbeFitResult(td.LeftProbeCheckCorrelation);
            }
            else
            {
                this.shadedChartProbeLeft.SetProbeFitResult(-1);
            }
            // All four charts that received data or a probe fit result are redrawn. The stimulus
            // charts were already refreshed through UpdateProbeClick above.
            this.shadedChartProbeLeft.UpdateUi();
            this.shadedChartProbeRight.UpdateUi();
            this.teChartClickResponceRight.UpdateUi();
            this.teChartClickResponceLeft.UpdateUi();
        }

        /// <summary>
        /// Prepares the view for a run: it picks the protocol, resets the probe fit of this view's
        /// ear to no result, returns to Buffer view and clears both marker index flags.
        /// </summary>
        private void tm_onStartTest(bool extend)
        {
            ProtocolSettings ps;
            // A stored session is run against the protocol saved with it; a live run uses the
            // protocol currently held by the setting holder.
            if (this.tm.IsHistoric) { ps = this.tm.DataManagerObj.LoadedSession.ProtocolSettings; }
            else { ps = this.tm.SettingHolderObj.CurrentProtocol; }
            // CurrentTestIndex must lie within the chosen protocol's test list for this read to
            // succeed.
            double tol = ps.Tests[this.tm.CurrentTestIndex].StimulusTolerance;
            // Only the probe fit of the ear this view is set to is reset.
            if (this.earside == EarSide.Left) { this.shadedChartProbeLeft.SetProbeFitResult(-1); }
            if (this.earside == EarSide.Right) { this.shadedChartProbeRight.SetProbeFitResult(-1); }
            // Buffer view is restored. Markers show again only for an ear whose displayed A and B
            // lists still hold data.
            this.ResponseViewType = ResponseViewType.Buffer;
            // The next bulk update for this run looks up the marker indices again.
            this.rightMarkerIndexFound = this.leftMarkerIndexFound = false;
        }

        private void tm_onEndTest(ZenveNo.GeneralHardware.TEOAE.EndTestData passresult)
        {
            // The end of a test is raised on the measurement's thread; the charts are only drawn
            // on the UI thread, which the form's window tells while the view has none of its own.
            Form form = FindForm();
            if (this.InvokeRequired || (form != null && form.InvokeRequired))
            {
                // The lambda re-enters this method on the UI thread, where neither check is true,
                // so the body below runs there.
                this.BeginInvoke(new MethodInvoker(() => tm_onEndTest(passresult)));
                return;
            }
            // Reads the current session's test at the current index, so that index must be valid
            // in the current session when a test ends.
            TETest td = this.tm.DataManagerObj.CurrentSession.Tests[this.tm.CurrentTestIndex];
            if (this.earside == EarSide.Left)
            {
                // The probe fit comes from the end-of-test result for the ear this view is set to.
                this.shadedChartProbeLeft.SetProbeFitResult(passresult.stimFFTCorr);
                this.shadedChartProbeLeft.UpdateUi();
            }
            if (this.earside == EarSide.Right)
            {
                this.shadedChartProbeRight.SetProbeFitResult(passresult.stimFFTCorr);
                this.shadedChartProbeRight.UpdateUi();
            }
        }

        /// <summary>
        /// Shows the test at index, taken from the loaded session when historic and otherwise from
        /// the current session. The bulk handler may refresh the data first; then, under the lock,
        /// each ear is filled from the test or emptied, and the response windows are set.
        /// </summary>
        private void tm_TestIndexChange(int index, bool keepUISettings)
        {
            TESession ses;
            if (this.tm.IsHistoric) { ses = this.tm.DataManagerObj.LoadedSession; }
            else { ses = this.tm.DataManagerObj.CurrentSession; }
            // index must be a valid position in the chosen session's tests, because the test is
            // read here before the count is compared below.
            TETest td = ses.Tests[index];

            // Cleared before the bulk call so SetWaveformMarkers inside it looks up fresh indices
            // for this test.
            this.rightMarkerIndexFound = this.leftMarkerIndexFound = false;
            // Bulk data may be posted to the UI thread with BeginInvoke and then runs after the
            // block below.
            if ((ses.Tests.Count > index) && (td.HasData(this.tm.EarSide)))
            {
                // On the UI thread this runs at once: it sets the markers, BulkVersion and
                // currentIndex, and the lists it writes are then replaced by the copies below.
                this.tm_onBulkData(index);
            }
            lock (this.lockObject)
            {
                // An ear without data is emptied, and its probe fit is set to -1, the value this
                // class uses for no result.
                if ((!td.HasData(EarSide.Left)))
                {
                    // The response lists are emptied in place, while the probe and stimulus curves
                    // get new empty lists.
                    this.responseBufALeft.DataList.Clear();
                    this.responseBufBLeft.DataList.Clear();
                    this.responseAverageLeft.DataList.Clear();
                    this.responseNoiseLeft.DataList.Clear();
                    this.probeCurveLeft.DataList = new System.Collections.Generic.List<XYPoint>();
                    this.clickCurveLeft.DataList = new System.Collections.Generic.List<XYPoint>();
                    this.shadedChartProbeLeft.SetProbeFitResult(-1);
                }
                else
                {
                    // Copied into fresh lists because the marker handlers replace the elements of
                    // the displayed lists; the test's own buffers stay as recorded.
                    this.responseBufALeft.DataList = new System.Collections.Generic.List<XYPoint>(td.LeftBufferA);
                    this.responseBufBLeft.DataList = new System.Collections.Generic.List<XYPoint>(td.LeftBufferB);
                    this.responseNoiseLeft.DataList = GetAccumulatedNoise(td.LeftBufferA, td.LeftBufferB);
                    this.responseAverageLeft.DataList = GetAverageResponse(td.LeftBufferA, td.LeftBufferB);
                    this.probeCurveLeft.DataList = new System.Collections.Generic.List<XYPoint>(td.LeftProbeData);
                    this.clickCurveLeft.DataList = new System.Collections.Generic.List<XYPoint>(td.LeftSpikeData);
                    // The stored correlation is passed as it is, including zero or negative
                    // values. The session load handler turns those into -1 instead.
                    this.shadedChartProbeLeft.SetProbeFitResult(td.LeftProbeCheckCorrelation);
                }
                if ((!td.HasData(EarSide.Right)))
                {
                    this.responseBufARight.DataList.Clear();
                    this.responseBufBRight.DataList.Clear();
                    this.responseAverageRight.DataList.Clear();
                    this.responseNoiseRight.DataList.Clear();
                    this.probeCurveRight.DataList = new System.Collections.Generic.List<XYPoint>();
                    this.clickCurveRight.DataList = new System.Collections.Generic.List<XYPoint>();
                    this.shadedChartProbeRight.SetProbeFitResult(-1);
                }
                else
                {
                    this.responseBufARight.DataList = new System.Collections.Generic.List<XYPoint>(td.RightBufferA);
                    this.responseBufBRight.DataList = new System.Collections.Generic.List<XYPoint>(td.RightBufferB);
                    this.responseNoiseRight.DataList = GetAccumulatedNoise(td.RightBufferA, td.RightBufferB);
                    this.responseAverageRight.DataList = GetAverageResponse(td.RightBufferA, td.RightBufferB);
                    this.probeCurveRight.DataList = new System.Collections.Generic.List<XYPoint>(td.RightProbeData);
                    this.clickCurveRight.DataList = new System.Collections.Generic.List<XYPoint>(td.RightSpikeData);
                    this.shadedChartProbeRight.SetProbeFitResult(td.RightProbeCheckCorrelation);
                }
                // Stored tests and kept UI settings use the test's own window. Otherwise the
                // current protocol's entry for this index is used, so the protocol needs at least
                // index + 1 tests.
                if (keepUISettings || this.tm.IsHistoric)
                {
                    this.teChartClickResponceRight.SetResponseWindowParams(
                        td.Settings.RecordingWindowStart, td.Settings.RecordingWindowEnd,
                        td.Settings.WaveReproducabilityStart, td.Settings.WaveReproducabilityEnd);
                    this.teChartClickResponceLeft.SetResponseWindowParams(
                        td.Settings.RecordingWindowStart, td.Settings.RecordingWindowEnd,
                        td.Settings.WaveReproducabilityStart, td.Settings.WaveReproducabilityEnd);
                }
                else
                {
                    // Reads the current protocol's settings at index; the protocol is not checked
                    // for null here.
                    TestSettings ts = this.tm.SettingHolderObj.CurrentProtocol.Tests[index];
                    this.teChartClickResponceRight.SetResponseWindowParams(
                        ts.RecordingWindowStart, ts.RecordingWindowEnd,
                        ts.WaveReproducabilityStart, ts.WaveReproducabilityEnd);
                    this.teChartClickResponceLeft.SetResponseWindowParams(
                        ts.RecordingWindowStart, ts.RecordingWindowEnd,
                        ts.WaveReproducabilityStart, ts.WaveReproducabilityEnd);
                }
            }
            // Applied last so marker visibility follows the lists set above. Marker positions are
            // not changed in this method itself; only the bulk call sets them.
            this.ResponseViewType = ResponseViewType.Buffer;
        }

        /// <summary>
        /// Copies the first test's recording and reproducibility windows of a newly loaded protocol
        /// onto both response charts. A null or empty protocol leaves the charts unchanged.
        /// </summary>
        private void tm_onProtocolLoaded()
        {
            if ((this.tm.SettingHolderObj.CurrentProtocol == null)
                || (this.tm.SettingHolderObj.CurrentProtocol.Tests.Count == 0)) { return; }
            // Only test 0 is used. Windows for later tests reach the charts through the test index
            // change handler.
            TestSettings ts = this.tm.SettingHolderObj.CurrentProtocol.Tests[0];
            this.teChartClickResponceRight.SetResponseWindowParams(
                ts.RecordingWindowStart, ts.RecordingWindowEnd,
                ts.WaveReproducabilityStart, ts.WaveReproducabilityEnd);
            this.teChartClickResponceLeft.SetResponseWindowParams(
                ts.RecordingWindowStart, ts.RecordingWindowEnd,
                ts.WaveReproducabilityStart, ts.WaveReproducabilityEnd);
        }

        private void tm_onProbeData(TEProbeData probedata)
        {
            // Live probe data is ignored for stored sessions and when this view's ear is not the
            // active one.
            if ((this.earside != this.tm.EarSide) || (this.tm.IsHistoric)) { return; }
            // Events can arrive on another thread, so the call is posted to the UI thread and this
            // invocation returns. The posted call runs the guard above again.
            if (this.InvokeRequired)
            {
                // The delegate is bound to this same method, so BeginInvoke passes probedata
                // straight through to the call on the UI thread.
                onProbeDelegate d = tm_onProbeData;
                this.BeginInvoke(d, probedata);
                return;
            }
            // Shares the lock with the bulk and clear paths so the curve lists are not replaced
            // halfway through another update.
            lock (this.lockObject)
            {
                // The ear is chosen by tm.EarSide, which the guard above has already made equal to
                // earside.
                if (this.tm.EarSide == EarSide.Left)
                {
                    // Probe chart gets the spike frequency data; the stimulus chart gets the spike
                    // time data.
                    this.probeCurveLeft.DataList = new System.Collections.Generic.List<XYPoint>(
                        probedata.spikeFrequency);
                    // New lists are built from the measurement's arrays, so the curves keep their
                    // own copies.
                    this.clickCurveLeft.DataList = new System.Collections.Generic.List<XYPoint>(
                        probedata.spikeTime);
                    this.shadedChartProbeLeft.UpdateUi();
                    this.teChartClickLeft.UpdateProbeClick(this.tm.TestStatus);
                    // The ear's response chart is redrawn as well, although only its probe and
                    // stimulus data changed.
                    this.teChartClickResponceLeft.UpdateUi();
                }
                if (this.tm.EarSide == EarSide.Right)
                {
                    this.probeCurveRight.DataList = new System.Collections.Generic.List<XYPoint>(
                        probedata.spikeFrequency);
                    this.clickCurveRight.DataList = new System.Collections.Generic.List<XYPoint>(
                        probedata.spikeTime);
                    this.shadedChartProbeRight.UpdateUi();
                    this.teChartClickRight.UpdateProbeClick(this.tm.TestStatus);
                    this.teChartClickResponceRight.UpdateUi();
                }
            }
        }

        private void tm_onBulkData(int testIndex)
        {
            // Only the view whose ear matches the manager's active ear takes bulk data.
            if ((this.earside != this.tm.EarSide)) { return; }
            // The ear check runs before the thread check, so a call for another ear returns
            // without being posted to the UI thread.
            if (this.InvokeRequired)
            {
                onBulkDelegate d = tm_onBulkData;
                this.BeginInvoke(d, testIndex);
                return;
            }
            lock (this.lockObject)
            {
                // Raised for the whole update so the marker handlers leave the buffers alone while
                // SetWaveformMarkers moves the markers.
                this.bulkData = true;

                TETest td;
                if (this.tm.IsHistoric)
                {
                    // A historic view reads the loaded session and a live view the current
                    // session; testIndex must be valid in whichever is used.
                    td = this.tm.DataManagerObj.LoadedSession.Tests[testIndex].Copy;
                }
                else
                {
                    td = this.tm.DataManagerObj.CurrentSession.Tests[testIndex].Copy;
                }

                // During a running test on the same index, only the ear this view is set to, which
                // is the ear under test, gets refreshed. The other ear keeps what it shows. A new
                // index, or any state other than Testing, refreshes both ears.
                if ((this.tm.TestStatus != TestStatus.Running)
                    || (this.earside == EarSide.Left) || (this.currentIndex != testIndex))
                {
                    // Traced: with status Running, earside Right and currentIndex equal to
                    // testIndex, all three tests fail, so this block is skipped and the left ear
                    // keeps its lists. The same state passes the right block below.
                    this.probeCurveLeft.DataList = new System.Collections.Generic.List<XYPoint>(
                        td.LeftProbeData);
                    this.clickCurveLeft.DataList = new System.Collections.Generic.List<XYPoint>(
                        td.LeftSpikeData);
                    this.responseBufALeft.DataList = new System.Collections.Generic.List<XYPoint>(
                        td.LeftBufferA);
                    this.responseBufBLeft.DataList = new System.Collections.Generic.List<XYPoint>(
                        td.LeftBufferB);
                    // Derived from td's buffers, like the copies above, so noise and average match
                    // the freshly copied A and B lists.
                    this.responseNoiseLeft.DataList = GetAccumulatedNoise(td.LeftBufferA,
                        td.LeftBufferB);
                    this.responseAverageLeft.DataList = GetAverageResponse(td.LeftBufferA,
                        td.LeftBufferB);
                    // Placed after the buffer lists are replaced. Marker positions come from td,
                    // which holds the same values as the new lists, so each marker sits on its
                    // curve.
                    this.SetWaveformMarkers(EarSide.Left, td);
                    this.shadedChartProbeLeft.UpdateUi();
                    this.teChartClickLeft.UpdateProbeClick(this.tm.TestStatus);
                    this.teChartClickResponceLeft.UpdateUi();
                    // Marker dragging is turned off as soon as stored data is shown for this ear.
                    this.teChartClickResponceLeft.MarkerDisabled = true;
                }

                // Set between the two ears so the response charts switch Y scale before the right
                // ear is drawn.
                this.BulkVersion = td.BulkVersion;
                // The same three-way test as the left block, with Right as this view's ear. A run
                // on the left ear with an unchanged index skips this block.
                if ((this.tm.TestStatus != TestStatus.Running)
                    || (this.earside == EarSide.Right) || (this.currentIndex != testIndex))
                {
                    this.probeCurveRight.DataList = new System.Collections.Generic.List<XYPoint>(
                        td.RightProbeData);
                    this.clickCurveRight.DataList = new System.Collections.Generic.List<XYPoint>(
                        td.RightSpikeData);
                    this.responseBufARight.DataList = new System.Collections.Generic.List<XYPoint>(
                        td.RightBufferA);
                    this.responseBufBRight.DataList = new System.Collections.Generic.List<XYPoint>(
                        td.RightBufferB);
                    this.responseNoiseRight.DataList = GetAccumulatedNoise(td.RightBufferA,
                        td.RightBufferB);
                    this.responseAverageRight.DataList = GetAverageResponse(td.RightBufferA,
                        td.RightBufferB);
                    this.SetWaveformMarkers(EarSide.Right, td);
                    this.shadedChartProbeRight.UpdateUi();
                    this.teChartClickRight.UpdateProbeClick(this.tm.TestStatus);
                    this.teChartClickResponceRight.UpdateUi();
                    // As on the left, dragging is turned off once stored data is shown for this
                    // ear. Clear turns it back on.
                    this.teChartClickResponceRight.MarkerDisabled = true;
                }
                // Stored last so the next bulk update compares its index with this one.
                this.currentIndex = testIndex;
                // From here on, marker drags act on the buffers again.
                this.bulkData = false;
            }
        }

        /// <summary>
        /// Per-sample difference A minus B, with X taken from A. With A at 0.3 and B at -0.1 the
        /// point is 0.4. B must hold at least as many points as A; an empty A gives an empty list.
        /// </summary>
        private System.Collections.Generic.List<XYPoint> GetAccumulatedNoise
            (System.Collections.Generic.List<XYPoint> abuf,
            System.Collections.Generic.List<XYPoint> bbuf)
        {
            System.Collections.Generic.List<XYPoint> response
                = new System.Collections.Generic.List<XYPoint>();
            // The loop length follows A, and B entries past A's count are never read.
            for (int i = 0; i < abuf.Count; i++)
            {
                response.Add(new XYPoint(abuf[i].X, abuf[i].Y - bbuf[i].Y));
            }
            return response;
        }

        /// <summary>
        /// Per-sample mean of A and B. With A at 0.3 and B at -0.1 the point is 0.1. Same length
        /// rule as the noise curve.
        /// </summary>
        private System.Collections.Generic.List<XYPoint> GetAverageResponse(
            System.Collections.Generic.List<XYPoint> abuf,
            System.Collections.Generic.List<XYPoint> bbuf)
        {
            System.Collections.Generic.List<XYPoint> response
                = new System.Collections.Generic.List<XYPoint>();
            // As with the noise curve, only the first A.Count points of B are read.
            for (int i = 0; i < abuf.Count; i++)
            {
                response.Add(new XYPoint(abuf[i].X, (abuf[i].Y + bbuf[i].Y)/ 2.0));
            }
            return response;
        }

        /// <summary>
        /// Returns the index of the last point whose X is at or below val, assuming X rises along
        /// the list. With X = 0, 1, 2, 3: val 2.5 gives 2, val 10 gives 3 and val -1 gives 0.
        /// Callers only pass non-empty lists.
        /// </summary>
        private int GetXIndex(double val,
            System.Collections.Generic.IList<XYPoint> list)
        {
            // Starts at 1 and returns the point before the first one whose X exceeds val. A val
            // below list[1].X returns 0.
            for (int i = 1; i < list.Count; i++)
            {
                if (list[i].X > val) { return i - 1; }
            }
            // Reached only when no X after the first exceeds val. A val beyond the last X then
            // gives the last index; a one-point list gives 0 either way.
            if (val > list[list.Count - 1].X) { return list.Count - 1; }
            return 0;
        }

        /// <summary>
        /// Places one ear's A and B markers on the samples at the test's recording window start and
        /// end. Indices are looked up once per reset of the ear's found flag, and positions are
        /// taken from td on every call.
        /// </summary>
        private void SetWaveformMarkers(EarSide side, TETest td)
        {
            if (side == EarSide.Right)
            {
                // An ear missing either buffer gets both of its markers hidden, and its stored
                // indices and found flag are left untouched.
                if ((td.RightBufferA.Count > 0) && (td.RightBufferB.Count > 0))
                {
                    // A stored B index past the end of a shorter buffer forces the indices to be
                    // looked up again.
                    if (this.rightBMarkerIndex >= td.RightBufferB.Count)
                    { this.rightMarkerIndexFound = false; }
                    // Indices are looked up once per reset of the found flag. Later calls keep the
                    // same sample index and only move the markers to that sample's current value.
                    if (!this.rightMarkerIndexFound)
                    {
                        // Marker A sits at the recording window start and marker B at its end.
                        this.rightAMarkerIndex = GetXIndex(td.Settings.RecordingWindowStart,
                            td.RightBufferA);
                        this.rightBMarkerIndex = GetXIndex(td.Settings.RecordingWindowEnd,
                            td.RightBufferB);
                        this.rightMarkerIndexFound = true;
                        // Markers only become visible here in Buffer view; the other views keep
                        // them hidden.
                        if (this.responseView == ResponseViewType.Buffer)
                        {
                            this.responseRightAMarker.Hidden = false;
                            this.responseRightBMarker.Hidden = false;
                        }
                    }
                    // The position is taken from td, not from the displayed list, so a marker
                    // dragged earlier goes back to the stored sample on the next update.
                    this.responseRightAMarker.Position = td.RightBufferA[this.rightAMarkerIndex];
                    this.responseRightBMarker.Position = td.RightBufferB[this.rightBMarkerIndex];
                }
                else
                {
                    this.responseRightAMarker.Hidden = true;
                    this.responseRightBMarker.Hidden = true;
                }
            }
            if (side == EarSide.Left)
            {
                // The left ear follows the same steps as the right: look up the indices while the
                // flag is clear, show the markers only in Buffer view, then set positions from td.
                if ((td.LeftBufferA.Count > 0) && (td.LeftBufferB.Count > 0))
                {
                    if (!this.leftMarkerIndexFound)
                    {
                        this.leftAMarkerIndex = GetXIndex(td.Settings.RecordingWindowStart,
                            td.LeftBufferA);
                        this.leftBMarkerIndex = GetXIndex(td.Settings.RecordingWindowEnd,
                            td.LeftBufferB);
                        this.leftMarkerIndexFound = true;
                        if (this.responseView == ResponseViewType.Buffer)
                        {
                            this.responseLeftAMarker.Hidden = false;
                            this.responseLeftBMarker.Hidden = false;
                        }
                    }
                    // Both stored left indices must still fall inside td's left buffers for these
                    // reads to succeed.
                    this.responseLeftAMarker.Position = td.LeftBufferA[this.leftAMarkerIndex];
                    this.responseLeftBMarker.Position = td.LeftBufferB[this.leftBMarkerIndex];
                }
                else
                {
                    this.responseLeftAMarker.Hidden = true;
                    this.responseLeftBMarker.Hidden = true;
                }
            }
        }

        private void tm_onRunningData(RunningData rData)
        {
            // Posted to the UI thread like the other manager events. There is no ear check here;
            // the running values go to the active ear's stimulus chart.
            if (this.InvokeRequired)
            {
                onRunningDataDelegate d = tm_onRunningData;
                this.BeginInvoke(d, rData);
                return;
            }
            // stimLevel, stabilityStart and stabilityPCT are passed unchanged to the stimulus
            // chart of the manager's active ear.
            if (this.tm.EarSide == EarSide.Left)
            {
                this.teChartClickLeft.SetProbeClickRunningData(rData.stimLevel,
                    rData.stabilityStart, rData.stabilityPCT);
            }
            if (this.tm.EarSide == EarSide.Right)
            {
                this.teChartClickRight.SetProbeClickRunningData(rData.stimLevel,
                    rData.stabilityStart, rData.stabilityPCT);
            }
        }

        private void teChartClickResponceLeft_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the vertical line shown on the stimulus charts while a lower response marker
            // was dragged.
            this.teChartClickRight.ShowVertical = false;
            this.teChartClickLeft.ShowVertical = false;
            // ShowVertical is cleared first, then each stimulus chart redraws its vertical line
            // state.
            this.teChartClickRight.DrawVerticalLine();
            this.teChartClickLeft.DrawVerticalLine();
        }

        private void teChartClickResponceRight_MouseUp(object sender, MouseEventArgs e)
        {
            // Same clearing as the left chart's mouse-up, so releasing on either ear clears both
            // stimulus charts.
            this.teChartClickRight.ShowVertical = false;
            this.teChartClickLeft.ShowVertical = false;
            this.teChartClickRight.DrawVerticalLine();
            this.teChartClickLeft.DrawVerticalLine();
        }

        private void teChartClickResponceLeft_ReproClickMarkerMoved(
            bool isLowerMarker, double position)
        {
            // Both ears share one reproducibility window, so the other chart is moved to match.
            this.teChartClickResponceRight.SetReproClickMarkerPosition(isLowerMarker, position);
            if (isLowerMarker)
            {
                // Written both to the current session's test and to the current protocol, so the
                // value is kept with the test and used by later runs at this index.
                this.tm.DataManagerObj.CurrentSession.Tests[this.tm.CurrentTestIndex
                    ].Settings.WaveReproducabilityStart = position;
                this.tm.SettingHolderObj.CurrentProtocol.Tests[this.tm.CurrentTestIndex
                    ].WaveReproducabilityStart = position;
            }
            else
            {
                this.tm.DataManagerObj.CurrentSession.Tests[this.tm.CurrentTestIndex
                    ].Settings.WaveReproducabilityEnd = position;
                this.tm.SettingHolderObj.CurrentProtocol.Tests[this.tm.CurrentTestIndex
                    ].WaveReproducabilityEnd = position;
            }
        }

        /// <summary>
        /// Mirror of the left reproducibility handler with the charts swapped; the same session and
        /// protocol fields are written.
        /// </summary>
        private void teChartClickResponceRight_ReproClickMarkerMoved
            (bool isLowerMarker, double position)
        {
            this.teChartClickResponceLeft.SetReproClickMarkerPosition(isLowerMarker, position);
            if (isLowerMarker)
            {
                this.tm.DataManagerObj.CurrentSession.Tests[this.tm.CurrentTestIndex
                    ].Settings.WaveReproducabilityStart = position;
                this.tm.SettingHolderObj.CurrentProtocol.Tests[this.tm.CurrentTestIndex
                    ].WaveReproducabilityStart = position;
            }
            else
            {
                this.tm.DataManagerObj.CurrentSession.Tests[this.tm.CurrentTestIndex
                    ].Settings.WaveReproducabilityEnd = position;
                this.tm.SettingHolderObj.CurrentProtocol.Tests[this.tm.CurrentTestIndex
                    ].WaveReproducabilityEnd = position;
            }
        }

        private void teChartClickResponceLeft_clickMarkerMoved(bool isLowerMarker, double position)
        {
            // Raised before the other chart is synced, for either ear.
            if (this.ClickMarkerMoved != null) { this.ClickMarkerMoved(isLowerMarker, position); }
            // Keeps both ears' response windows at the same position, since one window is stored
            // per test.
            this.teChartClickResponceRight.SetResponseClickMarkerPosition(isLowerMarker, position);
            // Only the lower marker shows a vertical line on this ear's stimulus chart; the
            // mouse-up handlers hide it again.
            if (isLowerMarker)
            {
                // The line is drawn on this ear's stimulus chart at the same X value as the lower
                // marker, and stays until a mouse-up on a response chart.
                this.teChartClickLeft.ShowVertical = true;
                this.teChartClickLeft.VerticalLine = position;
                this.teChartClickLeft.DrawVerticalLine();
                // As with the reproducibility window, the value goes to both the session's test
                // and the protocol at the current index.
                this.tm.DataManagerObj.CurrentSession.Tests[this.tm.CurrentTestIndex
                    ].Settings.RecordingWindowStart = position;
                this.tm.SettingHolderObj.CurrentProtocol.Tests[this.tm.CurrentTestIndex
                    ].RecordingWindowStart = position;
            }
            else
            {
                // The upper marker only updates the stored window end; no vertical line is drawn
                // for it.
                this.tm.DataManagerObj.CurrentSession.Tests[this.tm.CurrentTestIndex
                    ].Settings.RecordingWindowEnd = position;
                this.tm.SettingHolderObj.CurrentProtocol.Tests[this.tm.CurrentTestIndex
                    ].RecordingWindowEnd = position;
            }
        }

        /// <summary>
        /// Mirror of the left response window handler: the left chart is synced and the line goes
        /// on the right stimulus chart.
        /// </summary>
        private void teChartClickResponceRight_clickMarkerMoved(bool isLowerMarker, double position)
        {
            if (this.ClickMarkerMoved != null) { this.ClickMarkerMoved(isLowerMarker, position); }
            this.teChartClickResponceLeft.SetResponseClickMarkerPosition(isLowerMarker, position);
            if (isLowerMarker)
            {
                this.teChartClickRight.ShowVertical = true;
                this.teChartClickRight.VerticalLine = position;
                this.teChartClickRight.DrawVerticalLine();
                this.tm.DataManagerObj.CurrentSession.Tests[this.tm.CurrentTestIndex
                    ].Settings.RecordingWindowStart = position;
                this.tm.SettingHolderObj.CurrentProtocol.Tests[this.tm.CurrentTestIndex
                    ].RecordingWindowStart = position;
            }
            else
            {
                this.tm.DataManagerObj.CurrentSession.Tests[this.tm.CurrentTestIndex
                    ].Settings.RecordingWindowEnd = position;
                this.tm.SettingHolderObj.CurrentProtocol.Tests[this.tm.CurrentTestIndex
                    ].RecordingWindowEnd = position;
            }
        }

        public void SetEar(EarSide side)
        {
            // Stored before any early return, so earside changes even when the selection flags
            // below are left as they were.
            this.earside = side;
            TETest td = null;
            // If a test index is set but the relevant session has no tests, the method returns
            // before the selection flags are changed.
            if (this.tm.CurrentTestIndex >= 0)
            {
                if (this.tm.IsHistoric && (this.tm.DataManagerObj.LoadedSession.Tests.Count > 0))
                { td = this.tm.DataManagerObj.LoadedSession.Tests[this.tm.CurrentTestIndex].Copy; }
                else if (!this.tm.IsHistoric
                    && (this.tm.DataManagerObj.CurrentSession.Tests.Count > 0))
                { td = this.tm.DataManagerObj.CurrentSession.Tests[this.tm.CurrentTestIndex].Copy; }
                else { return; }
            }
            if (this.earside == EarSide.Right)
            {
                // The selected ear's three charts are flagged as selected and the other ear's
                // three are not. An earside of neither Left nor Right changes no flags.
                this.shadedChartProbeRight.IsSelectedEar = true;
                this.teChartClickResponceRight.IsSelectedEar = true;
                this.teChartClickRight.IsSelectedEar = true;
                this.shadedChartProbeLeft.IsSelectedEar = false;
                this.teChartClickResponceLeft.IsSelectedEar = false;
                this.teChartClickLeft.IsSelectedEar = false;
                // Selecting one ear reloads the other ear's probe curve from the stored test,
                // replacing any live probe data shown there.
                if ((td != null) && (td.HasData(EarSide.Left)))
                {
                    this.probeCurveLeft.DataList = new System.Collections.Generic.List<XYPoint>(
                        td.LeftProbeData);
                }
            }
            if (this.earside == EarSide.Left)
            {
                this.shadedChartProbeRight.IsSelectedEar = false;
                this.teChartClickResponceRight.IsSelectedEar = false;
                this.teChartClickRight.IsSelectedEar = false;
                this.shadedChartProbeLeft.IsSelectedEar = true;
                this.teChartClickResponceLeft.IsSelectedEar = true;
                this.teChartClickLeft.IsSelectedEar = true;
                if ((td != null) && (td.HasData(EarSide.Right)))
                {
                    this.probeCurveRight.DataList = new System.Collections.Generic.List<XYPoint>(
                        td.RightProbeData);
                }
            }
        }

        /// <summary>
        /// Takes effect on the next SetTableLayout call.
        /// </summary>
        public void SetCurveView(ProbeViewType view)
        {
            this.curveview = view;
        }

        /// <summary>
        /// Takes effect on the next resize or SetTableLayout call.
        /// </summary>
        public void SetDualView(bool dual)
        {
            this.dualView = dual;
        }

        public void SetTableLayout()
        {
            // Layout is suspended so the column widths from the resize and the row heights below
            // are applied in one pass.
            this.tableLayoutPanelProbeView.SuspendLayout();
            // Run first so the column widths match the current dualView and earside before the row
            // heights are set.
            ProbeView_Resize(null, null);
            // Row 0 holds the probe and stimulus charts and row 1 the response waveforms. Value 0
            // shows only row 0, ResponseView only row 1, anything else splits them evenly.
            if (this.curveview == 0)
            {
                this.tableLayoutPanelProbeView.RowStyles[0].Height = 100;
                this.tableLayoutPanelProbeView.RowStyles[1].Height = 0;
            }
            else if (this.curveview == ProbeViewType.ResponseView)
            {
                this.tableLayoutPanelProbeView.RowStyles[0].Height = 0;
                this.tableLayoutPanelProbeView.RowStyles[1].Height = 100;
            }
            else
            {
                this.tableLayoutPanelProbeView.RowStyles[0].Height = 50;
                this.tableLayoutPanelProbeView.RowStyles[1].Height = 50;
            }
            this.tableLayoutPanelProbeView.ResumeLayout();
        }

        /// <summary>
        /// Hides Control.Enabled and only controls marker dragging on the response charts; the
        /// control itself stays enabled.
        /// </summary>
        public new bool Enabled
        {
            set
            {
                // td is the session test at CurrentTestIndex, taken from the loaded session when
                // historic. A negative index leaves td null, so only value and IsHistoric decide.
                TETest td = null;
                if (this.tm.CurrentTestIndex >= 0)
                {
                    if (this.tm.IsHistoric)
                    { td = this.tm.DataManagerObj.LoadedSession.Tests[this.tm.CurrentTestIndex]; }
                    else
                    { td = this.tm.DataManagerObj.CurrentSession.Tests[this.tm.CurrentTestIndex]; }
                }
                // Dragging stays off once the current test has data for both ears, and always for
                // stored sessions; otherwise it follows the value.
                if ((td != null && td.HasData(EarSide.Both)) || this.tm.IsHistoric)
                { this.teChartClickResponceLeft.MarkerDisabled = true; }
                else
                { this.teChartClickResponceLeft.MarkerDisabled = !value; }
                // Traced: in a live session with no test index and value false, td is null and not
                // historic, so both charts get MarkerDisabled set to true.
                if ((td != null && td.HasData(EarSide.Both)) || this.tm.IsHistoric)
                { this.teChartClickResponceRight.MarkerDisabled = true; }
                else
                { this.teChartClickResponceRight.MarkerDisabled = !value; }
            }
        }

        /// <summary>
        /// Passes one window to both response charts. The event handlers instead take the window
        /// from a test or from the protocol.
        /// </summary>
        public void SetResponseWindowParams(double respmin, double respmax, double repromin, double repromax)
        {
            this.teChartClickResponceLeft.SetResponseWindowParams(respmin, respmax, repromin, repromax);
            this.teChartClickResponceRight.SetResponseWindowParams(respmin, respmax, repromin, repromax);
        }

        /// <summary>
        /// Empties the response curves of the left, the right or both ears, hides their markers,
        /// resets the probe fit to no result and turns marker dragging back on. Probe and stimulus
        /// curves are emptied only when clearProbe is set.
        /// </summary>
        public void Clear(EarSide side, bool clearProbe)
        {
            lock (this.lockObject)
            {
                // Any side other than Left clears the right ear, so Both clears both ears.
                if (side != EarSide.Left)
                {
                    // The probe and stimulus curves survive unless clearProbe is set.
                    if (clearProbe)
                    {
                        this.probeCurveRight.DataList.Clear();
                        this.clickCurveRight.DataList.Clear();
                    }
                    this.responseRightAMarker.Hidden = true;
                    this.responseRightBMarker.Hidden = true;
                    // Lists are cleared in place, so the curves keep the same list objects. Marker
                    // indices and found flags stay as they are, so the next bulk update reuses
                    // them unless another handler clears the flags.
                    this.responseBufARight.DataList.Clear();
                    this.responseBufBRight.DataList.Clear();
                    this.responseNoiseRight.DataList.Clear();
                    this.responseAverageRight.DataList.Clear();
                    // The stimulus chart is refreshed with the manager's status even when
                    // clearProbe left its curves intact.
                    this.teChartClickRight.UpdateProbeClick(this.tm.TestStatus);
                    this.teChartClickResponceRight.UpdateUi();
                    this.shadedChartProbeRight.SetProbeFitResult(-1);
                    this.shadedChartProbeRight.UpdateUi();
                    // Clearing an ear turns marker dragging back on for it.
                    this.teChartClickResponceRight.MarkerDisabled = false;
                }
                if (side != EarSide.Right)
                {
                    if (clearProbe)
                    {
                        this.probeCurveLeft.DataList.Clear();
                        this.clickCurveLeft.DataList.Clear();
                    }
                    this.responseLeftAMarker.Hidden = true;
                    this.responseLeftBMarker.Hidden = true;
                    this.responseBufALeft.DataList.Clear();
                    this.responseBufBLeft.DataList.Clear();
                    this.responseNoiseLeft.DataList.Clear();
                    this.responseAverageLeft.DataList.Clear();
                    this.teChartClickLeft.UpdateProbeClick(this.tm.TestStatus);
                    this.teChartClickResponceLeft.UpdateUi();
                    this.shadedChartProbeLeft.SetProbeFitResult(-1);
                    this.shadedChartProbeLeft.UpdateUi();
                    this.teChartClickResponceLeft.MarkerDisabled = false;
                }
            }
        }

        //*******************************
        // Resizers
        //*******************************
        public void ProbeView_Resize(object sender, EventArgs e)
        {
            int width;
            if (this.dualView)
            {
                // Integer division: a 1001 px control gives each waveform panel 500 px.
                width = this.Size.Width / 2;
                this.panelWaveformRight.Width = width;
                this.panelWaveformleft.Width = width;
            }
            else
            {
                // In single view the whole control width goes to the ear in earside; any value
                // other than Left gives it to the right panel.
                width = this.Size.Width;
                if (this.earside == EarSide.Left)
                {
                    this.panelWaveformleft.Width = width;
                    this.panelWaveformRight.Width = 0;
                }
                else
                {
                    this.panelWaveformRight.Width = width;
                    this.panelWaveformleft.Width = 0;
                }
            }

            // The shares below divide by the width, so a hidden or collapsed panel is not laid
            // out.
            if (width < 2) { return; }

            // Both shares stay 0 when no branch below runs. With single view and an earside other
            // than Left or Right, no column width changes, and only the countdown at the end runs.
            float responsePercentage = 0f;
            float clickpercentage = 0f;

            if (!this.dualView && this.earside == EarSide.Left)
            {
                // The first share is the screen width of 7 X units on the response chart plus 49
                // pixels, as a percent of the panel width; the second share gets the rest. With 7
                // units at 300 px and a width of 1000: 34.9 and 65.1.
                Point pt2 = this.teChartClickResponceLeft.CoordinateSystem.ToScreen(new XYPoint(7, 0));
                int circlewidhtpoint = pt2.X - this.teChartClickResponceLeft.CoordinateSystem.ToScreen(
                    new XYPoint(0, 0)).X;
                responsePercentage = 100f * (circlewidhtpoint + 49) / width;
                clickpercentage = 100.0f - responsePercentage;
            }
            else if (!this.dualView && this.earside == EarSide.Right)
            {
                Point pt2 = this.teChartClickResponceRight.CoordinateSystem.ToScreen(new XYPoint(7, 0));
                int circlewidhtpoint = pt2.X - this.teChartClickResponceRight.CoordinateSystem.ToScreen(new XYPoint(0, 0)).X;
                responsePercentage = 100f * (circlewidhtpoint + 49) / width;
                clickpercentage = 100.0f - responsePercentage;
            }
            else if (this.dualView)
            {
                // In dual view the right response chart is measured, and its shares are used for
                // both ears.
                Point pt2 = this.teChartClickResponceRight.CoordinateSystem
                    .ToScreen(new XYPoint(7, 0));
                int circlewidhtpoint = pt2.X - this.teChartClickResponceRight.CoordinateSystem
                    .ToScreen(new XYPoint(0, 0)).X;
                responsePercentage = 100f * (circlewidhtpoint + 49) / width;
                clickpercentage = 100.0f - responsePercentage;
            }

            // A negative mapped width, or one wider than the panel, would give a share below zero,
            // so the columns are left as they were.
            if (responsePercentage < 0 || clickpercentage < 0)  // somethings wrong... dont resize
            { return; }

            if (!this.dualView && this.earside == EarSide.Left)
            {
                // Columns 0 and 1 hold the right ear (stimulus and probe above, response spanning
                // both below), and columns 2 and 3 hold the left ear. Single left view zeroes the
                // right ear's columns.
                this.tableLayoutPanelProbeView.ColumnStyles[0].Width = 0;
                this.tableLayoutPanelProbeView.ColumnStyles[1].Width = 0;
                this.tableLayoutPanelProbeView.ColumnStyles[2].Width = responsePercentage;
                this.tableLayoutPanelProbeView.ColumnStyles[3].Width = clickpercentage;
            }
            else if (!this.dualView && this.earside == EarSide.Right)
            {
                // Single right view zeroes columns 2 and 3 and gives the right ear's two columns
                // the full shares.
                this.tableLayoutPanelProbeView.ColumnStyles[2].Width = 0;
                this.tableLayoutPanelProbeView.ColumnStyles[3].Width = 0;
                this.tableLayoutPanelProbeView.ColumnStyles[0].Width = responsePercentage;
                this.tableLayoutPanelProbeView.ColumnStyles[1].Width = clickpercentage;
            }
            else if (this.dualView)
            {
                // In dual view each ear uses two of the four columns, so both shares are halved to
                // fill 100 percent across the two ears.
                responsePercentage /= 2.0f;
                // Continuing the example: 34.9 and 65.1 become 17.45 and 32.55 for each ear, which
                // adds up to 100 across the four columns.
                clickpercentage /= 2.0f;
                this.tableLayoutPanelProbeView.ColumnStyles[0].Width = responsePercentage;
                this.tableLayoutPanelProbeView.ColumnStyles[1].Width = clickpercentage;
                this.tableLayoutPanelProbeView.ColumnStyles[2].Width = responsePercentage;
                this.tableLayoutPanelProbeView.ColumnStyles[3].Width = clickpercentage;
            }
            // Each extra pass measures the chart again after the column widths set by the previous
            // pass. Activate(n) asks for n extra passes, counted down here.
            if (this.timestoupdate > 0)
            {
                this.timestoupdate--;
                // The passes nest, one level per remaining count, so Activate(3) gives up to three
                // extra passes. A pass that returns early on a small width or a negative share
                // stops the countdown with the rest still pending.
                this.ProbeView_Resize(null, null);
            }
        }

        public void Activate(int timesToUpdate)
        {
            // Only stores the count; the extra passes happen on the next resize or SetTableLayout
            // call.
            this.timestoupdate = timesToUpdate;
        }

        private int BulkVersion
        {
            set
            {
                // Acts only when the version changes. The field starts at 0, so the first non-zero
                // version sets the axis.
                if (value == this.currentBulkVersion) { return; }
                this.currentBulkVersion = value;
                // Version 2 and above uses a Y range of ±0.4; older data uses ±1.2.
                if (this.currentBulkVersion >= 2)
                {
                    this.teChartClickResponceLeft.UpdateYAxis(0.4, -0.4, 4);
                    this.teChartClickResponceRight.UpdateYAxis(0.4, -0.4, 4);
                }
                else
                {
                    this.teChartClickResponceLeft.UpdateYAxis(1.2, -1.2, 12);
                    this.teChartClickResponceRight.UpdateYAxis(1.2, -1.2, 12);
                }
            }
        }

        #region Windows generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when called with disposing true, then lets the base
            // control release its child controls.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProbeView));
            this.tableLayoutPanelProbeView = new ZenveNo.UI.TableLayoutPanel();
            this.panel4 = new ZenveNo.UI.Panel();
            this.shadedChartProbeLeft = new ZALNERO.TEOAE.TECommonTestUI.TEChart();
            this.panelClickLeft = new ZenveNo.UI.Panel();
            this.teChartClickLeft = new ZALNERO.TEOAE.TECommonTestUI.TEChart();
            this.panel2 = new ZenveNo.UI.Panel();
            this.shadedChartProbeRight = new ZALNERO.TEOAE.TECommonTestUI.TEChart();
            this.panelClickRight = new ZenveNo.UI.Panel();
            this.teChartClickRight = new ZALNERO.TEOAE.TECommonTestUI.TEChart();
            this.panelWaveformRight = new ZenveNo.UI.Panel();
            this.teChartClickResponceRight = new ZALNERO.TEOAE.TECommonTestUI.TEChart();
            this.panelWaveformleft = new ZenveNo.UI.Panel();
            this.teChartClickResponceLeft = new ZALNERO.TEOAE.TECommonTestUI.TEChart();
            this.contextmenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItemBuffer = new System.Windows.Forms.MenuItem();
            this.menuItemNoise = new System.Windows.Forms.MenuItem();
            this.menuItemAvarage = new System.Windows.Forms.MenuItem();
            this.tableLayoutPanelProbeView.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelClickLeft.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelClickRight.SuspendLayout();
            this.panelWaveformRight.SuspendLayout();
            this.panelWaveformleft.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelProbeView
            // 
            resources.ApplyResources(this.tableLayoutPanelProbeView, "tableLayoutPanelProbeView");
            this.tableLayoutPanelProbeView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelProbeView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelProbeView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelProbeView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelProbeView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelProbeView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelProbeView.Controls.Add(this.panel4, 3, 0);
            this.tableLayoutPanelProbeView.Controls.Add(this.panelClickLeft, 2, 0);
            this.tableLayoutPanelProbeView.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanelProbeView.Controls.Add(this.panelClickRight, 0, 0);
            this.tableLayoutPanelProbeView.Controls.Add(this.panelWaveformRight, 0, 1);
            this.tableLayoutPanelProbeView.Controls.Add(this.panelWaveformleft, 2, 1);
            this.tableLayoutPanelProbeView.Name = "tableLayoutPanelProbeView";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.shadedChartProbeLeft);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.DropShadow = true;
            this.panel4.Name = "panel4";
            this.panel4.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // shadedChartProbeLeft
            // 
            this.shadedChartProbeLeft.BackColor = System.Drawing.Color.White;
            this.shadedChartProbeLeft.ChartType = ZALNERO.TEOAE.TECommonTestUI.TEChartType.ProbeFFT;
            this.shadedChartProbeLeft.CurvesInFront = false;
            this.shadedChartProbeLeft.CustomMargin = new System.Windows.Forms.Padding(-1, -1, 62, 20);
            resources.ApplyResources(this.shadedChartProbeLeft, "shadedChartProbeLeft");
            this.shadedChartProbeLeft.Earside = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.shadedChartProbeLeft.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.shadedChartProbeLeft.ForceGdiDrawing = false;
            this.shadedChartProbeLeft.GrayLeftSide = false;
            this.shadedChartProbeLeft.GrayRightSide = false;
            this.shadedChartProbeLeft.IsPrint = false;
            this.shadedChartProbeLeft.IsSelectedEar = true;
            this.shadedChartProbeLeft.LockMarkerToMouse = null;
            this.shadedChartProbeLeft.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.Off;
            this.shadedChartProbeLeft.Name = "shadedChartProbeLeft";
            this.shadedChartProbeLeft.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.None;
            this.shadedChartProbeLeft.RenderForPrint = false;
            this.shadedChartProbeLeft.ShowCoordinateSystems = true;
            this.shadedChartProbeLeft.ShowGridLines = true;
            this.shadedChartProbeLeft.ShowTitlePicture = false;
            this.shadedChartProbeLeft.ShowVertical = false;
            this.shadedChartProbeLeft.TitleText = "Probe check5";
            this.shadedChartProbeLeft.TitleTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(89)))), ((int)(((byte)(157)))));
            this.shadedChartProbeLeft.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F);
            this.shadedChartProbeLeft.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.Off;
            this.shadedChartProbeLeft.VerticalLine = 0D;
            this.shadedChartProbeLeft.XAxisHighlightMax = 0D;
            this.shadedChartProbeLeft.XAxisHighlightMin = 0D;
            this.shadedChartProbeLeft.ZoomAble = false;
            // 
            // panelClickLeft
            // 
            this.panelClickLeft.BackColor = System.Drawing.Color.White;
            this.panelClickLeft.Controls.Add(this.teChartClickLeft);
            resources.ApplyResources(this.panelClickLeft, "panelClickLeft");
            this.panelClickLeft.DropShadow = true;
            this.panelClickLeft.Name = "panelClickLeft";
            this.panelClickLeft.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // teChartClickLeft
            // 
            this.teChartClickLeft.BackColor = System.Drawing.Color.White;
            this.teChartClickLeft.ChartType = ZALNERO.TEOAE.TECommonTestUI.TEChartType.ProbeClick;
            this.teChartClickLeft.CurvesInFront = false;
            this.teChartClickLeft.CustomMargin = new System.Windows.Forms.Padding(-1, -1, 35, 20);
            resources.ApplyResources(this.teChartClickLeft, "teChartClickLeft");
            this.teChartClickLeft.Earside = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.teChartClickLeft.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.teChartClickLeft.ForceGdiDrawing = false;
            this.teChartClickLeft.GrayLeftSide = false;
            this.teChartClickLeft.GrayRightSide = false;
            this.teChartClickLeft.IsPrint = false;
            this.teChartClickLeft.IsSelectedEar = true;
            this.teChartClickLeft.LockMarkerToMouse = null;
            this.teChartClickLeft.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.Off;
            this.teChartClickLeft.Name = "teChartClickLeft";
            this.teChartClickLeft.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.None;
            this.teChartClickLeft.RenderForPrint = false;
            this.teChartClickLeft.ShowCoordinateSystems = true;
            this.teChartClickLeft.ShowGridLines = true;
            this.teChartClickLeft.ShowTitlePicture = false;
            this.teChartClickLeft.ShowVertical = true;
            this.teChartClickLeft.TitleText = "Stimulus4";
            this.teChartClickLeft.TitleTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(89)))), ((int)(((byte)(157)))));
            this.teChartClickLeft.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F);
            this.teChartClickLeft.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.Off;
            this.teChartClickLeft.VerticalLine = 3D;
            this.teChartClickLeft.XAxisHighlightMax = 0D;
            this.teChartClickLeft.XAxisHighlightMin = 0D;
            this.teChartClickLeft.ZoomAble = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.shadedChartProbeRight);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.DropShadow = true;
            this.panel2.Name = "panel2";
            this.panel2.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // shadedChartProbeRight
            // 
            this.shadedChartProbeRight.BackColor = System.Drawing.Color.White;
            this.shadedChartProbeRight.ChartType = ZALNERO.TEOAE.TECommonTestUI.TEChartType.ProbeFFT;
            this.shadedChartProbeRight.CurvesInFront = false;
            this.shadedChartProbeRight.CustomMargin = new System.Windows.Forms.Padding(-1, -1, 62, 20);
            resources.ApplyResources(this.shadedChartProbeRight, "shadedChartProbeRight");
            this.shadedChartProbeRight.Earside = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.shadedChartProbeRight.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.shadedChartProbeRight.ForceGdiDrawing = false;
            this.shadedChartProbeRight.GrayLeftSide = false;
            this.shadedChartProbeRight.GrayRightSide = false;
            this.shadedChartProbeRight.IsPrint = false;
            this.shadedChartProbeRight.IsSelectedEar = true;
            this.shadedChartProbeRight.LockMarkerToMouse = null;
            this.shadedChartProbeRight.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.Off;
            this.shadedChartProbeRight.Name = "shadedChartProbeRight";
            this.shadedChartProbeRight.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.None;
            this.shadedChartProbeRight.RenderForPrint = false;
            this.shadedChartProbeRight.ShowCoordinateSystems = true;
            this.shadedChartProbeRight.ShowGridLines = true;
            this.shadedChartProbeRight.ShowTitlePicture = false;
            this.shadedChartProbeRight.ShowVertical = false;
            this.shadedChartProbeRight.TitleText = "Probe check2";
            this.shadedChartProbeRight.TitleTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.shadedChartProbeRight.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F);
            this.shadedChartProbeRight.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.Off;
            this.shadedChartProbeRight.VerticalLine = 0D;
            this.shadedChartProbeRight.XAxisHighlightMax = 0D;
            this.shadedChartProbeRight.XAxisHighlightMin = 0D;
            this.shadedChartProbeRight.ZoomAble = false;
            // 
            // panelClickRight
            // 
            this.panelClickRight.BackColor = System.Drawing.Color.White;
            this.panelClickRight.Controls.Add(this.teChartClickRight);
            resources.ApplyResources(this.panelClickRight, "panelClickRight");
            this.panelClickRight.DropShadow = true;
            this.panelClickRight.Name = "panelClickRight";
            this.panelClickRight.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // teChartClickRight
            // 
            this.teChartClickRight.BackColor = System.Drawing.Color.White;
            this.teChartClickRight.ChartType = ZALNERO.TEOAE.TECommonTestUI.TEChartType.ProbeClick;
            this.teChartClickRight.CurvesInFront = false;
            this.teChartClickRight.CustomMargin = new System.Windows.Forms.Padding(-1, -1, 35, 20);
            resources.ApplyResources(this.teChartClickRight, "teChartClickRight");
            this.teChartClickRight.Earside = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.teChartClickRight.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.teChartClickRight.ForceGdiDrawing = false;
            this.teChartClickRight.GrayLeftSide = false;
            this.teChartClickRight.GrayRightSide = false;
            this.teChartClickRight.IsPrint = false;
            this.teChartClickRight.IsSelectedEar = true;
            this.teChartClickRight.LockMarkerToMouse = null;
            this.teChartClickRight.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.Off;
            this.teChartClickRight.Name = "teChartClickRight";
            this.teChartClickRight.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.None;
            this.teChartClickRight.RenderForPrint = false;
            this.teChartClickRight.ShowCoordinateSystems = true;
            this.teChartClickRight.ShowGridLines = true;
            this.teChartClickRight.ShowTitlePicture = false;
            this.teChartClickRight.ShowVertical = true;
            this.teChartClickRight.TitleText = "Stimulus1";
            this.teChartClickRight.TitleTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.teChartClickRight.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F);
            this.teChartClickRight.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.Off;
            this.teChartClickRight.VerticalLine = 3D;
            this.teChartClickRight.XAxisHighlightMax = 0D;
            this.teChartClickRight.XAxisHighlightMin = 0D;
            this.teChartClickRight.ZoomAble = true;
            // 
            // panelWaveformRight
            // 
            this.panelWaveformRight.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanelProbeView.SetColumnSpan(this.panelWaveformRight, 2);
            this.panelWaveformRight.Controls.Add(this.teChartClickResponceRight);
            resources.ApplyResources(this.panelWaveformRight, "panelWaveformRight");
            this.panelWaveformRight.DropShadow = true;
            this.panelWaveformRight.Name = "panelWaveformRight";
            this.panelWaveformRight.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // teChartClickResponceRight
            // 
            this.teChartClickResponceRight.BackColor = System.Drawing.Color.White;
            this.teChartClickResponceRight.ChartType = ZALNERO.TEOAE.TECommonTestUI.TEChartType.EchoClick;
            this.teChartClickResponceRight.CurvesInFront = false;
            this.teChartClickResponceRight.CustomMargin = new System.Windows.Forms.Padding(-1, -1, 62, 20);
            resources.ApplyResources(this.teChartClickResponceRight, "teChartClickResponceRight");
            this.teChartClickResponceRight.Earside = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.teChartClickResponceRight.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.teChartClickResponceRight.ForceGdiDrawing = false;
            this.teChartClickResponceRight.GrayLeftSide = true;
            this.teChartClickResponceRight.GrayRightSide = true;
            this.teChartClickResponceRight.IsPrint = false;
            this.teChartClickResponceRight.IsSelectedEar = true;
            this.teChartClickResponceRight.LockMarkerToMouse = null;
            this.teChartClickResponceRight.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.Off;
            this.teChartClickResponceRight.Name = "teChartClickResponceRight";
            this.teChartClickResponceRight.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.None;
            this.teChartClickResponceRight.RenderForPrint = false;
            this.teChartClickResponceRight.ShowCoordinateSystems = true;
            this.teChartClickResponceRight.ShowGridLines = true;
            this.teChartClickResponceRight.ShowTitlePicture = false;
            this.teChartClickResponceRight.ShowVertical = false;
            this.teChartClickResponceRight.TitleText = "Response waveform3";
            this.teChartClickResponceRight.TitleTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
            this.teChartClickResponceRight.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.teChartClickResponceRight.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.Off;
            this.teChartClickResponceRight.VerticalLine = 0D;
            this.teChartClickResponceRight.XAxisHighlightMax = 12D;
            this.teChartClickResponceRight.XAxisHighlightMin = 4D;
            this.teChartClickResponceRight.ZoomAble = true;
            // 
            // panelWaveformleft
            // 
            this.panelWaveformleft.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanelProbeView.SetColumnSpan(this.panelWaveformleft, 2);
            this.panelWaveformleft.Controls.Add(this.teChartClickResponceLeft);
            resources.ApplyResources(this.panelWaveformleft, "panelWaveformleft");
            this.panelWaveformleft.DropShadow = true;
            this.panelWaveformleft.Name = "panelWaveformleft";
            this.panelWaveformleft.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // teChartClickResponceLeft
            // 
            this.teChartClickResponceLeft.BackColor = System.Drawing.Color.White;
            this.teChartClickResponceLeft.ChartType = ZALNERO.TEOAE.TECommonTestUI.TEChartType.EchoClick;
            this.teChartClickResponceLeft.CurvesInFront = false;
            this.teChartClickResponceLeft.CustomMargin = new System.Windows.Forms.Padding(-1, -1, 62, 20);
            resources.ApplyResources(this.teChartClickResponceLeft, "teChartClickResponceLeft");
            this.teChartClickResponceLeft.Earside = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.teChartClickResponceLeft.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.teChartClickResponceLeft.ForceGdiDrawing = false;
            this.teChartClickResponceLeft.GrayLeftSide = true;
            this.teChartClickResponceLeft.GrayRightSide = true;
            this.teChartClickResponceLeft.IsPrint = false;
            this.teChartClickResponceLeft.IsSelectedEar = true;
            this.teChartClickResponceLeft.LockMarkerToMouse = null;
            this.teChartClickResponceLeft.LowerNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.Off;
            this.teChartClickResponceLeft.Name = "teChartClickResponceLeft";
            this.teChartClickResponceLeft.NormCategory = ZALNERO.TEOAE.TECommon.NormCategory.None;
            this.teChartClickResponceLeft.RenderForPrint = false;
            this.teChartClickResponceLeft.ShowCoordinateSystems = true;
            this.teChartClickResponceLeft.ShowGridLines = true;
            this.teChartClickResponceLeft.ShowTitlePicture = false;
            this.teChartClickResponceLeft.ShowVertical = false;
            this.teChartClickResponceLeft.TitleText = "Response waveform7";
            this.teChartClickResponceLeft.TitleTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(89)))), ((int)(((byte)(157)))));
            this.teChartClickResponceLeft.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F);
            this.teChartClickResponceLeft.UpperNormDataLimit = ZALNERO.TEOAE.TECommon.NormDataSettings.Off;
            this.teChartClickResponceLeft.VerticalLine = 0D;
            this.teChartClickResponceLeft.XAxisHighlightMax = 12D;
            this.teChartClickResponceLeft.XAxisHighlightMin = 4D;
            this.teChartClickResponceLeft.ZoomAble = true;
            // 
            // contextmenu1
            // 
            this.contextmenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemBuffer,
            this.menuItemNoise,
            this.menuItemAvarage});
            // 
            // menuItemBuffer
            // 
            this.menuItemBuffer.Index = 0;
            this.menuItemBuffer.RadioCheck = true;
            resources.ApplyResources(this.menuItemBuffer, "menuItemBuffer");
            this.menuItemBuffer.Click += new System.EventHandler(this.bufferMenuItem_Click);
            // 
            // menuItemNoise
            // 
            this.menuItemNoise.Index = 1;
            this.menuItemNoise.RadioCheck = true;
            resources.ApplyResources(this.menuItemNoise, "menuItemNoise");
            this.menuItemNoise.Click += new System.EventHandler(this.noiseMenuitem_Click);
            // 
            // menuItemAvarage
            // 
            this.menuItemAvarage.Index = 2;
            this.menuItemAvarage.RadioCheck = true;
            resources.ApplyResources(this.menuItemAvarage, "menuItemAvarage");
            this.menuItemAvarage.Click += new System.EventHandler(this.AverageMenuitem_Click);
            // 
            // ProbeView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanelProbeView);
            this.Name = "ProbeView";
            this.Resize += new System.EventHandler(this.ProbeView_Resize);
            this.tableLayoutPanelProbeView.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panelClickLeft.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelClickRight.ResumeLayout(false);
            this.panelWaveformRight.ResumeLayout(false);
            this.panelWaveformleft.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Stays null, since InitializeComponent never assigns it, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Four percent columns and two percent rows. ProbeView_Resize sets the column widths and
        /// SetTableLayout sets the row heights.
        /// </summary>
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanelProbeView;
        /// <summary>
        /// Probe check charts of chart type ProbeFFT. They receive spike frequency data, the probe
        /// fit result and the ear selection flag.
        /// </summary>
        private ZALNERO.TEOAE.TECommonTestUI.TEChart shadedChartProbeRight;
        private ZALNERO.TEOAE.TECommonTestUI.TEChart shadedChartProbeLeft;
        /// <summary>
        /// Stimulus charts of chart type ProbeClick. They receive spike time data and running data,
        /// and draw the vertical line that follows the lower response marker.
        /// </summary>
        private ZALNERO.TEOAE.TECommonTestUI.TEChart teChartClickRight;
        private ZALNERO.TEOAE.TECommonTestUI.TEChart teChartClickLeft;
        /// <summary>
        /// Response charts of chart type EchoClick. Each carries four curves and two point markers,
        /// shares the context menu, and raises the window marker and mouse-up events handled above.
        /// </summary>
        private ZALNERO.TEOAE.TECommonTestUI.TEChart teChartClickResponceRight;
        private ZALNERO.TEOAE.TECommonTestUI.TEChart teChartClickResponceLeft;
        private ZenveNo.UI.Panel panelClickRight;
        private ZenveNo.UI.Panel panel4;
        private ZenveNo.UI.Panel panelClickLeft;
        private ZenveNo.UI.Panel panel2;
        /// <summary>
        /// Waveform panels whose Width ProbeView_Resize sets from dualView and earside. Each spans
        /// two table columns.
        /// </summary>
        private ZenveNo.UI.Panel panelWaveformRight;
        private ZenveNo.UI.Panel panelWaveformleft;
        /// <summary>
        /// Context menu shared by both response charts, holding the Buffer, Noise and Average items
        /// in that order.
        /// </summary>
        private System.Windows.Forms.ContextMenu contextmenu1;
        private System.Windows.Forms.MenuItem menuItemNoise;
        private System.Windows.Forms.MenuItem menuItemAvarage;
        private System.Windows.Forms.MenuItem menuItemBuffer;
        #endregion
    }
}
