using System;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard;

namespace ZALNERO.ABRIS.ABRISTestUIPrint
{
    /// <summary>
    /// Contains the ABRIS print elements for the print wizard.
    /// </summary>
    public class PrintElements : IPrintableList
    {
        private ISession[] sortedSessions;

        Category IPrintableList.Category
        {
            get { return Category.ABRIS; }
        }

        /// <summary>
        /// Elements for the designer's palette are made without data; otherwise each is given the
        /// sorted sessions (the elements show the last ABRIS session among them).
        /// </summary>
        IPrintable IPrintableList.Create(Type type, bool doNotInitializeUnnessarely)
        {
            if (doNotInitializeUnnessarely)
            {
                if (type == typeof(PrintUIABRISResult))
                    return new PrintUIABRISResult();
                if (type == typeof(PrintUIABRISSummary))
                    return new PrintUIABRISSummary();
                if (type == typeof(PrintUIABRISReport))
                    return new PrintUIABRISReport();
            }
            else
            {
                if (type == typeof(PrintUIABRISResult))
                    return new PrintUIABRISResult(sortedSessions);
                if (type == typeof(PrintUIABRISSummary))
                    return new PrintUIABRISSummary(sortedSessions);
                if (type == typeof(PrintUIABRISReport))
                    return new PrintUIABRISReport(sortedSessions);
            }
            return null;
        }

        /// <summary>
        /// Not kept: the elements draw from the sorted sessions only.
        /// </summary>
        public ISession[] CurrentSessions
        {
            set { }
        }

        /// <summary>
        /// The sessions in chronologic order.
        /// </summary>
        public ISession[] SortedSessions
        {
            set { sortedSessions = value; }
        }

        /// <summary>
        /// Not kept: the elements read their data from the sessions.
        /// </summary>
        public IDatabase Database
        {
            set { }
        }

        Type[] IPrintableList.Printables
        {
            get
            {
                return new Type[] { typeof(PrintUIABRISResult),
                    typeof(PrintUIABRISSummary),
                    typeof(PrintUIABRISReport) };
            }
        }
    }
}
