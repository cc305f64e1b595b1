/*
 * A clickable tile for the transducer picker. A docked label shows the text, and the tile's
 * position in the choice list is kept in Index. Clicks on the label are re-raised as the control's
 * own Click, and hovering tints the label.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZenveNo.UI;

namespace ZALNERO.ABRIS.ABRISCommon
{
	public class TransducerChoiceButton : UserControl
	{
		private int choiceIndex = -1;
		
		public TransducerChoiceButton( string txt, int index )
		{
			InitializeComponent();
			
			// Overrides the designer colour so the idle shade matches the one MouseLeave restores.
			label1.BackColor = Color.Gray;

			label1.Text = txt;
			choiceIndex = index;
		}
		
		
		private global::ZenveNo.UI.Label label1;
		private System.ComponentModel.IContainer components = null;
		
		public int Index
		{
			get { return choiceIndex; }
		}
		
			
		/// <summary>
		/// The label fills the whole control, so without this forward the owner's Click handler
		/// would never fire.
		/// </summary>
		void label1_Click( object sender, EventArgs e)
		{
			OnClick( e );
		}
		
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new global::ZenveNo.UI.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label1.Size = new System.Drawing.Size(200, 30);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label1.MouseLeave += new System.EventHandler(this.label1_MouseLeave);
			this.label1.Click += new System.EventHandler(this.label1_Click);
			this.label1.MouseEnter += new System.EventHandler(this.label1_MouseEnter);
			// 
			// TransducerChoiceButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.DarkGray;
			this.CausesValidation = false;
			this.Controls.Add(this.label1);
			this.DoubleBuffered = true;
			this.Name = "TransducerChoiceButton";
			this.Size = new System.Drawing.Size(200, 30);
			this.ResumeLayout(false);
		}
		void label1_MouseEnter(object sender, EventArgs e)
		{
			label1.BackColor = Color.PaleTurquoise;
		}
		void label1_MouseLeave(object sender, EventArgs e)
		{
			label1.BackColor = Color.Gray;
		}
	}
}
