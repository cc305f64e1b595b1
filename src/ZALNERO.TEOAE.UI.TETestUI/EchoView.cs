/*
 * Shows one test's TE responses for both ears: FFT charts sit in the table's top row and bar views
 * in its bottom row, and one context menu is shared by all four controls for band resolution, view
 * type, norm category and percentile limits. The TestManager singleton holds the session, view
 * type and test status. Its events push bulk data, running data, end-of-test and session-loaded
 * notices into the views, while the public Update and Set methods pull the current test from the
 * loaded (historic) or current session. Menu handlers change the band, view type or norm settings,
 * write them back to the general settings, then refresh curves, layout and bar views. The
 * initializing flag holds back print norm-data rebuilds until the constructor has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZALNERO.TEOAE.TECommonTestUI;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.UI.TETestUI.Properties;

using ZenveNo.IaGraph;
using ZALNERO.TEOAE.TECommon;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralHardware.TEOAE;
using ZenveNo.Logic.Tools;
using ZenveNo.UI;
using LicenseManager = ZALNERO.TEOAE.TECommon.LicenseManager;

namespace ZALNERO.TEOAE.UI.TETestUI
{
    public partial class EchoView : UserControl
    {
        /// <summary>
        /// Ear chosen for this view through the EarSide property. It drives single-ear layout,
        /// running-data routing and the chart's selected-ear flag; it is separate from tm.EarSide,
        /// which the bulk-data and end-test handlers read.
        /// </summary>
        EarSide earside;
        /// <summary>
        /// When true, SetTableLayout splits the width 50/50 between the right-ear and left-ear
        /// columns; when false, only the column of earside is shown.
        /// </summary>
        bool dualView= true;
        private readonly TestManager tm;
        /// <summary>
        /// Session last passed to UpdateOverlay. While it is non-null, the context menu disables
        /// the octave band items and hides the FFT item in the advanced view.
        /// </summary>
        TESession overlaySession = null;
        /// <summary>
        /// True only while the constructor runs, so the norm setters called from
        /// initializeContextMenu do not call tm.CreatePrintNormDataSettings.
        /// </summary>
        private bool initializing = true;

        public bool Redrawing { get; set; }

        /// <summary>
        /// Filled curves for noise and OAE data of each ear. They are created once in the
        /// constructor, and their DataList is replaced by UpdateTest and tm_onBulkData.
        /// </summary>
        readonly ZenveNo.IaGraph.FilledCurve noiseCurveLeft;
        readonly ZenveNo.IaGraph.FilledCurve noiseCurveRight;
        readonly ZenveNo.IaGraph.FilledCurve oaeCurveLeft;
        readonly ZenveNo.IaGraph.FilledCurve oaeCurveRight;
        /// <summary>
        /// Current band resolution of the advanced view. It starts as Original, matching the menu
        /// item the designer checks, and is cast to Resolution in GetBandSetting.
        /// </summary>
        BandSelection bandSelection = BandSelection.Original;

        /// <summary>
        /// Signature used to marshal tm_TestIndexChange onto the UI thread with BeginInvoke.
        /// </summary>
        private delegate void OnTestIndexChangeDelegate(int index, bool keepUISettings);

        /// <summary>
        /// The styles must be set before InitializeComponent, because the designer code assigns
        /// Color.Transparent to BackColor, which WinForms accepts only when
        /// SupportsTransparentBackColor is set.
        /// </summary>
        public EchoView()
        {
            tm = TestManager.Instance();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            InitializeComponent();

            // The four curves are all made through the left chart's NewCurve. Each then gets the
            // coordinate system of the chart it is added to below, so left curves draw in the left
            // chart's axes and right curves in the right chart's.
            noiseCurveLeft = teChartFFTResponceLeft.NewCurve<ZenveNo.IaGraph.FilledCurve>();
            noiseCurveRight = teChartFFTResponceLeft.NewCurve<ZenveNo.IaGraph.FilledCurve>();
            oaeCurveLeft = teChartFFTResponceLeft.NewCurve<ZenveNo.IaGraph.FilledCurve>();
            oaeCurveRight = teChartFFTResponceLeft.NewCurve<ZenveNo.IaGraph.FilledCurve>();

            noiseCurveLeft.CoordinateSystem = teChartFFTResponceLeft.CoordinateSystem;
            noiseCurveRight.CoordinateSystem = teChartFFTResponceRight.CoordinateSystem;
            oaeCurveLeft.CoordinateSystem = teChartFFTResponceLeft.CoordinateSystem;
            oaeCurveRight.CoordinateSystem = teChartFFTResponceRight.CoordinateSystem;

            noiseCurveLeft.Color = Color.Gray;
            noiseCurveRight.Color = Color.Gray;
            oaeCurveLeft.Color = Colors.Blue;
            oaeCurveRight.Color = Colors.Red;

            // Each chart takes its OAE curve before its noise curve, so that is the order in which
            // the chart holds them.
            teChartFFTResponceLeft.AddCurve(oaeCurveLeft);
            teChartFFTResponceLeft.AddCurve(noiseCurveLeft);
            teChartFFTResponceRight.AddCurve(oaeCurveRight);
            teChartFFTResponceRight.AddCurve(noiseCurveRight);

            teChartFFTResponceLeft.InitNormData();
            teChartFFTResponceRight.InitNormData();

            // The localized title replaces the placeholder titles set by the designer code.
            teChartFFTResponceLeft.TitleText = Properties.Resources.String_TEResponse;
            teChartFFTResponceRight.TitleText = Properties.Resources.String_TEResponse;
            echoFFTBarViewLeft.Title= Properties.Resources.String_TEResponse;
            echoFFTBarViewRight.Title = Properties.Resources.String_TEResponse;

            // Reads the stored norm category and limits into the menu checks and the four views;
            // initializing is still true here, so no print settings are rebuilt.
            initializeContextMenu();

            // Both charts get the clinical frequency range from LicenseManager; GetBandSetting
            // instead uses lm.MinFrequency and MaxFrequency to build octave bands.
            teChartFFTResponceRight.SetLicenseFrequencies(LicenseManager.MinClinicalFrequency, LicenseManager.MaxClinicalFrequency);
            teChartFFTResponceLeft.SetLicenseFrequencies(LicenseManager.MinClinicalFrequency, LicenseManager.MaxClinicalFrequency);

            // From here on, any norm category or limit change also rebuilds the print norm-data
            // settings.
            initializing = false;
        }

        /// <summary>
        /// Subscribes to the TestManager events on Load rather than in the constructor, so no test
        /// manager callback reaches the control before its handle and child controls exist.
        /// </summary>
        private void EchoView_Load(object sender, EventArgs e)
        {
            tm.onBulkData += tm_onBulkData;
            tm.onTestIndexChange += tm_TestIndexChange;
            tm.onEndTest += tm_onEndTest;
            tm.onSessionLoaded += tm_onSessionLoaded;

            tm.onRunningData += tm_onRunningData;
        }

        /// <summary>
        /// On every session load, both bar views go back to Unknown screener status, and the shared
        /// context menu is attached to all four views or removed from them depending on the
        /// manager's current view type; Basic view has no menu at all.
        /// </summary>
        void tm_onSessionLoaded(bool iscurrent)
        {
            echoFFTBarViewRight.ScreenerStatus = ScreenerStatus.Unknown;
            echoFFTBarViewLeft.ScreenerStatus = ScreenerStatus.Unknown;

            if (tm.EchoViewType == EchoViewType.Basic)
            {
                teChartFFTResponceRight.ContextMenuStrip = null;
                teChartFFTResponceLeft.ContextMenuStrip = null;
                echoFFTBarViewRight.ContextMenuStrip = null;
                echoFFTBarViewLeft.ContextMenuStrip = null;
            }
            else
            {
                teChartFFTResponceRight.ContextMenuStrip = contextMenuStrip1;
                teChartFFTResponceLeft.ContextMenuStrip = contextMenuStrip1;
                echoFFTBarViewRight.ContextMenuStrip = contextMenuStrip1;
                echoFFTBarViewLeft.ContextMenuStrip = contextMenuStrip1;
            }
        }

        /// <summary>
        /// Only the bar view of the ear the manager last tested receives EndTest; for any other
        /// tm.EarSide value (such as Undefined) neither view is told.
        /// </summary>
        void tm_onEndTest(EndTestData passresult)
        {
            if (tm.EarSide == EarSide.Left)
                echoFFTBarViewLeft.EndTest(EarSide.Left, tm.TestStatus);
            if (tm.EarSide == EarSide.Right)
                echoFFTBarViewRight.EndTest(EarSide.Right, tm.TestStatus);
        }

        /// <summary>
        /// Moves the call onto the UI thread when raised from another thread.
        /// </summary>
        void tm_TestIndexChange(int index, bool keepUISettings)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new OnTestIndexChangeDelegate(tm_TestIndexChange), index, keepUISettings);
                return;
            }
        }

        /// <summary>
        /// Loads the test at testIndex from the loaded session when historic, otherwise from the
        /// current session, and copies its per-ear noise and OAE data into the curves.
        /// </summary>
        void tm_onBulkData(int testIndex)
        {
            // As in the probe view, the data is shown on the screen's thread, with the manager's
            // status there: a packet that comes in as the test ends shows the ended test.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int>(tm_onBulkData), testIndex);
                return;
            }
            TETest test;

            if (tm.IsHistoric)
                test = tm.DataManagerObj.LoadedSession.Tests[testIndex];
            else
                test = tm.DataManagerObj.CurrentSession.Tests[testIndex];

            // While a test is running, only the side under test is refreshed; once the status is
            // anything other than Running, both sides update. For example, a Paused right-ear test
            // still redraws the left curves and bar view too.
            if (tm.EarSide == EarSide.Left || tm.TestStatus != TestStatus.Running)
            {
                // Each DataList gets a new List built from the test's data, so removing points
                // from a curve leaves the test's own collection untouched.
                noiseCurveLeft.DataList = new List<XYPoint>(test.LeftNoiseData);
                oaeCurveLeft.DataList = new List<XYPoint>(test.LeftOaeData);

                echoFFTBarViewLeft.UpdateRunningTest(test, tm.TestStatus, tm.IsHistoric);
                teChartFFTResponceLeft.UpdateUi();
            }

            if (tm.EarSide == EarSide.Right || tm.TestStatus != TestStatus.Running)
            {
                noiseCurveRight.DataList = new List<XYPoint>(test.RightNoiseData);
                oaeCurveRight.DataList = new List<XYPoint>(test.RightOaeData);

                echoFFTBarViewRight.UpdateRunningTest(test, tm.TestStatus, tm.IsHistoric);
                teChartFFTResponceRight.UpdateUi();
            }

        }

        /// <summary>
        /// Drops leading points whose X is below 0.25 from the curves of both ears. The OAE point
        /// at the same index is removed together with each noise point, so each ear's noise and OAE
        /// lists are expected to be the same length and aligned by index.
        /// </summary>
        void removeFFTBinBelow250Hz()
        {

            // Only the first point is checked each pass, so the lists must be sorted by X; the
            // loop stops at the first point at or above 0.25, or when the noise list is empty.
            while (noiseCurveRight.DataList.Count > 0 && noiseCurveRight.DataList[0].X < 0.25)
            {
                noiseCurveRight.DataList.RemoveAt(0);
                oaeCurveRight.DataList.RemoveAt(0);
            }

            while (noiseCurveLeft.DataList.Count > 0 && noiseCurveLeft.DataList[0].X < 0.25)
            {
                noiseCurveLeft.DataList.RemoveAt(0);
                oaeCurveLeft.DataList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Running data is routed by this view's own earside field, not by tm.EarSide; with earside
        /// neither Left nor Right it is dropped.
        /// </summary>
        void tm_onRunningData(RunningData rData)
        {
            if (earside == EarSide.Right)
            {
                echoFFTBarViewRight.onRunningData(rData);
            }
            if (earside == EarSide.Left)
            {
                echoFFTBarViewLeft.onRunningData(rData);
            }
        }

        /// <summary>
        /// Left clears only the left bar view and Right only the right one; any other value, such
        /// as EarSide.Undefined, clears both. The charts' curves are not touched here.
        /// </summary>
        public void Clear(EarSide side)
        {
            if (side != EarSide.Left)
                echoFFTBarViewRight.Clear();
            if (side != EarSide.Right)
                echoFFTBarViewLeft.Clear();
        }

        /// <summary>
        /// A null settings object returns before anything changes, including the norm-data license
        /// flag.
        /// </summary>
        public void LoadSettings(TestSettings ts)
        {
            if (ts == null) return;
            
            // Both bar views get the same license flag and the same TestSettings instance.
            echoFFTBarViewRight.HasNormDataLicense = echoFFTBarViewLeft.HasNormDataLicense = tm.HasLicense(LicenseType.NormData);

            echoFFTBarViewRight.TestSettings = ts;
            echoFFTBarViewLeft.TestSettings = ts;

            // Basic view removes the context menu from all four controls, the same rule
            // tm_onSessionLoaded applies, but this one tests ts.EchoViewType instead of the
            // manager's value.
            if (ts.EchoViewType == EchoViewType.Basic)
            {
                teChartFFTResponceRight.ContextMenuStrip = null;
                teChartFFTResponceLeft.ContextMenuStrip = null;
                echoFFTBarViewRight.ContextMenuStrip = null;
                echoFFTBarViewLeft.ContextMenuStrip = null;
            }
            else
            {
                teChartFFTResponceRight.ContextMenuStrip = contextMenuStrip1;
                teChartFFTResponceLeft.ContextMenuStrip = contextMenuStrip1;
                echoFFTBarViewRight.ContextMenuStrip = contextMenuStrip1;
                echoFFTBarViewLeft.ContextMenuStrip = contextMenuStrip1;
            }
        }

        /// <summary>
        /// Column 0 holds the right-ear panels and column 1 the left-ear panels; row 0 holds the
        /// FFT charts and row 1 the bar views, as placed by the designer code. Layout is suspended
        /// so the width and height changes apply in one pass.
        /// </summary>
        public void SetTableLayout()
        {
            tableLayoutPanelEchoView.SuspendLayout();
            if (dualView)
            {
                tableLayoutPanelEchoView.ColumnStyles[0].Width = 50;
                tableLayoutPanelEchoView.ColumnStyles[1].Width = 50;
            }
            else
            {
                // In single view, Right gives column 0 all the width and Left gives column 1 all
                // of it; any other earside leaves the widths as they were.
                if (earside == EarSide.Right)
                {
                    tableLayoutPanelEchoView.ColumnStyles[0].Width = 100;
                    tableLayoutPanelEchoView.ColumnStyles[1].Width = 0;
                }
                if (earside == EarSide.Left)
                {
                    tableLayoutPanelEchoView.ColumnStyles[0].Width = 0;
                    tableLayoutPanelEchoView.ColumnStyles[1].Width = 100;
                }
            }

            // Only the Fft view shows the chart row; Basic and Advanced both show the bar-view row
            // at 100% and the charts at 0%.
            if (ViewType != EchoViewType.Fft)
            {
                tableLayoutPanelEchoView.RowStyles[0].Height = 0;
                tableLayoutPanelEchoView.RowStyles[1].Height = 100;
            }
            else
            {
                tableLayoutPanelEchoView.RowStyles[0].Height = 100;
                tableLayoutPanelEchoView.RowStyles[1].Height = 0;
            }


            tableLayoutPanelEchoView.ResumeLayout();

        }

        /// <summary>
        /// Setting the side also marks which chart is the selected ear; values other than Left and
        /// Right store the side but leave both charts' IsSelectedEar flags unchanged.
        /// </summary>
        public EarSide EarSide
        {
            get { return earside; }
            set 
            {
                earside = value;
                if (earside == EarSide.Right)
                {
                    teChartFFTResponceLeft.IsSelectedEar = false;
                    teChartFFTResponceRight.IsSelectedEar = true;
                }
                if(earside == EarSide.Left)
                {
                    teChartFFTResponceLeft.IsSelectedEar = true;
                    teChartFFTResponceRight.IsSelectedEar = false;
                }
            }
        }

        /// <summary>
        /// Pushes the manager's current test into both bar views and all four curves, then sets the
        /// chart top margins and screener status from the test's settings.
        /// </summary>
        public void UpdateTest()
        {

            TETest test;

            // A historic index past the loaded session's test count returns without changes; in a
            // live session the method returns only when the session has no tests.
            if (tm.IsHistoric)
            {
                if (tm.CurrentTestIndex >= tm.DataManagerObj.LoadedSession.Tests.Count)
                    return;
                test = tm.DataManagerObj.LoadedSession.Tests[tm.CurrentTestIndex];
            }
            else {
                if (tm.DataManagerObj.CurrentSession.Tests.Count == 0)
                    return;
                test = tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex];
            }

            echoFFTBarViewLeft.UpdateTest(test, tm.TestStatus, tm.IsHistoric);
            echoFFTBarViewRight.UpdateTest(test, tm.TestStatus, tm.IsHistoric);
            

            // New lists are built here too, so later edits to a curve's DataList do not reach the
            // test data.
            noiseCurveLeft.DataList = new List<XYPoint>(test.LeftNoiseData);
            oaeCurveLeft.DataList = new List<XYPoint>(test.LeftOaeData);

            noiseCurveRight.DataList = new List<XYPoint>(test.RightNoiseData);
            oaeCurveRight.DataList = new List<XYPoint>(test.RightOaeData);

            // With pass/refer enabled, the top margin becomes 62 and each chart shows that ear's
            // screener result; otherwise it becomes 43 and both show Unknown. Left, right and
            // bottom margins are taken from the left chart and given to both charts.
            if (test.Settings.PassReferEnable)
            {
                var padding = teChartFFTResponceLeft.CustomMargin;
                teChartFFTResponceLeft.CustomMargin = new Padding(padding.Left, 62, padding.Right, padding.Bottom);
                teChartFFTResponceRight.CustomMargin = new Padding(padding.Left, 62, padding.Right, padding.Bottom);

                teChartFFTResponceLeft.ScreenerStatus =
                    test.GetScreenerResult(EarSide.Left);
                teChartFFTResponceRight.ScreenerStatus =
                    test.GetScreenerResult(EarSide.Right);
            }
            else
            {
                var padding = teChartFFTResponceLeft.CustomMargin;
                teChartFFTResponceLeft.CustomMargin = new Padding(padding.Left, 43, padding.Right, padding.Bottom);

                teChartFFTResponceRight.CustomMargin = new Padding(padding.Left, 43, padding.Right, padding.Bottom);
                teChartFFTResponceLeft.ScreenerStatus = teChartFFTResponceRight.ScreenerStatus =
                    ScreenerStatus.Unknown;
            }
        }

        /// <summary>
        /// Stores the overlay session and hands both bar views the first test in it that the
        /// current test reports as overlayable; null is passed when the session is null, has no
        /// match, or there is no current test.
        /// </summary>
        public void UpdateOverlay(TESession session)
        {
            // A non-null overlay first forces the band back to Original, which also switches the
            // view to Advanced and refreshes layout and curves; the context menu keeps octave
            // bands disabled while the overlay is set.
            if (session != null)
            {
                toolStripMenuItemBAND_Click(OriginalToolStripMenuItem, null);
            }
            this.overlaySession = session;
            TETest myTest = null;
            if (tm.IsHistoric)
            {
                if (tm.CurrentTestIndex < tm.DataManagerObj.LoadedSession.Tests.Count)
                    myTest = tm.DataManagerObj.LoadedSession.Tests[tm.CurrentTestIndex];
            }
            else
            {
                if (tm.DataManagerObj.CurrentSession.Tests.Count>0)
                    myTest = tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex];
            }

            // The search stops at the first match, so with several overlayable tests the one
            // earliest in session.Tests wins.
            TETest newOverlayTest = null;
            if (session != null)
            {
                foreach (var test in session.Tests)
                {
                    if (myTest!=null && myTest.IsOverlayable(test))
                    {
                        newOverlayTest = test;
                        break;
                    }
                }
            }

            echoFFTBarViewLeft.UpdateOverlay(newOverlayTest);
            echoFFTBarViewRight.UpdateOverlay(newOverlayTest);
        }

        /// <summary>
        /// A bar view is refreshed only when its column is visible: column 0 holds the right-ear
        /// view and column 1 the left-ear view, so after single-view layout only one of them
        /// updates.
        /// </summary>
        public void UpdateBarView()
        {
            if (tableLayoutPanelEchoView.ColumnStyles[0].Width > 0)
                echoFFTBarViewRight.UpdateUI();
            if (tableLayoutPanelEchoView.ColumnStyles[1].Width > 0)
                echoFFTBarViewLeft.UpdateUI();

        }

        /// <summary>
        /// Only stores the flag; SetTableLayout must be called for the layout to follow.
        /// </summary>
        public bool DualView
        {
            get { return dualView; }
            set { dualView = value; }
        }

        /// <summary>
        /// The view type is kept on the TestManager, so every view reading tm.EchoViewType sees the
        /// same value.
        /// </summary>
        public EchoViewType ViewType
        {
            get
            {
                return tm.EchoViewType;

            }
            set
            {
                // In a live session, asking for Fft without the FftDisplay license or Advanced
                // without the AdvancedDisplay license stores Basic instead; historic sessions
                // accept any value. For example, a live session with only FftDisplay asking for
                // Advanced ends up as Basic.
                if (!tm.IsHistoric &&!tm.HasLicense(LicenseType.FftDisplay) && value == EchoViewType.Fft)
                {
                    tm.EchoViewType = EchoViewType.Basic;
                }
                else if (!tm.IsHistoric && !tm.HasLicense(LicenseType.AdvancedDisplay) && value == EchoViewType.Advanced)
                {
                    tm.EchoViewType = EchoViewType.Basic;
                }
                else
                {
                    tm.EchoViewType = value;
                }
                // Both bar views follow the value actually stored, not the one requested.
                echoFFTBarViewRight.ViewType = tm.EchoViewType;
                echoFFTBarViewLeft.ViewType = tm.EchoViewType;
            }
        }

        /// <summary>
        /// Runs each time the shared menu opens: it may downgrade the manager's view type to Basic
        /// when licenses are missing, then rebuilds the check marks, visibility and enabled state
        /// of the items from the current view type, band and overlay.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            LicenseManager lm = LicenseManager.Instance();

            // A missing FFTView license also drops an active Fft view to Basic.
            if (!lm.FFTView)
            {
                FftNewToolStripMenuItem.Visible = false;
                if (tm.EchoViewType == EchoViewType.Fft)
                    tm.EchoViewType = EchoViewType.Basic;
                
            }
            else
            {
                FftNewToolStripMenuItem.Visible = true;
            }

            if (!lm.AdvancedDisplay)
            {
                if (tm.EchoViewType == EchoViewType.Advanced)
                {
                    tm.EchoViewType = EchoViewType.Basic;
                }
            }

            // All band and FFT check marks are cleared, then at most one is set again below from
            // the view type and bandSelection.
            uncheckAllToolStripMenuItems();
            if (tm.EchoViewType == EchoViewType.Basic)
            {
                FftNewToolStripMenuItem.Visible = false;
            }
            else if (tm.EchoViewType == EchoViewType.Fft)
            {
                FftNewToolStripMenuItem.Visible = true;
                FftNewToolStripMenuItem.Checked = true;
            }
            else if (tm.EchoViewType == EchoViewType.Advanced)
            {
                // In the advanced view the FFT item is offered only with the FftDisplay license
                // and no overlay session.
                FftNewToolStripMenuItem.Visible = false;
                if (tm.HasLicense(LicenseType.FftDisplay) && overlaySession == null)
                {
                    FftNewToolStripMenuItem.Visible = true;
                }
                    
                
                // The checked band item follows bandSelection, so the menu shows the band last
                // chosen through toolStripMenuItemBAND_Click.
                switch (bandSelection)
                {
                    case BandSelection.Original:
                        OriginalToolStripMenuItem.Checked = true;
                        break;
                    case BandSelection.OneOctave:
                        _1OctToolStripMenuItem.Checked = true;
                        break;
                    case BandSelection.TwoOctave:
                        _2OctToolStripMenuItem.Checked = true;
                        break;
                    case BandSelection.ThreeOctave:
                        _3OctToolStripMenuItem.Checked = true;
                        break;
                    case BandSelection.SixOctave:
                        _6OctToolStripMenuItem.Checked = true;
                        break;
                    case BandSelection.TwelveOctave:
                        _12OctToolStripMenuItem.Checked = true;
                        break;
                }
                // With an overlay loaded, only Original stays enabled among the band items,
                // matching UpdateOverlay resetting the band to Original.
                if (overlaySession != null)
                {
                    _1OctToolStripMenuItem.Enabled = false;
                    _2OctToolStripMenuItem.Enabled = false;
                    _3OctToolStripMenuItem.Enabled = false;
                    _6OctToolStripMenuItem.Enabled = false;
                    _12OctToolStripMenuItem.Enabled = false;
                }
                else
                {
                    _1OctToolStripMenuItem.Enabled = true;
                    _2OctToolStripMenuItem.Enabled = true;
                    _3OctToolStripMenuItem.Enabled = true;
                    _6OctToolStripMenuItem.Enabled = true;
                    _12OctToolStripMenuItem.Enabled = true;

                }
            }
            // Extend starts disabled on every opening and is enabled only when all the conditions
            // below hold.
            ExtendToolStripMenuItem.Enabled = false;

            // Extending needs a paused test and the ExtendTesting license.
            if (tm.TestStatus == TestStatus.Paused && lm.ExtendTesting)
            {
                EarSide es = EarSide.Undefined;
                // The ear is taken from the control the menu was opened on: only the left bar view
                // maps to Left; every other source control maps to Right.
                ContextMenuStrip cm = (ContextMenuStrip)sender;
                if (cm.SourceControl == echoFFTBarViewLeft)
                    es = EarSide.Left;  
                else
                    es = EarSide.Right;

                // The current index must be set (above -1), the session live, the current test
                // must hold data for that ear, and pass/refer must be off.
                if (tm.CurrentTestIndex > -1 && !tm.IsHistoric && tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex].HasData(es)
                    && tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex].Settings.PassReferEnable == false)
                    ExtendToolStripMenuItem.Enabled = true;
            }

        }

        /// <summary>
        /// Clears the check marks of the six band items and the FFT item; the norm category and
        /// percentile items keep theirs.
        /// </summary>
        private void uncheckAllToolStripMenuItems()
        {
            OriginalToolStripMenuItem.Checked = false;
            _1OctToolStripMenuItem.Checked = false;
            _2OctToolStripMenuItem.Checked = false;
            _3OctToolStripMenuItem.Checked = false;
            _6OctToolStripMenuItem.Checked = false;
            _12OctToolStripMenuItem.Checked = false;
            FftNewToolStripMenuItem.Checked = false;    
        }

        /// <summary>
        /// ViewType is set before UpdateTest and SetTableLayout, because the layout chooses the
        /// chart row from the stored view type, which may have fallen back to Basic for lack of a
        /// license.
        /// </summary>
        private void FFTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            uncheckAllToolStripMenuItems();
            FftNewToolStripMenuItem.Checked = true;
            ViewType = EchoViewType.Fft;            
            UpdateTest();
            SetTableLayout();
            Invalidate();
        }

        /// <summary>
        /// Any band item switches the view to Advanced, records the chosen band in bandSelection
        /// and its check mark, then feeds the bar views settings built by GetBandSetting.
        /// </summary>
        private void toolStripMenuItemBAND_Click(object sender, EventArgs e)
        {
            uncheckAllToolStripMenuItems();
            ViewType = EchoViewType.Advanced;
            // True for every octave item; only the Original branch sets it false, so the bar views
            // get OctavBandView false only for the original test lines.
            bool octaveMode=true;
            if (sender == OriginalToolStripMenuItem)
            {
                if (OriginalToolStripMenuItem.Checked != true)
                {
                    bandSelection = BandSelection.Original;
                    OriginalToolStripMenuItem.Checked = true;
                    octaveMode = false;
                }
                else
                    return;
            }
            else if (sender == _1OctToolStripMenuItem)
            {
                bandSelection = BandSelection.OneOctave;
                _1OctToolStripMenuItem.Checked = true;
            }
            else if (sender == _2OctToolStripMenuItem)
            {
                bandSelection = BandSelection.TwoOctave;
                _2OctToolStripMenuItem.Checked = true;
            }
            else if (sender == _3OctToolStripMenuItem)
            {
                bandSelection = BandSelection.ThreeOctave;
                _3OctToolStripMenuItem.Checked = true;
            }
            else if (sender == _6OctToolStripMenuItem)
            {
                bandSelection = BandSelection.SixOctave;
                _6OctToolStripMenuItem.Checked = true;
            }
            else if (sender == _12OctToolStripMenuItem)
            {
                bandSelection = BandSelection.TwelveOctave;
                _12OctToolStripMenuItem.Checked = true;
            }

            // For Original, GetBandSetting returns the test's own settings object, so
            // OctavBandView is written onto the test's settings; for an octave band it is written
            // onto a newly built object.
            TestSettings ts = GetBandSetting();
            if (ts != null)
            {
                ts.OctavBandView = octaveMode;
                echoFFTBarViewRight.TestSettings = ts;
                echoFFTBarViewLeft.TestSettings = ts;
            }

            // Layout, curves and bar views are refreshed in this order, and Refresh repaints at
            // once instead of waiting for an invalidation.
            SetTableLayout();
            UpdateTest();
            UpdateBarView();
            Refresh();
            
        }

        /// <summary>
        /// Returns the test settings used by the bar views: the current test's own settings for
        /// Original, or a new TestSettings from them whose test lines are replaced by octave bands;
        /// null only when a historic index is past the loaded session's test count.
        /// </summary>
        public TestSettings GetBandSetting()
        {

            TestSettings ts;
            if (tm.IsHistoric)
            {
                if (tm.CurrentTestIndex >= tm.DataManagerObj.LoadedSession.Tests.Count)
                    return null;
                ts = tm.DataManagerObj.LoadedSession.Tests[tm.CurrentTestIndex].Settings;
            }
            else
            {
                ts = tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex].Settings;
            }

            if (bandSelection == BandSelection.Original)
                return ts;

            // The cast relies on each non-Original BandSelection value having the same numeric
            // value as its Resolution member.
            Resolution res = (Resolution)bandSelection;
           
            // The new object's test lines are cleared so it holds only the generated bands.
            TestSettings bandts = new TestSettings(ts);
            bandts.TestLineData.Clear();

            OctaveFrequencies oct= OctaveFrequencies.Instance;
            LicenseManager lm = LicenseManager.Instance();
            List<int> fl = new List<int>();
            List<int> el = new List<int>();
            // GetList fills fl and el with the band edge frequencies for the licensed frequency
            // range at the chosen resolution.
            oct.GetList(lm.MinFrequency, lm.MaxFrequency, res,ref fl,ref el);
            int lastFromFrequency=0;
            int lastExactFromFrequency = 0;
            for (int i = 0; i < fl.Count; i++)
            {
                // The first edge only seeds lastFromFrequency; an edge of 0 would also be treated
                // as the start of the range.
                if (lastFromFrequency > 0)
                {
                    TestLineSetting newTestLine = new TestLineSetting();
                    newTestLine.MinSNR = 100;
                    newTestLine.StartFrequency = lastFromFrequency;
                    newTestLine.EndFrequency = fl[i];
                    newTestLine.ExactStartFrequency = lastExactFromFrequency;
                    newTestLine.ExactEndFrequency = el[i];
                    bandts.TestLineData.Add(newTestLine);
                }
                lastFromFrequency = fl[i];
                lastExactFromFrequency = el[i];
            }
  

            return bandts;
        }

        /// <summary>
        /// Marks the current test of the live session as an extended run, not manually stopped,
        /// then asks the manager to extend it. The menu item is enabled only under the conditions
        /// checked when the menu opens.
        /// </summary>
        private void ExtendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex].extendedRun = true;
            tm.DataManagerObj.CurrentSession.Tests[tm.CurrentTestIndex].manualStop = false;
            tm.ExtendTest();
        }

        /// <summary>
        /// The same norm data collection is handed to both bar views and both charts.
        /// </summary>
        public void SetNormData(ITENormDataCollection iTeNormDataCollection)
        {
            echoFFTBarViewRight.SetNormData(iTeNormDataCollection);
            echoFFTBarViewLeft.SetNormData(iTeNormDataCollection);
            teChartFFTResponceRight.SetNormData(iTeNormDataCollection);
            teChartFFTResponceLeft.SetNormData(iTeNormDataCollection);
        }

        /// <summary>
        /// The norm category is applied first, then the upper and then the lower limit; each setter
        /// also writes the same value back into GeneralSettings.
        /// </summary>
        private void initializeContextMenu()
        {
            GeneralSettings gs = TestManager.Instance().SettingHolderObj.GeneralSettings;
            SetNormCategory(gs.NormCategory);
            setUpperLimit(gs.UpperNormDataLimit);
            setLowerLimit(gs.LowerNormDataLimit);
        }

        /// <summary>
        /// Sets one lower percentile on all four views and in GeneralSettings, with its menu item
        /// checked; any value other than 1, 5 or 10 percent, such as Off, checks the None item.
        /// </summary>
        private void setLowerLimit(NormDataSettings lowerLimitSettings)
        {
            // All four lower items are unchecked first, so exactly one stays checked after the
            // switch.
            toolStripLower1MenuItem.Checked = toolStripLower5MenuItem.Checked = toolStripLower10MenuItem.Checked = toolStripLowerNoneMenuItem.Checked = false;
            switch (lowerLimitSettings)
            {
                case NormDataSettings._1Perc:
                    toolStripLower1MenuItem.Checked = true;
                    break;
                case NormDataSettings._5Perc:
                    toolStripLower5MenuItem.Checked = true;
                    break;
                case NormDataSettings._10Perc:
                    toolStripLower10MenuItem.Checked = true;
                    break;
                default:
                    toolStripLowerNoneMenuItem.Checked = true;
                    break;
            }

            echoFFTBarViewRight.LowerNormDataLimit =
            echoFFTBarViewLeft.LowerNormDataLimit =
            teChartFFTResponceLeft.LowerNormDataLimit =
            teChartFFTResponceRight.LowerNormDataLimit = lowerLimitSettings;

            // The choice is kept in the manager's general settings, which initializeContextMenu
            // reads at the next construction.
            tm.SettingHolderObj.GeneralSettings.LowerNormDataLimit = lowerLimitSettings;

            // Skipped during construction; afterwards every change rebuilds the print norm-data
            // settings.
            if (!initializing)
            {
                tm.CreatePrintNormDataSettings();
            }

        }

        /// <summary>
        /// Takes the upper limit from a ToolStripComboBox whose selected item is an EnumWrapper of
        /// NormDataSettings and applies it to all four views and GeneralSettings; unlike
        /// setUpperLimit it leaves the menu checks and print settings unchanged.
        /// </summary>
        private void toolStripCbxUpperPercentile_SelectedIndexChanged(object sender, EventArgs e)
        {
            echoFFTBarViewRight.UpperNormDataLimit =
            echoFFTBarViewLeft.UpperNormDataLimit =
            teChartFFTResponceLeft.UpperNormDataLimit=
            teChartFFTResponceRight.UpperNormDataLimit = ((EnumWrapper<NormDataSettings>)((ToolStripComboBox)sender).SelectedItem).Value;
                                                       
            tm.SettingHolderObj.GeneralSettings.UpperNormDataLimit = echoFFTBarViewLeft.UpperNormDataLimit;
        }

        /// <summary>
        /// Mirror of setLowerLimit for the upper percentile: 99, 95 or 90 percent check their item,
        /// and any other value, such as Off, checks None.
        /// </summary>
        private void setUpperLimit(NormDataSettings upperLimitSettings)
        {
            // All four upper items are cleared first so only the matching one ends up checked.
            toolStripUpper99MenuItem.Checked = toolStripUpper95MenuItem.Checked = toolStripUpper90MenuItem1.Checked = toolStripUpperNoneMenuItem.Checked = false;
            switch (upperLimitSettings)
            {
                case NormDataSettings._99Perc:
                    toolStripUpper99MenuItem.Checked = true;
                    break;
                case NormDataSettings._95Perc:
                    toolStripUpper95MenuItem.Checked = true;
                    break;
                case NormDataSettings._90Perc:
                    toolStripUpper90MenuItem1.Checked = true;
                    break;
                default:
                    toolStripUpperNoneMenuItem.Checked = true;
                    break;
            }

            echoFFTBarViewRight.UpperNormDataLimit =
           echoFFTBarViewLeft.UpperNormDataLimit =
           teChartFFTResponceLeft.UpperNormDataLimit =
           teChartFFTResponceRight.UpperNormDataLimit = upperLimitSettings;

            tm.SettingHolderObj.GeneralSettings.UpperNormDataLimit = upperLimitSettings;

            if (!initializing)
            {
                tm.CreatePrintNormDataSettings();
            }
        }

        /// <summary>
        /// The upper limit is applied before the lower one; outside construction each call rebuilds
        /// the print settings, so this runs the rebuild twice.
        /// </summary>
        public void SetLimits(NormDataSettings lowerNormDataLimit, NormDataSettings upperNormDataLimit)
        {
            setUpperLimit(upperNormDataLimit);
            setLowerLimit(lowerNormDataLimit);
        }

        /// <summary>
        /// Applies the category to all four views, checks its menu item (any category other than
        /// Male, Female or Newborn checks None), stores it in GeneralSettings and, after
        /// construction, rebuilds the print norm-data settings.
        /// </summary>
        public void SetNormCategory(NormCategory normCategory)
        {
            echoFFTBarViewRight.NormCategory =
            echoFFTBarViewLeft.NormCategory =
            teChartFFTResponceRight.NormCategory =
            teChartFFTResponceLeft.NormCategory = normCategory;
            femaleToolStripMenuItem.Checked = maleToolStripMenuItem.Checked = newbornToolStripMenuItem.Checked = noneToolStripMenuItem.Checked = false;
            switch (normCategory)
            {
                case NormCategory.Male:
                    maleToolStripMenuItem.Checked = true;
                    break;
                case NormCategory.Female:
                    femaleToolStripMenuItem.Checked = true;
                    break;
                case NormCategory.Newborn:
                    newbornToolStripMenuItem.Checked = true;
                    break;
                default:
                    noneToolStripMenuItem.Checked = true;
                    break;
            }
            // The stored value is read back from the left bar view, which was just given
            // normCategory above.
            tm.SettingHolderObj.GeneralSettings.NormCategory = echoFFTBarViewLeft.NormCategory;

            if (!initializing)
            {
                tm.CreatePrintNormDataSettings();
            }
        }

        /// <summary>
        /// Each category item passes one fixed NormCategory value; the check marks are set inside
        /// SetNormCategory, not by the clicked item.
        /// </summary>
        private void maleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetNormCategory(NormCategory.Male);
        }

        private void femaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetNormCategory(NormCategory.Female);
        }

        private void noneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetNormCategory(NormCategory.None);
        }

        private void newbornToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetNormCategory(NormCategory.Newborn);
        }

        /// <summary>
        /// Each upper item passes one fixed NormDataSettings value, and the None item passes Off;
        /// setUpperLimit updates the checks.
        /// </summary>
        private void toolStripUpper90MenuItem1_Click(object sender, EventArgs e)
        {
            setUpperLimit(NormDataSettings._90Perc);
        }

        private void toolStripUpper95MenuItem_Click(object sender, EventArgs e)
        {
            setUpperLimit(NormDataSettings._95Perc);
        }

        private void toolStripUpper99MenuItem_Click(object sender, EventArgs e)
        {
            setUpperLimit(NormDataSettings._99Perc);
        }

        private void toolStripUpperNoneMenuItem_Click(object sender, EventArgs e)
        {
            setUpperLimit(NormDataSettings.Off);
        }

        /// <summary>
        /// Each lower item passes one fixed NormDataSettings value, and the None item passes Off;
        /// setLowerLimit updates the checks.
        /// </summary>
        private void toolStripLower1MenuItem_Click(object sender, EventArgs e)
        {
            setLowerLimit(NormDataSettings._1Perc);
        }

        private void toolStripLower5MenuItem_Click(object sender, EventArgs e)
        {
            setLowerLimit(NormDataSettings._5Perc);
        }

        private void toolStripLower10MenuItem_Click(object sender, EventArgs e)
        {
            setLowerLimit(NormDataSettings._10Perc);
        }

        private void toolStripLowerNoneMenuItem_Click(object sender, EventArgs e)
        {
            setLowerLimit(NormDataSettings.Off);
        }

  
    }
}
