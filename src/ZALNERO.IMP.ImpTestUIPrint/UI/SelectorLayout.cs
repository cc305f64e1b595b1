/*
 * Static helpers that place controls on small dialogs at fixed pixel positions, one row per
 * RowHeight. Callers add every row first and then call AddButtons with the row count, which puts
 * OK and Cancel below the rows, makes the form a fixed dialog and sizes its client area from that
 * count.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// The plain layout of the print element's small selector dialogs: one choice per row and OK
    /// and Cancel at the bottom.
    /// </summary>
    internal static class SelectorLayout
    {
        /// <summary>
        /// Vertical pitch of every row; row and button positions all derive from it.
        /// </summary>
        private const int RowHeight = 30;

        public static void AddChoice(Form form, ButtonBase choice, string text, int row)
        {
            choice.Text = text;
            choice.ForeColor = Color.White;
            // Row 2, for example, lands at y = 15 + 2*30 = 75.
            choice.Location = new Point(20, 15 + row * RowHeight);
            choice.Size = new Size(240, 24);
            form.Controls.Add(choice);
        }

        public static void AddRow(Form form, Control editor, string text, int row)
        {
            ZenveNo.UI.Label label = new ZenveNo.UI.Label();
            label.Text = text;
            // The label sits 3 pixels below its editor on the same row, with the editor to the
            // right at x = 170.
            label.Location = new Point(20, 18 + row * RowHeight);
            label.Size = new Size(140, 20);
            editor.Location = new Point(170, 15 + row * RowHeight);
            editor.Size = new Size(80, 20);
            form.Controls.Add(label);
            form.Controls.Add(editor);
        }

        /// <summary>
        /// OK and Cancel below the given number of rows; the form is sized to them.
        /// </summary>
        public static void AddButtons(Form form, int rows)
        {
            // With one row, top = 25 + 30 = 55.
            int top = 25 + rows * RowHeight;
            ZenveNo.UI.Button ok = new ZenveNo.UI.Button();
            ok.Text = "OK";
            // DialogResult makes this button close a modal ShowDialog with OK; AcceptButton below
            // also maps Enter to it.
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(60, top);
            ok.Size = new Size(90, 28);
            ZenveNo.UI.Button cancel = new ZenveNo.UI.Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(160, top);
            cancel.Size = new Size(90, 28);
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            form.AcceptButton = ok;
            // Esc triggers this button, closing the dialog with Cancel.
            form.CancelButton = cancel;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            // The client height leaves 45 pixels below the button top; three rows give 115 + 45 =
            // 160.
            form.ClientSize = new Size(280, top + 45);
        }
    }
}
