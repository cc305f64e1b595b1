/*
 * Hosts a chart with two line curves and one filled band that share one coordinate system. A setup
 * strategy configures the chart. The strategy comes from GraphSetupFactory through the GraphSetup
 * property, or is passed to SetupGraph, and it works on the chart and curves through the internal
 * accessors. Callers add points with AddPointToCurve1/2, SetLimits or the fixed-array setters. The
 * per-point and per-index setters do not notify the curves, so callers must then call
 * NotifyDataChanged. Scrolling and max/min lines are handed to the strategy, so a strategy must be
 * set first.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.IaGraph;
using System;
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.UI.CalibrationUi
{
    [ToolboxItem(false)]
    public class Graph : UserControl
    {
        private readonly LineCurve   curve;
        private readonly LineCurve   curve2;
        private readonly FilledCurve limitAreaCurve;

        private readonly List<XYPoint> curvePoints1 = new List<XYPoint>();
        private readonly List<XYPoint> curvePoints2 = new List<XYPoint>();

        private readonly List<XYPoint> limitPoints1 = new List<XYPoint>();
        private readonly List<XYPoint> limitPoints2 = new List<XYPoint>();

        /// <summary>
        /// Null until SetupGraph or the GraphSetup setter assigns one; while null, the getter
        /// reports GraphSetupType.Other.
        /// </summary>
        private IGraphSetup setupStrategy;

        /// <summary>
        /// Backing array for the fixed-size mode set up by ClearFixedData; it starts empty.
        /// </summary>
        private XYPoint[] fixedPoints = new XYPoint[0];

        private IContainer components;
        private Panel panel1;
        private Chart chart;

        public Graph()
        {
            // Must run first, because it creates chart, which the curve setup below needs.
            InitializeComponent();

            curve = chart.NewCurve<LineCurve>();
            // Only curve gets a new coordinate system; curve2 and limitAreaCurve reuse it, so
            // changing its axes moves all three.
            curve.CoordinateSystem = chart.NewCoordinateSystem();
            curve.DataList = curvePoints1;

            curve2 = chart.NewCurve<LineCurve>();
            curve2.CoordinateSystem = curve.CoordinateSystem;
            curve2.DataList = curvePoints2;

            limitAreaCurve = chart.NewCurve<FilledCurve>();
            limitAreaCurve.CoordinateSystem = curve.CoordinateSystem;
            // As SetLimits fills them, DataList holds each limit's min and DataList2 its max.
            limitAreaCurve.DataList = limitPoints1;
            limitAreaCurve.DataList2 = limitPoints2;
        }

        internal void SetupGraph(IGraphSetup setupStrategy)
        {
            this.setupStrategy = setupStrategy;
            setupStrategy.SetupGraph(this);
        }

        [EditorBrowsable]
        [Browsable(true)]
        public GraphSetupType GraphSetup
        {
            get
            {
                return setupStrategy == null?
                    GraphSetupType.Other :
                    setupStrategy.SetupType;
            }
            set
            {
                // An unrecognized type gives null, so the current strategy is kept, but the
                // control is still invalidated.
                IGraphSetup setup = GraphSetupFactory.GetSetupStrategy(value);
                if(setup != null)
                {
                    setupStrategy = setup;
                    setupStrategy.SetupGraph(this);
                }
                Invalidate();
            }
        }

        internal Chart Chart { get { return chart; } }
        internal LineCurve LineCurve { get { return curve; } }
        internal LineCurve LineCurve2 { get { return curve2; } }
        internal FilledCurve LimitAreaCurve { get { return limitAreaCurve; } }

        /// <summary>
        /// Leaves curve bound to its current list; after ClearFixedData that is fixedPoints, which
        /// this does not reset.
        /// </summary>
        internal void ClearData()
        {
            curvePoints1.Clear();
            curve.DataChanged();

            curvePoints2.Clear();
            curve2.DataChanged();

            limitPoints1.Clear();
            limitPoints2.Clear();
            limitAreaCurve.DataChanged();
        }

        /// <summary>
        /// Triggers no redraw. With clearIfFirst, a point whose x equals the first stored x starts
        /// a new pass: after x = 100, 200, 300, adding x = 100 clears the list and leaves only
        /// (100, y).
        /// </summary>
        internal void AddPointToCurve1(double x, double y, bool clearIfFirst)
        {
            lock (curvePoints1)
            {
                if(clearIfFirst && curvePoints1.Count > 0 && curvePoints1[0].X == x)
                    curvePoints1.Clear();

                curvePoints1.Add(new XYPoint(x, y));
            }
        }

        internal void AddPointToCurve2(double x, double y, bool clearIfFirst)
        {
            lock(curvePoints2)
            {
                if(clearIfFirst && curvePoints2.Count > 0 && curvePoints2[0].X == x)
                    curvePoints2.Clear();

                curvePoints2.Add(new XYPoint(x, y));
            }
        }

        /// <summary>
        /// Each entry is {x, min, max}, so {1000, -3, 3} yields (1000, -3) and (1000, 3). An entry
        /// of another length throws after the lists were already cleared and partly refilled, and
        /// DataChanged is then skipped.
        /// </summary>
        internal void SetLimits(double[][] limits)
        {
            limitPoints1.Clear();
            limitPoints2.Clear();

            foreach(double[] limit in limits)
            {
                if(limit.Length != 3)
                    throw new ArgumentException("Threee values must be specified: x, min, and max.");

                limitPoints1.Add(new XYPoint(limit[0], limit[1]));
                limitPoints2.Add(new XYPoint(limit[0], limit[2]));
            }

            limitAreaCurve.DataChanged();
        }

        /// <summary>
        /// Shifts both ends by offset and keeps the span: Min 0, Max 10 and offset 2 give 2 to 12.
        /// Because the coordinate system is shared, every curve moves.
        /// </summary>
        internal void ScrollXAxis(double offset)
        {
            curve.CoordinateSystem.XAxis.Min += offset;
            curve.CoordinateSystem.XAxis.Max += offset;
            // setupStrategy is used without a null check, so one must already be set.
            setupStrategy.SetupAfterScroll();
        }

        internal void ScrollYAxis(double offset)
        {
            curve.CoordinateSystem.YAxis.Min += offset;
            curve.CoordinateSystem.YAxis.Max += offset;
            setupStrategy.SetupAfterScroll();
        }

        internal void ShowMaxMinLine(double max, double min, Color color)
        {
            setupStrategy.ShowMaxMinLine(max, min, color);
        }

        internal void NotifyDataChanged()
        {
            curve.DataChanged();
            curve2.DataChanged();
            limitAreaCurve.DataChanged();
        }

        /// <summary>
        /// Switches curve from curvePoints1 to fixedPoints, so later AddPointToCurve1 calls fill a
        /// list it no longer draws. If the size matches, the existing array and its values are
        /// kept; otherwise a new one is allocated.
        /// </summary>
        internal void ClearFixedData(int size)
        {
            if(fixedPoints.Length != size)
                fixedPoints = new XYPoint[size];
            curve.DataList = fixedPoints;

            curve.DataChanged();
        }

        /// <summary>
        /// index must lie within the size given to ClearFixedData; call NotifyDataChanged after
        /// updating points.
        /// </summary>
        internal void SetXPoint(int index, double x)
        {
            fixedPoints[index].X = x;
        }

        internal void SetYPoint(int index, double y)
        {
            fixedPoints[index].Y = y;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panel1 = new Panel();
            chart = new Chart();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = Color.White;
            panel1.Controls.Add(chart);
            panel1.Dock = DockStyle.Fill;
            panel1.DropShadow = true;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Padding = new Padding(3);
            panel1.RoundCorners = Corners.TopLeft | Corners.TopRight | Corners.BottomLeft | Corners.BottomRight;
            panel1.Size = new Size(441, 268);
            panel1.TabIndex = 7;
            // 
            // chart
            // 
            chart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            chart.BackColor = Color.White;
            chart.CurvesInFront = false;
            chart.Location = new Point(6, 6);
            chart.LockMarkerToMouse = null;
            chart.Name = "chart";
            chart.ShowCoordinateSystems = true;
            chart.Size = new Size(429, 256);
            chart.TabIndex = 5;
            chart.TitleText = "";
            chart.TitleTextColor = Color.Black;
            // 
            // Graph
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(panel1);
            Name = "Graph";
            Size = new Size(441, 268);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
