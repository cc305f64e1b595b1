/*
 * Shows a double value on an integer progress bar with a formatted caption. Setting Minimum,
 * Maximum or Resolution rescales the bar through UpdateScale. Every change to the value or the
 * format string ends in OnValueChanged, which clamps the bar position and rewrites the label.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ZenveNo.UI.CalibrationUi
{
	[ToolboxItem(false)]
	public sealed partial class MeterControl : UserControl
	{
		private double minimum;
		private double maximum = 100;
		private double resolution = 0.01;
		private double value = 50;
		private int offset;
		private string labelString = "Value = {0}";


		public MeterControl()
		{
			InitializeComponent();

			DoubleBuffered = true;
		}


		[DefaultValue("Value = {0}")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Category("Behavior")]
    [Bindable(true)]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override string Text
		{
			get
			{
				return labelString;
			}
			set
			{
				labelString = value;
				// Reapplies the current value so the label picks up the new format string at once.
				OnValueChanged(this.value);
			}
		}

		[Bindable(true)]
		[Category("Behavior")]
		public double Minimum
		{
			get { return minimum; }
			set
			{
				minimum = value;
				UpdateScale();
			}
		}

		[Bindable(true)]
		[Category("Behavior")]
		public double Maximum
		{
			get { return maximum; }
			set
			{
				maximum = value;
				UpdateScale();
			}
		}

		[Bindable(true)]
		[Category("Behavior")]
		public double Resolution
		{
			get { return resolution; }
			set
			{
				resolution = value;
				UpdateScale();
			}
		}

		[Bindable(true)]
		[Category("Behavior")]
		[Description("Gets or sets a numeric value that represents the current position of the scroll box on the scroll bar control.")]
		public double Value
		{
			get { return value; }
			set
			{
				// A set from another thread is queued to the UI thread and returns at once, so the
				// getter keeps returning the old value until the queued call runs.
				if (InvokeRequired)
				{
					// always execute this in the Main-Threal since there will be UI-Changes
					BeginInvoke(new Action(() => OnValueChanged(value)));
					return;
				}
				
				OnValueChanged(value);
			}
		}

		
		/// <summary>
		/// Converts the double range into bar steps of one resolution each. The offset shifts a
		/// negative minimum up to step zero: minimum -5, maximum 5 and resolution 0.1 give offset
		/// 50 and a bar range of 0 to 100.
		/// </summary>
		private void UpdateScale()
		{
			if(minimum < 0)
				offset = Convert.ToInt32(Math.Abs(minimum / resolution));
			else
				offset = 0;

			progressBar.Minimum = Convert.ToInt32(minimum / resolution) + offset;
			progressBar.Maximum = Convert.ToInt32(maximum / resolution) + offset;

			// update the value
			OnValueChanged(value);
		}

		/// <summary>
		/// Stores the raw value, converts it to steps and clamps it into the bar range. For
		/// example, with the gain meter's range of -5 to 5 at resolution 1E-06, the offset is
		/// 5000000 and the value 1 maps to 6000000. NaN becomes 0 and is then clamped to the bar
		/// minimum.
		/// </summary>
		private void OnValueChanged(double parValue)
		{
			value = parValue;

			// calculate new value
			var newVal = double.IsNaN(parValue) ? 0 : parValue / resolution + offset;

			// limit progresive meter values
			if (newVal > progressBar.Maximum)
				newVal = progressBar.Maximum;
			else if(newVal < progressBar.Minimum)
				newVal = progressBar.Minimum;

			progressBar.Value = Convert.ToInt32(newVal);

			// this has to be done everytime, because the label-Text might become invalid any time
			try
			{
				// A format string with a bad placeholder such as {1} throws here, so the raw
				// string is shown instead.
				label.Text = string.Format(labelString, parValue);
			}
			catch(FormatException)
			{
				// don't show any value when the Format failed
				label.Text = labelString;
			}
		}

		private void MeterControl_Load(object sender, EventArgs e)
		{
			BackColor = Color.Transparent;
			Invalidate();
		}
	}
}
