/*
 * Dialog that lets the user pick the left or right ear. It returns the choice through `EarSide`
 * after OK.
 */
using System;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System.Windows.Forms;

namespace ZALNERO.DPOAE.DPTestUIPrint.UI
{
    public partial class EarSideSelector : ZenveNo.UI.GradientForm
    {
        private EarSide earSide;

        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                earSide = value;
                // Setting the property keeps both radio buttons in sync, so the setter needs
                // `InitializeComponent` to have run first.
                radioButtonRight.Checked = earSide == EarSide.Right;
                radioButtonLeft.Checked = earSide == EarSide.Left;
            }
        }

        public EarSideSelector()
        {
            InitializeComponent();

            // This overrides the designer's default of Right, so the dialog opens on Left.
            EarSide = EarSide.Left;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            // The caller reads the selected side from `EarSide` once the dialog returns OK.
            EarSide = radioButtonRight.Checked ? EarSide.Right : EarSide.Left;
            Close();
        }
    }
}
