namespace ZenveNo.PrintWizard
{
    partial class TemplateEditor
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateEditor));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pageSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxTemplateTypes = new System.Windows.Forms.ToolStripComboBox();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.menuGroupBox1 = new ZenveNo.UI.MenuGroupBox();
            this.toolBox1 = new Spire.Designer.Components.ToolBoxControl();
            this.toolStripBottom = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelPage = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxCurrentPage = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabelOf = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelTotalPages = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonPrevious = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBoxZoom = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonTwoPages = new System.Windows.Forms.ToolStripButton();
            this.toolStripTop = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddPage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemovePage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAlignLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAlignRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAlignTop = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAlignBottom = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHorizontal = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonVertical = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonEqual = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonWidth = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHeight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSendToBack = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBringToFront = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonLock = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonMargins = new System.Windows.Forms.ToolStripButton();
            this.designerForm = new Spire.Designer.FormDesigner();
            this.menuStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.menuGroupBox1.SuspendLayout();
            this.toolStripBottom.SuspendLayout();
            this.toolStripTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.pageSetupToolStripMenuItem,
            this.toolStripComboBoxTemplateTypes});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = ZenveNo.PrintWizard.Properties.Resources.Save;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Image = ZenveNo.PrintWizard.Properties.Resources.Save;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // pageSetupToolStripMenuItem
            // 
            this.pageSetupToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.pageSetupToolStripMenuItem.Image = ZenveNo.PrintWizard.Properties.Resources.PageSetup_16x16;
            this.pageSetupToolStripMenuItem.Name = "pageSetupToolStripMenuItem";
            resources.ApplyResources(this.pageSetupToolStripMenuItem, "pageSetupToolStripMenuItem");
            this.pageSetupToolStripMenuItem.Click += new System.EventHandler(this.pageSetupToolStripMenuItem_Click);
            // 
            // toolStripComboBoxTemplateTypes
            // 
            this.toolStripComboBoxTemplateTypes.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripComboBoxTemplateTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxTemplateTypes.Items.AddRange(new object[] {
            resources.GetString("toolStripComboBoxTemplateTypes.Items"),
            resources.GetString("toolStripComboBoxTemplateTypes.Items1"),
            resources.GetString("toolStripComboBoxTemplateTypes.Items2")});
            this.toolStripComboBoxTemplateTypes.Name = "toolStripComboBoxTemplateTypes";
            resources.ApplyResources(this.toolStripComboBoxTemplateTypes, "toolStripComboBoxTemplateTypes");
            this.toolStripComboBoxTemplateTypes.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxTemplateTypes_SelectedIndexChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.menuGroupBox1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // menuGroupBox1
            // 
            resources.ApplyResources(this.menuGroupBox1, "menuGroupBox1");
            this.menuGroupBox1.CanToggle = false;
            this.menuGroupBox1.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox1.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
            this.menuGroupBox1.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Flat;
            this.menuGroupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox1.Controls.Add(this.toolBox1);
            this.menuGroupBox1.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox1.HideControlsInCaption = false;
            this.menuGroupBox1.Name = "menuGroupBox1";
            // 
            // toolBox1
            // 
            this.toolBox1.AllowDrop = true;
            this.toolBox1.BackColor = System.Drawing.Color.Transparent;
            this.toolBox1.DefaultCategory = "General";
            resources.ApplyResources(this.toolBox1, "toolBox1");
            this.toolBox1.ForeColor = System.Drawing.Color.Black;
            this.toolBox1.FormDesigner = null;
            this.toolBox1.Name = "toolBox1";
            this.toolBox1.SelectedCategory = "General";
            this.toolBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.designerForm_KeyDown);
            // 
            // toolStripBottom
            // 
            resources.ApplyResources(this.toolStripBottom, "toolStripBottom");
            this.toolStripBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelPage,
            this.toolStripTextBoxCurrentPage,
            this.toolStripLabelOf,
            this.toolStripLabelTotalPages,
            this.toolStripButtonPrevious,
            this.toolStripButtonNext,
            this.toolStripComboBoxZoom,
            this.toolStripButtonTwoPages});
            this.toolStripBottom.Name = "toolStripBottom";
            // 
            // toolStripLabelPage
            // 
            this.toolStripLabelPage.Margin = new System.Windows.Forms.Padding(0, 1, 4, 2);
            this.toolStripLabelPage.Name = "toolStripLabelPage";
            resources.ApplyResources(this.toolStripLabelPage, "toolStripLabelPage");
            // 
            // toolStripTextBoxCurrentPage
            // 
            this.toolStripTextBoxCurrentPage.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.toolStripTextBoxCurrentPage.Name = "toolStripTextBoxCurrentPage";
            resources.ApplyResources(this.toolStripTextBoxCurrentPage, "toolStripTextBoxCurrentPage");
            this.toolStripTextBoxCurrentPage.TextChanged += new System.EventHandler(this.toolStripTextBoxCurrentPage_TextChanged);
            // 
            // toolStripLabelOf
            // 
            this.toolStripLabelOf.Margin = new System.Windows.Forms.Padding(0, 1, 4, 2);
            this.toolStripLabelOf.Name = "toolStripLabelOf";
            resources.ApplyResources(this.toolStripLabelOf, "toolStripLabelOf");
            // 
            // toolStripLabelTotalPages
            // 
            this.toolStripLabelTotalPages.Margin = new System.Windows.Forms.Padding(0, 1, 4, 2);
            this.toolStripLabelTotalPages.Name = "toolStripLabelTotalPages";
            resources.ApplyResources(this.toolStripLabelTotalPages, "toolStripLabelTotalPages");
            // 
            // toolStripButtonPrevious
            // 
            this.toolStripButtonPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrevious.Image = ZenveNo.PrintWizard.Properties.Resources.Previous;
            resources.ApplyResources(this.toolStripButtonPrevious, "toolStripButtonPrevious");
            this.toolStripButtonPrevious.Name = "toolStripButtonPrevious";
            this.toolStripButtonPrevious.Click += new System.EventHandler(this.toolStripButtonPrevious_Click);
            // 
            // toolStripButtonNext
            // 
            this.toolStripButtonNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNext.Image = ZenveNo.PrintWizard.Properties.Resources.Next;
            resources.ApplyResources(this.toolStripButtonNext, "toolStripButtonNext");
            this.toolStripButtonNext.Name = "toolStripButtonNext";
            this.toolStripButtonNext.Click += new System.EventHandler(this.toolStripLabelNextPage_Click);
            // 
            // toolStripComboBoxZoom
            // 
            this.toolStripComboBoxZoom.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripComboBoxZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxZoom.Items.AddRange(new object[] {
            resources.GetString("toolStripComboBoxZoom.Items"),
            resources.GetString("toolStripComboBoxZoom.Items1"),
            resources.GetString("toolStripComboBoxZoom.Items2"),
            resources.GetString("toolStripComboBoxZoom.Items3"),
            resources.GetString("toolStripComboBoxZoom.Items4"),
            resources.GetString("toolStripComboBoxZoom.Items5"),
            resources.GetString("toolStripComboBoxZoom.Items6")});
            this.toolStripComboBoxZoom.Name = "toolStripComboBoxZoom";
            resources.ApplyResources(this.toolStripComboBoxZoom, "toolStripComboBoxZoom");
            this.toolStripComboBoxZoom.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxZoom_SelectedIndexChanged);
            // 
            // toolStripButtonTwoPages
            // 
            this.toolStripButtonTwoPages.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonTwoPages.CheckOnClick = true;
            this.toolStripButtonTwoPages.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonTwoPages, "toolStripButtonTwoPages");
            this.toolStripButtonTwoPages.Image = ZenveNo.PrintWizard.Properties.Resources.TwoPages;
            this.toolStripButtonTwoPages.Name = "toolStripButtonTwoPages";
            this.toolStripButtonTwoPages.CheckedChanged += new System.EventHandler(this.toolStripButtonTwoPages_CheckedChanged);
            // 
            // toolStripTop
            // 
            this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddPage,
            this.toolStripButtonRemovePage,
            this.toolStripSeparator1,
            this.toolStripButtonAlignLeft,
            this.toolStripButtonAlignRight,
            this.toolStripButtonAlignTop,
            this.toolStripButtonAlignBottom,
            this.toolStripButtonHorizontal,
            this.toolStripButtonVertical,
            this.toolStripSeparator3,
            this.toolStripButtonEqual,
            this.toolStripButtonWidth,
            this.toolStripButtonHeight,
            this.toolStripSeparator2,
            this.toolStripButtonSendToBack,
            this.toolStripButtonBringToFront,
            this.toolStripSeparator5,
            this.toolStripButtonLock,
            this.toolStripSeparator4,
            this.toolStripButtonMargins});
            resources.ApplyResources(this.toolStripTop, "toolStripTop");
            this.toolStripTop.Name = "toolStripTop";
            // 
            // toolStripButtonAddPage
            // 
            this.toolStripButtonAddPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddPage.Image = ZenveNo.PrintWizard.Properties.Resources.PageAdd_24x24;
            resources.ApplyResources(this.toolStripButtonAddPage, "toolStripButtonAddPage");
            this.toolStripButtonAddPage.Name = "toolStripButtonAddPage";
            this.toolStripButtonAddPage.Click += new System.EventHandler(this.toolStripButtonAddPage_Click);
            // 
            // toolStripButtonRemovePage
            // 
            this.toolStripButtonRemovePage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonRemovePage, "toolStripButtonRemovePage");
            this.toolStripButtonRemovePage.Image = ZenveNo.PrintWizard.Properties.Resources.PageRemove_24x24;
            this.toolStripButtonRemovePage.Name = "toolStripButtonRemovePage";
            this.toolStripButtonRemovePage.Click += new System.EventHandler(this.toolStripButtonRemovePage_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonAlignLeft
            // 
            this.toolStripButtonAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignLeft.Image = ZenveNo.PrintWizard.Properties.Resources.AlignLeft_24x24;
            resources.ApplyResources(this.toolStripButtonAlignLeft, "toolStripButtonAlignLeft");
            this.toolStripButtonAlignLeft.Name = "toolStripButtonAlignLeft";
            this.toolStripButtonAlignLeft.Click += new System.EventHandler(this.toolStripButtonAlignLeft_Click);
            // 
            // toolStripButtonAlignRight
            // 
            this.toolStripButtonAlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignRight.Image = ZenveNo.PrintWizard.Properties.Resources.AlignRight_24x24;
            resources.ApplyResources(this.toolStripButtonAlignRight, "toolStripButtonAlignRight");
            this.toolStripButtonAlignRight.Name = "toolStripButtonAlignRight";
            this.toolStripButtonAlignRight.Click += new System.EventHandler(this.toolStripButtonAlignRight_Click);
            // 
            // toolStripButtonAlignTop
            // 
            this.toolStripButtonAlignTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignTop.Image = ZenveNo.PrintWizard.Properties.Resources.AlignTop_24x24;
            resources.ApplyResources(this.toolStripButtonAlignTop, "toolStripButtonAlignTop");
            this.toolStripButtonAlignTop.Name = "toolStripButtonAlignTop";
            this.toolStripButtonAlignTop.Click += new System.EventHandler(this.toolStripButtonAlignTop_Click);
            // 
            // toolStripButtonAlignBottom
            // 
            this.toolStripButtonAlignBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignBottom.Image = ZenveNo.PrintWizard.Properties.Resources.AlignBottom_24x24;
            resources.ApplyResources(this.toolStripButtonAlignBottom, "toolStripButtonAlignBottom");
            this.toolStripButtonAlignBottom.Name = "toolStripButtonAlignBottom";
            this.toolStripButtonAlignBottom.Click += new System.EventHandler(this.toolStripButtonAlignBottom_Click);
            // 
            // toolStripButtonHorizontal
            // 
            this.toolStripButtonHorizontal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonHorizontal.Image = ZenveNo.PrintWizard.Properties.Resources.AlignHorizontal_24x24;
            resources.ApplyResources(this.toolStripButtonHorizontal, "toolStripButtonHorizontal");
            this.toolStripButtonHorizontal.Name = "toolStripButtonHorizontal";
            this.toolStripButtonHorizontal.Click += new System.EventHandler(this.toolStripButtonHorizontal_Click);
            // 
            // toolStripButtonVertical
            // 
            this.toolStripButtonVertical.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonVertical.Image = ZenveNo.PrintWizard.Properties.Resources.AlignVertical_24x24;
            resources.ApplyResources(this.toolStripButtonVertical, "toolStripButtonVertical");
            this.toolStripButtonVertical.Name = "toolStripButtonVertical";
            this.toolStripButtonVertical.Click += new System.EventHandler(this.toolStripButtonVertical_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripButtonEqual
            // 
            this.toolStripButtonEqual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEqual.Image = ZenveNo.PrintWizard.Properties.Resources.AlignFill_24x24;
            resources.ApplyResources(this.toolStripButtonEqual, "toolStripButtonEqual");
            this.toolStripButtonEqual.Name = "toolStripButtonEqual";
            this.toolStripButtonEqual.Click += new System.EventHandler(this.toolStripButtonEqual_Click);
            // 
            // toolStripButtonWidth
            // 
            this.toolStripButtonWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonWidth.Image = ZenveNo.PrintWizard.Properties.Resources.AlignWidth_24x24;
            resources.ApplyResources(this.toolStripButtonWidth, "toolStripButtonWidth");
            this.toolStripButtonWidth.Name = "toolStripButtonWidth";
            this.toolStripButtonWidth.Click += new System.EventHandler(this.toolStripButtonWidth_Click);
            // 
            // toolStripButtonHeight
            // 
            this.toolStripButtonHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonHeight.Image = ZenveNo.PrintWizard.Properties.Resources.AlignHeight_24x24;
            resources.ApplyResources(this.toolStripButtonHeight, "toolStripButtonHeight");
            this.toolStripButtonHeight.Name = "toolStripButtonHeight";
            this.toolStripButtonHeight.Click += new System.EventHandler(this.toolStripButtonHeight_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonSendToBack
            // 
            this.toolStripButtonSendToBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonSendToBack, "toolStripButtonSendToBack");
            this.toolStripButtonSendToBack.Name = "toolStripButtonSendToBack";
            this.toolStripButtonSendToBack.Click += new System.EventHandler(this.toolStripButtonSendToFront_Click);
            // 
            // toolStripButtonBringToFront
            // 
            this.toolStripButtonBringToFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonBringToFront, "toolStripButtonBringToFront");
            this.toolStripButtonBringToFront.Name = "toolStripButtonBringToFront";
            this.toolStripButtonBringToFront.Click += new System.EventHandler(this.toolStripButtonBringToFront_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripButtonLock
            // 
            this.toolStripButtonLock.CheckOnClick = true;
            this.toolStripButtonLock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonLock, "toolStripButtonLock");
            this.toolStripButtonLock.Name = "toolStripButtonLock";
            this.toolStripButtonLock.CheckedChanged += new System.EventHandler(this.toolStripButtonLock_CheckedChanged);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripButtonMargins
            // 
            this.toolStripButtonMargins.CheckOnClick = true;
            this.toolStripButtonMargins.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonMargins, "toolStripButtonMargins");
            this.toolStripButtonMargins.Name = "toolStripButtonMargins";
            this.toolStripButtonMargins.CheckStateChanged += new System.EventHandler(this.toolStripButtonMargins_CheckStateChanged);
            // 
            // designerForm
            // 
            this.designerForm.AllowSmartTags = false;
            this.designerForm.DesignedForm = null;
            this.designerForm.GridSize = new System.Drawing.Size(8, 8);
            this.designerForm.PropertyGrid = null;
            this.designerForm.ShowGrid = false;
            this.designerForm.SnapToGrid = false;
            this.designerForm.XMLForm = "";
            // 
            // TemplateEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.toolStripTop);
            this.Controls.Add(this.toolStripBottom);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "TemplateEditor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TemplateEditor_FormClosing);
            this.Load += new System.EventHandler(this.TemplateEditor_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.designerForm_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.menuGroupBox1.ResumeLayout(false);
            this.toolStripBottom.ResumeLayout(false);
            this.toolStripBottom.PerformLayout();
            this.toolStripTop.ResumeLayout(false);
            this.toolStripTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStrip toolStripBottom;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPage;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxCurrentPage;
        private System.Windows.Forms.ToolStripLabel toolStripLabelOf;
        private System.Windows.Forms.ToolStripLabel toolStripLabelTotalPages;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrevious;
        private System.Windows.Forms.ToolStripButton toolStripButtonNext;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxZoom;
        private System.Windows.Forms.ToolStripButton toolStripButtonTwoPages;
        private System.Windows.Forms.ToolStrip toolStripTop;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddPage;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemovePage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAlignLeft;
        private System.Windows.Forms.ToolStripButton toolStripButtonAlignRight;
        private System.Windows.Forms.ToolStripButton toolStripButtonAlignTop;
        private System.Windows.Forms.ToolStripButton toolStripButtonAlignBottom;
        private System.Windows.Forms.ToolStripButton toolStripButtonHorizontal;
        private System.Windows.Forms.ToolStripButton toolStripButtonVertical;
        private System.Windows.Forms.ToolStripButton toolStripButtonEqual;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonLock;
        private System.Windows.Forms.ToolStripButton toolStripButtonWidth;
        private System.Windows.Forms.ToolStripButton toolStripButtonHeight;
        private Spire.Designer.FormDesigner designerForm;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private ZenveNo.UI.MenuGroupBox menuGroupBox1;
        private Spire.Designer.Components.ToolBoxControl toolBox1;
        private System.Windows.Forms.ToolStripMenuItem pageSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonMargins;
        private System.Windows.Forms.ToolStripButton toolStripButtonSendToBack;
        private System.Windows.Forms.ToolStripButton toolStripButtonBringToFront;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxTemplateTypes;
    }
}
