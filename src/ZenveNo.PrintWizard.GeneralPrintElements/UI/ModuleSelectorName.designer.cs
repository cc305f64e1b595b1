namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{

    partial class ModuleSelectorName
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
            this.checkBoxVIOT = new ZenveNo.UI.RadioButton();
            this.checkBoxABRIS = new ZenveNo.UI.RadioButton();
            this.checkBoxDPOAE = new ZenveNo.UI.RadioButton();
            this.checkBoxIMP = new ZenveNo.UI.RadioButton();
            this.checkBoxHIT = new ZenveNo.UI.RadioButton();
            this.checkBoxREM = new ZenveNo.UI.RadioButton();
            this.checkBoxAUD = new ZenveNo.UI.RadioButton();
            this.buttonOk = new ZenveNo.UI.Button();
            this.process1 = new System.Diagnostics.Process();
            this.checkBoxTEOAE = new ZenveNo.UI.RadioButton();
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
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBoxVIOT
            // 
            resources.ApplyResources(this.checkBoxVIOT, "checkBoxVIOT");
            this.checkBoxVIOT.ForeColor = System.Drawing.Color.White;
            this.checkBoxVIOT.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxVIOT.Name = "checkBoxVIOT";
            this.checkBoxVIOT.Tag = "VO";
            this.checkBoxVIOT.UseVisualStyleBackColor = true;
            // 
            // checkBoxABRIS
            // 
            resources.ApplyResources(this.checkBoxABRIS, "checkBoxABRIS");
            this.checkBoxABRIS.ForeColor = System.Drawing.Color.White;
            this.checkBoxABRIS.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxABRIS.Name = "checkBoxABRIS";
            this.checkBoxABRIS.Tag = "ABRIS";
            this.checkBoxABRIS.UseVisualStyleBackColor = true;
            // 
            // checkBoxDPOAE
            // 
            resources.ApplyResources(this.checkBoxDPOAE, "checkBoxDPOAE");
            this.checkBoxDPOAE.ForeColor = System.Drawing.Color.White;
            this.checkBoxDPOAE.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxDPOAE.Name = "checkBoxDPOAE";
            this.checkBoxDPOAE.Tag = "DPOAE";
            this.checkBoxDPOAE.UseVisualStyleBackColor = true;
            // 
            // checkBoxIMP
            // 
            resources.ApplyResources(this.checkBoxIMP, "checkBoxIMP");
            this.checkBoxIMP.ForeColor = System.Drawing.Color.White;
            this.checkBoxIMP.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxIMP.Name = "checkBoxIMP";
            this.checkBoxIMP.Tag = "IMP";
            this.checkBoxIMP.UseVisualStyleBackColor = true;
            // 
            // checkBoxHIT
            // 
            resources.ApplyResources(this.checkBoxHIT, "checkBoxHIT");
            this.checkBoxHIT.ForeColor = System.Drawing.Color.White;
            this.checkBoxHIT.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxHIT.Name = "checkBoxHIT";
            this.checkBoxHIT.Tag = "HIT";
            this.checkBoxHIT.UseVisualStyleBackColor = true;
            // 
            // checkBoxREM
            // 
            resources.ApplyResources(this.checkBoxREM, "checkBoxREM");
            this.checkBoxREM.ForeColor = System.Drawing.Color.White;
            this.checkBoxREM.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxREM.Name = "checkBoxREM";
            this.checkBoxREM.Tag = "REM";
            this.checkBoxREM.UseVisualStyleBackColor = true;
            // 
            // checkBoxAUD
            // 
            resources.ApplyResources(this.checkBoxAUD, "checkBoxAUD");
            this.checkBoxAUD.ForeColor = System.Drawing.Color.White;
            this.checkBoxAUD.MinimumSize = new System.Drawing.Size(0, 0);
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
            // checkBoxTEOAE
            // 
            resources.ApplyResources(this.checkBoxTEOAE, "checkBoxTEOAE");
            this.checkBoxTEOAE.ForeColor = System.Drawing.Color.White;
            this.checkBoxTEOAE.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxTEOAE.Name = "checkBoxTEOAE";
            this.checkBoxTEOAE.Tag = "TEOAE";
            this.checkBoxTEOAE.UseVisualStyleBackColor = true;
            // 
            // ModuleSelectorName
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
        private ZenveNo.UI.RadioButton checkBoxAUD;
        private ZenveNo.UI.Button buttonOk;
        private ZenveNo.UI.RadioButton checkBoxIMP;
        private ZenveNo.UI.RadioButton checkBoxHIT;
        private ZenveNo.UI.RadioButton checkBoxREM;
        private ZenveNo.UI.RadioButton checkBoxDPOAE;
        private ZenveNo.UI.RadioButton checkBoxABRIS;
        private ZenveNo.UI.RadioButton checkBoxVIOT;
        private System.Diagnostics.Process process1;
        private ZenveNo.UI.RadioButton checkBoxTEOAE;
    }

}
