using System.Windows.Forms;
using ZenveNo.GeneralHardware.HitRem.Calibration;

namespace ZenveNo.UI.CalibrationUi.Hardware
{
	/// <summary>
	/// Spectrum window of the input calibration: shows the spectrum of the input being calibrated.
	/// One window serves every activation, so closing it only hides it.
	/// </summary>
	public partial class FftForm : GradientForm
	{
		private IInputCalibration measurement;

		public FftForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The measurement whose spectra are shown; null shows none.
		/// </summary>
		public IInputCalibration Measurement
		{
			get { return measurement; }
			set
			{
				if (measurement != null)
					measurement.NewFft -= measurement_NewFft;
				measurement = value;
				if (measurement != null)
					measurement.NewFft += measurement_NewFft;
			}
		}

		private void measurement_NewFft(double[][] measuredLevels)
		{
			if (!IsHandleCreated)
				return;
			BeginInvoke(new MethodInvoker(() =>
			{
				var current = measurement;
				if (current == null || current.Input >= measuredLevels.Length || measuredLevels[current.Input] == null)
					return;

				var levels = measuredLevels[current.Input];
				var step = current.FftFrequencyStep;
				graph.ClearFixedData(levels.Length);
				for (int i = 0; i < levels.Length; i++)
				{
					graph.SetXPoint(i, i * step);
					graph.SetYPoint(i, levels[i]);
				}
				graph.NotifyDataChanged();
			}));
		}

		private void FftForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}
	}
}
