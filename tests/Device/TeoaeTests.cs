/*
 * Runs a simulated TEOAE test for two seconds with four frequency bands and checks what it raises.
 * The handlers keep the last probe status, the last bulk data and the end data, and they count the
 * running data events. The end event releases the wait.
 */
using System.Threading;
using Xunit;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.TEOAE;

namespace Tests.Device
{
    /// <summary>
    /// TEOAE on the simulated hardware.
    /// </summary>
    public class TeoaeTests
    {
        [Fact]
        public void SimulatedTeoaeRecordsAnEmissionThatPassesItsBands()
        {
            using (new ProgramData(Simulation.DataFolder))
            {
                IGeneralHardware hardware = TitanHwCreator.CreateSimulatedHardware();
                hardware.Connect(0);
                var teoae = hardware.CreateMeasurement<ITEOAEMeasurement>();
                teoae.MeasurementID = 3;
                teoae.StimulusLevel = 83;
                teoae.TestDuration = 2;
                teoae.DurationAsSeconds = true;
                teoae.NoOfBandsToPass = 3;
                // Each band runs from its start to 1.5 times the start, in integer math: 1000 to
                // 1500, 1500 to 2250, 2000 to 3000 and 3000 to 4500. Each band needs an SNR of 3,
                // and NoOfBandsToPass asks for 3 of the 4.
                foreach (int start in new[] { 1000, 1500, 2000, 3000 })
                {
                    teoae.AddbandCriteria(new TEBandSettings { startFreq = start, stopFreq = start * 3 / 2, SNR = 3 });
                }

                ProbesStatus probe = ProbesStatus.HasNotCheckedStatus;
                int running = 0;
                BulkData bulk = null;
                EndTestData end = null;
                var ended = new ManualResetEvent(false);
                teoae.onTEProbeStatus += status => probe = status;
                teoae.onTEDataReady += data => running++;
                teoae.onTEBulkData += data => bulk = data;
                teoae.onTEEndTest += data =>
                {
                    end = data;
                    ended.Set();
                };
                teoae.Activate();
                teoae.Start();

                Assert.True(ended.WaitOne(10000));
                Assert.Equal(ProbesStatus.NoError, probe);
                Assert.True(running >= 3);
                // The bulk data carries the MeasurementID set above, and its oaeList is as long as
                // FFTSize.
                Assert.Equal(3, bulk.iD);
                Assert.Equal(teoae.FFTSize, bulk.oaeList.Length);
                Assert.Equal(0x2000, end.passresult);
                Assert.True(end.reproducability > 50);
                // Running must already be false when the wait returns after the end event.
                Assert.False(teoae.Running);
            }
        }
    }
}
