using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A level meter with a slider on it: the bar shows the measured level (ValueOutput), the thumb
    /// sets a limit (Value); the bar turns red where the level passes the limit.
    /// </summary>
    public class VUSlider : Slider
    {
        private int valueOutput;

        /// <summary>
        /// The measured level shown by the bar, between Minimum and Maximum.
        /// </summary>
        [DefaultValue(0)]
        public int ValueOutput
        {
            get { return valueOutput; }
            set
            {
                int v = Math.Max(Minimum, Math.Min(Maximum, value));
                if (v == valueOutput)
                    return;
                valueOutput = v;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            if (Maximum == Minimum)
                return;
            Graphics g = pevent.Graphics;
            Rectangle bar = new Rectangle(2, Height / 2 - 6, Width - 4, 12);
            Shapes.DrawRectangle(g, bar, Corners.All, 3, Color.FromArgb(50, Color.Black));
            int level = bar.X + (int)((long)(valueOutput - Minimum) * bar.Width / (Maximum - Minimum));
            int limit = bar.X + (int)((long)(Value - Minimum) * bar.Width / (Maximum - Minimum));
            if (level > bar.X)
                Shapes.DrawRectangle(g, new Rectangle(bar.X, bar.Y, Math.Min(level, limit) - bar.X, bar.Height), Corners.Left, 3, Colors.GreenMedium);
            if (level > limit)
                Shapes.DrawRectangle(g, new Rectangle(limit, bar.Y, level - limit, bar.Height), Corners.Right, 3, Colors.Red);
        }
    }
}
