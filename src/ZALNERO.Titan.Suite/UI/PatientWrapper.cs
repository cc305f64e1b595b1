/*
 * Builds and tracks the WinForms controls for one patient and its combined sessions, and reports
 * which sessions the user marked to copy or remove. The constructor appends a label and check
 * boxes to a shared control list, one row for the patient and one for each session, and keeps the
 * boxes in three parallel lists. Once a database client is set, its session creation dates are
 * cached in sorted order. The status and copy boxes can then be refreshed from that cache.
 * Check-box events are turned into tri-state CopyStateChanged and RemoveStateChanged
 * notifications.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.DatabaseInterface;
using ISession = ZenveNo.DatabaseInterface.ISession;
using ZALNERO.Titan.Suite.UI.Properties;

namespace ZALNERO.Titan.Suite.UI
{
    internal class PatientWrapper
    {
        /// <summary>
        /// The patient whose sessions are shown; equality and hashing of the wrapper use only this
        /// object.
        /// </summary>
        IPatient patient;
        /// <summary>
        /// Holds the caller's control list only while the constructor runs, and is set to null
        /// afterwards.
        /// </summary>
        IList masterControls;
        Font patientFont;

        IClient databaseClient = null;
        /// <summary>
        /// Creation dates of all sessions known to the database client, kept sorted so BinarySearch
        /// in SessionExists and the database properties gives correct results.
        /// </summary>
        List<DateTime> sessionDates = new List<DateTime>();

        /// <summary>
        /// The status and copy lists gain one entry per session in the same order, so
        /// UpdateStatusCheckBoxes can pair them by index.
        /// </summary>
        List<CheckBoxWrapper> statusCheckBoxes = new List<CheckBoxWrapper>();
        List<CheckBoxWrapper> copyCheckBoxes = new List<CheckBoxWrapper>();
        /// <summary>
        /// The first entry is the patient-row box, with Session null; the rest are per-session
        /// boxes, with Patient null.
        /// </summary>
        List<CheckBoxWrapper> removeCheckBoxes = new List<CheckBoxWrapper>();

        /// <summary>
        /// Each row appends four controls. The patient row gets the name in patientFont, two empty
        /// labels and a remove box; each session row gets an indented label, a status box, a copy
        /// box and a remove box.
        /// </summary>
        public PatientWrapper(IList masterControls, IPatient patient, Font patientFont)
        {
            this.masterControls = masterControls;
            this.patient = patient;
            this.patientFont = patientFont;
            AddBlackLabel(patient.ToString(), AnchorStyles.Left, true);
            AddBlackLabel("", AnchorStyles.Left, true);
            AddBlackLabel("", AnchorStyles.Left, true);
            AddRemoveCheckBox(patient, null);
            foreach (ICombinedSession combSession in patient.CombinedSessions)
            {
                AddBlackLabel("    " + ToString(combSession), AnchorStyles.Left, false);
                AddStatusCheckBox(patient, combSession);
                AddCopyCheckBox(patient, combSession);
                AddRemoveCheckBox(null, combSession);
            }
            this.masterControls = null;
        }

        /// <summary>
        /// Builds gray, read-only labels for the patient and the given sessions. No check boxes are
        /// made, and the result is not tracked by any instance.
        /// </summary>
        public static Control[] AddSimpleView(IPatient patient, IEnumerable<ICombinedSession> sessions, Font patientFont)
        {
            List<Control> controls = new List<Control>();

            ZenveNo.UI.Label label = CreateLabel(patient.ToString(), AnchorStyles.Left, ZenveNo.UI.Label.PaintTypes.Gray);
            label.Font = patientFont;
            controls.Add(label);

            foreach (ICombinedSession session in sessions)
            {
                label = CreateLabel("    " + PatientWrapper.ToString(session), AnchorStyles.Left, ZenveNo.UI.Label.PaintTypes.Gray);
                controls.Add(label);
            }

            return controls.ToArray();
        }
        
        public IClient DatabaseClient
        {
            get
            {
                return databaseClient;
            }
            set
            {
                // Setting the client reloads the cached dates at once; setting null empties the
                // cache.
                databaseClient = value;
                ReadDatabaseSessionDates();
            }
        }

        public IPatient Patient
        {
            get { return patient; }
        }

        public IEnumerable<ICombinedSession> CombinedSessionsToCopy
        {
            get
            {
                foreach (CheckBoxWrapper cbw in copyCheckBoxes)
                    if (cbw.Master.Checked)
                        yield return cbw.Session;
            }
        }

        public IEnumerable<ICombinedSession> CombinedSessionsToRemove
        {
            get
            {
                foreach (CheckBoxWrapper cbw in removeCheckBoxes)
                    if (cbw.Master.Checked && cbw.Session != null)
                        yield return cbw.Session;
            }
        }

        public CheckState RemoveState
        {
            get
            {
                // The patient-row box counts here, so a checked patient with all sessions checked
                // yields Checked.
                return GetCheckedState(removeCheckBoxes);
            }
            set
            {
                foreach (CheckBoxWrapper cbw in removeCheckBoxes)
                    cbw.Master.CheckState = value;
            }
        }

        public void UndoRemove()
        {
            foreach (CheckBoxWrapper cbw in removeCheckBoxes)
                cbw.Master.Checked = false;
        }

        public CheckState CopyState
        {
            get
            {
                return GetCheckedState(copyCheckBoxes);
            }
            set
            {
                // Boxes disabled by UpdateStatusCheckBoxes, whose sessions are already in the
                // database, are forced unchecked whatever the requested state.
                foreach (CheckBoxWrapper cbw in copyCheckBoxes)
                    if (cbw.Master.Enabled)
                        cbw.Master.CheckState = value;
                    else
                        cbw.Master.CheckState = CheckState.Unchecked;
            }
        }

        public void UpdateStatusCheckBoxes()
        {
            // Reloads the date cache first, so the boxes reflect the database as it is now.
            ReadDatabaseSessionDates();
            int index = 0;
            foreach (CheckBoxWrapper cbw in statusCheckBoxes)
            {
                // A session found in the database gets a checked status box, and its copy box is
                // cleared and disabled; otherwise the copy box is enabled again.
                if (!SessionExists(cbw.Session.CreateDate))
                {
                    cbw.Master.CheckState = CheckState.Unchecked;
                    copyCheckBoxes[index].Master.Enabled = true;
                }
                else
                {
                    cbw.Master.CheckState = CheckState.Checked;
                    copyCheckBoxes[index].Master.Enabled = false;
                    copyCheckBoxes[index].Master.Checked = false;
                }
                index++;
            }
        }
        
        /// <summary>
        /// Uses the cache as last loaded and does not reload it; with no client every date returns
        /// false.
        /// </summary>
        public bool SessionExists(DateTime createDate)
        {
            int index = sessionDates.BinarySearch(createDate);
            return index >= 0;
        }

        public override bool Equals(object obj)
        {
            PatientWrapper pw = obj as PatientWrapper;
            if (pw == null)
                return false;
            return patient.Equals(pw.patient);
        }
 
        public override int GetHashCode()
        {
            return patient.GetHashCode();
        }

        #region Events

        public event CheckStateDelegate CopyStateChanged;
        public event CheckStateDelegate RemoveStateChanged;

        #endregion

        #region Internal static methods

        internal static string ToString(ICombinedSession combSession)
        {
            string format = GetSessionFormat(combSession.Side);
            // Year 1 is the DateTime default value, meaning the date is unknown. Time placeholders
            // are removed and date placeholders become the unknown-date text, so nothing is
            // formatted from the default value.
            if (combSession.CreateDate.Year == 1)
            {
                format = format.Replace("{1:t}", "");
                format = format.Replace("{1:d}", Resources.SessionDateTimeUnknown);
                format = format.Replace("{1:T}", "");
                format = format.Replace("{1:D}", Resources.SessionDateTimeUnknown);
            }
            // The resource format receives the protocol name as {0} and the creation date as {1}.
            return string.Format(format, combSession.ProtocolName, combSession.CreateDate);
        }

        /// <summary>
        /// Any Side value other than Left, Right or Both throws ArgumentException.
        /// </summary>
        internal static string GetSessionFormat(Side side)
        {
            switch (side)
            {
                case Side.Left:
                    return Resources.SessionLeft;
                case Side.Right:
                    return Resources.SessionRight;
                case Side.Both:
                    return Resources.SessionBoth;
                default:
                    throw new ArgumentException("Side not correct.");
            }
        }

        #endregion

        #region Private static methods

        static ZenveNo.UI.Label CreateLabel(string text, AnchorStyles anchor, ZenveNo.UI.Label.PaintTypes paintType)
        {
            return new ZenveNo.UI.Label()
            {
                Text = text,
                AutoSize = true,
                Anchor = anchor,
                PaintType = paintType,
                Margin = new System.Windows.Forms.Padding(6, 6, 6, 6),
            };
        }

        #endregion

        #region Private methods
     
        void AddBlackLabel(string text, AnchorStyles anchor, bool isPatient)
        {
            ZenveNo.UI.Label label = CreateLabel(text, anchor, ZenveNo.UI.Label.PaintTypes.Black);
            if (isPatient)
                label.Font = patientFont;
            masterControls.Add(label);
        }

        void AddStatusCheckBox(IPatient patient, ICombinedSession combSession)
        {
            ZenveNo.UI.CheckBox checkBox = new ZenveNo.UI.CheckBox()
            {
                Anchor = AnchorStyles.None,
                AutoSize = true,
                Checked = false,
                Enabled = false,
            };
            // Status boxes stay disabled; only UpdateStatusCheckBoxes changes their state.
            statusCheckBoxes.Add(new CheckBoxWrapper(patient, combSession, checkBox));
            masterControls.Add(checkBox);
        }

        void AddCopyCheckBox(IPatient patient, ICombinedSession session)
        {
            ZenveNo.UI.CheckBox checkBox = new ZenveNo.UI.CheckBox()
            {
                Anchor = AnchorStyles.None,
                AutoSize = true,
                Checked = false,
            };
            copyCheckBoxes.Add(new CheckBoxWrapper(patient, session, checkBox));
            checkBox.CheckedChanged += new EventHandler(checkBox_CopyCheckedChanged);
            masterControls.Add(checkBox);
        }

        void AddRemoveCheckBox(IPatient patient, ICombinedSession session)
        {
            ZenveNo.UI.CheckBox checkBox = new ZenveNo.UI.CheckBox()
            {
                Anchor = AnchorStyles.None,
                AutoSize = true,
                Checked = false,
            };
            removeCheckBoxes.Add(new CheckBoxWrapper(patient, session, checkBox));
            // The patient-row box gets a handler that cascades to all session boxes; session boxes
            // only report the new aggregate state.
            if (patient != null)
                checkBox.CheckedChanged += new EventHandler(checkBox_RemovePatientCheckedChanged);
            else
                checkBox.CheckedChanged += new EventHandler(checkBox_RemoveSessionCheckedChanged);

            masterControls.Add(checkBox);
        }

        void checkBox_RemoveSessionCheckedChanged(object sender, EventArgs e)
        {
            if (RemoveStateChanged != null)
                RemoveStateChanged(RemoveState);
        }

        /// <summary>
        /// Checking the patient box checks and locks every session remove box so they cannot be
        /// unchecked one by one; unchecking it clears and unlocks them again.
        /// </summary>
        void checkBox_RemovePatientCheckedChanged(object sender, EventArgs e)
        {
            ZenveNo.UI.CheckBox checkBox = (ZenveNo.UI.CheckBox)sender;
            bool checkState = checkBox.Checked;
            foreach (CheckBoxWrapper cbw in removeCheckBoxes)
                if (cbw.Session != null)
                {
                    cbw.Master.Checked = checkState;
                    cbw.Master.Enabled = !checkState;
                }
            if (RemoveStateChanged != null)
                RemoveStateChanged(RemoveState);
        }

        void checkBox_CopyCheckedChanged(object sender, EventArgs e)
        {
            if (CopyStateChanged != null)
                CopyStateChanged(CopyState);
        }

        #endregion

        #region Internal property

        internal bool AllSessionsInDatabase
        {
            get
            {
                // Without a client the answer is false, even for a patient with no sessions.
                if (databaseClient == null)
                    return false;
                ReadDatabaseSessionDates();
                // Returns false at the first session date missing from the sorted cache; a patient
                // with no sessions yields true when a client is set.
                foreach (ICombinedSession combSession in patient.CombinedSessions)
                {
                    int index = sessionDates.BinarySearch(combSession.CreateDate);
                    if (index < 0)
                        return false;
                }
                return true;
            }
        }

        internal bool SessionsToDeleteInDatabase
        {
            get
            {
                ReadDatabaseSessionDates();
                // The null-client check is inside the loop, so when no session is marked for
                // removal the result is true even without a client.
                foreach (ICombinedSession combSession in CombinedSessionsToRemove)
                {
                    if (databaseClient == null)
                        return false;
                    int index = sessionDates.BinarySearch(combSession.CreateDate);
                    if (index < 0)
                        return false;
                }
                return true;
            }
        }

        #endregion

        void ReadDatabaseSessionDates()
        {
            sessionDates.Clear();
            if (databaseClient != null)
            {
                // Rebuilds the cache from scratch, then sorts it; BinarySearch results are only
                // valid after this sort.
                foreach (ISession session in databaseClient.GetSessions(ModuleId.Invalid))
                    sessionDates.Add(session.CreateDate);
                sessionDates.Sort();
            }
        }

        /// <summary>
        /// Indeterminate stands for "nothing seen yet" until the first box is read. For example,
        /// checked, checked, unchecked gives Checked, then Checked, then returns Indeterminate at
        /// the third box. All unchecked gives Unchecked, and an empty list gives Unchecked.
        /// </summary>
        static CheckState GetCheckedState(IList<CheckBoxWrapper> checkBoxes)
        {
            if (checkBoxes.Count == 0)
                return CheckState.Unchecked;
            CheckState totalState = CheckState.Indeterminate;
            foreach (CheckBoxWrapper cbw in checkBoxes)
                if (cbw.Master.Checked)
                    if (totalState == CheckState.Unchecked)
                        return CheckState.Indeterminate;
                    else
                        totalState = CheckState.Checked;
                else if (totalState == CheckState.Checked)
                        return CheckState.Indeterminate;
                     else 
                        totalState = CheckState.Unchecked;
            return totalState;
        }

        /// <summary>
        /// Carries check marks over from a wrapper built earlier for the same patient. Entries are
        /// matched with IndexOf, which relies on CheckBoxWrapper.Equals: copy boxes match by
        /// patient and creation date, and session remove boxes match by creation date alone.
        /// </summary>
        internal void CopyCheckBoxesStatus(PatientWrapper oldWrapper)
        {
            foreach (CheckBoxWrapper cbw in copyCheckBoxes)
            {
                int index = oldWrapper.copyCheckBoxes.IndexOf(cbw);
                if (index != -1)
                    cbw.Master.Checked = oldWrapper.copyCheckBoxes[index].Master.Checked;
            }
            foreach (CheckBoxWrapper cbw in removeCheckBoxes)
            {
                int index = oldWrapper.removeCheckBoxes.IndexOf(cbw);
                if (index != -1)
                    cbw.Master.Checked = oldWrapper.removeCheckBoxes[index].Master.Checked;
            }
        }

        /// <summary>
        /// Pairs a check box with the patient and session it stands for: patient-row remove boxes
        /// have no session, session remove boxes have no patient, and status and copy boxes carry
        /// both.
        /// </summary>
        private struct CheckBoxWrapper
        {
            public readonly IPatient Patient;
            public readonly ICombinedSession Session;
            public readonly ZenveNo.UI.CheckBox Master;

            public CheckBoxWrapper(IPatient patient, ICombinedSession session, ZenveNo.UI.CheckBox master)
            {
                Patient = patient;
                Session = session;
                Master = master;
            }

            public override bool Equals(object obj)
            {
                if (obj.GetType() != typeof(CheckBoxWrapper))
                    return false;
                CheckBoxWrapper sessionRemove = (CheckBoxWrapper)obj;
                // With no session, the entry is the patient-row box and is compared by patient
                // only.
                if (Session == null)
                    return Patient.Equals(sessionRemove.Patient);
                // Session remove boxes carry no patient, so only the creation dates are compared.
                if (Patient == null)
                    return Session.CreateDate == sessionRemove.Session.CreateDate;
                return Patient.Equals(sessionRemove.Patient) && Session.CreateDate == sessionRemove.Session.CreateDate;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
    }
}
