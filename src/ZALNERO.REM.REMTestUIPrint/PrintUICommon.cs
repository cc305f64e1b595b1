/*
 * Renders real-ear measurement graphs for a print wizard page, building an IaGraph chart from
 * session test data and drawing it into the printer's Graphics. The session constructor creates
 * the chart, loads the sessions and builds four coordinate systems: response, gain, RECD and
 * input/output. On the first non-design print, PopulateTestData and PopulateTargetData fill the
 * test and target lists and set the view type, ear flags and reversed-axis flag. InitializeGraph,
 * the speech banana, the hearing-loss shading, the test curves and the target curves then draw on
 * that shared state, and later prints only re-render. The coordinate systems must exist before
 * InitializeGraph, LockUnLockAspectRatio or SetCurveShadingValues read them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.PrintWizard;
using ZenveNo.IaGraph;
using ZenveNo.DatabaseInterface;
using ZALNERO.REM.REMTestUIPrint.Properties;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo;
using ZenveNo.UI;
using REMCommon;
using ZALNERO.REM.TestData;
using ZALNERO.REM.TestUI;
using REMCommon.Properties;




namespace ZALNERO.REM.REMTestUIPrint
{
    /// <summary>
    /// Print class for Print Wizard integration
    /// </summary>
    public class PrintUICommon : PrintElementBase, IPrintable, IDisposable

    {
        /// <summary>
        /// Used at alpha 140 as the fill colour of the speech-banana shading.
        /// </summary>
        public static readonly Color LightBlue = Color.FromArgb(159, 217, 228);
        public static readonly Color LightRed = Color.FromArgb(243, 155, 146);

        #region Data

        /// <summary>
        /// Names of the page element types offered to the wizard; the PrintType setter switches on
        /// these names, and defaultType is the first entry, so it becomes the initial print type.
        /// </summary>
        private const string defaultType = "REM Graph";
        private const string printBorder = "Border";
        private const string printElementName = "Graph";
        private const string rotateText = "Rotate";
        private const string selectTypes = "SelectTypes";
        private const string gridLines = "Gridlines";

        /// <summary>
        /// Designer component container, disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created only by InitializeComponent, which only the session constructor calls; every
        /// curve and coordinate system below belongs to this chart.
        /// </summary>
        private Chart chart;
        /// <summary>
        /// Wrappers for the curves drawn per visible test; ClearTestUi removes their main and
        /// additional curves from the chart before the list is emptied.
        /// </summary>
        private readonly List<TestUI.TestUI> testUI = new List<TestUI.TestUI>();
        /// <summary>
        /// Gain and RECD reuse the response X axis object, while input/output has its own X axis;
        /// GetGraphCoordinate only ever hands out the response or the input/output system for
        /// curves.
        /// </summary>
        private CoordinateSystem coordinateSystemGain;
        private CoordinateSystem coordinateSystemInputOutput;
        private CoordinateSystem coordinateSystemRECD;
        private CoordinateSystem coordinateSystemResponse;
        /// <summary>
        /// Coordinate systems that received at least one test curve, in order of first use; Print
        /// moves the Y axis of the second one to the right side.
        /// </summary>
        private List<CoordinateSystem> usedCoord = new List<CoordinateSystem>();
        /// <summary>
        /// Shared with every REAR test UI item and disposed together with this element.
        /// </summary>
        private readonly FilledCurveExtendedManager filledCurveManager = new FilledCurveExtendedManager();
        /// <summary>
        /// White background fill spanning 100 to 12000 on X between the Y axis limits of the chosen
        /// group; its coordinate system is the one that the hearing-loss shading and OffsetYAxis
        /// use.
        /// </summary>
        private FilledCurve curveShading;
        private readonly List<LineCurve> listTargetCurve = new List<LineCurve>();
        /// <summary>
        /// Targets chosen by PopulateTargetData and turned into gray curves by
        /// PopulateTargetCurves.
        /// </summary>
        private readonly List<TargetData> targetDataList = new List<TargetData>();
        private readonly List<LineCurve> listAUDCurve = new List<LineCurve>();

        /// <summary>
        /// Each ear list holds two point lists, hearing thresholds at index 0 and uncomfortable
        /// levels at index 1; DrawHearingLossInfomation relies on that order to choose the fill
        /// direction.
        /// </summary>
        private readonly List<IList<XYPoint>> audDataListLeft = new List<IList<XYPoint>>();
        private readonly List<IList<XYPoint>> audDataListRight = new List<IList<XYPoint>>();

        /// <summary>
        /// Default Y ranges of 0 to 110 read by InitializeCoordinates; nothing here changes them,
        /// so all four Y axes start on that range before any reversal.
        /// </summary>
        private int maxResponseYCoordinateValue = 110;
        private int maxGainYCoordinateValue = 110;
        private int maxInputOutputYCoordinateValue = 110;
        private int maxRECDYCoordinateValue = 110;
        private int minResponseYCoordinateValue = 0;
        private int minGainYCoordinateValue = 0;
        private int minInputOutputYCoordinateValue = 0;
        private int minRECDYCoordinateValue = 0;

        /// <summary>
        /// Stays None until PopulateTestData accepts a test, then becomes Gain or Response from
        /// that first test's ShowCurveAsGain; nothing here sets it back to None, so the first
        /// decision holds for the life of the instance.
        /// </summary>
        private CurveViewType curveViewType = CurveViewType.None;
        /// <summary>
        /// Ear flags set by PopulateTestData only when the selected test types are exactly REAR;
        /// the drawing methods act only when exactly one ear is flagged.
        /// </summary>
        private bool printAudInformationLeft;
        private bool printAudInformationRight;

        private bool printSpeechBananaLeft;
        private bool printSpeechBananaRight;

        /// <summary>
        /// Both ears are filled with the same normal-range minimum and maximum from the latest
        /// session.
        /// </summary>
        private readonly List<XYPoint> speechBananaDataListMinLeft = new List<XYPoint>();
        private readonly List<XYPoint> speechBananaDataListMaxLeft = new List<XYPoint>();

        private readonly List<XYPoint> speechBananaDataListMinRight = new List<XYPoint>();
        private readonly List<XYPoint> speechBananaDataListMaxRight = new List<XYPoint>();

        /// <summary>
        /// Counts matching data sets that contain tests, across all sessions and calls; above one
        /// it forces the combined-view title.
        /// </summary>
        private int nbTests;
        /// <summary>
        /// Copied from the latest session; when true, Y axes run from high at the bottom to low at
        /// the top and curve data is passed through ConvertSPLtoHL.
        /// </summary>
        private bool showReversedCoords;
        /// <summary>
        /// Latest session by CreateDateTime, used for the SPL-to-HL conversion of banana,
        /// hearing-loss, target and REAR curves.
        /// </summary>
        private SessionData sessionData;

        #endregion

        #region Initialisation

        /// <summary>
        /// Initializes a new instance of the PrintUICommon class.
        /// </summary>
        public PrintUICommon()
        {
            // Registers the element's internal name and display name, then the five menu types the
            // wizard can offer for it.
            PrintName = printElementName;
            PrintDisplayName = Resources.REMGraph;
            // Only the first entry is constructed with the extra true argument, and it is the one
            // selected as the initial print type.
            SetPrintTypes = new PageElementTypeCollection(
                new[]
                    {
                        new PageElementType(defaultType, Resources.REMGraph, true),
                        new PageElementType(selectTypes, Resources.SelectTypes),
                        new PageElementType(rotateText, Resources.Rotate),
                        new PageElementType(printBorder, Resources.Border),
                        new PageElementType(gridLines, Resources.ToggleGridlines)
                    });
            // Assigning base.PrintType directly skips the new setter below, so constructing the
            // element triggers no rotate, border or selector action.
            base.PrintType = GetPrintTypes[0];
        }

        /// <summary>
        /// Initializes a new instance of the PrintUICommon class.
        /// This initialises the test objects ready for printing.
        /// </summary>
        /// <param name="currentSessions">List of sessions to print</param>
        public PrintUICommon(IEnumerable<ISession> currentSessions)
            : this()
        {
            // Must run first because it creates the chart that InitializeCoordinates asks for new
            // coordinate systems.
            InitializeComponent();

            // Sessions are stored first so the later lazy load in Print has data to read;
            // coordinates are then built with no test data, so the response axis is labelled dB
            // SPL at this point.
            PopulateSessions(currentSessions);
            InitializeCoordinates();
        }

        #endregion

        #region PrintType
        /// <summary>
        /// Gets or sets the print type.
        /// </summary>
        public new PageElementType PrintType
        {
            // Acts as a command rather than storing the value: each named type performs an action,
            // and null or the default type does nothing, so the getter keeps returning the
            // constructor's value.
            set
            {
                if (null != value)
                {
                    switch (value.Name)
                    {
                        case selectTypes:
                            DisplayTypeSelector();
                            break;
                        case rotateText:
                            // Rotation cycles through 0, 90, 180 and 270; for example 270 plus 90
                            // gives 360, which is reset to 0.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360) ElementSettings.Rotation = 0;
                            SetData();
                            break;
                        case printBorder:
                            // Border and gridlines are toggles, so each selection flips the
                            // current setting before SetData is called.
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

            get { return base.PrintType; }
        }
        #endregion
        #region Print

        /// <summary>
        /// Prints this element
        /// </summary>
        /// <param name="content">Print graphics object</param>
        /// <param name="controlRef">Print wizard control for print bounds</param>
        /// <param name="designMode">True if there is no test data associated with the print element</param>
        public new void Print(Graphics content, IControl controlRef, bool designMode)
        {
            // The chart is a WinForms control, so calls from another thread are marshalled to the
            // UI thread, and the early return keeps the work from running twice.
            if (InvokeRequired)
            {
                Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode });
                return;
            }

            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Print bounds are truncated to whole pixels, then passed by reference to
            // Shapes.Rotate together with the graphics and the element's rotation.
            Rectangle contentRect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref contentRect, ElementSettings.Rotation);

            if (designMode)
            {
                PrintForDesigMode(content, contentRect);
            }
            else
            {
                // Test data is loaded only on the first real print; when the list is already
                // filled, the chart built earlier is re-rendered unchanged.
                if (TestDataList.Count <= 0)
                {
                    // Test data must come first, because PopulateTestData sets curveViewType,
                    // which PopulateTargetData uses to choose gain targets.
                    PopulateTestData(SessionDataList);
                    PopulateTargetData(SessionDataList);

                    // When the sessions give no matching tests, the empty design-mode graph is
                    // printed instead.
                    if (TestDataList.Count <= 0)
                    {
                        PrintForDesigMode(content, contentRect);
                    }
                    else
                    {
                        // The first test's measurement group decides the aspect-ratio lock and the
                        // background coordinate system for the whole chart.
                        LockUnLockAspectRatio(TestDataList[0].TestGroup());

                        InitializeGraph(TestDataList[0].TestGroup());
                        // The combined-view title is used when several types are selected or more
                        // than one data set had tests; for example REOR together with REIG counts
                        // 2 types, while a single REOR set prints its own test name.
                        chart.TitleText = (NumberOfTestTypes(ElementSettings.TestTypes) > 1) || (nbTests > 1)
                                              ? Resources.CombinedView
                                              : TestDataList[0].Settings.TestName;
                        // A non-empty header override text always replaces the computed title.
                        if (elementSettings.HeaderOverideText != "") chart.TitleText = elementSettings.HeaderOverideText;

                        // The speech banana and hearing-loss fills are added before the test
                        // curves, and both read flags and lists filled by PopulateTestData.
                        DrawSpeechBanana();
                        DrawHearingLossInfomation();

                        // Sets the Y range through OffsetYAxis and creates one curve per visible
                        // test, which also rebuilds usedCoord.
                        PopulateTestUI();

                        PopulateTargetCurves(targetDataList);
                        // With two coordinate systems in use, for example response and
                        // input/output, the second Y axis is drawn on the right so the two scales
                        // do not overlap.
                        if (usedCoord.Count > 1) usedCoord[1].YAxis.AxisPlacement = Placement.Right;
                        Print(content, contentRect);
                    }
                }
                else
                {
                    Print(content, contentRect);
                }
            }

            // The border is drawn after the chart, so it appears on top of it.
            if (ElementSettings.Border)
                DrawBorder(content, contentRect);
        }
      
        /// <summary>
        /// draw a view with no grpah selected in print
        /// </summary>
        /// <param name="content"></param>
        /// <param name="rect"></param>
        private void PrintForDesigMode(Graphics content, Rectangle rect)
        {
            // Builds an empty chart for the selected test types; an undefined group falls back to
            // the response axes with a blank title.
            MeasurementGroup group = GetGroup(ElementSettings.TestTypes);
            if (group == MeasurementGroup.Undef)
                InitializeGraph(MeasurementGroup.Response);
            else
                InitializeGraph(group);
            if (group == MeasurementGroup.Undef)
            {
                chart.TitleText = "";
            }
            else
            {
                chart.TitleText = (NumberOfTestTypes(ElementSettings.TestTypes) > 1) || (nbTests > 1)
                                      ? Resources.CombinedView
                                      : ElementSettings.TestTypes.ToString();
            }
            if (elementSettings.HeaderOverideText != "") chart.TitleText = elementSettings.HeaderOverideText;
            Print(content, rect);

        }
        /// <summary>
        /// print Gain-Response and feedback RECD
        /// 
        /// </summary>
        /// <param name="content"></param>
        /// <param name="rect"></param>
        private void Print(Graphics content, Rectangle rect)
        {
            // The control is sized to the print rectangle before UpdateUi so that the chart's
            // layout matches the area it is rendered into.
            Size = rect.Size;
            chart.UpdateUi();
            chart.RenderForPrint(content, rect);
        }

        /// <summary>
        /// Retrieves data for treacuting the speech banana
        /// </summary>
        /// <param name="s"></param>
        private void PopulateSpeechBananaData(SessionData s)
        {
            // Lists are cleared before refilling, so repeated calls do not stack points from
            // earlier sessions.
            speechBananaDataListMinRight.Clear();
            speechBananaDataListMaxRight.Clear();

            speechBananaDataListMinLeft.Clear();
            speechBananaDataListMaxLeft.Clear();

            // Both ears get the same normal-range curves; only the print flags decide which ear's
            // shading appears.
            speechBananaDataListMinRight.AddRange(s.SpeechBananaNormalMin);
            speechBananaDataListMaxRight.AddRange(s.SpeechBananaNormalMax);

            speechBananaDataListMinLeft.AddRange(s.SpeechBananaNormalMin);
            speechBananaDataListMaxLeft.AddRange(s.SpeechBananaNormalMax);
        }

        /// <summary>
        /// draw speech curve on different print options
        /// </summary>
        private void DrawSpeechBanana()
        {
            // When both ears ask for the banana, nothing is drawn; only a single-ear selection
            // adds shading.
            if (printSpeechBananaLeft && printSpeechBananaRight)
            {
                return;
            }
            if (printSpeechBananaLeft)
            {
                // min limit of filled curve
                FilledCurve leftBananaShading = chart.NewCurve<FilledCurve>();
                leftBananaShading.CoordinateSystem = coordinateSystemResponse;
                // DataList holds the lower edge (minimum) and DataList2 the upper edge (maximum)
                // of the filled band.
                leftBananaShading.DataList2 = speechBananaDataListMaxLeft;
                leftBananaShading.DataList = speechBananaDataListMinLeft;

                if (showReversedCoords)
                {
                    // In reversed mode both edges are converted from SPL to HL so they match the
                    // reversed axis.
                    leftBananaShading.DataList = sessionData.ConvertSPLtoHL(leftBananaShading.DataList);
                    leftBananaShading.DataList2 = sessionData.ConvertSPLtoHL(leftBananaShading.DataList2);
                }
                // Alpha 140 of 255 keeps the band partly transparent so the curves behind it
                // remain visible.
                leftBananaShading.Color = Color.FromArgb(140, LightBlue);


                // An empty minimum list means the session has no banana data, so no curve is
                // added.
                if (leftBananaShading.DataList.Count > 0)
                {
                    chart.AddCurve(-2.1, leftBananaShading);
                }
            }

            if (printSpeechBananaRight)
            {
                // min limit of filled curve
                FilledCurve rightBananaShading = chart.NewCurve<FilledCurve>();
                rightBananaShading.CoordinateSystem = coordinateSystemResponse;

                rightBananaShading.DataList2 = speechBananaDataListMaxRight;
                rightBananaShading.DataList = speechBananaDataListMinRight;

                if (showReversedCoords)
                {
                    rightBananaShading.DataList = sessionData.ConvertSPLtoHL(rightBananaShading.DataList);
                    rightBananaShading.DataList2 = sessionData.ConvertSPLtoHL(rightBananaShading.DataList2);
                }

                rightBananaShading.Color = Color.FromArgb(140, LightBlue);

                if (rightBananaShading.DataList.Count > 0)
                {
                    chart.AddCurve(-2.1, rightBananaShading);
                }
            }
        }

        /// <summary>
        /// draw hearing loss curve on different print options
        /// </summary>
        private void DrawHearingLossInfomation()
        {
            // With no explicit curve view, the view derived from the data decides; in either case
            // a gain view gets no hearing-loss shading.
            bool graphview = false;

            if (ElementSettings.CurveView == CurveViewType.Undef ||
                ElementSettings.CurveView == CurveViewType.None)
            {
                graphview = true;
            }
            if (graphview)
            {
                if (curveViewType == CurveViewType.Gain)
                {
                    return;
                }
            }
            else
            {
                if (ElementSettings.CurveView == CurveViewType.Gain)
                {
                    return;
                }
            }

            List<IList<XYPoint>> auddatalist = null;
            Color auddatacolor = Color.Black;

            // Only a single-ear selection picks a list, blue for left and red for right; with both
            // or neither ear flagged, the list stays null and nothing is drawn.
            if (printAudInformationLeft && !printAudInformationRight)
            {
                auddatalist = audDataListLeft;
                auddatacolor = Colors.Blue;
            }

            if (!printAudInformationLeft && printAudInformationRight)
            {
                auddatalist = audDataListRight;
                auddatacolor = Colors.Red;
            }


            if (auddatalist != null)
            {
                // Index into the ear's list pair: 0 is the threshold list, shaded down to the
                // chart minimum, and any other index (the uncomfortable levels) is shaded up to
                // the chart maximum.
                int printthreshold = 0;

                foreach (IList<XYPoint> l in auddatalist)
                {
                    if (l.Count > 0)
                    {
                        FilledCurve hearinglosscurveShading = chart.NewCurve<FilledCurve>();
                        // Shares the background fill's coordinate system, so the shading follows
                        // the same Y axis as the tests.
                        hearinglosscurveShading.CoordinateSystem = curveShading.CoordinateSystem;

                        hearinglosscurveShading.DataList2 = l;
                        // For each curve point, a partner point at the same X is added at the
                        // chart limit; for example threshold (1000, 40) is paired with (1000, the
                        // first session's minimum response intensity).
                        foreach (XYPoint local in hearinglosscurveShading.DataList2)
                        {
                            if (printthreshold == 0)
                            {
                                hearinglosscurveShading.DataList.Add(new XYPoint(local.X, SessionDataList[0].MinimumResponseChartIntensity));
                            }
                            else
                            {
                                hearinglosscurveShading.DataList.Add(new XYPoint(local.X, SessionDataList[0].MaximumResponseChartIntensity));
                            }
                        }

                        // Only the data edge is converted to HL; the limit edge keeps the chart
                        // intensity value.
                        if (showReversedCoords)
                        {
                            hearinglosscurveShading.DataList2 = sessionData.ConvertSPLtoHL(hearinglosscurveShading.DataList2);
                        }
                        // Alpha 20 gives a faint tint in the ear colour for both fill colours.
                        hearinglosscurveShading.Color = hearinglosscurveShading.Color2 = Color.FromArgb(20, auddatacolor);

                        chart.AddCurve(-4.0, hearinglosscurveShading);
                    }
                    // Incremented for empty lists too, so the uncomfortable-level list always gets
                    // index 1.
                    printthreshold++;
                }
            }
        }

        #region Populate
        /// <summary>
        /// Fills the data for test objects from the wizard
        /// </summary>
        /// <param name="session">List of sessions</param>
        private void PopulateTestData(IEnumerable<SessionData> session)
        {
            // A null sequence leaves every list and flag untouched.
            if (session == null)
                return;
            TestDataList.Clear();

            //get lastest modified set (should be the same as last modified session)
            SessionData lastModifiedSession = null;
            // Picks the session with the latest CreateDateTime; on equal times the earlier one in
            // enumeration order stays chosen.
            foreach (SessionData s in session)
            {
                if (lastModifiedSession == null)
                {
                    lastModifiedSession = s;
                }
                else
                {
                    if (lastModifiedSession.CreateDateTime < s.CreateDateTime)
                    {
                        lastModifiedSession = s;
                    }
                }
            }

            if (lastModifiedSession != null)
            {
                showReversedCoords = lastModifiedSession.PrintShowReversedCoords;
            }

            sessionData = lastModifiedSession;

            // Each counter numbers the matching data sets of one test type in session order; a
            // TestIndex setting of 0 keeps all of them, otherwise only that 1-based occurrence is
            // kept.
            int response = 0;
            int gain = 0;
            int insertionGain = 0;
            int iog = 0;
            int uil = 0;
            int speechintelligessindex = 0;
            foreach (SessionData ses in session)
            {
                foreach (TestDataSet tds in ses.TestDataSets)
                {
                    // A data set matches when its type shares any flag with the selected test
                    // types.
                    if ((tds.TestType & ElementSettings.TestTypes) != 0)
                    {
                        if (tds.Tests.Count > 0)
                        {
                            // Counted before the index filter runs, so data sets skipped below
                            // still count toward the combined-view title.
                            nbTests++;
                        }
                        bool skip = false;
                        // Compared by exact value; types not listed here, such as RECD, are never
                        // skipped. For example, with TestIndexREOR 2, the first REOR set gets
                        // response 1 and is skipped, and the second gets 2 and is kept.
                        switch (tds.TestType)
                        {
                            case REMTestType.REOR:
                                response++;
                                if (ElementSettings.TestIndexREOR != 0)
                                {
                                    if (ElementSettings.TestIndexREOR != response)
                                    {
                                        skip = true;
                                    }
                                }
                                break;
                            case REMTestType.REAR:
                                gain++;
                                if (ElementSettings.TestIndexREAR != 0)
                                {
                                    if (ElementSettings.TestIndexREAR != gain)
                                    {
                                        skip = true;
                                    }
                                }
                                break;
                            case REMTestType.REIG:
                                insertionGain++;
                                if (ElementSettings.TestIndexREIG != 0)
                                {
                                    if (ElementSettings.TestIndexREIG != insertionGain)
                                    {
                                        skip = true;
                                    }
                                }
                                break;
                            case REMTestType.InputOutput:
                                iog++;
                                if (ElementSettings.TestIndexInputOutput != 0)
                                {
                                    if (ElementSettings.TestIndexInputOutput != iog)
                                    {
                                        skip = true;
                                    }
                                }
                                break;
                            case REMTestType.Directionality:
                                uil++;
                                if (ElementSettings.TestIndexDirectionality != 0)
                                {
                                    if (ElementSettings.TestIndexDirectionality != uil)
                                    {
                                        skip = true;
                                    }
                                }
                                break;
                            case REMTestType.SpeechMap:
                                speechintelligessindex++;
                                if (ElementSettings.TestIndexSpeechmap != 0)
                                {
                                    if (ElementSettings.TestIndexSpeechmap != speechintelligessindex)
                                    {
                                        skip = true;
                                    }
                                }
                                break;
                        }
                        if (!skip)
                        {
                            foreach (TestData.TestData tde in tds.Tests)
                            {
                                // The first accepted test decides whether the whole chart is shown
                                // as gain or as response.
                                if (curveViewType == CurveViewType.None)
                                {
                                    if (tde.ShowCurveAsGain)
                                    {
                                        curveViewType = CurveViewType.Gain;
                                    }
                                    else
                                    {
                                        curveViewType = CurveViewType.Response;
                                    }
                                }


                                // With both ears selected every test is kept; otherwise only tests
                                // of the selected ear. Tests from sessions other than the latest
                                // are marked to be coloured as overlays.
                                if (ElementSettings.EarSide == EarSide.Both)
                                {
                                    if (ses != lastModifiedSession)
                                    {//means it is an overlay
                                        tde.ColorAsOverlay = true;
                                    }
                                    else
                                    {
                                        tde.ColorAsOverlay = false;
                                    }
                                    TestDataList.Add(tde);
                                }
                                else if (ElementSettings.EarSide == tde.EarSide)
                                {
                                    if (ses != lastModifiedSession)
                                    {//means it is an overlay
                                        tde.ColorAsOverlay = true;
                                    }
                                    else
                                    {
                                        tde.ColorAsOverlay = false;
                                    }
                                    TestDataList.Add(tde);
                                }

                            }
                        }
                    }
                }
            }

            // Audiometric and banana flags are only gathered when REAR alone is selected, not when
            // it is combined with other types.
            if (ElementSettings.TestTypes == REMTestType.REAR)
            {
                foreach (TestData.TestData t in TestDataList)
                {
                    if (t.EarSide == EarSide.Left)
                    {
                        printAudInformationLeft = true;
                        // The banana flag for an ear is set when any of that ear's REAR tests asks
                        // for it.
                        if (t.Settings.ShowSpeechBanana)
                        {
                            printSpeechBananaLeft = true;
                        }
                    }
                    if (t.EarSide == EarSide.Right)
                    {
                        printAudInformationRight = true;
                        if (t.Settings.ShowSpeechBanana)
                        {
                            printSpeechBananaRight = true;
                        }
                    }
                }

                // Both loaders read the latest session; without a session there is nothing to load.
                if (lastModifiedSession != null)
                {
                    PopulateAudData(lastModifiedSession);
                    PopulateSpeechBananaData(lastModifiedSession);
                }
            }

            // The coordinate systems are rebuilt so the Y units follow curveViewType and the axes
            // follow the reversed-axis flag now known from the data.
            InitializeCoordinates();
            if (elementSettings.HeaderOverideText != "") chart.TitleText = elementSettings.HeaderOverideText;

        }

        /// <summary>
        /// Retrieves data for treacuting the AUD
        /// </summary>
        private void PopulateAudData(SessionData session)
        {
            audDataListRight.Clear();
            audDataListLeft.Clear();

            // Threshold first and uncomfortable level second for each ear, matching the index rule
            // in DrawHearingLossInfomation.
            audDataListLeft.Add(session.HearingThresholdLevelInSPLLeft);
            audDataListLeft.Add(session.UncomfortableLevelInSPLLeft);

            audDataListRight.Add(session.HearingThresholdLevelInSPLRight);
            audDataListRight.Add(session.UncomfortableLevelInSPLRight);
        }

        /// <summary>
        /// Fills the  target curve
        /// </summary>
        /// <param name="session">List of sessions</param>
        private void PopulateTargetData(IEnumerable<SessionData> session)
        {
            // A null sequence leaves the previous target list in place.
            if (session == null)
                return;

            targetDataList.Clear();

            foreach (SessionData ses in session)
            {
                foreach (TestDataSet tds in ses.TestDataSets)
                {
                    if ((tds.TestType & ElementSettings.TestTypes) != 0)
                    {
                        foreach (TargetData td in tds.Targets)
                        {
                            // In a gain view with REAR selected, only REAG targets are kept,
                            // filtered by ear; every other target of the set is skipped by the
                            // continue.
                            if (curveViewType == CurveViewType.Gain && (ElementSettings.TestTypes & REMTestType.REAR) > 0)
                            {
                                if (td.TestType == REMTestType.REAG)
                                {
                                    if (ElementSettings.EarSide == EarSide.Both)
                                    {
                                        targetDataList.Add(td);
                                    }
                                    else if (ElementSettings.EarSide == td.EarSide)
                                    {
                                        targetDataList.Add(td);
                                    }
                                }
                                continue;
                            }

                            if ((td.TestType & ElementSettings.TestTypes) != 0)
                            {
                                // The name reads inverted: the target is kept only when the flag
                                // ends up false, which happens when some visible test has the same
                                // input level or the target's input level is 0.
                                bool add = true;
                                foreach (TestData.TestData tda in tds.Tests)
                                {
                                    if (!tda.HideCurve)
                                    {
                                        // For example, with targets at 55 and 65 and one visible
                                        // test at 65, only the 65 target is kept; a target with
                                        // input level 0 is kept whenever the set has a visible
                                        // test, and none are kept when all tests are hidden.
                                        if (tda.InputLevel == td.InputLevel || td.InputLevel == 0)
                                        {
                                            add = false;
                                        }
                                    }
                                }

                                if (!add)
                                {
                                    // The same ear rule as the tests applies: all targets for both
                                    // ears, otherwise only the selected ear's targets.
                                    if (ElementSettings.EarSide == EarSide.Both)
                                    {
                                        targetDataList.Add(td);
                                    }
                                    else if (ElementSettings.EarSide == td.EarSide)
                                    {
                                        targetDataList.Add(td);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prepares a test UI item
        /// </summary>
        private void PopulateTestUI()
        {
            // Chooses the Y range and whether curves show as gain, using the same
            // explicit-or-derived view rule as DrawHearingLossInfomation.
            int min = 0;
            int max = 0;
            bool showAsGainOverride = false;
            bool showAsGain = false;

            if (ElementSettings.CurveView == CurveViewType.Undef ||
                ElementSettings.CurveView == CurveViewType.None)
            {
                showAsGainOverride = true;
            }

            if (showAsGainOverride)
            {
                if (curveViewType == CurveViewType.Gain)
                {
                    // Limits come from the first session in the list, whichever session is the
                    // latest.
                    min = SessionDataList[0].MinimumGainChartIntensity;
                    max = SessionDataList[0].MaximumGainChartIntensity;
                    showAsGain = true;
                }
                else
                {
                    min = SessionDataList[0].MinimumResponseChartIntensity;
                    max = SessionDataList[0].MaximumResponseChartIntensity;
                }
            }
            else
            {
                if (ElementSettings.CurveView == CurveViewType.Gain)
                {
                    min = SessionDataList[0].MinimumGainChartIntensity;
                    max = SessionDataList[0].MaximumGainChartIntensity;
                    showAsGain = true;
                }
                else
                {
                    min = SessionDataList[0].MinimumResponseChartIntensity;
                    max = SessionDataList[0].MaximumResponseChartIntensity;
                }
            }

            // Sets the background's Y axis to the chosen range with 11 normal grid steps and 55
            // fine steps when gridlines are on; the boolean result is not used here.
            OffsetYAxis(min, max, 11, curveShading.CoordinateSystem, showReversedCoords, ElementSettings.GridLines, 55);

            chart.UpdateUi();

            // Earlier test curves and the used-coordinate list are cleared before curves are
            // rebuilt, so repeated calls do not leave duplicates.
            ClearTestUi();

            int printorder = 0;
            foreach (TestData.TestData t in TestDataList)
            {
                if (!t.HideCurve)
                {
                    // The print order counts visible tests only and starts at 1.
                    printorder++;
                    LineCurve testUISpls = chart.NewCurve<LineCurve>();
                    testUISpls.CurveTextMarker.Font = new System.Drawing.Font("Tahoma", 8.0F, System.Drawing.FontStyle.Regular,
                      System.Drawing.GraphicsUnit.Pixel);
                    chart.AddCurve(testUISpls);
                    // Input/output tests go to their own coordinate system; every other group is
                    // drawn on the response system.
                    testUISpls.CoordinateSystem = GetGraphCoordinate(t.TestGroup());
                    if (!usedCoord.Contains(testUISpls.CoordinateSystem))
                    {
                        usedCoord.Add(testUISpls.CoordinateSystem);
                    }
                    chart.AddCurve(testUISpls);
                    // The test's own gain flag is overwritten with the chart-wide view decision
                    // before its UI item is built.
                    t.ShowCurveAsGain = showAsGain;
                    testUI.Add(CreateNewTestUIItem(t, testUISpls, printorder));

                    chart.UpdateUi();
                }
            }
        }

        /// <summary>
        /// Prepare target curves
        /// </summary>
        /// <param name="targetlist">List of target data</param>
        private void PopulateTargetCurves(IEnumerable<TargetData> targetlist)
        {
            // Any curves recorded in listTargetCurve are removed before targets are added.
            ClearTargetCurves();

            foreach (TargetData ta in targetlist)
            {
                LineCurve text = chart.NewCurve<LineCurve>();

                MeasurementGroup ggroup = GetGroup(ta.TestType);

                // The target's group picks the coordinate system by the same rule as the test
                // curves.
                text.CoordinateSystem = GetGraphCoordinate(ggroup);
                text.CurveTextMarker.Font = new System.Drawing.Font("Tahoma", 8.0F, System.Drawing.FontStyle.Regular,
                      System.Drawing.GraphicsUnit.Pixel);


                chart.AddCurve(text);
                text.DataList = ta.TargetDataList;

                //Reverse on DataList
                if (showReversedCoords)
                {

                    // Converted to HL in reversed mode so targets line up with the test curves.
                    text.DataList = sessionData.ConvertSPLtoHL(text.DataList);
                }
                text.TextMarkerVisible = true;
                // Each target curve shows a framed text label from the target's handle, placed by
                // its own position rather than the automatic start position.
                text.CurveTextMarker.Text = ta.TargetHandle();
                text.CurveTextMarker.TextBoxStyle = TextBoxStyle.Frame;
                text.CurveTextMarker.AutoMarkerStartPosition = false;
                text.Color = Color.Gray;
                // Called after all curve properties are set so the chart picks up the new data.
                text.DataChanged();
            }
        }

        #endregion


        /// <summary>
        /// Response, gain and RECD are unlocked first, then the systems for the group are locked;
        /// input/output is not unlocked here and keeps the lock set in InitializeCoordinates.
        /// </summary>
        private void LockUnLockAspectRatio(MeasurementGroup group)
        {
            coordinateSystemResponse.UnlockAxesAspectRatio();
            coordinateSystemGain.UnlockAxesAspectRatio();
            coordinateSystemRECD.UnlockAxesAspectRatio();

            if (group == MeasurementGroup.Response)
            {
                coordinateSystemResponse.LockAxesAspectRatio(1, 50.0);
            }
            if (group == MeasurementGroup.Directionality)
            {
                coordinateSystemResponse.LockAxesAspectRatio(1, 50.0);
            }
            if (group == MeasurementGroup.Gain)
            {
                coordinateSystemGain.LockAxesAspectRatio(1, 50.0);
            }
            if (group == MeasurementGroup.RECD)
            {
                // RECD locks both its own axes and the response axes, since RECD curves are drawn
                // on the response system.
                coordinateSystemRECD.LockAxesAspectRatio(1, 50.0);
                coordinateSystemResponse.LockAxesAspectRatio(1, 50.0);
            }
            if (group == MeasurementGroup.InputOutput)
            {
                coordinateSystemInputOutput.LockAxesAspectRatio(1, 1.0);
            }
        }

        /// <summary>
        /// clear all test UIs
        /// </summary>
        private void ClearTestUi()
        {
            // usedCoord is reset as well, because PopulateTestUI rebuilds it from the curves it
            // adds next.
            usedCoord.Clear();

            foreach (TestUI.TestUI testUis in testUI)
            {
                int l;
                for (l = 0; l < testUis.GetAdditionalCurves().Length; l++)
                {
                    chart.RemoveCurve(testUis.GetAdditionalCurves()[l]);
                }
                chart.RemoveCurve(testUis.TestCurve);
            }
            testUI.Clear();
        }

        /// <summary>
        /// clear the target curves
        /// </summary>
        private void ClearTargetCurves()
        {
            foreach (LineCurve tc in listTargetCurve)
            {
                chart.RemoveCurve(tc);
            }
            listTargetCurve.Clear();
        }

        /// <summary>
        /// reverse a y-axis
        /// </summary>
        /// <param name="yAxis"></param>
        private void ReverseCoord(Axis yAxis)
        {
            // Sorts the axis limits: normally Min holds the lower value; in reversed mode Min
            // holds the higher one, for example 0 and 110 become Min 110 and Max 0.
            double min = 0;
            double max = 0;
            if (showReversedCoords)
            {
                min = Math.Max(yAxis.Min, yAxis.Max);
                max = Math.Min(yAxis.Min, yAxis.Max);
            }
            else
            {
                min = Math.Min(yAxis.Min, yAxis.Max);
                max = Math.Max(yAxis.Min, yAxis.Max);
            }

            yAxis.Min = min;
            yAxis.Max = max;
        }


        /// <summary>
        /// initialize coordinates
        /// </summary>
        protected void InitializeCoordinates()
        {
            #region Response REOR REDD
            // Each call creates new coordinate systems on the chart and replaces the field
            // references; the response system holds REOR and similar response curves.
            coordinateSystemResponse = chart.NewCoordinateSystem();
            coordinateSystemResponse.LockAxesAspectRatio(1, 50.0);
            coordinateSystemResponse.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystemResponse.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            Axis xAxisResponse = coordinateSystemResponse.XAxis;
            // The frequency axis runs from 100 to 12000 on a log scale and is labelled in kHz, so
            // custom labels such as 1000 show as "1".
            xAxisResponse.Min = 100;
            xAxisResponse.Max = 12000;
            xAxisResponse.SetUnits("kHz", 1);
            xAxisResponse.Logarithmic = true;
            xAxisResponse.LabelFormat = "0";
            xAxisResponse.OrderIndex = -1;
            // With gridlines on, labels include .2 and 1.6 and extra lines are drawn at 1.6 and
            // 2.5 kHz plus an automatic grid; with gridlines off, octave labels from .125 get
            // single lines.
            if (ElementSettings.GridLines)
            {
                xAxisResponse.AddCustomLabel(200, ".2");
                xAxisResponse.AddCustomLabel(500, ".5");
                xAxisResponse.AddCustomLabel(1000, "1");
                xAxisResponse.AddCustomLabel(1600, "1.6");
                xAxisResponse.AddCustomLabel(2500, "2.5");
                xAxisResponse.AddCustomLabel(4000, "4");
                xAxisResponse.AddCustomLabel(8000, "8");
                xAxisResponse.AddCustomLabel(10000, "10");
                xAxisResponse.AddGridLines(2, LineStyle.Continuous, Color.DarkGray, new double[] { 1600, 2500 });
                xAxisResponse.SetAutoGrid(10, LineStyle.Continuous, 2, Color.DarkGray);
            }
            else
            {
                xAxisResponse.AddCustomLabel(125, ".125");
                xAxisResponse.AddCustomLabel(250, ".25");
                xAxisResponse.AddCustomLabel(500, ".5");
                xAxisResponse.AddCustomLabel(1000, "1");
                xAxisResponse.AddCustomLabel(2000, "2");
                xAxisResponse.AddCustomLabel(4000, "4");
                xAxisResponse.AddCustomLabel(8000, "8");
                xAxisResponse.AddCustomLabel(10000, "10");
                xAxisResponse.AddGridLines(1, LineStyle.Continuous, Color.DarkGray, new double[] {125, 250, 500, 1000, 2000, 4000, 8000, 10000});

            }
            Axis yAxisResponse = coordinateSystemResponse.YAxis;
            yAxisResponse.LabelFormat = "0";

            // Because curveViewType is still None on the first call, the response Y axis starts as
            // dB SPL and changes only when the coordinates are rebuilt after the data load.
            if (curveViewType == CurveViewType.Gain)
            {
                yAxisResponse.SetUnits(Resource.textDB_Gain, 1);
            }
            else
            {
                yAxisResponse.SetUnits(Resource.textDBSPL, 1);
            }
            yAxisResponse.Min = minResponseYCoordinateValue;
            yAxisResponse.Max = maxResponseYCoordinateValue;

            // Applied after the range is set, so reversed mode flips 0 to 110 into Min 110 and Max
            // 0.
            ReverseCoord(yAxisResponse);

            yAxisResponse.Logarithmic = false;
            if (ElementSettings.GridLines)
            {
                // With gridlines on, the axis gets two automatic grids, step counts 11 and 55,
                // with line widths 2 and 1; otherwise one grid of 11 steps.
                yAxisResponse.SetAutoGrid(11, LineStyle.Continuous, 2, Color.DarkGray);
                yAxisResponse.SetAutoGrid(55, LineStyle.Continuous, 1, Color.DarkGray);
            }
            else
            {
                yAxisResponse.SetAutoGrid(11, LineStyle.Continuous, 1, Color.DarkGray);
            }
            //these are important to do, wont print labels if not
            yAxisResponse.AddMultipleLabels(1, YaxisDefines.GetRange(yAxisResponse.Min, yAxisResponse.Max));
            #endregion
            #region Gain
            coordinateSystemGain = chart.NewCoordinateSystem();
            coordinateSystemGain.LockAxesAspectRatio(1, 50.0);
            // The gain system shares the response X axis object, so frequency labels and grids
            // match.
            coordinateSystemGain.XAxis = coordinateSystemResponse.XAxis;
            coordinateSystemGain.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            Axis yAxisGain = coordinateSystemGain.YAxis;
            yAxisGain.LabelFormat = "0";
            // Unlike the response axis, the gain unit text is a fixed string and does not depend
            // on curveViewType.
            yAxisGain.SetUnits("dB Gain", 1);
            yAxisGain.Min = minGainYCoordinateValue;
            yAxisGain.Max = maxGainYCoordinateValue;

            ReverseCoord(yAxisGain);

            yAxisGain.Logarithmic = false;
            if (ElementSettings.GridLines)
            {
                yAxisGain.SetAutoGrid(11, LineStyle.Continuous, 2, Color.DarkGray);
                yAxisGain.SetAutoGrid(55, LineStyle.Continuous, 1, Color.DarkGray);
            }
            else
            {
                yAxisGain.SetAutoGrid(11, LineStyle.Continuous, 1, Color.DarkGray);
            }

            //these are important to do, wont print labels if not
            yAxisGain.AddMultipleLabels(1, YaxisDefines.GetRange(yAxisGain.Min, yAxisGain.Max));
            #endregion
            #region RECD
            coordinateSystemRECD = chart.NewCoordinateSystem();
            coordinateSystemRECD.LockAxesAspectRatio(1, 50.0);
            // RECD also shares the response frequency axis.
            coordinateSystemRECD.XAxis = coordinateSystemResponse.XAxis;
            coordinateSystemRECD.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            Axis yAxisRECD = coordinateSystemRECD.YAxis;
            yAxisRECD.LabelFormat = "0";
            yAxisRECD.SetUnits("dB", 1);
            yAxisRECD.Min = minRECDYCoordinateValue;
            yAxisRECD.Max = maxRECDYCoordinateValue;
            ReverseCoord(yAxisRECD);

            yAxisRECD.Logarithmic = false;
            if (ElementSettings.GridLines)
            {
                yAxisRECD.SetAutoGrid(11, LineStyle.Continuous, 2, Color.DarkGray);
                yAxisRECD.SetAutoGrid(55, LineStyle.Continuous, 1, Color.DarkGray);
            }
            else
            {
                yAxisRECD.SetAutoGrid(11, LineStyle.Continuous, 1, Color.DarkGray);
            }
            //these are important to do, wont print labels if not
            yAxisRECD.AddMultipleLabels(1, YaxisDefines.GetRange(yAxisRECD.Min, yAxisRECD.Max));
            #endregion
            #region Input/Output
            coordinateSystemInputOutput = chart.NewCoordinateSystem();
            // Input/output uses its own linear level axis from 40 to 100 dB SPL and a 1 to 1.0
            // lock instead of the 1 to 50.0 used for the frequency charts.
            coordinateSystemInputOutput.LockAxesAspectRatio(1, 1.0);
            coordinateSystemInputOutput.XAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;

            Axis xAxisInputOutput = coordinateSystemInputOutput.XAxis;
            xAxisInputOutput.Min = 40;
            xAxisInputOutput.Max = 100;
            xAxisInputOutput.SetUnits("dB SPL - In", 1);
            xAxisInputOutput.Logarithmic = false;
            xAxisInputOutput.LabelFormat = "0";
            if (ElementSettings.GridLines)
            {
                // With gridlines on, decade lines every 10 dB are width 2 and the minor lines
                // every 2 dB are width 1; the minor set includes 36 and 38, below the axis minimum
                // of 40.
                xAxisInputOutput.AddGridLines(2, LineStyle.Continuous, Color.DarkGray, new double[]{40, 50, 60, 70, 80, 90, 100});
                xAxisInputOutput.AddGridLines(1, LineStyle.Continuous, Color.DarkGray, new double[] {36, 38, 42, 44, 46, 48, 52, 54, 56, 58, 62, 64, 66, 68});
                xAxisInputOutput.AddGridLines(1, LineStyle.Continuous, Color.DarkGray, new double[] { 72, 74, 76, 78, 82, 84, 86, 88, 92, 94, 96, 98 });
            }
            else
            {
                xAxisInputOutput.AddGridLines(LineStyle.Continuous, Color.DarkGray, new double[] {40, 50, 60, 70, 80, 90, 100});
            }
            // Labels are fixed every 10 dB whether or not gridlines are shown.
            xAxisInputOutput.AddMultipleLabels(1, new[] { 40.0, 50.0, 60.0, 70.0, 80.0, 90.0, 100.0 });

            Axis yAxisInputOutput = coordinateSystemInputOutput.YAxis;
            yAxisInputOutput.LabelFormat = "0";
            yAxisInputOutput.SetUnits("db SPL - Out", 1);
            yAxisInputOutput.Min = minInputOutputYCoordinateValue;
            yAxisInputOutput.Max = maxInputOutputYCoordinateValue;

            ReverseCoord(yAxisInputOutput);

            yAxisInputOutput.Logarithmic = false;
            if (ElementSettings.GridLines)
            {
                yAxisInputOutput.SetAutoGrid(11, LineStyle.Continuous, 2, Color.DarkGray);
                yAxisInputOutput.SetAutoGrid(55, LineStyle.Continuous, 1, Color.DarkGray);
            }
            else
            {
                yAxisInputOutput.SetAutoGrid(11, LineStyle.Continuous, 1, Color.DarkGray);
            }
            //these are important to do, wont print labels if not
            yAxisInputOutput.AddMultipleLabels(1, YaxisDefines.GetRange(yAxisInputOutput.Min, yAxisInputOutput.Max));
            #endregion
        }

        /// <summary>
        /// initializes a graph
        /// </summary>
        /// <param name="group"></param>
        protected void InitializeGraph(MeasurementGroup group)
        {
            // The previous background fill is removed, so repeated calls keep a single background
            // on the chart.
            if (curveShading != null)
            {
                chart.RemoveCurve(curveShading);
            }

            curveShading = chart.NewCurve<FilledCurve>();

            // The fill's coordinate system comes from GetGraphCoordinate, while
            // SetCurveShadingValues reads the limits from the group's own system, such as gain or
            // RECD.
            curveShading.CoordinateSystem = GetGraphCoordinate(group);

            SetCurveShadingValues(group);

            curveShading.Color2 = Color.White;
            curveShading.Color = Color.White;

            chart.AddCurve(-5.0, curveShading);
            // The title is reset here; callers set the final title after this call.
            chart.TitleText = Resources.REM440;
        }

        /// <summary>
        /// sets the values to a curve
        /// </summary>
        /// <param name="group"></param>
        private void SetCurveShadingValues(MeasurementGroup group)
        {
            // Groups not handled below, such as Undef or Comfort, keep both limits at 0.
            double max = 0;
            double min = 0;

            if (group == MeasurementGroup.Response)
            {
                max = coordinateSystemResponse.YAxis.Max;
                min = coordinateSystemResponse.YAxis.Min;
            }
            if (group == MeasurementGroup.Directionality)
            {
                max = coordinateSystemResponse.YAxis.Max;
                min = coordinateSystemResponse.YAxis.Min;
            }
            if (group == MeasurementGroup.RECD)
            {
                max = coordinateSystemRECD.YAxis.Max;
                min = coordinateSystemRECD.YAxis.Min;
            }
            if (group == MeasurementGroup.Gain)
            {
                max = coordinateSystemGain.YAxis.Max;
                min = coordinateSystemGain.YAxis.Min;
            }

            if (group == MeasurementGroup.InputOutput)
            {
                max = coordinateSystemInputOutput.YAxis.Max;
                min = coordinateSystemInputOutput.YAxis.Min;
            }

            // A newly created curve has empty lists, so two points are added per edge; a reused
            // curve has its first two points overwritten.
            if (curveShading.DataList == null || curveShading.DataList.Count <= 0)
            {
                // The fill covers the whole 100 to 12000 frequency range, from the Y minimum to
                // the Y maximum; in reversed mode, for example, min 110 and max 0 cover the same
                // band.
                curveShading.DataList.Add(new XYPoint(100, min));
                curveShading.DataList.Add(new XYPoint(12000, min));
                curveShading.DataList2.Add(new XYPoint(100, max));
                curveShading.DataList2.Add(new XYPoint(12000, max));
            }
            else
            {
                curveShading.DataList[0] = new XYPoint(100, min);
                curveShading.DataList[1] = new XYPoint(12000, min);
                curveShading.DataList2[0] = new XYPoint(100, max);
                curveShading.DataList2[1] = new XYPoint(12000, max);
            }
        }

        /// <summary>
        /// return a graph coordinate based on a test group
        /// </summary>
        /// <param name="group"></param>
        private CoordinateSystem GetGraphCoordinate(MeasurementGroup group)
        {
            // Only input/output has a different system; response, gain, RECD, directionality,
            // comfort and undefined groups all map to the response system.
            if (group == MeasurementGroup.InputOutput)
            {
                return coordinateSystemInputOutput;
            }

            return coordinateSystemResponse;
        }

        /// <summary>
        /// Gets a group based on a ResmTestType
        /// </summary>
        /// <param name="testtype"></param>
        private static MeasurementGroup GetGroup(REMTestType testtype)
        {
            // Checks run in a fixed priority order and the first matching flag wins; for example
            // REOR combined with InputOutput yields Response.
            if ((testtype & REMTestType.REUR) != 0 ||
                (testtype & REMTestType.REDD) != 0 ||
                (testtype & REMTestType.REAR) != 0 ||
                (testtype & REMTestType.REOR) != 0)
            {
                return MeasurementGroup.Response;
            }
            if ((testtype & REMTestType.RECD) != 0)
            {
                return MeasurementGroup.RECD;
            }
            if ((testtype & REMTestType.REIG) != 0 ||
                (testtype & REMTestType.REAG) != 0 ||
                (testtype & REMTestType.REUM) != 0 ||
                (testtype & REMTestType.DirectionalityREIG) != 0)
            {
                return MeasurementGroup.Gain;
            }

            if ((testtype & REMTestType.Comfort) != 0)
            {
                return
                    MeasurementGroup.Comfort;
            }

            if ((testtype & REMTestType.InputOutput) != 0)
            {
                return MeasurementGroup.InputOutput;
            }
            return MeasurementGroup.Undef;
        }

        /// <summary>
        /// get the number of test types selected
        /// </summary>
        /// <param name="testtype"></param>
        private static int NumberOfTestTypes(REMTestType testtype)
        {
            // Counts how many known test type flags are set; the combined-view title uses a count
            // above 1.
            int num = 0;
            if ((testtype & REMTestType.REUR) != 0)
            {
                num++;
            }
            if ((testtype & REMTestType.REDD) != 0)
            {
                num++;
            }
            if ((testtype & REMTestType.REAR) != 0)
            {
                num++;
            }
            if ((testtype & REMTestType.REOR) != 0)
            {
                num++;
            }
            if ((testtype & REMTestType.RECD) != 0)
            {
                num++;
            }
            if ((testtype & REMTestType.REIG) != 0)
            {
                num++;
            }
            if ((testtype & REMTestType.REAG) != 0)
            {
                num++;
            }
            if ((testtype & REMTestType.REUM) != 0)
            {
                num++;
            }
            if ((testtype & REMTestType.DirectionalityREIG) != 0)
            {
                num++;
            }
            // Input/output is counted only when comfort is not set, so Comfort together with
            // InputOutput counts as one.
            if ((testtype & REMTestType.Comfort) != 0)
            {
                num++;
            }
            else if ((testtype & REMTestType.InputOutput) != 0)
            {
                num++;
            }
            return num;
        }

        /// <summary>
        /// creates a new test ui item
        /// </summary>
        /// <param name="data"></param>
        /// <param name="curve"></param>
        /// <param name="printorder"></param>
        private TestUI.TestUI CreateNewTestUIItem(TestData.TestData data, Curve curve, int printorder)
        {
            // Chosen by exact test type; combined values and all other types fall through to the
            // common response item at the end.
            if (data.Settings.TestType == REMTestType.RECD)
            {
                TestUI.TestUI item = new TestUIRECD(data, curve, printorder);
                item.MakeCurveLabelsMovable(true);
                return item;

            }
            if (data.Settings.TestType == REMTestType.REAR)
            {
                TestUI.TestUI item = new TestUIREAR(data, curve, printorder, false, false, filledCurveManager);
                item.MakeCurveLabelsMovable(true);
                // REAR items also get the reversed-axis flag and the latest session's SPL-to-HL
                // conversion.
                item.ShowAsHL(showReversedCoords, sessionData.ConversionSPLtoHL);
                return item;
            }
            
            if (data.Settings.TestType == REMTestType.Directionality)
            {
                TestUI.TestUI item = new TestUIDirectionality(data, curve, printorder);
                item.MakeCurveLabelsMovable(true);
                return item;

            }
            if (data.Settings.TestType == REMTestType.InputOutput)
            {
                // Only the input/output item is created with true for its first boolean option.
                TestUI.TestUI item = new TestUIInputOutPut(data, curve, printorder, true, false);
                item.MakeCurveLabelsMovable(true);
                return item;

            }
            
            //Common
            TestUI.TestUI newitem = new TestUICommonResponse(data, curve, printorder, false, false);
            newitem.MakeCurveLabelsMovable(true);
            return newitem;
        }

        #region Render back ground curves
        /// <summary>
        /// offsets the y axis
        /// </summary>
        /// <param name="min">Minimum y value</param>
        /// <param name="max">Maximum y value</param>
        /// <param name="numberOfNormalGrid">The number of normal grid</param>
        /// <param name="coordSystems">The coordinate systems</param>
        /// <param name="reversedCoord"></param>
        /// <param name="showExtraGridLines"></param>
        /// <param name="numberOfAdvancedGrid">The number of advacned grid</param>
        /// <returns>true if process succcessful, false otherwise</returns>
        internal bool OffsetYAxis(int min, int max, int numberOfNormalGrid, CoordinateSystem coordSystems, bool reversedCoord, bool showExtraGridLines,
            int numberOfAdvancedGrid)
        {
            if (coordSystems == null)
            {
                return false;
            }

            // The limits are ordered by the reversed-axis field, not the reversedCoord parameter;
            // for example min 0 and max 110 in reversed mode give min1 110 and peak 0.
            double peak = max;
            double min1 = min;
            if (showReversedCoords)
            {
                min1 = Math.Max(min, max);
                peak = Math.Min(min, max);
            }
            else
            {
                min1 = Math.Min(min, max);
                peak = Math.Max(min, max);
            }

            // In reversed mode the axis is reset only under the YaxisDefines MinValue/MaxValue
            // checks; both checks can pass, so the reset may run twice.
            if (reversedCoord)
            {
                if (coordSystems.YAxis.Min < YaxisDefines.MaxValue())
                {
                    coordSystems.YAxis.ClearGridLines();
                    coordSystems.YAxis.ClearLabels();
                    coordSystems.YAxis.Max = peak;
                    coordSystems.YAxis.Min = min1;

                    coordSystems.YAxis.SetAutoGrid(numberOfNormalGrid, LineStyle.Continuous);
                    coordSystems.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(peak, min1));
                }
                if (coordSystems.YAxis.Max > YaxisDefines.MinValue())
                {
                    coordSystems.YAxis.ClearGridLines();
                    coordSystems.YAxis.ClearLabels();
                    coordSystems.YAxis.Max = peak;
                    coordSystems.YAxis.Min = min1;

                    coordSystems.YAxis.SetAutoGrid(numberOfNormalGrid, LineStyle.Continuous);
                    coordSystems.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(peak, min1));
                }

                if (showExtraGridLines)
                {
                    // When extra gridlines are requested and the fine step count equals
                    // int.MaxValue, the result is false even though the axis has already been
                    // changed.
                    if (numberOfAdvancedGrid != int.MaxValue)
                    {
                        coordSystems.YAxis.SetAutoGrid(numberOfNormalGrid, LineStyle.Continuous, 2);
                        coordSystems.YAxis.SetAutoGrid(numberOfAdvancedGrid, LineStyle.Continuous, 1);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    coordSystems.YAxis.SetAutoGrid(numberOfNormalGrid, LineStyle.Continuous);
                }
                // Labels are requested with the range from peak to min1, following the reversed
                // axis direction.
                coordSystems.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(peak, min1));
            }
            else
            {
                // The normal path always clears grids and labels, sets the ordered range and
                // labels from min1 to peak.
                coordSystems.YAxis.ClearGridLines();
                coordSystems.YAxis.ClearLabels();
                coordSystems.YAxis.Max = peak;
                coordSystems.YAxis.Min = min1;

                coordSystems.YAxis.SetAutoGrid(numberOfNormalGrid, LineStyle.Continuous);
                coordSystems.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(min1, peak));

                if (showExtraGridLines)
                {
                    // With extra gridlines, the normal grid is redrawn at width 2 and the fine
                    // grid at width 1, unless the fine count is int.MaxValue.
                    coordSystems.YAxis.SetAutoGrid(numberOfNormalGrid, LineStyle.Continuous, 2);
                    if (numberOfAdvancedGrid != int.MaxValue)
                    {
                        coordSystems.YAxis.SetAutoGrid(numberOfAdvancedGrid, LineStyle.Continuous, 1);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    coordSystems.YAxis.SetAutoGrid(numberOfNormalGrid, LineStyle.Continuous);
                }

                coordSystems.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(min1, peak));
            }
            return true;
        }

        #endregion
        #endregion

        #region Dispose

        /// <summary>
        /// Releases the chart, the curves and the coordinate systems.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed first, then the chart and the objects owned by
            // this element.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                if (chart != null)
                {
                    chart.Dispose();
                }
                // filledCurveManager belongs to this instance, so it is disposed with this
                // element.
                if (filledCurveManager != null)
                {
                    filledCurveManager.Dispose();
                }
                if (curveShading != null)
                {
                    // The background fill's coordinate link is cleared before the fill is
                    // disposed.
                    curveShading.CoordinateSystem = null;
                    curveShading.Dispose();
                }
                // Coordinate system references are only dropped here; they are created by the
                // chart through NewCoordinateSystem.
                coordinateSystemGain = null;
                coordinateSystemInputOutput = null;
                coordinateSystemRECD = null;
                coordinateSystemResponse = null;
                usedCoord = null;
                // Target and test UI lists are emptied without removing their curves from the
                // chart.
                if (listTargetCurve != null)
                {
                    listTargetCurve.Clear();
                }
                if (testUI != null)
                {
                    testUI.Clear();
                }
            }
            // The base class runs last, after this element's own resources.
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Creates the white chart control, applies its resources and adds it to this control's
        /// Controls; the session constructor calls it before building coordinates.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUICommon));
            this.chart = new ZenveNo.IaGraph.Chart();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.Color.White;
            this.chart.CurvesInFront = false;
            resources.ApplyResources(this.chart, "chart");
            this.chart.LockMarkerToMouse = null;
            this.chart.Name = "chart";
            this.chart.ShowCoordinateSystems = true;
            this.chart.TitleText = "Chart title";
            this.chart.TitleTextColor = System.Drawing.Color.Black;
            // 
            // PrintUICommon
            // 
            this.Controls.Add(this.chart);
            this.Name = "PrintUICommon";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        #endregion
    }
}
