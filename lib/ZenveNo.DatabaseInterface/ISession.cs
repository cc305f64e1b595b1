using System;
using System.Collections.Generic;
using System.IO;

namespace ZenveNo.DatabaseInterface
{
    /// <summary>
    /// Raised when a session is removed from the database.
    /// </summary>
    public delegate void SessionRemovedDelegate(ISession session);

    /// <summary>
    /// A session of a module: its settings stream and its tests. Load reads what Save stored.
    /// </summary>
    public interface ISession : IProperties, IDisposable
    {
        string Name { get; }
        ModuleId Module { get; }
        string ModuleVersion { get; }
        string Platform { get; }
        string FirmwareVersion { get; }
        DateTime CreateDate { get; }
        DateTime LastModifiedDate { get; }
        Stream Settings { get; }
        IEnumerable<ITest> Tests { get; }
        ITest NewTest(string testName);
        void Load();
        void Save();
    }
}
