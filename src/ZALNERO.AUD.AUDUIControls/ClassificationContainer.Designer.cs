namespace ZALNERO.AUD.AUDUIControls
{
    partial class ClassificationContainer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClassificationContainer));
            this.panel1 = new ZenveNo.UI.Panel();
            this.ClassificationPanel = new ZenveNo.UI.FlowPanel();
            this.checkBoxSpeechShowClassification = new ZenveNo.UI.CheckBox();
            this.btnAddNewClassification = new ZenveNo.UI.Button();
            this.button1 = new ZenveNo.UI.Button();
            this.panel2 = new ZenveNo.UI.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.checkBoxSpeechShowClassification);
            this.panel1.Controls.Add(this.btnAddNewClassification);
            this.panel1.Controls.Add(this.button1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // ClassificationPanel
            // 
            resources.ApplyResources(this.ClassificationPanel, "ClassificationPanel");
            this.ClassificationPanel.Name = "ClassificationPanel";
            // 
            // checkBoxSpeechShowClassification
            // 
            resources.ApplyResources(this.checkBoxSpeechShowClassification, "checkBoxSpeechShowClassification");
            this.checkBoxSpeechShowClassification.ForeColor = System.Drawing.Color.White;
            this.checkBoxSpeechShowClassification.Image = null;
            this.checkBoxSpeechShowClassification.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxSpeechShowClassification.Name = "checkBoxSpeechShowClassification";
            this.checkBoxSpeechShowClassification.UseVisualStyleBackColor = true;
            this.checkBoxSpeechShowClassification.CheckedChanged += new System.EventHandler(this.CheckBoxSpeechShowClassificationCheckedChanged);
            // 
            // btnAddNewClassification
            // 
            resources.ApplyResources(this.btnAddNewClassification, "btnAddNewClassification");
            this.btnAddNewClassification.ImageTransparentColor = System.Drawing.Color.Empty;
            this.btnAddNewClassification.Name = "btnAddNewClassification";
            this.btnAddNewClassification.Click += new System.EventHandler(this.BtnAddNewClassificationClick);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.ImageTransparentColor = System.Drawing.Color.Empty;
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.Button1Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(136)))), ((int)(((byte)(181)))), ((int)(((byte)(187)))));
            this.panel2.Controls.Add(this.ClassificationPanel);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // ClassificationContainer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.MaximumSize = new System.Drawing.Size(500, 430);
            this.MinimumSize = new System.Drawing.Size(500, 430);
            this.Name = "ClassificationContainer";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.Button btnAddNewClassification;
        private ZenveNo.UI.FlowPanel ClassificationPanel;
        private ZenveNo.UI.Button button1;
        private ZenveNo.UI.CheckBox checkBoxSpeechShowClassification;
        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.Panel panel2;
    }
}
