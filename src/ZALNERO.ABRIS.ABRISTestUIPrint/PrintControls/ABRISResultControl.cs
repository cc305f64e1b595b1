/*
 * Renders one ear's stored ABRIS test result as a printable WinForms control. The control shows a
 * heading, one or two coloured result panels, a progress control, an optional residual-noise row
 * and a chart of the Hi and Lo curves over the protocol timeout. PopulateSessions parses the
 * stored test and settings XML into a Session and keeps the last ABRIS test it reads. Setting
 * Earside then calls LoadData, which fills the labels, colours, progress values and curve data
 * from that session for the chosen side. InitializeCharts rebuilds the axes and curves from the
 * current session's protocol, so callers should populate sessions before setting Earside.
 * ShowGraphView and the Resize handler only change layout: row heights, label position and the
 * progress control's extents.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISTestData;
using ZALNERO.ABRIS.ABRISTestUIPrint.Properties;
using ZALNERO.ABRIS.ABRISUIControls;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.UI;
using ZenveNo.XmlTools;
using Label = ZenveNo.UI.Label;
using Panel = ZenveNo.UI.Panel;
using TableLayoutPanel = ZenveNo.UI.TableLayoutPanel;

namespace ZALNERO.ABRIS.ABRISTestUIPrint.PrintControls
{
    public class ABRISResultControl : UserControl
    {
        /// <summary>
        /// Selects which of the session's results, data lists, curve colour and heading text
        /// LoadData uses.
        /// </summary>
        private EarSide side = EarSide.Right;
        /// <summary>
        /// InitializeCharts recreates both curves, and LoadData assigns their colour and DataList.
        /// </summary>
        private LineCurve curveHi, curveLo;
        private CoordinateSystem coordinateSystem;
        /// <summary>
        /// Result panels start in the refer colour and change only when LoadData finds a PASS.
        /// </summary>
        private readonly Color colorPass = ABRISConstants.PassColor,
                               conditionalPass = ABRISConstants.ConditionalPassColor,
                               colorRefer = ABRISConstants.ReferColor;
        private readonly string strPass = Resources.Str_PASS, strRefer = Resources.Str_REFER, strIncomplete = Resources.Str_Incomplete;
        private bool showGraphView;

        /// <summary>
        /// Source for LoadData and InitializeCharts. The constructor gives it default
        /// ProtocolSettings so the chart can be built before any stored test is loaded.
        /// </summary>
        private Session abrisSession;

        /// <summary>
        /// Cached from abrisSession's protocol by InitializeCharts. LoadData and the Resize handler
        /// use it to choose between the single-panel and the two-panel layout.
        /// </summary>
        private StimuliType stimulitype;
        /// <summary>
        /// Extents recomputed on each resize from the control's bounds and passed to the progress
        /// control.
        /// </summary>
        int graphStart, graphStop, labelWidth;

        public ABRISResultControl()
        {
            // The session must exist before InitializeCharts runs, because that method reads
            // timeOutSec and Stimulitype from it.
            abrisSession = new Session();
            var protocolSettings = new ProtocolSettings();
            abrisSession.SetProtocolSettings(protocolSettings, EarSide.Both);

            InitializeComponent();

            InitializeCharts();

            abrisProgressControl1.Clear();
            abrisProgressControl1.Init();
            abrisProgressControl1.IsPrint = true;
            // Row 4 holds the residual-noise table. It stays collapsed until LoadData sees a
            // residualNoiseLimit above zero.
            layoutPanel.RowStyles[4].Height = 0;

            panelLo.BackColor = colorRefer;
            panelHi.BackColor = colorRefer;
        }


        private void InitializeCharts()
        {
            // Clears whatever curves and axes an earlier call created, so the method can be called
            // again whenever the protocol changes.
            chart.ClearAll();
            curveHi = chart.NewCurve<LineCurve>();
            curveLo = chart.NewCurve<LineCurve>();
            coordinateSystem = chart.NewCoordinateSystem();

            curveHi.CoordinateSystem = coordinateSystem;
            curveLo.CoordinateSystem = coordinateSystem;

            chart.BackColor = Color.Transparent;
            chart.Location = new Point(0, 0);
            chart.Name = "chart";
            chart.ShowCoordinateSystems = true;
            chart.TabIndex = 0;
            chart.CurvesInFront = true;
            chart.TitleTextColor = Color.Black;

            coordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            coordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.OutsideCoordinate;
            coordinateSystem.XAxis.Min = 0;
            // The X axis spans the whole test timeout in seconds, and the Y axis runs from 0 to
            // 100 percent.
            coordinateSystem.XAxis.Max = abrisSession.GetProtocolSettings().timeOutSec;
            coordinateSystem.XAxis.Logarithmic = false;
            coordinateSystem.XAxis.LabelFormat = "0";
            coordinateSystem.XAxis.OrderIndex = -1;
            // Integer division: a timeout of 120 gives a step of 20. The regular labels are then
            // asked for from 0 to 100, and a custom "120s" label marks the end.
            int step = abrisSession.GetProtocolSettings().timeOutSec / 6;
            coordinateSystem.XAxis.AddLabels(0, abrisSession.GetProtocolSettings().timeOutSec - step, 5);
            coordinateSystem.XAxis.AddCustomLabel(abrisSession.GetProtocolSettings().timeOutSec, abrisSession.GetProtocolSettings().timeOutSec + "s");
            coordinateSystem.XAxis.SetAutoGrid(12, LineStyle.Continuous);
            coordinateSystem.YAxis.Min = 0;
            coordinateSystem.YAxis.Max = 100;
            coordinateSystem.YAxis.LabelFormat = "0";
            coordinateSystem.YAxis.SetUnits("%", 1);
            coordinateSystem.YAxis.Logarithmic = false;
            coordinateSystem.YAxis.SetAutoGrid(10, LineStyle.Continuous);
            coordinateSystem.YAxis.AddLabels(10);
            // The curve fields end up holding this second pair, which is the pair added to the
            // chart and later filled by LoadData.
            curveHi = chart.NewCurve<LineCurve>();
            curveLo = chart.NewCurve<LineCurve>();
            curveHi.CoordinateSystem = coordinateSystem;
            curveLo.CoordinateSystem = coordinateSystem;
            curveHi.LineWidth = 1f;
            curveLo.LineWidth = 1f;
            curveHi.LineStyle = LineStyle.Continuous;
            // For the two-result stimuli, Hi is drawn dashed. LoadData gives both curves the same
            // side colour, so the dash is what tells them apart.
            stimulitype = abrisSession.GetProtocolSettings().Stimulitype;
            if (stimulitype == StimuliType.HILOCHIRP || stimulitype == StimuliType.NBCHIRP)
            {
                curveHi.LineStyle = LineStyle.Dashed;
            }
            curveLo.LineStyle = LineStyle.Continuous;
            curveHi.CurveTextMarker.Text = Resources.Str_High;
            // Automatic marker placement is turned off for both curve text markers.
            curveHi.CurveTextMarker.AutoMarkerStartPosition = false;
            curveHi.CurveTextMarker.AutoMarkerPosition = false;
            curveLo.CurveTextMarker.Text = Resources.Str_Low;
            curveLo.CurveTextMarker.AutoMarkerStartPosition = false;
            curveLo.CurveTextMarker.AutoMarkerPosition = false;
            chart.AddCurve(curveHi);
            chart.AddCurve(curveLo);
        }

        /// <summary>
        /// Fills every visible element for the current side. The steps are: colours and heading; an
        /// empty chart when there is no data; the result panels and progress values; the noise row;
        /// then the curve data.
        /// </summary>
        private void LoadData(Session session)
        {
            abrisProgressControl1.side = side;
            abrisProgressControl1.InitControl(StimuliType.CLICK, 0, 0, session.GetProtocolSettings().enablePassRefer);

            // Right is drawn in red and left in blue, and both curves of a side share that colour.
            if (side == EarSide.Right)
            {
                curveHi.Color = Colors.Red;
                curveLo.Color = Colors.Red;
                labelTop.Text = Resources.String_ABRIS + " " + Resources.Str_Right;
            }
            else
            {
                curveHi.Color = Colors.Blue;
                curveLo.Color = Colors.Blue;
                labelTop.Text = Resources.String_ABRIS + " " + Resources.Str_Left;
            }

            // Places the heading 90 pixels left of the layout's centre. For example, a width of
            // 600 gives x = 210.
            labelTop.Location = new Point(layoutPanel.Width / 2 - 90, 0);

            if (session == null)
                return;

            ProtocolSettings settings = session.GetProtocolSettings();
            abrisProgressControl1.InitControl(settings.Stimulitype, settings.NBFrequency1, settings.NBFrequency2, settings.enablePassRefer);

            // With no data for this side, the texts and tags are blanked, the chart is rebuilt
            // empty and the progress control is cleared. Panel colours are left as they were.
            if (!session.HasData(side))
            {
                labelLo.Text = "";
                panelLo.Tag = "";

                labelHi.Text = "";
                panelHi.Tag = "";

                InitializeCharts();
                abrisProgressControl1.Clear();
                return;
            }

            // Single-result stimuli: panelHi leaves the layout and panelLo spans both columns.
            // panelLo then shows the Hi_or_both result and the last Y of the Hi data list.
            if (stimulitype != StimuliType.HILOCHIRP && stimulitype != StimuliType.NBCHIRP)
            {
                layoutPanel.Controls.Remove(panelHi);
                panelLo.Margin = new Padding(40, 2, 30, 2);
                layoutPanel.SetColumnSpan(panelLo, 2);
                labelLo.Anchor = AnchorStyles.Top;
                if (side == EarSide.Right)
                {
                    labelLo.Text = GetResultStr(session.RightResult.Hi_or_both);
                    if (session.RightResult.Hi_or_both == TestResult.PASS)
                        panelLo.BackColor = colorPass;

                    // The last point of the list is read, so this relies on the list holding at
                    // least one point once HasData is true.
                    abrisProgressControl1.SetABRISValue(session.DataRightHi[session.DataRightHi.Count - 1].Y, false, session.RightResult);
                    abrisProgressControl1.UpdatePass(session.RightResult);
                }
                else // side == EarSide.Left
                {
                    labelLo.Text = GetResultStr(session.LeftResult.Hi_or_both);
                    if (session.LeftResult.Hi_or_both == TestResult.PASS)
                        panelLo.BackColor = colorPass;

                    abrisProgressControl1.SetABRISValue(session.DataLeftHi[session.DataLeftHi.Count - 1].Y, false, session.LeftResult);
                    abrisProgressControl1.UpdatePass(session.LeftResult);
                }
            }
            else // CE_Chirp || CE_NB
            {
                labelLo.Anchor = AnchorStyles.Top;
                // Frequencies are divided by 1000 for the kHz caption and formatted with the
                // invariant culture. For example, 4000 gives "4 kHz" and 1500 gives "1.5 kHz".
                double hi_or_both_label = 0.001 * settings.NBFrequency2;
                string hi_or_both_text = hi_or_both_label.ToString(CultureInfo.InvariantCulture) + " " + Resources.String_kHz;
                string lo_text = (0.001 * settings.NBFrequency1).ToString(CultureInfo.InvariantCulture) + " " + Resources.String_kHz;
                // HILOCHIRP captions use the High/Low words instead of frequencies.
                if (stimulitype == StimuliType.HILOCHIRP)
                {
                    hi_or_both_text = Resources.Str_High;
                    lo_text = Resources.Str_Low;
                }

                if (side == EarSide.Right)
                {
                    labelHi.Text = hi_or_both_text + " " + GetResultStr(session.RightResult.Hi_or_both);
                    labelLo.Text = lo_text + " " + GetResultStr(session.RightResult.Lo);

                    // The pass colour is used only when both results pass. If just one passes, its
                    // panel gets the conditional-pass colour, and a failing panel keeps the refer
                    // colour.
                    if (session.RightResult.Hi_or_both == TestResult.PASS && session.RightResult.Lo == TestResult.PASS)
                    {
                        panelHi.BackColor = colorPass;
                        panelLo.BackColor = colorPass;
                    }
                    else
                    {
                        if (session.RightResult.Hi_or_both == TestResult.PASS)
                            panelHi.BackColor = conditionalPass;
                        if (session.RightResult.Lo == TestResult.PASS)
                            panelLo.BackColor = conditionalPass;
                    }
                    // Both final values are passed: the Hi value with false and the Lo value with
                    // true.
                    abrisProgressControl1.SetABRISValue(session.DataRightHi[session.DataRightHi.Count - 1].Y, false, session.RightResult);
                    abrisProgressControl1.SetABRISValue(session.DataRightLo[session.DataRightLo.Count - 1].Y, true, session.RightResult);
                    abrisProgressControl1.UpdatePass(session.RightResult);
                }
                else // side == EarSide.Left
                {
                    labelHi.Text = hi_or_both_text + " " + GetResultStr(session.LeftResult.Hi_or_both);
                    labelLo.Text = lo_text + " " + GetResultStr(session.LeftResult.Lo);

                    if (session.LeftResult.Hi_or_both == TestResult.PASS && session.LeftResult.Lo == TestResult.PASS)
                    {
                        panelHi.BackColor = colorPass;
                        panelLo.BackColor = colorPass;
                    }
                    else
                    {
                        if (session.LeftResult.Hi_or_both == TestResult.PASS)
                            panelHi.BackColor = conditionalPass;
                        if (session.LeftResult.Lo == TestResult.PASS)
                            panelLo.BackColor = conditionalPass;
                    }
                    abrisProgressControl1.SetABRISValue(session.DataLeftHi[session.DataLeftHi.Count - 1].Y, false, session.LeftResult);
                    abrisProgressControl1.SetABRISValue(session.DataLeftLo[session.DataLeftLo.Count - 1].Y, true, session.LeftResult);
                    abrisProgressControl1.UpdatePass(session.LeftResult);
                }
            }

            // Visibility follows abrisSession's settings. When LoadData is called from Earside,
            // that is the same session as the argument.
            if (!abrisSession.GetProtocolSettings().enablePassRefer)
            {
                labelHi.Visible = false;
                labelLo.Visible = false;
            }

            int w = panelLo.Width;
            w = panelLo.Width / 2;
            // Centres labelLo in panelLo. For example, a 300-pixel panel and a 100-pixel label
            // give x = 100.
            labelLo.Location = new Point(w - labelLo.Width / 2, labelLo.Location.Y);

            int residualNoise = session.GetResidualNoise(side);
            // The noise row is shown only for a positive limit. The value turns red when 0 < noise
            // <= limit: with a limit of 20, a noise of 15 is red, while 25 or 0 stays black.
            if (settings.residualNoiseLimit > 0)
            {
                layoutPanel.RowStyles[4].Height = 25;
                labelNoiseValue.Text = residualNoise.ToString(CultureInfo.InvariantCulture);
                labelNoiseCritValue.Text = settings.residualNoiseLimit.ToString(CultureInfo.InvariantCulture);

                labelNoiseValue.ForeColor = Color.Black;
                if (residualNoise > 0 && settings.residualNoiseLimit > 0 && residualNoise <= settings.residualNoiseLimit)
                {
                    labelNoiseValue.ForeColor = Colors.Red;
                }
            }
            else
            {
                layoutPanel.RowStyles[4].Height = 0;
            }

            string intensity = settings.intensity1.ToString();
            if (settings.Stimulitype == StimuliType.HILOCHIRP && settings.intensity1 != settings.intensity2)
            {
                intensity = intensity + "/" + settings.intensity2;
            }
            // The curves are bound to the session's own lists for the chosen side.
            if (side == EarSide.Right)
            {
                curveHi.DataList = session.DataRightHi;
                curveLo.DataList = session.DataRightLo;
            }
            else // side == EarSide.Left
            {
                curveHi.DataList = session.DataLeftHi;
                curveLo.DataList = session.DataLeftLo;
            }
            // Makes each drawn curve start at the origin (0, 0).
            curveHi.DataList.Insert(0, new XYPoint(0, 0));
            curveLo.DataList.Insert(0, new XYPoint(0, 0));
            chart.UpdateUi();
        }

        /// <summary>
        /// Maps a result to its caption. Any value other than PASS, REFER or INCOMPLETE yields an
        /// empty string.
        /// </summary>
        private string GetResultStr(TestResult res)
        {
            if (res == TestResult.PASS)
                return strPass;

            if (res == TestResult.REFER)
                return strRefer;

            if (res == TestResult.INCOMPLETE)
            {
                return strIncomplete;
            }
            return "";
        }

        #region Properties:

        /// <summary>
        /// Setting the side reloads the display at once from abrisSession.
        /// </summary>
        public EarSide Earside
        {
            get
            {
                return side;
            }
            set
            {
                side = value;
                LoadData(abrisSession);
            }
        }

        /// <summary>
        /// True shows the heading, result panels and chart rows, and collapses the progress row;
        /// false does the reverse. Rows 0 and 1 are absolute pixels, while rows 2 and 3 are
        /// percentages.
        /// </summary>
        public bool ShowGraphView
        {
            get
            {
                return showGraphView;
            }
            set
            {
                showGraphView = value;
                if (showGraphView)
                {
                    layoutPanel.RowStyles[0].Height = 30F;
                    layoutPanel.RowStyles[1].Height = 30F;
                    layoutPanel.RowStyles[2].Height = 50F;
                    layoutPanel.RowStyles[3].Height = 0F;
                }
                else
                {
                    layoutPanel.RowStyles[0].Height = 0F;
                    layoutPanel.RowStyles[1].Height = 0F;
                    layoutPanel.RowStyles[2].Height = 0F;
                    layoutPanel.RowStyles[3].Height = 50F;
                }
            }
        }

        /// <summary>
        /// PopulateSessions sets this to the Stimulitype of the last test it loads.
        /// </summary>
        public StimuliType StimuliType { get; set; }

        /// <summary>
        /// For every ABRIS-module session, each test's Data stream becomes a new Session, and the
        /// parent session's Settings stream supplies its protocol. Each test replaces abrisSession,
        /// so the last one wins. The chart is then rebuilt for that protocol, but nothing is
        /// redrawn until Earside is set.
        /// </summary>
        public void PopulateSessions(System.Collections.Generic.IEnumerable<ZenveNo.DatabaseInterface.ISession> Isessions)
        {
            #region Get the information from the session and populate fields accordingly

            if (Isessions != null)
            {
                foreach (var isession in Isessions)
                {
                    if (isession.Module == ZenveNo.DatabaseInterface.ModuleId.ABRIS)
                    {
                        var abrDataOutputXml = new System.Xml.XmlDocument();
                        // A null XmlResolver means no external DTDs or entities are fetched while
                        // parsing.
                        abrDataOutputXml.XmlResolver = null;

                        foreach (var itest in isession.Tests)
                        {
                            var sr = new System.IO.StreamReader(itest.Data);
                            // The position is rewound before ReadToEnd, so the whole stream is
                            // read even if an earlier reader moved it.
                            itest.Data.Position = 0;
                            string xmlText = sr.ReadToEnd();
                            abrDataOutputXml.LoadXml(xmlText);
                            Session s = new Session();
                            s.LoadFromXML(abrDataOutputXml.DocumentElement);

                            var protocolXml = new System.Xml.XmlDocument();
                            protocolXml.XmlResolver = null;
                            sr = new System.IO.StreamReader(isession.Settings);
                            isession.Settings.Position = 0;
                            xmlText = sr.ReadToEnd();
                            protocolXml.LoadXml(xmlText);
                            // The protocol is taken from the "Settings" child of the settings
                            // document's root.
                            System.Xml.XmlElement settingsElem = XmlHelper.SelectSingleNode(protocolXml.DocumentElement, "Settings");
                            s.LoadProtocol(settingsElem);

                            abrisSession = s;
                            StimuliType = s.GetProtocolSettings().Stimulitype;
                        }
                    }
                }
                InitializeCharts();
            }
            // Guarantees a session with default protocol settings, as the constructor does.
            if (abrisSession == null)
            {
                abrisSession = new Session();
                var protocolSettings = new ProtocolSettings();
                abrisSession.SetProtocolSettings(protocolSettings, EarSide.Both);
            }

            #endregion
            return;
        }
        /// <summary>
        /// Re-centres labelLo and sends new horizontal extents to the progress control. w2 is
        /// derived from the extents stored by the previous resize, before they are recomputed here.
        /// </summary>
        private void ABRISDisplayControl_Resize(object sender, EventArgs e)
        {
            int w2 = (graphStop - graphStart) / 2 - labelWidth;
            if (abrisProgressControl1 == null)
                return;
            int w = panelLo.Width;
            // The label is positioned around w. That is the full panel width for single-result
            // stimuli and half of it for HILOCHIRP or NBCHIRP.
            if (stimulitype == StimuliType.HILOCHIRP || stimulitype == StimuliType.NBCHIRP)
            {
                w = panelLo.Width / 2;
            }
            labelLo.Location = new Point(w - labelLo.Width / 2, labelLo.Location.Y);
            abrisProgressControl1.Refresh();
            // Bounds are in the parent's coordinates. Left 10 and width 400 give start 15, stop
            // 415 and a labelWidth of 195, so the next resize yields w2 = 200 - 195 = 5.
            Rectangle r = new Rectangle(Location, Size);
            graphStart = r.Left;
            graphStart += 5;
            graphStop = r.Right;
            graphStop += 5;
            labelWidth = (graphStop - graphStart) / 2 - 5;
            abrisProgressControl1.SetxMinxMax(graphStart, graphStop, w2);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Releases the designer's component container before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ABRISResultControl));
            this.layoutPanel = new TableLayoutPanel();
            this.tableLayoutPanelNoise = new TableLayoutPanel();
            this.labelNoise = new Label();
            this.labelNoiseValue = new Label();
            this.labelNoiseCrit = new Label();
            this.labelNoiseCritValue = new Label();
            this.panel1 = new Panel();
            this.labelTop = new Label();
            this.chart = new Chart();
            this.panelLo = new Panel();
            this.labelLo = new Label();
            this.panelHi = new Panel();
            this.labelHi = new Label();
            this.abrisProgressControl1 = new ABRISProgressControl();
            this.layoutPanel.SuspendLayout();
            this.tableLayoutPanelNoise.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelLo.SuspendLayout();
            this.panelHi.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutPanel
            // 
            this.layoutPanel.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this.layoutPanel, "layoutPanel");
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.Controls.Add(this.tableLayoutPanelNoise, 0, 4);
            this.layoutPanel.Controls.Add(this.panel1, 0, 0);
            this.layoutPanel.Controls.Add(this.chart, 0, 2);
            this.layoutPanel.Controls.Add(this.panelLo, 0, 1);
            this.layoutPanel.Controls.Add(this.panelHi, 1, 1);
            this.layoutPanel.Controls.Add(this.abrisProgressControl1, 0, 3);
            this.layoutPanel.Name = "layoutPanel";
            // 
            // tableLayoutPanelNoise
            // 
            resources.ApplyResources(this.tableLayoutPanelNoise, "tableLayoutPanelNoise");
            this.layoutPanel.SetColumnSpan(this.tableLayoutPanelNoise, 2);
            this.tableLayoutPanelNoise.Controls.Add(this.labelNoise, 0, 0);
            this.tableLayoutPanelNoise.Controls.Add(this.labelNoiseValue, 1, 0);
            this.tableLayoutPanelNoise.Controls.Add(this.labelNoiseCrit, 2, 0);
            this.tableLayoutPanelNoise.Controls.Add(this.labelNoiseCritValue, 3, 0);
            this.tableLayoutPanelNoise.Name = "tableLayoutPanelNoise";
            // 
            // labelNoise
            // 
            this.labelNoise.AutoEllipsis = true;
            this.labelNoise.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.labelNoise, "labelNoise");
            this.labelNoise.ForeColor = System.Drawing.Color.Black;
            this.labelNoise.Name = "labelNoise";
            this.labelNoise.PaintType = Label.PaintTypes.Gradient;
            this.labelNoise.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNoise.RoundCorners = Corners.TopLeft;
            this.labelNoise.Trim = false;
            // 
            // labelNoiseValue
            // 
            this.labelNoiseValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.labelNoiseValue, "labelNoiseValue");
            this.labelNoiseValue.ForeColor = System.Drawing.Color.Black;
            this.labelNoiseValue.Name = "labelNoiseValue";
            this.labelNoiseValue.PaintType = Label.PaintTypes.Gradient;
            this.labelNoiseValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNoiseValue.Trim = false;
            // 
            // labelNoiseCrit
            // 
            this.labelNoiseCrit.AutoEllipsis = true;
            this.labelNoiseCrit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.labelNoiseCrit, "labelNoiseCrit");
            this.labelNoiseCrit.ForeColor = System.Drawing.Color.Black;
            this.labelNoiseCrit.Name = "labelNoiseCrit";
            this.labelNoiseCrit.PaintType = Label.PaintTypes.Gradient_topright;
            this.labelNoiseCrit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNoiseCrit.Trim = false;
            // 
            // labelNoiseCritValue
            // 
            this.labelNoiseCritValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.labelNoiseCritValue, "labelNoiseCritValue");
            this.labelNoiseCritValue.ForeColor = System.Drawing.Color.Black;
            this.labelNoiseCritValue.Name = "labelNoiseCritValue";
            this.labelNoiseCritValue.PaintType = Label.PaintTypes.Gradient;
            this.labelNoiseCritValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNoiseCritValue.RoundCorners = Corners.TopRight;
            this.labelNoiseCritValue.Trim = false;
            // 
            // panel1
            // 
            this.layoutPanel.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.labelTop);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelTop
            // 
            resources.ApplyResources(this.labelTop, "labelTop");
            this.labelTop.ForeColor = System.Drawing.Color.Black;
            this.labelTop.Name = "labelTop";
            this.labelTop.PaintType = Label.PaintTypes.Gradient;
            this.labelTop.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTop.Trim = false;
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.Color.White;
            this.layoutPanel.SetColumnSpan(this.chart, 2);
            this.chart.CurvesInFront = false;
            this.chart.CustomMargin = new Padding(-1);
            resources.ApplyResources(this.chart, "chart");
            this.chart.Earside = EarSide.Right;
            this.chart.ForceGdiDrawing = false;
            this.chart.LockMarkerToMouse = null;
            this.chart.Name = "chart";
            this.chart.ShowCoordinateSystems = true;
            this.chart.ShowGridLines = true;
            this.chart.TitleText = "";
            this.chart.TitleTextColor = System.Drawing.Color.Black;
            this.chart.TitleTextFont = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            // 
            // panelLo
            // 
            this.panelLo.Controls.Add(this.labelLo);
            resources.ApplyResources(this.panelLo, "panelLo");
            this.panelLo.Name = "panelLo";
            this.panelLo.Tag = "Status";
            // 
            // labelLo
            // 
            resources.ApplyResources(this.labelLo, "labelLo");
            this.labelLo.ForeColor = System.Drawing.Color.Black;
            this.labelLo.Name = "labelLo";
            this.labelLo.PaintType = Label.PaintTypes.Gradient_topright;
            this.labelLo.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelLo.Tag = "";
            this.labelLo.Trim = false;
            // 
            // panelHi
            // 
            this.panelHi.Controls.Add(this.labelHi);
            resources.ApplyResources(this.panelHi, "panelHi");
            this.panelHi.Name = "panelHi";
            this.panelHi.RoundCorners = Corners.TopLeft | Corners.TopRight | Corners.BottomLeft | Corners.BottomRight;
            this.panelHi.Tag = "Status";
            // 
            // labelHi
            // 
            resources.ApplyResources(this.labelHi, "labelHi");
            this.labelHi.ForeColor = System.Drawing.Color.Black;
            this.labelHi.Name = "labelHi";
            this.labelHi.PaintType = Label.PaintTypes.Gradient_topright;
            this.labelHi.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelHi.Tag = "";
            this.labelHi.Trim = false;
            // 
            // abrisProgressControl1
            // 
            this.abrisProgressControl1.BackColor = System.Drawing.Color.Transparent;
            this.layoutPanel.SetColumnSpan(this.abrisProgressControl1, 2);
            resources.ApplyResources(this.abrisProgressControl1, "abrisProgressControl1");
            this.abrisProgressControl1.IsPrint = false;
            this.abrisProgressControl1.Name = "abrisProgressControl1";
            this.abrisProgressControl1.side = EarSide.Right;
            // 
            // ABRISResultControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutPanel);
            this.Name = "ABRISResultControl";
            this.Resize += new EventHandler(this.ABRISDisplayControl_Resize);
            this.layoutPanel.ResumeLayout(false);
            this.tableLayoutPanelNoise.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelLo.ResumeLayout(false);
            this.panelLo.PerformLayout();
            this.panelHi.ResumeLayout(false);
            this.panelHi.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Designer container released by Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel layoutPanel;
        private Label labelTop;
        private Chart chart;
        /// <summary>
        /// Column 1 of row 1. LoadData removes it from the layout for single-result stimuli.
        /// </summary>
        private Panel panelHi;
        private Label labelHi;
        /// <summary>
        /// Row 3 of the layout. ShowGraphView shows it only when the graph rows are hidden.
        /// </summary>
        private ABRISProgressControl abrisProgressControl1;
        /// <summary>
        /// Row 4 of the layout, spanning both columns. It holds the noise caption, value, limit
        /// caption and limit value.
        /// </summary>
        private TableLayoutPanel tableLayoutPanelNoise;
        private Label labelNoise;
        private Label labelNoiseValue;
        private Label labelNoiseCrit;
        private Label labelNoiseCritValue;
        private Panel panel1;
        /// <summary>
        /// Column 0 of row 1. It shows the Lo result, or the only result when panelHi is removed.
        /// </summary>
        private Panel panelLo;
        private Label labelLo;
        #endregion
    }
}
