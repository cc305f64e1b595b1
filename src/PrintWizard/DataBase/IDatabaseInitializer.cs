/*
 * Takes an untyped reference through Init and exposes an IDatabase.
 */
using ZenveNo.DatabaseInterface;

namespace ZenveNo.PrintWizard.DataBase
{
    internal interface IDatabaseInitializer
    {
        void Init(object databaseReference);
        IDatabase Database { get;}
    }
}
