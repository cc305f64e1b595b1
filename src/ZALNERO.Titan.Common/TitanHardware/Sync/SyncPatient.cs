/*
 * Holds one client's personal data and the link to their recorded sessions, in one of two forms. A
 * client built from a device index entry has OnHardware true, and its name fields read "Unknown"
 * until LoadInfo reads the client file through the load/save strategy. A client created locally
 * has full data, no strategy and an empty session list. For device clients, session groups are
 * loaded through the strategy the first time CombinedSessions is read, then cached. The strategy
 * updates the file numbers in MetaData as it saves and removes data. Equality follows the unique
 * id, and falls back to comparing metadata for clients without an id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZenveNo.GeneralHardware.DeviceSync;
using System.Xml;
using ZenveNo.XmlTools;
using ZenveNo.IoTools;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal class SyncPatient : IPatient, IComparable<IPatient>, IComparable
    {
       /// <summary>
       /// Null for a device client until CombinedSessions is first read; a locally created client
       /// starts with an empty list.
       /// </summary>
       private List<ICombinedSession> combinedSessions;

        /// <summary>
        /// Marker that a client file may carry in place of a real id; LoadDataFromHardware replaces
        /// it with a fresh Guid.
        /// </summary>
        public static readonly Guid ChangedGuid = new Guid("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF");
        private static readonly Guid NullGuid = new Guid();

        private Guid guid = NullGuid;
        private string firstName;
        private string lastName;
        private string address;
        private string zip;
        private DateTime birthDate;
        private string phone;
        private string id;
        private PatientMetaData metaData;
        private string displayName;
        private bool onHardware;

         IPatientLoadSaveStrategy patientLoadSaveStrategy;

        /// <summary>
        /// Constructor used for reading data from hardware device.
        /// </summary>
        public SyncPatient(
            IPatientLoadSaveStrategy patientLoadSaveStrategy, 
            Guid guid,
            string displayName, object metaData)
        {
            this.patientLoadSaveStrategy=patientLoadSaveStrategy;
            this.guid = guid;
            // The shown name comes from the index entry, while the separate name fields stay
            // "Unknown" until LoadInfo loads the client file.
            this.displayName = displayName;
            this.firstName = "Unknown";
            this.lastName = "Unknown";
            this.address = "Unknown";
            this.zip = "Unknown";
            this.birthDate = new DateTime();
            this.phone = "Unknown";
            this.id = "Unknown";

            this.metaData = (PatientMetaData)metaData;
            combinedSessions = null;
            onHardware = true;
        }

        /// <summary>
        /// Constructor used for creating client data. 
        /// </summary>
        public SyncPatient(
            Guid guid,
            string firstName,
            string lastName,
            string address,
            string zip,
            DateTime birthDate,
            string phone,
            string id)
        {
            this.guid = guid;
            this.firstName = firstName;
            this.lastName = lastName;
            this.address = address;
            this.zip = zip;
            this.birthDate = birthDate;
            this.phone = phone;
            this.id = id;

            combinedSessions = new List<ICombinedSession>();
            metaData = new PatientMetaData();
            // The display name is the two names joined by one space, so "Ann" and "Lee" give "Ann
            // Lee". SaveList writes this string into the index.
            displayName = firstName + " " + lastName;
            onHardware = false;
        }

        public Guid UniqueId
        {
            get { return guid; }
        }

        public string FirstName
        {
            get { return firstName; }
            // Rebuilds the display name so that ToString and the index name written by SaveList
            // follow the change.
            set
            {
                firstName = value;
                displayName = firstName + " " + lastName;
            }
        }

        public string LastName
        {
            get { return lastName; }
            set
            {
                lastName = value;
                displayName = firstName + " " + lastName;
            }

        }

        public string Address
        {
            get { return address; }
            set { address = value; }
        }

        public string Zip
        {
            get { return zip; }
            set { zip = value; }
        }

        public DateTime BirthDate
        {
            get { return birthDate; }
            set { birthDate = value; }
        }
        
        public string Telephone
        {
            get { return phone; }
            set { phone = value; }
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public bool HasData
        {
            get
            {
                // True once the client has a session list file; the strategy sets this number back
                // to 0 when the last session is removed.
                return (metaData.SessionFileNumber != 0);
            }
        }

        public IList<ICombinedSession> CombinedSessions
        {
            get
            {
                // Any exception while loading is caught, and the list keeps whatever sessions were
                // added before it. Because the list already exists at that point, the null check
                // stops the load from being retried.
                try
                {
                    if(combinedSessions==null)
                    {
                        combinedSessions = new List<ICombinedSession>();

                        // LoadSessionList already skips sessions whose protocol file fails to
                        // load, so this loop sees only sessions that were built.
                        foreach(SyncCombinedSession syncSession in patientLoadSaveStrategy.LoadSessionList(this))
                        {
                            combinedSessions.Add(syncSession);       
                        }

                    }

                    
                }
                catch (Exception)
                {
                }
                return combinedSessions;
            }

        }

        public void RemoveCombinedSessions(IEnumerable<ICombinedSession> combinedSessions)
        {
            patientLoadSaveStrategy.RemoveCombinedSessions(this, combinedSessions);
        }


        /// <summary>
        /// Reports the OnHardware flag: a client read from the device counts as saved, and a
        /// locally created one does not until the flag is set.
        /// </summary>
        public bool ChangesSaved
        {
            get { return onHardware; }
        }

        public void LoadInfo()
        {
            if (!onHardware) return;
            patientLoadSaveStrategy.LoadPatient(this);
        }

        public bool OnHardware
        {
            get { return onHardware; }
            set { onHardware = value; }
        }

        public object MetaData
        {
            get { return metaData; }
            set { metaData = (PatientMetaData)value; }
        }

        /// <summary>
        /// Drops one entry from the cached list; the strategy calls this after it has deleted that
        /// session's files.
        /// </summary>
        public void RemoveCombinedSession(SyncCombinedSession cSession)
        {
            combinedSessions.Remove(cSession);
        }

        public void LoadDataFromHardware(Guid guid, string firstName, string lastName, string address, string zip,
            DateTime birthDate, string phone, string id)
        {
            // When the file carries ChangedGuid, a new Guid is created and stored both in this
            // client and in the local copy, so the check below passes.
            if (guid == ChangedGuid)
            {
                guid = this.guid = System.Guid.NewGuid();
            }
            // Otherwise the id in the client file must equal the id taken from the index entry.
            if (guid != this.guid)
            {
                throw new ArgumentException("Client unique id does not match the loaded file.");
            }
            this.firstName = firstName;
            this.lastName = lastName;
            this.address = address;
            this.zip = zip;
            this.birthDate = birthDate;
            this.phone = phone;
            this.id = id;
        }

        public override string ToString()
        {
            return displayName;
        }

        public override bool Equals(object obj)
        {
            // Requires the exact runtime type SyncPatient, then defers to the == operator.
            if (obj == null || obj.GetType() != typeof(SyncPatient))
                return false;
            return this == (SyncPatient)obj;
        }

        public override int GetHashCode()
        {
            // Uses only the id, so two clients with the same id hash alike whatever their metadata.
            return guid.GetHashCode();
        }

        public static bool operator !=(SyncPatient a, SyncPatient b)
        {
            return !(a == b);
        }

        public static bool operator ==(SyncPatient a, SyncPatient b)
        {
            // Rules are checked in order. The same reference is equal, and one null operand is
            // not. Two clients that both have NullGuid compare their metaData with ==. Equal ids
            // are equal. A device client with NullGuid matches by metaData. Anything else differs.
            // For example, two device entries with the same Guid but different metadata are equal.
            if (ReferenceEquals(a, b))
                return true;
            if ((object)a == null || (object)b == null)
                return false;
            if (a.guid == NullGuid && b.guid == NullGuid)
                return (a.metaData == b.metaData);

            if (a.guid == b.guid)
                return true;
            if (a.guid == NullGuid && a.onHardware)
                return (a.metaData == b.metaData);
            if (b.guid == NullGuid && b.onHardware)
                return (a.metaData == b.metaData);

            return false;
        }

        public bool HasIdentification { get { throw new NotSupportedException(); } }

        public IEnumerable<IXmlSession> XmlSessions { get { throw new NotSupportedException(); } }

        public int CompareTo(IPatient other) { throw new NotSupportedException(); }

        public int CompareTo(object obj) { throw new NotSupportedException(); }
    }
}
