namespace ZenveNo.UI.CalibrationUi.Audiometer
{
	partial class TransducerCalibration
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransducerCalibration));
			this.instructionsControl = new InstructionsControl();
			this.adjustControlDamping = new AdjustControl();
			this.label1 = new Label();
			this.comboBoxOutput = new ComboBox();
			this.comboBoxSignal = new ComboBox();
			this.label2 = new Label();
			this.checkBoxStandardFrequencies = new CheckBox();
			this.labelCalibrationLevel = new Label();
			this.labelTransducerType = new Label();
			this.buttonLoadPreCalibration = new Button();
			this.SuspendLayout();
			// 
			// instructionsControl
			// 
			resources.ApplyResources(this.instructionsControl, "instructionsControl");
			this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
			this.instructionsControl.MinimumSize = new System.Drawing.Size(394, 205);
			this.instructionsControl.Name = "instructionsControl";
			this.instructionsControl.TabStop = false;
			// 
			// adjustControlDamping
			// 
			resources.ApplyResources(this.adjustControlDamping, "adjustControlDamping");
			this.adjustControlDamping.BackColor = System.Drawing.Color.Transparent;
			this.adjustControlDamping.LargeStep = 1D;
			this.adjustControlDamping.Maximum = 0D;
			this.adjustControlDamping.MaximumSize = new System.Drawing.Size(50000, 43);
			this.adjustControlDamping.Minimum = 35D;
			this.adjustControlDamping.MinimumSize = new System.Drawing.Size(0, 43);
			this.adjustControlDamping.Name = "adjustControlDamping";
			this.adjustControlDamping.StepSize = 0.1D;
			this.adjustControlDamping.Value = 3.5D;
			this.adjustControlDamping.ValueChanged += new System.EventHandler(this.adjustControlDamping_ValueChanged);
			this.adjustControlDamping.KeyDown += new System.Windows.Forms.KeyEventHandler(this.adjustControlDamping_KeyDown);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// comboBoxOutput
			// 
			this.comboBoxOutput.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxOutput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxOutput.DropDownHeight = 200;
			resources.ApplyResources(this.comboBoxOutput, "comboBoxOutput");
			this.comboBoxOutput.FormattingEnabled = true;
			this.comboBoxOutput.Name = "comboBoxOutput";
			this.comboBoxOutput.TabStop = false;
			this.comboBoxOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxOutput_SelectedIndexChanged);
			// 
			// comboBoxSignal
			// 
			resources.ApplyResources(this.comboBoxSignal, "comboBoxSignal");
			this.comboBoxSignal.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxSignal.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxSignal.DropDownHeight = 200;
			this.comboBoxSignal.FormattingEnabled = true;
			this.comboBoxSignal.Name = "comboBoxSignal";
			this.comboBoxSignal.SelectedIndexChanged += new System.EventHandler(this.comboBoxSignal_SelectedIndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// checkBoxStandardFrequencies
			// 
			resources.ApplyResources(this.checkBoxStandardFrequencies, "checkBoxStandardFrequencies");
			this.checkBoxStandardFrequencies.ForeColor = System.Drawing.Color.White;
			this.checkBoxStandardFrequencies.MinimumSize = new System.Drawing.Size(0, 0);
			this.checkBoxStandardFrequencies.Name = "checkBoxStandardFrequencies";
			this.checkBoxStandardFrequencies.TabStop = false;
			this.checkBoxStandardFrequencies.UseVisualStyleBackColor = true;
			this.checkBoxStandardFrequencies.CheckedChanged += new System.EventHandler(this.checkBoxStandardFrequencies_CheckedChanged);
			// 
			// labelCalibrationLevel
			// 
			resources.ApplyResources(this.labelCalibrationLevel, "labelCalibrationLevel");
			this.labelCalibrationLevel.Name = "labelCalibrationLevel";
			this.labelCalibrationLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelTransducerType
			// 
			resources.ApplyResources(this.labelTransducerType, "labelTransducerType");
			this.labelTransducerType.Name = "labelTransducerType";
			this.labelTransducerType.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// buttonLoadPreCalibration
			// 
			this.buttonLoadPreCalibration.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.buttonLoadPreCalibration, "buttonLoadPreCalibration");
			this.buttonLoadPreCalibration.Name = "buttonLoadPreCalibration";
			this.buttonLoadPreCalibration.Click += new System.EventHandler(this.buttonLoadPreCalibration_Click);
			// 
			// TransducerCalibration
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.buttonLoadPreCalibration);
			this.Controls.Add(this.labelTransducerType);
			this.Controls.Add(this.labelCalibrationLevel);
			this.Controls.Add(this.instructionsControl);
			this.Controls.Add(this.adjustControlDamping);
			this.Controls.Add(this.checkBoxStandardFrequencies);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBoxOutput);
			this.Controls.Add(this.comboBoxSignal);
			this.Name = "TransducerCalibration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private InstructionsControl instructionsControl;
		private AdjustControl adjustControlDamping;
		private Label label1;
		private ComboBox comboBoxOutput;
		private ComboBox comboBoxSignal;
		private Label label2;
		private CheckBox checkBoxStandardFrequencies;
		private Label labelCalibrationLevel;
		private Label labelTransducerType;
		private Button buttonLoadPreCalibration;
	}
}
