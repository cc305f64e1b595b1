namespace ZALNERO.DPOAE.DPTestUIPrint.UI
{
    partial class EarSideSelector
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EarSideSelector));
            this.radioButtonLeft = new ZenveNo.UI.RadioButton();
            this.radioButtonRight = new ZenveNo.UI.RadioButton();
            this.buttonOk = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // radioButtonLeft
            // 
            resources.ApplyResources(this.radioButtonLeft, "radioButtonLeft");
            this.radioButtonLeft.ForeColor = System.Drawing.Color.White;
            this.radioButtonLeft.Name = "radioButtonLeft";
            this.radioButtonLeft.UseVisualStyleBackColor = true;
            // 
            // radioButtonRight
            // 
            resources.ApplyResources(this.radioButtonRight, "radioButtonRight");
            this.radioButtonRight.Checked = true;
            this.radioButtonRight.ForeColor = System.Drawing.Color.White;
            this.radioButtonRight.Name = "radioButtonRight";
            this.radioButtonRight.TabStop = true;
            this.radioButtonRight.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // EarSideSelector
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.radioButtonRight);
            this.Controls.Add(this.radioButtonLeft);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EarSideSelector";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZenveNo.UI.RadioButton radioButtonLeft;
        private ZenveNo.UI.RadioButton radioButtonRight;
        private ZenveNo.UI.Button buttonOk;
    }
}
