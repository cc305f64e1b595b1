/*
 * Shows a modal chooser that links a device client to a database client. The constructor loads the
 * device client's details, lays out the list and buttons, and fills the list from
 * clientSearch.SearchUntilResult with MatchOrder; each row keeps its IClient in Tag. Selecting one
 * row enables OK. OK or a double-click stores the tagged client in DatabaseClient. New client
 * saves a standalone client built from a NewClientForm, reloads the search list and returns that
 * client. Skip and Cancel close with Ignore or Cancel and leave DatabaseClient null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Logic;

namespace ZALNERO.Titan.Suite.UI
{
    /// <summary>
    /// Asks to which database client the sessions of a device client belong, when the database
    /// holds no client of its unique id: the user picks one of the clients that match it best, or
    /// makes a new client from its data (OK), skips this client (Ignore) or stops (Cancel).
    /// </summary>
    internal class UnknownPatientForm : GradientForm
    {
        /// <summary>
        /// The strictest match first; the last one lists every client.
        /// </summary>
        private static readonly Match[] MatchOrder =
        {
            Match.UniqueId,
            Match.Id,
            Match.FirstName | Match.LastName | Match.Birthdate,
            Match.FirstName | Match.LastName,
            Match.LastName,
            Match.None
        };

        /// <summary>
        /// Kept so New client can seed NewClientForm with the device client.
        /// </summary>
        private readonly PatientWrapper patient;
        /// <summary>
        /// New client uses it to reach the standalone interface and to reload the search list.
        /// </summary>
        private readonly IDatabase database;
        /// <summary>
        /// This is the caller's instance; after a new client is made, LoadList refreshes it for
        /// later searches.
        /// </summary>
        private readonly ClientSearch clientSearch;
        private readonly System.Windows.Forms.ListView listClients;
        /// <summary>
        /// Kept as a field so the selection handler can enable and disable it.
        /// </summary>
        private readonly ZenveNo.UI.Button buttonOK;

        public UnknownPatientForm(PatientWrapper patient, IDatabase database, ClientSearch clientSearch, Font patientFont, string patientString)
        {
            this.patient = patient;
            this.database = database;
            this.clientSearch = clientSearch;
            // The device's list holds only the client's name; its data is read from its file.
            patient.Patient.LoadInfo();

            // The title joins the device client's text with the suffix the caller passes in.
            Text = patient.Patient + patientString;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 340);

            System.Windows.Forms.Label labelPatient = new System.Windows.Forms.Label
            {
                Text = patient.Patient.ToString(),
                Font = patientFont,
                BackColor = Color.Transparent,
                Location = new Point(12, 12),
                Size = new Size(496, 22)
            };
            System.Windows.Forms.Label labelQuestion = new System.Windows.Forms.Label
            {
                Text = "The database holds no client of this device client. To which client do its sessions belong?",
                BackColor = Color.Transparent,
                Location = new Point(12, 36),
                Size = new Size(496, 34)
            };
            listClients = new System.Windows.Forms.ListView
            {
                View = View.Details,
                FullRowSelect = true,
                MultiSelect = false,
                HideSelection = false,
                Location = new Point(12, 74),
                Size = new Size(496, 210)
            };
            listClients.Columns.Add(Properties.Resources.String_LastName, 160);
            listClients.Columns.Add(Properties.Resources.String_FirstName, 160);
            listClients.Columns.Add(Properties.Resources.String_Birthdate, 150);
            listClients.SelectedIndexChanged += listClients_SelectedIndexChanged;
            // A double-click reuses the OK handler, which returns early unless exactly one row is
            // selected.
            listClients.DoubleClick += buttonOK_Click;

            // Starts disabled because no row is selected yet.
            buttonOK = new ZenveNo.UI.Button
            {
                Text = "OK",
                Enabled = false,
                Size = new Size(90, 26),
                Location = new Point(30, 300)
            };
            buttonOK.Click += buttonOK_Click;
            ZenveNo.UI.Button buttonNew = new ZenveNo.UI.Button
            {
                Text = "New client",
                Size = new Size(110, 26),
                Location = new Point(126, 300),
                // Only the standalone database makes new clients.
                Enabled = database.GetInterface<SAInterface>() != null
            };
            buttonNew.Click += buttonNew_Click;
            // Skip and Cancel close through their DialogResult alone, so DatabaseClient stays null
            // after either.
            ZenveNo.UI.Button buttonSkip = new ZenveNo.UI.Button
            {
                Text = "Skip",
                DialogResult = DialogResult.Ignore,
                Size = new Size(90, 26),
                Location = new Point(322, 300)
            };
            ZenveNo.UI.Button buttonCancel = new ZenveNo.UI.Button
            {
                Text = "Cancel",
                DialogResult = DialogResult.Cancel,
                Size = new Size(90, 26),
                Location = new Point(418, 300)
            };
            Controls.Add(labelPatient);
            Controls.Add(labelQuestion);
            Controls.Add(listClients);
            Controls.Add(buttonOK);
            Controls.Add(buttonNew);
            Controls.Add(buttonSkip);
            Controls.Add(buttonCancel);
            // No AcceptButton is set, so Enter does not pick a client.
            CancelButton = buttonCancel;

            // If the search yields no clients the list stays empty, OK can never be enabled, and
            // only New client, Skip or Cancel close the form.
            foreach (IClient client in clientSearch.SearchUntilResult(patient.Patient, MatchOrder))
            {
                // The birth date is shown in the current culture's short date format.
                ListViewItem item = new ListViewItem(new[] { client.LastName, client.FirstName, client.BirthDate.ToShortDateString() });
                item.Tag = client;
                listClients.Items.Add(item);
            }
        }

        /// <summary>
        /// The client chosen or made; read it after OK.
        /// </summary>
        public IClient DatabaseClient { get; private set; }

        private void listClients_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With MultiSelect off, this is true whenever any row is selected.
            buttonOK.Enabled = listClients.SelectedItems.Count == 1;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Guards the double-click path, which does not check whether OK is enabled.
            if (listClients.SelectedItems.Count != 1)
                return;
            // The Tag set when the list was filled holds the IClient.
            DatabaseClient = (IClient)listClients.SelectedItems[0].Tag;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Makes a new database client from the device client's data as the user completes it; the
        /// client search then knows it too.
        /// </summary>
        private void buttonNew_Click(object sender, EventArgs e)
        {
            NewClientForm newClientForm = new NewClientForm(patient.Patient);
            // Cancelling the new-client form leaves this dialog open for another choice.
            if (newClientForm.ShowDialog(this) != DialogResult.OK)
                return;

            // This handler runs only when New client is enabled, which happens only when this
            // interface was found in the constructor.
            SAInterface standalone = database.GetInterface<SAInterface>();
            Client client = standalone.NewClient();
            client.FirstName = newClientForm.FirstName;
            client.LastName = newClientForm.LastName;
            client.BirthDate = newClientForm.BirthDate;
            client.Address1 = newClientForm.Address;
            client.ZipCode = newClientForm.Zip;
            client.Telephone1 = newClientForm.Telephone;
            client["Id"] = newClientForm.Id;
            // The client is saved first, so the reload that follows reads a database that already
            // holds it.
            client.Save();
            clientSearch.LoadList(database);

            // The new client is returned the same way as a picked one, and DialogResult.OK closes
            // the dialog.
            DatabaseClient = client;
            DialogResult = DialogResult.OK;
        }
    }
}
