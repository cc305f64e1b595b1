using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using System;
using System.ComponentModel;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// The settings panel of the decay test
    /// </summary>
    public class ManualDecaySettings : ManualUserControl
    {
        /// <summary>
        /// Sets the index of the setting
        /// </summary>
        public override int CurrentIndex
        {
            get
            {
                return base.CurrentIndex;
            }
            set
            {
                // The base index is stored first so that currentIndex is no longer -1 when the
                // slider value change below sends the duration.
                base.CurrentIndex = value;

                //Sets the index on the volumme measurement control
                this.manualVM.CurrentIndex = value;

                // Set Slider values.
                this.sliderDuration.Value = ((ReflexDecaySettings)this.GetSettings()).TestDuration;
            }
        }

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public ManualDecaySettings()
        {
            this.InitializeComponent();

            this.Width = Convert.ToInt32(250.0f);
            this.controlHeight = 185;
        }

        /// <summary>
        /// Loads the control
        /// </summary>
        /// <param name="sender">VPLControlBase instance</param>
        /// <param name="e">Event parameters</param>
        private void ManualDecaySettings_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The duration of the test changes
        /// </summary>
        /// <param name="sender">VPLControlBase instance</param>
        /// <param name="e">Event parameters</param>
        private void sliderDuration_ValueChanged(object sender, EventArgs e)
        {
            // An index of -1 means no setting is assigned yet, so nothing is sent.
            if (this.currentIndex != -1)
            {
                ManualReflexDecayTestInfo manualTestInfo = new ManualReflexDecayTestInfo();
                manualTestInfo.Description = "SettingsChanged";
                // Rounds the duration down to a multiple of 5, e.g. 23 becomes 20; with the slider
                // range of 10 to 30 the result stays between 10 and 30.
                manualTestInfo.TestDuration = sliderDuration.Value - sliderDuration.Value % 5;
                LogicManager.Instance().SetManualTestInfo(this.currentIndex, manualTestInfo);
            }
        }

        /// <summary>
        /// Indicates that the decay test started
        /// </summary>
        public override void TestStart()
        {
            // Duration and pressure selection are locked while the test runs; TestStop unlocks
            // them again.
            base.TestStart();

            //Disable controls
            this.sliderDuration.Enabled = false;
            this.manualVM.EnablePressureSelection = false;
        }

        /// <summary>
        /// Indicates that the decay test stopped
        /// </summary>
        public override void TestStop()
        {
            base.TestStop();
            
            //Enable controls
            this.sliderDuration.Enabled = true;
            this.manualVM.EnablePressureSelection = true;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualDecaySettings));
            this.label4 = new ZenveNo.UI.Label();
            this.manualVM = new ManualVolumeMeasurement();
            this.sliderDuration = new ZenveNo.UI.Slider();
            this.SuspendLayout();
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // manualVM
            // 
            this.manualVM.BackColor = System.Drawing.Color.Transparent;
            this.manualVM.CurrentIndex = -1;
            resources.ApplyResources(this.manualVM, "manualVM");
            this.manualVM.Name = "manualVM";
            this.manualVM.ProbeFrequency = 226;
            // 
            // sliderDuration
            // 
            this.sliderDuration.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sliderDuration, "sliderDuration");
            this.sliderDuration.ForeColor = System.Drawing.Color.White;
            this.sliderDuration.LargeChange = 5;
            this.sliderDuration.Maximum = 30;
            this.sliderDuration.Minimum = 10;
            this.sliderDuration.Name = "sliderDuration";
            this.sliderDuration.SmallChange = 5;
            this.sliderDuration.Snap = true;
            this.sliderDuration.TabStop = true;
            this.sliderDuration.ThumbSize = 5;
            this.sliderDuration.Value = 10;
            this.sliderDuration.ValueChanged += new System.EventHandler(this.sliderDuration_ValueChanged);
            // 
            // ManualDecaySettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.sliderDuration);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.manualVM);
            resources.ApplyResources(this, "$this");
            this.Name = "ManualDecaySettings";
            this.Load += new System.EventHandler(this.ManualDecaySettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private ZenveNo.UI.Label label4;
        #endregion
        private ManualVolumeMeasurement manualVM;
        private ZenveNo.UI.Slider sliderDuration;
    }
}
