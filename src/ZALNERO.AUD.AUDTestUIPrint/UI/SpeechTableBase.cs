using System.Collections.Generic;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// Base of the printed speech tables: the lines above the table (one cell each), then the
    /// column headers and the values.
    /// </summary>
    public abstract class SpeechTableBase : LabelTable
    {
        private string pta = string.Empty;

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

        protected override List<IList<ZenveNo.UI.Label>> NewHeaderRows()
        {
            var rows = new List<IList<ZenveNo.UI.Label>>();
            foreach (string line in Lines)
                rows.Add(new List<ZenveNo.UI.Label> { LabelGrid.NewCell(line, false) });
            var headers = new List<ZenveNo.UI.Label>();
            foreach (string header in ColumnHeaders)
                headers.Add(LabelGrid.NewCell(header, true));
            rows.Add(headers);
            return rows;
        }
    }
}
