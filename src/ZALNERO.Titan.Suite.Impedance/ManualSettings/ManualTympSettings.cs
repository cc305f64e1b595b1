using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ManualTestInfo;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// The settings pannel of the tymp test
    /// </summary>
    public class ManualTympSettings : ManualUserControl
    {
        /// <summary>
        /// The index of the test in the settings list
        /// </summary>
        int settingIndex = -1;
        /// <summary>
        /// Holds the settings of the test
        /// </summary>
        TympanometrySettings settings;
        /// <summary>
        /// Indicates if the user is recording
        /// </summary>
        bool isRecording;

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public ManualTympSettings()
        {
            this.InitializeComponent();

        this.Width = Convert.ToInt32(250.0f);
        this.controlHeight = 92;
     }

        /// <summary>
        /// Loads the tymp and the settings of the test
        /// </summary>
        /// <param name="sender">VPLControlBase instance</param>
        /// <param name="e">Event parameters</param>
        private void ManualTympSettings_Load(object sender, EventArgs e)
        {
            // The index is read once, when the panel loads; every later start, stop and pressure
            // release sends its info for this index.
            this.settingIndex = LogicManager.Instance().CurrentSettingsIndex;
            // The cast assumes the current setting is a tympanometry one and throws if it is
            // another settings type.
            this.settings = (TympanometrySettings)LogicManager.Instance().GetTestSettings(this.settingIndex);
            // Selects the first of the four frequency entries, so the list must hold at least one
            // item.
            this.comboFrequency.SelectedIndex = 0;
            this.isRecording = false;
        }

        /// <summary>
        /// User pushes the record button
        /// </summary>
        /// <param name="sender">VPLControlBase instance</param>
        /// <param name="e">Event parameters</param>
        private void recordButton_Click(object sender, EventArgs e)
        {
            // Record and stop are always enabled opposite to each other, so only the action that
            // fits the current state can be pressed.
            this.stopButton.Enabled = true;
            this.recordButton.Enabled = false;
            isRecording = true;


            //The manual test info indicates that the user is recording
            ManualTympTestInfo manualTestInfo = new ManualTympTestInfo();
            manualTestInfo.isRecording = true;
            // clearData set to true makes a new recording start without the data of the previous
            // one.
            manualTestInfo.clearData = true;
            TestManager.Instance().SetManualTestInfo(settingIndex, manualTestInfo);


            //The settings of the current test indicates that the user is recording
            settings.isRecording = true;
            // The settings carry the same recording and clear flags as the test info, and both are
            // set before the Start event is raised.
            settings.clearManualTest = true;

            //Send settings changed event
            TestObserver.Instance().SettingsChanged(this.settingIndex, (int)SettingsChangedReason.Start);
        }

        /// <summary>
        /// User pushes the stop button
        /// </summary>
        /// <param name="sender">VPLControlBase instance</param>
        /// <param name="e">Event parameters</param>
        private void stopButton_Click(object sender, EventArgs e)
        {
            this.stopButton.Enabled = false;
            this.recordButton.Enabled = true;

            this.isRecording = false;

            //The current setting indicates that the test finished
            settings.isRecording = false;
            // Stopping keeps the recorded data: both the settings and the test info get clearData
            // set to false.
            settings.clearManualTest = false;

            //The manual test info indicates that the test finished
            ManualTympTestInfo manualTestInfo = new ManualTympTestInfo();
            manualTestInfo.isRecording = false;
            manualTestInfo.clearData = false;
            TestManager.Instance().SetManualTestInfo(settingIndex, manualTestInfo);

            //Send settings changed event
            TestObserver.Instance().SettingsChanged(this.settingIndex, (int)SettingsChangedReason.Stop);
        }

        #region Overrides

        /// <summary>
        /// The test changes to the next index
        /// </summary>
        /// <param name="ear">The ear to test</param>
        public override void ChanceSelectedEar(EarSide ear)
        {
            // Changing the ear sets the panel back to idle without sending a Stop event.
            this.stopButton.Enabled = false;
            this.recordButton.Enabled = true;

            this.isRecording = false;
        }

        #endregion

        /// <summary>
        /// Respons when the user choose to release the pressure
        /// </summary>
        /// <param name="sender">VPLControlBase instance</param>
        /// <param name="e">Event parameters</param>
        private void buttonReleasePressure_Click(object sender, EventArgs e)
        {
            ManualTympTestInfo manualTestInfo = new ManualTympTestInfo();
            // A desired pressure of 0 requests the release.
            manualTestInfo.desiredPressure = 0;
            // The stop button is enabled only while recording, so the release request carries the
            // current recording state.
            manualTestInfo.isRecording = this.stopButton.Enabled;
            TestManager.Instance().SetManualTestInfo(this.settingIndex, manualTestInfo);
        }

        /// <summary>
        /// User presses space, if is recording stop it, otherwise start recording
        /// </summary>
        public void OnSpaceClick()
        {
            // Space toggles recording; the button handlers do not use their sender or event
            // arguments, so null is passed.
            if (!this.isRecording)
            {
                this.recordButton_Click(null, null);
            }
            else
            {
                this.stopButton_Click(null, null);
            }
        }

        /// <summary>
        /// Indicates to the test that the user has chosen tor release the pressure
        /// </summary>
        public void OnReleasePressure()
        {
            this.buttonReleasePressure_Click(null, null);
        }

        /// <summary>
        /// Do nothin
        /// </summary>
        public void OnLeftArrow()
        {
            // do nothing
        }

        /// <summary>
        /// Do nothing
        /// </summary>
        public void OnRightArrow()
        {
            // do nothing
        }

        /// <summary>
        /// Cleans the resources
        /// </summary>
        /// <param name="disposing">Indicates if the control is being disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualTympSettings));
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.comboFrequency = new System.Windows.Forms.ComboBox();
            this.recordButton = new ZenveNo.UI.Button();
            this.stopButton = new ZenveNo.UI.Button();
            this.toolTip1 = new ZenveNo.UI.ToolTip();
            this.buttonReleasePressure = new ZenveNo.UI.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboFrequency, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboFrequency
            // 
            resources.ApplyResources(this.comboFrequency, "comboFrequency");
            this.comboFrequency.FormattingEnabled = true;
            this.comboFrequency.Items.AddRange(new object[] {
            resources.GetString("comboFrequency.Items"),
            resources.GetString("comboFrequency.Items1"),
            resources.GetString("comboFrequency.Items2"),
            resources.GetString("comboFrequency.Items3")});
            this.comboFrequency.Name = "comboFrequency";
            // 
            // recordButton
            // 
            this.recordButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.recordButton, "recordButton");
            this.recordButton.Name = "recordButton";
            this.toolTip1.SetToolTip(this.recordButton, resources.GetString("recordButton.ToolTip"));
            this.recordButton.Click += new System.EventHandler(this.recordButton_Click);
            // 
            // stopButton
            // 
            resources.ApplyResources(this.stopButton, "stopButton");
            this.stopButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.stopButton.Name = "stopButton";
            this.toolTip1.SetToolTip(this.stopButton, resources.GetString("stopButton.ToolTip"));
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // buttonReleasePressure
            // 
            this.buttonReleasePressure.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonReleasePressure, "buttonReleasePressure");
            this.buttonReleasePressure.Name = "buttonReleasePressure";
            this.buttonReleasePressure.Click += new System.EventHandler(this.buttonReleasePressure_Click);
            // 
            // ManualTympSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonReleasePressure);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.recordButton);
            this.Name = "ManualTympSettings";
            this.Load += new System.EventHandler(this.ManualTympSettings_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboFrequency;

        #endregion

        private ZenveNo.UI.Button recordButton;
        private ZenveNo.UI.Button stopButton;
        private ZenveNo.UI.ToolTip toolTip1;
        private ZenveNo.UI.Button buttonReleasePressure;
    }
}
