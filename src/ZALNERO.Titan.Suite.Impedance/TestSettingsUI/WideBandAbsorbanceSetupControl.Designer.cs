namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    partial class WideBandAbsorbanceSetupControl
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
            // components stays null unless the designer adds non-visual components, so the check
            // is needed before disposing it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class disposes the child controls in Controls, which covers every field
            // created in InitializeComponent.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandAbsorbanceSetupControl));
            this.nameOfSelectedTestLabel = new ZenveNo.UI.Label();
            this.nameOfSelectedTestTextBox = new ZenveNo.UI.TextBox();
            this.groupBoxAnalysis = new ZenveNo.UI.GroupBox();
            this.comboBoxDefaultAge = new ZenveNo.UI.ComboBox();
            this.labeldefaultAge = new ZenveNo.UI.Label();
            this.buttonBrowse = new ZenveNo.UI.Button();
            this.textBoxDirectory = new ZenveNo.UI.TextBox();
            this.label1 = new ZenveNo.UI.Label();
            this.checkBoxSaveAbsCurve = new ZenveNo.UI.CheckBox();
            this.groupBoxNormativeData = new ZenveNo.UI.GroupBox();
            this.checkBoxShowWBAExamples = new ZenveNo.UI.CheckBox();
            this.checkBoxcheckBoxShowNormDataFor_5_95_Range = new ZenveNo.UI.CheckBox();
            this.checkBoxShowNormDataFor_10_90_Range = new ZenveNo.UI.CheckBox();
            this.comboBoxNormativeData = new ZenveNo.UI.ComboBox();
            this.labelNormativeData = new ZenveNo.UI.Label();
            this.checkBoxRunTestAtPeakPressure = new ZenveNo.UI.CheckBox();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.groupBoxAnalysis.SuspendLayout();
            this.groupBoxNormativeData.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameOfSelectedTestLabel
            // 
            resources.ApplyResources(this.nameOfSelectedTestLabel, "nameOfSelectedTestLabel");
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.nameOfSelectedTestLabel.Trim = false;
            // 
            // nameOfSelectedTestTextBox
            // 
            this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.nameOfSelectedTestTextBox, "nameOfSelectedTestTextBox");
            this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
            this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(this.nameOfSelectedTestTextBox_TextChanged);
            // 
            // groupBoxAnalysis
            // 
            this.groupBoxAnalysis.CaptionFormat = ZenveNo.UI.Wrap.Normal;
            this.groupBoxAnalysis.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxAnalysis.Controls.Add(this.comboBoxDefaultAge);
            this.groupBoxAnalysis.Controls.Add(this.labeldefaultAge);
            this.groupBoxAnalysis.Controls.Add(this.buttonBrowse);
            this.groupBoxAnalysis.Controls.Add(this.textBoxDirectory);
            this.groupBoxAnalysis.Controls.Add(this.label1);
            this.groupBoxAnalysis.Controls.Add(this.checkBoxSaveAbsCurve);
            this.groupBoxAnalysis.Controls.Add(this.groupBoxNormativeData);
            this.groupBoxAnalysis.Controls.Add(this.checkBoxRunTestAtPeakPressure);
            resources.ApplyResources(this.groupBoxAnalysis, "groupBoxAnalysis");
            this.groupBoxAnalysis.Name = "groupBoxAnalysis";
            this.groupBoxAnalysis.TabStop = false;
            this.groupBoxAnalysis.Enter += new System.EventHandler(this.groupBoxAnalysis_Enter);
            // 
            // comboBoxDefaultAge
            // 
            this.comboBoxDefaultAge.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxDefaultAge.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxDefaultAge, "comboBoxDefaultAge");
            this.comboBoxDefaultAge.FormattingEnabled = true;
            this.comboBoxDefaultAge.Name = "comboBoxDefaultAge";
            this.comboBoxDefaultAge.SelectedIndexChanged += new System.EventHandler(this.checkBoxShowWBAExamples_CheckedChanged);
            this.comboBoxDefaultAge.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDefaultAge_SelectionChangeCommitted);
            // 
            // labeldefaultAge
            // 
            resources.ApplyResources(this.labeldefaultAge, "labeldefaultAge");
            this.labeldefaultAge.Name = "labeldefaultAge";
            this.labeldefaultAge.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labeldefaultAge.Trim = false;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxDirectory
            // 
            this.textBoxDirectory.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxDirectory.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxDirectory, "textBoxDirectory");
            this.textBoxDirectory.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxDirectory.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxDirectory.Name = "textBoxDirectory";
            this.textBoxDirectory.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxDirectory.TextChanged += new System.EventHandler(this.textBoxDirectory_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Trim = false;
            // 
            // checkBoxSaveAbsCurve
            // 
            resources.ApplyResources(this.checkBoxSaveAbsCurve, "checkBoxSaveAbsCurve");
            this.checkBoxSaveAbsCurve.ForeColor = System.Drawing.Color.White;
            this.checkBoxSaveAbsCurve.Name = "checkBoxSaveAbsCurve";
            this.checkBoxSaveAbsCurve.UseVisualStyleBackColor = true;
            this.checkBoxSaveAbsCurve.CheckedChanged += new System.EventHandler(this.checkBoxSaveAbsCurve_CheckedChanged);
            // 
            // groupBoxNormativeData
            // 
            this.groupBoxNormativeData.CaptionFormat = ZenveNo.UI.Wrap.Normal;
            this.groupBoxNormativeData.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxNormativeData.Controls.Add(this.checkBoxShowWBAExamples);
            this.groupBoxNormativeData.Controls.Add(this.checkBoxcheckBoxShowNormDataFor_5_95_Range);
            this.groupBoxNormativeData.Controls.Add(this.checkBoxShowNormDataFor_10_90_Range);
            this.groupBoxNormativeData.Controls.Add(this.comboBoxNormativeData);
            this.groupBoxNormativeData.Controls.Add(this.labelNormativeData);
            resources.ApplyResources(this.groupBoxNormativeData, "groupBoxNormativeData");
            this.groupBoxNormativeData.Name = "groupBoxNormativeData";
            this.groupBoxNormativeData.TabStop = false;
            this.groupBoxNormativeData.Enter += new System.EventHandler(this.groupBoxNormativeData_Enter);
            // 
            // checkBoxShowWBAExamples
            // 
            resources.ApplyResources(this.checkBoxShowWBAExamples, "checkBoxShowWBAExamples");
            this.checkBoxShowWBAExamples.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowWBAExamples.Name = "checkBoxShowWBAExamples";
            this.checkBoxShowWBAExamples.UseVisualStyleBackColor = true;
            this.checkBoxShowWBAExamples.CheckedChanged += new System.EventHandler(this.checkBoxShowWBAExamples_CheckedChanged);
            // 
            // checkBoxcheckBoxShowNormDataFor_5_95_Range
            // 
            resources.ApplyResources(this.checkBoxcheckBoxShowNormDataFor_5_95_Range, "checkBoxcheckBoxShowNormDataFor_5_95_Range");
            this.checkBoxcheckBoxShowNormDataFor_5_95_Range.ForeColor = System.Drawing.Color.White;
            this.checkBoxcheckBoxShowNormDataFor_5_95_Range.Name = "checkBoxcheckBoxShowNormDataFor_5_95_Range";
            this.checkBoxcheckBoxShowNormDataFor_5_95_Range.UseVisualStyleBackColor = true;
            this.checkBoxcheckBoxShowNormDataFor_5_95_Range.CheckedChanged += new System.EventHandler(this.checkBoxcheckBoxShowNormDataFor_5_95_Range_CheckedChanged);
            // 
            // checkBoxShowNormDataFor_10_90_Range
            // 
            resources.ApplyResources(this.checkBoxShowNormDataFor_10_90_Range, "checkBoxShowNormDataFor_10_90_Range");
            this.checkBoxShowNormDataFor_10_90_Range.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowNormDataFor_10_90_Range.Name = "checkBoxShowNormDataFor_10_90_Range";
            this.checkBoxShowNormDataFor_10_90_Range.UseVisualStyleBackColor = true;
            this.checkBoxShowNormDataFor_10_90_Range.CheckedChanged += new System.EventHandler(this.checkBoxShowNormDataFor_10_90_Range_CheckedChanged);
            // 
            // comboBoxNormativeData
            // 
            this.comboBoxNormativeData.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxNormativeData.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxNormativeData, "comboBoxNormativeData");
            this.comboBoxNormativeData.FormattingEnabled = true;
            this.comboBoxNormativeData.Name = "comboBoxNormativeData";
            this.comboBoxNormativeData.SelectionChangeCommitted += new System.EventHandler(this.comboBoxNormativeData_SelectionChangeCommitted);
            // 
            // labelNormativeData
            // 
            resources.ApplyResources(this.labelNormativeData, "labelNormativeData");
            this.labelNormativeData.Name = "labelNormativeData";
            this.labelNormativeData.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeData.Trim = false;
            // 
            // checkBoxRunTestAtPeakPressure
            // 
            resources.ApplyResources(this.checkBoxRunTestAtPeakPressure, "checkBoxRunTestAtPeakPressure");
            this.checkBoxRunTestAtPeakPressure.ForeColor = System.Drawing.Color.White;
            this.checkBoxRunTestAtPeakPressure.Name = "checkBoxRunTestAtPeakPressure";
            this.checkBoxRunTestAtPeakPressure.UseVisualStyleBackColor = true;
            this.checkBoxRunTestAtPeakPressure.CheckedChanged += new System.EventHandler(this.checkBoxRunTestAtPeakPressure_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxAnalysis, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // WideBandAbsorbanceSetupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Maroon;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "WideBandAbsorbanceSetupControl";
            this.groupBoxAnalysis.ResumeLayout(false);
            this.groupBoxAnalysis.PerformLayout();
            this.groupBoxNormativeData.ResumeLayout(false);
            this.groupBoxNormativeData.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// ApplyResources looks up resources by the string passed to it, which matches each field
        /// name. Renaming a field means renaming its resource keys as well.
        /// </summary>
        private ZenveNo.UI.Label nameOfSelectedTestLabel;
        private ZenveNo.UI.TextBox nameOfSelectedTestTextBox;
        private ZenveNo.UI.GroupBox groupBoxAnalysis;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
       
        private ZenveNo.UI.CheckBox checkBoxRunTestAtPeakPressure;
        private ZenveNo.UI.GroupBox groupBoxNormativeData;
        private ZenveNo.UI.CheckBox checkBoxcheckBoxShowNormDataFor_5_95_Range;
        private ZenveNo.UI.CheckBox checkBoxShowNormDataFor_10_90_Range;
        private ZenveNo.UI.ComboBox comboBoxNormativeData;
        private ZenveNo.UI.Label labelNormativeData;
        private ZenveNo.UI.CheckBox checkBoxSaveAbsCurve;
        private ZenveNo.UI.TextBox textBoxDirectory;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Button buttonBrowse;
        private ZenveNo.UI.ComboBox comboBoxDefaultAge;
        private ZenveNo.UI.Label labeldefaultAge;
        private ZenveNo.UI.CheckBox checkBoxShowWBAExamples;
    }
}
