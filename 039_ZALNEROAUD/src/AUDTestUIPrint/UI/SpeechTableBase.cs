using System.Collections.Generic;
using System.Windows.Forms;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// Base of the printed speech tables: the lines above the table (one cell each), the column
    /// headers and the values row after row, one a column.
    /// </summary>
    public abstract class SpeechTableBase : UserControl
    {
        private string[] values = new string[0];
        private string pta = string.Empty;
        private readonly List<IList<ZenveNo.UI.Label>> rows = new List<IList<ZenveNo.UI.Label>>();

        protected SpeechTableBase()
        {
            BackColor = System.Drawing.Color.White;
            Build();
        }

        /// <summary>
        /// The cells row after row, one a column.
        /// </summary>
        public string[] Values
        {
            get { return values; }
            set
            {
                values = value ?? new string[0];
                Build();
            }
        }

        /// <summary>
        /// The pure tone averages shown above the table.
        /// </summary>
        public string PTA
        {
            get { return pta; }
            set
            {
                pta = value ?? string.Empty;
                Build();
            }
        }

        /// <summary>
        /// The lines shown above the column headers, one cell each.
        /// </summary>
        protected abstract string[] Lines { get; }

        /// <summary>
        /// The column headers; each row of values has as many cells.
        /// </summary>
        protected abstract string[] ColumnHeaders { get; }

        protected void Build()
        {
            Controls.Clear();
            rows.Clear();
            foreach (string line in Lines)
                rows.Add(new List<ZenveNo.UI.Label> { LabelGrid.NewCell(line, false) });
            var headers = new List<ZenveNo.UI.Label>();
            foreach (string header in ColumnHeaders)
                headers.Add(LabelGrid.NewCell(header, true));
            rows.Add(headers);
            int columns = headers.Count;
            for (int start = 0; start + columns <= values.Length; start += columns)
            {
                var row = new List<ZenveNo.UI.Label>();
                for (int i = 0; i < columns; i++)
                    row.Add(LabelGrid.NewCell(values[start + i], false));
                rows.Add(row);
            }
            foreach (IList<ZenveNo.UI.Label> row in rows)
                foreach (ZenveNo.UI.Label cell in row)
                    Controls.Add(cell);
            LabelGrid.Layout(rows, Width);
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            LabelGrid.Layout(rows, Width);
        }
    }
}
