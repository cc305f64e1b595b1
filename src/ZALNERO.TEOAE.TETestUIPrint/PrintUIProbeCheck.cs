/*
 * Draws the probe-check spectrum of one TEOAE test as a printable page element. The constructors
 * build a list of print types and embed a chart holding one grey line curve; when sessions are
 * given, the first TEOAE session is kept. PopulateSessions copies the chosen ear and test into the
 * chart. It runs after every SetData and GetData, so both action choices and loaded settings
 * refresh the chart. Print resizes the control to the page area, applies the stored rotation, has
 * the chart render there and finishes with the optional border.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZALNERO.TEOAE.TECommonTestUI;
using ZALNERO.TEOAE.TETestData;
using ZenveNo.UI;
using ZALNERO.TEOAE.TETestUIPrint.Properties;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.TEOAE.TETestUIPrint {
    /// <summary>
    /// Implmenetation of IPrintable
    /// </summary>
    public class PrintUIProbeCheck : PrintElementBase, IPrintable {

        private LineCurve responseCurve;

        /// <summary>
        /// These names are compared with the chosen print type's name in the PrintType setter.
        /// </summary>
        private const string defaultType = "default";
        private const string border = "Border";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";
        private const string selectIndex = "SelectIndex";

        /// <summary>
        /// Pixels of padding around the docked chart, so the chart starts at 3,3 inside this
        /// control.
        /// </summary>
        private const int chartPadding = 3;


        private readonly string printElementName = Resources.String_Probecheck;
        private readonly TEChart teChart;

        
        private TESession teSession;

        private bool disposed;

        /// <summary>
        /// Constructor
        /// </summary>
        public PrintUIProbeCheck() {
            this.PrintName = this.printElementName;
            this.PrintDisplayName = Resources.String_ProbeName;
            this.SetPrintTypes = new PageElementTypeCollection(new PageElementType[] {
                    new PageElementType(defaultType, Resources.String_Probecheck, true),
                    new PageElementType(selectEarSide, Resources.String_SelectEarSide, false),
                    new PageElementType(selectIndex, Resources.String_SelectIndex, false),
                    new PageElementType(border, Resources.String_ToggleBorder, false),
                    new PageElementType(rotateText, Resources.String_Rotate, false)});

            base.PrintType = GetPrintTypes[0]; // the default type

            // Add padding so the chart does not take the entire area.
            Padding = new Padding(chartPadding);

            // Starts on the right ear with a matching title. PopulateSessions replaces the ear
            // side and texts once a session is loaded.
            teChart = new TEChart { Dock = DockStyle.Fill, RenderForPrint = true, IsPrint = true, ZoomAble = false, 
                EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right, // Because the chart is invisiable at this stage.
                Text = Resources.String_TEOAE + " " + Resources.String_Right };
            teChart.Padding = new Padding(40);


            this.Controls.Add(teChart);

            // The curve is bound to the chart's coordinate system and has no data until
            // PopulateSessions assigns the probe data of one ear.
            this.responseCurve = teChart.NewCurve<LineCurve>();
            this.responseCurve.CoordinateSystem = teChart.CoordinateSystem;
            this.responseCurve.Color = Color.Gray;
            
            teChart.ChartType = TEChartType.ProbeFFT;
            teChart.AddCurve(responseCurve);
        }

        /// <summary>
        /// Constructor with data.
        /// </summary>
        /// <param name="sessions">The sessions to print.</param>
        public PrintUIProbeCheck(IEnumerable<ISession> sessions)
            : this() {
            // Only the first session whose module is TEOAE is kept. If there is none, teSession
            // stays null and the chart gets no probe data.
            foreach (var session in sessions)
                if (session.Module == ModuleId.TEOAE) {
                    this.teSession = new TESession(session);
                    break;
                }

            PopulateSessions();
        }

        protected override void Dispose(bool disposing) {
            // The chart is disposed only once and only on an explicit Dispose; the base is called
            // every time.
            if (!disposed) {
                if (disposing) {
                    teChart.Dispose();
                }
            }
            disposed = true;
            base.Dispose(disposing);
        }


        #region IPrintable Elements

        /// <summary>
        /// For getting and setting the pagetype
        /// </summary>
        public new PageElementType PrintType {
            get { return base.PrintType; }
            // Choosing an action runs it instead of storing it, so the getter keeps returning the
            // default type. The default name and unknown names do nothing.
            set {
                if (value != null) {
                    switch (value.Name) {
                        case selectEarSide:
                            DisplayEarSideSelector();
                            break;
                        case selectIndex:
                            DisplayIndexSelector();
                            break;
                        case border:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case rotateText:
                            // Steps through 0, 90, 180 and 270: from 270, adding 90 gives 360,
                            // which wraps to 0.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360) {
                                ElementSettings.Rotation = 0;
                            }
                            SetData();
                            break;
                    }
                }
            }
        }
         #endregion

        /// <summary>
        /// Print method
        /// </summary>
        public new void Print(Graphics content, IControl controlRef, bool designMode) {
            // Ensure we are running in the UI thread to avoid GDI+ errors.
            if (InvokeRequired) {
                // Invoke waits until the UI thread finishes the call, so drawing onto content is
                // complete when this returns.
                Invoke(new PrintDelegate(this.Print), new object[] { content, controlRef, designMode });
                return;
            }

            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;

            // Create a client mask.
            Rectangle clientRectangle = Rectangle.Truncate(controlRef.PrintBounds);
            // Matching the control size to the page area makes the docked chart lay out for that
            // area before it renders.
            if (Size != clientRectangle.Size)
                this.Size = clientRectangle.Size;

    

            // The rectangle is passed by reference, so this call may change the area used by the
            // drawing and the border below.
            Shapes.Rotate(content, ref clientRectangle, ElementSettings.Rotation);

            // Both branches end in the same private Print, so design mode draws the real chart.
            if (designMode)
                this.PrintForDesignMode(content, clientRectangle);
            else
                this.Print(content, clientRectangle);



            // Keep the print border last since it will not be rotated even is its do has no rotation.
            if (ElementSettings.Border)
                DrawBorder(content, clientRectangle);
        }

        private void Print(Graphics content, Rectangle rect) {
            // Add the location, the location is in the center.
            Point location = this.teChart.Location;
            // The chart's location inside this control is shifted by the page area's origin. With
            // the area at 100,200 and the chart at 3,3, it renders at 103,203 using the area's
            // full size.
            location.Offset(rect.Location);

            this.teChart.RenderForPrint(content, new Rectangle(location, rect.Size));
        }

        private void PrintForDesignMode(Graphics content, Rectangle rect) {
            this.Print(content, rect);
        }

        #region Serialization

        protected override void SetData() {
            base.SetData();
            PopulateSessions();
        }

        protected override void GetData() {
            base.GetData();
            PopulateSessions();
        }
        #endregion

        #region update UI

        /// <summary>
        /// Render from data.
        /// </summary>
        private void PopulateSessions() {
            // Returns without change when no session was loaded or when the one-based Index is
            // past the last test. For example, Index 3 with two tests leaves the chart as it was.
            if (teSession == null)
                return;

            if (ElementSettings.Index > this.teSession.Tests.Count)
                return;

            if (teChart == null)
                return;

            // Text and Name use the enum's own name, while the title uses the localized words for
            // right and left.
            teChart.EarSide = ElementSettings.EarSide;
            teChart.Text = Resources.String_TEOAE + " " + ElementSettings.EarSide;
            teChart.Name = Resources.String_TEOAEChartProbeCheck + " " + ElementSettings.EarSide;
            teChart.TitleText = Resources.String_ProbeName + " " + (ElementSettings.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right ? Resources.String_Right : Resources.String_Left);
            teChart.TitleTextFont = new System.Drawing.Font("Tahoma", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            var test = teSession.Tests[ElementSettings.Index - 1];

            // The ear is read back from the chart, which was just set from the settings, to choose
            // between right and left probe data.
            responseCurve.DataList = (teChart.EarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right ? test.RightProbeData : test.LeftProbeData);

            teChart.UpdateUi();
        }
        #endregion
        /// <summary>
        /// Initializes the display.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();

            // PrintUIProbeCheck
            // 
            this.Name = "PrintUIProbeCheck";
            this.ResumeLayout(false);
        }

    }
}
