namespace ZALNERO.DPOAE.UI.DPTestUI
{
    partial class PCStatusControl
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
            this.tableLayoutPanelUpper = new ZenveNo.UI.TableLayoutPanel();
            this.panel3 = new ZenveNo.UI.Panel();
            this.labelProbeCheckStatus = new ZenveNo.UI.Label();
            this.labelProbeCheck = new ZenveNo.UI.Label();
            this.tableLayoutPanelUpper.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelUpper
            // 
            this.tableLayoutPanelUpper.ColumnCount = 1;
            this.tableLayoutPanelUpper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelUpper.Controls.Add(this.panel3, 0, 1);
            this.tableLayoutPanelUpper.Controls.Add(this.labelProbeCheck, 0, 0);
            this.tableLayoutPanelUpper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelUpper.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelUpper.Name = "tableLayoutPanelUpper";
            this.tableLayoutPanelUpper.RowCount = 2;
            this.tableLayoutPanelUpper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelUpper.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelUpper.Size = new System.Drawing.Size(211, 131);
            this.tableLayoutPanelUpper.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel3.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
            this.panel3.Controls.Add(this.labelProbeCheckStatus);
            this.panel3.DropShadow = true;
            this.panel3.Location = new System.Drawing.Point(5, 28);
            this.panel3.Name = "panel3";
            this.panel3.RoundCorners = ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight | ZenveNo.UI.Corners.BottomLeft | ZenveNo.UI.Corners.BottomRight;
            this.panel3.Size = new System.Drawing.Size(200, 100);
            this.panel3.TabIndex = 0;
            // 
            // labelProbeCheckStatus
            // 
            this.labelProbeCheckStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelProbeCheckStatus.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelProbeCheckStatus.ForeColor = System.Drawing.Color.Black;
            this.labelProbeCheckStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelProbeCheckStatus.Location = new System.Drawing.Point(0, 0);
            this.labelProbeCheckStatus.Name = "labelProbeCheckStatus";
            this.labelProbeCheckStatus.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelProbeCheckStatus.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelProbeCheckStatus.Size = new System.Drawing.Size(200, 100);
            this.labelProbeCheckStatus.TabIndex = 0;
            this.labelProbeCheckStatus.Text = "OK";
            this.labelProbeCheckStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelProbeCheck
            // 
            this.labelProbeCheck.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelProbeCheck.AutoSize = true;
            this.labelProbeCheck.ForeColor = System.Drawing.Color.Black;
            this.labelProbeCheck.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelProbeCheck.Location = new System.Drawing.Point(73, 12);
            this.labelProbeCheck.Name = "labelProbeCheck";
            this.labelProbeCheck.PaintType = ZenveNo.UI.Label.PaintTypes.Normal;
            this.labelProbeCheck.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelProbeCheck.Size = new System.Drawing.Size(65, 13);
            this.labelProbeCheck.TabIndex = 2;
            this.labelProbeCheck.Text = "Probe check";
            // 
            // PCStatusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelUpper);
            this.Name = "PCStatusControl";
            this.Size = new System.Drawing.Size(211, 131);
            this.tableLayoutPanelUpper.ResumeLayout(false);
            this.tableLayoutPanelUpper.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanelUpper;
        private ZenveNo.UI.Panel panel3;
        private ZenveNo.UI.Label labelProbeCheckStatus;
        private ZenveNo.UI.Label labelProbeCheck;
    }
}
