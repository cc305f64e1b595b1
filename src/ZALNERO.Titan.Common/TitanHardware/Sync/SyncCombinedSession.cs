/*
 * Groups the protocol file and the left and right data files of one recorded session on the
 * device. The constructor records which sides have data and at once loads the protocol name and
 * XML stream through the load/save strategy, so a protocol id that cannot be loaded makes
 * construction throw. ReadSessions asks the strategy to turn that XML into SyncSession objects and
 * caches them. ProcessData then feeds one side's data file to those cached sessions, so
 * ReadSessions must have been enumerated before ProcessData is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.XmlTools;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal class SyncCombinedSession : ICombinedSession
    {
        /// <summary>
        /// Null until ReadSessions first runs; after that it holds the list built from the protocol
        /// XML.
        /// </summary>
        private IEnumerable<SyncSession> sessions;

        readonly IPatientLoadSaveStrategy patientLoadSaveStrategy;

        private DateTime createDate;
        private string protocolName = "";
        private readonly int protocolFileId;
        private readonly int leftFileId;
        private readonly int rightFileId;
        private Side side;
        private Stream xmlData;

        /// <summary>
        /// Constructor used for reading data from hardware device. Loads the protocol xml data. 
        /// </summary>
        public SyncCombinedSession(IPatientLoadSaveStrategy patientLoadSaveStrategy, DateTime createDate,
            int protocolFileId, int leftFileId, int rightFileId)
        {
            this.patientLoadSaveStrategy = patientLoadSaveStrategy;

            this.createDate = createDate;
			this.protocolFileId = protocolFileId;
            this.leftFileId = leftFileId;
            this.rightFileId = rightFileId;
            // Side flags come from which file ids are nonzero: left 7 and right 0 give Side.Left
            // only, and two nonzero ids give Left | Right.
            if (leftFileId != 0) side |= Side.Left;
            if (rightFileId != 0) side |= Side.Right;

            patientLoadSaveStrategy.LoadProtocolData(protocolFileId, out protocolName, out xmlData);
        }

        #region WHATS NEEDED FOR SAVING


        public int ProtocolFileId { get { return protocolFileId; } }

        public int LeftFileId { get { return leftFileId; } }

        public int RightFileId { get { return rightFileId; } }

        public Stream XmlStream { get { return xmlData; } }

        public string ProtocolName { get {return protocolName; } }

        public DateTime CreateDate { get { return createDate; } set { createDate = value; } }

        public Side Side { get { return side; } }

        #endregion


        public IEnumerable<ISession> ReadSessions()
        {
            if (sessions == null)
            {
                // Copied into a List so that the lazy sequence from the strategy, which
                // decompresses the XML, runs only once.
                sessions = new List<SyncSession>(patientLoadSaveStrategy.LoadCombinedSession(this));
            }
            foreach (SyncSession session in sessions)
            {
                yield return session;
            }
        }

        public void ProcessData(IDeviceSync device, Side side)
        {
            DeviceSync syncDevice = (DeviceSync)device;
            BinaryReader reader;
            // Only a single side is accepted; a combined Left | Right value falls to the default
            // branch and throws.
            switch (side)
            {
                case Side.Left:
                    reader = patientLoadSaveStrategy.LoadSessionData(this.leftFileId);
                    break;
                case Side.Right:
                    reader = patientLoadSaveStrategy.LoadSessionData(this.rightFileId);
                    break;
                default:
                    throw new ArgumentException("Side not correct.");
            }
            foreach (SyncSession session in sessions)
            {
                // Picks the sessions whose Side includes the requested side. A session with Left |
                // Right asked for Left gives (Left & (Left | Right)) == Left, so it is processed.
                // Every matching session reads from the same reader in list order. The reader is
                // null when that side's file id is 0, and SyncSession ignores a null reader.
                if ((side & session.Side) == side)
                {
                    session.ProcessHardwareData(syncDevice, reader);
                }
              
            }

        }
    }
}
