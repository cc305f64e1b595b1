using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.AUD.AUDTestUIPrint.Properties;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// The QuickSIN results: one row of four cells per result (date, ear, SNR loss unaided and
    /// aided).
    /// </summary>
    public class QuickSinResults : UserControl
    {
        private const int Columns = 4;
        private string[] values = new string[0];
        private readonly List<IList<ZenveNo.UI.Label>> rows = new List<IList<ZenveNo.UI.Label>>();

        public QuickSinResults()
        {
            BackColor = System.Drawing.Color.White;
            Build();
        }

        /// <summary>
        /// The cells row after row, four a row.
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

        private void Build()
        {
            Controls.Clear();
            rows.Clear();
            rows.Add(new List<ZenveNo.UI.Label> { LabelGrid.NewCell(Resources.textSpeechInNoise, true) });
            rows.Add(new List<ZenveNo.UI.Label>
            {
                LabelGrid.NewCell("Date", true), LabelGrid.NewCell("Ear", true),
                LabelGrid.NewCell("SNR loss", true), LabelGrid.NewCell("SNR loss " + Resources.textAided, true)
            });
            for (int start = 0; start + Columns <= values.Length; start += Columns)
            {
                var row = new List<ZenveNo.UI.Label>();
                for (int i = 0; i < Columns; i++)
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
