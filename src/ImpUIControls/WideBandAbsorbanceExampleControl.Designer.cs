namespace ImpUIControls 
{
    partial class WideBandAbsorbanceExampleControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandAbsorbanceExampleControl));
            this.labelPathologyName = new ZenveNo.UI.Label();
            this.labelMoreInfo = new ZenveNo.UI.Label();
            this.SuspendLayout();
            // 
            // labelPathologyName
            // 
            resources.ApplyResources(this.labelPathologyName, "labelPathologyName");
            this.labelPathologyName.Name = "labelPathologyName";
            this.labelPathologyName.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPathologyName.Trim = false;
            // 
            // labelMoreInfo
            // 
            resources.ApplyResources(this.labelMoreInfo, "labelMoreInfo");
            this.labelMoreInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelMoreInfo.Name = "labelMoreInfo";
            this.labelMoreInfo.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelMoreInfo.Trim = false;
            this.labelMoreInfo.Click += new System.EventHandler(this.labelMoreInfo_Click);
            // 
            // WideBandAbsorbanceExampleControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labelMoreInfo);
            this.Controls.Add(this.labelPathologyName);
            this.DoubleBuffered = true;
            this.Name = "WideBandAbsorbanceExampleControl";
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.WideBandAbsorbanceExampleControl_MouseClick);
            this.Resize += new System.EventHandler(this.WideBandAbsorbanceExampleControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZenveNo.UI.Label labelPathologyName;
        private ZenveNo.UI.Label labelMoreInfo;

    }
}
