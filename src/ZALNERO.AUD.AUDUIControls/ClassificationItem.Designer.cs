namespace ZALNERO.AUD.AUDUIControls
{
    partial class ClassificationItem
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClassificationItem));
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.panel1 = new ZenveNo.UI.Panel();
            this.txtName = new ZenveNo.UI.TextBox();
            this.numericUpDownMin = new System.Windows.Forms.NumericUpDown();
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.label2 = new ZenveNo.UI.Label();
            this.colorDisplay = new ZenveNo.UI.Label();
            this.numericUpDownMax = new System.Windows.Forms.NumericUpDown();
            this.label3 = new ZenveNo.UI.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMax)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Controls.Add(this.numericUpDownMin);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.colorDisplay);
            this.panel1.Controls.Add(this.numericUpDownMax);
            this.panel1.Controls.Add(this.label3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // txtName
            // 
            this.txtName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.txtName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.txtName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.Name = "txtName";
            this.txtName.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // numericUpDownMin
            // 
            this.numericUpDownMin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.numericUpDownMin, "numericUpDownMin");
            this.numericUpDownMin.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numericUpDownMin.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.numericUpDownMin.Name = "numericUpDownMin";
            // 
            // btnClose
            // 
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.Image = ZALNERO.AUD.AUDUIControls.Properties.Resources.Cross;
            this.btnClose.InitialImage = null;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.TabStop = false;
            this.btnClose.Click += new System.EventHandler(this.BtnCloseClick);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // colorDisplay
            // 
            this.colorDisplay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.colorDisplay.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.colorDisplay, "colorDisplay");
            this.colorDisplay.Name = "colorDisplay";
            this.colorDisplay.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.colorDisplay.Click += new System.EventHandler(this.ColorDisplayClick);
            // 
            // numericUpDownMax
            // 
            this.numericUpDownMax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.numericUpDownMax, "numericUpDownMax");
            this.numericUpDownMax.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numericUpDownMax.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.numericUpDownMax.Name = "numericUpDownMax";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ClassificationItem
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.Name = "ClassificationItem";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMax)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NumericUpDown numericUpDownMin;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDownMax;
        private ZenveNo.UI.Label colorDisplay;
        private System.Windows.Forms.PictureBox btnClose;
        private ZenveNo.UI.TextBox txtName;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private ZenveNo.UI.Panel panel1;
    }
}
