using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.AUD.AUDTestUIPrint.Properties;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// The word recognition table: a PTA line, the column headers and one row of seven cells per
    /// test (transducer, WR, intensity, masking, score, aided, word list).
    /// </summary>
    public class SpeechTableWR : UserControl
    {
        /// <summary>
        /// Normal shows the transducers in words, US in their short forms.
        /// </summary>
        public enum DisplayMode
        {
            Normal,
            US
        }

        private const int Columns = 7;
        private string[] values = new string[0];
        private string pta = string.Empty;
        private readonly List<IList<ZenveNo.UI.Label>> rows = new List<IList<ZenveNo.UI.Label>>();

        public SpeechTableWR()
        {
            BackColor = System.Drawing.Color.White;
            Build();
        }

        public DisplayMode CurrentDisplayMode { get; set; }

        public void SetMode(DisplayMode mode)
        {
            CurrentDisplayMode = mode;
        }

        /// <summary>
        /// The cells row after row, seven a row.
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

        private void Build()
        {
            Controls.Clear();
            rows.Clear();
            rows.Add(new List<ZenveNo.UI.Label> { LabelGrid.NewCell(pta, false) });
            rows.Add(new List<ZenveNo.UI.Label>
            {
                LabelGrid.NewCell(Resources.textTransducer, true), LabelGrid.NewCell(Resources.textWR, true),
                LabelGrid.NewCell(Resources.textIntensity, true), LabelGrid.NewCell(Resources.textMasking, true),
                LabelGrid.NewCell(Resources.textScore, true), LabelGrid.NewCell(Resources.textAided, true),
                LabelGrid.NewCell(Resources.textISF440List, true)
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
