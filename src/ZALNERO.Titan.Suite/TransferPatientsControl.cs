/*
 * Runs a screen that copies client records found in the database into a connected device's patient
 * list and lets the user reorder, remove and save that list. Initialize wires the database and the
 * client searcher, and SetHardware takes the device's patient list from its IDeviceSync interface;
 * both must run before Active or Deactivate, which use hardware and patientList directly. Active
 * reruns the search, reloads the device list when connected and redraws it. Every edit goes
 * through patientList and then ReadHwPatients rebuilds the right-hand list from it. Apply saves,
 * and Deactivate asks about unsaved changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenveNo.DatabaseInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.DeviceSync;
using ZALNERO.Titan.SuiteControls;
using ZALNERO.Titan.Suite.UI;
using ZALNERO.Titan.Suite.Logic;
using ZALNERO.Titan.Suite.UI.Properties;
using System.Drawing;

namespace ZALNERO.Titan.Suite
{
    public partial class TransferPatientsControl : UserControl, UI.IContentElement
    {
        /// <summary>
        /// Set by SetHardware; while null, ReadHwPatients shows an empty list and keeps Apply
        /// disabled.
        /// </summary>
        IPatientList patientList;
        /// <summary>
        /// Set by the SuiteLoaded handler; while null, the search handler leaves the database list
        /// empty.
        /// </summary>
        ClientSearch patientSearcher;
        ZenveNo.DatabaseInterface.IDatabase database;
        /// <summary>
        /// Bold copy of the control font, used to mark patients whose changes are not saved.
        /// </summary>
        Font boldFont;

        public TransferPatientsControl()
        {
            InitializeComponent();
            this.DoubleBuffered = true;

            boldFont = new Font(this.Font, FontStyle.Bold);

            // The order of these six entries must match GetMatchFromIndex: index 0 is last name
            // through index 5 telephone.
            comboBoxSearchField.Items.Add(ZALNERO.Titan.Suite.UI.Properties.Resources.String_LastName);
            comboBoxSearchField.Items.Add(ZALNERO.Titan.Suite.UI.Properties.Resources.String_FirstName);
            comboBoxSearchField.Items.Add(ZALNERO.Titan.Suite.UI.Properties.Resources.String_Birthdate);
            comboBoxSearchField.Items.Add(ZALNERO.Titan.Suite.UI.Properties.Resources.String_Address);
            comboBoxSearchField.Items.Add(ZALNERO.Titan.Suite.UI.Properties.Resources.String_Zip);
            comboBoxSearchField.Items.Add(ZALNERO.Titan.Suite.UI.Properties.Resources.String_Telephone);

            // Setting the index raises SelectedIndexChanged, which runs the search handler; the
            // searcher is still null here, so it only clears the list.
            comboBoxSearchField.SelectedIndex = 0;
        }

        MainLogic mainLogic;
        internal void Initialize(MainLogic mainLogic)
        {
            this.mainLogic = mainLogic;
            database = this.mainLogic.Database;
            this.mainLogic.SuiteLoaded += new SuiteLoadedDelegate(mainLogic_SuiteLoaded);
            // Called directly so the searcher is taken even if the suite has already loaded; the
            // handler ignores its arguments.
            mainLogic_SuiteLoaded(null, null);
        }

        IGeneralHardware hardware;
        internal void SetHardware(IGeneralHardware hardware)
        {
            this.hardware = hardware;
            this.patientList = this.hardware.GetInterface<IDeviceSync>().PatientList;
        }

        public Control ContentControl
        {
            get
            {
                return this;
            }
        }

        #region IContentElement

        /// <summary>
        /// Reruns the search with the current text and field, then refreshes the device list.
        /// </summary>
        public void Active()
        {
            textBoxSearchText_TextChanged(null, null);
            // When the device is not connected, the list is shown in its current state without
            // reloading.
            if (hardware.Connected)
                patientList.Load();

            ReadHwPatients();
            // ReadHwPatients enables Apply whenever a list exists, so it is switched off again
            // until the user edits something.
            this.buttonApply.Enabled = false;
        }

        public bool Deactivate()
        {
            // Returning false keeps this element active; Yes saves first, No leaves without
            // saving, Cancel stays.
            if (patientList.ListChanged)
            {
                DialogResult dlgRes = TitanMessageBox.Show(this,
                        UI.Properties.Resources.ClientListChanged,
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question);

                if (dlgRes == DialogResult.Yes)
                    buttonApply_Click(null, null);

                return (dlgRes != DialogResult.Cancel);
            }
            return true;
        }

        /// <summary>
        /// No keys are handled here, so every key is reported as not consumed.
        /// </summary>
        public bool KeyPressed(Keys key)
        {
            return false;
        }

        public void AddSideBarTools(params Control[] controls) { }
        #endregion

        void mainLogic_SuiteLoaded(object sender, EventArgs e)
        {
            patientSearcher = this.mainLogic.ClientSearch;
        }

        private void TransferPatientsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            boldFont.Dispose();
        }

        private void TransferPatientsForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Add client
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Only a MouseEventArgs of exactly that type with a non-left button is ignored; null
            // args from direct calls and plain EventArgs pass. The same check opens the other
            // button handlers.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // Each selected database row is appended to the device list in selection order.
            foreach (ListViewItem item in listDbPatients.SelectedItems)
            {
                IClient client = (IClient)item.Tag;

                string txtId = "";

                // Clients without an Id property are sent with an empty Id string.
                if (client.PropertyExists("Id"))
                    txtId = client["Id"].ToString();

                // Fields that IClient does not supply here are passed as empty strings.
                patientList.NewPatient(client.UniqueId, client.FirstName, client.LastName, "", "", 
                    client.BirthDate, "", txtId);
            }

            this.ReadHwPatients();
        }

        /// <summary>
        /// Apply changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // The success message follows once Save returns, and the list is then redrawn from the
            // saved state.
            patientList.Save();

            TitanMessageBox.Show(this,

                        UI.Properties.Resources.TransferCompletedSuccessfully,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);

            this.ReadHwPatients();
            // Set after the redraw, which would otherwise re-enable Apply.
            this.buttonApply.Enabled = false;
        }

        /// <summary>
        /// Move patient up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // Moving needs exactly one selected row; none or several do nothing.
            if (listHwPatients.SelectedIndices.Count == 0)
                return;

            if (listHwPatients.SelectedIndices.Count > 1)
                return;

            int index = listHwPatients.SelectedIndices[0];

            // The top row has nowhere to move up.
            if (index == 0)
                return;

            // The redraw clears the selection, so the moved row is selected again at its new
            // place; for example, row 3 swaps with row 2 and row 2 is selected.
            patientList.Swap(index, index - 1);
            ReadHwPatients();

            listHwPatients.SelectedIndices.Add(index - 1);
        }

        /// <summary>
        /// Move patient down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            if (listHwPatients.SelectedIndices.Count == 0)
                return;

            if (listHwPatients.SelectedIndices.Count > 1)
                return;

            int index = listHwPatients.SelectedIndices[0];

            // The last row has nowhere to move down.
            if(index == listHwPatients.Items.Count-1)
                return;

            patientList.Swap(index, index + 1);
            ReadHwPatients();

            listHwPatients.SelectedIndices.Add(index + 1);
        }

        /// <summary>
        /// Remove client
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            if (listHwPatients.SelectedIndices.Count == 0)
                return;

            // Patients are removed one at a time; answering No for a patient with data stops the
            // loop, so earlier removals stay and later selected patients are kept.
            foreach (ListViewItem item in listHwPatients.SelectedItems)
            {
                IPatient patient = (IPatient)item.Tag;

                if (patient.HasData)
                {
                    DialogResult dlgRes = TitanMessageBox.Show(this,
                        UI.Properties.Resources.RemovePatientWithData,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);

                    if (dlgRes == DialogResult.No)
                        break;
                }

                patientList.RemovePatient(patient);
            }

            ReadHwPatients();
        }

        /// <summary>
        /// Read hardware
        /// </summary>
        private void ReadHwPatients()
        {
            // Rebuilt from scratch, which drops the current selection.
            listHwPatients.Items.Clear();

            if (this.patientList != null)
            {
                foreach (IPatient patient in this.patientList.Clients)
                {
                    // The row text comes from the patient's ToString, and the Tag keeps the
                    // patient for remove and move.
                    ListViewItem item = listHwPatients.Items.Add(patient.ToString());
                    item.Tag = patient;
                    if (!patient.ChangesSaved)
                        item.Font = boldFont;
                }

                // Apply is enabled whenever a device list exists, even an empty one.
                this.buttonApply.Enabled = true;
            }
            else
            {
                this.buttonApply.Enabled = false;
            }
        }

        /// <summary>
        /// Add client (on double click)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listDbPatients_DoubleClick(object sender, EventArgs e)
        {
            // Reuses the add path, so a double-click adds every selected row.
            this.buttonAdd_Click(sender, e);
        }

        private void listHwPatients_SelectedIndexChanged(object sender, EventArgs e)
        {
            // True only when exactly one row is selected, since moving works on a single row;
            // Remove accepts one or more.
            bool multiselected = (listHwPatients.SelectedItems.Count == 1);
            buttonUp.Enabled = multiselected;
            buttonDown.Enabled = multiselected;

            buttonRemove.Enabled = (listHwPatients.SelectedItems.Count >= 1);
        }
        #region DATABASE PATIENTS
        private void listDbPatients_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Maps the combo index to a search field; any other index, including -1 when nothing is
        /// selected, falls back to last name.
        /// </summary>
        private Match GetMatchFromIndex(int selectedIndex)
        {
            switch (selectedIndex)
            {
                case 0:
                    return Match.LastName;
                case 1:
                    return Match.FirstName;
                case 2:
                    return Match.Birthdate;
                case 3:
                    return Match.Address;
                case 4:
                    return Match.Zip;
                case 5:
                    return Match.Telephone;
            }

            return Match.LastName;
        }

        private void textBoxSearchText_TextChanged(object sender, EventArgs e)
        {
            // Cleared first, so a missing searcher leaves the list empty rather than stale.
            this.listDbPatients.Items.Clear();

            if (this.patientSearcher == null)
                return;

            // The text is passed as typed, so empty text is searched as well.
            IClient[] clients = this.patientSearcher.Search(textBoxSearchText.Text, GetMatchFromIndex(comboBoxSearchField.SelectedIndex));

            ListViewItem[] items = new ListViewItem[clients.Length];

            // Column order here must match the list's column headers: last name, first name, birth
            // date, address, zip, telephone.
            string[] cols = new string[6];
            for (int i = 0; i < clients.Length; i++)
            {
                IClient client = clients[i];
                cols[0] = client.LastName;
                cols[1] = client.FirstName;
                // Shown as a short date in the current culture.
                cols[2] = client.BirthDate.ToShortDateString();
                cols[3] = client.Address1;
                cols[4] = client.ZipCode;
                cols[5] = client.Telephone1;

                items[i] = new ListViewItem(cols);
                items[i].Tag = client;
            }

            // Added in one call; the list sorts them ascending by the first column, last name.
            this.listDbPatients.Items.AddRange(items);
        }
        #endregion
    }
}
