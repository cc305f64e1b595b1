using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using ZenveNo.ModuleControlInterface;
using ZenveNo.UI;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TESettingsUI;
using ZALNERO.TEOAE.UI.TETestUI;
using ZALNERO.TEOAE.UI.TEUserGuide;
using ZALNERO.Titan.SuiteControls;

namespace ZALNERO.TEOAE.TEMainUI
{
	public partial class TEMainUI : GradientUserControl, IModule, IModuleSync, IModuleCombined
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TEMainUI));
            this.progressIndicatorTest = new ZenveNo.UI.ProgressIndicator();
            this.probeView1 = new ZALNERO.TEOAE.UI.TETestUI.ProbeView();
            this.echoView1 = new ZALNERO.TEOAE.UI.TETestUI.EchoView();
            this.menuGroupBox6 = new ZenveNo.UI.MenuGroupBox();
            this.scrollPanelTests = new ZenveNo.UI.ScrollPanel();
            this.labelInstrumentImage = new ZenveNo.UI.Panel();
            this.roundButtonEar = new ZenveNo.UI.RoundButton();
            this.menuGroupBox4 = new ZenveNo.UI.MenuGroupBox();
            this.labelRejectionLevel = new ZenveNo.UI.Label();
            this.checkBoxRLOff = new ZenveNo.UI.CheckBox();
            this.vuSliderRejectionLevel = new ZenveNo.UI.VUSlider();
            this.menuGroupBox3 = new ZenveNo.UI.MenuGroupBox();
            this.labelProbeStatus = new ZenveNo.UI.Label();
            this.statusLED1 = new ZenveNo.UI.StatusLED();
            this.iconButtonReport = new ZenveNo.UI.IconButton();
            this.checkBoxDualView = new ZenveNo.UI.CheckBox();
            this.menuGroupBox1 = new ZenveNo.UI.MenuGroupBox();
            this.comboBoxProtocols = new ZenveNo.UI.ComboBox();
            this.iconButtonTempSetup = new ZenveNo.UI.IconButton();
            this.menuPanel1 = new ZenveNo.UI.MenuPanel();
            this.iconButtonGuide = new ZenveNo.UI.IconButton();
            this.iconButtonExit = new ZenveNo.UI.IconButton();
            this.iconButtonSave = new ZenveNo.UI.IconButton();
            this.iconButtonPrint = new ZenveNo.UI.IconButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.protocolSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.temporarySetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showHideProtocolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generalSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userGuideSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unlockProtectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.operationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.additionalInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startButton1 = new ZenveNo.UI.StartButton();
            this.toolTip1 = new ZenveNo.UI.ToolTip();
            this.checkBoxSummary = new ZenveNo.UI.CheckBox();
            this.menuGroupBox5 = new ZenveNo.UI.MenuGroupBox();
            this.panel1 = new ZenveNo.UI.Panel();
            this.sessionListControl1 = new ZALNERO.Titan.SuiteControls.SessionListControl();
            this.contentFrame1 = new ZenveNo.UI.ContentFrame();
            this.panel2 = new ZenveNo.UI.Panel();
            this.tableLayoutPanelAll = new ZenveNo.UI.TableLayoutPanel();
            this.tableLayoutPanelGraphs = new ZenveNo.UI.TableLayoutPanel();
            this.testSummaryTable1 = new ZALNERO.TEOAE.UI.TETestUI.TestSummaryTable();
            this.bandSummaryTable1 = new ZALNERO.TEOAE.UI.TETestUI.BandSummaryTable();
            this.menuGroupBox7 = new ZenveNo.UI.MenuGroupBox();
            this.leakMeter1 = new ZenveNo.UI.LeakMeter();
            this.radioButtonAmbientPressure = new ZenveNo.UI.RadioButton();
            this.radioButtonPeakPressure = new ZenveNo.UI.RadioButton();
            this.pauseButton1 = new ZenveNo.UI.PauseButton();
            this.errorProviderLicense = new System.Windows.Forms.ErrorProvider(this.components);
            this.menuStripExtender1 = new ZenveNo.UI.MenuStripExtender(this.components);
            this.menuGroupBox6.SuspendLayout();
            this.labelInstrumentImage.SuspendLayout();
            this.menuGroupBox4.SuspendLayout();
            this.menuGroupBox3.SuspendLayout();
            this.menuGroupBox1.SuspendLayout();
            this.menuPanel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.menuGroupBox5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.contentFrame1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanelAll.SuspendLayout();
            this.tableLayoutPanelGraphs.SuspendLayout();
            this.menuGroupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLicense)).BeginInit();
            this.SuspendLayout();
            // 
            // progressIndicatorTest
            // 
            this.progressIndicatorTest.Active = false;
            resources.ApplyResources(this.progressIndicatorTest, "progressIndicatorTest");
            this.progressIndicatorTest.ForeColor = System.Drawing.Color.White;
            this.progressIndicatorTest.InnerCircleRadius = 30;
            this.progressIndicatorTest.Name = "progressIndicatorTest";
            this.progressIndicatorTest.NumberSpoke = 30;
            this.progressIndicatorTest.OuterCircleRadius = 35;
            this.progressIndicatorTest.ShowText = true;
            this.progressIndicatorTest.MouseClick += new System.Windows.Forms.MouseEventHandler(this.progressIndicatorTest_MouseClick);
            this.progressIndicatorTest.MouseEnter += new System.EventHandler(this.progressIndicatorTest_MouseEnter);
            this.progressIndicatorTest.MouseLeave += new System.EventHandler(this.progressIndicatorTest_MouseLeave);
            // 
            // probeView1
            // 
            this.probeView1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.probeView1, "probeView1");
            this.probeView1.Name = "probeView1";
            // 
            // echoView1
            // 
            this.echoView1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.echoView1, "echoView1");
            this.echoView1.DualView = true;
            this.echoView1.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Both;
            this.echoView1.Name = "echoView1";
            this.echoView1.Redrawing = false;
            this.echoView1.ViewType = ZALNERO.TEOAE.TECommon.EchoViewType.Advanced;
            // 
            // menuGroupBox6
            // 
            resources.ApplyResources(this.menuGroupBox6, "menuGroupBox6");
            this.menuGroupBox6.CanToggle = false;
            this.menuGroupBox6.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox6.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox6.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LeftAligned;
            this.menuGroupBox6.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox6.Controls.Add(this.scrollPanelTests);
            this.menuGroupBox6.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox6.HideControlsInCaption = false;
            this.menuGroupBox6.Name = "menuGroupBox6";
            // 
            // scrollPanelTests
            // 
            resources.ApplyResources(this.scrollPanelTests, "scrollPanelTests");
            this.scrollPanelTests.Name = "scrollPanelTests";
            this.scrollPanelTests.ScrollPaintType = ZenveNo.UI.HScrollBar.PaintTypes.Rounded;
            // 
            // labelInstrumentImage
            // 
            resources.ApplyResources(this.labelInstrumentImage, "labelInstrumentImage");
            this.labelInstrumentImage.Controls.Add(this.progressIndicatorTest);
            this.labelInstrumentImage.Name = "labelInstrumentImage";
            // 
            // roundButtonEar
            // 
            this.roundButtonEar.Checked = false;
            this.roundButtonEar.Image = global::ZALNERO.TEOAE.TEMainUI.Properties.Resources.Ear_blue_24x24;
            this.roundButtonEar.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.roundButtonEar, "roundButtonEar");
            this.roundButtonEar.Name = "roundButtonEar";
            this.toolTip1.SetToolTip(this.roundButtonEar, resources.GetString("roundButtonEar.ToolTip"));
            this.roundButtonEar.UseVisualStyleBackColor = true;
            this.roundButtonEar.Click += new System.EventHandler(this.roundButtonEar_Click);
            // 
            // menuGroupBox4
            // 
            this.menuGroupBox4.CanToggle = false;
            this.menuGroupBox4.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox4.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox4.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LeftAligned;
            this.menuGroupBox4.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox4.Controls.Add(this.labelRejectionLevel);
            this.menuGroupBox4.Controls.Add(this.checkBoxRLOff);
            this.menuGroupBox4.Controls.Add(this.vuSliderRejectionLevel);
            this.menuGroupBox4.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox4.HideControlsInCaption = false;
            resources.ApplyResources(this.menuGroupBox4, "menuGroupBox4");
            this.menuGroupBox4.Name = "menuGroupBox4";
            // 
            // labelRejectionLevel
            // 
            resources.ApplyResources(this.labelRejectionLevel, "labelRejectionLevel");
            this.labelRejectionLevel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelRejectionLevel.BorderWidth = 1F;
            this.labelRejectionLevel.Name = "labelRejectionLevel";
            this.labelRejectionLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxRLOff
            // 
            resources.ApplyResources(this.checkBoxRLOff, "checkBoxRLOff");
            this.checkBoxRLOff.ForeColor = System.Drawing.Color.White;
            this.checkBoxRLOff.Name = "checkBoxRLOff";
            this.checkBoxRLOff.UseVisualStyleBackColor = true;
            this.checkBoxRLOff.CheckStateChanged += new System.EventHandler(this.checkBoxRLOff_CheckStateChanged);
            // 
            // vuSliderRejectionLevel
            // 
            resources.ApplyResources(this.vuSliderRejectionLevel, "vuSliderRejectionLevel");
            this.vuSliderRejectionLevel.ForeColor = System.Drawing.Color.White;
            this.vuSliderRejectionLevel.Maximum = 60;
            this.vuSliderRejectionLevel.Minimum = 0;
            this.vuSliderRejectionLevel.Name = "vuSliderRejectionLevel";
            this.vuSliderRejectionLevel.TabStop = true;
            this.vuSliderRejectionLevel.Value = 10;
            this.vuSliderRejectionLevel.ValueChanged += new System.EventHandler(this.vuSliderRejectionLevel_ValueChanged);
            this.vuSliderRejectionLevel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.vuSliderRejectionLevel_PreviewKeyDown);
            // 
            // menuGroupBox3
            // 
            this.menuGroupBox3.CanToggle = false;
            this.menuGroupBox3.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox3.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox3.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LeftAligned;
            this.menuGroupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox3.Controls.Add(this.labelProbeStatus);
            this.menuGroupBox3.Controls.Add(this.statusLED1);
            this.menuGroupBox3.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox3.HideControlsInCaption = false;
            resources.ApplyResources(this.menuGroupBox3, "menuGroupBox3");
            this.menuGroupBox3.Name = "menuGroupBox3";
            this.menuGroupBox3.RoundedCorners = ZenveNo.UI.Corners.TopLeft;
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
            this.statusLED1.StatusColor = ZenveNo.UI.StatusLED.StatusColors.Gray;
            // 
            // iconButtonReport
            // 
            this.iconButtonReport.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonReport.Image = global::ZALNERO.TEOAE.TEMainUI.Properties.Resources.doc_24x24;
            this.iconButtonReport.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.iconButtonReport, "iconButtonReport");
            this.iconButtonReport.Name = "iconButtonReport";
            this.toolTip1.SetToolTip(this.iconButtonReport, resources.GetString("iconButtonReport.ToolTip"));
            this.iconButtonReport.Click += new System.EventHandler(this.iconButtonReport_Click);
            // 
            // checkBoxDualView
            // 
            resources.ApplyResources(this.checkBoxDualView, "checkBoxDualView");
            this.checkBoxDualView.ForeColor = System.Drawing.Color.White;
            this.checkBoxDualView.Image = global::ZALNERO.TEOAE.TEMainUI.Properties.Resources.dual_24x24;
            this.checkBoxDualView.Name = "checkBoxDualView";
            this.toolTip1.SetToolTip(this.checkBoxDualView, resources.GetString("checkBoxDualView.ToolTip"));
            this.checkBoxDualView.UseVisualStyleBackColor = true;
            this.checkBoxDualView.CheckStateChanged += new System.EventHandler(this.checkBoxDualView_CheckStateChanged);
            // 
            // menuGroupBox1
            // 
            this.menuGroupBox1.CanToggle = false;
            this.menuGroupBox1.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox1.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox1.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LeftAligned;
            this.menuGroupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox1.Controls.Add(this.comboBoxProtocols);
            this.menuGroupBox1.Controls.Add(this.iconButtonTempSetup);
            this.menuGroupBox1.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox1.HideControlsInCaption = false;
            resources.ApplyResources(this.menuGroupBox1, "menuGroupBox1");
            this.menuGroupBox1.Name = "menuGroupBox1";
            // 
            // comboBoxProtocols
            // 
            this.comboBoxProtocols.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxProtocols.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxProtocols, "comboBoxProtocols");
            this.comboBoxProtocols.FormattingEnabled = true;
            this.comboBoxProtocols.Name = "comboBoxProtocols";
            this.comboBoxProtocols.SelectedIndexChanged += new System.EventHandler(this.comboBoxProtocols_SelectedIndexChanged);
            this.comboBoxProtocols.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxProtocols_KeyDown);
            // 
            // iconButtonTempSetup
            // 
            this.iconButtonTempSetup.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonTempSetup.Image = global::ZALNERO.TEOAE.TEMainUI.Properties.Resources.Setup_24x24;
            this.iconButtonTempSetup.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.iconButtonTempSetup, "iconButtonTempSetup");
            this.iconButtonTempSetup.Name = "iconButtonTempSetup";
            this.toolTip1.SetToolTip(this.iconButtonTempSetup, resources.GetString("iconButtonTempSetup.ToolTip"));
            this.iconButtonTempSetup.Click += new System.EventHandler(this.iconButtonTempSetup_Click);
            // 
            // menuPanel1
            // 
            this.menuPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.menuPanel1.Controls.Add(this.iconButtonGuide);
            this.menuPanel1.Controls.Add(this.iconButtonExit);
            this.menuPanel1.Controls.Add(this.iconButtonSave);
            this.menuPanel1.Controls.Add(this.iconButtonPrint);
            this.menuPanel1.Controls.Add(this.menuStrip1);
            resources.ApplyResources(this.menuPanel1, "menuPanel1");
            this.menuPanel1.Name = "menuPanel1";
            this.menuPanel1.RoundCorners = ZenveNo.UI.Corners.BottomLeft | ZenveNo.UI.Corners.BottomRight;
            // 
            // iconButtonGuide
            // 
            this.iconButtonGuide.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonGuide.Image = global::ZALNERO.TEOAE.TEMainUI.Properties.Resources.Information_24x24;
            this.iconButtonGuide.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.iconButtonGuide, "iconButtonGuide");
            this.iconButtonGuide.Name = "iconButtonGuide";
            this.toolTip1.SetToolTip(this.iconButtonGuide, resources.GetString("iconButtonGuide.ToolTip"));
            this.iconButtonGuide.Click += new System.EventHandler(this.iconButtonGuide_Click);
            // 
            // iconButtonExit
            // 
            this.iconButtonExit.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonExit.Image = global::ZALNERO.TEOAE.TEMainUI.Properties.Resources.Exit_24x24;
            this.iconButtonExit.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.iconButtonExit, "iconButtonExit");
            this.iconButtonExit.Name = "iconButtonExit";
            this.toolTip1.SetToolTip(this.iconButtonExit, resources.GetString("iconButtonExit.ToolTip"));
            this.iconButtonExit.Click += new System.EventHandler(this.iconButtonExit_Click);
            // 
            // iconButtonSave
            // 
            this.iconButtonSave.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonSave.Image = global::ZALNERO.TEOAE.TEMainUI.Properties.Resources.Save_24x24;
            this.iconButtonSave.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.iconButtonSave, "iconButtonSave");
            this.iconButtonSave.Name = "iconButtonSave";
            this.toolTip1.SetToolTip(this.iconButtonSave, resources.GetString("iconButtonSave.ToolTip"));
            this.iconButtonSave.Click += new System.EventHandler(this.iconButtonSave_Click);
            // 
            // iconButtonPrint
            // 
            resources.ApplyResources(this.iconButtonPrint, "iconButtonPrint");
            this.iconButtonPrint.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonPrint.Image = global::ZALNERO.TEOAE.TEMainUI.Properties.Resources.Print_24x24;
            this.iconButtonPrint.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.iconButtonPrint.Name = "iconButtonPrint";
            this.toolTip1.SetToolTip(this.iconButtonPrint, resources.GetString("iconButtonPrint.ToolTip"));
            this.iconButtonPrint.Click += new System.EventHandler(this.iconButtonPrint_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
            this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setupToolStripMenuItem,
            this.printToolStripMenuItem,
            this.editToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuToolStripMenuItem, "menuToolStripMenuItem");
            this.menuToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.menuToolStripMenuItem, this.menuToolStripMenuItem);
            this.menuToolStripMenuItem.DropDownOpening += new System.EventHandler(this.menuToolStripMenuItem_DropDownOpening);
            // 
            // setupToolStripMenuItem
            // 
            this.setupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.setupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.protocolSetupToolStripMenuItem,
            this.temporarySetupToolStripMenuItem,
            this.showHideProtocolsToolStripMenuItem,
            this.generalSetupToolStripMenuItem,
            this.userGuideSetupToolStripMenuItem,
            this.templateSetupToolStripMenuItem,
            this.changePasswordToolStripMenuItem,
            this.unlockProtectionToolStripMenuItem,
            this.languageToolStripMenuItem});
            resources.ApplyResources(this.setupToolStripMenuItem, "setupToolStripMenuItem");
            this.setupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.setupToolStripMenuItem, this.setupToolStripMenuItem);
            // 
            // protocolSetupToolStripMenuItem
            // 
            this.protocolSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.protocolSetupToolStripMenuItem, "protocolSetupToolStripMenuItem");
            this.protocolSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.protocolSetupToolStripMenuItem.Name = "protocolSetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.protocolSetupToolStripMenuItem, this.protocolSetupToolStripMenuItem);
            this.protocolSetupToolStripMenuItem.Click += new System.EventHandler(this.protocolSetupToolStripMenuItem_Click);
            // 
            // temporarySetupToolStripMenuItem
            // 
            this.temporarySetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.temporarySetupToolStripMenuItem, "temporarySetupToolStripMenuItem");
            this.temporarySetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.temporarySetupToolStripMenuItem.Name = "temporarySetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.temporarySetupToolStripMenuItem, this.temporarySetupToolStripMenuItem);
            this.temporarySetupToolStripMenuItem.Click += new System.EventHandler(this.temporarySetupToolStripMenuItem_Click);
            // 
            // showHideProtocolsToolStripMenuItem
            // 
            this.showHideProtocolsToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.showHideProtocolsToolStripMenuItem, "showHideProtocolsToolStripMenuItem");
            this.showHideProtocolsToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.showHideProtocolsToolStripMenuItem.Name = "showHideProtocolsToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.showHideProtocolsToolStripMenuItem, this.showHideProtocolsToolStripMenuItem);
            this.showHideProtocolsToolStripMenuItem.Click += new System.EventHandler(this.showHideProtocolsToolStripMenuItem_Click);
            // 
            // generalSetupToolStripMenuItem
            // 
            this.generalSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.generalSetupToolStripMenuItem, "generalSetupToolStripMenuItem");
            this.generalSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.generalSetupToolStripMenuItem.Name = "generalSetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.generalSetupToolStripMenuItem, this.generalSetupToolStripMenuItem);
            this.generalSetupToolStripMenuItem.Click += new System.EventHandler(this.generalSetupToolStripMenuItem_Click);
            // 
            // userGuideSetupToolStripMenuItem
            // 
            this.userGuideSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.userGuideSetupToolStripMenuItem, "userGuideSetupToolStripMenuItem");
            this.userGuideSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.userGuideSetupToolStripMenuItem.Name = "userGuideSetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.userGuideSetupToolStripMenuItem, this.userGuideSetupToolStripMenuItem);
            this.userGuideSetupToolStripMenuItem.Click += new System.EventHandler(this.userGuideSetupToolStripMenuItem_Click);
            // 
            // templateSetupToolStripMenuItem
            // 
            this.templateSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.templateSetupToolStripMenuItem, "templateSetupToolStripMenuItem");
            this.templateSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.templateSetupToolStripMenuItem.Name = "templateSetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.templateSetupToolStripMenuItem, this.templateSetupToolStripMenuItem);
            this.templateSetupToolStripMenuItem.Click += new System.EventHandler(this.normDataSetupToolStripMenuItem_Click);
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
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            this.languageToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.languageToolStripMenuItem, this.languageToolStripMenuItem);
            this.languageToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.printToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem1,
            this.printPreviewToolStripMenuItem,
            this.printTemplateToolStripMenuItem});
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.printToolStripMenuItem, this.printToolStripMenuItem);
            // 
            // printToolStripMenuItem1
            // 
            this.printToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.printToolStripMenuItem1, "printToolStripMenuItem1");
            this.printToolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
            this.printToolStripMenuItem1.Name = "printToolStripMenuItem1";
            this.menuStripExtender1.SetReference(this.printToolStripMenuItem1, this.printToolStripMenuItem1);
            this.printToolStripMenuItem1.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.printPreviewToolStripMenuItem, "printPreviewToolStripMenuItem");
            this.printPreviewToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.printPreviewToolStripMenuItem, this.printPreviewToolStripMenuItem);
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // printTemplateToolStripMenuItem
            // 
            this.printTemplateToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.printTemplateToolStripMenuItem, "printTemplateToolStripMenuItem");
            this.printTemplateToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.printTemplateToolStripMenuItem.Name = "printTemplateToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.printTemplateToolStripMenuItem, this.printTemplateToolStripMenuItem);
            this.printTemplateToolStripMenuItem.Click += new System.EventHandler(this.printTemplateToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToolStripMenuItem});
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            this.editToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.editToolStripMenuItem, this.editToolStripMenuItem);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
            this.exportToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.exportToolStripMenuItem, this.exportToolStripMenuItem);
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.operationToolStripMenuItem,
            this.additionalInformationToolStripMenuItem});
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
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
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // operationToolStripMenuItem
            // 
            this.operationToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            resources.ApplyResources(this.operationToolStripMenuItem, "operationToolStripMenuItem");
            this.operationToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.operationToolStripMenuItem.Name = "operationToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.operationToolStripMenuItem, this.operationToolStripMenuItem);
            this.operationToolStripMenuItem.Click += new System.EventHandler(this.operationToolStripMenuItem_Click);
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
            // startButton1
            // 
            resources.ApplyResources(this.startButton1, "startButton1");
            this.startButton1.BackColor = System.Drawing.Color.Transparent;
            this.startButton1.ForeColor = System.Drawing.Color.Black;
            this.startButton1.Name = "startButton1";
            this.toolTip1.SetToolTip(this.startButton1, resources.GetString("startButton1.ToolTip"));
            this.startButton1.UseVisualStyleBackColor = true;
            this.startButton1.Click += new System.EventHandler(this.startButton1_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // checkBoxSummary
            // 
            resources.ApplyResources(this.checkBoxSummary, "checkBoxSummary");
            this.checkBoxSummary.ForeColor = System.Drawing.Color.White;
            this.checkBoxSummary.Image = global::ZALNERO.TEOAE.TEMainUI.Properties.Resources.show_16x16;
            this.checkBoxSummary.Name = "checkBoxSummary";
            this.toolTip1.SetToolTip(this.checkBoxSummary, resources.GetString("checkBoxSummary.ToolTip"));
            this.checkBoxSummary.UseVisualStyleBackColor = true;
            this.checkBoxSummary.CheckedChanged += new System.EventHandler(this.checkBoxSummary_CheckedChanged);
            // 
            // menuGroupBox5
            // 
            this.menuGroupBox5.CanToggle = false;
            this.menuGroupBox5.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox5.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox5.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LeftAligned;
            this.menuGroupBox5.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox5.Controls.Add(this.checkBoxSummary);
            this.menuGroupBox5.Controls.Add(this.iconButtonReport);
            this.menuGroupBox5.Controls.Add(this.checkBoxDualView);
            this.menuGroupBox5.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox5.HideControlsInCaption = false;
            resources.ApplyResources(this.menuGroupBox5, "menuGroupBox5");
            this.menuGroupBox5.Name = "menuGroupBox5";
            this.menuGroupBox5.RoundedCorners = ZenveNo.UI.Corners.BottomLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.sessionListControl1);
            this.panel1.Controls.Add(this.contentFrame1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // sessionListControl1
            // 
            this.sessionListControl1.BackColor = System.Drawing.Color.Transparent;
            this.sessionListControl1.EnableCheckboxes = true;
            this.sessionListControl1.EnableMultiCheck = false;
            this.sessionListControl1.EnableResize = true;
            this.sessionListControl1.ExpandedHeight = 100;
            resources.ApplyResources(this.sessionListControl1, "sessionListControl1");
            this.sessionListControl1.Name = "sessionListControl1";
            this.sessionListControl1.SelectedIndex = -1;
            this.sessionListControl1.SelectedIndexChanged += new System.EventHandler(this.sessionListControl1_SelectedIndexChanged);
            this.sessionListControl1.CheckedChanged += new System.EventHandler(this.sessionListControl1_CheckedChanged);
            this.sessionListControl1.DragMouseDown += new System.EventHandler(this.sessionListControl1_DragMouseDown);
            this.sessionListControl1.DragMouseUp += new System.EventHandler(this.sessionListControl1_DragMouseUp);
            this.sessionListControl1.DragMouseMove += new System.EventHandler(this.sessionListControl1_DragMouseMove);
            this.sessionListControl1.Collapsed += new System.EventHandler(this.sessionListControl1_Collapsed);
            this.sessionListControl1.Expanded += new System.EventHandler(this.sessionListControl1_Expanded);
            // 
            // contentFrame1
            // 
            this.contentFrame1.BackColor = System.Drawing.Color.Empty;
            this.contentFrame1.Controls.Add(this.panel2);
            resources.ApplyResources(this.contentFrame1, "contentFrame1");
            this.contentFrame1.Name = "contentFrame1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tableLayoutPanelAll);
            this.panel2.CornerRadius = 1;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // tableLayoutPanelAll
            // 
            resources.ApplyResources(this.tableLayoutPanelAll, "tableLayoutPanelAll");
            this.tableLayoutPanelAll.Controls.Add(this.tableLayoutPanelGraphs, 0, 0);
            this.tableLayoutPanelAll.Controls.Add(this.testSummaryTable1, 1, 0);
            this.tableLayoutPanelAll.Controls.Add(this.bandSummaryTable1, 1, 1);
            this.tableLayoutPanelAll.Name = "tableLayoutPanelAll";
            // 
            // tableLayoutPanelGraphs
            // 
            resources.ApplyResources(this.tableLayoutPanelGraphs, "tableLayoutPanelGraphs");
            this.tableLayoutPanelGraphs.Controls.Add(this.probeView1, 0, 0);
            this.tableLayoutPanelGraphs.Controls.Add(this.echoView1, 0, 1);
            this.tableLayoutPanelGraphs.Name = "tableLayoutPanelGraphs";
            this.tableLayoutPanelAll.SetRowSpan(this.tableLayoutPanelGraphs, 2);
            // 
            // testSummaryTable1
            // 
            resources.ApplyResources(this.testSummaryTable1, "testSummaryTable1");
            this.testSummaryTable1.Name = "testSummaryTable1";
            // 
            // bandSummaryTable1
            // 
            resources.ApplyResources(this.bandSummaryTable1, "bandSummaryTable1");
            this.bandSummaryTable1.Name = "bandSummaryTable1";
            // 
            // menuGroupBox7
            // 
            this.menuGroupBox7.CanToggle = false;
            this.menuGroupBox7.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox7.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.NoWrap;
            this.menuGroupBox7.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LeftAligned;
            this.menuGroupBox7.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox7.Controls.Add(this.leakMeter1);
            this.menuGroupBox7.Controls.Add(this.radioButtonAmbientPressure);
            this.menuGroupBox7.Controls.Add(this.radioButtonPeakPressure);
            this.menuGroupBox7.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox7.HideControlsInCaption = false;
            resources.ApplyResources(this.menuGroupBox7, "menuGroupBox7");
            this.menuGroupBox7.Name = "menuGroupBox7";
            // 
            // leakMeter1
            // 
            resources.ApplyResources(this.leakMeter1, "leakMeter1");
            this.leakMeter1.ForeColor = System.Drawing.Color.White;
            this.leakMeter1.Name = "leakMeter1";
            this.leakMeter1.TabStop = true;
            this.leakMeter1.Value = 0;
            // 
            // radioButtonAmbientPressure
            // 
            resources.ApplyResources(this.radioButtonAmbientPressure, "radioButtonAmbientPressure");
            this.radioButtonAmbientPressure.Checked = true;
            this.radioButtonAmbientPressure.ForeColor = System.Drawing.Color.White;
            this.radioButtonAmbientPressure.Name = "radioButtonAmbientPressure";
            this.radioButtonAmbientPressure.TabStop = true;
            this.radioButtonAmbientPressure.UseVisualStyleBackColor = true;
            this.radioButtonAmbientPressure.Click += new System.EventHandler(this.radioButtonAmbientPressure_Click);
            // 
            // radioButtonPeakPressure
            // 
            resources.ApplyResources(this.radioButtonPeakPressure, "radioButtonPeakPressure");
            this.radioButtonPeakPressure.ForeColor = System.Drawing.Color.White;
            this.radioButtonPeakPressure.Name = "radioButtonPeakPressure";
            this.radioButtonPeakPressure.UseVisualStyleBackColor = true;
            this.radioButtonPeakPressure.Click += new System.EventHandler(this.radioButtonPeakPressure_Click);
            // 
            // pauseButton1
            // 
            resources.ApplyResources(this.pauseButton1, "pauseButton1");
            this.pauseButton1.BackColor = System.Drawing.Color.Transparent;
            this.pauseButton1.Name = "pauseButton1";
            this.pauseButton1.UseVisualStyleBackColor = true;
            this.pauseButton1.Click += new System.EventHandler(this.pauseButton1_Click);
            // 
            // errorProviderLicense
            // 
            this.errorProviderLicense.ContainerControl = this;
            // 
            // TEMainUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.menuGroupBox4);
            this.Controls.Add(this.menuGroupBox7);
            this.Controls.Add(this.pauseButton1);
            this.Controls.Add(this.menuGroupBox5);
            this.Controls.Add(this.menuGroupBox6);
            this.Controls.Add(this.labelInstrumentImage);
            this.Controls.Add(this.roundButtonEar);
            this.Controls.Add(this.menuGroupBox3);
            this.Controls.Add(this.menuGroupBox1);
            this.Controls.Add(this.menuPanel1);
            this.Controls.Add(this.startButton1);
            this.Controls.Add(this.panel1);
            this.Name = "TEMainUI";
            this.Load += new System.EventHandler(this.TEMainUI_Load);
            this.menuGroupBox6.ResumeLayout(false);
            this.labelInstrumentImage.ResumeLayout(false);
            this.menuGroupBox4.ResumeLayout(false);
            this.menuGroupBox4.PerformLayout();
            this.menuGroupBox3.ResumeLayout(false);
            this.menuGroupBox1.ResumeLayout(false);
            this.menuPanel1.ResumeLayout(false);
            this.menuPanel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.menuGroupBox5.ResumeLayout(false);
            this.menuGroupBox5.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.contentFrame1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanelAll.ResumeLayout(false);
            this.tableLayoutPanelGraphs.ResumeLayout(false);
            this.menuGroupBox7.ResumeLayout(false);
            this.menuGroupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLicense)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
