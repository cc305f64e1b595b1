namespace ZenveNo.UI.CalibrationUi
{
	partial class InstructionsControl
	{
		private System.ComponentModel.IContainer components = null;

		private GroupBox groupBoxInstructions;
		private Label labelInstructions;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstructionsControl));
			this.groupBoxInstructions = new GroupBox();
			this.labelInstructions = new Label();
			this.groupBoxInstructions.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxInstructions
			// 
			this.groupBoxInstructions.CaptionFormat = Wrap.None;
			this.groupBoxInstructions.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBoxInstructions.Controls.Add(this.labelInstructions);
			resources.ApplyResources(this.groupBoxInstructions, "groupBoxInstructions");
			this.groupBoxInstructions.MinimumSize = new System.Drawing.Size(0, 0);
			this.groupBoxInstructions.Name = "groupBoxInstructions";
			this.groupBoxInstructions.TabStop = false;
			// 
			// labelInstructions
			// 
			resources.ApplyResources(this.labelInstructions, "labelInstructions");
			this.labelInstructions.Name = "labelInstructions";
			this.labelInstructions.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// InstructionsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.groupBoxInstructions);
			this.MinimumSize = new System.Drawing.Size(394, 205);
			this.Name = "InstructionsControl";
			this.Load += new System.EventHandler(this.InstructionsControl_Load);
			this.groupBoxInstructions.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
