/*
 * Lets the user pick the left or right ear in a modal dialog. The caller sets EarSide to preselect
 * an ear, shows the form, then reads EarSide back.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;

namespace ZALNERO.TEOAE.TETestUIPrint.SelectionDialogs
{
    /// <summary>
    /// Chooses the ear a print element shows; EarSide follows the choice as it is made, so it holds the last choice however the dialog closes.
    /// </summary>
    public class EarSelectionForm : GradientForm
    {
        /// <summary>
        /// Right by default, matching the right button that InitializeComponent checks.
        /// </summary>
        private EarSide earSide = EarSide.Right;
        private ZenveNo.UI.RadioButton radioButtonRight;
        private ZenveNo.UI.RadioButton radioButtonLeft;
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;

        public EarSelectionForm()
        {
            InitializeComponent();
        }

        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                earSide = value;
                radioButtonLeft.Checked = value == EarSide.Left;
                // Any value other than Left checks the right button.
                radioButtonRight.Checked = value != EarSide.Left;
            }
        }

        /// <summary>
        /// Only the left button is wired to this handler, and it reads that button's state, so the
        /// field follows each change of it.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            earSide = radioButtonLeft.Checked ? EarSide.Left : EarSide.Right;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.radioButtonRight = new ZenveNo.UI.RadioButton();
            this.radioButtonLeft = new ZenveNo.UI.RadioButton();
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // radioButtonRight
            // 
            this.radioButtonRight.Location = new System.Drawing.Point(20, 16);
            this.radioButtonRight.Name = "radioButtonRight";
            this.radioButtonRight.Size = new System.Drawing.Size(180, 22);
            this.radioButtonRight.TabIndex = 0;
            this.radioButtonRight.Text = Properties.Resources.String_Right;
            this.radioButtonRight.Checked = true;
            this.Controls.Add(this.radioButtonRight);
            // 
            // radioButtonLeft
            // 
            this.radioButtonLeft.Location = new System.Drawing.Point(20, 42);
            this.radioButtonLeft.Name = "radioButtonLeft";
            this.radioButtonLeft.Size = new System.Drawing.Size(180, 22);
            this.radioButtonLeft.TabIndex = 1;
            this.radioButtonLeft.Text = Properties.Resources.String_Left;
            this.radioButtonLeft.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.Controls.Add(this.radioButtonLeft);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(20, 80);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(105, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // EarSelectionForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(200, 120);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EarSelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Properties.Resources.String_SelectEarSide;
            this.ResumeLayout(false);
        }
    }
}
