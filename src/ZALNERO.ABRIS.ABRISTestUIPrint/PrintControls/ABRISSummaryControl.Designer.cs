namespace ZALNERO.ABRIS.ABRISTestUIPrint.PrintControls
{
    partial class ABRISSummaryControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ABRISSummaryControl));
            this.layoutPanel = new ZenveNo.UI.TableLayoutPanel();
            this.labelElecA1 = new ZenveNo.UI.Label();
            this.lLabelStimulusType = new ZenveNo.UI.Label();
            this.labelElecB1 = new ZenveNo.UI.Label();
            this.labelElecA2 = new ZenveNo.UI.Label();
            this.labelEarValue = new ZenveNo.UI.Label();
            this.labelElecB2 = new ZenveNo.UI.Label();
            this.labelElecA3 = new ZenveNo.UI.Label();
            this.lLabelStimulus = new ZenveNo.UI.Label();
            this.labelElecB3 = new ZenveNo.UI.Label();
            this.labelStimuliValue = new ZenveNo.UI.Label();
            this.lLabelResidual = new ZenveNo.UI.Label();
            this.labelResidualValue = new ZenveNo.UI.Label();
            this.label4 = new ZenveNo.UI.Label();
            this.lLabelTransducer = new ZenveNo.UI.Label();
            this.label5 = new ZenveNo.UI.Label();
            this.labelTransducerValue = new ZenveNo.UI.Label();
            this.label6 = new ZenveNo.UI.Label();
            this.lLabelTime = new ZenveNo.UI.Label();
            this.labelTimeValue = new ZenveNo.UI.Label();
            this.labelElectrodesBefore = new ZenveNo.UI.Label();
            this.label1 = new ZenveNo.UI.Label();
            this.label3 = new ZenveNo.UI.Label();
            this.panelTop = new ZenveNo.UI.Panel();
            this.labelTop = new ZenveNo.UI.Label();
            this.layoutPanel.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutPanel
            // 
            this.layoutPanel.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this.layoutPanel, "layoutPanel");
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutPanel.Controls.Add(this.labelElecA1, 2, 8);
            this.layoutPanel.Controls.Add(this.lLabelStimulusType, 1, 1);
            this.layoutPanel.Controls.Add(this.labelElecB1, 2, 7);
            this.layoutPanel.Controls.Add(this.labelElecA2, 3, 8);
            this.layoutPanel.Controls.Add(this.labelEarValue, 2, 1);
            this.layoutPanel.Controls.Add(this.labelElecB2, 3, 7);
            this.layoutPanel.Controls.Add(this.labelElecA3, 4, 8);
            this.layoutPanel.Controls.Add(this.lLabelStimulus, 1, 2);
            this.layoutPanel.Controls.Add(this.labelElecB3, 4, 7);
            this.layoutPanel.Controls.Add(this.labelStimuliValue, 2, 2);
            this.layoutPanel.Controls.Add(this.lLabelResidual, 1, 3);
            this.layoutPanel.Controls.Add(this.labelResidualValue, 2, 3);
            this.layoutPanel.Controls.Add(this.label4, 4, 6);
            this.layoutPanel.Controls.Add(this.lLabelTransducer, 1, 4);
            this.layoutPanel.Controls.Add(this.label5, 3, 6);
            this.layoutPanel.Controls.Add(this.labelTransducerValue, 2, 4);
            this.layoutPanel.Controls.Add(this.label6, 2, 6);
            this.layoutPanel.Controls.Add(this.lLabelTime, 1, 5);
            this.layoutPanel.Controls.Add(this.labelTimeValue, 2, 5);
            this.layoutPanel.Controls.Add(this.labelElectrodesBefore, 1, 6);
            this.layoutPanel.Controls.Add(this.label1, 1, 7);
            this.layoutPanel.Controls.Add(this.label3, 1, 8);
            this.layoutPanel.Controls.Add(this.panelTop, 0, 0);
            this.layoutPanel.Name = "layoutPanel";
            // 
            // labelElecA1
            // 
            resources.ApplyResources(this.labelElecA1, "labelElecA1");
            this.labelElecA1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelElecA1.BorderWidth = 1F;
            this.labelElecA1.ForeColor = System.Drawing.Color.Black;
            this.labelElecA1.Name = "labelElecA1";
            this.labelElecA1.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.labelElecA1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lLabelStimulusType
            // 
            resources.ApplyResources(this.lLabelStimulusType, "lLabelStimulusType");
            this.lLabelStimulusType.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lLabelStimulusType.BorderWidth = 1F;
            this.lLabelStimulusType.ForeColor = System.Drawing.Color.Black;
            this.lLabelStimulusType.Name = "lLabelStimulusType";
            this.lLabelStimulusType.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.lLabelStimulusType.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelElecB1
            // 
            resources.ApplyResources(this.labelElecB1, "labelElecB1");
            this.labelElecB1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelElecB1.BorderWidth = 1F;
            this.labelElecB1.ForeColor = System.Drawing.Color.Black;
            this.labelElecB1.Name = "labelElecB1";
            this.labelElecB1.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.labelElecB1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelElecA2
            // 
            resources.ApplyResources(this.labelElecA2, "labelElecA2");
            this.labelElecA2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelElecA2.BorderWidth = 1F;
            this.labelElecA2.ForeColor = System.Drawing.Color.Black;
            this.labelElecA2.Name = "labelElecA2";
            this.labelElecA2.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.labelElecA2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelEarValue
            // 
            resources.ApplyResources(this.labelEarValue, "labelEarValue");
            this.labelEarValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelEarValue.BorderWidth = 1F;
            this.layoutPanel.SetColumnSpan(this.labelEarValue, 3);
            this.labelEarValue.ForeColor = System.Drawing.Color.Black;
            this.labelEarValue.Name = "labelEarValue";
            this.labelEarValue.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.labelEarValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelElecB2
            // 
            resources.ApplyResources(this.labelElecB2, "labelElecB2");
            this.labelElecB2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelElecB2.BorderWidth = 1F;
            this.labelElecB2.ForeColor = System.Drawing.Color.Black;
            this.labelElecB2.Name = "labelElecB2";
            this.labelElecB2.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.labelElecB2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelElecA3
            // 
            resources.ApplyResources(this.labelElecA3, "labelElecA3");
            this.labelElecA3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelElecA3.BorderWidth = 1F;
            this.labelElecA3.ForeColor = System.Drawing.Color.Black;
            this.labelElecA3.Name = "labelElecA3";
            this.labelElecA3.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.labelElecA3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lLabelStimulus
            // 
            resources.ApplyResources(this.lLabelStimulus, "lLabelStimulus");
            this.lLabelStimulus.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lLabelStimulus.BorderWidth = 1F;
            this.lLabelStimulus.ForeColor = System.Drawing.Color.Black;
            this.lLabelStimulus.Name = "lLabelStimulus";
            this.lLabelStimulus.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.lLabelStimulus.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelElecB3
            // 
            resources.ApplyResources(this.labelElecB3, "labelElecB3");
            this.labelElecB3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelElecB3.BorderWidth = 1F;
            this.labelElecB3.ForeColor = System.Drawing.Color.Black;
            this.labelElecB3.Name = "labelElecB3";
            this.labelElecB3.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.labelElecB3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStimuliValue
            // 
            resources.ApplyResources(this.labelStimuliValue, "labelStimuliValue");
            this.labelStimuliValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelStimuliValue.BorderWidth = 1F;
            this.layoutPanel.SetColumnSpan(this.labelStimuliValue, 3);
            this.labelStimuliValue.ForeColor = System.Drawing.Color.Black;
            this.labelStimuliValue.Name = "labelStimuliValue";
            this.labelStimuliValue.PaintType = ZenveNo.UI.Label.PaintTypes.Title;
            this.labelStimuliValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lLabelResidual
            // 
            resources.ApplyResources(this.lLabelResidual, "lLabelResidual");
            this.lLabelResidual.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lLabelResidual.BorderWidth = 1F;
            this.lLabelResidual.ForeColor = System.Drawing.Color.Black;
            this.lLabelResidual.Name = "lLabelResidual";
            this.lLabelResidual.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.lLabelResidual.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelResidualValue
            // 
            resources.ApplyResources(this.labelResidualValue, "labelResidualValue");
            this.labelResidualValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelResidualValue.BorderWidth = 1F;
            this.layoutPanel.SetColumnSpan(this.labelResidualValue, 3);
            this.labelResidualValue.ForeColor = System.Drawing.Color.Black;
            this.labelResidualValue.Name = "labelResidualValue";
            this.labelResidualValue.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.labelResidualValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.BorderWidth = 1F;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.label4.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lLabelTransducer
            // 
            resources.ApplyResources(this.lLabelTransducer, "lLabelTransducer");
            this.lLabelTransducer.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lLabelTransducer.BorderWidth = 1F;
            this.lLabelTransducer.ForeColor = System.Drawing.Color.Black;
            this.lLabelTransducer.Name = "lLabelTransducer";
            this.lLabelTransducer.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.lLabelTransducer.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label5.BorderWidth = 1F;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.label5.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelTransducerValue
            // 
            resources.ApplyResources(this.labelTransducerValue, "labelTransducerValue");
            this.labelTransducerValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelTransducerValue.BorderWidth = 1F;
            this.layoutPanel.SetColumnSpan(this.labelTransducerValue, 3);
            this.labelTransducerValue.ForeColor = System.Drawing.Color.Black;
            this.labelTransducerValue.Name = "labelTransducerValue";
            this.labelTransducerValue.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.labelTransducerValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label6.BorderWidth = 1F;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.label6.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lLabelTime
            // 
            resources.ApplyResources(this.lLabelTime, "lLabelTime");
            this.lLabelTime.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lLabelTime.BorderWidth = 1F;
            this.lLabelTime.ForeColor = System.Drawing.Color.Black;
            this.lLabelTime.Name = "lLabelTime";
            this.lLabelTime.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.lLabelTime.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelTimeValue
            // 
            resources.ApplyResources(this.labelTimeValue, "labelTimeValue");
            this.labelTimeValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelTimeValue.BorderWidth = 1F;
            this.layoutPanel.SetColumnSpan(this.labelTimeValue, 3);
            this.labelTimeValue.ForeColor = System.Drawing.Color.Black;
            this.labelTimeValue.Name = "labelTimeValue";
            this.labelTimeValue.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.labelTimeValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelElectrodesBefore
            // 
            resources.ApplyResources(this.labelElectrodesBefore, "labelElectrodesBefore");
            this.labelElectrodesBefore.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelElectrodesBefore.BorderWidth = 1F;
            this.labelElectrodesBefore.ForeColor = System.Drawing.Color.Black;
            this.labelElectrodesBefore.Name = "labelElectrodesBefore";
            this.labelElectrodesBefore.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.labelElectrodesBefore.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.label1.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label3.BorderWidth = 1F;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.label3.PaintType = ZenveNo.UI.Label.PaintTypes.Standard;
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelTop
            // 
            this.layoutPanel.SetColumnSpan(this.panelTop, 6);
            this.panelTop.Controls.Add(this.labelTop);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // labelTop
            // 
            resources.ApplyResources(this.labelTop, "labelTop");
            this.labelTop.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelTop.BorderWidth = 1F;
            this.labelTop.ForeColor = System.Drawing.Color.Black;
            this.labelTop.Name = "labelTop";
            this.labelTop.PaintType = ZenveNo.UI.Label.PaintTypes.Title;
            this.labelTop.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ABRISSummaryControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutPanel);
            this.Name = "ABRISSummaryControl";
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.TableLayoutPanel layoutPanel;
        private ZenveNo.UI.Label lLabelStimulusType;
        private ZenveNo.UI.Label labelEarValue;
        private ZenveNo.UI.Label lLabelStimulus;
        private ZenveNo.UI.Label labelStimuliValue;
        private ZenveNo.UI.Label lLabelResidual;
        private ZenveNo.UI.Label labelResidualValue;
        private ZenveNo.UI.Label lLabelTransducer;
        private ZenveNo.UI.Label labelTransducerValue;
        private ZenveNo.UI.Label lLabelTime;
        private ZenveNo.UI.Label labelTimeValue;
        private ZenveNo.UI.Label labelElectrodesBefore;
        private ZenveNo.UI.Label labelElecA1;
        private ZenveNo.UI.Label labelElecA2;
        private ZenveNo.UI.Label labelElecA3;
        private ZenveNo.UI.Label labelElecB3;
        private ZenveNo.UI.Label labelElecB2;
        private ZenveNo.UI.Label labelElecB1;
        private ZenveNo.UI.Label label4;
        private ZenveNo.UI.Label label5;
        private ZenveNo.UI.Label label6;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Panel panelTop;
        private ZenveNo.UI.Label labelTop;
    }
}
