/*
 * Calibrates one input channel at a time. Activate subscribes to the measurement's VU and
 * distortion events, fills the channel list and selects channel 1; changing the channel restarts
 * the measurement and reloads the steppers. Offset, THD and gain edits are written back and
 * announced through ValuesChanged, while level edits are written silently. An FFT window, created
 * once and reused, follows the checkbox, and Deactivate undoes the subscriptions and hides it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Audiometer;
using ZenveNo.GeneralHardware.HitRem;
using ZenveNo.GeneralHardware.HitRem.Calibration;

namespace ZenveNo.UI.CalibrationUi.Hardware
{
	/// <summary>
	/// Сalibration form
	/// </summary>
	public partial class InputCalibration : CalibrationControl, ICalibrationControl
	{
		string instructionText;
		FftForm fftForm;
		IInputCalibration measurement;
		public event ValuesChangedDelegate ValuesChanged;

		/// <summary>
		/// Constructor
		/// </summary>
		public InputCalibration()
		{
			InitializeComponent();

			// Kept as the unformatted template, so each Activate fills in the original text rather
			// than text that was already formatted.
			instructionText = instructionsControl.Text;
			fftForm = new FftForm();
			// Closing the FFT window by hand unchecks the box, which keeps the two in step.
			fftForm.FormClosing += new FormClosingEventHandler(fftForm_FormClosing);
		}

		/// <summary>
		/// Activate calibration
		/// </summary>
		/// <param name="hardware"></param>
		public void Activate(IGeneralHardware hardware)
		{
			//get measurement
			measurement = Activate<IInputCalibration>(hardware);

			// Deactivate removes these handlers, so Activate and Deactivate must alternate or the
			// handlers stack up.
			measurement.NewMeasurement += new NewDistorsionMeasurementDelegate(measurement_NewMeasurement);
			measurement.VuMeterData += new VuMeterDelegate(measurement_VuMeterData);
			instructionsControl.Text = string.Format(instructionText, measurement.InputVoltage);

			comboBoxInput.Items.Clear();
			for (int i = 0; i < measurement.InputCount; i++)
			{
				comboBoxInput.Items.Add(string.Format("Channel {0}", i + 1));
			}
			// After Clear the index is -1, so this raises SelectedIndexChanged. With InputCount 0
			// the list is empty and this throws ArgumentOutOfRangeException.
			comboBoxInput.SelectedIndex = 0;

			// Called directly to bring the FFT window in line with the checkbox now that
			// measurement is set.
			checkBoxShowFft_CheckedChanged(null, null);
			adjustControlOffset.Select();
		}

		/// <summary>
		/// Деактивация измерения
		/// </summary>
		public override void Deactivate()
		{
			measurement.NewMeasurement -= measurement_NewMeasurement;
			measurement.VuMeterData -= measurement_VuMeterData;
			base.Deactivate();

			if (fftForm != null)
			{
				// Hidden rather than closed, so the same window serves the next Activate.
				fftForm.Measurement = null;
				fftForm.Hide();
			}
		}
		
		void measurement_VuMeterData(double level)
		{
			meterControlVu.Value = level;
		}

		void measurement_NewMeasurement(double distortionTotal, double distortion2ndOrder, double distortion3rdOrder)
		{
			meterControlThd.Value = distortionTotal;
		}

		#region Level
		private void adjustControlLevel_ValueChanged(object sender, EventArgs e)
		{
			int value = Convert.ToInt32(adjustControlLevel.Value);

			if (value != measurement.Level)
			{
				measurement.Level = value;
			}
		}
		#endregion

		#region Offset
		private void adjustControlOffset_ValueChanged(object sender, EventArgs e)
		{
			short value = (short)adjustControlOffset.Value;

			if (value != measurement.Offset)
			{
				measurement.Offset = value;

				if (ValuesChanged != null)
				{
					ValuesChanged();
				}
			}
		}
		#endregion

		#region THD
		private void adjustControlThd_ValueChanged(object sender, EventArgs e)
		{
			short value = (short)adjustControlThd.Value;

			if (value != measurement.Thd)
			{
				measurement.Thd = value;

				if (ValuesChanged != null)
				{
					ValuesChanged();
				}
			}
		}
		#endregion

		#region Gain
		private void adjustControlGain_ValueChanged(object sender, EventArgs e)
		{
			float value = (float)adjustControlGain.Value;

			if (value != measurement.Gain)
			{
				measurement.Gain = value;

				if (ValuesChanged != null)
				{
					ValuesChanged();
				}
			}
		}

		private void comboBoxInput_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The channel is changed only while the measurement is stopped. Level is then forced
			// to 30, the top of its -60..30 range, and the other steppers reload the new channel's
			// stored values.
			measurement.Stop();
			measurement.Input = comboBoxInput.SelectedIndex;
			measurement.Start();
			adjustControlLevel.Value = 30;
			adjustControlOffset.Value = measurement.Offset;
			adjustControlThd.Value = measurement.Thd;
			adjustControlGain.Value = measurement.Gain;
		}
		#endregion

		#region ICalibrationControl Members

		/// <summary>
		/// Description
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "Input";
		}

		#endregion

		private void checkBoxShowFft_CheckedChanged(object sender, EventArgs e)
		{
			// Assigned before the null check, so the window is detached while there is no
			// measurement.
			fftForm.Measurement = measurement;

			if (measurement == null) return;

			fftForm.Visible = checkBoxShowFft.Checked;
			ParentForm.Activate();
		}

		void fftForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			checkBoxShowFft.Checked = false;
		}

		private void adjustControlGain_KeyDown(object sender, KeyEventArgs e)
		{
			// Plain Enter on gain moves to the next channel and refocuses offset, and Shift+Enter
			// on offset does the reverse. Other keys and modifier combinations are ignored.
			if (e.KeyCode != Keys.Return) return;

			switch (e.Modifiers)
			{
				case Keys.None:
					SelectNextComboItem(comboBoxInput);
					adjustControlOffset.Select();
					break;
				case Keys.Shift:
					OnEventKeyDown(sender, e);
					break;
			}
		}

		private void adjustControlOffset_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return) return;

			switch (e.Modifiers)
			{
				case Keys.None:
					OnEventKeyDown(sender, e);
					break;
				case Keys.Shift:
					SelectPrevComboItem(comboBoxInput);
					adjustControlGain.Select();
					break;
			}
		}

		private void InputCalibration_Load(object sender, EventArgs e)
		{
			this.fftForm.Show();

			// Places the window against the parent form's right edge at the same top; a parent at
			// X=100 with width 800 puts it at X=900.
			this.fftForm.Location = new Point(this.ParentForm.Location.X + this.ParentForm.Size.Width, this.ParentForm.Location.Y);
		}

		protected override void OnEventKeyDown(object sender, KeyEventArgs e)
		{
			base.OnEventKeyDown(sender, e);
		}
	}
}
