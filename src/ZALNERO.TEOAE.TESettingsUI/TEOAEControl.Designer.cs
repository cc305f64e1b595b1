namespace ZALNERO.TEOAE.TESettingsUI
{
    partial class TEOAEControl
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nameOfSelectedTestLabel = new ZenveNo.UI.Label();
            this.nameOfSelectedTestTextBox = new ZenveNo.UI.TextBox();
            this.checkBoxAutorun = new ZenveNo.UI.CheckBox();
            this.labelCommonTabError = new ZenveNo.UI.Label();
            this.labelAdvancedTabError = new ZenveNo.UI.Label();
            this.Test = new ZenveNo.UI.TabControl();
            this.tabPage1 = new ZenveNo.UI.TabPage();
            this.tabPage2 = new ZenveNo.UI.TabPage();
            this.tabPageWindow = new ZenveNo.UI.TabPage();
            this.tabPageStopCriteria = new ZenveNo.UI.TabPage();
            this.tabPageTECriteria = new ZenveNo.UI.TabPage();
            this.tabPageDisplay = new ZenveNo.UI.TabPage();
            this.groupBoxTESettings = new ZenveNo.UI.GroupBox();
            this.labelLevel = new ZenveNo.UI.Label();
            this.sliderStimulusLevel = new ZenveNo.UI.Slider();
            this.labelStimulus = new ZenveNo.UI.Label();
            this.label1 = new ZenveNo.UI.Label();
            this.numericLevelTolerance = new System.Windows.Forms.NumericUpDown();
            this.labelTolerance = new ZenveNo.UI.Label();
            this.labelType = new ZenveNo.UI.Label();
            this.comboxStimulusType = new ZenveNo.UI.ComboBox();
            this.labelProbeWarning = new ZenveNo.UI.Label();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.labelRejectionLevel = new ZenveNo.UI.Label();
            this.sliderNoiseLevel = new ZenveNo.UI.Slider();
            this.labelNoise = new ZenveNo.UI.Label();
            this.checkBoxRejection = new ZenveNo.UI.CheckBox();
            this.groupBoxBands = new ZenveNo.UI.GroupBox();
            this.comboBoxBandMethod = new ZenveNo.UI.ComboBox();
            this.panelCenter = new ZenveNo.UI.Panel();
            this.checkBoxCenter1000 = new ZenveNo.UI.CheckBox();
            this.checkBoxCenter1500 = new ZenveNo.UI.CheckBox();
            this.checkBoxCenter2000 = new ZenveNo.UI.CheckBox();
            this.checkBoxCenter3000 = new ZenveNo.UI.CheckBox();
            this.checkBoxCenter4000 = new ZenveNo.UI.CheckBox();
            this.checkBoxCenter5600 = new ZenveNo.UI.CheckBox();
            this.label6 = new ZenveNo.UI.Label();
            this.panelHalfOctave = new ZenveNo.UI.Panel();
            this.checkBoxHO500 = new ZenveNo.UI.CheckBox();
            this.checkBoxHO710 = new ZenveNo.UI.CheckBox();
            this.checkBoxHO1000 = new ZenveNo.UI.CheckBox();
            this.checkBoxHO1410 = new ZenveNo.UI.CheckBox();
            this.checkBoxHO2000 = new ZenveNo.UI.CheckBox();
            this.checkBoxHO2820 = new ZenveNo.UI.CheckBox();
            this.panelCostum = new ZenveNo.UI.Panel();
            this.label5 = new ZenveNo.UI.Label();
            this.textBoxFrequency = new ZenveNo.UI.TextBox();
            this.label21 = new ZenveNo.UI.Label();
            this.textBoxFrequency2 = new ZenveNo.UI.TextBox();
            this.labelSBandFrequency = new ZenveNo.UI.Label();
            this.buttonCostumAdd = new ZenveNo.UI.Button();
            this.buttonCostumDel = new ZenveNo.UI.Button();
            this.buttonCustomClear = new ZenveNo.UI.Button();
            this.flowLayoutPanelSmall = new System.Windows.Forms.FlowLayoutPanel();
            this.label8 = new ZenveNo.UI.Label();
            this.comboBoxMasking = new ZenveNo.UI.ComboBox();
            this.label20 = new ZenveNo.UI.Label();
            this.sliderHiPass = new ZenveNo.UI.Slider();
            this.labelHiPass = new ZenveNo.UI.Label();
            this.checkBoxMeasureAtAmbientPressure = new ZenveNo.UI.CheckBox();
            this.label3 = new ZenveNo.UI.Label();
            this.sliderPressureTolerance = new ZenveNo.UI.Slider();
            this.labelPressureTolerance = new ZenveNo.UI.Label();
            this.label26 = new ZenveNo.UI.Label();
            this.labelRecordingWindowStart = new ZenveNo.UI.Label();
            this.setupScrollBarRecordingWindowsStart = new ZenveNo.UI.SetupScrollBar();
            this.label27 = new ZenveNo.UI.Label();
            this.setupScrollBarRecordingWindowsEnd = new ZenveNo.UI.SetupScrollBar();
            this.label28 = new ZenveNo.UI.Label();
            this.labelRecord = new ZenveNo.UI.Label();
            this.label29 = new ZenveNo.UI.Label();
            this.labelReproducabilityStart = new ZenveNo.UI.Label();
            this.setupScrollBarWaveReproducabilityStart = new ZenveNo.UI.SetupScrollBar();
            this.label30 = new ZenveNo.UI.Label();
            this.setupScrollBarWaveReproducabilityEnd = new ZenveNo.UI.SetupScrollBar();
            this.label31 = new ZenveNo.UI.Label();
            this.labelWaveRep = new ZenveNo.UI.Label();
            this.label23 = new ZenveNo.UI.Label();
            this.labelClickrate = new ZenveNo.UI.Label();
            this.radioButtonSeconds = new ZenveNo.UI.RadioButton();
            this.radioButtonSweeps = new ZenveNo.UI.RadioButton();
            this.label32 = new ZenveNo.UI.Label();
            this.sliderMaxDurationTime = new ZenveNo.UI.Slider();
            this.labelMaxTestTimeValue = new ZenveNo.UI.Label();
            this.label4 = new ZenveNo.UI.Label();
            this.sliderMaxDurationSweep = new ZenveNo.UI.Slider();
            this.labelMaxTestSweepValue = new ZenveNo.UI.Label();
            this.checkBoxStopCriteria = new ZenveNo.UI.CheckBox();
            this.checkBoxEnablePassRefer = new ZenveNo.UI.CheckBox();
            this.labelMinbandtoPass = new ZenveNo.UI.Label();
            this.numericUpDownNumberOfPasses = new System.Windows.Forms.NumericUpDown();
            this.label7 = new ZenveNo.UI.Label();
            this.sliderMinSweeps = new ZenveNo.UI.Slider();
            this.labelMinSweeps = new ZenveNo.UI.Label();
            this.label33 = new ZenveNo.UI.Label();
            this.sliderTotalOAE = new ZenveNo.UI.Slider();
            this.labelTotalOAE = new ZenveNo.UI.Label();
            this.label12 = new ZenveNo.UI.Label();
            this.sliderWave = new ZenveNo.UI.Slider();
            this.labelWave = new ZenveNo.UI.Label();
            this.label19 = new ZenveNo.UI.Label();
            this.sliderFMP = new ZenveNo.UI.Slider();
            this.labelFMP = new ZenveNo.UI.Label();
            this.label34 = new ZenveNo.UI.Label();
            this.sliderMinTE = new ZenveNo.UI.Slider();
            this.labelMinTE = new ZenveNo.UI.Label();
            this.checkBoxSelected = new ZenveNo.UI.CheckBox();
            this.label37 = new ZenveNo.UI.Label();
            this.label38 = new ZenveNo.UI.Label();
            this.label39 = new ZenveNo.UI.Label();
            this.flowLayoutPanelFrequency = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox2 = new ZenveNo.UI.GroupBox();
            this.radioButtonBasicView = new ZenveNo.UI.RadioButton();
            this.radioButtonAdvancedView = new ZenveNo.UI.RadioButton();
            this.groupBox3 = new ZenveNo.UI.GroupBox();
            this.radioButtonSingleEar = new ZenveNo.UI.RadioButton();
            this.radioButtonBothEar = new ZenveNo.UI.RadioButton();
            this.groupBox4 = new ZenveNo.UI.GroupBox();
            this.checkBoxTEandClick = new ZenveNo.UI.CheckBox();
            this.checkBoxWaveform = new ZenveNo.UI.CheckBox();
            this.checkShowSNRLabels = new ZenveNo.UI.CheckBox();
            this.checkBoxSummaryView = new ZenveNo.UI.CheckBox();
            this.errorProviderLicense = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new ZenveNo.UI.ToolTip();
            this.Test.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPageWindow.SuspendLayout();
            this.tabPageStopCriteria.SuspendLayout();
            this.tabPageTECriteria.SuspendLayout();
            this.tabPageDisplay.SuspendLayout();
            this.groupBoxTESettings.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxBands.SuspendLayout();
            this.panelCenter.SuspendLayout();
            this.panelHalfOctave.SuspendLayout();
            this.panelCostum.SuspendLayout();
            this.flowLayoutPanelSmall.SuspendLayout();
            this.flowLayoutPanelFrequency.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericLevelTolerance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfPasses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLicense)).BeginInit();
            this.SuspendLayout();
            // 
            // nameOfSelectedTestLabel
            // 
            this.nameOfSelectedTestLabel.Location = new System.Drawing.Point(7, 8);
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.Size = new System.Drawing.Size(160, 16);
            this.nameOfSelectedTestLabel.Text = "Name of selected test";
            // 
            // nameOfSelectedTestTextBox
            // 
            this.nameOfSelectedTestTextBox.Location = new System.Drawing.Point(10, 26);
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.Size = new System.Drawing.Size(260, 24);
            this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(this.nameOfSelectedTestTextBox_TextChanged);
            // 
            // checkBoxAutorun
            // 
            this.checkBoxAutorun.Location = new System.Drawing.Point(300, 28);
            this.checkBoxAutorun.Name = "checkBoxAutorun";
            this.checkBoxAutorun.Size = new System.Drawing.Size(220, 20);
            this.checkBoxAutorun.Text = "Run the test automatically";
            this.checkBoxAutorun.CheckedChanged += new System.EventHandler(this.checkBoxAutorun_CheckedChanged);
            // 
            // labelCommonTabError
            // 
            this.labelCommonTabError.Location = new System.Drawing.Point(56, 56);
            this.labelCommonTabError.Name = "labelCommonTabError";
            this.labelCommonTabError.Size = new System.Drawing.Size(8, 8);
            this.labelCommonTabError.Text = "";
            // 
            // labelAdvancedTabError
            // 
            this.labelAdvancedTabError.Location = new System.Drawing.Point(128, 56);
            this.labelAdvancedTabError.Name = "labelAdvancedTabError";
            this.labelAdvancedTabError.Size = new System.Drawing.Size(8, 8);
            this.labelAdvancedTabError.Text = "";
            // 
            // Test
            // 
            this.Test.Controls.Add(this.tabPage1);
            this.Test.Controls.Add(this.tabPage2);
            this.Test.Controls.Add(this.tabPageWindow);
            this.Test.Controls.Add(this.tabPageStopCriteria);
            this.Test.Controls.Add(this.tabPageTECriteria);
            this.Test.Controls.Add(this.tabPageDisplay);
            this.Test.Location = new System.Drawing.Point(3, 60);
            this.Test.Name = "Test";
            this.Test.Size = new System.Drawing.Size(612, 450);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBoxTESettings);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.groupBoxBands);
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(604, 424);
            this.tabPage1.Text = "Common";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.comboBoxMasking);
            this.tabPage2.Controls.Add(this.label20);
            this.tabPage2.Controls.Add(this.sliderHiPass);
            this.tabPage2.Controls.Add(this.labelHiPass);
            this.tabPage2.Controls.Add(this.checkBoxMeasureAtAmbientPressure);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.sliderPressureTolerance);
            this.tabPage2.Controls.Add(this.labelPressureTolerance);
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(604, 424);
            this.tabPage2.Text = "Advanced";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPageWindow
            // 
            this.tabPageWindow.Controls.Add(this.label26);
            this.tabPageWindow.Controls.Add(this.labelRecordingWindowStart);
            this.tabPageWindow.Controls.Add(this.setupScrollBarRecordingWindowsStart);
            this.tabPageWindow.Controls.Add(this.label27);
            this.tabPageWindow.Controls.Add(this.setupScrollBarRecordingWindowsEnd);
            this.tabPageWindow.Controls.Add(this.label28);
            this.tabPageWindow.Controls.Add(this.labelRecord);
            this.tabPageWindow.Controls.Add(this.label29);
            this.tabPageWindow.Controls.Add(this.labelReproducabilityStart);
            this.tabPageWindow.Controls.Add(this.setupScrollBarWaveReproducabilityStart);
            this.tabPageWindow.Controls.Add(this.label30);
            this.tabPageWindow.Controls.Add(this.setupScrollBarWaveReproducabilityEnd);
            this.tabPageWindow.Controls.Add(this.label31);
            this.tabPageWindow.Controls.Add(this.labelWaveRep);
            this.tabPageWindow.Controls.Add(this.label23);
            this.tabPageWindow.Controls.Add(this.labelClickrate);
            this.tabPageWindow.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPageWindow.Location = new System.Drawing.Point(0, 0);
            this.tabPageWindow.Name = "tabPageWindow";
            this.tabPageWindow.Size = new System.Drawing.Size(604, 424);
            this.tabPageWindow.Text = "Window";
            this.tabPageWindow.UseVisualStyleBackColor = true;
            // 
            // tabPageStopCriteria
            // 
            this.tabPageStopCriteria.Controls.Add(this.radioButtonSeconds);
            this.tabPageStopCriteria.Controls.Add(this.radioButtonSweeps);
            this.tabPageStopCriteria.Controls.Add(this.label32);
            this.tabPageStopCriteria.Controls.Add(this.sliderMaxDurationTime);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxTestTimeValue);
            this.tabPageStopCriteria.Controls.Add(this.label4);
            this.tabPageStopCriteria.Controls.Add(this.sliderMaxDurationSweep);
            this.tabPageStopCriteria.Controls.Add(this.labelMaxTestSweepValue);
            this.tabPageStopCriteria.Controls.Add(this.checkBoxStopCriteria);
            this.tabPageStopCriteria.Controls.Add(this.checkBoxEnablePassRefer);
            this.tabPageStopCriteria.Controls.Add(this.labelMinbandtoPass);
            this.tabPageStopCriteria.Controls.Add(this.numericUpDownNumberOfPasses);
            this.tabPageStopCriteria.Controls.Add(this.label7);
            this.tabPageStopCriteria.Controls.Add(this.sliderMinSweeps);
            this.tabPageStopCriteria.Controls.Add(this.labelMinSweeps);
            this.tabPageStopCriteria.Controls.Add(this.label33);
            this.tabPageStopCriteria.Controls.Add(this.sliderTotalOAE);
            this.tabPageStopCriteria.Controls.Add(this.labelTotalOAE);
            this.tabPageStopCriteria.Controls.Add(this.label12);
            this.tabPageStopCriteria.Controls.Add(this.sliderWave);
            this.tabPageStopCriteria.Controls.Add(this.labelWave);
            this.tabPageStopCriteria.Controls.Add(this.label19);
            this.tabPageStopCriteria.Controls.Add(this.sliderFMP);
            this.tabPageStopCriteria.Controls.Add(this.labelFMP);
            this.tabPageStopCriteria.Controls.Add(this.label34);
            this.tabPageStopCriteria.Controls.Add(this.sliderMinTE);
            this.tabPageStopCriteria.Controls.Add(this.labelMinTE);
            this.tabPageStopCriteria.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPageStopCriteria.Location = new System.Drawing.Point(0, 0);
            this.tabPageStopCriteria.Name = "tabPageStopCriteria";
            this.tabPageStopCriteria.Size = new System.Drawing.Size(604, 424);
            this.tabPageStopCriteria.Text = "Stop criteria";
            this.tabPageStopCriteria.UseVisualStyleBackColor = true;
            // 
            // tabPageTECriteria
            // 
            this.tabPageTECriteria.Controls.Add(this.checkBoxSelected);
            this.tabPageTECriteria.Controls.Add(this.label37);
            this.tabPageTECriteria.Controls.Add(this.label38);
            this.tabPageTECriteria.Controls.Add(this.label39);
            this.tabPageTECriteria.Controls.Add(this.flowLayoutPanelFrequency);
            this.tabPageTECriteria.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPageTECriteria.Location = new System.Drawing.Point(0, 0);
            this.tabPageTECriteria.Name = "tabPageTECriteria";
            this.tabPageTECriteria.Size = new System.Drawing.Size(604, 424);
            this.tabPageTECriteria.Text = "Bands";
            this.tabPageTECriteria.UseVisualStyleBackColor = true;
            // 
            // tabPageDisplay
            // 
            this.tabPageDisplay.Controls.Add(this.groupBox2);
            this.tabPageDisplay.Controls.Add(this.groupBox3);
            this.tabPageDisplay.Controls.Add(this.groupBox4);
            this.tabPageDisplay.Controls.Add(this.checkBoxSummaryView);
            this.tabPageDisplay.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPageDisplay.Location = new System.Drawing.Point(0, 0);
            this.tabPageDisplay.Name = "tabPageDisplay";
            this.tabPageDisplay.Size = new System.Drawing.Size(604, 424);
            this.tabPageDisplay.Text = "Display";
            this.tabPageDisplay.UseVisualStyleBackColor = true;
            // 
            // groupBoxTESettings
            // 
            this.groupBoxTESettings.Controls.Add(this.labelLevel);
            this.groupBoxTESettings.Controls.Add(this.sliderStimulusLevel);
            this.groupBoxTESettings.Controls.Add(this.labelStimulus);
            this.groupBoxTESettings.Controls.Add(this.label1);
            this.groupBoxTESettings.Controls.Add(this.numericLevelTolerance);
            this.groupBoxTESettings.Controls.Add(this.labelTolerance);
            this.groupBoxTESettings.Controls.Add(this.labelType);
            this.groupBoxTESettings.Controls.Add(this.comboxStimulusType);
            this.groupBoxTESettings.Controls.Add(this.labelProbeWarning);
            this.groupBoxTESettings.Location = new System.Drawing.Point(6, 6);
            this.groupBoxTESettings.Name = "groupBoxTESettings";
            this.groupBoxTESettings.Size = new System.Drawing.Size(590, 122);
            this.groupBoxTESettings.Text = "Stimulus";
            // 
            // labelLevel
            // 
            this.labelLevel.Location = new System.Drawing.Point(10, 24);
            this.labelLevel.Name = "labelLevel";
            this.labelLevel.Size = new System.Drawing.Size(80, 16);
            this.labelLevel.Text = "Level";
            // 
            // sliderStimulusLevel
            // 
            this.sliderStimulusLevel.Location = new System.Drawing.Point(95, 18);
            this.sliderStimulusLevel.Name = "sliderStimulusLevel";
            this.sliderStimulusLevel.Size = new System.Drawing.Size(290, 26);
            this.sliderStimulusLevel.Minimum = 30;
            this.sliderStimulusLevel.Maximum = 90;
            this.sliderStimulusLevel.Value = 83;
            this.sliderStimulusLevel.ValueChanged += new System.EventHandler(this.sliderStimulusLevel_ValueChanged);
            // 
            // labelStimulus
            // 
            this.labelStimulus.Location = new System.Drawing.Point(395, 24);
            this.labelStimulus.Name = "labelStimulus";
            this.labelStimulus.Size = new System.Drawing.Size(110, 16);
            this.labelStimulus.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 16);
            this.label1.Text = "Tolerance";
            // 
            // numericLevelTolerance
            // 
            this.numericLevelTolerance.Location = new System.Drawing.Point(95, 51);
            this.numericLevelTolerance.Name = "numericLevelTolerance";
            this.numericLevelTolerance.Size = new System.Drawing.Size(50, 20);
            this.numericLevelTolerance.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numericLevelTolerance.ValueChanged += new System.EventHandler(this.numericLevelTolerance_ValueChanged);
            // 
            // labelTolerance
            // 
            this.labelTolerance.Location = new System.Drawing.Point(150, 54);
            this.labelTolerance.Name = "labelTolerance";
            this.labelTolerance.Size = new System.Drawing.Size(40, 16);
            this.labelTolerance.Text = "dB";
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(10, 86);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(80, 16);
            this.labelType.Text = "Stimulus";
            // 
            // comboxStimulusType
            // 
            this.comboxStimulusType.Location = new System.Drawing.Point(95, 82);
            this.comboxStimulusType.Name = "comboxStimulusType";
            this.comboxStimulusType.Size = new System.Drawing.Size(200, 21);
            this.comboxStimulusType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboxStimulusType.SelectedIndexChanged += new System.EventHandler(this.comboxStimulusType_SelectedIndexChanged);
            // 
            // labelProbeWarning
            // 
            this.labelProbeWarning.Location = new System.Drawing.Point(310, 78);
            this.labelProbeWarning.Name = "labelProbeWarning";
            this.labelProbeWarning.Size = new System.Drawing.Size(270, 36);
            this.labelProbeWarning.Text = "The probe check does not run at this stimulus level.";
            this.labelProbeWarning.ForeColor = System.Drawing.Color.Red;
            this.labelProbeWarning.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelRejectionLevel);
            this.groupBox1.Controls.Add(this.sliderNoiseLevel);
            this.groupBox1.Controls.Add(this.labelNoise);
            this.groupBox1.Controls.Add(this.checkBoxRejection);
            this.groupBox1.Location = new System.Drawing.Point(6, 132);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(590, 56);
            this.groupBox1.Text = "Noise rejection";
            // 
            // labelRejectionLevel
            // 
            this.labelRejectionLevel.Location = new System.Drawing.Point(10, 26);
            this.labelRejectionLevel.Name = "labelRejectionLevel";
            this.labelRejectionLevel.Size = new System.Drawing.Size(80, 16);
            this.labelRejectionLevel.Text = "Level";
            // 
            // sliderNoiseLevel
            // 
            this.sliderNoiseLevel.Location = new System.Drawing.Point(95, 20);
            this.sliderNoiseLevel.Name = "sliderNoiseLevel";
            this.sliderNoiseLevel.Size = new System.Drawing.Size(290, 26);
            this.sliderNoiseLevel.Minimum = 20;
            this.sliderNoiseLevel.Maximum = 60;
            this.sliderNoiseLevel.Value = 47;
            this.sliderNoiseLevel.ValueChanged += new System.EventHandler(this.sliderRejectionLevel_ValueChanged);
            // 
            // labelNoise
            // 
            this.labelNoise.Location = new System.Drawing.Point(395, 26);
            this.labelNoise.Name = "labelNoise";
            this.labelNoise.Size = new System.Drawing.Size(90, 16);
            this.labelNoise.Text = "";
            // 
            // checkBoxRejection
            // 
            this.checkBoxRejection.Location = new System.Drawing.Point(495, 24);
            this.checkBoxRejection.Name = "checkBoxRejection";
            this.checkBoxRejection.Size = new System.Drawing.Size(80, 20);
            this.checkBoxRejection.Text = "Off";
            this.checkBoxRejection.CheckedChanged += new System.EventHandler(this.checkBoxRejection_CheckedChanged);
            // 
            // groupBoxBands
            // 
            this.groupBoxBands.Controls.Add(this.comboBoxBandMethod);
            this.groupBoxBands.Controls.Add(this.panelCenter);
            this.groupBoxBands.Controls.Add(this.panelHalfOctave);
            this.groupBoxBands.Controls.Add(this.panelCostum);
            this.groupBoxBands.Location = new System.Drawing.Point(6, 192);
            this.groupBoxBands.Name = "groupBoxBands";
            this.groupBoxBands.Size = new System.Drawing.Size(590, 226);
            this.groupBoxBands.Text = "Bands";
            // 
            // comboBoxBandMethod
            // 
            this.comboBoxBandMethod.Location = new System.Drawing.Point(10, 20);
            this.comboBoxBandMethod.Name = "comboBoxBandMethod";
            this.comboBoxBandMethod.Size = new System.Drawing.Size(160, 21);
            this.comboBoxBandMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBandMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxBandMethod_SelectedIndexChanged);
            // 
            // panelCenter
            // 
            this.panelCenter.Controls.Add(this.checkBoxCenter1000);
            this.panelCenter.Controls.Add(this.checkBoxCenter1500);
            this.panelCenter.Controls.Add(this.checkBoxCenter2000);
            this.panelCenter.Controls.Add(this.checkBoxCenter3000);
            this.panelCenter.Controls.Add(this.checkBoxCenter4000);
            this.panelCenter.Controls.Add(this.checkBoxCenter5600);
            this.panelCenter.Controls.Add(this.label6);
            this.panelCenter.Location = new System.Drawing.Point(3, 16);
            this.panelCenter.Name = "panelCenter";
            this.panelCenter.Size = new System.Drawing.Size(584, 207);
            // 
            // checkBoxCenter1000
            // 
            this.checkBoxCenter1000.Location = new System.Drawing.Point(10, 40);
            this.checkBoxCenter1000.Name = "checkBoxCenter1000";
            this.checkBoxCenter1000.Size = new System.Drawing.Size(85, 20);
            this.checkBoxCenter1000.Text = "1 kHz";
            this.checkBoxCenter1000.CheckedChanged += new System.EventHandler(this.checkBoxCenter1000_CheckedChanged);
            // 
            // checkBoxCenter1500
            // 
            this.checkBoxCenter1500.Location = new System.Drawing.Point(100, 40);
            this.checkBoxCenter1500.Name = "checkBoxCenter1500";
            this.checkBoxCenter1500.Size = new System.Drawing.Size(85, 20);
            this.checkBoxCenter1500.Text = "1.5 kHz";
            this.checkBoxCenter1500.CheckedChanged += new System.EventHandler(this.checkBoxCenter1500_CheckedChanged);
            // 
            // checkBoxCenter2000
            // 
            this.checkBoxCenter2000.Location = new System.Drawing.Point(190, 40);
            this.checkBoxCenter2000.Name = "checkBoxCenter2000";
            this.checkBoxCenter2000.Size = new System.Drawing.Size(85, 20);
            this.checkBoxCenter2000.Text = "2 kHz";
            this.checkBoxCenter2000.CheckedChanged += new System.EventHandler(this.checkBoxCenter2000_CheckedChanged);
            // 
            // checkBoxCenter3000
            // 
            this.checkBoxCenter3000.Location = new System.Drawing.Point(280, 40);
            this.checkBoxCenter3000.Name = "checkBoxCenter3000";
            this.checkBoxCenter3000.Size = new System.Drawing.Size(85, 20);
            this.checkBoxCenter3000.Text = "3 kHz";
            this.checkBoxCenter3000.CheckedChanged += new System.EventHandler(this.checkBoxCenter3000_CheckedChanged);
            // 
            // checkBoxCenter4000
            // 
            this.checkBoxCenter4000.Location = new System.Drawing.Point(370, 40);
            this.checkBoxCenter4000.Name = "checkBoxCenter4000";
            this.checkBoxCenter4000.Size = new System.Drawing.Size(85, 20);
            this.checkBoxCenter4000.Text = "4 kHz";
            this.checkBoxCenter4000.CheckedChanged += new System.EventHandler(this.checkBoxCenter4000_CheckedChanged);
            // 
            // checkBoxCenter5600
            // 
            this.checkBoxCenter5600.Location = new System.Drawing.Point(460, 40);
            this.checkBoxCenter5600.Name = "checkBoxCenter5600";
            this.checkBoxCenter5600.Size = new System.Drawing.Size(85, 20);
            this.checkBoxCenter5600.Text = "5.6 kHz";
            this.checkBoxCenter5600.Visible = false;
            this.checkBoxCenter5600.CheckedChanged += new System.EventHandler(this.checkBoxCenter5600_CheckedChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(10, 70);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(560, 16);
            this.label6.Text = "Centre frequency bands";
            // 
            // panelHalfOctave
            // 
            this.panelHalfOctave.Controls.Add(this.checkBoxHO500);
            this.panelHalfOctave.Controls.Add(this.checkBoxHO710);
            this.panelHalfOctave.Controls.Add(this.checkBoxHO1000);
            this.panelHalfOctave.Controls.Add(this.checkBoxHO1410);
            this.panelHalfOctave.Controls.Add(this.checkBoxHO2000);
            this.panelHalfOctave.Controls.Add(this.checkBoxHO2820);
            this.panelHalfOctave.Location = new System.Drawing.Point(3, 16);
            this.panelHalfOctave.Name = "panelHalfOctave";
            this.panelHalfOctave.Size = new System.Drawing.Size(584, 207);
            this.panelHalfOctave.Visible = false;
            // 
            // checkBoxHO500
            // 
            this.checkBoxHO500.Location = new System.Drawing.Point(10, 40);
            this.checkBoxHO500.Name = "checkBoxHO500";
            this.checkBoxHO500.Size = new System.Drawing.Size(85, 20);
            this.checkBoxHO500.Text = "0.5 kHz";
            this.checkBoxHO500.CheckedChanged += new System.EventHandler(this.checkBoxHO500_CheckedChanged);
            // 
            // checkBoxHO710
            // 
            this.checkBoxHO710.Location = new System.Drawing.Point(100, 40);
            this.checkBoxHO710.Name = "checkBoxHO710";
            this.checkBoxHO710.Size = new System.Drawing.Size(85, 20);
            this.checkBoxHO710.Text = "0.71 kHz";
            this.checkBoxHO710.CheckedChanged += new System.EventHandler(this.checkBoxHO710_CheckedChanged);
            // 
            // checkBoxHO1000
            // 
            this.checkBoxHO1000.Location = new System.Drawing.Point(190, 40);
            this.checkBoxHO1000.Name = "checkBoxHO1000";
            this.checkBoxHO1000.Size = new System.Drawing.Size(85, 20);
            this.checkBoxHO1000.Text = "1 kHz";
            this.checkBoxHO1000.CheckedChanged += new System.EventHandler(this.checkBoxHO1000_CheckedChanged);
            // 
            // checkBoxHO1410
            // 
            this.checkBoxHO1410.Location = new System.Drawing.Point(280, 40);
            this.checkBoxHO1410.Name = "checkBoxHO1410";
            this.checkBoxHO1410.Size = new System.Drawing.Size(85, 20);
            this.checkBoxHO1410.Text = "1.41 kHz";
            this.checkBoxHO1410.CheckedChanged += new System.EventHandler(this.checkBoxHO1410_CheckedChanged);
            // 
            // checkBoxHO2000
            // 
            this.checkBoxHO2000.Location = new System.Drawing.Point(370, 40);
            this.checkBoxHO2000.Name = "checkBoxHO2000";
            this.checkBoxHO2000.Size = new System.Drawing.Size(85, 20);
            this.checkBoxHO2000.Text = "2 kHz";
            this.checkBoxHO2000.CheckedChanged += new System.EventHandler(this.checkBoxHO2000_CheckedChanged);
            // 
            // checkBoxHO2820
            // 
            this.checkBoxHO2820.Location = new System.Drawing.Point(460, 40);
            this.checkBoxHO2820.Name = "checkBoxHO2820";
            this.checkBoxHO2820.Size = new System.Drawing.Size(85, 20);
            this.checkBoxHO2820.Text = "2.82 kHz";
            this.checkBoxHO2820.CheckedChanged += new System.EventHandler(this.checkBoxHO2820_CheckedChanged);
            // 
            // panelCostum
            // 
            this.panelCostum.Controls.Add(this.label5);
            this.panelCostum.Controls.Add(this.textBoxFrequency);
            this.panelCostum.Controls.Add(this.label21);
            this.panelCostum.Controls.Add(this.textBoxFrequency2);
            this.panelCostum.Controls.Add(this.labelSBandFrequency);
            this.panelCostum.Controls.Add(this.buttonCostumAdd);
            this.panelCostum.Controls.Add(this.buttonCostumDel);
            this.panelCostum.Controls.Add(this.buttonCustomClear);
            this.panelCostum.Controls.Add(this.flowLayoutPanelSmall);
            this.panelCostum.Location = new System.Drawing.Point(3, 16);
            this.panelCostum.Name = "panelCostum";
            this.panelCostum.Size = new System.Drawing.Size(584, 207);
            this.panelCostum.Visible = false;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(10, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 16);
            this.label5.Text = "From";
            // 
            // textBoxFrequency
            // 
            this.textBoxFrequency.Location = new System.Drawing.Point(50, 37);
            this.textBoxFrequency.Name = "textBoxFrequency";
            this.textBoxFrequency.Size = new System.Drawing.Size(60, 22);
            this.textBoxFrequency.TextChanged += new System.EventHandler(this.textBoxFrequency_TextChanged);
            this.textBoxFrequency.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFrequency_KeyDown);
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(115, 40);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(25, 16);
            this.label21.Text = "to";
            // 
            // textBoxFrequency2
            // 
            this.textBoxFrequency2.Location = new System.Drawing.Point(140, 37);
            this.textBoxFrequency2.Name = "textBoxFrequency2";
            this.textBoxFrequency2.Size = new System.Drawing.Size(60, 22);
            this.textBoxFrequency2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFrequency2_KeyDown);
            // 
            // labelSBandFrequency
            // 
            this.labelSBandFrequency.Location = new System.Drawing.Point(205, 40);
            this.labelSBandFrequency.Name = "labelSBandFrequency";
            this.labelSBandFrequency.Size = new System.Drawing.Size(30, 16);
            this.labelSBandFrequency.Text = "Hz";
            // 
            // buttonCostumAdd
            // 
            this.buttonCostumAdd.Location = new System.Drawing.Point(245, 35);
            this.buttonCostumAdd.Name = "buttonCostumAdd";
            this.buttonCostumAdd.Size = new System.Drawing.Size(80, 26);
            this.buttonCostumAdd.Text = "Add";
            this.buttonCostumAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonCostumDel
            // 
            this.buttonCostumDel.Location = new System.Drawing.Point(330, 35);
            this.buttonCostumDel.Name = "buttonCostumDel";
            this.buttonCostumDel.Size = new System.Drawing.Size(80, 26);
            this.buttonCostumDel.Text = "Delete";
            this.buttonCostumDel.Click += new System.EventHandler(this.RemoveFrequencyItems);
            // 
            // buttonCustomClear
            // 
            this.buttonCustomClear.Location = new System.Drawing.Point(415, 35);
            this.buttonCustomClear.Name = "buttonCustomClear";
            this.buttonCustomClear.Size = new System.Drawing.Size(80, 26);
            this.buttonCustomClear.Text = "Clear";
            this.buttonCustomClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // flowLayoutPanelSmall
            // 
            this.flowLayoutPanelSmall.Location = new System.Drawing.Point(10, 68);
            this.flowLayoutPanelSmall.Name = "flowLayoutPanelSmall";
            this.flowLayoutPanelSmall.Size = new System.Drawing.Size(570, 135);
            this.flowLayoutPanelSmall.AutoScroll = true;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(110, 16);
            this.label8.Text = "Masking";
            // 
            // comboBoxMasking
            // 
            this.comboBoxMasking.Location = new System.Drawing.Point(125, 14);
            this.comboBoxMasking.Name = "comboBoxMasking";
            this.comboBoxMasking.Size = new System.Drawing.Size(200, 21);
            this.comboBoxMasking.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMasking.SelectedIndexChanged += new System.EventHandler(this.comboBoxMasking_SelectedIndexChanged);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(10, 52);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(110, 16);
            this.label20.Text = "High pass filter";
            // 
            // sliderHiPass
            // 
            this.sliderHiPass.Location = new System.Drawing.Point(125, 46);
            this.sliderHiPass.Name = "sliderHiPass";
            this.sliderHiPass.Size = new System.Drawing.Size(290, 26);
            this.sliderHiPass.Minimum = 0;
            this.sliderHiPass.Maximum = 1500;
            this.sliderHiPass.Value = 450;
            this.sliderHiPass.ValueChanged += new System.EventHandler(this.sliderHiPass_ValueChanged);
            // 
            // labelHiPass
            // 
            this.labelHiPass.Location = new System.Drawing.Point(425, 52);
            this.labelHiPass.Name = "labelHiPass";
            this.labelHiPass.Size = new System.Drawing.Size(100, 16);
            this.labelHiPass.Text = "";
            // 
            // checkBoxMeasureAtAmbientPressure
            // 
            this.checkBoxMeasureAtAmbientPressure.Location = new System.Drawing.Point(10, 86);
            this.checkBoxMeasureAtAmbientPressure.Name = "checkBoxMeasureAtAmbientPressure";
            this.checkBoxMeasureAtAmbientPressure.Size = new System.Drawing.Size(300, 20);
            this.checkBoxMeasureAtAmbientPressure.Text = "Measure at ambient pressure";
            this.checkBoxMeasureAtAmbientPressure.CheckedChanged += new System.EventHandler(this.checkBoxMeasureAtAmbientPressure_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 122);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 16);
            this.label3.Text = "Pressure tolerance";
            // 
            // sliderPressureTolerance
            // 
            this.sliderPressureTolerance.Location = new System.Drawing.Point(125, 116);
            this.sliderPressureTolerance.Name = "sliderPressureTolerance";
            this.sliderPressureTolerance.Size = new System.Drawing.Size(290, 26);
            this.sliderPressureTolerance.Minimum = 5;
            this.sliderPressureTolerance.Maximum = 50;
            this.sliderPressureTolerance.Value = 10;
            this.sliderPressureTolerance.ValueChanged += new System.EventHandler(this.sliderPressureTolerance_ValueChanged);
            // 
            // labelPressureTolerance
            // 
            this.labelPressureTolerance.Location = new System.Drawing.Point(425, 122);
            this.labelPressureTolerance.Name = "labelPressureTolerance";
            this.labelPressureTolerance.Size = new System.Drawing.Size(100, 16);
            this.labelPressureTolerance.Text = "";
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(10, 12);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(300, 16);
            this.label26.Text = "Recording window";
            // 
            // labelRecordingWindowStart
            // 
            this.labelRecordingWindowStart.Location = new System.Drawing.Point(10, 38);
            this.labelRecordingWindowStart.Name = "labelRecordingWindowStart";
            this.labelRecordingWindowStart.Size = new System.Drawing.Size(40, 16);
            this.labelRecordingWindowStart.Text = "";
            // 
            // setupScrollBarRecordingWindowsStart
            // 
            this.setupScrollBarRecordingWindowsStart.Location = new System.Drawing.Point(55, 36);
            this.setupScrollBarRecordingWindowsStart.Name = "setupScrollBarRecordingWindowsStart";
            this.setupScrollBarRecordingWindowsStart.Size = new System.Drawing.Size(400, 18);
            this.setupScrollBarRecordingWindowsStart.Maximum = 200;
            this.setupScrollBarRecordingWindowsStart.ValueChanged += new System.EventHandler(this.setupScrollBarRecordingWindowsStart_ValueChanged);
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(465, 38);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(60, 16);
            this.label27.Text = "Start";
            // 
            // setupScrollBarRecordingWindowsEnd
            // 
            this.setupScrollBarRecordingWindowsEnd.Location = new System.Drawing.Point(55, 60);
            this.setupScrollBarRecordingWindowsEnd.Name = "setupScrollBarRecordingWindowsEnd";
            this.setupScrollBarRecordingWindowsEnd.Size = new System.Drawing.Size(400, 18);
            this.setupScrollBarRecordingWindowsEnd.Maximum = 200;
            this.setupScrollBarRecordingWindowsEnd.ValueChanged += new System.EventHandler(this.setupScrollBarRecordingWindowsEnd_ValueChanged);
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(465, 62);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(60, 16);
            this.label28.Text = "End";
            // 
            // labelRecord
            // 
            this.labelRecord.Location = new System.Drawing.Point(55, 84);
            this.labelRecord.Name = "labelRecord";
            this.labelRecord.Size = new System.Drawing.Size(300, 16);
            this.labelRecord.Text = "";
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(10, 118);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(300, 16);
            this.label29.Text = "Reproducibility window";
            // 
            // labelReproducabilityStart
            // 
            this.labelReproducabilityStart.Location = new System.Drawing.Point(10, 144);
            this.labelReproducabilityStart.Name = "labelReproducabilityStart";
            this.labelReproducabilityStart.Size = new System.Drawing.Size(40, 16);
            this.labelReproducabilityStart.Text = "";
            // 
            // setupScrollBarWaveReproducabilityStart
            // 
            this.setupScrollBarWaveReproducabilityStart.Location = new System.Drawing.Point(55, 142);
            this.setupScrollBarWaveReproducabilityStart.Name = "setupScrollBarWaveReproducabilityStart";
            this.setupScrollBarWaveReproducabilityStart.Size = new System.Drawing.Size(400, 18);
            this.setupScrollBarWaveReproducabilityStart.Maximum = 200;
            this.setupScrollBarWaveReproducabilityStart.ValueChanged += new System.EventHandler(this.setupScrollBarWaveReproducabilityStart_ValueChanged);
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(465, 144);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(60, 16);
            this.label30.Text = "Start";
            // 
            // setupScrollBarWaveReproducabilityEnd
            // 
            this.setupScrollBarWaveReproducabilityEnd.Location = new System.Drawing.Point(55, 166);
            this.setupScrollBarWaveReproducabilityEnd.Name = "setupScrollBarWaveReproducabilityEnd";
            this.setupScrollBarWaveReproducabilityEnd.Size = new System.Drawing.Size(400, 18);
            this.setupScrollBarWaveReproducabilityEnd.Maximum = 200;
            this.setupScrollBarWaveReproducabilityEnd.ValueChanged += new System.EventHandler(this.setupScrollBarWaveReproducabilityEnd_ValueChanged);
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(465, 168);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(60, 16);
            this.label31.Text = "End";
            // 
            // labelWaveRep
            // 
            this.labelWaveRep.Location = new System.Drawing.Point(55, 190);
            this.labelWaveRep.Name = "labelWaveRep";
            this.labelWaveRep.Size = new System.Drawing.Size(300, 16);
            this.labelWaveRep.Text = "";
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(10, 226);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(110, 16);
            this.label23.Text = "Click rate";
            // 
            // labelClickrate
            // 
            this.labelClickrate.Location = new System.Drawing.Point(125, 226);
            this.labelClickrate.Name = "labelClickrate";
            this.labelClickrate.Size = new System.Drawing.Size(200, 16);
            this.labelClickrate.Text = "";
            // 
            // radioButtonSeconds
            // 
            this.radioButtonSeconds.Location = new System.Drawing.Point(10, 10);
            this.radioButtonSeconds.Name = "radioButtonSeconds";
            this.radioButtonSeconds.Size = new System.Drawing.Size(110, 20);
            this.radioButtonSeconds.Text = "Seconds";
            this.radioButtonSeconds.CheckedChanged += new System.EventHandler(this.radioButtonDuration_CheckedChanged);
            // 
            // radioButtonSweeps
            // 
            this.radioButtonSweeps.Location = new System.Drawing.Point(130, 10);
            this.radioButtonSweeps.Name = "radioButtonSweeps";
            this.radioButtonSweeps.Size = new System.Drawing.Size(110, 20);
            this.radioButtonSweeps.Text = "Sweeps";
            this.radioButtonSweeps.CheckedChanged += new System.EventHandler(this.radioButtonDuration_CheckedChanged);
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(10, 46);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(120, 16);
            this.label32.Text = "Maximum test time";
            // 
            // sliderMaxDurationTime
            // 
            this.sliderMaxDurationTime.Location = new System.Drawing.Point(135, 40);
            this.sliderMaxDurationTime.Name = "sliderMaxDurationTime";
            this.sliderMaxDurationTime.Size = new System.Drawing.Size(280, 26);
            this.sliderMaxDurationTime.Minimum = 4;
            this.sliderMaxDurationTime.Maximum = 149;
            this.sliderMaxDurationTime.Value = 60;
            this.sliderMaxDurationTime.ValueChanged += new System.EventHandler(this.sliderMaxTestTime_ValueChanged);
            // 
            // labelMaxTestTimeValue
            // 
            this.labelMaxTestTimeValue.Location = new System.Drawing.Point(425, 46);
            this.labelMaxTestTimeValue.Name = "labelMaxTestTimeValue";
            this.labelMaxTestTimeValue.Size = new System.Drawing.Size(120, 16);
            this.labelMaxTestTimeValue.Text = "";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 16);
            this.label4.Text = "Maximum sweeps";
            // 
            // sliderMaxDurationSweep
            // 
            this.sliderMaxDurationSweep.Location = new System.Drawing.Point(135, 70);
            this.sliderMaxDurationSweep.Name = "sliderMaxDurationSweep";
            this.sliderMaxDurationSweep.Size = new System.Drawing.Size(280, 26);
            this.sliderMaxDurationSweep.Minimum = 40;
            this.sliderMaxDurationSweep.Maximum = 5010;
            this.sliderMaxDurationSweep.Value = 400;
            this.sliderMaxDurationSweep.ValueChanged += new System.EventHandler(this.sliderMaxDurationSweep_ValueChanged);
            // 
            // labelMaxTestSweepValue
            // 
            this.labelMaxTestSweepValue.Location = new System.Drawing.Point(425, 76);
            this.labelMaxTestSweepValue.Name = "labelMaxTestSweepValue";
            this.labelMaxTestSweepValue.Size = new System.Drawing.Size(120, 16);
            this.labelMaxTestSweepValue.Text = "";
            // 
            // checkBoxStopCriteria
            // 
            this.checkBoxStopCriteria.Location = new System.Drawing.Point(10, 104);
            this.checkBoxStopCriteria.Name = "checkBoxStopCriteria";
            this.checkBoxStopCriteria.Size = new System.Drawing.Size(280, 20);
            this.checkBoxStopCriteria.Text = "Stop when the criteria are met";
            this.checkBoxStopCriteria.CheckedChanged += new System.EventHandler(this.checkBoxStopCriteria_CheckedChanged);
            // 
            // checkBoxEnablePassRefer
            // 
            this.checkBoxEnablePassRefer.Location = new System.Drawing.Point(10, 128);
            this.checkBoxEnablePassRefer.Name = "checkBoxEnablePassRefer";
            this.checkBoxEnablePassRefer.Size = new System.Drawing.Size(180, 20);
            this.checkBoxEnablePassRefer.Text = "Pass / refer";
            this.checkBoxEnablePassRefer.CheckedChanged += new System.EventHandler(this.checkBoxPassRefer_CheckedChanged);
            // 
            // labelMinbandtoPass
            // 
            this.labelMinbandtoPass.Location = new System.Drawing.Point(200, 130);
            this.labelMinbandtoPass.Name = "labelMinbandtoPass";
            this.labelMinbandtoPass.Size = new System.Drawing.Size(120, 16);
            this.labelMinbandtoPass.Text = "Bands to pass";
            // 
            // numericUpDownNumberOfPasses
            // 
            this.numericUpDownNumberOfPasses.Location = new System.Drawing.Point(325, 127);
            this.numericUpDownNumberOfPasses.Name = "numericUpDownNumberOfPasses";
            this.numericUpDownNumberOfPasses.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownNumberOfPasses.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownNumberOfPasses.ValueChanged += new System.EventHandler(this.numericUpDownNumberOfPasses_ValueChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 164);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(120, 16);
            this.label7.Text = "Minimum sweeps";
            // 
            // sliderMinSweeps
            // 
            this.sliderMinSweeps.Location = new System.Drawing.Point(135, 158);
            this.sliderMinSweeps.Name = "sliderMinSweeps";
            this.sliderMinSweeps.Size = new System.Drawing.Size(280, 26);
            this.sliderMinSweeps.Minimum = 0;
            this.sliderMinSweeps.Maximum = 5000;
            this.sliderMinSweeps.Value = 40;
            this.sliderMinSweeps.ValueChanged += new System.EventHandler(this.sliderMinSweeps_ValueChanged);
            // 
            // labelMinSweeps
            // 
            this.labelMinSweeps.Location = new System.Drawing.Point(425, 164);
            this.labelMinSweeps.Name = "labelMinSweeps";
            this.labelMinSweeps.Size = new System.Drawing.Size(120, 16);
            this.labelMinSweeps.Text = "";
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(10, 194);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(120, 16);
            this.label33.Text = "Minimum total OAE";
            // 
            // sliderTotalOAE
            // 
            this.sliderTotalOAE.Location = new System.Drawing.Point(135, 188);
            this.sliderTotalOAE.Name = "sliderTotalOAE";
            this.sliderTotalOAE.Size = new System.Drawing.Size(280, 26);
            this.sliderTotalOAE.Minimum = -1;
            this.sliderTotalOAE.Maximum = 30;
            this.sliderTotalOAE.Value = -1;
            this.sliderTotalOAE.ValueChanged += new System.EventHandler(this.sliderTotalOAE_ValueChanged);
            // 
            // labelTotalOAE
            // 
            this.labelTotalOAE.Location = new System.Drawing.Point(425, 194);
            this.labelTotalOAE.Name = "labelTotalOAE";
            this.labelTotalOAE.Size = new System.Drawing.Size(120, 16);
            this.labelTotalOAE.Text = "";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(10, 224);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(120, 16);
            this.label12.Text = "Reproducibility";
            // 
            // sliderWave
            // 
            this.sliderWave.Location = new System.Drawing.Point(135, 218);
            this.sliderWave.Name = "sliderWave";
            this.sliderWave.Size = new System.Drawing.Size(280, 26);
            this.sliderWave.Minimum = 40;
            this.sliderWave.Maximum = 100;
            this.sliderWave.Value = 40;
            this.sliderWave.ValueChanged += new System.EventHandler(this.sliderWave_ValueChanged);
            // 
            // labelWave
            // 
            this.labelWave.Location = new System.Drawing.Point(425, 224);
            this.labelWave.Name = "labelWave";
            this.labelWave.Size = new System.Drawing.Size(120, 16);
            this.labelWave.Text = "";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(10, 254);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(120, 16);
            this.label19.Text = "FMP";
            // 
            // sliderFMP
            // 
            this.sliderFMP.Location = new System.Drawing.Point(135, 248);
            this.sliderFMP.Name = "sliderFMP";
            this.sliderFMP.Size = new System.Drawing.Size(280, 26);
            this.sliderFMP.Minimum = 0;
            this.sliderFMP.Maximum = 20;
            this.sliderFMP.Value = 0;
            this.sliderFMP.ValueChanged += new System.EventHandler(this.sliderFMP_ValueChanged);
            // 
            // labelFMP
            // 
            this.labelFMP.Location = new System.Drawing.Point(425, 254);
            this.labelFMP.Name = "labelFMP";
            this.labelFMP.Size = new System.Drawing.Size(120, 16);
            this.labelFMP.Text = "";
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(10, 284);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(120, 16);
            this.label34.Text = "Minimum TE level";
            // 
            // sliderMinTE
            // 
            this.sliderMinTE.Location = new System.Drawing.Point(135, 278);
            this.sliderMinTE.Name = "sliderMinTE";
            this.sliderMinTE.Size = new System.Drawing.Size(280, 26);
            this.sliderMinTE.Minimum = -20;
            this.sliderMinTE.Maximum = 20;
            this.sliderMinTE.Value = -10;
            this.sliderMinTE.ValueChanged += new System.EventHandler(this.sliderMinTE_ValueChanged);
            // 
            // labelMinTE
            // 
            this.labelMinTE.Location = new System.Drawing.Point(425, 284);
            this.labelMinTE.Name = "labelMinTE";
            this.labelMinTE.Size = new System.Drawing.Size(120, 16);
            this.labelMinTE.Text = "";
            // 
            // checkBoxSelected
            // 
            this.checkBoxSelected.Location = new System.Drawing.Point(6, 8);
            this.checkBoxSelected.Name = "checkBoxSelected";
            this.checkBoxSelected.Size = new System.Drawing.Size(20, 20);
            this.checkBoxSelected.Click += new System.EventHandler(this.checkBoxSelected_Click);
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(30, 10);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(180, 16);
            this.label37.Text = "Band";
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(222, 10);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(70, 16);
            this.label38.Text = "SNR (dB)";
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(290, 10);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(80, 16);
            this.label39.Text = "Mandatory";
            // 
            // flowLayoutPanelFrequency
            // 
            this.flowLayoutPanelFrequency.Location = new System.Drawing.Point(3, 30);
            this.flowLayoutPanelFrequency.Name = "flowLayoutPanelFrequency";
            this.flowLayoutPanelFrequency.Size = new System.Drawing.Size(594, 388);
            this.flowLayoutPanelFrequency.AutoScroll = true;
            this.flowLayoutPanelFrequency.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelFrequency.WrapContents = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButtonBasicView);
            this.groupBox2.Controls.Add(this.radioButtonAdvancedView);
            this.groupBox2.Location = new System.Drawing.Point(6, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(285, 78);
            this.groupBox2.Text = "View";
            // 
            // radioButtonBasicView
            // 
            this.radioButtonBasicView.Location = new System.Drawing.Point(10, 22);
            this.radioButtonBasicView.Name = "radioButtonBasicView";
            this.radioButtonBasicView.Size = new System.Drawing.Size(250, 20);
            this.radioButtonBasicView.Text = "Basic";
            this.radioButtonBasicView.CheckedChanged += new System.EventHandler(this.radioButtonView_CheckedChanged);
            // 
            // radioButtonAdvancedView
            // 
            this.radioButtonAdvancedView.Location = new System.Drawing.Point(10, 46);
            this.radioButtonAdvancedView.Name = "radioButtonAdvancedView";
            this.radioButtonAdvancedView.Size = new System.Drawing.Size(250, 20);
            this.radioButtonAdvancedView.Text = "Advanced";
            this.radioButtonAdvancedView.CheckedChanged += new System.EventHandler(this.radioButtonView_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButtonSingleEar);
            this.groupBox3.Controls.Add(this.radioButtonBothEar);
            this.groupBox3.Location = new System.Drawing.Point(300, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(285, 78);
            this.groupBox3.Text = "Ears";
            // 
            // radioButtonSingleEar
            // 
            this.radioButtonSingleEar.Location = new System.Drawing.Point(10, 22);
            this.radioButtonSingleEar.Name = "radioButtonSingleEar";
            this.radioButtonSingleEar.Size = new System.Drawing.Size(250, 20);
            this.radioButtonSingleEar.Text = "One ear";
            this.radioButtonSingleEar.CheckedChanged += new System.EventHandler(this.radioButtonDefaultEar_CheckedChanged);
            // 
            // radioButtonBothEar
            // 
            this.radioButtonBothEar.Location = new System.Drawing.Point(10, 46);
            this.radioButtonBothEar.Name = "radioButtonBothEar";
            this.radioButtonBothEar.Size = new System.Drawing.Size(250, 20);
            this.radioButtonBothEar.Text = "Both ears";
            this.radioButtonBothEar.CheckedChanged += new System.EventHandler(this.radioButtonDefaultEar_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.checkBoxTEandClick);
            this.groupBox4.Controls.Add(this.checkBoxWaveform);
            this.groupBox4.Controls.Add(this.checkShowSNRLabels);
            this.groupBox4.Location = new System.Drawing.Point(6, 90);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(579, 100);
            this.groupBox4.Text = "Advanced view";
            // 
            // checkBoxTEandClick
            // 
            this.checkBoxTEandClick.Location = new System.Drawing.Point(10, 22);
            this.checkBoxTEandClick.Name = "checkBoxTEandClick";
            this.checkBoxTEandClick.Size = new System.Drawing.Size(250, 20);
            this.checkBoxTEandClick.Text = "TE response and click";
            this.checkBoxTEandClick.CheckedChanged += new System.EventHandler(this.checkBoxTEandClick_CheckedChanged);
            // 
            // checkBoxWaveform
            // 
            this.checkBoxWaveform.Location = new System.Drawing.Point(10, 46);
            this.checkBoxWaveform.Name = "checkBoxWaveform";
            this.checkBoxWaveform.Size = new System.Drawing.Size(250, 20);
            this.checkBoxWaveform.Text = "Waveform";
            this.checkBoxWaveform.CheckedChanged += new System.EventHandler(this.checkBoxTEandClick_CheckedChanged);
            // 
            // checkShowSNRLabels
            // 
            this.checkShowSNRLabels.Location = new System.Drawing.Point(10, 70);
            this.checkShowSNRLabels.Name = "checkShowSNRLabels";
            this.checkShowSNRLabels.Size = new System.Drawing.Size(250, 20);
            this.checkShowSNRLabels.Text = "Show SNR labels";
            this.checkShowSNRLabels.CheckedChanged += new System.EventHandler(this.checkShowSNRLabels_CheckedChanged);
            // 
            // checkBoxSummaryView
            // 
            this.checkBoxSummaryView.Location = new System.Drawing.Point(10, 198);
            this.checkBoxSummaryView.Name = "checkBoxSummaryView";
            this.checkBoxSummaryView.Size = new System.Drawing.Size(250, 20);
            this.checkBoxSummaryView.Text = "Summary view";
            this.checkBoxSummaryView.CheckedChanged += new System.EventHandler(this.checkBoxSummaryView_CheckedChanged);
            // 
            // errorProviderLicense
            // 
            this.errorProviderLicense.ContainerControl = this;
            // 
            // TEOAEControl
            // 
            this.Controls.Add(this.nameOfSelectedTestLabel);
            this.Controls.Add(this.nameOfSelectedTestTextBox);
            this.Controls.Add(this.checkBoxAutorun);
            this.Controls.Add(this.labelCommonTabError);
            this.Controls.Add(this.labelAdvancedTabError);
            this.Controls.Add(this.Test);
            this.Name = "TEOAEControl";
            this.Size = new System.Drawing.Size(620, 515);
            this.Load += new System.EventHandler(this.TEOAEControl_Load);
            this.Test.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPageWindow.ResumeLayout(false);
            this.tabPageStopCriteria.ResumeLayout(false);
            this.tabPageTECriteria.ResumeLayout(false);
            this.tabPageDisplay.ResumeLayout(false);
            this.groupBoxTESettings.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxBands.ResumeLayout(false);
            this.panelCenter.ResumeLayout(false);
            this.panelHalfOctave.ResumeLayout(false);
            this.panelCostum.ResumeLayout(false);
            this.flowLayoutPanelSmall.ResumeLayout(false);
            this.flowLayoutPanelFrequency.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericLevelTolerance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfPasses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderLicense)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
