using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    /// <summary>
    /// A question with OK and Cancel that the shoulder box button answers with OK.
    /// </summary>
    public class ImpICloseDialogBox : ZenveNo.UI.GradientForm, IClose
    {
        public ImpICloseDialogBox(string message)
        {
            Text = Properties.Resources.Warning;
            ImpDialogLayout.AddMessage(this, message, 15, 60);
            ImpDialogLayout.AddButtons(this, 85, true);
        }

        public void CloseDialog()
        {
            DialogResult = DialogResult.OK;
        }
    }
}
