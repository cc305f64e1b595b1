using System.Collections.Generic;
using System.Windows.Forms;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// Base of the printed AUD tables of values: the rows above the values, then the values row
    /// after row, as many a row as the last of those rows has cells.
    /// </summary>
    public abstract class LabelTable : UserControl
    {
        private string[] values = new string[0];
        private readonly List<IList<ZenveNo.UI.Label>> rows = new List<IList<ZenveNo.UI.Label>>();

        protected LabelTable()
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
        /// New cells for the rows above the values; the last row heads the columns.
        /// </summary>
        protected abstract List<IList<ZenveNo.UI.Label>> NewHeaderRows();

        /// <summary>
        /// New cells for the values, row after row, as many a row as the last header row has cells.
        /// </summary>
        protected virtual IEnumerable<IList<ZenveNo.UI.Label>> NewValueRows(int columns)
        {
            for (int start = 0; start + columns <= values.Length; start += columns)
            {
                var row = new List<ZenveNo.UI.Label>();
                for (int i = 0; i < columns; i++)
                    row.Add(LabelGrid.NewCell(values[start + i], false));
                yield return row;
            }
        }

        protected void Build()
        {
            Controls.Clear();
            rows.Clear();
            rows.AddRange(NewHeaderRows());
            rows.AddRange(NewValueRows(rows[rows.Count - 1].Count));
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
