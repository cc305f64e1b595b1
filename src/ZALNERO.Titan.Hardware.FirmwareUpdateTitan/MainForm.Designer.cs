namespace ZALNERO.Titan.Hardware.FirmwareUpdateTitan
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            ZenveNo.UI.Label label1;
            ZenveNo.UI.Label label2;
            ZenveNo.UI.Label label3;
            ZenveNo.UI.Label label4;
            ZenveNo.UI.Label label6;
            ZenveNo.UI.Panel panel1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.buttonSend = new ZenveNo.UI.Button();
            this.buttonClose = new ZenveNo.UI.Button();
            this.groupBoxVersionNumbers = new ZenveNo.UI.GroupBox();
            this.buttonDetect = new ZenveNo.UI.Button();
            this.comboBoxHardware = new ZenveNo.UI.ComboBox();
            this.labelFirmwareVersion = new ZenveNo.UI.Label();
            this.panel2 = new ZenveNo.UI.Panel();
            this.groupBoxUpgrade = new ZenveNo.UI.GroupBox();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.labelFileFirmwareVersion = new ZenveNo.UI.Label();
            this.labelFileMcuVersion = new ZenveNo.UI.Label();
            this.labelFileDspVersion = new ZenveNo.UI.Label();
            this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
            label1 = new ZenveNo.UI.Label();
            label2 = new ZenveNo.UI.Label();
            label3 = new ZenveNo.UI.Label();
            label4 = new ZenveNo.UI.Label();
            label6 = new ZenveNo.UI.Label();
            panel1 = new ZenveNo.UI.Panel();
            panel1.SuspendLayout();
            this.groupBoxVersionNumbers.SuspendLayout();
            this.groupBoxUpgrade.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label1.Trim = false;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label2.Trim = false;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label3.Trim = false;
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label4.Trim = false;
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label6.Trim = false;
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(this.buttonSend);
            panel1.Controls.Add(this.buttonClose);
            panel1.Name = "panel1";
            // 
            // buttonSend
            // 
            resources.ApplyResources(this.buttonSend, "buttonSend");
            this.buttonSend.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxVersionNumbers
            // 
            resources.ApplyResources(this.groupBoxVersionNumbers, "groupBoxVersionNumbers");
            this.groupBoxVersionNumbers.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBoxVersionNumbers.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxVersionNumbers.Controls.Add(this.buttonDetect);
            this.groupBoxVersionNumbers.Controls.Add(this.comboBoxHardware);
            this.groupBoxVersionNumbers.Controls.Add(label1);
            this.groupBoxVersionNumbers.Controls.Add(label2);
            this.groupBoxVersionNumbers.Controls.Add(this.labelFirmwareVersion);
            this.groupBoxVersionNumbers.Controls.Add(this.panel2);
            this.groupBoxVersionNumbers.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxVersionNumbers.Name = "groupBoxVersionNumbers";
            this.groupBoxVersionNumbers.TabStop = false;
            // 
            // buttonDetect
            // 
            resources.ApplyResources(this.buttonDetect, "buttonDetect");
            this.buttonDetect.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonDetect.Name = "buttonDetect";
            this.buttonDetect.Click += new System.EventHandler(this.buttonDetect_Click);
            // 
            // comboBoxHardware
            // 
            resources.ApplyResources(this.comboBoxHardware, "comboBoxHardware");
            this.comboBoxHardware.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxHardware.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxHardware.FormattingEnabled = true;
            this.comboBoxHardware.Name = "comboBoxHardware";
            this.comboBoxHardware.SelectedIndexChanged += new System.EventHandler(this.comboBoxHardware_SelectedIndexChanged);
            // 
            // labelFirmwareVersion
            // 
            resources.ApplyResources(this.labelFirmwareVersion, "labelFirmwareVersion");
            this.labelFirmwareVersion.Name = "labelFirmwareVersion";
            this.labelFirmwareVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFirmwareVersion.Trim = false;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // groupBoxUpgrade
            // 
            resources.ApplyResources(this.groupBoxUpgrade, "groupBoxUpgrade");
            this.groupBoxUpgrade.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBoxUpgrade.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxUpgrade.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxUpgrade.MinimumSize = new System.Drawing.Size(365, 0);
            this.groupBoxUpgrade.Name = "groupBoxUpgrade";
            this.groupBoxUpgrade.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(label3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelFileFirmwareVersion, 1, 0);
            this.tableLayoutPanel1.Controls.Add(label4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelFileMcuVersion, 1, 1);
            this.tableLayoutPanel1.Controls.Add(label6, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelFileDspVersion, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelFileFirmwareVersion
            // 
            resources.ApplyResources(this.labelFileFirmwareVersion, "labelFileFirmwareVersion");
            this.labelFileFirmwareVersion.Name = "labelFileFirmwareVersion";
            this.labelFileFirmwareVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFileFirmwareVersion.Trim = false;
            // 
            // labelFileMcuVersion
            // 
            resources.ApplyResources(this.labelFileMcuVersion, "labelFileMcuVersion");
            this.labelFileMcuVersion.Name = "labelFileMcuVersion";
            this.labelFileMcuVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFileMcuVersion.Trim = false;
            // 
            // labelFileDspVersion
            // 
            resources.ApplyResources(this.labelFileDspVersion, "labelFileDspVersion");
            this.labelFileDspVersion.Name = "labelFileDspVersion";
            this.labelFileDspVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFileDspVersion.Trim = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.groupBoxVersionNumbers, 0, 0);
            this.tableLayoutPanel2.Controls.Add(panel1, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.groupBoxUpgrade, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            panel1.ResumeLayout(false);
            this.groupBoxVersionNumbers.ResumeLayout(false);
            this.groupBoxVersionNumbers.PerformLayout();
            this.groupBoxUpgrade.ResumeLayout(false);
            this.groupBoxUpgrade.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZenveNo.UI.Button buttonClose;
        private ZenveNo.UI.GroupBox groupBoxVersionNumbers;
        private ZenveNo.UI.Button buttonDetect;
        private ZenveNo.UI.ComboBox comboBoxHardware;
        private ZenveNo.UI.Label labelFirmwareVersion;
        private ZenveNo.UI.Panel panel2;
        private ZenveNo.UI.GroupBox groupBoxUpgrade;
        private ZenveNo.UI.Button buttonSend;
        private ZenveNo.UI.Label labelFileFirmwareVersion;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Label labelFileMcuVersion;
        private ZenveNo.UI.Label labelFileDspVersion;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel2;
    }
}
