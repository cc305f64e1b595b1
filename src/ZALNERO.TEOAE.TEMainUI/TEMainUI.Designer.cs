namespace ZALNERO.TEOAE.TEMainUI
{
    public partial class TEMainUI
    {
        #region Designer controls

        private System.ComponentModel.IContainer components;
        private ZenveNo.UI.ProgressIndicator progressIndicatorTest;
        private ZALNERO.TEOAE.UI.TETestUI.ProbeView probeView1;
        private ZALNERO.TEOAE.UI.TETestUI.EchoView echoView1;
        private ZenveNo.UI.MenuGroupBox menuGroupBox6;
        private ZenveNo.UI.ScrollPanel scrollPanelTests;
        private ZenveNo.UI.Panel labelInstrumentImage;
        private ZenveNo.UI.RoundButton roundButtonEar;
        private ZenveNo.UI.MenuGroupBox menuGroupBox4;
        private ZenveNo.UI.Label labelRejectionLevel;
        private ZenveNo.UI.CheckBox checkBoxRLOff;
        private ZenveNo.UI.VUSlider vuSliderRejectionLevel;
        private ZenveNo.UI.MenuGroupBox menuGroupBox3;
        private ZenveNo.UI.Label labelProbeStatus;
        private ZenveNo.UI.StatusLED statusLED1;
        private ZenveNo.UI.IconButton iconButtonReport;
        private ZenveNo.UI.CheckBox checkBoxDualView;
        private ZenveNo.UI.MenuGroupBox menuGroupBox1;
        private ZenveNo.UI.ComboBox comboBoxProtocols;
        private ZenveNo.UI.IconButton iconButtonTempSetup;
        private ZenveNo.UI.MenuPanel menuPanel1;
        private ZenveNo.UI.IconButton iconButtonGuide;
        private ZenveNo.UI.IconButton iconButtonExit;
        private ZenveNo.UI.IconButton iconButtonSave;
        private ZenveNo.UI.IconButton iconButtonPrint;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem protocolSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem temporarySetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showHideProtocolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generalSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userGuideSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem templateSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changePasswordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem unlockProtectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem operationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem additionalInformationToolStripMenuItem;
        private ZenveNo.UI.StartButton startButton1;
        private ZenveNo.UI.ToolTip toolTip1;
        private ZenveNo.UI.CheckBox checkBoxSummary;
        private ZenveNo.UI.MenuGroupBox menuGroupBox5;
        private ZenveNo.UI.Panel panel1;
        private ZALNERO.Titan.SuiteControls.SessionListControl sessionListControl1;
        private ZenveNo.UI.ContentFrame contentFrame1;
        private ZenveNo.UI.Panel panel2;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanelAll;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanelGraphs;
        private ZALNERO.TEOAE.UI.TETestUI.TestSummaryTable testSummaryTable1;
        private ZALNERO.TEOAE.UI.TETestUI.BandSummaryTable bandSummaryTable1;
        private ZenveNo.UI.MenuGroupBox menuGroupBox7;
        private ZenveNo.UI.LeakMeter leakMeter1;
        private ZenveNo.UI.RadioButton radioButtonAmbientPressure;
        private ZenveNo.UI.RadioButton radioButtonPeakPressure;
        private ZenveNo.UI.PauseButton pauseButton1;
        private System.Windows.Forms.ErrorProvider errorProviderLicense;
        private ZenveNo.UI.MenuStripExtender menuStripExtender1;

        #endregion
    }
}
