using ZenveNo.UI;
using ProgressBar = System.Windows.Forms.ProgressBar;

namespace ZenveNo.UI.CalibrationUi {
	
	
	public sealed partial class MeterControl : System.Windows.Forms.UserControl {
		
		private global::System.ComponentModel.IContainer components;
		
		private ProgressBar progressBar;
		
		private Label label;
		
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.progressBar = new ProgressBar();
			this.label = new Label();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom)
						| global::System.Windows.Forms.AnchorStyles.Left)
						| global::System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar.Font = new global::System.Drawing.Font("Tahoma", 11F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel);
			this.progressBar.Location = new global::System.Drawing.Point(6, 19);
			this.progressBar.Margin = new global::System.Windows.Forms.Padding(0);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new global::System.Drawing.Size(185, 23);
			this.progressBar.TabIndex = 0;
			// 
			// label
			// 
			this.label.AutoSize = true;
			this.label.Location = new global::System.Drawing.Point(6, 3);
			this.label.Name = "label";
			this.label.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label.Size = new global::System.Drawing.Size(56, 13);
			this.label.TabIndex = 1;
			this.label.Text = "Value: {0}";
			// 
			// MeterControl
			// 
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = global::System.Drawing.Color.Teal;
			this.Controls.Add(this.label);
			this.Controls.Add(this.progressBar);
			this.Name = "MeterControl";
			this.Padding = new global::System.Windows.Forms.Padding(3);
			this.Size = new global::System.Drawing.Size(197, 48);
			this.Load += new global::System.EventHandler(this.MeterControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
