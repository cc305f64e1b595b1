/*
 * Draws a live reflex test plot in a Windows Forms user control. InitGraph builds a chart with
 * reflex, stimulus, zero-line and latency-marker curves that all share the reflex curve's X and Y
 * axes, plus a filled background band on the same coordinate system. Callers set the display
 * properties, then call ChangeGraphDisplayMode, which sets axis ranges, labels, grid, zero line
 * and band from them. Samples arrive one at a time through SendMessageToControls or
 * SendMessageToLatencyControls and are appended on the UI thread, with the reflex value negated in
 * the negative display. InitGraph must run before the other methods, because every curve field is
 * null until it does.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using System.Drawing;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ImpUIControls.Properties;
using Resources = ImpUIControls.Properties.Resources;

namespace ImpUIControls
{
    public class GeneralReflexGraph : UserControl
    {
        
        #region Members
        /// <summary>
        /// Filled band that spans the whole plot area. ChangeGraphDisplayMode rebuilds its edges
        /// and OnChangeSelectedEar sets its fill colour.
        /// </summary>
        FilledCurve backgroundCurve;

        /// <summary>
        /// Designer container, disposed in Dispose before the chart is torn down.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Created in InitGraph rather than InitializeComponent, so it is null until InitGraph runs
        /// and is replaced each time InitGraph runs again.
        /// </summary>
        private Chart chart1;
        private LineCurve reflexCurve;
        private LineCurve stimulusCurve;
        private LineCurve zeroCurve;
        /// <summary>
        /// Vertical marker line placed by SetLineCurve on the shared reflex axes.
        /// </summary>
        private LineCurve LatencyCurve;
        private ZenveNo.UI.ToolTip toolTip1;

        /// <summary>
        /// When false, reflex Y values are plotted negated and the Y axis gets mirrored labels, so
        /// the values still read as positive magnitudes.
        /// </summary>
        bool displayPositive = true;
        /// <summary>
        /// False selects the millisecond axis of a plain reflex test; true selects the seconds axis
        /// of a decay test.
        /// </summary>
        bool isDecay = true;
        /// <summary>
        /// Decay length in seconds. The values 10, 15, 20 and 25 each pick their own X layout, and
        /// any other value uses the 30-second layout.
        /// </summary>
        int decayTestDuration = 30;
        /// <summary>
        /// True picks the smaller Y range, 0.15 instead of 0.25, in both display directions.
        /// </summary>
        bool displayAs_0_15;
        /// <summary>
        /// Text shown when the mouse hovers over the chart.
        /// </summary>
        string graphToolTip;
        #endregion

        #region delegates

        /// <summary>
        /// Signatures used to re-post public calls onto the UI thread through BeginInvoke or
        /// Invoke.
        /// </summary>
        public delegate void ShowLabelsDelegate(bool show);
        public delegate void ShowLineDelegate(double lineAtValue);
        private delegate void NewDataDelegateDataInfo(ReflexTestDataInfo rtdi);
        private delegate void SetGraphTitleDelegate(string text);
        #endregion

        #region Public methods

        /// <summary>
        /// Only sets painting styles; InitGraph builds the chart later.
        /// </summary>
        public GeneralReflexGraph()
        {
            InitializeComponent();

            // Double buffering with all painting done in WM_PAINT reduces flicker while points are
            // appended, and SupportsTransparentBackColor permits the transparent BackColor used by
            // this control.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);           

        }

        private void GeneralReflexGraph_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Releases any previous chart through DisposeAllUIElements and builds a new one, so
        /// calling it again resets the graph. Order matters: reflexCurve, zeroCurve and
        /// backgroundCurve must exist before ChangeGraphDisplayMode, which reads all three.
        /// stimulusCurve is created afterwards because the layout never touches it.
        /// </summary>
        public void InitGraph()
        {
            DisposeAllUIElements();
            chart1 = new Chart();

            chart1.BackColor = Color.White;
            chart1.Margin = new Padding(0);
            chart1.Dock = DockStyle.Fill;
            chart1.Name = "chart1";
            chart1.ShowCoordinateSystems = true;
            chart1.MouseHover += chart1_MouseHover;
            chart1.TabIndex = 1;
            chart1.TitleText = "";
            Controls.Add(chart1);
            reflexCurve = chart1.NewCurve<LineCurve>();

			// The reflex curve owns the coordinate system whose axes the other curves reuse. Its Y
			// values are in ml units with a factor of 1.
			reflexCurve.CoordinateSystem = chart1.NewCoordinateSystem();
			reflexCurve.CoordinateSystem.YAxis.SetUnits(Resources.StringMl, 1.0);
			zeroCurve = chart1.NewCurve<LineCurve>();
            zeroCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            // Each of the zero, latency and stimulus curves gets a fresh coordinate system whose
            // axes are then replaced by the reflex axes. All curves are therefore scaled exactly
            // like the reflex data.
            zeroCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            zeroCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            zeroCurve.Color = Color.Gray;
            zeroCurve.LineStyle = (LineStyle)252645135;
            zeroCurve.LineWidth = 1;

            LatencyCurve = chart1.NewCurve<LineCurve>();
            LatencyCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            LatencyCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            LatencyCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            LatencyCurve.Color = Color.Gray;
            LatencyCurve.LineStyle = (LineStyle)252645135;
            LatencyCurve.LineWidth = 2;

            // The band uses the reflex coordinate system itself, not just its axes. Color stays
            // transparent, and the visible fill comes from Color2, set per ear.
            backgroundCurve = chart1.NewCurve<FilledCurve>();
            backgroundCurve.Color = Color.Transparent;
            backgroundCurve.CoordinateSystem = reflexCurve.CoordinateSystem;

            // Applies the current property values to the axes before the first sample arrives.
            ChangeGraphDisplayMode();

            // The default trace is red, the same colour OnChangeSelectedEar uses for any side
            // other than Right.
            reflexCurve.CoordinateSystem.YAxis.AxisPlacement = Placement.Left;
            reflexCurve.CoordinateSystem.YAxis.LabelFormat = "0.00";
            reflexCurve.Color = Color.Red;

            stimulusCurve = chart1.NewCurve<LineCurve>();
            stimulusCurve.CoordinateSystem = chart1.NewCoordinateSystem();
            stimulusCurve.CoordinateSystem.XAxis = reflexCurve.CoordinateSystem.XAxis;
            stimulusCurve.CoordinateSystem.YAxis = reflexCurve.CoordinateSystem.YAxis;
            stimulusCurve.LineWidth = 2;
            stimulusCurve.Color = Color.Black;

            // Empty lists that NewReflexData and NewLatencyReflexData append to.
            List<XYPoint> reflexCurveDataList = new List<XYPoint>();
            List<XYPoint> stimulusCurveDataList = new List<XYPoint>();

            reflexCurve.DataList = reflexCurveDataList;
            stimulusCurve.DataList = stimulusCurveDataList;
            // ClearAll drops whatever NewCurve registered, and the curves are then added again
            // explicitly. The background goes in at position -1, the same position
            // ChangeGraphDisplayMode uses when it re-adds it.
            chart1.ClearAll();
            chart1.AddCurve(reflexCurve);
            chart1.AddCurve(stimulusCurve);
            chart1.AddCurve(zeroCurve);
            chart1.AddCurve(LatencyCurve);
            chart1.AddCurve(-1, backgroundCurve);
        }

        /// <summary>
        /// Sets the tooltip on the hovered control on every hover, so a GraphToolTip change shows
        /// up on the next hover.
        /// </summary>
        void chart1_MouseHover(object sender, EventArgs e)
        {
            toolTip1.SetToolTip((Control)sender, graphToolTip);
        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-posts itself with BeginInvoke and
        /// returns at once, so the title changes later.
        /// </summary>
        public void SetGraphTitle(string text)
        {
            if (InvokeRequired)
            {
                SetGraphTitleDelegate del = SetGraphTitle;
                BeginInvoke(del, text);
            }
            else
            {
                chart1.TitleText = text;
            }
        }

        /// <summary>
        /// Both entry points append one sample. The latency path differs only in that it blocks the
        /// caller until the UI thread has added the point.
        /// </summary>
        public void SendMessageToControls(ReflexTestDataInfo rtdi)
        {
            NewReflexData(rtdi);
        }

        public void SendMessageToLatencyControls(ReflexTestDataInfo rtdi)
        {
            NewLatencyReflexData(rtdi);
        }

        /// <summary>
        /// Appends one reflex point and one stimulus point, then redraws so the live trace grows
        /// with each sample. Only the reflex Y is negated in the negative display: ReflexYData 0.10
        /// plots at -0.10, where the mirrored label reads "0.10". Stimulus values are plotted as
        /// given in both modes.
        /// </summary>
        void NewReflexData(ReflexTestDataInfo rtd)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the call and returns, so samples sent from a worker thread
                // are added in the order they were posted.
                NewDataDelegateDataInfo del = NewReflexData;
                BeginInvoke(del, rtd);
            }
            else
            {
                if (!displayPositive)
                {
                    reflexCurve.DataList.Add(new XYPoint(rtd.ReflexXData, -1 * rtd.ReflexYData));

                    stimulusCurve.DataList.Add(new XYPoint(rtd.StimulusXData, rtd.StimulusYData));
                }
                else
                {
                    reflexCurve.DataList.Add(new XYPoint(rtd.ReflexXData, rtd.ReflexYData));

                    stimulusCurve.DataList.Add(new XYPoint(rtd.StimulusXData, rtd.StimulusYData));
                }

                chart1.UpdateUi();
            }
        }

        /// <summary>
        /// Point handling is the same as in NewReflexData.
        /// </summary>
        void NewLatencyReflexData(ReflexTestDataInfo rtd)
        {
            if (InvokeRequired)
            {
                NewDataDelegateDataInfo del = NewLatencyReflexData;
                // Invoke, unlike the BeginInvoke in NewReflexData, waits until the UI thread has
                // added the point before the caller continues.
                Invoke(del, rtd);
            }
            else
            {
                if (!displayPositive)
                {
                    reflexCurve.DataList.Add(new XYPoint(rtd.ReflexXData, -1 * rtd.ReflexYData));

                    stimulusCurve.DataList.Add(new XYPoint(rtd.StimulusXData, rtd.StimulusYData));
                }
                else
                {
                    reflexCurve.DataList.Add(new XYPoint(rtd.ReflexXData, rtd.ReflexYData));

                    stimulusCurve.DataList.Add(new XYPoint(rtd.StimulusXData, rtd.StimulusYData));
                }

                chart1.UpdateUi();
            }
        }


        /// <summary>
        /// Right ear gives a blue trace and band; any other side gives red. Does nothing before
        /// InitGraph and does not redraw, so call UpdateUi or InvalidateAll afterwards.
        /// </summary>
        public void OnChangeSelectedEar(EarSide side)
        {
            if (reflexCurve != null)
            {
                if (side == EarSide.Right)
                {
                    reflexCurve.Color = Color.Blue;
                    backgroundCurve.Color2 = ImpConstants.BlueGraphColor;
                }
                else
                {
                    reflexCurve.Color = Color.Red;
                    backgroundCurve.Color2 = ImpConstants.ReadGraphColor;
                }
            }
        }

        /// <summary>
        /// Empties the current lists, then points the curves at the caller's lists. It neither
        /// redraws nor marshals to the UI thread, so call it from the UI thread and follow it with
        /// UpdateUi.
        /// </summary>
        public void UpdateCurves(List<XYPoint> newReflexCurve, List<XYPoint> newRStimulusCurve, EarSide earSide)
        {
            reflexCurve.DataList.Clear();
            reflexCurve.DataList = newReflexCurve;

            stimulusCurve.DataList.Clear();
            stimulusCurve.DataList = newRStimulusCurve;
        }

        /// <summary>
        /// Empties the reflex, stimulus and latency marker lists but keeps the zero line and
        /// background band. It does not redraw.
        /// </summary>
        public void Clear()
        {
            reflexCurve.DataList.Clear();
            stimulusCurve.DataList.Clear();
            LatencyCurve.DataList.Clear();
        }

        public void UpdateUi()
        {
            chart1.UpdateUi();
        }

        #region Graphic

        /// <summary>
        /// Rebuilds axis ranges, labels and grid from displayPositive, displayAs_0_15, isDecay and
        /// decayTestDuration, then redraws the zero line and background band to match. Call it
        /// after changing any of those properties, since their setters only store values. It does
        /// not marshal, so run it on the UI thread.
        /// </summary>
        public void ChangeGraphDisplayMode()
        {
            // Labels and grid lines are cleared first so the AddCustomLabel and SetAutoGrid calls
            // below do not pile onto those of the previous mode.
            reflexCurve.CoordinateSystem.YAxis.ClearLabels();
            reflexCurve.CoordinateSystem.XAxis.ClearLabels();
            reflexCurve.CoordinateSystem.YAxis.ClearGridLines();
            reflexCurve.CoordinateSystem.XAxis.ClearGridLines();

            if (!displayPositive)
            {
                // Negative display: the axis runs from -0.15 up to 0.05, and each label shows the
                // negated value, so a stored -0.10 reads "0.10". The 0.20 span is four 0.05 steps,
                // matching the count 4 passed to SetAutoGrid.
                if (displayAs_0_15)
                {
                    reflexCurve.CoordinateSystem.YAxis.Min = -0.15;
                    reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.00, "0.00");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.10, "0.10");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.15, 0.05, 4);
                }
                else //displayAs_0_25
                {
                    // Same mirroring over -0.25..0.05. The 0.30 span is six 0.05 steps, matching
                    // the count 6.
                    reflexCurve.CoordinateSystem.YAxis.Min = -0.25;
                    reflexCurve.CoordinateSystem.YAxis.Max = 0.05;
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.00, "0.00");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.10, "0.10");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.20, "0.20");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.25, "0.25");
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.25, 0.05, 6);
                }
            }
            else
            {
                // Positive display: the axis runs from -0.05 upward, and the chart places its own
                // labels, 4 for the 0.20 span or 6 for the 0.30 span.
                if (displayAs_0_15)
                {
                    reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                    reflexCurve.CoordinateSystem.YAxis.Max = 0.15;
                    reflexCurve.CoordinateSystem.YAxis.AddLabels(4);
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.05, 0.15, 4);
                }
                else
                {
                    reflexCurve.CoordinateSystem.YAxis.Min = -0.05;
                    reflexCurve.CoordinateSystem.YAxis.Max = 0.25;
                    reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.05, 0.25, 6);
                }

            }

            // Right end of the zero line, set by each branch below. It can differ from the axis
            // maximum, for example 300 against 310 on the millisecond axis.
            int xMaxVal = 0;
            // Non-decay X values are milliseconds shown with factor 1 on a 0..310 axis, labelled
            // every 100.
            if (!isDecay)
            {
                reflexCurve.CoordinateSystem.XAxis.Min = 0;
                reflexCurve.CoordinateSystem.XAxis.Max = 310;
				reflexCurve.CoordinateSystem.XAxis.SetUnits(Resources.MS, 1);				
				reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(100, "100");
                reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(200, "200");
                reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(300, "300");
                reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(50, 300, 5);
                xMaxVal = 300;
            }
            else
            {
                // Decay X values stay in milliseconds, but the unit factor 0.001 and the labels
                // show seconds; the point at 10000 is labelled "10".
                reflexCurve.CoordinateSystem.XAxis.SetUnits(Resources.StringSecondShort, 0.001);
                
                // Each case runs the axis a little past the test length. For example, 10 seconds
                // gives a 0..12500 axis labelled every 2000 ms as 2 through 12.
                switch (decayTestDuration)
                {
                    case 10:
                        reflexCurve.CoordinateSystem.XAxis.Min = 0;
                        reflexCurve.CoordinateSystem.XAxis.Max = 12500;                        
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(4000, "4");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(6000, "6");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(12000, "12");
                        reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(2000, 12000, 5);
                        xMaxVal = 12000;
                        break;
                    case 15:
                        reflexCurve.CoordinateSystem.XAxis.Min = 0;
                        reflexCurve.CoordinateSystem.XAxis.Max = 17500;
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(5000, "5");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(15000, "15");
                        reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(5000, 15000, 4);
                        xMaxVal = 17000;
                        break;
                    case 20:
                        reflexCurve.CoordinateSystem.XAxis.Min = 0;
                        reflexCurve.CoordinateSystem.XAxis.Max = 22500;
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(5000, "5");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(15000, "15");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(20000, "20");
                        reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(5000, 20000, 3);
                        xMaxVal = 22000;
                        break;
                    case 25:
                        reflexCurve.CoordinateSystem.XAxis.Min = 0;
                        reflexCurve.CoordinateSystem.XAxis.Max = 27500;
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(5000, "5");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(15000, "15");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(20000, "20");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(25000, "25");
                        reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(5000, 25000, 4);
                        xMaxVal = 27000;
                        break;
                    // Reached for 30 and for any value that has no case of its own.
                    default: //30                       
                        reflexCurve.CoordinateSystem.XAxis.Min = 0;
                        reflexCurve.CoordinateSystem.XAxis.Max = 32000;                        
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(20000, "20");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(30000, "30");
                        reflexCurve.CoordinateSystem.XAxis.SetAutoGrid(5000, 30000, 5);
                        xMaxVal = 32000;
                        break;

                }            
                
            }

            // Horizontal gray line at y = 0 from x = 0 to xMaxVal, drawn on the shared axes.
            List<XYPoint> zeroData = new List<XYPoint>();
            zeroData.Add(new XYPoint(0, 0));
            zeroData.Add(new XYPoint(xMaxVal, 0));

            zeroCurve.DataList.Clear();
            zeroCurve.DataList = zeroData;

            //change the background curve
            backgroundCurve.DataList.Clear();
            // DataList holds the top edge at Y max and DataList2 the bottom edge at Y min, both
            // spanning X min to X max, so the filled band covers the full plot. For a positive
            // 30-second decay layout that is 0..32000 by -0.05..0.25.
            backgroundCurve.DataList2.Clear();
            backgroundCurve.DataList.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Min, reflexCurve.CoordinateSystem.YAxis.Max));
            backgroundCurve.DataList.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Max, reflexCurve.CoordinateSystem.YAxis.Max));

            backgroundCurve.DataList2.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Min, reflexCurve.CoordinateSystem.YAxis.Min));
            backgroundCurve.DataList2.Add(new XYPoint(reflexCurve.CoordinateSystem.XAxis.Max, reflexCurve.CoordinateSystem.YAxis.Min));
            // Removing before re-adding keeps the band registered once while placing it again at
            // position -1.
            chart1.RemoveCurve(backgroundCurve);
            chart1.AddCurve(-1, backgroundCurve);

        }

        
        /// <summary>
        /// Marshals through BeginInvoke. Hiding clears only the axis labels and leaves the grid;
        /// showing rebuilds the labels from the current mode. Both cases redraw.
        /// </summary>
        public void ShowLabels(bool show)
        {
            if (InvokeRequired)
            {
                ShowLabelsDelegate del = ShowLabels;
                BeginInvoke(del, show);
            }
            else
            {
                if (show)
                {
                    ShowDefualtLabels();
                }
                else
                {
                    reflexCurve.CoordinateSystem.XAxis.ClearLabels();
                    reflexCurve.CoordinateSystem.YAxis.ClearLabels();
                }

                chart1.UpdateUi();
            }
        }

        /// <summary>
        /// Restores the labels for the current mode without touching axis Min and Max. It therefore
        /// relies on ChangeGraphDisplayMode having set the ranges for the same property values.
        /// Only the Y grid is rebuilt here, not the X grid.
        /// </summary>
        public void ShowDefualtLabels()
        {
	       
            reflexCurve.CoordinateSystem.YAxis.ClearLabels();
            reflexCurve.CoordinateSystem.XAxis.ClearLabels();
            if (!displayPositive)
            {
                if (displayAs_0_15)
                {
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.00, "0.00");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.10, "0.10");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.15, 0.05, 4);
                }
                else //displayAs_0_25
                {
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.05, "-0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(0.00, "0.00");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.05, "0.05");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.10, "0.10");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.15, "0.15");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.20, "0.20");
                    reflexCurve.CoordinateSystem.YAxis.AddCustomLabel(-0.25, "0.25");
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.25, 0.05, 6);
                }
            }
            else
            {
                if (displayAs_0_15)
                {

                    reflexCurve.CoordinateSystem.YAxis.AddLabels(4);
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.05, 0.15, 4);
                }
                else
                {

                    reflexCurve.CoordinateSystem.YAxis.AddLabels(6);
                    reflexCurve.CoordinateSystem.YAxis.SetAutoGrid(-0.05, 0.25, 6);
                }

            }

            // Units and labels match ChangeGraphDisplayMode, but the ranges are not set.
            if (!isDecay)
            {
				reflexCurve.CoordinateSystem.XAxis.SetUnits(Resources.MS, 1);
				reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(100, "100");
                reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(200, "200");
                reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(300, "300");
            }
            else
            {                
                reflexCurve.CoordinateSystem.XAxis.SetUnits(Resources.StringSecondShort, 0.001);
                
                switch (decayTestDuration)
                {
                    case 10:                        
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(2000, "2");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(4000, "4");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(6000, "6");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(8000, "8");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(12000, "12");                        
                        break;
                    case 15:                        
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(5000, "5");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(15000, "15");
                        break;
                    case 20:                        
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(5000, "5");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(15000, "15");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(20000, "20");
                        break;
                    case 25:
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(5000, "5");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(15000, "15");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(20000, "20");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(25000, "25");
                        break;
                    default: //30                        
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(10000, "10");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(20000, "20");
                        reflexCurve.CoordinateSystem.XAxis.AddCustomLabel(30000, "30");
                        break;

                }

            }
        }

        /// <summary>
        /// Re-posts to the UI thread with BeginInvoke when needed, then moves the latency marker.
        /// </summary>
        public void ShowLine(double LineAtValue)
        {
            if (InvokeRequired)
            {
                ShowLineDelegate del = ShowLine;
                BeginInvoke(del, LineAtValue);
            }
            else
            {
                SetLineCurve(LineAtValue);
            }
        }

        /// <summary>
        /// Draws a vertical line at x = LineAtValue from the bottom to the top of the shared Y
        /// axis. For example, 150 with the positive 0.15 range gives (150, -0.05) to (150, 0.15).
        /// The Y range is read at call time, so call again after ChangeGraphDisplayMode. This
        /// method does not redraw.
        /// </summary>
        public void SetLineCurve(double LineAtValue)
        {
            List<XYPoint> Data = new List<XYPoint>();
            Data.Add(new XYPoint(LineAtValue, LatencyCurve.CoordinateSystem.YAxis.Min));
            Data.Add(new XYPoint(LineAtValue, LatencyCurve.CoordinateSystem.YAxis.Max));

            LatencyCurve.DataList.Clear();
            LatencyCurve.DataList = Data;
        }

        /// <summary>
        /// Forwards to the chart. Along with UpdateUi, this is how callers redraw after methods
        /// that do not redraw themselves.
        /// </summary>
        public void InvalidateAll()
        {
            chart1.InvalidateAll();
        }
        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Designer components are disposed first, then the base control, then the chart and curves
        /// released by DisposeAllUIElements.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing  && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
            if (disposing)
                DisposeAllUIElements();
        }

        /// <summary>
        /// Disposes each curve and nulls its field, so a second call skips it, whether that call
        /// comes from Dispose after InitGraph or from a later InitGraph. The chart is unhooked from
        /// the hover handler and removed from Controls before it is disposed. Any exception during
        /// that teardown is ignored, and chart1 then keeps whatever value it had when the exception
        /// occurred.
        /// </summary>
        private void DisposeAllUIElements()
        {
            if (reflexCurve != null)
            {
                reflexCurve.Dispose();
                reflexCurve = null;
            }
            if (stimulusCurve != null)
            {
                stimulusCurve.Dispose();
                stimulusCurve = null;
            }

            if (zeroCurve != null)
            {
                zeroCurve.Dispose();
                zeroCurve = null;
            }
            if (LatencyCurve != null)
            {
                LatencyCurve.Dispose();
                LatencyCurve = null;
            }
            if (chart1 != null)
            {
                try
                {
                    chart1.MouseHover -= chart1_MouseHover;
                    Controls.Remove(chart1);
                    chart1.Dispose();
                    chart1 = null;
                }
                catch { }
            }
        }

        /// <summary>
        /// Sets up the owner-drawn tooltip and the control's appearance, and hooks the Load event.
        /// The chart is not created here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GeneralReflexGraph));
            this.toolTip1 = new ZenveNo.UI.ToolTip();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // GeneralReflexGraph
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            resources.ApplyResources(this, "$this");
            this.Name = "GeneralReflexGraph";
            this.Load += new EventHandler(this.GeneralReflexGraph_Load);
            this.ResumeLayout(false);
        }

        #endregion

        #region properties

        /// <summary>
        /// The setter only stores the flag; call ChangeGraphDisplayMode to apply it.
        /// </summary>
        public bool IsDecay
        {
            get { return this.isDecay; }
            set { this.isDecay = value; }
        }

        /// <summary>
        /// Write-only. The value is used by the next ChangeGraphDisplayMode or ShowDefualtLabels
        /// call.
        /// </summary>
        public int DecayTestDuration
        {
            set { this.decayTestDuration = value; }
        }

        /// <summary>
        /// Affects both the Y layout and how later samples are signed. Points already plotted keep
        /// their sign.
        /// </summary>
        public bool DisplayPositive
        {
            get { return displayPositive; }
            set { this.displayPositive = value; }
        }

        /// <summary>
        /// True selects the 0.15 range and false the 0.25 range; ChangeGraphDisplayMode applies it.
        /// </summary>
        public bool DisplayAs_0_15
        {
            get { return displayAs_0_15; }
            set { this.displayAs_0_15 = value; }
        }

        /// <summary>
        /// Read on each hover, so a new value needs no other call.
        /// </summary>
        public string GraphToolTip
        {
            get { return this.graphToolTip; }
            set { this.graphToolTip = value; }
        }

        #endregion
    }
}
