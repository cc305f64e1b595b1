using System;
using System.ComponentModel;

namespace ZenveNo.HitRemCommon.PercentileAnalysis.UI
{
    partial class PercentileAnalysisRawDataForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Control declaration

        // The left most lable and combobox in the upper left corner. 
        private ZenveNo.UI.ComboBox comboBoxFrequency;
        private ZenveNo.UI.RadioButton radioButtonOrderedData;
        private ZenveNo.UI.RadioButton radioButtonRawData;
        private PercentileAnalysisRawDataUserControl percentileAnalysisRawDataUserControl;

        private PercentileAnalysisRawDataUserControlPercentVsdB percentileAnalysisRawDataUserControlPercentVsdB;  
        private ZenveNo.UI.RadioButton radioButtonPercentVsdB;

        private ZenveNo.UI.RadioButton radioButtonReference;
        private ZenveNo.UI.RadioButton radioButtonMeasurement;

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private ZenveNo.UI.Panel panelLeft;
        private ZenveNo.UI.ContentFrame panelGraph;
        private ZenveNo.UI.MenuGroupBox menuGroupBoxFrequency;
        private ZenveNo.UI.MenuGroupBox menuGroupBoxRecordedAt;
        private ZenveNo.UI.MenuGroupBox menuGroupBoxGraphType;

        private ZenveNo.UI.TableLayoutPanel GraphTableLayoutPanel;
        private ZenveNo.UI.Panel GraphPanel;
        private ZenveNo.UI.Panel CloseButtonPanel;
        private ZenveNo.UI.Button closeButton;
        private ZenveNo.UI.Label labelHz;

        #endregion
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
       
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PercentileAnalysisRawDataForm));
            this.comboBoxFrequency = new ZenveNo.UI.ComboBox();
            this.radioButtonPercentVsdB = new ZenveNo.UI.RadioButton();
            this.radioButtonOrderedData = new ZenveNo.UI.RadioButton();
            this.radioButtonRawData = new ZenveNo.UI.RadioButton();
            this.radioButtonReference = new ZenveNo.UI.RadioButton();
            this.radioButtonMeasurement = new ZenveNo.UI.RadioButton();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panelLeft = new ZenveNo.UI.Panel();
            this.menuGroupBoxRecordedAt = new ZenveNo.UI.MenuGroupBox();
            this.menuGroupBoxGraphType = new ZenveNo.UI.MenuGroupBox();
            this.menuGroupBoxFrequency = new ZenveNo.UI.MenuGroupBox();
            this.labelHz = new ZenveNo.UI.Label();
            this.panelGraph = new ZenveNo.UI.ContentFrame();
            this.GraphTableLayoutPanel = new ZenveNo.UI.TableLayoutPanel();
            this.GraphPanel = new ZenveNo.UI.Panel();
            this.percentileAnalysisRawDataUserControl = new ZenveNo.HitRemCommon.PercentileAnalysis.UI.PercentileAnalysisRawDataUserControl();
            this.percentileAnalysisRawDataUserControlPercentVsdB = new ZenveNo.HitRemCommon.PercentileAnalysis.UI.PercentileAnalysisRawDataUserControlPercentVsdB();
            this.CloseButtonPanel = new ZenveNo.UI.Panel();
            this.closeButton = new ZenveNo.UI.Button();
            this.mainTableLayoutPanel.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.menuGroupBoxRecordedAt.SuspendLayout();
            this.menuGroupBoxGraphType.SuspendLayout();
            this.menuGroupBoxFrequency.SuspendLayout();
            this.panelGraph.SuspendLayout();
            this.GraphTableLayoutPanel.SuspendLayout();
            this.GraphPanel.SuspendLayout();
            this.CloseButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxFrequency
            // 
            this.comboBoxFrequency.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxFrequency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxFrequency, "comboBoxFrequency");
            this.comboBoxFrequency.FormattingEnabled = true;
            this.comboBoxFrequency.Name = "comboBoxFrequency";
            this.comboBoxFrequency.SelectedIndexChanged += new System.EventHandler(this.ComboBoxFrequencySelectedIndexChanged);
            // 
            // radioButtonPercentVsdB
            // 
            resources.ApplyResources(this.radioButtonPercentVsdB, "radioButtonPercentVsdB");
            this.radioButtonPercentVsdB.Checked = true;
            this.radioButtonPercentVsdB.ForeColor = System.Drawing.Color.White;
            this.radioButtonPercentVsdB.Image = null;
            this.radioButtonPercentVsdB.Name = "radioButtonPercentVsdB";
            this.radioButtonPercentVsdB.TabStop = true;
            this.radioButtonPercentVsdB.UseVisualStyleBackColor = true;
            this.radioButtonPercentVsdB.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // radioButtonOrderedData
            // 
            resources.ApplyResources(this.radioButtonOrderedData, "radioButtonOrderedData");
            this.radioButtonOrderedData.ForeColor = System.Drawing.Color.White;
            this.radioButtonOrderedData.Image = null;
            this.radioButtonOrderedData.Name = "radioButtonOrderedData";
            this.radioButtonOrderedData.UseVisualStyleBackColor = true;
            this.radioButtonOrderedData.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // radioButtonRawData
            // 
            resources.ApplyResources(this.radioButtonRawData, "radioButtonRawData");
            this.radioButtonRawData.ForeColor = System.Drawing.Color.White;
            this.radioButtonRawData.Image = null;
            this.radioButtonRawData.Name = "radioButtonRawData";
            this.radioButtonRawData.UseVisualStyleBackColor = true;
            this.radioButtonRawData.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // radioButtonReference
            // 
            resources.ApplyResources(this.radioButtonReference, "radioButtonReference");
            this.radioButtonReference.ForeColor = System.Drawing.Color.White;
            this.radioButtonReference.Image = null;
            this.radioButtonReference.Name = "radioButtonReference";
            this.radioButtonReference.UseVisualStyleBackColor = true;
            this.radioButtonReference.CheckedChanged += new System.EventHandler(this.RadioButtonAidedUnaidedCheckedChanged);
            // 
            // radioButtonMeasurement
            // 
            resources.ApplyResources(this.radioButtonMeasurement, "radioButtonMeasurement");
            this.radioButtonMeasurement.Checked = true;
            this.radioButtonMeasurement.ForeColor = System.Drawing.Color.White;
            this.radioButtonMeasurement.Image = null;
            this.radioButtonMeasurement.Name = "radioButtonMeasurement";
            this.radioButtonMeasurement.TabStop = true;
            this.radioButtonMeasurement.UseVisualStyleBackColor = true;
            this.radioButtonMeasurement.CheckedChanged += new System.EventHandler(this.RadioButtonAidedUnaidedCheckedChanged);
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.panelLeft, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.panelGraph, 1, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.menuGroupBoxRecordedAt);
            this.panelLeft.Controls.Add(this.menuGroupBoxGraphType);
            this.panelLeft.Controls.Add(this.menuGroupBoxFrequency);
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Name = "panelLeft";
            // 
            // menuGroupBoxRecordedAt
            // 
            this.menuGroupBoxRecordedAt.CanToggle = false;
            this.menuGroupBoxRecordedAt.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBoxRecordedAt.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
            this.menuGroupBoxRecordedAt.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.CenterAlignBelowCaption;
            this.menuGroupBoxRecordedAt.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBoxRecordedAt.Controls.Add(this.radioButtonReference);
            this.menuGroupBoxRecordedAt.Controls.Add(this.radioButtonMeasurement);
            resources.ApplyResources(this.menuGroupBoxRecordedAt, "menuGroupBoxRecordedAt");
            this.menuGroupBoxRecordedAt.ForeColor = System.Drawing.Color.White;
            this.menuGroupBoxRecordedAt.HideControlsInCaption = false;
            this.menuGroupBoxRecordedAt.Name = "menuGroupBoxRecordedAt";
            // 
            // menuGroupBoxGraphType
            // 
            this.menuGroupBoxGraphType.CanToggle = false;
            this.menuGroupBoxGraphType.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBoxGraphType.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
            this.menuGroupBoxGraphType.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.CenterAlignBelowCaption;
            this.menuGroupBoxGraphType.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBoxGraphType.Controls.Add(this.radioButtonPercentVsdB);
            this.menuGroupBoxGraphType.Controls.Add(this.radioButtonOrderedData);
            this.menuGroupBoxGraphType.Controls.Add(this.radioButtonRawData);
            resources.ApplyResources(this.menuGroupBoxGraphType, "menuGroupBoxGraphType");
            this.menuGroupBoxGraphType.ForeColor = System.Drawing.Color.White;
            this.menuGroupBoxGraphType.HideControlsInCaption = false;
            this.menuGroupBoxGraphType.Name = "menuGroupBoxGraphType";
            // 
            // menuGroupBoxFrequency
            // 
            this.menuGroupBoxFrequency.CanToggle = false;
            this.menuGroupBoxFrequency.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBoxFrequency.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
            this.menuGroupBoxFrequency.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.CenterAlignBelowCaption;
            this.menuGroupBoxFrequency.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBoxFrequency.Controls.Add(this.labelHz);
            this.menuGroupBoxFrequency.Controls.Add(this.comboBoxFrequency);
            resources.ApplyResources(this.menuGroupBoxFrequency, "menuGroupBoxFrequency");
            this.menuGroupBoxFrequency.ForeColor = System.Drawing.Color.White;
            this.menuGroupBoxFrequency.HideControlsInCaption = false;
            this.menuGroupBoxFrequency.Name = "menuGroupBoxFrequency";
            // 
            // labelHz
            // 
            resources.ApplyResources(this.labelHz, "labelHz");
            this.labelHz.Name = "labelHz";
            this.labelHz.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelGraph
            // 
            this.panelGraph.BackColor = System.Drawing.Color.Empty;
            this.panelGraph.Controls.Add(this.GraphTableLayoutPanel);
            resources.ApplyResources(this.panelGraph, "panelGraph");
            this.panelGraph.Name = "panelGraph";
            this.panelGraph.ShowCopyRights = false;
            // 
            // GraphTableLayoutPanel
            // 
            resources.ApplyResources(this.GraphTableLayoutPanel, "GraphTableLayoutPanel");
            this.GraphTableLayoutPanel.Controls.Add(this.GraphPanel, 0, 0);
            this.GraphTableLayoutPanel.Controls.Add(this.CloseButtonPanel, 0, 1);
            this.GraphTableLayoutPanel.Name = "GraphTableLayoutPanel";
            // 
            // GraphPanel
            // 
            this.GraphPanel.BackColor = System.Drawing.Color.White;
            this.GraphPanel.Controls.Add(this.percentileAnalysisRawDataUserControl);
            this.GraphPanel.Controls.Add(this.percentileAnalysisRawDataUserControlPercentVsdB);
            resources.ApplyResources(this.GraphPanel, "GraphPanel");
            this.GraphPanel.DropShadow = true;
            this.GraphPanel.Name = "GraphPanel";
            this.GraphPanel.RoundCorners = ZenveNo.UI.Corners.All;
            //
            // percentileAnalysisRawDataUserControl
            //
            this.percentileAnalysisRawDataUserControl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.percentileAnalysisRawDataUserControl, "percentileAnalysisRawDataUserControl");
            this.percentileAnalysisRawDataUserControl.Frequency = 1000;
            this.percentileAnalysisRawDataUserControl.Name = "percentileAnalysisRawDataUserControl";
            this.percentileAnalysisRawDataUserControl.PercentileAnalysisData = null;
            this.percentileAnalysisRawDataUserControl.ShowRawData = false;
            this.percentileAnalysisRawDataUserControl.ShowReference = false;
            //
            // percentileAnalysisRawDataUserControlPercentVsdB
            //
            this.percentileAnalysisRawDataUserControlPercentVsdB.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.percentileAnalysisRawDataUserControlPercentVsdB, "percentileAnalysisRawDataUserControlPercentVsdB");
            this.percentileAnalysisRawDataUserControlPercentVsdB.Frequency = 1000;
            this.percentileAnalysisRawDataUserControlPercentVsdB.Name = "percentileAnalysisRawDataUserControlPercentVsdB";
            this.percentileAnalysisRawDataUserControlPercentVsdB.PercentileAnalysisData = null;
            this.percentileAnalysisRawDataUserControlPercentVsdB.ShowReference = false;

            // 
            // CloseButtonPanel
            // 
            this.CloseButtonPanel.BackColor = System.Drawing.Color.White;
            this.CloseButtonPanel.Controls.Add(this.closeButton);
            resources.ApplyResources(this.CloseButtonPanel, "CloseButtonPanel");
            this.CloseButtonPanel.DropShadow = true;
            this.CloseButtonPanel.Name = "CloseButtonPanel";
            this.CloseButtonPanel.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.closeButton.Name = "closeButton";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);

            // 
            // PercentileAnalysisRawDataForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MinimizeBox = false;
            this.Name = "PercentileAnalysisRawDataForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PercentileAnalysisRawDataForm_Load);

            this.mainTableLayoutPanel.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.menuGroupBoxRecordedAt.ResumeLayout(false);
            this.menuGroupBoxRecordedAt.PerformLayout();
            this.menuGroupBoxGraphType.ResumeLayout(false);
            this.menuGroupBoxGraphType.PerformLayout();
            this.menuGroupBoxFrequency.ResumeLayout(false);
            this.menuGroupBoxFrequency.PerformLayout();
            this.panelGraph.ResumeLayout(false);
            this.GraphTableLayoutPanel.ResumeLayout(false);
            this.GraphPanel.ResumeLayout(false);
            this.CloseButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
