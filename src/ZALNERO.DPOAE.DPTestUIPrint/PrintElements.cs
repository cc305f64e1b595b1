/*
 * Lists the DPOAE print elements offered to the print wizard and builds them on request. The host
 * sets SortedSessions on this object before calling Create with one of the types from Printables.
 * Create passes those sessions to the element's session constructor, unless the palette flag asks
 * for an element without data. CurrentSessions and Database are only stored here; this class never
 * reads them.
 */
using System;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard;

namespace ZALNERO.DPOAE.DPTestUIPrint
{
    /// <summary>
    /// The DPOAE print elements the print wizard offers.
    /// </summary>
    public class PrintElements : IPrintableList
    {
        /// <summary>
        /// Passed as is to every element built with data, so if it is still null at that moment the
        /// element receives null.
        /// </summary>
        private ISession[] sortedSessions;
        private ISession[] currentSessions;
        private IDatabase database;

        public Category Category
        {
            get { return Category.DPOAE; }
        }

        public Type[] Printables
        {
            get
            {
                // A new array is built on each call. Its four types are exactly the ones Create
                // checks for, so a type added here also needs a branch in both halves of Create.
                return new Type[] {
                    typeof(PrintUIDPGram),
                    typeof(PrintUIDPIO),
                    typeof(PrintUIDPTable),
                    typeof(PrintUIReport) };
            }
        }

        /// <summary>
        /// Elements for the designer palette are made without data; otherwise each is given the
        /// sorted sessions, which must be set beforehand. A type not in Printables gives null.
        /// </summary>
        public IPrintable Create(Type type, bool doNotInitializeUnnessesarily)
        {
            if (doNotInitializeUnnessesarily)
            {
                if (type == typeof(PrintUIDPGram))
                    return new PrintUIDPGram();
                if (type == typeof(PrintUIDPIO))
                    return new PrintUIDPIO();
                if (type == typeof(PrintUIDPTable))
                    return new PrintUIDPTable();
                if (type == typeof(PrintUIReport))
                    return new PrintUIReport();
            }
            else
            {
                if (type == typeof(PrintUIDPGram))
                    return new PrintUIDPGram(sortedSessions);
                if (type == typeof(PrintUIDPIO))
                    return new PrintUIDPIO(sortedSessions);
                if (type == typeof(PrintUIDPTable))
                    return new PrintUIDPTable(sortedSessions);
                if (type == typeof(PrintUIReport))
                    return new PrintUIReport(sortedSessions);
            }
            // Reached for any type not matched above, including a null type, in either mode.
            return null;
        }

        public ISession[] CurrentSessions
        {
            get { return currentSessions; }
            set { currentSessions = value; }
        }

        /// <summary>
        /// The sessions in chronologic order.
        /// </summary>
        public ISession[] SortedSessions
        {
            get { return sortedSessions; }
            set { sortedSessions = value; }
        }

        public IDatabase Database
        {
            get { return database; }
            set { database = value; }
        }
    }
}
