using System.Collections.Generic;
using ZALNERO.AUD.AUDTestUIPrint.Properties;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// The QuickSIN results: one row of four cells per result (date, ear, SNR loss unaided and
    /// aided).
    /// </summary>
    public class QuickSinResults : LabelTable
    {
        protected override List<IList<ZenveNo.UI.Label>> NewHeaderRows()
        {
            return new List<IList<ZenveNo.UI.Label>>
            {
                new List<ZenveNo.UI.Label> { LabelGrid.NewCell(Resources.textSpeechInNoise, true) },
                new List<ZenveNo.UI.Label>
                {
                    LabelGrid.NewCell("Date", true), LabelGrid.NewCell("Ear", true),
                    LabelGrid.NewCell("SNR loss", true), LabelGrid.NewCell("SNR loss " + Resources.textAided, true)
                }
            };
        }
    }
}
