namespace ZenveNo.UI.CalibrationUi.Hardware {
    partial class DacCalibration {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

    /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DacCalibration));
			this.instructionsControl1 = new InstructionsControl();
			this.adjustControlDac = new AdjustControl();
			this.SuspendLayout();
			// 
			// instructionsControl1
			// 
			resources.ApplyResources(this.instructionsControl1, "instructionsControl1");
			this.instructionsControl1.BackColor = System.Drawing.Color.Transparent;
			this.instructionsControl1.MinimumSize = new System.Drawing.Size(394, 205);
			this.instructionsControl1.Name = "instructionsControl1";
			this.instructionsControl1.TabStop = false;
			// 
			// adjustControlDac
			// 
			resources.ApplyResources(this.adjustControlDac, "adjustControlDac");
			this.adjustControlDac.BackColor = System.Drawing.Color.Transparent;
			this.adjustControlDac.LargeStep = 10;
			this.adjustControlDac.Maximum = 15500;
			this.adjustControlDac.MaximumSize = new System.Drawing.Size(50000, 43);
			this.adjustControlDac.Minimum = 14400;
			this.adjustControlDac.MinimumSize = new System.Drawing.Size(0, 43);
			this.adjustControlDac.Name = "adjustControlDac";
			this.adjustControlDac.StepSize = 1;
			this.adjustControlDac.Value = 14400;
			// 
			// DacCalibration
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.adjustControlDac);
			this.Controls.Add(this.instructionsControl1);
			this.Name = "DacCalibration";
			this.ResumeLayout(false);

        }

        #endregion

		private InstructionsControl instructionsControl1;
		private AdjustControl adjustControlDac;
    }
}
