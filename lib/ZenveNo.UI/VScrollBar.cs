using System.ComponentModel;

namespace ZenveNo.UI
{
    /// <summary>
    /// A vertical scroll bar whose Value reaches Maximum (the thumb, LargeChange long, fits inside
    /// the range instead of hanging past it as in Windows Forms).
    /// </summary>
    public class VScrollBar : System.Windows.Forms.VScrollBar
    {
        /// <summary>
        /// The scroll bar styles.
        /// </summary>
        public enum PaintTypes
        {
            Normal,
            Transparent,
            GreyScale
        }

        private int maximum = 100;
        private int thumbSize;
        private PaintTypes paintType = PaintTypes.Normal;

        public VScrollBar()
        {
            // The Transparent paint type lets the parent show through, so a transparent back
            // colour is allowed.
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

        /// <summary>
        /// The length of the thumb in the units of the range; LargeChange follows it.
        /// </summary>
        [DefaultValue(0)]
        public int ThumbSize
        {
            get { return thumbSize; }
            set
            {
                thumbSize = value;
                if (value > 0)
                    LargeChange = value;
            }
        }

        /// <summary>
        /// The style of the scroll bar.
        /// </summary>
        [DefaultValue(PaintTypes.Normal)]
        public PaintTypes PaintType
        {
            get { return paintType; }
            set { paintType = value; Invalidate(); }
        }

        private void UpdateRange()
        {
            ScrollBarRange.Update(this, maximum);
        }
    }
}
