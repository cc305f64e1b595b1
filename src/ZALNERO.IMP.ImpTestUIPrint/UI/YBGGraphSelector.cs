/*
 * Dialog with three independent checkboxes for the Y, B and G curves, laid out by SelectorLayout.
 * Each Show property maps directly onto one checkbox, so any combination can be chosen, including
 * none.
 */
namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// Dialog for choosing the tympanogram curves printed: admittance (Y), susceptance (B) and
    /// conductance (G).
    /// </summary>
    public class YBGGraphSelector : ZenveNo.UI.GradientForm
    {
        private readonly ZenveNo.UI.CheckBox checkBoxY = new ZenveNo.UI.CheckBox();
        private readonly ZenveNo.UI.CheckBox checkBoxB = new ZenveNo.UI.CheckBox();
        private readonly ZenveNo.UI.CheckBox checkBoxG = new ZenveNo.UI.CheckBox();

        public YBGGraphSelector()
        {
            Text = Properties.Resources.SelectGraphs;
            SelectorLayout.AddChoice(this, checkBoxY, "Y", 0);
            SelectorLayout.AddChoice(this, checkBoxB, "B", 1);
            SelectorLayout.AddChoice(this, checkBoxG, "G", 2);
            // Three rows put OK and Cancel at 25 + 3*30 = 115.
            SelectorLayout.AddButtons(this, 3);
        }

        /// <summary>
        /// Setting a property before the dialog is shown preselects its box; nothing stops all
        /// three from being cleared.
        /// </summary>
        public bool ShowY
        {
            get { return checkBoxY.Checked; }
            set { checkBoxY.Checked = value; }
        }

        public bool ShowB
        {
            get { return checkBoxB.Checked; }
            set { checkBoxB.Checked = value; }
        }

        public bool ShowG
        {
            get { return checkBoxG.Checked; }
            set { checkBoxG.Checked = value; }
        }
    }
}
