using System.Drawing;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.REM.REMTestUIPrint.UI
{
    /// <summary>
    /// Common part of the dialogs of the speech elements (GraphSpeech, GraphSpeechMap): the ear
    /// and whether the example pictures are shown, as rows of radio buttons and check boxes, with
    /// OK and Cancel under the dialog's own controls.
    /// </summary>
    public class GraphSpeechBase : ZenveNo.UI.GradientForm
    {
        private readonly RadioButton radioButtonLeft = new RadioButton();
        private readonly RadioButton radioButtonRight = new RadioButton();
        private readonly RadioButton radioButtonBoth = new RadioButton();
        private readonly CheckBox checkBoxImages = new CheckBox();

        public EarSide EarSide
        {
            get
            {
                if (radioButtonLeft.Checked)
                {
                    return EarSide.Left;
                }
                return radioButtonRight.Checked ? EarSide.Right : EarSide.Both;
            }
            set
            {
                radioButtonLeft.Checked = value == EarSide.Left;
                radioButtonRight.Checked = value == EarSide.Right;
                radioButtonBoth.Checked = value != EarSide.Left && value != EarSide.Right;
            }
        }

        public bool Images
        {
            get { return checkBoxImages.Checked; }
            set { checkBoxImages.Checked = value; }
        }

        /// <summary>
        /// Lays out the ear buttons, the dialog's own check boxes and the pictures box as rows
        /// (both ears chosen).
        /// </summary>
        protected void AddRows(params CheckBox[] checkBoxes)
        {
            SuspendLayout();
            radioButtonLeft.Text = REMCommon.Properties.Resource.textLeftSmall;
            radioButtonRight.Text = REMCommon.Properties.Resource.textRightSmall;
            radioButtonBoth.Text = "Both";
            checkBoxImages.Text = "Example pictures";
            Control[] rows = new Control[checkBoxes.Length + 4];
            rows[0] = radioButtonLeft;
            rows[1] = radioButtonRight;
            rows[2] = radioButtonBoth;
            checkBoxes.CopyTo(rows, 3);
            rows[rows.Length - 1] = checkBoxImages;
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i].Location = new Point(16, 12 + 26 * i);
                rows[i].Size = new Size(200, 20);
                Controls.Add(rows[i]);
            }
            radioButtonBoth.Checked = true;
        }

        /// <summary>
        /// Adds OK and Cancel at the given height and sets up the dialog under the given name.
        /// </summary>
        protected void AddButtons(string name, int buttonTop)
        {
            ZenveNo.UI.Button buttonOk = new ZenveNo.UI.Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(16, buttonTop), Size = new Size(80, 26) };
            ZenveNo.UI.Button buttonCancel = new ZenveNo.UI.Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(110, buttonTop), Size = new Size(80, 26) };
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            ClientSize = new Size(232, buttonTop + 38);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = name;
            Text = Properties.Resources.SelectTypes;
            ResumeLayout(false);
        }
    }
}
