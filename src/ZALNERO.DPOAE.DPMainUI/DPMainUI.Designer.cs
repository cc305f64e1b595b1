namespace ZALNERO.DPOAE.DPMainUI
{
    partial class DPMainUI
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPMainUI));
            this.menuPanel1 = new ZenveNo.UI.MenuPanel();
            this.contentFrame1 = new ZenveNo.UI.ContentFrame();
            this.dpGraphs1 = new ZALNERO.DPOAE.DPMainUI.DPGraphs();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.iconButtonSave = new ZenveNo.UI.IconButton();
            this.iconButtonPrint = new ZenveNo.UI.IconButton();
            this.iconButtonReport = new ZenveNo.UI.IconButton();
            this.iconButtonGuide = new ZenveNo.UI.IconButton();
            this.iconButtonExit = new ZenveNo.UI.IconButton();
            this.menuGroupBox6 = new ZenveNo.UI.MenuGroupBox();
            this.scrollPanelTests = new ZenveNo.UI.ScrollPanel();
            this.startButton1 = new ZenveNo.UI.StartButton();
            this.pauseButton1 = new ZenveNo.UI.PauseButton();
            this.progressIndicatorTest = new ZenveNo.UI.ProgressIndicator();
            this.menuGroupBox1 = new ZenveNo.UI.MenuGroupBox();
            this.comboBoxProtocols = new ZenveNo.UI.ComboBox();
            this.iconButtonSetup = new ZenveNo.UI.IconButton();
            this.sessionListControl1 = new ZALNERO.Titan.SuiteControls.SessionListControl();
            this.menuGroupBox5 = new ZenveNo.UI.MenuGroupBox();
            this.roundButtonEar = new ZenveNo.UI.RoundButton();
            this.checkBoxDualView = new ZenveNo.UI.CheckBox();
            this.checkBoxSummary = new ZenveNo.UI.CheckBox();
            this.menuGroupBox4 = new ZenveNo.UI.MenuGroupBox();
            this.statusLED1 = new ZenveNo.UI.StatusLED();
            this.labelProbeStatus = new ZenveNo.UI.Label();
            this.menuGroupBox3 = new ZenveNo.UI.MenuGroupBox();
            this.labelRejectionLevel = new ZenveNo.UI.Label();
            this.checkBoxRLOff = new ZenveNo.UI.CheckBox();
            this.vuSliderRejectionLevel = new ZenveNo.UI.VUSlider();
            this.menuGroupBox7 = new ZenveNo.UI.MenuGroupBox();
            this.radioButtonAmbient = new ZenveNo.UI.RadioButton();
            this.radioButtonPeak = new ZenveNo.UI.RadioButton();
            this.leakMeter1 = new ZenveNo.UI.LeakMeter();
            this.labelInstrumentImage = new ZenveNo.UI.Panel();
            this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.protocolSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.temporarySetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showHideProtocolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generalSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templateSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userGuideSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unlockProtectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToPDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.operationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.additionalInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new ZenveNo.UI.ToolTip();
            this.menuStripExtender1 = new ZenveNo.UI.MenuStripExtender(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.menuPanel1.SuspendLayout();
            this.contentFrame1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.menuGroupBox6.SuspendLayout();
            this.menuGroupBox1.SuspendLayout();
            this.menuGroupBox5.SuspendLayout();
            this.menuGroupBox4.SuspendLayout();
            this.menuGroupBox3.SuspendLayout();
            this.menuGroupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuPanel1
            // 
            this.menuPanel1.Controls.Add(this.labelInstrumentImage);
            this.menuPanel1.Controls.Add(this.menuGroupBox7);
            this.menuPanel1.Controls.Add(this.menuGroupBox3);
            this.menuPanel1.Controls.Add(this.menuGroupBox4);
            this.menuPanel1.Controls.Add(this.menuGroupBox5);
            this.menuPanel1.Controls.Add(this.sessionListControl1);
            this.menuPanel1.Controls.Add(this.menuGroupBox1);
            this.menuPanel1.Controls.Add(this.menuGroupBox6);
            this.menuPanel1.Controls.Add(this.iconButtonExit);
            this.menuPanel1.Controls.Add(this.iconButtonGuide);
            this.menuPanel1.Controls.Add(this.iconButtonReport);
            this.menuPanel1.Controls.Add(this.iconButtonPrint);
            this.menuPanel1.Controls.Add(this.iconButtonSave);
            this.menuPanel1.Controls.Add(this.menuStrip1);
            resources.ApplyResources(this.menuPanel1, "menuPanel1");
            this.menuPanel1.Name = "menuPanel1";
            // 
            // contentFrame1
            // 
            this.contentFrame1.Controls.Add(this.dpGraphs1);
            resources.ApplyResources(this.contentFrame1, "contentFrame1");
            this.contentFrame1.Name = "contentFrame1";
            // 
            // dpGraphs1
            // 
            resources.ApplyResources(this.dpGraphs1, "dpGraphs1");
            this.dpGraphs1.BackColor = System.Drawing.Color.White;
            this.dpGraphs1.NormDataChanged += new ZALNERO.DPOAE.DPCommon.NormDataHandler(this.dpGraphs1_NormDataChanged);
            this.dpGraphs1.UpperPercentileChanged += new ZALNERO.DPOAE.DPCommon.PercentileHandler(this.dpGraphs1_UpperPercentileChanged);
            this.dpGraphs1.LowerPercentileChanged += new ZALNERO.DPOAE.DPCommon.PercentileHandler(this.dpGraphs1_LowerPercentileChanged);
            this.dpGraphs1.Name = "dpGraphs1";
            // 
            // menuStrip1
            // 
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // iconButtonSave
            // 
            resources.ApplyResources(this.iconButtonSave, "iconButtonSave");
            this.iconButtonSave.Image = global::ZALNERO.DPOAE.DPMainUI.Properties.Resources.Save_24x24;
            this.iconButtonSave.Click += new System.EventHandler(this.iconButtonSave_Click);
            this.iconButtonSave.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonSave.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonSave.Name = "iconButtonSave";
            // 
            // iconButtonPrint
            // 
            resources.ApplyResources(this.iconButtonPrint, "iconButtonPrint");
            this.iconButtonPrint.Image = global::ZALNERO.DPOAE.DPMainUI.Properties.Resources.Print_24x24;
            this.iconButtonPrint.Click += new System.EventHandler(this.iconButtonPrint_Click);
            this.iconButtonPrint.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonPrint.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonPrint.Name = "iconButtonPrint";
            // 
            // iconButtonReport
            // 
            resources.ApplyResources(this.iconButtonReport, "iconButtonReport");
            this.iconButtonReport.Image = global::ZALNERO.DPOAE.DPMainUI.Properties.Resources.Report_24x24;
            this.iconButtonReport.Click += new System.EventHandler(this.iconButtonReport_Click);
            this.iconButtonReport.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonReport.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonReport.Name = "iconButtonReport";
            // 
            // iconButtonGuide
            // 
            resources.ApplyResources(this.iconButtonGuide, "iconButtonGuide");
            this.iconButtonGuide.Image = global::ZALNERO.DPOAE.DPMainUI.Properties.Resources.Guide_24x24;
            this.iconButtonGuide.Click += new System.EventHandler(this.iconButtonGuide_Click);
            this.iconButtonGuide.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonGuide.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonGuide.Name = "iconButtonGuide";
            // 
            // iconButtonExit
            // 
            resources.ApplyResources(this.iconButtonExit, "iconButtonExit");
            this.iconButtonExit.Image = global::ZALNERO.DPOAE.DPMainUI.Properties.Resources.Exit_24x24;
            this.iconButtonExit.Click += new System.EventHandler(this.iconButtonExit_Click);
            this.iconButtonExit.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonExit.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonExit.Name = "iconButtonExit";
            // 
            // menuGroupBox6
            // 
            this.menuGroupBox6.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox6.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.WebStandard;
            this.menuGroupBox6.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LightBackground;
            this.menuGroupBox6.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox6.CanToggle = false;
            this.menuGroupBox6.Controls.Add(this.progressIndicatorTest);
            this.menuGroupBox6.Controls.Add(this.pauseButton1);
            this.menuGroupBox6.Controls.Add(this.startButton1);
            this.menuGroupBox6.Controls.Add(this.scrollPanelTests);
            resources.ApplyResources(this.menuGroupBox6, "menuGroupBox6");
            this.menuGroupBox6.Name = "menuGroupBox6";
            // 
            // scrollPanelTests
            // 
            resources.ApplyResources(this.scrollPanelTests, "scrollPanelTests");
            this.scrollPanelTests.BackColor = System.Drawing.Color.Transparent;
            this.scrollPanelTests.Name = "scrollPanelTests";
            // 
            // startButton1
            // 
            resources.ApplyResources(this.startButton1, "startButton1");
            this.startButton1.Click += new System.EventHandler(this.startButton1_Click);
            this.startButton1.Name = "startButton1";
            // 
            // pauseButton1
            // 
            resources.ApplyResources(this.pauseButton1, "pauseButton1");
            this.pauseButton1.Enabled = false;
            this.pauseButton1.Click += new System.EventHandler(this.pauseButton1_Click);
            this.pauseButton1.Name = "pauseButton1";
            // 
            // progressIndicatorTest
            // 
            resources.ApplyResources(this.progressIndicatorTest, "progressIndicatorTest");
            this.progressIndicatorTest.ForeColor = System.Drawing.Color.White;
            this.progressIndicatorTest.ShowText = true;
            this.progressIndicatorTest.Click += new System.EventHandler(this.progressIndicatorTest_Click);
            this.progressIndicatorTest.Name = "progressIndicatorTest";
            // 
            // menuGroupBox1
            // 
            this.menuGroupBox1.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox1.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.WebStandard;
            this.menuGroupBox1.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LightBackground;
            this.menuGroupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox1.CanToggle = false;
            this.menuGroupBox1.Controls.Add(this.iconButtonSetup);
            this.menuGroupBox1.Controls.Add(this.comboBoxProtocols);
            resources.ApplyResources(this.menuGroupBox1, "menuGroupBox1");
            this.menuGroupBox1.Name = "menuGroupBox1";
            // 
            // comboBoxProtocols
            // 
            resources.ApplyResources(this.comboBoxProtocols, "comboBoxProtocols");
            this.comboBoxProtocols.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProtocols.FormattingEnabled = true;
            this.comboBoxProtocols.SelectedIndexChanged += new System.EventHandler(this.comboBoxProtocols_SelectedIndexChanged);
            this.comboBoxProtocols.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxProtocols_KeyDown);
            this.comboBoxProtocols.Name = "comboBoxProtocols";
            // 
            // iconButtonSetup
            // 
            resources.ApplyResources(this.iconButtonSetup, "iconButtonSetup");
            this.iconButtonSetup.Image = global::ZALNERO.DPOAE.DPMainUI.Properties.Resources.Setup_24x24;
            this.iconButtonSetup.Click += new System.EventHandler(this.iconButtonSetup_Click);
            this.iconButtonSetup.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonSetup.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonSetup.Name = "iconButtonSetup";
            // 
            // sessionListControl1
            // 
            resources.ApplyResources(this.sessionListControl1, "sessionListControl1");
            this.sessionListControl1.BackColor = System.Drawing.Color.Transparent;
            this.sessionListControl1.EnableCheckboxes = true;
            this.sessionListControl1.EnableMultiCheck = true;
            this.sessionListControl1.SelectedIndexChanged += new System.EventHandler(this.sessionListControl1_SelectedIndexChanged);
            this.sessionListControl1.CheckedChanged += new System.EventHandler(this.sessionListControl1_CheckedChanged);
            this.sessionListControl1.Expanded += new System.EventHandler(this.sessionListControl1_Expanded);
            this.sessionListControl1.Collapsed += new System.EventHandler(this.sessionListControl1_Collapsed);
            this.sessionListControl1.DragMouseDown += new System.EventHandler(this.sessionListControl1_DragMouseDown);
            this.sessionListControl1.DragMouseUp += new System.EventHandler(this.sessionListControl1_DragMouseUp);
            this.sessionListControl1.DragMouseMove += new System.EventHandler(this.sessionListControl1_DragMouseMove);
            this.sessionListControl1.Name = "sessionListControl1";
            // 
            // menuGroupBox5
            // 
            this.menuGroupBox5.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox5.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.WebStandard;
            this.menuGroupBox5.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LightBackground;
            this.menuGroupBox5.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox5.CanToggle = false;
            this.menuGroupBox5.Controls.Add(this.checkBoxSummary);
            this.menuGroupBox5.Controls.Add(this.checkBoxDualView);
            this.menuGroupBox5.Controls.Add(this.roundButtonEar);
            resources.ApplyResources(this.menuGroupBox5, "menuGroupBox5");
            this.menuGroupBox5.Name = "menuGroupBox5";
            // 
            // roundButtonEar
            // 
            resources.ApplyResources(this.roundButtonEar, "roundButtonEar");
            this.roundButtonEar.Image = global::ZALNERO.DPOAE.DPMainUI.Properties.Resources.Ear_blue_32x32;
            this.roundButtonEar.Click += new System.EventHandler(this.roundButtonEar_Click);
            this.roundButtonEar.Name = "roundButtonEar";
            // 
            // checkBoxDualView
            // 
            resources.ApplyResources(this.checkBoxDualView, "checkBoxDualView");
            this.checkBoxDualView.ForeColor = System.Drawing.Color.White;
            this.checkBoxDualView.UseVisualStyleBackColor = true;
            this.checkBoxDualView.CheckStateChanged += new System.EventHandler(this.checkBoxDualView_CheckStateChanged);
            this.checkBoxDualView.Name = "checkBoxDualView";
            // 
            // checkBoxSummary
            // 
            resources.ApplyResources(this.checkBoxSummary, "checkBoxSummary");
            this.checkBoxSummary.ForeColor = System.Drawing.Color.White;
            this.checkBoxSummary.UseVisualStyleBackColor = true;
            this.checkBoxSummary.CheckStateChanged += new System.EventHandler(this.checkBoxSummary_CheckStateChanged);
            this.checkBoxSummary.Name = "checkBoxSummary";
            // 
            // menuGroupBox4
            // 
            this.menuGroupBox4.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox4.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.WebStandard;
            this.menuGroupBox4.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LightBackground;
            this.menuGroupBox4.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox4.CanToggle = false;
            this.menuGroupBox4.Controls.Add(this.labelProbeStatus);
            this.menuGroupBox4.Controls.Add(this.statusLED1);
            resources.ApplyResources(this.menuGroupBox4, "menuGroupBox4");
            this.menuGroupBox4.Name = "menuGroupBox4";
            // 
            // statusLED1
            // 
            resources.ApplyResources(this.statusLED1, "statusLED1");
            this.statusLED1.StatusColor = ZenveNo.UI.StatusLED.StatusColors.Red;
            this.statusLED1.Name = "statusLED1";
            // 
            // labelProbeStatus
            // 
            resources.ApplyResources(this.labelProbeStatus, "labelProbeStatus");
            this.labelProbeStatus.ForeColor = System.Drawing.Color.White;
            this.labelProbeStatus.Name = "labelProbeStatus";
            // 
            // menuGroupBox3
            // 
            this.menuGroupBox3.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox3.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.WebStandard;
            this.menuGroupBox3.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LightBackground;
            this.menuGroupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox3.CanToggle = false;
            this.menuGroupBox3.Controls.Add(this.vuSliderRejectionLevel);
            this.menuGroupBox3.Controls.Add(this.checkBoxRLOff);
            this.menuGroupBox3.Controls.Add(this.labelRejectionLevel);
            resources.ApplyResources(this.menuGroupBox3, "menuGroupBox3");
            this.menuGroupBox3.Name = "menuGroupBox3";
            // 
            // labelRejectionLevel
            // 
            resources.ApplyResources(this.labelRejectionLevel, "labelRejectionLevel");
            this.labelRejectionLevel.ForeColor = System.Drawing.Color.White;
            this.labelRejectionLevel.Name = "labelRejectionLevel";
            // 
            // checkBoxRLOff
            // 
            resources.ApplyResources(this.checkBoxRLOff, "checkBoxRLOff");
            this.checkBoxRLOff.ForeColor = System.Drawing.Color.White;
            this.checkBoxRLOff.UseVisualStyleBackColor = true;
            this.checkBoxRLOff.CheckStateChanged += new System.EventHandler(this.checkBoxRLOff_CheckStateChanged);
            this.checkBoxRLOff.Name = "checkBoxRLOff";
            // 
            // vuSliderRejectionLevel
            // 
            resources.ApplyResources(this.vuSliderRejectionLevel, "vuSliderRejectionLevel");
            this.vuSliderRejectionLevel.Maximum = 60;
            this.vuSliderRejectionLevel.Minimum = 0;
            this.vuSliderRejectionLevel.Value = 30;
            this.vuSliderRejectionLevel.ValueChanged += new System.EventHandler(this.vuSliderRejectionLevel_ValueChanged);
            this.vuSliderRejectionLevel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.vuSliderRejectionLevel_PreviewKeyDown);
            this.vuSliderRejectionLevel.Name = "vuSliderRejectionLevel";
            // 
            // menuGroupBox7
            // 
            this.menuGroupBox7.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox7.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.WebStandard;
            this.menuGroupBox7.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LightBackground;
            this.menuGroupBox7.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox7.CanToggle = false;
            this.menuGroupBox7.Controls.Add(this.leakMeter1);
            this.menuGroupBox7.Controls.Add(this.radioButtonPeak);
            this.menuGroupBox7.Controls.Add(this.radioButtonAmbient);
            resources.ApplyResources(this.menuGroupBox7, "menuGroupBox7");
            this.menuGroupBox7.Name = "menuGroupBox7";
            // 
            // radioButtonAmbient
            // 
            resources.ApplyResources(this.radioButtonAmbient, "radioButtonAmbient");
            this.radioButtonAmbient.Checked = true;
            this.radioButtonAmbient.ForeColor = System.Drawing.Color.White;
            this.radioButtonAmbient.TabStop = true;
            this.radioButtonAmbient.UseVisualStyleBackColor = true;
            this.radioButtonAmbient.CheckedChanged += new System.EventHandler(this.radioButtonPressure_CheckedChanged);
            this.radioButtonAmbient.Name = "radioButtonAmbient";
            // 
            // radioButtonPeak
            // 
            resources.ApplyResources(this.radioButtonPeak, "radioButtonPeak");
            this.radioButtonPeak.ForeColor = System.Drawing.Color.White;
            this.radioButtonPeak.UseVisualStyleBackColor = true;
            this.radioButtonPeak.CheckedChanged += new System.EventHandler(this.radioButtonPressure_CheckedChanged);
            this.radioButtonPeak.Name = "radioButtonPeak";
            // 
            // leakMeter1
            // 
            resources.ApplyResources(this.leakMeter1, "leakMeter1");
            this.leakMeter1.Name = "leakMeter1";
            // 
            // labelInstrumentImage
            // 
            resources.ApplyResources(this.labelInstrumentImage, "labelInstrumentImage");
            this.labelInstrumentImage.BackColor = System.Drawing.Color.Transparent;
            this.labelInstrumentImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.labelInstrumentImage.Name = "labelInstrumentImage";
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setupToolStripMenuItem,
            this.printToolStripMenuItem,
            this.editToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
            this.menuToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.menuToolStripMenuItem, "menuToolStripMenuItem");
            this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.menuToolStripMenuItem, this.menuToolStripMenuItem);
            this.menuToolStripMenuItem.DropDownOpening += new System.EventHandler(this.menuToolStripMenuItem_DropDownOpening);
            // 
            // setupToolStripMenuItem
            // 
            this.setupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.protocolSetupToolStripMenuItem,
            this.temporarySetupToolStripMenuItem,
            this.showHideProtocolsToolStripMenuItem,
            this.generalSetupToolStripMenuItem,
            this.templateSetupToolStripMenuItem,
            this.userGuideSetupToolStripMenuItem,
            this.changePasswordToolStripMenuItem,
            this.unlockProtectionToolStripMenuItem,
            this.languageToolStripMenuItem});
            this.setupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.setupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.setupToolStripMenuItem, "setupToolStripMenuItem");
            this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.setupToolStripMenuItem, this.setupToolStripMenuItem);
            // 
            // protocolSetupToolStripMenuItem
            // 
            this.protocolSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.protocolSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.protocolSetupToolStripMenuItem, "protocolSetupToolStripMenuItem");
            this.protocolSetupToolStripMenuItem.Name = "protocolSetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.protocolSetupToolStripMenuItem, this.protocolSetupToolStripMenuItem);
            this.protocolSetupToolStripMenuItem.Click += new System.EventHandler(this.protocolSetupToolStripMenuItem_Click);
            // 
            // temporarySetupToolStripMenuItem
            // 
            this.temporarySetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.temporarySetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.temporarySetupToolStripMenuItem, "temporarySetupToolStripMenuItem");
            this.temporarySetupToolStripMenuItem.Name = "temporarySetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.temporarySetupToolStripMenuItem, this.temporarySetupToolStripMenuItem);
            this.temporarySetupToolStripMenuItem.Click += new System.EventHandler(this.temporarySetupToolStripMenuItem_Click);
            // 
            // showHideProtocolsToolStripMenuItem
            // 
            this.showHideProtocolsToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.showHideProtocolsToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.showHideProtocolsToolStripMenuItem, "showHideProtocolsToolStripMenuItem");
            this.showHideProtocolsToolStripMenuItem.Name = "showHideProtocolsToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.showHideProtocolsToolStripMenuItem, this.showHideProtocolsToolStripMenuItem);
            this.showHideProtocolsToolStripMenuItem.Click += new System.EventHandler(this.showHideProtocolsToolStripMenuItem_Click);
            // 
            // generalSetupToolStripMenuItem
            // 
            this.generalSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.generalSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.generalSetupToolStripMenuItem, "generalSetupToolStripMenuItem");
            this.generalSetupToolStripMenuItem.Name = "generalSetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.generalSetupToolStripMenuItem, this.generalSetupToolStripMenuItem);
            this.generalSetupToolStripMenuItem.Click += new System.EventHandler(this.generalSetupToolStripMenuItem_Click);
            // 
            // templateSetupToolStripMenuItem
            // 
            this.templateSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.templateSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.templateSetupToolStripMenuItem, "templateSetupToolStripMenuItem");
            this.templateSetupToolStripMenuItem.Name = "templateSetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.templateSetupToolStripMenuItem, this.templateSetupToolStripMenuItem);
            this.templateSetupToolStripMenuItem.Click += new System.EventHandler(this.normDataSetupToolStripMenuItem_Click);
            // 
            // userGuideSetupToolStripMenuItem
            // 
            this.userGuideSetupToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.userGuideSetupToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.userGuideSetupToolStripMenuItem, "userGuideSetupToolStripMenuItem");
            this.userGuideSetupToolStripMenuItem.Name = "userGuideSetupToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.userGuideSetupToolStripMenuItem, this.userGuideSetupToolStripMenuItem);
            this.userGuideSetupToolStripMenuItem.Click += new System.EventHandler(this.userGuideSetupToolStripMenuItem_Click);
            // 
            // changePasswordToolStripMenuItem
            // 
            this.changePasswordToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.changePasswordToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.changePasswordToolStripMenuItem, "changePasswordToolStripMenuItem");
            this.changePasswordToolStripMenuItem.Name = "changePasswordToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.changePasswordToolStripMenuItem, this.changePasswordToolStripMenuItem);
            this.changePasswordToolStripMenuItem.Click += new System.EventHandler(this.changePasswordToolStripMenuItem_Click);
            // 
            // unlockProtectionToolStripMenuItem
            // 
            this.unlockProtectionToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.unlockProtectionToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.unlockProtectionToolStripMenuItem, "unlockProtectionToolStripMenuItem");
            this.unlockProtectionToolStripMenuItem.Name = "unlockProtectionToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.unlockProtectionToolStripMenuItem, this.unlockProtectionToolStripMenuItem);
            this.unlockProtectionToolStripMenuItem.Click += new System.EventHandler(this.unlockProtectionToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.languageToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.languageToolStripMenuItem, this.languageToolStripMenuItem);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem1,
            this.printPreviewToolStripMenuItem,
            this.printTemplateToolStripMenuItem,
            this.printToPDFToolStripMenuItem});
            this.printToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.printToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.printToolStripMenuItem, this.printToolStripMenuItem);
            this.printToolStripMenuItem.DropDownOpening += new System.EventHandler(this.printToolStripMenuItem_DropDownOpening);
            // 
            // printToolStripMenuItem1
            // 
            this.printToolStripMenuItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.printToolStripMenuItem1.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.printToolStripMenuItem1, "printToolStripMenuItem1");
            this.printToolStripMenuItem1.Name = "printToolStripMenuItem1";
            this.menuStripExtender1.SetReference(this.printToolStripMenuItem1, this.printToolStripMenuItem1);
            this.printToolStripMenuItem1.Click += new System.EventHandler(this.printToolStripMenuItem1_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.printPreviewToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.printPreviewToolStripMenuItem, "printPreviewToolStripMenuItem");
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.printPreviewToolStripMenuItem, this.printPreviewToolStripMenuItem);
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // printTemplateToolStripMenuItem
            // 
            this.printTemplateToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.printTemplateToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.printTemplateToolStripMenuItem, "printTemplateToolStripMenuItem");
            this.printTemplateToolStripMenuItem.Name = "printTemplateToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.printTemplateToolStripMenuItem, this.printTemplateToolStripMenuItem);
            this.printTemplateToolStripMenuItem.Click += new System.EventHandler(this.printTemplateToolStripMenuItem_Click);
            // 
            // printToPDFToolStripMenuItem
            // 
            this.printToPDFToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.printToPDFToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.printToPDFToolStripMenuItem, "printToPDFToolStripMenuItem");
            this.printToPDFToolStripMenuItem.Name = "printToPDFToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.printToPDFToolStripMenuItem, this.printToPDFToolStripMenuItem);
            this.printToPDFToolStripMenuItem.Click += new System.EventHandler(this.iconButtonPrint_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToolStripMenuItem});
            this.editToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.editToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.editToolStripMenuItem, this.editToolStripMenuItem);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.exportToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.exportToolStripMenuItem, this.exportToolStripMenuItem);
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.operationToolStripMenuItem,
            this.additionalInformationToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.helpToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.helpToolStripMenuItem, this.helpToolStripMenuItem);
            // 
            // operationToolStripMenuItem
            // 
            this.operationToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.operationToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.operationToolStripMenuItem, "operationToolStripMenuItem");
            this.operationToolStripMenuItem.Name = "operationToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.operationToolStripMenuItem, this.operationToolStripMenuItem);
            this.operationToolStripMenuItem.Click += new System.EventHandler(this.operationToolStripMenuItem_Click);
            // 
            // additionalInformationToolStripMenuItem
            // 
            this.additionalInformationToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.additionalInformationToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.additionalInformationToolStripMenuItem, "additionalInformationToolStripMenuItem");
            this.additionalInformationToolStripMenuItem.Name = "additionalInformationToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.additionalInformationToolStripMenuItem, this.additionalInformationToolStripMenuItem);
            this.additionalInformationToolStripMenuItem.Click += new System.EventHandler(this.additionalInformationToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(241)))), ((int)(((byte)(244)))));
            this.aboutToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.menuStripExtender1.SetReference(this.aboutToolStripMenuItem, this.aboutToolStripMenuItem);
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // DPMainUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contentFrame1);
            this.Controls.Add(this.menuPanel1);
            this.Name = "DPMainUI";
            this.Load += new System.EventHandler(this.DPMainUI_Load);
            this.menuGroupBox7.ResumeLayout(false);
            this.menuGroupBox3.ResumeLayout(false);
            this.menuGroupBox4.ResumeLayout(false);
            this.menuGroupBox5.ResumeLayout(false);
            this.menuGroupBox1.ResumeLayout(false);
            this.menuGroupBox6.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contentFrame1.ResumeLayout(false);
            this.menuPanel1.ResumeLayout(false);
            this.menuPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
