namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    partial class SpeechTableType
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
            this.radioButtonWR = new System.Windows.Forms.RadioButton();
            this.radioButtonSRT = new System.Windows.Forms.RadioButton();
            this.radioButtonWRUS = new System.Windows.Forms.RadioButton();
            this.radioButtonSRTUS = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioButtonWR
            // 
            this.radioButtonWR.AutoSize = true;
            this.radioButtonWR.Location = new System.Drawing.Point(12, 12);
            this.radioButtonWR.Name = "radioButtonWR";
            this.radioButtonWR.Size = new System.Drawing.Size(200, 17);
            this.radioButtonWR.TabIndex = 0;
            this.radioButtonWR.Text = "Word recognition";
            // 
            // radioButtonSRT
            // 
            this.radioButtonSRT.AutoSize = true;
            this.radioButtonSRT.Location = new System.Drawing.Point(12, 35);
            this.radioButtonSRT.Name = "radioButtonSRT";
            this.radioButtonSRT.Size = new System.Drawing.Size(200, 17);
            this.radioButtonSRT.TabIndex = 1;
            this.radioButtonSRT.Text = "Speech reception threshold";
            // 
            // radioButtonWRUS
            // 
            this.radioButtonWRUS.AutoSize = true;
            this.radioButtonWRUS.Location = new System.Drawing.Point(12, 58);
            this.radioButtonWRUS.Name = "radioButtonWRUS";
            this.radioButtonWRUS.Size = new System.Drawing.Size(200, 17);
            this.radioButtonWRUS.TabIndex = 2;
            this.radioButtonWRUS.Text = "Word recognition (US)";
            // 
            // radioButtonSRTUS
            // 
            this.radioButtonSRTUS.AutoSize = true;
            this.radioButtonSRTUS.Location = new System.Drawing.Point(12, 81);
            this.radioButtonSRTUS.Name = "radioButtonSRTUS";
            this.radioButtonSRTUS.Size = new System.Drawing.Size(200, 17);
            this.radioButtonSRTUS.TabIndex = 3;
            this.radioButtonSRTUS.Text = "Speech reception threshold (US)";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(76, 112);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(157, 112);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            // 
            // SpeechTableType
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(244, 147);
            this.Controls.Add(this.radioButtonWR);
            this.Controls.Add(this.radioButtonSRT);
            this.Controls.Add(this.radioButtonWRUS);
            this.Controls.Add(this.radioButtonSRTUS);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpeechTableType";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Table type";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton radioButtonWR;
        private System.Windows.Forms.RadioButton radioButtonSRT;
        private System.Windows.Forms.RadioButton radioButtonWRUS;
        private System.Windows.Forms.RadioButton radioButtonSRTUS;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
