using ZALNERO.DPOAE.Data.DPSettings;

namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// A test of the test manager started, stopped, finished or became the current test.
    /// </summary>
    public delegate void TestHandler(Test test);

    /// <summary>
    /// The last test of the protocol's run has finished.
    /// </summary>
    public delegate void ProtocolEndedHandler(ProtocolSettings protocolSettings);
}
