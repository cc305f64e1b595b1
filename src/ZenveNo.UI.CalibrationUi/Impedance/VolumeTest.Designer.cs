namespace ZenveNo.UI.CalibrationUi.Impedance
{
	partial class VolumeTest
	{
		private System.ComponentModel.IContainer components = null;

		private Label label1;
		private ComboBox comboBoxFrequency;
		private Label labelVolume;
		private Label labelPhase;
		private Label labelProbeStatus;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.comboBoxFrequency = new ComboBox();
			this.labelVolume = new Label();
			this.labelPhase = new Label();
			this.labelProbeStatus = new Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 14);
			this.label1.Name = "label1";
			this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label1.Size = new System.Drawing.Size(90, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Frequency [Hz]:";
			// 
			// comboBoxFrequency
			// 
			this.comboBoxFrequency.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxFrequency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxFrequency.FormattingEnabled = true;
			this.comboBoxFrequency.Location = new System.Drawing.Point(160, 10);
			this.comboBoxFrequency.Name = "comboBoxFrequency";
			this.comboBoxFrequency.Size = new System.Drawing.Size(100, 21);
			this.comboBoxFrequency.TabIndex = 1;
			this.comboBoxFrequency.SelectedIndexChanged += new System.EventHandler(this.comboBoxFrequency_SelectedIndexChanged);
			// 
			// labelVolume
			// 
			this.labelVolume.AutoSize = true;
			this.labelVolume.Location = new System.Drawing.Point(6, 50);
			this.labelVolume.Name = "labelVolume";
			this.labelVolume.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelVolume.Size = new System.Drawing.Size(100, 13);
			this.labelVolume.TabIndex = 2;
			this.labelVolume.Text = "Volume: {0} ml";
			// 
			// labelPhase
			// 
			this.labelPhase.AutoSize = true;
			this.labelPhase.Location = new System.Drawing.Point(6, 75);
			this.labelPhase.Name = "labelPhase";
			this.labelPhase.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelPhase.Size = new System.Drawing.Size(100, 13);
			this.labelPhase.TabIndex = 3;
			this.labelPhase.Text = "Phase: {0}°";
			// 
			// labelProbeStatus
			// 
			this.labelProbeStatus.AutoSize = true;
			this.labelProbeStatus.Location = new System.Drawing.Point(6, 100);
			this.labelProbeStatus.Name = "labelProbeStatus";
			this.labelProbeStatus.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelProbeStatus.Size = new System.Drawing.Size(100, 13);
			this.labelProbeStatus.TabIndex = 4;
			// 
			// VolumeTest
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.labelProbeStatus);
			this.Controls.Add(this.labelPhase);
			this.Controls.Add(this.labelVolume);
			this.Controls.Add(this.comboBoxFrequency);
			this.Controls.Add(this.label1);
			this.Name = "VolumeTest";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
