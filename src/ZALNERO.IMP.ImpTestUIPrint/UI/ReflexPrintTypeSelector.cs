/*
 * Modal dialog with two radio choices, Matrix or Table, laid out by SelectorLayout and exposed as
 * ReflexPrintType.
 */
namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// Dialog for choosing whether the reflexes are printed as a matrix of graphs or as a table.
    /// </summary>
    public class ReflexPrintTypeSelector : ZenveNo.UI.GradientForm
    {
        private readonly ZenveNo.UI.RadioButton radioButtonMatrix = new ZenveNo.UI.RadioButton();
        private readonly ZenveNo.UI.RadioButton radioButtonTable = new ZenveNo.UI.RadioButton();

        public ReflexPrintTypeSelector()
        {
            Text = Properties.Resources.SelectType;
            SelectorLayout.AddChoice(this, radioButtonMatrix, "Matrix", 0);
            SelectorLayout.AddChoice(this, radioButtonTable, "Table", 1);
            SelectorLayout.AddButtons(this, 2);
        }

        public ReflexPrintType ReflexPrintType
        {
            // Only the Table button is tested, so an unchecked pair reads as Matrix.
            get { return radioButtonTable.Checked ? ReflexPrintType.Table : ReflexPrintType.Matrix; }
            set
            {
                // Both buttons are assigned, so a value other than Matrix or Table leaves neither
                // checked.
                radioButtonMatrix.Checked = value == ReflexPrintType.Matrix;
                radioButtonTable.Checked = value == ReflexPrintType.Table;
            }
        }
    }
}
