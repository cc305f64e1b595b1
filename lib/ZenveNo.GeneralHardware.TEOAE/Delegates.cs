/*
 * Delegate types for the events of ITEOAEMeasurement, one for each event. OnTEOAESyncDelegate
 * bundles the ear with the settings, bulk data and end result of a test.
 */
namespace ZenveNo.GeneralHardware.TEOAE
{
    public delegate void OnTEDataReadyDelegate(RunningData data);

    public delegate void OnEndTestDelegate(EndTestData endTestData);

    public delegate void OnTEOAEProbeDelegate(ProbesStatus probeStatus);

    public delegate void OnTEOAEBulkDataDelegate(BulkData data);

    public delegate void OnTEOAEMessageDelegate(string message);

    public delegate void OnTEOAESyncDelegate(Ear side, SettingData settings, BulkData bulkData, EndTestData endTestData);

    public delegate void OnStartTestDelegate();
}
