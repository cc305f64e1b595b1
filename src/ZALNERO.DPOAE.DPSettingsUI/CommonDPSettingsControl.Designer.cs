namespace ZALNERO.DPOAE.DPSettingsUI
{
    partial class CommonDPSettingsControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonDPSettingsControl));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.tabControl1 = new ZenveNo.UI.TabControl();
            this.tabPageStopCriteria = new ZenveNo.UI.TabPage();
            this.checkBoxRunInLoops = new ZenveNo.UI.CheckBox();
            this.labelMaxPointTimeValue = new ZenveNo.UI.Label();
            this.labelMaxPointTime = new ZenveNo.UI.Label();
            this.sliderMaxPointTestTime = new ZenveNo.UI.Slider();
            this.checkBoxResidualNoise = new ZenveNo.UI.CheckBox();
            this.checkBoxDPFound = new ZenveNo.UI.CheckBox();
            this.checkBoxPassRefer = new ZenveNo.UI.CheckBox();
            this.label2 = new ZenveNo.UI.Label();
            this.numericUpDownNumberOfPasses = new System.Windows.Forms.NumericUpDown();
            this.labelMaxTestTimeValue = new ZenveNo.UI.Label();
            this.sliderMaxTestTime = new ZenveNo.UI.Slider();
            this.labelMaxTestTime = new ZenveNo.UI.Label();
            this.tabPage2 = new ZenveNo.UI.TabPage();
            this.checkBoxSelectAll = new ZenveNo.UI.CheckBox();
            this.label7 = new ZenveNo.UI.Label();
            this.label6 = new ZenveNo.UI.Label();
            this.label5 = new ZenveNo.UI.Label();
            this.labelSNR = new ZenveNo.UI.Label();
            this.label3 = new ZenveNo.UI.Label();
            this.label1 = new ZenveNo.UI.Label();
            this.flowLayoutPanelFrequency = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPageDPReliability = new ZenveNo.UI.TabPage();
            this.tabPage4 = new ZenveNo.UI.TabPage();
            this.groupBox3 = new ZenveNo.UI.GroupBox();
            this.checkBoxSummaryView = new ZenveNo.UI.CheckBox();
            this.radioButtonSingleView = new ZenveNo.UI.RadioButton();
            this.radioButtonDualView = new ZenveNo.UI.RadioButton();
            this.groupBox2 = new ZenveNo.UI.GroupBox();
            this.checkBoxResponse = new ZenveNo.UI.CheckBox();
            this.checkBoxProbeCheck = new ZenveNo.UI.CheckBox();
            this.radioButtonBasicView = new ZenveNo.UI.RadioButton();
            this.radioButtonAdvancedView = new ZenveNo.UI.RadioButton();
            this.reliabilityControl1 = new ZALNERO.DPOAE.DPSettingsUI.ReliabilityControl();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageStopCriteria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfPasses)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPageDPReliability.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.CenterLittleHat;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.tabControl1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageStopCriteria);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPageDPReliability);
            this.tabControl1.Controls.Add(this.tabPage4);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageStopCriteria
            // 
            this.tabPageStopCriteria.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPageStopCriteria.Controls.Add(this.checkBoxRunInLoops);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxPointTimeValue);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxPointTime);
            this.tabPageStopCriteria.Controls.Add(this.sliderMaxPointTestTime);
            this.tabPageStopCriteria.Controls.Add(this.checkBoxResidualNoise);
            this.tabPageStopCriteria.Controls.Add(this.checkBoxDPFound);
            this.tabPageStopCriteria.Controls.Add(this.checkBoxPassRefer);
            this.tabPageStopCriteria.Controls.Add(this.label2);
            this.tabPageStopCriteria.Controls.Add(this.numericUpDownNumberOfPasses);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxTestTimeValue);
            this.tabPageStopCriteria.Controls.Add(this.sliderMaxTestTime);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxTestTime);
            resources.ApplyResources(this.tabPageStopCriteria, "tabPageStopCriteria");
            this.tabPageStopCriteria.Name = "tabPageStopCriteria";
            // 
            // checkBoxRunInLoops
            // 
            resources.ApplyResources(this.checkBoxRunInLoops, "checkBoxRunInLoops");
            this.checkBoxRunInLoops.Checked = true;
            this.checkBoxRunInLoops.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRunInLoops.ForeColor = System.Drawing.Color.White;
            this.checkBoxRunInLoops.Name = "checkBoxRunInLoops";
            this.checkBoxRunInLoops.UseVisualStyleBackColor = true;
            this.checkBoxRunInLoops.CheckStateChanged += new System.EventHandler(this.checkBoxRunInLoops_CheckStateChanged);
            // 
            // labelMaxPointTimeValue
            // 
            resources.ApplyResources(this.labelMaxPointTimeValue, "labelMaxPointTimeValue");
            this.labelMaxPointTimeValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMaxPointTimeValue.BorderWidth = 1F;
            this.labelMaxPointTimeValue.Name = "labelMaxPointTimeValue";
            this.labelMaxPointTimeValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMaxPointTime
            // 
            resources.ApplyResources(this.labelMaxPointTime, "labelMaxPointTime");
            this.labelMaxPointTime.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMaxPointTime.BorderWidth = 1F;
            this.labelMaxPointTime.Name = "labelMaxPointTime";
            this.labelMaxPointTime.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // sliderMaxPointTestTime
            // 
            this.sliderMaxPointTestTime.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderMaxPointTestTime, "sliderMaxPointTestTime");
            this.sliderMaxPointTestTime.ForeColor = System.Drawing.Color.White;
            this.sliderMaxPointTestTime.Maximum = 61;
            this.sliderMaxPointTestTime.Minimum = 1;
            this.sliderMaxPointTestTime.Name = "sliderMaxPointTestTime";
            this.sliderMaxPointTestTime.PaintType = ZenveNo.UI.Slider.PaintTypes.RoundedPraise100percent;
            this.sliderMaxPointTestTime.TabStop = true;
            this.sliderMaxPointTestTime.Value = 30;
            this.sliderMaxPointTestTime.ValueChanged += new System.EventHandler(this.sliderMaxPointTestTime_ValueChanged);
            // 
            // checkBoxResidualNoise
            // 
            resources.ApplyResources(this.checkBoxResidualNoise, "checkBoxResidualNoise");
            this.checkBoxResidualNoise.ForeColor = System.Drawing.Color.White;
            this.checkBoxResidualNoise.Name = "checkBoxResidualNoise";
            this.checkBoxResidualNoise.UseVisualStyleBackColor = true;
            this.checkBoxResidualNoise.CheckedChanged += new System.EventHandler(this.checkBoxResidualNoise_CheckedChanged);
            // 
            // checkBoxDPFound
            // 
            resources.ApplyResources(this.checkBoxDPFound, "checkBoxDPFound");
            this.checkBoxDPFound.Checked = true;
            this.checkBoxDPFound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDPFound.ForeColor = System.Drawing.Color.White;
            this.checkBoxDPFound.Name = "checkBoxDPFound";
            this.checkBoxDPFound.UseVisualStyleBackColor = true;
            this.checkBoxDPFound.CheckStateChanged += new System.EventHandler(this.CheckBoxDPFound_CheckedChanged);
            // 
            // checkBoxPassRefer
            // 
            resources.ApplyResources(this.checkBoxPassRefer, "checkBoxPassRefer");
            this.checkBoxPassRefer.ForeColor = System.Drawing.Color.White;
            this.checkBoxPassRefer.Name = "checkBoxPassRefer";
            this.checkBoxPassRefer.UseVisualStyleBackColor = true;
            this.checkBoxPassRefer.CheckedChanged += new System.EventHandler(this.checkBoxPassRefer_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label2.BorderWidth = 1F;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numericUpDownNumberOfPasses
            // 
            resources.ApplyResources(this.numericUpDownNumberOfPasses, "numericUpDownNumberOfPasses");
            this.numericUpDownNumberOfPasses.Name = "numericUpDownNumberOfPasses";
            this.numericUpDownNumberOfPasses.ReadOnly = true;
            this.numericUpDownNumberOfPasses.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNumberOfPasses.ValueChanged += new System.EventHandler(this.numericUpDownNumberOfPasses_ValueChanged);
            // 
            // labelMaxTestTimeValue
            // 
            resources.ApplyResources(this.labelMaxTestTimeValue, "labelMaxTestTimeValue");
            this.labelMaxTestTimeValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMaxTestTimeValue.BorderWidth = 1F;
            this.labelMaxTestTimeValue.Name = "labelMaxTestTimeValue";
            this.labelMaxTestTimeValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // sliderMaxTestTime
            // 
            this.sliderMaxTestTime.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderMaxTestTime, "sliderMaxTestTime");
            this.sliderMaxTestTime.ForeColor = System.Drawing.Color.White;
            this.sliderMaxTestTime.Maximum = 149;
            this.sliderMaxTestTime.Minimum = 1;
            this.sliderMaxTestTime.Name = "sliderMaxTestTime";
            this.sliderMaxTestTime.PaintType = ZenveNo.UI.Slider.PaintTypes.RoundedPraise100percent;
            this.sliderMaxTestTime.TabStop = true;
            this.sliderMaxTestTime.Value = 30;
            this.sliderMaxTestTime.ValueChanged += new System.EventHandler(this.sliderMaxTestTime_ValueChanged);
            // 
            // labelMaxTestTime
            // 
            resources.ApplyResources(this.labelMaxTestTime, "labelMaxTestTime");
            this.labelMaxTestTime.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelMaxTestTime.BorderWidth = 1F;
            this.labelMaxTestTime.Name = "labelMaxTestTime";
            this.labelMaxTestTime.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPage2.Controls.Add(this.checkBoxSelectAll);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.labelSNR);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.flowLayoutPanelFrequency);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            // 
            // checkBoxSelectAll
            // 
            resources.ApplyResources(this.checkBoxSelectAll, "checkBoxSelectAll");
            this.checkBoxSelectAll.ForeColor = System.Drawing.Color.White;
            this.checkBoxSelectAll.Name = "checkBoxSelectAll";
            this.checkBoxSelectAll.ThreeState = true;
            this.checkBoxSelectAll.UseVisualStyleBackColor = true;
            this.checkBoxSelectAll.CheckStateChanged += new System.EventHandler(this.checkBoxSelectAll_CheckStateChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label7.BorderWidth = 1F;
            this.label7.Name = "label7";
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label6.BorderWidth = 1F;
            this.label6.Name = "label6";
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label5.BorderWidth = 1F;
            this.label5.Name = "label5";
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSNR
            // 
            resources.ApplyResources(this.labelSNR, "labelSNR");
            this.labelSNR.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSNR.BorderWidth = 1F;
            this.labelSNR.Name = "labelSNR";
            this.labelSNR.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label3.BorderWidth = 1F;
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // flowLayoutPanelFrequency
            // 
            resources.ApplyResources(this.flowLayoutPanelFrequency, "flowLayoutPanelFrequency");
            this.flowLayoutPanelFrequency.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(98)))), ((int)(((byte)(109)))));
            this.flowLayoutPanelFrequency.Name = "flowLayoutPanelFrequency";
            // 
            // tabPageDPReliability
            // 
            this.tabPageDPReliability.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPageDPReliability.Controls.Add(this.reliabilityControl1);
            resources.ApplyResources(this.tabPageDPReliability, "tabPageDPReliability");
            this.tabPageDPReliability.Name = "tabPageDPReliability";
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tabPage4.Controls.Add(this.groupBox3);
            this.tabPage4.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            // 
            // groupBox3
            // 
            this.groupBox3.CaptionFormat = ZenveNo.UI.Wrap.CenterLittleHat;
            this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.checkBoxSummaryView);
            this.groupBox3.Controls.Add(this.radioButtonSingleView);
            this.groupBox3.Controls.Add(this.radioButtonDualView);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.MakeRoomForImage = false;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.PaintType = ZenveNo.UI.GroupBox.PaintTypes.Transparent100percent;
            this.groupBox3.TabStop = false;
            // 
            // checkBoxSummaryView
            // 
            resources.ApplyResources(this.checkBoxSummaryView, "checkBoxSummaryView");
            this.checkBoxSummaryView.ForeColor = System.Drawing.Color.White;
            this.checkBoxSummaryView.Name = "checkBoxSummaryView";
            this.checkBoxSummaryView.UseVisualStyleBackColor = false;
            this.checkBoxSummaryView.CheckedChanged += new System.EventHandler(this.checkBoxSummaryView_CheckedChanged);
            // 
            // radioButtonSingleView
            // 
            resources.ApplyResources(this.radioButtonSingleView, "radioButtonSingleView");
            this.radioButtonSingleView.ForeColor = System.Drawing.Color.White;
            this.radioButtonSingleView.Name = "radioButtonSingleView";
            this.radioButtonSingleView.UseVisualStyleBackColor = true;
            // 
            // radioButtonDualView
            // 
            resources.ApplyResources(this.radioButtonDualView, "radioButtonDualView");
            this.radioButtonDualView.Checked = true;
            this.radioButtonDualView.ForeColor = System.Drawing.Color.White;
            this.radioButtonDualView.Name = "radioButtonDualView";
            this.radioButtonDualView.TabStop = true;
            this.radioButtonDualView.UseVisualStyleBackColor = true;
            this.radioButtonDualView.CheckedChanged += new System.EventHandler(this.radioButtonSingleView_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = ZenveNo.UI.Wrap.CenterLittleHat;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.checkBoxResponse);
            this.groupBox2.Controls.Add(this.checkBoxProbeCheck);
            this.groupBox2.Controls.Add(this.radioButtonBasicView);
            this.groupBox2.Controls.Add(this.radioButtonAdvancedView);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.MakeRoomForImage = false;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.PaintType = ZenveNo.UI.GroupBox.PaintTypes.Transparent100percent;
            this.groupBox2.TabStop = false;
            // 
            // checkBoxResponse
            // 
            resources.ApplyResources(this.checkBoxResponse, "checkBoxResponse");
            this.checkBoxResponse.Checked = true;
            this.checkBoxResponse.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxResponse.ForeColor = System.Drawing.Color.White;
            this.checkBoxResponse.Name = "checkBoxResponse";
            this.checkBoxResponse.UseVisualStyleBackColor = false;
            this.checkBoxResponse.CheckedChanged += new System.EventHandler(this.checkBoxProbeCheck_CheckedChanged);
            // 
            // checkBoxProbeCheck
            // 
            resources.ApplyResources(this.checkBoxProbeCheck, "checkBoxProbeCheck");
            this.checkBoxProbeCheck.Checked = true;
            this.checkBoxProbeCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxProbeCheck.ForeColor = System.Drawing.Color.White;
            this.checkBoxProbeCheck.Name = "checkBoxProbeCheck";
            this.checkBoxProbeCheck.UseVisualStyleBackColor = false;
            this.checkBoxProbeCheck.CheckedChanged += new System.EventHandler(this.checkBoxProbeCheck_CheckedChanged);
            // 
            // radioButtonBasicView
            // 
            resources.ApplyResources(this.radioButtonBasicView, "radioButtonBasicView");
            this.radioButtonBasicView.ForeColor = System.Drawing.Color.White;
            this.radioButtonBasicView.Name = "radioButtonBasicView";
            this.radioButtonBasicView.UseVisualStyleBackColor = true;
            this.radioButtonBasicView.CheckedChanged += new System.EventHandler(this.radioButtonBasicView_CheckedChanged);
            // 
            // radioButtonAdvancedView
            // 
            resources.ApplyResources(this.radioButtonAdvancedView, "radioButtonAdvancedView");
            this.radioButtonAdvancedView.Checked = true;
            this.radioButtonAdvancedView.ForeColor = System.Drawing.Color.White;
            this.radioButtonAdvancedView.Name = "radioButtonAdvancedView";
            this.radioButtonAdvancedView.TabStop = true;
            this.radioButtonAdvancedView.UseVisualStyleBackColor = true;
            // 
            // reliabilityControl1
            // 
            resources.ApplyResources(this.reliabilityControl1, "reliabilityControl1");
            this.reliabilityControl1.BackColor = System.Drawing.Color.Transparent;
            this.reliabilityControl1.IsDirty = false;
            this.reliabilityControl1.Name = "reliabilityControl1";
            // 
            // CommonDPSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.Controls.Add(this.groupBox1);
            this.Name = "CommonDPSettingsControl";
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageStopCriteria.ResumeLayout(false);
            this.tabPageStopCriteria.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfPasses)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPageDPReliability.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.TabControl tabControl1;
        private ZenveNo.UI.TabPage tabPage2;
        private ZenveNo.UI.TabPage tabPageStopCriteria;
        private ZenveNo.UI.Label labelMaxTestTime;
        private ZenveNo.UI.Label labelMaxTestTimeValue;
        private ZenveNo.UI.Slider sliderMaxTestTime;
        private ZenveNo.UI.TabPage tabPage4;
        private ZenveNo.UI.CheckBox checkBoxPassRefer;
        private ZenveNo.UI.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownNumberOfPasses;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private ZenveNo.UI.CheckBox checkBoxResidualNoise;
        private ZenveNo.UI.CheckBox checkBoxDPFound;
        private ZenveNo.UI.RadioButton radioButtonDualView;
        private ZenveNo.UI.RadioButton radioButtonSingleView;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelFrequency;
        private ZenveNo.UI.Label label7;
        private ZenveNo.UI.Label label6;
        private ZenveNo.UI.Label label5;
        private ZenveNo.UI.Label labelSNR;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Slider sliderMaxPointTestTime;
        private ZenveNo.UI.Label labelMaxPointTimeValue;
        private ZenveNo.UI.Label labelMaxPointTime;
        private ZenveNo.UI.CheckBox checkBoxSelectAll;
        private ZenveNo.UI.GroupBox groupBox2;
        private ZenveNo.UI.GroupBox groupBox3;
        private ZenveNo.UI.RadioButton radioButtonBasicView;
        private ZenveNo.UI.RadioButton radioButtonAdvancedView;
        private ZenveNo.UI.TabPage tabPageDPReliability;
        private ReliabilityControl reliabilityControl1;
        private ZenveNo.UI.CheckBox checkBoxRunInLoops;
        private ZenveNo.UI.CheckBox checkBoxSummaryView;
        private ZenveNo.UI.CheckBox checkBoxResponse;
        private ZenveNo.UI.CheckBox checkBoxProbeCheck;
    }
}
