using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.ABRIS.ABRISCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;

namespace ZALNERO.ABRIS.ABRISUIControls
{
    /// <summary>
    /// The detection progress of one ear as horizontal bars from 0 to 100 %: one bar for a
    /// single-band stimulus, a high and a low bar for the two-band stimuli (hi/lo chirp and
    /// narrow-band chirp). A band that has passed is drawn in the pass colour; with pass/refer
    /// enabled a referred band is drawn in the refer colour, otherwise in the ear's colour.
    /// </summary>
    public class ABRISProgressControl : UserControl
    {
        /// <summary>
        /// The ear shown; it gives the bar colour (right red, left blue).
        /// </summary>
        public EarSide side = EarSide.Right;

        private StimuliType stimuliType = StimuliType.CLICK;
        private int nbFrequency1;
        private int nbFrequency2;
        private bool enablePassRefer;
        private double valueHi;
        private double valueLo;
        private ABRISTestResult result = new ABRISTestResult();
        private bool isPrint;
        private int xMin = -1;
        private int xMax = -1;

        public ABRISProgressControl()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Init();
        }

        /// <summary>
        /// Drawn for print: black text on the page instead of white text on the screen.
        /// </summary>
        public bool IsPrint
        {
            get { return isPrint; }
            set
            {
                isPrint = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Puts the drawing back to its start: the bars take the control's (or the print area's)
        /// full width and the normal font.
        /// </summary>
        public void Init()
        {
            xMin = -1;
            xMax = -1;
            Font = Fonts.Normal;
        }

        /// <summary>
        /// Empties the bars and the results.
        /// </summary>
        public void Clear()
        {
            valueHi = 0;
            valueLo = 0;
            result = new ABRISTestResult();
            Invalidate();
        }

        /// <summary>
        /// Sets up the bars for a protocol: the stimulus decides one or two bands, the narrow-band
        /// frequencies (Hz) label the two bands of the narrow-band chirp.
        /// </summary>
        public void InitControl(StimuliType stimuli, int frequency1, int frequency2, bool passRefer)
        {
            stimuliType = stimuli;
            nbFrequency1 = frequency1;
            nbFrequency2 = frequency2;
            enablePassRefer = passRefer;
            Invalidate();
        }

        /// <summary>
        /// The detection value (%) of the low band (isLow) or of the high (or only) band.
        /// </summary>
        public void SetABRISValue(double value, bool isLow, ABRISTestResult testResult)
        {
            value = Math.Max(0, Math.Min(100, value));
            if (isLow)
            {
                valueLo = value;
            }
            else
            {
                valueHi = value;
            }
            result = new ABRISTestResult(testResult);
            Invalidate();
        }

        public void UpdatePass(ABRISTestResult testResult)
        {
            result = new ABRISTestResult(testResult);
            Invalidate();
        }

        /// <summary>
        /// The horizontal extent of the bars, in the coordinates of the area they are drawn into
        /// (the print area's when printing); the bars stay inside the drawing area.
        /// </summary>
        public void SetxMinxMax(int min, int max, int labelWidth)
        {
            xMin = min;
            xMax = max;
        }

        public void RenderForPrint(Graphics g, Rectangle area)
        {
            Draw(g, area);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        private bool TwoBands
        {
            get { return stimuliType == StimuliType.HILOCHIRP || stimuliType == StimuliType.NBCHIRP; }
        }

        private void Draw(Graphics g, Rectangle area)
        {
            if (area.Width <= 0 || area.Height <= 0)
            {
                return;
            }

            if (xMax > xMin)
            {
                int left = Math.Max(area.Left, xMin);
                int right = Math.Min(area.Right, xMax);
                if (right > left)
                {
                    area = new Rectangle(left, area.Top, right - left, area.Height);
                }
            }

            if (TwoBands)
            {
                int h = area.Height / 2;
                DrawBand(g, new Rectangle(area.Left, area.Top, area.Width, h), BandText(false), valueHi, result.Hi_or_both);
                DrawBand(g, new Rectangle(area.Left, area.Top + h, area.Width, h), BandText(true), valueLo, result.Lo);
            }
            else
            {
                DrawBand(g, area, ABRISConstants.GetStimuliTypeString(stimuliType, true), valueHi, result.Hi_or_both);
            }
        }

        /// <summary>
        /// The narrow-band chirp's high band is its second frequency, the low band its first.
        /// </summary>
        private string BandText(bool isLow)
        {
            if (stimuliType == StimuliType.NBCHIRP)
            {
                int frequency = isLow ? nbFrequency1 : nbFrequency2;
                return (0.001 * frequency).ToString(CultureInfo.InvariantCulture) + " kHz";
            }
            return isLow ? "Low" : "High";
        }

        private void DrawBand(Graphics g, Rectangle row, string text, double value, TestResult bandResult)
        {
            Color textColor = isPrint ? Color.Black : Color.White;
            int labelWidth = Math.Min(90, row.Width / 4);
            Rectangle labelRect = new Rectangle(row.Left, row.Top, labelWidth, row.Height);
            Shapes.DrawText(g, labelRect, text, Font, ContentAlignment.MiddleLeft, textColor);

            int barHeight = Math.Max(4, Math.Min(18, row.Height - 6));
            Rectangle bar = new Rectangle(row.Left + labelWidth, row.Top + (row.Height - barHeight) / 2,
                                          row.Width - labelWidth - 50, barHeight);
            if (bar.Width <= 0)
            {
                return;
            }

            Color color = side == EarSide.Left ? Colors.Blue : Colors.Red;
            Color back = side == EarSide.Left ? Colors.LightBlue : Colors.LightRed;
            if (bandResult == TestResult.PASS)
            {
                color = ABRISConstants.PassColor;
            }
            else if (enablePassRefer && bandResult == TestResult.REFER)
            {
                color = ABRISConstants.ReferColor;
            }

            using (SolidBrush brush = new SolidBrush(back))
            {
                g.FillRectangle(brush, bar);
            }
            int filled = (int)(bar.Width * value / 100.0);
            if (filled > 0)
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    g.FillRectangle(brush, new Rectangle(bar.Left, bar.Top, filled, bar.Height));
                }
            }
            using (Pen pen = new Pen(Color.Gray))
            {
                g.DrawRectangle(pen, bar);
            }

            Rectangle valueRect = new Rectangle(bar.Right + 4, row.Top, 46, row.Height);
            Shapes.DrawText(g, valueRect, ((int)value).ToString(CultureInfo.InvariantCulture) + " %", Font,
                            ContentAlignment.MiddleLeft, textColor);
        }
    }
}
