namespace ZALNERO.DPOAE.DPSettingsUI
{
    partial class ReliabilityControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReliabilityControl));
            this.labelReliability = new ZenveNo.UI.Label();
            this.numericUpDownReliability = new System.Windows.Forms.NumericUpDown();
            this.labelPercent = new ZenveNo.UI.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownReliability)).BeginInit();
            this.SuspendLayout();
            // 
            // labelReliability
            // 
            resources.ApplyResources(this.labelReliability, "labelReliability");
            this.labelReliability.ForeColor = System.Drawing.Color.White;
            this.labelReliability.Name = "labelReliability";
            // 
            // numericUpDownReliability
            // 
            resources.ApplyResources(this.numericUpDownReliability, "numericUpDownReliability");
            this.numericUpDownReliability.DecimalPlaces = 1;
            this.numericUpDownReliability.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownReliability.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            65536});
            this.numericUpDownReliability.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownReliability.Name = "numericUpDownReliability";
            this.numericUpDownReliability.Value = new decimal(new int[] {
            98,
            0,
            0,
            0});
            this.numericUpDownReliability.ValueChanged += new System.EventHandler(this.numericUpDownReliability_ValueChanged);
            // 
            // labelPercent
            // 
            resources.ApplyResources(this.labelPercent, "labelPercent");
            this.labelPercent.ForeColor = System.Drawing.Color.White;
            this.labelPercent.Name = "labelPercent";
            // 
            // ReliabilityControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelPercent);
            this.Controls.Add(this.numericUpDownReliability);
            this.Controls.Add(this.labelReliability);
            this.Name = "ReliabilityControl";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownReliability)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZenveNo.UI.Label labelReliability;
        private System.Windows.Forms.NumericUpDown numericUpDownReliability;
        private ZenveNo.UI.Label labelPercent;
    }
}
