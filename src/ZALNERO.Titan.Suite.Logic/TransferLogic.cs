using System;
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.ModuleControlInterface;
using ZALNERO.Titan.SuiteData;

using ModuleId = ZenveNo.DatabaseInterface.ModuleId;

namespace ZALNERO.Titan.Suite.Logic
{
    /// <summary>
    /// Copies the sessions recorded on the device into the database: each module whose tests a
    /// device session holds prepares its part, reads the device data of the left and then the right
    /// ear, and saves it as a session of the client.
    /// </summary>
    public class TransferLogic
    {
        private readonly MainLogic mainLogic;
        private IGeneralHardware hardware;

        public TransferLogic(MainLogic mainLogic)
        {
            this.mainLogic = mainLogic;
        }

        public void SetHardware(IGeneralHardware hardware)
        {
            this.hardware = hardware;
        }

        private IDeviceSync DeviceSync
        {
            get { return hardware == null || !hardware.Connected ? null : hardware.GetInterface<IDeviceSync>(); }
        }

        /// <summary>
        /// The device's client that is the database's current client (the same unique id), with the
        /// sessions the database does not hold yet; null without a connected device or when the
        /// device does not hold the current client.
        /// </summary>
        public ClientHolder FindQuickTransferClient()
        {
            IDeviceSync device = DeviceSync;
            if (device == null || mainLogic.Database == null)
                return null;

            IClient currentClient = mainLogic.Database.CurrentClient;
            if (currentClient == null)
                return null;

            device.PatientList.Load();
            foreach (IPatient patient in device.PatientList.Clients)
            {
                if (patient.UniqueId == currentClient.UniqueId)
                {
                    ClientHolder holder = new ClientHolder(currentClient, patient, patient.CombinedSessions);
                    holder.RemovedExistingSessions();
                    return holder;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies the client's sessions into its database client.
        /// </summary>
        public void DoTransfer(ClientHolder client)
        {
            DoTransfer(new[] { client }, null);
        }

        /// <summary>
        /// Copies each client's sessions into its database client. A session whose time the
        /// database client already holds is skipped and reported.
        /// </summary>
        public void DoTransfer(IEnumerable<ClientHolder> clients, SessionSkippedDelegate sessionSkipped)
        {
            IDeviceSync device = DeviceSync;
            foreach (ClientHolder client in clients)
            {
                List<ICombinedSession> sessions = new List<ICombinedSession>(client.Sessions);
                // Reads the session times the database holds now.
                client.RemovedExistingSessions();
                foreach (ICombinedSession session in sessions)
                {
                    if (client.SessionExists(session.CreateDate))
                    {
                        if (sessionSkipped != null)
                            sessionSkipped(session.CreateDate);
                        continue;
                    }
                    TransferSession(device, client.DatabaseClient, session);
                }
            }
        }

        /// <summary>
        /// Sessions of a module the suite does not have are left on the device.
        /// </summary>
        private static void TransferSession(IDeviceSync device, IClient databaseClient, ICombinedSession cSession)
        {
            var modules = new Dictionary<ModuleId, IModuleSync>();
            foreach (var session in cSession.ReadSessions())
            {
                IModuleSync moduleSync = MainData.Instance.GetModuleSync(session.ModuleId);
                if (moduleSync == null)
                    continue;
                moduleSync.PrepareSyncData(session);
                if (!modules.ContainsKey(session.ModuleId))
                    modules.Add(session.ModuleId, moduleSync);
            }

            foreach (var module in modules.Values)
                module.CurrentSide = Side.Left;
            cSession.ProcessData(device, Side.Left);
            foreach (var module in modules.Values)
                module.CurrentSide = Side.Right;
            cSession.ProcessData(device, Side.Right);

            foreach (var module in modules.Values)
                module.SaveToDatabase(databaseClient, cSession.CreateDate);
        }
    }
}
