/*
 * Shows a value between Minimum and Maximum as a row of ten rounded segments, lit from the left in
 * proportion to the value. The setters store the bounds and a clamped Value and then invalidate,
 * and OnPaint works out segment width and lit count from the current size and fields on every
 * paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A segmented bar showing how much the probe leaks: segments light up from the left, green,
    /// then yellow, then red.
    /// </summary>
    public class LeakMeter : Control
    {
        private const int Segments = 10;

        private int minimum;
        private int maximum = 100;
        private int value;

        public LeakMeter()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        [DefaultValue(0)]
        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; Invalidate(); }
        }

        [DefaultValue(100)]
        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; Invalidate(); }
        }

        /// <summary>
        /// The leak, between Minimum and Maximum.
        /// </summary>
        [DefaultValue(0)]
        public int Value
        {
            get { return value; }
            set
            {
                // Clamped against the bounds in force when set; for 0..100, 150 stores 100 and -5
                // stores 0.
                this.value = Math.Max(minimum, Math.Min(maximum, value));
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int gap = 2;
            // Ten segments share the width left after eleven 2 pixel gaps, so Width 100 gives
            // (100-22)/10 = 7 pixels each.
            int width = (Width - gap * (Segments + 1)) / Segments;
            if (width <= 0)
                return;
            // Rounding up lights at least one segment for any value above Minimum: 25 of 0..100
            // gives ceil(2.5) = 3. Equal bounds light none rather than divide by zero.
            int lit = maximum == minimum ? 0 : (int)Math.Ceiling((double)(value - minimum) * Segments / (maximum - minimum));
            for (int i = 0; i < Segments; i++)
            {
                // Segments 0 to 4 are green, 5 to 7 gold, and 8 and 9 red.
                Color color = i < Segments / 2 ? Colors.GreenMedium : i < Segments * 4 / 5 ? Color.Gold : Colors.Red;
                // Unlit segments keep their colour at alpha 60; when the control is disabled,
                // every segment is grey at alpha 60.
                if (i >= lit || !Enabled)
                    color = Color.FromArgb(60, Enabled ? color : Color.Gray);
                Rectangle segment = new Rectangle(gap + i * (width + gap), gap, width, Height - 2 * gap);
                Shapes.DrawRectangle(g, segment, Corners.All, 2, color);
            }
        }
    }
}
