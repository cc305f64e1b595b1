namespace ZALNERO.TEOAE.UI.TETestUI
{
    partial class BandSummaryTable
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BandSummaryTable));
            this.panel1 = new ZenveNo.UI.Panel();
            this.scrollPanel1 = new ZenveNo.UI.ScrollPanel();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.panel2 = new ZenveNo.UI.Panel();
            this.label3 = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            this.panel22 = new ZenveNo.UI.Panel();
            this.labelTitle = new ZenveNo.UI.Label();
            this.panel9 = new ZenveNo.UI.Panel();
            this.label4 = new ZenveNo.UI.Label();
            this.labelRejSweeps = new ZenveNo.UI.Label();
            this.panel11 = new ZenveNo.UI.Panel();
            this.label5 = new ZenveNo.UI.Label();
            this.labelResRepro = new ZenveNo.UI.Label();
            this.panel13 = new ZenveNo.UI.Panel();
            this.label6 = new ZenveNo.UI.Label();
            this.labelTotalSNR = new ZenveNo.UI.Label();
            this.panel3 = new ZenveNo.UI.Panel();
            this.label7 = new ZenveNo.UI.Label();
            this.label1 = new ZenveNo.UI.Label();
            this.panel1.SuspendLayout();
            this.scrollPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel22.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.scrollPanel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.DropShadow = true;
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZenveNo.UI.Corners.All;
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // scrollPanel1
            // 
            resources.ApplyResources(this.scrollPanel1, "scrollPanel1");
            this.scrollPanel1.Controls.Add(this.tableLayoutPanel1);
            this.scrollPanel1.Name = "scrollPanel1";
            this.scrollPanel1.ScrollPaintType = ZenveNo.UI.HScrollBar.PaintTypes.Standard;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel22, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel9, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel11, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel13, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 4, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label3);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.RoundCorners = ZenveNo.UI.Corners.TopRight;
            // 
            // label3
            // 
            this.label3.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label3.BorderWidth = 1F;
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.label3.PaintType = ZenveNo.UI.Label.PaintTypes.Transparent;
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label2.BorderWidth = 1F;
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.label2.PaintType = ZenveNo.UI.Label.PaintTypes.Transparent;
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel22
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel22, 5);
            this.panel22.Controls.Add(this.labelTitle);
            resources.ApplyResources(this.panel22, "panel22");
            this.panel22.Name = "panel22";
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelTitle.BorderWidth = 1F;
            this.labelTitle.ForeColor = System.Drawing.Color.Black;
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.PaintType = ZenveNo.UI.Label.PaintTypes.Transparent;
            this.labelTitle.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel9.Controls.Add(this.labelRejSweeps);
            this.panel9.Controls.Add(this.label4);
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            // 
            // label4
            // 
            this.label4.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label4.BorderWidth = 1F;
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.label4.PaintType = ZenveNo.UI.Label.PaintTypes.Transparent;
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelRejSweeps
            // 
            this.labelRejSweeps.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelRejSweeps.BorderWidth = 1F;
            resources.ApplyResources(this.labelRejSweeps, "labelRejSweeps");
            this.labelRejSweeps.ForeColor = System.Drawing.Color.Black;
            this.labelRejSweeps.Name = "labelRejSweeps";
            this.labelRejSweeps.PaintType = ZenveNo.UI.Label.PaintTypes.Solid;
            this.labelRejSweeps.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel11.Controls.Add(this.labelResRepro);
            this.panel11.Controls.Add(this.label5);
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Name = "panel11";
            // 
            // label5
            // 
            this.label5.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label5.BorderWidth = 1F;
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.label5.PaintType = ZenveNo.UI.Label.PaintTypes.Transparent;
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelResRepro
            // 
            this.labelResRepro.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelResRepro.BorderWidth = 1F;
            resources.ApplyResources(this.labelResRepro, "labelResRepro");
            this.labelResRepro.ForeColor = System.Drawing.Color.Black;
            this.labelResRepro.Name = "labelResRepro";
            this.labelResRepro.PaintType = ZenveNo.UI.Label.PaintTypes.Solid;
            this.labelResRepro.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel13
            // 
            this.panel13.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel13.Controls.Add(this.labelTotalSNR);
            this.panel13.Controls.Add(this.label6);
            resources.ApplyResources(this.panel13, "panel13");
            this.panel13.Name = "panel13";
            // 
            // label6
            // 
            this.label6.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label6.BorderWidth = 1F;
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.label6.PaintType = ZenveNo.UI.Label.PaintTypes.Transparent;
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelTotalSNR
            // 
            this.labelTotalSNR.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelTotalSNR.BorderWidth = 1F;
            resources.ApplyResources(this.labelTotalSNR, "labelTotalSNR");
            this.labelTotalSNR.ForeColor = System.Drawing.Color.Black;
            this.labelTotalSNR.Name = "labelTotalSNR";
            this.labelTotalSNR.PaintType = ZenveNo.UI.Label.PaintTypes.Solid;
            this.labelTotalSNR.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.label7);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            this.panel3.RoundCorners = ZenveNo.UI.Corners.TopLeft;
            // 
            // label7
            // 
            this.label7.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label7.BorderWidth = 1F;
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.label7.PaintType = ZenveNo.UI.Label.PaintTypes.Transparent;
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1.BorderWidth = 1F;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.label1.PaintType = ZenveNo.UI.Label.PaintTypes.Transparent;
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BandSummaryTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "BandSummaryTable";
            this.panel1.ResumeLayout(false);
            this.scrollPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel22.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Panel panel13;
        private ZenveNo.UI.Label labelTotalSNR;
        private ZenveNo.UI.Panel panel11;
        private ZenveNo.UI.Label labelResRepro;
        private ZenveNo.UI.Panel panel9;
        private ZenveNo.UI.Label labelRejSweeps;
        private ZenveNo.UI.Panel panel2;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Panel panel22;
        private ZenveNo.UI.Label labelTitle;
        private ZenveNo.UI.ScrollPanel scrollPanel1;
        private ZenveNo.UI.Panel panel3;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Label label4;
        private ZenveNo.UI.Label label5;
        private ZenveNo.UI.Label label6;
        private ZenveNo.UI.Label label7;
    }
}
