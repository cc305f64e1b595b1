namespace DisplayWizard
{
    partial class DisplayWizardItem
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayWizardItem));
            this.content = new ZenveNo.UI.Panel();
            this.iconButton1 = new ZenveNo.UI.IconButton();
            this.content.SuspendLayout();
            this.SuspendLayout();
            // 
            // content
            // 
            resources.ApplyResources(this.content, "content");
            this.content.BackColor = System.Drawing.Color.White;
            this.content.Controls.Add(this.iconButton1);
            this.content.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.content.Name = "content";
            this.content.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // iconButton1
            // 
            resources.ApplyResources(this.iconButton1, "iconButton1");
            this.iconButton1.Cursor = System.Windows.Forms.Cursors.Default;
            this.iconButton1.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.iconButton1.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButton1.Image = global::DisplayWizard.Properties.Resources.RemoveItem2;
            this.iconButton1.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButton1.Name = "iconButton1";
            this.iconButton1.Click += new System.EventHandler(this.iconButton1_Click);
            // 
            // DisplayWizardItem
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackColor1 = System.Drawing.Color.Gray;
            this.BackColor2 = System.Drawing.Color.Gray;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.content);
            this.Name = "DisplayWizardItem";
            this.DoubleClick += new System.EventHandler(this.DisplayWizardItem_DoubleClick);
            this.MouseLeave += new System.EventHandler(this.DisplayWizardItem_MouseLeave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DisplayWizardItem_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DisplayWizardItem_MouseUp);
            this.MouseEnter += new System.EventHandler(this.DisplayWizardItem_MouseEnter);
            this.content.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.Panel content;
        private ZenveNo.UI.IconButton iconButton1;
    }
}
