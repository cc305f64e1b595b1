namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Enumerates protocol origins as either user-defined or factory-
    /// defined.
    /// </summary>
    public enum ProtocolType
    {
        /// <summary>Indicates that the protocol is the undefined state.</summary>
        Undefined = 0,

        /// <summary>User-defined protocol.</summary>
        User = 1,

        /// <summary>Factory-defined protocol.</summary>
        Factory = 2
    }
}
