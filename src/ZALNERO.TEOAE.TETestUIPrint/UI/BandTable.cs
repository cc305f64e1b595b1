using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TETestUIPrint.Properties;

namespace ZALNERO.TEOAE.TETestUIPrint.UI
{
    /// <summary>
    /// The band table of one ear: a title and one row a band (band, TE, noise, S/N and result). The
    /// cells are labels placed directly on the table, so a print element can draw them from their
    /// own positions. Rows are filled by the caller and laid out by UpdateLayout.
    /// </summary>
    public class BandTable : UserControl
    {
        private const int RowHeight = 18;
        private const int Columns = 5;
        private readonly List<string[]> rows = new List<string[]>();

        public BandTable()
        {
            BackColor = Color.White;
            UpdateLayout();
        }

        /// <summary>
        /// The ear the table shows; it names the ear in the title.
        /// </summary>
        public EarSide Side { get; set; }

        /// <summary>
        /// The cells of each band: band, TE, noise, S/N and result.
        /// </summary>
        public List<string[]> Rows
        {
            get { return rows; }
        }

        /// <summary>
        /// Rebuilds the labels for the title, the header and the rows, at equal column widths over
        /// the table's width, and sizes the table to them.
        /// </summary>
        public void UpdateLayout()
        {
            SuspendLayout();
            foreach (Control c in Controls)
                c.Dispose();
            Controls.Clear();

            string side = Side == EarSide.Left ? Resources.String_Left : Resources.String_Right;
            AddLabel(Resources.String_TETable + " " + side, 0, 0, Width, true, ContentAlignment.MiddleLeft);

            string[] header = { "kHz", "TE", "Noise", "S/N", "" };
            int y = RowHeight;
            AddRow(header, y, true);
            foreach (string[] row in rows)
            {
                y += RowHeight;
                AddRow(row, y, false);
            }
            Height = y + RowHeight;
            ResumeLayout(false);
        }

        private void AddRow(string[] cells, int y, bool bold)
        {
            int width = Width / Columns;
            for (int i = 0; i < Columns && i < cells.Length; i++)
                AddLabel(cells[i], i * width, y, width, bold, i == 0 ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleRight);
        }

        private void AddLabel(string text, int x, int y, int width, bool bold, ContentAlignment align)
        {
            ZenveNo.UI.Label label = new ZenveNo.UI.Label();
            label.Text = text;
            label.Location = new Point(x, y);
            label.Size = new Size(width, RowHeight);
            label.TextAlign = align;
            label.Font = bold ? new Font(Font, FontStyle.Bold) : Font;
            label.ForeColor = Color.Black;
            label.Margin = new Padding(0);
            Controls.Add(label);
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // The columns follow the width, so a print resize lays the labels out again.
            if (Controls.Count > 0 && Controls[0].Width != Width)
                UpdateLayout();
        }
    }
}
