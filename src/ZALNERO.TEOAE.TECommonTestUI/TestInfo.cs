/*
 * A form that paints its whole client area as a rounded, translucent white panel and fades in each
 * time it becomes visible, without taking focus. Callers fill its labels through SetValues, which
 * gives sweep counts, level, residual noise, signal-to-noise difference, time and a reason, and
 * through SetSettings, which gives band start, end and centre. Both methods only format numbers
 * into the labels. Hight exposes the form's Height as a read-only value.
 */
namespace ZALNERO.TEOAE.TECommonTestUI
{
    using System;
    using System.Windows.Forms;
    
    public partial class TestInfo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows the overlay without taking focus from the active window.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }
        public TestInfo()
        {
            //double buffering
            this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            // Skips the separate background erase, so each repaint is drawn once through OnPaint.
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);  
    
            //to cater for resizing
            this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            // Without this style, assigning a BackColor with alpha below 255 to the control
            // throws.
            this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            InitializeComponent();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // All four corners are rounded with radius 5, and the fill is white at alpha 60 of
            // 255. ResizeRedraw makes this repaint at the new size.
            ZenveNo.UI.Shapes.DrawRectangle(
            e.Graphics,
            this.ClientRectangle,
            ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.BottomLeft | ZenveNo.UI.Corners.BottomRight | ZenveNo.UI.Corners.TopRight,
            5,   
            System.Drawing.Color.FromArgb(60, System.Drawing.Color.White));
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                // Each show restarts fully transparent; opacity then rises 0.05 per 10 ms tick.
                Opacity = 0;
                // This is the Windows Forms timer, so Tick runs on the UI thread and can set
                // Opacity directly. Each show creates a new timer.
                Timer fadeTimer = new Timer() { Interval = 10, Enabled = true };
                fadeTimer.Tick += delegate
                {
                    // Re-enabled only while Opacity is at most 0.9, so fading stops near 0.95
                    // after about 19 ticks.
                    fadeTimer.Enabled = false;
                    Opacity += 0.05;
                    if (Opacity <= 0.9)
                        fadeTimer.Enabled = true;
                };
            }
            // Called after the fade is set up, so VisibleChanged subscribers already see Opacity
            // at 0. On hiding only this line runs.
            base.OnVisibleChanged(e);
        }
        public void SetValues(int accepted, int rejected, double level, double resNoise, int time, string reason)
        {
            // Measured total includes rejected sweeps.
            label2MeasuredValue.Text = (accepted + rejected).ToString();
            label2RejectedValue.Text = rejected.ToString();
            // Ratio uses the rounded values so shown figures agree: 12.34 and 3.26 give 12.3, 3.3
            // and 9.0, not 9.1.
            double roundedLevel = Math.Round(level, 1);
            double roundedNoise = Math.Round(resNoise, 1);
            double roundedRatio = Math.Round(roundedLevel - roundedNoise, 1);
            // The three level figures use the same one-decimal helper, so they are formatted
            // alike.
            label2SNRValue.Text = Extensions.DoubleExtension.ToString(roundedRatio, 1);
            label2TEValue.Text = Extensions.DoubleExtension.ToString(roundedLevel, 1);
            label2NoiselValue.Text = Extensions.DoubleExtension.ToString(roundedNoise, 1);
            // Shown as the plain integer passed in, with no unit conversion.
            label2TimeValue.Text = time.ToString();
            label2ReasonValue.Text = reason;
        }
        public void SetSettings(int start, int end, int center)
        {
            // Divided by 1000, two decimals, invariant culture: 1500 shows as "1.50".
            label2BandCenterValue.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00}", 0.001 * center);
            // Start and end are not checked against each other or against the centre, so they
            // display exactly as given.
            label2BandStartValue.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00}", 0.001 * start);
            label2BandEndValue.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00}", 0.001 * end);
        }
        /// <summary>
        /// Read-only, and it returns the form's current Height unchanged.
        /// </summary>
        public int Hight
        {
            get
            {
                return Height;
            }
        }
    }
}
