/*
 * Compares the PC-controlled hardware, which finds no device, with the simulated hardware. Without
 * a device, Connect fails, the connection type stays None, reading Serial throws, and the licence
 * check throws DeviceNotFoundException. The simulated hardware reports Simulated, serial 1 and an
 * Impedance licence.
 */
using Xunit;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.GeneralHardware;
using ZenveNo.License;
using ZenveNo.License.Enumerators;
using ZenveNo.StandardCommunication;

namespace Tests.Device
{
    /// <summary>
    /// The suite falls back to the simulated hardware because the device is not found, and each
    /// hardware answers licence questions as its code says.
    /// </summary>
    public class HardwareChoiceTests
    {
        [Fact]
        public void RealDeviceIsNotFoundAndGrantsNoLicence()
        {
            // Unlike the other tests, this one uses no ProgramData scope, because it creates the
            // PC-controlled hardware and not the simulated one.
            IGeneralHardware hardware = TitanHwCreator.CreateHardware(PcConnectionType.PcControlled);

            Assert.Empty(hardware.DetectedHardware);
            Assert.False(hardware.Connect(0));
            Assert.Equal(ConnectionType.None, hardware.ConnectionType);
            Assert.Throws<HardwareNotConnectedException>(() => hardware.Serial);
            var license = hardware.GetInterface<ILicense>();
            Assert.Throws<DeviceNotFoundException>(() => license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE));
        }

        [Fact]
        public void SimulatedHardwareSaysSoAndLicensesWhatItSimulates()
        {
            using (new ProgramData(Simulation.DataFolder))
            {
                IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
                hardware.Connect(0);

                Assert.Equal(ConnectionType.Simulated, hardware.ConnectionType);
                // Serial is read after Connect, and the simulated device reports 1.
                Assert.Equal(1, hardware.Serial);
                Assert.True(hardware.GetInterface<ILicense>().IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.Impedance));
            }
        }
    }
}
