namespace ZenveNo.DatabaseInterface
{
    /// <summary>
    /// The kind of database behind IDatabase. The number is handed to the print wizard's
    /// SetDatabase together with DatabaseIdentifier.
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>
        /// No database.
        /// </summary>
        None = -1,
        /// <summary>
        /// The standalone database on disk; DatabaseIdentifier is its folder.
        /// </summary>
        DiskDatabase = 0,
        /// <summary>
        /// A database host that runs the suite as one of its modules; DatabaseIdentifier is the
        /// database object itself.
        /// </summary>
        RemoteDatabase = 1,
        /// <summary>
        /// An outside database server reached through a handle; DatabaseIdentifier is that handle.
        /// </summary>
        ServerDatabase = 2
    }
}
