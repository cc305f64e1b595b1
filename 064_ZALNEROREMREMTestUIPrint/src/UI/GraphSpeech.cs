using System.Drawing;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using REMCommon;

namespace ZALNERO.REM.REMTestUIPrint.UI
{
    /// <summary>
    /// Dialog of the visible speech element: the ear, whether the aided and the unaided curves
    /// are printed, and whether the example pictures are shown. The element prints visible
    /// speech tests (TestTypes).
    /// </summary>
    public class GraphSpeech : ZenveNo.UI.GradientForm
    {
        private readonly RadioButton radioButtonLeft = new RadioButton();
        private readonly RadioButton radioButtonRight = new RadioButton();
        private readonly RadioButton radioButtonBoth = new RadioButton();
        private readonly CheckBox checkBoxAided = new CheckBox();
        private readonly CheckBox checkBoxUnAided = new CheckBox();
        private readonly CheckBox checkBoxImages = new CheckBox();

        public GraphSpeech()
        {
            InitializeComponent();
        }

        public REMTestType TestTypes
        {
            get { return REMTestType.VisibleSpeech; }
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

        public bool Aided
        {
            get { return checkBoxAided.Checked; }
            set { checkBoxAided.Checked = value; }
        }

        public bool UnAided
        {
            get { return checkBoxUnAided.Checked; }
            set { checkBoxUnAided.Checked = value; }
        }

        public bool Images
        {
            get { return checkBoxImages.Checked; }
            set { checkBoxImages.Checked = value; }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            radioButtonLeft.Text = REMCommon.Properties.Resource.textLeftSmall;
            radioButtonRight.Text = REMCommon.Properties.Resource.textRightSmall;
            radioButtonBoth.Text = "Both";
            checkBoxAided.Text = "Aided";
            checkBoxUnAided.Text = "Unaided";
            checkBoxImages.Text = "Example pictures";
            Control[] rows = { radioButtonLeft, radioButtonRight, radioButtonBoth, checkBoxAided, checkBoxUnAided, checkBoxImages };
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i].Location = new Point(16, 12 + 26 * i);
                rows[i].Size = new Size(200, 20);
                Controls.Add(rows[i]);
            }
            radioButtonBoth.Checked = true;

            ZenveNo.UI.Button buttonOk = new ZenveNo.UI.Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(16, 172), Size = new Size(80, 26) };
            ZenveNo.UI.Button buttonCancel = new ZenveNo.UI.Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(110, 172), Size = new Size(80, 26) };
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            ClientSize = new Size(232, 210);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GraphSpeech";
            Text = Properties.Resources.SelectTypes;
            ResumeLayout(false);
        }
    }
}
