/*
 * Hosts a suite of measurement modules: it owns the real and simulated hardware built in the
 * constructor, the filtered module list, the database handle and the shared MainData singleton,
 * and passes hardware, ear-side, lock, password, print and module-switch changes to listeners
 * through its events. The expected call order is SetModules, then Initialize, which initialises
 * the modules once, picks the current module and creates TransferLogic. After that, SetHardware
 * raises HardwareConnected, whose handler UpdateModuleHardware pushes the hardware into
 * TransferLogic and every module. UpdateTEProtocols connects the real hardware, removes TEOAE
 * protocols from the device, uploads up to five TEOAE combined protocols from MainData, and then
 * deletes the PC TE user settings file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Configuration;
using ZenveNo.Compress;
using ZenveNo.DatabaseInterface;
 using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface.IMP;
using ZenveNo.License;
using ZenveNo.License.Enumerators;
using ZenveNo.ModuleControlInterface;
using ZenveNo.PrintWizard;
using ZenveNo.StandardCommunication;
using ZenveNo.StandardCommunication.Tools;
using ZenveNo.IoTools;
using ZenveNo.XmlTools;

using ZALNERO.Titan.SuiteData;
using CombinedProtocol = ZALNERO.Titan.SuiteData.CombinedProtocol;

using ModuleId = ZenveNo.DatabaseInterface.ModuleId;

namespace ZALNERO.Titan.Suite.Logic
{
    /// <summary>
    /// Main class of suite logic
    /// Implements ISuite
    /// </summary>
    public class MainLogic : ISuite, IPasswordProtection, IEarSettings
    {
        /// <summary>
        /// Both hardware objects are created once in the constructor and both are disconnected in
        /// Deinitialize, whichever one was handed to SetHardware.
        /// </summary>
        private readonly IGeneralHardware simulatedHardware;
        private readonly IGeneralHardware realHardware;

        private readonly ClientSearch clientSearch = new ClientSearch();
        /// <summary>
        /// Static, so the active module is shared by every MainLogic instance rather than held per
        /// instance.
        /// </summary>
        private static IModule currentModule;
        private List<IModule> modules;
        private IDeviceSync deviceSync;

        private IDatabase database;
        /// <summary>
        /// Backs the EarSide property of type Side, which is separate from currentEarSide of type
        /// EarSide below; the two are not kept in step by this class.
        /// </summary>
        private Side earSide;

        private EarSide currentEarSide;
        private IPrintWizard print;

        private bool initialized;
        /// <summary>
        /// Starts locked; ShowUnlockDialog clears it after a matching password, and nothing in this
        /// class sets it back to true.
        /// </summary>
        private bool isLocked = true;

        /// <summary>
        /// Written through the PasswordIsChanged setter and read by PasswordDialog to decide
        /// whether the dialog result is stored.
        /// </summary>
        private bool passwordIsChanged;
        /// <summary>
        /// Set when a module is chosen, either from the session in Initialize or by the
        /// CurrentModule setter, and cleared by Close; while it is false, Initialize falls back to
        /// the first module.
        /// </summary>
        private bool useSpecificModule;

        private readonly MainData mainData = MainData.Instance;
        private bool betaVersion; // use local print wizard
        private TransferLogic transferLogic;
        private readonly IConfiguration configuration;


        /// <summary>
        /// Configuration is stored into MainData before CombinedLogic is built, because
        /// CombinedLogic receives the same MainData instance.
        /// </summary>
        public MainLogic(IHardwareCreator hardwarecreator, HardwareId hid, IConfiguration config)
        {
            configuration = config;
            mainData.Configuration = config;
            betaVersion = config.UseLocalPrintWizard;
            CombinedLogic = new CombinedLogic(this, mainData);

            realHardware = hardwarecreator.CreateHardware(hid);
            simulatedHardware = hardwarecreator.CreateSimulatedHardware();
            // The current ear side starts from the default stored in MainData, not from the
            // EarSide (Side) property.
            currentEarSide = DefaultEarSide;
            // Every non-null SetHardware and ReportLicenseChanged ends in UpdateModuleHardware,
            // which uses transferLogic, so Initialize must have run before hardware is set.
            HardwareConnected += UpdateModuleHardware;
        }

        public IConfiguration Configuration
        {
            get { return configuration; }
        }
        /// <summary>
        /// Set the list of modules (only MEMO, OAE & TEOAE)
        /// </summary>
        public void SetModules(IEnumerable<IModule> modules)
        {
            // Null entries are dropped and the result is copied into a new list; ModulesFound
            // starts with an empty handler, so it can be raised without a null check.
            this.modules = new List<IModule>(
                from module in modules where (module != null) select module);
            ModulesFound();
        }

        /// <summary>
        /// Is called before suite is shown the first time.
        /// </summary>
        public void Initialize()
        {
            // TransferLogic is rebuilt on every call, while the module and MainData initialisation
            // below is guarded by the initialized flag so it runs once.
            transferLogic = new TransferLogic(this);
            
            if (!initialized)
            {
                foreach (var module in modules)
                {
                    module.Initialize(this);
                }

                mainData.Initialize(modules);
                initialized = true;
                
            }
            
            // When the database has a current client with an open session, the module recorded in
            // that session is reactivated if it is one of the listed ids and present in the list;
            // any other id falls through to the default choice.
            if (database != null && database.CurrentClient != null && database.CurrentClient.CurrentSession != null)
            {
                var moduleId = database.CurrentClient.CurrentSession.Module;
                switch (moduleId)
                {
                    case ModuleId.Combined:
                    case ModuleId.IMP:
                    case ModuleId.DPOAE:
                    case ModuleId.TEOAE:
                    case ModuleId.ABRIS:
                        foreach (IModule mod in modules)
                        {
                            if (mod.ModuleId == moduleId)
                            {
                                CurrentModule = mod;
                                useSpecificModule = true;
                                break;
                            }
                        }
                        break;
                }
            }

            if (!useSpecificModule)
            {
                // Requires at least one module: with an empty list, indexing element zero throws
                // ArgumentOutOfRangeException.
                CurrentModule = modules[0];   // Activate module a default
            }

            clientSearch.LoadList(database);

            if (SuiteLoaded != null)
            {
                // SuiteLoaded is raised with a null sender and null arguments.
                SuiteLoaded(null, null);
            }
        }

        /// <summary>
        /// Is called when suite is closed
        /// </summary>
        public void Deinitialize()
        {
            // Unlike Close, this also disconnects both hardware objects and saves MainData after
            // the modules are closed.
            foreach (IModule mod in modules)
            {
                mod.Close();
            }
            simulatedHardware.Disconnect();
            realHardware.Disconnect();
            mainData.Save();
        }

        public void SaveMainData()
        {
            mainData.Save();
        }
   
        /// <summary>
        /// Event handler for ear side changed event
        /// </summary>
        public event EarSideChangedDelegate EarSideChanged;

        /// <summary>
        /// Is called when active ear has been changed, e.g by pressing shoulderbox buttons manually
        /// </summary>
        public Side EarSide
        {
            get { return earSide; }
            set
            {
                // The event fires only on a real change; setting the same side again raises
                // nothing.
                if (earSide != value)
                {
                    earSide = value;
                    if (EarSideChanged != null)
                    {
                        EarSideChanged(earSide);
                    }
                }
            }
        }

        /// <summary>
        /// Called when hardware is connected
        /// </summary>
        public void SetHardware(IGeneralHardware hardware)
        {
            // A null hardware clears deviceSync and returns before HardwareConnected, so
            // TransferLogic and the modules keep whatever hardware they were last given.
            Hardware = hardware;
            
            if (Hardware == null)
            {
                deviceSync = null;
                return;
            }
            deviceSync = Hardware.GetInterface<IDeviceSync>();

            ILoggerManager logManger = Hardware.GetInterface<ILoggerManager>();
            if (logManger != null)
            {
                // A trace logger is attached to the hardware logger manager, but logging is left
                // switched off.
                TraceLogger logger = new TraceLogger();
                logManger.Loggers += logger.Logger;
                logManger.EnableLogging = false;
            }
            
            if (HardwareConnected != null)
            {
                // The handler list holds the empty default plus UpdateModuleHardware added in the
                // constructor, so this redistributes the new hardware.
                HardwareConnected();
            }
        }

        /// <summary>
        /// Is called when an hardware has been connected
        /// </summary>
        public event Action HardwareConnected = () => { };

        /// <summary>
        /// Called before application is closed.
        /// </summary>
        public void Close()
        {
            foreach (IModule mod in modules)
            {
                mod.Close();
            }
            // Clearing the flag makes the next Initialize choose the module again from the session
            // or fall back to the first one.
            useSpecificModule = false;
        }

        /// <summary>
        /// Get the simulated hardware
        /// </summary>
        public IGeneralHardware SimulatedHardware
        {
            get { return simulatedHardware; }
        }

        /// <summary>
        /// Get the real hardware
        /// </summary>
        public IGeneralHardware RealHardware
        {
            get { return realHardware; }
        }

        public ClientSearch ClientSearch
        {
            get { return clientSearch; }
        }

        public TransferLogic TransferLogic
        {
            get { return transferLogic; }
        }
        /// <summary>
        /// Get the list of modules (should only be Mem, OAE & TEOAE if using Titantools to communicate with Titan)
        /// </summary>
        public IList<IModule> Modules
        {
            get { return modules; }
        }

        /// <summary>
        /// Get the general hardware (interface to real or simulated hardware)
        /// </summary>
        public IGeneralHardware Hardware { get; private set; }

        /// <summary>
        /// Ask if manual control of hardware is allowed
        /// </summary>
        public bool AllowHardwareControl
        {
            // Manual control is reported as allowed unconditionally; RequestHardwareAccess
            // likewise grants every request, and ReleaseHardwareAccess has nothing to undo.
            get { return true; }
        }

        /// <summary>
        /// Request access to hardware, if it is allowed
        /// </summary>
        public bool RequestHardwareAccess()
        {
            return true;
        }

        /// <summary>
        /// Release access to hardware
        /// </summary>
        public void ReleaseHardwareAccess()
        {
        }

        /// <summary>
        /// Get/Set the interface to the database
        /// </summary>
        public IDatabase Database
        {
            get { return database; }
            set { database = value; }
        }

        /// <summary>
        /// Get an image of hardware
        /// </summary>
        public Image HardwareImage
        {
            get { return null; }
        }

        /// <summary>
        /// Set as active session, The date is shown in the suite shell
        /// </summary>
        public DateTime ActiveSession
        {
            set { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Is change data is enabled
        /// </summary>
        public bool ChangeDataEnabled
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Is save data is enabled
        /// </summary>
        public bool SaveDataEnabled
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Is start protocol is enabled
        /// </summary>
        public bool StartProtocolEnabled
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Is stop protocol is enabled
        /// </summary>
        public bool StopProtocolEnabled
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Tell suite that we want to quit test session
        /// </summary>
        public void NotifyStopCombinedSession()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Tell suite that an online session has stopped 
        /// </summary>
        public void NotifyStopOnlineSession()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Request module to register an interface
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            // Print wizard requests are served from a cached instance, password and ear-settings
            // requests by this object, and pressure-data requests by the first module that returns
            // a non-null interface; any other type gives null.
            var type = typeof(T);
            if (type == typeof(IPrintWizard))
            {
                if (print == null)
                {
                    // Created on the first request from the database current at that time; later
                    // changes to Database do not reach the cached wizard.
                    print = PrintWizardFactory.Instance.GetPrintWizard(database, IsBetaVersion);
                }

                return (T)print;
            }
            if (type == typeof(IPasswordProtection))
            {
                // The cast goes through object because a generic T cannot be cast directly from
                // MainLogic.
                return (T)(object)this;
            }
            if (type == typeof(IEarSettings))
            {
                return (T)(object)this;
            }

            if (type == typeof(IPressureData))
            {
                foreach (IModule mod in modules)
                {
                    T inf = mod.GetInterface<T>();
                    if (inf != null)
                    {
                        return inf;
                    }
                }
            }
            
            return null;
        }

        /// <summary>
        /// Get suite data path
        /// </summary>
        public string SuiteDataPath
        {
            get { return mainData.LocalDataDirectory; }
        }

        /// <summary>
        /// Get client data path
        /// </summary>
        public string SuiteClientDataPath
        {
            get { return mainData.ClientDataDirectory; }
        }

        /// <summary>
        /// Get path where suite is installed
        /// </summary>
        public string InstallPath
        {
            get { return mainData.LocalDirectory; }
        }

        /// <summary>
        /// Print the active session
        /// </summary>
        public void Print(PrintMode mode, string templateId)
        {
            // print is assigned only in GetInterface, so IPrintWizard must have been requested
            // before Print is called; the sessions of all modules are flattened into one string
            // array.
            print.CurrentSessionsList = SessionConverter.ToStringArray(
                from module in Modules
                from session in module.Sessions
                select session);
            print.TemplateId = templateId;
            
            print.Print(mode);
        }

        /// <summary>
        /// Show the about box
        /// </summary>
        public void AboutSuite()
        {
            if (ShowAboutSuiteBox != null)
            {
                ShowAboutSuiteBox();
            }
        }

        /// <summary>
        /// Save and exit application
        /// </summary>
        public void SaveAndExit()
        {
            // GetModulesContainingData is evaluated lazily, so HasUnsavedData is checked for each
            // module just before it is saved; CloseRequest is raised after all saves.
            foreach (var module in GetModulesContainingData())
            {
                module.SaveToDatabase();
            }
            if (CloseRequest != null)
            {
                CloseRequest();
            }
        }

        /// <summary>
        /// Show the password dialog
        /// </summary>
        public void PasswordDialog()
        {
            // Needs a ShowPasswordDialog subscriber, since the event is invoked without a null
            // check; the returned string replaces the stored password only when PasswordIsChanged
            // was set true, and the flag is not reset here, so it stays true for later calls.
            var oldPasswod = ShowPasswordDialog(mainData.Password);
            if (passwordIsChanged)
            {
                mainData.Password = oldPasswod;
                if (PasswordChanged != null)
                {
                    PasswordChanged(mainData.Password);
                }
            }
        }

        /// <summary>
        /// Gets the password that is used for protected settings, as it is kept (hashed); empty
        /// when none is set
        /// </summary>
        public string Password
        {
            get { return mainData.Password; }
        }

        /// <summary>
        /// Show dialog where passwords can be changed
        /// </summary>
        public event PasswordDialogDelegate ShowPasswordDialog;
        /// <summary>
        /// Show dialog to unlock suite
        /// </summary>
        public event UnlockDialogDelegate UnlockDialog;

        public bool IsBetaVersion
        {
            get { return betaVersion; }
        }

        /// <summary>
        /// Event handler for mudules found.
        /// Is called after modules has been found and set with SetModules
        /// </summary>
        public event Action ModulesFound = () => { };

        public string PrintFilePath
        {
            get { return mainData.PrintFilePath; }
            set { mainData.PrintFilePath = value; }
        }

        public bool PrintToFileEnable
        {
            get { return mainData.PrintToFileEnable; }
            set { mainData.PrintToFileEnable = value; }
        }

        public bool PrintToFileOpenAfterCreation
        {
            get { return mainData.PrintToFileOpenAfterCreation; }
            set { mainData.PrintToFileOpenAfterCreation = value; }
        }

        public event SuiteLoadedDelegate SuiteLoaded;
        public event SuiteRequestClosingDelegate SuiteRequestClosing;

        /// <summary>
        /// Event handler for session events.
        /// These events will happen if someone changes session paramters in database
        /// </summary>
        public event SessionsChangedDelegate SessionsChanged;

        public string Language
        {
            get { return mainData.Language; }
            set { mainData.Language = value; }
        }

        /// <summary>
        /// Get the general hardware device sync interface
        /// </summary>
        public IDeviceSync DeviceSync
        {
            get { return deviceSync; }
        }


        /// <summary>
        /// Event handler for mudule changed events
        /// </summary>
        public event ModuleChangedDelegate ModuleChanged = delegate { };
        public MeasurementGroup CurrentMeasurementGroup
        {
            get
            {
                // IMP, Combined and any other id fall to Memo through the default branch, whereas
                // ConvertToGroup throws for ids it does not list.
                var id = currentModule.ModuleId;
                switch (id)
                {
                    case ModuleId.TEOAE: return MeasurementGroup.TEOAE;
                    case ModuleId.DPOAE: return MeasurementGroup.OAE;
                    case ModuleId.ABRIS: return MeasurementGroup.MS;
                    default: return MeasurementGroup.Memo;
                }
            }
        }

        /// <summary>
        /// Get/Set the current active module (MEMO, OAE or TEOAE)
        /// It's possible for the module to prevent deactivation by cancel the RequestDeactivate call
        /// </summary>
        /// <seealso cref="IModule.RequestDeactivate"/>
        public IModule CurrentModule
        {
            get { return currentModule; }

            set
            {
                // Kept so that a TimeoutException anywhere in the switch, such as from
                // RequestDeactivate, Activate or a ModuleChanged handler, restores the previous
                // module.
                IModule lastModule = currentModule;
                try
                {
                    if (currentModule != value)
                    {
                        // The outgoing module can veto the switch; a false return leaves
                        // everything unchanged and raises no event.
                        if (currentModule != null && !currentModule.RequestDeactivate())
                        {
                            return;
                        }


                        currentModule = value;

                        useSpecificModule = true;
                        // Boot is attempted when hardware is present and the configuration has an
                        // online mode; any exception from it, including an invalid cast to IBoot
                        // or ConvertToGroup rejecting an id such as Combined, is caught so
                        // activation continues.
                        if (Hardware != null && configuration.HasOnlineMode)
                        {
                            try
                            {
                                ((IBoot) Hardware).Boot(ConvertToGroup(currentModule.ModuleId));
                            }
                            catch (Exception exc)
                            {
                                // Meh, should work anyway
                            }
                        }

                        if (currentModule != null)
                        {
                            currentModule.Activate();
                        }

                        // ModuleChanged has an empty default handler, so it is raised without a
                        // null check.
                        ModuleChanged(currentModule);
                    }
                    else
                    {
                        // Re-selecting the same module re-activates it to refresh the view, but
                        // only while no combined run is active.
                        if (CombinedLogic != null && !CombinedLogic.Running)
                        {
                            // This will update the GUI
                            currentModule.Activate();
                        }
                    }
                }
                catch (TimeoutException)
                {
                    currentModule = lastModule;
                }
            }
        }

        public CombinedLogic CombinedLogic { get; private set; }

        public string GetFirmwareVersion(string firmwareType)
        {
            return "";
        }

        public void ConnectionLost()
        {
            // Unlike SetHardware(null), this leaves deviceSync as it was and raises no event.
            Hardware = null;
        }


        public event CloseRequestDelegate CloseRequest;

        /// <summary>
        /// A lazy iterator: each module's HasUnsavedData is read when the caller reaches it, not
        /// when this method is called.
        /// </summary>
        public IEnumerable<IModule> GetModulesContainingData()
        {
            foreach (IModule module in Modules)
            {
                if (module.HasUnsavedData)
                {
                    yield return module;
                }
            }
        }
        
        /// <summary>
        /// Only a demonstration suite limits the number of its clients; this suite is none.
        /// </summary>
        public bool ClientCountOk()
        {
            return true;
        }

        public void ReportLicenseChanged()
        {
            // Re-pushes the current Hardware, which may be null, into TransferLogic and every
            // module.
            UpdateModuleHardware();
        }

        private void ShoulderBoxButtonPushed()
        {
            // Left and Right swap through the EarSide property, so EarSideChanged fires; any other
            // value is left as it is.
            switch (earSide)
            {
                case Side.Left: EarSide = Side.Right; break;
                case Side.Right: EarSide = Side.Left; break;
            }
        }

        private void UpdateModuleHardware()
        {
            // TransferLogic is created in Initialize and must exist before this runs.
            transferLogic.SetHardware(Hardware);
            foreach (var module in modules)
            {
                module.SetHardware(Hardware);
            }
        }

        public void ShowModuleOperationManual(ModuleId moduleid)
        {
        }


        public void ShowInstructions(RegionCode region)
        {
            // The file name depends on region, e.g. RegionCode.US selects "Instructions for Use -
            // Titan US.pdf" and every other region the general one.
            string documentName = "Instructions for Use - Titan.pdf";

            // Change manual depending on region code
            if (region == RegionCode.US)
            {
                documentName = "Instructions for Use - Titan US.pdf";
            }
            string filePath = "";
            // Plain concatenation, so SuiteDataPath must end with a separator; if the file is
            // missing, an empty path is passed to ShowOperationManual.
            if (File.Exists(SuiteDataPath + @"doc\" + documentName) == true)
            {
                filePath = SuiteDataPath + @"doc\" + documentName;
            }

            if (ShowOperationManual != null)
            {
                ShowOperationManual(filePath);
            }
        }


        public void ShowAdditionalInformation()
        {
            string documentName = "Additional Information - Titan.pdf";

            string filePath = "";
            // Same lookup as ShowInstructions: an empty string is sent when the document is absent
            // from the doc folder.
            if (File.Exists(SuiteDataPath + @"doc\" + documentName) == true)
            {
                filePath = SuiteDataPath + @"doc\" + documentName;
            }

            if (ShowOperationManual != null)
            {
                ShowOperationManual(filePath);
            }
        }

        public ModuleId StartupModuleId
        {
            get { return mainData.StartupModuleId; }
            set { mainData.StartupModuleId = value; }
        }

        /// <summary>
        /// Falls back to the first module when no id matches, and when several match the last one
        /// wins; the switch goes through the CurrentModule setter, so the active module may veto
        /// it, and StartupModuleId is not changed.
        /// </summary>
        public void SetStartupModule(ModuleId moduleId)
        {
            IModule module = modules[0];
            
            foreach (IModule mod in modules)
            {
                if (mod.ModuleId == moduleId)
                {
                    module = mod;
                }
            }

            CurrentModule = module;
        }

        void IPasswordProtection.ShowPasswordDialog()
        {
            PasswordDialog();
        }

        public void ShowUnlockDialog()
        {
            // Needs an UnlockDialog subscriber; a wrong entry leaves the suite locked and raises
            // no event.
            var input = UnlockDialog();

            if (MainData.PasswordOk(mainData.Password, input))
            {
                isLocked = false;

                if (LockedChanged != null)
                {
                    LockedChanged(isLocked);
                }
            }
        }



        public bool Locked
        {
            get { return isLocked; }
        }

        public event LockedChangedDelegate LockedChanged;
        public event PasswordChangedDelegate PasswordChanged;
        public event AboutSuiteDelegate ShowAboutSuiteBox;
        public event ShowOperationManualDelegate ShowOperationManual;


        /// <summary>
        /// Flag that is used to decide if the password returned from the
        /// password dialog should be stored
        /// </summary>
        public bool PasswordIsChanged
        {
            set { passwordIsChanged = value; }
        }


        public EarSide DefaultEarSide
        {
            get { return mainData.DefaultEarSide; }
            set { mainData.DefaultEarSide = value; }
        }

        public EarSide CurrentEarSide
        {
            get { return currentEarSide; }
            set
            {
                // Unlike EarSide, this setter raises its event even when the value is unchanged; a
                // TimeoutException from a handler restores the previous side.
                EarSide last = currentEarSide;
                try
                {
                    currentEarSide = value;
                    if (CurrentEarSideChanged != null)
                    {
                        CurrentEarSideChanged(currentEarSide);
                    }
                }
                catch (TimeoutException)
                {
                    currentEarSide = last;
                }
            }
        }

        public event EarSideChangeDelegate CurrentEarSideChanged;
        
        public void ToggleEarSide()
        {
            // Right becomes Left, Left becomes Right, and any other value becomes Right.
            if (currentEarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right)
            {
                CurrentEarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            }
            else if (currentEarSide == ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left)
            {
                CurrentEarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            }
            else
            {
                CurrentEarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            }
        }

        public bool IsLicensed(GeneralTypes programType)
        {
            // This overload has no null check, so Hardware must be set and must supply ILicense;
            // the ModuleId overload below returns false when no hardware is connected.
            return Hardware.GetInterface<ILicense>().IsLicensedGeneral(programType, GeneralTypes.None);
        }

        public bool IsLicensed(ModuleId moduleId)
        {
            if (Hardware == null)
            {
                return false;
            }
            
            return Hardware.GetInterface<ILicense>().IsLicensedGeneral(Convert(moduleId), GeneralTypes.None);
        }

        private GeneralTypes Convert(ModuleId moduleId)
        {
            // Ids without a case, such as Combined, map to GeneralTypes.None.
            switch (moduleId)
            {
                case ModuleId.IMP: return GeneralTypes.Impedance;
                case ModuleId.ABRIS: return GeneralTypes.ABRIS;
                case ModuleId.DPOAE: return GeneralTypes.DPOaeProduct;
                case ModuleId.TEOAE: return GeneralTypes.TEOAE;
            }

            return GeneralTypes.None;
        }

        /// <summary>
        /// Convert from ModuleId to MeasurementGroup
        /// </summary>
        private MeasurementGroup ConvertToGroup(ModuleId moduleId)
        {
            // IMP shares the Memo group; CurrentMeasurementGroup maps the same ids but defaults to
            // Memo instead of throwing.
            switch (moduleId)
            {
                case ModuleId.IMP: return MeasurementGroup.Memo;
                case ModuleId.ABRIS: return MeasurementGroup.MS;
                case ModuleId.DPOAE: return MeasurementGroup.OAE;
                case ModuleId.TEOAE: return MeasurementGroup.TEOAE;
            }

            throw new ArgumentOutOfRangeException("moduleId");
        }

        /// <summary>
        /// Upload TEOAE protocols to Titan from database
        /// </summary>
        public bool UpdateTEProtocols()
        {
            // Connect is called with -1 only when the real hardware is not already connected; a
            // failed connect ends the update with false.
            if (!realHardware.Connected)
            {
                if (!realHardware.Connect(-1))
                {
                    return false;
                }
            }
           
           // The steps run in order and stop at the first failure, so if the upload fails, the
           // device has already lost its TEOAE protocols and the PC user settings file is kept.
           if (!DeleteHHUTEProtocols())
           {
               return false;
           }
           if (!UploaedTEProtocols())
           {
               return false;
           }

           if (!DeletePCTEUserProtocols())
           {
               return false;
           }

            return true;
        }

        /// <summary>
        /// Delete user protocols in PC
        /// </summary>
        private bool DeletePCTEUserProtocols()
        {
            
            // Delete the TE user settings file so no user-defined protocols are in the PC TE.
            try
            {
                // Plain concatenation, so LocalDataDirectory must end with a separator; a missing
                // file is not an error.
                string settings = mainData.LocalDataDirectory + "TEOAE\\TEUserSettings.xml";
                if (System.IO.File.Exists(settings)) System.IO.File.Delete(settings);

                // Reload protocols 
                foreach (IModule mod in modules)
                {
                    // After the file is deleted, each module exposing IModuleCombined reloads its
                    // protocols; any exception on the way gives false.
                    IModuleCombined modCombined = mod.GetInterface<IModuleCombined>();
                    if (modCombined != null)
                    {
                        modCombined.ReloadProtocols();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                    return false;
            }
        
        }
       
        /// <summary>
        /// Delete TEOAE protocols stored in the handheld
        /// </summary>
        private bool DeleteHHUTEProtocols()
        {
            // A device without these interfaces yields null, and the resulting exception is caught
            // below and reported as false.
            IDataManagement dataManger = realHardware.GetInterface<IDataManagement>();
            IDeviceSync device = realHardware.GetInterface<IDeviceSync>();

           
            bool done = true;
            try
            {
                // The list is reloaded and rescanned from the start after each removal, because
                // removing inside the foreach would invalidate the enumeration; e.g. [TE, X, TE]
                // removes index 0, then index 1 of [X, TE], and a third pass finding none ends the
                // loop.
                while (done)
                {
                    bool found = false;
                    int i = 0;
                    device.CombinedProtocolList.Load();
                    foreach (var proto in device.CombinedProtocolList.Protocols)
                    {

                        if (IsTEProtocol(dataManger, proto.FileID))
                        {
                            // i counts every protocol passed over, so it is the position of the
                            // matching protocol in the freshly loaded list.
                            device.CombinedProtocolList.RemoveCombinedProtocol(i);
                            device.CombinedProtocolList.Save();
                            found = true;
                            break;
                        }
                        i++;
                    }
                    if (!found)
                    {
                        done = false;

                    }
                }
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
           
        }

        /// <summary>
        /// Check if Te Protocol
        /// </summary>
        /// <param name="dataManger">Data manager</param>
        /// <param name="fileId">file id</param>
        /// <returns>True if it is TE protocol</returns>
        private bool IsTEProtocol(IDataManagement dataManger, int fileId)
        {
            // An exception from ReadFile is outside the try, so it reaches the caller, whose own
            // catch turns it into false.
            Stream st = dataManger.ReadFile(fileId);
            
            try
            {
              
                BinaryReader br = new BinaryReader(st, Encoding.Unicode);
                // The file starts with a 16-bit version (above 2 is rejected and reported as
                // false), then a length-prefixed string that is read and discarded, then a 32-bit
                // byte count of the gzip block that follows.
                UInt16 version = br.ReadUInt16();
                if (version > 2)
                {
                    throw new NotSupportedException("Version not supported");
                }

                br.ReadString();
                int size = br.ReadInt32();

                // The partial stream exposes exactly size bytes from the current position, so
                // decompression stops at the block end.
                Stream compressedBlock = new PartialStream(st, st.Position, size);
                compressedBlock.Position = 0;
                XmlDocument doc = new XmlDocument();
                MemoryStream mem = new MemoryStream();
                ICompressor compressor = CompressorFactory.GetCompressor(CompressionMethod.Gzip);
                compressor.Decompress(compressedBlock, mem);
                mem.Position = 0;
                doc.Load(mem);


                XmlElement config = XmlHelper.SelectSingleNode(doc.DocumentElement, "Setup");
                XmlElement root = XmlHelper.SelectSingleNode(config, "Protocol");
                // The module id comes from the Protocol element under Setup; a missing attribute
                // defaults to None, which counts as not TEOAE.
                ZenveNo.DatabaseInterface.ModuleId moduleId = XmlHelper.GetAttribute(root, "ModuleId", ZenveNo.DatabaseInterface.ModuleId.None);
                
                st.Close();
                if (moduleId == ZenveNo.DatabaseInterface.ModuleId.TEOAE)
                {
                    
                    return true;
                }
               
            }
            catch (Exception e)
            {
                // The stream is closed on both the success and the failure path; any parsing or
                // decompression error gives false rather than propagating.
                st.Close();
                return false;
            }


            return false;

        }

        /// <summary>
        /// Upload protocols
        /// </summary>
        private bool UploaedTEProtocols()
        {
            try
            {
                mainData.LoadProtocols();

                IDeviceSync device = realHardware.GetInterface<IDeviceSync>();
                if (device == null)
                {
                    return false;
                }

                ICombinedProtocolList combinedProto = device.CombinedProtocolList;

                combinedProto.Load();
                int count = 0;
                foreach (CombinedProtocol cProto in mainData.GetModuleProtocols(ZenveNo.DatabaseInterface.ModuleId.TEOAE))
                {
                    // count is tested before it is incremented, so the values 0 to 4 pass and the
                    // sixth protocol breaks the loop: at most five are uploaded.
                    if (count++ > 4)
                    {
                        break;
                    }
                    // The combined protocol keeps the source name; each contained protocol below
                    // is added under its own module id and filled by that module's ModuleSync.
                    ICombinedProtocol protocol = combinedProto.NewCombinedProtocol(cProto.Name, ZenveNo.DatabaseInterface.ModuleId.None);

                    foreach (var proto in cProto.Protocols)
                    {
                        IModule module = proto.Module;

                        IProtocol prot = protocol.AddProtocol(module.ModuleId);

                        module.ModuleSync.GetProtocolSetup(proto.Name, prot);

                        if (prot.TestSetups.Count > 0)
                        {
                            // Tests are matched by module: e.g. tests [TE, IMP, TE] with two TE
                            // setups give AddTest(setup0, 0) and AddTest(setup1, 2), so each setup
                            // keeps its position in the combined sequence; more matching tests
                            // than setups throws, which ends the upload with false.
                            int index = 0, i = 0;

                            foreach (var test in cProto.Tests)
                            {
                                if (test.ModuleId == prot.ModuleId)
                                {
                                    protocol.AddTest(prot.TestSetups[index], i);
                                    index++;
                                }

                                i++;
                            }
                        }
                    }
                }

                // Saved once after all protocols are added; an exception before this point leaves
                // the device list unsaved.
                combinedProto.Save();
                
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }
    }
}
