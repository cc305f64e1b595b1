using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    /// <summary>
    /// The plain layout of the module's small dialogs: a message on top, an optional editor row
    /// and OK (and Cancel) at the bottom.
    /// </summary>
    internal static class ImpDialogLayout
    {
        public static ZenveNo.UI.Label AddMessage(Form form, string text, int top, int height)
        {
            ZenveNo.UI.Label label = new ZenveNo.UI.Label();
            label.Text = text;
            label.Location = new Point(15, top);
            label.Size = new Size(330, height);
            form.Controls.Add(label);
            return label;
        }

        /// <summary>
        /// OK (and Cancel when asked) below top; the form is sized to them.
        /// </summary>
        public static void AddButtons(Form form, int top, bool cancel)
        {
            ZenveNo.UI.Button ok = new ZenveNo.UI.Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Size = new Size(90, 28);
            ok.Location = new Point(cancel ? 150 : 255, top);
            form.Controls.Add(ok);
            form.AcceptButton = ok;
            if (cancel)
            {
                ZenveNo.UI.Button no = new ZenveNo.UI.Button();
                no.Text = "Cancel";
                no.DialogResult = DialogResult.Cancel;
                no.Size = new Size(90, 28);
                no.Location = new Point(255, top);
                form.Controls.Add(no);
                form.CancelButton = no;
            }
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ClientSize = new Size(360, top + 45);
        }
    }
}
