using System.Collections.Generic;
using ZALNERO.AUD.AUDTestUIPrint.Properties;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// The SISI results: a row of frequencies, then the left and the right ear's scores (Values: the
    /// scores for 125 Hz to 8 kHz, the left ear's eleven and then the right ear's).
    /// </summary>
    public class SISITable : LabelTable
    {
        private static readonly int[] frequencies = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };

        protected override List<IList<ZenveNo.UI.Label>> NewHeaderRows()
        {
            var header = new List<ZenveNo.UI.Label> { LabelGrid.NewCell(Resources.textFrequencyHz, true) };
            foreach (int frequency in frequencies)
                header.Add(LabelGrid.NewCell(frequency.ToString(), true));
            return new List<IList<ZenveNo.UI.Label>> { header };
        }

        protected override IEnumerable<IList<ZenveNo.UI.Label>> NewValueRows(int columns)
        {
            string[] ears = { Resources.Left, Resources.Right };
            for (int ear = 0; ear < ears.Length; ear++)
            {
                var row = new List<ZenveNo.UI.Label> { LabelGrid.NewCell(ears[ear], true) };
                for (int i = 0; i < frequencies.Length; i++)
                {
                    int index = ear * frequencies.Length + i;
                    row.Add(LabelGrid.NewCell(index < Values.Length ? Values[index] : string.Empty, false));
                }
                yield return row;
            }
        }
    }
}
