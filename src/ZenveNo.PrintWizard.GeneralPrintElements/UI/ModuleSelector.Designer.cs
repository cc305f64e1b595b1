namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    partial class ModuleSelector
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleSelector));
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.checkBoxTEOAE = new ZenveNo.UI.CheckBox();
            this.checkBoxVIOT = new ZenveNo.UI.CheckBox();
            this.checkBoxABRIS = new ZenveNo.UI.CheckBox();
            this.checkBoxDPOAE = new ZenveNo.UI.CheckBox();
            this.checkBoxIMP = new ZenveNo.UI.CheckBox();
            this.checkBoxHIT = new ZenveNo.UI.CheckBox();
            this.checkBoxREM = new ZenveNo.UI.CheckBox();
            this.checkBoxAUD = new ZenveNo.UI.CheckBox();
            this.buttonOk = new ZenveNo.UI.Button();
            this.process1 = new System.Diagnostics.Process();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.Normal;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.checkBoxTEOAE);
            this.groupBox1.Controls.Add(this.checkBoxVIOT);
            this.groupBox1.Controls.Add(this.checkBoxABRIS);
            this.groupBox1.Controls.Add(this.checkBoxDPOAE);
            this.groupBox1.Controls.Add(this.checkBoxIMP);
            this.groupBox1.Controls.Add(this.checkBoxHIT);
            this.groupBox1.Controls.Add(this.checkBoxREM);
            this.groupBox1.Controls.Add(this.checkBoxAUD);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBoxTEOAE
            // 
            resources.ApplyResources(this.checkBoxTEOAE, "checkBoxTEOAE");
            this.checkBoxTEOAE.ForeColor = System.Drawing.Color.White;
            this.checkBoxTEOAE.Name = "checkBoxTEOAE";
            this.checkBoxTEOAE.Tag = "TEOAE";
            this.checkBoxTEOAE.UseVisualStyleBackColor = true;
            // 
            // checkBoxVIOT
            // 
            resources.ApplyResources(this.checkBoxVIOT, "checkBoxVIOT");
            this.checkBoxVIOT.ForeColor = System.Drawing.Color.White;
            this.checkBoxVIOT.Name = "checkBoxVIOT";
            this.checkBoxVIOT.Tag = "VO";
            this.checkBoxVIOT.UseVisualStyleBackColor = true;
            // 
            // checkBoxABRIS
            // 
            resources.ApplyResources(this.checkBoxABRIS, "checkBoxABRIS");
            this.checkBoxABRIS.ForeColor = System.Drawing.Color.White;
            this.checkBoxABRIS.Name = "checkBoxABRIS";
            this.checkBoxABRIS.Tag = "ABRIS";
            this.checkBoxABRIS.UseVisualStyleBackColor = true;
            // 
            // checkBoxDPOAE
            // 
            resources.ApplyResources(this.checkBoxDPOAE, "checkBoxDPOAE");
            this.checkBoxDPOAE.ForeColor = System.Drawing.Color.White;
            this.checkBoxDPOAE.Name = "checkBoxDPOAE";
            this.checkBoxDPOAE.Tag = "DPOAE";
            this.checkBoxDPOAE.UseVisualStyleBackColor = true;
            // 
            // checkBoxIMP
            // 
            resources.ApplyResources(this.checkBoxIMP, "checkBoxIMP");
            this.checkBoxIMP.ForeColor = System.Drawing.Color.White;
            this.checkBoxIMP.Name = "checkBoxIMP";
            this.checkBoxIMP.Tag = "IMP";
            this.checkBoxIMP.UseVisualStyleBackColor = true;
            // 
            // checkBoxHIT
            // 
            resources.ApplyResources(this.checkBoxHIT, "checkBoxHIT");
            this.checkBoxHIT.ForeColor = System.Drawing.Color.White;
            this.checkBoxHIT.Name = "checkBoxHIT";
            this.checkBoxHIT.Tag = "HIT";
            this.checkBoxHIT.UseVisualStyleBackColor = true;
            // 
            // checkBoxREM
            // 
            resources.ApplyResources(this.checkBoxREM, "checkBoxREM");
            this.checkBoxREM.ForeColor = System.Drawing.Color.White;
            this.checkBoxREM.Name = "checkBoxREM";
            this.checkBoxREM.Tag = "REM";
            this.checkBoxREM.UseVisualStyleBackColor = true;
            // 
            // checkBoxAUD
            // 
            resources.ApplyResources(this.checkBoxAUD, "checkBoxAUD");
            this.checkBoxAUD.ForeColor = System.Drawing.Color.White;
            this.checkBoxAUD.Name = "checkBoxAUD";
            this.checkBoxAUD.Tag = "AUD";
            this.checkBoxAUD.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            // 
            // process1
            // 
            this.process1.StartInfo.Domain = "";
            this.process1.StartInfo.LoadUserProfile = false;
            this.process1.StartInfo.Password = null;
            this.process1.StartInfo.StandardErrorEncoding = null;
            this.process1.StartInfo.StandardOutputEncoding = null;
            this.process1.StartInfo.UserName = "";
            this.process1.SynchronizingObject = this;
            // 
            // ModuleSelector
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModuleSelector";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.CheckBox checkBoxAUD;
        private ZenveNo.UI.Button buttonOk;
        private ZenveNo.UI.CheckBox checkBoxIMP;
        private ZenveNo.UI.CheckBox checkBoxHIT;
        private ZenveNo.UI.CheckBox checkBoxREM;
        private ZenveNo.UI.CheckBox checkBoxDPOAE;
        private ZenveNo.UI.CheckBox checkBoxABRIS;
        private ZenveNo.UI.CheckBox checkBoxVIOT;
        private System.Diagnostics.Process process1;
        private ZenveNo.UI.CheckBox checkBoxTEOAE;
    }
}
