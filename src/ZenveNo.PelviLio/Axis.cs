/*
 * Maintains one axis of a 3D chart: its value range and Scale, tick labels keyed by value, a unit
 * label, and the line segments drawn along the box edges parallel to the axis. The constructor
 * builds four edge segments as consecutive point pairs. SetInvibleCorner filters those pairs into
 * the Lines the chart draws. UpdateLabelAxis places labels along the segment at the chosen corner
 * and, depending on the mode set by UpdateGridLineStatus, appends gridline pairs after the first
 * eight points. Changes to range, scale type, labels or label visibility notify listeners through
 * TriggerUpdate with the kind of update.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Linq;
using System;
using ZenveNo.GeneralSuiteAndModuleInterface;
using VievingMode = ZenveNo.GeneralSuiteAndModuleInterface.ViewingMode;

namespace ZenveNo.PelviLio
{
    public class Axis
    {
        private Vector3D unitVector;
        /// <summary>
        /// Length of the unitVector passed to the constructor; Scale is initialised over this
        /// length, and setting Vector later does not change it.
        /// </summary>
        private double unitLength;
        private double min;
        private double max;

        private readonly TextLabel unitLabel;
        private readonly ModelVisual3D textLabelModel = new ModelVisual3D();

        /// <summary>
        /// Tick labels keyed by axis value; adding a label at an existing value replaces the old
        /// one, so each value holds at most one label.
        /// </summary>
        private readonly Dictionary<double, TextLabel> axesLabels = new Dictionary<double, TextLabel>();
        /// <summary>
        /// Consecutive pairs are line segments: the first eight points are the four box edges
        /// parallel to the axis, and points after index 7 are gridline pairs appended by
        /// DrawGridlines.
        /// </summary>
        private Point3D[] axisLinePoints;
        private Point3D[] LinePoints;
        /// <summary>
        /// Start point of the segment the labels are placed along; UpdateLabelAxis reassigns it and
        /// zeroes its coordinate on the axis direction.
        /// </summary>
        private Point3D activeOrigo;
        private bool logarithmic;
        private readonly List<Point3D> gridpoints = new List<Point3D>();
        private Vector3D unitLabelOffset;
        private bool labelsVisible = true;
        /// <summary>
        /// Segments currently drawn, as start/end pairs; empty until SetInvibleCorner runs.
        /// </summary>
        private Point3D[] activeLines = new Point3D[0];
        public AxisYXZ activeAxisYXZ;
        /// <summary>
        /// Number of gridline pairs appended in the current UpdateLabelAxis pass; DrawGridlines
        /// stops appending once it reaches the label count.
        /// </summary>
        private int counter;
        /// <summary>
        /// Gridline mode set by UpdateGridLineStatus, reusing ViewingMode values under the alias.
        /// </summary>
        private VievingMode Vmode;

        public Axis(AxisYXZ axis, Point3D origo, 
            Vector3D unitVector, Vector3D axis1Vector, Vector3D axis2Vector)
        {
            activeAxisYXZ = axis;
            this.unitVector = unitVector;
            unitLength = unitVector.Length;
            // Four segments of length unitVector, starting at origo, origo+axis1Vector,
            // origo+axis2Vector and their sum, stored as start/end pairs.
            axisLinePoints = new[] {origo,
                                    origo + unitVector,
                                    origo + axis1Vector,
                                    origo + axis1Vector + unitVector,
                                    origo + axis2Vector,
                                    origo + axis2Vector + unitVector,
                                    origo + axis1Vector + axis2Vector,
                                    origo + axis1Vector + axis2Vector + unitVector};
            // Scale must exist before Min, Max or Logarithmic is set, because each of those
            // setters calls UpdateScale.
            Scale = new Scale();
            activeOrigo = origo;
            unitLabel = new TextLabel(Colors.Black, new FontFamily("Tahoma"), HorizontalAlignment.Center);
            // The unit label is pushed sideways by a tenth of the sum of the two other edge
            // vectors; e.g. (1,0,0) and (0,1,0) give (0.1,0.1,0), later sign-flipped toward the
            // chosen corner.
            unitLabelOffset = axis1Vector+axis2Vector;
            unitLabelOffset = Vector3D.Multiply(0.1, unitLabelOffset);

            LabelFormat = "0.0";
        }

        public ModelVisual3D TextLabelModel
        {
            get { return textLabelModel; }
        }

        public double Min
        {
            get { return min; }
            set { min = value; UpdateScale();}
        }

        public double Max
        {
            get { return max; }
            set { max = value; UpdateScale();}
        }

        /// <summary>
        /// Every setter of Min, Max and Logarithmic lands here, so setting Min and then Max
        /// initialises the Scale twice, the first time with the old max; each call raises an
        /// AxisSetup update.
        /// </summary>
        private void UpdateScale()
        {
            Scale.ScaleType = Logarithmic ? ScaleType.Logaritmic : ScaleType.Normal;
            Scale.Init(min, max, unitLength, -unitLength/2);
            DoTriggerUpdate(UpdateType.AxisSetup);
        }

        public bool Logarithmic
        {
            get { return logarithmic; }
            set { logarithmic = value; UpdateScale();}
        }

        public string LabelFormat { get; set; }

        public void UpdateGridLineStatus(ViewingMode mode)
        {
            // Modes not listed leave Vmode unchanged. Bottom later allows Y gridlines and Top
            // allows X gridlines; Z gridlines appear in every mode except LookingDown.
            switch (mode)
            {
                // An aIso view switches gridlines off and trims axisLinePoints back to the four
                // box edges.
                case ViewingMode.aIso:
                    Vmode = VievingMode.LookingDown;
                    Resetlines();
                    break;
                
                case ViewingMode.Bottom:
                    Vmode = VievingMode.SingleX;
                    break;
                
                case ViewingMode.Top:
                    Vmode = VievingMode.SingleY;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the text at the exact position given, replacing any label already there; unlike
        /// AddLabel it does not shift Z-axis positions and raises no update.
        /// </summary>
        public void AddCustomLabel(double position, string text)
        {
            TextLabel textlabel = new TextLabel(Colors.Black, new FontFamily("Tahoma"), HorizontalAlignment.Left)
                                      {
                                          Text = text
                                      };
            if (axesLabels.ContainsKey(position))
            {
                axesLabels[position] = textlabel;
            }
            else
            {
                axesLabels.Add(position, textlabel);
            }
        }

        public void AddLabels(int intervals)
        {
            AddLabels(min, max, intervals);
        }

        public void AddLabels(double min, double max, int intervals)
        {
            if (!logarithmic)
            {
                // Make a linear mapping
                double intervalStart = min;
                // Linear case emits intervals+1 evenly spaced labels including both ends; e.g. min
                // 0, max 10, intervals 5 gives 0, 2, 4, 6, 8, 10.
                double step = (max - min) / intervals;

                for (int labelIndex = 0; labelIndex <= intervals; labelIndex++)
                {
                    AddLabel(intervalStart);
                    intervalStart += step;
                }
            }
            else
            {
                // Logarithmic case labels each power of ten in range and its multiples from 2
                // upward; capping intervals at 10 stops the multiples at 9.
                if( intervals > 10 )
                    intervals = 10;
                intervals -= 1;
                // Log10 is undefined for non-positive values, so a min of zero or below is
                // rejected.
                if (min <= 0.0)
                    throw new OverflowException();

                // dec_min is the first power-of-ten exponent at or above min, steps the number of
                // decades up to max; e.g. min 5, max 50, intervals 3 gives intervals 2, dec_min 1,
                // steps 1, and labels 10 and 20. Values below the first power of ten, like 5 here,
                // get no label.
                int dec_min = (int)Math.Ceiling(Math.Log10(min));
                int steps = (int)Math.Floor(Math.Log10(max)) - dec_min + 1;
                for( int step = 0; step < steps; step++ )
                {
                    double pow10 = Math.Pow(10.0, (double) (dec_min + step));
                    double labelValue = pow10;
                    if (min <= labelValue && labelValue <= max)
                        AddLabel(labelValue);

                    for( int odd = 1; odd < intervals; odd++ )
                    {
                        // pow10 + odd*pow10 equals (odd+1)*pow10, so odd 1 to intervals-1 yields
                        // 2·pow10 up to intervals·pow10.
                        labelValue = pow10 + odd * pow10;
                        if (min <= labelValue && labelValue <= max)
                            AddLabel(labelValue);
                    }
                }

            }
            // Raised once after all labels are added, not per label.
            DoTriggerUpdate(UpdateType.AxisLabels);
        }

        /// <summary>
        /// Raises no update; listeners see the change only on the next trigger.
        /// </summary>
        public void ClearLabels()
        {
            axesLabels.Clear();
        }

        public void GridlinesOnOff(int side)
        {
            
        }

		internal Point3D[] Lines
		{
			get
			{
				return activeLines;
			}
		}

		public string UnitText
        {
            get { return unitLabel.Text; }
            set { unitLabel.Text = value; }
        }

        public double UnitsScale { get; set; }

        /// <summary>
        /// Setting this changes only the direction used for placing labels; axisLinePoints,
        /// unitLength and Scale keep their constructor values.
        /// </summary>
        internal Vector3D Vector
        {
            get { return unitVector; }
            set { unitVector = value; }
        }
        
        internal Scale Scale { get; set; }
        
        /// <summary>
        /// Yields nothing while labels are hidden; otherwise the unit label first, then each
        /// visible tick label in dictionary order.
        /// </summary>
        internal IEnumerable<UIElement> Labels
        {
            get
            {
                if (labelsVisible)
                {
                    if (unitLabel.Visible)
                        yield return unitLabel.TextBlock;

                    foreach (TextLabel textLabel in axesLabels.Values)
                        if (textLabel.Visible)
                            yield return textLabel.TextBlock;
                }
            }
        }
        /// <summary>
        /// Lets every label recompute its on-screen placement from the chart.
        /// </summary>
        internal void Visual3dUpdate(Chart3D chart)
        {
            if( unitLabel != null )
                unitLabel.Update(chart);

            foreach( TextLabel label in  axesLabels.Values)
            {
                label.Update(chart);
            }
        }
        /// <summary>
        /// Rebuilds activeLines from every segment, box edges and gridlines alike, whose endpoints
        /// both differ from the given corner; e.g. passing origo drops the first edge and leaves
        /// six points. It always returns true.
        /// </summary>
        internal bool SetInvibleCorner(Point3D inviblePoint)
        {
			List<Point3D> points = new List<Point3D>();
            for (int i = 0; i < axisLinePoints.Length; i+=2)
            {
                if (inviblePoint != axisLinePoints[i] && inviblePoint != axisLinePoints[i + 1])
                {
                    points.Add(axisLinePoints[i]);
                    points.Add(axisLinePoints[i + 1]);
                }
            }
            activeLines = points.ToArray();
            return true;
        }

        /// <summary>
        /// reset active lines to untouched version.
        /// </summary>
        private void Resetlines()
        {
            // RemoveIndices shrinks the array by one on each call, so removing index 8 repeatedly
            // truncates it to the first eight points and the loop needs no increment.
            for (int i = 8; i < axisLinePoints.Count(); )
            {
                axisLinePoints = RemoveIndices(axisLinePoints, i);
            }
        }

        /// <summary>
        /// Places the unit and tick labels on an edge segment chosen by sortedCornerPoints order,
        /// picks their alignment, and rebuilds gridline pairs for the kind of the axis argument.
        /// Each entry pairs a number in pts[0].X with a corner point in pts[1].
        /// </summary>
        internal void UpdateLabelAxis(Axis axis, List<Point3D[]> sortedCornerPoints, Point3D center)
        {
            if( !labelsVisible )
                return;

			int index = -1;
			double valueInvisible = 0;
			Point3D[] corner = new Point3D[2];
			//finds the corner to put labels on
            foreach (var pts in sortedCornerPoints)
            {
                // The first corner, in list order, that is an endpoint of a drawn segment wins;
                // its index shows whether it is a segment start or end.
                index = Array.IndexOf(activeLines, pts[1]);
                if (index >= 0)
                {
                    corner = pts;
                    break;
                }
            }
            Point3D invCornerPoint = corner[1];
            valueInvisible = corner[0].X;

			// Even index means the corner is a start, odd means an end; in both cases activeOrigo
			// becomes the segment start and invCornerPoint the endpoint opposite the matched
			// corner.
			if ((index & 1) == 0)
            {
			 activeOrigo = activeLines[index]; //get the origo of the axis 
                 invCornerPoint = activeLines[index + 1];  
            }
            else
            {
                invCornerPoint = activeOrigo = activeLines[index - 1];
            }


			// Each offset component takes the sign of the origin's coordinate so the unit label
			// sits outside the box, and a zero coordinate zeroes it; the label goes at the segment
			// midpoint plus this offset.
			Vector3D vector = unitLabelOffset;
			vector.X *= Math.Sign(activeOrigo.X);
			vector.Y *= Math.Sign(activeOrigo.Y);
			vector.Z *= Math.Sign(activeOrigo.Z);
            unitLabel.Position = activeOrigo + unitVector / 2 + vector ;

			// Zeroing the origin on the axis direction, the first non-zero component of
			// unitVector, makes each tick land at unitVector*value along the axis instead of
			// offset from the edge's start.
			if (unitVector.X != 0)
				activeOrigo.X = 0;
			else if (unitVector.Y != 0)
				activeOrigo.Y = 0;
			else if (unitVector.Z != 0)
				activeOrigo.Z = 0;

			double value;
			foreach (KeyValuePair<double, TextLabel> label in axesLabels)
			{
				value = this.Scale.ToScreen(label.Key);
				// A tick stays visible only while its ToScreen value lies strictly between -0.51
				// and 0.51.
				label.Value.Visible = value > -0.5100 && value < 0.5100;
				label.Value.Position = activeOrigo + unitVector * value;
			}

			// valueOther is the number paired with the opposite endpoint; whichever of the two
			// lies farther from center.X, minus center.X, becomes pl, whose sign picks left or
			// right alignment for the unit label and the Z-axis ticks.
			double valueOther = 0;
			foreach (var pts in sortedCornerPoints)
			{
				if (invCornerPoint == pts[1])
				{
					valueOther = pts[0].X;
					break;
				}
			}
			double pl = center.X;
			if (Math.Abs(valueInvisible - pl) > Math.Abs(valueOther - pl))
				pl = valueInvisible - pl;
			else
				pl = valueOther - pl;

			// Each branch resets the gridline count, drops gridline pairs from an earlier pass,
			// appends one pair per label unless the view is LookingDown, then offsets each label's
			// text block.
			if (axis.activeAxisYXZ == AxisYXZ.ZAxis)
            {
                counter = 0;
                LinePoints = null;
                for (int i = 8; i < axisLinePoints.Count(); )
                {
                    axisLinePoints = RemoveIndices(axisLinePoints, i);
                }
                foreach (KeyValuePair<double, TextLabel> label in axesLabels)
                {
                    var labelPosition = label.Value.Position;
                    Point3D tempPoint = new Point3D(labelPosition.X, label.Value.Position.Y, label.Value.Position.Z);
                    if (Vmode != VievingMode.LookingDown)
                    {
                        DrawGridlines(AxisYXZ.ZAxis, tempPoint);
                    }
                   
                }
                var hAlign = pl > 0 ? HorizontalAlignment.Left : HorizontalAlignment.Right;
                foreach (TextLabel label in axesLabels.Values)
                {
                    label.HorizontalAlignment = hAlign;
                    OnWidthChanged(label.TextBlock, AxisYXZ.ZAxis);
                }
            }
            // Same steps for Y; DrawGridlines appends pairs here only in SingleX mode.
            if (axis.activeAxisYXZ == AxisYXZ.YAxis)
            {
                counter = 0;
                LinePoints = null;
                for (int i = 8; i < axisLinePoints.Count(); )
                {
                    axisLinePoints = RemoveIndices(axisLinePoints, i);
                }
                foreach (KeyValuePair<double, TextLabel> label in axesLabels)
                {
					if (Vmode != VievingMode.LookingDown)
					{
						DrawGridlines(AxisYXZ.YAxis, label.Value.Position);
					}

                }
                foreach (TextLabel label in axesLabels.Values)
                {
                    OnWidthChanged(label.TextBlock, AxisYXZ.YAxis);
                }
            }
            // Same steps for X; DrawGridlines appends pairs here only in SingleY mode.
            if (axis.activeAxisYXZ == AxisYXZ.XAxis)
            {
                counter = 0;
                LinePoints = null;
                for (int i = 8; i < axisLinePoints.Count(); )
                {
                    axisLinePoints = RemoveIndices(axisLinePoints, i);
                }
                foreach (KeyValuePair<double, TextLabel> label in axesLabels)
                {
					if (Vmode != VievingMode.LookingDown)
					{
						DrawGridlines(AxisYXZ.XAxis, label.Value.Position);
					}
                }
                foreach (TextLabel label in axesLabels.Values)
                {
                    OnWidthChanged(label.TextBlock, AxisYXZ.XAxis);
                }
            }
            var hAlign2 = pl > 0 ? HorizontalAlignment.Left : HorizontalAlignment.Right;
            unitLabel.HorizontalAlignment = hAlign2;
		}

        /// <summary>
        /// X and Y labels are forced to left alignment and shifted left by half their width,
        /// centring them on their anchor; UpdateLayout runs after an alignment change so
        /// ActualWidth is current before it is read. Z labels are shifted down by their width minus
        /// 35 units.
        /// </summary>
        private static void OnWidthChanged(object sender, AxisYXZ axis)
        {
            if(  AxisYXZ.XAxis == axis || axis == AxisYXZ.YAxis)
            {
            
                FrameworkElement frameworkElement = sender as FrameworkElement;
                if (frameworkElement == null)
                    return;

                if (frameworkElement.HorizontalAlignment != HorizontalAlignment.Left)
                {
                    frameworkElement.HorizontalAlignment = HorizontalAlignment.Left;
                    frameworkElement.UpdateLayout();
                }
                frameworkElement.RenderTransform = new TranslateTransform()
                {
                    X = (-frameworkElement.ActualWidth / 2.0),
                    Y = (0.0)
                };
            }
            else if (axis == AxisYXZ.ZAxis)
            {
                FrameworkElement frameworkElement = sender as FrameworkElement;
                if (frameworkElement == null)
                    return;
                    
                frameworkElement.RenderTransform = new TranslateTransform()
                {
                    Y = frameworkElement.ActualWidth-35.0,
                    X = (0.0)
                };
            }
        }

        /// <summary>
        /// add gridlines
        /// </summary>
		private void DrawGridlines(AxisYXZ axis, Point3D point)
		{
			// Each case copies the points into a new array two longer and appends a start/end pair
			// from the label point: Z to (0.5, -0.5, z), Y to (-0.5, y, 0.5), X to (x, -0.5, 0.5).
			// These reach the drawn Lines only after SetInvibleCorner next rebuilds activeLines.
			switch (axis)
			{
				case AxisYXZ.ZAxis:
                    if (axesLabels.Count > counter)
                    {
                        Point3D point1 = new Point3D(0.5, -0.5, point.Z);
                        LinePoints = new Point3D[axisLinePoints.Length + 2];
                        axisLinePoints.CopyTo(LinePoints, 0);
                        LinePoints.SetValue(point, axisLinePoints.Length);
                        LinePoints.SetValue(point1, axisLinePoints.Length + 1);
                        axisLinePoints = LinePoints;
                        counter++;
                    }
                    break;
				case AxisYXZ.YAxis:
                    if (axesLabels.Count > counter && Vmode == VievingMode.SingleX)
                    {
                        Point3D point2 = new Point3D(-0.5, point.Y, 0.5);
                        LinePoints = new Point3D[axisLinePoints.Length + 2];
                        axisLinePoints.CopyTo(LinePoints, 0);
                        LinePoints.SetValue(point, axisLinePoints.Length);
                        LinePoints.SetValue(point2, axisLinePoints.Length + 1);
                        axisLinePoints = LinePoints;
                        counter++;
                    }
                    break;
                case AxisYXZ.XAxis:
                    if (axesLabels.Count > counter && Vmode == VievingMode. SingleY)
                    {
                        Point3D point3 = new Point3D(point.X, -0.5, 0.5);
                        LinePoints = new Point3D[axisLinePoints.Length + 2];
                        axisLinePoints.CopyTo(LinePoints, 0);
                        LinePoints.SetValue(point, axisLinePoints.Length);
                        LinePoints.SetValue(point3, axisLinePoints.Length + 1);
                        axisLinePoints = LinePoints;
                        counter++;
                    }
                    break;
				default:
					break;
			}
		}

        /// <summary>
        /// remove indices from active axes lines
        /// </summary>
        /// <param name="IndicesArray">the point array with the removed indicie</param>
        /// <param name="RemoveAt">the indicie to be removed</param>
        private Point3D[] RemoveIndices(Point3D[] IndicesArray, int RemoveAt)
        {
            // Returns a new array one shorter without the element at RemoveAt and leaves the input
            // unchanged; RemoveAt must be a valid index of the input.
            Point3D[] newIndicesArray = new Point3D[IndicesArray.Length - 1];

            int i = 0;
            int j = 0;
            while (i < IndicesArray.Length)
            {
                if (i != RemoveAt)
                {
                    newIndicesArray[j] = IndicesArray[i];
                    j++;
                }

                i++;
            }

            return newIndicesArray;
        }

        internal bool LabelsVisible
        {
            get { return labelsVisible; }
            set
            {
                // Raises an AxisLabels update only when the value actually changes.
                if (labelsVisible != value)
                {
                    labelsVisible = value;
                    if(triggerUpdate != null)
                        triggerUpdate.Invoke(UpdateType.AxisLabels);
                }
            }
        }


        private TriggerUpdateDelegate triggerUpdate;
        /// <summary>
        /// Handlers are combined into the private triggerUpdate delegate, which DoTriggerUpdate and
        /// LabelsVisible invoke only when it is non-null.
        /// </summary>
        internal event TriggerUpdateDelegate TriggerUpdate
        {
            add{
                triggerUpdate = (TriggerUpdateDelegate) Delegate.Combine(triggerUpdate, value);
            }
            remove{
                triggerUpdate = (TriggerUpdateDelegate) Delegate.Remove(triggerUpdate, value);
            }
        }
        private void AddLabel( double location )
        {
            // Z-axis values are shifted by +1 before serving as both dictionary key and label
            // text, so 0.5 is stored and shown as 1.5; with the default LabelFormat, 2 shows as
            // "2.0".
            if (activeAxisYXZ == AxisYXZ.ZAxis)
            {
                location = location + 1;
            }
            TextLabel textLabel = new TextLabel(Colors.Black, new FontFamily("Tahoma"), HorizontalAlignment.Left)
                                    {
                                        Text = location.ToString(LabelFormat)
                                    };
            if (axesLabels.ContainsKey(location))
                axesLabels[location] = textLabel;
            else
                axesLabels.Add(location, textLabel);
        }

        private void DoTriggerUpdate(UpdateType updateType)
        {
            if (triggerUpdate != null)
                triggerUpdate.Invoke(updateType);
        }

        /// <summary>
        /// Passed to UpdateLabelAxis through an Axis, the kind selects which gridlines and label
        /// offsets apply.
        /// </summary>
        public enum AxisYXZ
        {
            YAxis,
            XAxis,
            ZAxis
        }
    }
}
