using ZenveNo.GeneralSuiteAndModuleInterface;
namespace ImpUIControls
{
    partial class ETF1Control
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
            if (disposing)
                DisposeAll();
            this.generelTympControl = null;
        }

        private void DisposeAll()
        {
            if (this.generelTympControl != null)
            {
                this.generelTympControl.Dispose();
                this.generelTympControl.ZoomFactorChanged -= generelTympControl_ZoomFactorChanged;
            }
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ETF1Control));
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.panel1 = new ZenveNo.UI.Panel();
            this.label3 = new ZenveNo.UI.Label();
            this.labelPressure3 = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            this.labelPressure2 = new ZenveNo.UI.Label();
            this.label1 = new ZenveNo.UI.Label();
            this.labelPressure1 = new ZenveNo.UI.Label();
            this.label0 = new ZenveNo.UI.Label();
            this.label10 = new ZenveNo.UI.Label();
            this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
            this.labelPressure3s = new ZenveNo.UI.Label();
            this.labelPressure2s = new ZenveNo.UI.Label();
            this.labelPressure1s = new ZenveNo.UI.Label();
            this.label5 = new ZenveNo.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            // Row and column styles stand here: the code sizes them by index.
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPressure3, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPressure2, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPressure1, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label0, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label10, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 6);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.label3.PaintType = ZenveNo.UI.Label.PaintTypes.Outline;
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.RoundCorners = ZenveNo.UI.Corners.TopRight;
            // 
            // labelPressure3
            // 
            this.labelPressure3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.labelPressure3, "labelPressure3");
            this.labelPressure3.ForeColor = System.Drawing.Color.Blue;
            this.labelPressure3.Name = "labelPressure3";
            this.labelPressure3.PaintType = ZenveNo.UI.Label.PaintTypes.Outline;
            this.labelPressure3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPressure3.RoundCorners = ZenveNo.UI.Corners.BottomRight;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.label2.PaintType = ZenveNo.UI.Label.PaintTypes.Outline;
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPressure2
            // 
            this.labelPressure2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.labelPressure2, "labelPressure2");
            this.labelPressure2.ForeColor = System.Drawing.Color.Blue;
            this.labelPressure2.Name = "labelPressure2";
            this.labelPressure2.PaintType = ZenveNo.UI.Label.PaintTypes.Outline;
            this.labelPressure2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.label1.PaintType = ZenveNo.UI.Label.PaintTypes.Outline;
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPressure1
            // 
            this.labelPressure1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.labelPressure1, "labelPressure1");
            this.labelPressure1.ForeColor = System.Drawing.Color.Blue;
            this.labelPressure1.Name = "labelPressure1";
            this.labelPressure1.PaintType = ZenveNo.UI.Label.PaintTypes.Outline;
            this.labelPressure1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label0
            // 
            this.label0.AutoEllipsis = true;
            this.label0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.label0, "label0");
            this.label0.ForeColor = System.Drawing.Color.Black;
            this.label0.Name = "label0";
            this.label0.PaintType = ZenveNo.UI.Label.PaintTypes.SolidBackColor;
            this.label0.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label0.RoundCorners = ZenveNo.UI.Corners.TopLeft;
            // 
            // label10
            // 
            this.label10.AutoEllipsis = true;
            this.label10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.label10.PaintType = ZenveNo.UI.Label.PaintTypes.SolidBackColor;
            this.label10.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label10.RoundCorners = ZenveNo.UI.Corners.BottomLeft;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 6);
            this.tableLayoutPanel2.Controls.Add(this.labelPressure3s, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelPressure2s, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelPressure1s, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.label5, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // labelPressure3s
            // 
            this.labelPressure3s.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.labelPressure3s, "labelPressure3s");
            this.labelPressure3s.ForeColor = System.Drawing.Color.Blue;
            this.labelPressure3s.Name = "labelPressure3s";
            this.labelPressure3s.PaintType = ZenveNo.UI.Label.PaintTypes.Outline;
            this.labelPressure3s.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPressure2s
            // 
            this.labelPressure2s.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.labelPressure2s, "labelPressure2s");
            this.labelPressure2s.ForeColor = System.Drawing.Color.Blue;
            this.labelPressure2s.Name = "labelPressure2s";
            this.labelPressure2s.PaintType = ZenveNo.UI.Label.PaintTypes.Outline;
            this.labelPressure2s.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelPressure1s
            // 
            this.labelPressure1s.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.labelPressure1s, "labelPressure1s");
            this.labelPressure1s.ForeColor = System.Drawing.Color.Blue;
            this.labelPressure1s.Name = "labelPressure1s";
            this.labelPressure1s.PaintType = ZenveNo.UI.Label.PaintTypes.Outline;
            this.labelPressure1s.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.label5.PaintType = ZenveNo.UI.Label.PaintTypes.Outline;
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label5.RoundCorners = ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.BottomRight;
            // 
            // ETF1Control
            // 
            this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ETF1Control";
            this.Resize += new System.EventHandler(this.WilliamsControl_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Label labelPressure3;
        private ZenveNo.UI.Label labelPressure2;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Label label0;
        private ZenveNo.UI.Label label10;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Label labelPressure1;
        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel2;
        private ZenveNo.UI.Label labelPressure3s;
        private ZenveNo.UI.Label labelPressure2s;
        private ZenveNo.UI.Label labelPressure1s;
        private ZenveNo.UI.Label label5;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    }
}
