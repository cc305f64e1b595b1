/*
 * Drives the calibration program's main page on simulated hardware through xUnit facts. It calls
 * the page's private click handlers by name and registers dialog answers before the call that
 * shows each dialog. Every fact runs inside Data() and a new CalibrationProgram, and both are
 * disposed when it ends. The failure facts put FailingCalibrationManager into the page's private
 * calibrationManager field by reflection, so the connect, write and read handlers meet exceptions.
 * The password facts go through SetPassword and clear the password in finally blocks, so a later
 * program start does not prompt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.HardwareCalibration;
using ZenveNo.UI.CalibrationUi;
using static Tests.Calibration.CalibrationProgram;

namespace Tests.Calibration
{
    /// <summary>
    /// The main page on the simulated hardware: connect, versions and dates, write and read the
    /// calibration, the .cal file, the next calibration date and contact, the password.
    /// </summary>
    public class MainPageTests
    {
        [Fact]
        public void ConnectingShowsVersionsAndCalibrationDates()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                // At the start only the main page is there, and the device is not found.
                Assert.EndsWith("Disconnected", program.Form.Text);

                // Connecting is what fills the version, date and part labels; before it the title
                // still ends in "Disconnected".
                program.ConnectSimulatedHardware();

                Assert.EndsWith("Connected", program.Form.Text);
                // The connected parts: the simulated device has the interface box and the probe.
                Assert.Equal("Shoulder box: Interface", Get<Label>(program.Form, "labelShoulderBox").Text);
                Assert.Equal("Probe: IPSI", Get<Label>(program.Form, "labelProbe").Text);
                // Both version strings come from the simulated device, so they change only if that
                // device's reported versions change.
                Assert.Equal("Hardware version: 1.00.0000", Get<Label>(program.Main, "labelHardwareVersion").Text);
                Assert.Equal("Firmware version: 1.05.0001.0000", Get<Label>(program.Main, "labelFirmwareVersion").Text);
                // The simulated device was never calibrated: its date reads as the device's default.
                Assert.Equal("Last calibration: " + new DateTime(1980, 1, 1).ToLongDateString(), Get<Label>(program.Main, "labelLastCalibrationDate").Text);
                // The next date here is exactly one year after the last one: 1980-01-01 gives
                // 1981-01-01.
                Assert.Equal("Next calibration: " + new DateTime(1981, 1, 1).ToLongDateString(), Get<Label>(program.Main, "labelNextCalibrationDate").Text);
                // Once connected, the connect button is off and writing to the hardware is
                // allowed.
                Assert.False(Get<Button>(program.Main, "buttonConnect").Enabled);
                Assert.True(Get<Button>(program.Main, "buttonWriteHw").Enabled);
            }
        }

        [Fact]
        public void ADeviceWhoseDspDoesNotBootInCalibrationModeIsLeftAndShownDisconnected()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                // The helper swaps in the failing manager before connecting, and Assert.Single
                // proves exactly one box was shown.
                var shown = ConnectToADeviceWhoseDspDoesNotBoot(program);

                Assert.Contains("did not boot in calibration mode", Assert.Single(shown));
                // After the failed connect the page is back in its disconnected state, so
                // connecting can be tried again.
                Assert.True(Get<Button>(program.Main, "buttonConnect").Enabled);
                Assert.False(Get<Button>(program.Main, "buttonWriteHw").Enabled);
                Assert.EndsWith("Disconnected", program.Form.Text);
                Assert.Equal("Probe: no hardware", Get<Label>(program.Form, "labelProbe").Text);
            }
        }

        [Fact]
        public void WritingTheCalibrationDatesItAndReadingShowsTheDate()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                program.ConnectSimulatedHardware();
                var shown = new List<string>();

                // Each answer is registered just before the handler that shows its box, so
                // shown[0] holds the write message and shown[1] the read message.
                AnswerMessageBox("OK", shown);
                Call(program.Main, "buttonWriteHw_Click", null, EventArgs.Empty);
                AnswerMessageBox("OK", shown);
                Call(program.Main, "buttonReadHw_Click", null, EventArgs.Empty);

                Assert.Contains("The calibration values were written to the device.", shown[0]);
                Assert.Contains("The calibration values were read from the device.", shown[1]);
                // The write stamps today's date on the device, and the read shows it as the last
                // calibration.
                Assert.Equal("Last calibration: " + DateTime.Today.ToLongDateString(), Get<Label>(program.Main, "labelLastCalibrationDate").Text);
            }
        }

        [Fact]
        public void AWriteThatFailsAndIsCancelledKeepsTheValuesChanged()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                program.ConnectSimulatedHardware();
                // Editing the contact counts as a changed value, which puts the asterisk into the
                // title.
                Get<TextBox>(program.Main, "textBoxContact").Text = "Service desk";
                // The failing manager goes in only after connecting, so the connect itself still
                // uses the working one.
                SetField(program.Main, "calibrationManager", new FailingCalibrationManager());
                var shown = new List<string>();

                // Cancel on the error box ends the write; the single message names the probe
                // because Save sets ErrorCodeSave.Probe before it throws.
                AnswerMessageBox("Cancel", shown);
                Call(program.Main, "buttonWriteHw_Click", null, EventArgs.Empty);

                Assert.Contains("Probe", Assert.Single(shown));
                // Nothing reached the device, so the title keeps its asterisk.
                Assert.StartsWith("Calibration* - ", program.Form.Text);
            }
        }

        [Fact]
        public void SaveAndOkWhoseWriteFailsAndIsCancelledKeepTheValuesChangedAndTheProgramOpen()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                program.ConnectSimulatedHardware();
                Get<TextBox>(program.Main, "textBoxContact").Text = "Service desk";
                var shown = new List<string>();

                // Each of the two calls gets its own failing manager.
                SetField(program.Main, "calibrationManager", new FailingCalibrationManager());
                AnswerMessageBox("Cancel", shown);
                Call(program.Form, "buttonSave_Click", null, EventArgs.Empty);
                Assert.StartsWith("Calibration* - ", program.Form.Text);

                SetField(program.Main, "calibrationManager", new FailingCalibrationManager());
                AnswerMessageBox("Cancel", shown);
                // OK would write and then close the program; after the cancelled failure it must
                // stay open.
                Call(program.Form, "buttonOK_Click", null, EventArgs.Empty);
                // DoEvents runs any pending close before Visible is checked, so a close that is
                // posted and not yet run cannot pass unnoticed.
                Application.DoEvents();
                Assert.True(program.Form.Visible);
                Assert.StartsWith("Calibration* - ", program.Form.Text);
                // One error box for each failed write: one from Save and one from OK.
                Assert.Equal(2, shown.Count);
            }
        }

        [Fact]
        public void AReadThatFailsIsNotReportedAsRead()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                program.ConnectSimulatedHardware();
                SetField(program.Main, "calibrationManager", new FailingCalibrationManager());
                var shown = new List<string>();
                // Holds the answer registered inside the handler, so it can be disposed once the
                // read returns.
                System.Windows.Forms.Timer next = null;

                // Each box is answered, and a box after it too.
                WhenShown(f => f.GetType().Name.Contains("MessageBox"), f =>
                {
                    shown.Add(MessageText(f));
                    Press(f, "OK");
                    // A second box is answered too, so the read handler cannot wait forever on a
                    // further box; Assert.Single below then proves that none appeared.
                    next = AnswerMessageBox("OK", shown);
                });
                Call(program.Main, "buttonReadHw_Click", null, EventArgs.Empty);
                // Disposing the timer stops the unused answer, so it cannot answer a box shown
                // later.
                next.Dispose();

                Assert.DoesNotContain("The calibration values were read from the device.", Assert.Single(shown));
            }
        }

        [Fact]
        public void ExportedCalFileImportsAgain()
        {
            using (var data = Data())
            using (var program = new CalibrationProgram())
            {
                program.ConnectSimulatedHardware();
                // The file goes into the folder provided by Data(), so it is removed with that
                // folder.
                string file = Path.Combine(data.Folder, "device.cal");

                // The save dialog is answered with this path before the handler opens it.
                AnswerFileDialog(file);
                Call(program.Main, "buttonSave_Click", null, EventArgs.Empty);

                var exported = new XmlDocument();
                exported.Load(file);
                Assert.Equal("TitanCalibrationData", exported.DocumentElement.Name);
                // Main unit, shoulder box, probe and cable: all are plugged in the simulated device.
                Assert.Equal(4, exported.DocumentElement.ChildNodes.OfType<XmlElement>().Count(data => data.LocalName == "Data"));

                var shown = new List<string>();
                AnswerFileDialog(file);
                Call(program.Main, "buttonImport_Click", null, EventArgs.Empty);
                // No answer is registered here, so importing the file that was just exported has
                // to pass without any box, and shown stays empty.
                Assert.Empty(shown);

                // Another file is refused with a message.
                File.WriteAllText(Path.Combine(data.Folder, "other.cal"), "not a calibration");
                AnswerFileDialog(Path.Combine(data.Folder, "other.cal"));
                AnswerMessageBox("OK", shown);
                Call(program.Main, "buttonImport_Click", null, EventArgs.Empty);
                Assert.Contains("The file is not a valid calibration file.", Assert.Single(shown));
            }
        }

        [Fact]
        public void NextCalibrationDateAndContactAreChangedValues()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                program.ConnectSimulatedHardware();
                // Read once: its properties follow the controls, which shows that editing them
                // writes straight through to the calibration information.
                var information = Get<ICalibrationInformation>(program.Main, "calibrationInformation");

                Get<DateTimePicker>(program.Main, "dateTimePickerNextCalibrationDate").Value = new DateTime(2031, 3, 4);
                Get<TextBox>(program.Main, "textBoxContact").Text = "Service desk";

                // Only the date is compared, because the picker's value can carry a time of day.
                Assert.Equal(new DateTime(2031, 3, 4), information.NextCalibrationDate.Date);
                Assert.Equal("Service desk", information.CalibrationContact);
                // Changed values mark the title until they are written.
                Assert.StartsWith("Calibration* - ", program.Form.Text);
            }
        }

        [Fact]
        public void ASetPasswordIsAskedForAtTheNextStart()
        {
            // The password is stored in settings that outlive a program instance, so the first
            // instance sets it and the later ones are asked for it at start.
            using (Data())
            {
                using (var program = new CalibrationProgram())
                {
                    // No password at first: the program starts without asking.
                    SetPassword(program, "", "secret");
                }
                try
                {
                    // A wrong password is refused and asked again; the right one opens the program.
                    var tries = new List<string>();
                    // Both tries happen during one showing of the prompt; the closing flag tells a
                    // refusal that closed the form from one that left it open.
                    WhenShown<PromptPasswordForm>(form =>
                    {
                        bool closing = false;
                        form.FormClosing += (sender, e) => closing = true;
                        Enter(form, "textBoxPassword", "wrong");
                        Press(form, "OK");
                        // "refused" here means the form stayed open and its result was not OK
                        // after the wrong password.
                        tries.Add(closing ? "closed" : form.DialogResult == DialogResult.OK ? "accepted" : "refused");
                        Enter(form, "textBoxPassword", "secret");
                        Press(form, "OK");
                        tries.Add(form.DialogResult == DialogResult.OK ? "accepted" : "refused");
                    });
                    using (var program = new CalibrationProgram())
                    {
                        Assert.Equal(new[] { "refused", "accepted" }, tries);
                        Assert.True(program.Form.Visible);
                    }

                    // Cancel closes the program.
                    WhenShown<PromptPasswordForm>(form => Press(form, "Cancel"));
                    using (var program = new CalibrationProgram())
                    {
                        // WaitFor polls until the form hides, because Cancel closes the program
                        // after the constructor has returned.
                        Assert.True(WaitFor(() => !program.Form.Visible));
                    }
                }
                finally
                {
                    // The finally block logs in with the password and sets it back to empty, so a
                    // failed assertion cannot leave a password for later runs.
                    WhenShown<PromptPasswordForm>(form => { Enter(form, "textBoxPassword", "secret"); Press(form, "OK"); });
                    using (var program = new CalibrationProgram())
                    {
                        SetPassword(program, "secret", "");
                    }
                }
            }
        }

        [Fact]
        public void ChangingThePasswordAgainAsksForTheNewOne()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                SetPassword(program, "", "first");
                try
                {
                    // The old password of the second change is the one set by the first.
                    Assert.False(SetPassword(program, "", "second"));
                    Assert.True(SetPassword(program, "first", "second"));
                }
                finally
                {
                    // Clears whichever password is set: if "second" was set, this call clears it
                    // and the next is refused and cancelled; if the test stopped at "first", this
                    // call is refused and the next one clears it.
                    SetPassword(program, "second", "");
                    SetPassword(program, "first", "");
                }
            }
        }

        [Fact]
        public void ThePasswordIsNotKeptAsItsHashCode()
        {
            using (Data())
            using (var program = new CalibrationProgram())
            {
                SetPassword(program, "", "secret");
                try
                {
                    var settings = Get<ILocalSettings>(program.Main, "localSettings");
                    // The value stored under Calibration/Password must differ from the XML form of
                    // the password string's hash code.
                    Assert.NotEqual(XmlConvert.ToString("secret".GetHashCode()), settings.Root.SelectSingleNode("Calibration/Password").InnerText);
                }
                finally
                {
                    SetPassword(program, "secret", "");
                }
            }
        }

        /// <summary>
        /// Changes the password through the main page's dialog; false when the dialog refused the
        /// old password and stayed open (it is then cancelled), null when it closed on the refusal.
        /// </summary>
        private static bool? SetPassword(CalibrationProgram program, string oldPassword, string newPassword)
        {
            // Stays null when the dialog closed on the refusal.
            bool? accepted = null;
            WhenShown<NewPasswordForm>(form =>
            {
                bool closing = false;
                form.FormClosing += (sender, e) => closing = true;
                Enter(form, "textBoxOldPassword", oldPassword);
                Enter(form, "textBoxNewPassword", newPassword);
                Enter(form, "textBoxConfirmNewPassword", newPassword);
                // Answers the confirmation box that follows an accepted change; it is registered
                // before OK is pressed.
                var answer = AnswerMessageBox("OK");
                Press(form, "OK");
                // An OK result gives true; otherwise a close gives null, and a dialog that stayed
                // open gives false.
                accepted = form.DialogResult == DialogResult.OK ? true : closing ? (bool?)null : false;
                // On a refusal the unused answer is disposed so that it cannot answer a later box,
                // and Cancel closes the dialog so the click handler can return.
                if (accepted != true)
                {
                    answer.Dispose();
                    Press(form, "Cancel");
                }
            });
            // The handler shows the dialog modally, and the WhenShown callback above fills it in
            // while it is open.
            Call(program.Main, "buttonChangePassword_Click", null, EventArgs.Empty);
            return accepted;
        }

        private static void Enter(Form form, string field, string text)
        {
            Get<TextBox>(form, field).Text = text;
        }

        /// <summary>
        /// Connects to the USB stand-in's device, whose DSP does not boot in calibration mode, and
        /// returns the messages shown.
        /// </summary>
        private static List<string> ConnectToADeviceWhoseDspDoesNotBoot(CalibrationProgram program)
        {
            // The name of the environment variable that the USB communication reads.
            string setting = ZenveNo.UsbCommunication.UsbCommunication.StandInDevice;
            string old = Environment.GetEnvironmentVariable(setting);
            try
            {
                // The value holds only for the connect below.
                Environment.SetEnvironmentVariable(setting, "3");
                SetField(program.Main, "calibrationManager", new FailingCalibrationManager());
                var shown = new List<string>();
                AnswerMessageBox("OK", shown);
                Call(program.Main, "buttonConnect_Click", null, EventArgs.Empty);
                return shown;
            }
            finally
            {
                // The old value is restored even when the connect throws; a null value removes the
                // variable if it was not set before.
                Environment.SetEnvironmentVariable(setting, old);
            }
        }

        private static void SetField(object target, string field, object value)
        {
            // Looks up a private instance field on the target's runtime type; when no field has
            // that name, GetField returns null and the call throws.
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// The calibration of a device that fails: its DSP does not boot in calibration mode, the
        /// probe's values are not saved and the values are not read.
        /// </summary>
        private sealed class FailingCalibrationManager : ICalibrationManager
        {
            public void SetCalibrationMode(bool calibrationModeOn)
            {
                // Turning calibration mode on or off fails as a DSP that did not boot, which the
                // connect path reports with the did-not-boot message.
                throw new DspNotBootedException("Calibration Mode");
            }

            public void Reload()
            {
                // Reload fails with a command error, so the read handler must not report the
                // values as read.
                throw new ZenveNo.StandardCommunication.CommandFailedException(0, 1);
            }

            public void Save()
            {
                // The error code is set before throwing so the page's message can name the failed
                // unit, the probe.
                ErrorCodeSave = ErrorCodeSave.Probe;
                throw new IOException("Error saving data: " + ErrorCodeSave);
            }

            public ErrorCodeSave ErrorCodeSave { get; set; }
        }
    }
}
