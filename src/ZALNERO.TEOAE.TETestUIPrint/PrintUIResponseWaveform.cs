/*
 * Draws the TEOAE click response waveform of one test as a print-layout element. The session
 * constructor keeps the first TEOAE session. PopulateSessions rebuilds the hosted TEChart from
 * ElementSettings: it clears the chart, resets its appearance for the selected ear side, scales
 * the Y axis by the test's bulk version, and plots buffers A and B with markers at the limits of
 * the recording window. SetData, GetData and the border and rotate actions all rebuild the chart
 * this way, while Print sizes and rotates the element and has the chart render itself onto the
 * supplied Graphics.
 */
namespace ZALNERO.TEOAE.TETestUIPrint
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using ZenveNo.DatabaseInterface;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZenveNo.IaGraph;
    using ZenveNo.PrintWizard;
    using ZenveNo.UI;
    using TECommonTestUI;
    using TETestData;

    /// <summary>
    /// Class that represents Response Waveform Print-view
    /// </summary>
    public class PrintUIResponseWaveform : PrintElementBase, IPrintable, IDisposable
    {
        private const string defaultType = "default";
        private const string border = "Border";
        private const string rotateText = "Rotate"; 
        private const string selectEarSide = "SelectEarSide";
        private const string selectIndex = "SelectIndex";
        /// <summary>
        /// Padding in pixels applied around the chart inside the element.
        /// </summary>
        private const int chartPadding = 3;

        private readonly TEChart teChart;
        /// <summary>
        /// An instance field initialised from resources before the constructor body runs, so the
        /// constructor can assign it to PrintName.
        /// </summary>
        private readonly string printElementName = Properties.Resources.String_TEOAEresponseWaveForm;
        private TESession teSession;
        /// <summary>
        /// Set once Dispose has run, so the chart is disposed at most once even when Dispose is
        /// called repeatedly.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the PrintUIResponseWaveform class.
        /// </summary>
        public PrintUIResponseWaveform()
        {
            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.String_WaveformName;

            SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(defaultType, Properties.Resources.String_TEOAE + " " + Properties.Resources.String_TEOAEclick, true),
                new PageElementType(selectEarSide, Properties.Resources.String_SelectEarSide, false),
                new PageElementType(selectIndex, Properties.Resources.String_SelectIndex, false),
                new PageElementType(border, Properties.Resources.String_ToggleBorder, false),
                new PageElementType(rotateText, Properties.Resources.String_Rotate, false));

            // Assigned through base so the hiding PrintType setter below, which runs actions, is
            // bypassed.
            base.PrintType = GetPrintTypes[0];
            Padding = new Padding(chartPadding);

            // These initial settings show the right ear; PopulateSessions replaces them once a
            // session is present.
            teChart = new TEChart
            {
                IsPrint = true,
                Dock = DockStyle.Fill,
                RenderForPrint = true,
                EarSide = EarSide.Right,
                Text = Properties.Resources.String_TEOAE + " " + Properties.Resources.String_Right,
                Padding = new Padding(40)
            };

            Controls.Add(teChart);
        } 
       
        /// <summary>
        /// Initializes a new instance of the PrintUIResponseWaveform class.
        /// </summary>
        public PrintUIResponseWaveform(IEnumerable<ISession> sessions)
            : this()
        {
            // Only the first TEOAE session is kept; with none, the chart keeps its initial empty
            // state.
            foreach (var session in sessions)
            {
                if (session.Module == ModuleId.TEOAE)
                {
                    teSession = new TESession(session);
                    break;
                }
            }

            PopulateSessions();
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing"> indicate if calling from dispose or destructor </param>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // The chart is disposed only on an explicit Dispose and not from a finalizer,
                    // where other managed objects must not be touched.
                    teChart.Dispose();
                }
            }

            // The base Dispose still runs on every call.
            disposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets or sets the print type.
        /// </summary>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }

            set
            {
                // As a command, the setter never stores the value; null and unmatched names such
                // as the default type do nothing.
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case selectEarSide:
                            // Of these actions, only border and rotate refresh the chart here
                            // through SetData.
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
                            // Rotation steps through 0, 90, 180 and 270 degrees and returns to 0
                            // on the fourth choice.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }

                            SetData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// print this element
        /// </summary>
        /// <param name="content">A graphics object that represents the content of the print layout</param>
        /// <param name="controlRef">control with set properties position</param>
        /// <param name="designMode">indicate whether is called from the print design mode</param>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            // Drawing reads control state, so a call from another thread is marshalled to the
            // control's thread.
            if (InvokeRequired)
            {
                Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode });
                return;
            }

            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            // The element is resized before rotation, so the chart lays out to the unrotated print
            // bounds; assigning only on a change avoids a needless relayout.
            if (Size != rect.Size)
            {
                Size = rect.Size;
            }

            // Shapes.Rotate adjusts both the Graphics and the rectangle, and the drawing and
            // border that follow use the adjusted rectangle.
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            if (designMode)
            {
                PrintForDesignMode(content, rect);
            }
            else
            {
                Print(content, rect);
            }

            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        /// <summary>
        /// private method to call from other functions
        /// </summary>
        /// <param name="content">A graphics object that represents the content of the print layout</param>
        /// <param name="rect">rectangle area in which the content will be put</param>
        private void Print(Graphics content, Rectangle rect)
        {
            // The chart's location inside the element is added to the print origin; a chart at (7,
            // 7) in a rectangle at (100, 200) renders from (107, 207) with the rectangle's full
            // size.
            Point chartLocation = teChart.Location;
            chartLocation.Offset(rect.Location);
            ((Chart)teChart).RenderForPrint(content, new Rectangle(chartLocation, rect.Size));
        }

        /// <summary>
        /// private method to call from print
        /// </summary>
        /// <param name="content">A graphics object that represents the content of the print layout</param>
        /// <param name="rect">rectangle area in which the content will be put</param>
        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            Print(content, rect);
        }

        /// <summary>
        /// set data as defined in ElementSettings and KeepElementSettings
        /// </summary>
        protected override void SetData()
        {
            base.SetData();
            // Rebuilds the chart after the base class has applied the settings.
            PopulateSessions();
        }

        /// <summary>
        /// set data as defined in ElementSettings and KeepElementSettings
        /// </summary>
        protected override void GetData()
        {
            base.GetData();
            PopulateSessions();
        }

        /// <summary>
        /// set data and invalidate
        /// </summary>
        private void PopulateSessions()
        {
            if (teSession == null)
            {
                return;
            }
            
            if (teChart == null)
            {
                return;
            }
            
            // The X-axis labels and the chart are cleared before reconfiguring, because this runs
            // on every SetData and GetData.
            teChart.CoordinateSystem.XAxis.ClearLabels();
            teChart.ClearAll();

            // Text and Name use the ear side's enum text, while TitleText uses the localized side
            // text from GetEarsideString.
            teChart.Text = Properties.Resources.String_TEOAE + " " + ElementSettings.EarSide;
            teChart.BackColor = System.Drawing.Color.White;
            teChart.ChartType = TEChartType.EchoClick;
            teChart.CurvesInFront = false;
            teChart.CustomMargin = new Padding(-1, -1, 60, 40);
            teChart.Dock = DockStyle.Fill;
            teChart.EarSide = ElementSettings.EarSide;
            teChart.ForceGdiDrawing = false;
            teChart.GrayLeftSide = true;
            teChart.GrayRightSide = true;
            teChart.Location = new Point(7, 7);
            teChart.LockMarkerToMouse = null;
            teChart.Name = Properties.Resources.String_TEOAEChartClick + " " + ElementSettings.EarSide;
            teChart.RenderForPrint = true;
            teChart.ShowVertical = true;
            teChart.Size = new Size(186, 236);
            teChart.TabIndex = 4;
            teChart.TitleText = Properties.Resources.String_WaveformName + " " + GetEarsideString(ElementSettings.EarSide);
            teChart.TitleTextFont = new Font("Tahoma", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            teChart.VerticalLine = 3;
            teChart.XAxisHighlightMax = 0;
            teChart.XAxisHighlightMin = 0;
            teChart.ZoomAble = false;
            teChart.CoordinateSystem.YAxis.ClearLabels();
            teChart.CoordinateSystem.YAxis.ClearGridLines();
            // The Y auto grid is built from the axis limits in place at this point, before
            // UpdateYAxis below runs.
            teChart.CoordinateSystem.YAxis.SetAutoGrid(teChart.CoordinateSystem.YAxis.Min, teChart.CoordinateSystem.YAxis.Max, 10, LineStyle.None);
            teChart.CoordinateSystem.YAxis.AddLabels(2);
            teChart.ShowCoordinateSystems = true;
            // Both curves are created even when there are no tests, but AddCurve is called only
            // inside the test branch.
            LineCurve buffA = teChart.NewCurve<LineCurve>();
            buffA.CoordinateSystem = teChart.CoordinateSystem;
            buffA.Color = Color.Gray;
            LineCurve buffB = teChart.NewCurve<LineCurve>();
            buffB.CoordinateSystem = teChart.CoordinateSystem;
            buffB.Color = Color.Gray;
            if (teSession.Tests.Count > 0)
            {
                // Index is 1-based, so index 1 selects the first test.
                TETest test = teSession.Tests[ElementSettings.Index - 1];

                // Bulk version 2 or later uses a Y range of plus or minus 0.4 with 4 as the last
                // argument; older data uses plus or minus 1.2 with 12.
                if (test.BulkVersion >= 2)
                {
                    teChart.UpdateYAxis(4 * 0.1, -4 * 0.1, 4);
                }
                else
                {
                    teChart.UpdateYAxis(4 * 0.3, -4 * 0.3, 12);
                }

                // The right ear takes the right buffers; any other side takes the left ones.
                buffA.DataList = teChart.EarSide == EarSide.Right ? test.RightBufferA : test.LeftBufferA;
                buffB.DataList = teChart.EarSide == EarSide.Right ? test.RightBufferB : test.LeftBufferB;
                // Markers are placed at the start and end of the test's recording window.
                teChart.SetResponseClickMarkerPosition(true, test.Settings.RecordingWindowStart);
                teChart.SetResponseClickMarkerPosition(false, test.Settings.RecordingWindowEnd);

                teChart.AddCurve(buffA);
                teChart.AddCurve(buffB);
            }

            // Runs in both cases, so a session without tests still shows the updated empty chart.
            teChart.UpdateUi();
        }

        /// <summary>
        /// Maps Right and Left to their localized text and any other value to an empty string.
        /// </summary>
        private string GetEarsideString(EarSide side)
        {
            if (side == EarSide.Right)
            {
                return Properties.Resources.String_Right;
            }

            if (side == EarSide.Left)
            {
                return Properties.Resources.String_Left;
            }

            return string.Empty;
        }
    }
}
