namespace ZALNERO.DPOAE.UI.DPTestUI
{
    partial class TestSummaryTable
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestSummaryTable));
            this.panel1 = new ZenveNo.UI.Panel();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.panel2 = new ZenveNo.UI.Panel();
            this.label2 = new ZenveNo.UI.Label();
            this.panel3 = new ZenveNo.UI.Panel();
            this.labelGRAMStimLevel = new ZenveNo.UI.Label();
            this.panel22 = new ZenveNo.UI.Panel();
            this.labelTitle = new ZenveNo.UI.Label();
            this.panel30 = new ZenveNo.UI.Panel();
            this.pictureBoxPasses = new System.Windows.Forms.PictureBox();
            this.labelPassCriteria = new ZenveNo.UI.Label();
            this.panel24 = new ZenveNo.UI.Panel();
            this.labelPasses = new ZenveNo.UI.Label();
            this.panel23 = new ZenveNo.UI.Panel();
            this.label1 = new ZenveNo.UI.Label();
            this.panel8 = new ZenveNo.UI.Panel();
            this.label10 = new ZenveNo.UI.Label();
            this.panel25 = new ZenveNo.UI.Panel();
            this.labelReliabilityCriteria = new ZenveNo.UI.Label();
            this.panel5 = new ZenveNo.UI.Panel();
            this.labelRatio = new ZenveNo.UI.Label();
            this.panel4 = new ZenveNo.UI.Panel();
            this.label3 = new ZenveNo.UI.Label();
            this.panel6 = new ZenveNo.UI.Panel();
            this.label4 = new ZenveNo.UI.Label();
            this.panel7 = new ZenveNo.UI.Panel();
            this.labelIOFrequency = new ZenveNo.UI.Label();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel22.SuspendLayout();
            this.panel30.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPasses)).BeginInit();
            this.panel24.SuspendLayout();
            this.panel23.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel25.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.DropShadow = true;
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight | ZenveNo.UI.Corners.BottomLeft | ZenveNo.UI.Corners.BottomRight;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellSpacing = 0F;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel22, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel30, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.panel24, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.panel23, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.panel8, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.panel25, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel6, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel7, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel2.Controls.Add(this.label2);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.RoundCorners = ZenveNo.UI.Corners.TopLeft;
            // 
            // label2
            // 
            this.label2.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label2.BorderWidth = 1F;
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.label2.PaintType = ZenveNo.UI.Label.PaintTypes.Header;
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.tableLayoutPanel1.SetColumnSpan(this.panel3, 2);
            this.panel3.Controls.Add(this.labelGRAMStimLevel);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            this.panel3.RoundCorners = ZenveNo.UI.Corners.TopRight;
            // 
            // labelGRAMStimLevel
            // 
            this.labelGRAMStimLevel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelGRAMStimLevel.BorderWidth = 1F;
            resources.ApplyResources(this.labelGRAMStimLevel, "labelGRAMStimLevel");
            this.labelGRAMStimLevel.ForeColor = System.Drawing.Color.Blue;
            this.labelGRAMStimLevel.Name = "labelGRAMStimLevel";
            this.labelGRAMStimLevel.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelGRAMStimLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel22
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel22, 3);
            this.panel22.Controls.Add(this.labelTitle);
            resources.ApplyResources(this.panel22, "panel22");
            this.panel22.Name = "panel22";
            // 
            // labelTitle
            // 
            this.labelTitle.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelTitle.BorderWidth = 1F;
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.ForeColor = System.Drawing.Color.Black;
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.PaintType = ZenveNo.UI.Label.PaintTypes.Header;
            this.labelTitle.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel30
            // 
            this.panel30.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel30.Controls.Add(this.pictureBoxPasses);
            this.panel30.Controls.Add(this.labelPassCriteria);
            resources.ApplyResources(this.panel30, "panel30");
            this.panel30.Name = "panel30";
            this.panel30.RoundCorners = ZenveNo.UI.Corners.BottomRight;
            // 
            // pictureBoxPasses
            // 
            this.pictureBoxPasses.Image = global::ZALNERO.DPOAE.UI.DPTestUI.Properties.Resources.Check_White_10x10;
            resources.ApplyResources(this.pictureBoxPasses, "pictureBoxPasses");
            this.pictureBoxPasses.Name = "pictureBoxPasses";
            this.pictureBoxPasses.TabStop = false;
            // 
            // labelPassCriteria
            // 
            resources.ApplyResources(this.labelPassCriteria, "labelPassCriteria");
            this.labelPassCriteria.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelPassCriteria.BorderWidth = 1F;
            this.labelPassCriteria.ForeColor = System.Drawing.Color.Black;
            this.labelPassCriteria.Name = "labelPassCriteria";
            this.labelPassCriteria.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelPassCriteria.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel24
            // 
            this.panel24.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel24.Controls.Add(this.labelPasses);
            resources.ApplyResources(this.panel24, "panel24");
            this.panel24.Name = "panel24";
            // 
            // labelPasses
            // 
            resources.ApplyResources(this.labelPasses, "labelPasses");
            this.labelPasses.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelPasses.BorderWidth = 1F;
            this.labelPasses.ForeColor = System.Drawing.Color.Blue;
            this.labelPasses.Name = "labelPasses";
            this.labelPasses.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelPasses.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel23
            // 
            this.panel23.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel23.Controls.Add(this.label1);
            resources.ApplyResources(this.panel23, "panel23");
            this.panel23.Name = "panel23";
            this.panel23.RoundCorners = ZenveNo.UI.Corners.BottomLeft;
            // 
            // label1
            // 
            this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1.BorderWidth = 1F;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.label1.PaintType = ZenveNo.UI.Label.PaintTypes.Header;
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel8.Controls.Add(this.label10);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // label10
            // 
            this.label10.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label10.BorderWidth = 1F;
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.label10.PaintType = ZenveNo.UI.Label.PaintTypes.Header;
            this.label10.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel25
            // 
            this.panel25.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.tableLayoutPanel1.SetColumnSpan(this.panel25, 2);
            this.panel25.Controls.Add(this.labelReliabilityCriteria);
            resources.ApplyResources(this.panel25, "panel25");
            this.panel25.Name = "panel25";
            // 
            // labelReliabilityCriteria
            // 
            resources.ApplyResources(this.labelReliabilityCriteria, "labelReliabilityCriteria");
            this.labelReliabilityCriteria.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelReliabilityCriteria.BorderWidth = 1F;
            this.labelReliabilityCriteria.ForeColor = System.Drawing.Color.Black;
            this.labelReliabilityCriteria.Name = "labelReliabilityCriteria";
            this.labelReliabilityCriteria.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelReliabilityCriteria.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.tableLayoutPanel1.SetColumnSpan(this.panel5, 2);
            this.panel5.Controls.Add(this.labelRatio);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // labelRatio
            // 
            resources.ApplyResources(this.labelRatio, "labelRatio");
            this.labelRatio.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelRatio.BorderWidth = 1F;
            this.labelRatio.ForeColor = System.Drawing.Color.Blue;
            this.labelRatio.Name = "labelRatio";
            this.labelRatio.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelRatio.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel4.Controls.Add(this.label3);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // label3
            // 
            this.label3.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label3.BorderWidth = 1F;
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.label3.PaintType = ZenveNo.UI.Label.PaintTypes.Header;
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel6.Controls.Add(this.label4);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // label4
            // 
            this.label4.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label4.BorderWidth = 1F;
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.label4.PaintType = ZenveNo.UI.Label.PaintTypes.Header;
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.tableLayoutPanel1.SetColumnSpan(this.panel7, 2);
            this.panel7.Controls.Add(this.labelIOFrequency);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // labelIOFrequency
            // 
            resources.ApplyResources(this.labelIOFrequency, "labelIOFrequency");
            this.labelIOFrequency.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelIOFrequency.BorderWidth = 1F;
            this.labelIOFrequency.ForeColor = System.Drawing.Color.Blue;
            this.labelIOFrequency.Name = "labelIOFrequency";
            this.labelIOFrequency.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelIOFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TestSummaryTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "TestSummaryTable";
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel22.ResumeLayout(false);
            this.panel30.ResumeLayout(false);
            this.panel30.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPasses)).EndInit();
            this.panel24.ResumeLayout(false);
            this.panel24.PerformLayout();
            this.panel23.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel25.ResumeLayout(false);
            this.panel25.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.ResumeLayout(false);
        }

        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Panel panel5;
        private ZenveNo.UI.Label labelRatio;
        private ZenveNo.UI.Panel panel2;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Panel panel3;
        private ZenveNo.UI.Label labelGRAMStimLevel;
        private ZenveNo.UI.Panel panel4;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Panel panel22;
        private ZenveNo.UI.Label labelTitle;
        private ZenveNo.UI.Panel panel23;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Panel panel24;
        private ZenveNo.UI.Label labelPasses;
        private ZenveNo.UI.Panel panel30;
        private System.Windows.Forms.PictureBox pictureBoxPasses;
        private ZenveNo.UI.Label labelPassCriteria;
        private ZenveNo.UI.Panel panel25;
        private ZenveNo.UI.Label labelReliabilityCriteria;
        private ZenveNo.UI.Panel panel8;
        private ZenveNo.UI.Label label10;
        private ZenveNo.UI.Panel panel6;
        private ZenveNo.UI.Label label4;
        private ZenveNo.UI.Panel panel7;
        private ZenveNo.UI.Label labelIOFrequency;
    }
}
