/*
 * Supplies in-memory ISession and ITest implementations that keep their values in readonly fields
 * and their XML in MemoryStreams. A Session is built either from a name, module and creation date,
 * with the other text fields set to "Unknown", or from another session. In the second case it
 * takes that session's values, copies its settings into its own stream and wraps each source test
 * in a new Test that copies the data the same way. Nothing is stored anywhere else: Load does
 * nothing and Save throws. On both types the property queries report no properties and the
 * indexers throw. Client and Creator are always null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;

namespace ZenveNo.PrintWizard
{
    namespace TemporaryDatabase
    {
        public class Session : ISession
        {
            private readonly DateTime createDate;
            private readonly string platform;
            private readonly string firmwareVersion;
            private readonly DateTime lastModifiedDate;
            private readonly ModuleId module;
            private readonly string moduleVersion;
            private readonly string name;

            /// <summary>
            /// Stays empty with the name-based constructor, so settings XML must be written into it
            /// before the session is converted.
            /// </summary>
            private readonly MemoryStream settingsStream = new MemoryStream();
            private readonly List<ITest> tests = new List<ITest>();

            public Session(string sessionName, ModuleId moduleId, DateTime createDate)
            {
                this.createDate = createDate;
                platform = "Unknown";
                firmwareVersion = "Unknown";
                // A new session counts as unchanged, so its change time equals its creation time.
                lastModifiedDate = createDate;
                module = moduleId;
                moduleVersion = "Unknown";
                name = sessionName;

            }

            public Session(ISession master)
            {
                createDate = master.CreateDate;
                platform = master.Platform;
                firmwareVersion = master.FirmwareVersion;
                lastModifiedDate = master.LastModifiedDate;
                module = master.Module;
                moduleVersion = master.ModuleVersion;
                name = master.Name;

                // The session keeps its own MemoryStream rather than holding on to the master's
                // stream.
                ZenveNo.Logic.Tools.IO.StreamTools.Copy(master.Settings, settingsStream);

                // Tests keep the master's order, and each one gets its own data stream through
                // Test(ITest).
                foreach (ITest test in master.Tests)
                {
                    tests.Add(new Test(test));
                }
            }

            public override string ToString()
        {
            // A session is shown by its creation date in the current culture's default format, not
            // by its name.
            return createDate.ToString();
        }

        #region ISession Members

        public string Name
        {
            get { return name; }
        }

        public ModuleId Module
        {
            get { return module; }
        }

        public string ModuleVersion
        {
            get { return moduleVersion; }
        }

        public string Platform
        {
            get { return platform; }
        }

        public string FirmwareVersion
        {
            get { return firmwareVersion; }
        }

        public DateTime CreateDate
        {
            get { return createDate; }
        }

        public DateTime LastModifiedDate
        {
            get { return lastModifiedDate; }
        }

        public Stream Settings
        {
            get { return settingsStream; }
        }

        /// <summary>
        /// All data is already in memory from construction, so there is nothing to load.
        /// </summary>
        public void Load()
        {
        }

        public void Save()
        {
            // There is no store behind this session, so saving is refused.
            throw new NotSupportedException();
        }

        public IEnumerable<ITest> Tests
        {
            get { return tests; }
        }

        /// <summary>
        /// The new test starts with an empty data stream and is appended, so it comes after all
        /// existing tests.
        /// </summary>
        public ITest NewTest(string testName)
        {
            ITest test = new Test(testName);
            tests.Add(test);
            return test;
        }

        public IClient Client
        {
            get { return null; }
        }

        public IUser Creator
        {
            get { return null; }
        }

        private SessionRemovedDelegate sessionRemoved;
        /// <summary>
        /// Handlers are kept in a private delegate via Delegate.Combine and Delegate.Remove.
        /// Removing a handler that was never added leaves the list unchanged.
        /// </summary>
        public event SessionRemovedDelegate SessionRemoved
        {
            add
            {
                sessionRemoved = (SessionRemovedDelegate)Delegate.Combine(sessionRemoved, value);
            }
            remove
            {
                sessionRemoved = (SessionRemovedDelegate)Delegate.Remove(sessionRemoved, value);
            }
        }
        #endregion

            public void ActivateCompressedData()
            {
            }

            #region IProperties Members

            public IEnumerable<string> PropertyNames
            {
                // A new empty array is returned each time, matching PropertyExists always
                // returning false.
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

            public object this[string propertyName]
            {
                get
                {
                    // Any property name throws, since the object keeps no properties.
                    throw new NotSupportedException("The property is not supported.");
                }

                set
                {
                    throw new NotSupportedException("The property is not supported.");
                }
            }

            #endregion

            #region IDisposable Members

            /// <summary>
            /// The memory streams are left open, so data stays readable after Dispose.
            /// </summary>
            public void Dispose()
            {
            }

            #endregion
        }

        /// <summary>
        /// Internal to the assembly. It pairs a name with a MemoryStream of the test's XML.
        /// </summary>
        class Test : ITest
        {
            protected readonly string testName;
            /// <summary>
            /// Data returns this same stream, so callers write the test's XML straight into it and
            /// later readers start from whatever position was left.
            /// </summary>
            protected MemoryStream dataStream = new MemoryStream();

            public Test(string TestName)
            {
                testName = TestName;
            }

            public Test(ITest master)
            {
                testName = master.Name;

                // The test gets its own stream, filled from the master's data, instead of sharing
                // the master's stream.
                ZenveNo.Logic.Tools.IO.StreamTools.Copy(master.Data, dataStream);
            }

            #region ITest Members

            public string Name
            {
                get { return testName; }
            }

            public System.IO.Stream Data
            {
                get { return dataStream; }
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

            /// <summary>
            /// The data stream stays open after Dispose.
            /// </summary>
            public void Dispose()
            {
            }

            #endregion
        }
    }
}
