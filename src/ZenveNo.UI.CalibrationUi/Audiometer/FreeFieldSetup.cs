using System.ComponentModel;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Audiometer.Calibration;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Audiometer
{
	/// <summary>
	/// Shows how the device's free-field speakers are set up.
	/// </summary>
	[ToolboxItem(false)]
	public partial class FreeFieldSetup : UserControlBase, ICalibrationControl
	{
		private readonly string configurationText;
		private readonly string outputsText;

		public FreeFieldSetup()
		{
			InitializeComponent();

			configurationText = labelConfiguration.Text;
			outputsText = labelOutputs.Text;
		}

		public void Activate(IGeneralHardware hardware)
		{
			var freeFieldSetup = hardware.GetInterface<ICalibrationSetup>().FreeFieldSetup;

			// Devices without free-field speakers have no setup to show.
			Enabled = freeFieldSetup != null;
			if (freeFieldSetup == null)
			{
				labelConfiguration.Text = string.Format(configurationText, "-");
				labelOutputs.Text = string.Format(outputsText, 0);
				return;
			}

			var configuration = freeFieldSetup.FreeFieldConfiguration;
			labelConfiguration.Text = string.Format(configurationText, EnumWrapper<FreeFieldConfiguration>.ToString(configuration));
			// The low 16 bits of the configuration count the free-field outputs in use.
			labelOutputs.Text = string.Format(outputsText, (int)configuration & 0xffff);
		}

		public void Deactivate()
		{
		}

		public Control Ui
		{
			get { return this; }
		}

		public event ValuesChangedDelegate ValuesChanged;

		public override string ToString()
		{
			return "Free Field Setup";
		}
	}
}
