namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>Probe status return codes</summary>
    public enum ProbeStatus
    {
        /// <summary>Indicates that system is disconnected</summary>
        Error = 0,

        /// <summary>Error: Probe is blocked</summary>
        Blocked = 1,

        /// <summary>Probe is in ear</summary>
        InEar = 2,

        /// <summary>Probe is sealed</summary>
        Seal = 3,

        /// <summary>Probe is waiting for application</summary>
        Ready = 4,

        /// <summary>Error: Probe is leaking</summary>
        Leaking = 5,

        /// <summary>Error: Probe is blocked by earwax</summary>
        Earwax = 6,

        /// <summary>Test has ended</summary>
        Testend = 7,

        /// <summary>Test is running</summary>
        Testing = 8,

        /// <summary>Error: Signal is too noisy</summary>
        TooNoisy = 9,
    }
}
