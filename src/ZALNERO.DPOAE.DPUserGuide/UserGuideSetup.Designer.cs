namespace ZALNERO.DPOAE.DPUserGuide
{
    partial class UserGuideSetup
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGuideSetup));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonOk = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.checkBoxShowUser = new ZenveNo.UI.CheckBox();
            this.buttonAddItem = new ZenveNo.UI.Button();
            this.buttonReset = new ZenveNo.UI.Button();
            this.panel1 = new ZenveNo.UI.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // checkBoxShowUser
            // 
            resources.ApplyResources(this.checkBoxShowUser, "checkBoxShowUser");
            this.checkBoxShowUser.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowUser.Name = "checkBoxShowUser";
            this.checkBoxShowUser.UseVisualStyleBackColor = true;
            // 
            // buttonAddItem
            // 
            resources.ApplyResources(this.buttonAddItem, "buttonAddItem");
            this.buttonAddItem.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonAddItem.Name = "buttonAddItem";
            this.buttonAddItem.Click += new System.EventHandler(this.buttonAddItem_Click);
            // 
            // buttonReset
            // 
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this.buttonReset);
            this.panel1.Controls.Add(this.checkBoxShowUser);
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight | ZenveNo.UI.Corners.BottomLeft | ZenveNo.UI.Corners.BottomRight;
            // 
            // UserGuideSetup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonAddItem);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserGuideSetup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.UserGuideSetup_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ZenveNo.UI.Button buttonOk;
        private ZenveNo.UI.Button buttonCancel;
        private ZenveNo.UI.CheckBox checkBoxShowUser;
        private ZenveNo.UI.Button buttonAddItem;
        private ZenveNo.UI.Button buttonReset;
        private ZenveNo.UI.Panel panel1;
    }
}
