/*
 * Lets the user pick the basic, advanced or FFT view in a modal dialog. The caller sets ViewType,
 * shows the form, then reads ViewType after OK.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;

namespace ZALNERO.TEOAE.TETestUIPrint.SelectionDialogs
{
    /// <summary>
    /// Chooses how the TE response element shows the response: basic bars, advanced bars or FFT.
    /// ViewType changes only when the dialog closes with OK.
    /// </summary>
    public class ViewTypeSelectionForm : GradientForm
    {
        /// <summary>
        /// Advanced by default, matching the button that InitializeComponent checks.
        /// </summary>
        private EchoViewType viewType = EchoViewType.Advanced;
        private ZenveNo.UI.RadioButton radioButtonBasic;
        private ZenveNo.UI.RadioButton radioButtonAdvanced;
        private ZenveNo.UI.RadioButton radioButtonFft;
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;

        public ViewTypeSelectionForm()
        {
            InitializeComponent();
        }

        public EchoViewType ViewType
        {
            get { return viewType; }
            set
            {
                // The field keeps the value as given. Each button is set explicitly, and any value
                // other than Basic or Fft checks Advanced.
                viewType = value;
                radioButtonBasic.Checked = value == EchoViewType.Basic;
                radioButtonFft.Checked = value == EchoViewType.Fft;
                radioButtonAdvanced.Checked = value != EchoViewType.Basic && value != EchoViewType.Fft;
            }
        }

        /// <summary>
        /// Maps the checked button to the field only here, so Cancel leaves the value last set.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Advanced is the fallback whenever neither Basic nor FFT is checked.
            if (radioButtonBasic.Checked)
                viewType = EchoViewType.Basic;
            else if (radioButtonFft.Checked)
                viewType = EchoViewType.Fft;
            else
                viewType = EchoViewType.Advanced;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.radioButtonBasic = new ZenveNo.UI.RadioButton();
            this.radioButtonAdvanced = new ZenveNo.UI.RadioButton();
            this.radioButtonFft = new ZenveNo.UI.RadioButton();
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // radioButtonBasic
            // 
            this.radioButtonBasic.Location = new System.Drawing.Point(20, 16);
            this.radioButtonBasic.Name = "radioButtonBasic";
            this.radioButtonBasic.Size = new System.Drawing.Size(180, 22);
            this.radioButtonBasic.TabIndex = 0;
            this.radioButtonBasic.Text = "Basic";
            this.Controls.Add(this.radioButtonBasic);
            // 
            // radioButtonAdvanced
            // 
            this.radioButtonAdvanced.Location = new System.Drawing.Point(20, 42);
            this.radioButtonAdvanced.Name = "radioButtonAdvanced";
            this.radioButtonAdvanced.Size = new System.Drawing.Size(180, 22);
            this.radioButtonAdvanced.TabIndex = 1;
            this.radioButtonAdvanced.Text = "Advanced";
            this.radioButtonAdvanced.Checked = true;
            this.Controls.Add(this.radioButtonAdvanced);
            // 
            // radioButtonFft
            // 
            this.radioButtonFft.Location = new System.Drawing.Point(20, 68);
            this.radioButtonFft.Name = "radioButtonFft";
            this.radioButtonFft.Size = new System.Drawing.Size(180, 22);
            this.radioButtonFft.TabIndex = 2;
            this.radioButtonFft.Text = "FFT";
            this.Controls.Add(this.radioButtonFft);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(20, 106);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(105, 106);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            // 
            // ViewTypeSelectionForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(200, 146);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewTypeSelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Properties.Resources.String_SelectView;
            this.ResumeLayout(false);
        }
    }
}
