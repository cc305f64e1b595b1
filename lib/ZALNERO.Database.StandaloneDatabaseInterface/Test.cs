using System;
using System.IO;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.Database.StandaloneDatabaseInterface
{
    /// <summary>
    /// A test of a standalone session: its name and the module's data, saved with the session.
    /// </summary>
    internal class Test : ITest
    {
        private readonly string name;
        private readonly MemoryStream data;

        public Test(string testName)
        {
            name = testName ?? "";
            data = new MemoryStream();
        }

        public Test(string testName, byte[] storedData)
        {
            name = testName;
            data = new MemoryStream();
            data.Write(storedData, 0, storedData.Length);
            data.Position = 0;
        }

        #region ITest Members

        public string Name
        {
            get { return name; }
        }

        public Stream Data
        {
            get { return data; }
        }

        #endregion

        #region IProperties Members

        public bool PropertyExists(string propertyName)
        {
            return false;
        }

        /// <summary>
        /// Tests of this database have no properties.
        /// </summary>
        public object this[string propertyName]
        {
            get { throw new NotSupportedException("The property is not supported."); }
            set { throw new NotSupportedException("The property is not supported."); }
        }

        #endregion
    }
}
