/*
 * Exposes the VO print elements to the print wizard and creates them on request. The wizard reads
 * Printables for the three element types and calls Create with one of them. The quick path builds
 * a bare element. The full path passes SortedSessions, so that property must be set before Create
 * is called. CurrentSessions and Database are only stored here.
 */
namespace ZALNERO.VO.VOTestUIPrint
{
    using System;

    using ZenveNo.PrintWizard;
    using ZenveNo.DatabaseInterface;

    public class PrintElements : IPrintableList
    {
        private IDatabase database = null;
        private ISession[] currentSessions = null;
        private ISession[] sortedSessions = null;

        public PrintElements() { }

        #region IPrintableList Members

        public Category Category { get { return Category.VO; } }

        /// <summary>
        /// Returns a new element of the matching type, or null for any type not in Printables. When
        /// the flag is true, the element is built without sessions.
        /// </summary>
        public IPrintable Create(Type type, bool doNotInitializeUnnessarely)
        {
            if (doNotInitializeUnnessarely)
            {
                if (type == typeof(PrintUIImage))
                {
                    return new PrintUIImage();
                }
                if (type == typeof(PrintUIImageComments))
                {
                    return new PrintUIImageComments();
                }
                if (type == typeof(PrintUIReport))
                {
                    return new PrintUIReport();
                }
            }
            else
            {
                // These constructors receive whatever SortedSessions holds at the moment of the
                // call, including null.
                if (type == typeof(PrintUIImage))
                {
                    return new PrintUIImage(this.SortedSessions);
                }
                if (type == typeof(PrintUIImageComments))
                {
                    return new PrintUIImageComments(this.SortedSessions);
                }
                if (type == typeof(PrintUIReport))
                {
                    return new PrintUIReport(this.SortedSessions);
                }
            }
            return null;
        }

        public ISession[] CurrentSessions
        {
            get { return this.currentSessions; }
            set { this.currentSessions = value; }
        }

        public ISession[] SortedSessions
        {
            get { return this.sortedSessions; }
            set { this.sortedSessions = value; }
        }

        public IDatabase Database
        {
            get { return this.database; }
            set { this.database = value; }
        }

        public Type[] Printables
        {
            get
            {
                // A new array is built on each read, so callers cannot change the list kept by
                // this class.
                return new Type[] {
                    typeof(PrintUIImage),           
                    typeof(PrintUIImageComments),
                    typeof(PrintUIReport)};
            }
        }

        #endregion
    }
}
