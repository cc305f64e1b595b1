namespace ZALNERO.TEOAE.TESettingsUI
{
    partial class ProtocolSetupDialog
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolSetupDialog));
            this.importButton = new ZenveNo.UI.Button();
            this.groupBox2 = new ZenveNo.UI.GroupBox();
            this.testSelectionListView = new ZenveNo.UI.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.selectedListView = new ZenveNo.UI.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.labelSelectedProtocol = new ZenveNo.UI.Label();
            this.removeTestButton = new ZenveNo.UI.Button();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.printWizButton = new ZenveNo.UI.Button();
            this.displayWizButton = new ZenveNo.UI.Button();
            this.downButton = new ZenveNo.UI.Button();
            this.upButton = new ZenveNo.UI.Button();
            this.settingsButton = new ZenveNo.UI.Button();
            this.groupBox3 = new ZenveNo.UI.GroupBox();
            this.deleteButton = new ZenveNo.UI.Button();
            this.addButton = new ZenveNo.UI.Button();
            this.selectedProtocolComboBox = new ZenveNo.UI.ComboBox();
            this.exportButton = new ZenveNo.UI.Button();
            this.newButton = new ZenveNo.UI.Button();
            this.buttonApply = new ZenveNo.UI.Button();
            this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.buttonOk = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.ImportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new ZenveNo.UI.ToolTip();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // importButton
            // 
            this.importButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.importButton, "importButton");
            this.importButton.Name = "importButton";
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = default(ZenveNo.UI.Wrap);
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
            this.testSelectionListView.MultiSelect = false;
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
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // selectedListView
            // 
            resources.ApplyResources(this.selectedListView, "selectedListView");
            this.selectedListView.AllowDrop = true;
            this.selectedListView.AutoArrange = false;
            this.selectedListView.CheckBoxes = true;
            this.selectedListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.selectedListView.DoubleClickDoesCheck = false;
            this.selectedListView.FullRowSelect = true;
            this.selectedListView.HideSelection = false;
            this.selectedListView.LargeImageList = this.imageList1;
            this.selectedListView.MultiSelect = false;
            this.selectedListView.Name = "selectedListView";
            this.selectedListView.ShowGroups = false;
            this.selectedListView.ShowItemToolTips = true;
            this.selectedListView.SmallImageList = this.imageList1;
            this.selectedListView.TileSize = new System.Drawing.Size(250, 22);
            this.toolTip1.SetToolTip(this.selectedListView, resources.GetString("selectedListView.ToolTip"));
            this.selectedListView.UseCompatibleStateImageBehavior = false;
            this.selectedListView.SelectedIndexChanged += new System.EventHandler(this.selectedListView_SelectedIndexChanged);
            this.selectedListView.DoubleClick += new System.EventHandler(this.selectedListView_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Name = "columnHeader1";
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // labelSelectedProtocol
            // 
            this.labelSelectedProtocol.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelSelectedProtocol.BorderWidth = 1F;
            resources.ApplyResources(this.labelSelectedProtocol, "labelSelectedProtocol");
            this.labelSelectedProtocol.Name = "labelSelectedProtocol";
            this.labelSelectedProtocol.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // removeTestButton
            // 
            resources.ApplyResources(this.removeTestButton, "removeTestButton");
            this.removeTestButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.removeTestButton.Name = "removeTestButton";
            this.removeTestButton.Click += new System.EventHandler(this.removeTestButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.printWizButton);
            this.groupBox1.Controls.Add(this.displayWizButton);
            this.groupBox1.Controls.Add(this.downButton);
            this.groupBox1.Controls.Add(this.upButton);
            this.groupBox1.Controls.Add(this.selectedListView);
            this.groupBox1.Controls.Add(this.removeTestButton);
            this.groupBox1.Controls.Add(this.settingsButton);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // printWizButton
            // 
            resources.ApplyResources(this.printWizButton, "printWizButton");
            this.printWizButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.printWizButton.Name = "printWizButton";
            this.printWizButton.Click += new System.EventHandler(this.printWizButton_Click);
            // 
            // displayWizButton
            // 
            resources.ApplyResources(this.displayWizButton, "displayWizButton");
            this.displayWizButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.displayWizButton.Name = "displayWizButton";
            this.displayWizButton.Click += new System.EventHandler(this.displayWizButton_Click);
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
            // settingsButton
            // 
            resources.ApplyResources(this.settingsButton, "settingsButton");
            this.settingsButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.deleteButton);
            this.groupBox3.Controls.Add(this.addButton);
            this.groupBox3.Controls.Add(this.labelSelectedProtocol);
            this.groupBox3.Controls.Add(this.groupBox1);
            this.groupBox3.Controls.Add(this.importButton);
            this.groupBox3.Controls.Add(this.groupBox2);
            this.groupBox3.Controls.Add(this.selectedProtocolComboBox);
            this.groupBox3.Controls.Add(this.exportButton);
            this.groupBox3.Controls.Add(this.newButton);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.addButton.Name = "addButton";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // selectedProtocolComboBox
            // 
            this.selectedProtocolComboBox.AllowDrop = true;
            this.selectedProtocolComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.selectedProtocolComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.selectedProtocolComboBox, "selectedProtocolComboBox");
            this.selectedProtocolComboBox.Name = "selectedProtocolComboBox";
            this.selectedProtocolComboBox.SelectedIndexChanged += new System.EventHandler(this.selectedProtocolComboBox_SelectedIndexChanged);
            this.selectedProtocolComboBox.TextUpdate += new System.EventHandler(this.selectedProtocolComboBox_TextUpdate);
            // 
            // exportButton
            // 
            resources.ApplyResources(this.exportButton, "exportButton");
            this.exportButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.exportButton.Name = "exportButton";
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // newButton
            // 
            this.newButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.newButton, "newButton");
            this.newButton.Name = "newButton";
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ImportFileDialog
            // 
            this.ImportFileDialog.FileName = "openFileDialog1";
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // ProtocolSetupDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProtocolSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProtocolSetupDialog_FormClosing);
            this.Load += new System.EventHandler(this.ProtocolSetupDialog_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private ZenveNo.UI.Button importButton;
        private ZenveNo.UI.GroupBox groupBox2;
        private ZenveNo.UI.ListView testSelectionListView;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ImageList imageList1;
        private ZenveNo.UI.ListView selectedListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private ZenveNo.UI.Label labelSelectedProtocol;
        private ZenveNo.UI.Button removeTestButton;
        private ZenveNo.UI.Button addButton;
        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.Button downButton;
        private ZenveNo.UI.Button upButton;
        private ZenveNo.UI.Button settingsButton;
        private ZenveNo.UI.GroupBox groupBox3;
        public ZenveNo.UI.ComboBox selectedProtocolComboBox;
        private ZenveNo.UI.Button exportButton;
        private ZenveNo.UI.Button newButton;
        private ZenveNo.UI.Button buttonApply;
        private System.Windows.Forms.SaveFileDialog exportFileDialog;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private ZenveNo.UI.Button buttonOk;
        private ZenveNo.UI.Button buttonCancel;
        private System.Windows.Forms.OpenFileDialog ImportFileDialog;
        private ZenveNo.UI.ToolTip toolTip1;
        private ZenveNo.UI.Button printWizButton;
        private ZenveNo.UI.Button displayWizButton;
        private ZenveNo.UI.Button deleteButton;
    }
}
