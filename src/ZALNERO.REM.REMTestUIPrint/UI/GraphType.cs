/*
 * Lets the user choose test types, the ear, the curve view and a test index for each of several
 * types, and exposes each choice as a property to read after the dialog closes. The constructor
 * decides whether the types are check boxes or radio buttons, and whether the curve view and index
 * controls are visible. typeButtons maps each type flag to its button, so TestTypes can OR the
 * checked flags together or check the buttons from a flags value. Hidden controls are still
 * created, so their properties keep working and keep their values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using REMCommon;

namespace ZALNERO.REM.REMTestUIPrint.UI
{
    /// <summary>
    /// Dialog of a REM graph or table element: which test types it prints (several, or one), the
    /// ear, the curve view (the curves' own, response or gain) and which test of a type (0: all;
    /// n: the n-th found in the sessions).
    /// </summary>
    public class GraphType : ZenveNo.UI.GradientForm
    {
        private static readonly REMTestType[] types =
            {
                REMTestType.REUR, REMTestType.REOR, REMTestType.REAR, REMTestType.REAG, REMTestType.REUG,
                REMTestType.REIG, REMTestType.REOG, REMTestType.RECD, REMTestType.InputOutput,
                REMTestType.Directionality, REMTestType.SpeechMap, REMTestType.VisibleSpeech
            };

        /// <summary>
        /// The order matches the combo items Auto, Response and Gain, so a combo index can be used
        /// directly as an index into this array.
        /// </summary>
        private static readonly CurveViewType[] views = { CurveViewType.None, CurveViewType.Response, CurveViewType.Gain };

        private readonly bool allowSeveralTypes;
        private readonly Dictionary<REMTestType, ButtonBase> typeButtons = new Dictionary<REMTestType, ButtonBase>();
        private readonly RadioButton radioButtonLeft = new RadioButton();
        private readonly RadioButton radioButtonRight = new RadioButton();
        private readonly RadioButton radioButtonBoth = new RadioButton();
        private readonly ComboBox comboBoxCurveView = new ComboBox();
        private readonly NumericUpDown numericREOR = new NumericUpDown();
        private readonly NumericUpDown numericREAR = new NumericUpDown();
        private readonly NumericUpDown numericREIG = new NumericUpDown();
        private readonly NumericUpDown numericInputOutput = new NumericUpDown();
        private readonly NumericUpDown numericDirectionality = new NumericUpDown();
        private readonly NumericUpDown numericSpeechmap = new NumericUpDown();

        /// <param name="allowSeveralTypes">Check boxes for the types (several at once) rather than
        /// radio buttons (one).</param>
        /// <param name="showCurveView">Offer the curve view.</param>
        /// <param name="showTestIndexes">Offer which test of a type to print.</param>
        public GraphType(bool allowSeveralTypes, bool showCurveView, bool showTestIndexes)
        {
            // This must be assigned before InitializeComponent runs, because that method reads it
            // to pick CheckBox or RadioButton.
            this.allowSeveralTypes = allowSeveralTypes;
            InitializeComponent(showCurveView, showTestIndexes);
        }

        public REMTestType TestTypes
        {
            get
            {
                // If no button is checked, Undef is returned unchanged.
                REMTestType result = REMTestType.Undef;
                foreach (KeyValuePair<REMTestType, ButtonBase> pair in typeButtons)
                {
                    if (IsChecked(pair.Value))
                    {
                        // All radio buttons sit in the same group box, so checking one clears the
                        // others, and radio mode yields at most one flag.
                        result |= pair.Key;
                    }
                }
                return result;
            }
            set
            {
                foreach (KeyValuePair<REMTestType, ButtonBase> pair in typeButtons)
                {
                    // A button is checked if any bit of its flag is present in value.
                    // ColumnSelector instead requires all bits.
                    SetChecked(pair.Value, (value & pair.Key) != 0);
                }
            }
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

        public CurveViewType CurveView
        {
            // SelectedIndex is -1 when nothing is selected. Math.Max turns that into 0, so the
            // result is None (Auto).
            get { return views[Math.Max(0, comboBoxCurveView.SelectedIndex)]; }
            // A value that is not in views gives IndexOf -1, which becomes 0, so the combo shows
            // Auto.
            set { comboBoxCurveView.SelectedIndex = Math.Max(0, Array.IndexOf(views, value)); }
        }

        public int TestIndexREOR
        {
            get { return (int)numericREOR.Value; }
            // The Minimum and Maximum set in InitializeComponent limit these controls to 0 to 99.
            // NumericUpDown throws for a value outside that range, and the same applies to the
            // index setters below.
            set { numericREOR.Value = value; }
        }

        public int TestIndexREAR
        {
            get { return (int)numericREAR.Value; }
            set { numericREAR.Value = value; }
        }

        public int TestIndexREIG
        {
            get { return (int)numericREIG.Value; }
            set { numericREIG.Value = value; }
        }

        public int TestIndexInputOutput
        {
            get { return (int)numericInputOutput.Value; }
            set { numericInputOutput.Value = value; }
        }

        public int TestIndexDirectionality
        {
            get { return (int)numericDirectionality.Value; }
            set { numericDirectionality.Value = value; }
        }

        public int TestIndexSpeechmap
        {
            get { return (int)numericSpeechmap.Value; }
            set { numericSpeechmap.Value = value; }
        }

        private static bool IsChecked(ButtonBase button)
        {
            CheckBox box = button as CheckBox;
            // The cast succeeds because typeButtons only ever holds a CheckBox or a RadioButton.
            return box != null ? box.Checked : ((RadioButton)button).Checked;
        }

        private static void SetChecked(ButtonBase button, bool value)
        {
            CheckBox box = button as CheckBox;
            if (box != null)
            {
                box.Checked = value;
            }
            else
            {
                ((RadioButton)button).Checked = value;
            }
        }

        /// <summary>
        /// The dialog height follows from the type group rather than the right-hand column. With 12
        /// types the group is 28 + 22 * 12 = 292 high, so its bottom is at 304, the buttons sit at
        /// 316 and the client height is 316 + 26 + 12 = 354. The index rows start at 124, or at 158
        /// when the curve view is shown. The last row is then at 158 + 26 * 5 = 288, which is still
        /// above the buttons.
        /// </summary>
        private void InitializeComponent(bool showCurveView, bool showTestIndexes)
        {
            SuspendLayout();
            GroupBox groupTypes = new GroupBox { Text = Properties.Resources.SelectTypes, Location = new Point(12, 12), Size = new Size(180, 28 + 22 * types.Length) };
            for (int i = 0; i < types.Length; i++)
            {
                ButtonBase button = allowSeveralTypes ? (ButtonBase)new CheckBox() : new RadioButton();
                button.Text = types[i].ToString();
                button.Location = new Point(12, 22 + 22 * i);
                button.Size = new Size(150, 20);
                groupTypes.Controls.Add(button);
                typeButtons.Add(types[i], button);
            }
            Controls.Add(groupTypes);

            GroupBox groupEar = new GroupBox { Text = Properties.Resources.SelectEar, Location = new Point(204, 12), Size = new Size(200, 100) };
            radioButtonLeft.Text = REMCommon.Properties.Resource.textLeftSmall;
            radioButtonRight.Text = REMCommon.Properties.Resource.textRightSmall;
            radioButtonBoth.Text = "Both";
            RadioButton[] ears = { radioButtonLeft, radioButtonRight, radioButtonBoth };
            for (int i = 0; i < ears.Length; i++)
            {
                ears[i].Location = new Point(12, 22 + 24 * i);
                ears[i].Size = new Size(170, 20);
                groupEar.Controls.Add(ears[i]);
            }
            radioButtonBoth.Checked = true;
            Controls.Add(groupEar);

            int top = 124;
            comboBoxCurveView.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxCurveView.Items.AddRange(new object[] { "Auto", REMCommon.Properties.Resource.textResponse, REMCommon.Properties.Resource.textGain });
            comboBoxCurveView.SelectedIndex = 0;
            comboBoxCurveView.Location = new Point(204, top);
            comboBoxCurveView.Size = new Size(200, 21);
            comboBoxCurveView.Visible = showCurveView;
            Controls.Add(comboBoxCurveView);
            if (showCurveView)
            {
                top += 34;
            }

            NumericUpDown[] indexes = { numericREOR, numericREAR, numericREIG, numericInputOutput, numericDirectionality, numericSpeechmap };
            string[] names = { "REOR", "REAR", "REIG", "InputOutput", "Directionality", "SpeechMap" };
            for (int i = 0; i < indexes.Length; i++)
            {
                indexes[i].Minimum = 0;
                indexes[i].Maximum = 99;
                indexes[i].Location = new Point(340, top + 26 * i);
                indexes[i].Size = new Size(64, 20);
                indexes[i].Visible = showTestIndexes;
                Controls.Add(indexes[i]);
                Label label = new Label { Text = names[i], Location = new Point(204, top + 2 + 26 * i), Size = new Size(130, 20), Visible = showTestIndexes };
                Controls.Add(label);
            }

            ZenveNo.UI.Button buttonOk = new ZenveNo.UI.Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(224, groupTypes.Bottom + 12), Size = new Size(80, 26) };
            ZenveNo.UI.Button buttonCancel = new ZenveNo.UI.Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(324, groupTypes.Bottom + 12), Size = new Size(80, 26) };
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            ClientSize = new Size(416, buttonOk.Bottom + 12);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GraphType";
            Text = Properties.Resources.SelectTypes;
            ResumeLayout(false);
        }
    }
}
