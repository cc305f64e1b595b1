namespace ZALNERO.IMP.ImpTestUIPrint
{
    partial class PrintUIETFNonPerforatedLabels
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIETFNonPerforatedLabels));
            this.curve1Label = new ZenveNo.UI.Label();
            this.curve2Label = new ZenveNo.UI.Label();
            this.curve3Label = new ZenveNo.UI.Label();
            this.SuspendLayout();
            // 
            // curve1Label
            // 
            resources.ApplyResources(this.curve1Label, "curve1Label");
            this.curve1Label.ForeColor = System.Drawing.Color.Black;
            this.curve1Label.Name = "curve1Label";
            this.curve1Label.PaintType = ZenveNo.UI.Label.PaintTypes.ForeColorAndFonts;
            this.curve1Label.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // curve2Label
            // 
            resources.ApplyResources(this.curve2Label, "curve2Label");
            this.curve2Label.ForeColor = System.Drawing.Color.Black;
            this.curve2Label.Name = "curve2Label";
            this.curve2Label.PaintType = ZenveNo.UI.Label.PaintTypes.ForeColorAndFonts;
            this.curve2Label.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // curve3Label
            // 
            resources.ApplyResources(this.curve3Label, "curve3Label");
            this.curve3Label.ForeColor = System.Drawing.Color.Black;
            this.curve3Label.Name = "curve3Label";
            this.curve3Label.PaintType = ZenveNo.UI.Label.PaintTypes.ForeColorAndFonts;
            this.curve3Label.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PrintUIETFNonPerforatedLabels
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.curve3Label);
            this.Controls.Add(this.curve2Label);
            this.Controls.Add(this.curve1Label);
            this.Name = "PrintUIETFNonPerforatedLabels";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        ZenveNo.UI.Label curve1Label;
        ZenveNo.UI.Label curve2Label;
        ZenveNo.UI.Label curve3Label;






    }
}
