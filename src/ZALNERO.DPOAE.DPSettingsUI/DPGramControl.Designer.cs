namespace ZALNERO.DPOAE.DPSettingsUI
{
    partial class DPGramControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DPGramControl ) );
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.nameOfSelectedTestLabel = new ZenveNo.UI.Label();
            this.nameOfSelectedTestTextBox = new ZenveNo.UI.TextBox();
            this.groupBoxDPGramSettings = new ZenveNo.UI.GroupBox();
            this.buttonAuto = new ZenveNo.UI.Button();
            this.tabControl1 = new ZenveNo.UI.TabControl();
            this.basic = new ZenveNo.UI.TabPage();
            this.checkBoxRejectionLevelOff = new ZenveNo.UI.CheckBox();
            this.labelRejectionLevelValue = new ZenveNo.UI.Label();
            this.labelRejectionLevel = new ZenveNo.UI.Label();
            this.sliderRejectionLevel = new ZenveNo.UI.Slider();
            this.labelLevelValue = new ZenveNo.UI.Label();
            this.sliderLevel = new ZenveNo.UI.Slider();
            this.checkBoxRunDescending = new ZenveNo.UI.CheckBox();
            this.labelLevel = new ZenveNo.UI.Label();
            this.tabPage2 = new ZenveNo.UI.TabPage();
            this.advancedFeaturesControl1 = new AdvancedFeaturesControl();
            this.textBoxFrequency = new ZenveNo.UI.TextBox();
            this.buttonRemove = new ZenveNo.UI.Button();
            this.listBoxFrequencies = new ZenveNo.UI.ListBox();
            this.label3 = new ZenveNo.UI.Label();
            this.buttonAdd = new ZenveNo.UI.Button();
            this.commonDPSettingsControl1 = new CommonDPSettingsControl();
            this.checkBoxAutoRun = new ZenveNo.UI.CheckBox();
            this.toolTip2 = new ZenveNo.UI.ToolTip();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxDPGramSettings.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.basic.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources( this.tableLayoutPanel1, "tableLayoutPanel1" );
            this.tableLayoutPanel1.Controls.Add( this.nameOfSelectedTestLabel, 0, 0 );
            this.tableLayoutPanel1.Controls.Add( this.nameOfSelectedTestTextBox, 0, 1 );
            this.tableLayoutPanel1.Controls.Add( this.groupBoxDPGramSettings, 0, 2 );
            this.tableLayoutPanel1.Controls.Add( this.commonDPSettingsControl1, 0, 3 );
            this.tableLayoutPanel1.Controls.Add( this.checkBoxAutoRun, 1, 1 );
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // nameOfSelectedTestLabel
            // 
            resources.ApplyResources( this.nameOfSelectedTestLabel, "nameOfSelectedTestLabel" );
            this.nameOfSelectedTestLabel.BorderColor = System.Drawing.Color.FromArgb( ((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))) );
            this.nameOfSelectedTestLabel.BorderWidth = 1F;
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nameOfSelectedTestTextBox
            // 
            resources.ApplyResources( this.nameOfSelectedTestTextBox, "nameOfSelectedTestTextBox" );
            this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.RegularExpression = null;
            this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
            this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler( this.nameOfSelectedTestTextBox_TextChanged );
            // 
            // groupBoxDPGramSettings
            // 
            this.groupBoxDPGramSettings.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBoxDPGramSettings.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tableLayoutPanel1.SetColumnSpan( this.groupBoxDPGramSettings, 2 );
            this.groupBoxDPGramSettings.Controls.Add( this.buttonAuto );
            this.groupBoxDPGramSettings.Controls.Add( this.tabControl1 );
            this.groupBoxDPGramSettings.Controls.Add( this.textBoxFrequency );
            this.groupBoxDPGramSettings.Controls.Add( this.buttonRemove );
            this.groupBoxDPGramSettings.Controls.Add( this.listBoxFrequencies );
            this.groupBoxDPGramSettings.Controls.Add( this.label3 );
            this.groupBoxDPGramSettings.Controls.Add( this.buttonAdd );
            resources.ApplyResources( this.groupBoxDPGramSettings, "groupBoxDPGramSettings" );
            this.groupBoxDPGramSettings.Name = "groupBoxDPGramSettings";
            this.groupBoxDPGramSettings.TabStop = false;
            // 
            // buttonAuto
            // 
            this.buttonAuto.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources( this.buttonAuto, "buttonAuto" );
            this.buttonAuto.Name = "buttonAuto";
            this.buttonAuto.Click += new System.EventHandler( this.buttonAuto_Click );
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add( this.basic );
            this.tabControl1.Controls.Add( this.tabPage2 );
            resources.ApplyResources( this.tabControl1, "tabControl1" );
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // basic
            // 
            this.basic.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))) );
            this.basic.Controls.Add( this.checkBoxRejectionLevelOff );
            this.basic.Controls.Add( this.labelRejectionLevelValue );
            this.basic.Controls.Add( this.labelRejectionLevel );
            this.basic.Controls.Add( this.sliderRejectionLevel );
            this.basic.Controls.Add( this.labelLevelValue );
            this.basic.Controls.Add( this.sliderLevel );
            this.basic.Controls.Add( this.checkBoxRunDescending );
            this.basic.Controls.Add( this.labelLevel );
            resources.ApplyResources( this.basic, "basic" );
            this.basic.Name = "basic";
            // 
            // checkBoxRejectionLevelOff
            // 
            resources.ApplyResources( this.checkBoxRejectionLevelOff, "checkBoxRejectionLevelOff" );
            this.checkBoxRejectionLevelOff.ForeColor = System.Drawing.Color.White;
            this.checkBoxRejectionLevelOff.Name = "checkBoxRejectionLevelOff";
            this.checkBoxRejectionLevelOff.UseVisualStyleBackColor = true;
            this.checkBoxRejectionLevelOff.CheckedChanged += new System.EventHandler( this.checkBoxRejectionLevelOff_CheckedChanged );
            // 
            // labelRejectionLevelValue
            // 
            resources.ApplyResources( this.labelRejectionLevelValue, "labelRejectionLevelValue" );
            this.labelRejectionLevelValue.BorderColor = System.Drawing.Color.FromArgb( ((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))) );
            this.labelRejectionLevelValue.BorderWidth = 1F;
            this.labelRejectionLevelValue.Name = "labelRejectionLevelValue";
            this.labelRejectionLevelValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelRejectionLevel
            // 
            resources.ApplyResources( this.labelRejectionLevel, "labelRejectionLevel" );
            this.labelRejectionLevel.BorderColor = System.Drawing.Color.FromArgb( ((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))) );
            this.labelRejectionLevel.BorderWidth = 1F;
            this.labelRejectionLevel.Name = "labelRejectionLevel";
            this.labelRejectionLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // sliderRejectionLevel
            // 
            this.sliderRejectionLevel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources( this.sliderRejectionLevel, "sliderRejectionLevel" );
            this.sliderRejectionLevel.ForeColor = System.Drawing.Color.White;
            this.sliderRejectionLevel.Maximum = 30;
            this.sliderRejectionLevel.Minimum = -30;
            this.sliderRejectionLevel.Name = "sliderRejectionLevel";
            this.sliderRejectionLevel.PaintType = ZenveNo.UI.Slider.PaintTypes.PointerAndSections;
            this.sliderRejectionLevel.TabStop = true;
            this.sliderRejectionLevel.Value = 20;
            this.sliderRejectionLevel.ValueChanged += new System.EventHandler( this.sliderRejectionLevel_ValueChanged );
            // 
            // labelLevelValue
            // 
            resources.ApplyResources( this.labelLevelValue, "labelLevelValue" );
            this.labelLevelValue.BorderColor = System.Drawing.Color.FromArgb( ((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))) );
            this.labelLevelValue.BorderWidth = 1F;
            this.labelLevelValue.Name = "labelLevelValue";
            this.labelLevelValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // sliderLevel
            // 
            this.sliderLevel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources( this.sliderLevel, "sliderLevel" );
            this.sliderLevel.ForeColor = System.Drawing.Color.White;
            this.sliderLevel.Maximum = 80;
            this.sliderLevel.Minimum = 30;
            this.sliderLevel.Name = "sliderLevel";
            this.sliderLevel.PaintType = ZenveNo.UI.Slider.PaintTypes.PointerAndSections;
            this.sliderLevel.TabStop = true;
            this.sliderLevel.Value = 60;
            this.sliderLevel.ValueChanged += new System.EventHandler( this.sliderLevel_ValueChanged );
            // 
            // checkBoxRunDescending
            // 
            resources.ApplyResources( this.checkBoxRunDescending, "checkBoxRunDescending" );
            this.checkBoxRunDescending.ForeColor = System.Drawing.Color.White;
            this.checkBoxRunDescending.Name = "checkBoxRunDescending";
            this.checkBoxRunDescending.UseVisualStyleBackColor = true;
            this.checkBoxRunDescending.CheckedChanged += new System.EventHandler( this.checkBoxRunDescending_CheckedChanged );
            // 
            // labelLevel
            // 
            resources.ApplyResources( this.labelLevel, "labelLevel" );
            this.labelLevel.BorderColor = System.Drawing.Color.FromArgb( ((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))) );
            this.labelLevel.BorderWidth = 1F;
            this.labelLevel.Name = "labelLevel";
            this.labelLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))) );
            this.tabPage2.Controls.Add( this.advancedFeaturesControl1 );
            resources.ApplyResources( this.tabPage2, "tabPage2" );
            this.tabPage2.Name = "tabPage2";
            // 
            // advancedFeaturesControl1
            // 
            this.advancedFeaturesControl1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources( this.advancedFeaturesControl1, "advancedFeaturesControl1" );
            this.advancedFeaturesControl1.IsDirty = false;
            this.advancedFeaturesControl1.Name = "advancedFeaturesControl1";
            // 
            // textBoxFrequency
            // 
            this.textBoxFrequency.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxFrequency.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources( this.textBoxFrequency, "textBoxFrequency" );
            this.textBoxFrequency.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxFrequency.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxFrequency.Name = "textBoxFrequency";
            this.textBoxFrequency.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxFrequency.KeyDown += new System.Windows.Forms.KeyEventHandler( this.textBoxFrequency_KeyDown );
            this.textBoxFrequency.Validated += new System.EventHandler( this.textBoxFrequency_Validated );
            // 
            // buttonRemove
            // 
            resources.ApplyResources( this.buttonRemove, "buttonRemove" );
            this.buttonRemove.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Click += new System.EventHandler( this.buttonRemove_Click );
            // 
            // listBoxFrequencies
            // 
            this.listBoxFrequencies.BackColor = System.Drawing.Color.Transparent;
            this.listBoxFrequencies.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxFrequencies.ForeColor = System.Drawing.Color.Black;
            this.listBoxFrequencies.FormattingEnabled = true;
            resources.ApplyResources( this.listBoxFrequencies, "listBoxFrequencies" );
            this.listBoxFrequencies.Name = "listBoxFrequencies";
            this.listBoxFrequencies.SelectedIndexChanged += new System.EventHandler( this.listBoxFrequencies_SelectedIndexChanged );
            // 
            // label3
            // 
            resources.ApplyResources( this.label3, "label3" );
            this.label3.BorderColor = System.Drawing.Color.FromArgb( ((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))) );
            this.label3.BorderWidth = 1F;
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonAdd
            // 
            this.buttonAdd.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources( this.buttonAdd, "buttonAdd" );
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler( this.buttonAdd_Click );
            // 
            // commonDPSettingsControl1
            // 
            this.commonDPSettingsControl1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan( this.commonDPSettingsControl1, 2 );
            resources.ApplyResources( this.commonDPSettingsControl1, "commonDPSettingsControl1" );
            this.commonDPSettingsControl1.Name = "commonDPSettingsControl1";
            // 
            // checkBoxAutoRun
            // 
            resources.ApplyResources( this.checkBoxAutoRun, "checkBoxAutoRun" );
            this.checkBoxAutoRun.Checked = true;
            this.checkBoxAutoRun.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoRun.ForeColor = System.Drawing.Color.White;
            this.checkBoxAutoRun.Name = "checkBoxAutoRun";
            this.checkBoxAutoRun.UseVisualStyleBackColor = true;
            this.checkBoxAutoRun.CheckedChanged += new System.EventHandler( this.AutoRunEnabled_CheckedChanged );
            // 
            // toolTip2
            // 
            this.toolTip2.BackColor = System.Drawing.Color.Transparent;
            this.toolTip2.OwnerDraw = true;
            // 
            // DPGramControl
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.Controls.Add( this.tableLayoutPanel1 );
            this.Name = "DPGramControl";
            this.tableLayoutPanel1.ResumeLayout( false );
            this.tableLayoutPanel1.PerformLayout();
            this.groupBoxDPGramSettings.ResumeLayout( false );
            this.groupBoxDPGramSettings.PerformLayout();
            this.tabControl1.ResumeLayout( false );
            this.basic.ResumeLayout( false );
            this.basic.PerformLayout();
            this.tabPage2.ResumeLayout( false );
            this.ResumeLayout( false );
        }
        #endregion

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Label nameOfSelectedTestLabel;
        private ZenveNo.UI.TextBox nameOfSelectedTestTextBox;
        private ZenveNo.UI.GroupBox groupBoxDPGramSettings;
        private ZenveNo.UI.Label labelLevelValue;
        private ZenveNo.UI.CheckBox checkBoxRunDescending;
        private ZenveNo.UI.Slider sliderLevel;
        private ZenveNo.UI.Label labelLevel;
        private ZenveNo.UI.TextBox textBoxFrequency;
        private ZenveNo.UI.Button buttonRemove;
        private ZenveNo.UI.ListBox listBoxFrequencies;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Button buttonAdd;
        private CommonDPSettingsControl commonDPSettingsControl1;
        private ZenveNo.UI.TabControl tabControl1;
        private ZenveNo.UI.TabPage basic;
        private ZenveNo.UI.TabPage tabPage2;
        private AdvancedFeaturesControl advancedFeaturesControl1;
        private ZenveNo.UI.CheckBox checkBoxAutoRun;
        private ZenveNo.UI.Label labelRejectionLevelValue;
        private ZenveNo.UI.Label labelRejectionLevel;
        private ZenveNo.UI.Slider sliderRejectionLevel;
        private ZenveNo.UI.CheckBox checkBoxRejectionLevelOff;
        private ZenveNo.UI.Button buttonAuto;
        private ZenveNo.UI.ToolTip toolTip2;
    }
}
