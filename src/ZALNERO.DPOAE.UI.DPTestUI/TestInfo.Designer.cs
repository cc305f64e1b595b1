namespace ZALNERO.DPOAE.UI.DPTestUI {
    partial class TestInfo {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestInfo));
            this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
            this.labelName = new ZenveNo.UI.Label();
            this.labelNameValue = new ZenveNo.UI.Label();
            this.labelFrequencies = new ZenveNo.UI.Label();
            this.labelStartFrequency = new ZenveNo.UI.Label();
            this.labelStopFrequency = new ZenveNo.UI.Label();
            this.labelStopCriteria = new ZenveNo.UI.Label();
            this.labelLevels = new ZenveNo.UI.Label();
            this.labelStopLevel = new ZenveNo.UI.Label();
            this.labelStartLevel = new ZenveNo.UI.Label();
            this.labelFrequenciesValue = new ZenveNo.UI.Label();
            this.labelStartFrequencyValue = new ZenveNo.UI.Label();
            this.labelStopFrequencyValue = new ZenveNo.UI.Label();
            this.labelLevelsValue = new ZenveNo.UI.Label();
            this.labelStartLevelValue = new ZenveNo.UI.Label();
            this.labelStopLevelValue = new ZenveNo.UI.Label();
            this.labelStopCriteriaValue = new ZenveNo.UI.Label();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.CellColor = System.Drawing.Color.LemonChiffon;
            this.tableLayoutPanel2.Controls.Add(this.labelName, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelNameValue, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelFrequencies, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelStartFrequency, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.labelStopFrequency, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.labelStopCriteria, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.labelLevels, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.labelStopLevel, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.labelStartLevel, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.labelFrequenciesValue, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelStartFrequencyValue, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.labelStopFrequencyValue, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.labelLevelsValue, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.labelStartLevelValue, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.labelStopLevelValue, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.labelStopCriteriaValue, 1, 7);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.ForeColor = System.Drawing.Color.Black;
            this.labelName.Name = "labelName";
            this.labelName.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelName.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelNameValue
            // 
            resources.ApplyResources(this.labelNameValue, "labelNameValue");
            this.labelNameValue.ForeColor = System.Drawing.Color.Black;
            this.labelNameValue.Name = "labelNameValue";
            this.labelNameValue.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelNameValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelFrequencies
            // 
            resources.ApplyResources(this.labelFrequencies, "labelFrequencies");
            this.labelFrequencies.ForeColor = System.Drawing.Color.Black;
            this.labelFrequencies.Name = "labelFrequencies";
            this.labelFrequencies.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelFrequencies.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStartFrequency
            // 
            resources.ApplyResources(this.labelStartFrequency, "labelStartFrequency");
            this.labelStartFrequency.ForeColor = System.Drawing.Color.Black;
            this.labelStartFrequency.Name = "labelStartFrequency";
            this.labelStartFrequency.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelStartFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStopFrequency
            // 
            resources.ApplyResources(this.labelStopFrequency, "labelStopFrequency");
            this.labelStopFrequency.ForeColor = System.Drawing.Color.Black;
            this.labelStopFrequency.Name = "labelStopFrequency";
            this.labelStopFrequency.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelStopFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStopCriteria
            // 
            resources.ApplyResources(this.labelStopCriteria, "labelStopCriteria");
            this.labelStopCriteria.ForeColor = System.Drawing.Color.Black;
            this.labelStopCriteria.Name = "labelStopCriteria";
            this.labelStopCriteria.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelStopCriteria.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelLevels
            // 
            resources.ApplyResources(this.labelLevels, "labelLevels");
            this.labelLevels.ForeColor = System.Drawing.Color.Black;
            this.labelLevels.Name = "labelLevels";
            this.labelLevels.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelLevels.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStopLevel
            // 
            resources.ApplyResources(this.labelStopLevel, "labelStopLevel");
            this.labelStopLevel.ForeColor = System.Drawing.Color.Black;
            this.labelStopLevel.Name = "labelStopLevel";
            this.labelStopLevel.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelStopLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStartLevel
            // 
            resources.ApplyResources(this.labelStartLevel, "labelStartLevel");
            this.labelStartLevel.ForeColor = System.Drawing.Color.Black;
            this.labelStartLevel.Name = "labelStartLevel";
            this.labelStartLevel.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelStartLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelFrequenciesValue
            // 
            resources.ApplyResources(this.labelFrequenciesValue, "labelFrequenciesValue");
            this.labelFrequenciesValue.ForeColor = System.Drawing.Color.Black;
            this.labelFrequenciesValue.Name = "labelFrequenciesValue";
            this.labelFrequenciesValue.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelFrequenciesValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStartFrequencyValue
            // 
            resources.ApplyResources(this.labelStartFrequencyValue, "labelStartFrequencyValue");
            this.labelStartFrequencyValue.ForeColor = System.Drawing.Color.Black;
            this.labelStartFrequencyValue.Name = "labelStartFrequencyValue";
            this.labelStartFrequencyValue.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelStartFrequencyValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStopFrequencyValue
            // 
            resources.ApplyResources(this.labelStopFrequencyValue, "labelStopFrequencyValue");
            this.labelStopFrequencyValue.ForeColor = System.Drawing.Color.Black;
            this.labelStopFrequencyValue.Name = "labelStopFrequencyValue";
            this.labelStopFrequencyValue.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelStopFrequencyValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelLevelsValue
            // 
            resources.ApplyResources(this.labelLevelsValue, "labelLevelsValue");
            this.labelLevelsValue.ForeColor = System.Drawing.Color.Black;
            this.labelLevelsValue.Name = "labelLevelsValue";
            this.labelLevelsValue.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelLevelsValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStartLevelValue
            // 
            resources.ApplyResources(this.labelStartLevelValue, "labelStartLevelValue");
            this.labelStartLevelValue.ForeColor = System.Drawing.Color.Black;
            this.labelStartLevelValue.Name = "labelStartLevelValue";
            this.labelStartLevelValue.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelStartLevelValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStopLevelValue
            // 
            resources.ApplyResources(this.labelStopLevelValue, "labelStopLevelValue");
            this.labelStopLevelValue.ForeColor = System.Drawing.Color.Black;
            this.labelStopLevelValue.Name = "labelStopLevelValue";
            this.labelStopLevelValue.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelStopLevelValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStopCriteriaValue
            // 
            resources.ApplyResources(this.labelStopCriteriaValue, "labelStopCriteriaValue");
            this.labelStopCriteriaValue.ForeColor = System.Drawing.Color.Black;
            this.labelStopCriteriaValue.Name = "labelStopCriteriaValue";
            this.labelStopCriteriaValue.PaintType = ZenveNo.UI.Label.PaintTypes.Flat;
            this.labelStopCriteriaValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TestInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel2;
        private ZenveNo.UI.Label labelName;
        private ZenveNo.UI.Label labelNameValue;
        private ZenveNo.UI.Label labelFrequencies;
        private ZenveNo.UI.Label labelStartFrequency;
        private ZenveNo.UI.Label labelStopFrequency;
        private ZenveNo.UI.Label labelStopCriteria;
        private ZenveNo.UI.Label labelLevels;
        private ZenveNo.UI.Label labelStopLevel;
        private ZenveNo.UI.Label labelStartLevel;
        private ZenveNo.UI.Label labelFrequenciesValue;
        private ZenveNo.UI.Label labelStartFrequencyValue;
        private ZenveNo.UI.Label labelStopFrequencyValue;
        private ZenveNo.UI.Label labelLevelsValue;
        private ZenveNo.UI.Label labelStartLevelValue;
        private ZenveNo.UI.Label labelStopLevelValue;
        private ZenveNo.UI.Label labelStopCriteriaValue;
    }
}
