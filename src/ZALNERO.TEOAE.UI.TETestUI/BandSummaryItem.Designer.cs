namespace ZALNERO.TEOAE.UI.TETestUI
{
    partial class BandSummaryItem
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BandSummaryItem));
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.panelSNR = new ZenveNo.UI.Panel();
            this.labelSNR = new ZenveNo.UI.Label();
            this.panelPass = new ZenveNo.UI.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelNoise = new ZenveNo.UI.Panel();
            this.labelNoise = new ZenveNo.UI.Label();
            this.panelFrq = new ZenveNo.UI.Panel();
            this.labelFrequency = new ZenveNo.UI.Label();
            this.panelLevel = new ZenveNo.UI.Panel();
            this.labelLevel = new ZenveNo.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelSNR.SuspendLayout();
            this.panelPass.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelNoise.SuspendLayout();
            this.panelFrq.SuspendLayout();
            this.panelLevel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panelSNR, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelPass, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelNoise, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelFrq, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelLevel, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Resize += new System.EventHandler(this.tableLayoutPanel1_Resize);
            // 
            // panelSNR
            // 
            this.panelSNR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.panelSNR.Controls.Add(this.labelSNR);
            resources.ApplyResources(this.panelSNR, "panelSNR");
            this.panelSNR.Name = "panelSNR";
            // 
            // labelSNR
            // 
            this.labelSNR.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSNR.BorderWidth = 1F;
            resources.ApplyResources(this.labelSNR, "labelSNR");
            this.labelSNR.ForeColor = System.Drawing.Color.Black;
            this.labelSNR.Name = "labelSNR";
            this.labelSNR.PaintType = ZenveNo.UI.Label.PaintTypes.ColorFill;
            this.labelSNR.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelPass
            // 
            this.panelPass.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.panelPass.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.panelPass, "panelPass");
            this.panelPass.Name = "panelPass";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = global::ZALNERO.TEOAE.UI.TETestUI.Properties.Resources.Check_p0_10x10;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // panelNoise
            // 
            this.panelNoise.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.panelNoise.Controls.Add(this.labelNoise);
            resources.ApplyResources(this.panelNoise, "panelNoise");
            this.panelNoise.Name = "panelNoise";
            // 
            // labelNoise
            // 
            this.labelNoise.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNoise.BorderWidth = 1F;
            resources.ApplyResources(this.labelNoise, "labelNoise");
            this.labelNoise.ForeColor = System.Drawing.Color.Black;
            this.labelNoise.Name = "labelNoise";
            this.labelNoise.PaintType = ZenveNo.UI.Label.PaintTypes.ColorFill;
            this.labelNoise.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelFrq
            // 
            this.panelFrq.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.panelFrq.Controls.Add(this.labelFrequency);
            resources.ApplyResources(this.panelFrq, "panelFrq");
            this.panelFrq.Name = "panelFrq";
            // 
            // labelFrequency
            // 
            this.labelFrequency.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelFrequency.BorderWidth = 1F;
            resources.ApplyResources(this.labelFrequency, "labelFrequency");
            this.labelFrequency.ForeColor = System.Drawing.Color.Black;
            this.labelFrequency.Name = "labelFrequency";
            this.labelFrequency.PaintType = ZenveNo.UI.Label.PaintTypes.ColorFill;
            this.labelFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panelLevel
            // 
            this.panelLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.panelLevel.Controls.Add(this.labelLevel);
            resources.ApplyResources(this.panelLevel, "panelLevel");
            this.panelLevel.Name = "panelLevel";
            // 
            // labelLevel
            // 
            this.labelLevel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelLevel.BorderWidth = 1F;
            resources.ApplyResources(this.labelLevel, "labelLevel");
            this.labelLevel.ForeColor = System.Drawing.Color.Black;
            this.labelLevel.Name = "labelLevel";
            this.labelLevel.PaintType = ZenveNo.UI.Label.PaintTypes.ColorFill;
            this.labelLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BandSummaryItem
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "BandSummaryItem";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelSNR.ResumeLayout(false);
            this.panelPass.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelNoise.ResumeLayout(false);
            this.panelFrq.ResumeLayout(false);
            this.panelLevel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Panel panelLevel;
        private ZenveNo.UI.Label labelLevel;
        private ZenveNo.UI.Panel panelPass;
        private ZenveNo.UI.Panel panelNoise;
        private ZenveNo.UI.Label labelNoise;
        private ZenveNo.UI.Panel panelFrq;
        private ZenveNo.UI.Label labelFrequency;
        private ZenveNo.UI.Panel panelSNR;
        private ZenveNo.UI.Label labelSNR;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
