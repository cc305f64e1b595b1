/*
 * Makes the five HIT print element types available and builds instances of them on request.
 * Printables lists the types, and Create matches a requested type against those same five. Create
 * returns either a bare instance or one built with the sorted session array. That array is held
 * here and set through SortedSessions.
 */
using System;
using ZenveNo.PrintWizard;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.HIT.HITTestUIPrint
{
    public class PrintElements : IPrintableList
    {
        public Category Category { get { return Category.HIT; } }
        public IPrintable Create(Type type, bool doNotInitializeUnnessesarily)
        {
            // When true, each element is constructed without sessions. Otherwise it receives
            // sortedSessions, which is null unless SortedSessions was assigned before this call.
            if (doNotInitializeUnnessesarily)
            {
                if (type == typeof(PrintUICommon)) return new PrintUICommon();
                else if (type == typeof(PrintUIResponseGainIOGraph)) return new PrintUIResponseGainIOGraph();
                else if (type == typeof(PrintUITable)) return new PrintUITable();
                else if (type == typeof(PrintUIResponseGainIOTable)) return new PrintUIResponseGainIOTable();
                else if (type == typeof(PrintUIReport)) return new PrintUIReport();				
            }
            else
            {
                if (type == typeof(PrintUICommon)) return new PrintUICommon(sortedSessions);
                else if (type == typeof(PrintUIResponseGainIOGraph)) return new PrintUIResponseGainIOGraph(sortedSessions);
                else if (type == typeof(PrintUITable)) return new PrintUITable(sortedSessions);
                else if (type == typeof(PrintUIResponseGainIOTable)) return new PrintUIResponseGainIOTable(sortedSessions);
                else if (type == typeof(PrintUIReport)) return new PrintUIReport(sortedSessions);
            }

            // Reached for any type outside the five handled above.
            return null;
        }
        public ISession[] CurrentSessions { get { return currentSessions; } set { currentSessions = value; } }
        public ISession[] SortedSessions { get { return sortedSessions; } set { sortedSessions = value; } }

        private IDatabase database;
        public IDatabase Database { get { return database; } set { database = value; } }
        
        private ISession[] currentSessions;
        private ISession[] sortedSessions;
        
        public Type[] Printables
        {
            get
            {
                // A type added here also needs a branch in both Create paths, or Create returns
                // null for it.
                return new Type[5] { typeof (PrintUICommon),      typeof (PrintUIResponseGainIOGraph),
                                     typeof (PrintUITable),       typeof (PrintUIResponseGainIOTable),
                                     typeof(PrintUIReport) };
            }
        }
    }
}
