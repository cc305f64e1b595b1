namespace ZALNERO.DPOAE.DPUserGuide
{
    partial class UserGuideDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGuideDialog));
            this.panel1 = new ZenveNo.UI.Panel();
            this.pictureBoxPicture = new System.Windows.Forms.PictureBox();
            this.labelText = new ZenveNo.UI.Label();
            this.labelPage = new ZenveNo.UI.Label();
            this.buttonPrevious = new ZenveNo.UI.Button();
            this.buttonNext = new ZenveNo.UI.Button();
            this.checkBoxShowAtStartup = new ZenveNo.UI.CheckBox();
            this.buttonClose = new ZenveNo.UI.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.panel1.Controls.Add(this.labelText);
            this.panel1.Controls.Add(this.pictureBoxPicture);
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight | ZenveNo.UI.Corners.BottomLeft | ZenveNo.UI.Corners.BottomRight;
            // 
            // pictureBoxPicture
            // 
            resources.ApplyResources(this.pictureBoxPicture, "pictureBoxPicture");
            this.pictureBoxPicture.Name = "pictureBoxPicture";
            this.pictureBoxPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxPicture.TabStop = false;
            // 
            // labelText
            // 
            resources.ApplyResources(this.labelText, "labelText");
            this.labelText.ForeColor = System.Drawing.Color.White;
            this.labelText.Name = "labelText";
            // 
            // labelPage
            // 
            resources.ApplyResources(this.labelPage, "labelPage");
            this.labelPage.ForeColor = System.Drawing.Color.White;
            this.labelPage.Name = "labelPage";
            // 
            // buttonPrevious
            // 
            resources.ApplyResources(this.buttonPrevious, "buttonPrevious");
            this.buttonPrevious.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // checkBoxShowAtStartup
            // 
            resources.ApplyResources(this.checkBoxShowAtStartup, "checkBoxShowAtStartup");
            this.checkBoxShowAtStartup.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowAtStartup.Name = "checkBoxShowAtStartup";
            this.checkBoxShowAtStartup.UseVisualStyleBackColor = true;
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonClose.Name = "buttonClose";
            // 
            // UserGuideDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.checkBoxShowAtStartup);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonPrevious);
            this.Controls.Add(this.labelPage);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserGuideDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPicture)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ZenveNo.UI.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBoxPicture;
        private ZenveNo.UI.Label labelText;
        private ZenveNo.UI.Label labelPage;
        private ZenveNo.UI.Button buttonPrevious;
        private ZenveNo.UI.Button buttonNext;
        private ZenveNo.UI.CheckBox checkBoxShowAtStartup;
        private ZenveNo.UI.Button buttonClose;
    }
}
