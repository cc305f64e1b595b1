/*
 * Exposes the General category's printable element types to the print host and builds an instance
 * of one on request. The host hands over a database and session arrays through write-only setters,
 * and Create reads those fields at call time, so they must be set before the elements that need
 * them are created. The constructor also migrates this assembly's user settings once after an
 * upgrade.
 */
using System;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard.GeneralPrintElements;

//
// This is a standard PrintAPI module,
// it defines the required PrintableList class that can create a list of printable elements.
//
namespace ZenveNo.PrintWizard.GeneralPrintElements {
    public class PrintElements : IPrintableList {

         #region IPrintableList Members

        public Category Category { 
            get { return Category.General; }
        }

        /// <summary>
        /// A new array is built on every read, so a caller can change it without affecting later
        /// reads; Create recognises each of these seven types.
        /// </summary>
        public Type[] Printables {
            get {
                return new Type[] { 
                    typeof(ClientInfo),
                    typeof(ClinicInfo),
                    typeof(Logo),
                    typeof(Text),
                    typeof(DateTime),
                    typeof(SessionDate),
                    typeof(ProtocolName) };
            }
        }

        /// <summary>
        /// The flag affects only ClinicInfo and ClientInfo: when it is true they are built without
        /// the database, otherwise they receive it. The session-based elements get whatever
        /// SortedSessions last stored, which is null if it was never set.
        /// </summary>
        public IPrintable Create(Type type, bool doNotInitializeUnnessesarily) {
            if (doNotInitializeUnnessesarily) {
                if (type == typeof(ClinicInfo)) {
                    return new ClinicInfo();
                }
                else if (type == typeof(ClientInfo)) {
                    return new ClientInfo();
                }
                else if (type == typeof(Logo)) {
                    return new Logo();
                }
                else if (type == typeof(Text)) {
                    return new Text();
                }
                else if (type == typeof(DateTime)) {
                    // DateTime here must be this namespace's print element, since the result is
                    // returned as IPrintable, which System.DateTime does not implement.
                    return new DateTime();
                }
                else if (type == typeof(SessionDate)) {
                    return new SessionDate(this.sortedSessions);
                }
                else if (type == typeof(ProtocolName)) {
                    return new ProtocolName(this.sortedSessions);
                }
            }
            else {
                if (type == typeof(ClinicInfo)) {
                    return new ClinicInfo(this.database);
                }
                else if (type == typeof(ClientInfo)) {
                    return new ClientInfo(this.database);
                }
                else if (type == typeof(Logo)) {
                    return new Logo();
                }
                else if (type == typeof(Text)) {
                    return new Text();
                }
                else if (type == typeof(DateTime)) {
                    return new DateTime();
                }
                else if (type == typeof(SessionDate)) {
                    return new SessionDate(this.sortedSessions);
                }
                else if (type == typeof(ProtocolName)) {
                    return new ProtocolName(this.sortedSessions);
                }
            }
            // An unlisted type, or null, matches no branch and yields null.
            return null;
        }

        /// <summary>
        /// These store the caller's array reference, not a copy, so later changes to that array are
        /// seen by the next Create.
        /// </summary>
        public ISession[] CurrentSessions {
            set {
                this.currentSessions = value;
            }
        }

        public ISession[] SortedSessions {
            set {
                this.sortedSessions = value;
            }
        }

        public IDatabase Database {
            set {
                this.database = value;
            }
        }
        #endregion

        private IDatabase database;
        private ISession[] currentSessions;
        private ISession[] sortedSessions;


        public PrintElements() {

            //
            // Gets the settings, and updates if they have been changed with a new product version
            //
            if( Properties.Settings.Default.UpgradeRequired ) {
                // UpgradeRequired defaults to True, so a user config without a saved value
                // triggers Upgrade, which brings forward the previous version's user values.
                // Clearing the flag and saving stops this from repeating on every construction.
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpgradeRequired = false;
                Properties.Settings.Default.Save();
            }

        }
    }
}
