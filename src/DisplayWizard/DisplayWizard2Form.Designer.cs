namespace DisplayWizard
{
    partial class DisplayWizard2Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayWizard2Form));
            this.tabControl1 = new ZenveNo.UI.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.checkBoxLockToGrid = new ZenveNo.UI.CheckBox();
            this.comboBoxGridSize = new ZenveNo.UI.ComboBox();
            this.buttonAddView = new ZenveNo.UI.Button();
            this.panel2 = new ZenveNo.UI.Panel();
            this.scrollPanelAvailebelControls = new ZenveNo.UI.ScrollPanel();
            this.scrollPanelTests = new ZenveNo.UI.ScrollPanel();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.buttonSave = new ZenveNo.UI.Button();
            this.tabControl1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.CloseableTabs = true;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.TabColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // checkBoxLockToGrid
            // 
            resources.ApplyResources(this.checkBoxLockToGrid, "checkBoxLockToGrid");
            this.checkBoxLockToGrid.Checked = true;
            this.checkBoxLockToGrid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLockToGrid.ForeColor = System.Drawing.Color.White;
            this.checkBoxLockToGrid.Image = null;
            this.checkBoxLockToGrid.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxLockToGrid.Name = "checkBoxLockToGrid";
            this.checkBoxLockToGrid.UseVisualStyleBackColor = true;
            this.checkBoxLockToGrid.CheckedChanged += new System.EventHandler(this.checkBoxLockToGrid_CheckedChanged);
            // 
            // comboBoxGridSize
            // 
            resources.ApplyResources(this.comboBoxGridSize, "comboBoxGridSize");
            this.comboBoxGridSize.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxGridSize.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxGridSize.FormattingEnabled = true;
            this.comboBoxGridSize.Name = "comboBoxGridSize";
            this.comboBoxGridSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxGridSize_SelectedIndexChanged);
            // 
            // buttonAddView
            // 
            resources.ApplyResources(this.buttonAddView, "buttonAddView");
            this.buttonAddView.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonAddView.Name = "buttonAddView";
            this.buttonAddView.Click += new System.EventHandler(this.buttonAddItem1_Click);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.FromArgb(134, 180, 186);
            this.panel2.Controls.Add(this.buttonAddView);
            this.panel2.Controls.Add(this.checkBoxLockToGrid);
            this.panel2.Controls.Add(this.comboBoxGridSize);
            this.panel2.Name = "panel2";
            this.panel2.RoundCorners = ZenveNo.UI.Corners.BottomRight;
            // 
            // scrollPanelAvailebelControls
            // 
            resources.ApplyResources(this.scrollPanelAvailebelControls, "scrollPanelAvailebelControls");
            this.scrollPanelAvailebelControls.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.scrollPanelAvailebelControls.Name = "scrollPanelAvailebelControls";
            this.scrollPanelAvailebelControls.RoundCorners = ZenveNo.UI.Corners.TopRight;
            this.scrollPanelAvailebelControls.ScrollPaintType = ZenveNo.UI.HScrollBar.PaintTypes.Normal;
            // 
            // scrollPanelTests
            // 
            resources.ApplyResources(this.scrollPanelTests, "scrollPanelTests");
            this.scrollPanelTests.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.scrollPanelTests.Name = "scrollPanelTests";
            this.scrollPanelTests.ScrollPaintType = ZenveNo.UI.HScrollBar.PaintTypes.Normal;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSave.Name = "buttonSave";
            // 
            // DisplayWizard2Form
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.scrollPanelTests);
            this.Controls.Add(this.scrollPanelAvailebelControls);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tabControl1);
            this.Name = "DisplayWizard2Form";
            this.tabControl1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private ZenveNo.UI.CheckBox checkBoxLockToGrid;
        private ZenveNo.UI.ComboBox comboBoxGridSize;
        private ZenveNo.UI.Button buttonAddView;
        private ZenveNo.UI.Panel panel2;
        private ZenveNo.UI.ScrollPanel scrollPanelAvailebelControls;
        private ZenveNo.UI.ScrollPanel scrollPanelTests;
        private ZenveNo.UI.Button buttonCancel;
        private ZenveNo.UI.Button buttonSave;
    }
}
