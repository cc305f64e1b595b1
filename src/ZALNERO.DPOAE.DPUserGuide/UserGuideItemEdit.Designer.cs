namespace ZALNERO.DPOAE.DPUserGuide
{
    partial class UserGuideItemEdit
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGuideItemEdit));
            this.pictureBoxPicture = new System.Windows.Forms.PictureBox();
            this.textBoxText = new ZenveNo.UI.TextBox();
            this.checkBoxShow = new ZenveNo.UI.CheckBox();
            this.buttonRemove = new ZenveNo.UI.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxPicture
            // 
            resources.ApplyResources(this.pictureBoxPicture, "pictureBoxPicture");
            this.pictureBoxPicture.BackColor = System.Drawing.Color.White;
            this.pictureBoxPicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxPicture.Name = "pictureBoxPicture";
            this.pictureBoxPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxPicture.TabStop = false;
            this.pictureBoxPicture.Click += new System.EventHandler(this.pictureBoxPicture_Click);
            // 
            // textBoxText
            // 
            resources.ApplyResources(this.textBoxText, "textBoxText");
            this.textBoxText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxText.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxText.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxText.Multiline = true;
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // checkBoxShow
            // 
            resources.ApplyResources(this.checkBoxShow, "checkBoxShow");
            this.checkBoxShow.ForeColor = System.Drawing.Color.White;
            this.checkBoxShow.Name = "checkBoxShow";
            this.checkBoxShow.UseVisualStyleBackColor = true;
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // UserGuideItemEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.checkBoxShow);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.pictureBoxPicture);
            this.Name = "UserGuideItemEdit";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxPicture;
        private ZenveNo.UI.TextBox textBoxText;
        private ZenveNo.UI.CheckBox checkBoxShow;
        private ZenveNo.UI.Button buttonRemove;
    }
}
