namespace ZALNERO.DPOAE.UI.DPTestUI
{
    partial class PassReferStatus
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
            this.panelPass = new ZenveNo.UI.Panel();
            this.labelStatus = new ZenveNo.UI.Label();
            this.panelPass.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelPass
            // 
            this.panelPass.BackColor = System.Drawing.Color.Red;
            this.panelPass.Controls.Add(this.labelStatus);
            this.panelPass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPass.DropShadow = true;
            this.panelPass.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.panelPass.Location = new System.Drawing.Point(0, 0);
            this.panelPass.Name = "panelPass";
            this.panelPass.RoundCorners = ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight | ZenveNo.UI.Corners.BottomLeft | ZenveNo.UI.Corners.BottomRight;
            this.panelPass.Size = new System.Drawing.Size(181, 38);
            this.panelPass.TabIndex = 3;
            // 
            // labelStatus
            // 
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStatus.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelStatus.Location = new System.Drawing.Point(0, 0);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelStatus.Size = new System.Drawing.Size(181, 38);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.Text = "R E F E R ";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PassReferStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelPass);
            this.Name = "PassReferStatus";
            this.Size = new System.Drawing.Size(181, 38);
            this.panelPass.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private ZenveNo.UI.Panel panelPass;
        private ZenveNo.UI.Label labelStatus;
    }
}
