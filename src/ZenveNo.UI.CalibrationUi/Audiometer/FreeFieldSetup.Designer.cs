namespace ZenveNo.UI.CalibrationUi.Audiometer
{
	partial class FreeFieldSetup
	{
		private Label labelConfiguration;
		private Label labelOutputs;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.labelConfiguration = new Label();
			this.labelOutputs = new Label();
			this.SuspendLayout();
			// 
			// labelConfiguration
			// 
			this.labelConfiguration.AutoSize = true;
			this.labelConfiguration.Location = new System.Drawing.Point(6, 14);
			this.labelConfiguration.Name = "labelConfiguration";
			this.labelConfiguration.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelConfiguration.Size = new System.Drawing.Size(100, 13);
			this.labelConfiguration.TabIndex = 0;
			this.labelConfiguration.Text = "Configuration: {0}";
			// 
			// labelOutputs
			// 
			this.labelOutputs.AutoSize = true;
			this.labelOutputs.Location = new System.Drawing.Point(6, 40);
			this.labelOutputs.Name = "labelOutputs";
			this.labelOutputs.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelOutputs.Size = new System.Drawing.Size(100, 13);
			this.labelOutputs.TabIndex = 1;
			this.labelOutputs.Text = "Free-field outputs: {0}";
			// 
			// FreeFieldSetup
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.labelOutputs);
			this.Controls.Add(this.labelConfiguration);
			this.Name = "FreeFieldSetup";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
