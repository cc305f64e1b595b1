/*
 * Calibration panel that drives a Bluetooth module through the IBluetoothSetup interface it gets
 * from the hardware in Activate. Activate puts the module into command mode and Deactivate returns
 * it to data mode. The button handlers all call bluetoothSetup directly, so they are meant to run
 * between those two calls. The baud rate and raw command groups are shown only in service mode.
 */
using System;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.UI.CalibrationUi.Properties;

namespace ZenveNo.UI.CalibrationUi.Hardware
{
    public partial class BlueToothSettings : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// Null until Activate runs, and still null afterwards if the hardware offers no
        /// IBluetoothSetup.
        /// </summary>
        private IBluetoothSetup bluetoothSetup;

        public BlueToothSettings(bool serviceMode)
        {
            InitializeComponent();
            // The items are boxed ints, and buttonSendBaudRate_Click unboxes the selection back to
            // int.
            comboBoxBaudRate.Items.Add(115200);
            comboBoxBaudRate.Items.Add(750000);
            groupBoxBaudrate.Visible = serviceMode;
            groupBoxRemote.Visible = serviceMode;
        }

        public void Activate(IGeneralHardware hardware)
        {
            this.hardware = hardware;
            bluetoothSetup = hardware.GetInterface<IBluetoothSetup>();
            if (bluetoothSetup != null)
            {
                comboBoxBaudRate.SelectedItem = bluetoothSetup.BaudRate;
                // Only set when the interface exists; Deactivate checks for null the same way
                // before switching back to data mode.
                bluetoothSetup.BluetoothStatus = BluetoothStatus.CommandMode;
            }
        }

        public override void Deactivate()
        {
            if (bluetoothSetup != null)
            {
                bluetoothSetup.BluetoothStatus = BluetoothStatus.DataMode;
            }
            base.Deactivate();
        }

        /// <summary>
        /// Starts as an empty lambda so it is never null, even though this control does not raise
        /// it itself.
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged = 
            () =>
            { return; };

        public override string ToString()
        {
            return Resources.BluetoothSettings;
        }

        private void buttonSendBaudRate_Click(object sender, EventArgs e)
        {
            bluetoothSetup.BaudRate = (int)comboBoxBaudRate.SelectedItem;
        }

        private void buttonSendCommand_Click(object sender, EventArgs e)
        {
            bluetoothSetup.SendCommand(textBoxCommand.Text);
        }

        private void buttonReadBuffer_Click(object sender, EventArgs e)
        {
            textBoxResponse.Text = bluetoothSetup.ReadBuffer();
        }

        private void buttonAutoSetup_Click(object sender, EventArgs e)
        {
            bluetoothSetup.PerformAutoSetup();
            // Re-reads the module's baud rate after auto setup so the combo box shows its current
            // value.
            comboBoxBaudRate.SelectedItem = bluetoothSetup.BaudRate;
            MessageBox.Show(Resources.BluetoothModuleProgrammed);
        }

        private void buttonTest_Click(object sender, EventArgs e)
        {
            MessageBox.Show(bluetoothSetup.TestSetup() ? Resources.BlueToothSuccess : Resources.BlueToothFail, Resources.BlueToothTestResult);
        }

        private void buttonClearParing_Click(object sender, EventArgs e)
        {
            // Pairings are cleared only after the user answers Yes; any other answer returns
            // without touching the module.
            if (DialogResult.Yes != MessageBox.Show(Resources.ClearParing, Resources.Warning, MessageBoxButtons.YesNo))
            {
                return;
            }
            bluetoothSetup.ClearPairing();
            MessageBox.Show(Resources.AllBluetoothPairingsRemoved);
        }
    }
}
