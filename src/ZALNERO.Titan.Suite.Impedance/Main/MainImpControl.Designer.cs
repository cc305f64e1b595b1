using ZenveNo.UI;
using System.Windows.Forms;
namespace ZALNERO.Titan.Suite.Impedance.Main
{

	/// <summary>
	/// Class MainImpControl.
	/// </summary>
	public partial class MainImpControl
	{

		/// <summary>
		/// Initializes the component.
		/// </summary>
		#region IDE generated code
		void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainImpControl));
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printPreViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contraPhoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contraPhoneInsertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.modeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.customToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.generalSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.temporarySetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.stamToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mainTableLayoutPanel = new ZenveNo.UI.TableLayoutPanel();
			this.mainPanel = new ContentFrame();
			this.leftTableLayoutPanel = new ZenveNo.UI.TableLayoutPanel();
			this.testPanelGroupBox = new ZenveNo.UI.MenuGroupBox();
			this.panel1 = new ZenveNo.UI.ScrollPanel();
			this.startButton = new ZenveNo.UI.StartButton();
			this.panel2 = new ZenveNo.UI.Panel();
			this.menuGroupBox4 = new ZenveNo.UI.MenuGroupBox();
			this.ReportButton = new ZenveNo.UI.IconButton();
			this.iconButtonAbsorbanceExamples = new ZenveNo.UI.IconButton();
			this.menuGroupBox3 = new ZenveNo.UI.MenuGroupBox();
			this.labelProbeStatus = new ZenveNo.UI.Label();
			this.statusLED1 = new ZenveNo.UI.StatusLED();
			this.viewButton = new ZenveNo.UI.RoundButton();
			this.earSelectionButton = new ZenveNo.UI.RoundButton();
			this.grouper1 = new ZenveNo.UI.MenuGroupBox();
			this.setupButton = new ZenveNo.UI.IconButton();
			this.protocolComboBox = new ZenveNo.UI.ComboBox();
			this.groupbox1 = new ZenveNo.UI.MenuGroupBox();
			this.saveButton = new ZenveNo.UI.IconButton();
			this.printButton = new ZenveNo.UI.IconButton();
			this.saveAndExitButton = new ZenveNo.UI.IconButton();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setupToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.testSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.temporarySetupToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.showHideProtocolsMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.generalSetupToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.changePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.unlockProtectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectedLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.printToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.printPreviewToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.printlayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.exportToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.operationManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.additionalInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuGroupBox1 = new ZenveNo.UI.MenuGroupBox();
			this.jumptoActual = new ZenveNo.UI.IconButton();
			this.sessionComboBox = new ZenveNo.UI.ComboBox();
			this.manuelMenuGroupBox = new ZenveNo.UI.MenuGroupBox();
			this.manualTableLayoutPanel = new ZenveNo.UI.TableLayoutPanel();
			this.radioManual = new ZenveNo.UI.RadioButton();
			this.radioAuto = new ZenveNo.UI.RadioButton();
			this.panel3 = new ZenveNo.UI.Panel();
			this.tableLayoutPicturePanel = new ZenveNo.UI.TableLayoutPanel();
			this.progressIndicator1 = new ZenveNo.UI.ProgressIndicator();
			this.menuGroupBox2 = new ZenveNo.UI.MenuGroupBox();
			this.labelWBTCombobox = new ZenveNo.UI.Label();
			this.comboBoxAgeSelection = new ZenveNo.UI.ComboBox();
			this.toolTip1 = new ZenveNo.UI.ToolTip();
			this.roundButton1 = new ZenveNo.UI.RoundButton();
			this.menuStripExtender1 = new ZenveNo.UI.MenuStripExtender(this.components);
			this.mainTableLayoutPanel.SuspendLayout();
			this.leftTableLayoutPanel.SuspendLayout();
			this.testPanelGroupBox.SuspendLayout();
			this.panel2.SuspendLayout();
			this.menuGroupBox4.SuspendLayout();
			this.menuGroupBox3.SuspendLayout();
			this.grouper1.SuspendLayout();
			this.groupbox1.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.menuGroupBox1.SuspendLayout();
			this.manuelMenuGroupBox.SuspendLayout();
			this.manualTableLayoutPanel.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tableLayoutPicturePanel.SuspendLayout();
			this.menuGroupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.printToolStripMenuItem,
			this.printPreViewToolStripMenuItem,
			this.printSetupToolStripMenuItem});
			resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
			this.fileToolStripMenuItem.ForeColor = System.Drawing.Color.White;
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.fileToolStripMenuItem, this.fileToolStripMenuItem);
			// 
			// printToolStripMenuItem
			// 
			this.printToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
			this.printToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.printToolStripMenuItem, this.printToolStripMenuItem);
			// 
			// printPreViewToolStripMenuItem
			// 
			this.printPreViewToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.printPreViewToolStripMenuItem, "printPreViewToolStripMenuItem");
			this.printPreViewToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.printPreViewToolStripMenuItem.Name = "printPreViewToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.printPreViewToolStripMenuItem, this.printPreViewToolStripMenuItem);
			// 
			// printSetupToolStripMenuItem
			// 
			this.printSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.printSetupToolStripMenuItem, "printSetupToolStripMenuItem");
			this.printSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.printSetupToolStripMenuItem.Name = "printSetupToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.printSetupToolStripMenuItem, this.printSetupToolStripMenuItem);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
			this.editToolStripMenuItem.Checked = true;
			this.editToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.contraPhoneToolStripMenuItem,
			this.contraPhoneInsertToolStripMenuItem,
			this.deleteToolStripMenuItem,
			this.deleteAllToolStripMenuItem,
			this.exportToolStripMenuItem});
			resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
			this.editToolStripMenuItem.ForeColor = System.Drawing.Color.White;
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.editToolStripMenuItem, this.editToolStripMenuItem);
			// 
			// contraPhoneToolStripMenuItem
			// 
			this.contraPhoneToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.contraPhoneToolStripMenuItem.Checked = true;
			this.contraPhoneToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.contraPhoneToolStripMenuItem, "contraPhoneToolStripMenuItem");
			this.contraPhoneToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.contraPhoneToolStripMenuItem.Name = "contraPhoneToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.contraPhoneToolStripMenuItem, this.contraPhoneToolStripMenuItem);
			// 
			// contraPhoneInsertToolStripMenuItem
			// 
			this.contraPhoneInsertToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.contraPhoneInsertToolStripMenuItem, "contraPhoneInsertToolStripMenuItem");
			this.contraPhoneInsertToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.contraPhoneInsertToolStripMenuItem.Name = "contraPhoneInsertToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.contraPhoneInsertToolStripMenuItem, this.contraPhoneInsertToolStripMenuItem);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
			this.deleteToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.deleteToolStripMenuItem, this.deleteToolStripMenuItem);
			// 
			// deleteAllToolStripMenuItem
			// 
			this.deleteAllToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.deleteAllToolStripMenuItem, "deleteAllToolStripMenuItem");
			this.deleteAllToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.deleteAllToolStripMenuItem.Name = "deleteAllToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.deleteAllToolStripMenuItem, this.deleteAllToolStripMenuItem);
			// 
			// exportToolStripMenuItem
			// 
			this.exportToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
			this.exportToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.exportToolStripMenuItem, this.exportToolStripMenuItem);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.leftToolStripMenuItem,
			this.rightToolStripMenuItem});
			resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
			this.viewToolStripMenuItem.ForeColor = System.Drawing.Color.White;
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.viewToolStripMenuItem, this.viewToolStripMenuItem);
			// 
			// leftToolStripMenuItem
			// 
			this.leftToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.leftToolStripMenuItem, "leftToolStripMenuItem");
			this.leftToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.leftToolStripMenuItem, this.leftToolStripMenuItem);
			// 
			// rightToolStripMenuItem
			// 
			this.rightToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.rightToolStripMenuItem, "rightToolStripMenuItem");
			this.rightToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.rightToolStripMenuItem, this.rightToolStripMenuItem);
			// 
			// modeToolStripMenuItem
			// 
			this.modeToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.modeToolStripMenuItem, "modeToolStripMenuItem");
			this.modeToolStripMenuItem.ForeColor = System.Drawing.Color.White;
			this.modeToolStripMenuItem.Name = "modeToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.modeToolStripMenuItem, this.modeToolStripMenuItem);
			// 
			// setUpToolStripMenuItem
			// 
			this.setUpToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
			this.setUpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.customToolStripMenuItem,
			this.generalSetupToolStripMenuItem,
			this.temporarySetupToolStripMenuItem,
			this.stamToolStripMenuItem});
			resources.ApplyResources(this.setUpToolStripMenuItem, "setUpToolStripMenuItem");
			this.setUpToolStripMenuItem.ForeColor = System.Drawing.Color.White;
			this.setUpToolStripMenuItem.Name = "setUpToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.setUpToolStripMenuItem, this.setUpToolStripMenuItem);
			// 
			// customToolStripMenuItem
			// 
			this.customToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.customToolStripMenuItem, "customToolStripMenuItem");
			this.customToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.customToolStripMenuItem.Name = "customToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.customToolStripMenuItem, this.customToolStripMenuItem);
			this.customToolStripMenuItem.Click += new System.EventHandler(this.customToolStripMenuItem_Click);
			// 
			// generalSetupToolStripMenuItem
			// 
			this.generalSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.generalSetupToolStripMenuItem, "generalSetupToolStripMenuItem");
			this.generalSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.generalSetupToolStripMenuItem.Name = "generalSetupToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.generalSetupToolStripMenuItem, this.generalSetupToolStripMenuItem);
			// 
			// temporarySetupToolStripMenuItem
			// 
			this.temporarySetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.temporarySetupToolStripMenuItem, "temporarySetupToolStripMenuItem");
			this.temporarySetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.temporarySetupToolStripMenuItem.Name = "temporarySetupToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.temporarySetupToolStripMenuItem, this.temporarySetupToolStripMenuItem);
			// 
			// stamToolStripMenuItem
			// 
			this.stamToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.stamToolStripMenuItem, "stamToolStripMenuItem");
			this.stamToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.stamToolStripMenuItem.Name = "stamToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.stamToolStripMenuItem, this.stamToolStripMenuItem);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.aboutToolStripMenuItem});
			resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
			this.helpToolStripMenuItem.ForeColor = System.Drawing.Color.White;
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.helpToolStripMenuItem, this.helpToolStripMenuItem);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
			this.aboutToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.aboutToolStripMenuItem, this.aboutToolStripMenuItem);
			// 
			// mainTableLayoutPanel
			// 
			resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
			this.mainTableLayoutPanel.Controls.Add(this.mainPanel, 1, 0);
			this.mainTableLayoutPanel.Controls.Add(this.leftTableLayoutPanel, 0, 0);
			this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
			this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 256F));
			this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// mainPanel
			// 
			this.mainPanel.BackColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.mainPanel, "mainPanel");
			this.mainPanel.Name = "mainPanel";
			// 
			// leftTableLayoutPanel
			// 
			resources.ApplyResources(this.leftTableLayoutPanel, "leftTableLayoutPanel");
			this.leftTableLayoutPanel.Controls.Add(this.testPanelGroupBox, 0, 4);
			this.leftTableLayoutPanel.Controls.Add(this.startButton, 0, 5);
			this.leftTableLayoutPanel.Controls.Add(this.panel2, 0, 0);
			this.leftTableLayoutPanel.Controls.Add(this.manuelMenuGroupBox, 0, 1);
			this.leftTableLayoutPanel.Controls.Add(this.panel3, 0, 3);
			this.leftTableLayoutPanel.Controls.Add(this.menuGroupBox2, 0, 2);
			this.leftTableLayoutPanel.Name = "leftTableLayoutPanel";
			this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 330F));
			this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
			this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
			this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
			this.leftTableLayoutPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.leftTableLayoutPanel_Paint);
			// 
			// testPanelGroupBox
			// 
			resources.ApplyResources(this.testPanelGroupBox, "testPanelGroupBox");
			this.testPanelGroupBox.CanToggle = false;
			this.testPanelGroupBox.CaptionAlignment = System.Drawing.StringAlignment.Center;
			this.testPanelGroupBox.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
			this.testPanelGroupBox.CaptionHeight = 32;
			this.testPanelGroupBox.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Gradient;
			this.testPanelGroupBox.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.testPanelGroupBox.Controls.Add(this.panel1);
			this.testPanelGroupBox.ForeColor = System.Drawing.Color.White;
			this.testPanelGroupBox.HideControlsInCaption = false;
			this.testPanelGroupBox.Name = "testPanelGroupBox";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.panel1.ScrollPaintType = ZenveNo.UI.HScrollBar.PaintTypes.Thumb;
			// 
			// startButton
			// 
			this.startButton.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.startButton, "startButton");
			this.startButton.Name = "startButton";
			this.startButton.UseVisualStyleBackColor = false;
			this.startButton.Click += new System.EventHandler(this.startButton_Click);
			this.startButton.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.startButton_PreviewKeyDown);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.menuGroupBox4);
			this.panel2.Controls.Add(this.menuGroupBox3);
			this.panel2.Controls.Add(this.viewButton);
			this.panel2.Controls.Add(this.earSelectionButton);
			this.panel2.Controls.Add(this.grouper1);
			this.panel2.Controls.Add(this.groupbox1);
			this.panel2.Controls.Add(this.menuGroupBox1);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// menuGroupBox4
			// 
			this.menuGroupBox4.CanToggle = false;
			this.menuGroupBox4.CaptionAlignment = System.Drawing.StringAlignment.Center;
			this.menuGroupBox4.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
			this.menuGroupBox4.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Gradient;
			this.menuGroupBox4.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.menuGroupBox4.Controls.Add(this.ReportButton);
			this.menuGroupBox4.Controls.Add(this.iconButtonAbsorbanceExamples);
			this.menuGroupBox4.ForeColor = System.Drawing.Color.White;
			this.menuGroupBox4.HideControlsInCaption = false;
			resources.ApplyResources(this.menuGroupBox4, "menuGroupBox4");
			this.menuGroupBox4.Name = "menuGroupBox4";
			this.menuGroupBox4.RoundedCorners = ZenveNo.UI.Corners.Left;
			// 
			// ReportButton
			// 
			resources.ApplyResources(this.ReportButton, "ReportButton");
			this.ReportButton.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
			this.ReportButton.Image = global::ZALNERO.Titan.Suite.Impedance.Properties.Resources.doc_24x241;
			this.ReportButton.ImageTransparentColor = System.Drawing.Color.Empty;
			this.ReportButton.Name = "ReportButton";
			this.ReportButton.Click += new System.EventHandler(this.ReportButton_Click);
			// 
			// iconButtonAbsorbanceExamples
			// 
			this.iconButtonAbsorbanceExamples.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
			this.iconButtonAbsorbanceExamples.Image = global::ZALNERO.Titan.Suite.Impedance.Properties.Resources.wba_examples_24x24;
			this.iconButtonAbsorbanceExamples.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.iconButtonAbsorbanceExamples, "iconButtonAbsorbanceExamples");
			this.iconButtonAbsorbanceExamples.Name = "iconButtonAbsorbanceExamples";
			this.iconButtonAbsorbanceExamples.Click += new System.EventHandler(this.iconButtonAbsorbanceExamples_Click);
			// 
			// menuGroupBox3
			// 
			this.menuGroupBox3.CanToggle = false;
			this.menuGroupBox3.CaptionAlignment = System.Drawing.StringAlignment.Center;
			this.menuGroupBox3.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
			this.menuGroupBox3.CaptionHeight = 0;
			this.menuGroupBox3.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Empty;
			this.menuGroupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.menuGroupBox3.Controls.Add(this.labelProbeStatus);
			this.menuGroupBox3.Controls.Add(this.statusLED1);
			this.menuGroupBox3.ForeColor = System.Drawing.Color.White;
			this.menuGroupBox3.HideControlsInCaption = false;
			resources.ApplyResources(this.menuGroupBox3, "menuGroupBox3");
			this.menuGroupBox3.Name = "menuGroupBox3";
			this.menuGroupBox3.RoundedCorners = ZenveNo.UI.Corners.Right;
			// 
			// labelProbeStatus
			// 
			this.labelProbeStatus.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.labelProbeStatus.BorderWidth = 1F;
			resources.ApplyResources(this.labelProbeStatus, "labelProbeStatus");
			this.labelProbeStatus.Name = "labelProbeStatus";
			this.labelProbeStatus.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// statusLED1
			// 
			resources.ApplyResources(this.statusLED1, "statusLED1");
			this.statusLED1.Name = "statusLED1";
			this.statusLED1.StatusColor = ZenveNo.UI.StatusLED.StatusColors.Red;
			this.toolTip1.SetToolTip(this.statusLED1, resources.GetString("statusLED1.ToolTip"));
			// 
			// viewButton
			// 
			this.viewButton.Checked = false;
			this.viewButton.Image = global::ZALNERO.Titan.Suite.Impedance.Properties.Resources.single_view_32x32;
			this.viewButton.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.viewButton, "viewButton");
			this.viewButton.Name = "viewButton";
			this.toolTip1.SetToolTip(this.viewButton, resources.GetString("viewButton.ToolTip"));
			this.viewButton.UseVisualStyleBackColor = false;
			this.viewButton.Click += new System.EventHandler(this.roundButton1_Click);
			// 
			// earSelectionButton
			// 
			this.earSelectionButton.Checked = false;
			this.earSelectionButton.Image = global::ZALNERO.Titan.Suite.Impedance.Properties.Resources.Ear_blue_32x32;
			this.earSelectionButton.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.earSelectionButton, "earSelectionButton");
			this.earSelectionButton.Name = "earSelectionButton";
			this.toolTip1.SetToolTip(this.earSelectionButton, resources.GetString("earSelectionButton.ToolTip"));
			this.earSelectionButton.UseVisualStyleBackColor = false;
			this.earSelectionButton.Click += new System.EventHandler(this.earSelectionButton_Click);
			// 
			// grouper1
			// 
			this.grouper1.CanToggle = false;
			this.grouper1.CaptionAlignment = System.Drawing.StringAlignment.Center;
			this.grouper1.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
			this.grouper1.CaptionHeight = 32;
			this.grouper1.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Gradient;
			this.grouper1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.grouper1.Controls.Add(this.setupButton);
			this.grouper1.Controls.Add(this.protocolComboBox);
			this.grouper1.ForeColor = System.Drawing.Color.White;
			this.grouper1.HideControlsInCaption = false;
			resources.ApplyResources(this.grouper1, "grouper1");
			this.grouper1.Name = "grouper1";
			// 
			// setupButton
			// 
			resources.ApplyResources(this.setupButton, "setupButton");
			this.setupButton.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
			this.setupButton.ImageTransparentColor = System.Drawing.Color.Empty;
			this.setupButton.Name = "setupButton";
			this.toolTip1.SetToolTip(this.setupButton, resources.GetString("setupButton.ToolTip"));
			this.setupButton.Click += new System.EventHandler(this.setupButton_Click);
			// 
			// protocolComboBox
			// 
			this.protocolComboBox.BackColor = System.Drawing.SystemColors.Control;
			this.protocolComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.protocolComboBox, "protocolComboBox");
			this.protocolComboBox.FormattingEnabled = true;
			this.protocolComboBox.Name = "protocolComboBox";
			this.toolTip1.SetToolTip(this.protocolComboBox, resources.GetString("protocolComboBox.ToolTip"));
			this.protocolComboBox.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);
			// 
			// groupbox1
			// 
			this.groupbox1.CanToggle = false;
			this.groupbox1.CaptionAlignment = System.Drawing.StringAlignment.Center;
			this.groupbox1.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
			this.groupbox1.CaptionHeight = 32;
			this.groupbox1.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Gradient;
			this.groupbox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupbox1.Controls.Add(this.saveButton);
			this.groupbox1.Controls.Add(this.printButton);
			this.groupbox1.Controls.Add(this.saveAndExitButton);
			this.groupbox1.Controls.Add(this.menuStrip1);
			this.groupbox1.ForeColor = System.Drawing.Color.White;
			this.groupbox1.HideControlsInCaption = false;
			resources.ApplyResources(this.groupbox1, "groupbox1");
			this.groupbox1.Name = "groupbox1";
			this.groupbox1.RoundedCorners = ZenveNo.UI.Corners.Top;
			// 
			// saveButton
			// 
			resources.ApplyResources(this.saveButton, "saveButton");
			this.saveButton.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
			this.saveButton.ImageTransparentColor = System.Drawing.Color.Empty;
			this.saveButton.Name = "saveButton";
			this.toolTip1.SetToolTip(this.saveButton, resources.GetString("saveButton.ToolTip"));
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// printButton
			// 
			this.printButton.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
			resources.ApplyResources(this.printButton, "printButton");
			this.printButton.ImageTransparentColor = System.Drawing.Color.Empty;
			this.printButton.Name = "printButton";
			this.toolTip1.SetToolTip(this.printButton, resources.GetString("printButton.ToolTip"));
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
			// 
			// saveAndExitButton
			// 
			resources.ApplyResources(this.saveAndExitButton, "saveAndExitButton");
			this.saveAndExitButton.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
			this.saveAndExitButton.Image = global::ZALNERO.Titan.Suite.Impedance.Properties.Resources.Exit_24x24;
			this.saveAndExitButton.ImageTransparentColor = System.Drawing.Color.Empty;
			this.saveAndExitButton.Name = "saveAndExitButton";
			this.toolTip1.SetToolTip(this.saveAndExitButton, resources.GetString("saveAndExitButton.ToolTip"));
			this.saveAndExitButton.Click += new System.EventHandler(this.saveAndExitButton_Click);
			// 
			// menuStrip1
			// 
			this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.menuStrip1, "menuStrip1");
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuToolStripMenuItem});
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			// 
			// menuToolStripMenuItem
			// 
			this.menuToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
			this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.setupToolStripMenuItem1,
			this.printToolStripMenuItem1,
			this.editToolStripMenuItem1,
			this.helpToolStripMenuItem1});
			resources.ApplyResources(this.menuToolStripMenuItem, "menuToolStripMenuItem");
			this.menuToolStripMenuItem.ForeColor = System.Drawing.Color.White;
			this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.menuToolStripMenuItem, this.menuToolStripMenuItem);
			// 
			// setupToolStripMenuItem1
			// 
			this.setupToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.setupToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.testSetupToolStripMenuItem,
			this.temporarySetupToolStripMenuItem1,
			this.showHideProtocolsMenuItem1,
			this.generalSetupToolStripMenuItem1,
			this.changePasswordToolStripMenuItem,
			this.unlockProtectionToolStripMenuItem,
			this.selectedLanguageToolStripMenuItem});
			resources.ApplyResources(this.setupToolStripMenuItem1, "setupToolStripMenuItem1");
			this.setupToolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
			this.setupToolStripMenuItem1.Name = "setupToolStripMenuItem1";
			this.menuStripExtender1.SetReference(this.setupToolStripMenuItem1, this.setupToolStripMenuItem1);
			// 
			// testSetupToolStripMenuItem
			// 
			this.testSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.testSetupToolStripMenuItem, "testSetupToolStripMenuItem");
			this.testSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.testSetupToolStripMenuItem.Name = "testSetupToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.testSetupToolStripMenuItem, this.testSetupToolStripMenuItem);
			this.testSetupToolStripMenuItem.Click += new System.EventHandler(this.testSetupToolStripMenuItem_Click);
			// 
			// temporarySetupToolStripMenuItem1
			// 
			this.temporarySetupToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.temporarySetupToolStripMenuItem1, "temporarySetupToolStripMenuItem1");
			this.temporarySetupToolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
			this.temporarySetupToolStripMenuItem1.Name = "temporarySetupToolStripMenuItem1";
			this.menuStripExtender1.SetReference(this.temporarySetupToolStripMenuItem1, this.temporarySetupToolStripMenuItem1);
			this.temporarySetupToolStripMenuItem1.Click += new System.EventHandler(this.temporarySetupToolStripMenuItem1_Click);
			// 
			// showHideProtocolsMenuItem1
			// 
			this.showHideProtocolsMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.showHideProtocolsMenuItem1, "showHideProtocolsMenuItem1");
			this.showHideProtocolsMenuItem1.ForeColor = System.Drawing.Color.Black;
			this.showHideProtocolsMenuItem1.Name = "showHideProtocolsMenuItem1";
			this.menuStripExtender1.SetReference(this.showHideProtocolsMenuItem1, this.showHideProtocolsMenuItem1);
			this.showHideProtocolsMenuItem1.Click += new System.EventHandler(this.showHideProtocolsMenuItem1_Click);
			// 
			// generalSetupToolStripMenuItem1
			// 
			this.generalSetupToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.generalSetupToolStripMenuItem1, "generalSetupToolStripMenuItem1");
			this.generalSetupToolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
			this.generalSetupToolStripMenuItem1.Name = "generalSetupToolStripMenuItem1";
			this.menuStripExtender1.SetReference(this.generalSetupToolStripMenuItem1, this.generalSetupToolStripMenuItem1);
			this.generalSetupToolStripMenuItem1.Click += new System.EventHandler(this.generalSetupToolStripMenuItem1_Click_1);
			// 
			// changePasswordToolStripMenuItem
			// 
			this.changePasswordToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.changePasswordToolStripMenuItem, "changePasswordToolStripMenuItem");
			this.changePasswordToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.changePasswordToolStripMenuItem.Name = "changePasswordToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.changePasswordToolStripMenuItem, this.changePasswordToolStripMenuItem);
			this.changePasswordToolStripMenuItem.Click += new System.EventHandler(this.changePasswordToolStripMenuItem_Click);
			// 
			// unlockProtectionToolStripMenuItem
			// 
			this.unlockProtectionToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.unlockProtectionToolStripMenuItem, "unlockProtectionToolStripMenuItem");
			this.unlockProtectionToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.unlockProtectionToolStripMenuItem.Name = "unlockProtectionToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.unlockProtectionToolStripMenuItem, this.unlockProtectionToolStripMenuItem);
			this.unlockProtectionToolStripMenuItem.Click += new System.EventHandler(this.unlockProtectionToolStripMenuItem_Click);
			// 
			// selectedLanguageToolStripMenuItem
			// 
			this.selectedLanguageToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.selectedLanguageToolStripMenuItem, "selectedLanguageToolStripMenuItem");
			this.selectedLanguageToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.selectedLanguageToolStripMenuItem.Name = "selectedLanguageToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.selectedLanguageToolStripMenuItem, this.selectedLanguageToolStripMenuItem);
			// 
			// printToolStripMenuItem1
			// 
			this.printToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.printToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.printToolStripMenuItem3,
			this.printPreviewToolStripMenuItem2,
			this.printlayoutToolStripMenuItem});
			resources.ApplyResources(this.printToolStripMenuItem1, "printToolStripMenuItem1");
			this.printToolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
			this.printToolStripMenuItem1.Name = "printToolStripMenuItem1";
			this.menuStripExtender1.SetReference(this.printToolStripMenuItem1, this.printToolStripMenuItem1);
			// 
			// printToolStripMenuItem3
			// 
			this.printToolStripMenuItem3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.printToolStripMenuItem3, "printToolStripMenuItem3");
			this.printToolStripMenuItem3.ForeColor = System.Drawing.Color.Black;
			this.printToolStripMenuItem3.Name = "printToolStripMenuItem3";
			this.menuStripExtender1.SetReference(this.printToolStripMenuItem3, this.printToolStripMenuItem3);
			this.printToolStripMenuItem3.Click += new System.EventHandler(this.printToolStripMenuItem3_Click);
			// 
			// printPreviewToolStripMenuItem2
			// 
			this.printPreviewToolStripMenuItem2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.printPreviewToolStripMenuItem2, "printPreviewToolStripMenuItem2");
			this.printPreviewToolStripMenuItem2.ForeColor = System.Drawing.Color.Black;
			this.printPreviewToolStripMenuItem2.Name = "printPreviewToolStripMenuItem2";
			this.menuStripExtender1.SetReference(this.printPreviewToolStripMenuItem2, this.printPreviewToolStripMenuItem2);
			this.printPreviewToolStripMenuItem2.Click += new System.EventHandler(this.printPreviewToolStripMenuItem2_Click);
			// 
			// printlayoutToolStripMenuItem
			// 
			this.printlayoutToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.printlayoutToolStripMenuItem, "printlayoutToolStripMenuItem");
			this.printlayoutToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.printlayoutToolStripMenuItem.Name = "printlayoutToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.printlayoutToolStripMenuItem, this.printlayoutToolStripMenuItem);
			this.printlayoutToolStripMenuItem.Click += new System.EventHandler(this.printlayoutToolStripMenuItem_Click);
			// 
			// editToolStripMenuItem1
			// 
			this.editToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.editToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.exportToolStripMenuItem1});
			resources.ApplyResources(this.editToolStripMenuItem1, "editToolStripMenuItem1");
			this.editToolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
			this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
			this.menuStripExtender1.SetReference(this.editToolStripMenuItem1, this.editToolStripMenuItem1);
			// 
			// exportToolStripMenuItem1
			// 
			this.exportToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.exportToolStripMenuItem1, "exportToolStripMenuItem1");
			this.exportToolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
			this.exportToolStripMenuItem1.Name = "exportToolStripMenuItem1";
			this.menuStripExtender1.SetReference(this.exportToolStripMenuItem1, this.exportToolStripMenuItem1);
			this.exportToolStripMenuItem1.Click += new System.EventHandler(this.exportToolStripMenuItem1_Click);
			// 
			// helpToolStripMenuItem1
			// 
			this.helpToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			this.helpToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.aboutToolStripMenuItem1,
			this.operationManualToolStripMenuItem,
			this.additionalInformationToolStripMenuItem});
			resources.ApplyResources(this.helpToolStripMenuItem1, "helpToolStripMenuItem1");
			this.helpToolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
			this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
			this.menuStripExtender1.SetReference(this.helpToolStripMenuItem1, this.helpToolStripMenuItem1);
			// 
			// aboutToolStripMenuItem1
			// 
			this.aboutToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.aboutToolStripMenuItem1, "aboutToolStripMenuItem1");
			this.aboutToolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
			this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
			this.menuStripExtender1.SetReference(this.aboutToolStripMenuItem1, this.aboutToolStripMenuItem1);
			this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem1_Click);
			// 
			// operationManualToolStripMenuItem
			// 
			this.operationManualToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.operationManualToolStripMenuItem, "operationManualToolStripMenuItem");
			this.operationManualToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.operationManualToolStripMenuItem.Name = "operationManualToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.operationManualToolStripMenuItem, this.operationManualToolStripMenuItem);
			this.operationManualToolStripMenuItem.Click += new System.EventHandler(this.operationManualToolStripMenuItem_Click);
			// 
			// additionalInformationToolStripMenuItem
			// 
			this.additionalInformationToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
			resources.ApplyResources(this.additionalInformationToolStripMenuItem, "additionalInformationToolStripMenuItem");
			this.additionalInformationToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
			this.additionalInformationToolStripMenuItem.Name = "additionalInformationToolStripMenuItem";
			this.menuStripExtender1.SetReference(this.additionalInformationToolStripMenuItem, this.additionalInformationToolStripMenuItem);
			this.additionalInformationToolStripMenuItem.Click += new System.EventHandler(this.additionalInformationToolStripMenuItem_Click);
			// 
			// menuGroupBox1
			// 
			this.menuGroupBox1.CanToggle = false;
			this.menuGroupBox1.CaptionAlignment = System.Drawing.StringAlignment.Center;
			this.menuGroupBox1.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
			this.menuGroupBox1.CaptionHeight = 32;
			this.menuGroupBox1.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Gradient;
			this.menuGroupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.menuGroupBox1.Controls.Add(this.jumptoActual);
			this.menuGroupBox1.Controls.Add(this.sessionComboBox);
			this.menuGroupBox1.ForeColor = System.Drawing.Color.White;
			this.menuGroupBox1.HideControlsInCaption = false;
			resources.ApplyResources(this.menuGroupBox1, "menuGroupBox1");
			this.menuGroupBox1.Name = "menuGroupBox1";
			// 
			// jumptoActual
			// 
			resources.ApplyResources(this.jumptoActual, "jumptoActual");
			this.jumptoActual.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
			this.jumptoActual.Image = global::ZALNERO.Titan.Suite.Impedance.Properties.Resources.new_24x24;
			this.jumptoActual.ImageTransparentColor = System.Drawing.Color.Empty;
			this.jumptoActual.Name = "jumptoActual";
			this.toolTip1.SetToolTip(this.jumptoActual, resources.GetString("jumptoActual.ToolTip"));
			this.jumptoActual.Click += new System.EventHandler(this.jumptoActual_Click);
			// 
			// sessionComboBox
			// 
			this.sessionComboBox.BackColor = System.Drawing.SystemColors.Control;
			this.sessionComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.sessionComboBox, "sessionComboBox");
			this.sessionComboBox.FormattingEnabled = true;
			this.sessionComboBox.Name = "sessionComboBox";
			this.toolTip1.SetToolTip(this.sessionComboBox, resources.GetString("sessionComboBox.ToolTip"));
			this.sessionComboBox.SelectionChangeCommitted += new System.EventHandler(this.comboBox2_SelectionChangeCommitted);
			// 
			// manuelMenuGroupBox
			// 
			this.manuelMenuGroupBox.CanToggle = false;
			this.manuelMenuGroupBox.CaptionAlignment = System.Drawing.StringAlignment.Center;
			this.manuelMenuGroupBox.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
			this.manuelMenuGroupBox.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Gradient;
			this.manuelMenuGroupBox.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.manuelMenuGroupBox.Controls.Add(this.manualTableLayoutPanel);
			resources.ApplyResources(this.manuelMenuGroupBox, "manuelMenuGroupBox");
			this.manuelMenuGroupBox.ForeColor = System.Drawing.Color.White;
			this.manuelMenuGroupBox.HideControlsInCaption = false;
			this.manuelMenuGroupBox.Name = "manuelMenuGroupBox";
			// 
			// manualTableLayoutPanel
			// 
			resources.ApplyResources(this.manualTableLayoutPanel, "manualTableLayoutPanel");
			this.manualTableLayoutPanel.Controls.Add(this.radioManual, 1, 0);
			this.manualTableLayoutPanel.Controls.Add(this.radioAuto, 0, 0);
			this.manualTableLayoutPanel.Name = "manualTableLayoutPanel";
			this.manualTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.manualTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.manualTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.manualTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
			this.manualTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// radioManual
			// 
			resources.ApplyResources(this.radioManual, "radioManual");
			this.radioManual.ForeColor = System.Drawing.Color.White;
			this.radioManual.Name = "radioManual";
			this.toolTip1.SetToolTip(this.radioManual, resources.GetString("radioManual.ToolTip"));
			this.radioManual.UseVisualStyleBackColor = true;
			this.radioManual.CheckedChanged += new System.EventHandler(this.radioManual_CheckedChanged);
			// 
			// radioAuto
			// 
			resources.ApplyResources(this.radioAuto, "radioAuto");
			this.radioAuto.Checked = true;
			this.radioAuto.ForeColor = System.Drawing.Color.White;
			this.radioAuto.Name = "radioAuto";
			this.radioAuto.TabStop = true;
			this.radioAuto.UseVisualStyleBackColor = true;
			this.radioAuto.CheckedChanged += new System.EventHandler(this.radioAuto_CheckedChanged);
			// 
			// panel3
			// 
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Controls.Add(this.tableLayoutPicturePanel);
			this.panel3.Name = "panel3";
			// 
			// tableLayoutPicturePanel
			// 
			this.tableLayoutPicturePanel.BackgroundImage = global::ZALNERO.Titan.Suite.Impedance.Properties.Resources.Disconnected_200x100;
			resources.ApplyResources(this.tableLayoutPicturePanel, "tableLayoutPicturePanel");
			this.tableLayoutPicturePanel.Controls.Add(this.progressIndicator1, 0, 0);
			this.tableLayoutPicturePanel.Name = "tableLayoutPicturePanel";
			// 
			// progressIndicator1
			// 
			this.progressIndicator1.Active = false;
			resources.ApplyResources(this.progressIndicator1, "progressIndicator1");
			this.progressIndicator1.ForeColor = System.Drawing.Color.White;
			this.progressIndicator1.InnerCircleRadius = manualGroupBoxHeight;
			this.progressIndicator1.Name = "progressIndicator1";
			this.progressIndicator1.NumberSpoke = manualGroupBoxHeight;
			this.progressIndicator1.OuterCircleRadius = 35;
			// 
			// menuGroupBox2
			// 
			this.menuGroupBox2.CanToggle = false;
			this.menuGroupBox2.CaptionAlignment = System.Drawing.StringAlignment.Center;
			this.menuGroupBox2.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
			this.menuGroupBox2.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Gradient;
			this.menuGroupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.menuGroupBox2.Controls.Add(this.labelWBTCombobox);
			this.menuGroupBox2.Controls.Add(this.comboBoxAgeSelection);
			this.menuGroupBox2.ForeColor = System.Drawing.Color.White;
			this.menuGroupBox2.HideControlsInCaption = false;
			resources.ApplyResources(this.menuGroupBox2, "menuGroupBox2");
			this.menuGroupBox2.Name = "menuGroupBox2";
			// 
			// labelWBTCombobox
			// 
			resources.ApplyResources(this.labelWBTCombobox, "labelWBTCombobox");
			this.labelWBTCombobox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.labelWBTCombobox.BorderWidth = 1F;
			this.labelWBTCombobox.Name = "labelWBTCombobox";
			this.labelWBTCombobox.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// comboBoxAgeSelection
			// 
			this.comboBoxAgeSelection.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxAgeSelection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.comboBoxAgeSelection, "comboBoxAgeSelection");
			this.comboBoxAgeSelection.FormattingEnabled = true;
			this.comboBoxAgeSelection.Name = "comboBoxAgeSelection";
			this.comboBoxAgeSelection.SelectedIndexChanged += new System.EventHandler(this.comboBoxAgeSelection_SelectedIndexChanged);
			// 
			// toolTip1
			// 
			this.toolTip1.BackColor = System.Drawing.Color.Transparent;
			this.toolTip1.OwnerDraw = true;
			// 
			// roundButton1
			// 
			this.roundButton1.Checked = false;
			this.roundButton1.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.roundButton1, "roundButton1");
			this.roundButton1.Name = "roundButton1";
			this.toolTip1.SetToolTip(this.roundButton1, resources.GetString("roundButton1.ToolTip"));
			this.roundButton1.UseVisualStyleBackColor = false;
			this.roundButton1.Click += new System.EventHandler(this.roundButton1_Click);
			// 
			// MainImpControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.mainTableLayoutPanel);
			resources.ApplyResources(this, "$this");
			this.Name = "MainImpControl";
			this.Load += new System.EventHandler(this.MainImpForm_Load);
			this.VisibleChanged += new System.EventHandler(this.MainImpControl_VisibleChanged);
			this.mainTableLayoutPanel.ResumeLayout(false);
			this.leftTableLayoutPanel.ResumeLayout(false);
			this.testPanelGroupBox.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.menuGroupBox4.ResumeLayout(false);
			this.menuGroupBox3.ResumeLayout(false);
			this.grouper1.ResumeLayout(false);
			this.groupbox1.ResumeLayout(false);
			this.groupbox1.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.menuGroupBox1.ResumeLayout(false);
			this.manuelMenuGroupBox.ResumeLayout(false);
			this.manualTableLayoutPanel.ResumeLayout(false);
			this.manualTableLayoutPanel.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.tableLayoutPicturePanel.ResumeLayout(false);
			this.menuGroupBox2.ResumeLayout(false);
			this.menuGroupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}

}
