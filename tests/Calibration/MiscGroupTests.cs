/*
 * Exercises the Misc group's pages on the simulated hardware. Each fact connects, opens pages with
 * program.Show<T>, calls their private click handlers by name and checks the controls or the
 * device, answering message boxes and file dialogs ahead of time. The facts that build the program
 * with serviceMode: true see the Calibration Data page and the serial-number and shoulder-box
 * groups, which the normal program leaves out. Device values are checked by switching to another
 * page and back, or by reading the hardware interface directly. The last fact shows the cable
 * programming dialog with an empty transducer list and no answers registered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using ZALNERO.Titan.CalibrationTitan.Miscellaneous;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.UI.CalibrationUi.Hardware;
using ZenveNo.UI.CalibrationUi.Impedance;
using static Tests.Calibration.CalibrationProgram;

namespace Tests.Calibration
{
    /// <summary>
    /// The misc group: hardware service, screen capture, protocol backup, raw calibration data
    /// (service mode) and Bluetooth, on the simulated hardware.
    /// </summary>
    public class MiscGroupTests
    {
        [Fact]
        public void ServicePageFormatsSetsClockPowerTimersAndPrinter()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                program.ConnectSimulatedHardware();
                // Without service mode the group has no Calibration Data page.
                Assert.Equal(new[] { "Service", "Screen Capture", "Protocol Backup", "Bluetooth" }, program.Group("Misc"));

                var service = program.Show<HardwareService>();
                // Serial numbers and the shoulder box type are for service mode.
                Assert.False(Get<GroupBox>(service, "groupBoxChangeSerial").Visible);
                Assert.False(Get<GroupBox>(service, "groupBoxSholderBoxType").Visible);

                var shown = new List<string>();
                AnswerMessageBox("Yes", shown);
                // Yes confirms the format, and the question is the only box shown.
                Call(service, "buttonFormat_Click", null, EventArgs.Empty);
                Assert.Contains("Are you sure you want to format?", Assert.Single(shown));

                Call(service, "buttonClockSet_Click", null, EventArgs.Empty);
                Assert.Equal("Clock error: <5 s", Get<Label>(service, "labelClockError").Text);

                // The device's power timers (2 and 5 minutes) are shown, set and set back to defaults.
                var powerDown = Get<ComboBox>(service, "comboBoxPowerDown");
                var powerOff = Get<ComboBox>(service, "comboBoxPowerOff");
                // Indexes 2 and 5 are the device's values as the page reads them on connecting.
                Assert.Equal(2, powerDown.SelectedIndex);
                Assert.Equal(5, powerOff.SelectedIndex);
                powerDown.SelectedIndex = 4;
                Call(service, "buttonSetPowerDown_Click", null, EventArgs.Empty);
                powerOff.SelectedIndex = 10;
                Call(service, "buttonSetPowerOff_Click", null, EventArgs.Empty);
                // Switching away and back makes the boxes show the device's values again, so 4 and
                // 10 prove that the set calls reached it.
                program.Show<ScreenCapture>();
                program.Show<HardwareService>();
                Assert.Equal(4, powerDown.SelectedIndex);
                Assert.Equal(10, powerOff.SelectedIndex);
                // The standard values bring both boxes back to 2 and 5.
                Call(service, "buttonSetStandard_Click", null, EventArgs.Empty);
                program.Show<ScreenCapture>();
                program.Show<HardwareService>();
                Assert.Equal(2, powerDown.SelectedIndex);
                Assert.Equal(5, powerOff.SelectedIndex);

                Call(service, "buttonClearPrinter_Click", null, EventArgs.Empty);
                // The hardware object is a private field of the form; its setup interface is read
                // directly to check the printer change.
                var setup = Get<IGeneralHardware>(program.Form, "hardware").GetInterface<IHardwareSetup>();
                // Load reads the setup from the device again, so the printer entry reflects the
                // clear.
                setup.Load();
                Assert.Equal(new byte[6], (byte[])setup["PrinterMac"]);
            }
        }

        [Fact]
        public void ServicePageSetsSerialNumbersAndShoulderBoxTypeInServiceMode()
        {
            using (Data())
            using (var program = new CalibrationProgram(serviceMode: true))
            {
                program.ConnectSimulatedHardware();
                var service = program.Show<HardwareService>();
                Assert.True(Get<GroupBox>(service, "groupBoxChangeSerial").Visible);

                var units = Get<ComboBox>(service, "comboBoxUnits");
                units.SelectedItem = UnitType.Probe;
                Get<TextBox>(service, "textBoxSerialNumber").Text = "4711";
                Call(service, "buttonSetSN_Click", null, EventArgs.Empty);
                // Selecting another unit and then the probe again reloads the serial box, so
                // "4711" shows that the number was stored.
                units.SelectedItem = UnitType.TitanMainUnit;
                units.SelectedItem = UnitType.Probe;
                Assert.Equal("4711", Get<TextBox>(service, "textBoxSerialNumber").Text);

                var type = Get<ComboBox>(service, "comboBoxShoulderBoxType");
                Assert.Equal(ShoulderBoxStatus.Interface, type.SelectedItem);
                type.SelectedItem = ShoulderBoxStatus.Impedance;
                // Yes confirms the change of the shoulder box type.
                AnswerMessageBox("Yes");
                Call(service, "buttonSetShoulderBoxType_Click", null, EventArgs.Empty);
                Assert.Equal(ShoulderBoxStatus.Impedance, Get<IGeneralHardware>(program.Form, "hardware").GetInterface<IProbeShoulderBoxStatus>().ShoulderBoxStatus);
                Assert.Equal("Shoulder box: Imp", Get<Label>(program.Form, "labelShoulderBox").Text);
                // The type change counts as a changed value, so the title gets its asterisk.
                Assert.StartsWith("Calibration* - ", program.Form.Text);
            }
        }

        [Fact]
        public void ScreenCaptureProtocolBackupCalibrationDataAndBluetooth()
        {
            using (var data = Data())
            using (var program = new CalibrationProgram(serviceMode: true))
            {
                program.ConnectSimulatedHardware();
                Assert.Equal(new[] { "Service", "Screen Capture", "Protocol Backup", "Calibration Data", "Bluetooth" }, program.Group("Misc"));

                var capture = program.Show<ScreenCapture>();
                Call(capture, "buttonCapture_Click", null, EventArgs.Empty);
                // The status label reports the capture as soon as the handler returns.
                Assert.StartsWith("The device saved its screen", Get<Label>(capture, "labelStatus").Text);

                // The protocols go to a file and come back from it.
                var backup = program.Show<ProtocolBackup>();
                string protocols = Path.Combine(data.Folder, "protocols.bak");
                AnswerFileDialog(protocols);
                Call(backup, "buttonBackupProtocol_Click", null, EventArgs.Empty);
                var file = new XmlDocument();
                file.Load(protocols);
                Assert.Equal("TitanProtocolBackup", file.DocumentElement.LocalName);
                var shown = new List<string>();
                // The restore asks first; the callback records the question and registers the
                // open-file answer for the dialog that follows Yes.
                WhenShown(f => f.GetType().Name.Contains("MessageBox"), f =>
                {
                    shown.Add(MessageText(f));
                    AnswerFileDialog(protocols);
                    Press(f, "Yes");
                });
                Call(backup, "buttonRestoreProtocols_Click", null, EventArgs.Empty);
                // Only the warning box appears; the restore itself shows none.
                Assert.Contains("Data in the session will be deleted.", Assert.Single(shown));

                // Raw calibration data of the main board (service mode).
                var raw = program.Show<CalibrationData>();
                string mainBoard = Path.Combine(data.Folder, "mainboard.bin");
                AnswerFileDialog(mainBoard);
                // This handler saves the main board's raw calibration data to the chosen file.
                Call(raw, "button1_Click", null, EventArgs.Empty);
                Assert.True(File.Exists(mainBoard));

                // Bluetooth: the pairings are cleared after the question.
                var bluetooth = program.Show<BlueToothSettings>();
                Assert.True(Get<GroupBox>(bluetooth, "groupBoxBaudrate").Visible);
                // The baud rate box holds int values, so the item compares equal to 115200.
                Assert.Equal(115200, Get<ComboBox>(bluetooth, "comboBoxBaudRate").SelectedItem);
                shown.Clear();
                // Answering the question registers an OK for the result box that follows, so
                // shown[0] holds the question and shown[1] the result.
                WhenShown(f => f.GetType().Name.Contains("MessageBox"), f =>
                {
                    shown.Add(MessageText(f));
                    AnswerMessageBox("OK", shown);
                    Press(f, "Yes");
                });
                Call(bluetooth, "buttonClearParing_Click", null, EventArgs.Empty);
                Assert.Equal(2, shown.Count);
                Assert.Contains("All Bluetooth pairings have been removed.", shown[1]);
            }
        }

        [Fact]
        public void ProgramCableDialogWithNothingToProgramIsSkipped()
        {
            // An empty transducer array leaves nothing to program.
            using (var form = new ZenveNo.UI.CalibrationUi.Audiometer.ProgramCableForm(new ZenveNo.GeneralHardware.Audiometer.OutputTransducer[0]))
            {
                // No answer is registered, so the dialog has to close by itself; its result is not
                // OK.
                Assert.NotEqual(DialogResult.OK, form.ShowDialog());
            }
        }
    }
}
