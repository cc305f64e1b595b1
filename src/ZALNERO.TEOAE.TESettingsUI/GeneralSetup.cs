/*
 * Loads a general settings object and a print-to-file settings object into the dialog's controls
 * in the constructor. OK writes the ear, forced saving and both norm data limits back into the
 * general settings. The print-to-file state is taken from its control whenever the
 * PrintToFileSettings property is read. Each position in a norm data combo box maps to the same
 * position in a static array of limits.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.TESettingsUI
{
    /// <summary>
    /// The module's general setup: the default ear, forced saving, the norm data limits drawn in
    /// the response views and printing to file. The general settings change only on OK.
    /// </summary>
    public class GeneralSetup : GradientForm
    {
        /// <summary>
        /// Index i of each array is the limit for item i of its combo box, so the item lists in
        /// InitializeComponent must keep this order.
        /// </summary>
        private static readonly NormDataSettings[] lowerLimits = { NormDataSettings.Off, NormDataSettings._1Perc, NormDataSettings._5Perc, NormDataSettings._10Perc };
        private static readonly NormDataSettings[] upperLimits = { NormDataSettings.Off, NormDataSettings._90Perc, NormDataSettings._95Perc, NormDataSettings._99Perc };

        private readonly GeneralSettings generalSettings;
        /// <summary>
        /// Not readonly, because the property setter replaces it.
        /// </summary>
        private PrintToFileSettings printToFileSettings;

        private System.ComponentModel.IContainer components = null;
        private ZenveNo.UI.GroupBox groupBoxEar;
        private ZenveNo.UI.RadioButton radioButtonRight;
        private ZenveNo.UI.RadioButton radioButtonLeft;
        private ZenveNo.UI.CheckBox checkBoxForcedSaving;
        private ZenveNo.UI.GroupBox groupBoxNormData;
        private ZenveNo.UI.Label labelLower;
        private ZenveNo.UI.ComboBox comboBoxLower;
        private ZenveNo.UI.Label labelUpper;
        private ZenveNo.UI.ComboBox comboBoxUpper;
        private ZenveNo.PrintWizard.GeneralPrintElements.UI.GeneralPrintToFileControl generalPDFControl1;
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;

        public GeneralSetup(GeneralSettings generalSettings, PrintToFileSettings printToFileSettings)
        {
            this.generalSettings = generalSettings;
            InitializeComponent();

            radioButtonLeft.Checked = generalSettings.DefaultEarside == EarSide.Left;
            // Any ear other than Left selects Right, and OK then saves Right.
            radioButtonRight.Checked = generalSettings.DefaultEarside != EarSide.Left;
            checkBoxForcedSaving.Checked = generalSettings.ForcedSaving;
            // A stored limit missing from the array makes IndexOf return -1, which Math.Max lifts
            // to 0 (Off). For example, an upper limit of _5Perc shows Off and is saved as Off on
            // OK.
            comboBoxLower.SelectedIndex = Math.Max(0, Array.IndexOf(lowerLimits, generalSettings.LowerNormDataLimit));
            comboBoxUpper.SelectedIndex = Math.Max(0, Array.IndexOf(upperLimits, generalSettings.UpperNormDataLimit));
            // Goes through the setter so the control shows the values; it needs
            // generalPDFControl1, which exists only after InitializeComponent.
            PrintToFileSettings = printToFileSettings;
        }

        /// <summary>
        /// The print-to-file choice; reading it takes the control's state into the settings.
        /// </summary>
        public PrintToFileSettings PrintToFileSettings
        {
            // The getter does not look at DialogResult, so reading it after Cancel also takes the
            // user's edits from the control.
            get
            {
                printToFileSettings.Enabled = generalPDFControl1.PDFPrintEnabled;
                printToFileSettings.Path = generalPDFControl1.PDFPrintPath;
                printToFileSettings.OpenAfterCreation = generalPDFControl1.OpenPDFAfterCreation;
                return printToFileSettings;
            }
            set
            {
                printToFileSettings = value;
                generalPDFControl1.PDFPrintEnabled = printToFileSettings.Enabled;
                generalPDFControl1.PDFPrintPath = printToFileSettings.Path;
                generalPDFControl1.OpenPDFAfterCreation = printToFileSettings.OpenAfterCreation;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            generalSettings.DefaultEarside = radioButtonLeft.Checked ? EarSide.Left : EarSide.Right;
            generalSettings.ForcedSaving = checkBoxForcedSaving.Checked;
            // SelectedIndex is 0 to 3 here: it was set in the constructor, and a DropDownList lets
            // the user pick only listed items.
            generalSettings.LowerNormDataLimit = lowerLimits[comboBoxLower.SelectedIndex];
            generalSettings.UpperNormDataLimit = upperLimits[comboBoxUpper.SelectedIndex];
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// buttonCancel carries DialogResult.Cancel, so it closes the dialog without running any
        /// code that writes settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxEar = new ZenveNo.UI.GroupBox();
            this.radioButtonRight = new ZenveNo.UI.RadioButton();
            this.radioButtonLeft = new ZenveNo.UI.RadioButton();
            this.checkBoxForcedSaving = new ZenveNo.UI.CheckBox();
            this.groupBoxNormData = new ZenveNo.UI.GroupBox();
            this.labelLower = new ZenveNo.UI.Label();
            this.comboBoxLower = new ZenveNo.UI.ComboBox();
            this.labelUpper = new ZenveNo.UI.Label();
            this.comboBoxUpper = new ZenveNo.UI.ComboBox();
            this.generalPDFControl1 = new ZenveNo.PrintWizard.GeneralPrintElements.UI.GeneralPrintToFileControl();
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.groupBoxEar.SuspendLayout();
            this.groupBoxNormData.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxEar
            // 
            this.groupBoxEar.Controls.Add(this.radioButtonRight);
            this.groupBoxEar.Controls.Add(this.radioButtonLeft);
            this.groupBoxEar.Location = new System.Drawing.Point(12, 12);
            this.groupBoxEar.Name = "groupBoxEar";
            this.groupBoxEar.Size = new System.Drawing.Size(200, 76);
            this.groupBoxEar.Text = "Default ear";
            // 
            // radioButtonRight
            // 
            this.radioButtonRight.Location = new System.Drawing.Point(12, 20);
            this.radioButtonRight.Name = "radioButtonRight";
            this.radioButtonRight.Size = new System.Drawing.Size(170, 22);
            this.radioButtonRight.TabIndex = 0;
            this.radioButtonRight.Text = "Right";
            // 
            // radioButtonLeft
            // 
            this.radioButtonLeft.Location = new System.Drawing.Point(12, 46);
            this.radioButtonLeft.Name = "radioButtonLeft";
            this.radioButtonLeft.Size = new System.Drawing.Size(170, 22);
            this.radioButtonLeft.TabIndex = 1;
            this.radioButtonLeft.Text = "Left";
            // 
            // checkBoxForcedSaving
            // 
            this.checkBoxForcedSaving.Location = new System.Drawing.Point(230, 30);
            this.checkBoxForcedSaving.Name = "checkBoxForcedSaving";
            this.checkBoxForcedSaving.Size = new System.Drawing.Size(200, 22);
            this.checkBoxForcedSaving.TabIndex = 2;
            this.checkBoxForcedSaving.Text = "Force saving";
            // 
            // groupBoxNormData
            // 
            this.groupBoxNormData.Controls.Add(this.labelLower);
            this.groupBoxNormData.Controls.Add(this.comboBoxLower);
            this.groupBoxNormData.Controls.Add(this.labelUpper);
            this.groupBoxNormData.Controls.Add(this.comboBoxUpper);
            this.groupBoxNormData.Location = new System.Drawing.Point(12, 96);
            this.groupBoxNormData.Name = "groupBoxNormData";
            this.groupBoxNormData.Size = new System.Drawing.Size(420, 80);
            this.groupBoxNormData.Text = "Norm data";
            // 
            // labelLower
            // 
            this.labelLower.Location = new System.Drawing.Point(12, 24);
            this.labelLower.Name = "labelLower";
            this.labelLower.Size = new System.Drawing.Size(110, 16);
            this.labelLower.Text = "Lower limit";
            // 
            // comboBoxLower
            // 
            this.comboBoxLower.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLower.Items.AddRange(new object[] { "Off", "1 %", "5 %", "10 %" });
            this.comboBoxLower.Location = new System.Drawing.Point(130, 20);
            this.comboBoxLower.Name = "comboBoxLower";
            this.comboBoxLower.Size = new System.Drawing.Size(120, 21);
            this.comboBoxLower.TabIndex = 3;
            // 
            // labelUpper
            // 
            this.labelUpper.Location = new System.Drawing.Point(12, 52);
            this.labelUpper.Name = "labelUpper";
            this.labelUpper.Size = new System.Drawing.Size(110, 16);
            this.labelUpper.Text = "Upper limit";
            // 
            // comboBoxUpper
            // 
            this.comboBoxUpper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUpper.Items.AddRange(new object[] { "Off", "90 %", "95 %", "99 %" });
            this.comboBoxUpper.Location = new System.Drawing.Point(130, 48);
            this.comboBoxUpper.Name = "comboBoxUpper";
            this.comboBoxUpper.Size = new System.Drawing.Size(120, 21);
            this.comboBoxUpper.TabIndex = 4;
            // 
            // generalPDFControl1
            // 
            this.generalPDFControl1.Location = new System.Drawing.Point(12, 184);
            this.generalPDFControl1.Name = "generalPDFControl1";
            this.generalPDFControl1.Size = new System.Drawing.Size(420, 100);
            this.generalPDFControl1.TabIndex = 5;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(266, 294);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 26);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(352, 294);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 26);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            // 
            // GeneralSetup
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(444, 330);
            this.Controls.Add(this.groupBoxEar);
            this.Controls.Add(this.checkBoxForcedSaving);
            this.Controls.Add(this.groupBoxNormData);
            this.Controls.Add(this.generalPDFControl1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GeneralSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "General setup";
            this.groupBoxEar.ResumeLayout(false);
            this.groupBoxNormData.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
