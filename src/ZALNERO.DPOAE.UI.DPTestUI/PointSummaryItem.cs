/*
 * Holds one row's values in fields and paints them itself. SetData, ClearData and the EarSide and
 * IsLastEntry setters only store state and call Invalidate, so OnPaint redraws the whole row from
 * those fields each time.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// One row of the point summary table: the point (frequency or level, "*" when mandatory),
    /// then its DP level, noise, signal to noise ratio, reliability, and a check when the DP was
    /// found. The six cells line up with the table's six columns.
    /// </summary>
    public class PointSummaryItem : UserControl
    {
        private const int Columns = 6;

        private readonly int value;
        private readonly bool mandatory;
        private bool hasData;
        private double dpLevel;
        private double noise;
        private double reliability;
        private bool dpFound;
        private EarSide earSide;
        private bool isLastEntry;

        public PointSummaryItem(int value, string guid, bool mandatory)
        {
            // With UserPaint and AllPaintingInWmPaint set, OnPaint does all the drawing, and
            // double buffering keeps each redraw from flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw, true);
            this.value = value;
            this.mandatory = mandatory;
            GUID = guid;
            Margin = new Padding(0);
            BackColor = Color.White;
            Font = Fonts.Normal;
        }

        /// <summary>
        /// The guid of the frequency or level the row shows.
        /// </summary>
        public string GUID { get; private set; }

        public EarSide EarSide
        {
            set
            {
                earSide = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The last row draws no line below it.
        /// </summary>
        public bool IsLastEntry
        {
            set
            {
                isLastEntry = value;
                Invalidate();
            }
        }

        public void SetData(double dpLevel, double noise, double reliability, bool dpFound)
        {
            this.dpLevel = dpLevel;
            this.noise = noise;
            this.reliability = reliability;
            this.dpFound = dpFound;
            // ClearData leaves the old values in place and only resets this flag, so they stay
            // stored but are no longer drawn.
            hasData = true;
            Invalidate();
        }

        public void ClearData()
        {
            hasData = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            // Integer division leaves any remainder blank at the right edge; a width of 305 gives
            // cells of 50 pixels.
            int cellWidth = Width / Columns;
            // Any side other than Right, including an unset ear side, draws the first cell in
            // blue.
            Color color = earSide == EarSide.Right ? Colors.Red : Colors.Blue;

            // There are five text slots because the sixth column holds the check mark, which is
            // drawn separately below.
            string[] texts = new string[Columns - 1];
            texts[0] = value.ToString(CultureInfo.InvariantCulture) + (mandatory ? "*" : string.Empty);
            if (hasData)
            {
                texts[1] = DPStatic.ToString(dpLevel, 1);
                texts[2] = DPStatic.ToString(noise, 1);
                // The ratio is the difference of the two levels; a DP level of 12.3 and noise of
                // 4.1 show 8.2.
                texts[3] = DPStatic.ToString(dpLevel - noise, 1);
                texts[4] = DPStatic.ToString(reliability, 1);
            }
            for (int i = 0; i < texts.Length; i++)
            {
                // Without data, slots 1 to 4 stay null and their cells are left empty.
                if (texts[i] == null)
                {
                    continue;
                }
                var cell = new Rectangle(i * cellWidth, 0, cellWidth, Height);
                Shapes.DrawText(g, cell, texts[i], Font, ContentAlignment.MiddleCenter, i == 0 ? color : ForeColor);
            }

            if (hasData && dpFound)
            {
                // The mark is a square half the size of the cell's shorter side; a 50 by 30 cell
                // gives a 15-pixel mark, centred in the last column.
                int d = System.Math.Min(cellWidth, Height) / 2;
                var mark = new Rectangle((Columns - 1) * cellWidth + (cellWidth - d) / 2, (Height - d) / 2, d, d);
                using (var pen = new Pen(Colors.GreenMedium, 2f))
                    g.DrawLines(pen, new[]
                    {
                        new Point(mark.X, mark.Y + d / 2),
                        new Point(mark.X + d / 3, mark.Bottom),
                        new Point(mark.Right, mark.Y)
                    });
            }

            if (!isLastEntry)
            {
                // The line is drawn at Height - 1 so it falls inside the control's own bounds.
                g.DrawLine(Pens.LightGray, 0, Height - 1, Width, Height - 1);
            }
        }
    }
}
