using System.ComponentModel;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// The settings panel of the 3dt test
    /// </summary>
    public class Manual3DTSettings : ManualUserControl
    {
        /// <summary>
        /// Constructor of the class
        /// </summary>
        public Manual3DTSettings()
        {
            this.InitializeComponent();
            // The 3dt test has no settings panel, so a height of 0 gives it no room in the layout.
            this.controlHeight = 0;
            // Hidden from the start; unlike the other panels, no width is set because nothing is
            // shown.
            this.Visible = false;
        }

        /// <summary>
        /// Cleans the resources
        /// </summary>
        /// <param name="disposing">Indicates if the control is being disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed resources owned through components are released, and only on an
            // explicit dispose.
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
            this.components = new Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
