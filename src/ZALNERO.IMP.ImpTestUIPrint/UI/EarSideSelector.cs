/*
 * Modal dialog for picking Left or Right ear, plus a third combined choice only when the
 * constructor flag is true. SelectorLayout places the radio rows and the OK/Cancel buttons. The
 * EarSide property reads or presets whichever button is checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// Dialog for choosing the ear a print element shows: left or right, and both ears where the
    /// element can show them.
    /// </summary>
    public class EarSideSelector : ZenveNo.UI.GradientForm
    {
        private readonly ZenveNo.UI.RadioButton radioButtonLeft = new ZenveNo.UI.RadioButton();
        private readonly ZenveNo.UI.RadioButton radioButtonRight = new ZenveNo.UI.RadioButton();
        private readonly ZenveNo.UI.RadioButton radioButtonBoth = new ZenveNo.UI.RadioButton();

        public EarSideSelector(bool showBothEarSideChoice)
        {
            Text = Properties.Resources.SelectEarSide;
            SelectorLayout.AddChoice(this, radioButtonLeft, Properties.Resources.LeftEar, 0);
            SelectorLayout.AddChoice(this, radioButtonRight, Properties.Resources.RightEar, 1);
            // Without the flag the Both button is never added to the form.
            if (showBothEarSideChoice)
                SelectorLayout.AddChoice(this, radioButtonBoth, Properties.Resources.LeftEar + " / " + Properties.Resources.RightEar, 2);
            // The row count passed must match the choices added: with the Both row the buttons sit
            // at 25 + 3*30 = 115, without it at 85.
            SelectorLayout.AddButtons(this, showBothEarSideChoice ? 3 : 2);
        }

        public EarSide EarSide
        {
            get
            {
                if (radioButtonBoth.Checked)
                    return EarSide.Both;
                // With neither Right nor Both checked, including nothing checked at all, Left is
                // returned.
                return radioButtonRight.Checked ? EarSide.Right : EarSide.Left;
            }
            set
            {
                // All three buttons are assigned explicitly, so Left, Right or Both checks exactly
                // one of them; any other value clears all three, and the getter then reads Left.
                radioButtonLeft.Checked = value == EarSide.Left;
                radioButtonRight.Checked = value == EarSide.Right;
                radioButtonBoth.Checked = value == EarSide.Both;
            }
        }
    }
}
