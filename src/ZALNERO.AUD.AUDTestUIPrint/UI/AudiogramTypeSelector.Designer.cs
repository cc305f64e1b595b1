namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    partial class AudiogramTypeSelector
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBoxEar = new System.Windows.Forms.GroupBox();
            this.groupBoxRange = new System.Windows.Forms.GroupBox();
            this.radioButtonRight = new System.Windows.Forms.RadioButton();
            this.radioButtonLeft = new System.Windows.Forms.RadioButton();
            this.radioButtonBoth = new System.Windows.Forms.RadioButton();
            this.radioButtonStandard = new System.Windows.Forms.RadioButton();
            this.radioButtonHighFrequency = new System.Windows.Forms.RadioButton();
            this.radioButtonEHF = new System.Windows.Forms.RadioButton();
            this.radioButtonSpeech = new System.Windows.Forms.RadioButton();
            this.checkBoxMaskingTable = new System.Windows.Forms.CheckBox();
            this.checkBoxAC = new System.Windows.Forms.CheckBox();
            this.checkBoxBC = new System.Windows.Forms.CheckBox();
            this.checkBoxFF = new System.Windows.Forms.CheckBox();
            this.checkBoxIP = new System.Windows.Forms.CheckBox();
            this.checkBoxSpeechBanana = new System.Windows.Forms.CheckBox();
            this.checkBoxClassification = new System.Windows.Forms.CheckBox();
            this.checkBoxMaskedOnly = new System.Windows.Forms.CheckBox();
            this.checkBoxPhonemes = new System.Windows.Forms.CheckBox();
            this.checkBoxSounds = new System.Windows.Forms.CheckBox();
            this.checkBoxOffsetBC = new System.Windows.Forms.CheckBox();
            this.labelHeader = new System.Windows.Forms.Label();
            this.textBoxHeader = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxEar.SuspendLayout();
            this.groupBoxRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxEar
            // 
            this.groupBoxEar.Controls.Add(this.radioButtonRight);
            this.groupBoxEar.Controls.Add(this.radioButtonLeft);
            this.groupBoxEar.Controls.Add(this.radioButtonBoth);
            this.groupBoxEar.Location = new System.Drawing.Point(12, 12);
            this.groupBoxEar.Name = "groupBoxEar";
            this.groupBoxEar.Size = new System.Drawing.Size(250, 95);
            this.groupBoxEar.TabIndex = 0;
            this.groupBoxEar.TabStop = false;
            this.groupBoxEar.Text = "Ear";
            // 
            // radioButtonRight
            // 
            this.radioButtonRight.AutoSize = true;
            this.radioButtonRight.Location = new System.Drawing.Point(12, 20);
            this.radioButtonRight.Name = "radioButtonRight";
            this.radioButtonRight.Size = new System.Drawing.Size(220, 17);
            this.radioButtonRight.TabIndex = 0;
            this.radioButtonRight.Text = "Right";
            // 
            // radioButtonLeft
            // 
            this.radioButtonLeft.AutoSize = true;
            this.radioButtonLeft.Location = new System.Drawing.Point(12, 43);
            this.radioButtonLeft.Name = "radioButtonLeft";
            this.radioButtonLeft.Size = new System.Drawing.Size(220, 17);
            this.radioButtonLeft.TabIndex = 1;
            this.radioButtonLeft.Text = "Left";
            // 
            // radioButtonBoth
            // 
            this.radioButtonBoth.AutoSize = true;
            this.radioButtonBoth.Location = new System.Drawing.Point(12, 66);
            this.radioButtonBoth.Name = "radioButtonBoth";
            this.radioButtonBoth.Size = new System.Drawing.Size(220, 17);
            this.radioButtonBoth.TabIndex = 2;
            this.radioButtonBoth.Text = "Both ears";
            // 
            // groupBoxRange
            // 
            this.groupBoxRange.Controls.Add(this.radioButtonStandard);
            this.groupBoxRange.Controls.Add(this.radioButtonHighFrequency);
            this.groupBoxRange.Controls.Add(this.radioButtonEHF);
            this.groupBoxRange.Controls.Add(this.radioButtonSpeech);
            this.groupBoxRange.Location = new System.Drawing.Point(12, 113);
            this.groupBoxRange.Name = "groupBoxRange";
            this.groupBoxRange.Size = new System.Drawing.Size(250, 118);
            this.groupBoxRange.TabIndex = 1;
            this.groupBoxRange.TabStop = false;
            this.groupBoxRange.Text = "Frequencies";
            // 
            // radioButtonStandard
            // 
            this.radioButtonStandard.AutoSize = true;
            this.radioButtonStandard.Location = new System.Drawing.Point(12, 20);
            this.radioButtonStandard.Name = "radioButtonStandard";
            this.radioButtonStandard.Size = new System.Drawing.Size(220, 17);
            this.radioButtonStandard.TabIndex = 0;
            this.radioButtonStandard.Text = "Standard audiogram";
            // 
            // radioButtonHighFrequency
            // 
            this.radioButtonHighFrequency.AutoSize = true;
            this.radioButtonHighFrequency.Location = new System.Drawing.Point(12, 43);
            this.radioButtonHighFrequency.Name = "radioButtonHighFrequency";
            this.radioButtonHighFrequency.Size = new System.Drawing.Size(220, 17);
            this.radioButtonHighFrequency.TabIndex = 1;
            this.radioButtonHighFrequency.Text = "High frequency";
            // 
            // radioButtonEHF
            // 
            this.radioButtonEHF.AutoSize = true;
            this.radioButtonEHF.Location = new System.Drawing.Point(12, 66);
            this.radioButtonEHF.Name = "radioButtonEHF";
            this.radioButtonEHF.Size = new System.Drawing.Size(220, 17);
            this.radioButtonEHF.TabIndex = 2;
            this.radioButtonEHF.Text = "Extended high frequency";
            // 
            // radioButtonSpeech
            // 
            this.radioButtonSpeech.AutoSize = true;
            this.radioButtonSpeech.Location = new System.Drawing.Point(12, 89);
            this.radioButtonSpeech.Name = "radioButtonSpeech";
            this.radioButtonSpeech.Size = new System.Drawing.Size(220, 17);
            this.radioButtonSpeech.TabIndex = 3;
            this.radioButtonSpeech.Text = "With speech intelligibility range";
            // 
            // checkBoxMaskingTable
            // 
            this.checkBoxMaskingTable.AutoSize = true;
            this.checkBoxMaskingTable.Location = new System.Drawing.Point(290, 18);
            this.checkBoxMaskingTable.Name = "checkBoxMaskingTable";
            this.checkBoxMaskingTable.Size = new System.Drawing.Size(220, 17);
            this.checkBoxMaskingTable.TabIndex = 2;
            this.checkBoxMaskingTable.Text = "Masking table";
            // 
            // checkBoxAC
            // 
            this.checkBoxAC.AutoSize = true;
            this.checkBoxAC.Location = new System.Drawing.Point(310, 39);
            this.checkBoxAC.Name = "checkBoxAC";
            this.checkBoxAC.Size = new System.Drawing.Size(220, 17);
            this.checkBoxAC.TabIndex = 3;
            this.checkBoxAC.Text = "AC masking";
            // 
            // checkBoxBC
            // 
            this.checkBoxBC.AutoSize = true;
            this.checkBoxBC.Location = new System.Drawing.Point(310, 60);
            this.checkBoxBC.Name = "checkBoxBC";
            this.checkBoxBC.Size = new System.Drawing.Size(220, 17);
            this.checkBoxBC.TabIndex = 4;
            this.checkBoxBC.Text = "BC masking";
            // 
            // checkBoxFF
            // 
            this.checkBoxFF.AutoSize = true;
            this.checkBoxFF.Location = new System.Drawing.Point(310, 81);
            this.checkBoxFF.Name = "checkBoxFF";
            this.checkBoxFF.Size = new System.Drawing.Size(220, 17);
            this.checkBoxFF.TabIndex = 5;
            this.checkBoxFF.Text = "FF masking";
            // 
            // checkBoxIP
            // 
            this.checkBoxIP.AutoSize = true;
            this.checkBoxIP.Location = new System.Drawing.Point(310, 102);
            this.checkBoxIP.Name = "checkBoxIP";
            this.checkBoxIP.Size = new System.Drawing.Size(220, 17);
            this.checkBoxIP.TabIndex = 6;
            this.checkBoxIP.Text = "Insert phone masking";
            // 
            // checkBoxSpeechBanana
            // 
            this.checkBoxSpeechBanana.AutoSize = true;
            this.checkBoxSpeechBanana.Location = new System.Drawing.Point(290, 123);
            this.checkBoxSpeechBanana.Name = "checkBoxSpeechBanana";
            this.checkBoxSpeechBanana.Size = new System.Drawing.Size(220, 17);
            this.checkBoxSpeechBanana.TabIndex = 7;
            this.checkBoxSpeechBanana.Text = "Speech banana";
            // 
            // checkBoxClassification
            // 
            this.checkBoxClassification.AutoSize = true;
            this.checkBoxClassification.Location = new System.Drawing.Point(290, 144);
            this.checkBoxClassification.Name = "checkBoxClassification";
            this.checkBoxClassification.Size = new System.Drawing.Size(220, 17);
            this.checkBoxClassification.TabIndex = 8;
            this.checkBoxClassification.Text = "Classification areas";
            // 
            // checkBoxMaskedOnly
            // 
            this.checkBoxMaskedOnly.AutoSize = true;
            this.checkBoxMaskedOnly.Location = new System.Drawing.Point(290, 165);
            this.checkBoxMaskedOnly.Name = "checkBoxMaskedOnly";
            this.checkBoxMaskedOnly.Size = new System.Drawing.Size(220, 17);
            this.checkBoxMaskedOnly.TabIndex = 9;
            this.checkBoxMaskedOnly.Text = "Masked thresholds only";
            // 
            // checkBoxPhonemes
            // 
            this.checkBoxPhonemes.AutoSize = true;
            this.checkBoxPhonemes.Location = new System.Drawing.Point(290, 186);
            this.checkBoxPhonemes.Name = "checkBoxPhonemes";
            this.checkBoxPhonemes.Size = new System.Drawing.Size(220, 17);
            this.checkBoxPhonemes.TabIndex = 10;
            this.checkBoxPhonemes.Text = "Phonemes";
            // 
            // checkBoxSounds
            // 
            this.checkBoxSounds.AutoSize = true;
            this.checkBoxSounds.Location = new System.Drawing.Point(290, 207);
            this.checkBoxSounds.Name = "checkBoxSounds";
            this.checkBoxSounds.Size = new System.Drawing.Size(220, 17);
            this.checkBoxSounds.TabIndex = 11;
            this.checkBoxSounds.Text = "Sound examples";
            // 
            // checkBoxOffsetBC
            // 
            this.checkBoxOffsetBC.AutoSize = true;
            this.checkBoxOffsetBC.Location = new System.Drawing.Point(290, 228);
            this.checkBoxOffsetBC.Name = "checkBoxOffsetBC";
            this.checkBoxOffsetBC.Size = new System.Drawing.Size(220, 17);
            this.checkBoxOffsetBC.TabIndex = 12;
            this.checkBoxOffsetBC.Text = "Offset bone conduction symbols";
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.Location = new System.Drawing.Point(12, 250);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(45, 13);
            this.labelHeader.TabIndex = 13;
            this.labelHeader.Text = "Header";
            // 
            // textBoxHeader
            // 
            this.textBoxHeader.Location = new System.Drawing.Point(70, 247);
            this.textBoxHeader.Name = "textBoxHeader";
            this.textBoxHeader.Size = new System.Drawing.Size(448, 20);
            this.textBoxHeader.TabIndex = 14;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(362, 285);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 15;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(443, 285);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.Text = "Cancel";
            // 
            // AudiogramTypeSelector
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(530, 320);
            this.Controls.Add(this.groupBoxEar);
            this.Controls.Add(this.groupBoxRange);
            this.Controls.Add(this.checkBoxMaskingTable);
            this.Controls.Add(this.checkBoxAC);
            this.Controls.Add(this.checkBoxBC);
            this.Controls.Add(this.checkBoxFF);
            this.Controls.Add(this.checkBoxIP);
            this.Controls.Add(this.checkBoxSpeechBanana);
            this.Controls.Add(this.checkBoxClassification);
            this.Controls.Add(this.checkBoxMaskedOnly);
            this.Controls.Add(this.checkBoxPhonemes);
            this.Controls.Add(this.checkBoxSounds);
            this.Controls.Add(this.checkBoxOffsetBC);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.textBoxHeader);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AudiogramTypeSelector";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select type";
            this.groupBoxEar.ResumeLayout(false);
            this.groupBoxEar.PerformLayout();
            this.groupBoxRange.ResumeLayout(false);
            this.groupBoxRange.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxEar;
        private System.Windows.Forms.GroupBox groupBoxRange;
        private System.Windows.Forms.RadioButton radioButtonRight;
        private System.Windows.Forms.RadioButton radioButtonLeft;
        private System.Windows.Forms.RadioButton radioButtonBoth;
        private System.Windows.Forms.RadioButton radioButtonStandard;
        private System.Windows.Forms.RadioButton radioButtonHighFrequency;
        private System.Windows.Forms.RadioButton radioButtonEHF;
        private System.Windows.Forms.RadioButton radioButtonSpeech;
        private System.Windows.Forms.CheckBox checkBoxMaskingTable;
        private System.Windows.Forms.CheckBox checkBoxAC;
        private System.Windows.Forms.CheckBox checkBoxBC;
        private System.Windows.Forms.CheckBox checkBoxFF;
        private System.Windows.Forms.CheckBox checkBoxIP;
        private System.Windows.Forms.CheckBox checkBoxSpeechBanana;
        private System.Windows.Forms.CheckBox checkBoxClassification;
        private System.Windows.Forms.CheckBox checkBoxMaskedOnly;
        private System.Windows.Forms.CheckBox checkBoxPhonemes;
        private System.Windows.Forms.CheckBox checkBoxSounds;
        private System.Windows.Forms.CheckBox checkBoxOffsetBC;
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.TextBox textBoxHeader;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
