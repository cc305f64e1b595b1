using System.Windows.Forms;

namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// Dialog for choosing which test of its kind (1 for the first) a print element shows.
    /// </summary>
    public class IndexSelector : ZenveNo.UI.GradientForm
    {
        private readonly NumericUpDown numericIndex = new NumericUpDown();

        public IndexSelector()
        {
            Text = Properties.Resources.SelectIndex;
            numericIndex.Minimum = 1;
            numericIndex.Maximum = 99;
            SelectorLayout.AddRow(this, numericIndex, Properties.Resources.SelectIndex, 0);
            SelectorLayout.AddButtons(this, 1);
        }

        /// <summary>
        /// 1-based; 0 reads as 1.
        /// </summary>
        public int Index
        {
            get { return (int)numericIndex.Value; }
            set { numericIndex.Value = System.Math.Max(1, System.Math.Min(99, value)); }
        }
    }
}
