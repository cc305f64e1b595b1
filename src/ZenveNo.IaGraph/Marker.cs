/*
 * Base for chart markers that sit at a data-space position and are moved by screen coordinates or
 * arrow keys. Setting ScreenPosition clamps the point to the coordinate rectangle, converts it
 * back through the coordinate system, snaps each movable axis to its sorted list of valid values
 * and marks positionChanged. The render step then uses that flag to run UpdateUi. Both position
 * setters raise MarkerMoved, and the mouse helper methods forward events to subscribers.
 * Subclasses supply hit testing and may report their size through MarkerWidth and MarkerHight.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.MathTools;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.IaGraph
{
    public abstract partial class Marker : GuiElement
    {
        protected internal bool xPositionMoveable;
        protected internal bool yPositionMoveable;
        protected internal XYPoint position;
        /// <summary>
        /// Tells the render step that UpdateUi must run; it is cleared after that run.
        /// </summary>
        protected internal bool positionChanged;
        /// <summary>
        /// Kept sorted ascending by the setters below, because BinarySearch in ScreenPosition
        /// relies on that order. An empty list means the axis is not snapped.
        /// </summary>
        private List<double> validXPositions=new List<double>();
        private List<double> validYPositions=new List<double>();
        public CoordinateSystem CoordinateSystem
        {
            get { return coordinateSystem; }
            set { coordinateSystem = value; }
        }
        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                uiChanged = true;
            }
        }
        public XYPoint Position
        {
            get { return position;  }
            set
            {
                // Sets both flags and raises MarkerMoved even when the value is unchanged. Unlike
                // ScreenPosition, it does not invalidate the parent.
                position = value;
                positionChanged = true;
                uiChanged = true;
                if (MarkerMoved != null) MarkerMoved(position);
            }
        }
        public Point ScreenPosition
        {
            get { return coordinateSystem.ToScreen(position); }
            set
            {
                Point markerScreenPosition = value;
                // Points outside the coordinate rectangle are pulled to its nearest edge, so a
                // drag past the plot stops at the border.
                if (markerScreenPosition.X < coordRect.Left) 
                    markerScreenPosition.X = coordRect.Left;
                else if (markerScreenPosition.X > coordRect.Right)
                    markerScreenPosition.X = coordRect.Right;

                if (markerScreenPosition.Y < coordRect.Top)
                    markerScreenPosition.Y = coordRect.Top;
                else if (markerScreenPosition.Y > coordRect.Bottom)
                    markerScreenPosition.Y = coordRect.Bottom;

                XYPoint MarkerPosition = coordinateSystem.FromScreen(markerScreenPosition);

                if (xPositionMoveable)
                {
                    if (validXPositions.Count > 0)
                    {
                        // A negative result is the bitwise complement of the insertion point. With
                        // valid X {1, 2, 4}, 0.5 gives index 0 and snaps to 1, and 5 gives index 3
                        // (the count) and snaps to 4. For 3.4 the index is 2, so
                        // IaMath.ClosestValue receives 2 and 4; an exact hit keeps the value.
                        int index = validXPositions.BinarySearch(MarkerPosition.X);
                        if (index < 0)
                        {
                            index = ~index;
                            if (index == 0)
                                MarkerPosition.X = validXPositions[0];
                            else if (index == validXPositions.Count)
                                MarkerPosition.X = validXPositions[validXPositions.Count - 1];
                            else
                                MarkerPosition.X = IaMath.ClosestValue(MarkerPosition.X,
                                  validXPositions[index - 1], validXPositions[index]);
                        }
                    }
                    // positionChanged is raised only on a real change, so the next render skips
                    // UpdateUi when the snapped value is the same.
                    if (position.X != MarkerPosition.X)
                    {
                        position.X = MarkerPosition.X;
                        positionChanged = true;
                    }
                }
                // Same snapping as for X, using validYPositions.
                if (yPositionMoveable)
                {
                    if (validYPositions.Count > 0)
                    {
                        int index = validYPositions.BinarySearch(MarkerPosition.Y);
                        if (index < 0)
                        {
                            index = ~index;
                            if (index == 0)
                                MarkerPosition.Y = validYPositions[0];
                            else if (index == validYPositions.Count)
                                MarkerPosition.Y = validYPositions[validYPositions.Count - 1];
                            else
                                MarkerPosition.Y = IaMath.ClosestValue(MarkerPosition.Y,
                                  validYPositions[index - 1], validYPositions[index]);
                        }
                    }
                    if (position.Y != MarkerPosition.Y)
                    {
                        position.Y = MarkerPosition.Y;
                        positionChanged = true;
                    }
                }
                // MarkerMoved and the repaint happen on every call, even when neither axis is
                // movable or nothing changed. uiChanged is not set here.
                if (MarkerMoved != null) MarkerMoved(position);
                parent.Invalidate();
            }

        }

        public void SetValidXPositions(IEnumerable<double> positions)
        {
            // Replaces the list rather than adding to it. Duplicates are kept, and the sort keeps
            // the binary search valid. An empty sequence turns snapping off for X.
            validXPositions.Clear();
            foreach (double pos in positions)
            {
                double position = (double)pos;
                validXPositions.Add(position);
            }
            validXPositions.Sort();
        }

        public void SetValidYPositions(IEnumerable<double> positions)
        {
            validYPositions.Clear();
            foreach (double pos in positions)
            {
                double position = (double)pos;
                validYPositions.Add(position);
            }
            validYPositions.Sort();
        }
        /// <summary>
        /// Steps to the neighbouring entry of the sorted list and applies it through Position, so
        /// the flags and MarkerMoved follow. Returns false when the X list is empty (for Up and
        /// Down too), when the current coordinate is not exactly one of the entries, when it is
        /// already at the end of the list, or for any other key.
        /// </summary>
        public bool MoveToNextValidPosition(Key key)
        {
            if (validXPositions.Count <= 0) return false;
            if ((key == Key.Left) || (key == Key.Right))
            {
                for (int i = 0; i < validXPositions.Count; i++)
                    if (key == Key.Left)
                    {
                        // Left moves to the previous, smaller X. For example, X 2 in {1, 2, 4}
                        // becomes 1, while X 1 stays put and the method returns false.
                        if ((validXPositions[i] == position.X) && (i > 0))
                        {
                            position.X = validXPositions[i - 1];
                            Position = position;
                            return true;
                        }
                    }
                    else
                        if ((key == Key.Right) && (validXPositions[i] == position.X) &&
                            (i < (validXPositions.Count - 1)))
                        {
                            position.X = validXPositions[i + 1];
                            Position = position;
                            return true;
                        }
                return false;
            }
            else if ((key == Key.Up) || (key == Key.Down))
            {
                for (int i = 0; i < validYPositions.Count; i++)
                    if (key == Key.Down)
                    {
                        // Down moves to the next, larger Y value in the list, and Up moves to the
                        // previous, smaller one.
                        if ((validYPositions[i] == position.Y) &&
                            (i < (validYPositions.Count - 1)))
                        {
                            position.Y = validYPositions[i + 1];
                            Position = position;
                            return true;
                        }
                    }
                    else
                        if ((key == Key.Up) && (validYPositions[i] == position.Y) &&
                            (i > 0))
                        {
                            position.Y = validYPositions[i - 1];
                            Position = position;
                            return true;
                        }
                return false;
            }
            return false;
        }
        public event MarkerMovedDelegate MarkerMoved;
        public event MarkerMouseClickedDelegate MouseClicked;
        public event MarkerMouseEnter MouseEnter;
        public event MarkerMouseLeave MouseLeave;
        public event MarkerMouseDown MouseDown;
        public event MarkerMouseUp MouseUp;
         /// <summary>
         /// Each helper raises its event only if it has subscribers and passes the given marker on
         /// as the sender.
         /// </summary>
         public void OnMouseDown(object marker, MouseEventArgs e)
        {
            if (MouseDown != null) MouseDown(marker, e);
         }
        public void OnMouseUp(object marker, MouseEventArgs e)
        {
            if (MouseUp != null) MouseUp(marker, e);
        }
        public void OnMouseClicked(object marker, MouseEventArgs e)
        {
            if (MouseClicked != null) MouseClicked(marker, e);
        }
        public void OnMouseLeave(object marker, EventArgs e)
        {
            if (MouseLeave != null) MouseLeave(marker, e);
        }
        public void OnMouseEnter(object marker, EventArgs e)
        {
            if (MouseEnter != null) MouseEnter(marker, e);
        }
        protected override void DoDispose()
        {
            base.DoDispose();
        }
        /// <summary>
        /// Subclasses test a screen point against their own drawn area.
        /// </summary>
        internal abstract bool IsMouseOver(Point Location);
        /// <summary>
        /// Defaults to 0 for markers that report no area; CurveTextMarker returns its text box size
        /// instead.
        /// </summary>
        internal virtual int MarkerWidth
        {
            get { return 0; }
        }
        internal virtual int MarkerHight
        {
            get { return 0; }
        }

        }
}
