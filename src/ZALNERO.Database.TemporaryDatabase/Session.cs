/*
 * Keeps one session in memory: its name, module and creation date are fixed at construction, tests
 * are held in a list and settings in a memory stream. Nothing is persisted, since Load, Save and
 * Dispose do nothing. The property bag is always empty and its indexer throws, and Client returns
 * null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.Database.TemporaryDatabase
{
    class Session : ISession
    {
        private readonly string name = "";
        private string platform = "";
        private string firmwareVersion = "";
        /// <summary>
        /// Both constructors overwrite this default with the date they are given.
        /// </summary>
        private readonly DateTime createDate = new DateTime();
        private DateTime lastModifiedDate = new DateTime();
        private readonly ModuleId module = ModuleId.None;
        private string moduleVersion = "";
        private readonly MemoryStream settingsStream = new MemoryStream();
        private readonly List<ITest> tests = new List<ITest>();

        #region ISession Members

        public Session(string sessionName, ModuleId moduleId, DateTime createdate)
        {
            // Initialize resets platform to an empty string, so the assignments after it must come
            // later to keep the given values.
            Initialize();
            platform = "";
            firmwareVersion = "";
            name = sessionName;
            module = moduleId;
            createDate = createdate;
        }

        public Session(string sessionName, ModuleId moduleId, DateTime createdate, string splatform)
        {
            Initialize();
            platform = splatform;
            firmwareVersion = "";
            name = sessionName;
            module = moduleId;
            createDate = createdate;
        }

        public override string ToString()
        {
            // Formats the creation date with the current culture's default date and time pattern.
            return (this.createDate.ToString());
        }

        private void Initialize()
        {
            moduleVersion = "1.0.0";
            firmwareVersion = "";
            platform = "";
            // Set once to the construction time; adding tests does not update it.
            lastModifiedDate = DateTime.Now;
        }

        public void ActivateCompressedData()
        {
            
        }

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

        /// <summary>
        /// Every read returns the same stream, so callers share its position and contents.
        /// </summary>
        public Stream Settings
        {
            get { return settingsStream; }
        }

        public void Load()
        {
            //Stub
        }

        public void Save()
        {
            //Stub
        }

        public IEnumerable<ITest> Tests
        {
            // Exposes the live list, so tests added later through NewTest show up in a sequence
            // obtained earlier.
            get { return tests; }
        }

        /// <summary>
        /// Names are not checked for uniqueness: two calls with the same name add two separate
        /// tests, and both are returned by Tests.
        /// </summary>
        public ITest NewTest(string testName)
        {
            ITest test = new TemporaryDatabase.Test(testName);
            tests.Add(test);
            return test;
        }

        public IClient Client
        {
            //stub
            get { return null; }
        }

        public IUser Creator
        {
            // Any read of Creator throws, so callers must not touch it on this session type.
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public event SessionRemovedDelegate SessionRemoved;

        public IEnumerable<string> PropertyNames
        {
            get { return new string[0]; }
        }

        /// <summary>
        /// Matches the empty PropertyNames: no name exists, so GetPropertyType returns null and the
        /// indexer throws for every name.
        /// </summary>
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

        public void Dispose()
        {
        }

        #endregion
    }
}
