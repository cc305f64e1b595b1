using System;
using System.Linq;
using System.Windows.Forms;

namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
	/// <summary>
	/// Dialog for selecting how to fit graf on screen
	/// </summary>
	public partial class ZoomSelector : ZenveNo.UI.GradientForm
	{
		/// <summary>
		/// current ZoomFactor
		/// </summary>
		private ZoomFactor zoomFactor;

		/// <summary>
		/// Initializes a new instance of the <see cref="ZoomSelector"/> class.
		/// </summary>
		public ZoomSelector()
		{
			// The designer checks radioButtonNone, so the field starts as None to match.
			InitializeComponent();
			zoomFactor = ZoomFactor.None;

			// Item order must match the index mapping in GetZoomFactorFromCombobox and in the
			// ZoomFactor setter: 0 is Fixed0_5, 1 is Fixed2, 2 is Fixed4.
			comboBoxZoomFactor.Items.Add(Properties.Resources.ZoomFactor_Fixed0_5);
			comboBoxZoomFactor.Items.Add(Properties.Resources.ZoomFactor_Fixed2);
			comboBoxZoomFactor.Items.Add(Properties.Resources.ZoomFactor_Fixed4);
			// This raises SelectedIndexChanged, which writes zoomFactor only while Fixed is checked.
			comboBoxZoomFactor.SelectedIndex = 0;
		}

		#region Event handlers
		/// <summary>
		/// Handles the CheckedChanged event of the radioButtonNone by deselecting other
		/// and setting the zoomFactor to None
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void radioButtonNone_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged also fires when a button is unchecked, including by the lines below,
			// so only the button that became checked may set the zoom factor.
			if (radioButtonNone.Checked)
			{
				radioButtonAuto.Checked = false;
				radioButtonScreen.Checked = false;
				radioButtonFixed.Checked = false;
				// The multiplier list is enabled only while Fixed is chosen.
				comboBoxZoomFactor.Enabled = false;
				zoomFactor = ZoomFactor.None;
			}
		}

		/// <summary>
		/// Handles the CheckedChanged event of the radioButtonAuto by deselecting other
		/// and setting the zoomFactor to Auto
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void radioButtonAuto_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonAuto.Checked)
			{
				radioButtonNone.Checked = false;
				radioButtonScreen.Checked = false;
				radioButtonFixed.Checked = false;
				comboBoxZoomFactor.Enabled = false;
				zoomFactor = ZoomFactor.Auto;
			}
		}

		/// <summary>
		/// Handles the CheckedChanged event of the radioButtonScreen by deselecting other
		/// and setting the zoomFactor to Screen
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void radioButtonScreen_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonScreen.Checked)
			{
				radioButtonNone.Checked = false;
				radioButtonAuto.Checked = false;
				radioButtonFixed.Checked = false;
				comboBoxZoomFactor.Enabled = false;
				zoomFactor = ZoomFactor.Screen;
			}
		}

		/// <summary>
		/// Handles the CheckedChanged event of the radioButtonFixed by deselecting other
		/// and setting the zoomFactor by selected value in ComboBox
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void radioButtonFixed_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonFixed.Checked)
			{
				radioButtonNone.Checked = false;
				radioButtonAuto.Checked = false;
				radioButtonScreen.Checked = false;
				comboBoxZoomFactor.Enabled = true;
				// Fixed takes the multiplier currently shown in the combo box.
				zoomFactor = GetZoomFactorFromCombobox();
			}
		}
		#endregion

		/// <summary>
		/// Gets the zoom factor from combobox.
		/// </summary>
		/// <returns>Value of selected Zoom factor in ComboBox</returns>
		private ZoomFactor GetZoomFactorFromCombobox()
		{
			switch (comboBoxZoomFactor.SelectedIndex)
			{
				case 0:
					return ZoomFactor.Fixed0_5;
				case 1:
					return ZoomFactor.Fixed2;
				case 2:
					return ZoomFactor.Fixed4;
				default:
					// SelectedIndex is -1 when nothing is selected.
					return ZoomFactor.Undefined;
			}
		}

		/// <summary>
		/// Handles the SelectedIndexChanged event of the comboBoxZoomFactor.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void comboBoxZoomFactor_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (radioButtonFixed.Checked)
			{
				zoomFactor = GetZoomFactorFromCombobox();
			}
		}

		/// <summary>
		/// Gets or sets the selected zoom factor.
		/// </summary>
		/// <value>The zoom factor.</value>
		public ZoomFactor ZoomFactor
		{
			get
			{
				return zoomFactor;
			}
			set
			{
				// The setter only checks controls; zoomFactor is written by their CheckedChanged
				// and SelectedIndexChanged handlers, so the getter reflects the result only when
				// an event fires.
				switch (value)
				{
					// Undefined is shown as None.
					case ZoomFactor.Undefined:
					case ZoomFactor.None:
						radioButtonNone.Checked = true;
						break;
					case ZoomFactor.Auto:
						radioButtonAuto.Checked = true;
						break;
					case ZoomFactor.Screen:
						radioButtonScreen.Checked = true;
						break;
					case ZoomFactor.Fixed0_5:
						// The radio is checked before the index is set, so the index change has
						// the last word on the multiplier.
						radioButtonFixed.Checked = true;
						comboBoxZoomFactor.SelectedIndex = 0;
						break;
					case ZoomFactor.Fixed2:
						radioButtonFixed.Checked = true;
						comboBoxZoomFactor.SelectedIndex = 1;
						break;
					case ZoomFactor.Fixed4:
						radioButtonFixed.Checked = true;
						comboBoxZoomFactor.SelectedIndex = 2;
						break;
					default:
						break;
				}
			}
		}
	}
}
