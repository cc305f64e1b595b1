using System.IO;
using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    /// <summary>
    /// Shown by a pause in a protocol (or before an ETF step): the comment (the instruction for
    /// the patient or the operator) and the media file of the pause. OK, or the shoulder box
    /// button, continues the protocol; Cancel stops it.
    /// </summary>
    public class PauseTestDialog : ZenveNo.UI.GradientForm, IClose
    {
        public PauseTestDialog(string mediaPath, string comment)
        {
            Text = Properties.Resources.Pause;
            int top = 15;
            ImpDialogLayout.AddMessage(this, comment, top, 80);
            top += 90;
            if (!string.IsNullOrEmpty(mediaPath))
            {
                ImpDialogLayout.AddMessage(this, Path.GetFileName(mediaPath), top, 20);
                top += 30;
            }
            ImpDialogLayout.AddButtons(this, top, true);
        }

        public void CloseDialog()
        {
            DialogResult = DialogResult.OK;
        }
    }
}
