using System.ComponentModel;

namespace ZenveNo.UI
{
    /// <summary>
    /// A horizontal scroll bar whose Value reaches Maximum (the thumb, LargeChange long, fits inside
    /// the range instead of hanging past it as in Windows Forms).
    /// </summary>
    public class HScrollBar : System.Windows.Forms.HScrollBar
    {
        /// <summary>
        /// The scroll bar styles.
        /// </summary>
        public enum PaintTypes
        {
            Normal,
            Default,
            Standard,
            Begin,
            Gradient,
            Rectangle,
            Rounded,
            Thumb
        }

        private int maximum = 100;

        public HScrollBar()
        {
            // Callers give the Transparent paint type a transparent back colour.
            SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            base.Maximum = maximum + base.LargeChange - 1;
        }

        /// <summary>
        /// The largest value the scroll bar reaches.
        /// </summary>
        [DefaultValue(100)]
        public new int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                UpdateRange();
            }
        }

        /// <summary>
        /// The step of a click beside the thumb, and the thumb's share of the range.
        /// </summary>
        [DefaultValue(10)]
        public new int LargeChange
        {
            get { return base.LargeChange; }
            set
            {
                base.LargeChange = value;
                UpdateRange();
            }
        }

        private void UpdateRange()
        {
            ScrollBarRange.Update(this, maximum);
        }
    }
}
