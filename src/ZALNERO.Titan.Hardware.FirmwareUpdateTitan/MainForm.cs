/*
 * Lets a user pick a connected device, compare its firmware version with the versions in the
 * update file, and send the update. Detection runs once from the constructor and again whenever
 * the Detect button is clicked. Choosing an entry stores it in currentHardware, which the send
 * handler then works on. Sending is enabled only for a detected device that passes the firmware
 * check.
 */
using System;
using System.Windows.Forms;

using ZenveNo.FirmwareUpdate.Interfaces;
using ZenveNo.FirmwareUpdate.Titan;
using ZALNERO.Titan.Hardware.FirmwareUpdateTitan.Properties;
using ZenveNo.FirmwareUpdate.Common;
using ZenveNo.StandardCommunication;
using ZenveNo.UI;
using Splash = ZenveNo.UI.SplashSolid;
using MessageBox = ZenveNo.UI.MessageBox;

namespace ZALNERO.Titan.Hardware.FirmwareUpdateTitan
{
    public partial class MainForm : GradientForm
    {
        /// <summary>
        /// Holds the combo box's selected item, cast to the device type; it stays null until
        /// something is selected.
        /// </summary>
        ZenveNo.FirmwareUpdate.Titan.TitanHardware currentHardware;

        public MainForm()
        {
            InitializeComponent();
            // Runs detection at startup, so a lone connected device is picked without a click.
            buttonDetect_Click(null, null);
        }

        private void buttonDetect_Click(object sender, EventArgs e)
        {
            comboBoxHardware.Items.Clear();

            foreach (IHardware hardware in ZenveNo.FirmwareUpdate.Titan.TitanHardware.FindDevices()) {
                comboBoxHardware.Items.Add(hardware);
            }
            // Setting the index with exactly one device found raises SelectedIndexChanged, which
            // fills in the versions; with zero or several devices, the user has to choose one.
            if (comboBoxHardware.Items.Count == 1) {
                comboBoxHardware.SelectedIndex = 0;
            }
        }

        private void comboBoxHardware_SelectedIndexChanged(object sender, EventArgs e)
        {
            currentHardware = (ZenveNo.FirmwareUpdate.Titan.TitanHardware)comboBoxHardware.SelectedItem;
            if (currentHardware == null || ! currentHardware.Detected) {
                buttonSend.Enabled = false;
                labelFirmwareVersion.Text = "";
                return;
            }
            buttonSend.Enabled = true;
            // The button is enabled before this check, so a failed check must disable it again.
            bool correctSignature = FirmwareUpgrader.CheckFirmwareVersion(currentHardware);
            if (!correctSignature) {
                buttonSend.Enabled = false;
                labelFirmwareVersion.Text = "";
                return;
            }
            labelFirmwareVersion.Text = VersionFormatter.GetVersion(currentHardware.HardwareFirmwareVersion, currentHardware.VersionFormat);
            labelFileFirmwareVersion.Text = VersionFormatter.GetVersion(currentHardware.FileFirmwareVersion, currentHardware.VersionFormat);
            labelFileMcuVersion.Text = VersionFormatter.GetVersion(currentHardware.McuUpgrade.FileFirmwareVersion, currentHardware.McuUpgrade.VersionFormat);
            // The DSP format is read from the first DspUpgrade entry.
            labelFileDspVersion.Text = VersionFormatter.GetVersion(currentHardware.FileDspVersion, currentHardware.DspUpgrade[0].VersionFormat);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            // A file version equal to or lower than the device's asks for confirmation, and any
            // answer but OK cancels the send.
            if (currentHardware.FileFirmwareVersion <= currentHardware.HardwareFirmwareVersion) {
                DialogResult result = MessageBox.Show(Resources.OlderFirmwareWarning, Resources.String_MessageCaption, MessageBoxButtons.OKCancel);
                if (result != DialogResult.OK) {
                    return;
                }
            }
           try {
                // The splash is disposed whether Send returns or throws, so it is closed before
                // any result message appears.
                using (Splash.Show(this, Resources.UpgradingFirmware)) {
                    currentHardware.Send();
                }
                MessageBox.Show(Resources.FirmwareUpgradeSucceeded, Resources.String_MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            } catch (DeviceNotFoundException) {
                // A missing device gets its own message, and every other exception falls through
                // to the generic failure message.
                MessageBox.Show(Resources.DeviceNoConnected, Resources.String_MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            } catch (Exception) {
                MessageBox.Show(Resources.FirmwareUpgradeFailedLong, Resources.String_MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
