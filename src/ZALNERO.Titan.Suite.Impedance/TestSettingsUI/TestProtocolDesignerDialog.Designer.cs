namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    partial class TestProtocolDesignerDialog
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestProtocolDesignerDialog));
            this.pauseDialog2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseDialog3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sweptProbeToneDialogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.reflexDialogVersion2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.okButton = new ZenveNo.UI.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cancelButton = new ZenveNo.UI.Button();
            this.groupBox2 = new ZenveNo.UI.GroupBox();
            this.testSelectionListView = new ZenveNo.UI.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.displayWizardButton = new ZenveNo.UI.Button();
            this.importButton = new ZenveNo.UI.Button();
            this.exportButton = new ZenveNo.UI.Button();
            this.label1 = new ZenveNo.UI.Label();
            this.newButton = new ZenveNo.UI.Button();
            this.deleteButton = new ZenveNo.UI.Button();
            this.testComboBox = new ZenveNo.UI.ComboBox();
            this.settingsButton = new ZenveNo.UI.Button();
            this.removeTestButton = new ZenveNo.UI.Button();
            this.selectedListView = new ZenveNo.UI.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.printWizardButton = new ZenveNo.UI.Button();
            this.downButton = new ZenveNo.UI.Button();
            this.upButton = new ZenveNo.UI.Button();
            this.groupBox3 = new ZenveNo.UI.GroupBox();
            this.addButton = new ZenveNo.UI.Button();
            this.applyButton = new ZenveNo.UI.Button();
            this.ExportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.ImportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pauseDialog2ToolStripMenuItem
            // 
            this.pauseDialog2ToolStripMenuItem.Name = "pauseDialog2ToolStripMenuItem";
            resources.ApplyResources(this.pauseDialog2ToolStripMenuItem, "pauseDialog2ToolStripMenuItem");
            // 
            // pauseDialog3ToolStripMenuItem
            // 
            this.pauseDialog3ToolStripMenuItem.Name = "pauseDialog3ToolStripMenuItem";
            resources.ApplyResources(this.pauseDialog3ToolStripMenuItem, "pauseDialog3ToolStripMenuItem");
            // 
            // sweptProbeToneDialogToolStripMenuItem
            // 
            this.sweptProbeToneDialogToolStripMenuItem.Name = "sweptProbeToneDialogToolStripMenuItem";
            resources.ApplyResources(this.sweptProbeToneDialogToolStripMenuItem, "sweptProbeToneDialogToolStripMenuItem");
            // 
            // reflexDialogVersion2ToolStripMenuItem
            // 
            this.reflexDialogVersion2ToolStripMenuItem.Name = "reflexDialogVersion2ToolStripMenuItem";
            resources.ApplyResources(this.reflexDialogVersion2ToolStripMenuItem, "reflexDialogVersion2ToolStripMenuItem");
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.OK_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reflexDialogVersion2ToolStripMenuItem,
            this.pauseDialog2ToolStripMenuItem,
            this.pauseDialog3ToolStripMenuItem,
            this.sweptProbeToneDialogToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.testSelectionListView);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // testSelectionListView
            // 
            resources.ApplyResources(this.testSelectionListView, "testSelectionListView");
            this.testSelectionListView.AllowDrop = true;
            this.testSelectionListView.AutoArrange = false;
            this.testSelectionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.testSelectionListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.testSelectionListView.FullRowSelect = true;
            this.testSelectionListView.HideSelection = false;
            this.testSelectionListView.LargeImageList = this.imageList1;
            this.testSelectionListView.Name = "testSelectionListView";
            this.testSelectionListView.Scrollable = false;
            this.testSelectionListView.ShowGroups = false;
            this.testSelectionListView.ShowItemToolTips = true;
            this.testSelectionListView.SmallImageList = this.imageList1;
            this.testSelectionListView.TileSize = new System.Drawing.Size(250, 22);
            this.testSelectionListView.UseCompatibleStateImageBehavior = false;
            this.testSelectionListView.SelectedIndexChanged += new System.EventHandler(this.testSelectionListView_SelectedIndexChanged);
            this.testSelectionListView.DoubleClick += new System.EventHandler(this.testSelectionListView_DoubleClick);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            this.imageList1.Images.SetKeyName(9, "");
            this.imageList1.Images.SetKeyName(10, "");
            this.imageList1.Images.SetKeyName(11, "");
            this.imageList1.Images.SetKeyName(12, "");
            // 
            // displayWizardButton
            // 
            this.displayWizardButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.displayWizardButton, "displayWizardButton");
            this.displayWizardButton.Name = "displayWizardButton";
            this.displayWizardButton.Click += new System.EventHandler(this.displayWizardButton_Click);
            // 
            // importButton
            // 
            this.importButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.importButton, "importButton");
            this.importButton.Name = "importButton";
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // exportButton
            // 
            this.exportButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.exportButton, "exportButton");
            this.exportButton.Name = "exportButton";
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // label1
            // 
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // newButton
            // 
            this.newButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.newButton, "newButton");
            this.newButton.Name = "newButton";
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Click += new System.EventHandler(this.removeProtocolButton_Click);
            // 
            // testComboBox
            // 
            this.testComboBox.AllowDrop = true;
            this.testComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.testComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.testComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            resources.ApplyResources(this.testComboBox, "testComboBox");
            this.testComboBox.Name = "testComboBox";
            this.testComboBox.SelectionChangeCommitted += new System.EventHandler(this.testComboBox_SelectionChangeCommitted);
            this.testComboBox.TextUpdate += new System.EventHandler(this.testComboBox_TextUpdate);
            this.testComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.testComboBox_KeyUp);
            // 
            // settingsButton
            // 
            this.settingsButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.settingsButton, "settingsButton");
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            // 
            // removeTestButton
            // 
            this.removeTestButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.removeTestButton, "removeTestButton");
            this.removeTestButton.Name = "removeTestButton";
            this.removeTestButton.Click += new System.EventHandler(this.removeTestButton_Click);
            // 
            // selectedListView
            // 
            resources.ApplyResources(this.selectedListView, "selectedListView");
            this.selectedListView.AllowColumnReorder = true;
            this.selectedListView.AllowDrop = true;
            this.selectedListView.AutoArrange = false;
            this.selectedListView.CheckBoxes = true;
            this.selectedListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.selectedListView.FullRowSelect = true;
            this.selectedListView.HideSelection = false;
            this.selectedListView.LargeImageList = this.imageList1;
            this.selectedListView.MultiSelect = false;
            this.selectedListView.Name = "selectedListView";
            this.selectedListView.ShowGroups = false;
            this.selectedListView.SmallImageList = this.imageList1;
            this.selectedListView.TileSize = new System.Drawing.Size(250, 22);
            this.selectedListView.UseCompatibleStateImageBehavior = false;
            this.selectedListView.SelectedIndexChanged += new System.EventHandler(this.selectedListView_SelectedIndexChanged);
            this.selectedListView.DoubleClick += new System.EventHandler(this.selectedListView_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Name = "columnHeader1";
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.printWizardButton);
            this.groupBox1.Controls.Add(this.downButton);
            this.groupBox1.Controls.Add(this.upButton);
            this.groupBox1.Controls.Add(this.displayWizardButton);
            this.groupBox1.Controls.Add(this.selectedListView);
            this.groupBox1.Controls.Add(this.removeTestButton);
            this.groupBox1.Controls.Add(this.settingsButton);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // printWizardButton
            // 
            this.printWizardButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.printWizardButton, "printWizardButton");
            this.printWizardButton.Name = "printWizardButton";
            this.printWizardButton.Click += new System.EventHandler(this.printWizardButton_Click);
            // 
            // downButton
            // 
            resources.ApplyResources(this.downButton, "downButton");
            this.downButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.downButton.Name = "downButton";
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // upButton
            // 
            resources.ApplyResources(this.upButton, "upButton");
            this.upButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.upButton.Name = "upButton";
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.addButton);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.groupBox1);
            this.groupBox3.Controls.Add(this.importButton);
            this.groupBox3.Controls.Add(this.groupBox2);
            this.groupBox3.Controls.Add(this.testComboBox);
            this.groupBox3.Controls.Add(this.exportButton);
            this.groupBox3.Controls.Add(this.newButton);
            this.groupBox3.Controls.Add(this.deleteButton);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.addButton.Name = "addButton";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.applyButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.applyButton.Name = "applyButton";
            this.applyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ImportFileDialog
            // 
            this.ImportFileDialog.FileName = "openFileDialog1";
            // 
            // TestProtocolDesignerDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestProtocolDesignerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.TestProtocolDesignerDialog_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ToolStripMenuItem pauseDialog2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauseDialog3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sweptProbeToneDialogToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private ZenveNo.UI.ListView testSelectionListView;
        private ZenveNo.UI.GroupBox groupBox2;
        private ZenveNo.UI.Button displayWizardButton;
        private System.Windows.Forms.ToolStripMenuItem reflexDialogVersion2ToolStripMenuItem;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Button newButton;
        private ZenveNo.UI.Button deleteButton;
        public ZenveNo.UI.ComboBox testComboBox;
        private ZenveNo.UI.Button importButton;
        private ZenveNo.UI.Button exportButton;
        private ZenveNo.UI.Button okButton;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private ZenveNo.UI.Button cancelButton;
        private ZenveNo.UI.Button settingsButton;
        private ZenveNo.UI.Button removeTestButton;
        private ZenveNo.UI.ListView selectedListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.GroupBox groupBox3;
        private ZenveNo.UI.Button applyButton;
        private System.Windows.Forms.SaveFileDialog ExportFileDialog;
        private System.Windows.Forms.OpenFileDialog ImportFileDialog;
        private ZenveNo.UI.Button downButton;
        private ZenveNo.UI.Button upButton;
        private ZenveNo.UI.Button addButton;
        private ZenveNo.UI.Button printWizardButton;
        private System.Windows.Forms.ImageList imageList1;
    }
}
