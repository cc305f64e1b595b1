/*
 * Draws a horizontal slider in one of four styles and keeps an integer Value clamped between
 * Minimum and Maximum. Mouse and key handlers turn input into a target value and pass it to
 * UserSet, which assigns Value and then raises Scroll. PositionOf and ValueAt convert between
 * values and pixels along the Track rectangle, which is derived from the control's size and
 * ThumbSize. The dragging flag is set on a mouse press on the thumb and cleared on release, and
 * only while it is set do mouse moves change the value. Value raises ValueChanged only when the
 * clamped result differs from the stored one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A horizontal slider picking a whole number between Minimum and Maximum, by mouse (drag the
    /// thumb or click beside it) or keyboard (arrows, Page Up/Down, Home, End).
    /// </summary>
    [DefaultEvent("ValueChanged")]
    public class Slider : Control
    {
        /// <summary>
        /// The slider styles.
        /// </summary>
        public enum PaintTypes
        {
            /// <summary>A thin track and a rounded thumb.</summary>
            Standard,
            /// <summary>The track filled up to the thumb in the fore colour.</summary>
            Custom,
            /// <summary>A pointer above a track marked in sections.</summary>
            PointerAndSections,
            /// <summary>A rounded bar filled up to the value, the whole width at Maximum.</summary>
            RoundedPraise100percent
        }

        private int minimum;
        private int maximum = 100;
        private int value;
        private int smallChange = 1;
        private int largeChange = 10;
        private int thumbSize = 11;
        private bool snap;
        /// <summary>
        /// Set by OnMouseDown when a press starts a drag, and cleared by OnMouseUp.
        /// </summary>
        private bool dragging;
        private PaintTypes paintType = PaintTypes.Standard;

        public Slider()
        {
            // ResizeRedraw is needed because the track and thumb positions come from Width and
            // Height, and Selectable together with TabStop lets the control take focus for the
            // keys.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor, true);
            TabStop = true;
            ForeColor = Colors.Blue;
        }

        /// <summary>
        /// Raised whenever Value changes.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Raised when the user moves the slider.
        /// </summary>
        public event ScrollEventHandler Scroll;

        [DefaultValue(0)]
        public int Minimum
        {
            get { return minimum; }
            set
            {
                // Raising Maximum keeps the range non-empty, and assigning Value to itself
                // re-clamps it. With a range of 0..100 and a value of 5, setting Minimum to 50
                // leaves Maximum at 100 and moves Value to 50, which raises ValueChanged. Setting
                // Minimum to 200 makes Maximum 200 and Value 200.
                minimum = value;
                if (maximum < minimum)
                    maximum = minimum;
                Value = this.value;
                Invalidate();
            }
        }

        [DefaultValue(100)]
        public int Maximum
        {
            get { return maximum; }
            set
            {
                // Mirrors Minimum: lowering Maximum below Minimum drags Minimum down with it, then
                // Value is re-clamped.
                maximum = value;
                if (minimum > maximum)
                    minimum = maximum;
                Value = this.value;
                Invalidate();
            }
        }

        /// <summary>
        /// The value, kept between Minimum and Maximum.
        /// </summary>
        [DefaultValue(0)]
        public int Value
        {
            get { return value; }
            set
            {
                // Clamps before comparing, so an out-of-range assignment that clamps to the
                // current value neither repaints nor raises ValueChanged.
                int v = Math.Max(minimum, Math.Min(maximum, value));
                if (v == this.value)
                    return;
                this.value = v;
                Invalidate();
                OnValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The step of the arrow keys (and of Snap).
        /// </summary>
        [DefaultValue(1)]
        public int SmallChange
        {
            get { return smallChange; }
            set { smallChange = Math.Max(1, value); }
        }

        /// <summary>
        /// The step of Page Up/Down and of a click beside the thumb.
        /// </summary>
        [DefaultValue(10)]
        public int LargeChange
        {
            get { return largeChange; }
            set { largeChange = Math.Max(1, value); }
        }

        /// <summary>
        /// The width of the thumb in pixels.
        /// </summary>
        [DefaultValue(11)]
        public int ThumbSize
        {
            get { return thumbSize; }
            set { thumbSize = Math.Max(3, value); Invalidate(); }
        }

        /// <summary>
        /// Dragging the thumb keeps the value on whole steps of SmallChange from Minimum.
        /// </summary>
        [DefaultValue(false)]
        public bool Snap
        {
            get { return snap; }
            set { snap = value; }
        }

        /// <summary>
        /// The style the slider is drawn in.
        /// </summary>
        [DefaultValue(PaintTypes.Standard)]
        public PaintTypes PaintType
        {
            get { return paintType; }
            set { paintType = value; Invalidate(); }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        protected virtual void OnScroll(ScrollEventArgs e)
        {
            if (Scroll != null)
                Scroll(this, e);
        }

        private Rectangle Track
        {
            get
            {
                // Insets the track by half a thumb plus one pixel on each side, so a thumb centred
                // at either end stays inside the control. With ThumbSize 11 and a width of 200,
                // half is 6 and the track runs from x 6 with a width of 188. Its height is 4,
                // centred vertically.
                int half = thumbSize / 2 + 1;
                return new Rectangle(half, Height / 2 - 2, Math.Max(1, Width - 2 * half), 4);
            }
        }

        private int PositionOf(int v)
        {
            Rectangle track = Track;
            // An empty range would divide by zero, so every value maps to the left end.
            if (maximum == minimum)
                return track.Left;
            // The long cast keeps the product from overflowing int on wide ranges. With a range of
            // 0..100 and the 188-pixel track above, a value of 50 gives 6 + 50*188/100 = 100.
            return track.Left + (int)((long)(v - minimum) * track.Width / (maximum - minimum));
        }

        private int ValueAt(int x)
        {
            Rectangle track = Track;
            // x is not limited to the track, so the fraction can fall below 0 or rise above 1, and
            // the final clamp brings the result back into range. With the track above, x = 100
            // gives (100-6)/188 = 0.5, which is value 50.
            double fraction = track.Width == 0 ? 0 : (double)(x - track.Left) / track.Width;
            int v = minimum + (int)Math.Round(fraction * (maximum - minimum));
            if (snap)
                v = minimum + (int)Math.Round((double)(v - minimum) / smallChange) * smallChange;
            return Math.Max(minimum, Math.Min(maximum, v));
        }

        private void UserSet(int v, ScrollEventType type)
        {
            // Scroll is raised even when the clamped value did not change, and it carries the
            // value before and after the change. Any ValueChanged is raised first, from inside the
            // Value setter.
            int old = value;
            Value = v;
            OnScroll(new ScrollEventArgs(type, old, value));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Enabled || e.Button != MouseButtons.Left)
                return;
            // Takes focus so the keyboard works after a click.
            Focus();
            int thumb = PositionOf(value);
            // A press within half a thumb plus one pixel of the thumb centre starts a drag and
            // jumps straight to the pointer's value. In the RoundedPraise100percent style, a press
            // anywhere starts a drag. A press elsewhere pages by LargeChange towards the click.
            if (Math.Abs(e.X - thumb) <= thumbSize / 2 + 1 || paintType == PaintTypes.RoundedPraise100percent)
            {
                dragging = true;
                UserSet(ValueAt(e.X), ScrollEventType.ThumbTrack);
            }
            else if (e.X < thumb)
                UserSet(value - largeChange, ScrollEventType.LargeDecrement);
            else
                UserSet(value + largeChange, ScrollEventType.LargeIncrement);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Without a drag in progress, plain mouse moves leave the value alone.
            if (dragging)
                UserSet(ValueAt(e.X), ScrollEventType.ThumbTrack);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragging)
            {
                dragging = false;
                // Assigning the current value does not change Value or raise ValueChanged. It only
                // raises a closing Scroll with EndScroll.
                UserSet(value, ScrollEventType.EndScroll);
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow keys are normally used for focus navigation and never reach OnKeyDown. Marking
            // them as input keys delivers them here. Page Up/Down, Home and End need no such
            // marking.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base call runs KeyDown handlers first, so a handler that sets Handled stops the
            // built-in stepping.
            base.OnKeyDown(e);
            if (e.Handled || !Enabled)
                return;
            switch (e.KeyCode)
            {
                // Left and Down both decrease, and Right and Up both increase.
                case Keys.Left:
                case Keys.Down:
                    UserSet(value - smallChange, ScrollEventType.SmallDecrement);
                    break;
                case Keys.Right:
                case Keys.Up:
                    UserSet(value + smallChange, ScrollEventType.SmallIncrement);
                    break;
                case Keys.PageDown:
                    UserSet(value - largeChange, ScrollEventType.LargeDecrement);
                    break;
                case Keys.PageUp:
                    UserSet(value + largeChange, ScrollEventType.LargeIncrement);
                    break;
                case Keys.Home:
                    UserSet(minimum, ScrollEventType.First);
                    break;
                case Keys.End:
                    UserSet(maximum, ScrollEventType.Last);
                    break;
            }
        }

        /// <summary>
        /// Focus and Enabled both affect painting, through the focus rectangle and the grey colour.
        /// </summary>
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }

        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Color fore = Enabled ? ForeColor : SystemColors.GrayText;
            Rectangle track = Track;
            int thumb = PositionOf(value);

            switch (paintType)
            {
                case PaintTypes.RoundedPraise100percent:
                {
                    // The bar spans almost the full client width and not the Track. Its fill still
                    // ends at the thumb position taken from the Track.
                    Rectangle bar = new Rectangle(1, Height / 2 - 5, Width - 3, 10);
                    Shapes.DrawRectangle(g, bar, Corners.All, 5, Color.FromArgb(60, fore));
                    // The width is floored at 0, and an empty fill is skipped.
                    Rectangle fill = new Rectangle(bar.X, bar.Y, Math.Max(0, thumb - bar.X), bar.Height);
                    if (fill.Width > 0)
                        Shapes.DrawRectangle(g, fill, Corners.All, 5, fore);
                    break;
                }
                case PaintTypes.PointerAndSections:
                {
                    Shapes.DrawRectangle(g, track, Corners.None, 0, Color.FromArgb(90, fore));
                    // Draws one section per LargeChange, limited to between 1 and 20. A range of
                    // 0..100 with LargeChange 10 gives 10 sections and 11 tick marks. A range of
                    // 0..1000 would give 100 sections, so it is limited to 20.
                    int sections = Math.Max(1, Math.Min(20, (maximum - minimum) / Math.Max(1, largeChange)));
                    using (Pen pen = new Pen(Color.FromArgb(150, fore)))
                        for (int i = 0; i <= sections; i++)
                        {
                            // The multiplication comes before the division so the ticks spread
                            // evenly across the whole track width.
                            int x = track.Left + track.Width * i / sections;
                            g.DrawLine(pen, x, track.Bottom + 2, x, track.Bottom + 6);
                        }
                    // A square pointer, ThumbSize wide, sits just above the track with its tip
                    // pointing down at the value.
                    Shapes.DrawArrow(g, new Rectangle(thumb - thumbSize / 2, track.Top - thumbSize, thumbSize, thumbSize - 1), ArrowDirection.Down, fore);
                    break;
                }
                case PaintTypes.Custom:
                {
                    Shapes.DrawRectangle(g, track, Corners.All, 2, Color.FromArgb(70, fore));
                    // The filled part runs from the track's left edge to the thumb centre.
                    Shapes.DrawRectangle(g, new Rectangle(track.Left, track.Top, thumb - track.Left, track.Height), Corners.All, 2, fore);
                    DrawThumb(g, thumb, fore);
                    break;
                }
                default:
                {
                    Shapes.DrawRectangle(g, track, Corners.All, 2, Color.FromArgb(110, fore));
                    DrawThumb(g, thumb, fore);
                    break;
                }
            }
            if (Focused && ShowFocusCues)
                ControlPaint.DrawFocusRectangle(g, ClientRectangle);
        }

        private void DrawThumb(Graphics g, int center, Color color)
        {
            // The thumb is 16 pixels tall, centred vertically and centred horizontally on the
            // given x.
            Rectangle thumb = new Rectangle(center - thumbSize / 2, Height / 2 - 8, thumbSize, 16);
            Shapes.DrawGradientRectangle(g, thumb, 3, ControlPaint.Light(color, 0.8f), color, 90);
            using (GraphicsPath path = Shapes.GetRectanglePath(thumb, Corners.All, 3))
            using (Pen pen = new Pen(ControlPaint.Dark(color, 0.2f)))
                g.DrawPath(pen, path);
        }
    }
}
