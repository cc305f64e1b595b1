using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPSettingsUI.Properties;

namespace ZALNERO.DPOAE.DPSettingsUI
{
	/// <summary>
	/// Defines a User Control for frequencies element
	/// </summary>
	public partial class FrequencyItem : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// User control initialization control
		/// </summary>
		private bool initializing;

		#region Public members

		/// <summary>
		/// Frequency value
		/// </summary>
		public Frequency Frequency { get; set; }

		/// <summary>
		/// Indicates if element is selected
		/// </summary>
		public bool Selected
		{
			get
			{
				return checkBoxSelected.Checked;
			}
			set
			{
				// This raises CheckStateChanged and notifies listeners when the value actually
				// changes.
				checkBoxSelected.Checked = value;
			}
		}

		/// <summary>
		/// Indicates if residual noise can be edited
		/// </summary>
		public bool ResidualNoiseEnabled
		{
			get
			{
				return numericUpDownResidualNoise.Enabled;
			}
			set
			{
				numericUpDownResidualNoise.Enabled = value;
			}
		}

		/// <summary>
		/// Indicates if element is mandatory
		/// </summary>
		public bool IsMandatory
		{
			get
			{
				return checkBoxMandatory.Checked;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Class constructor
		/// </summary>
		public FrequencyItem(Frequency frequency, TestType testType)
		{
			// Set element frequency
			Frequency = frequency;

			// Initialize control
			InitializeComponent();

			// Set UI
			BackColor = System.Drawing.Color.Transparent;

			// Add items to combobox
			comboBoxStability.Items.Add(Resources.Stability2dB);
			// The item order is the index mapping used by both stability switches: 0 = 2 dB, 1 = 4
			// dB, 2 = Off.
			comboBoxStability.Items.Add(Resources.Stability4dB);
			comboBoxStability.Items.Add(Resources.StabilityOff);

			// Initialize controls values
			SetValues(frequency);

			// If analysis mode is selected then mandatory is forbidden
			if (testType == TestType.DPIO)
			{
				// This only blocks editing. The checked state loaded from the frequency is still
				// kept and written back to Frequency.
				checkBoxMandatory.Enabled = false;
			}
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public FrequencyItem()
			: this(new Frequency(), TestType.DPGram)
		{
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Set controls with an specific values
		/// </summary>
		public void SetValues(Frequency frequency)
		{
			SetValues(frequency, false);
		}

		/// <summary>
		/// Set controls with an specific values
		/// </summary>
		public void SetValues(Frequency frequency, bool omitFrequency)
		{
			// Set user control as initializing
			initializing = true;

			// Suspend layout of controls
			this.SuspendLayout();

			// Assign values to numerics up down
			SetNumericValue(numericUpDownMinimumLevel, frequency.MinimumLevel);
			SetNumericValue(numericUpDownResidualNoise, frequency.ResidualNoise);
			SetNumericValue(numericUpDownSignalNoiseRatio, frequency.SignalNoiseRelation);

			// Assign value to stability combo box
			switch (frequency.Stability)
			{
				case DPStability.TwoDb:
					comboBoxStability.SelectedIndex = 0;
					break;
				case DPStability.FourDb:
					comboBoxStability.SelectedIndex = 1;
					break;
				case DPStability.Off:
				default:
					comboBoxStability.SelectedIndex = 2;
					break;
			}

			// Assign value to check box of mandatory
			checkBoxMandatory.Checked = frequency.Mandatory;

			// Assign text to frequency label
			if (omitFrequency == false)
			{
				// When the frequency is omitted, the label keeps its previous text.
				labelFrequency.Text = frequency.Value.ToString();
			}

			// backup values
			Frequency.MinimumLevel = (int)numericUpDownMinimumLevel.Value;
			Frequency.ResidualNoise = (int)numericUpDownResidualNoise.Value;
			Frequency.SignalNoiseRelation = (int)numericUpDownSignalNoiseRatio.Value;
			Frequency.Stability = frequency.Stability;
			Frequency.Mandatory = checkBoxMandatory.Checked;

			// Resume layout of controls
			this.ResumeLayout(false);
			this.PerformLayout();

			// Set user control as not initializing
			initializing = false;
		}

		#endregion

		#region Controls events methods

		/// <summary>
		/// Event for when the settings values change
		/// </summary>
		private void numericUpDown_ValueChanged(object sender, EventArgs e)
		{
			OnPropertyChanged(new PropertyChangedEventArgs("Frequency"));
		}

		/// <summary>
		/// Event for when the check box selection changes
		/// </summary>
		private void checkBoxMandatory_CheckedChanged(object sender, EventArgs e)
		{
			OnPropertyChanged(new PropertyChangedEventArgs("Frequency"));
		}

		/// <summary>
		/// Event for when the check box selection changes
		/// </summary>
		private void checkBoxSelected_CheckStateChanged(object sender, EventArgs e)
		{
			// Selected is not stored in Frequency, but this still rewrites Frequency from the
			// controls before notifying.
			OnPropertyChanged(new PropertyChangedEventArgs("Selected"));
		}

		/// <summary>
		/// Event for when the user changes stability
		/// </summary>
		private void comboBoxStability_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnPropertyChanged(new PropertyChangedEventArgs("Frequency"));
		}

		#endregion

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Event for when a property change its value
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// If initializing then not update values
			if (initializing == true)
			{
				// Setting controls in SetValues raises their change events. Without this guard,
				// each one would copy half-set control values into Frequency and notify listeners.
				return;
			}

			// Update frequency levels values
			Frequency.MinimumLevel = (int)numericUpDownMinimumLevel.Value;
			Frequency.ResidualNoise = (int)numericUpDownResidualNoise.Value;
			Frequency.SignalNoiseRelation = (int)numericUpDownSignalNoiseRatio.Value;

			// Update frequency stability
			switch (comboBoxStability.SelectedIndex)
			{
				// There is no default, so with no selection (index -1) Stability keeps its
				// previous value.
				case 0: Frequency.Stability = DPStability.TwoDb;
					break;
				case 1: Frequency.Stability = DPStability.FourDb;
					break;
				case 2: Frequency.Stability = DPStability.Off;
					break;
			}

			// Update frequency mandatory
			Frequency.Mandatory = checkBoxMandatory.Checked;

			// Call to on property change event
			if (eCambioPropiedad != null)
			{
				eCambioPropiedad(this, e);
			}
		}

		/// <summary>
		/// Event for when a property change its value
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged { add { eCambioPropiedad += value; } remove { eCambioPropiedad -= value; } }
		private PropertyChangedEventHandler eCambioPropiedad;
		#endregion

		#region Methods

		/// <summary>
		/// This method checks the user's input of DB nominal level against the min/max values
		/// </summary>
		/// <param name="control">the control which needs to be checked </param>
		/// <param name="value">the value which will be formerly assigned to the control </param>
		private static void SetNumericValue(NumericUpDown control, int value)
		{
			try
			{
				// NumericUpDown throws ArgumentOutOfRangeException for a value outside
				// Minimum..Maximum, and the catch clamps it instead. For example, a residual noise
				// of -40 becomes -30, the control's minimum.
				control.Value = value;
			}
			catch (System.ArgumentOutOfRangeException)
			{
				if (value < control.Minimum)
				{
					control.Value = control.Minimum;
				}
				if (value > control.Maximum)
				{
					control.Value = control.Maximum;
				}
			}
		}

		#endregion
	}
}
