using System.ComponentModel;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// The settings panel of Etf3 test
    /// </summary>
    public class ManualETF3Settings : ManualUserControl
    {
        /// <summary>
        /// Constructor of the class
        /// </summary>
        public ManualETF3Settings()
        {
            this.InitializeComponent();

            // Width kept at 250 like the visible panels.
            this.Width = System.Convert.ToInt32(250.0f);
            // The Etf3 test has no settings panel, so it takes no height in the layout and stays
            // hidden.
            this.controlHeight = 0;
            this.Visible = false;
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
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(ManualETF3Settings));
            this.SuspendLayout();
            // 
            // ManualETF3Settings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "ManualETF3Settings";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
