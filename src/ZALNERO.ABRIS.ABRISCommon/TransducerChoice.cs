/*
 * A fixed-size dialog that lists transducer choices as stacked buttons and reports the one that is
 * clicked. The caller sets Parent first and then ChoiceList, which builds the buttons and sizes
 * and places the form. A click stores the button's index, raises onTransducerClick with the
 * matching TransducerChoiceEnum and closes the form. The closing flag lets FormClosing pass only
 * on those paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;

namespace ZALNERO.ABRIS.ABRISCommon
{
	public class TransducerChoice : GradientForm
	{
		public event OnTransducerClick onTransducerClick;
		
		/// <summary>
		/// Stays -1 until a button is clicked, and is reset to -1 whenever a new list is assigned.
		/// </summary>
		private int selectedIndex = -1;
		private List<TransducerChoiceEnum> chList = null;
		private Form parent = null;
		private bool closing = false;
		private IContainer components = null;
		private global::ZenveNo.UI.Label label1;
		
		
		
		public TransducerChoice()
		{
			InitializeComponent();
		}

		
		
		public Form Parent
		{
			set
			{
				parent = value;
			}
		}
		
		public List<TransducerChoiceEnum> ChoiceList
		{
			get
			{
				return chList;
			}

			// Requires at least two entries, otherwise it throws. It clears every control, the
			// designer label included, then stacks buttons 31 pixels apart from y = 20: three
			// choices land at 20, 51 and 82.
			set
			{
				selectedIndex = -1;
				chList = value;
				
				if( chList.Count < 2 )
				{
					throw new Exception( "Invalid parameter" );
				}

				int yVal = 20;
				Controls.Clear();
				
				for( int i=0; i < chList.Count; i++ )
				{
					Add( GetString( chList[i] ), i, yVal );
					yVal += 31;
				}
				
				Resize();
			}
		}


		
		private string GetString( TransducerChoiceEnum tr )
		{
			switch( tr )
			{
				case TransducerChoiceEnum.EARTONE3A:
					return ABRISConstants.GetTransducerTypeStr( TransducerType.EARABR, true );
				
				case TransducerChoiceEnum.IOW:
					return ABRISConstants.GetTransducerTypeStr( TransducerType.IOW, true );
				
				case TransducerChoiceEnum.TDH39:
					return ABRISConstants.GetTransducerTypeStr( TransducerType.TDH39, true );
					
				case TransducerChoiceEnum.EARMUFFIN:
					return ABRISConstants.GetTransducerTypeStr( TransducerType.EarMuffin, true );
					
				default:
					return "?";
				
			}
		}
		
		// Public access to method Close
		public void Close()
		{
			// This hides Form.Close rather than overriding it, so only calls made through a
			// TransducerChoice reference set the flag that FormClosing checks.
			closing = true;
			base.Close();
		}

		private void Add( string txt, int index, int yVal )
		{
			closing = false;
			TransducerChoiceButton tcb = new TransducerChoiceButton( txt, index );
			tcb.Click += new EventHandler( this.b_Click );
			this.Controls.Add( tcb );
			tcb.Location = new Point(8, yVal);
		}
		


		void b_Click( object sender, EventArgs e )
		{
			TransducerChoiceButton b = (TransducerChoiceButton)sender;
			
			selectedIndex = b.Index;

			if( onTransducerClick != null )
			{
				onTransducerClick( chList[selectedIndex] );
			}
			
			closing = true;
			
			Close();
		}

		public int SelectedChoice
		{
			get{ return selectedIndex; }
		}

		
		private void Resize()
		{
			// Height is 31 per button plus 60, so three choices give 153. Equal minimum and
			// maximum sizes lock it.
			Height = ( chList.Count * 31 ) + 60;
			MaximumSize = new Size( Width, Height );
			MinimumSize = MaximumSize;
			
			ReLocate();
		}


		
		private void ReLocate()
		{
			if( parent != null )
			{
				int parentCentreX, parentCentreY;
				parentCentreX = parent.Location.X + (parent.Width / 2);
				parentCentreY = parent.Location.Y + (parent.Height / 2);
		
				// Puts the form's top-left corner at the parent's centre: a parent at (100, 100)
				// sized 400 by 300 gives (300, 250).
				Location = new Point( parentCentreX, parentCentreY );
			}
		}
		
		
		
		void TransducerChoice_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Prevents close by  ALT c / "X"
			if( !closing )
			{
				e.Cancel = true;
			}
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
			this.label1.Location = new System.Drawing.Point(33, 18);
			this.label1.Name = "label1";
			this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label1.Size = new System.Drawing.Size(157, 27);
			this.label1.TabIndex = 2;
			this.label1.Text = "Select wich transducer to use.";
			// 
			// TransducerChoice
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.ClientSize = new System.Drawing.Size(214, 279);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "TransducerChoice";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Transducer";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TransducerChoice_FormClosing);
			this.ResumeLayout(false);
		}
		
		public delegate void OnTransducerClick( TransducerChoiceEnum item );
	}
}
