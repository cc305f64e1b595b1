/*
 * Hosts the suite's module tabs and drives the hardware connection cycle. The constructor reads
 * the region setting, builds MainLogic, wraps the service control and each configured module in a
 * ModuleWrapper, puts their UIs in panelMain and hands the modules to MainLogic. The first idle
 * event then initializes MainLogic and enters WaitForHWorConnectSimulated, which loops until
 * MainLogic holds hardware, offering firmware changes, booting the device and reloading data.
 * CheckLicenses then limits the tabs to licensed modules, and the tab events and MainLogic's
 * ModuleChanged keep the selected tab, MainLogic.CurrentModule and the visible control in step.
 * Closing, Deactivate and Dispose save data and release the hardware.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.ModuleControlInterface;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Logic;
using ZALNERO.Titan.SuiteData;
using Configuration;
using ZenveNo.DatabaseInterface;
using ZALNERO.Titan.Suite.UI.CombinedProtocols;
using ZenveNo.GeneralHardware.Auxiliary;

namespace ZALNERO.Titan.Suite.UI
{
    public partial class SuiteMainControl : UserControl, IModuleSuite, IDisposable
    {
        /// <summary>
        /// Lets WaitForHWorConnectSimulated post itself to the UI thread through BeginInvoke.
        /// </summary>
        private delegate void WaitForHWOrConnectSimulatedDelegate();

        private readonly ZALNERO.Titan.Suite.Logic.MainLogic mainLogic;
        /// <summary>
        /// Modules in the order the creator returned them; GetModule searches this list, so when
        /// two modules share an id the first one wins.
        /// </summary>
        private List<IModule> modules = new List<IModule>();
        private readonly ServiceControl serviceControl;
        private readonly ModuleWrapper mainControlWrapper;
        private ConnectHardwareDialog connectHardwareDlg;
        /// <summary>
        /// Keyed by each control's Tag as IModule; Dictionary.Add throws on a repeated key, so two
        /// controls tagged with the same module stop construction.
        /// </summary>
        private readonly Dictionary<IModule, ModuleWrapper> wrapperDictionary = new Dictionary<IModule, ModuleWrapper>();
        private readonly ZenveNo.UI.Splash splash;

        private readonly int autoDisposeId;
        /// <summary>
        /// Stays Undefined when no code can be read from the settings and the region dialog is
        /// cancelled; the constructor then sends no region to the modules.
        /// </summary>
        private ZenveNo.GeneralSuiteAndModuleInterface.RegionCode selectedRegionCode = ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.Undefined;
        /// <summary>
        /// True only when the code was just chosen in the dialog, false when it was read from the
        /// stored file; each module receives it as ApplyRegionCode.
        /// </summary>
        private bool regionSettingChanged;

        private readonly IModuleCreator moduleCreator;
        private readonly IConfiguration suiteConfiguration;

        /// <summary>
        /// Kept as a single instance so that Hardware_ConnectionLost can hide a firmware prompt
        /// that is still open.
        /// </summary>
        private readonly UpgradeMessage upgradeMessage = new UpgradeMessage();

        public SuiteMainControl(IConfiguration configuration, IModuleCreator modulecreator, IHardwareCreator hardwarecreator)
        {
            // Registered before the modules and their charts, so that at the program's end
            // AutoDispose.Cleanup closes the modules while their charts still stand.
            // The id is released again in IDisposable.Dispose.
            autoDisposeId = ZenveNo.Logic.Tools.AutoDispose.Add(this);
            this.moduleCreator = modulecreator;

            suiteConfiguration = configuration;
            // Region errors, such as an unreadable settings file, are only traced; the suite then
            // starts with whatever code was set before the throw.
            try
            {
                CheckRegionalSettings();
            }
            catch (Exception)
            {
                Trace.WriteLine("SuiteMainControl: Failed checking regional settings");
            }
            // The handler unhooks itself on its first run, so initialization and the hardware wait
            // start once, when the message loop first goes idle.
            Application.Idle += Application_Idle;
            InitializeComponent();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DoubleBuffered = true;

            splash = new ZenveNo.UI.Splash(this, Properties.Resources.ReadingData) { FadeInTime = 200 };

            MainData data = MainData.Instance;
            data.Configuration = configuration;
            // Loaded before MainLogic is built; its Language value sets the UI culture just below.
            data.Load();

            this.mainLogic = new MainLogic(hardwarecreator, configuration.HardwareID, configuration);
            combinedOverlay.MainLogic = this.mainLogic;

            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(data.Language);

            serviceControl = new ServiceControl(this.mainLogic);
            // The service control goes first, under the name MAIN; it gets a dictionary entry only
            // if its Tag is a module.
            mainControlWrapper = AddControlModule(this.serviceControl);

            foreach (ZenveNo.DatabaseInterface.ModuleId id in suiteConfiguration.AvailableModuleIds)
            {
                // One module per configured id; AddModule casts it to Control and reads its Tag,
                // so each created module must be a control whose Tag is a non-null IModule.
                ZenveNo.ModuleControlInterface.IModule module = moduleCreator.CreateModule(id, suiteConfiguration);
                modules.Add(module);
                AddModule((Control)module);
            }

            // Collects the modules in the dictionary's enumeration order while each wrapper's UI
            // is put into panelMain, so every module control is there before any tab is selected.
            IModule[] list = new IModule[wrapperDictionary.Count];

            int i = 0;
            //put the modules ControlWrappers in panelMain
            foreach (ModuleWrapper wrapper in wrapperDictionary.Values)
            {
                panelMain.Controls.Add(wrapper.Ui);
                list[i] = wrapper.Module;
                i++;
            }
            // Example: a code read from the file gives ApplyRegionCode false on every module,
            // while a code just chosen in the dialog gives true.
            if (selectedRegionCode != ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.Undefined)
            {
                for (int r = 0; r < list.Length; r++)
                {
                    list[r].SetRegionCode(selectedRegionCode);
                    list[r].ApplyRegionCode = regionSettingChanged;
                }
            }
            // The events are hooked only after SetModules has handed MainLogic the full module
            // list.
            mainLogic.SetModules(list);
            mainLogic.ModuleChanged += MainLogic_ModuleChanged;
            mainLogic.ShowPasswordDialog += ShowPasswordDialog;
            mainLogic.UnlockDialog += mainLogic_UnlockDialog;
            mainLogic.ShowOperationManual += ShowOperationManual;
        }

        /// <summary>
        /// Returns the first module with the id, or null.
        /// </summary>
        private IModule GetModule(ModuleId id)
        {
            IModule toReturn = null;
            foreach (IModule module in modules)
                if (module.ModuleId == id)
                {
                    toReturn = module;
                    break;
                }
            return toReturn;
        }

        /// <summary>
        /// Returns whatever password the form holds when it closes, whether or not it was
        /// confirmed.
        /// </summary>
        private string mainLogic_UnlockDialog()
        {
            ZenveNo.UI.UnLockPasswordForm unlockDlg = new ZenveNo.UI.UnLockPasswordForm();
            unlockDlg.ShowDialog();
            return unlockDlg.Password;
        }

        #region IModuleSuite Members

        /// <summary>
        /// Subscribers are stored on MainLogic, so close requests are raised there and not by this
        /// control.
        /// </summary>
        public event CloseRequestDelegate CloseRequest
        {
            add { mainLogic.CloseRequest += value; }
            remove { mainLogic.CloseRequest -= value; }
        }

        public string ShowPasswordDialog(string pass)
        {
            // The dialog accepts an entry only when MainData.PasswordOk confirms it against the
            // current password pass.
            ZenveNo.UI.PasswordSettingsDialog pwd = new ZenveNo.UI.PasswordSettingsDialog(entered => ZALNERO.Titan.SuiteData.MainData.PasswordOk(pass, entered));
            if (pwd.ShowDialog() == DialogResult.OK)
            {
                this.mainLogic.PasswordIsChanged = true;
                return pwd.Password;
            }
            else
            {
                this.mainLogic.PasswordIsChanged = false;
                // On cancel the old password comes back unchanged and PasswordIsChanged is
                // cleared, so the caller can store the result either way.
                return pass; //do not want to change the password
            }
        }

        public void ForceApplicationIdle()
        {
            // Runs the first-idle work now; the unhook inside is then a no-op, so each call
            // re-initializes MainLogic and re-enters the hardware wait.
            Application_Idle(null, null);
        }

        void Application_Idle(object sender, EventArgs e)
        {
            //Remove the handler (only want the first idle event).	
            Application.Idle -= Application_Idle;

            // Initialize runs before the wait loop, which reads mainLogic.RealHardware.
            mainLogic.Initialize();

            WaitForHWorConnectSimulated();
        }

        private void CheckRegionalSettings()
        {
            //Check if the Region Setting has been stored
            string settingPath = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Evrovex\Titan Suite\RegionalSettings.xml";
            // No file means no stored region, so the user is asked; nothing in this method writes
            // the file.
            if (!File.Exists(settingPath))
            {
                //Show the Region dialog
                ShowRegionalSettingsDialog();
            }
            else
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver set, XmlDocument fetches no external DTDs or entities while
                // loading the settings file.
                doc.XmlResolver = null;
                doc.Load(settingPath);
                // A read that gives Undefined is handled like a missing file: the dialog is shown.
                this.selectedRegionCode = ZenveNo.XmlTools.XmlHelper.ReadValue<ZenveNo.GeneralSuiteAndModuleInterface.RegionCode>(doc.DocumentElement, "RegionCode", ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.Undefined);
                if (this.selectedRegionCode == ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.Undefined)
                {
                    this.ShowRegionalSettingsDialog();
                }
                else
                {
                    this.regionSettingChanged = false;
                }
            }
        }

       

        /// <summary>
        /// Displays only the modules the hardware is licensed for
        /// </summary>
        private void CheckLicenses()
        {
            // Real hardware shows MAIN plus each licensed module, and simulated hardware shows
            // every wrapper; with no hardware the tabs keep what the constructor added.
            if (mainLogic.Hardware != null && mainLogic.Hardware.ConnectionType != ZenveNo.GeneralHardware.ConnectionType.Simulated)
            {
                //only get the ones we're licensed for
                tabPanelModules.Items.Clear();
                // The MAIN tab is added whatever the licenses are.
                tabPanelModules.Items.Add(wrapperDictionary[serviceControl]); //always have service
                // A licensed id with no created module makes GetModule return null, and the
                // indexer then throws; WaitForHWorConnectSimulated treats any throw here as a
                // failed license check.
                if (mainLogic.IsLicensed(ZenveNo.License.Enumerators.GeneralTypes.TEOAE))
                    tabPanelModules.Items.Add(wrapperDictionary[GetModule(ModuleId.TEOAE)]);
                if (mainLogic.IsLicensed(ZenveNo.License.Enumerators.GeneralTypes.DPOaeProduct))
                    tabPanelModules.Items.Add(wrapperDictionary[GetModule(ModuleId.DPOAE)]);
                if (mainLogic.IsLicensed(ZenveNo.License.Enumerators.GeneralTypes.Impedance))
                    tabPanelModules.Items.Add(wrapperDictionary[GetModule(ModuleId.IMP)]);
                if (mainLogic.IsLicensed(ZenveNo.License.Enumerators.GeneralTypes.ABRIS))
                    tabPanelModules.Items.Add(wrapperDictionary[GetModule(ModuleId.ABRIS)]);
                // The combined protocols have no module of their own while they are switched off.
                if (mainLogic.IsLicensed(ZenveNo.License.Enumerators.GeneralTypes.CombinedOverlayModule) && GetModule(ModuleId.Combined) != null)
                    tabPanelModules.Items.Add(wrapperDictionary[GetModule(ModuleId.Combined)]);
                // Invalidate(true) repaints the tab panel and its children, so the new set of tabs
                // shows at once.
                tabPanelModules.Invalidate(true);
            }
            else if (mainLogic.Hardware != null && mainLogic.Hardware.ConnectionType == ZenveNo.GeneralHardware.ConnectionType.Simulated)
            {
                //show all modules
                tabPanelModules.Items.Clear();
                foreach (KeyValuePair<IModule, ModuleWrapper> wrap in wrapperDictionary)
                    tabPanelModules.Items.Add(wrap.Value);
                tabPanelModules.Invalidate(true);
            }
        }

        private void ShowRegionalSettingsDialog()
        {
            RegionalSettings.RegionalSettingsDialog regionNessDialog = new ZALNERO.Titan.Suite.UI.RegionalSettings.RegionalSettingsDialog();
            // Cancelling leaves selectedRegionCode and regionSettingChanged as they were.
            if (regionNessDialog.ShowDialog() == DialogResult.OK)
            {
                this.selectedRegionCode = regionNessDialog.SelectedRegionCode;
                this.regionSettingChanged = true;
            }
        }

        #endregion

        private ModuleWrapper AddControlModule(Control control)
        {
            // The Tag may be null here; the wrapper still gets a tab but no dictionary entry.
            IModule m = (IModule)control.Tag;

            // This wrapper carries the name MAIN; CheckLicenses finds it again by looking up
            // serviceControl.
            ModuleWrapper mDataControl = new ModuleWrapper(control, m, "MAIN");
            control.Dock = DockStyle.Fill;

            tabPanelModules.Items.Add(mDataControl);

            if (m != null)
                wrapperDictionary.Add(m, mDataControl);

            return mDataControl;
        }

        private void AddModule(Control control)
        {
            // Unlike AddControlModule, this requires a non-null Tag: its ModuleId names the
            // wrapper, and the Tag becomes the dictionary key.
            IModule m = (IModule)control.Tag;

            //Associate name for GUI
            ModuleWrapper mDataControl = new ModuleWrapper(control, m, m.ModuleId.ToString());
            control.Dock = DockStyle.Fill;

            tabPanelModules.Items.Add(mDataControl);
            wrapperDictionary.Add(m, mDataControl);
        }

        private void WaitForHWorConnectSimulated()
        {
            //This controls forces the handle to be created 
            //We force the handle creation to get the 
            //Begin invoke capability. 
            //Moreover, since the thread is set to be STA you need
            //to have at least one win32 dialog displayed
            //for this thread to start pumping messages. 
            if (this.InvokeRequired)
            {
                // Queued so that the loop runs on the UI thread.
                this.BeginInvoke(new WaitForHWOrConnectSimulatedDelegate(WaitForHWorConnectSimulated));
            }
            else
            {
                //while loop to retrieve the hardware continuously or until programme closing
                ZenveNo.GeneralHardware.IGeneralHardware hardware = null;
                // Loops until SetHardware leaves MainLogic holding hardware; every continue below
                // returns here for another attempt, and a call made while hardware is already set
                // skips both the loop and the platform record after it.
                while (this.mainLogic.Hardware == null)
                {
                    hardware = this.mainLogic.RealHardware;

                    try
                    {
                        // When the automatic connect fails, the hardware chosen in the dialog
                        // replaces RealHardware; if the dialog yields null, the boot and battery
                        // steps are skipped and SetHardware receives null.
                        if (!hardware.Connect(-1))
                        {
                            //if failed, automatically show
                            connectHardwareDlg = new ConnectHardwareDialog(mainLogic);
                            connectHardwareDlg.ShowDialog();

                            hardware = connectHardwareDlg.Hardware;
                        }
                    }
                    catch (Exception exp)
                    {
                        // A device that is not connected is retried at once; a connected one is
                        // first disconnected and the error is shown before the retry.
                        if (!hardware.Connected)
                            continue; //try connecting again
                        hardware.Disconnect(); //disconnect as Boss won't close cleanly
                        string str = string.Format(ZALNERO.Titan.Suite.UI.Properties.Resources.HardwareException, exp.Message);
                        SuiteControls.TitanMessageBox.Show(this, str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        if (connectHardwareDlg != null)
                            connectHardwareDlg.Close();
                        continue; //try connecting again
                    }

                    //** Boots TITAN if connected **/
                    if (hardware != null)
                    {
                        try
                        {
                            // True means new firmware was sent and the device was disconnected, so
                            // the loop reconnects instead of booting it.
                            if (CheckFirmwareVersion(hardware))
                            {
                                continue; //try connecting again
                            }
                            else
                            {
                                ZenveNo.GeneralHardware.IBoot boot = (ZenveNo.GeneralHardware.IBoot)hardware;
                                boot.Boot(mainLogic.CurrentMeasurementGroup);
                                // Hooked only after a good boot; Hardware_ConnectionLost and
                                // Deactivate unhook it, so each connection carries a single
                                // handler.
                                hardware.ConnectionLost += Hardware_ConnectionLost;
                            }
                        }
                        catch (Exception)
                        {
                            // A failed boot or firmware check skips the data reload and
                            // SetHardware, so the next pass tries again.
                            continue; //try connecting again
                        }
                    }

                    splash.Show(); //Show splash

                    // Checks if the battery is changed
                    if (hardware != null)
                    {
                        // Hardware that is not an IBatteryIndicator throws on the cast, which is
                        // swallowed, so it simply gets no battery warning.
                        try
                        {
                            ((IBatteryIndicator)hardware).BatteryStatusChanged += this.SuiteMainControl_BatteryStatusChanged;
                        }
                        catch (Exception)
                        {

                        }
                    }
                    //** LOAD SUITE DATABASE 
                    MainData data = MainData.Instance;
                    // The suite data is reloaded for the new connection behind the splash.
                    data.Load();

                    splash.Close(); //Close splash
                    try
                    {
                        // Set first, so that a throw from the title lines below, such as no client
                        // or no parent form, still leaves MainLogic holding the hardware.
                        this.mainLogic.SetHardware(hardware);

                        this.ParentForm.Text = ZALNERO.Titan.Suite.UI.Properties.Resources.SuiteName + " - " + this.mainLogic.Database.CurrentClient.FirstName + " " + this.mainLogic.Database.CurrentClient.LastName;

                        // In simulated mode the simulation text replaces the client name, with the
                        // beta text added on beta builds; real hardware keeps the client name
                        // unless the build is beta.
                        if ((hardware.ConnectionType == ZenveNo.GeneralHardware.ConnectionType.Simulated) && (this.ParentForm != null))
                        {
                            if (this.mainLogic.IsBetaVersion)
                            {
                                this.ParentForm.Text = ZALNERO.Titan.Suite.UI.Properties.Resources.SuiteName + ZALNERO.Titan.Suite.UI.Properties.Resources.String_SimulationMode + ZALNERO.Titan.Suite.UI.Properties.Resources.String_BetaText;
                            }
                            else
                            {
                                this.ParentForm.Text = ZALNERO.Titan.Suite.UI.Properties.Resources.SuiteName + ZALNERO.Titan.Suite.UI.Properties.Resources.String_SimulationMode;
                            }
                        }
                        else if ((hardware.ConnectionType != ZenveNo.GeneralHardware.ConnectionType.Simulated) && (this.ParentForm != null))
                        {
                            if (this.mainLogic.IsBetaVersion)
                            {
                                this.ParentForm.Text = ZALNERO.Titan.Suite.UI.Properties.Resources.SuiteName + ZALNERO.Titan.Suite.UI.Properties.Resources.String_BetaText;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }
                } // End of While

                if ((hardware != null) && hardware.Connected)
                {
                    if (mainLogic.Database != null)
                    {
                        // A device without IVersionInfo is recorded as version 0.0.0.0.
                        IVersionInfo info = hardware.GetInterface<IVersionInfo>();
                        mainLogic.Database.Platform = hardware.ProductName;
                        if (info == null)
                            mainLogic.Database.PlatformVersion = "0.0.0.0";
                        else
                            mainLogic.Database.PlatformVersion = info.FirmwareVersion.ToString();
                    }
                }
            }

            //Show only the licensed modules:
            try
            {
                // Any throw here, such as a licensed module that was never created, drops the
                // hardware and re-enters the wait; that nested call runs its own license check and
                // startup step before this one continues.
                CheckLicenses();
            }
            catch (Exception) //license check failed
            {
                if (mainLogic.Hardware != null)
                    mainLogic.Hardware.Disconnect();

                mainLogic.SetHardware(null);

                WaitForHWorConnectSimulated();
            }

            // Ensure Intro Page displayed is no previous session:
            try
            {
                // The startup module is chosen only for a client with no open session; a missing
                // database or client throws and is ignored.
                if (this.mainLogic.Database.CurrentClient.CurrentSession == null)//ensures no previous session
                {
                    this.mainLogic.SetStartupModule(this.mainLogic.StartupModuleId);
                }
            }
            catch (Exception)
            {
                //this is ok, as no session will exist if simulated
            }
        }

        private void SuiteMainControl_BatteryStatusChanged(BatteryStatus batteryStatus)
        {
            SuiteControls.TitanMessageBox.Show(this, ZALNERO.Titan.Suite.UI.Properties.Resources.String_ReplaceBattery, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Returns true only after a firmware transfer has succeeded; equal versions, a declined
        /// prompt, non-USB or disconnected hardware, a failed transfer or a missing file version
        /// all give false, and other exceptions reach the caller.
        /// </summary>
        private bool CheckFirmwareVersion(ZenveNo.GeneralHardware.IGeneralHardware currentHardware)
        {              
            //only connected hardware with a serial number can be upgraded
            if (!currentHardware.Connected || currentHardware.ConnectionType != ZenveNo.GeneralHardware.ConnectionType.Usb)
                return false;
            
            // Read while the device is still connected, since it is disconnected before the
            // transfer object is built from this serial.
            long serial = currentHardware.Serial;

            try
            {
                Version deviceFirmware = currentHardware.GetInterface<ZenveNo.GeneralHardware.Auxiliary.IVersionInfo>().FirmwareVersion;

                ZALNERO.Titan.Hardware.FirmwareUpdateTitan.FirmwareUpgrader firmware = new ZALNERO.Titan.Hardware.FirmwareUpdateTitan.FirmwareUpgrader(deviceFirmware);
                Version fileFirmware = firmware.GetFileFirmwareVersion();
                DialogResult result = DialogResult.No;
                if (fileFirmware > deviceFirmware)
                {
                    string str = string.Format(ZALNERO.Titan.Suite.UI.Properties.Resources.UpgradeFirmware, deviceFirmware, fileFirmware);
                    result = upgradeMessage.Show(str);
                }
                else if (fileFirmware < deviceFirmware)//hardware is newer than software
                {
                    string str = string.Format(ZALNERO.Titan.Suite.UI.Properties.Resources.String_FirmwareDowngrade, deviceFirmware, fileFirmware);
                    result = upgradeMessage.Show(str);
                }
                if (result == DialogResult.Yes)
                {
                    // Updates firmware
                    ZenveNo.UI.Splash splash = new ZenveNo.UI.Splash(this, ZALNERO.Titan.Suite.UI.Properties.Resources.FirmwareUpgrade);
                    try
                    {
                        splash.Show();
                        splash.Description = ZALNERO.Titan.Suite.UI.Properties.Resources.String_DoNotDisconnect;
                        // The normal connection is dropped before the transfer runs through
                        // TitanHardware.
                        currentHardware.Disconnect();
                        ZenveNo.FirmwareUpdate.Titan.TitanHardware titan = new ZenveNo.FirmwareUpdate.Titan.TitanHardware(serial);
                        firmware.LoadFirmware(titan);
                        titan.Send();
                        splash.Close();
                        SuiteControls.TitanMessageBox.Show(this, ZALNERO.Titan.Suite.UI.Properties.Resources.FirmwareUpgradeSucceeded, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return true;
                    }
                    catch (Exception)
                    {
                        splash.Close();
                        return false;
                    }
                }
            }
            catch (ZALNERO.Titan.Hardware.FirmwareUpdateTitan.FirmwareVersionNotFoundException)
            {
                System.Diagnostics.Trace.WriteLine("Firmware version not found...");
                // Not a fatal error, probably using outdated version of systemboard.
            }
            return false;
        }

        private void Hardware_ConnectionLost() //interface must be shown in main thread, so we need a thread safe method.
        {
            MethodInvoker mi = null;
            // A call from another thread re-enters this method on the UI thread and then returns.
            if (this.InvokeRequired)
            {
                if (mi == null)
                    mi = delegate()
                    {
                        Hardware_ConnectionLost();
                    };

                this.BeginInvoke(mi);
                return;
            }

            //hide if it's visible
            if (upgradeMessage.Visible)
                upgradeMessage.Hide();

            // Unhooked before reconnecting, since the next boot hooks the handler again.
            if (mainLogic.Hardware != null)
                mainLogic.Hardware.ConnectionLost -= Hardware_ConnectionLost;
            mainLogic.ConnectionLost();
            WaitForHWorConnectSimulated();
        }

        private void MainLogic_ModuleChanged(IModule module)
        {
            ModuleWrapper mw;

            MethodInvoker mi = null;
            if (this.InvokeRequired)
            {
                if (mi == null)
                    mi = delegate()
                    {
                        MainLogic_ModuleChanged(module);
                    };

                this.BeginInvoke(mi);
                return;
            }

            // A null module stands for the MAIN wrapper; any other module must have a wrapper, or
            // the indexer throws KeyNotFoundException.
            if (module == null)
                mw = this.mainControlWrapper;
            else
                mw = wrapperDictionary[module];

            if ((ModuleWrapper)tabPanelModules.SelectedItem != mw)
            {
                tabPanelModules.SelectedItem = mw;
                // The handler is called directly so that panelMain shows the matching control once
                // the selection is set.
                tabPanelModules_SelectedItemChanged(null, null);
            }
        }

        private void tabPanelModules_SelectedItemChanging(object sender, CancelEventArgs e)
        {
            // The sender is the wrapper about to be selected, not the tab panel.
            Control selectedTabPageControl = ((ModuleWrapper)sender).Ui;
            IModule ctrlSelected = ((ModuleWrapper)sender).Module;
            IModule ctrlShown = mainLogic.CurrentModule;
            // Cancels when that module is already current or its control is already showing.
            if ((ctrlSelected == ctrlShown) || selectedTabPageControl.Visible)
            {
                e.Cancel = true;
            }
            else
            {
                mainLogic.CurrentModule = ctrlSelected;

                // If MainLogic kept the old module, the switch was refused and the tab stays where
                // it was.
                if (ctrlShown == mainLogic.CurrentModule)
                {
                    e.Cancel = true;
                }
            }
        }

        private void tabPanelModules_SelectedItemChanged(object sender, EventArgs e)
        {
            Control selectedTabPageControl = ((ModuleWrapper)tabPanelModules.SelectedItem).Ui;
            // Only the selected wrapper's UI stays visible and takes focus; all other controls in
            // panelMain are hidden.
            foreach (Control control in panelMain.Controls)
            {
                if (control.Equals(selectedTabPageControl))
                {
                    control.Visible = true;
                    control.Focus();
                    tabPanelModules.TriggerTabButtonsChanged(); //need to tell the button to repaint.
                }
                else
                    control.Visible = false;

            }
        }

        #region IModuleSuite Members

        public override object InitializeLifetimeService()
        {
            //So the class will never "expire" if noone is referencing it.
            return null;
        }

        public void Initialize()
        {
            serviceControl.Initialize(mainLogic);
        }

        public void Deinitialize()
        {
            // Deactivate saves the data and releases the hardware before MainLogic is
            // deinitialized.
            Deactivate();
            mainLogic.Deinitialize();
        }


        public IDatabase Database
        {
            set { mainLogic.Database = value; }
        }

        public ZenveNo.ModuleControlInterface.ISuite Suite
        {
            get { return this.mainLogic; }
        }


        #endregion

        #region IDisposable Members

        /// <summary>
        /// Runs only when called through an IDisposable reference; calling the control's public
        /// Dispose method goes to Component.Dispose and skips it.
        /// </summary>
        void IDisposable.Dispose()
        {
            ZenveNo.Logic.Tools.AutoDispose.Remove(this.autoDisposeId);
            Deinitialize();
        }

        #endregion

        private void SuiteMainForm_Load(object sender, EventArgs e)
        {
            // The tab handlers are attached on load, after the constructor has filled the tab
            // panel.
            tabPanelModules.SelectedItemChanged += tabPanelModules_SelectedItemChanged;
            tabPanelModules.SelectedItemChanging += tabPanelModules_SelectedItemChanging;

            this.Dock = DockStyle.Fill;

            if (this.mainLogic.IsBetaVersion)
            {
                if (this.ParentForm != null)
                {
                    this.ParentForm.Text = ZALNERO.Titan.Suite.UI.Properties.Resources.SuiteName + ZALNERO.Titan.Suite.UI.Properties.Resources.String_BetaText;
                }
            }
        }

        public void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A module that refuses to deactivate cancels the close at once and is not
            // reactivated.
            IModule current = mainLogic.CurrentModule;
            if (current != null && !current.RequestDeactivate())
            {
                e.Cancel = true;
                return;
            }
            else
            {
                // Cancelled by default, so a Cancel answer to the save prompt keeps the form open.
                e.Cancel = true;
                // Check if there is data to save
                IEnumerable<IModule> containingData = mainLogic.GetModulesContainingData();
                // MoveNext checks for at least one module with data without counting them.
                if (containingData.GetEnumerator().MoveNext())
                {
                    DialogResult result = SuiteControls.TitanMessageBox.Show(this, ZALNERO.Titan.Suite.UI.Properties.Resources.DoYouWantToSaveData, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        foreach (IModule module in containingData)
                        {
                            module.SaveToDatabase();
                        }
                        e.Cancel = false;
                    }
                    else if (result == DialogResult.No)
                    {
                        e.Cancel = false;
                    }
                }
                else
                {
                    e.Cancel = false;
                }
            }
            // Example: the user answers Cancel, the close stays cancelled, and the module that was
            // deactivated is activated again.
            if (e.Cancel == true && current != null)
                current.Activate();
        }

        internal void Activate()
        {
            // Same as ForceApplicationIdle: MainLogic is re-initialized and the hardware wait
            // starts again.
            Application_Idle(null, null);
        }

        internal void Deactivate()
        {
            // The main data is saved before the hardware is dropped and MainLogic is closed.
            mainLogic.SaveMainData();
            if (mainLogic.Hardware != null)
            {
                mainLogic.Hardware.ConnectionLost -= Hardware_ConnectionLost;
                mainLogic.Hardware.Disconnect();
            }
            mainLogic.SetHardware(null);
            mainLogic.Close();
        }

        public void ShowOperationManual(string pathToOperationManual)
        {
            if (File.Exists(pathToOperationManual))
            {
                try
                {
                    // Opens the file with its associated program; a failure to start is shown in a
                    // message box, not thrown.
                    Process.Start(pathToOperationManual);
                }
                catch (Exception exp)
                {
                    SuiteControls.TitanMessageBox.Show(this, exp.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                SuiteControls.TitanMessageBox.Show(this, ZALNERO.Titan.Suite.UI.Properties.Resources.FileDoesNoExists, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
