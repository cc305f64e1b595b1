/*
 * A draggable, resizable tile that hosts one IItem's control on a Canvas. Pressing inside the
 * hosted control drags the whole tile. Pressing on the tile's own surface around the content panel
 * resizes it from the edge or corner under the pointer, and while hovering the cursor shape
 * follows that zone. Both paths add mouse deltas to a desired left-top and right-bottom pair and
 * pass that pair to the canvas's ConstrainMove or ConstrainResize on every move. Double-clicks
 * grow the tile toward neighbouring tiles or the canvas edge, and the remove button asks the
 * canvas to drop the tile.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DisplayWizard.Interfaces;
using ZenveNo.UI;

namespace DisplayWizard
{
    public partial class DisplayWizardItem : GradientUserControl
    {
        /// <summary>
        /// Edge or corner zone of the tile, as classified by GetResizePoint; it picks which desired
        /// coordinates a resize drag or a double-click changes.
        /// </summary>
        public enum ResizePoint
        {
            TopCenter,
            TopRight,
            MiddelRight,
            BottomRight,
            BottomCenter,
            BottomLeft,
            MiddelLeft,
            TopLeft
        }

        /// <summary>
        /// Delegates are kept in fields so each subscription and its later removal use the same
        /// instance as the drag state changes.
        /// </summary>
        private MouseEventHandler content_MouseMoveHandler;
        private MouseEventHandler displayWizardItem_MouseMoveResizeHandler;
        private MouseEventHandler displayWizardItem_MouseMoveCursorChangeHandler;
        private MouseEventHandler displayWizardItem_MouseUpHandler;
        private MouseEventHandler displayWizardItem_MouseDownHandler;
        private MouseEventHandler displayWizardItem_MouseDblclickHandler;

        /// <summary>
        /// Pointer position as the event location plus this.Location; only differences between
        /// successive values are used, so any fixed offset of the sending control inside the tile
        /// cancels out.
        /// </summary>
        private Point lastPoint;

        /// <summary>
        /// Zone the cursor was last shaped for, so Cursor is only reassigned when the zone changes.
        /// </summary>
        private ResizePoint cursorPoint;
        /// <summary>
        /// Captured on the last MouseDown on the tile itself and fixed for the whole drag;
        /// DisplayWizardItem_DoubleClick reuses it.
        /// </summary>
        private ResizePoint resizePoint;
        /// <summary>
        /// While true, MouseEnter and MouseLeave leave the handlers alone, so dragging past the
        /// tile's edge does not bring back the cursor-change handler mid-resize.
        /// </summary>
        private bool resizing;

        /// <summary>
        /// Wanted bounds as two corners, kept apart from Location and Size so mouse deltas keep
        /// adding up whatever the canvas makes of each request.
        /// </summary>
        private Point desiredLeftTop;
        private Point desiredRightBottom;

        private Canvas canvas;
        
        public DisplayWizardItem(Canvas canvas)
        {
            InitializeComponent();

            this.canvas = canvas;

            content_MouseMoveHandler = new MouseEventHandler(moveBar_MouseMove);
            displayWizardItem_MouseMoveResizeHandler = new MouseEventHandler(DisplayWizardItem_MouseMoveResize);
            displayWizardItem_MouseMoveCursorChangeHandler = new MouseEventHandler(DisplayWizardItem_MouseMoveChangeCursor);
            displayWizardItem_MouseDownHandler = new MouseEventHandler(movebar_MouseDown);
            displayWizardItem_MouseUpHandler = new MouseEventHandler(moveBar_MouseUp);
            displayWizardItem_MouseDblclickHandler = new MouseEventHandler(panelMoveBar_DoubleClick);

            desiredLeftTop = this.Location;
            desiredRightBottom = this.Location;
            desiredRightBottom.Offset(this.Width, this.Height);
            
        }

        private void moveBar_MouseMove(object sender, MouseEventArgs e)
        {
            Point newPoint = e.Location;
            // Adding this.Location gives a frame that does not shift when the tile itself moves,
            // so the delta follows the mouse rather than the tile's own movement.
            newPoint.Offset(this.Location);

            // Both corners shift by the same delta, keeping the size; lastPoint (150,80) and
            // newPoint (155,78) move the desired rectangle by (5,-2).
            desiredLeftTop.X += newPoint.X - lastPoint.X;
            desiredLeftTop.Y += newPoint.Y - lastPoint.Y;
            desiredRightBottom.X += newPoint.X - lastPoint.X;
            desiredRightBottom.Y += newPoint.Y - lastPoint.Y;

            lastPoint = newPoint;

            this.SuspendLayout();
            canvas.ConstrainMove(this, desiredLeftTop, desiredRightBottom);
            this.ResumeLayout();
        }

        /// <summary>
        /// Detaches the drag handler from the control it was attached to, which ends the move.
        /// </summary>
        private void moveBar_MouseUp(object sender, MouseEventArgs e)
        {
            ((Control)sender).MouseMove -= content_MouseMoveHandler;
        }

        private void movebar_MouseDown(object sender, MouseEventArgs e)
        {
            // Resets the desired corners from the actual bounds so each drag starts where the tile
            // really is, then attaches the move handler only to the pressed control.
            this.BringToFront();
            lastPoint = e.Location;
            lastPoint.Offset(this.Location);

            desiredLeftTop = this.Location;
            desiredRightBottom = this.Location;
            desiredRightBottom.Offset(this.Width, this.Height);

            ((Control)sender).MouseMove += content_MouseMoveHandler;
        }


        private void DisplayWizardItem_MouseDown(object sender, MouseEventArgs e)
        {
            // Swaps the cursor-change handler for the resize handler, so hovering logic stops
            // until MouseUp swaps them back.
            resizing = true;
            lastPoint = e.Location;
            lastPoint.Offset(this.Location);

            desiredLeftTop = this.Location;
            desiredRightBottom = this.Location;
            desiredRightBottom.Offset(this.Width, this.Height);

            resizePoint = GetResizePoint(e.Location);

            MouseMove -= displayWizardItem_MouseMoveCursorChangeHandler;
            this.MouseMove += displayWizardItem_MouseMoveResizeHandler;
        }
        private void DisplayWizardItem_MouseUp(object sender, MouseEventArgs e)
        {
            resizing = false;
            MouseMove -= displayWizardItem_MouseMoveResizeHandler;
            this.MouseMove += displayWizardItem_MouseMoveCursorChangeHandler;
        }

        private void DisplayWizardItem_MouseMoveResize(object sender, MouseEventArgs e)
        {
            // The delta is applied only to the coordinates the grabbed zone owns; the opposite
            // edges stay fixed.
            Point offset = new Point();

            Point newPoint = e.Location;
            newPoint.Offset(this.Location);

            offset.X = newPoint.X - lastPoint.X;
            offset.Y = newPoint.Y - lastPoint.Y;
            lastPoint = newPoint;

            // Dragging BottomRight by (4,-3) adds 4 to desiredRightBottom.X and -3 to its Y, while
            // TopCenter would only add -3 to desiredLeftTop.Y.
            switch (resizePoint)
            {
                case ResizePoint.TopCenter:
                    desiredLeftTop.Y += offset.Y;
                    break;
                case ResizePoint.BottomCenter:
                    desiredRightBottom.Y += offset.Y;
                    break;
                case ResizePoint.TopRight:
                    desiredRightBottom.X += offset.X;
                    desiredLeftTop.Y += offset.Y;
                    break;
                case ResizePoint.BottomLeft:
                    desiredRightBottom.Y += offset.Y;
                    desiredLeftTop.X += offset.X;
                    break;
                case ResizePoint.MiddelRight:
                    desiredRightBottom.X += offset.X;
                    break;
                case ResizePoint.MiddelLeft:
                    desiredLeftTop.X += offset.X;
                    break;
                case ResizePoint.BottomRight:
                    desiredRightBottom.X += offset.X;
                    desiredRightBottom.Y += offset.Y;
                    break;
                case ResizePoint.TopLeft:
                    desiredLeftTop.X += offset.X;
                    desiredLeftTop.Y += offset.Y;
                    break;
            }

            this.SuspendLayout();
            // The zone is passed on so the canvas knows which edges are being moved.
            canvas.ConstrainResize(this, desiredLeftTop, desiredRightBottom, resizePoint);
            this.ResumeLayout();
        }

        private void DisplayWizardItem_MouseMoveChangeCursor(object sender, MouseEventArgs e)
        {
            ResizePoint newPoint = GetResizePoint(e.Location);

            // Only a zone change reassigns Cursor, avoiding a cursor set on every mouse move.
            if (newPoint != cursorPoint)
            {
                cursorPoint = newPoint;

                switch (cursorPoint)
                {
                    case ResizePoint.TopCenter:
                    case ResizePoint.BottomCenter:
                        this.Cursor = Cursors.SizeNS;
                        break;
                    case ResizePoint.TopRight:
                    case ResizePoint.BottomLeft:
                        this.Cursor = Cursors.SizeNESW;
                        break;
                    case ResizePoint.MiddelRight:
                    case ResizePoint.MiddelLeft:
                        this.Cursor = Cursors.SizeWE;
                        break;
                    case ResizePoint.BottomRight:
                    case ResizePoint.TopLeft:
                        this.Cursor = Cursors.SizeNWSE;
                        break;
                }
            }
        }

        private void DisplayWizardItem_MouseEnter(object sender, EventArgs e)
        {
            if (!resizing)
                this.MouseMove += displayWizardItem_MouseMoveCursorChangeHandler;
        }

        private void DisplayWizardItem_MouseLeave(object sender, EventArgs e)
        {
            if(!resizing)
                this.MouseMove -= displayWizardItem_MouseMoveCursorChangeHandler;
        }

        /// <summary>
        /// Top and bottom bands are 10 pixels deep, with 10-pixel corners. For a 200×100 tile,
        /// (5,3) is TopLeft, (100,3) TopCenter, (50,95) BottomCenter, since 95 ≥ 90 and 50 lies in
        /// [10,190).
        /// </summary>
        private ResizePoint GetResizePoint(Point position)
        {
            if (position.Y < 10)
            {
                if (position.X < 10)
                    return ResizePoint.TopLeft;
                else if (position.X < this.Width - 10)
                    return ResizePoint.TopCenter;
                else
                    return ResizePoint.TopRight;
            }
            else if (position.Y < this.Height - 10)
            {
                // Between the bands the tile is split at half its width, so (195,50) and (101,50)
                // both give MiddelRight on a 200-wide tile.
                if (position.X < this.Width / 2)
                    return ResizePoint.MiddelLeft;
                else
                    return ResizePoint.MiddelRight;
            }
            else
            {
                if (position.X < 10)
                    return ResizePoint.BottomLeft;
                else if (position.X < this.Width - 10)
                    return ResizePoint.BottomCenter;
                else
                    return ResizePoint.BottomRight;
            }
        }

        /// <summary>
        /// Hands removal to the canvas; the tile does not detach itself.
        /// </summary>
        private void iconButton1_Click(object sender, EventArgs e)
        {
            canvas.RemoveItem(this);
        }


        /// <summary>
        /// Keeps the desired left-top and recomputes right-bottom. Left-top (20,30) with size
        /// 100×50 gives right-bottom (120,80), sent as a BottomRight resize so the top-left stays
        /// anchored.
        /// </summary>
        public Size DesiredSize
        {
            set
            {
                desiredRightBottom.X = desiredLeftTop.X + value.Width;
                desiredRightBottom.Y = desiredLeftTop.Y + value.Height;
                canvas.ConstrainResize(this, desiredLeftTop, desiredRightBottom, ResizePoint.BottomRight);
            }
        }


        /// <summary>
        /// Moves the desired rectangle while keeping its width and height. Corners (20,30)-(120,80)
        /// with value (50,10) become (50,10)-(150,60); right-bottom is computed before left-top is
        /// overwritten, because it needs the old left-top.
        /// </summary>
        public Point DesiredLocation
        {

            set
            {
                desiredRightBottom.X = value.X + (desiredRightBottom.X - desiredLeftTop.X);
                desiredRightBottom.Y = value.Y + (desiredRightBottom.Y - desiredLeftTop.Y);
                desiredLeftTop.X = value.X;
                desiredLeftTop.Y = value.Y;


                canvas.ConstrainMove(this, desiredLeftTop, desiredRightBottom);

            }
        }

        private DisplayWizard.Interfaces.IItem item;
        public DisplayWizard.Interfaces.IItem Content
        {
            // Reading the content detaches the drag handlers from its control tree before
            // returning it.
            get { RemoveMoveEvents(item.Control); return item; }
            set
            {
                // The panel is cleared and the remove button re-added before the new control, so
                // only one hosted control sits beside the button.
                item = value;
                item.Control.Dock = DockStyle.Fill;
                content.Controls.Clear();
                content.Controls.Add(iconButton1);
                content.Controls.Add(item.Control);

                AddMoveEvents(item.Control);
            }
        }

        /// <summary>
        /// Handlers go on the control and, recursively, on every descendant present now, so
        /// pressing anywhere in the hosted content starts a tile drag.
        /// </summary>
        private void AddMoveEvents(Control control)
        {
            control.MouseDown += displayWizardItem_MouseDownHandler;
            control.MouseUp += displayWizardItem_MouseUpHandler;
            control.MouseDoubleClick += displayWizardItem_MouseDblclickHandler;

            if (control.Controls != null && control.Controls.Count > 0)
                foreach (Control childControl in control.Controls)
                    AddMoveEvents(childControl);
        }

        private void RemoveMoveEvents(Control control)
        {
            control.MouseDown -= displayWizardItem_MouseDownHandler;
            control.MouseUp -= displayWizardItem_MouseUpHandler;
            control.MouseDoubleClick -= displayWizardItem_MouseDblclickHandler;

            if (control.Controls != null && control.Controls.Count > 0)
                foreach (Control childControl in control.Controls)
                    RemoveMoveEvents(childControl);
        }

        /// <summary>
        /// Grows in all four directions. Each step reads the current bounds, so whatever an earlier
        /// step changed affects the overlap tests of the later ones.
        /// </summary>
        private void panelMoveBar_DoubleClick(object sender, EventArgs e)
        {
            resizeMaxUp();
            resizeMaxRight();
            resizeMaxDown();
            resizeMaxLeft();
        }

        /// <summary>
        /// Starts at the canvas top (0) and stops at the lowest bottom edge among other tiles that
        /// start higher and overlap horizontally. With this tile at Left 100, Right 200, and
        /// another at Left 150, Right 250, Bottom 80, the goal becomes 80.
        /// </summary>
        private void resizeMaxUp()
        {
            int goal = 0;
            // The foreach casts every element of GetControls to DisplayWizardItem, so any other
            // control type there throws InvalidCastException.
            foreach (DisplayWizardItem c in canvas.GetControls())
                if (c != this && c.Top < Top && intervalOverlap(c.Left, c.Right, Left, Right) && c.Bottom > goal)
                    goal = c.Bottom;

            canvas.ConstrainResize(this, new Point(Left, goal), new Point(Right, Bottom), ResizePoint.TopCenter);
        }

        private void resizeMaxDown()
        {
            // Starts at the canvas height and stops at the highest top edge among other tiles
            // reaching further down that overlap horizontally.
            int goal = canvas.GetSize().Height;

            foreach (DisplayWizardItem c in canvas.GetControls())
                if (c != this && c.Bottom > Bottom && intervalOverlap(c.Left, c.Right, Left, Right) && c.Top < goal)
                    goal = c.Top;

            canvas.ConstrainResize(this, new Point(Left, Top), new Point(Right, goal), ResizePoint.BottomCenter);
        }

        private void resizeMaxLeft()
        {
            // Mirror of resizeMaxUp along X: starts at 0 and takes the rightmost right edge of
            // vertically overlapping tiles that start further left.
            int goal = 0;

            foreach (DisplayWizardItem c in canvas.GetControls())
                if (c != this && c.Left < Left && intervalOverlap(c.Top, c.Bottom, Top, Bottom) && c.Right > goal)
                    goal = c.Right;

            canvas.ConstrainResize(this, new Point(goal, Top), new Point(Right, Bottom), ResizePoint.MiddelLeft);
        }

        private void resizeMaxRight()
        {
            // Starts at the canvas width and takes the leftmost left edge of vertically
            // overlapping tiles reaching further right.
            int goal = canvas.GetSize().Width;

            foreach (DisplayWizardItem c in canvas.GetControls())
                if (c != this && c.Right > Right && intervalOverlap(c.Top, c.Bottom, Top, Bottom) && c.Left < goal)
                    goal = c.Left;

            canvas.ConstrainResize(this, new Point(Left, Top), new Point(goal, Bottom), ResizePoint.MiddelRight);
        }

        /// <summary>
        /// Intervals that only touch do not count: [0,10] and [10,20] give false, while [0,10] and
        /// [5,20] give true through the startB check.
        /// </summary>
        private static bool intervalOverlap(int startA, int stopA, int startB, int stopB)
        {
            // test if either interval ends before the other begins

            if (stopA < startB) return false;
            else if (stopB < startA) return false;

            //test if they overlap

            else if (startA >= startB && startA < stopB) return true;
            else if (stopA >= startB && stopB < stopB) return true;
            else if (startB >= startA && startB < stopA) return true;

            //else they do not overlap
            else return false;
        }

        /// <summary>
        /// Grows toward the edges of the zone captured by the last MouseDown on the tile, so
        /// double-clicking the BottomRight corner extends down and then right.
        /// </summary>
        private void DisplayWizardItem_DoubleClick(object sender, EventArgs e)
        {
            switch (resizePoint)
            {
                case ResizePoint.TopCenter:
                    resizeMaxUp();
                    break;
                case ResizePoint.BottomCenter:
                    resizeMaxDown();
                    break;
                case ResizePoint.TopRight:
                    resizeMaxUp();
                    resizeMaxRight();
                    break;
                case ResizePoint.BottomLeft:
                    resizeMaxDown();
                    resizeMaxLeft();
                    break;
                case ResizePoint.MiddelRight:
                    resizeMaxRight();
                    break;
                case ResizePoint.MiddelLeft:
                    resizeMaxLeft();
                    break;
                case ResizePoint.BottomRight:
                    resizeMaxDown();
                    resizeMaxRight();
                    break;
                case ResizePoint.TopLeft:
                    resizeMaxUp();
                    resizeMaxLeft();
                    break;
            }

        }

    }
}
