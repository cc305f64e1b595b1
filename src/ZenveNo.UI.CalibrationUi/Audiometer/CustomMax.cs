/*
 * Provides an audiometer calibration page where a user sets a custom maximum output level for each
 * signal and frequency of the chosen output transducer. Activate gets the ICustomMaximum
 * measurement and the setup from the hardware, works out the transducer type, and fills the output
 * list. It then syncs the checkbox, which starts or stops the measurement. Choosing an output
 * rebuilds the signal list from the standard's calibration info, and choosing a signal pushes
 * signal, frequency and level into the measurement and shows its maximum. PreserveState saves the
 * two list positions, which the next activation restores.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Audiometer;
using ZenveNo.GeneralHardware.Audiometer.Calibration;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Audiometer
{
	public class CustomMax : CalibrationControl, ICalibrationControl, ICanPreserveState
	{
		private ICustomMaximum measurement;
		private ICalibrationSetup setup;
		private OutputTransducer currentOutput;
		private IAudiometerStandard standard;
		/// <summary>
		/// After Activate this holds the main loudspeaker's type or, failing that, the local
		/// loudspeaker's; Undefined disables the whole control.
		/// </summary>
		private TransducerType transducerType;

		/// <summary>
		/// List positions saved by PreserveState and reselected when the limiter is switched on;
		/// Deactivate resets both to 0.
		/// </summary>
		private int signalIndex;
		private int outputIndex;

		/// <summary>
		/// Order matters: Activate takes only the first N entries, where N comes from the
		/// free-field configuration.
		/// </summary>
		private static readonly object[] FreeFieldOutputs;

		private System.ComponentModel.IContainer components;
		private InstructionsControl instructionsControl1;
		private AdjustControl adjustControlDamping;
		private Label labelOutput;
		private ComboBox comboBoxOutput;
		private ComboBox comboBoxSignal;
		private CheckBox checkBoxStandardFrequencies;
		private MaskedTextBox maskedTextBoxMaximum;
		private CheckBox checkBoxCustomMax;
		private Panel panelAdjust;

		/// <summary>
		/// The resource manager is set before any wrapper is built, so the output names shown in
		/// the list come from this assembly's resources.
		/// </summary>
		static CustomMax()
		{
			EnumWrapper<OutputTransducer>.SetResourceManager(Properties.Resources.ResourceManager);
			FreeFieldOutputs = new[]
			                   {
			                       OutputTransducer.Main_Loudspeaker_HighFrequencies,
			                       OutputTransducer.Main_Loudspeaker,
			                       OutputTransducer.Table_Speaker_Direct,
			                       OutputTransducer.Table_Speaker_Diffuse
			                   }.Select(transducer => new EnumWrapper<OutputTransducer>(transducer)).ToArray();
		}

		public CustomMax(bool alwaysStandardFrequencies)
		{
			InitializeComponent();
			// With an int validating type, TypeValidationCompleted hands the parsed number back in
			// ReturnValue.
			maskedTextBoxMaximum.ValidatingType = typeof(int);

			// When standard frequencies are forced, the filter is fixed on and the checkbox is
			// hidden so it cannot be turned off.
			if (alwaysStandardFrequencies)
			{
				checkBoxStandardFrequencies.Checked = true;
				checkBoxStandardFrequencies.Visible = false;
			}
		}



		#region ICalibrationControl Members

		public void Activate(IGeneralHardware hardware)
		{
			measurement = Activate<ICustomMaximum>(hardware);
			setup = hardware.GetInterface<ICalibrationSetup>();
			standard = measurement.Standard;
			// Main_Loudspeaker decides the mode; without it the type stays Undefined until the
			// local loudspeaker fallback below.
			transducerType = setup.SupportedOutputs.Contains(OutputTransducer.Main_Loudspeaker)
				                 ? setup.GetTransducerSetup(OutputTransducer.Main_Loudspeaker).TransducerType
				                 : TransducerType.Undefined;

			TransducerCalibration.SetFreeFieldSwitch(hardware, transducerType);

			comboBoxOutput.Items.Clear();
			var localLoudspeakerType = TransducerType.Undefined;
			if (setup.GetSupportedTransducerTypes(OutputTransducer.Local_Loudspeaker).Any())
				localLoudspeakerType = setup.GetTransducerSetup(OutputTransducer.Local_Loudspeaker).TransducerType;

			// Undefined falls back to the local loudspeaker type, which may itself be Undefined.
			// Any other unlisted main loudspeaker type throws.
			switch (transducerType)
			{
				case TransducerType.Undefined:
					transducerType = localLoudspeakerType;
					break;

				case TransducerType.HDA200IEC711Coupler:
					comboBoxOutput.Items.Add(new EnumWrapper<OutputTransducer>(OutputTransducer.Main_Loudspeaker));
					comboBoxOutput.Visible = false;
					labelOutput.Visible = false;
					break;

				case TransducerType.FreeField45275:
				case TransducerType.FreeField45275LF:
					// Only the low 16 bits give the output count; e.g. a configuration of
					// 0x00020003 yields 3, listing the first three free-field outputs. A missing
					// free-field setup lists none.
					var maxOutputs = setup.FreeFieldSetup == null ? 0 : (int) setup.FreeFieldSetup.FreeFieldConfiguration & 0xffff;
					comboBoxOutput.Items.AddRange(FreeFieldOutputs.Take(maxOutputs).ToArray());
					comboBoxOutput.Visible = true;
					labelOutput.Visible = true;
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}

			// Local outputs are added when the type came from the local loudspeaker fallback, or
			// when main and local loudspeakers share a type.
			if(transducerType == localLoudspeakerType && localLoudspeakerType != TransducerType.Undefined)
			{
				comboBoxOutput.Items.Add(new EnumWrapper<OutputTransducer>(OutputTransducer.Local_Loudspeaker));
				comboBoxOutput.Items.Add(new EnumWrapper<OutputTransducer>(OutputTransducer.Local_Loudspeaker_HighFrequencies));
				comboBoxOutput.Items.Add(new EnumWrapper<OutputTransducer>(OutputTransducer.InSituLoudspeaker));
				comboBoxOutput.Items.Add(new EnumWrapper<OutputTransducer>(OutputTransducer.InSituLoudspeakerHF));
				comboBoxOutput.Visible = true;
				labelOutput.Visible = true;
			}

			checkBoxCustomMax.Checked = measurement.Active;
			// Called directly so the measurement state is updated even when assigning Checked did
			// not change its value.
			checkBoxCustomMax_CheckedChanged(null, null);
		}

		public override void Deactivate()
		{
			// Commits pending values before leaving the page.
			measurement.Apply();
			outputIndex = 0;
			signalIndex = 0;
			base.Deactivate();
		}

		public event ValuesChangedDelegate ValuesChanged;

		public void PreserveState()
		{
			outputIndex = comboBoxOutput.SelectedIndex;
			signalIndex = comboBoxSignal.SelectedIndex;
		}

		#endregion

		#region Overrides of Object

		public override string ToString()
		{
			return "Custom Max";
		}

		#endregion

		/// <summary>
		/// Stops a running measurement first so that start and stop always begin from a stopped
		/// state.
		/// </summary>
		private void UpdateMeasurementActive()
		{
			if(measurement.Running)
				measurement.Stop();

			if (transducerType == TransducerType.Undefined)
			{
				Enabled = false;
				return;
			}
			Enabled = true;

			var limiterActive = checkBoxCustomMax.Checked;

			if (limiterActive)
			{
				measurement.Start();
				// Selecting the saved output raises comboBoxOutput_SelectedIndexChanged, which
				// sets measurement.Output before the signal list is built.
				comboBoxOutput.SelectedIndex = outputIndex;
				SetupSignalList();

				adjustControlDamping.Select();
			}
			else
			{
				// Choosing -1 disables the combo box event.
				comboBoxOutput.SelectedIndex = -1;
			}

			// Written after the selection steps, so the measurement is only flagged active once
			// output and signal are in place.
			measurement.Active = limiterActive;
			panelAdjust.Enabled = limiterActive;
		}

		/// <summary>
		/// Does nothing until Activate has set the standard. White noise in speech is always left
		/// out, and the standard-frequency filter is applied only when its box is checked.
		/// </summary>
		private void SetupSignalList()
		{
			if (standard == null)
				return;
			comboBoxSignal.Items.Clear();

			if (checkBoxCustomMax.Checked)
			{
				if (checkBoxStandardFrequencies.Checked)
				{
					foreach (var cal in standard.GetCalibrationInfo(transducerType, FreeFieldMode.Normal, 0))
					{
						if (cal.Signal != SignalType.Whitenoise_In_Speech && TransducerCalibration.StandardFrequencies.Contains(cal.Frequency))
						{
							comboBoxSignal.Items.Add(new SignalWrapper(cal, false));
						}
					}
				}
				else
				{
					foreach (var cal in standard.GetCalibrationInfo(transducerType, FreeFieldMode.Normal, 0))
					{
						if (cal.Signal != SignalType.Whitenoise_In_Speech)
						{
							comboBoxSignal.Items.Add(new SignalWrapper(cal, false));
						}
					}
				}
				// Clear leaves the index at -1, so this selection raises
				// comboBoxSignal_SelectedIndexChanged and loads that signal into the measurement.
				comboBoxSignal.SelectedIndex = signalIndex;
			}
		}

		private void comboBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index -1 is what UpdateMeasurementActive sets when the limiter is off, so no output
			// is written then.
			if (comboBoxOutput.SelectedIndex != -1)
			{
				currentOutput = (OutputTransducer) (EnumWrapper<OutputTransducer>) comboBoxOutput.SelectedItem;

				measurement.Output = currentOutput;
				SetupSignalList();
			}
		}

		private void comboBoxSignal_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Applies the settings of the previous signal before the measurement is switched to
			// the new one.
			measurement.Apply();

			if (!checkBoxCustomMax.Checked)
				return;

			var selected = comboBoxSignal.SelectedItem as SignalWrapper;

			if (selected == null)
				return;

			// Damping 60 is the designer's Minimum end; the level is its negative, so each new
			// signal starts at -60.
			adjustControlDamping.Value = 60;
			measurement.Level = -adjustControlDamping.Value;
			switch (selected.Signal)
			{
				case SignalType.Filtered_Speech:
				case SignalType.Filtered_Speech_Ch:
				case SignalType.Filtered_Speech_M:
				case SignalType.Filtered_Speech_M_Ch:
				case SignalType.Filtered_Speech_F:
				case SignalType.Filtered_Speech_F_Ch:
					// Do not drive the tranducers with full power
					measurement.Signal = SignalType.Filtered_Speech_F;
					break;

				default:
					measurement.Signal = selected.Signal;
					break;
			}
			measurement.Frequency = selected.Frequency;

			// Sometimes this value is set by the measurement itself
			var maximum = measurement.Maximum;
			// int.MinValue means no maximum is stored yet. It falls back to the standard's
			// MaxLevelSPL, truncated by the cast; e.g. 120.7 becomes 120.
			if (maximum == int.MinValue)
			{
				maximum = (int) selected.Info.MaxLevelSPL;
				measurement.Maximum = maximum;
			}

			maskedTextBoxMaximum.Text = maximum.ToString(Thread.CurrentThread.CurrentCulture);
		}

		/// <summary>
		/// Only valid integers that differ from the stored maximum are written. A rejected value
		/// shows a message and puts the measurement's current maximum back in the box.
		/// ValuesChanged fires in both cases.
		/// </summary>
		private void maskedTextBoxMaximum_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
		{
			if (e.IsValidInput)
			{
				var maximum = (int) e.ReturnValue;

				if (measurement.Maximum != maximum)
				{
					try
					{
						measurement.Maximum = maximum;
					}
					catch (ArgumentOutOfRangeException)
					{
						var max = measurement.Maximum;
						MessageBox.Show(string.Format("Custom maximum level cannot be higher than {0} dB", max));
						maskedTextBoxMaximum.Text = max.ToString(Thread.CurrentThread.CurrentCulture);
					}
					if (ValuesChanged != null)
						ValuesChanged();
				}
			}
		}

		/// <summary>
		/// Damping runs from 60 down to 0, giving levels from -60 up to 0.
		/// </summary>
		private void adjustControlDamping_ValueChanged(object sender, EventArgs e)
		{
			measurement.Level = -adjustControlDamping.Value;
		}

		private void checkBoxCustomMax_CheckedChanged(object sender, EventArgs e)
		{
			UpdateMeasurementActive();
		}

		/// <summary>
		/// Enter moves to the next signal and Shift+Enter to the previous one; other modifiers are
		/// ignored.
		/// </summary>
		private void adjustControlDamping_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				switch (e.Modifiers)
				{
					case Keys.None:
						SelectNextComboItem(comboBoxSignal);
						break;

					case Keys.Shift:
						SelectPrevComboItem(comboBoxSignal);
						break;
				}
			}
		}

		private void maskedTextBoxMaximum_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				switch (e.Modifiers)
				{
					case Keys.None:
						// Validation runs before moving on, so the typed maximum is stored before
						// the signal change calls Apply.
						maskedTextBoxMaximum.ValidateText();
						SelectNextComboItem(comboBoxSignal);
						break;

					case Keys.Shift:
						maskedTextBoxMaximum.ValidateText();
						SelectPrevComboItem(comboBoxSignal);
						break;
				}

				return;
			}

			// One step
			if (e.Modifiers != 0) return;

			switch (e.KeyCode)
			{
				case Keys.Up:
					try
					{
						// A rejected step up is swallowed, and the box then shows the unchanged
						// maximum.
						measurement.Maximum++;
					}
					catch (ArgumentOutOfRangeException)
					{
					}
					maskedTextBoxMaximum.Text = measurement.Maximum.ToString(Thread.CurrentThread.CurrentCulture);
					break;

				case Keys.Down:
					measurement.Maximum--;
					maskedTextBoxMaximum.Text = measurement.Maximum.ToString(Thread.CurrentThread.CurrentCulture);
					break;

				// PageDown adds one dB of damping, lowering Level by 1; PageUp does the opposite.
				case Keys.Next:
					adjustControlDamping.Value += 1;
					break;

				case Keys.Prior:
					adjustControlDamping.Value -= 1;
					break;
			}
		}

		private void checkBoxStandardFrequencies_CheckedChanged(object sender, EventArgs e)
		{
			SetupSignalList();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Damping runs from Minimum 60 to Maximum 0 in steps of 1 (large step 5).
		/// The limiter checkbox starts checked, and the maximum box parses with en-US culture.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomMax));
			instructionsControl1 = new InstructionsControl();
			adjustControlDamping = new AdjustControl();
			labelOutput = new Label();
			comboBoxOutput = new ComboBox();
			comboBoxSignal = new ComboBox();
			checkBoxStandardFrequencies = new CheckBox();
			maskedTextBoxMaximum = new MaskedTextBox();
			checkBoxCustomMax = new CheckBox();
			panelAdjust = new Panel();
			var label2 = new Label();
			var label1 = new Label();
			panelAdjust.SuspendLayout();
			SuspendLayout();
			//
			// label2
			//
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			label2.RequiredIndicatorAlign = ContentAlignment.TopRight;
			//
			// label1
			//
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			label1.RequiredIndicatorAlign = ContentAlignment.TopRight;
			//
			// instructionsControl1
			//
			resources.ApplyResources(instructionsControl1, "instructionsControl1");
			instructionsControl1.BackColor = Color.Transparent;
			instructionsControl1.MinimumSize = new Size(394, 205);
			instructionsControl1.Name = "instructionsControl1";
			instructionsControl1.TabStop = false;
			//
			// adjustControlDamping
			//
			resources.ApplyResources(adjustControlDamping, "adjustControlDamping");
			adjustControlDamping.BackColor = Color.Transparent;
			adjustControlDamping.LargeStep = 5;
			adjustControlDamping.Maximum = 0;
			adjustControlDamping.MaximumSize = new Size(50000, 43);
			adjustControlDamping.Minimum = 60;
			adjustControlDamping.MinimumSize = new Size(0, 43);
			adjustControlDamping.Name = "adjustControlDamping";
			adjustControlDamping.StepSize = 1;
			adjustControlDamping.Value = 60;
			adjustControlDamping.ValueChanged += adjustControlDamping_ValueChanged;
			adjustControlDamping.KeyDown += adjustControlDamping_KeyDown;
			//
			// labelOutput
			//
			resources.ApplyResources(labelOutput, "labelOutput");
			labelOutput.Name = "labelOutput";
			labelOutput.RequiredIndicatorAlign = ContentAlignment.TopRight;
			//
			// comboBoxOutput
			//
			comboBoxOutput.BackColor = SystemColors.Control;
			comboBoxOutput.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxOutput.DropDownHeight = 200;
			resources.ApplyResources(comboBoxOutput, "comboBoxOutput");
			comboBoxOutput.FormattingEnabled = true;
			comboBoxOutput.Name = "comboBoxOutput";
			comboBoxOutput.TabStop = false;
			comboBoxOutput.SelectedIndexChanged += comboBoxOutput_SelectedIndexChanged;
			//
			// comboBoxSignal
			//
			resources.ApplyResources(comboBoxSignal, "comboBoxSignal");
			comboBoxSignal.BackColor = SystemColors.Control;
			comboBoxSignal.DrawMode = DrawMode.OwnerDrawFixed;
			comboBoxSignal.DropDownHeight = 200;
			comboBoxSignal.FormattingEnabled = true;
			comboBoxSignal.Name = "comboBoxSignal";
			comboBoxSignal.SelectedIndexChanged += comboBoxSignal_SelectedIndexChanged;
			//
			// checkBoxStandardFrequencies
			//
			resources.ApplyResources(checkBoxStandardFrequencies, "checkBoxStandardFrequencies");
			checkBoxStandardFrequencies.ForeColor = Color.White;
			checkBoxStandardFrequencies.Image = null;
			checkBoxStandardFrequencies.MinimumSize = new Size(0, 0);
			checkBoxStandardFrequencies.Name = "checkBoxStandardFrequencies";
			checkBoxStandardFrequencies.TabStop = false;
			checkBoxStandardFrequencies.UseVisualStyleBackColor = true;
			checkBoxStandardFrequencies.CheckedChanged += checkBoxStandardFrequencies_CheckedChanged;
			//
			// maskedTextBoxMaximum
			//
			resources.ApplyResources(maskedTextBoxMaximum, "maskedTextBoxMaximum");
			maskedTextBoxMaximum.Culture = new CultureInfo("en-US");
			maskedTextBoxMaximum.Name = "maskedTextBoxMaximum";
			maskedTextBoxMaximum.RejectInputOnFirstFailure = true;
			maskedTextBoxMaximum.KeyDown += maskedTextBoxMaximum_KeyDown;
			maskedTextBoxMaximum.TypeValidationCompleted += maskedTextBoxMaximum_TypeValidationCompleted;
			//
			// checkBoxCustomMax
			//
			resources.ApplyResources(checkBoxCustomMax, "checkBoxCustomMax");
			checkBoxCustomMax.Checked = true;
			checkBoxCustomMax.CheckState = CheckState.Checked;
			checkBoxCustomMax.ForeColor = Color.White;
			checkBoxCustomMax.Image = null;
			checkBoxCustomMax.MinimumSize = new Size(0, 0);
			checkBoxCustomMax.Name = "checkBoxCustomMax";
			checkBoxCustomMax.UseVisualStyleBackColor = true;
			checkBoxCustomMax.CheckedChanged += checkBoxCustomMax_CheckedChanged;
			//
			// panelAdjust
			//
			panelAdjust.Controls.Add(labelOutput);
			panelAdjust.Controls.Add(adjustControlDamping);
			panelAdjust.Controls.Add(maskedTextBoxMaximum);
			panelAdjust.Controls.Add(comboBoxOutput);
			panelAdjust.Controls.Add(comboBoxSignal);
			panelAdjust.Controls.Add(label2);
			panelAdjust.Controls.Add(checkBoxStandardFrequencies);
			panelAdjust.Controls.Add(label1);
			resources.ApplyResources(panelAdjust, "panelAdjust");
			panelAdjust.Name = "panelAdjust";
			//
			// CustomMax
			//
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.Teal;
			Controls.Add(panelAdjust);
			Controls.Add(checkBoxCustomMax);
			Controls.Add(instructionsControl1);
			Name = "CustomMax";
			panelAdjust.ResumeLayout(false);
			panelAdjust.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}

	/// <summary>
	/// Holds one calibration entry for the signal list, keeping the full CalibrationInfo so
	/// MaxLevelSPL can be read back when the entry is selected.
	/// </summary>
	public class SignalWrapper
	{
		public SignalWrapper(CalibrationInfo info, bool linearized)
		{
			Info = info;
			Signal = info.Signal;
			Frequency = info.Frequency;
			Filter = info.Filter;
			Linearized = linearized;
		}

		public CalibrationInfo Info { get; private set; }
		public SignalType Signal { get; private set; }
		public int Frequency { get; private set; }
		public FilterType Filter { get; private set; }
		public bool Linearized { get; private set; }

		#region Overrides of Object

		/// <summary>
		/// Builds the label with {0} as frequency and {1} as filter text. For example, Pure_1 at
		/// 1000 gives "Tone 1000 Hz", and Speech_Noise with FreeFieldEQU gives "Speech noise
		/// Equ.FF.". Unknown signals or filters throw ArgumentException.
		/// </summary>
		public override string ToString()
		{
			string signalType;
			switch (Signal)
			{
				case SignalType.Pure_1:
				case SignalType.Pure_2:
					signalType = "Tone {0} Hz";
					break;

				case SignalType.Narrowband:
					signalType = "Narrowband noise {0} Hz";
					break;

				case SignalType.Whitenoise:
					signalType = "White noise";
					break;

				case SignalType.Speech_Noise:
					signalType = "Speech noise {1}";
					break;

				case SignalType.Speech_Noise_ILTASS:
					signalType = "Speech noise ILTASS {1}";
					break;

				case SignalType.TEN:
					signalType = "TEN noise";
					break;

				case SignalType.Whitenoise_In_Speech:
					signalType = "White noise in speech";
					break;

				case SignalType.Filtered_Speech:
				case SignalType.Filtered_Speech_Ch:
				case SignalType.Filtered_Speech_M:
				case SignalType.Filtered_Speech_M_Ch:
				case SignalType.Filtered_Speech_F:
				case SignalType.Filtered_Speech_F_Ch:
					signalType = "Speech {1}";
					break;

				default:
					throw new ArgumentException();
			}

			string filterType;
			switch (Filter)
			{
				case FilterType.Pure:
				case FilterType.CepstralBased:
					filterType = "";
					break;

				case FilterType.SpectralBased:
					// "Non-linear" appears only for linearized entries; this page always builds
					// wrappers with linearized false.
					filterType = Linearized ? "Non-linear" : "";
					break;

				case FilterType.FreeFieldEQU:
					filterType = "Equ.FF.";
					break;

				default:
					throw new ArgumentException();
			}

			return string.Format(signalType, Frequency, filterType);
		}

		#endregion
	}
}
