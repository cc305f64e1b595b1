using ZenveNo.UI;
namespace AudUIControls
{
    partial class PhonemesSoundOverlay
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhonemesSoundOverlay));
            this.panel1 = new ZenveNo.UI.Panel();
            this.groupBoxFontSize = new ZenveNo.UI.GroupBox();
            this.numericUpDownDisplaySize = new System.Windows.Forms.NumericUpDown();
            this.label2 = new ZenveNo.UI.Label();
            this.flowLayoutPanelItems = new ZenveNo.UI.FlowPanel();
            this.btnDefaultSettings = new ZenveNo.UI.Button();
            this.pictureBoxSample = new System.Windows.Forms.PictureBox();
            this.btnAddNewItem = new ZenveNo.UI.Button();
            this.panel2 = new ZenveNo.UI.Panel();
            this.panel1.SuspendLayout();
            this.groupBoxFontSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDisplaySize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSample)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.groupBoxFontSize);
            this.panel1.Controls.Add(this.btnDefaultSettings);
            this.panel1.Controls.Add(this.pictureBoxSample);
            this.panel1.Controls.Add(this.btnAddNewItem);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBoxFontSize
            // 
            this.groupBoxFontSize.CaptionFormat = ZenveNo.UI.Wrap.Normal;
            this.groupBoxFontSize.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxFontSize.Controls.Add(this.numericUpDownDisplaySize);
            this.groupBoxFontSize.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBoxFontSize, "groupBoxFontSize");
            this.groupBoxFontSize.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxFontSize.Name = "groupBoxFontSize";
            this.groupBoxFontSize.PaintType = ZenveNo.UI.GroupBox.PaintTypes.Overlay;
            this.groupBoxFontSize.TabStop = false;
            // 
            // numericUpDownDisplaySize
            // 
            resources.ApplyResources(this.numericUpDownDisplaySize, "numericUpDownDisplaySize");
            this.numericUpDownDisplaySize.Maximum = new decimal(new int[] {
            28,
            0,
            0,
            0});
            this.numericUpDownDisplaySize.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericUpDownDisplaySize.Name = "numericUpDownDisplaySize";
            this.numericUpDownDisplaySize.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // flowLayoutPanelItems
            // 
            resources.ApplyResources(this.flowLayoutPanelItems, "flowLayoutPanelItems");
            this.flowLayoutPanelItems.Name = "flowLayoutPanelItems";
            // 
            // btnDefaultSettings
            // 
            this.btnDefaultSettings.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.btnDefaultSettings, "btnDefaultSettings");
            this.btnDefaultSettings.Name = "btnDefaultSettings";
            this.btnDefaultSettings.Click += new System.EventHandler(this.BtnDefaultSettingsClick);
            // 
            // pictureBoxSample
            // 
            resources.ApplyResources(this.pictureBoxSample, "pictureBoxSample");
            this.pictureBoxSample.Name = "pictureBoxSample";
            this.pictureBoxSample.TabStop = false;
            // 
            // btnAddNewItem
            // 
            this.btnAddNewItem.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.btnAddNewItem, "btnAddNewItem");
            this.btnAddNewItem.Name = "btnAddNewItem";
            this.btnAddNewItem.Click += new System.EventHandler(this.BtnAddNewItemClick);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(136)))), ((int)(((byte)(181)))), ((int)(((byte)(187)))));
            this.panel2.Controls.Add(this.flowLayoutPanelItems);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // PhonemesSoundOverlay
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.MaximumSize = new System.Drawing.Size(500, 400);
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "PhonemesSoundOverlay";
            this.panel1.ResumeLayout(false);
            this.groupBoxFontSize.ResumeLayout(false);
            this.groupBoxFontSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDisplaySize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSample)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
