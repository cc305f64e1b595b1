using System;
using System.ComponentModel;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// The settings panel of the reflex test
    /// </summary>
    public class ManualReflexSettings : ManualUserControl
    {
        /// <summary>
        /// The index of the current setting
        /// </summary>
        public override int CurrentIndex
        {
            get
            {
                return base.CurrentIndex;
            }
            set
            {
                // The base index is stored first, then the same index is passed to the volume
                // control so both work on the same setting.
                base.CurrentIndex = value;

                //Set the index of the volumme measurement control
                this.manuamlVM.CurrentIndex = value;
            }
        }

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public ManualReflexSettings()
        {
            this.InitializeComponent();

            // Every visible settings panel is 250 pixels wide.
            this.Width = Convert.ToInt32(250.0f);
            // Height this panel takes in the layout.
            this.controlHeight = 192;
        }

        /// <summary>
        /// The Reflex data of the test
        /// </summary>
        /// <returns>The Reflex Settings of the test</returns>
        private Titan.Suite.Impedance.ImpSettingsData.StandardReflexSettings GetReflexSettings()
        {
            Titan.Suite.Impedance.ImpSettingsData.TestSettings settings = this.GetSettings();

            // Only Monaural and Binaural settings are treated as reflex settings; any other test
            // type returns null, so a caller must check for null.
            switch (settings.Testtype)
            {
                case Titan.Suite.Impedance.Enums.TestType.ReflexThreshold:
                case Titan.Suite.Impedance.Enums.TestType.ReflexGrowth:
                    return (Titan.Suite.Impedance.ImpSettingsData.StandardReflexSettings)settings;
                default:
                    return null;
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualReflexSettings));
            this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
            this.manuamlVM = new ManualVolumeMeasurement();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.manuamlVM, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // manuamlVM
            // 
            this.manuamlVM.BackColor = System.Drawing.Color.Transparent;
            this.manuamlVM.CurrentIndex = -1;
            resources.ApplyResources(this.manuamlVM, "manuamlVM");
            this.manuamlVM.Name = "manuamlVM";
            this.manuamlVM.ProbeFrequency = 226;
            // 
            // ManualReflexSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this, "$this");
            this.Name = "ManualReflexSettings";
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel2;
        private ManualVolumeMeasurement manuamlVM;
    }
}
