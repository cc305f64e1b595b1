namespace ZALNERO.TEOAE.TECommonTestUI
{
    partial class TestInfo
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestInfo));
            this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
            this.label4 = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            this.label2ReasonValue = new ZenveNo.UI.Label();
            this.label3 = new ZenveNo.UI.Label();
            this.label2BandCenterValue = new ZenveNo.UI.Label();
            this.label1StartFrequency = new ZenveNo.UI.Label();
            this.label1 = new ZenveNo.UI.Label();
            this.label1Measured = new ZenveNo.UI.Label();
            this.label1Rejected = new ZenveNo.UI.Label();
            this.label2MeasuredValue = new ZenveNo.UI.Label();
            this.label2RejectedValue = new ZenveNo.UI.Label();
            this.label2SNRValue = new ZenveNo.UI.Label();
            this.label2TEValue = new ZenveNo.UI.Label();
            this.label2NoiselValue = new ZenveNo.UI.Label();
            this.label2TimeValue = new ZenveNo.UI.Label();
            this.label3StartUnit = new ZenveNo.UI.Label();
            this.label3EndUnit = new ZenveNo.UI.Label();
            this.label3NoiseUnit = new ZenveNo.UI.Label();
            this.label1TimeUsed = new ZenveNo.UI.Label();
            this.label1Noise = new ZenveNo.UI.Label();
            this.label1TELevel = new ZenveNo.UI.Label();
            this.label1SNRatio = new ZenveNo.UI.Label();
            this.label3NoiseLevelUnit = new ZenveNo.UI.Label();
            this.label3SNRatioUnit = new ZenveNo.UI.Label();
            this.label1CenterFreq = new ZenveNo.UI.Label();
            this.label1StopFrequency = new ZenveNo.UI.Label();
            this.label2BandEndValue = new ZenveNo.UI.Label();
            this.label2BandStartValue = new ZenveNo.UI.Label();
            this.label3TimeUnit = new ZenveNo.UI.Label();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();

            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.CellColor = System.Drawing.Color.White;
            this.tableLayoutPanel2.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2ReasonValue, 1, 9);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 9);
            this.tableLayoutPanel2.Controls.Add(this.label2BandCenterValue, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label1StartFrequency, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.label1, 2, 4);
            this.tableLayoutPanel2.Controls.Add(this.label1Measured, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label1Rejected, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label2MeasuredValue, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2RejectedValue, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label2SNRValue, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.label2TEValue, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.label2NoiselValue, 1, 7);
            this.tableLayoutPanel2.Controls.Add(this.label2TimeValue, 1, 8);
            this.tableLayoutPanel2.Controls.Add(this.label3StartUnit, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.label3EndUnit, 2, 3);
            this.tableLayoutPanel2.Controls.Add(this.label3NoiseUnit, 2, 6);
            this.tableLayoutPanel2.Controls.Add(this.label1TimeUsed, 0, 8);
            this.tableLayoutPanel2.Controls.Add(this.label1Noise, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.label1TELevel, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.label1SNRatio, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.label3NoiseLevelUnit, 2, 7);
            this.tableLayoutPanel2.Controls.Add(this.label3SNRatioUnit, 2, 5);
            this.tableLayoutPanel2.Controls.Add(this.label1CenterFreq, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.label1StopFrequency, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.label2BandEndValue, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.label2BandStartValue, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.label3TimeUnit, 2, 8);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.label4.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.Trim = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.label2.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Trim = false;
            // 
            // label2ReasonValue
            // 
            resources.ApplyResources(this.label2ReasonValue, "label2ReasonValue");
            this.tableLayoutPanel2.SetColumnSpan(this.label2ReasonValue, 2);
            this.label2ReasonValue.ForeColor = System.Drawing.Color.Black;
            this.label2ReasonValue.Name = "label2ReasonValue";
            this.label2ReasonValue.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label2ReasonValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2ReasonValue.Trim = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.label3.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.Trim = false;
            // 
            // label2BandCenterValue
            // 
            resources.ApplyResources(this.label2BandCenterValue, "label2BandCenterValue");
            this.label2BandCenterValue.ForeColor = System.Drawing.Color.Black;
            this.label2BandCenterValue.Name = "label2BandCenterValue";
            this.label2BandCenterValue.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label2BandCenterValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2BandCenterValue.Trim = false;
            // 
            // label1StartFrequency
            // 
            resources.ApplyResources(this.label1StartFrequency, "label1StartFrequency");
            this.label1StartFrequency.ForeColor = System.Drawing.Color.Black;
            this.label1StartFrequency.Name = "label1StartFrequency";
            this.label1StartFrequency.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label1StartFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1StartFrequency.Trim = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.label1.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Trim = false;
            // 
            // label1Measured
            // 
            resources.ApplyResources(this.label1Measured, "label1Measured");
            this.label1Measured.ForeColor = System.Drawing.Color.Black;
            this.label1Measured.Name = "label1Measured";
            this.label1Measured.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label1Measured.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1Measured.Trim = false;
            // 
            // label1Rejected
            // 
            resources.ApplyResources(this.label1Rejected, "label1Rejected");
            this.label1Rejected.ForeColor = System.Drawing.Color.Black;
            this.label1Rejected.Name = "label1Rejected";
            this.label1Rejected.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label1Rejected.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1Rejected.Trim = false;
            // 
            // label2MeasuredValue
            // 
            resources.ApplyResources(this.label2MeasuredValue, "label2MeasuredValue");
            this.label2MeasuredValue.ForeColor = System.Drawing.Color.Black;
            this.label2MeasuredValue.Name = "label2MeasuredValue";
            this.label2MeasuredValue.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label2MeasuredValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2MeasuredValue.Trim = false;
            // 
            // label2RejectedValue
            // 
            resources.ApplyResources(this.label2RejectedValue, "label2RejectedValue");
            this.label2RejectedValue.ForeColor = System.Drawing.Color.Black;
            this.label2RejectedValue.Name = "label2RejectedValue";
            this.label2RejectedValue.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label2RejectedValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2RejectedValue.Trim = false;
            // 
            // label2SNRValue
            // 
            resources.ApplyResources(this.label2SNRValue, "label2SNRValue");
            this.label2SNRValue.ForeColor = System.Drawing.Color.Black;
            this.label2SNRValue.Name = "label2SNRValue";
            this.label2SNRValue.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label2SNRValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2SNRValue.Trim = false;
            // 
            // label2TEValue
            // 
            resources.ApplyResources(this.label2TEValue, "label2TEValue");
            this.label2TEValue.ForeColor = System.Drawing.Color.Black;
            this.label2TEValue.Name = "label2TEValue";
            this.label2TEValue.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label2TEValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2TEValue.Trim = false;
            // 
            // label2NoiselValue
            // 
            resources.ApplyResources(this.label2NoiselValue, "label2NoiselValue");
            this.label2NoiselValue.ForeColor = System.Drawing.Color.Black;
            this.label2NoiselValue.Name = "label2NoiselValue";
            this.label2NoiselValue.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label2NoiselValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2NoiselValue.Trim = false;
            // 
            // label2TimeValue
            // 
            resources.ApplyResources(this.label2TimeValue, "label2TimeValue");
            this.label2TimeValue.ForeColor = System.Drawing.Color.Black;
            this.label2TimeValue.Name = "label2TimeValue";
            this.label2TimeValue.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label2TimeValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2TimeValue.Trim = false;
            // 
            // label3StartUnit
            // 
            resources.ApplyResources(this.label3StartUnit, "label3StartUnit");
            this.label3StartUnit.ForeColor = System.Drawing.Color.Black;
            this.label3StartUnit.Name = "label3StartUnit";
            this.label3StartUnit.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label3StartUnit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3StartUnit.Trim = false;
            // 
            // label3EndUnit
            // 
            resources.ApplyResources(this.label3EndUnit, "label3EndUnit");
            this.label3EndUnit.ForeColor = System.Drawing.Color.Black;
            this.label3EndUnit.Name = "label3EndUnit";
            this.label3EndUnit.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label3EndUnit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3EndUnit.Trim = false;
            // 
            // label3NoiseUnit
            // 
            resources.ApplyResources(this.label3NoiseUnit, "label3NoiseUnit");
            this.label3NoiseUnit.ForeColor = System.Drawing.Color.Black;
            this.label3NoiseUnit.Name = "label3NoiseUnit";
            this.label3NoiseUnit.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label3NoiseUnit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3NoiseUnit.Trim = false;
            // 
            // label1TimeUsed
            // 
            resources.ApplyResources(this.label1TimeUsed, "label1TimeUsed");
            this.label1TimeUsed.ForeColor = System.Drawing.Color.Black;
            this.label1TimeUsed.Name = "label1TimeUsed";
            this.label1TimeUsed.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label1TimeUsed.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1TimeUsed.Trim = false;
            // 
            // label1Noise
            // 
            resources.ApplyResources(this.label1Noise, "label1Noise");
            this.label1Noise.ForeColor = System.Drawing.Color.Black;
            this.label1Noise.Name = "label1Noise";
            this.label1Noise.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label1Noise.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1Noise.Trim = false;
            // 
            // label1TELevel
            // 
            resources.ApplyResources(this.label1TELevel, "label1TELevel");
            this.label1TELevel.ForeColor = System.Drawing.Color.Black;
            this.label1TELevel.Name = "label1TELevel";
            this.label1TELevel.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label1TELevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1TELevel.Trim = false;
            // 
            // label1SNRatio
            // 
            resources.ApplyResources(this.label1SNRatio, "label1SNRatio");
            this.label1SNRatio.ForeColor = System.Drawing.Color.Black;
            this.label1SNRatio.Name = "label1SNRatio";
            this.label1SNRatio.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label1SNRatio.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1SNRatio.Trim = false;
            // 
            // label3NoiseLevelUnit
            // 
            resources.ApplyResources(this.label3NoiseLevelUnit, "label3NoiseLevelUnit");
            this.label3NoiseLevelUnit.ForeColor = System.Drawing.Color.Black;
            this.label3NoiseLevelUnit.Name = "label3NoiseLevelUnit";
            this.label3NoiseLevelUnit.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label3NoiseLevelUnit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3NoiseLevelUnit.Trim = false;
            // 
            // label3SNRatioUnit
            // 
            resources.ApplyResources(this.label3SNRatioUnit, "label3SNRatioUnit");
            this.label3SNRatioUnit.ForeColor = System.Drawing.Color.Black;
            this.label3SNRatioUnit.Name = "label3SNRatioUnit";
            this.label3SNRatioUnit.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label3SNRatioUnit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3SNRatioUnit.Trim = false;
            // 
            // label1CenterFreq
            // 
            resources.ApplyResources(this.label1CenterFreq, "label1CenterFreq");
            this.label1CenterFreq.ForeColor = System.Drawing.Color.Black;
            this.label1CenterFreq.Name = "label1CenterFreq";
            this.label1CenterFreq.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label1CenterFreq.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1CenterFreq.Tag = "";
            this.label1CenterFreq.Trim = false;
            // 
            // label1StopFrequency
            // 
            resources.ApplyResources(this.label1StopFrequency, "label1StopFrequency");
            this.label1StopFrequency.ForeColor = System.Drawing.Color.Black;
            this.label1StopFrequency.Name = "label1StopFrequency";
            this.label1StopFrequency.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label1StopFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1StopFrequency.Trim = false;
            // 
            // label2BandEndValue
            // 
            resources.ApplyResources(this.label2BandEndValue, "label2BandEndValue");
            this.label2BandEndValue.ForeColor = System.Drawing.Color.Black;
            this.label2BandEndValue.Name = "label2BandEndValue";
            this.label2BandEndValue.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label2BandEndValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2BandEndValue.Trim = false;
            // 
            // label2BandStartValue
            // 
            resources.ApplyResources(this.label2BandStartValue, "label2BandStartValue");
            this.label2BandStartValue.ForeColor = System.Drawing.Color.Black;
            this.label2BandStartValue.Name = "label2BandStartValue";
            this.label2BandStartValue.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label2BandStartValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2BandStartValue.Trim = false;
            // 
            // label3TimeUnit
            // 
            resources.ApplyResources(this.label3TimeUnit, "label3TimeUnit");
            this.label3TimeUnit.ForeColor = System.Drawing.Color.Black;
            this.label3TimeUnit.Name = "label3TimeUnit";
            this.label3TimeUnit.PaintType = ZenveNo.UI.Label.PaintTypes.PaintTransparent;
            this.label3TimeUnit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3TimeUnit.Trim = false;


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
        private ZenveNo.UI.Label label1Measured;
        private ZenveNo.UI.Label label2MeasuredValue;
        private ZenveNo.UI.Label label1Rejected;
        private ZenveNo.UI.Label label1StartFrequency;
        private ZenveNo.UI.Label label1Noise;
        private ZenveNo.UI.Label label1StopFrequency;
        private ZenveNo.UI.Label label1TELevel;
        private ZenveNo.UI.Label label1SNRatio;
        private ZenveNo.UI.Label label2RejectedValue;
        private ZenveNo.UI.Label label2BandStartValue;
        private ZenveNo.UI.Label label2BandEndValue;
        private ZenveNo.UI.Label label2BandCenterValue;
        private ZenveNo.UI.Label label2SNRValue;
        private ZenveNo.UI.Label label2TEValue;
        private ZenveNo.UI.Label label1TimeUsed;
        private ZenveNo.UI.Label label2NoiselValue;
        private ZenveNo.UI.Label label2TimeValue;
        private ZenveNo.UI.Label label3StartUnit;
        private ZenveNo.UI.Label label3EndUnit;
        private ZenveNo.UI.Label label3SNRatioUnit;
        private ZenveNo.UI.Label label3NoiseLevelUnit;
        private ZenveNo.UI.Label label3NoiseUnit;
        private ZenveNo.UI.Label label3TimeUnit;
        private ZenveNo.UI.Label label1CenterFreq;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Label label2ReasonValue;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Label label4;


    }
}
