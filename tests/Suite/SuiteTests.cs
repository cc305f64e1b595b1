/*
 * Drives the suite's jobs through its screens, menus and dialogs on one SuiteHost that xUnit
 * shares across the class, so the current client, the device's client and protocol lists, the
 * module logic and the settings carry over from test to test. A test that opens a window registers
 * its UiPump handler before the click that opens it, and message box answers likewise come before
 * the click that raises the box. Device-side acts go through the DeviceSync lists and the Handheld
 * helper, which writes sessions into the simulated device's files. Results are read from the
 * database, the device's lists or the suite settings file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZALNERO.Titan.Suite.Logic;
using ZALNERO.Titan.Suite.UI;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.ModuleControlInterface;
using ZenveNo.UI;
using Button = System.Windows.Forms.Button;
using ListView = System.Windows.Forms.ListView;
using TextBox = System.Windows.Forms.TextBox;

namespace Tests.Suite
{
    /// <summary>
    /// The suite's jobs, one test each, on the suite started as the program starts it.
    /// </summary>
    public class SuiteTests : IClassFixture<SuiteHost>
    {
        /// <summary>
        /// The shared fixture; what one test leaves in it is what the next test finds.
        /// </summary>
        private readonly SuiteHost suite;

        public SuiteTests(SuiteHost suite)
        {
            this.suite = suite;
        }

        [Fact]
        public void StartsOnTheSimulatedDeviceWhenNoDeviceAnswers()
        {
            // No real device is connected, yet the hardware in use is the simulation.
            Assert.False(suite.Logic.RealHardware.Connected);
            Assert.Equal(ConnectionType.Simulated, suite.Logic.Hardware.ConnectionType);
            Assert.Equal("Titan Suite - Simulation mode", suite.Form.Text);
        }

        [Fact]
        public void ShowsATabForEveryModuleOfTheSimulatedDeviceAndSwitchesBetweenThem()
        {
            var tabs = suite.Find<TabPanel>("tabPanelModules");
            // A fresh configuration gives the expected module ids; the tabs are MAIN followed by
            // those ids in the same order.
            var modules = new TitanConfiguration.TitanConfiguration().AvailableModuleIds.Select(id => id.ToString());
            Assert.Equal(new[] { "MAIN" }.Concat(modules), tabs.Items.Select(item => item.ToString()));

            // Setting the current module alone has to select its tab.
            suite.Logic.CurrentModule = suite.Module(ModuleId.DPOAE);
            UiPump.Pump(300);
            Assert.Equal("DPOAE", tabs.SelectedItem.ToString());
            // The selected tab's module screen is visible, not just the tab selected.
            Assert.True(((ModuleWrapper)tabs.SelectedItem).Ui.Visible);

            // The ear chosen on the ABRIS screen is the suite's current ear, which the other modules follow,
            // DPOAE also when it is opened after the choice.
            suite.Logic.CurrentModule = suite.Module(ModuleId.ABRIS);
            UiPump.Pump(300);
            Control abris = ((ModuleWrapper)tabs.SelectedItem).Ui;
            ((System.Windows.Forms.RadioButton)abris.Controls.Find("radioButtonLeft", true).Single()).Checked = true;
            // Checking the radio button on the module screen changes the suite's current ear.
            Assert.Equal(ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left, suite.Logic.CurrentEarSide);
            suite.Logic.CurrentModule = suite.Module(ModuleId.DPOAE);
            UiPump.Pump(300);
            // The check reads the DPOAE module's own logic, opened after the ear was chosen.
            Assert.Equal(ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left, ZALNERO.DPOAE.DPTestLogic.LogicManager.Instance().EarSide);
            // The ear goes back to right, since the shared suite carries it into later tests.
            suite.Logic.CurrentEarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;

            // Back to the main tab, which lists as MAIN.
            suite.Logic.CurrentModule = suite.Module(ModuleId.Titan);
            UiPump.Pump(300);
            Assert.Equal("MAIN", tabs.SelectedItem.ToString());
            Assert.True(((ModuleWrapper)tabs.SelectedItem).Ui.Visible);
        }

        /// <summary>
        /// The suite shows its main screen with the service content of that button.
        /// </summary>
        private void ShowService(string button)
        {
            // Service buttons live on the main screen, so it is shown first.
            suite.Logic.CurrentModule = suite.Module(ModuleId.Titan);
            UiPump.Pump(200);
            // A content shown already is read anew when the user comes back to it from another.
            if (suite.Find<RoundButton>(button).Checked)
                suite.Find<RoundButton>(button == "roundButtonSync" ? "roundButtonQuickStart" : "roundButtonSync").PerformClick();
            // For example, a request for roundButtonSync while it is checked clicks
            // roundButtonQuickStart first and then Sync; any other checked button takes the Sync
            // detour.
            suite.Find<RoundButton>(button).PerformClick();
            UiPump.Pump(200);
        }

        [Fact]
        public void QuickTransferCopiesTheDeviceSessionOfTheCurrentClientIntoTheDatabase()
        {
            // The fixture's current client gets a searchable name and birth date and is saved
            // before the search.
            Client current = (Client)suite.Logic.Database.CurrentClient;
            current.FirstName = "Grace";
            current.LastName = "Hopper";
            current.BirthDate = new DateTime(1986, 12, 9);
            current.Save();

            // The current client goes to the device's client list.
            ShowService("roundButtonTransferPatients");
            // A lower-case search text must find exactly one client, the one saved under a
            // capitalized last name.
            suite.Find<TextBox>("textBoxSearchText").Text = "hopper";
            ListView found = suite.Find<ListView>("listDbPatients");
            Assert.Equal(1, found.Items.Count);
            found.Items[0].Selected = true;
            suite.Find<Button>("buttonAdd").PerformClick();
            // The answer is registered before Apply, whose click brings up the box.
            UiPump.AnswerMessageBox("OK");
            suite.Find<Button>("buttonApply").PerformClick();
            UiPump.Pump(300);

            // There it is tested.
            DateTime tested = new DateTime(2024, 3, 5, 10, 20, 30);
            // The protocol is put on the device first; its file id goes into the recorded session.
            int protocol = Handheld.SendTympanometryProtocol(suite.Logic.DeviceSync, suite.Module(ModuleId.IMP));
            // A right-ear session at the tested time for the client of that unique id.
            Handheld.RecordTympanometry(current.UniqueId, tested, protocol);

            ShowService("roundButtonQuickStart");
            // The quick transfer screen names the pending test.
            Assert.Contains("Tympanometry", suite.Find<ZenveNo.UI.Label>("labelQuick").Text);
            UiPump.AnswerMessageBox("OK");
            suite.Find<RoundButton>("roundButtonQuickTransfer").PerformClick();
            UiPump.Pump(300);

            // Single requires exactly one impedance session. The time survives the device's packed
            // date only because its seconds are even: 30 is stored halved as 15 and read back as
            // 30, an odd 31 would come back as 30.
            ISession session = current.GetSessions(ModuleId.IMP).Single();
            Assert.Equal(tested, session.CreateDate);
            // Afterwards the quick screen has nothing left to transfer.
            Assert.Equal("There is nothing to transfer.", suite.Find<ZenveNo.UI.Label>("labelQuick").Text);
        }

        [Fact]
        public void SynchronizeMakesANewClientOfAnUnknownDeviceClientWhichIsFoundAgainAfterARestart()
        {
            // A client made on the device: the database holds no client of its unique id.
            var patients = suite.Logic.DeviceSync.PatientList;
            patients.Load();
            // A fresh unique id, so no database client can match it.
            Guid deviceClient = Guid.NewGuid();
            patients.NewPatient(deviceClient, "Ada", "Lovelace", "", "", new DateTime(1990, 12, 10), "", "A-17");
            patients.Save();
            DateTime tested = new DateTime(2024, 4, 6, 9, 30, 0);
            int protocol = Handheld.SendTympanometryProtocol(suite.Logic.DeviceSync, suite.Module(ModuleId.IMP));
            Handheld.RecordTympanometry(deviceClient, tested, protocol);

            // Synchronizing asks for its database client; the user makes a new one.
            UiPump.WhenShown("UnknownPatientForm", form =>
            {
                // The new-client handler is registered inside the outer one, so it is waiting
                // before "New client" is clicked.
                UiPump.WhenShown<NewClientForm>(newClient =>
                {
                    SuiteHost.Find<TextBox>(newClient, "textboxFirstName").Text = "Ada";
                    SuiteHost.Find<TextBox>(newClient, "textboxLastName").Text = "Lovelace";
                    SuiteHost.Find<Button>(newClient, "buttonOK").PerformClick();
                });
                form.Controls.OfType<Button>().Single(button => button.Text == "New client").PerformClick();
            });
            // Synchronize raises the unknown-client window that the handlers above answer.
            Synchronize();

            // A restart of the database finds the client with the device's session.
            var database = new SAInterface(suite.Logic.SuiteClientDataPath);
            // A new database interface and a new search on the same client data path read what was
            // written, not the suite's own objects.
            var search = new ClientSearch();
            search.LoadList(database);
            // Search by last name; Single requires exactly one match.
            IClient client = search.Search("lovelace", ZenveNo.GeneralHardware.DeviceSync.Match.LastName).Single();
            Assert.Equal("Ada", client.FirstName);
            Assert.Equal(tested, client.GetSessions(ModuleId.IMP).Single().CreateDate);
        }

        /// <summary>
        /// The user copies every session of the device that the database does not hold yet.
        /// </summary>
        private void Synchronize()
        {
            ShowService("roundButtonSync");
            var copyAll = suite.Find<System.Windows.Forms.CheckBox>("checkBoxAllCopy");
            // Unchecked first, then checked, so the state changes even when an earlier test left
            // the box checked.
            copyAll.CheckState = CheckState.Unchecked;
            copyAll.CheckState = CheckState.Checked;
            suite.Find<Button>("buttonSync").PerformClick();
            UiPump.Pump(300);
        }

        /// <summary>
        /// Walks the menu from its top item "Menu" along the given texts; Single throws when a text
        /// is missing or occurs twice at a level.
        /// </summary>
        private ToolStripMenuItem MenuItem(params string[] path)
        {
            ToolStripItemCollection items = suite.Find<MenuStrip>("menuStrip").Items;
            ToolStripMenuItem item = null;
            foreach (string text in new[] { "Menu" }.Concat(path))
            {
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                items = item.DropDownItems;
            }
            return item;
        }

        [Fact]
        public void StartupScreenIsChosenInTheSetupMenuAndKeptInTheSuiteSettings()
        {
            suite.Logic.CurrentModule = suite.Module(ModuleId.Titan);
            // The dialog picks the DPOAE option and confirms it.
            UiPump.WhenShown<StartupScreenSelector>(dialog =>
            {
                SuiteHost.Find<System.Windows.Forms.RadioButton>(dialog, "radioButtonDp").Checked = true;
                SuiteHost.Find<Button>(dialog, "buttonOK").PerformClick();
            });
            MenuItem("Setup", "Startup screen").PerformClick();

            // The choice is kept in the logic at once.
            Assert.Equal(ModuleId.DPOAE, suite.Logic.StartupModuleId);
            // Only after SaveMainData does the choice have to be in the settings file on disk.
            suite.Logic.SaveMainData();
            string settings = File.ReadAllText(Path.Combine(suite.DataFolder, "SuiteSettings.xml"));
            Assert.Contains("<StartupModule>DPOAE</StartupModule>", settings);
        }

        [Fact]
        public void AboutBoxShowsTheSuiteVersionAndItsLicenceDialogTheDevicesKeys()
        {
            suite.Logic.CurrentModule = suite.Module(ModuleId.Titan);
            string version = null;
            string licenceTitle = null;
            // The handlers nest in the order the windows appear: the about box, its licence
            // dialog, and after that dialog closes, the about box once more, which is then closed
            // so the menu click can return.
            UiPump.WhenShown("TitanSuiteAboutBox", about =>
            {
                version = SuiteHost.Find<ZenveNo.UI.Label>(about, "labelSuiteVersionValue").Text;
                UiPump.WhenShown<LicenseDialog>(licences =>
                {
                    licenceTitle = licences.Text;
                    // Pressing the dialog's button closes it before the about box is handled
                    // again.
                    SuiteHost.Find<Button>(licences, "button1").PerformClick();
                    UiPump.WhenShown("TitanSuiteAboutBox", form => form.Close());
                });
                SuiteHost.Find<Button>(about, "licenseButton").PerformClick();
            });
            MenuItem("Help", "About").PerformClick();

            // Both values were captured by the handlers and are checked once the menu click has
            // returned.
            Assert.Equal("3.3.0", version);
            Assert.Equal("Licences of device 1", licenceTitle);
        }

        [Fact]
        public void PasswordIsSetAndUnlocksTheProtectedSettings()
        {
            // The suite's password protection, reached through its interface.
            var protection = suite.Logic.GetInterface<ZenveNo.GeneralSuiteAndModuleInterface.IPasswordProtection>();
            UiPump.WhenShown<PasswordSettingsDialog>(dialog =>
            {
                SuiteHost.Find<Button>(dialog, "buttonChange").PerformClick();
                // The old password field gets whatever password the suite holds now.
                SuiteHost.Find<TextBox>(dialog, "textBoxOldPassword").Text = suite.Logic.Password;
                SuiteHost.Find<TextBox>(dialog, "textBoxPassword").Text = "4711";
                SuiteHost.Find<TextBox>(dialog, "textBoxPasswordConfirm").Text = "4711";
                SuiteHost.Find<Button>(dialog, "buttonOK").PerformClick();
            });
            protection.ShowPasswordDialog();
            // The password is kept hashed, not in clear text.
            Assert.NotEqual("4711", suite.Logic.Password);
            // Setting a password leaves the protected settings locked.
            Assert.True(protection.Locked);

            UiPump.WhenShown<UnLockPasswordForm>(dialog =>
            {
                // The unlock window has a single text box, which takes the new password.
                dialog.Controls.OfType<TextBox>().Single().Text = "4711";
                dialog.AcceptButton.PerformClick();
            });
            protection.ShowUnlockDialog();
            // The right password unlocks.
            Assert.False(protection.Locked);
        }

        [Fact]
        public void ClosingAsksToSaveTheDataOfAModuleAndSavesIt()
        {
            IModule abris = suite.Module(ModuleId.ABRIS);
            suite.Logic.CurrentModule = abris;
            var testManager = ZALNERO.ABRIS.ABRISLogic.TestManager.Instance();
            // A transducer is set and the introduction dialog turned off, so the start runs
            // straight into the test.
            testManager.SetTransducer(ZALNERO.ABRIS.ABRISCommon.TransducerChoiceEnum.EARMUFFIN);
            testManager.SettingHolderObj.GeneralSettings.showIntroductionDialog = false;
            Control abrisScreen = ((ModuleWrapper)suite.Find<TabPanel>("tabPanelModules").SelectedItem).Ui;
            // The ABRIS logic lives as long as the process: where an earlier test left data on the
            // ear, the screen asks to test it again.
            UiPump.AnswerMessageBox("OK");
            abrisScreen.Controls.Find("startButton1", true).OfType<Button>().Single().PerformClick();
            // Waits up to 60 seconds for the test to end; the message names what failed.
            Assert.True(UiPump.WaitFor(() => !testManager.IsRunning, 60000), "the test ends");
            // The finished test leaves unsaved data in the module.
            Assert.True(abris.HasUnsavedData);

            // The "Yes" answer is registered before the closing handler asks whether to save.
            UiPump.AnswerMessageBox("Yes");
            // The closing handler is called directly with a user close that is not cancelled, so
            // the shared form stays open for later tests.
            var closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
            suite.Control.ParentForm_FormClosing(suite.Form, closing);

            // The close goes through, the module has nothing unsaved, and the client has an ABRIS
            // session.
            Assert.False(closing.Cancel);
            Assert.False(abris.HasUnsavedData);
            Assert.NotEmpty(suite.Logic.Database.CurrentClient.GetSessions(ModuleId.ABRIS));
        }

        [Fact]
        public void FirmwareCheckAtConnectAsksNothingOfTheSimulatedDevice()
        {
            // Only a device on USB has its firmware compared; the simulated device is booted at once.
            Assert.True(((IBoot)suite.Logic.Hardware).IsDeviceBooted);
            // No firmware upgrade window is open.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is UpgradeMessage);
        }
    
        /// <summary>
        /// A client of the standalone database, known to the client search as the clients are
        /// that the suite finds at its start.
        /// </summary>
        private Client DatabaseClient(string firstName, string lastName, DateTime birthDate)
        {
            // The cast gives the standalone database's NewClient.
            Client client = ((SAInterface)suite.Logic.Database).NewClient();
            client.FirstName = firstName;
            client.LastName = lastName;
            client.BirthDate = birthDate;
            client.Save();
            // The search list is reloaded, or the client saved just now is not among those it
            // knows.
            suite.Logic.ClientSearch.LoadList(suite.Logic.Database);
            return client;
        }

        /// <summary>
        /// Answers the question for the unknown device client of that last name; others are skipped.
        /// </summary>
        private static void AnswerUnknownClient(string lastName, Action<Form> answer)
        {
            // A window for another client re-registers this handler before Skip, so the next
            // unknown-client window is checked too; device clients left by earlier tests are
            // skipped that way.
            UiPump.WhenShown("UnknownPatientForm", form =>
            {
                if (form.Text.Contains(lastName))
                    answer(form);
                else
                {
                    AnswerUnknownClient(lastName, answer);
                    form.Controls.OfType<Button>().Single(button => button.Text == "Skip").PerformClick();
                }
            });
        }

        [Fact]
        public void SynchronizeOffersTheDatabaseClientOfTheSameNameAndBirthDateForAnUnknownDeviceClient()
        {
            // Two database clients share a first name; only the first also has the device client's
            // last name and birth date.
            Client turing = DatabaseClient("Alan", "Turing", new DateTime(1912, 6, 23));
            DatabaseClient("Alan", "Smith", new DateTime(1950, 1, 1));

            // The same client, made anew on the device, is tested there.
            var patients = suite.Logic.DeviceSync.PatientList;
            patients.Load();
            Guid deviceClient = Guid.NewGuid();
            // The device client has the same name and birth date but a new unique id, so it is
            // unknown to the database.
            patients.NewPatient(deviceClient, "Alan", "Turing", "", "", new DateTime(1912, 6, 23), "", "");
            patients.Save();
            DateTime tested = new DateTime(2024, 5, 7, 11, 0, 0);
            Handheld.RecordTympanometry(deviceClient, tested, Handheld.SendTympanometryProtocol(suite.Logic.DeviceSync, suite.Module(ModuleId.IMP)));

            string[] offered = null;
            AnswerUnknownClient("Turing", form =>
            {
                ListView clients = form.Controls.OfType<ListView>().Single();
                offered = clients.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
                clients.Items[0].Selected = true;
                form.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
            });
            Synchronize();

            // Only the database client matching in last name and birth date is offered, not the
            // one sharing only the first name.
            Assert.Equal(new[] { "Turing" }, offered);
            // The session lands on the database client picked in the window.
            Assert.Equal(tested, turing.GetSessions(ModuleId.IMP).Single().CreateDate);
        }

        [Fact]
        public void TransferPatientsPutsTheClientFoundInTheDatabaseOnTheDevicesClientList()
        {
            Client curie = DatabaseClient("Marie", "Curie", new DateTime(1967, 11, 7));

            ShowService("roundButtonTransferPatients");
            suite.Find<TextBox>("textBoxSearchText").Text = "curie";
            ListView found = suite.Find<ListView>("listDbPatients");
            // The search shows exactly the new client.
            Assert.Equal(new[] { "Curie" }, found.Items.Cast<ListViewItem>().Select(item => item.Text));
            found.Items[0].Selected = true;
            suite.Find<Button>("buttonAdd").PerformClick();
            UiPump.AnswerMessageBox("OK");
            suite.Find<Button>("buttonApply").PerformClick();

            // The device's list, as the device reads it.
            var patients = suite.Logic.DeviceSync.PatientList;
            patients.Load();
            // The device client carries the database client's unique id.
            var patient = patients.Clients.Single(client => client.UniqueId == curie.UniqueId);
            // The name and birth date are read only after LoadInfo.
            patient.LoadInfo();
            Assert.Equal("Curie", patient.LastName);
            Assert.Equal(curie.BirthDate, patient.BirthDate);
        }

        [Fact]
        public void RemovingADeviceClientWithSessionsAsksFirstAndTakesItOffTheDevice()
        {
            var patients = suite.Logic.DeviceSync.PatientList;
            patients.Load();
            Guid tesla = Guid.NewGuid();
            patients.NewPatient(tesla, "Nikola", "Tesla", "", "", new DateTime(1956, 7, 10), "", "");
            patients.Save();
            Handheld.RecordTympanometry(tesla, new DateTime(2024, 6, 1, 8, 0, 0), Handheld.SendTympanometryProtocol(suite.Logic.DeviceSync, suite.Module(ModuleId.IMP)));

            ShowService("roundButtonTransferPatients");
            ListView device = suite.Find<ListView>("listHwPatients");
            // The device list shows first and last name in one text.
            device.Items.Cast<ListViewItem>().Single(item => item.Text == "Nikola Tesla").Selected = true;
            string question = null;
            // Any window whose type name contains MessageBox is caught; its control texts are kept
            // and its Yes button pressed, with the mnemonic ampersand stripped before the text is
            // compared.
            UiPump.WhenShown(form => form.GetType().Name.Contains("MessageBox"), form =>
            {
                question = string.Join(" ", form.Controls.OfType<System.Windows.Forms.Control>().Select(control => control.Text));
                form.Controls.OfType<Button>().First(button => button.Text.Replace("&", "") == "Yes").PerformClick();
            });
            suite.Find<Button>("buttonRemove").PerformClick();
            // The OK answer is for the box the Apply click raises.
            UiPump.AnswerMessageBox("OK");
            suite.Find<Button>("buttonApply").PerformClick();

            // A recorded question proves the user was asked before the removal.
            Assert.NotNull(question);
            patients.Load();
            Assert.DoesNotContain(patients.Clients, client => client.UniqueId == tesla);
        }

        [Fact]
        public void RemovingALeftEarSessionKeepsTheClientsOtherSessions()
        {
            var patients = suite.Logic.DeviceSync.PatientList;
            patients.Load();
            Guid bohr = Guid.NewGuid();
            patients.NewPatient(bohr, "Niels", "Bohr", "", "", new DateTime(1962, 10, 7), "", "");
            patients.Save();
            DateTime right = new DateTime(2024, 8, 1, 8, 0, 0), left = right.AddHours(1), removed = right.AddHours(2);
            // One right-ear session and two left-ear sessions, one and two hours later, all on
            // whole minutes.
            Handheld.RecordTympanometry(bohr, right, Handheld.SendTympanometryProtocol(suite.Logic.DeviceSync, suite.Module(ModuleId.IMP)), left, removed);

            patients.Load();
            var patient = patients.Clients.Single(client => client.UniqueId == bohr);
            // Only the session with the third time is removed.
            patient.RemoveCombinedSessions(patient.CombinedSessions.Where(session => session.CreateDate == removed).ToList());

            // The client leaves the device again, so the suite's other jobs do not meet it.
            patients.Load();
            patient = patients.Clients.Single(client => client.UniqueId == bohr);
            var kept = patient.CombinedSessions.Select(session => session.CreateDate).ToList();
            // The client is removed and saved before the assertion, so it leaves the device even
            // when the assertion fails.
            patients.RemovePatient(patient);
            patients.Save();
            // The right-ear and the first left-ear sessions remain, in this order.
            Assert.Equal(new[] { right, left }, kept);
        }

        [Fact]
        public void HardwareProtocolsPutsAModuleProtocolOnTheDevice()
        {
            suite.Logic.CurrentModule = suite.Module(ModuleId.Titan);
            string chosen = null;
            UiPump.WhenShown<HardwareProtocolManagerForm>(dialog =>
            {
                // An impedance protocol with a reflex test: the device's firmware (1.5.1) runs it.
                ListViewItem protocol = SuiteHost.Find<ListView>(dialog, "listProtocols").Items.Cast<ListViewItem>()
                    .First(item => item.Text == "Diagnostic");
                // The name is kept for the check after the dialog closes.
                chosen = protocol.Text;
                protocol.Selected = true;
                SuiteHost.Find<Button>(dialog, "buttonAdd").PerformClick();
                UiPump.AnswerMessageBox("OK");
                SuiteHost.Find<Button>(dialog, "buttonOK").PerformClick();
            });
            MenuItem("Setup", "Hardware protocols").PerformClick();

            var protocols = suite.Logic.DeviceSync.CombinedProtocolList;
            protocols.Load();
            // The protocol is looked up by name after the device's list is read anew; the failure
            // message names it.
            Assert.True(protocols.Contains(chosen), chosen);
        }

        [Fact]
        public void NewDeviceProtocolHoldsAProtocolOfItsFirstModule()
        {
            var protocols = suite.Logic.DeviceSync.CombinedProtocolList;
            protocols.Load();
            // A first module of IMP gives the new protocol one protocol of that module; None gives
            // none.
            var combined = protocols.NewCombinedProtocol("Screening", ModuleId.IMP);
            var empty = protocols.NewCombinedProtocol("Empty", ModuleId.None);
            // Nothing is saved: the device's list is read back as it was.
            protocols.Load();

            // The checks use the objects made before the reload.
            Assert.Equal(ModuleId.IMP, Assert.Single(combined.Protocols).ModuleId);
            Assert.Empty(empty.Protocols);
        }

        [Fact]
        public void SetTimeOnHardwareSetsTheDevicesClockWhenItConnects()
        {
            var clock = suite.Logic.Hardware.GetInterface<ZenveNo.GeneralHardware.Auxiliary.IRealTimeClock>();
            // The clock is set into the past, so only a new setting brings it near now.
            clock.DateTime = new DateTime(2020, 1, 1, 12, 0, 0);
            // The menu option is checked, which the test requires.
            Assert.True(MenuItem("Setup", "Set time on hardware").Checked);

            // The device connects again.
            suite.Logic.SetHardware(suite.Logic.Hardware);

            // Within a minute either side of now, which the past value set above is not.
            Assert.InRange(clock.DateTime, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void InstructionsForUseAreTheDocumentInTheDataFolder()
        {
            // The document opens in an outside viewer; the test takes the viewer's place.
            string opened = null;
            // The replacement viewer only records the path it is given.
            ShowOperationManualDelegate viewer = path => opened = path;
            // The suite's own viewer comes off the event and is put back in finally, so later
            // tests and the process find it as before.
            suite.Logic.ShowOperationManual -= suite.Control.ShowOperationManual;
            suite.Logic.ShowOperationManual += viewer;
            try
            {
                MenuItem("Help", "Instructions for use").PerformClick();
            }
            finally
            {
                suite.Logic.ShowOperationManual -= viewer;
                suite.Logic.ShowOperationManual += suite.Control.ShowOperationManual;
            }

            Assert.EndsWith("Instructions for Use - Titan.pdf", opened);
            // The recorded path names the PDF and the file exists there.
            Assert.True(File.Exists(opened), opened);
        }
    }
}
