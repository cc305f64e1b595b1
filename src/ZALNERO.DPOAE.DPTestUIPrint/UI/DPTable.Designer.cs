namespace ZALNERO.DPOAE.DPTestUIPrint.UI
{
    partial class DPTable
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPTable));
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.panel1 = new ZenveNo.UI.Panel();
            this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
            this.labelMEP = new ZenveNo.UI.Label();
            this.labelTestTime = new ZenveNo.UI.Label();
            this.label3 = new ZenveNo.UI.Label();
            this.label1 = new ZenveNo.UI.Label();
            this.labelRatio = new ZenveNo.UI.Label();
            this.labelReliab = new ZenveNo.UI.Label();
            this.label4 = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            this.labelTitle = new ZenveNo.UI.Label();
            this.labelF2L1 = new ZenveNo.UI.Label();
            this.labelLevel = new ZenveNo.UI.Label();
            this.labelNoise = new ZenveNo.UI.Label();
            this.labelSNR = new ZenveNo.UI.Label();
            this.labelReliability = new ZenveNo.UI.Label();
            this.labelTime = new ZenveNo.UI.Label();
            this.labelResult = new ZenveNo.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellSpacing = 2F;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelF2L1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelLevel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelNoise, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelSNR, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelReliability, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelTime, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelResult, 6, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 7);
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            this.panel1.Controls.Add(this.labelTitle);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.tableLayoutPanel1.SetRowSpan(this.panel1, 2);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.labelMEP, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelTestTime, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelRatio, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelReliab, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // labelMEP
            // 
            resources.ApplyResources(this.labelMEP, "labelMEP");
            this.labelMEP.BackColor = System.Drawing.Color.White;
            this.labelMEP.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelMEP.BorderWidth = 1F;
            this.labelMEP.ForeColor = System.Drawing.Color.Black;
            this.labelMEP.Name = "labelMEP";
            this.labelMEP.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelMEP.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMEP.Tag = "Offset";
            // 
            // labelTestTime
            // 
            resources.ApplyResources(this.labelTestTime, "labelTestTime");
            this.labelTestTime.BackColor = System.Drawing.Color.White;
            this.labelTestTime.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelTestTime.BorderWidth = 1F;
            this.labelTestTime.ForeColor = System.Drawing.Color.Black;
            this.labelTestTime.Name = "labelTestTime";
            this.labelTestTime.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelTestTime.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTestTime.Tag = "Offset";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label3.BorderWidth = 1F;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.label3.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.Tag = "Offset";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1.BorderWidth = 1F;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.label1.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Tag = "Offset";
            // 
            // labelRatio
            // 
            resources.ApplyResources(this.labelRatio, "labelRatio");
            this.labelRatio.BackColor = System.Drawing.Color.White;
            this.labelRatio.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelRatio.BorderWidth = 1F;
            this.labelRatio.ForeColor = System.Drawing.Color.Black;
            this.labelRatio.Name = "labelRatio";
            this.labelRatio.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelRatio.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRatio.Tag = "Offset";
            // 
            // labelReliab
            // 
            resources.ApplyResources(this.labelReliab, "labelReliab");
            this.labelReliab.BackColor = System.Drawing.Color.White;
            this.labelReliab.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelReliab.BorderWidth = 1F;
            this.labelReliab.ForeColor = System.Drawing.Color.Black;
            this.labelReliab.Name = "labelReliab";
            this.labelReliab.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelReliab.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelReliab.Tag = "Offset";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label4.BorderWidth = 1F;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.label4.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.Tag = "Offset";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label2.BorderWidth = 1F;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.label2.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Tag = "Offset";
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.BackColor = System.Drawing.Color.White;
            this.labelTitle.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelTitle.BorderWidth = 1F;
            this.labelTitle.ForeColor = System.Drawing.Color.Black;
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelTitle.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelF2L1
            // 
            this.labelF2L1.BackColor = System.Drawing.Color.White;
            this.labelF2L1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelF2L1.BorderWidth = 1F;
            resources.ApplyResources(this.labelF2L1, "labelF2L1");
            this.labelF2L1.ForeColor = System.Drawing.Color.Black;
            this.labelF2L1.Name = "labelF2L1";
            this.labelF2L1.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelF2L1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelLevel
            // 
            this.labelLevel.BackColor = System.Drawing.Color.White;
            this.labelLevel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelLevel.BorderWidth = 1F;
            resources.ApplyResources(this.labelLevel, "labelLevel");
            this.labelLevel.ForeColor = System.Drawing.Color.Black;
            this.labelLevel.Name = "labelLevel";
            this.labelLevel.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelNoise
            // 
            this.labelNoise.BackColor = System.Drawing.Color.White;
            this.labelNoise.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelNoise.BorderWidth = 1F;
            resources.ApplyResources(this.labelNoise, "labelNoise");
            this.labelNoise.ForeColor = System.Drawing.Color.Black;
            this.labelNoise.Name = "labelNoise";
            this.labelNoise.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelNoise.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSNR
            // 
            this.labelSNR.BackColor = System.Drawing.Color.White;
            this.labelSNR.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelSNR.BorderWidth = 1F;
            resources.ApplyResources(this.labelSNR, "labelSNR");
            this.labelSNR.ForeColor = System.Drawing.Color.Black;
            this.labelSNR.Name = "labelSNR";
            this.labelSNR.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelSNR.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelReliability
            // 
            this.labelReliability.BackColor = System.Drawing.Color.White;
            this.labelReliability.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelReliability.BorderWidth = 1F;
            resources.ApplyResources(this.labelReliability, "labelReliability");
            this.labelReliability.ForeColor = System.Drawing.Color.Black;
            this.labelReliability.Name = "labelReliability";
            this.labelReliability.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelReliability.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelTime
            // 
            this.labelTime.BackColor = System.Drawing.Color.White;
            this.labelTime.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelTime.BorderWidth = 1F;
            resources.ApplyResources(this.labelTime, "labelTime");
            this.labelTime.ForeColor = System.Drawing.Color.Black;
            this.labelTime.Name = "labelTime";
            this.labelTime.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelTime.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelResult
            // 
            this.labelResult.BackColor = System.Drawing.Color.White;
            this.labelResult.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelResult.BorderWidth = 1F;
            resources.ApplyResources(this.labelResult, "labelResult");
            this.labelResult.ForeColor = System.Drawing.Color.Black;
            this.labelResult.Name = "labelResult";
            this.labelResult.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelResult.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DPTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DPTable";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Label labelTitle;
        private ZenveNo.UI.Label labelF2L1;
        private ZenveNo.UI.Label labelNoise;
        private ZenveNo.UI.Label labelSNR;
        private ZenveNo.UI.Label labelReliability;
        private ZenveNo.UI.Label labelTime;
        private ZenveNo.UI.Label labelResult;
        private ZenveNo.UI.Label labelLevel;
        private ZenveNo.UI.Label labelRatio;
        private ZenveNo.UI.Label labelReliab;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel2;
        private ZenveNo.UI.Label labelMEP;
        private ZenveNo.UI.Label labelTestTime;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Label label4;
    }
}
