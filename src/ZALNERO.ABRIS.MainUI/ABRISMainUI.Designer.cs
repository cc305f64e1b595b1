namespace ZALNERO.ABRIS.MainUI
{
    partial class ABRISMainUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.protocolSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userGuideSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToPDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPanel1 = new ZenveNo.UI.MenuPanel();
            this.menuGroupBoxProtocol = new ZenveNo.UI.MenuGroupBox();
            this.comboBoxProtocols = new ZenveNo.UI.ComboBox();
            this.iconButtonSetup = new ZenveNo.UI.IconButton();
            this.menuGroupBoxEar = new ZenveNo.UI.MenuGroupBox();
            this.radioButtonRight = new ZenveNo.UI.RadioButton();
            this.radioButtonLeft = new ZenveNo.UI.RadioButton();
            this.radioButtonBoth = new ZenveNo.UI.RadioButton();
            this.menuGroupBoxSession = new ZenveNo.UI.MenuGroupBox();
            this.comboBoxSessions = new ZenveNo.UI.ComboBox();
            this.menuGroupBoxTest = new ZenveNo.UI.MenuGroupBox();
            this.startButton1 = new ZenveNo.UI.StartButton();
            this.pauseButton1 = new ZenveNo.UI.PauseButton();
            this.progressIndicatorTest = new ZenveNo.UI.ProgressIndicator();
            this.iconButtonGuide = new ZenveNo.UI.IconButton();
            this.iconButtonSave = new ZenveNo.UI.IconButton();
            this.iconButtonPrint = new ZenveNo.UI.IconButton();
            this.labelInstrumentImage = new ZenveNo.UI.Panel();
            this.contentFrame1 = new ZenveNo.UI.ContentFrame();
            this.panelElectrodes = new ZenveNo.UI.Panel();
            this.labelElectrodesTitle = new ZenveNo.UI.Label();
            this.pictureBoxHead = new System.Windows.Forms.PictureBox();
            this.labelElectrode1 = new ZenveNo.UI.Label();
            this.labelElectrode2 = new ZenveNo.UI.Label();
            this.labelElectrode3 = new ZenveNo.UI.Label();
            this.statusLEDProbe = new ZenveNo.UI.StatusLED();
            this.labelProbeStatus = new ZenveNo.UI.Label();
            this.panelTestInfo = new ZenveNo.UI.Panel();
            this.labelProtocolName = new ZenveNo.UI.Label();
            this.labelIntensity = new ZenveNo.UI.Label();
            this.labelRejection = new ZenveNo.UI.Label();
            this.labelEeg = new ZenveNo.UI.Label();
            this.centerButtonRejection = new ZALNERO.ABRIS.HUD.CenterButton();
            this.labelMessage = new ZenveNo.UI.Label();
            this.panelRight = new ZenveNo.UI.Panel();
            this.labelRightTitle = new ZenveNo.UI.Label();
            this.abrisProgressControlRight = new ZALNERO.ABRIS.ABRISUIControls.ABRISProgressControl();
            this.panelRightResult = new ZenveNo.UI.Panel();
            this.labelRightResult = new ZenveNo.UI.Label();
            this.labelRightTime = new ZenveNo.UI.Label();
            this.panelLeft = new ZenveNo.UI.Panel();
            this.labelLeftTitle = new ZenveNo.UI.Label();
            this.abrisProgressControlLeft = new ZALNERO.ABRIS.ABRISUIControls.ABRISProgressControl();
            this.panelLeftResult = new ZenveNo.UI.Panel();
            this.labelLeftResult = new ZenveNo.UI.Label();
            this.labelLeftTime = new ZenveNo.UI.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHead)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.menuPanel1.SuspendLayout();
            this.menuGroupBoxProtocol.SuspendLayout();
            this.menuGroupBoxEar.SuspendLayout();
            this.menuGroupBoxSession.SuspendLayout();
            this.menuGroupBoxTest.SuspendLayout();
            this.contentFrame1.SuspendLayout();
            this.panelElectrodes.SuspendLayout();
            this.panelTestInfo.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.panelRightResult.SuspendLayout();
            this.panelLeftResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setupToolStripMenuItem,
            this.printToolStripMenuItem});
            this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            this.menuToolStripMenuItem.Text = "Menu";
            // 
            // setupToolStripMenuItem
            // 
            this.setupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.protocolSetupToolStripMenuItem,
            this.userGuideSetupToolStripMenuItem});
            this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
            this.setupToolStripMenuItem.Text = "Setup";
            // 
            // protocolSetupToolStripMenuItem
            // 
            this.protocolSetupToolStripMenuItem.Name = "protocolSetupToolStripMenuItem";
            this.protocolSetupToolStripMenuItem.Text = "Protocol setup...";
            this.protocolSetupToolStripMenuItem.Click += new System.EventHandler(this.protocolSetupToolStripMenuItem_Click);
            // 
            // userGuideSetupToolStripMenuItem
            // 
            this.userGuideSetupToolStripMenuItem.Name = "userGuideSetupToolStripMenuItem";
            this.userGuideSetupToolStripMenuItem.Text = "Transducer and user guide setup...";
            this.userGuideSetupToolStripMenuItem.Click += new System.EventHandler(this.userGuideSetupToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem1,
            this.printPreviewToolStripMenuItem,
            this.printToPDFToolStripMenuItem,
            this.printTemplateToolStripMenuItem});
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.DropDownOpening += new System.EventHandler(this.printToolStripMenuItem_DropDownOpening);
            // 
            // printToolStripMenuItem1
            // 
            this.printToolStripMenuItem1.Name = "printToolStripMenuItem1";
            this.printToolStripMenuItem1.Text = "Print...";
            this.printToolStripMenuItem1.Click += new System.EventHandler(this.printToolStripMenuItem1_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Text = "Print preview...";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // printToPDFToolStripMenuItem
            // 
            this.printToPDFToolStripMenuItem.Name = "printToPDFToolStripMenuItem";
            this.printToPDFToolStripMenuItem.Text = "Print to PDF";
            this.printToPDFToolStripMenuItem.Click += new System.EventHandler(this.printToPDFToolStripMenuItem_Click);
            // 
            // printTemplateToolStripMenuItem
            // 
            this.printTemplateToolStripMenuItem.Name = "printTemplateToolStripMenuItem";
            this.printTemplateToolStripMenuItem.Text = "Print layout...";
            this.printTemplateToolStripMenuItem.Click += new System.EventHandler(this.printTemplateToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // menuPanel1
            // 
            this.menuPanel1.Location = new System.Drawing.Point(0, 24);
            this.menuPanel1.Name = "menuPanel1";
            this.menuPanel1.Size = new System.Drawing.Size(230, 676);
            this.menuPanel1.TabIndex = 1;
            this.menuPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.menuPanel1.Controls.Add(this.menuGroupBoxProtocol);
            this.menuPanel1.Controls.Add(this.menuGroupBoxEar);
            this.menuPanel1.Controls.Add(this.menuGroupBoxSession);
            this.menuPanel1.Controls.Add(this.menuGroupBoxTest);
            this.menuPanel1.Controls.Add(this.iconButtonGuide);
            this.menuPanel1.Controls.Add(this.iconButtonSave);
            this.menuPanel1.Controls.Add(this.iconButtonPrint);
            this.menuPanel1.Controls.Add(this.labelInstrumentImage);
            // 
            // menuGroupBoxProtocol
            // 
            this.menuGroupBoxProtocol.Location = new System.Drawing.Point(5, 5);
            this.menuGroupBoxProtocol.Name = "menuGroupBoxProtocol";
            this.menuGroupBoxProtocol.Size = new System.Drawing.Size(220, 85);
            this.menuGroupBoxProtocol.TabIndex = 0;
            this.menuGroupBoxProtocol.Text = "Protocol";
            this.menuGroupBoxProtocol.ForeColor = System.Drawing.Color.White;
            this.menuGroupBoxProtocol.Controls.Add(this.comboBoxProtocols);
            this.menuGroupBoxProtocol.Controls.Add(this.iconButtonSetup);
            // 
            // comboBoxProtocols
            // 
            this.comboBoxProtocols.Location = new System.Drawing.Point(10, 22);
            this.comboBoxProtocols.Name = "comboBoxProtocols";
            this.comboBoxProtocols.Size = new System.Drawing.Size(200, 21);
            this.comboBoxProtocols.TabIndex = 0;
            this.comboBoxProtocols.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProtocols.SelectedIndexChanged += new System.EventHandler(this.comboBoxProtocols_SelectedIndexChanged);
            // 
            // iconButtonSetup
            // 
            this.iconButtonSetup.Location = new System.Drawing.Point(10, 50);
            this.iconButtonSetup.Name = "iconButtonSetup";
            this.iconButtonSetup.Size = new System.Drawing.Size(200, 26);
            this.iconButtonSetup.TabIndex = 1;
            this.iconButtonSetup.Text = "Protocol setup...";
            this.iconButtonSetup.Click += new System.EventHandler(this.protocolSetupToolStripMenuItem_Click);
            // 
            // menuGroupBoxEar
            // 
            this.menuGroupBoxEar.Location = new System.Drawing.Point(5, 95);
            this.menuGroupBoxEar.Name = "menuGroupBoxEar";
            this.menuGroupBoxEar.Size = new System.Drawing.Size(220, 95);
            this.menuGroupBoxEar.TabIndex = 1;
            this.menuGroupBoxEar.Text = "Ear";
            this.menuGroupBoxEar.ForeColor = System.Drawing.Color.White;
            this.menuGroupBoxEar.Controls.Add(this.radioButtonRight);
            this.menuGroupBoxEar.Controls.Add(this.radioButtonLeft);
            this.menuGroupBoxEar.Controls.Add(this.radioButtonBoth);
            // 
            // radioButtonRight
            // 
            this.radioButtonRight.Location = new System.Drawing.Point(10, 20);
            this.radioButtonRight.Name = "radioButtonRight";
            this.radioButtonRight.Size = new System.Drawing.Size(200, 22);
            this.radioButtonRight.TabIndex = 0;
            this.radioButtonRight.Text = "Right";
            this.radioButtonRight.ForeColor = System.Drawing.Color.White;
            this.radioButtonRight.Checked = true;
            this.radioButtonRight.CheckedChanged += new System.EventHandler(this.radioButtonEar_CheckedChanged);
            // 
            // radioButtonLeft
            // 
            this.radioButtonLeft.Location = new System.Drawing.Point(10, 44);
            this.radioButtonLeft.Name = "radioButtonLeft";
            this.radioButtonLeft.Size = new System.Drawing.Size(200, 22);
            this.radioButtonLeft.TabIndex = 1;
            this.radioButtonLeft.Text = "Left";
            this.radioButtonLeft.ForeColor = System.Drawing.Color.White;
            this.radioButtonLeft.CheckedChanged += new System.EventHandler(this.radioButtonEar_CheckedChanged);
            // 
            // radioButtonBoth
            // 
            this.radioButtonBoth.Location = new System.Drawing.Point(10, 68);
            this.radioButtonBoth.Name = "radioButtonBoth";
            this.radioButtonBoth.Size = new System.Drawing.Size(200, 22);
            this.radioButtonBoth.TabIndex = 2;
            this.radioButtonBoth.Text = "Both";
            this.radioButtonBoth.ForeColor = System.Drawing.Color.White;
            this.radioButtonBoth.CheckedChanged += new System.EventHandler(this.radioButtonEar_CheckedChanged);
            // 
            // menuGroupBoxSession
            // 
            this.menuGroupBoxSession.Location = new System.Drawing.Point(5, 195);
            this.menuGroupBoxSession.Name = "menuGroupBoxSession";
            this.menuGroupBoxSession.Size = new System.Drawing.Size(220, 55);
            this.menuGroupBoxSession.TabIndex = 2;
            this.menuGroupBoxSession.Text = "Session";
            this.menuGroupBoxSession.ForeColor = System.Drawing.Color.White;
            this.menuGroupBoxSession.Controls.Add(this.comboBoxSessions);
            // 
            // comboBoxSessions
            // 
            this.comboBoxSessions.Location = new System.Drawing.Point(10, 22);
            this.comboBoxSessions.Name = "comboBoxSessions";
            this.comboBoxSessions.Size = new System.Drawing.Size(200, 21);
            this.comboBoxSessions.TabIndex = 0;
            this.comboBoxSessions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSessions.SelectedIndexChanged += new System.EventHandler(this.comboBoxSessions_SelectedIndexChanged);
            // 
            // menuGroupBoxTest
            // 
            this.menuGroupBoxTest.Location = new System.Drawing.Point(5, 255);
            this.menuGroupBoxTest.Name = "menuGroupBoxTest";
            this.menuGroupBoxTest.Size = new System.Drawing.Size(220, 125);
            this.menuGroupBoxTest.TabIndex = 3;
            this.menuGroupBoxTest.Text = "Test";
            this.menuGroupBoxTest.ForeColor = System.Drawing.Color.White;
            this.menuGroupBoxTest.Controls.Add(this.startButton1);
            this.menuGroupBoxTest.Controls.Add(this.pauseButton1);
            this.menuGroupBoxTest.Controls.Add(this.progressIndicatorTest);
            // 
            // startButton1
            // 
            this.startButton1.Location = new System.Drawing.Point(10, 22);
            this.startButton1.Name = "startButton1";
            this.startButton1.Size = new System.Drawing.Size(200, 40);
            this.startButton1.TabIndex = 0;
            this.startButton1.Text = "Start";
            this.startButton1.Click += new System.EventHandler(this.startButton1_Click);
            // 
            // pauseButton1
            // 
            this.pauseButton1.Location = new System.Drawing.Point(10, 72);
            this.pauseButton1.Name = "pauseButton1";
            this.pauseButton1.Size = new System.Drawing.Size(120, 40);
            this.pauseButton1.TabIndex = 1;
            this.pauseButton1.Text = "Pause";
            this.pauseButton1.Enabled = false;
            this.pauseButton1.Click += new System.EventHandler(this.pauseButton1_Click);
            // 
            // progressIndicatorTest
            // 
            this.progressIndicatorTest.Location = new System.Drawing.Point(150, 72);
            this.progressIndicatorTest.Name = "progressIndicatorTest";
            this.progressIndicatorTest.Size = new System.Drawing.Size(40, 40);
            this.progressIndicatorTest.TabIndex = 2;
            this.progressIndicatorTest.Active = false;
            // 
            // iconButtonGuide
            // 
            this.iconButtonGuide.Location = new System.Drawing.Point(5, 390);
            this.iconButtonGuide.Name = "iconButtonGuide";
            this.iconButtonGuide.Size = new System.Drawing.Size(70, 30);
            this.iconButtonGuide.TabIndex = 4;
            this.iconButtonGuide.Text = "Guide";
            this.iconButtonGuide.Click += new System.EventHandler(this.iconButtonGuide_Click);
            // 
            // iconButtonSave
            // 
            this.iconButtonSave.Location = new System.Drawing.Point(80, 390);
            this.iconButtonSave.Name = "iconButtonSave";
            this.iconButtonSave.Size = new System.Drawing.Size(70, 30);
            this.iconButtonSave.TabIndex = 5;
            this.iconButtonSave.Text = "Save";
            this.iconButtonSave.Enabled = false;
            this.iconButtonSave.Click += new System.EventHandler(this.iconButtonSave_Click);
            // 
            // iconButtonPrint
            // 
            this.iconButtonPrint.Location = new System.Drawing.Point(155, 390);
            this.iconButtonPrint.Name = "iconButtonPrint";
            this.iconButtonPrint.Size = new System.Drawing.Size(70, 30);
            this.iconButtonPrint.TabIndex = 6;
            this.iconButtonPrint.Text = "Print";
            this.iconButtonPrint.Click += new System.EventHandler(this.iconButtonPrint_Click);
            // 
            // labelInstrumentImage
            // 
            this.labelInstrumentImage.Location = new System.Drawing.Point(5, 430);
            this.labelInstrumentImage.Name = "labelInstrumentImage";
            this.labelInstrumentImage.Size = new System.Drawing.Size(220, 110);
            this.labelInstrumentImage.TabIndex = 7;
            this.labelInstrumentImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.labelInstrumentImage.BackColor = System.Drawing.Color.Transparent;
            // 
            // contentFrame1
            // 
            this.contentFrame1.Location = new System.Drawing.Point(230, 24);
            this.contentFrame1.Name = "contentFrame1";
            this.contentFrame1.Size = new System.Drawing.Size(770, 676);
            this.contentFrame1.TabIndex = 2;
            this.contentFrame1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentFrame1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(230)))), ((int)(((byte)(235)))));
            this.contentFrame1.Controls.Add(this.panelElectrodes);
            this.contentFrame1.Controls.Add(this.panelTestInfo);
            this.contentFrame1.Controls.Add(this.panelRight);
            this.contentFrame1.Controls.Add(this.panelLeft);
            // 
            // panelElectrodes
            // 
            this.panelElectrodes.Location = new System.Drawing.Point(10, 10);
            this.panelElectrodes.Name = "panelElectrodes";
            this.panelElectrodes.Size = new System.Drawing.Size(360, 230);
            this.panelElectrodes.TabIndex = 0;
            this.panelElectrodes.BackColor = ZenveNo.UI.Colors.BackgroundColorDark;
            this.panelElectrodes.Controls.Add(this.labelElectrodesTitle);
            this.panelElectrodes.Controls.Add(this.pictureBoxHead);
            this.panelElectrodes.Controls.Add(this.labelElectrode1);
            this.panelElectrodes.Controls.Add(this.labelElectrode2);
            this.panelElectrodes.Controls.Add(this.labelElectrode3);
            this.panelElectrodes.Controls.Add(this.statusLEDProbe);
            this.panelElectrodes.Controls.Add(this.labelProbeStatus);
            // 
            // labelElectrodesTitle
            // 
            this.labelElectrodesTitle.Location = new System.Drawing.Point(10, 5);
            this.labelElectrodesTitle.Name = "labelElectrodesTitle";
            this.labelElectrodesTitle.Size = new System.Drawing.Size(200, 20);
            this.labelElectrodesTitle.TabIndex = 0;
            this.labelElectrodesTitle.Text = "Electrodes";
            this.labelElectrodesTitle.ForeColor = System.Drawing.Color.White;
            // 
            // pictureBoxHead
            // 
            this.pictureBoxHead.Location = new System.Drawing.Point(10, 30);
            this.pictureBoxHead.Name = "pictureBoxHead";
            this.pictureBoxHead.Size = new System.Drawing.Size(140, 180);
            this.pictureBoxHead.TabIndex = 1;
            this.pictureBoxHead.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxHead.BackColor = System.Drawing.Color.White;
            this.pictureBoxHead.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxHead_Paint);
            // 
            // labelElectrode1
            // 
            this.labelElectrode1.Location = new System.Drawing.Point(160, 40);
            this.labelElectrode1.Name = "labelElectrode1";
            this.labelElectrode1.Size = new System.Drawing.Size(190, 22);
            this.labelElectrode1.TabIndex = 2;
            this.labelElectrode1.Text = "Vertex: -";
            this.labelElectrode1.ForeColor = System.Drawing.Color.White;
            // 
            // labelElectrode2
            // 
            this.labelElectrode2.Location = new System.Drawing.Point(160, 75);
            this.labelElectrode2.Name = "labelElectrode2";
            this.labelElectrode2.Size = new System.Drawing.Size(190, 22);
            this.labelElectrode2.TabIndex = 3;
            this.labelElectrode2.Text = "Ground: -";
            this.labelElectrode2.ForeColor = System.Drawing.Color.White;
            // 
            // labelElectrode3
            // 
            this.labelElectrode3.Location = new System.Drawing.Point(160, 110);
            this.labelElectrode3.Name = "labelElectrode3";
            this.labelElectrode3.Size = new System.Drawing.Size(190, 22);
            this.labelElectrode3.TabIndex = 4;
            this.labelElectrode3.Text = "Mastoid/Nape: -";
            this.labelElectrode3.ForeColor = System.Drawing.Color.White;
            // 
            // statusLEDProbe
            // 
            this.statusLEDProbe.Location = new System.Drawing.Point(160, 170);
            this.statusLEDProbe.Name = "statusLEDProbe";
            this.statusLEDProbe.Size = new System.Drawing.Size(20, 20);
            this.statusLEDProbe.TabIndex = 5;
            // 
            // labelProbeStatus
            // 
            this.labelProbeStatus.Location = new System.Drawing.Point(185, 170);
            this.labelProbeStatus.Name = "labelProbeStatus";
            this.labelProbeStatus.Size = new System.Drawing.Size(165, 22);
            this.labelProbeStatus.TabIndex = 6;
            this.labelProbeStatus.Text = "Probe not checked";
            this.labelProbeStatus.ForeColor = System.Drawing.Color.White;
            // 
            // panelTestInfo
            // 
            this.panelTestInfo.Location = new System.Drawing.Point(380, 10);
            this.panelTestInfo.Name = "panelTestInfo";
            this.panelTestInfo.Size = new System.Drawing.Size(370, 230);
            this.panelTestInfo.TabIndex = 1;
            this.panelTestInfo.BackColor = ZenveNo.UI.Colors.BackgroundColorDark;
            this.panelTestInfo.Controls.Add(this.labelProtocolName);
            this.panelTestInfo.Controls.Add(this.labelIntensity);
            this.panelTestInfo.Controls.Add(this.labelRejection);
            this.panelTestInfo.Controls.Add(this.centerButtonRejection);
            this.panelTestInfo.Controls.Add(this.labelMessage);
            this.panelTestInfo.Controls.Add(this.labelEeg);
            // 
            // labelProtocolName
            // 
            this.labelProtocolName.Location = new System.Drawing.Point(10, 5);
            this.labelProtocolName.Name = "labelProtocolName";
            this.labelProtocolName.Size = new System.Drawing.Size(350, 22);
            this.labelProtocolName.TabIndex = 0;
            this.labelProtocolName.Text = "";
            this.labelProtocolName.ForeColor = System.Drawing.Color.White;
            // 
            // labelIntensity
            // 
            this.labelIntensity.Location = new System.Drawing.Point(10, 35);
            this.labelIntensity.Name = "labelIntensity";
            this.labelIntensity.Size = new System.Drawing.Size(350, 22);
            this.labelIntensity.TabIndex = 1;
            this.labelIntensity.Text = "Intensity";
            this.labelIntensity.ForeColor = System.Drawing.Color.White;
            // 
            // labelRejection
            // 
            this.labelRejection.Location = new System.Drawing.Point(10, 70);
            this.labelRejection.Name = "labelRejection";
            this.labelRejection.Size = new System.Drawing.Size(200, 22);
            this.labelRejection.TabIndex = 2;
            this.labelRejection.Text = "Rejection";
            this.labelRejection.ForeColor = System.Drawing.Color.White;
            // 
            // centerButtonRejection
            // 
            this.centerButtonRejection.Location = new System.Drawing.Point(220, 60);
            this.centerButtonRejection.Name = "centerButtonRejection";
            this.centerButtonRejection.Size = new System.Drawing.Size(73, 57);
            this.centerButtonRejection.TabIndex = 3;
            this.centerButtonRejection.ButtonLeftClick += new System.Windows.Forms.MouseEventHandler(this.centerButtonRejection_ButtonLeftClick);
            this.centerButtonRejection.ButtonRightClick += new System.Windows.Forms.MouseEventHandler(this.centerButtonRejection_ButtonRightClick);
            // 
            // labelEeg
            // 
            this.labelEeg.Location = new System.Drawing.Point(10, 100);
            this.labelEeg.Name = "labelEeg";
            this.labelEeg.Size = new System.Drawing.Size(200, 22);
            this.labelEeg.TabIndex = 5;
            this.labelEeg.Text = "";
            this.labelEeg.ForeColor = System.Drawing.Color.White;
            // 
            // labelMessage
            // 
            this.labelMessage.Location = new System.Drawing.Point(10, 130);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(350, 90);
            this.labelMessage.TabIndex = 4;
            this.labelMessage.Text = "";
            this.labelMessage.ForeColor = System.Drawing.Color.White;
            // 
            // panelRight
            // 
            this.panelRight.Location = new System.Drawing.Point(10, 250);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(360, 200);
            this.panelRight.TabIndex = 2;
            this.panelRight.BackColor = ZenveNo.UI.Colors.BackgroundColorDark;
            this.panelRight.Controls.Add(this.labelRightTitle);
            this.panelRight.Controls.Add(this.abrisProgressControlRight);
            this.panelRight.Controls.Add(this.panelRightResult);
            this.panelRight.Controls.Add(this.labelRightTime);
            // 
            // labelRightTitle
            // 
            this.labelRightTitle.Location = new System.Drawing.Point(10, 5);
            this.labelRightTitle.Name = "labelRightTitle";
            this.labelRightTitle.Size = new System.Drawing.Size(340, 22);
            this.labelRightTitle.TabIndex = 0;
            this.labelRightTitle.Text = "Right";
            this.labelRightTitle.ForeColor = ZenveNo.UI.Colors.Red;
            this.labelRightTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // abrisProgressControlRight
            // 
            this.abrisProgressControlRight.Location = new System.Drawing.Point(10, 35);
            this.abrisProgressControlRight.Name = "abrisProgressControlRight";
            this.abrisProgressControlRight.Size = new System.Drawing.Size(340, 70);
            this.abrisProgressControlRight.TabIndex = 1;
            this.abrisProgressControlRight.side = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            // 
            // panelRightResult
            // 
            this.panelRightResult.Location = new System.Drawing.Point(10, 115);
            this.panelRightResult.Name = "panelRightResult";
            this.panelRightResult.Size = new System.Drawing.Size(200, 40);
            this.panelRightResult.TabIndex = 2;
            this.panelRightResult.BackColor = System.Drawing.Color.Gray;
            this.panelRightResult.Controls.Add(this.labelRightResult);
            // 
            // labelRightResult
            // 
            this.labelRightResult.Location = new System.Drawing.Point(0, 0);
            this.labelRightResult.Name = "labelRightResult";
            this.labelRightResult.Size = new System.Drawing.Size(200, 40);
            this.labelRightResult.TabIndex = 0;
            this.labelRightResult.Text = "";
            this.labelRightResult.ForeColor = System.Drawing.Color.White;
            this.labelRightResult.BackColor = System.Drawing.Color.Transparent;
            this.labelRightResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRightResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelRightResult.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            // 
            // labelRightTime
            // 
            this.labelRightTime.Location = new System.Drawing.Point(220, 125);
            this.labelRightTime.Name = "labelRightTime";
            this.labelRightTime.Size = new System.Drawing.Size(130, 22);
            this.labelRightTime.TabIndex = 3;
            this.labelRightTime.Text = "";
            this.labelRightTime.ForeColor = System.Drawing.Color.White;
            // 
            // panelLeft
            // 
            this.panelLeft.Location = new System.Drawing.Point(380, 250);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(360, 200);
            this.panelLeft.TabIndex = 3;
            this.panelLeft.BackColor = ZenveNo.UI.Colors.BackgroundColorDark;
            this.panelLeft.Controls.Add(this.labelLeftTitle);
            this.panelLeft.Controls.Add(this.abrisProgressControlLeft);
            this.panelLeft.Controls.Add(this.panelLeftResult);
            this.panelLeft.Controls.Add(this.labelLeftTime);
            // 
            // labelLeftTitle
            // 
            this.labelLeftTitle.Location = new System.Drawing.Point(10, 5);
            this.labelLeftTitle.Name = "labelLeftTitle";
            this.labelLeftTitle.Size = new System.Drawing.Size(340, 22);
            this.labelLeftTitle.TabIndex = 0;
            this.labelLeftTitle.Text = "Left";
            this.labelLeftTitle.ForeColor = ZenveNo.UI.Colors.Blue;
            this.labelLeftTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // abrisProgressControlLeft
            // 
            this.abrisProgressControlLeft.Location = new System.Drawing.Point(10, 35);
            this.abrisProgressControlLeft.Name = "abrisProgressControlLeft";
            this.abrisProgressControlLeft.Size = new System.Drawing.Size(340, 70);
            this.abrisProgressControlLeft.TabIndex = 1;
            this.abrisProgressControlLeft.side = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            // 
            // panelLeftResult
            // 
            this.panelLeftResult.Location = new System.Drawing.Point(10, 115);
            this.panelLeftResult.Name = "panelLeftResult";
            this.panelLeftResult.Size = new System.Drawing.Size(200, 40);
            this.panelLeftResult.TabIndex = 2;
            this.panelLeftResult.BackColor = System.Drawing.Color.Gray;
            this.panelLeftResult.Controls.Add(this.labelLeftResult);
            // 
            // labelLeftResult
            // 
            this.labelLeftResult.Location = new System.Drawing.Point(0, 0);
            this.labelLeftResult.Name = "labelLeftResult";
            this.labelLeftResult.Size = new System.Drawing.Size(200, 40);
            this.labelLeftResult.TabIndex = 0;
            this.labelLeftResult.Text = "";
            this.labelLeftResult.ForeColor = System.Drawing.Color.White;
            this.labelLeftResult.BackColor = System.Drawing.Color.Transparent;
            this.labelLeftResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLeftResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelLeftResult.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            // 
            // labelLeftTime
            // 
            this.labelLeftTime.Location = new System.Drawing.Point(220, 125);
            this.labelLeftTime.Name = "labelLeftTime";
            this.labelLeftTime.Size = new System.Drawing.Size(130, 22);
            this.labelLeftTime.TabIndex = 3;
            this.labelLeftTime.Text = "";
            this.labelLeftTime.ForeColor = System.Drawing.Color.White;
            // 
            // ABRISMainUI
            // 
            this.BackColor = ZenveNo.UI.Colors.BackgroundColorDark;
            this.Controls.Add(this.contentFrame1);
            this.Controls.Add(this.menuPanel1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "ABRISMainUI";
            this.Size = new System.Drawing.Size(1000, 700);
            this.Load += new System.EventHandler(this.ABRISMainUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHead)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuPanel1.ResumeLayout(false);
            this.menuGroupBoxProtocol.ResumeLayout(false);
            this.menuGroupBoxEar.ResumeLayout(false);
            this.menuGroupBoxSession.ResumeLayout(false);
            this.menuGroupBoxTest.ResumeLayout(false);
            this.contentFrame1.ResumeLayout(false);
            this.panelElectrodes.ResumeLayout(false);
            this.panelTestInfo.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.panelRightResult.ResumeLayout(false);
            this.panelLeftResult.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem protocolSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userGuideSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToPDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private ZenveNo.UI.MenuPanel menuPanel1;
        private ZenveNo.UI.MenuGroupBox menuGroupBoxProtocol;
        private ZenveNo.UI.ComboBox comboBoxProtocols;
        private ZenveNo.UI.IconButton iconButtonSetup;
        private ZenveNo.UI.MenuGroupBox menuGroupBoxEar;
        private ZenveNo.UI.RadioButton radioButtonRight;
        private ZenveNo.UI.RadioButton radioButtonLeft;
        private ZenveNo.UI.RadioButton radioButtonBoth;
        private ZenveNo.UI.MenuGroupBox menuGroupBoxSession;
        private ZenveNo.UI.ComboBox comboBoxSessions;
        private ZenveNo.UI.MenuGroupBox menuGroupBoxTest;
        private ZenveNo.UI.StartButton startButton1;
        private ZenveNo.UI.PauseButton pauseButton1;
        private ZenveNo.UI.ProgressIndicator progressIndicatorTest;
        private ZenveNo.UI.IconButton iconButtonGuide;
        private ZenveNo.UI.IconButton iconButtonSave;
        private ZenveNo.UI.IconButton iconButtonPrint;
        private ZenveNo.UI.Panel labelInstrumentImage;
        private ZenveNo.UI.ContentFrame contentFrame1;
        private ZenveNo.UI.Panel panelElectrodes;
        private ZenveNo.UI.Label labelElectrodesTitle;
        private System.Windows.Forms.PictureBox pictureBoxHead;
        private ZenveNo.UI.Label labelElectrode1;
        private ZenveNo.UI.Label labelElectrode2;
        private ZenveNo.UI.Label labelElectrode3;
        private ZenveNo.UI.StatusLED statusLEDProbe;
        private ZenveNo.UI.Label labelProbeStatus;
        private ZenveNo.UI.Panel panelTestInfo;
        private ZenveNo.UI.Label labelProtocolName;
        private ZenveNo.UI.Label labelIntensity;
        private ZenveNo.UI.Label labelRejection;
        private ZenveNo.UI.Label labelEeg;
        private ZALNERO.ABRIS.HUD.CenterButton centerButtonRejection;
        private ZenveNo.UI.Label labelMessage;
        private ZenveNo.UI.Panel panelRight;
        private ZenveNo.UI.Label labelRightTitle;
        private ZALNERO.ABRIS.ABRISUIControls.ABRISProgressControl abrisProgressControlRight;
        private ZenveNo.UI.Panel panelRightResult;
        private ZenveNo.UI.Label labelRightResult;
        private ZenveNo.UI.Label labelRightTime;
        private ZenveNo.UI.Panel panelLeft;
        private ZenveNo.UI.Label labelLeftTitle;
        private ZALNERO.ABRIS.ABRISUIControls.ABRISProgressControl abrisProgressControlLeft;
        private ZenveNo.UI.Panel panelLeftResult;
        private ZenveNo.UI.Label labelLeftResult;
        private ZenveNo.UI.Label labelLeftTime;
    }
}
