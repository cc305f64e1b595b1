using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZALNERO.Titan.Hardware.FirmwareUpdateTitan;
using ZenveNo.FirmwareUpdate.Titan;

namespace Tests.Firmware
{
    /// <summary>
    /// The firmware update program's jobs: detect, version check and flash, with no device and with
    /// the USB stand-in's one device (STANDIN_USB_DEVICE=3, the first product id TitanHardware opens).
    /// </summary>
    public class FirmwareUpdateTests
    {
        private const string Setting = ZenveNo.UsbCommunication.UsbCommunication.StandInDevice;

        /// <summary>
        /// Sets the stand-in's device setting and puts the old value back when disposed.
        /// </summary>
        private sealed class StandInDevice : IDisposable
        {
            private readonly string old = Environment.GetEnvironmentVariable(Setting);

            public StandInDevice(string productId)
            {
                Environment.SetEnvironmentVariable(Setting, productId);
            }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable(Setting, old);
            }
        }

        private static T Field<T>(MainForm form, string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void DetectWithNoDeviceListsNoneAndLeavesSendOff()
        {
            using (new StandInDevice(null))
            using (var form = new MainForm())
            {
                // The form detects at once, as at the program's start.
                Assert.Empty(Field<ComboBox>(form, "comboBoxHardware").Items);
                Assert.False(Field<Button>(form, "buttonSend").Enabled);
                Assert.Equal("No device found", Field<Label>(form, "labelFirmwareVersion").Text);
            }
        }

        [Fact]
        public void DetectWithTheStandInDeviceSelectsItAndChecksTheBundledFirmware()
        {
            using (new StandInDevice("3"))
            using (var form = new MainForm())
            {
                ComboBox hardware = Field<ComboBox>(form, "comboBoxHardware");
                TitanHardware titan = Assert.IsType<TitanHardware>(hardware.Items.Cast<object>().Single());
                Assert.True(titan.Detected);
                Assert.Same(titan, hardware.SelectedItem);
                // A bundled image exists for this hardware, so Send is offered with the versions shown.
                Assert.True(FirmwareUpgrader.CheckFirmwareVersion(titan));
                Assert.True(Field<Button>(form, "buttonSend").Enabled);
                Assert.StartsWith("1.00.", Field<Label>(form, "labelFileMcuVersion").Text);
                Assert.NotEqual("", Field<Label>(form, "labelFileDspVersion").Text);
            }
        }

        [Fact]
        public void FlashLoadsEveryBundledImageAndRunsToItsEnd()
        {
            using (new StandInDevice("0x100E"))
            {
                // As the suite joins them: the upgrader loads the bundled images into the hardware's
                // parts, then the hardware sends them.
                TitanHardware titan = (TitanHardware)TitanHardware.FindDevices().Single();
                var upgrader = new FirmwareUpgrader(titan.HardwareFirmwareVersion);
                upgrader.LoadFirmware(titan);
                Assert.NotNull(upgrader.FileFirmwareVersion);
                // Each of the five DSP images found its part by code type, and the MCU image loaded.
                Assert.All(titan.DspUpgrade, dsp => Assert.NotNull(dsp.FileFirmwareVersion));
                Assert.NotNull(titan.McuUpgrade.FileFirmwareVersion);

                // Any failure inside the sequence is retried and the last one thrown, so returning
                // with the device still detected means one whole pass reached its end.
                titan.Send();
                Assert.True(titan.Detected);
            }
        }

        [Fact]
        public void UnknownHardwareMajorVersionHasNoBundledFirmware()
        {
            // The suite's check treats this as an outdated system board and goes on.
            Assert.Throws<FirmwareVersionNotFoundException>(() => new FirmwareUpgrader(new Version(2, 0)).GetFileFirmwareVersion());
        }
    }
}
