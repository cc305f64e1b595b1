/*
 * Contract for reading and writing patients, their combined sessions, sessions and protocol data.
 * Lists come back as IEnumerable, and SavePatient passes a ref listChanged flag the implementation
 * can set. LoadProtocolData returns a protocol name and XML stream through out parameters, and
 * LoadSessionData returns a BinaryReader for a file id.
 */
using System.Collections.Generic;
using System.IO;
using ZenveNo.GeneralHardware.DeviceSync;

namespace ZALNERO.Titan.Common.TitanHardware.Sync {
  internal interface IPatientLoadSaveStrategy {
    IEnumerable<SyncPatient> LoadList();
    void SaveList(IEnumerable<SyncPatient> patients);
    void LoadPatient(SyncPatient patient);
    void SavePatient(SyncPatient patient, ref bool listChanged);
    void RemovePatient(SyncPatient patient);

    IEnumerable<SyncCombinedSession> LoadData();
    IEnumerable<SyncCombinedSession> LoadSessionList(SyncPatient patient);
    IEnumerable<SyncSession> LoadCombinedSession(SyncCombinedSession cSession);

    void LoadProtocolData(int fileId, out string protocolName, out Stream xmlData);
    void RemoveCombinedSessions(SyncPatient patient, IEnumerable<ICombinedSession> combinedSessions);

    BinaryReader LoadSessionData(int fileId);
  }
}
