/*
 * Holds a database handed in at construction; Init adopts the reference it receives only while no
 * database is held, so a database set earlier is never replaced.
 */
using ZenveNo.DatabaseInterface;

namespace ZenveNo.PrintWizard.DataBase
{
    internal class MiaInitializer : IDatabaseInitializer
    {
        private IDatabase database;
        #region IDatabaseInitializer Members

        public MiaInitializer(IDatabase database)
        {
            this.database = database;
        }

        public void Init(object databaseReference)
        {
            if (database == null)
            {
                // The "as" cast yields null for a reference that is not an IDatabase, leaving
                // Database null.
                database = databaseReference as IDatabase;
            }
        }

        public IDatabase Database
        {
            get { return database; }
        }

        #endregion
    }
}
