using System;
using System.Collections.Generic;
using ZenveNo.GeneralHardware.DeviceSync;

namespace ZenveNo.ModuleControlInterface
{
    /// <summary>
    /// Reason a module's test ended.
    /// </summary>
    public enum StopReason
    {
        none,
        NormalTermination,
        SoftTermination,
        HardTermination
    }

    /// <summary>
    /// Raised by a module when a test started through IModuleCombined has ended.
    /// </summary>
    public delegate void TestEndedDelegate(StopReason stopReason);

    /// <summary>
    /// A module's part in combined protocols: its protocols and their tests, run one by one by
    /// the suite.
    /// </summary>
    public interface IModuleCombined
    {
        IEnumerable<Guid> ProtocolList { get; }
        string GetProtocolName(Guid guid);
        IEnumerable<string> GetTestList(Guid guid);
        bool HasData(int testIndex);
        void StartTest(Side side, Guid protocolGuid, int testIndex);
        void ShowTest(Side side, Guid protocolGuid, int testIndex);
        void StopTest();
        void StopModule();
        void ReloadProtocols();
        event TestEndedDelegate TestEnded;
    }
}
