namespace ZenveNo.UI.CalibrationUi.Hardware
{
	partial class FftForm
	{
		private System.ComponentModel.IContainer components = null;

		private Graph graph;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.graph = new Graph();
			this.SuspendLayout();
			// 
			// graph
			// 
			this.graph.BackColor = System.Drawing.Color.Transparent;
			this.graph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.graph.GraphSetup = GraphSetupType.HardwareFft;
			this.graph.Name = "graph";
			this.graph.TabIndex = 0;
			// 
			// FftForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(450, 280);
			this.Controls.Add(this.graph);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "FftForm";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Spectrum";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FftForm_FormClosing);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
