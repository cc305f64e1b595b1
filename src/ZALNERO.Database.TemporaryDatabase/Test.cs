/*
 * Keeps one test in memory: the name is fixed at construction and the data lives in a memory
 * stream created for each instance. The property bag is always empty, its indexer throws, and
 * Dispose does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.Database.TemporaryDatabase
{
    public class Test : ITest
    {
        protected readonly string testName;
        /// <summary>
        /// Not readonly and protected, so a subclass can replace the stream that Data returns.
        /// </summary>
        protected MemoryStream testStream;

        #region ITest Members

        public Test(string TestName)
        {
            this.testName = TestName;
            testStream = new MemoryStream();
        }

        public string Name
        {
            get { return this.testName; }
        }

        public Stream Data
        {
            // Every read returns the same stream, so writers and readers share its position; a
            // reader must seek back to the start after writing.
            get { return this.testStream; }
        }

        #endregion

        #region IProperties Members

        public IEnumerable<string> PropertyNames
        {
            get { return new string[0]; }
        }

        public bool PropertyExists(string propertyName)
        {
            return false;
        }

        public Type GetPropertyType(string propertyName)
        {
            return null;
        }

        /// <summary>
        /// Throws for every name, read or write, matching PropertyExists, which always returns
        /// false.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                throw new NotSupportedException("The property is not supported.");
            }
            set
            {
                throw new NotSupportedException("The property is not supported.");
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
