/*
 * Lists printable types for one category, accepts sessions and a database through write-only
 * properties, and creates printables by type.
 */
using System;

namespace ZenveNo.PrintWizard
{
  public interface IPrintableList
  {
    Category Category { get; }
    System.Type [] Printables { get;}
    ZenveNo.DatabaseInterface.ISession [] CurrentSessions { set; }
    ZenveNo.DatabaseInterface.ISession [] SortedSessions { set; }
    ZenveNo.DatabaseInterface.IDatabase Database { set; }
    IPrintable Create( System.Type type, bool doNotInitializeUnnessesarily);
  }
}
