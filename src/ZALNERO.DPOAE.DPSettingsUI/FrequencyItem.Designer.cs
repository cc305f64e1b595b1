namespace ZALNERO.DPOAE.DPSettingsUI
{
	partial class FrequencyItem
	{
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
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrequencyItem));
			this.checkBoxMandatory = new ZenveNo.UI.CheckBox();
			this.numericUpDownResidualNoise = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownSignalNoiseRatio = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownMinimumLevel = new System.Windows.Forms.NumericUpDown();
			this.labelFrequency = new ZenveNo.UI.Label();
			this.checkBoxSelected = new ZenveNo.UI.CheckBox();
			this.comboBoxStability = new ZenveNo.UI.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownResidualNoise)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSignalNoiseRatio)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinimumLevel)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxMandatory
			// 
			resources.ApplyResources(this.checkBoxMandatory, "checkBoxMandatory");
			this.checkBoxMandatory.Checked = true;
			this.checkBoxMandatory.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxMandatory.ForeColor = System.Drawing.Color.White;
			this.checkBoxMandatory.Name = "checkBoxMandatory";
			this.checkBoxMandatory.UseVisualStyleBackColor = true;
			this.checkBoxMandatory.CheckedChanged += new System.EventHandler(this.checkBoxMandatory_CheckedChanged);
			// 
			// numericUpDownResidualNoise
			// 
			resources.ApplyResources(this.numericUpDownResidualNoise, "numericUpDownResidualNoise");
			this.numericUpDownResidualNoise.Maximum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.numericUpDownResidualNoise.Minimum = new decimal(new int[] {
			30,
			0,
			0,
			-2147483648});
			this.numericUpDownResidualNoise.Name = "numericUpDownResidualNoise";
			this.numericUpDownResidualNoise.ReadOnly = true;
			this.numericUpDownResidualNoise.Value = new decimal(new int[] {
			20,
			0,
			0,
			-2147483648});
			this.numericUpDownResidualNoise.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
			// 
			// numericUpDownSignalNoiseRatio
			// 
			resources.ApplyResources(this.numericUpDownSignalNoiseRatio, "numericUpDownSignalNoiseRatio");
			this.numericUpDownSignalNoiseRatio.Maximum = new decimal(new int[] {
			25,
			0,
			0,
			0});
			this.numericUpDownSignalNoiseRatio.Minimum = new decimal(new int[] {
			3,
			0,
			0,
			0});
			this.numericUpDownSignalNoiseRatio.Name = "numericUpDownSignalNoiseRatio";
			this.numericUpDownSignalNoiseRatio.ReadOnly = true;
			this.numericUpDownSignalNoiseRatio.Value = new decimal(new int[] {
			5,
			0,
			0,
			0});
			this.numericUpDownSignalNoiseRatio.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
			// 
			// numericUpDownMinimumLevel
			// 
			resources.ApplyResources(this.numericUpDownMinimumLevel, "numericUpDownMinimumLevel");
			this.numericUpDownMinimumLevel.Maximum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.numericUpDownMinimumLevel.Minimum = new decimal(new int[] {
			25,
			0,
			0,
			-2147483648});
			this.numericUpDownMinimumLevel.Name = "numericUpDownMinimumLevel";
			this.numericUpDownMinimumLevel.ReadOnly = true;
			this.numericUpDownMinimumLevel.Value = new decimal(new int[] {
			1,
			0,
			0,
			-2147483648});
			this.numericUpDownMinimumLevel.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
			// 
			// labelFrequency
			// 
			this.labelFrequency.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.labelFrequency.BorderWidth = 1F;
			resources.ApplyResources(this.labelFrequency, "labelFrequency");
			this.labelFrequency.Name = "labelFrequency";
			this.labelFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// checkBoxSelected
			// 
			resources.ApplyResources(this.checkBoxSelected, "checkBoxSelected");
			this.checkBoxSelected.ForeColor = System.Drawing.Color.White;
			this.checkBoxSelected.Name = "checkBoxSelected";
			this.checkBoxSelected.UseVisualStyleBackColor = true;
			this.checkBoxSelected.CheckStateChanged += new System.EventHandler(this.checkBoxSelected_CheckStateChanged);
			// 
			// comboBoxStability
			// 
			this.comboBoxStability.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxStability.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.comboBoxStability, "comboBoxStability");
			this.comboBoxStability.FormattingEnabled = true;
			this.comboBoxStability.Name = "comboBoxStability";
			this.comboBoxStability.SelectedIndexChanged += new System.EventHandler(this.comboBoxStability_SelectedIndexChanged);
			// 
			// FrequencyItem
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.DarkRed;
			this.Controls.Add(this.comboBoxStability);
			this.Controls.Add(this.checkBoxSelected);
			this.Controls.Add(this.labelFrequency);
			this.Controls.Add(this.checkBoxMandatory);
			this.Controls.Add(this.numericUpDownResidualNoise);
			this.Controls.Add(this.numericUpDownSignalNoiseRatio);
			this.Controls.Add(this.numericUpDownMinimumLevel);
			this.Name = "FrequencyItem";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownResidualNoise)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSignalNoiseRatio)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinimumLevel)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private ZenveNo.UI.CheckBox checkBoxMandatory;
		private System.Windows.Forms.NumericUpDown numericUpDownResidualNoise;
		private System.Windows.Forms.NumericUpDown numericUpDownSignalNoiseRatio;
		private System.Windows.Forms.NumericUpDown numericUpDownMinimumLevel;
		private ZenveNo.UI.Label labelFrequency;
		private ZenveNo.UI.CheckBox checkBoxSelected;
		private ZenveNo.UI.ComboBox comboBoxStability;
	}
}
