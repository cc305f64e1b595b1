/*
 * Creates a standalone database from the string passed to Init; Database returns null until Init
 * has run.
 */
using ZenveNo.DatabaseInterface;
using ZALNERO.Database.StandaloneDatabaseInterface;

namespace ZenveNo.PrintWizard.DataBase
{
    public class StandaloneInitializer : IDatabaseInitializer
    {
        private IDatabase database;
        #region IDatabaseInitializer Members

        public void Init(object databaseReference)
        {
           // The reference must be a string or null; any other type makes this cast throw
           // InvalidCastException.
           database = new SAInterface((string)databaseReference);
        }

        public IDatabase Database
        {
            get { return database; }
        }

        #endregion
    }
}
