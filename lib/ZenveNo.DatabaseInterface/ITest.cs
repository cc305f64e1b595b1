using System.IO;

namespace ZenveNo.DatabaseInterface
{
    /// <summary>
    /// One test of a session: a name and the module's data stream.
    /// </summary>
    public interface ITest : IProperties
    {
        string Name { get; }
        Stream Data { get; }
    }
}
