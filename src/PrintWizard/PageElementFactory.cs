/*
 * Gathers the printable element lists from the general module and each test module and answers
 * type lookups over them. The constructor first assembles one session array: the current sessions,
 * followed by extra sessions picked from the current client by a strategy chosen in the settings.
 * It then gives that array, the database and the current sessions to every list. Lookups by Type
 * or by full type name scan the lists in the order they were added and stop at the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenveNo.PrintWizard.GeneralPrintElements;
using ZenveNo.PrintWizard.Logic;
using ZenveNo.PrintWizard.Properties;
using ZenveNo.DatabaseInterface;

namespace ZenveNo.PrintWizard
{
    internal class PageElementFactory
    {
        /// <summary>
        /// Numbering starts at 1, so the setting values 1, 2 and 3 map to these strategies; any
        /// other value, for example 0, falls through to NoSessions in CreateSortStrategy.
        /// </summary>
        private enum SessionSort { Newest = 1, Nearest, Exact }

        private readonly List<IPrintableList> interfaceCollection = new List<IPrintableList>();
        /// <summary>
        /// One array instance is built once and handed by reference to every printable list.
        /// </summary>
        private ISession[] sortedSessions;
        private bool licenseVO;


        ///-------------------------------------------------------------------
        ///    Constructor
        /// <summary> 
        ///     Initializes a new instance of the <see cref="PageElementFactory"/>. 
        /// </summary>
        /// <param name="manager">PrintManager</param>
        ///-------------------------------------------------------------------
        public PageElementFactory(PrintManager manager)
        {
            // SortSessions must run first: AddPrintables copies sortedSessions into each list, so
            // in the opposite order every list would receive null.
            SortSessions(manager);
            CreateElements(manager);
        }


        private void CreateElements(PrintManager manager)
        {
            string baseResourcePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Evrovex\";

            // The order of these calls sets the lookup order: if two lists claim the same type,
            // the list added earlier wins in Contains, CreateElement and FindList.
            AddPrintables(manager, new GeneralPrintElements.PrintElements());
            AddPrintables(manager, new ZALNERO.DPOAE.DPTestUIPrint.PrintElements());
            AddPrintables(manager, new ZALNERO.ABRIS.ABRISTestUIPrint.PrintElements());
            AddPrintables(manager, new ZALNERO.IMP.ImpTestUIPrint.PrintElements());
            AddPrintables(manager, new ZALNERO.TEOAE.TETestUIPrint.PrintElements());
            AddPrintables(manager, new ZALNERO.AUD.AUDTestUIPrint.PrintElements());
            AddPrintables(manager, new ZALNERO.HIT.HITTestUIPrint.PrintElements());
            AddPrintables(manager, new ZALNERO.VO.VOTestUIPrint.PrintElements());
            AddPrintables(manager, new ZALNERO.REM.REMTestUIPrint.PrintElements());
        }

        ///-------------------------------------------------------------------
        ///    AddPrintables
        /// <summary> 
        ///     Adds printable elements for test and other print elements to a collection
        ///     of <see cref="PrintableElements"/>.
        /// </summary>
        /// <param name="data">Data</param>
        /// <param name="printables">Printable Elements</param>
        ///-------------------------------------------------------------------
        private void AddPrintables(PrintManager data, IPrintableList printables)
        {
            // Each list is given the same database and the same current-session array as the
            // manager, not copies.
            printables.Database = data.Database;
            printables.CurrentSessions = data.CurrentISessionsList;
            printables.SortedSessions = sortedSessions;

            interfaceCollection.Add(printables);
        }


        public IEnumerable<IPrintableList> InterfaceCollection
        {
            get { return interfaceCollection; }
        }

        #region Public Methods

        /// <summary>
        /// Yields lazily, list by list, in the order the lists were added; a type claimed by two
        /// lists appears twice.
        /// </summary>
        public IEnumerable<Type> List()
        {
            foreach (var printInterface in interfaceCollection)
                foreach (var printable in printInterface.Printables)
                    yield return printable;

            yield break;
        }

        /// <summary>
        /// Compares Type references, so only the exact type matches; a derived or base type does
        /// not.
        /// </summary>
        public bool Contains(Type type)
        {
            foreach (var printInterface in interfaceCollection)
                foreach (var printable in printInterface.Printables)
                    if (type == printable)
                        return true;

            return false;
        }

        /// <summary>
        /// Matches on the full, namespace-qualified name; a short class name finds nothing.
        /// </summary>
        public bool Contains(string type)
        {
            foreach (IPrintableList printInterface in interfaceCollection)
                foreach (Type printable in printInterface.Printables)
                    if (type == printable.FullName)
                        return true;

            return false;
        }

        /// <summary>
        /// Delegates creation to the first list that claims the type and returns null when no list
        /// does.
        /// </summary>
        public IPrintable CreateElement(Type type, bool doNotInitializeUnnessasarily)
        {
            foreach (var printInterface in interfaceCollection)
                foreach (var printable in printInterface.Printables)
                    if (type == printable)
                        return printInterface.Create(type, doNotInitializeUnnessasarily);

            return null;
        }

        /// <summary>
        /// Passes the matching Type object, not the string, to Create, so the lists only ever
        /// receive Type arguments.
        /// </summary>
        public IPrintable CreateElement(string type, bool doNotInitializeUnnessasarily)
        {
            foreach (var printInterface in interfaceCollection)
                foreach (var printable in printInterface.Printables)
                    if (type == printable.FullName)
                        return printInterface.Create(printable, doNotInitializeUnnessasarily);

            return null;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns the first list that claims the type, or null when none does.
        /// </summary>
        protected virtual IPrintableList FindList(Type type)
        {
            foreach (var printInterface in interfaceCollection)
                foreach (var printable in printInterface.Printables)
                    if (type == printable)
                        return printInterface;

            return null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Current sessions go in first, so they lead the array; when there is no database, the
        /// result holds only them, and it is empty when there are no current sessions either.
        /// </summary>
        private void SortSessions(PrintManager data)
        {
            List<ISession> sessions = new List<ISession>();
            if (data.CurrentISessionsList != null)
                sessions.AddRange(data.CurrentISessionsList);
            
            if (data.Database != null)
            {
                ISessionSort strategy = CreateSortStrategy();

                // The strategy chooses among every session of the current client, fetched with
                // ModuleId.Invalid as the argument.
                SessionManager manager = new SessionManager(strategy, data.Database.CurrentClient.GetSessions(ModuleId.Invalid));
                // Guards against a null array, an empty array and a null first entry; when any
                // applies, SessionDate is left unset.
                if (data.CurrentISessionsList != null && data.CurrentISessionsList.Length > 0 && data.CurrentISessionsList[0] != null)
                    manager.SessionDate = data.CurrentISessionsList[0].CreateDate;
                
                // The modules to search are taken from the current sessions, so the picked
                // sessions follow the modules already in use.
                ModuleId[] modules = SessionManager.GetModules(data.CurrentISessionsList, true);
                // Picked sessions are appended after the current ones; nothing here removes a
                // session that appears in both.
                sessions.AddRange(manager.GetSessions(modules));
            }

            sortedSessions = sessions.ToArray();
        }

        private static ISessionSort CreateSortStrategy()
        {
            // The integer setting is cast straight to the enum, so any value outside 1 to 3
            // reaches the default branch.
            switch ((SessionSort) Settings.Default.SessionSort)
            {
                case SessionSort.Newest:
                    return new NewestSessions();
                case SessionSort.Nearest:
                    return new NearestSessions();
                case SessionSort.Exact:
                    return new ExactSessions();
                default:
                    return new NoSessions();
            }
        }

        #endregion
    }
}
