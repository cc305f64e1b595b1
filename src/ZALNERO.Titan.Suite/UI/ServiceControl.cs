/*
 * Hosts the module's main screen: a content frame that shows one of several content elements,
 * picked by round mode buttons or their labels, plus a settings and help menu. The MainLogic
 * constructor builds the elements and subscribes to suite events. Setup and the first content
 * (index 0) wait for the SuiteLoaded event. SetHardware reads the device license to decide which
 * modes are visible and which content is forced. currentContentIndex is the shared state that
 * routes activation, deactivation and key presses; -1 means no element is active.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.DatabaseInterface;
using ISession = ZenveNo.DatabaseInterface.ISession;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.License.Enumerators;
using ZenveNo.License;
using ZenveNo.Logic.Tools;
using ZenveNo.ModuleControlInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Logic;
using ZALNERO.Titan.Suite.UI.CombinedProtocols;
using ZALNERO.Titan.Suite.UI.Properties;
using ZALNERO.Titan.SuiteData;
using ZALNERO.Titan.SuiteControls;

namespace ZALNERO.Titan.Suite.UI
{
    public partial class ServiceControl : GradientUserControl, IModule
    {
        /// <summary>
        /// Assigned only by the MainLogic constructor; the parameterless constructor leaves it
        /// null, so every handler below that dereferences it needs the other constructor.
        /// </summary>
        private readonly MainLogic mainLogic;
        private readonly MainData mainData = MainData.Instance;

        private readonly TransferPatientsControl transferPatientsControl;
        private readonly SynchronizeControl synchronizeControl;
        private readonly CombinedProtocolsControl combinedProtocolsControl;
        /// <summary>
        /// Order is significant: 0 quick transfer, 1 transfer patients, 2 synchronize, 3 combined
        /// protocols. Indices 0 to 2 match the order of mainButtons and the label Tag values "0",
        /// "1" and "2" set in the designer; index 3 has no button.
        /// </summary>
        private readonly IContentElement[] contentElements;
        /// <summary>
        /// Array.IndexOf on this array turns a clicked button into a content index, so its order
        /// must stay aligned with contentElements.
        /// </summary>
        private readonly RoundButton[] mainButtons;

        /// <summary>
        /// Refreshed by FindQuickTransferClient; null when the transfer logic is missing or finds
        /// no client.
        /// </summary>
        private ClientHolder quickTransferClient;

        private int currentContentIndex = -1;
        private readonly LanguageSupport languageSupport = new LanguageSupport();

        private RegionCode regioncode;
        private IPasswordProtection passwordProtection;
        /// <summary>
        /// True when a password exists or the suite reports a lock; read when the main menu opens
        /// to decide whether forced saving may be changed.
        /// </summary>
        private bool passwordLocked;

        //flag used to enable non functioning protocol
        private bool runWithCombinedProtocols = false;

        /// <summary>
        /// Because runWithCombinedProtocols is false, the mode selector is shrunk to 140 pixels and
        /// flowPanel1 is moved to y 197, overriding the layout loaded from the designer resources.
        /// </summary>
        public ServiceControl()
        {
            InitializeComponent();
            DoubleBuffered = true;

            if (!runWithCombinedProtocols)
            {
                menuGroupBoxModeSelector.Height = 140;
                flowPanel1.Location = new Point(0, 197);
            }
            
        }

        /// <summary>
        /// this() runs first, so the designer controls exist before the arrays and content elements
        /// below take references to them.
        /// </summary>
        public ServiceControl(MainLogic mainLogic): this()
        {
            this.mainLogic = mainLogic;
            Tag = this;

            mainButtons = new RoundButton[] { roundButtonQuickStart, roundButtonTransferPatients, roundButtonSync };

            // Gets the existing quick transfer group box rather than building its own UI.
            var quickTransferControl = new QuickTransferControl(new Control[] {menuGroupBoxQuickTransfer});

            transferPatientsControl = new TransferPatientsControl();
            synchronizeControl = new SynchronizeControl();
            // Reuses the panel and both combo boxes already placed by the designer.
            combinedProtocolsControl = new CombinedProtocolsControl(mainLogic.CombinedLogic, panelCombined, comboBoxProtocols, comboBoxHistorical);
            contentElements = new IContentElement[] {
                quickTransferControl,
                transferPatientsControl,
                synchronizeControl,
                combinedProtocolsControl
            };

            // Heavy setup is left to the SuiteLoaded handler; the constructor only wires events.
            mainLogic.SuiteLoaded += mainLogic_SuiteLoaded;
            mainLogic.ShowAboutSuiteBox += ShowAboutDialog;
            mainLogic.EarSideChanged += OnEarSideChanged;
            // Sets the ear button image once from the current side, since the event only covers
            // later changes.
            OnEarSideChanged(mainLogic.EarSide);
        }

        /// <summary>
        /// Runs on SuiteLoaded. The settings upgrade comes first, so the SetTimeOnHardware value
        /// read at the end is the upgraded one.
        /// </summary>
        private void Initialize()
        {
            InitializeSettings();

            GenerateLanguageSetup();

            foreach (var item in contentElements)
            {
                // Null entries are skipped so a missing element does not stop the others from
                // being styled.
                if (item == null)
                    continue;
                var control = item.ContentControl;
                control.Dock = DockStyle.Fill;
                control.BackColor = Color.Transparent;
            }

            transferPatientsControl.Initialize(mainLogic);
            synchronizeControl.Initialize(mainLogic);

            roundButtonQuickStart.Initialize(Resources.Home_Checked_32x32, Resources.Home_32x32);
            roundButtonTransferPatients.Initialize(Resources.TransferPatients_Checked_32x32, Resources.TransferPatients_32x32);
            roundButtonSync.Initialize(Resources.TransferDatabase_Checked_32x32, Resources.TransferDatabase_32x32);

            // If the stored value differs from the designer default (checked), this raises
            // CheckStateChanged, which saves the same value back.
            setTimeOnHardwareToolStripMenuItem.Checked = Settings.Default.SetTimeOnHardware;
        }

        // Necessary to upgrade .config version between ZALNERO Titan versions
        static void InitializeSettings()
        {
            // The flag is cleared and saved right after Upgrade so the upgrade is not repeated on
            // later starts; Reload then refreshes the in-memory values from the saved store.
            if (Settings.Default.UpgradeRequired)
            {
                Settings.Default.Upgrade();
                Settings.Default.UpgradeRequired = false;
                Settings.Default.Save();
                Settings.Default.Reload();
            }
        }

        /// <summary>
        /// Sets everything up, shows quick transfer, and forces the ear side to Left on every suite
        /// load.
        /// </summary>
        private void mainLogic_SuiteLoaded(object sender, EventArgs e)
        {
            Initialize();

            SetContentControl(0);

            mainLogic.EarSide = Side.Left;
        }

        public override string ToString()
        {
            return Resources.MainTabName;
        }

        public void Close()
        {
            
        }

        /// <summary>
        /// Only left-button mouse clicks switch content; a Click with plain EventArgs, as from the
        /// keyboard, passes through. A sender not in mainButtons gives index -1, which shows the
        /// background content. A TimeoutException during the switch is swallowed and leaves the
        /// screen as it was.
        /// </summary>
        private void OnMainButtonsClick(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            try
            {
                SetContentControl(Array.IndexOf(mainButtons, sender as RoundButton));
            }
            catch (TimeoutException)
            {
                
            }
        }

        /// <summary>
        /// Example: current 1, index 2. Element 1 is asked to deactivate and may veto; otherwise
        /// only button 2 is checked, the frame gets element 2's control and Active is called. For
        /// index -1 or 3, no button is checked. With -1, element 0's control is shown as a
        /// background without being activated, and the stored index stays -1.
        /// </summary>
        private void SetContentControl(int index)
        {
            // don't do anything if we are already in the same content

            if (currentContentIndex == index)
                return;

            // deactivate current content, get out if content class refused to be deactivated
            if (currentContentIndex != -1 && !contentElements[currentContentIndex].Deactivate())
                return;

            // update buttons
            for (int i = 0; i < mainButtons.Length; i++)
                mainButtons[i].Checked = i == index;

            // Clearing detaches the previous content control without disposing it, so each
            // element's control can be added again later.
            contentFrame.Controls.Clear();

            currentContentIndex = index;

            // when index = -1 there is an alert so use the first content to show a background image
            if (index == -1)
            {
                contentFrame.Controls.Add(contentElements[0].ContentControl);
                return;
            }

            contentFrame.Controls.Add(contentElements[index].ContentControl);
            contentElements[index].Active();
        }

        /// <summary>
        /// Hardware without a real-time clock interface is left untouched. Otherwise the clock is
        /// set to local PC time.
        /// </summary>
        private static void SetTimeOnHardware(IGeneralHardware hardware)
        {
            IRealTimeClock clock = hardware.GetInterface<IRealTimeClock>();

            if (clock == null)
                return;

            clock.DateTime = DateTime.Now;
        }

        /// <summary>
        /// Refills the combo box with the module's protocols from the database in their returned
        /// order and selects the first one. With no protocols, the box is empty and SelectedItem is
        /// null.
        /// </summary>
        private static void ReadModuleProtocols(IModule module, ZenveNo.UI.ComboBox control)
        {
            CombinedProtocol firstProtocol = null;

            // retrieve all the entries from the database

            var protocols = MainData.Instance.GetModuleProtocols(module.ModuleId);

            // add all entries to the combobox

            control.Items.Clear();

            foreach (var protocol in protocols)
            {
                control.Items.Add(protocol);

                if (firstProtocol == null)
                    firstProtocol = protocol;
            }

            // pick first entry from the database if available

            control.SelectedItem = firstProtocol;
        }

        /// <summary>
        /// The dialog is modal, so the menu click returns only after it closes.
        /// </summary>
        private void toolStripMenuItemHardwareProtocols_Click(object sender, EventArgs e)
        {
            var f = new HardwareProtocolManagerForm(mainLogic);
            f.ShowDialog();
        }

        private void toolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            ShowAboutDialog();
        }

        /// <summary>
        /// Shared by the About menu item and mainLogic's ShowAboutSuiteBox event. After the modal
        /// box closes, a license change made in it is reported back to mainLogic.
        /// </summary>
        private void ShowAboutDialog()
        {
            TitanSuiteAboutBox aboutBox = new TitanSuiteAboutBox(mainLogic.Hardware, mainLogic.Configuration);
            aboutBox.ShowDialog();

            if (aboutBox.LicenseChanged)
                mainLogic.ReportLicenseChanged();
        }

        /// <summary>
        /// The designer gives labels Tag strings "0" to "2", and label1 also has "0".
        /// Convert.ToInt32 turns the string into the content index, so a label selects the same
        /// content as its button.
        /// </summary>
        private void label_Click(object sender, EventArgs e)
        {
            SetContentControl(Convert.ToInt32(((Control)sender).Tag));
        }

        /// <summary>
        /// 0x100 and 0x104 are the Win32 WM_KEYDOWN and WM_SYSKEYDOWN messages. Tab is swallowed,
        /// so focus never moves by Tab inside this control. Other keys go to the active content
        /// first and reach base handling only if it declines.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == 0x100 || msg.Msg == 0x104)
            {
                if (keyData == Keys.Tab)
                    return true;

                if (KeyHandle(keyData))
                    return true;

                return base.ProcessCmdKey(ref msg, keyData);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// With no active content, no key is handled here.
        /// </summary>
        private bool KeyHandle(Keys keyData)
        {
            return currentContentIndex != - 1 && contentElements[currentContentIndex].KeyPressed(keyData);
        }

        /// <summary>
        /// Kept for the instructions menu item; until this is called, the field holds the enum's
        /// default value.
        /// </summary>
        public void SetRegionCode(RegionCode regionCode)
        {
            regioncode = regionCode;
        }

        #region IModule implementation

        //
        // Module definitions
        //

        #region IModule properties implementation

        public ModuleId ModuleId
        {
            get { return ModuleId.Titan; }
        }

        public string ModuleName
        {
            get { return Resources.MainTabName; }
        }

        public object MainUi
        {
            get { return this; }
        }

        #endregion  // IModule properties implementation

        #region IModule method implementation

        /// <summary>
        /// Gets the suite's password service, subscribes to both events, then calls the password
        /// handler once to seed passwordLocked from mainLogic.Password.
        /// </summary>
        public void Initialize(ISuite suiteControl)
        {
            passwordProtection = suiteControl.GetInterface<IPasswordProtection>();
            passwordProtection.PasswordChanged += passwordProtection_PasswordChanged;
            passwordProtection.LockedChanged += passwordProtection_LockedChanged;
            passwordProtection_PasswordChanged(mainLogic.Password);
        }

        /// <summary>
        /// Disconnected hardware leaves the UI unchanged. Example: sessions unlicensed but quick
        /// transfer licensed gives content 0, shows only the quick start button and label, and
        /// keeps the mode selector visible. With neither license, content -1 is shown and the mode
        /// selector is hidden. The switch can still be vetoed by the current element's Deactivate.
        /// </summary>
        public void SetHardware(IGeneralHardware hardware)
        {
            if (!hardware.Connected)
                return;

            ILicense license = hardware.GetInterface<ILicense>();

            bool sessionsLicensed = license.IsLicensedGeneral(GeneralTypes.InfinitytCamera, GeneralTypes.TitanUploadSessions);
            bool quickTransferLicensed = license.IsLicensedGeneral(GeneralTypes.InfinitytCamera, GeneralTypes.TitanQuickTransferInCombinedProtocols);

            transferPatientsControl.SetHardware(hardware);
            synchronizeControl.SetHardware(hardware);

            // automatically switch to data transfer if only part is licensed

            if (sessionsLicensed)
            {
                // the active content need to be refreshed always
                if (currentContentIndex != -1)
                    contentElements[currentContentIndex].Active();
            }
            else if (quickTransferLicensed)
                SetContentControl(0);
            else
            {
                SetContentControl(-1);
            }

            // The clock is written only when the user setting is on and the hardware is connected.
            if (Settings.Default.SetTimeOnHardware)
                SetTimeOnHardware(hardware);

            // only display "Quick start" option if it is licensed
            roundButtonQuickStart.Visible = quickTransferLicensed;
            roundButtonSync.Visible = sessionsLicensed;
            roundButtonTransferPatients.Visible = sessionsLicensed;
            labelQuickStart.Visible = quickTransferLicensed;
            labelClientUpload.Visible = sessionsLicensed;
            labelSessionDownload.Visible = sessionsLicensed;

            // This license check uses a default first argument, unlike the two checks above, and
            // controls only the hardware protocols menu item.
            bool jobsLicensed = license.IsLicensedGeneral(default(GeneralTypes), GeneralTypes.JawHardwareIoMtsEncoding);

            toolStripMenuItemHardwareProtocols.Visible = jobsLicensed;
            // if no menu items are visible the whole menu bar can be hidden as well
            menuGroupBoxModeSelector.Visible = quickTransferLicensed || sessionsLicensed;
            // The device changed, so the quick transfer summary is rebuilt.
            UpdateQuickTransferClient();
        }

        /// <summary>
        /// Called off the UI thread, it queues itself with BeginInvoke and returns before the work
        /// runs.
        /// </summary>
        public void Activate()
        {
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(Activate));
            else
            {
                // need to re-enable as GSM process may have disabled any open service control menus
                menuToolStripMenuItemMain.Enabled = true;

                if (currentContentIndex != -1)
                    contentElements[currentContentIndex].Active();
                UpdateQuickTransferClient();
            }
        }

        /// <summary>
        /// Data is saved and the menu disabled before asking the active element; Activate
        /// re-enables the menu. Returns true when nothing is active.
        /// </summary>
        public bool RequestDeactivate()
        {
            mainData.Save();

            menuToolStripMenuItemMain.Enabled = false;
            return currentContentIndex == -1 || contentElements[currentContentIndex].Deactivate();
        }

        public void SaveToDatabase()
        {
            
        }

        public void ClearActualSession()
        {
            
        }

        public DateTime ActiveSession { set { } }

        public bool HasUnsavedData
        {
            get { return false; }
        }

        public IList<ISession> Sessions
        {
            get { return new ISession[0]; }
        }

        public IModuleSync ModuleSync
        {
            get { return null; }
        }

        public string ModuleVersion
        {
            get { return "Unknown"; }
        }

        /// <summary>
        /// Returns null for every requested type, so this module exposes no extra interfaces.
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            return default(T);
        }

        #endregion  // IModule method implementation

        #endregion // IModule implementation

        /// <summary>
        /// Each language item carries its CultureInfo in Tag, which the click handler and
        /// MarkSelectedLanguage both rely on. The list is rebuilt from scratch on each call.
        /// </summary>
        public void GenerateLanguageSetup()
        {
            selectedLanguageToolStripMenuItem.DropDownOpening += selectedLanguageToolStripMenuItem_DropDownOpening;
            selectedLanguageToolStripMenuItem.DropDownItems.Clear();
            foreach (var cultureInfo in languageSupport.GetListLanguages())
            {
                var subItem = new ToolStripMenuItem(cultureInfo.DisplayName)
                {
                    BackColor = Colors.GreenLight, 
                    Name = cultureInfo.Name + "ToolStripMenuItemLangugage",
                    Tag = cultureInfo
                };
                subItem.Click += toolStripMenuItemLangugage_Click;
                selectedLanguageToolStripMenuItem.DropDownItems.Add(subItem);
            }
            MarkSelectedLanguage();
        }

        void selectedLanguageToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            MarkSelectedLanguage();
        }

        /// <summary>
        /// Only exact ToolStripMenuItem senders with a CultureInfo tag are accepted. The culture
        /// name is stored in mainLogic.Language, and the user is told to restart instead of
        /// relocalizing the open UI.
        /// </summary>
        void toolStripMenuItemLangugage_Click(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(ToolStripMenuItem) && ((ToolStripMenuItem)sender).Tag != null && ((ToolStripMenuItem)sender).Tag.GetType() == typeof(CultureInfo))
            {
                mainLogic.Language = ((CultureInfo)((ToolStripMenuItem)sender).Tag).Name;
                TitanMessageBox.Show(this, Resources.textRestartApplicationLanguageChanged, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Checks only the item whose culture name equals mainLogic.Language. Example: a stored
        /// "fr-FR" missing from the list leaves no match, so the first item is checked as a
        /// fallback.
        /// </summary>
        private void MarkSelectedLanguage()
        {
            bool languageSelected = false;
            foreach (ToolStripMenuItem item in selectedLanguageToolStripMenuItem.DropDownItems)
            {
                if (((CultureInfo)item.Tag).Name == mainLogic.Language)
                {
                    item.Checked = true;
                    languageSelected = true;
                }
                else
                {
                    item.Checked = false;
                }
            }
            if (!languageSelected)
            {
                ((ToolStripMenuItem)selectedLanguageToolStripMenuItem.DropDownItems[0]).Checked = true;
            }
        }

        /// <summary>
        /// Persists immediately, so the choice survives restarts and is applied on the next
        /// SetHardware.
        /// </summary>
        private void setTimeOnHardwareToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            Settings.Default.SetTimeOnHardware = setTimeOnHardwareToolStripMenuItem.Checked;
            Settings.Default.Save();
        }

        //
        // Actions for content transfer
        //
        private void roundButtonQuickTransfer_Click(object sender, EventArgs e)
        {
            // Ignores non-left mouse clicks, as OnMainButtonsClick does.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            try
            {
                // Runs the transfer, confirms it, hands the client's hardware and database clients
                // to the synchronize view, then refreshes the summary. A timeout skips every step
                // after the one that threw, without a message.
                mainLogic.TransferLogic.DoTransfer(quickTransferClient);
                TitanMessageBox.Show(this, Resources.TransferCompletedSuccessfully, MessageBoxButtons.OK, MessageBoxIcon.Information);
                synchronizeControl.SetDataBaseClient(quickTransferClient.HardwareClient, quickTransferClient.DatabaseClient);
                UpdateQuickTransferClient();
            }
            catch (TimeoutException) { }
        }

        /// <summary>
        /// Example: two sessions A and B give TransferSessions followed directly by "A\nB"; one
        /// session uses the singular header. When nothing is found, the panel holding the transfer
        /// button is disabled.
        /// </summary>
        private void UpdateQuickTransferClient()
        {
            if (FindQuickTransferClient())
            {
                string[] items = quickTransferClient.Sessions.Select(wrapper => PatientWrapper.ToString(wrapper)).ToArray();
                string text = items.Length == 1 ? Resources.TransferSession : Resources.TransferSessions;

                labelQuick.Text = text + string.Join("\n", items);
                flowPanelQuickTRansfer.Enabled = true;
            }
            else
            {
                labelQuick.Text = Resources.NothingToTransfer;
                flowPanelQuickTRansfer.Enabled = false;
            }
        }

        /// <summary>
        /// The field is reset first so a stale client never survives a failed lookup. True only
        /// when a client with at least one session is found.
        /// </summary>
        private bool FindQuickTransferClient()
        {
            quickTransferClient = null;

            if (mainLogic.TransferLogic == null)
            {
                return false;
            }

            quickTransferClient = mainLogic.TransferLogic.FindQuickTransferClient();

            if (quickTransferClient == null)
                return false;

            // check if this client has any session to be transferred to the database (at least one is enough)

            return quickTransferClient.Sessions.Any();
        }

        /// <summary>
        /// Passes the stored region code, or the enum default if SetRegionCode was never called.
        /// </summary>
        private void instructionsForUseToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            mainLogic.ShowInstructions(regioncode);
        }

        private void additionalInformationToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            mainLogic.ShowAdditionalInformation();
        }

        /// <summary>
        /// The dialog is prefilled with the current startup module, which changes only when the
        /// user confirms with OK.
        /// </summary>
        private void startupScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartupScreenSelector dialog = new StartupScreenSelector();
            dialog.StartupModuleId = mainLogic.StartupModuleId;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                mainLogic.StartupModuleId = dialog.StartupModuleId;
            }

        }

        /// <summary>
        /// Hardware without the forced saving interface is ignored. If forced saving is on, it is
        /// turned off with no dialog. If off, the disclaimer is shown, and only OK turns it on; any
        /// other answer leaves it off.
        /// </summary>
        private void forcedSavingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IForcedSaving forcedSavingInterface = mainLogic.Hardware.GetInterface<IForcedSaving>();
            if (forcedSavingInterface == null)
                return;
                
            bool isChecked = forcedSavingInterface.ForceSavings;
            Disclaimer disclaimer = new Disclaimer(Resources.String_ForcedSavingDisclaimer);

            if (!isChecked && disclaimer.ShowDialog() == DialogResult.OK)
            {
                forcedSavingInterface.ForceSavings = true;
            }
            else
            {
                forcedSavingInterface.ForceSavings = false;
            }
        }

        /// <summary>
        /// The forced saving item is enabled only when the product name contains "Titan", no
        /// password is set or it is unlocked, and the hardware offers the interface. Its text then
        /// offers the opposite of the current state.
        /// </summary>
        private void menuToolStripMenuItemMain_DropDownOpening(object sender, EventArgs e)
        {
            //only for Titans that have this possibility
            if (mainLogic.Hardware.ProductName.Contains("Titan"))
            {
                //only if password is not set or it is unlocked
                if (mainLogic.Password.Length == 0 || passwordLocked == false)
                {
                    IForcedSaving forcedSavingInterface = mainLogic.Hardware.GetInterface<IForcedSaving>();
                    if (forcedSavingInterface == null)
                        return;

                    if (forcedSavingInterface.ForceSavings)
                    {
                        forcedSavingToolStripMenuItem.Text = Resources.String_DisableForcedSaving;
                    }
                    else
                    {
                        forcedSavingToolStripMenuItem.Text = Resources.String_EnableForcedSaving;
                    }
                    forcedSavingToolStripMenuItem.Enabled = true;
                    return;
                }
            }
            forcedSavingToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Keeps the cached lock state in step with the suite's password service.
        /// </summary>
        private void passwordProtection_LockedChanged(bool locked)
        {
            passwordLocked = locked;
        }

        /// <summary>
        /// The argument is ignored; a non-empty mainLogic.Password counts as locked and an empty
        /// one as unlocked.
        /// </summary>
        private void passwordProtection_PasswordChanged(string password)
        {
            if (mainLogic.Password.Length > 0)
                passwordLocked = true;
            else
                passwordLocked = false;
        }
        /// <summary>
        /// Any value assigned is discarded.
        /// </summary>
        public bool ApplyRegionCode{ set{} }

        /// <summary>
        /// Opens the protocol manager modally with the shared data and the print wizard interface
        /// from mainLogic.
        /// </summary>
        private void OnCombinedProtocolsSetupClick(object sender, EventArgs e)
        {
            var protocolManagerForm = new ProtocolManagerForm(mainData, mainLogic.GetInterface<IPrintWizard>());
            protocolManagerForm.ShowDialog();
        }

        /// <summary>
        /// Selects the first entry of the historical combo box.
        /// </summary>
        private void jumptoActual_Click(object sender, EventArgs e)
        {
            comboBoxHistorical.SelectedIndex = 0;
        }

        /// <summary>
        /// Right shows the blue ear image; every other side shows red.
        /// </summary>
        private void OnEarSideChanged(Side earSide)
        {
            earSelectionButton.BackgroundImage = earSide == Side.Right ? Resources.Ear_blue_32x32 : Resources.Ear_red_32x32;
        }

        /// <summary>
        /// Toggles the side in mainLogic; the button image follows through the EarSideChanged
        /// subscription.
        /// </summary>
        private void earSelectionButton_Click(object sender, EventArgs e)
        {
            mainLogic.EarSide = mainLogic.EarSide == Side.Right ? Side.Left : Side.Right;
        }
    }
}
