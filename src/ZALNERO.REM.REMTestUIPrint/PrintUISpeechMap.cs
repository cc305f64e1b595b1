/*
 * Renders a speech-mapping page element as two charts side by side, drawn onto a print Graphics.
 * Print drives the flow. On the first call that finds data, it gathers tests and targets from the
 * sessions, takes the axis range and display flags from them and reconfigures both coordinate
 * systems. It then layers speech bananas, threshold and uncomfortable-level shading, test curves
 * with SII titles, and target curves before rendering. Later calls only re-render the charts
 * already built. Fields such as showReversedCoords, showSII and sessionData, together with the ear
 * selection in ElementSettings, are shared state that many drawing methods read, so the population
 * steps must run before the drawing steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using ZenveNo.IaGraph;
using ZALNERO.REM.TestUI;
using System.Drawing.Drawing2D;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.DatabaseInterface;
using ZALNERO.REM.TestData;
using ZALNERO.REM.SettingsData;
using ZALNERO.REM.REMTestUIPrint.Properties;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using REMCommon;
using REMCommon.Properties;
using REMCommon.Overlay;
using REMCommon.Overlay.UI;

namespace ZALNERO.REM.REMTestUIPrint
{
    /// <summary>
    /// A printable page element that owns two IaGraph charts and fills them from session test data.
    /// Assigning PrintType works as a menu command that edits ElementSettings.
    /// </summary>
    public class PrintUISpeechMap : PrintElementBase, IPrintable
    {
        #region constants

        /// <summary>
        /// Names of the page element types registered in the constructor; the PrintType setter
        /// switches on the same constants. defaultType has no case there, so choosing it changes
        /// nothing.
        /// </summary>
        private const string defaultType = "default";
        private const string printBorder = "Border";
        private const string printElementName = "Speech mapping";
        private const string rotateText = "Rotate";
        private const string selectTypes = "SelectTypes";
        private const string gridLines = "Gridlines";

        #endregion

        #region fields

        private readonly FilledCurve curveBanana;
        private readonly FilledCurve curveHL;
        private readonly FilledCurve curveUCL;
        /// <summary>
        /// Holds the eight copies made by InitializeSampleImages, in a fixed order, so any code
        /// reaching them by index depends on that order.
        /// </summary>
        private readonly List<Bitmap> listBitmaps = new List<Bitmap>();
        private CoordinateSystem coordinateSystem;
        private FilledCurve curveShading;
        private FilledCurve curveShadingLeft;
        private FilledCurve curveShadingRight;
        private FilledCurve curveUCLRight;
        private FilledCurve curveUCLLeft;
        private FilledCurve curveHLLeft;
        private FilledCurve curveHLRight;
        private FilledCurve curveBananaLeft;
        private FilledCurve curveBananaRight;
        private PointsCurve curveNormaHearingLeft;
        private PointsCurve curveNormaHearingRight;
        private CoordinateSystem coordinateSystemLeft;
        private CoordinateSystem coordinateSystemRight;
        /// <summary>
        /// Set only to true in PopulateTestData, when a kept test of that ear exists (and, for the
        /// banana flags, when its settings ask for a banana). Nothing here sets them back to false,
        /// so once set they stay set for the life of the element.
        /// </summary>
        private bool printAudInformationLeft;
        private bool printAudInformationRight;
        private bool printSpeechBananaLeft;
        private bool printSpeechBananaRight;
        private bool showPhonemes;
        private bool showExamples;
        private bool showSII;
        /// <summary>
        /// Percentages from aided SII (value times 100, truncated) and the 1-based positions of the
        /// chosen tests, shown in the chart titles. In single-ear mode the "right" pair holds the
        /// unaided value of the same test instead of a second ear.
        /// </summary>
        private int leftSII;
        private int rightSII;
        private int leftSIIIndex;
        private int rightSIIIndex;
        /// <summary>
        /// Copied from the newest session's PrintShowReversedCoords. When true, the y axis is
        /// inverted and SPL curves are converted to HL through sessionData before they are drawn.
        /// </summary>
        private bool showReversedCoords;
        private bool showAidedSpeechBanana = true;
        private SessionData sessionData;
        /// <summary>
        /// Defaults of 0 and 150 apply to the coordinate systems built in the constructor before
        /// any data is read; PopulateTestData overwrites both from the first kept data set.
        /// </summary>
        private int minResponseYCoordinateValue;
        private int maxResponseYCoordinateValue = 150;
        /// <summary>
        /// One TestUISpeechMap per test curve created by CreateNewTestUIItem; that method makes the
        /// labels of the last entry movable.
        /// </summary>
        private List<TestUISpeechMap> testUI = new List<TestUISpeechMap>();
        private List<LineCurve> listTargetCurve = new List<LineCurve>();
        /// <summary>
        /// Each list holds exactly two entries after PopulateAudData runs with a session: index 0
        /// is the hearing threshold and index 1 the uncomfortable level. DrawHearingLossInfomation
        /// depends on this order through its ordering counter.
        /// </summary>
        private readonly List< IList<XYPoint>> audDataListLeft = new List<IList<XYPoint>>();
        private readonly List<IList<XYPoint>> audDataListRight = new List<IList<XYPoint>>();
        /// <summary>
        /// Overlay ids taken from the last kept test's settings and passed to the overlay manager
        /// when chartOverlay is first created.
        /// </summary>
        private List<Guid> listOverlays = new List<Guid>();
        private readonly List<TargetData> targetDataList = new List<TargetData>();
        /// <summary>
        /// Created lazily once in Print and bound to chartLeft and coordinateSystemLeft; disposed
        /// in Dispose.
        /// </summary>
        private ChartOverlay chartOverlay;

        private IContainer components;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanelMain;
        /// <summary>
        /// InitializeComponent puts chartRight in column 0 and chartLeft in column 2 of a 50% / 10
        /// px / 50% table, so chartRight is the one on the left of the element. chartLeft carries
        /// aided data (or the left ear when both ears print) and chartRight unaided data (or the
        /// right ear).
        /// </summary>
        private Chart chartLeft;
        private Chart chartRight;

        /// <summary>
        /// Passed to every TestUISpeechMap item and disposed with this element.
        /// </summary>
        private FilledCurveExtendedManager filledCurveManagerLeft = new FilledCurveExtendedManager();
        private FilledCurveExtendedManager filledCurveManagerRight = new FilledCurveExtendedManager();

        protected List<BitmapMarker> sampleImagesLeft = new List<BitmapMarker>();
        protected List<BitmapMarker> sampleImagesRight = new List<BitmapMarker>();

        /// <summary>
        /// Lower (Min) and upper (Max) edges of the speech bananas, one pair each for the left ear,
        /// the right ear and normal hearing. They are filled from the newest session and assigned
        /// as DataList (Min) and DataList2 (Max) of filled curves.
        /// </summary>
        private readonly List<XYPoint> speechBananaDataListMinLeft = new List<XYPoint>();
        private readonly List<XYPoint> speechBananaDataListMaxLeft = new List<XYPoint>();
        private readonly List<XYPoint> speechBananaDataListMinRight = new List<XYPoint>();
        private readonly List<XYPoint> speechBananaDataListMaxRight = new List<XYPoint>();
        private readonly List<XYPoint> speechBananaDataListMinNormal = new List<XYPoint>();
        private readonly List<XYPoint> speechBananaDataListMaxNormal = new List<XYPoint>();

        /// <summary>
        /// Public colours; LightBlue fills every speech banana at partial alpha.
        /// </summary>
        public static readonly Color LightBlue = Color.FromArgb(159, 217, 228);
        public static readonly Color LightRed = Color.FromArgb(243, 155, 146);
        protected List<BitmapMarker> sampleImages = new List<BitmapMarker>();

        #endregion

        #region constructors

        /// <summary>
        /// Registers the five page element types this element offers and limits
        /// ElementSettings.TestTypes to speech maps, which PopulateTestData uses as a filter. The
        /// default type is written through base.PrintType so the command-running setter below is
        /// not triggered.
        /// </summary>
        public PrintUISpeechMap()
        {
            PrintName = printElementName;
            PrintDisplayName = Resources.REMSpeechMap;
            SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(defaultType, Resources.REMSpeechMap, true),
                new PageElementType(selectTypes, Resources.SelectTypes, false),
                new PageElementType(rotateText, Resources.Rotate, false),
                new PageElementType(printBorder, Resources.Border, false),
                new PageElementType(gridLines, Resources.ToggleGridlines, false)
                );

            ElementSettings.TestTypes = REMTestType.SpeechMap;
            base.PrintType = GetPrintTypes[0];
        }

        /// <summary>
        /// Chains to the parameterless constructor so the print types exist first.
        /// InitializeComponent must run before InitializeCoordinates and SetupDummyCurves, since
        /// both use chartLeft and chartRight. The coordinate systems built here use the default 0
        /// to 150 range and no reversal, because no test data has been read yet.
        /// </summary>
        public PrintUISpeechMap(IEnumerable<ISession> currentSessions)
            : this()
        {
            InitializeComponent();
            PopulateSessions(currentSessions);
            InitializeCoordinates();
            SetupDummyCurves();
            InitializeSampleImages();
        }

        #endregion

        #region properties

        /// <summary>
        /// Hides the base property. The getter returns the stored base value, but the setter never
        /// writes it, so the stored type stays unchanged and each assignment only runs the matching
        /// command. A null value is ignored.
        /// </summary>
        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {

                if (value != null)
                    switch (value.Name)
                    {
                        case selectTypes:
                            DisplayCurveSelector();
                            break;
                        // Rotation steps through 0, 90, 180 and 270; for example 270 + 90 gives
                        // 360, which wraps back to 0.
                        case rotateText:
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                                ElementSettings.Rotation = 0;
                            SetData();
                            break;
                        case printBorder:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case gridLines:
                            ElementSettings.GridLines = !ElementSettings.GridLines;
                            SetData();
                            break;
                    }
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Draws the element into content within controlRef.PrintBounds. When called off the UI
        /// thread, it re-enters itself through the synchronous Invoke so that all chart work
        /// happens on the control's thread.
        /// </summary>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            //use this to prevent weirdness with GS.
            if (InvokeRequired)
            {
                Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode });
                return;
            }

            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;

            // Rectangle.Truncate drops the fractions of each component, so a bound of (10.7, 20.2,
            // 100.9, 50.5) becomes (10, 20, 100, 50).
            var rect = Rectangle.Truncate(controlRef.PrintBounds);
            
            // rect is passed by ref, so the charts and the border are drawn into whatever
            // rectangle Shapes.Rotate leaves after applying ElementSettings.Rotation.
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            // Design mode draws the charts with titles only and reads no session data.
            if (designMode)
            {
                PrintForDesigMode(content, rect);
            }
            else if (TestDataList.Count <= 0)
            {
                // An empty TestDataList marks the first real print. Once it is filled, later calls
                // take the last branch and only re-render the charts built here, without reading
                // the sessions again.
                PopulateTestData(SessionDataList);
                PopulateTargetData(SessionDataList);
                //if still no data shown as design mode.
                if (TestDataList.Count <= 0)
                {
                    // When the sessions hold no matching tests, the output is the same as in
                    // design mode.
                    PrintForDesigMode(content, rect);
                }
                else
                {
                    InitializeGraph();

                    // Bananas and shading are added before the test curves. The titles are set
                    // after PopulateTestUI because that method computes the SII values the titles
                    // show. Target curves come last.
                    DrawSpeechBanana();

                    if (showPhonemes || showExamples)
                    {
                        if (chartOverlay == null)
                        {
                            // The overlay is built only once; later changes to listOverlays are
                            // not applied to an existing chartOverlay, though the phoneme and
                            // image switches below are applied on every such pass.
                            var mgr = GeneralSettings.Instance.OverlayManager;
                            var overlays = mgr.GetOverlays(listOverlays);
                            chartOverlay = new ChartOverlay(chartLeft, coordinateSystemLeft, overlays);
                        }
                        if (showPhonemes)
                        {
                            chartOverlay.EnablePhonemes();
                        }
                        else
                        {
                            chartOverlay.DisablePhonemes();
                        }
                        if (showExamples)
                        {
                            chartOverlay.EnableImages();
                        }
                        else
                        {
                            chartOverlay.DisableImages();
                        }
                    }

                    DrawHearingLossInfomation();
                    PopulateTestUI();
                    SetupChartTitles();
                    PopulateTargetCurves(targetDataList);

                    Print(content, rect);
                }
            }
            else
            {
                Print(content, rect);
            }

            // The border is drawn after the charts, over the possibly rotated rectangle.
            if (ElementSettings.Border)
                DrawBorder(content, rect);
        }

        private void ClearTargetCurves()
        {
            foreach (var curve in listTargetCurve)
            {
                chartLeft.RemoveCurve(curve);
            }
            listTargetCurve.Clear();
        }

        /// <summary>
        /// Reloads the eight sample bitmaps as new Bitmap copies of the resource images. It clears
        /// listBitmaps and sampleImages first, so repeated calls do not accumulate entries.
        /// </summary>
        private void InitializeSampleImages()
        {
            listBitmaps.Clear();
            sampleImages.Clear();
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.dog));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.tree));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.Plane));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.truck));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.f));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.m));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.s));
            listBitmaps.Add(new Bitmap(REMCommon.Properties.Bitmaps.U));
        }

        /// <summary>
        /// Collects the tests to draw and the session-wide data around them. It scans every data
        /// set of every session, keeps speech-map sets chosen by TestTypes and TestIndexSpeechmap,
        /// and adds their tests that match the selected ear. It then picks the newest session for
        /// audiometric and banana data and the reversal flag, and finally reconfigures both
        /// coordinate systems. A null session leaves everything untouched.
        /// </summary>
        private void PopulateTestData(IEnumerable<SessionData> session)
        {
            if (session == null) return;
            var dataSet = false;
            TestDataList.Clear();

            var totalTests = 0;

            foreach (var session1 in session)
            {
                #region populating defaults

                foreach (var data in session1.TestDataSets)
                {
                    // TestTypes is used as a bit flag set, so a data set is kept when its type
                    // shares at least one bit with the selection.
                    if ((data.TestType & ElementSettings.TestTypes) != 0)
                    {
                        var skipThisItem = false;
                        switch (data.TestType)
                        {
                            case REMTestType.SpeechMap:
                                totalTests++;
                                // TestIndexSpeechmap 0 keeps every speech-map set. Any other value
                                // is a 1-based position counted across all sessions in order. With
                                // value 2, the first speech-map set is counted as 1 and skipped,
                                // the second is kept, and the third is counted as 3 and skipped.
                                if (elementSettings.TestIndexSpeechmap != 0 &&
                                    elementSettings.TestIndexSpeechmap != totalTests)
                                {
                                    skipThisItem = true;
                                }
                                break;
                        }

                        if (!skipThisItem)
                        {
                            // The y-axis range comes from the first kept data set only; ranges of
                            // later sets are ignored.
                            if (!dataSet)
                            {
                                minResponseYCoordinateValue = data.MinimumChartIntensity;
                                maxResponseYCoordinateValue = data.MaximumChartIntensity;
                                dataSet = true;
                            }

                            // With both ears selected every test is kept; otherwise only tests
                            // whose EarSide equals the selected side.
                            foreach (var test in data.Tests)
                                if (ElementSettings.EarSide == EarSide.Both)
                                    TestDataList.Add(test);
                                else
                                {
                                    if (ElementSettings.EarSide == test.EarSide)
                                        TestDataList.Add(test);
                                }
                        }
                    }
                }
            }

            #endregion

            // Finds the session with the latest CreateDateTime. The comparison is strict, so on a
            // tie the earlier session in the sequence wins.
            SessionData lastData = null;
            foreach (var sessionData1 in session)
            {
                if (lastData == null)
                    lastData = sessionData1;
                else
                    if (lastData.CreateDateTime < sessionData1.CreateDateTime)
                        lastData = sessionData1;
            }

            if (lastData != null)
                showReversedCoords = lastData.PrintShowReversedCoords;

            // sessionData stays null only when the sequence is empty. In that case TestDataList is
            // also empty, so the drawing steps that dereference sessionData are never reached from
            // Print.
            sessionData = lastData;

            // Each ear flag turns on if any kept test has that ear. The display switches, in
            // contrast, are overwritten on every iteration, so the last test in TestDataList
            // decides them.
            foreach (var testData in TestDataList)
            {
                if (testData.EarSide == EarSide.Left)
                {
                    printAudInformationLeft = true;
                    if (testData.Settings.ShowSpeechBanana)
                        printSpeechBananaLeft = true;
                }
                if (testData.EarSide == EarSide.Right)
                {
                    printAudInformationRight = true;
                    if (testData.Settings.ShowSpeechBanana)
                        printSpeechBananaRight = true;
                }

                // The cast assumes every kept test has speech map settings, which holds while
                // TestTypes is limited to SpeechMap.
                var settings = (TestSetupSpeechMap)testData.Settings;
                showAidedSpeechBanana = settings.ShowAidedSpeechBanana;
                showPhonemes = settings.ShowPhonemes;
                showExamples = settings.ShowExamples;
                listOverlays = settings.ListOverlays;
                showSII = settings.ShowSII;
            }

            // Threshold, uncomfortable-level and banana data come only from the newest session,
            // even when the tests come from several sessions.
            PopulateAudData(lastData);
            PopulateSpeechBananaData(lastData);

            // Must run after the y range and showReversedCoords have been read above, since
            // UpdateCoordinate applies both to the axes.
            UpdateCoordinate(coordinateSystemLeft);
            UpdateCoordinate(coordinateSystemRight);
        }

        /// <summary>
        /// Creates a curve item for each visible test and, when showSII is set, picks the SII
        /// values for the titles. index is the 1-based position among visible tests of every ear.
        /// In single-ear mode a test of the other ear still advances index but gets no item.
        /// </summary>
        private void PopulateTestUI()
        {
            var index = 0;

            if (TestDataList.Count > 0)
            {
                leftSIIIndex = -1;
                rightSIIIndex = -1;

                foreach (var data in TestDataList)
                {
                    // Hidden tests neither advance index nor take part in the SII choice.
                    if (!data.HideCurve)
                    {
                        index++;
                        // With both ears selected, items are built as aided-only (unaided false);
                        // with one ear they get chartRight as well (unaided true).
                        if (ElementSettings.EarSide == EarSide.Both)
                            CreateNewTestUIItem(data, false, index);
                        else
                        {
                            if (ElementSettings.EarSide == data.EarSide)
                                CreateNewTestUIItem(data, true, index);
                        }

                        #region sii stuff

                        if (showSII)
                        {
                            if (elementSettings.EarSide == EarSide.Both)
                            {
                                if (data.EarSide == EarSide.Left)
                                {
                                    // The first visible test of each ear sets the value, and any
                                    // later test flagged UsedForSII replaces it, so the last
                                    // flagged test wins. For example, with tests 1, 2 and 3 on the
                                    // left ear where only 2 is flagged, the index ends at 2.
                                    if (leftSIIIndex == -1 || ((SpeechMapTest)data).UsedForSII)
                                    {
                                        leftSIIIndex = index;
                                        // The cast to int truncates, so an aided SII of 0.657
                                        // shows as 65.
                                        leftSII = (int)(((SpeechMapTest)data).SIIValueAided * 100);
                                    }
                                }
                                if (data.EarSide == EarSide.Right)
                                {
                                    if (rightSIIIndex == -1 || ((SpeechMapTest)data).UsedForSII)
                                    {
                                        rightSIIIndex = index;
                                        rightSII = (int)(((SpeechMapTest)data).SIIValueAided * 100);
                                    }
                                }
                            }
                            else
                            {
                                if (elementSettings.EarSide == data.EarSide)
                                {
                                    var lSii = (int)(((SpeechMapTest)data).SIIValueAided * 100);
                                    var rSii = 0;
                                    // An unaided SII outside 0 to 1 is not shown as a percentage;
                                    // the right-hand value then stays 0.
                                    if (0 <= ((SpeechMapTest)data).SIIValueUnAided && ((SpeechMapTest)data).SIIValueUnAided <= 1)
                                    {
                                        rSii = (int)(((SpeechMapTest)data).SIIValueUnAided * 100);
                                    }
                                    // Both indexes are always set together here, so this is true
                                    // for the first matching test and for any later test flagged
                                    // UsedForSII.
                                    if (leftSIIIndex == -1 || rightSIIIndex == -1 || (((SpeechMapTest)data).UsedForSII))
                                    {
                                        leftSIIIndex = index;
                                        leftSII = lSii;

                                        rightSIIIndex = index;
                                        rightSII = rSii;
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
            else
            {
                if (ElementSettings.Aided)
                    CreateNewTestUIItem(null, false, 0);
                if (ElementSettings.UnAided)
                    CreateNewTestUIItem(null, true, 0);
            }

            // Refreshes both charts once all items have been created.
            chartLeft.UpdateUi();
            chartRight.UpdateUi();
        }

        /// <summary>
        /// Stores threshold then uncomfortable level for each ear, in that order. With a null
        /// session both lists stay empty, so DrawHearingLossInfomation adds no shading.
        /// </summary>
        private void PopulateAudData(SessionData s)
        {
            audDataListRight.Clear();
            audDataListLeft.Clear();
            if (s != null)
            {
                audDataListLeft.Add(s.HearingThresholdLevelInSPLLeft);
                audDataListLeft.Add(s.UncomfortableLevelInSPLLeft);

                audDataListRight.Add(s.HearingThresholdLevelInSPLRight);
                audDataListRight.Add(s.UncomfortableLevelInSPLRight);
            }
        }

        /// <summary>
        /// Copies the six banana edges from the session into the field lists. Unlike
        /// PopulateAudData, a null session returns before clearing, so earlier banana data is kept.
        /// </summary>
        private void PopulateSpeechBananaData(SessionData s)
        {
            if (s == null) return;

            speechBananaDataListMinNormal.Clear();
            speechBananaDataListMaxNormal.Clear();

            speechBananaDataListMinRight.Clear();
            speechBananaDataListMaxRight.Clear();

            speechBananaDataListMinLeft.Clear();
            speechBananaDataListMaxLeft.Clear();

            speechBananaDataListMinNormal.AddRange(s.SpeechBananaNormalMin);
            speechBananaDataListMaxNormal.AddRange(s.SpeechBananaNormalMax);

            speechBananaDataListMinRight.AddRange(s.SpeechBananaWithHearingLossMinRight);
            speechBananaDataListMaxRight.AddRange(s.SpeechBananaWithHearingLossMaxRight);

            speechBananaDataListMinLeft.AddRange(s.SpeechBananaWithHearingLossMinLeft);
            speechBananaDataListMaxLeft.AddRange(s.SpeechBananaWithHearingLossMaxLeft);
        }

        /// <summary>
        /// Collects the targets to draw. It reads every matching data set in every session and
        /// filters by the selected ear, but it does not apply TestIndexSpeechmap.
        /// </summary>
        private void PopulateTargetData(IEnumerable<SessionData> session)
        {
            if (session == null) return;

            targetDataList.Clear();

            foreach (var currentSession in session)
            {
                #region populating defaults

                foreach (var data in currentSession.TestDataSets)
                {
                    if ((data.TestType & ElementSettings.TestTypes) != 0)
                    {
                        foreach (var targetData in data.Targets)
                        {
                            // A target is kept only when at least one visible test in the same
                            // data set has the same InputLevel. For example, targets at 55, 65 and
                            // 80 with a single visible test at 65 keep only the 65 target.
                            var skiptarget = true;
                            foreach (var testData in data.Tests)
                            {
                                if (!testData.HideCurve && testData.InputLevel == targetData.InputLevel)
                                {
                                    skiptarget = false;
                                }
                            }
                            if (!skiptarget)
                            {
                                if (ElementSettings.EarSide == EarSide.Both)
                                    targetDataList.Add(targetData);
                                else
                                {
                                    if (ElementSettings.EarSide == targetData.EarSide)
                                        targetDataList.Add(targetData);
                                }
                            }
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Adds one gray line curve per target, labelled with TargetHandle(). With both ears
        /// selected, each target goes to the chart of its ear. With one ear, every target goes to
        /// chartLeft, the aided chart.
        /// </summary>
        private void PopulateTargetCurves(IEnumerable<TargetData> targetlist)
        {
            ClearTargetCurves();

            foreach (var target in targetlist)
            {
                var earChart = chartLeft;
                var earCoordSystem = coordinateSystemLeft;

                if (ElementSettings.EarSide == EarSide.Both)
                {
                    if (target.EarSide == EarSide.Left)
                    {
                        earChart = chartLeft;
                        earCoordSystem = coordinateSystemLeft;
                    }
                    else
                    {
                        earChart = chartRight;
                        earCoordSystem = coordinateSystemRight;
                    }
                }

                var targetmarker = earChart.NewCurve<LineCurve>();
                targetmarker.CoordinateSystem = earCoordSystem;
                targetmarker.CurveTextMarker.Font = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel);
                earChart.AddCurve(targetmarker);
                // The data is assigned after the curve is added to the chart; DataChanged at the
                // end of the loop body tells the curve its data was replaced.
                targetmarker.DataList = target.TargetDataList;

                if (showReversedCoords)
                {
                    // In reversed mode the curve's data is swapped for its HL conversion; the cast
                    // requires TargetDataList to be a List<XYPoint>.
                    targetmarker.DataList = sessionData.ConvertSPLtoHL((List<XYPoint>)targetmarker.DataList);
                }

                targetmarker.TextMarkerVisible = true;
                targetmarker.CurveTextMarker.Text = target.TargetHandle();

                targetmarker.Color = Color.Gray;

                targetmarker.DataChanged();
            }
        }

        /// <summary>
        /// Sizes the element to the print rectangle and renders both charts with only titles and
        /// whatever curves they already hold.
        /// </summary>
        private void PrintForDesigMode(Graphics content, Rectangle rect)
        {
            InitializeGraph();
            SetupChartTitles();

            Size = new Size(rect.Width, rect.Height);
            PrintChart(content, rect, chartRight);
            PrintChart(content, rect, chartLeft);
        }

        /// <summary>
        /// Re-renders the charts as they stand. Size is set from the rectangle before PrintChart
        /// reads each chart's Bounds.
        /// </summary>
        private void Print(Graphics content, Rectangle rect)
        {
            SetupChartTitles();
            Size = new Size(rect.Width, rect.Height);
            PrintChart(content, rect, chartRight);
            PrintChart(content, rect, chartLeft);
        }

        /// <summary>
        /// Chart bounds are relative to this control, so they are shifted by the print rectangle's
        /// origin. For example, chart bounds at (5, 0) inside a print rectangle at (100, 200)
        /// render at (105, 200).
        /// </summary>
        private void PrintChart(Graphics content, Rectangle parentRect, Chart chart)
        {
            chart.UpdateUi();
            var rect = chart.Bounds;

            rect.Offset(parentRect.X, parentRect.Y);
            chart.RenderForPrint(content, rect);
        }

        /// <summary>
        /// Shows the selection dialog with the current ear side, images and test index. Only when
        /// the dialog returns OK are the values, including the dialog's test types, copied back
        /// into ElementSettings. Cancel leaves the settings as they were.
        /// </summary>
        private void DisplayCurveSelector()
        {
            var ui = new UI.GraphSpeechMap();
            ui.EarSide = ElementSettings.EarSide;
            ui.Images = ElementSettings.Images;
            ui.TestIndexSpeechmap = ElementSettings.TestIndexSpeechmap;
            if (ui.ShowDialog() == DialogResult.OK)
            {
                ElementSettings.TestTypes = ui.TestTypes;
                ElementSettings.EarSide = ui.EarSide;
                ElementSettings.Images = ui.Images;
                ElementSettings.TestIndexSpeechmap = ui.TestIndexSpeechmap;
                SetData();
            }
        }

        /// <summary>
        /// Builds one coordinate system per chart; both charts must already exist.
        /// </summary>
        private void InitializeCoordinates()
        {
            coordinateSystemLeft = CreateCoordinateSystem(chartLeft);
            coordinateSystemRight = CreateCoordinateSystem(chartRight);
        }

        /// <summary>
        /// Creates a coordinate system on chart and configures both axes. The x axis runs from 100
        /// to 12000 on a log scale, labelled in kHz. The y axis takes its range from the response
        /// fields and its unit from the reversal flag, and is inverted when coordinates are
        /// reversed. UpdateCoordinate repeats these same steps on an existing system.
        /// </summary>
        private CoordinateSystem CreateCoordinateSystem(Chart chart)
        {
            var sys = chart.NewCoordinateSystem();

            sys.LockAxesAspectRatio(1, 50);

            var xAxis = sys.XAxis;
            xAxis.Min = 100;
            xAxis.Max = 12000;
            xAxis.SetUnits(Resource.textkHz, 1);
            // Labels carry kHz text for Hz positions, for example "2.5" at 2500; the axis values
            // themselves stay in Hz.
            xAxis.Logarithmic = true;
            xAxis.LabelFormat = "0";
            xAxis.OrderIndex = -1;

            xAxis.ClearGridLines();
            xAxis.ClearLabels();
            xAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            // With gridlines on, labels move to 200, 500, 1000, 1600, 2500, 4000, 8000 and 10000,
            // with extra lines at 1600 and 2500 plus an auto grid. Without gridlines, plain lines
            // are drawn only at the eight labelled frequencies.
            if (ElementSettings.GridLines)
            {
                xAxis.AddCustomLabel(200, ".2");
                xAxis.AddCustomLabel(500, ".5");
                xAxis.AddCustomLabel(1000, "1");
                xAxis.AddCustomLabel(1600, "1.6");
                xAxis.AddCustomLabel(2500, "2.5");
                xAxis.AddCustomLabel(4000, "4");
                xAxis.AddCustomLabel(8000, "8");
                xAxis.AddCustomLabel(10000, "10");

                xAxis.AddGridLines(2, LineStyle.Continuous, Color.DarkGray, 1600, 2500);

                xAxis.SetAutoGrid(10, LineStyle.Continuous, 2, Color.DarkGray);
            }
            else
            {
                xAxis.AddCustomLabel(125, ".125");
                xAxis.AddCustomLabel(250, ".25");
                xAxis.AddCustomLabel(500, ".5");
                xAxis.AddCustomLabel(1000, "1");
                xAxis.AddCustomLabel(2000, "2");
                xAxis.AddCustomLabel(4000, "4");
                xAxis.AddCustomLabel(8000, "8");
                xAxis.AddCustomLabel(10000, "10");

                xAxis.AddGridLines(LineStyle.Continuous, 1, 125, 250, 500, 1000, 2000, 4000, 8000, 10000);
            }

            var yAxis = sys.YAxis;

            yAxis.LabelFormat = "0";
            // && short-circuits, so sessionData is not read while showReversedCoords is false, as
            // it is during construction when sessionData is still null.
            if (showReversedCoords && sessionData.SPLtoHLExists)
            {
                yAxis.SetUnits(Resource.textDBHL, 1);
            }
            else
            {
                yAxis.SetUnits(Resource.textDBSPL, 1);
            }
            yAxis.Min = minResponseYCoordinateValue;
            yAxis.Max = maxResponseYCoordinateValue;
            yAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            yAxis.Logarithmic = false;

            yAxis.ClearGridLines();
            yAxis.ClearLabels();

            // With gridlines on, a second auto grid at 75 is set with a different line argument
            // from the one at 15; without gridlines only the 15 grid is used.
            if (ElementSettings.GridLines)
            {
                yAxis.SetAutoGrid(15, LineStyle.Continuous, 2);
                yAxis.SetAutoGrid(75, LineStyle.Continuous, 1);
            }
            else
            {
                yAxis.SetAutoGrid(15, LineStyle.Continuous, 1);
            }
            yAxis.ClearLabels();
            // Labels are produced from the y range before the Min/Max swap below.
            yAxis.AddMultipleLabels(1, YaxisDefines.GetRange(yAxis.Min, yAxis.Max));

            var minAxis = 0d;
            var maxAxis = 0d;

            // Reversal puts the larger value in Min. For a 0 to 150 range this gives Min 150 and
            // Max 0 when reversed, and Min 0 and Max 150 otherwise.
            if (showReversedCoords)
            {
                minAxis = Math.Max(yAxis.Min, yAxis.Max);
                maxAxis = Math.Min(yAxis.Min, yAxis.Max);
            }
            else
            {
                minAxis = Math.Min(yAxis.Min, yAxis.Max);
                maxAxis = Math.Max(yAxis.Min, yAxis.Max);
            }

            yAxis.Min = minAxis;
            yAxis.Max = maxAxis;
            return sys;
        }

        /// <summary>
        /// Reapplies the settings of CreateCoordinateSystem to an existing system, so that curves
        /// already bound to it keep their coordinate system while the range, units, grid and
        /// reversal follow the data just read. It returns the same instance it was given.
        /// </summary>
        private CoordinateSystem UpdateCoordinate(CoordinateSystem coordinateSystem)
        {
            coordinateSystem.LockAxesAspectRatio(1, 50);

            var xAxis = coordinateSystem.XAxis;
            xAxis.Min = 100;
            xAxis.Max = 12000;
            xAxis.SetUnits(Resource.textkHz, 1);
            xAxis.Logarithmic = true;
            xAxis.LabelFormat = "0";
            xAxis.OrderIndex = -1;

            xAxis.ClearGridLines();
            xAxis.ClearLabels();
            xAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            if (ElementSettings.GridLines)
            {
                xAxis.AddCustomLabel(200, ".2");
                xAxis.AddCustomLabel(500, ".5");
                xAxis.AddCustomLabel(1000, "1");
                xAxis.AddCustomLabel(1600, "1.6");
                xAxis.AddCustomLabel(2500, "2.5");
                xAxis.AddCustomLabel(4000, "4");
                xAxis.AddCustomLabel(8000, "8");
                xAxis.AddCustomLabel(10000, "10");

                xAxis.AddGridLines(2, LineStyle.Continuous, Color.DarkGray, 1600, 2500);

                xAxis.SetAutoGrid(10, LineStyle.Continuous, 2, Color.DarkGray);
            }
            else
            {
                xAxis.AddCustomLabel(125, ".125");
                xAxis.AddCustomLabel(250, ".25");
                xAxis.AddCustomLabel(500, ".5");
                xAxis.AddCustomLabel(1000, "1");
                xAxis.AddCustomLabel(2000, "2");
                xAxis.AddCustomLabel(4000, "4");
                xAxis.AddCustomLabel(8000, "8");
                xAxis.AddCustomLabel(10000, "10");

                xAxis.AddGridLines(LineStyle.Continuous, 1, 125, 250, 500, 1000, 2000, 4000, 8000, 10000);
            }

            var yAxis = coordinateSystem.YAxis;

            yAxis.LabelFormat = "0";
            if (showReversedCoords && sessionData.SPLtoHLExists)
            {
                yAxis.SetUnits(Resource.textDBHL, 1);
            }
            else
            {
                yAxis.SetUnits(Resource.textDBSPL, 1);
            }
            yAxis.Min = minResponseYCoordinateValue;
            yAxis.Max = maxResponseYCoordinateValue;
            yAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            yAxis.Logarithmic = false;

            yAxis.ClearGridLines();
            yAxis.ClearLabels();

            if (ElementSettings.GridLines)
            {
                yAxis.SetAutoGrid(15, LineStyle.Continuous, 2);
                yAxis.SetAutoGrid(75, LineStyle.Continuous, 1);
            }
            else
            {
                yAxis.SetAutoGrid(15, LineStyle.Continuous, 1);
            }
            yAxis.ClearLabels();

            yAxis.AddMultipleLabels(1, YaxisDefines.GetRange(yAxis.Min, yAxis.Max));

            var minAxis = 0d;
            var maxAxis = 0d;

            if (showReversedCoords)
            {
                minAxis = Math.Max(yAxis.Min, yAxis.Max);
                maxAxis = Math.Min(yAxis.Min, yAxis.Max);
            }
            else
            {
                minAxis = Math.Min(yAxis.Min, yAxis.Max);
                maxAxis = Math.Max(yAxis.Min, yAxis.Max);
            }

            yAxis.Min = minAxis;
            yAxis.Max = maxAxis;
            
            return coordinateSystem;
        }

        private void InitializeGraph()
        {
        }

        private void CreateNewTestUIItem(ZALNERO.REM.TestData.TestData data, bool unaided, int printorder)
        {
            var earChart = chartLeft;
            var earCoordSystem = coordinateSystemLeft;

            // Only in both-ears mode does a right-ear test go to chartRight; in single-ear mode
            // every test line is drawn on chartLeft.
            if ((ElementSettings.EarSide == EarSide.Both) && (data.EarSide == EarSide.Right))
            {
                earChart = chartRight;
                earCoordSystem = coordinateSystemRight;
            }

            Curve line = earChart.NewCurve<LineCurve>();
            line.CoordinateSystem = earCoordSystem;

            if (data == null)
            {
                SetupDummyCurves();
            } else
            {
                var graph = chartRight;
                var coord = coordinateSystemRight;

                // Aided-only items receive no second chart; unaided items receive chartRight and
                // its coordinate system.
                if (!unaided)
                {
                    graph = null;
                    coord = null;
                }

                var item = new TestUISpeechMap(data, line, graph, coord, printorder, filledCurveManagerLeft, filledCurveManagerRight );
                // The labels are held fixed while the item is set up, and become movable again
                // only after the chart has been refreshed below.
                item.MakeCurveLabelsMovable(false);

                // Needs sessionData to be set, which PopulateTestData ensures before any test
                // reaches this point from Print.
                item.ShowAsHL(showReversedCoords, sessionData.ConversionSPLtoHL);
                testUI.Add(item);
            }
            
            // The line is added to the chart only if it ended up with data points.
            if (line.DataList.Count > 0)
            {
                earChart.AddCurve(line);
            }

            earChart.UpdateUi();
            testUI[testUI.Count - 1].MakeCurveLabelsMovable(true);
        }

        private void SetSampleImages(Chart chart)
        {
            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[0], false, false, ContentAlignment.MiddleCenter));
            sampleImages[0].Position = new XYPoint(250, 85);
            sampleImages[0].CoordinateSystem = coordinateSystem;

            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[1], false, false, ContentAlignment.MiddleCenter));
            sampleImages[1].Position = new XYPoint(1250, 10);
            sampleImages[1].CoordinateSystem = coordinateSystem;

            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[2], false, false, ContentAlignment.MiddleCenter));
            sampleImages[2].Position = new XYPoint(4000, 125);
            sampleImages[2].CoordinateSystem = coordinateSystem;

            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[3], false, false, ContentAlignment.MiddleCenter));
            sampleImages[3].Position = new XYPoint(200, 115);
            sampleImages[3].CoordinateSystem = coordinateSystem;

            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[4], false, false, ContentAlignment.MiddleCenter));
            sampleImages[4].Position = new XYPoint(4490, 31.7);
            sampleImages[4].CoordinateSystem = coordinateSystem;

            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[5], false, false, ContentAlignment.MiddleCenter));
            sampleImages[5].Position = new XYPoint(281, 56);
            sampleImages[5].CoordinateSystem = coordinateSystem;

            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[6], false, false, ContentAlignment.MiddleCenter));
            sampleImages[6].Position = new XYPoint(5000, 32.3);
            sampleImages[6].CoordinateSystem = coordinateSystem;

            sampleImages.Add(chart.NewBitmapMarker(listBitmaps[7], false, false, ContentAlignment.MiddleCenter));
            sampleImages[7].Position = new XYPoint(354, 65);
            sampleImages[7].CoordinateSystem = coordinateSystem;
        }

        /// <summary>
        /// Sets both chart titles from the selected ear. Any EarSide other than Left, Right or Both
        /// throws NotSupportedException.
        /// </summary>
        private void SetupChartTitles()
        {
            switch (ElementSettings.EarSide)
            {
                case EarSide.Left:
                    chartLeft.TitleText = Resource.textAidedLeft;
                    chartRight.TitleText = Resource.textUnAidedLeft;
                    break;
                case EarSide.Right:
                    chartLeft.TitleText = Resource.textAidedRight;
                    chartRight.TitleText = Resource.textUnAidedRight;
                    break;
                case EarSide.Both:
                    chartLeft.TitleText = Resource.textAidedLeft;
                    chartRight.TitleText = Resource.textAidedRight;
                    break;
                default:
                    throw new NotSupportedException();
            }

            #region sii stuff

            if (showSII)
            {
                // Appends the chosen test position and percentage, for example " - SII(2): 65%".
                chartLeft.TitleText += " - SII(" + leftSIIIndex + "): " + leftSII + "%";
                chartRight.TitleText += " - SII(" + rightSIIIndex + "): " + rightSII + "%";
            }

            #endregion
        }

        /// <summary>
        /// Adds one line curve to each chart, bound to that chart's coordinate system, with no data
        /// assigned here.
        /// </summary>
        private void SetupDummyCurves()
        {
            Curve line = chartLeft.NewCurve<LineCurve>();
            line.CoordinateSystem = coordinateSystemLeft;
            chartLeft.AddCurve(line);

            line = chartRight.NewCurve<LineCurve>();
            line.CoordinateSystem = coordinateSystemRight;
            chartRight.AddCurve(line);
        }

        /// <summary>
        /// Shades the area below the hearing threshold and above the uncomfortable level on each
        /// chart. Each band is a FilledCurve between the measured curve (DataList2) and a copy of
        /// its x values pinned to one edge of the y axis (DataList). With one ear selected, both
        /// charts show that ear's data in that ear's colour.
        /// </summary>
        private void DrawHearingLossInfomation()
        {
            List<IList<XYPoint>> listRight = null;
            List<IList<XYPoint>> listLeft = null;
            var colorRight = Color.Black;
            var colorLeft = Color.Black;

            switch (ElementSettings.EarSide)
            {
                case EarSide.Right:
                    listRight = audDataListRight;
                    listLeft = audDataListRight;
                    colorRight = Colors.Red;
                    colorLeft = Colors.Red;
                    break;
                case EarSide.Left:
                    listRight = audDataListLeft;
                    listLeft = audDataListLeft;
                    colorRight = Colors.Blue;
                    colorLeft = Colors.Blue;
                    break;
                case EarSide.Both:
                    listRight = audDataListRight;
                    listLeft = audDataListLeft;
                    colorRight = Colors.Red;
                    colorLeft = Colors.Blue;
                    break;
                default:
                    break;
            }

            var ordering = 0;

            // ordering follows the list index and advances even when an entry is empty, so index 0
            // is always treated as the threshold and index 1 as the uncomfortable level.
            foreach (var item in listRight)
            {
                if (item.Count > 0)
                {
                    var hearinglosscurve = chartRight.NewCurve<FilledCurve>();
                    hearinglosscurve.CoordinateSystem = coordinateSystemRight;
                    hearinglosscurve.DataList2 = item;
                    foreach (var datapoint in hearinglosscurve.DataList2)
                    {
                        // For a 0 to 150 range, the threshold band's edge is 0 both normally
                        // (YAxis.Min) and when reversed (YAxis.Max after the swap). The
                        // uncomfortable-level band's edge is 150 in both cases. So the threshold
                        // band reaches down to the lowest intensity, and the uncomfortable band
                        // reaches up to the highest.
                        if (ordering == 0)
                        {
                            if (!showReversedCoords)
                            {
                                hearinglosscurve.DataList.Add(new XYPoint(datapoint.X, hearinglosscurve.CoordinateSystem.YAxis.Min));
                            }
                            else
                            {
                                hearinglosscurve.DataList.Add(new XYPoint(datapoint.X, hearinglosscurve.CoordinateSystem.YAxis.Max));
                            }
                        }
                        else
                        {
                            if (!showReversedCoords)
                            {
                                hearinglosscurve.DataList.Add(new XYPoint(datapoint.X, hearinglosscurve.CoordinateSystem.YAxis.Max));
                            }
                            else
                            {
                                hearinglosscurve.DataList.Add(new XYPoint(datapoint.X, hearinglosscurve.CoordinateSystem.YAxis.Min));
                            }
                        }
                    }
                    // Only the measured curve is converted to HL; the pinned edge already uses
                    // axis values in the displayed units.
                    if (showReversedCoords)
                    {
                        hearinglosscurve.DataList2 = sessionData.ConvertSPLtoHL((List<XYPoint>)hearinglosscurve.DataList2);
                    }
                    // Alpha 20 keeps the shading faint over the other curves.
                    hearinglosscurve.Color = Color.FromArgb(20, colorRight);
                    hearinglosscurve.Color2 = Color.FromArgb(20, colorRight);

                    chartRight.AddCurve(-4, hearinglosscurve);
                }
                ordering++;
            }

            ordering = 0;
            foreach (var item in listLeft)
            {
                if (item.Count > 0)
                {
                    var hearinglosscurve = chartLeft.NewCurve<FilledCurve>();
                    hearinglosscurve.CoordinateSystem = coordinateSystemLeft;
                    hearinglosscurve.DataList2 = item;
                    foreach (var datapoint in hearinglosscurve.DataList2)
                    {
                        if (ordering == 0)
                        {
                            if (!showReversedCoords)
                            {
                                hearinglosscurve.DataList.Add(new XYPoint(datapoint.X, hearinglosscurve.CoordinateSystem.YAxis.Min));
                            }
                            else
                            {
                                hearinglosscurve.DataList.Add(new XYPoint(datapoint.X, hearinglosscurve.CoordinateSystem.YAxis.Max));
                            }
                        }
                        else
                        {
                            if (!showReversedCoords)
                            {
                                hearinglosscurve.DataList.Add(new XYPoint(datapoint.X, hearinglosscurve.CoordinateSystem.YAxis.Max));
                            }
                            else
                            {
                                hearinglosscurve.DataList.Add(new XYPoint(datapoint.X, hearinglosscurve.CoordinateSystem.YAxis.Min));
                            }
                        }
                    }
                    if (showReversedCoords)
                    {
                        hearinglosscurve.DataList2 = sessionData.ConvertSPLtoHL((List<XYPoint>)hearinglosscurve.DataList2);
                    }
                    hearinglosscurve.Color = Color.FromArgb(20, colorLeft);
                    hearinglosscurve.Color2 = Color.FromArgb(20, colorLeft);

                    chartLeft.AddCurve(-4, hearinglosscurve);
                }
                ordering++;
            }
        }

        /// <summary>
        /// Adds speech banana bands between the Min and Max edge lists. With one ear selected,
        /// chartRight (unaided) shows the normal banana, and chartLeft (aided) shows that ear's
        /// hearing-loss banana, or the normal one when showAidedSpeechBanana is off. With both ears
        /// selected, each chart shows its own ear's banana under the same rule. Each ear branch
        /// runs only when its print flag is set.
        /// </summary>
        private void DrawSpeechBanana()
        {
            switch (ElementSettings.EarSide)
            {
                case EarSide.Right:

                    if (printSpeechBananaRight)
                    {
                        FilledCurve curve = chartRight.NewCurve<FilledCurve>();
                        FilledCurve curveleft = chartLeft.NewCurve<FilledCurve>();

                        curve.CoordinateSystem = coordinateSystemRight;
                        curve.DataList2 = speechBananaDataListMaxNormal;
                        curve.DataList = speechBananaDataListMinNormal;

                        if (showReversedCoords)
                        {
                            curve.DataList = sessionData.ConvertSPLtoHL((List<XYPoint>)curve.DataList);
                            curve.DataList2 = sessionData.ConvertSPLtoHL((List<XYPoint>)curve.DataList2);
                        }
                        // This normal banana uses alpha 140; every other banana in this method
                        // uses 100.
                        curve.Color = Color.FromArgb(140, LightBlue);

                        curveleft.CoordinateSystem = coordinateSystemLeft;
                        if (showAidedSpeechBanana)
                        {
                            curveleft.DataList2 = speechBananaDataListMaxRight;
                            curveleft.DataList = speechBananaDataListMinRight;
                        }
                        else
                        {
                            curveleft.DataList2 = speechBananaDataListMaxNormal;
                            curveleft.DataList = speechBananaDataListMinNormal;
                        }
                        if (showReversedCoords)
                        {
                            curveleft.DataList = sessionData.ConvertSPLtoHL((List<XYPoint>)curveleft.DataList);
                            curveleft.DataList2 = sessionData.ConvertSPLtoHL((List<XYPoint>)curveleft.DataList2);
                        }
                        curveleft.Color = Color.FromArgb(100, LightBlue);

                        // A curve is added only when its lower edge has points, so a session
                        // without banana data adds nothing.
                        if (curve.DataList.Count > 0)
                        {
                            chartRight.AddCurve(-2.1, curve);
                        }
                        if (curveleft.DataList.Count > 0)
                        {
                            chartLeft.AddCurve(-2.1, curveleft);
                        }
                    }

                    break;

                case EarSide.Left:

                    if (printSpeechBananaLeft)
                    {
                        FilledCurve curveright = chartRight.NewCurve<FilledCurve>();
                        FilledCurve curve = chartLeft.NewCurve<FilledCurve>();

                        curveright.CoordinateSystem = coordinateSystemRight;
                        curveright.DataList2 = speechBananaDataListMaxNormal;
                        curveright.DataList = speechBananaDataListMinNormal;

                        if (showReversedCoords)
                        {
                            curveright.DataList = sessionData.ConvertSPLtoHL((List<XYPoint>)curveright.DataList);
                            curveright.DataList2 = sessionData.ConvertSPLtoHL((List<XYPoint>)curveright.DataList2);
                        }
                        curveright.Color = Color.FromArgb(100, LightBlue);

                        curve.CoordinateSystem = coordinateSystemLeft;
                        if (showAidedSpeechBanana)
                        {
                            curve.DataList2 = speechBananaDataListMaxLeft;
                            curve.DataList = speechBananaDataListMinLeft;
                        }
                        else
                        {
                            curve.DataList2 = speechBananaDataListMaxNormal;
                            curve.DataList = speechBananaDataListMinNormal;
                        }
                        if (showReversedCoords)
                        {
                            curve.DataList = sessionData.ConvertSPLtoHL((List<XYPoint>)curve.DataList);
                            curve.DataList2 = sessionData.ConvertSPLtoHL((List<XYPoint>)curve.DataList2);
                        }
                        curve.Color = Color.FromArgb(100, LightBlue);

                        if (curveright.DataList.Count > 0)
                        {
                            chartRight.AddCurve(-2.1, curveright);
                        }
                        if (curve.DataList.Count > 0)
                        {
                            chartLeft.AddCurve(-2.1, curve);
                        }
                    }

                    break;
                // Each ear is handled independently, so a chart gets a banana only when its own
                // ear has a test that asks for one.
                case EarSide.Both:
                    if (printSpeechBananaRight)
                    {
                        FilledCurve curveright = chartRight.NewCurve<FilledCurve>();
                        curveright.CoordinateSystem = coordinateSystemRight;

                        if (showAidedSpeechBanana)
                        {
                            curveright.DataList2 = speechBananaDataListMaxRight;
                            curveright.DataList = speechBananaDataListMinRight;
                        }
                        else
                        {
                            curveright.DataList2 = speechBananaDataListMaxNormal;
                            curveright.DataList = speechBananaDataListMinNormal;
                        }
                        if (showReversedCoords)
                        {
                            curveright.DataList = sessionData.ConvertSPLtoHL((List<XYPoint>)curveright.DataList);
                            curveright.DataList2 = sessionData.ConvertSPLtoHL((List<XYPoint>)curveright.DataList2);
                        }
                        curveright.Color = Color.FromArgb(100, LightBlue);

                        if (curveright.DataList.Count > 0)
                        {
                            chartRight.AddCurve(-2.1, curveright);
                        }
                    }

                    if (printSpeechBananaLeft)
                    {
                        FilledCurve curveleft = chartLeft.NewCurve<FilledCurve>();
                        curveleft.CoordinateSystem = coordinateSystemLeft;
                        if (showAidedSpeechBanana)
                        {
                            curveleft.DataList2 = speechBananaDataListMaxLeft;
                            curveleft.DataList = speechBananaDataListMinLeft;
                        }
                        else
                        {
                            curveleft.DataList2 = speechBananaDataListMaxNormal;
                            curveleft.DataList = speechBananaDataListMinNormal;
                        }
                        if (showReversedCoords)
                        {
                            curveleft.DataList = sessionData.ConvertSPLtoHL((List<XYPoint>)curveleft.DataList);
                            curveleft.DataList2 = sessionData.ConvertSPLtoHL((List<XYPoint>)curveleft.DataList2);
                        }
                        curveleft.Color = Color.FromArgb(100, LightBlue);

                        if (curveleft.DataList.Count > 0)
                        {
                            chartLeft.AddCurve(-2.1, curveleft);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Releases the designer components, both charts, the curve managers and the overlay. It
        /// drops the coordinate systems, detaches and disposes any curve fields that are set, and
        /// clears the test-item and target lists. Null checks allow this to run before any data was
        /// drawn.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                if (chartLeft != null) 
                    chartLeft.Dispose();
                if (chartRight != null) 
                    chartRight.Dispose();
                if (filledCurveManagerLeft != null)
                    filledCurveManagerLeft.Dispose();
                if (filledCurveManagerRight != null )
                    filledCurveManagerRight.Dispose();
                coordinateSystem = null;
                coordinateSystemLeft = null;
                coordinateSystemRight = null;

                // Fields that were never assigned are null and are skipped by the loop below.
                var curves = new List<Curve>()
                {
                    curveBanana, curveBananaLeft, curveBananaRight, curveHL,
                    curveHLLeft, curveHLRight, curveNormaHearingLeft, curveNormaHearingRight,
                    curveShading, curveShadingLeft, curveShadingRight, curveUCL, curveUCLLeft, curveUCLRight
                };
                foreach (var c in curves)
                {
                    if (c != null)
                    {
                        // Each curve is detached from its coordinate system before it is disposed.
                        c.CoordinateSystem = null;
                        c.Dispose();
                    }
                }
                if ( listTargetCurve != null)
                    listTargetCurve.Clear();
                if ( testUI != null  )
                    testUI.Clear();
                
                if (chartOverlay != null)
                    chartOverlay.Dispose();

            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintUISpeechMap));
            this.tableLayoutPanelMain = new ZenveNo.UI.TableLayoutPanel();
            this.chartLeft = new ZenveNo.IaGraph.Chart();
            this.chartRight = new ZenveNo.IaGraph.Chart();
            this.tableLayoutPanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            resources.ApplyResources(this.tableLayoutPanelMain, "tableLayoutPanelMain");
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelMain.Controls.Add(this.chartLeft, 2, 0);
            this.tableLayoutPanelMain.Controls.Add(this.chartRight, 0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            // 
            // chartLeft
            // 
            this.chartLeft.BackColor = System.Drawing.Color.White;
            this.chartLeft.CurvesInFront = false;
            this.chartLeft.CustomMargin = new System.Windows.Forms.Padding(-1);
            resources.ApplyResources(this.chartLeft, "chartLeft");
            this.chartLeft.ForceGdiDrawing = false;
            this.chartLeft.LockMarkerToMouse = null;
            this.chartLeft.Name = "chartLeft";
            this.chartLeft.ShowCoordinateSystems = true;
            this.chartLeft.TitleText = "Chart title";
            this.chartLeft.TitleTextColor = System.Drawing.Color.Black;
            this.chartLeft.TitleTextFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            // 
            // chartRight
            // 
            this.chartRight.BackColor = System.Drawing.Color.White;
            this.chartRight.CurvesInFront = false;
            this.chartRight.CustomMargin = new System.Windows.Forms.Padding(-1);
            resources.ApplyResources(this.chartRight, "chartRight");
            this.chartRight.ForceGdiDrawing = false;
            this.chartRight.LockMarkerToMouse = null;
            this.chartRight.Name = "chartRight";
            this.chartRight.ShowCoordinateSystems = true;
            this.chartRight.TitleText = "Chart title";
            this.chartRight.TitleTextColor = System.Drawing.Color.Black;
            this.chartRight.TitleTextFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            // 
            // PrintUISpeechMap
            // 
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "PrintUISpeechMap";
            resources.ApplyResources(this, "$this");
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
