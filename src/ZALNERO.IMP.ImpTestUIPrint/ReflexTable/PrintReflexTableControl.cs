/*
 * Prints the reflex results of one ear as a text table. The data is read into string rows before
 * drawing: for each stimulus row of the ear's reflex matrix, the stimulus, the output side, a
 * threshold text and the tested levels. The title takes its probe tone and pressure from the
 * shared base class. Drawing then lays out the title, a header and the rows in four fixed-ratio
 * columns across the control's width.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.IMP.ImpTestUIPrint.Properties;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexTable
{
    /// <summary>
    /// The reflex results of one ear printed as a table: one line per stimulus with its output,
    /// the reflex threshold found (or that none was found) and the levels tested.
    /// </summary>
    public class PrintReflexTableControl : PrintReflexControl
    {
        /// <summary>
        /// Each entry has four strings in header order: stimulus, ipsi or contra, threshold, and
        /// the comma-separated tested levels.
        /// </summary>
        private readonly List<string[]> rows = new List<string[]>();

        /// <summary>
        /// Reads the rows of the ear's reflex matrix.
        /// </summary>
        public void SetTableData(ReflexTestData testData)
        {
            // Clearing first means an ear without a matrix prints only the title and header.
            rows.Clear();
            ReflexMatrixData matrixData = testData.GetReflexMatrixData(EarSide);
            if (matrixData == null)
                return;
            SetPressureLevel(testData);

            List<int> levels = matrixData.GetColumnsLevelList();
            List<Stimulus> stimuli = matrixData.GetRowsStimulusList();
            List<Output> outputs = matrixData.GetRowsOutputList();
            List<List<ReflexLabalMode>> detected = matrixData.GetReflexDetectedMatrix(EarSide);
            for (int ro = 0; ro < matrixData.GetNumberOfRows(); ro++)
            {
                // A row starts as not tested. The first measured cell without a reflex turns it
                // into no data, and each reflex cell overwrites it with its level, so the last
                // reflex column wins. With levels 80, 90 and 100 and reflexes at 90 and 100, the
                // threshold is 100 dB HL and the tested list is "80, 90, 100".
                string threshold = Resources.DidNotTest;
                List<string> tested = new List<string>();
                for (int co = 0; co < levels.Count; co++)
                {
                    TestData cell = matrixData.GetTestData(ro, co);
                    if (cell == null || cell.GetLastDataLine() == null)
                        continue;
                    tested.Add(levels[co].ToString(CultureInfo.CurrentCulture));
                    // A missing or shorter detection matrix is treated as no reflex, because of
                    // the bounds checks.
                    if (detected != null && ro < detected.Count && co < detected[ro].Count && detected[ro][co] == ReflexLabalMode.reflex)
                        threshold = levels[co] + " " + Resources.DbHL;
                    else if (threshold == Resources.DidNotTest)
                        threshold = Resources.NoData;
                }
                // Any output other than ipsi prints as contra.
                rows.Add(new[]
                {
                    StimulusDictionary.GetStimulusText(stimuli[ro]),
                    outputs[ro] == Output.Ipsi ? Resources.Ipsi : Resources.Contra,
                    threshold,
                    string.Join(", ", tested.ToArray())
                });
            }
        }

        protected override string GetReflexControlTitle()
        {
            // The title shows the ear, then the probe tone and pressure, each as "-" when the
            // cells differ and empty when no cell was measured.
            string title = Resources.Reflex + " " + (EarSide == EarSide.Left ? Resources.Left : EarSide == EarSide.Right ? Resources.Right : Resources.SelectEar);
            return title + "  " + Resources.StringProbeToneFreqSmall + ":" + GetFreqProbeToneFrequency() + " " + Resources.Hz
                   + " " + Resources.PressureTextShort + ":" + GetPressureLevel() + " " + Resources.DaPa;
        }

        /// <summary>
        /// Draws the title, the header and the rows from the origin, within the control's width.
        /// </summary>
        public void DrawTable(Graphics graphics, Point origin)
        {
            using (Font font = new Font("Arial", 8f))
            using (Font bold = new Font("Arial", 8f, FontStyle.Bold))
            {
                // The measured height of "Xg" covers ascenders and descenders, and 4 pixels are
                // added between lines.
                int lineHeight = (int)graphics.MeasureString("Xg", font).Height + 4;
                // The column widths are 1/5, 1/5, 3/10 and 3/10 of the control width: a width of
                // 500 gives 100, 100, 150 and 150.
                int[] widths = { Size.Width / 5, Size.Width / 5, Size.Width * 3 / 10, Size.Width * 3 / 10 };
                int y = origin.Y;
                Color color = EarSide == EarSide.Left ? Color.Blue : EarSide == EarSide.Right ? Color.Red : Color.Black;
                using (Brush brush = new SolidBrush(color))
                    graphics.DrawString(GetReflexControlTitle(), bold, brush, origin.X, y);
                y += lineHeight;

                DrawRow(graphics, bold, origin.X, y, widths, new[] { Resources.ReflexTableHeader1, Resources.ReflexTableHeader2, Resources.ReflexTableHeader3, Resources.ReflexTableHeader4 });
                y += lineHeight;
                // The gray rule lies 2 pixels above the first data row, under the header.
                graphics.DrawLine(Pens.Gray, origin.X, y - 2, origin.X + Size.Width, y - 2);
                foreach (string[] row in rows)
                {
                    DrawRow(graphics, font, origin.X, y, widths, row);
                    y += lineHeight;
                }
            }
        }

        private static void DrawRow(Graphics graphics, Font font, int x, int y, int[] widths, string[] cells)
        {
            for (int i = 0; i < cells.Length; i++)
            {
                // Each cell is laid out in a rectangle one line high, so text longer than its
                // column is cut off rather than spilling into the next cell.
                graphics.DrawString(cells[i], font, Brushes.Black, new RectangleF(x, y, widths[i], font.Height + 2));
                x += widths[i];
            }
        }
    }
}
