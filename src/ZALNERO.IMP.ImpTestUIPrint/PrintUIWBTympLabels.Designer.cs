namespace ZALNERO.IMP.ImpTestUIPrint
{
	partial class PrintUIWBTympLabels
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUITympLabels));
			this.volumeLabel = new ZenveNo.UI.Label();
			this.pressureLabel = new ZenveNo.UI.Label();
			this.gradientLabel = new ZenveNo.UI.Label();
			this.complianceLable = new ZenveNo.UI.Label();
			this.SuspendLayout();
			// 
			// volumeLabel
			// 
			resources.ApplyResources(this.volumeLabel, "volumeLabel");
			this.volumeLabel.ForeColor = System.Drawing.Color.Black;
			this.volumeLabel.Name = "volumeLabel";
			this.volumeLabel.PaintType = ZenveNo.UI.Label.PaintTypes.Transparent;
			this.volumeLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.volumeLabel.Margin = new System.Windows.Forms.Padding(0);
			// 
			// pressureLabel
			// 
			resources.ApplyResources(this.pressureLabel, "pressureLabel");
			this.pressureLabel.ForeColor = System.Drawing.Color.Black;
			this.pressureLabel.Name = "pressureLabel";
			this.pressureLabel.PaintType = ZenveNo.UI.Label.PaintTypes.Transparent;
			this.pressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.pressureLabel.Margin = new System.Windows.Forms.Padding(0);
			// 
			// gradientLabel
			// 
			resources.ApplyResources(this.gradientLabel, "gradientLabel");
			this.gradientLabel.ForeColor = System.Drawing.Color.Black;
			this.gradientLabel.Name = "gradientLabel";
			this.gradientLabel.PaintType = ZenveNo.UI.Label.PaintTypes.Transparent;
			this.gradientLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.gradientLabel.Margin = new System.Windows.Forms.Padding(0);
			// 
			// complianceLable
			// 
			resources.ApplyResources(this.complianceLable, "complianceLable");
			this.complianceLable.ForeColor = System.Drawing.Color.Black;
			this.complianceLable.Name = "complianceLable";
			this.complianceLable.PaintType = ZenveNo.UI.Label.PaintTypes.Transparent;
			this.complianceLable.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.complianceLable.Margin = new System.Windows.Forms.Padding(0);
			// 
			// PrintUIWBTympLabels
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.complianceLable);
			this.Controls.Add(this.gradientLabel);
			this.Controls.Add(this.pressureLabel);
			this.Controls.Add(this.volumeLabel);
			this.Name = "PrintUITympLabels";
			this.Margin = new System.Windows.Forms.Padding(0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private ZenveNo.UI.Label volumeLabel;
		private ZenveNo.UI.Label pressureLabel;
		private ZenveNo.UI.Label gradientLabel;
		private ZenveNo.UI.Label complianceLable;
	}
}
