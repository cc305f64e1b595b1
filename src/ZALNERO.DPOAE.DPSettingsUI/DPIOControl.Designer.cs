namespace ZALNERO.DPOAE.DPSettingsUI
{
    partial class DPIOControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Label nameOfSelectedTestLabel;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel2;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.TextBox textBox1;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel3;
        private ZenveNo.UI.Label labelNameOfSelectedTest;
        private ZenveNo.UI.GroupBox groupBoxDPIOSettings;
        private ZenveNo.UI.Label labelNewLevel;
        private ZenveNo.UI.Button buttonAdd;
        private ZenveNo.UI.Button buttonRemove;
        private ZenveNo.UI.ListBox listBoxLevels;
        private ZenveNo.UI.TextBox nameOfSelectedTestTextBox;
        private ZenveNo.UI.TextBox textBoxLevel;
        private CommonDPSettingsControl commonDPSettingsControl1;
        private ZenveNo.UI.TabControl tabControl1;
        private ZenveNo.UI.TabPage tabPage2;
        private ZenveNo.UI.TabPage tabPage1;
        private ZenveNo.UI.Label labelFrequency;
        private ZenveNo.UI.CheckBox checkBoxRunDescending;
        private ZenveNo.UI.Slider sliderFrequency;
        private ZenveNo.UI.Label labelFrequencyValue;
        private AdvancedFeaturesControl advancedFeaturesControl1;
        private ZenveNo.UI.CheckBox checkBoxAutoRun;
        private ZenveNo.UI.Label labelRejectionLevelValue;
        private ZenveNo.UI.Label labelRejectionLevel;
        private ZenveNo.UI.Slider sliderRejectionLevel;
        private ZenveNo.UI.CheckBox checkBoxRejectionLevelOff;
        private ZenveNo.UI.Button buttonAuto;
        private ZenveNo.UI.ToolTip toolTip1;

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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPIOControl));
            this.tableLayoutPanel3 = new ZenveNo.UI.TableLayoutPanel();
            this.labelNameOfSelectedTest = new ZenveNo.UI.Label();
            this.groupBoxDPIOSettings = new ZenveNo.UI.GroupBox();
            this.buttonAuto = new ZenveNo.UI.Button();
            this.tabControl1 = new ZenveNo.UI.TabControl();
            this.tabPage1 = new ZenveNo.UI.TabPage();
            this.checkBoxRejectionLevelOff = new ZenveNo.UI.CheckBox();
            this.labelRejectionLevelValue = new ZenveNo.UI.Label();
            this.labelRejectionLevel = new ZenveNo.UI.Label();
            this.sliderRejectionLevel = new ZenveNo.UI.Slider();
            this.labelFrequency = new ZenveNo.UI.Label();
            this.checkBoxRunDescending = new ZenveNo.UI.CheckBox();
            this.sliderFrequency = new ZenveNo.UI.Slider();
            this.labelFrequencyValue = new ZenveNo.UI.Label();
            this.tabPage2 = new ZenveNo.UI.TabPage();
            this.advancedFeaturesControl1 = new AdvancedFeaturesControl();
            this.textBoxLevel = new ZenveNo.UI.TextBox();
            this.buttonRemove = new ZenveNo.UI.Button();
            this.listBoxLevels = new ZenveNo.UI.ListBox();
            this.labelNewLevel = new ZenveNo.UI.Label();
            this.buttonAdd = new ZenveNo.UI.Button();
            this.nameOfSelectedTestTextBox = new ZenveNo.UI.TextBox();
            this.commonDPSettingsControl1 = new CommonDPSettingsControl();
            this.checkBoxAutoRun = new ZenveNo.UI.CheckBox();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.nameOfSelectedTestLabel = new ZenveNo.UI.Label();
            this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
            this.label1 = new ZenveNo.UI.Label();
            this.textBox1 = new ZenveNo.UI.TextBox();
            this.toolTip1 = new ZenveNo.UI.ToolTip();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBoxDPIOSettings.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.labelNameOfSelectedTest, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.groupBoxDPIOSettings, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.commonDPSettingsControl1, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.checkBoxAutoRun, 1, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // labelNameOfSelectedTest
            // 
            resources.ApplyResources(this.labelNameOfSelectedTest, "labelNameOfSelectedTest");
            this.labelNameOfSelectedTest.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelNameOfSelectedTest.BorderWidth = 1F;
            this.labelNameOfSelectedTest.Name = "labelNameOfSelectedTest";
            this.labelNameOfSelectedTest.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBoxDPIOSettings
            // 
            this.groupBoxDPIOSettings.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBoxDPIOSettings.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tableLayoutPanel3.SetColumnSpan(this.groupBoxDPIOSettings, 2);
            this.groupBoxDPIOSettings.Controls.Add(this.buttonAuto);
            this.groupBoxDPIOSettings.Controls.Add(this.tabControl1);
            this.groupBoxDPIOSettings.Controls.Add(this.textBoxLevel);
            this.groupBoxDPIOSettings.Controls.Add(this.buttonRemove);
            this.groupBoxDPIOSettings.Controls.Add(this.listBoxLevels);
            this.groupBoxDPIOSettings.Controls.Add(this.labelNewLevel);
            this.groupBoxDPIOSettings.Controls.Add(this.buttonAdd);
            resources.ApplyResources(this.groupBoxDPIOSettings, "groupBoxDPIOSettings");
            this.groupBoxDPIOSettings.Name = "groupBoxDPIOSettings";
            this.groupBoxDPIOSettings.TabStop = false;
            // 
            // buttonAuto
            // 
            this.buttonAuto.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonAuto, "buttonAuto");
            this.buttonAuto.Name = "buttonAuto";
            this.buttonAuto.Click += new System.EventHandler(this.buttonAuto_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.PaintType = ZenveNo.UI.TabControl.PaintTypes.Custom;
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPage1.Controls.Add(this.checkBoxRejectionLevelOff);
            this.tabPage1.Controls.Add(this.labelRejectionLevelValue);
            this.tabPage1.Controls.Add(this.labelRejectionLevel);
            this.tabPage1.Controls.Add(this.sliderRejectionLevel);
            this.tabPage1.Controls.Add(this.labelFrequency);
            this.tabPage1.Controls.Add(this.checkBoxRunDescending);
            this.tabPage1.Controls.Add(this.sliderFrequency);
            this.tabPage1.Controls.Add(this.labelFrequencyValue);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            // 
            // checkBoxRejectionLevelOff
            // 
            resources.ApplyResources(this.checkBoxRejectionLevelOff, "checkBoxRejectionLevelOff");
            this.checkBoxRejectionLevelOff.ForeColor = System.Drawing.Color.White;
            this.checkBoxRejectionLevelOff.Name = "checkBoxRejectionLevelOff";
            this.checkBoxRejectionLevelOff.UseVisualStyleBackColor = true;
            this.checkBoxRejectionLevelOff.CheckedChanged += new System.EventHandler(this.checkBoxRejectionLevelOff_CheckedChanged);
            // 
            // labelRejectionLevelValue
            // 
            resources.ApplyResources(this.labelRejectionLevelValue, "labelRejectionLevelValue");
            this.labelRejectionLevelValue.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelRejectionLevelValue.BorderWidth = 1F;
            this.labelRejectionLevelValue.Name = "labelRejectionLevelValue";
            this.labelRejectionLevelValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelRejectionLevel
            // 
            resources.ApplyResources(this.labelRejectionLevel, "labelRejectionLevel");
            this.labelRejectionLevel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelRejectionLevel.BorderWidth = 1F;
            this.labelRejectionLevel.Name = "labelRejectionLevel";
            this.labelRejectionLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRejectionLevel.RoundCorners = ZenveNo.UI.Corners.TopRight;
            // 
            // sliderRejectionLevel
            // 
            this.sliderRejectionLevel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderRejectionLevel, "sliderRejectionLevel");
            this.sliderRejectionLevel.ForeColor = System.Drawing.Color.White;
            this.sliderRejectionLevel.Maximum = 30;
            this.sliderRejectionLevel.Minimum = -30;
            this.sliderRejectionLevel.Name = "sliderRejectionLevel";
            this.sliderRejectionLevel.PaintType = ZenveNo.UI.Slider.PaintTypes.Custom;
            this.sliderRejectionLevel.TabStop = true;
            this.sliderRejectionLevel.Value = 20;
            this.sliderRejectionLevel.ValueChanged += new System.EventHandler(this.sliderRejectionLevel_ValueChanged);
            // 
            // labelFrequency
            // 
            resources.ApplyResources(this.labelFrequency, "labelFrequency");
            this.labelFrequency.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelFrequency.BorderWidth = 1F;
            this.labelFrequency.Name = "labelFrequency";
            this.labelFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxRunDescending
            // 
            resources.ApplyResources(this.checkBoxRunDescending, "checkBoxRunDescending");
            this.checkBoxRunDescending.ForeColor = System.Drawing.Color.White;
            this.checkBoxRunDescending.Name = "checkBoxRunDescending";
            this.checkBoxRunDescending.UseVisualStyleBackColor = true;
            this.checkBoxRunDescending.CheckedChanged += new System.EventHandler(this.checkBoxRunDescending_CheckedChanged);
            // 
            // sliderFrequency
            // 
            this.sliderFrequency.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderFrequency, "sliderFrequency");
            this.sliderFrequency.ForeColor = System.Drawing.Color.White;
            this.sliderFrequency.Maximum = 10000;
            this.sliderFrequency.Minimum = 500;
            this.sliderFrequency.Name = "sliderFrequency";
            this.sliderFrequency.PaintType = ZenveNo.UI.Slider.PaintTypes.Custom;
            this.sliderFrequency.TabStop = true;
            this.sliderFrequency.Value = 1000;
            this.sliderFrequency.ValueChanged += new System.EventHandler(this.sliderFrequency_ValueChanged);
            // 
            // labelFrequencyValue
            // 
            resources.ApplyResources(this.labelFrequencyValue, "labelFrequencyValue");
            this.labelFrequencyValue.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelFrequencyValue.BorderWidth = 1F;
            this.labelFrequencyValue.Name = "labelFrequencyValue";
            this.labelFrequencyValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPage2.Controls.Add(this.advancedFeaturesControl1);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            // 
            // advancedFeaturesControl1
            // 
            this.advancedFeaturesControl1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.advancedFeaturesControl1, "advancedFeaturesControl1");
            this.advancedFeaturesControl1.IsDirty = false;
            this.advancedFeaturesControl1.Name = "advancedFeaturesControl1";
            // 
            // textBoxLevel
            // 
            this.textBoxLevel.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxLevel.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxLevel, "textBoxLevel");
            this.textBoxLevel.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxLevel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxLevel.Name = "textBoxLevel";
            this.textBoxLevel.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxLevel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxLevel_KeyDown);
            this.textBoxLevel.Validated += new System.EventHandler(this.textBoxLevel_Validated);
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // listBoxLevels
            // 
            this.listBoxLevels.BackColor = System.Drawing.Color.Transparent;
            this.listBoxLevels.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxLevels.ForeColor = System.Drawing.Color.Black;
            this.listBoxLevels.FormattingEnabled = true;
            resources.ApplyResources(this.listBoxLevels, "listBoxLevels");
            this.listBoxLevels.Name = "listBoxLevels";
            this.listBoxLevels.SelectedIndexChanged += new System.EventHandler(this.listBoxLevels_SelectedIndexChanged);
            // 
            // labelNewLevel
            // 
            resources.ApplyResources(this.labelNewLevel, "labelNewLevel");
            this.labelNewLevel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelNewLevel.BorderWidth = 1F;
            this.labelNewLevel.Name = "labelNewLevel";
            this.labelNewLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonAdd
            // 
            this.buttonAdd.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // nameOfSelectedTestTextBox
            // 
            resources.ApplyResources(this.nameOfSelectedTestTextBox, "nameOfSelectedTestTextBox");
            this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
            this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(this.nameOfSelectedTestTextBox_TextChanged);
            // 
            // commonDPSettingsControl1
            // 
            this.commonDPSettingsControl1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel3.SetColumnSpan(this.commonDPSettingsControl1, 2);
            resources.ApplyResources(this.commonDPSettingsControl1, "commonDPSettingsControl1");
            this.commonDPSettingsControl1.Name = "commonDPSettingsControl1";
            // 
            // checkBoxAutoRun
            // 
            resources.ApplyResources(this.checkBoxAutoRun, "checkBoxAutoRun");
            this.checkBoxAutoRun.Checked = true;
            this.checkBoxAutoRun.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoRun.ForeColor = System.Drawing.Color.White;
            this.checkBoxAutoRun.Name = "checkBoxAutoRun";
            this.checkBoxAutoRun.UseVisualStyleBackColor = true;
            this.checkBoxAutoRun.CheckedChanged += new System.EventHandler(this.AutoRunEnabled_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestLabel, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // nameOfSelectedTestLabel
            // 
            resources.ApplyResources(this.nameOfSelectedTestLabel, "nameOfSelectedTestLabel");
            this.nameOfSelectedTestLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.nameOfSelectedTestLabel.BorderWidth = 1F;
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBox1
            // 
            this.textBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBox1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBox1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBox1.Name = "textBox1";
            this.textBox1.RegularExpression = null;
            this.textBox1.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // DPIOControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.Controls.Add(this.tableLayoutPanel3);
            this.Name = "DPIOControl";
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.groupBoxDPIOSettings.ResumeLayout(false);
            this.groupBoxDPIOSettings.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
