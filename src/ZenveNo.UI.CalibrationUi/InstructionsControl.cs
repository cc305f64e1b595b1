/*
 * Shows instruction text in a group box. Text reads and writes the inner label rather than the
 * control's own text, and the designer's teal background turns transparent once the control loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace ZenveNo.UI.CalibrationUi
{
	[ToolboxItem(false)]
	public partial class InstructionsControl : UserControl
	{
		public InstructionsControl()
		{
			InitializeComponent();

			DoubleBuffered = true;
		}

		[Bindable(true)]
		[Browsable(true)]
		[Category("Behavior")]
		[DefaultValue("Instructions")]
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override string Text
		{
			get
			{
				return labelInstructions.Text;
			}
			set
			{
				labelInstructions.Text = value;
			}
		}

		private void InstructionsControl_Load(object sender, EventArgs e)
		{
			// Switching to transparent at load and then invalidating lets the parent show through
			// behind the text.
			BackColor = Color.Transparent;
			Invalidate();
		}
	}
}
