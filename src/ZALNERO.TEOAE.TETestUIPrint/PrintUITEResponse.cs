/*
 * Prints an OAE response for one test as a page element, showing either an FFT chart or one of two
 * bar views. The constructor that takes sessions picks the main and overlay sessions and then
 * builds the views. PopulateSessions is called again after every settings change. It removes all
 * three views from Controls and adds back only the one that matches ElementSettings.ViewType,
 * filled from the test at the 1-based ElementSettings.Index. After that it loads norm data from
 * shared files. Printing renders whichever views are currently in Controls, so the view type
 * chosen by PopulateSessions decides what appears on the page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZenveNo.XmlTools;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TECommonTestUI;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.TETestUIPrint
{
    public class PrintUITEResponse : PrintElementBase, IPrintable
    {
        #region Members
        /// <summary>
        /// teSession supplies the printed test; teOverlaySession only supplies a comparison test
        /// for the advanced view.
        /// </summary>
        private TESession teSession, teOverlaySession;
        private EchoFFTBarView basicBarView, advancedBarView;
        private TEChart teChartFFTResponce;

        private bool disposed;
        /// <summary>
        /// Last norm category read in GetNormData, defaulting to NormCategory.All when the settings
        /// file has no Category value.
        /// </summary>
        private NormCategory category;
        private readonly System.ComponentModel.IContainer components;

        /// <summary>
        /// Names of the PageElementType entries; the PrintType setter matches incoming values
        /// against these names.
        /// </summary>
        private const string defaultType = "default";
        private const string printBorder = "Border";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";
        private const string selectIndex = "SelectIndex";
        private const string selectViewType = "SelectViewType";

        #endregion

        #region Constructors
        public PrintUITEResponse()
        {
            components = new System.ComponentModel.Container();
            PrintName = Properties.Resources.String_TEOAE + " " + Properties.Resources.String_TEOAETEresponse;

            PrintDisplayName = Properties.Resources.String_ResponseName;
            // The first entry is the default print type; the other entries act as commands handled
            // by the PrintType setter.
            SetPrintTypes = new PageElementTypeCollection(new[]
            {
                new PageElementType(defaultType, Properties.Resources.String_TEOAE + " " + Properties.Resources.String_TEOAETEresponse, true),
                new PageElementType(selectEarSide, Properties.Resources.String_SelectEarSide, false),
                new PageElementType(selectIndex, Properties.Resources.String_SelectIndex, false),
                new PageElementType(selectViewType, Properties.Resources.String_SelectView, false),
                new PageElementType(printBorder, Properties.Resources.String_ToggleBorder, false),
                new PageElementType(rotateText, Properties.Resources.String_Rotate, false)
            });
            base.PrintType = GetPrintTypes[0];

            // Starts on the right ear; PopulateFftView later overwrites the ear side, title and
            // other settings from ElementSettings.
            teChartFFTResponce = new TEChart
            {
                Dock = DockStyle.Fill,
                IsPrint = true,
                RenderForPrint = true,
                EarSide = EarSide.Right,
                Text = Properties.Resources.String_TEOAE + " " + Properties.Resources.String_Right,
                Padding = new Padding(40)
            };
            
            // Neither bar view is added to Controls here, so nothing prints until PopulateSessions
            // adds one.
            basicBarView = new EchoFFTBarView();
            advancedBarView = new EchoFFTBarView();
        }

        /// <summary>
        /// Only sessions whose Module is TEOAE are used. The first becomes the main session, and
        /// each later one replaces the overlay, so the last one wins.
        /// </summary>
        public PrintUITEResponse(IEnumerable<ISession> sessions)
            : this()
        {
            foreach (var session in sessions)
            {
                if (session.Module == ModuleId.TEOAE)
                {
                    if (teSession == null)
                    {
                        teSession = new TESession(session);
                    }
                    else
                    {
                        teOverlaySession = new TESession(session);
                    }
                    // This check runs after every TEOAE session, but only the main session can get
                    // the placeholder test. It gives an empty session one test with a single
                    // default line setting, so index 1 is valid.
                    if (teSession.Tests.Count == 0)
                    {
                        var testSettings = new TestSettings();
                        testSettings.TestLineData = new List<TestLineSetting> { new TestLineSetting() };
                        testSettings.BandInformation = BandInformation.CENTER;
                        teSession.Tests.Add(new TETest(testSettings));
                    }
                }
            }
            // Builds the initial view once the sessions are known; with no TEOAE session this
            // returns at once.
            PopulateSessions();
        }

        /// <summary>
        /// The three views are disposed directly because PopulateSessions may have removed them
        /// from Controls, and removed controls are not disposed along with their parent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                if (disposing)
                {
                    teChartFFTResponce.Dispose();
                    basicBarView.Dispose();
                    advancedBarView.Dispose();
                }
            }
            disposed = true;
            base.Dispose(disposing);
        }
        #endregion
        #region Properties & methodes

        /// <summary>
        /// Hides the base property. The getter returns the base value, but the setter never stores
        /// anything and only runs the command named by value. Null, the default entry and unknown
        /// names do nothing.
        /// </summary>
        new public PageElementType PrintType
        {
            get
            { return base.PrintType; }

            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case selectEarSide:
                            DisplayEarSideSelector();
                            break;
                        case selectViewType:
                            DisplayViewTypeSelector();
                            break;
                        case selectIndex:
                            DisplayIndexSelector();
                            break;
                        case rotateText:
                            // Steps the rotation by a quarter turn and wraps it, so 270 becomes 0
                            // instead of 360.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }
                            // SetData rebuilds the views so the new rotation or border state is
                            // applied.
                            SetData();
                            break;
                        case printBorder:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Design mode draws exactly as a real print does.
        /// </summary>
        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            Print(content, rect);
        }

        /// <summary>
        /// Sorts out logic and handles relationships to and from <see cref="ElementSetting"/> and this <see cref="UserControl"/>.
        /// </summary>
        /// <param name="content"><see cref="Graphics"/> to which to draw.</param>
        /// <param name="controlRef">Reference to the control in printer designer, giving the print bounds.</param>
        /// <param name="designMode">In designer mode or not.</param>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            // Rendering touches WinForms controls, so a call from another thread is sent to the UI
            // thread and the original call returns.
            if (InvokeRequired)
            {
                Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode });
                return;
            }
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            var rect = Rectangle.Truncate(controlRef.PrintBounds);
            // Sizing this control to the print bounds lets the docked child view lay out to the
            // printed area.
            Size = rect.Size;


            // Rotate adjusts the Graphics and rewrites rect by ref, so the content and the border
            // below both use the rotated rectangle.
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);
            if (designMode)
            {
                PrintForDesignMode(content, rect);
            }
            else
            {
                Print(content, rect);
            }
            // The border is drawn after the content so it stays on top.
            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        /// <summary>
        /// Prints into the given rectangle without rotation.
        /// </summary>
        /// <param name="content"><see cref="Graphics"/> to which to draw.</param>
        /// <param name="r"><see cref="Rectangle"/> in which to draw our graphics.</param>
        /// <param name="designMode">In designer mode or not.</param>
        public void Print(Graphics content, Rectangle r, bool designMode)
        {
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            var rect = r;
            Shapes.Rotate(content, ref rect, 0);
            Print(content, rect);
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Rebuilds the views after the base class syncs the settings, so changes to view type,
        /// index or ear side take effect.
        /// </summary>
        protected override void SetData()
        {
            base.SetData();
            PopulateSessions();
        }

        /// <summary>
        /// Rebuilds the views in the same way after the base class reads the settings.
        /// </summary>
        protected override void GetData()
        {
            base.GetData();
            PopulateSessions();
        }

        private void PopulateSessions()
        {
            if (teSession == null)
            {
                return;
            }
            // Stops when the index is past the last test; Tests[Index - 1] is read later, so Index
            // 1 maps to Tests[0].
            if (ElementSettings.Index > teSession.Tests.Count)
            {
                return;
            }

            // All three views are removed first so that at most one of them is in Controls. The
            // chart also gets ClearAll and UpdateUi before PopulateFftView adds new curves to it.
            if (Controls.Contains(teChartFFTResponce))
            {
                Controls.Remove(teChartFFTResponce);
                teChartFFTResponce.ClearAll();
                teChartFFTResponce.UpdateUi();
            }
            if (Controls.Contains(basicBarView))
            {
                Controls.Remove(basicBarView);
            }
            if (Controls.Contains(advancedBarView))
            {
                Controls.Remove(advancedBarView);
            }

            if (ElementSettings.ViewType == EchoViewType.Fft)
            {
                PopulateFftView();
            }
            else if (ElementSettings.ViewType == EchoViewType.Basic)
            {
                PopulateBasicView();
            }
            else if (ElementSettings.ViewType == EchoViewType.Advanced)
            {
                PopulateAdvancedView();
            }
            // Norm data is loaded for every view type and applied to both the chart and the
            // advanced view.
            GetNormData();
        }
        #endregion
        #region Privates
        /// <summary>
        /// Configures the chart for printing and builds two filled curves from the selected test.
        /// The response curve is blue for the left ear and red otherwise; the noise curve is gray.
        /// </summary>
        private void PopulateFftView()
        {
            if (teChartFFTResponce != null)
            {
                Controls.Add(teChartFFTResponce);
                teChartFFTResponce.Text = Properties.Resources.String_TEOAE + " " + ElementSettings.EarSide;
                teChartFFTResponce.BackColor = Color.White;
                teChartFFTResponce.ChartType = TEChartType.EchoFFT;
                teChartFFTResponce.CurvesInFront = true;
                teChartFFTResponce.CustomMargin = new Padding(-1, -1, 62, 20);
                teChartFFTResponce.Dock = DockStyle.Fill;
                teChartFFTResponce.EarSide = ElementSettings.EarSide;
                teChartFFTResponce.ForceGdiDrawing = false;
                teChartFFTResponce.GrayLeftSide = true;
                teChartFFTResponce.GrayRightSide = true;
                teChartFFTResponce.Location = new Point(7, 7);
                teChartFFTResponce.LockMarkerToMouse = null;
                teChartFFTResponce.Margin = new Padding(0);
                teChartFFTResponce.Name = Properties.Resources.String_TEOAETEresponse + " " + ElementSettings.EarSide;
                teChartFFTResponce.RenderForPrint = true;
                teChartFFTResponce.ShowCoordinateSystems = true;
                teChartFFTResponce.ShowVertical = false;
                teChartFFTResponce.TabIndex = 4;
                teChartFFTResponce.TitleText = Properties.Resources.String_ResponseName + " " + ElementSettings.EarSide;
                teChartFFTResponce.IsPrint = true;
                teChartFFTResponce.RenderForPrint = true;
                teChartFFTResponce.TitleTextFont = new Font("Tahoma", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                teChartFFTResponce.VerticalLine = 3;
                teChartFFTResponce.XAxisHighlightMax = 0;
                teChartFFTResponce.XAxisHighlightMin = 0;
                teChartFFTResponce.ZoomAble = true;

                FilledCurve lineCurveResponse = teChartFFTResponce.NewCurve<FilledCurve>();
                // Both curves share the chart's coordinate system, and ConvertToFilledList reads
                // that system's axis limits to trim the data.
                lineCurveResponse.CoordinateSystem = teChartFFTResponce.CoordinateSystem;
                lineCurveResponse.Color = teChartFFTResponce.Earside == EarSide.Left ? Colors.Blue : Colors.Red;
                FilledCurve lineCurveNoise = teChartFFTResponce.NewCurve<FilledCurve>();
                lineCurveNoise.CoordinateSystem = teChartFFTResponce.CoordinateSystem;
                lineCurveNoise.Color = Color.Gray;

                var test = teSession.Tests[ElementSettings.Index - 1];
                // Writes the view type into the shared test's settings, so the test object carries
                // the view type last printed.
                test.Settings.EchoViewType = EchoViewType.Fft;

                var dataList = new List<XYPoint>();
                var dataList2 = new List<XYPoint>();
                // The chart's ear side was just set from ElementSettings, so this picks the right
                // or left data of the same test.
                if (teChartFFTResponce.EarSide == EarSide.Right)
                {
                    ConvertToFilledList(test.RightOaeData, ref dataList, ref dataList2);
                }
                else
                {
                    ConvertToFilledList(test.LeftOaeData, ref dataList, ref dataList2);
                }
                lineCurveResponse.DataList = dataList;
                lineCurveResponse.DataList2 = dataList2;

                var noiseDataList = new List<XYPoint>();
                var noiseDataList2 = new List<XYPoint>();
                if (teChartFFTResponce.EarSide == EarSide.Right)
                {
                    ConvertToFilledList(test.RightNoiseData, ref noiseDataList, ref noiseDataList2);
                }
                else
                {
                    ConvertToFilledList(test.LeftNoiseData, ref noiseDataList, ref noiseDataList2);
                }
                lineCurveNoise.DataList = noiseDataList;
                lineCurveNoise.DataList2 = noiseDataList2;

                teChartFFTResponce.AddCurve(lineCurveResponse);
                teChartFFTResponce.AddCurve(lineCurveNoise);

                teChartFFTResponce.UpdateUi();
            }
        }
        /// <summary>
        /// Trims points that fall outside the x-axis range from both ends of list. It then copies
        /// the remaining points into list1 and adds a matching point at the y-axis minimum to list2
        /// for each one, so the curve fills down to the bottom of the axis. The loop trims the
        /// start first and checks the end only once the start is in range. For example, with xMin
        /// 500 and leading X values 100 and 200, start moves to index 2 before end is checked. An
        /// empty list adds nothing.
        /// </summary>
        private void ConvertToFilledList(IList<XYPoint> list, ref List<XYPoint> list1, ref List<XYPoint> list2)
        {
            var start = 0;
            var end = list.Count - 1;
            var xMin = teChartFFTResponce.CoordinateSystem.XAxis.Min;
            var xMax = teChartFFTResponce.CoordinateSystem.XAxis.Max;
            var yMin = teChartFFTResponce.CoordinateSystem.YAxis.Min;
            while (start < end)
            {
                if (list[start].X < xMin)
                {
                    start++;
                }
                else if (list[end].X > xMax)
                {
                    end--;
                }
                else
                {
                    break;
                }
            }

            for (var i = start; i < end; i++)
            {
                list1.Add(list[i]);
                list2.Add(new XYPoint(list[i].X, yMin));
            }
        }

        /// <summary>
        /// Besides the printed test, passes the first test of the overlay session as a comparison
        /// when one exists; otherwise the comparison is null.
        /// </summary>
        private void PopulateAdvancedView()
        {
            if (advancedBarView != null)
            {
                Controls.Add(advancedBarView);
                var test = teSession.Tests[ElementSettings.Index - 1];
                // Copies the session's pin spacing onto the test before the view reads it.
                test.PinSpacing = teSession.PinSpacing;

                TETest compTest = null;
                if (teOverlaySession != null && teOverlaySession.Tests.Count > 0)
                {
                    compTest = teOverlaySession.Tests[0];
                }

                advancedBarView.EarSide = ElementSettings.EarSide;
                advancedBarView.Title = Properties.Resources.String_ResponseName + " " + GetEarsideString(ElementSettings.EarSide);
                advancedBarView.ViewType = EchoViewType.Advanced;
                test.Settings.EchoViewType = EchoViewType.Advanced;
                advancedBarView.SetTestClean(test, compTest);
            }
        }

        /// <summary>
        /// Same as the advanced view, but shows no comparison test.
        /// </summary>
        private void PopulateBasicView()
        {
            if (basicBarView != null)
            {
                Controls.Add(basicBarView);
                var test = teSession.Tests[ElementSettings.Index - 1];
                test.PinSpacing = teSession.PinSpacing;

                basicBarView.EarSide = ElementSettings.EarSide;
                basicBarView.Title = Properties.Resources.String_ResponseName + " " + GetEarsideString(ElementSettings.EarSide);
                basicBarView.ViewType = EchoViewType.Basic;
                test.Settings.EchoViewType = EchoViewType.Basic;
                basicBarView.SetTestClean(test, null);
            }
        }

        /// <summary>
        /// Returns an empty string for any side other than Right or Left, so the title then ends
        /// with a trailing space.
        /// </summary>
        private string GetEarsideString(EarSide side)
        {
            if (side == EarSide.Right)
            {
                return Properties.Resources.String_Right;
            }
            else if (side == EarSide.Left)
            {
                return Properties.Resources.String_Left;
            }
            return "";
        }

        /// <summary>
        /// Each view in Controls is drawn at its own Location shifted by rect.Location, at rect's
        /// size. For example, a chart Location of (7,7) and a rect at (100,50) draw from (107,57).
        /// </summary>
        protected void Print(Graphics content, Rectangle rect)
        {
            if (Controls.Contains(teChartFFTResponce))
            {
                var location = teChartFFTResponce.Location;
                location.Offset(rect.Location);
                ((Chart)teChartFFTResponce).RenderForPrint(content, new Rectangle(location, rect.Size));
            }
            if (Controls.Contains(basicBarView))
            {
                var location = basicBarView.Location;
                location.Offset(rect.Location);
                basicBarView.Render4Print(content, new Rectangle(location, rect.Size));
            }
            if (Controls.Contains(advancedBarView))
            {
                var location = advancedBarView.Location;
                location.Offset(rect.Location);
                advancedBarView.Render4Print(content, new Rectangle(location, rect.Size));
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "PrintUITEResponse";
            ResumeLayout(false);
        }

        /// <summary>
        /// Loads norm limits, category and license from files in the common application data
        /// folder. It returns quietly if the folder or any of the three required files is missing.
        /// </summary>
        private void GetNormData()
        {
            string specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string normDataFolder = Path.Combine(specialFolder, @"Evrovex\Common\TEOAENormData\");

            if (!Directory.Exists(normDataFolder) ||
                !File.Exists(normDataFolder + "CurrentPrintSet.xml") ||
                !File.Exists(normDataFolder + "NormDataSettings.xml") ||
                !File.Exists(normDataFolder + "NormData.xsd"))
            {
                return;
            }

            try
            {
                teChartFFTResponce.ChartType = TEChartType.EchoFFT;
                teChartFFTResponce.InitNormData();
                // The XSD passed here goes with the print set file that is loaded.
                var teNormDataCollection = TENormDataCollection.Load(normDataFolder + "CurrentPrintSet.xml", normDataFolder + "NormData.xsd");
                var document = XmlHelper.CreateDocument("NormDataSettings");
                document.Load(normDataFolder + "NormDataSettings.xml");
                // Each value falls back to the default given here when the settings document does
                // not contain it.
                var hasLicense = XmlHelper.ReadValue(document.DocumentElement, "HasLicense", false);
                var lower = XmlHelper.ReadValue(document.DocumentElement, "Lower", NormDataSettings._5Perc);
                var upper = XmlHelper.ReadValue(document.DocumentElement, "Upper", NormDataSettings._95Perc);
                category = XmlHelper.ReadValue(document.DocumentElement, "Category", NormCategory.All);

                // The same limits and category go to both the chart and the advanced view,
                // whichever one is currently shown.
                advancedBarView.NormCategory = category;
                advancedBarView.HasNormDataLicense = hasLicense;
                teChartFFTResponce.LowerNormDataLimit = lower;
                teChartFFTResponce.UpperNormDataLimit = upper;
                advancedBarView.LowerNormDataLimit = lower;
                advancedBarView.UpperNormDataLimit = upper;
                teChartFFTResponce.NormCategory = category;

                advancedBarView.SetNormData(teNormDataCollection);
                // Any exception in these steps skips the rest of them and is discarded, and
                // printing goes on.
                teChartFFTResponce.SetNormData(teNormDataCollection);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
