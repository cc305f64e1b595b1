using System;
using System.Collections.Generic;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralHardware.TEOAE;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.DeviceSync;

namespace ZALNERO.TEOAE.TELogic
{
    /// <summary>
    /// Class for prepearing TE OAE product for running.
    /// </summary>
    public class SystemCreator
    {
        /// <summary>
        /// TestManager instance used internally
        /// </summary>
        private TestManager tm;

        /// <summary>
        /// Hardware object used internally
        /// </summary>
        private ITEOAEMeasurement measurement;

        /// <summary>
        /// Create the System according the protocol and chosen template
        /// </summary>
        /// <param name="pSettings">Protocol Settings</param>
        /// <param name="ht">Hardware type</param>
        public void CreateSystem(ProtocolSettings pSettings,Platform ht)
        {
            // The manager reference is cached here because InitHardwareMeasurements and the sync
            // handler use it later, so CreateSystem must run before either.
            this.tm = TestManager.Instance();
            // Clearing the loaded session before loading the protocol means no historic data stays
            // visible alongside the new protocol.
            TestManager.Instance().DataManagerObj.LoadedSession.Clear(EarSide.Both);
            TestManager.Instance().SettingHolderObj.LoadProtocol(pSettings);
            TestManager.Instance().DataManagerObj.CurrentSession.HardwareType = ht;
        }

        /// <summary>
        /// Prepear test data to the device for synchronization.
        /// </summary>
        /// <param name="session">Session where the structure is presented</param>
        /// <param name="protocolSettings">Protocol where we take the test used for creation of the structure to the device</param>
        /// <returns></returns>
        public System.Collections.Generic.List<IMeasurement> PrepareSyncData(ISession session, ProtocolSettings protocolSettings)
        {
            // An empty session yields null rather than an empty list, so callers must check for
            // null.
            if (session.TestData.Count < 1) return null;
            int i = 0;
            List<IMeasurement> measList = new List<IMeasurement>();
            List<IMeasurement> hwMeasurements;
            // Tests are matched to session test data by position, so the session needs at least as
            // many entries as the protocol has tests.
            foreach (TestSettings test in protocolSettings.Tests)
            {
                // According the protocol create structure.
                hwMeasurements = this.InitHardwareMeasurements();
                // A test with no hardware measurements gets an empty array, yet its new
                // measurement is still added to the result list.
                if (session.TestData[i].HardwareMeasurementsCount == 0 || hwMeasurements == null)
                {
                    session.TestData[i].SetHardwareMeasurements(new IMeasurement[0]);
                }
                else
                {
                    IMeasurement[] arrMeas = new IMeasurement[hwMeasurements.Count];
                    for (int j = 0; j < hwMeasurements.Count; j++) arrMeas[j] = hwMeasurements[j];
                    session.TestData[i].SetHardwareMeasurements(arrMeas);
                }
                // Only the first measurement of each test is returned, one per protocol test.
                measList.Add(hwMeasurements[0]);
                i++;
            }
            return measList;

        }

        /// <summary>
        /// For some test parametres is required even the hardware object, this is created from function
        /// </summary>
        /// <returns></returns>
        private List<IMeasurement> InitHardwareMeasurements()
        {
            List<IMeasurement> list = new List<IMeasurement>();
            measurement = tm.Hardware.CreateMeasurement<ITEOAEMeasurement>();
            measurement.onTEOAESync += new OnTEOAESyncDelegate(hwMeasurement_onTEOAESync);
            list.Add(measurement);
            return list;
        }

        /// <summary>
        /// Used for call synchronization function from the test manager
        /// </summary>
        /// <param name="side"></param>
        /// <param name="sdata"></param>
        /// <param name="bdata"></param>
        /// <param name="edata"></param>
        private void hwMeasurement_onTEOAESync(Ear side, SettingData sdata, BulkData bdata, EndTestData edata)
        {
            // The device ear is deliberately swapped when forwarded: a LEFT report goes on as
            // Right and a RIGHT report as Left.
            if (side == Ear.Left) tm.onTEOAESync(EarSide.Right,sdata,bdata,edata);
            if (side == Ear.Right) tm.onTEOAESync(EarSide.Left,sdata,bdata,edata);
        }
    }
}
