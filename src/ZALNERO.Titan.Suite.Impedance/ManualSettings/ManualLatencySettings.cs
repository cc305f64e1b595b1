using System;
using System.ComponentModel;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// The settings panel of the latency test
    /// </summary>
    public class ManualLatencySettings : ManualUserControl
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
                // The base index is stored first, then passed on so the volume control works on
                // the same setting as this panel.
                base.CurrentIndex = value;

                //Set the index of the volumme measurement control
                this.manuamlVM.CurrentIndex = value;
            }
        }

        /// <summary>
        /// Contructor of the class
        /// </summary>
        public ManualLatencySettings()
        {
            this.InitializeComponent();

            // Same 250 pixel width as the other visible panels.
            this.Width = Convert.ToInt32(250.0f);
            // Height reserved for this panel, which holds only the volume measurement control.
            this.controlHeight = 150;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualLatencySettings));
            this.manuamlVM = new ManualVolumeMeasurement();
            this.SuspendLayout();
            // 
            // manuamlVM
            // 
            this.manuamlVM.BackColor = System.Drawing.Color.Transparent;
            this.manuamlVM.CurrentIndex = -1;
            resources.ApplyResources(this.manuamlVM, "manuamlVM");
            this.manuamlVM.Name = "manuamlVM";
            this.manuamlVM.ProbeFrequency = 226;
            // 
            // ManualLatencySettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.manuamlVM);
            resources.ApplyResources(this, "$this");
            this.Name = "ManualLatencySettings";
            this.ResumeLayout(false);

        }
        #endregion

        private ManualVolumeMeasurement manuamlVM;
    }
}
