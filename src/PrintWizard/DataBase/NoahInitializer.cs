/*
 * Opens a database through a native server handle: Init wraps the handle in a remote server
 * control and pairs it with a schema folder under the common application data directory. Database
 * returns null until Init has run, and each call to Init builds a new control and database.
 */
using System;
using ZenveNo.DatabaseInterface;
using ZALNERO.Database.NOAHDatabaseInterface;
using ZALNERO.Database.StandaloneDatabaseInterface;

namespace ZenveNo.PrintWizard.DataBase
{
    class NoahInitializer : IDatabaseInitializer
    {
        private RemoteServerControl noahServer;
        private IDatabase database;

        #region IDatabaseInitializer Members

        public void Init(object databaseReference)
        {
            // The reference must be a boxed IntPtr; any other object makes this unboxing cast
            // throw InvalidCastException.
            noahServer = new RemoteServerControl((IntPtr)databaseReference);
            var schemaPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Evrovex\Print Wizard";
            database = new NOAHInterface(noahServer, schemaPath);
        }

        public IDatabase Database
        {
            get { return database; }
        }

        #endregion
    }
}
