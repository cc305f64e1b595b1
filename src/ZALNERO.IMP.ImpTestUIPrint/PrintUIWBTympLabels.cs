using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace ZALNERO.IMP.ImpTestUIPrint
{
	/// <summary>
	/// Displays values: volume, pressure, compliance and tympanogram gradient
	/// </summary>
	public partial class PrintUIWBTympLabels : UserControl
	{
		/// <summary>
		/// Volume value
		/// </summary>
		private string volumeValue;
		/// <summary>
		/// Volume unit
		/// </summary>
		private string volumeUnit;

		/// <summary>
		/// Pressure value
		/// </summary>
		private string pressureValue;
		/// <summary>
		/// Pressure unit
		/// </summary>
		private string pressureUnit;

		/// <summary>
		/// Compliance value
		/// </summary>
		private string complianceValue;
		/// <summary>
		/// Compliance unit
		/// </summary>
		private string complianceUnit;

		/// <summary>
		/// Gradient value
		/// </summary>
		private string gradientValue;
		/// <summary>
		/// Gradient unit
		/// </summary>
		private string gradientUnit;

		/// <summary>
		/// If Gradient and Compliance are hidden
		/// </summary>
		private bool hiddenControls;

		/// <summary>
		/// Initializes a new instance of the <see cref="PrintUIWBTympLabels"/> class.
		/// </summary>
		public PrintUIWBTympLabels()
		{
			InitializeComponent();
			// Fixed height fits the two rows placed at Y 3 and Y 30.
			this.Height = 60;
			// Lays out once before the first Resize event.
			resizeFields(null, null);
			this.Resize += new EventHandler(resizeFields);
		}

		/// <summary>
		/// Draws the labels.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="bounds">The bounds.</param>
		public void DrawLabels(Graphics content, Rectangle bounds)
		{
			// Recomputes captions and positions for the current width so the printed page matches
			// the on-screen layout.
			resizeFields(null, null);
			Point p;
			
			// Every child control must be a ZenveNo.UI.Label, or this cast throws.
			foreach (ZenveNo.UI.Label c in Controls)
			{
				// Compliance and gradient are left off the page while hidden.
				if(c.Visible)
				{
					p = c.Location;
					// Moves from control-local to page coordinates. Example: label at (10,3),
					// control at (0,200) and bounds at (50,50) give (60,253).
					p.Offset(this.Location);
					p.Offset(bounds.Location);
					ZenveNo.UI.Shapes.DrawText(content, new Rectangle(p, c.Size), c.Text, c.Font, c.TextAlign, c.ForeColor, HotkeyPrefix.Show, true);
				}
			}
		}

		/// <summary>
		/// Resizes the fields.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void resizeFields(object sender, EventArgs e)
		{
			// Null values or units concatenate as empty, so unset fields still show the caption
			// and colon.
			volumeLabel.Text = Properties.Resources.VolumeText + ": " + VolumeValue + " " + VolumeUnit;
			pressureLabel.Text = Properties.Resources.PressureText + ": " + PressureValue + " " + PressureUnit;
			complianceLable.Text = Properties.Resources.ComplianceText + ": " + ComplianceValue + " " + ComplianceUnit;
			gradientLabel.Text = Properties.Resources.GradientText + ": " + GradientValue + " " + GradientUnit;

			// Two columns: volume above compliance on the left, pressure above gradient on the
			// right, overlapped by 2 px. Example: widths 90 and 110 give a left column of 108;
			// with pressure 100 and gradient 80 the total is 208.
			int leftColWidth = Math.Max(volumeLabel.Width, complianceLable.Width) - 2;
			int totalWidth = leftColWidth + Math.Max(pressureLabel.Width, gradientLabel.Width);

			// Short captions are tried only once; if they still overflow, the layout keeps them
			// without further shrinking.
			if (totalWidth > this.Width)
			{
				volumeLabel.Text = Properties.Resources.VolumeTextShort + ": " + VolumeValue + " " + VolumeUnit;
				pressureLabel.Text = Properties.Resources.PressureTextShort + ": " + PressureValue + " " + PressureUnit;
				complianceLable.Text = Properties.Resources.ComplianceTextShort + ": " + ComplianceValue + " " + ComplianceUnit;
				gradientLabel.Text = Properties.Resources.GradientTextShort + ": " + GradientValue + " " + GradientUnit;

				leftColWidth = Math.Max(volumeLabel.Width, complianceLable.Width) - 2;
				totalWidth = leftColWidth + Math.Max(pressureLabel.Width, gradientLabel.Width);
			}

			// Centers the block. Example: width 300 and total 208 give leftOffset 46 and
			// rightOffset 154; an oversized total makes the offset negative.
			int leftOffset = (this.Width - totalWidth) / 2;
			int rightOffset = leftOffset + leftColWidth;
			Point tmpPoint;
			
			tmpPoint = volumeLabel.Location;
			tmpPoint.X = leftOffset;
			tmpPoint.Y = 3;
			volumeLabel.Location = tmpPoint;

			tmpPoint = complianceLable.Location;
			tmpPoint.X = leftOffset;
			tmpPoint.Y = 30;
			complianceLable.Location = tmpPoint;

			tmpPoint = pressureLabel.Location;
			tmpPoint.X = rightOffset;
			tmpPoint.Y = 3;
			pressureLabel.Location = tmpPoint;

			tmpPoint = gradientLabel.Location;
			tmpPoint.X = rightOffset;
			tmpPoint.Y = 30;
			gradientLabel.Location = tmpPoint;
		}

		/// <summary>
		/// Gets or sets the volume value.
		/// </summary>
		/// <value>The volume value.</value>
		public string VolumeValue
		{
			get
			{
				return volumeValue;
			}
			set
			{
				volumeValue = value;
				// The setters choose captions by a fixed 200 px width, while resizeFields compares
				// measured widths, so the next resize or DrawLabels may switch the caption.
				if (this.Width < 200)
				{
					volumeLabel.Text = Properties.Resources.VolumeTextShort + ": " + VolumeValue + " " + VolumeUnit;
				}
				else
				{
					volumeLabel.Text = Properties.Resources.VolumeText + ": " + VolumeValue + " " + VolumeUnit;
				}
			}
		}

		/// <summary>
		/// Gets or sets the volume unit.
		/// </summary>
		/// <value>The volume unit.</value>
		public string VolumeUnit
		{
			get
			{
				return volumeUnit;
			}
			set
			{
				volumeUnit = value;
				if (this.Width < 200)
				{
					volumeLabel.Text = Properties.Resources.VolumeTextShort + ": " + VolumeValue + " " + VolumeUnit;
				}
				else
				{
					volumeLabel.Text = Properties.Resources.VolumeText + ": " + VolumeValue + " " + VolumeUnit;
				}
			}
		}

		/// <summary>
		/// Gets or sets the pressure value.
		/// </summary>
		/// <value>The pressure value.</value>
		public string PressureValue
		{
			get
			{
				return pressureValue;
			}
			set
			{
				pressureValue = value;
				if (this.Width < 200)
				{
					pressureLabel.Text = Properties.Resources.PressureTextShort + ": " + PressureValue + " " + PressureUnit;
				}
				else
				{
					pressureLabel.Text = Properties.Resources.PressureText + ": " + PressureValue + " " + PressureUnit;
				}
			}
		}

		/// <summary>
		/// Gets or sets the pressure unit.
		/// </summary>
		/// <value>The pressure unit.</value>
		public string PressureUnit
		{
			get
			{
				return pressureUnit;
			}
			set
			{
				pressureUnit = value;
				if (this.Width < 200)
				{
					pressureLabel.Text = Properties.Resources.PressureTextShort + ": " + PressureValue + " " + PressureUnit;
				}
				else
				{
					pressureLabel.Text = Properties.Resources.PressureText + ": " + PressureValue + " " + PressureUnit;
				}
			}
		}

		/// <summary>
		/// Gets or sets the compliance value.
		/// </summary>
		/// <value>The compliance value.</value>
		public string ComplianceValue
		{
			get
			{
				return complianceValue;
			}
			set
			{
				complianceValue = value;
				if (this.Width < 200)
				{
					complianceLable.Text = Properties.Resources.ComplianceTextShort + ": " + ComplianceValue + " " + ComplianceUnit;
				}
				else
				{
					complianceLable.Text = Properties.Resources.ComplianceText + ": " + ComplianceValue + " " + ComplianceUnit;
				}
			}
		}

		/// <summary>
		/// Gets or sets the compliance unit.
		/// </summary>
		/// <value>The compliance unit.</value>
		public string ComplianceUnit
		{
			get
			{
				return complianceUnit;
			}
			set
			{
				complianceUnit = value;
				if (this.Width < 200)
				{
					complianceLable.Text = Properties.Resources.ComplianceTextShort + ": " + ComplianceValue + " " + ComplianceUnit;
				}
				else
				{
					complianceLable.Text = Properties.Resources.ComplianceText + ": " + ComplianceValue + " " + ComplianceUnit;
				}
			}
		}

		/// <summary>
		/// Gets or sets the gradient value.
		/// </summary>
		/// <value>The gradient value.</value>
		public string GradientValue
		{
			get
			{
				return gradientValue;
			}
			set
			{
				gradientValue = value;
				if (this.Width < 200)
				{
					gradientLabel.Text = Properties.Resources.GradientTextShort + ": " + GradientValue + " " + GradientUnit;
				}
				else
				{
					gradientLabel.Text = Properties.Resources.GradientText + ": " + GradientValue + " " + GradientUnit;
				}
			}
		}

		/// <summary>
		/// Gets or sets the gradient unit.
		/// </summary>
		/// <value>The gradient unit.</value>
		public string GradientUnit
		{
			get
			{
				return gradientUnit;
			}
			set
			{
				gradientUnit = value;
				if (this.Width < 200)
				{
					gradientLabel.Text = Properties.Resources.GradientTextShort + ": " + GradientValue + " " + GradientUnit;
				}
				else
				{
					gradientLabel.Text = Properties.Resources.GradientText + ": " + GradientValue + " " + GradientUnit;
				}
			}
		}

		/// <summary>
		/// Hides the compliance and gradient.
		/// </summary>
		public void HideComplianceAndGradient()
		{
			// The flag lets ShowComplianceAndGradient act only after a hide.
			gradientLabel.Hide();
			complianceLable.Hide();
			hiddenControls = true;
		}
		/// <summary>
		/// Shows the compliance and gradient.
		/// </summary>
		public void ShowComplianceAndGradient()
		{
			if (hiddenControls)
			{
				hiddenControls = false;
				gradientLabel.Show();
				complianceLable.Show();
			}
		}
	}
}
