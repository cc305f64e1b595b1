/*
 * Extends the base Chart with an input-level vertical scroll bar, a label showing its value, and
 * up/down buttons that shift the Y axes of the chart by one scale step. The level is kept as a
 * plain integer, but the bar shows it inverted (bar Value = Maximum + Minimum - level). The
 * property setter and the ValueChanged handler apply this mapping in opposite directions and share
 * a flag, so a change made in code is not reported as a user change. DoUpdateUi re-anchors the
 * bar, label and buttons to the screen rectangle of one coordinate system after each base update.
 * The buttons call OffsetYAxis, which checks every eligible Y axis against its limits first, then
 * moves them all, rebuilds grid lines and labels, and raises YAxisChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITCommon.Properties;

namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// Class to implement a custom Chart
    /// </summary>
    public class HITChart : Chart
    {
        // === EVENTS ===============

        /// <summary>
        /// event raised inputlevel scroll bar value has changed
        /// </summary>
        internal event InputLevelScrollBarValueChangedDelegate InputLevelScrollBarValueChangedEvent;

        /// <summary>
        /// event raised when the y-axis has been moved up or down
        /// </summary>
        internal event YAxisChangedDelegate YAxisChangedEvent;

        // === ENTITIES ===============

        // --- Class variables ---
        /// <summary>
        /// to enable/disable graph
        /// </summary>
        private bool graphEnabled = true;
        /// <summary>
        /// to reverse coordinated
        /// </summary>
        private bool reversedCoord;
        /// <summary>
        /// to signal whether to show extra gridlines or not
        /// </summary>
        private bool showExtraGridLines;
        /// <summary>
        /// To indicate that output signal type
        /// General or Tofd
        /// </summary>
        private SignalOutputTypes signalType;
        /// <summary>
        /// value in the input level scroll bar
        /// </summary>
        private int inputlevelValue = 70;
        /// <summary>
        /// Represents the locked axis of the test
        /// </summary>
        Axis lockedAxis;
        /// <summary>
        /// Indicates whether an event needs to be send after losing focus the new value for the scroll bar
        /// </summary>
        private bool sendValueChangedEvent;
        /// <summary>
        /// Unit of the inputlevel scroll bar
        /// </summary>
        private string levelExtension = Resource.textDB;

        // --- Constructors ---

        public HITChart()
        {
            // required for windows form designer support
            this.InitializeComponent();

            // The designer leaves both button images null; they are assigned here from the shared
            // UI resources, on a white background.
            this.iconButtonYAxisUp.Image = global::ZenveNo.UI.Properties.Resources.Up_green_24x24;
            this.iconButtonYAxisUp.BackColor = Color.White;
            this.iconButtonYAxisDown.Image = global::ZenveNo.UI.Properties.Resources.Down_green_24x24;
            this.iconButtonYAxisDown.BackColor = Color.White;

            // Pushes the default level of 70 through the property so the bar position comes from
            // the inverted mapping. With the designer range 40 to 90, the bar Value becomes 90 +
            // 40 - 70 = 60, replacing the designer value 45.
            this.InputlevelValue = this.inputlevelValue;
        }

        #region PROPERTIES

        /// <summary>
        /// Gets and sets to reverse the y-axis or not
        /// </summary>
        internal bool ReversedCoordinateSystem
        {
            get
            {
                return this.reversedCoord;
            }
            // Read only by OffsetYAxis. There it swaps which direction uses GetNextValue and which
            // uses GetPreviousValue, which limit each direction is checked against, and the order
            // of the two bounds passed to GetRange. Changing it redraws nothing.
            set
            {
                this.reversedCoord = value;
            }
        }

        /// <summary>
        /// Gets and sets whether to show extra gridline or not
        /// </summary>
        internal bool ShowExtraGridLines
        {
            get
            {
                return this.showExtraGridLines;
            }
            // Takes effect only the next time OffsetYAxis rebuilds the grid. When true,
            // SetAutoGrid is called with 11 at width 2 and again with 55 at width 1, instead of
            // with 11 alone.
            set
            {
                this.showExtraGridLines = value;
            }
        }

        /// <summary>
        /// Gets and sets to disable/enable graph 
        /// default is true
        /// </summary>
        internal bool EnableGraph
        {
            get
            {
                return this.graphEnabled;
            }
            // When false, the mouse click, down and up overrides return without calling the base
            // chart. The up/down buttons and the scroll bar are separate child controls and get
            // their own mouse input regardless of this flag.
            set
            {
                this.graphEnabled = value;
            }
        }

        /// <summary>
        /// Gets and sets the signal output type for the graph
        /// general or tofd
        /// </summary>
        internal SignalOutputTypes SignalType
        {
            get
            {
                return this.signalType;
            }
            set
            {
                this.signalType = value;
            }
        }

        /// <summary>
        /// Gets and sets whether the scroll bar is enabled
        /// </summary>
        public bool ScrollBarInputLevelEnabled
        {
            get
            {
                return this.vScrollBarInputLevel.Enabled;
            }
            set
            {
                this.vScrollBarInputLevel.Enabled = value;
            }
        }

        /// <summary>
        /// Gets and sets whether the scroll bar is visible
        /// </summary>
        public bool ScrollBarInputLevelVisible
        {
            get
            {
                return this.vScrollBarInputLevel.Visible;
            }
            // The value label is hidden and shown together with the bar. On show, the bar is
            // re-anchored at once, because otherwise DrawInputLevelScrollBar runs only from
            // DoUpdateUi.
            set
            {
                this.vScrollBarInputLevel.Visible = value;
                this.labelInputLevel.Visible = value;
                if (value)
                {
                    this.DrawInputLevelScrollBar();
                }
            }
        }

        /// <summary>
        /// Gets and sets the locked axis of the chart 
        /// </summary>
        public Axis LockedAxis
        {
            get
            {
                return this.lockedAxis;
            }
            // OffsetYAxis skips every coordinate system whose Y axis is this axis, so the locked
            // axis keeps its range while the others shift.
            set
            {
                this.lockedAxis = value;
            }
        }

        /// <summary>
        /// Gets and sets whether the Up/Down Button are visible or not
        /// </summary>
        public bool UpDownButtonVisible
        {
            // Reports only the up button's visibility; the setter keeps both buttons in step.
            get
            {
                return this.iconButtonYAxisUp.Visible;
            }
            set
            {
                this.iconButtonYAxisDown.Visible = value;
                this.iconButtonYAxisUp.Visible = value;
                // Buttons that are being shown are re-anchored immediately, for the same reason as
                // the scroll bar.
                if (value)
                {
                    this.DrawYAxisUpDownButtons();
                }
            }
        }

        /// <summary>
        /// Gets and sets the new value to the scroll bar
        /// </summary>
        public int InputlevelValue
        {
            get
            {
                return this.inputlevelValue;
            }
            // Out-of-range values are ignored: the previous level and bar position stay, and the
            // flag is restored before returning.
            set
            {
                // The flag is cleared first so that, if the bar's ValueChanged handler runs
                // synchronously during the Value assignment below, it does not raise
                // InputLevelScrollBarValueChangedEvent for a change made in code.
                this.sendValueChangedEvent = false;
                if (value < this.vScrollBarInputLevel.Minimum)
                {
                    this.sendValueChangedEvent = true;
                    return;
                }
                if (value > this.vScrollBarInputLevel.Maximum)
                {
                    this.sendValueChangedEvent = true;
                    return;
                }
                this.inputlevelValue = value;

                // The bar is inverted. Together, the three branches give Value = Maximum + Minimum
                // - level, and the two ends map to each other. With range 40 to 90: level 90 gives
                // 40, level 40 gives 90, and level 70 gives 90 - (90 - 40 - (90 - 70)) = 90 - 30 =
                // 60.
                if(this.inputlevelValue == this.vScrollBarInputLevel.Maximum)
                    this.vScrollBarInputLevel.Value = this.vScrollBarInputLevel.Minimum;
                else if (this.inputlevelValue == this.vScrollBarInputLevel.Minimum)
                    this.vScrollBarInputLevel.Value = this.vScrollBarInputLevel.Maximum;
                else
                    vScrollBarInputLevel.Value = vScrollBarInputLevel.Maximum - (vScrollBarInputLevel.Maximum - vScrollBarInputLevel.Minimum - (vScrollBarInputLevel.Maximum - inputlevelValue));
                // Restores reporting so that later moves of the bar by the user raise the event.
                this.sendValueChangedEvent = true;

            }
        }

        #endregion

        #region BASE CHART

        /// <summary>
        /// Updates the chart
        /// </summary>
        protected override void DoUpdateUi()
        {
            // The base update runs first, so axis ranges and the screen mapping are current before
            // the bar, its label and the Y-axis buttons are re-anchored to the plot rectangle.
            base.DoUpdateUi();
            this.DrawInputLevelScrollBar();
            this.DrawYAxisUpDownButtons();
        }

        #endregion

        #region Y-AXIS

        /// <summary>
        /// To add or reduce values on y-axis by 1 scale step or minimium gridline amount
        /// </summary>
        /// <param name="increase">Increase or decrease passed value</param>
        /// <returns>Completion status</returns>
        internal bool OffsetYAxis(bool increase)
        {
            // Shifts every eligible Y axis one step in the chosen direction. Returns false with no
            // axis changed when there are no coordinate systems, or when any eligible axis already
            // sits at its limit. Otherwise it moves the axes, raises YAxisChangedEvent with the
            // direction and returns true, including when no axis was eligible.
            if (this.coordSystems.Count <= 0)
                return false;

            // testType stays Undefined for every GetRange call below. max and min hold the newly
            // computed bounds of the axis being processed.
            HITTestTypes testType   = HITTestTypes.Undefined;
            double max              = 0;
            double min              = 0;

               //count the variation of Min and Max of the y-axis
            List<CoordinateSystem> axisTypes = new List<CoordinateSystem>();
            // First pass: collect the axes to move and validate all of them before anything is
            // modified, so the shift is all or nothing. Several coordinate systems may share one Y
            // axis; only the first of them is kept, so a shared axis moves once.
            foreach (CoordinateSystem coord in this.coordSystems.Keys)
            {
                // WILD ASSUMPTION: locked axis must be an LF axis otherwise there might be problems
                if (coord.YAxis != this.lockedAxis)
                {
                    // Axes whose span is exactly 11 are not moved by this overload. The spans are
                    // compared as doubles, so only an exact difference of 11 is excluded.
                    if ((coord.YAxis.Max - coord.YAxis.Min) != 11)
                    {
                        if (axisTypes.Find(obj => obj.YAxis == coord.YAxis) == null)
                        {
                            axisTypes.Add(coord);
                            // In a reversed system the directions swap. A decrease is checked
                            // against YaxisDefines.MaxValue (blocked once Min reaches it) and
                            // later steps with GetNextValue. An increase is checked against
                            // MinValue (blocked once Max reaches it) and steps with
                            // GetPreviousValue.
                            if (this.reversedCoord == true)
                            {
                                if(increase == false)
                                {
                                    if (coord.YAxis.Min >= YaxisDefines.MaxValue())
                                        return false;
                                }
                                else
                                {
                                    if(coord.YAxis.Max <= YaxisDefines.MinValue())
                                        return false;
                                }                                
                            }
                            else
                            {
                                // Normal orientation: an increase is blocked once Max reaches
                                // MaxValue, and a decrease once Min reaches MinValue.
                                if (increase == true)
                                {
                                    if (coord.YAxis.Max >= YaxisDefines.MaxValue())
                                        return false;
                                }
                                else
                                {
                                    if (coord.YAxis.Min <= YaxisDefines.MinValue())
                                        return false;
                                }
                                
                            }
                        }
                    }
                }
            }

            // set the value of the y-axis
            foreach (CoordinateSystem coord in axisTypes)
            {
                // Second pass: each axis is checked again against the same limit, then rebuilt in
                // a fixed order. Old grid lines are cleared, new bounds are computed from the old
                // ones, labels are cleared, the bounds are assigned, and grid and labels are
                // regenerated for the new range.
                if (this.reversedCoord == true)
                {
                    if (increase == false)
                    {
                        if (coord.YAxis.Min < YaxisDefines.MaxValue())
                        {
                            coord.YAxis.ClearGridLines();
                            // Both new bounds are derived from the old Max and Min before either
                            // is assigned, so stepping one bound cannot affect the other.
                            max = YaxisDefines.GetNextValue(coord.YAxis.Max);
                            min = YaxisDefines.GetNextValue(coord.YAxis.Min);
                            coord.YAxis.ClearLabels();
                            coord.YAxis.Max = max;
                            coord.YAxis.Min = min;

                            // Grid and labels are regenerated only after the new bounds are set,
                            // since both were cleared above. With extra gridlines, a second,
                            // thinner grid of 55 is added to the grid of 11.
                            if (this.showExtraGridLines == true)
                            {
                                coord.YAxis.SetAutoGrid(11,
                                    LineStyle.Continuous,
                                    2f);
                                coord.YAxis.SetAutoGrid(55,
                                    LineStyle.Continuous,
                                    1f);
                            }
                            else
                                coord.YAxis.SetAutoGrid(11, LineStyle.Continuous);
                            
                            // Reversed branches pass the bounds to GetRange as max then min; the
                            // normal branches pass min then max.
                            coord.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(testType, max, min));

                        }
                    }
                    else
                    {
                        // Reversed increase mirrors the branch above, stepping with
                        // GetPreviousValue while Max is above MinValue.
                        if (coord.YAxis.Max > YaxisDefines.MinValue())
                        {
                            coord.YAxis.ClearGridLines();
                            max = YaxisDefines.GetPreviousValue(coord.YAxis.Max);
                            min = YaxisDefines.GetPreviousValue(coord.YAxis.Min);
                            coord.YAxis.ClearLabels();
                            coord.YAxis.Max = max;
                            coord.YAxis.Min = min;

                            if (this.showExtraGridLines == true)
                            {
                                coord.YAxis.SetAutoGrid(11,
                                    LineStyle.Continuous,
                                    2f);
                                coord.YAxis.SetAutoGrid(55,
                                    LineStyle.Continuous,
                                    1f);
                            }
                            else
                                coord.YAxis.SetAutoGrid(11, LineStyle.Continuous);
                            
                            coord.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(testType, max, min));
                        }
                    }
                }
                else
                {
                    if (increase == true)
                    {
                        // Normal increase, checked again against MaxValue before stepping with
                        // GetNextValue.
                        if (coord.YAxis.Max < YaxisDefines.MaxValue())
                        {
                            coord.YAxis.ClearGridLines();
                            max = YaxisDefines.GetNextValue(coord.YAxis.Max);
                            min = YaxisDefines.GetNextValue(coord.YAxis.Min);
                            coord.YAxis.ClearLabels();
                            coord.YAxis.Max = max;
                            coord.YAxis.Min = min;
                            if (this.showExtraGridLines == true)
                            {
                                coord.YAxis.SetAutoGrid(11,
                                    LineStyle.Continuous,
                                    2f);
                                coord.YAxis.SetAutoGrid(55,
                                    LineStyle.Continuous,
                                    1f);
                            }
                            else
                                coord.YAxis.SetAutoGrid(11, LineStyle.Continuous);
                            
                            // Normal orientation passes the bounds to GetRange as min then max,
                            // the opposite of the reversed branches.
                            coord.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(testType, min, max));
                        }
                    }
                    else
                    {
                        // Normal decrease steps with GetPreviousValue while Min is above MinValue.
                        if (coord.YAxis.Min > YaxisDefines.MinValue())
                        {
                            coord.YAxis.ClearGridLines();
                            max = YaxisDefines.GetPreviousValue(coord.YAxis.Max);
                            min = YaxisDefines.GetPreviousValue(coord.YAxis.Min);
                            coord.YAxis.ClearLabels();
                            coord.YAxis.Max = max;
                            coord.YAxis.Min = min;
                            if (this.showExtraGridLines == true)
                            {
                                coord.YAxis.SetAutoGrid(11,
                                    LineStyle.Continuous,
                                    2f);
                                coord.YAxis.SetAutoGrid(55,
                                    LineStyle.Continuous,
                                    1f);
                            }
                            else
                                coord.YAxis.SetAutoGrid(11, LineStyle.Continuous);
                            
                            coord.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(testType, min, max));
                        }
                    }
                }
            }

            // Raised once per successful call, with the requested direction, after all axes are
            // updated. It is also raised when no axis qualified for a move.
            if(this.YAxisChangedEvent != null)
                this.YAxisChangedEvent(this, increase);

            return true;
        }

        /// <summary>
        /// Same two-pass shift as the one-argument overload, with three differences. The limits are
        /// the max and min given by the caller instead of YaxisDefines.MaxValue and MinValue; axes
        /// with a span of 11 are not excluded; and the step uses GetNextValue and GetPreviousValue
        /// overloads that also receive the axis's current Max and Min. Returns false with nothing
        /// changed when there are no coordinate systems or an eligible axis already reaches a
        /// limit.
        /// </summary>
        internal bool OffsetYAxis(bool increase, double max, double min)
        {
            if (this.coordSystems.Count <= 0)
                return false;
            
            HITTestTypes testType = HITTestTypes.Undefined;
            double axisMax        = 0;
            double axisMin        = 0;

            //count the variation of Min and Max of the y-axis
            List<CoordinateSystem> axisTypes = new List<CoordinateSystem>();
            // The locked axis is skipped and shared Y axes are taken once, as in the other
            // overload.
            foreach (CoordinateSystem coord in this.coordSystems.Keys)
            {
                // WILD ASSUMPTION: locked axis must be an LF axis otherwise there might be problems
                if (coord.YAxis != this.lockedAxis)
                {
                        if (axisTypes.Find(obj => obj.YAxis == coord.YAxis) == null)
                        {
                            axisTypes.Add(coord);
                            // The caller's bounds replace the fixed limits. Reversed systems are
                            // blocked when Min >= max (decrease) or Max <= min (increase); normal
                            // ones when Max >= max (increase) or Min <= min (decrease).
                            if (this.reversedCoord == true)
                            {
                                if (increase == false)
                                {
                                    if (coord.YAxis.Min >= max)
                                        return false;
                                }
                                else
                                {
                                    if (coord.YAxis.Max <= min)
                                        return false;
                                }
                            }
                            else
                            {
                                if (increase == true)
                                {
                                    if (coord.YAxis.Max >= max)
                                        return false;
                                }
                                else
                                {
                                    if (coord.YAxis.Min <= min)
                                        return false;
                                }
                            }
                        }
                }
            }

            // set the value of the y-axis
            foreach (CoordinateSystem coord in axisTypes)
            {
                if (this.reversedCoord == true)
                {
                    if (increase == false)
                    {
                        if (coord.YAxis.Min < max)
                        {
                            coord.YAxis.ClearGridLines();
                            // Both bounds are stepped with the axis's old Max and Min passed in,
                            // all computed before either bound is reassigned.
                            axisMax = YaxisDefines.GetNextValue(coord.YAxis.Max, coord.YAxis.Max, coord.YAxis.Min);
                            axisMin = YaxisDefines.GetNextValue(coord.YAxis.Min, coord.YAxis.Max, coord.YAxis.Min);
                            coord.YAxis.ClearLabels();
                            coord.YAxis.Max = axisMax;
                            coord.YAxis.Min = axisMin;

                            if (this.showExtraGridLines == true)
                            {
                                coord.YAxis.SetAutoGrid(11,
                                    LineStyle.Continuous,
                                    2f);
                                coord.YAxis.SetAutoGrid(55,
                                    LineStyle.Continuous,
                                    1f);
                            }
                            else
                                coord.YAxis.SetAutoGrid(11, LineStyle.Continuous);

                            coord.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(testType, axisMax, axisMin));

                        }
                    }
                    else
                    {
                        if (coord.YAxis.Max > YaxisDefines.MinValue())
                        {
                            coord.YAxis.ClearGridLines();
                            axisMax = YaxisDefines.GetPreviousValue(coord.YAxis.Max, coord.YAxis.Max, coord.YAxis.Min);
                            axisMin = YaxisDefines.GetPreviousValue(coord.YAxis.Min, coord.YAxis.Max, coord.YAxis.Min);
                            coord.YAxis.ClearLabels();
                            coord.YAxis.Max = axisMax;
                            coord.YAxis.Min = axisMin;

                            if (this.showExtraGridLines == true)
                            {
                                coord.YAxis.SetAutoGrid(11,
                                    LineStyle.Continuous,
                                    2f);
                                coord.YAxis.SetAutoGrid(55,
                                    LineStyle.Continuous,
                                    1f);
                            }
                            else
                                coord.YAxis.SetAutoGrid(11, LineStyle.Continuous);

                            coord.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(testType, axisMax, axisMin));
                        }
                    }
                }
                else
                {
                    if (increase == true)
                    {
                        if (coord.YAxis.Max < max)
                        {
                            coord.YAxis.ClearGridLines();
                            axisMax = YaxisDefines.GetNextValue(coord.YAxis.Max, coord.YAxis.Max, coord.YAxis.Min);
                            axisMin = YaxisDefines.GetNextValue(coord.YAxis.Min, coord.YAxis.Max, coord.YAxis.Min);
                            coord.YAxis.ClearLabels();
                            coord.YAxis.Max = axisMax;
                            coord.YAxis.Min = axisMin;
                            if (this.showExtraGridLines == true)
                            {
                                coord.YAxis.SetAutoGrid(11,
                                    LineStyle.Continuous,
                                    2f);
                                coord.YAxis.SetAutoGrid(55,
                                    LineStyle.Continuous,
                                    1f);
                            }
                            else
                                coord.YAxis.SetAutoGrid(11, LineStyle.Continuous);

                            // As in the other overload, normal orientation passes min then max to
                            // GetRange.
                            coord.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(testType, axisMin, axisMax));
                        }
                    }
                    else
                    {
                        if (coord.YAxis.Min > min)
                        {
                            coord.YAxis.ClearGridLines();
                            axisMax = YaxisDefines.GetPreviousValue(coord.YAxis.Max, coord.YAxis.Max, coord.YAxis.Min);
                            axisMin = YaxisDefines.GetPreviousValue(coord.YAxis.Min, coord.YAxis.Max, coord.YAxis.Min);
                            coord.YAxis.ClearLabels();
                            coord.YAxis.Max = axisMax;
                            coord.YAxis.Min = axisMin;
                            if (this.showExtraGridLines == true)
                            {
                                coord.YAxis.SetAutoGrid(11,
                                    LineStyle.Continuous,
                                    2f);
                                coord.YAxis.SetAutoGrid(55,
                                    LineStyle.Continuous,
                                    1f);
                            }
                            else
                                coord.YAxis.SetAutoGrid(11, LineStyle.Continuous);

                            coord.YAxis.AddMultipleLabels(1, YaxisDefines.GetRange(testType, axisMin, axisMax));
                        }
                    }
                }
            }

            // Raised after all axes are updated, with the requested direction.
            if (this.YAxisChangedEvent != null)
                this.YAxisChangedEvent(this, increase);

            return true;
        }
        #endregion

        #region VSCROLLBAR

        /// <summary>
        /// Places the input-level bar just to the right of the plot area of one coordinate system,
        /// with its label above it. Does nothing while the chart has no coordinate systems.
        /// </summary>
        private void DrawInputLevelScrollBar()
        {
            if (this.coordSystems.Count <= 0)
                return;

            // Find the CoordinateSystem that represent the lockedAxis that control the x-axis aligment and min/max values
            // if there is no lock axis, the locked axis became the last coordinateS system in the grah
            CoordinateSystem coordLock = null;
            // The last coordinate system in enumeration order is the default. The loop below
            // replaces it with a marked one, and if several are marked, the last of them wins.
            foreach (CoordinateSystem coord in this.coordSystems.Keys)
            {
                coordLock = coord;
            }

            // if there is a marked axis, the locked axis became the marked one
            foreach (CoordinateSystem coord in this.coordSystems.Keys)
            {
                if (coord.Marked == true)
                {
                    coordLock = coord;
                }
            }

            // Converts the axis corners to screen points. The height is bottom Y minus top Y,
            // which is positive when screen Y grows downward.
            XYPoint lockedCoordBottomLeft;
            lockedCoordBottomLeft.X = coordLock.XAxis.Min;
            lockedCoordBottomLeft.Y = coordLock.YAxis.Min;

            XYPoint lockedCoordTopRight;
            lockedCoordTopRight.X = coordLock.XAxis.Max;
            lockedCoordTopRight.Y = coordLock.YAxis.Max;

            Point posLockedCoordBottomLeft = coordLock.ToScreen(lockedCoordBottomLeft);
            Point posLockedCoordTopRight = coordLock.ToScreen(lockedCoordTopRight);
            // Unlike the usual Rectangle convention, Y here holds the bottom edge of the plot, so
            // the top edge is at Y - Height.
            Rectangle areaRectangle = new Rectangle(posLockedCoordBottomLeft.X,
                                                    posLockedCoordBottomLeft.Y,
                                                    posLockedCoordTopRight.X - posLockedCoordBottomLeft.X,
                                                    posLockedCoordBottomLeft.Y - posLockedCoordTopRight.Y);

            // Set the relative positions for the Input Level scroll bar
            vScrollBarInputLevel.BringToFront();
            // Example: bottom-left (50, 300) and top-right (450, 100) give X 50, Y 300, Width 400,
            // Height 200. The bar then goes to (452, 100), two pixels right of the plot and level
            // with its top.
            Point scrollBarPoint = vScrollBarInputLevel.Location;
            scrollBarPoint.X = areaRectangle.X + areaRectangle.Width + 2;
            scrollBarPoint.Y = areaRectangle.Y - areaRectangle.Height;
            vScrollBarInputLevel.Location = scrollBarPoint;

            // Set the relative size for the Input Level scroll bar
            Size scrollBarSize = this.vScrollBarInputLevel.Size;
            // The bar spans the plot height, 200 in the example.
            scrollBarSize.Height = areaRectangle.Height;
            this.vScrollBarInputLevel.Size = scrollBarSize;

            // The label sits 22 pixels above the bar and is shifted left by half its width plus
            // 15. A 40-pixel-wide label in the example lands at (417, 78).
            int labelWidth = this.labelInputLevel.Size.Width;
            scrollBarPoint.Y -= 22;
            scrollBarPoint.X -= (labelWidth / 2) + 15;
            this.labelInputLevel.BringToFront();
            this.labelInputLevel.BackColor = Color.White;
            // Colors are reapplied on every redraw; the text color follows the chart's title
            // color.
            this.labelInputLevel.ForeColor = this.TitleTextColor;
            this.labelInputLevel.Location = scrollBarPoint;

        }
        #endregion

        #region EVENTS

        #region SCROLL BAR

        /// <summary>
        /// Runs on the UI thread, re-posting itself through BeginInvoke when called from another
        /// thread. It converts the bar position back to a level, formats the label, stores the
        /// level, and raises InputLevelScrollBarValueChangedEvent only when the flag allows it.
        /// </summary>
        void vScrollBarInputLevel_ValueChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(vScrollBarInputLevel_ValueChanged), sender, e);
                return;
            }

            // Inverse of the mapping in InputlevelValue: level = Maximum + Minimum - Value. With
            // range 40 to 90, a bar Value of 60 gives level 70, and the two ends swap.
            int value = vScrollBarInputLevel.Value;

            if (vScrollBarInputLevel.Value == vScrollBarInputLevel.Maximum)
                value = vScrollBarInputLevel.Minimum;
            else if (vScrollBarInputLevel.Value == vScrollBarInputLevel.Minimum)
                value = vScrollBarInputLevel.Maximum;
            else
                value = vScrollBarInputLevel.Maximum - (vScrollBarInputLevel.Maximum - vScrollBarInputLevel.Minimum - (vScrollBarInputLevel.Maximum - vScrollBarInputLevel.Value));

            // With the default unit, the level is shown as an integer. Any other unit set by
            // SetInputLevelExtension shows the level divided by 10 with one decimal, so 65 becomes
            // 6.5.
            if (this.levelExtension == Resource.textDB)
                this.labelInputLevel.Text = value.ToString()+" "+this.levelExtension;
            else
                this.labelInputLevel.Text = ((double)value/10.0).ToString("F1") + " " + this.levelExtension;

            // Stores the level directly, bypassing the property setter, so no bar update or range
            // check happens here.
            this.inputlevelValue = value;

            // raise the event to update the values into the table inside the testUI
            if (this.InputLevelScrollBarValueChangedEvent != null && sendValueChangedEvent == true)
            {
                // The event carries the level, not the raw bar position.
                this.InputLevelScrollBarValueChangedEvent(this, value);
            }

            // Reset so that the next change is reported, even if this one was a suppressed change
            // made in code.
            this.sendValueChangedEvent = true;

            // Update forces the label to repaint at once; Invalidate schedules a repaint of the
            // chart.
            this.labelInputLevel.Update();
            this.Invalidate();
        }

        #endregion

        #region UP/DOWN BUTTON

        /// <summary>
        /// Places the up button 25 pixels left of the plot and 30 above its top, and the down
        /// button at the same X, 5 pixels below the bottom edge. With the example rectangle from
        /// DrawInputLevelScrollBar (X 50, Y 300, Height 200), the up button goes to (25, 70) and
        /// the down button to (25, 305).
        /// </summary>
        private void DrawYAxisUpDownButtons()
        {
            if (this.coordSystems.Count <= 0)
                return;
            
            // Find the CoordinateSystem that represent the lockedAxis that control the x-axis aligment and min/max values
            // if there is no lock axis, the locked axis became the last coordinateS system in the grah
            CoordinateSystem coordLock = null;
            // Same choice of coordinate system as for the scroll bar: the last one, or the last
            // marked one.
            foreach (CoordinateSystem coord in this.coordSystems.Keys)
            {
                coordLock = coord;
            }

            // if there is a marked axis, the locked axis became the marked one
            foreach (CoordinateSystem coord in this.coordSystems.Keys)
            {
                if (coord.Marked == true)
                {
                    coordLock = coord;
                }
            }

            XYPoint lockedCoordBottomLeft;
            lockedCoordBottomLeft.X = coordLock.XAxis.Min;
            lockedCoordBottomLeft.Y = coordLock.YAxis.Min;

            XYPoint lockedCoordTopRight;
            lockedCoordTopRight.X = coordLock.XAxis.Max;
            lockedCoordTopRight.Y = coordLock.YAxis.Max;

            Point posLockedCoordBottomLeft = coordLock.ToScreen(lockedCoordBottomLeft);
            Point posLockedCoordTopRight = coordLock.ToScreen(lockedCoordTopRight);
            Rectangle areaRectangle = new Rectangle(posLockedCoordBottomLeft.X,
                                                    posLockedCoordBottomLeft.Y,
                                                    posLockedCoordTopRight.X - posLockedCoordBottomLeft.X,
                                                    posLockedCoordBottomLeft.Y - posLockedCoordTopRight.Y);

             // Set the relative positions for the Up/Down buttons
            Point buttonUpPoint = this.iconButtonYAxisUp.Location;
            buttonUpPoint.X = areaRectangle.X - 25;
            buttonUpPoint.Y = areaRectangle.Y - areaRectangle.Height - 30;
            this.iconButtonYAxisUp.Location = buttonUpPoint;

            // The down button reuses the X of the up button; only Y changes.
            buttonUpPoint.Y = areaRectangle.Y + 5;
            this.iconButtonYAxisDown.Location = buttonUpPoint;
        }

        /// <summary>
        /// Marshalled to the UI thread like the scroll bar handler. When OffsetYAxis returns false
        /// at a limit, the result is ignored: no axis moves and no event is raised.
        /// </summary>
        private void iconButtonYAxisDown_Click(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(iconButtonYAxisDown_Click), sender, e);
                return;
            }

            this.OffsetYAxis(false);
        }

        /// <summary>
        /// Same as the down button, but shifts with increase true.
        /// </summary>
        private void iconButtonYAxisUp_Click(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(iconButtonYAxisUp_Click), sender, e);
                return;
            }

            this.OffsetYAxis(true);
        }
#endregion

        #region MOUSE EVENTS

        /// <summary>
        /// While the graph is disabled, the base chart never sees the click, so none of its click
        /// handling runs.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (this.graphEnabled == false)
                return;
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Up and down are filtered the same way, so no part of a press-and-release on a disabled
        /// graph reaches the base chart.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.graphEnabled == false)
                return;

            base.OnMouseUp(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.graphEnabled == false)
                return;

            base.OnMouseDown(e);
        }

        #endregion

        #endregion
        
        #region AUXILIAR

#region PUBLIC

        /// <summary>
        /// 
        /// Sets the text that represent the unit for the inputlevel scroll bar
        /// 
        /// </summary>
        /// <param name="text">Unit of the scroll bar</param>
        public void SetInputLevelExtension(string text)
        {
            // Only stores the unit. The label text is rebuilt with it the next time the bar's
            // ValueChanged handler runs.
            this.levelExtension = text;
        }

        /// <summary>
        /// 
        /// Sets the maximum value value for the inputlevel scroll bar
        /// 
        /// </summary>
        /// <param name="level">Maximum value of the scroll bar</param>
        public void SetMaxInputLevel(int level)
        {
            // When the new maximum is below the current level, the level is clamped to the new
            // maximum. After the maximum changes, the level is applied again to the bar.
            int current = this.inputlevelValue;
            // Example with range 40 to 90 and level 70: SetMaxInputLevel(80) keeps level 70, but
            // the bar moves from 60 to 80 + 40 - 70 = 50, because the mapping depends on both
            // bounds. SetMaxInputLevel(60) clamps the level to 60, which equals the new maximum
            // and so maps to bar Value 40.
            if (level < current)
            {
                current = level;
            }
            
            this.vScrollBarInputLevel.Maximum = level;
            // Re-applied through the property so the bar position is recomputed for the new range,
            // and the flag keeps the change from being reported as a user change.
            this.InputlevelValue = current;
        }

        /// <summary>
        /// 
        /// Sets the minimum value for the inputlevel scroll bar
        /// 
        /// </summary>
        /// <param name="level">Minimum value of the scroll bar</param>
        public void SetMinInputLevel(int level)
        {
            // When the new minimum is above the current level, the level is clamped to the new
            // minimum. After the minimum changes, the level is applied again to the bar.
            int current = this.inputlevelValue;
            // Mirror of SetMaxInputLevel. With range 40 to 90 and level 70, SetMinInputLevel(50)
            // keeps 70 and the bar becomes 90 + 50 - 70 = 70. SetMinInputLevel(80) raises the
            // level to 80, which equals the new minimum and so maps to bar Value 90.
            if (level > current)
            {
                current = level;
            }
            this.vScrollBarInputLevel.Minimum = level;
            this.InputlevelValue = current;
        }

        #endregion

        #endregion

        #region Generated code

        /// <summary>
        /// Disposes the designer container when disposing explicitly, then lets the base chart
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        /// <summary>
        /// The designer range is 40 to 90 with LargeChange 5. Its Value holds the inverted level,
        /// not the level itself.
        /// </summary>
        private ZenveNo.UI.VScrollBar vScrollBarInputLevel;
        private IconButton iconButtonYAxisDown;
        private IconButton iconButtonYAxisUp;
        private System.Windows.Forms.Label labelInputLevel;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HITChart));
            this.vScrollBarInputLevel = new ZenveNo.UI.VScrollBar();
            this.iconButtonYAxisDown = new ZenveNo.UI.IconButton();
            this.iconButtonYAxisUp = new ZenveNo.UI.IconButton();
            this.labelInputLevel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // vScrollBarInputLevel
            // 
            resources.ApplyResources(this.vScrollBarInputLevel, "vScrollBarInputLevel");
            this.vScrollBarInputLevel.BackColor = System.Drawing.Color.White;
            this.vScrollBarInputLevel.ForeColor = System.Drawing.Color.White;
            this.vScrollBarInputLevel.LargeChange = 5;
            this.vScrollBarInputLevel.Maximum = 90;
            this.vScrollBarInputLevel.Minimum = 40;
            this.vScrollBarInputLevel.Name = "vScrollBarInputLevel";
            this.vScrollBarInputLevel.PaintType = ZenveNo.UI.VScrollBar.PaintTypes.GreyScale;
            this.vScrollBarInputLevel.TabStop = true;
            this.vScrollBarInputLevel.Value = 45;
            this.vScrollBarInputLevel.ValueChanged += new System.EventHandler(this.vScrollBarInputLevel_ValueChanged);
            // 
            // iconButtonYAxisDown
            // 
            this.iconButtonYAxisDown.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonYAxisDown.Image = null;
            this.iconButtonYAxisDown.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.iconButtonYAxisDown, "iconButtonYAxisDown");
            this.iconButtonYAxisDown.Name = "iconButtonYAxisDown";
            this.iconButtonYAxisDown.Click += new System.EventHandler(this.iconButtonYAxisDown_Click);
            // 
            // iconButtonYAxisUp
            // 
            this.iconButtonYAxisUp.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonYAxisUp.Image = null;
            this.iconButtonYAxisUp.ImageTransparentColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.iconButtonYAxisUp, "iconButtonYAxisUp");
            this.iconButtonYAxisUp.Name = "iconButtonYAxisUp";
            this.iconButtonYAxisUp.Click += new System.EventHandler(this.iconButtonYAxisUp_Click);
            // 
            // labelInputLevel
            // 
            resources.ApplyResources(this.labelInputLevel, "labelInputLevel");
            this.labelInputLevel.Name = "labelInputLevel";
            // 
            // HITChart
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.labelInputLevel);
            this.Controls.Add(this.iconButtonYAxisDown);
            this.Controls.Add(this.iconButtonYAxisUp);
            this.Controls.Add(this.vScrollBarInputLevel);
            this.Name = "HITChart";
            this.Controls.SetChildIndex(this.vScrollBarInputLevel, 0);
            this.Controls.SetChildIndex(this.iconButtonYAxisUp, 0);
            this.Controls.SetChildIndex(this.iconButtonYAxisDown, 0);
            this.Controls.SetChildIndex(this.labelInputLevel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
    }
}
