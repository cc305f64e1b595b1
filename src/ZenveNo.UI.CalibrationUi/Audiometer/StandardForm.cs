using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.GeneralHardware.Audiometer;
using ZenveNo.GeneralHardware.Audiometer.Calibration;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Audiometer
{
	/// <summary>
	/// Shows the values of the current tone or speech standard for each transducer type: per
	/// signal and frequency the HL to SPL conversion and the maximum level.
	/// </summary>
	public partial class StandardForm : GradientForm
	{
		private readonly IAudiometerStandard standard;
		private readonly bool tone;
		private readonly IFreeFieldSetup freeFieldSetup;

		/// <param name="tone">true shows the tone signals, false the speech signals.</param>
		public StandardForm(IEnumerable<TransducerType> transducerTypes, IAudiometerStandard standard, bool tone, IFreeFieldSetup freeFieldSetup)
		{
			this.standard = standard;
			this.tone = tone;
			this.freeFieldSetup = freeFieldSetup;

			InitializeComponent();

			Text = tone ? "Tone standard: " + standard.CurrentToneStandard : "Speech standard: " + standard.CurrentSpeechStandard;
			foreach (var transducerType in transducerTypes)
				comboBoxTransducer.Items.Add(new EnumWrapper<TransducerType>(transducerType));
			if (comboBoxTransducer.Items.Count > 0)
				comboBoxTransducer.SelectedIndex = 0;
		}

		private void comboBoxTransducer_SelectedIndexChanged(object sender, EventArgs e)
		{
			TransducerType transducerType = (EnumWrapper<TransducerType>)comboBoxTransducer.SelectedItem;

			// The free-field values are those of the speakers' angle in the device's setup.
			int angle = freeFieldSetup == null ? 0 : freeFieldSetup.GetFreeFieldAngle(OutputTransducer.FreeField);

			listViewValues.BeginUpdate();
			listViewValues.Items.Clear();
			foreach (var info in standard.GetCalibrationInfo(transducerType, FreeFieldMode.Normal, angle)
				.Where(info => IsSpeech(info.Signal) != tone))
			{
				var item = new ListViewItem(EnumWrapper<SignalType>.ToString(info.Signal));
				item.SubItems.Add(info.Frequency.ToString());
				item.SubItems.Add(info.HlSplConversion.ToString("0.0"));
				item.SubItems.Add(info.MaxLevelHL.ToString("0.0"));
				listViewValues.Items.Add(item);
			}
			listViewValues.EndUpdate();
		}

		private static bool IsSpeech(SignalType signal)
		{
			return signal.ToString().Contains("Speech");
		}
	}
}
