namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    partial class ClinicInfoEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClinicInfoEditor));
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.textBoxTelephone2 = new ZenveNo.UI.TextBox();
            this.textBoxTelephone1 = new ZenveNo.UI.TextBox();
            this.textBoxCountry = new ZenveNo.UI.TextBox();
            this.textBoxZipCode = new ZenveNo.UI.TextBox();
            this.textBoxCity = new ZenveNo.UI.TextBox();
            this.textBoxAddress2 = new ZenveNo.UI.TextBox();
            this.textBoxAddress1 = new ZenveNo.UI.TextBox();
            this.textBoxNumber = new ZenveNo.UI.TextBox();
            this.label1 = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            this.label3 = new ZenveNo.UI.Label();
            this.label4 = new ZenveNo.UI.Label();
            this.label5 = new ZenveNo.UI.Label();
            this.label6 = new ZenveNo.UI.Label();
            this.label7 = new ZenveNo.UI.Label();
            this.label8 = new ZenveNo.UI.Label();
            this.label9 = new ZenveNo.UI.Label();
            this.textBoxName = new ZenveNo.UI.TextBox();
            this.label1Email = new ZenveNo.UI.Label();
            this.label10 = new ZenveNo.UI.Label();
            this.textBoxCreatedate = new ZenveNo.UI.TextBox();
            this.textBoxEmail = new ZenveNo.UI.TextBox();
            this.buttonSave = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.panel1 = new ZenveNo.UI.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellSpacing = 0F;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.textBoxTelephone2, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.textBoxTelephone1, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.textBoxCountry, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.textBoxZipCode, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.textBoxCity, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.textBoxAddress2, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxAddress1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.textBoxNumber, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.textBoxName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1Email, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.textBoxCreatedate, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.textBoxEmail, 1, 9);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RoundedCorners = false;
            // 
            // textBoxTelephone2
            // 
            resources.ApplyResources(this.textBoxTelephone2, "textBoxTelephone2");
            this.textBoxTelephone2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxTelephone2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxTelephone2.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxTelephone2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxTelephone2.Name = "textBoxTelephone2";
            this.textBoxTelephone2.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textBoxTelephone1
            // 
            resources.ApplyResources(this.textBoxTelephone1, "textBoxTelephone1");
            this.textBoxTelephone1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxTelephone1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxTelephone1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxTelephone1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxTelephone1.Name = "textBoxTelephone1";
            this.textBoxTelephone1.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textBoxCountry
            // 
            resources.ApplyResources(this.textBoxCountry, "textBoxCountry");
            this.textBoxCountry.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxCountry.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxCountry.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxCountry.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxCountry.Name = "textBoxCountry";
            this.textBoxCountry.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textBoxZipCode
            // 
            resources.ApplyResources(this.textBoxZipCode, "textBoxZipCode");
            this.textBoxZipCode.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxZipCode.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxZipCode.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxZipCode.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxZipCode.Name = "textBoxZipCode";
            this.textBoxZipCode.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textBoxCity
            // 
            resources.ApplyResources(this.textBoxCity, "textBoxCity");
            this.textBoxCity.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxCity.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxCity.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxCity.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxCity.Name = "textBoxCity";
            this.textBoxCity.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textBoxAddress2
            // 
            resources.ApplyResources(this.textBoxAddress2, "textBoxAddress2");
            this.textBoxAddress2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxAddress2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxAddress2.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxAddress2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxAddress2.Name = "textBoxAddress2";
            this.textBoxAddress2.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textBoxAddress1
            // 
            resources.ApplyResources(this.textBoxAddress1, "textBoxAddress1");
            this.textBoxAddress1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxAddress1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxAddress1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxAddress1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxAddress1.Name = "textBoxAddress1";
            this.textBoxAddress1.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textBoxNumber
            // 
            resources.ApplyResources(this.textBoxNumber, "textBoxNumber");
            this.textBoxNumber.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxNumber.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxNumber.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxNumber.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Trim = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Trim = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.Trim = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.Trim = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label5.Trim = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label6.Trim = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label7.Trim = false;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.label8.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label8.Trim = false;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            this.label9.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label9.Trim = false;
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxName.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // label1Email
            // 
            resources.ApplyResources(this.label1Email, "label1Email");
            this.label1Email.Name = "label1Email";
            this.label1Email.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1Email.Trim = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            this.label10.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label10.RoundCorners = ((ZenveNo.UI.Corners)((((ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight) 
            | ZenveNo.UI.Corners.BottomLeft) 
            | ZenveNo.UI.Corners.BottomRight)));
            this.label10.Trim = false;
            // 
            // textBoxCreatedate
            // 
            resources.ApplyResources(this.textBoxCreatedate, "textBoxCreatedate");
            this.textBoxCreatedate.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxCreatedate.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxCreatedate.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxCreatedate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxCreatedate.Name = "textBoxCreatedate";
            this.textBoxCreatedate.ReadOnly = true;
            this.textBoxCreatedate.TextBackColor = System.Drawing.SystemColors.Control;
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxEmail.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxEmail, "textBoxEmail");
            this.textBoxEmail.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxEmail.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSave.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ((ZenveNo.UI.Corners)((((ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight) 
            | ZenveNo.UI.Corners.BottomLeft) 
            | ZenveNo.UI.Corners.BottomRight)));
            this.panel1.TabStop = true;
            // 
            // ClinicInfoEditor
            // 
            this.AcceptButton = this.buttonSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClinicInfoEditor";
            this.ShowIcon = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Label label4;
        private ZenveNo.UI.Label label5;
        private ZenveNo.UI.Label label6;
        private ZenveNo.UI.Label label7;
        private ZenveNo.UI.Label label8;
        private ZenveNo.UI.Label label9;
        private ZenveNo.UI.Label label10;
        private ZenveNo.UI.Button buttonSave;
        private ZenveNo.UI.Button buttonCancel;
        private ZenveNo.UI.TextBox textBoxTelephone2;
        private ZenveNo.UI.TextBox textBoxTelephone1;
        private ZenveNo.UI.TextBox textBoxCountry;
        private ZenveNo.UI.TextBox textBoxZipCode;
        private ZenveNo.UI.TextBox textBoxCity;
        private ZenveNo.UI.TextBox textBoxAddress2;
        private ZenveNo.UI.TextBox textBoxAddress1;
        private ZenveNo.UI.TextBox textBoxNumber;
        private ZenveNo.UI.TextBox textBoxName;
        private ZenveNo.UI.TextBox textBoxCreatedate;
        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.Label label1Email;
        private ZenveNo.UI.TextBox textBoxEmail;
    }
}
