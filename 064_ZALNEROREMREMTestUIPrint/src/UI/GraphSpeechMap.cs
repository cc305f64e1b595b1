using System.Drawing;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using REMCommon;

namespace ZALNERO.REM.REMTestUIPrint.UI
{
    /// <summary>
    /// Dialog of the speech map element: the ear, whether the example pictures are shown and
    /// which speech map test to print (0: all; n: the n-th found in the sessions). The element
    /// prints speech map tests (TestTypes).
    /// </summary>
    public class GraphSpeechMap : ZenveNo.UI.GradientForm
    {
        private readonly RadioButton radioButtonLeft = new RadioButton();
        private readonly RadioButton radioButtonRight = new RadioButton();
        private readonly RadioButton radioButtonBoth = new RadioButton();
        private readonly CheckBox checkBoxImages = new CheckBox();
        private readonly NumericUpDown numericSpeechmap = new NumericUpDown();

        public GraphSpeechMap()
        {
            InitializeComponent();
        }

        public REMTestType TestTypes
        {
            get { return REMTestType.SpeechMap; }
        }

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

        public int TestIndexSpeechmap
        {
            get { return (int)numericSpeechmap.Value; }
            set { numericSpeechmap.Value = value; }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            radioButtonLeft.Text = REMCommon.Properties.Resource.textLeftSmall;
            radioButtonRight.Text = REMCommon.Properties.Resource.textRightSmall;
            radioButtonBoth.Text = "Both";
            checkBoxImages.Text = "Example pictures";
            Control[] rows = { radioButtonLeft, radioButtonRight, radioButtonBoth, checkBoxImages };
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i].Location = new Point(16, 12 + 26 * i);
                rows[i].Size = new Size(200, 20);
                Controls.Add(rows[i]);
            }
            radioButtonBoth.Checked = true;
            Label label = new Label { Text = "SpeechMap", Location = new Point(16, 118), Size = new Size(120, 20) };
            numericSpeechmap.Minimum = 0;
            numericSpeechmap.Maximum = 99;
            numericSpeechmap.Location = new Point(140, 116);
            numericSpeechmap.Size = new Size(64, 20);
            Controls.Add(label);
            Controls.Add(numericSpeechmap);

            ZenveNo.UI.Button buttonOk = new ZenveNo.UI.Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(16, 150), Size = new Size(80, 26) };
            ZenveNo.UI.Button buttonCancel = new ZenveNo.UI.Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(110, 150), Size = new Size(80, 26) };
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            ClientSize = new Size(232, 188);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GraphSpeechMap";
            Text = Properties.Resources.SelectTypes;
            ResumeLayout(false);
        }
    }
}
