/*
 * Lists the patients on a connected device that hold data as rows of a table, each with copy and
 * remove choices, and keeps two three-state header boxes in step with those rows. Initialize
 * supplies the database, client search and module handlers. SetHardware then attaches or detaches
 * the device, and Active rebuilds the rows from the device's patient list. The sync button hands
 * each patient with sessions to copy to the transfer logic, first asking the user to pick a
 * database client when none is matched. The remove button deletes whole patients or chosen
 * sessions from the device list and saves it. Row and header checkbox handlers are detached and
 * reattached around each programmatic change so that they do not feed back into each other, and a
 * separate scroll bar moves the table inside a clipping panel.
 */
namespace ZALNERO.Titan.Suite.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using ZenveNo.DatabaseInterface;
    using ZenveNo.GeneralHardware;
    using ZenveNo.GeneralHardware.DeviceSync;
    using ZenveNo.ModuleControlInterface;
    using ZenveNo.UI;
    using ZALNERO.Titan.Suite.Logic;
    using ZALNERO.Titan.Suite.UI.Properties;
    using ZALNERO.Titan.SuiteControls;
    using Button = ZenveNo.UI.Button;
    using CheckBox = ZenveNo.UI.CheckBox;
    using GroupBox = ZenveNo.UI.GroupBox;
    using Label = ZenveNo.UI.Label;
    using ModuleId = ZenveNo.DatabaseInterface.ModuleId;
    using VScrollBar = ZenveNo.UI.VScrollBar;

    /// <summary>
    /// Screen that lists device patients with data, one row each, with copy and remove choices, and
    /// header checkboxes that summarize and set those choices for all rows.
    /// </summary>
    public sealed class SynchronizeControl : UserControl, IContentElement
    {
        /// <summary>
        /// Rows currently shown, in the order of the device's Clients. Each LoadSessionList call
        /// rebuilds it, and the header summaries and both buttons read it.
        /// </summary>
        private readonly List<PatientWrapper> patientWrappers = new List<PatientWrapper>();
        /// <summary>
        /// Maps each non-None module id to that module's sync handler. Initialize fills it and
        /// SendCombinedSession reads it.
        /// </summary>
        private readonly Dictionary<ModuleId, IModuleSync> moduleDictionary = new Dictionary<ModuleId, IModuleSync>();

        /// <summary>
        /// This field and the ones up to clientSearcher are null until Initialize or SetHardware
        /// assigns them.
        /// </summary>
        private IDatabase database;
        private MainLogic mainLogic;
        private IPatientList patientList;
        private IGeneralHardware hardware;
        /// <summary>
        /// Holds one entry per column, taken from row 0 in the constructor. LoadSessionList uses it
        /// to tell header cells from row cells, which it disposes.
        /// </summary>
        private readonly Control[] headerControls;
        /// <summary>
        /// Built once from the control's font and handed to every PatientWrapper and
        /// UnknownPatientForm.
        /// </summary>
        private readonly Font boldFont;
        private ClientSearch clientSearcher;

        private IContainer components;
        /// <summary>
        /// Of the designer controls, the hand-written code reads or sets only buttonSync,
        /// buttonRemove, checkBoxAdvanced, checkBoxAllCopy, checkBoxAllRemove,
        /// tableLayoutPanelSyncList, panelSessionList, vScrollBar and labelPatientSession.
        /// </summary>
        private Button buttonSync;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanelSyncList;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label labelPatientSession;
        private ZenveNo.UI.RadioButton radioButton4;
        private ZenveNo.UI.RadioButton radioButton3;
        private Label label7;
        private CheckBox checkBox0;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private GroupBox groupBoxSessionDownload;
        private VScrollBar vScrollBar;
        private System.Windows.Forms.Panel panel1;
        private CheckBox checkBoxAllCopy;
        private CheckBox checkBox8;
        private CheckBox checkBox9;
        private ZenveNo.UI.Panel panelSessionList;
        private Button buttonRemove;
        private CheckBox checkBox3;
        private CheckBox checkBox6;
        private CheckBox checkBox7;
        private CheckBox checkBox13;
        private CheckBox checkBox14;
        private System.Windows.Forms.Panel panel2;
        private CheckBox checkBoxAllRemove;
        private Label label8;
        private CheckBox checkBox10;
        private CheckBox checkBox11;
        private CheckBox checkBox12;
        private CheckBox checkBox4;
        private CheckBox checkBox5;
        private CheckBox checkBox23;
        private CheckBox checkBox22;
        private CheckBox checkBox21;
        private CheckBox checkBox20;
        private CheckBox checkBox19;
        private System.Windows.Forms.Panel panel3;
        private CheckBox checkBox15;
        private Label label9;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel4;
        private CheckBox checkBox16;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private CheckBox checkBox17;
        private CheckBox checkBox18;
        private CheckBox checkBox24;
        private CheckBox checkBox25;
        private CheckBox checkBox26;
        private CheckBox checkBox27;
        private CheckBox checkBox28;
        private CheckBox checkBox29;
        private CheckBox checkBox30;
        private CheckBox checkBox31;
        private CheckBox checkBoxAdvanced;

        public SynchronizeControl()
        {
            // This has to run first, because the header capture below reads the table's column
            // count and its row 0 cells.
            this.InitializeComponent();
            // Double buffering reduces flicker when many row controls are replaced at once.
            this.DoubleBuffered = true;
            // Header cells of row 0 are kept here because LoadSessionList clears the whole table
            // and has to add them back before the patient rows.
            this.headerControls = new Control[this.tableLayoutPanelSyncList.ColumnCount];
            for (var i = 0; i < this.tableLayoutPanelSyncList.ColumnCount; i++)
            {
                this.headerControls[i] = this.tableLayoutPanelSyncList.GetControlFromPosition(i, 0);
            }

            // Sync stays disabled until SetHardware receives non-null hardware.
            this.buttonSync.Enabled = false;
            this.boldFont = new Font(this.Font, FontStyle.Bold);
            // With Minimum at 0, Value is the number of pixels the table is shifted up in
            // vScrollBar_ValueChanged.
            this.vScrollBar.Minimum = 0;
            // One scroll step is one row height including its top and bottom margins.
            this.vScrollBar.SmallChange = this.labelPatientSession.Height + this.labelPatientSession.Margin.Bottom +
                                          this.labelPatientSession.Margin.Top;
            // Hardware is still null here, so this only leaves the header row in the table.
            this.LoadSessionList();
        }

        /// <summary>
        /// Must run before a connected device is listed, because LoadSessionList and the sync
        /// dialog use database, clientSearcher and mainLogic.
        /// </summary>
        internal void Initialize(MainLogic mainLogic)
        {
            // LoadSessionList and both button handlers read these three references, so they must
            // be set before a connected device is listed.
            this.mainLogic = mainLogic;
            this.database = mainLogic.Database;
            this.clientSearcher = mainLogic.ClientSearch;

            // Cleared first because Dictionary.Add throws on a repeated key; two modules with the
            // same non-empty ModuleId would still throw.
            this.moduleDictionary.Clear();
            foreach (var module in mainLogic.Modules)
            {
                // Modules that report ModuleId.None get no entry, so none of their sessions are
                // prepared by SendCombinedSession.
                if (module.ModuleId != ModuleId.None)
                {
                    this.moduleDictionary.Add(module.ModuleId, module.ModuleSync);
                }
            }
        }

        /// <summary>
        /// Passing null disables sync, remove and the advanced box. This method does not reload the
        /// rows; the next Active call or button handler does that.
        /// </summary>
        internal void SetHardware(IGeneralHardware hardware)
        {
            this.hardware = hardware;
            var connected = hardware != null;
            // patientList is null while disconnected; callers check hardware before touching it.
            this.patientList = connected ? hardware.GetInterface<IDeviceSync>().PatientList : null;
            this.buttonSync.Enabled = connected;
            this.buttonRemove.Enabled = connected;
            this.checkBoxAdvanced.Enabled = connected;
        }

        /// <summary>
        /// The control shows itself as its own content.
        /// </summary>
        public Control ContentControl
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Rows are rebuilt every time the screen is shown, so device changes made elsewhere become
        /// visible.
        /// </summary>
        public void Active()
        {
            this.LoadSessionList();
        }

        /// <summary>
        /// Leaving this screen is never refused.
        /// </summary>
        public bool Deactivate()
        {
            return true;
        }

        /// <summary>
        /// No key is handled here, so every key is reported as not consumed.
        /// </summary>
        public bool KeyPressed(Keys key)
        {
            return false;
        }

        public void AddSideBarTools(params Control[] controls)
        {
        }

        /// <summary>
        /// Replaces every patient row with fresh controls and carries over each known patient's
        /// database match and checkbox choices. It then sets the header boxes from the rows.
        /// </summary>
        private void LoadSessionList()
        {
            // Old row controls are collected before Clear so that they can be disposed after the
            // new rows are in place.
            var oldRowControls = this.tableLayoutPanelSyncList.Controls.Cast<Control>()
                                     .Where(control => !this.headerControls.Contains(control)).ToArray();
            this.tableLayoutPanelSyncList.Controls.Clear();
            // Header cells go back first so that they take the first cells again ahead of the
            // patient rows.
            this.tableLayoutPanelSyncList.Controls.AddRange(this.headerControls);

            // Disconnected: the table keeps only its header row and the previous wrappers stay as
            // they were.
            if (this.hardware == null || !this.hardware.Connected)
            {
                return;
            }

            // patientList is refreshed before its Clients are read.
            this.patientList.Load();
            // Snapshot of the previous rows so a database match and the checkbox choices survive a
            // reload; IndexOf finds a row through PatientWrapper's Equals.
            var oldList = new List<PatientWrapper>(this.patientWrappers);
            this.patientWrappers.Clear();
            var controls = new List<Control>();
            foreach (var hardwareClient in this.patientList.Clients)
            {
                // Patients without data get no row and no wrapper.
                if (!hardwareClient.HasData)
                {
                    continue;
                }

                // Row controls gathered in this list are added to the table in one AddRange after
                // the loop.
                var current = new PatientWrapper(controls, hardwareClient, this.boldFont);
                // The result is -1 when this patient was not listed in the previous load.
                var index = oldList.IndexOf(current);
                if (index != -1)
                {
                    var patientWrapper = oldList[index];
                    current.DatabaseClient = patientWrapper.DatabaseClient;
                    // Both the match and the user's copy and remove choices are taken from the
                    // matching old row.
                    current.CopyCheckBoxesStatus(patientWrapper);
                }
                else
                {
                    // With a server database, each new row gets the first entry of
                    // clientSearcher.AllPatients without any search. AllPatients must therefore
                    // hold at least one client at this point.
                    if (this.database.DatabaseType == DatabaseType.ServerDatabase)
                    {
                        current.DatabaseClient = this.clientSearcher.AllPatients[0];
                    }
                    else
                    {
                        // Only a single exact hit is taken; zero or several hits leave
                        // DatabaseClient null, and syncing will then ask through
                        // UnknownPatientForm.
                        var clientResults = this.clientSearcher.Search(hardwareClient.UniqueId.ToString(),
                                                                       Match.UniqueId);
                        if (clientResults.Length == 1)
                        {
                            current.DatabaseClient = clientResults[0];
                        }
                    }
                }

                // This runs after DatabaseClient is decided, whichever branch set it.
                current.UpdateStatusCheckBoxes();
                this.patientWrappers.Add(current);
                // The handlers are attached only after the row's state has been copied and
                // updated, so those steps never reach the header handlers.
                current.CopyStateChanged += this.wrapper_CopyStateChanged;
                current.RemoveStateChanged += this.wrapper_RemoveStateChanged;
            }

            // One AddRange places all new row controls after the header cells.
            this.tableLayoutPanelSyncList.Controls.AddRange(controls.ToArray());
            foreach (var control in oldRowControls)
            {
                // Only the controls that were not header cells are disposed, because the header
                // cells were re-added above.
                control.Dispose();
            }

            // First fill: copy defaults to all rows and remove to none. WinForms raises
            // CheckStateChanged only on a real change, so when the header already holds the wanted
            // state its handler is called directly to push it to the new rows.
            if (oldList.Count == 0)
            {
                if (this.checkBoxAllCopy.CheckState != CheckState.Checked)
                {
                    this.checkBoxAllCopy.CheckState = CheckState.Checked;
                }
                else
                {
                    // The handler ignores its EventArgs, so null is passed.
                    this.checkBoxAllCopy_CheckStateChanged(this.checkBoxAllCopy, null);
                }

                if (this.checkBoxAllRemove.CheckState != CheckState.Unchecked)
                {
                    this.checkBoxAllRemove.CheckState = CheckState.Unchecked;
                }
                else
                {
                    this.checkBoxAllRemove_CheckStateChanged(this.checkBoxAllRemove, null);
                }
            }
            else
            {
                // Later fills keep the per-row choices and only recompute both header boxes from
                // the rows; null adds no extra state.
                this.wrapper_CopyStateChanged(null);
                this.wrapper_RemoveStateChanged(null);
            }
        }

        /// <summary>
        /// Transfers, patient by patient, the sessions marked for copying into the database, then
        /// rebuilds the rows.
        /// </summary>
        private void buttonSync_Click(object sender, EventArgs e)
        {
            // Only args of exactly MouseEventArgs are filtered, so keyboard activation and
            // PerformClick, which pass plain EventArgs, still sync.
            if (e != null && e.GetType() == typeof(MouseEventArgs) &&
                ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            // Nothing is transferred while the device is absent or disconnected, and the rows are
            // not reloaded either.
            if (this.hardware == null || !this.hardware.Connected)
            {
                return;
            }

            var needsTransfer = new List<PatientWrapper>();
            var currentPatient = 0;
            var patientsMarkedForTransfer = 0;
            // The first pass only counts patients, so the total is known before the first dialog
            // shows.
            foreach (var wrapper in this.patientWrappers)
            {
                // True when the patient has at least one session to copy; the count gives the
                // "(n/m)" suffix, e.g. the second of three such patients shows " (2/3)".
                if (wrapper.CombinedSessionsToCopy.GetEnumerator().MoveNext())
                {
                    patientsMarkedForTransfer++;
                }
            }

            // The second pass handles only patients that were counted in the first pass, in the
            // same order.
            foreach (var wrapper in this.patientWrappers)
            {
                var sessionList = wrapper.CombinedSessionsToCopy;
                if (!sessionList.GetEnumerator().MoveNext())
                {
                    continue;
                }

                // currentPatient counts only patients with sessions to copy, so it runs from 1 up
                // to patientsMarkedForTransfer.
                currentPatient++;
                if (wrapper.DatabaseClient == null)
                {
                    // For example, the second of three such patients gets " (2/3)" in the dialog.
                    var patientString = string.Format(" ({0}/{1})", currentPatient, patientsMarkedForTransfer);
                    var form = new UnknownPatientForm(wrapper, this.database, this.mainLogic.ClientSearch,
                                                      this.boldFont, patientString);
                    // OK adopts the chosen client, Cancel stops the remaining patients while
                    // keeping those already transferred, and any other result calls UndoRemove and
                    // skips this patient.
                    var result = form.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // The chosen client stays on the wrapper, so the next reload carries it
                        // over through the old list.
                        wrapper.DatabaseClient = form.DatabaseClient;
                        needsTransfer.Add(wrapper);
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        break;
                    }
                    else
                    {
                        wrapper.UndoRemove();
                    }
                }
                else
                {
                    // A patient that already has a database match is queued without a dialog.
                    needsTransfer.Add(wrapper);
                }

                // Each patient is transferred inside the loop, before the next patient's dialog,
                // so needsTransfer holds at most one wrapper and may be empty.
                var transferLogic = this.mainLogic.TransferLogic;
                // Select is deferred, so DoTransfer has to enumerate transferData before
                // needsTransfer.Clear() below empties its source.
                var transferData = needsTransfer.Select(
                    patient => new ClientHolder(patient.DatabaseClient, patient.Patient, patient.CombinedSessionsToCopy));
                // DoTransfer calls this delegate with the creation date of each session it skips.
                var eventHandler = new SessionSkippedDelegate(
                    (createDate) =>
                        {
                            // One message per skipped session, showing that session's creation
                            // date.
                            var message = string.Format(UI.Properties.Resources.SessionSkipped, createDate);
                            TitanMessageBox.Show(
                                this,
                                message,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        });

                // After an OK or a matched patient, transferData yields one ClientHolder; after
                // the else branch, it yields none.
                transferLogic.DoTransfer(transferData, eventHandler);

                needsTransfer.Clear();
            }

            // This also runs after a Cancel break, so the rows always show the device list as it
            // stands after the transfers made so far.
            this.LoadSessionList();
        }

        /// <summary>
        /// Works through every row, removing whole patients or only their selected sessions, asking
        /// when data is not yet in the database. The same mouse-button filter as in
        /// buttonSync_Click applies.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) &&
                ((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }

            foreach (var client in this.patientWrappers)
            {
                // A Checked remove box removes the whole patient; any other state removes only the
                // sessions in CombinedSessionsToRemove.
                if (client.RemoveState == CheckState.Checked)
                {
                    // Everything is already stored in the database, so the patient is removed
                    // without asking.
                    if (client.AllSessionsInDatabase)
                    {
                        // ListChanged is raised after each change so that the final Save sees the
                        // list as modified.
                        this.patientList.RemovePatient(client.Patient);
                        this.patientList.ListChanged = true;
                    }
                    else
                    {
                        // The user is asked only when some of this patient's sessions are not yet
                        // in the database.
                        var result = ConfirmSessionDelete(this, client.Patient);
                        switch (result)
                        {
                            // No keeps this patient and the loop goes on with the next one.
                            case DialogResult.No:
                                {
                                    continue;
                                }

                            // Cancel leaves the loop before patientList.Save() below.
                            case DialogResult.Cancel:
                                {
                                    this.LoadSessionList();
                                    return;
                                }

                            // break only leaves the switch; the loop then continues with the next
                            // patient.
                            case DialogResult.Yes:
                                {
                                    this.patientList.RemovePatient(client.Patient);
                                    this.patientList.ListChanged = true;
                                    break;
                                }

                            // Any other dialog result is treated like No.
                            default:
                                {
                                    continue;
                                }
                        }
                    }
                }
                else
                {
                    // Selected sessions that all exist in the database are removed without asking.
                    if (client.SessionsToDeleteInDatabase)
                    {
                        client.Patient.RemoveCombinedSessions(client.CombinedSessionsToRemove);
                        this.patientList.ListChanged = true;
                    }
                    else
                    {
                        var result = ConfirmSessionDelete(this, client.Patient);
                        switch (result)
                        {
                            // No skips only this patient; the loop goes on with the next one.
                            case DialogResult.No:
                                {
                                    continue;
                                }

                            case DialogResult.Cancel:
                                {
                                    this.LoadSessionList();
                                    return;
                                }

                            // Yes falls through to the removal below the switch.
                            case DialogResult.Yes:
                                break;
                            default:
                                continue;
                        }

                        client.Patient.RemoveCombinedSessions(client.CombinedSessionsToRemove);
                        this.patientList.ListChanged = true;
                    }
                }
            }

            // All removals made in the loop are written with one Save, then the rows are rebuilt
            // from the saved list.
            this.patientList.Save();
            this.LoadSessionList();
        }

        /// <summary>
        /// Shared by both branches of buttonRemove_Click, with the control as the owner of the
        /// message box.
        /// </summary>
        private static DialogResult ConfirmSessionDelete(IWin32Window owner, IPatient patient)
        {
            // The patient is formatted into the warning text; the user answers Yes, No or Cancel.
            var message = string.Format(UI.Properties.Resources.WarningSessionsNotInDatabase, patient);
            return TitanMessageBox.Show(owner, message, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Each session is prepared by its module, and each module is kept once. Sessions whose
        /// ModuleId has no entry in moduleDictionary are not prepared.
        /// </summary>
        private void SendCombinedSession(IDeviceSync device, ICombinedSession cSession)
        {
            // Collects each module involved in this combined session once, so each one's side can
            // be set below.
            var modules = new Dictionary<ModuleId, IModuleSync>();
            foreach (var session in cSession.ReadSessions())
            {
                var currentModule = session.ModuleId;
                IModuleSync moduleSync;
                if (this.moduleDictionary.TryGetValue(currentModule, out moduleSync))
                {
                    // PrepareSyncData is called once per session, even when several sessions share
                    // a module.
                    moduleSync.PrepareSyncData(session);
                    if (!modules.ContainsKey(currentModule))
                    {
                        modules.Add(currentModule, moduleSync);
                    }
                }
            }

            // CurrentSide has to be set on every involved module before ProcessData runs for that
            // side, first left and then right.
            foreach (var module in modules.Values)
            {
                // Every collected module has to be on Left before the left pass starts.
                module.CurrentSide = Side.Left;
            }

            // The left pass runs fully before any module is switched to Right.
            cSession.ProcessData(device, Side.Left);
            foreach (var module in modules.Values)
            {
                module.CurrentSide = Side.Right;
            }

            cSession.ProcessData(device, Side.Right);
        }

        /// <summary>
        /// Pushes the header's Checked or Unchecked state into every row's copy choice.
        /// </summary>
        private void checkBoxAllCopy_CheckStateChanged(object sender, EventArgs e)
        {
            // Indeterminate is reached only by cycling the three-state box; it is turned into
            // Unchecked, which raises this handler again with Unchecked.
            if (this.checkBoxAllCopy.CheckState == CheckState.Indeterminate)
            {
                this.checkBoxAllCopy.CheckState = CheckState.Unchecked;
                return;
            }

            // Only Checked or Unchecked reaches this point, because Indeterminate returned above.
            var state = this.checkBoxAllCopy.CheckState;
            foreach (var patient in this.patientWrappers)
            {
                // The row handler is detached while setting each row, so the header is not
                // recomputed once per row in the middle of this loop.
                patient.CopyStateChanged -= this.wrapper_CopyStateChanged;
                patient.CopyState = state;
                patient.CopyStateChanged += this.wrapper_CopyStateChanged;
            }
        }

        /// <summary>
        /// Mirrors checkBoxAllCopy_CheckStateChanged for the remove choice: Indeterminate becomes
        /// Unchecked, and any other state is copied into every row with the row handler detached.
        /// </summary>
        private void checkBoxAllRemove_CheckStateChanged(object sender, EventArgs e)
        {
            if (this.checkBoxAllRemove.CheckState == CheckState.Indeterminate)
            {
                this.checkBoxAllRemove.CheckState = CheckState.Unchecked;
                return;
            }

            var state = this.checkBoxAllRemove.CheckState;
            foreach (var patient in this.patientWrappers)
            {
                patient.RemoveStateChanged -= this.wrapper_RemoveStateChanged;
                patient.RemoveState = state;
                patient.RemoveStateChanged += this.wrapper_RemoveStateChanged;
            }
        }

        /// <summary>
        /// Recomputes the copy header from the optional state and all current row copy states;
        /// LoadSessionList passes null.
        /// </summary>
        private void wrapper_CopyStateChanged(CheckState? state)
        {
            // The header handler is detached so that showing the summary does not push it back to
            // every row.
            this.checkBoxAllCopy.CheckStateChanged -= this.checkBoxAllCopy_CheckStateChanged;
            // The row states are read lazily inside GetCheckState, during this assignment.
            this.checkBoxAllCopy.CheckState = GetCheckState(state, this.GetCopyCheckStates());
            this.checkBoxAllCopy.CheckStateChanged += this.checkBoxAllCopy_CheckStateChanged;
        }

        /// <summary>
        /// Recomputes the remove header in the same way, using the row remove states.
        /// </summary>
        private void wrapper_RemoveStateChanged(CheckState? state)
        {
            this.checkBoxAllRemove.CheckStateChanged -= this.checkBoxAllRemove_CheckStateChanged;
            this.checkBoxAllRemove.CheckState = GetCheckState(state, this.GetRemovedCheckStates());
            this.checkBoxAllRemove.CheckStateChanged += this.checkBoxAllRemove_CheckStateChanged;
        }

        /// <summary>
        /// Merges an optional extra state with the row states. An empty list with a null state
        /// gives Unchecked. {Checked, Checked} gives Checked, {Checked, Unchecked} gives
        /// Indeterminate, and an Indeterminate extra state returns at once.
        /// </summary>
        private static CheckState GetCheckState(CheckState? state, IEnumerable<CheckState> stateList)
        {
            // checked_ stays true until an unchecked or mixed state is seen, and unchecked_ stays
            // true until a checked or mixed state is seen.
            var checked_ = true;
            var unchecked_ = true;
            if (state.HasValue)
            {
                // For example, a Checked extra state with rows {Unchecked} clears unchecked_ here
                // and checked_ in the loop, so the result is Indeterminate.
                switch (state.Value)
                {
                    case CheckState.Checked:
                        unchecked_ = false;
                        break;
                    case CheckState.Unchecked:
                        checked_ = false;
                        break;
                    case CheckState.Indeterminate:
                        return CheckState.Indeterminate;
                }
            }

            foreach (var currentState in stateList)
            {
                switch (currentState)
                {
                    case CheckState.Checked:
                        unchecked_ = false;
                        break;
                    case CheckState.Unchecked:
                        checked_ = false;
                        break;
                    case CheckState.Indeterminate:
                        checked_ = false;
                        unchecked_ = false;
                        break;
                }

                // Once both flags are false the result is Indeterminate, so the remaining rows are
                // not read.
                if (checked_ == false && unchecked_ == false)
                {
                    break;
                }
            }

            // Unchecked is tested first, so an empty list with no extra state, which leaves both
            // flags true, gives Unchecked.
            return unchecked_ ? CheckState.Unchecked :
                   checked_ ? CheckState.Checked : CheckState.Indeterminate;
        }

        /// <summary>
        /// Lazy; patientWrappers must not change while the result is enumerated.
        /// </summary>
        private IEnumerable<CheckState> GetCopyCheckStates()
        {
            // The wrappers are read only when GetCheckState enumerates this result.
            foreach (var patient in this.patientWrappers)
            {
                yield return patient.CopyState;
            }
        }

        /// <summary>
        /// This is the lazy counterpart of GetCopyCheckStates, yielding each row's RemoveState.
        /// </summary>
        private IEnumerable<CheckState> GetRemovedCheckStates()
        {
            foreach (var patient in this.patientWrappers)
            {
                yield return patient.RemoveState;
            }
        }

        /// <summary>
        /// Also wired to both tables' SizeChanged, so adding or removing rows recomputes the range.
        /// Example: table 500, panel 300 gives Maximum 200 and LargeChange and ThumbSize 300.
        /// </summary>
        private void panelSessionList_SizeChanged(object sender, EventArgs e)
        {
            // The panel is the visible window and the table is the content that moves inside it.
            var containerHeight = this.panelSessionList.Height;
            var tableHeight = this.tableLayoutPanelSyncList.Height;
            // When the whole table fits, the scroll bar is hidden and the table is pinned to the
            // top.
            if (containerHeight >= tableHeight)
            {
                this.vScrollBar.Visible = false;
                this.tableLayoutPanelSyncList.Location = new Point(0, 0);
                // Resetting Value to 0 raises ValueChanged, which moves the table to 0 again.
                this.vScrollBar.Value = 0;
            }
            else
            {
                this.vScrollBar.Visible = true;
                // Maximum is the hidden height in pixels, so the largest Value shows the table's
                // last pixel at the panel's bottom edge.
                this.vScrollBar.Maximum = tableHeight - containerHeight;
                // One page step scrolls by the visible height, and the thumb matches it.
                this.vScrollBar.LargeChange = containerHeight;
                this.vScrollBar.ThumbSize = containerHeight;
                // After the table shrinks or the panel grows, the offset is snapped to the new
                // maximum so that no empty gap shows below the last row.
                if (this.tableLayoutPanelSyncList.Bottom < containerHeight)
                {
                    // For example, with table 500 and panel 300, the Value becomes 200 and
                    // ValueChanged moves the table to y -200.
                    this.vScrollBar.Value = tableHeight - containerHeight;
                }

                // The scroll bar is repainted so the new range and thumb size show.
                this.vScrollBar.Invalidate();
            }
        }

        /// <summary>
        /// The only place that moves the table while scrolling; panelSessionList_SizeChanged moves
        /// it only to the top.
        /// </summary>
        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // The table is shifted up by Value pixels inside the clipping panel.
            this.tableLayoutPanelSyncList.Location = new Point(0, -this.vScrollBar.Value);
        }

        /// <summary>
        /// Reloads first so the client is set on the fresh wrappers; every wrapper whose Patient
        /// equals hardwareClient gets it, and later reloads carry it over through the old list.
        /// </summary>
        public void SetDataBaseClient(IPatient hardwareClient, IClient databaseClient)
        {
            // Reload first, so the client is set on the wrappers that are actually shown and not
            // on the ones being replaced.
            this.LoadSessionList();
            foreach (var patient in this.patientWrappers)
            {
                // Patient equality decides the match, so several rows equal to hardwareClient
                // would all receive this client.
                if (patient.Patient.Equals(hardwareClient))
                {
                    patient.DatabaseClient = databaseClient;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><b>True</b> if managed resources should be
        /// disposed; otherwise, <b>false</b>.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not from a
            // finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // The base class then disposes the child controls, including the current rows and
            // header cells.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ZenveNo.UI.Label label6;
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchronizeControl));
            this.groupBoxSessionDownload = new ZenveNo.UI.GroupBox();
            this.checkBoxAdvanced = new ZenveNo.UI.CheckBox();
            this.buttonSync = new ZenveNo.UI.Button();
            this.buttonRemove = new ZenveNo.UI.Button();
            this.panelSessionList = new ZenveNo.UI.Panel();
            this.tableLayoutPanelSyncList = new ZenveNo.UI.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBoxAllRemove = new ZenveNo.UI.CheckBox();
            this.label8 = new ZenveNo.UI.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxAllCopy = new ZenveNo.UI.CheckBox();
            this.label7 = new ZenveNo.UI.Label();
            this.label1 = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            this.label3 = new ZenveNo.UI.Label();
            this.label4 = new ZenveNo.UI.Label();
            this.label5 = new ZenveNo.UI.Label();
            this.labelPatientSession = new ZenveNo.UI.Label();
            this.checkBox1 = new ZenveNo.UI.CheckBox();
            this.checkBox2 = new ZenveNo.UI.CheckBox();
            this.checkBox10 = new ZenveNo.UI.CheckBox();
            this.checkBox11 = new ZenveNo.UI.CheckBox();
            this.checkBox12 = new ZenveNo.UI.CheckBox();
            this.checkBox4 = new ZenveNo.UI.CheckBox();
            this.checkBox5 = new ZenveNo.UI.CheckBox();
            this.checkBox0 = new ZenveNo.UI.CheckBox();
            this.checkBox8 = new ZenveNo.UI.CheckBox();
            this.checkBox9 = new ZenveNo.UI.CheckBox();
            this.checkBox3 = new ZenveNo.UI.CheckBox();
            this.checkBox6 = new ZenveNo.UI.CheckBox();
            this.checkBox7 = new ZenveNo.UI.CheckBox();
            this.checkBox13 = new ZenveNo.UI.CheckBox();
            this.checkBox14 = new ZenveNo.UI.CheckBox();
            this.vScrollBar = new ZenveNo.UI.VScrollBar();
            this.radioButton4 = new ZenveNo.UI.RadioButton();
            this.radioButton3 = new ZenveNo.UI.RadioButton();
            this.checkBox23 = new ZenveNo.UI.CheckBox();
            this.checkBox22 = new ZenveNo.UI.CheckBox();
            this.checkBox21 = new ZenveNo.UI.CheckBox();
            this.checkBox20 = new ZenveNo.UI.CheckBox();
            this.checkBox19 = new ZenveNo.UI.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.checkBox15 = new ZenveNo.UI.CheckBox();
            this.label9 = new ZenveNo.UI.Label();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.checkBox16 = new ZenveNo.UI.CheckBox();
            this.label11 = new ZenveNo.UI.Label();
            this.label12 = new ZenveNo.UI.Label();
            this.label13 = new ZenveNo.UI.Label();
            this.label14 = new ZenveNo.UI.Label();
            this.label15 = new ZenveNo.UI.Label();
            this.label16 = new ZenveNo.UI.Label();
            this.label17 = new ZenveNo.UI.Label();
            this.checkBox17 = new ZenveNo.UI.CheckBox();
            this.checkBox18 = new ZenveNo.UI.CheckBox();
            this.checkBox24 = new ZenveNo.UI.CheckBox();
            this.checkBox25 = new ZenveNo.UI.CheckBox();
            this.checkBox26 = new ZenveNo.UI.CheckBox();
            this.checkBox27 = new ZenveNo.UI.CheckBox();
            this.checkBox28 = new ZenveNo.UI.CheckBox();
            this.checkBox29 = new ZenveNo.UI.CheckBox();
            this.checkBox30 = new ZenveNo.UI.CheckBox();
            this.checkBox31 = new ZenveNo.UI.CheckBox();
            label6 = new ZenveNo.UI.Label();
            ZenveNo.UI.Label label10 = new ZenveNo.UI.Label();
            this.groupBoxSessionDownload.SuspendLayout();
            this.panelSessionList.SuspendLayout();
            this.tableLayoutPanelSyncList.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.ForeColor = System.Drawing.Color.Black;
            label6.Name = "label6";
            label6.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label6.Trim = false;
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.ForeColor = System.Drawing.Color.Black;
            label10.Name = "label10";
            label10.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            label10.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            label10.Trim = false;
            // 
            // groupBoxSessionDownload
            // 
            resources.ApplyResources(this.groupBoxSessionDownload, "groupBoxSessionDownload");
            this.groupBoxSessionDownload.CaptionFormat = ((ZenveNo.UI.Wrap)(0));
            this.groupBoxSessionDownload.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxSessionDownload.Controls.Add(this.checkBoxAdvanced);
            this.groupBoxSessionDownload.Controls.Add(this.buttonSync);
            this.groupBoxSessionDownload.Controls.Add(this.buttonRemove);
            this.groupBoxSessionDownload.Controls.Add(this.panelSessionList);
            this.groupBoxSessionDownload.Controls.Add(this.vScrollBar);
            this.groupBoxSessionDownload.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxSessionDownload.Name = "groupBoxSessionDownload";
            this.groupBoxSessionDownload.PaintType = ((ZenveNo.UI.GroupBox.PaintTypes)(4));
            this.groupBoxSessionDownload.TabStop = false;
            // 
            // checkBoxAdvanced
            // 
            resources.ApplyResources(this.checkBoxAdvanced, "checkBoxAdvanced");
            this.checkBoxAdvanced.ForeColor = System.Drawing.Color.Black;
            this.checkBoxAdvanced.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxAdvanced.Name = "checkBoxAdvanced";
            this.checkBoxAdvanced.PaintType = ((ZenveNo.UI.CheckBox.PaintTypes)(1));
            this.checkBoxAdvanced.UseVisualStyleBackColor = true;
            // 
            // buttonSync
            // 
            resources.ApplyResources(this.buttonSync, "buttonSync");
            this.buttonSync.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSync.Name = "buttonSync";
            this.buttonSync.Click += new System.EventHandler(this.buttonSync_Click);
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // panelSessionList
            // 
            resources.ApplyResources(this.panelSessionList, "panelSessionList");
            this.panelSessionList.Controls.Add(this.tableLayoutPanelSyncList);
            this.panelSessionList.Name = "panelSessionList";
            this.panelSessionList.SizeChanged += new System.EventHandler(this.panelSessionList_SizeChanged);
            // 
            // tableLayoutPanelSyncList
            // 
            resources.ApplyResources(this.tableLayoutPanelSyncList, "tableLayoutPanelSyncList");
            this.tableLayoutPanelSyncList.CellColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(232)))), ((int)(((byte)(233)))));
            this.tableLayoutPanelSyncList.Controls.Add(this.panel2, 3, 0);
            this.tableLayoutPanelSyncList.Controls.Add(label6, 1, 0);
            this.tableLayoutPanelSyncList.Controls.Add(this.panel1, 2, 0);
            this.tableLayoutPanelSyncList.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanelSyncList.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanelSyncList.Controls.Add(this.label3, 0, 3);
            this.tableLayoutPanelSyncList.Controls.Add(this.label4, 0, 4);
            this.tableLayoutPanelSyncList.Controls.Add(this.label5, 0, 5);
            this.tableLayoutPanelSyncList.Controls.Add(this.labelPatientSession, 0, 0);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox1, 2, 3);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox2, 2, 5);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox10, 3, 2);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox11, 3, 3);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox12, 3, 5);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox4, 3, 1);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox5, 3, 4);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox0, 2, 2);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox8, 2, 1);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox9, 2, 4);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox3, 1, 1);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox6, 1, 2);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox7, 1, 3);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox13, 1, 4);
            this.tableLayoutPanelSyncList.Controls.Add(this.checkBox14, 1, 5);
            this.tableLayoutPanelSyncList.ForeColor = System.Drawing.Color.Black;
            this.tableLayoutPanelSyncList.Name = "tableLayoutPanelSyncList";
            this.tableLayoutPanelSyncList.SizeChanged += new System.EventHandler(this.panelSessionList_SizeChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkBoxAllRemove);
            this.panel2.Controls.Add(this.label8);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // checkBoxAllRemove
            // 
            resources.ApplyResources(this.checkBoxAllRemove, "checkBoxAllRemove");
            this.checkBoxAllRemove.ForeColor = System.Drawing.Color.Black;
            this.checkBoxAllRemove.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxAllRemove.Name = "checkBoxAllRemove";
            this.checkBoxAllRemove.PaintType = ((ZenveNo.UI.CheckBox.PaintTypes)(1));
            this.checkBoxAllRemove.ThreeState = true;
            this.checkBoxAllRemove.UseVisualStyleBackColor = true;
            this.checkBoxAllRemove.CheckStateChanged += new System.EventHandler(this.checkBoxAllRemove_CheckStateChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            this.label8.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label8.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label8.Trim = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBoxAllCopy);
            this.panel1.Controls.Add(this.label7);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // checkBoxAllCopy
            // 
            resources.ApplyResources(this.checkBoxAllCopy, "checkBoxAllCopy");
            this.checkBoxAllCopy.ForeColor = System.Drawing.Color.Black;
            this.checkBoxAllCopy.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxAllCopy.Name = "checkBoxAllCopy";
            this.checkBoxAllCopy.PaintType = ((ZenveNo.UI.CheckBox.PaintTypes)(1));
            this.checkBoxAllCopy.ThreeState = true;
            this.checkBoxAllCopy.UseVisualStyleBackColor = true;
            this.checkBoxAllCopy.CheckStateChanged += new System.EventHandler(this.checkBoxAllCopy_CheckStateChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.label7.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label7.Trim = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.label1.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Trim = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.label2.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Trim = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.label3.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.Trim = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.label4.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.Trim = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.label5.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label5.Trim = false;
            // 
            // labelPatientSession
            // 
            resources.ApplyResources(this.labelPatientSession, "labelPatientSession");
            this.labelPatientSession.ForeColor = System.Drawing.Color.Black;
            this.labelPatientSession.Name = "labelPatientSession";
            this.labelPatientSession.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.labelPatientSession.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelPatientSession.Trim = false;
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.ForeColor = System.Drawing.Color.White;
            this.checkBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.ForeColor = System.Drawing.Color.White;
            this.checkBox2.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox10
            // 
            resources.ApplyResources(this.checkBox10, "checkBox10");
            this.checkBox10.ForeColor = System.Drawing.Color.White;
            this.checkBox10.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.UseVisualStyleBackColor = true;
            // 
            // checkBox11
            // 
            resources.ApplyResources(this.checkBox11, "checkBox11");
            this.checkBox11.ForeColor = System.Drawing.Color.White;
            this.checkBox11.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.UseVisualStyleBackColor = true;
            // 
            // checkBox12
            // 
            resources.ApplyResources(this.checkBox12, "checkBox12");
            this.checkBox12.ForeColor = System.Drawing.Color.White;
            this.checkBox12.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            resources.ApplyResources(this.checkBox4, "checkBox4");
            this.checkBox4.ForeColor = System.Drawing.Color.White;
            this.checkBox4.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            resources.ApplyResources(this.checkBox5, "checkBox5");
            this.checkBox5.ForeColor = System.Drawing.Color.White;
            this.checkBox5.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // checkBox0
            // 
            resources.ApplyResources(this.checkBox0, "checkBox0");
            this.checkBox0.ForeColor = System.Drawing.Color.White;
            this.checkBox0.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox0.Name = "checkBox0";
            this.checkBox0.UseVisualStyleBackColor = true;
            // 
            // checkBox8
            // 
            resources.ApplyResources(this.checkBox8, "checkBox8");
            this.checkBox8.ForeColor = System.Drawing.Color.White;
            this.checkBox8.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.ThreeState = true;
            this.checkBox8.UseVisualStyleBackColor = true;
            // 
            // checkBox9
            // 
            resources.ApplyResources(this.checkBox9, "checkBox9");
            this.checkBox9.ForeColor = System.Drawing.Color.White;
            this.checkBox9.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.ThreeState = true;
            this.checkBox9.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.ForeColor = System.Drawing.Color.White;
            this.checkBox3.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.ThreeState = true;
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox6
            // 
            resources.ApplyResources(this.checkBox6, "checkBox6");
            this.checkBox6.ForeColor = System.Drawing.Color.White;
            this.checkBox6.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.UseVisualStyleBackColor = true;
            // 
            // checkBox7
            // 
            resources.ApplyResources(this.checkBox7, "checkBox7");
            this.checkBox7.ForeColor = System.Drawing.Color.White;
            this.checkBox7.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.UseVisualStyleBackColor = true;
            // 
            // checkBox13
            // 
            resources.ApplyResources(this.checkBox13, "checkBox13");
            this.checkBox13.ForeColor = System.Drawing.Color.White;
            this.checkBox13.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox13.Name = "checkBox13";
            this.checkBox13.ThreeState = true;
            this.checkBox13.UseVisualStyleBackColor = true;
            // 
            // checkBox14
            // 
            resources.ApplyResources(this.checkBox14, "checkBox14");
            this.checkBox14.ForeColor = System.Drawing.Color.White;
            this.checkBox14.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox14.Name = "checkBox14";
            this.checkBox14.UseVisualStyleBackColor = true;
            // 
            // vScrollBar
            // 
            resources.ApplyResources(this.vScrollBar, "vScrollBar");
            this.vScrollBar.BackColor = System.Drawing.Color.Transparent;
            this.vScrollBar.ForeColor = System.Drawing.Color.White;
            this.vScrollBar.LargeChange = 20;
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.TabStop = true;
            this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
            // 
            // radioButton4
            // 
            resources.ApplyResources(this.radioButton4, "radioButton4");
            this.radioButton4.ForeColor = System.Drawing.Color.White;
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.TabStop = true;
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            resources.ApplyResources(this.radioButton3, "radioButton3");
            this.radioButton3.ForeColor = System.Drawing.Color.White;
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.TabStop = true;
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // checkBox23
            // 
            resources.ApplyResources(this.checkBox23, "checkBox23");
            this.checkBox23.ForeColor = System.Drawing.Color.White;
            this.checkBox23.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox23.Name = "checkBox23";
            this.checkBox23.UseVisualStyleBackColor = true;
            // 
            // checkBox22
            // 
            resources.ApplyResources(this.checkBox22, "checkBox22");
            this.checkBox22.ForeColor = System.Drawing.Color.White;
            this.checkBox22.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox22.Name = "checkBox22";
            this.checkBox22.UseVisualStyleBackColor = true;
            // 
            // checkBox21
            // 
            resources.ApplyResources(this.checkBox21, "checkBox21");
            this.checkBox21.ForeColor = System.Drawing.Color.White;
            this.checkBox21.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox21.Name = "checkBox21";
            this.checkBox21.UseVisualStyleBackColor = true;
            // 
            // checkBox20
            // 
            resources.ApplyResources(this.checkBox20, "checkBox20");
            this.checkBox20.ForeColor = System.Drawing.Color.White;
            this.checkBox20.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox20.Name = "checkBox20";
            this.checkBox20.UseVisualStyleBackColor = true;
            // 
            // checkBox19
            // 
            resources.ApplyResources(this.checkBox19, "checkBox19");
            this.checkBox19.ForeColor = System.Drawing.Color.White;
            this.checkBox19.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox19.Name = "checkBox19";
            this.checkBox19.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.checkBox15);
            this.panel3.Controls.Add(this.label9);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // checkBox15
            // 
            resources.ApplyResources(this.checkBox15, "checkBox15");
            this.checkBox15.ForeColor = System.Drawing.Color.Black;
            this.checkBox15.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox15.Name = "checkBox15";
            this.checkBox15.PaintType = ((ZenveNo.UI.CheckBox.PaintTypes)(1));
            this.checkBox15.ThreeState = true;
            this.checkBox15.UseVisualStyleBackColor = true;
            this.checkBox15.CheckStateChanged += new System.EventHandler(this.checkBoxAllRemove_CheckStateChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Name = "label9";
            this.label9.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label9.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label9.Trim = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(232)))), ((int)(((byte)(233)))));
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel3, 3, 0);
            this.tableLayoutPanel1.Controls.Add(label10, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label12, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label13, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label14, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label15, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label16, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label17, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBox17, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkBox18, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.checkBox19, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBox20, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkBox21, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.checkBox22, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkBox23, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.checkBox24, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBox25, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkBox26, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.checkBox27, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkBox28, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBox29, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkBox30, 1, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.SizeChanged += new System.EventHandler(this.panelSessionList_SizeChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.checkBox16);
            this.panel4.Controls.Add(this.label11);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // checkBox16
            // 
            resources.ApplyResources(this.checkBox16, "checkBox16");
            this.checkBox16.ForeColor = System.Drawing.Color.Black;
            this.checkBox16.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox16.Name = "checkBox16";
            this.checkBox16.PaintType = ((ZenveNo.UI.CheckBox.PaintTypes)(1));
            this.checkBox16.ThreeState = true;
            this.checkBox16.UseVisualStyleBackColor = true;
            this.checkBox16.CheckStateChanged += new System.EventHandler(this.checkBoxAllCopy_CheckStateChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Name = "label11";
            this.label11.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label11.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label11.Trim = false;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Name = "label12";
            this.label12.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label12.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label12.Trim = false;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Name = "label13";
            this.label13.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label13.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label13.Trim = false;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Name = "label14";
            this.label14.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label14.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label14.Trim = false;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Name = "label15";
            this.label15.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label15.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label15.Trim = false;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Name = "label16";
            this.label16.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label16.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label16.Trim = false;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.ForeColor = System.Drawing.Color.Black;
            this.label17.Name = "label17";
            this.label17.PaintType = ((ZenveNo.UI.Label.PaintTypes)(1));
            this.label17.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label17.Trim = false;
            // 
            // checkBox17
            // 
            resources.ApplyResources(this.checkBox17, "checkBox17");
            this.checkBox17.ForeColor = System.Drawing.Color.White;
            this.checkBox17.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox17.Name = "checkBox17";
            this.checkBox17.UseVisualStyleBackColor = true;
            // 
            // checkBox18
            // 
            resources.ApplyResources(this.checkBox18, "checkBox18");
            this.checkBox18.ForeColor = System.Drawing.Color.White;
            this.checkBox18.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox18.Name = "checkBox18";
            this.checkBox18.UseVisualStyleBackColor = true;
            // 
            // checkBox24
            // 
            resources.ApplyResources(this.checkBox24, "checkBox24");
            this.checkBox24.ForeColor = System.Drawing.Color.White;
            this.checkBox24.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox24.Name = "checkBox24";
            this.checkBox24.UseVisualStyleBackColor = true;
            // 
            // checkBox25
            // 
            resources.ApplyResources(this.checkBox25, "checkBox25");
            this.checkBox25.ForeColor = System.Drawing.Color.White;
            this.checkBox25.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox25.Name = "checkBox25";
            this.checkBox25.ThreeState = true;
            this.checkBox25.UseVisualStyleBackColor = true;
            // 
            // checkBox26
            // 
            resources.ApplyResources(this.checkBox26, "checkBox26");
            this.checkBox26.ForeColor = System.Drawing.Color.White;
            this.checkBox26.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox26.Name = "checkBox26";
            this.checkBox26.ThreeState = true;
            this.checkBox26.UseVisualStyleBackColor = true;
            // 
            // checkBox27
            // 
            resources.ApplyResources(this.checkBox27, "checkBox27");
            this.checkBox27.ForeColor = System.Drawing.Color.White;
            this.checkBox27.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox27.Name = "checkBox27";
            this.checkBox27.ThreeState = true;
            this.checkBox27.UseVisualStyleBackColor = true;
            // 
            // checkBox28
            // 
            resources.ApplyResources(this.checkBox28, "checkBox28");
            this.checkBox28.ForeColor = System.Drawing.Color.White;
            this.checkBox28.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox28.Name = "checkBox28";
            this.checkBox28.UseVisualStyleBackColor = true;
            // 
            // checkBox29
            // 
            resources.ApplyResources(this.checkBox29, "checkBox29");
            this.checkBox29.ForeColor = System.Drawing.Color.White;
            this.checkBox29.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox29.Name = "checkBox29";
            this.checkBox29.UseVisualStyleBackColor = true;
            // 
            // checkBox30
            // 
            resources.ApplyResources(this.checkBox30, "checkBox30");
            this.checkBox30.ForeColor = System.Drawing.Color.White;
            this.checkBox30.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox30.Name = "checkBox30";
            this.checkBox30.ThreeState = true;
            this.checkBox30.UseVisualStyleBackColor = true;
            // 
            // checkBox31
            // 
            resources.ApplyResources(this.checkBox31, "checkBox31");
            this.checkBox31.ForeColor = System.Drawing.Color.White;
            this.checkBox31.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox31.Name = "checkBox31";
            this.checkBox31.UseVisualStyleBackColor = true;
            // 
            // SynchronizeControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.groupBoxSessionDownload);
            this.Name = "SynchronizeControl";
            this.groupBoxSessionDownload.ResumeLayout(false);
            this.groupBoxSessionDownload.PerformLayout();
            this.panelSessionList.ResumeLayout(false);
            this.panelSessionList.PerformLayout();
            this.tableLayoutPanelSyncList.ResumeLayout(false);
            this.tableLayoutPanelSyncList.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code
    }
}
