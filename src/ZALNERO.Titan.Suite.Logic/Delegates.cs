using System;

namespace ZALNERO.Titan.Suite.Logic
{
    /// <summary>
    /// Raised when the view of a collection must be brought up to date (its add button, its items).
    /// </summary>
    public delegate void UpdateDelegate();

    /// <summary>
    /// Asked before the combined protocols are deactivated; a handler sets cancel to keep them.
    /// </summary>
    public delegate void RequestDeactivateCombinedDelegate(ref bool cancel);

    /// <summary>
    /// Raised for a device session that a transfer skips, because the database already holds a
    /// session of that time.
    /// </summary>
    public delegate void SessionSkippedDelegate(DateTime createDate);
}
