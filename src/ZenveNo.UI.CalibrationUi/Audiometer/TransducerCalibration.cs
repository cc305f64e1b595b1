/*
 * Lets the user calibrate each connected output transducer of an audiometer. Activate takes the
 * calibration measurement, setup and standard from the hardware, lists the outputs that have a
 * transducer type and, when a plug reader exists, a detected plug, then starts the measurement.
 * Choosing an output sets the measurement output, loads its transducer setup, sets the free-field
 * switch and rebuilds the signal list. Choosing a signal configures the measurement and refreshes
 * the slider and level label, and moving the slider writes CalibrationValue and raises
 * ValuesChanged. Combo indices saved by PreserveState are restored by Activate, and Deactivate
 * resets them and unhooks the plug events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ZenveNo.CommonTools.CollectionTools;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Audiometer;
using ZenveNo.GeneralHardware.Audiometer.Calibration;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.Logic.Tools;
using ZenveNo.UI.CalibrationUi.Properties;

namespace ZenveNo.UI.CalibrationUi.Audiometer
{
	public partial class TransducerCalibration : CalibrationControl, ICalibrationControl, ICanPreserveState
	{
		#region Static constructor
		static TransducerCalibration()
		{
			// Runs once before any instance, so the EnumWrapper items later put in the output
			// combo have this assembly's resources to draw on.
			EnumWrapper<OutputTransducer>.SetResourceManager(Resources.ResourceManager);
		}
		#endregion

		private IAudiometerCalibration measurement;

		private ICalibrationSetup setup;

		private IAudiometerStandard standard;

		private ITransducerSetup transducerSetup;

		#region Constructors

		/// <summary>
		/// Frequencies in Hz allowed while the standard-frequencies box is checked; the 0 entry
		/// lets infos with frequency 0 pass the filter.
		/// </summary>
		internal static readonly SimpleSortedList<int> StandardFrequencies = new SimpleSortedList<int>(new[] { 0, 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 9000, 10000, 11200, 12000, 12500, 14000, 16000, 18000, 20000 });
		/// <summary>
		/// Designer text of the level label, kept as a format string that receives SPL as {0} and
		/// HL as {1}.
		/// </summary>
		private readonly string calibrationLevelText;

		/// <summary>
		/// Outputs for which SetupSignalList drops every non-zero frequency below 8000 Hz.
		/// </summary>
		private readonly OutputTransducer[] highFrequencyOutputs;

		private readonly string transducerTypeFormat;

		/// <summary>
		/// Filled by Activate and reused by the pre-calibration load, which handles exactly these
		/// outputs.
		/// </summary>
		private OutputTransducer[] activeOutputs;

		/// <summary>
		/// Only updated when the setup has a free-field setup; otherwise the previous value stays
		/// in use.
		/// </summary>
		private int freeFieldAngle;

		private int outputIndex;

		private int signalIndex;

		private IUniqueIdReader uniqueIdReader;

		/// <summary>
		/// Reset in Activate, so the plug warning appears at most once per activation.
		/// </summary>
		private bool invalidUseShown;

		/// <summary>
		/// True while UpdateAdjustSlider sets the slider, so its ValueChanged handler does not
		/// write back to the measurement.
		/// </summary>
		private bool updating;

		public TransducerCalibration(bool alwaysStandardFrequencies, params OutputTransducer[] highFrequencyOutputs)
		{
			// Must run first, because the label texts read below come from the designer resources.
			InitializeComponent();

			this.highFrequencyOutputs = highFrequencyOutputs;

			this.calibrationLevelText = this.labelCalibrationLevel.Text;

			// A change of the checkbox calls SetupSignalList, which returns at once here because
			// no standard is known before Activate.
			this.AlwaysStandardFrequencies = alwaysStandardFrequencies;

			this.transducerTypeFormat = this.labelTransducerType.Text;
		}
		#endregion

		#region Class Properties

		/// <summary>
		/// Defines whether Standard Frequencies has to use always use the Standard Frequencies or 
		/// the audiometer's standard frequencies or user Standard Frequencies
		/// </summary>
		public bool AlwaysStandardFrequencies
		{
			set
			{
				// True checks the box and hides it, so the signal list stays limited to standard
				// frequencies; false unchecks it and lets the user choose.
				this.checkBoxStandardFrequencies.Checked = value;
				this.checkBoxStandardFrequencies.Visible = !value;				
			}
		}
		#endregion

		#region Class Methods

		#region Interface Members

		#region ICalibrationControl Members

		#region Public Members

		public void Activate(IGeneralHardware newHardware)
		{
			measurement		= Activate<IAudiometerCalibration>(newHardware);
			setup			= newHardware.GetInterface<ICalibrationSetup>();

			// The load button is shown only when the hardware reports the "LoadPreCalibration"
			// feature.
			this.buttonLoadPreCalibration.Visible = newHardware.GetFeatureSupported("LoadPreCalibration");

			this.standard	= this.measurement.Standard;

			this.uniqueIdReader = this.hardware.GetInterface<IUniqueIdReader>();

			if (this.uniqueIdReader != null)
			{
				// All three plug events go to one handler, since any plug change while this page
				// is active is treated the same way.
				this.uniqueIdReader.CorrectPlugInserted += this.OnPlugInsertedRemoved;
				this.uniqueIdReader.IncorrectPlugInserted += this.OnPlugInsertedRemoved;
				this.uniqueIdReader.PlugRemoved += this.OnPlugInsertedRemoved;
			}

			this.invalidUseShown = false;

			// Only offer the active outputs whose plugs are detected
			this.activeOutputs = this.uniqueIdReader != null ? GetActiveOutputs().Where(outputTransducer => this.uniqueIdReader.GetState(outputTransducer) == PlugState.Detected).ToArray() : GetActiveOutputs().ToArray();

			comboBoxOutput.Items.Clear();
			comboBoxOutput.Items.AddRange(this.activeOutputs.Select(output => new EnumWrapper<OutputTransducer>(output)).ToArray());
			if (comboBoxOutput.Items.Count == 0)
			{
				// No active outputs, so no one can work with this calibration control
				this.Enabled = false;
				return;
			}
			this.Enabled = true;
			// The combo was just cleared, so this raises SelectedIndexChanged, which configures
			// the output and rebuilds the signal list with index 0 selected; the next line then
			// restores the saved signal.
			comboBoxOutput.SelectedIndex = outputIndex;
			comboBoxSignal.SelectedIndex = signalIndex;

			this.adjustControlDamping.Select();

			// Started only when not already running, so returning to the page does not restart the
			// measurement.
			if (!this.measurement.Running)
			{
				this.measurement.Start();
			}

			UpdateAdjustSlider((SignalWrapper)this.comboBoxSignal.SelectedItem);
		}

		public override void Deactivate()
		{
			// Reset the outputIndex only here so the index can be restored when tabbing between pages
			// This way the user will only see the first output if he restarts the calibration
			this.outputIndex = 0;
			this.signalIndex = 0;

			if (this.uniqueIdReader != null)
			{
				this.uniqueIdReader.CorrectPlugInserted -= this.OnPlugInsertedRemoved;
				this.uniqueIdReader.IncorrectPlugInserted -= this.OnPlugInsertedRemoved;
				this.uniqueIdReader.PlugRemoved -= this.OnPlugInsertedRemoved;
			}

			base.Deactivate();
		}

		/// <summary> Gets raised when the user changes a value </summary>
		public event ValuesChangedDelegate ValuesChanged;
		#endregion
		#endregion

		#region ICanPreserveState Members
		/// <summary>
		/// The next Activate reuses these indices, unless a Deactivate in between has reset them to
		/// 0.
		/// </summary>
		public void PreserveState()
		{
			outputIndex = this.comboBoxOutput.SelectedIndex;
			signalIndex = this.comboBoxSignal.SelectedIndex;
		}
		#endregion

		#endregion

		#region Public Methods

		public override string ToString()
		{
			return "Transducer Calibration";
		}

		#endregion

		#region Static Methods

		#region Public

		/// <summary>
		/// Enable/disables a ArmstongSwitch based on a TransducerType
		/// </summary>
		public static void SetFreeFieldSwitch(IGeneralHardware hardware, TransducerType transducerType)
		{
			// Without hardware, or below without a switch control, nothing is switched.
			if (hardware == null)
			{
				return;
			}

			ISwitchControl sw = hardware.GetInterface<ISwitchControl>();
			if (sw != null)
			{
				// Only the plain FreeFieldSpeaker type turns the HF switch on; the HF and LF
				// speaker types and all others turn it off.
				switch (transducerType)
				{
					case TransducerType.FreeFieldSpeaker:
						sw.SetSwitch(ArmstongSwitch.HF, true);
						break;
					default:
						sw.SetSwitch(ArmstongSwitch.HF, false);
						break;
				}
			}
		}
		#endregion

		#region Private
		/// <summary>
		/// Yields supported outputs lazily, skipping Undefined transducer types, MastoidRight
		/// always, and the free-field outputs that the current free-field configuration excludes.
		/// For example, under AllSpeakersConfig2 FreeField is kept while FreeField1 and FreeField2
		/// are skipped.
		/// </summary>
		private IEnumerable<OutputTransducer> GetActiveOutputs()
		{
			foreach (OutputTransducer output in setup.SupportedOutputs)
			{
				if (setup.GetTransducerSetup(output).TransducerType == TransducerType.Undefined)
				{
					continue;
				}

				switch (output)
				{
					case OutputTransducer.MastoidRight:
						continue;
					case OutputTransducer.FreeField:
						switch (setup.FreeFieldSetup.FreeFieldConfiguration)
						{
							case FreeFieldConfiguration.AllSpeakersConfig1:
							case FreeFieldConfiguration.AllSpeakersConfig1Device2:
							case FreeFieldConfiguration.AllSpeakersConfig1Device3:
								// A continue inside the switch moves on to the next output, so the
								// yield is skipped.
								continue;
							default:
								break;
						}
						break;
					case OutputTransducer.FreeField1:
					case OutputTransducer.FreeField2:
						switch (setup.FreeFieldSetup.FreeFieldConfiguration)
						{
							case FreeFieldConfiguration.AllSpeakersConfig1:
							case FreeFieldConfiguration.AllSpeakersConfig2:
							case FreeFieldConfiguration.AllSpeakersConfig1Device2:
							case FreeFieldConfiguration.AllSpeakersConfig2Device2:
							case FreeFieldConfiguration.AllSpeakersConfig1Device3:
							case FreeFieldConfiguration.AllSpeakersConfig2Device3:
								continue;
							default:
								break;
						}
						break;
					case OutputTransducer.Bc:
					default:
						break;
				}

				yield return output;
			}
		}

		private void SetupSignalList()
		{
			// Returns while no standard is known, as during construction.
			if (this.standard == null) return;

			bool linearized = this.transducerSetup.Linearized;
			// True when the current output is one of the high-frequency outputs.
			bool hf = Array.IndexOf(this.highFrequencyOutputs, this.measurement.Output) >= 0;

			// Fill the combobox for signal levels
			comboBoxSignal.Items.Clear();
			// Checked: noise is dropped, a high-frequency output keeps only 0 or 8000 Hz and up,
			// and the frequency must be in StandardFrequencies. For a high-frequency output 6000
			// is dropped, 9000 kept, and 9500 kept only when unchecked.
			if (checkBoxStandardFrequencies.Checked)
			{
				foreach (CalibrationInfo info in this.standard.GetCalibrationInfo(this.transducerSetup.TransducerType, FreeFieldMode.Speaker, this.freeFieldAngle))
				{
					if (info.Signal == SignalType.Noise)
					{
						continue;
					}

					int frequency = info.Frequency;
					if (hf && (frequency != 0) && (frequency < 8000))
					{
						continue;
					}

					if (!StandardFrequencies.Contains(info.Frequency))
					{
						continue;
					}

					comboBoxSignal.Items.Add(new SignalWrapper(info, linearized));
				}
			}
			else
			{
				foreach (CalibrationInfo info in 
							this.standard.GetCalibrationInfo(this.transducerSetup.TransducerType, FreeFieldMode.Speaker, this.freeFieldAngle).Where(info =>
								{
									if (info.Signal == SignalType.Noise)
									{
										return false;
									}

									int frequency = info.Frequency;
									return !hf || (frequency == 0) || (frequency >= 8000);
								}))
				{
					comboBoxSignal.Items.Add(new SignalWrapper(info, linearized));
				}
			}

			// Raises the signal handler, which configures the measurement for the first entry.
			comboBoxSignal.SelectedIndex = 0;
		}
		#endregion

		#region Events
		private void comboBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The selected item is converted explicitly from its EnumWrapper back to the enum
			// value.
			OutputTransducer output = (OutputTransducer)((EnumWrapper<OutputTransducer>)comboBoxOutput.SelectedItem);

			measurement.Output = output;

			IFreeFieldSetup freeFieldSetup = setup.FreeFieldSetup;
			if (freeFieldSetup != null)
			{
				freeFieldAngle = freeFieldSetup.GetFreeFieldAngle(output);
			}

			transducerSetup			= setup.GetTransducerSetup(output);

			TransducerType			transducerType = transducerSetup.TransducerType;
			switch (transducerType)
			{
				case TransducerType.FreeFieldSpeakerHF:
				case TransducerType.FreeFieldSpeakerLF:
				case TransducerType.FreeFieldSpeaker:
					// Free-field speaker types get free-field instructions, and every other type
					// gets the general transducer instructions.
					this.instructionsControl.Text = Resources.AudInstr_FFCalibration;
					break;
				default:
					this.instructionsControl.Text = Resources.AudInstr_TransducerCalibration;
					break;
			}

			this.labelTransducerType.Text = string.Format(this.transducerTypeFormat, new EnumWrapper<TransducerType>(transducerType));

			SetFreeFieldSwitch(hardware, transducerType);

			SetupSignalList();
		}

		private void comboBoxSignal_SelectedIndexChanged(object sender, EventArgs e)
		{
			SignalWrapper signal = this.comboBoxSignal.SelectedItem as SignalWrapper;
			if (signal == null)
			{
				return;
			}

			// Each baseline test tone is played as TestTone3KHz, while the frequency below still
			// comes from the chosen entry.
			switch (signal.Signal)
			{
				case SignalType.TestTone1KHzBaseLine:               
				case SignalType.TestTone2KHzBaseLine:               
				case SignalType.TestTone3KHzBaseLine:
				case SignalType.TestTone4KHzBaseLine:
				case SignalType.TestTone6KHzBaseLine:
					measurement.Signal = SignalType.TestTone3KHz;
					break;
									
				default:
					measurement.Signal = signal.Signal;
					break;
			}
			
			measurement.Frequency = signal.Frequency;
			measurement.Filter = signal.Filter;

			measurement.CalibrationLevel = double.MinValue;

			try
			{
				measurement.UpdateConfiguration();
				this.UpdateAdjustSlider(signal);
			}
			catch (NotCalibratedException)
			{
				measurement.Stop();
				MessageBox.Show("Custom max value not set up for this transducer.");
				comboBoxSignal.SelectedIndex = -1;
			}
			// The stored calibration value may lie outside the range allowed for this signal; then it is clamped to that range and the output is set up again
			catch (ArgumentOutOfRangeException)
			{
				double oldValue = measurement.CalibrationValue;
				// A value already inside the allowed range is not the cause, so the exception is
				// passed on.
				if(measurement.MaxCalibrationValue >= oldValue && measurement.MinCalibrationValue <= oldValue)
				{
					throw;
				}
				// Clamps into range, e.g. minimum -10, maximum 20 and old value 25 give 20.
				measurement.CalibrationValue = Math.Max(measurement.MinCalibrationValue, Math.Min(measurement.MaxCalibrationValue, oldValue));
				// Reconfigures the current output, which rebuilds the signal list and selects its
				// first entry again.
				comboBoxOutput_SelectedIndexChanged(null,null);
			}
			
		}

		private void UpdateAdjustSlider(SignalWrapper signalWrapper)
		{
			this.updating = true;
			// The slider's Maximum gets the smallest calibration value and its Minimum the
			// largest, so the slider runs inverted, as in the designer setup.
			adjustControlDamping.Maximum		= measurement.MinCalibrationValue;
			adjustControlDamping.Minimum		= measurement.MaxCalibrationValue;
			adjustControlDamping.Value			= measurement.CalibrationValue;
			this.updating = false;

			double hl;
			double spl;

			// In HL mode the calibration level is read as SPL and HL is derived; otherwise the
			// reverse. With a conversion of 7.5 and a level of 70 in HL mode, SPL is 70 and HL
			// 62.5.
			if (standard.CalibrationMethod == LevelMode.Hl)
			{
				spl = measurement.CalibrationLevel;
				hl = spl - signalWrapper.Info.HlSplConversion;
			}
			else
			{
				hl = measurement.CalibrationLevel;
				spl = hl + signalWrapper.Info.HlSplConversion;
			}

			this.labelCalibrationLevel.Text = string.Format(this.calibrationLevelText, spl, hl);
		}
		 
		private void adjustControlDamping_ValueChanged(object sender, EventArgs e)
		{
			if (updating) return;

			double value = this.adjustControlDamping.Value;
			// Changes within 0.0001 are ignored, so rounding in the slider does not rewrite the
			// value or raise ValuesChanged.
			if (Math.Abs(value - measurement.CalibrationValue) <= 0.0001) return;

			measurement.CalibrationValue = value;

			if (this.ValuesChanged != null)
			{
				this.ValuesChanged();
			}
		}

		/// <summary>
		/// Enter moves to the next signal and, after the last one, to the next output, whose
		/// handler selects its first signal. Shift+Enter goes back and lands on the last signal of
		/// the previous output. Ctrl+Enter does nothing.
		/// </summary>
		private void adjustControlDamping_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				switch (e.Modifiers)
				{
					case Keys.Control:
						break;
					case Keys.Shift:
						if (!SelectPrevComboItem(comboBoxSignal))
						{
							SelectPrevComboItem(comboBoxOutput);
							SelectLastComboItem(comboBoxSignal);
						}
						break;
					case Keys.None:
						if (!SelectNextComboItem(comboBoxSignal))
						{
							SelectNextComboItem(comboBoxOutput);
						}
						break;
				}
			}
		}

		private void checkBoxStandardFrequencies_CheckedChanged(object sender, EventArgs e)
		{
			SetupSignalList();
		}
		#endregion

		#endregion

		/// <summary>
		/// After confirmation the measurement is stopped, pre-calibration is loaded one active
		/// output at a time, and the measurement is restarted before the slider and label are
		/// refreshed for the current signal.
		/// </summary>
		void buttonLoadPreCalibration_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(Resources.LoadPreCalibrationWarning, Resources.Warning, MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return;
			}

			using (SplashSolid.Show(this, Resources.LoadingPleaseWait))
			{
				this.measurement.Stop();

				foreach (OutputTransducer output in activeOutputs)
				{
					this.setup.LoadPreCalibration(new[] { output });
				}

				this.measurement.Start();
				SignalWrapper signal = this.comboBoxSignal.SelectedItem as SignalWrapper;
				if (signal != null)
				{
					this.UpdateAdjustSlider(signal);
				}
			}
		}

		private void OnPlugInsertedRemoved(OutputTransducer outputTransducer)
		{
			// The work is posted to the control's thread with BeginInvoke; the lock and flag let
			// only the first plug event disable the page and show the warning.
			this.BeginInvoke(new Action
							(
							() =>
								{
									lock (this)
									{
										if (this.invalidUseShown)
										{
											return;
										}

										this.invalidUseShown = true;
										this.Enabled = false;
									}

									MessageBox.Show(Resources.ShowInvalidUsageInsertingRemovingCables, Resources.Warning);
								}
							));
		}

		#endregion
	}
}
