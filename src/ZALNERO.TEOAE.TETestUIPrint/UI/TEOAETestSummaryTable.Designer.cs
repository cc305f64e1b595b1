namespace ZALNERO.TEOAE.TETestUIPrint.UI
{
    partial class TEOAETestSummaryTable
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TEOAETestSummaryTable));
            this.layoutPanel = new ZenveNo.UI.TableLayoutPanel();
            this.labelStimulusType = new ZenveNo.UI.Label();
            this.label1 = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            this.labelStimulusLevel = new ZenveNo.UI.Label();
            this.labelTestTime = new ZenveNo.UI.Label();
            this.label12 = new ZenveNo.UI.Label();
            this.labelTestSummary = new ZenveNo.UI.Label();
            this.label15 = new ZenveNo.UI.Label();
            this.labelPasses = new ZenveNo.UI.Label();
            this.lblCriteriaPasses = new ZenveNo.UI.Label();
            this.label11 = new ZenveNo.UI.Label();
            this.labelMEP = new ZenveNo.UI.Label();
            this.label111 = new ZenveNo.UI.Label();
            this.labelStimulusStability = new ZenveNo.UI.Label();
            this.label8 = new ZenveNo.UI.Label();
            this.label7 = new ZenveNo.UI.Label();
            this.label6 = new ZenveNo.UI.Label();
            this.label5 = new ZenveNo.UI.Label();
            this.label4 = new ZenveNo.UI.Label();
            this.label3 = new ZenveNo.UI.Label();
            this.labelABDiff = new ZenveNo.UI.Label();
            this.labelABMean = new ZenveNo.UI.Label();
            this.labelTotalOAEResponse = new ZenveNo.UI.Label();
            this.lblCriteriaTotalOAE = new ZenveNo.UI.Label();
            this.labelWaveFormResponseRep = new ZenveNo.UI.Label();
            this.lblCriteriaResponseReproducibility = new ZenveNo.UI.Label();
            this.labelRejectionSweep = new ZenveNo.UI.Label();
            this.labelAcceptedSweeps = new ZenveNo.UI.Label();
            this.lblCriteriaAccptedSweeps = new ZenveNo.UI.Label();
            this.layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutPanel
            // 
            this.layoutPanel.AllowDrop = true;
            resources.ApplyResources(this.layoutPanel, "layoutPanel");
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.Controls.Add(this.labelStimulusType, 1, 2);
            this.layoutPanel.Controls.Add(this.label1, 0, 1);
            this.layoutPanel.Controls.Add(this.label2, 0, 2);
            this.layoutPanel.Controls.Add(this.labelStimulusLevel, 1, 1);
            this.layoutPanel.Controls.Add(this.labelTestTime, 1, 10);
            this.layoutPanel.Controls.Add(this.label12, 0, 10);
            this.layoutPanel.Controls.Add(this.labelTestSummary, 0, 0);
            this.layoutPanel.Controls.Add(this.label15, 0, 12);
            this.layoutPanel.Controls.Add(this.labelPasses, 1, 12);
            this.layoutPanel.Controls.Add(this.lblCriteriaPasses, 2, 12);
            this.layoutPanel.Controls.Add(this.label11, 0, 11);
            this.layoutPanel.Controls.Add(this.labelMEP, 1, 11);
            this.layoutPanel.Controls.Add(this.label111, 0, 3);
            this.layoutPanel.Controls.Add(this.labelStimulusStability, 1, 3);
            this.layoutPanel.Controls.Add(this.label8, 0, 9);
            this.layoutPanel.Controls.Add(this.label7, 0, 8);
            this.layoutPanel.Controls.Add(this.label6, 0, 7);
            this.layoutPanel.Controls.Add(this.label5, 0, 6);
            this.layoutPanel.Controls.Add(this.label4, 0, 5);
            this.layoutPanel.Controls.Add(this.label3, 0, 4);
            this.layoutPanel.Controls.Add(this.labelABDiff, 1, 9);
            this.layoutPanel.Controls.Add(this.labelABMean, 1, 8);
            this.layoutPanel.Controls.Add(this.labelTotalOAEResponse, 1, 7);
            this.layoutPanel.Controls.Add(this.lblCriteriaTotalOAE, 2, 7);
            this.layoutPanel.Controls.Add(this.labelWaveFormResponseRep, 1, 6);
            this.layoutPanel.Controls.Add(this.lblCriteriaResponseReproducibility, 2, 6);
            this.layoutPanel.Controls.Add(this.labelRejectionSweep, 1, 5);
            this.layoutPanel.Controls.Add(this.labelAcceptedSweeps, 1, 4);
            this.layoutPanel.Controls.Add(this.lblCriteriaAccptedSweeps, 2, 4);
            this.layoutPanel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.layoutPanel.Name = "layoutPanel";
            this.layoutPanel.RoundedCorners = false;
            // 
            // labelStimulusType
            // 
            resources.ApplyResources(this.labelStimulusType, "labelStimulusType");
            this.layoutPanel.SetColumnSpan(this.labelStimulusType, 2);
            this.labelStimulusType.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelStimulusType.Name = "labelStimulusType";
            this.labelStimulusType.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelStimulusType.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelStimulusType.Trim = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.label1.PaintType = ZenveNo.UI.Label.PaintTypes.Caption;
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Trim = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.label2.PaintType = ZenveNo.UI.Label.PaintTypes.Caption;
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Trim = false;
            // 
            // labelStimulusLevel
            // 
            resources.ApplyResources(this.labelStimulusLevel, "labelStimulusLevel");
            this.labelStimulusLevel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelStimulusLevel.Name = "labelStimulusLevel";
            this.labelStimulusLevel.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelStimulusLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelStimulusLevel.Trim = false;
            // 
            // labelTestTime
            // 
            resources.ApplyResources(this.labelTestTime, "labelTestTime");
            this.labelTestTime.ForeColor = System.Drawing.Color.Black;
            this.labelTestTime.Name = "labelTestTime";
            this.labelTestTime.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelTestTime.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTestTime.Trim = false;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Name = "label12";
            this.label12.PaintType = ZenveNo.UI.Label.PaintTypes.Caption;
            this.label12.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label12.Trim = false;
            // 
            // labelTestSummary
            // 
            resources.ApplyResources(this.labelTestSummary, "labelTestSummary");
            this.layoutPanel.SetColumnSpan(this.labelTestSummary, 3);
            this.labelTestSummary.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelTestSummary.Name = "labelTestSummary";
            this.labelTestSummary.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelTestSummary.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelTestSummary.Trim = false;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Name = "label15";
            this.label15.PaintType = ZenveNo.UI.Label.PaintTypes.Caption;
            this.label15.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label15.Trim = false;
            // 
            // labelPasses
            // 
            resources.ApplyResources(this.labelPasses, "labelPasses");
            this.labelPasses.ForeColor = System.Drawing.Color.Black;
            this.labelPasses.Name = "labelPasses";
            this.labelPasses.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelPasses.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPasses.Trim = false;
            // 
            // lblCriteriaPasses
            // 
            resources.ApplyResources(this.lblCriteriaPasses, "lblCriteriaPasses");
            this.lblCriteriaPasses.Image = global::ZALNERO.TEOAE.TETestUIPrint.Properties.Resources.Check_White_10x10;
            this.lblCriteriaPasses.Name = "lblCriteriaPasses";
            this.lblCriteriaPasses.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCriteriaPasses.Trim = false;
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            this.label11.PaintType = ZenveNo.UI.Label.PaintTypes.Caption;
            this.label11.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label11.Trim = false;
            // 
            // labelMEP
            // 
            resources.ApplyResources(this.labelMEP, "labelMEP");
            this.labelMEP.ForeColor = System.Drawing.Color.Black;
            this.labelMEP.Name = "labelMEP";
            this.labelMEP.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelMEP.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMEP.Trim = false;
            // 
            // label111
            // 
            resources.ApplyResources(this.label111, "label111");
            this.label111.ForeColor = System.Drawing.Color.Black;
            this.label111.Name = "label111";
            this.label111.PaintType = ZenveNo.UI.Label.PaintTypes.Caption;
            this.label111.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label111.Trim = false;
            // 
            // labelStimulusStability
            // 
            resources.ApplyResources(this.labelStimulusStability, "labelStimulusStability");
            this.labelStimulusStability.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelStimulusStability.Name = "labelStimulusStability";
            this.labelStimulusStability.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelStimulusStability.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelStimulusStability.Trim = false;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            this.label8.PaintType = ZenveNo.UI.Label.PaintTypes.Caption;
            this.label8.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label8.Trim = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.label7.PaintType = ZenveNo.UI.Label.PaintTypes.Caption;
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label7.Trim = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.label6.PaintType = ZenveNo.UI.Label.PaintTypes.Caption;
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label6.Trim = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.label5.PaintType = ZenveNo.UI.Label.PaintTypes.Caption;
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label5.Trim = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.label4.PaintType = ZenveNo.UI.Label.PaintTypes.Caption;
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.Trim = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.label3.PaintType = ZenveNo.UI.Label.PaintTypes.Caption;
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.Trim = false;
            // 
            // labelABDiff
            // 
            resources.ApplyResources(this.labelABDiff, "labelABDiff");
            this.labelABDiff.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelABDiff.Name = "labelABDiff";
            this.labelABDiff.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelABDiff.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelABDiff.Trim = false;
            // 
            // labelABMean
            // 
            resources.ApplyResources(this.labelABMean, "labelABMean");
            this.labelABMean.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelABMean.Name = "labelABMean";
            this.labelABMean.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelABMean.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelABMean.Trim = false;
            // 
            // labelTotalOAEResponse
            // 
            resources.ApplyResources(this.labelTotalOAEResponse, "labelTotalOAEResponse");
            this.labelTotalOAEResponse.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelTotalOAEResponse.Name = "labelTotalOAEResponse";
            this.labelTotalOAEResponse.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelTotalOAEResponse.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTotalOAEResponse.Trim = false;
            // 
            // lblCriteriaTotalOAE
            // 
            resources.ApplyResources(this.lblCriteriaTotalOAE, "lblCriteriaTotalOAE");
            this.lblCriteriaTotalOAE.Image = global::ZALNERO.TEOAE.TETestUIPrint.Properties.Resources.Check_White_10x10;
            this.lblCriteriaTotalOAE.Name = "lblCriteriaTotalOAE";
            this.lblCriteriaTotalOAE.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCriteriaTotalOAE.Trim = false;
            // 
            // labelWaveFormResponseRep
            // 
            resources.ApplyResources(this.labelWaveFormResponseRep, "labelWaveFormResponseRep");
            this.labelWaveFormResponseRep.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelWaveFormResponseRep.Name = "labelWaveFormResponseRep";
            this.labelWaveFormResponseRep.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelWaveFormResponseRep.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelWaveFormResponseRep.Trim = false;
            // 
            // lblCriteriaResponseReproducibility
            // 
            resources.ApplyResources(this.lblCriteriaResponseReproducibility, "lblCriteriaResponseReproducibility");
            this.lblCriteriaResponseReproducibility.Image = global::ZALNERO.TEOAE.TETestUIPrint.Properties.Resources.Check_White_10x10;
            this.lblCriteriaResponseReproducibility.Name = "lblCriteriaResponseReproducibility";
            this.lblCriteriaResponseReproducibility.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCriteriaResponseReproducibility.Trim = false;
            // 
            // labelRejectionSweep
            // 
            resources.ApplyResources(this.labelRejectionSweep, "labelRejectionSweep");
            this.labelRejectionSweep.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelRejectionSweep.Name = "labelRejectionSweep";
            this.labelRejectionSweep.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelRejectionSweep.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelRejectionSweep.Trim = false;
            // 
            // labelAcceptedSweeps
            // 
            resources.ApplyResources(this.labelAcceptedSweeps, "labelAcceptedSweeps");
            this.labelAcceptedSweeps.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelAcceptedSweeps.Name = "labelAcceptedSweeps";
            this.labelAcceptedSweeps.PaintType = ZenveNo.UI.Label.PaintTypes.Value;
            this.labelAcceptedSweeps.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelAcceptedSweeps.Trim = false;
            // 
            // lblCriteriaAccptedSweeps
            // 
            resources.ApplyResources(this.lblCriteriaAccptedSweeps, "lblCriteriaAccptedSweeps");
            this.lblCriteriaAccptedSweeps.Image = global::ZALNERO.TEOAE.TETestUIPrint.Properties.Resources.Check_White_10x10;
            this.lblCriteriaAccptedSweeps.Name = "lblCriteriaAccptedSweeps";
            this.lblCriteriaAccptedSweeps.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCriteriaAccptedSweeps.Trim = false;
            // 
            // TEOAETestSummaryTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutPanel);
            this.Name = "TEOAETestSummaryTable";
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ZenveNo.UI.TableLayoutPanel layoutPanel;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Label label4;
        private ZenveNo.UI.Label label5;
        private ZenveNo.UI.Label label6;
        private ZenveNo.UI.Label label7;
        private ZenveNo.UI.Label label8;
        private ZenveNo.UI.Label labelABDiff;
        private ZenveNo.UI.Label labelABMean;
        private ZenveNo.UI.Label labelTotalOAEResponse;
        private ZenveNo.UI.Label labelWaveFormResponseRep;
        private ZenveNo.UI.Label labelRejectionSweep;
        private ZenveNo.UI.Label labelStimulusType;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Label labelStimulusLevel;
        private ZenveNo.UI.Label labelAcceptedSweeps;
        private ZenveNo.UI.Label labelTestSummary;
        private ZenveNo.UI.Label label111;
        private ZenveNo.UI.Label labelStimulusStability;
        private ZenveNo.UI.Label label12;
        private ZenveNo.UI.Label labelTestTime;
        private ZenveNo.UI.Label lblCriteriaAccptedSweeps;
        private ZenveNo.UI.Label lblCriteriaResponseReproducibility;
        private ZenveNo.UI.Label lblCriteriaTotalOAE;
        private ZenveNo.UI.Label label15;
        private ZenveNo.UI.Label labelPasses;
        private ZenveNo.UI.Label lblCriteriaPasses;
        private ZenveNo.UI.Label label11;
        private ZenveNo.UI.Label labelMEP;
    }
}
