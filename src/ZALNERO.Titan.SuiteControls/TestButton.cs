/*
 * Paints a rounded gradient button for one test, with a tick box at the left, the test name, and
 * an optional round data mark at the right. A left press near the tick box is remembered in
 * OnMouseDown, so the click that follows toggles Checked instead of raising Click. Any other click
 * goes through as a normal Click. Checked raises CheckedStateChanged only on a real change, Active
 * raises Activated only when it turns on, and every property that affects the look repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZenveNo.UI;

namespace ZALNERO.Titan.SuiteControls
{
    /// <summary>
    /// The button of one test in a module's test list: a tick box that marks the test for the
    /// automatic run, the test's name, and a mark when the test has data. The active button (the
    /// current test) is drawn lit. Clicking the tick box only ticks; clicking elsewhere clicks.
    /// </summary>
    public class TestButton : UserControl
    {
        /// <summary>
        /// The side of the tick box in pixels; BoxBounds and the click zone are derived from it.
        /// </summary>
        private const int BoxSize = 14;
        private const int Radius = 6;

        private bool isChecked;
        private bool active;
        private bool hasDataChecked;
        private bool checkboxEnabled = true;
        /// <summary>
        /// Set when a mouse button is pressed and read by the click that follows; it decides
        /// whether that click toggles the box or is passed on.
        /// </summary>
        private bool mouseDownOnBox;
        private ContentAlignment textAlign = ContentAlignment.MiddleLeft;

        /// <summary>
        /// The button became the active one.
        /// </summary>
        public event EventHandler Activated;

        /// <summary>
        /// The tick box changed, by the user or by code.
        /// </summary>
        public event EventHandler CheckedStateChanged;

        public TestButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            Size = new Size(200, 32);
            ForeColor = Color.White;
            Font = Fonts.Normal;
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// These attributes show Text in the designer and serialize it. The setter repaints because
        /// OnPaint draws the text.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                // Setting the same value does nothing, so CheckedStateChanged fires only on an
                // actual change, whether the user or code made it.
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                Invalidate();
                if (CheckedStateChanged != null)
                {
                    CheckedStateChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Whether the button is the current one; becoming active raises Activated.
        /// </summary>
        public bool Active
        {
            get { return active; }
            set
            {
                if (active == value)
                {
                    return;
                }
                active = value;
                Invalidate();
                // Becoming inactive only repaints; Activated is raised only when the button turns
                // active.
                if (active && Activated != null)
                {
                    Activated(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Shows the mark that the test has data.
        /// </summary>
        public bool HasDataChecked
        {
            get { return hasDataChecked; }
            set
            {
                hasDataChecked = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Whether the tick box can be changed by the user.
        /// </summary>
        public bool CheckboxEnabled
        {
            get { return checkboxEnabled; }
            set
            {
                checkboxEnabled = value;
                Invalidate();
            }
        }

        public ContentAlignment TextAlign
        {
            get { return textAlign; }
            set
            {
                textAlign = value;
                Invalidate();
            }
        }

        private Rectangle BoxBounds
        {
            // The box is 6 pixels from the left and centred vertically: at the default height of
            // 32 its top is at (32 - 14) / 2 = 9.
            get { return new Rectangle(6, (Height - BoxSize) / 2, BoxSize, BoxSize); }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The box zone reaches 4 pixels past the box, so with the box spanning x 6 to 20, any
            // left press below x 24 counts. A press elsewhere, or with another button, clears the
            // flag.
            mouseDownOnBox = e.Button == MouseButtons.Left && e.X < BoxBounds.Right + 4;
            base.OnMouseDown(e);
        }

        protected override void OnClick(EventArgs e)
        {
            // A click that started on the box is consumed here and Click is not raised, even when
            // the box cannot be changed. The flag is cleared so the next click is judged afresh.
            if (mouseDownOnBox)
            {
                mouseDownOnBox = false;
                if (checkboxEnabled && Enabled)
                {
                    Checked = !Checked;
                }
                return;
            }
            base.OnClick(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Painting depends on Enabled (gray fill, gray text, light gray box), so the control
            // redraws when Enabled changes.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // One pixel less in width and height keeps the right and bottom edges of the shape
            // inside the control.
            var bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            Color color = Enabled ? BackColor : Color.Gray;
            // The active button gets a much lighter top colour (factor 0.6 instead of 0.2);
            // together with the white outline, this marks it as the current test.
            Color light = ControlPaint.Light(color, active ? 0.6f : 0.2f);
            Shapes.DrawGradientRectangle(g, bounds, Radius, light, color, 90);
            if (active)
            {
                // The outline path is inset by one pixel so the 2-pixel pen is not cut off at the
                // control's edges.
                using (var pen = new Pen(Color.White, 2f))
                using (GraphicsPath path = Shapes.GetRectanglePath(Rectangle.Inflate(bounds, -1, -1), Corners.All, Radius))
                    g.DrawPath(pen, path);
            }

            Rectangle box = BoxBounds;
            // The box is white only when both the box and the control are enabled; otherwise it is
            // light gray.
            using (var brush = new SolidBrush(checkboxEnabled && Enabled ? Color.White : Color.LightGray))
                g.FillRectangle(brush, box);
            g.DrawRectangle(Pens.DimGray, box);
            if (isChecked)
            {
                // The tick is two line segments: from the left middle down to near the bottom
                // centre, then up to the top right of the box.
                using (var pen = new Pen(Color.Black, 2f))
                    g.DrawLines(pen, new[]
                    {
                        new Point(box.X + 3, box.Y + box.Height / 2),
                        new Point(box.X + box.Width / 2 - 1, box.Bottom - 3),
                        new Point(box.Right - 3, box.Y + 3)
                    });
            }

            // Room for the data mark is taken off the text width. At 200 by 32 the mark takes 16 +
            // 4 = 20, so the text starts at x 26 and is 200 - 20 - 10 - 20 = 150 pixels wide.
            int markWidth = hasDataChecked ? Height / 2 + 4 : 0;
            var textArea = new Rectangle(box.Right + 6, 0, Width - box.Right - 10 - markWidth, Height);
            Shapes.DrawText(g, textArea, Text, Font, textAlign, Enabled ? ForeColor : SystemColors.GrayText);

            if (hasDataChecked)
            {
                // The mark is a circle half the control's height across, 6 pixels from the right
                // edge. At 200 by 32 it is 16 across at x 178, y 8, with a white tick inside
                // placed at quarters of its diameter.
                int d = Height / 2;
                var mark = new Rectangle(Width - d - 6, (Height - d) / 2, d, d);
                using (var brush = new SolidBrush(Colors.GreenMedium))
                    g.FillEllipse(brush, mark);
                using (var pen = new Pen(Color.White, 2f))
                    g.DrawLines(pen, new[]
                    {
                        new Point(mark.X + d / 4, mark.Y + d / 2),
                        new Point(mark.X + d / 2 - 1, mark.Bottom - d / 4),
                        new Point(mark.Right - d / 4, mark.Y + d / 4)
                    });
            }
        }
    }
}
