namespace ZenveNo.UI.CalibrationUi.Audiometer
{
    partial class ProgramCableForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.flowPanel1 = new ZenveNo.UI.FlowPanel();
            this.radioButtonPhone = new RadioButton();
            this.radioButtonInsert = new RadioButton();
            this.radioButtonBone = new RadioButton();
            this.label1 = new ZenveNo.UI.Label();
            this.flowPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Location = new System.Drawing.Point(194, 225);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(81, 28);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "&Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOK.Location = new System.Drawing.Point(113, 225);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(81, 28);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            // 
            // flowPanel1
            // 
            this.flowPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowPanel1.Controls.Add(this.radioButtonPhone);
            this.flowPanel1.Controls.Add(this.radioButtonInsert);
            this.flowPanel1.Controls.Add(this.radioButtonBone);
            this.flowPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowPanel1.Location = new System.Drawing.Point(12, 72);
            this.flowPanel1.Name = "flowPanel1";
            this.flowPanel1.Size = new System.Drawing.Size(263, 150);
            this.flowPanel1.TabIndex = 2;
            // 
            // radioButtonPhone
            // 
            this.radioButtonPhone.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonPhone.AutoSize = true;
            this.radioButtonPhone.ForeColor = System.Drawing.Color.White;
            this.radioButtonPhone.Image = null;
            this.radioButtonPhone.Location = new System.Drawing.Point(3, 3);
            this.radioButtonPhone.Name = "radioButtonPhone";
            this.radioButtonPhone.Size = new System.Drawing.Size(88, 20);
            this.radioButtonPhone.TabIndex = 0;
            this.radioButtonPhone.TabStop = true;
            this.radioButtonPhone.Text = "Phone cable";
            this.radioButtonPhone.UseVisualStyleBackColor = false;
            this.radioButtonPhone.Visible = false;
            this.radioButtonPhone.CheckedChanged += new System.EventHandler(this.radioButtonPhone_CheckedChanged);
            // 
            // radioButtonInsert
            // 
            this.radioButtonInsert.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonInsert.AutoSize = true;
            this.radioButtonInsert.ForeColor = System.Drawing.Color.White;
            this.radioButtonInsert.Image = null;
            this.radioButtonInsert.Location = new System.Drawing.Point(3, 29);
            this.radioButtonInsert.Name = "radioButtonInsert";
            this.radioButtonInsert.Size = new System.Drawing.Size(86, 20);
            this.radioButtonInsert.TabIndex = 1;
            this.radioButtonInsert.TabStop = true;
            this.radioButtonInsert.Text = "Insert cable";
            this.radioButtonInsert.UseVisualStyleBackColor = false;
            this.radioButtonInsert.Visible = false;
            this.radioButtonInsert.CheckedChanged += new System.EventHandler(this.radioButtonInsert_CheckedChanged);
            // 
            // radioButtonBone
            // 
            this.radioButtonBone.Appearance = System.Windows.Forms.Appearance.Normal;
            this.radioButtonBone.AutoSize = true;
            this.radioButtonBone.ForeColor = System.Drawing.Color.White;
            this.radioButtonBone.Image = null;
            this.radioButtonBone.Location = new System.Drawing.Point(3, 55);
            this.radioButtonBone.Name = "radioButtonBone";
            this.radioButtonBone.Size = new System.Drawing.Size(82, 20);
            this.radioButtonBone.TabIndex = 2;
            this.radioButtonBone.TabStop = true;
            this.radioButtonBone.Text = "Bone cable";
            this.radioButtonBone.UseVisualStyleBackColor = false;
            this.radioButtonBone.Visible = false;
            this.radioButtonBone.CheckedChanged += new System.EventHandler(this.radioButtonBone_CheckedChanged);
            // 
            // label1
            // 
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Size = new System.Drawing.Size(260, 60);
            this.label1.TabIndex = 3;
            this.label1.Text = "The following connected cables appear to be replaced, which one would you like to" +
                " re-assign?";
            // 
            // ProgramCableForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.flowPanel1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "ProgramCableForm";
            this.Text = "Program Cable";
            this.flowPanel1.ResumeLayout(false);
            this.flowPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Button buttonCancel;
        private Button buttonOK;
        private FlowPanel flowPanel1;
        private RadioButton radioButtonPhone;
        private RadioButton radioButtonInsert;
        private RadioButton radioButtonBone;
        private Label label1;
    }
}
