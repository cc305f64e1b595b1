using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.AUD.AUDTestUIPrint.Properties;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// The SISI results: a row of frequencies, then the left and the right ear's scores.
    /// </summary>
    public class SISITable : UserControl
    {
        private static readonly int[] frequencies = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };
        private string[] values = new string[2 * frequencies.Length];
        private readonly List<IList<ZenveNo.UI.Label>> rows = new List<IList<ZenveNo.UI.Label>>();

        public SISITable()
        {
            BackColor = System.Drawing.Color.White;
            Build();
        }

        /// <summary>
        /// The scores for 125 Hz to 8 kHz, the left ear's eleven and then the right ear's.
        /// </summary>
        public string[] Values
        {
            get { return values; }
            set
            {
                values = value ?? new string[2 * frequencies.Length];
                Build();
            }
        }

        private void Build()
        {
            Controls.Clear();
            rows.Clear();
            var header = new List<ZenveNo.UI.Label> { LabelGrid.NewCell(Resources.textFrequencyHz, true) };
            foreach (int frequency in frequencies)
                header.Add(LabelGrid.NewCell(frequency.ToString(), true));
            rows.Add(header);
            string[] ears = { Resources.Left, Resources.Right };
            for (int ear = 0; ear < ears.Length; ear++)
            {
                var row = new List<ZenveNo.UI.Label> { LabelGrid.NewCell(ears[ear], true) };
                for (int i = 0; i < frequencies.Length; i++)
                {
                    int index = ear * frequencies.Length + i;
                    row.Add(LabelGrid.NewCell(index < values.Length ? values[index] : string.Empty, false));
                }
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
