using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// Lays the labels of the printed AUD tables out in rows of equal columns. Header cells are
    /// grey, value cells white, which is how the print elements tell them apart.
    /// </summary>
    internal static class LabelGrid
    {
        private const int LineHeight = 16;

        /// <summary>
        /// A new cell label with the text.
        /// </summary>
        public static ZenveNo.UI.Label NewCell(string text, bool header)
        {
            return new ZenveNo.UI.Label
            {
                Text = text ?? string.Empty,
                AutoSize = false,
                TextAlign = ContentAlignment.MiddleCenter,
                BackColor = header ? Color.LightGray : Color.White,
                ForeColor = Color.Black,
                Font = new Font("Tahoma", 8.25f, header ? FontStyle.Bold : FontStyle.Regular),
                Margin = new Padding(1)
            };
        }

        /// <summary>
        /// Places the rows one below the other across the width; a row's cells share the width
        /// evenly and a row is as high as its tallest text in lines.
        /// </summary>
        public static void Layout(IList<IList<ZenveNo.UI.Label>> rows, int width)
        {
            int top = 1;
            foreach (IList<ZenveNo.UI.Label> row in rows)
            {
                if (row.Count == 0)
                    continue;
                int lines = 1;
                foreach (ZenveNo.UI.Label cell in row)
                    lines = Math.Max(lines, cell.Text.Split('\n').Length);
                int height = lines * LineHeight + 4;
                int cellWidth = Math.Max(1, (width - 2) / row.Count);
                for (int i = 0; i < row.Count; i++)
                    row[i].Bounds = new Rectangle(1 + i * cellWidth, top, cellWidth - 2, height - 2);
                top += height;
            }
        }
    }
}
