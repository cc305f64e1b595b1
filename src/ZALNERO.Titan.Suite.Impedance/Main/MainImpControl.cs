/*
 * Hosts the impedance module's main screen and connects the suite, the hardware and the test logic
 * to it. The constructor sets the shared static configuration and subscribes this control to the
 * singleton logic, settings, test and message objects. Initialize must then be called with the
 * suite, because later steps such as SuiteLoaded, SetHardware and SaveToDatabase read suiteControl
 * or the interfaces it supplies. Handlers that can arrive off the UI thread re-post themselves
 * with BeginInvoke before they touch controls. isActivated decides whether ear changes,
 * session-list updates and hardware sub-interface setup act at once or are skipped or deferred.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using DisplayWizard;
using ImpUIControls;
using ImpUIControls.ReflexMatrixControl;
using ZALNERO.Titan.Suite.Impedance.Enums;

using ZenveNo.ModuleControlInterface;
using ZenveNo.UI;
using IConfig = Configuration;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface.IMP;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ImpConfig;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZenveNo.Logic.Tools;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    public partial class MainImpControl : GradientUserControl, IModule, ISettingObserver, ISessionObserver, IModuleSync, IPressureData, IModuleCombined
    {
        const int manualGroupBoxHeight = 30;
        /// <summary>
        /// Close sets this to false just before it checks radioAuto, which marks that switch back
        /// to auto as made by code.
        /// </summary>
        protected bool autoRadioValideState = true;
        /// <summary>
        /// A value of -1 means no test is remembered. SetHardware restores an index only when it is
        /// above 0 and below the test count. Otherwise it falls back to 0. With 3 tests, 2 is
        /// restored, while -1 or 5 both give 0.
        /// </summary>
        protected int currentSettingsIndex = -1;

        readonly MessageHandler errorHandler;
        protected readonly ProtocolSettingsHolder settingsHolder;

        protected readonly LogicManager logicManager;
        readonly SettingObserver settObs;
        protected readonly TestObserver testObs;

        readonly string loadedProtocol;
        readonly string strStart;
        readonly string strStop;

        protected readonly List<UserControl> manualControlList;
        protected readonly List<TestView> testViews;
        protected readonly List<TestType> typeList;

        /// <summary>
        /// Starts as NotConnected until a probe status is reported.
        /// </summary>
        private ProbeStatus probe_Status = ProbeStatus.NotConnected;
        private bool updatingProbeStatus;

        private IProbeStatusMonitor probeStatusMonitor;

        private IPasswordProtection passwordProtection;

        private IEarSettings earSettings;

        private ILedControl ledControl;

        private bool runInCombinedView = false;
        protected bool isManualSelected;

        private ZenveNo.GeneralHardware.ISetTestEar SetTestEarOnHW;

        private IShoulderBoxButton shoulderBoxButton;
        private ITitanButtons titanButtons;
        private IMaximalReader maximalReader;

        protected ISuite suiteControl;


        ZenveNo.UI.TableLayoutPanel combinedPanel;

        bool hasCombinedView;
        bool endWithCombinedView;
        bool isActualSessionSaved;

        bool isCombinedView;
        /// <summary>
        /// A value of -1 means no test index is held.
        /// </summary>
        protected int testIndex = -1;
        ImpSettingsData.ProtocolSettings currentSettings;

        private IClose icloseDialog;

        readonly LanguageSupport languageSupport = new LanguageSupport();
        IClient currentClient;

        protected bool isTemporaryDialogBox;
        /// <summary>
        /// Set false by Close. While false, ear-side changes are only recorded, session-list
        /// updates are ignored, and SetHardware skips the maximal reader, probe monitor, shoulder
        /// box and test-ear setup.
        /// </summary>
        bool isActivated;
        // An ear change came in while inactive; Activate brings the screen and the views to it.
        bool earSideChangedWhileInactive;
        /// <summary>
        /// SaveToDatabase consumes this flag: it clears it and sets dataHasBeenSavedFromSaveAndExit
        /// instead.
        /// </summary>
        protected bool fromSaveAndExitClickEvent;
        /// <summary>
        /// When set, HasUnsavedData reports false outside preview view, even if TestDataManager
        /// still holds data.
        /// </summary>
        protected bool dataHasBeenSavedFromSaveAndExit;
        bool hasBeenInLeftSideManual;
        bool hasBeenInRightSideManual;
        bool hasbeencalledFromEarChange;
        /// <summary>
        /// In this mode, SetHardware still sets up the maximal reader but skips the probe monitor,
        /// shoulder box button and test-ear setup.
        /// </summary>
        protected bool isDeferoMode;
        private bool firstUpdate = true;
        private bool showingPopup;
        private bool applyRegionalCode;
        private bool printButtonPushed;
        private bool testManagerTestStart = false;
        private bool onTestDone = false;
        /// <summary>
        /// Starts true, so no session load is treated as running when the control is built.
        /// </summary>
        protected bool loadingSessionDone = true;

        /// <summary>
        /// Starts as Disconnected until the shoulder box reports otherwise.
        /// </summary>
        private ShoulderBoxStatus shoulderBoxStatus = ShoulderBoxStatus.Disconnected;

        PrintToFileSettings printToFileSettings = new PrintToFileSettings();
        
        bool firstCombinedStart = true;
        bool isSelectAllHotkeys = true;

        #region Controls

        private System.ComponentModel.IContainer components;
        protected ToolStripMenuItem fileToolStripMenuItem;
        protected ToolStripMenuItem printToolStripMenuItem;
        protected ToolStripMenuItem printPreViewToolStripMenuItem;
        protected ToolStripMenuItem printSetupToolStripMenuItem;
        protected ToolStripMenuItem editToolStripMenuItem;
        protected ToolStripMenuItem contraPhoneToolStripMenuItem;
        protected ToolStripMenuItem contraPhoneInsertToolStripMenuItem;
        protected ToolStripMenuItem deleteToolStripMenuItem;
        protected ToolStripMenuItem deleteAllToolStripMenuItem;
        protected ToolStripMenuItem exportToolStripMenuItem;
        protected ToolStripMenuItem viewToolStripMenuItem;
        protected ToolStripMenuItem leftToolStripMenuItem;
        protected ToolStripMenuItem rightToolStripMenuItem;
        protected ToolStripMenuItem modeToolStripMenuItem;
        protected ToolStripMenuItem setUpToolStripMenuItem;
        protected ToolStripMenuItem customToolStripMenuItem;
        protected ToolStripMenuItem generalSetupToolStripMenuItem;
        protected ToolStripMenuItem temporarySetupToolStripMenuItem;
        protected ToolStripMenuItem stamToolStripMenuItem;
        protected ToolStripMenuItem helpToolStripMenuItem;
        protected ToolStripMenuItem aboutToolStripMenuItem;
        protected ZenveNo.UI.TableLayoutPanel mainTableLayoutPanel;
        protected ZenveNo.UI.TableLayoutPanel leftTableLayoutPanel;
        protected ZenveNo.UI.ToolTip toolTip1;
        protected RoundButton roundButton1;
        protected StartButton startButton;
        protected ZenveNo.UI.Panel panel2;
        protected RoundButton viewButton;
        protected RoundButton earSelectionButton;
        protected MenuGroupBox grouper1;
        protected ZenveNo.UI.ComboBox protocolComboBox;
        protected MenuGroupBox groupbox1;
        protected IconButton setupButton;
        protected IconButton saveButton;
        protected IconButton printButton;
        protected MenuGroupBox menuGroupBox1;
        protected ZenveNo.UI.ComboBox sessionComboBox;
        protected MenuGroupBox manuelMenuGroupBox;
        protected ToolStripMenuItem menuToolStripMenuItem;
        protected ToolStripMenuItem setupToolStripMenuItem1;
        protected ToolStripMenuItem helpToolStripMenuItem1;
        protected ToolStripMenuItem temporarySetupToolStripMenuItem1;
        protected ToolStripMenuItem testSetupToolStripMenuItem;
        protected ToolStripMenuItem aboutToolStripMenuItem1;
        protected IconButton jumptoActual;
        protected ToolStripMenuItem printToolStripMenuItem1;
        protected ToolStripMenuItem printToolStripMenuItem3;
        protected ToolStripMenuItem printPreviewToolStripMenuItem2;
        protected ToolStripMenuItem printlayoutToolStripMenuItem;
        protected ToolStripMenuItem showHideProtocolsMenuItem1;
        protected IconButton saveAndExitButton;
        protected IconButton ReportButton;
        protected ZenveNo.UI.RadioButton radioManual;
        protected ZenveNo.UI.RadioButton radioAuto;
        protected ContentFrame mainPanel;
        protected MenuGroupBox menuGroupBox3;
        protected StatusLED statusLED1;
        protected ZenveNo.UI.Label labelProbeStatus;
        protected ZenveNo.UI.Panel panel3;
        protected ToolStripMenuItem selectedLanguageToolStripMenuItem;
        protected ToolStripMenuItem editToolStripMenuItem1;
        protected ToolStripMenuItem exportToolStripMenuItem1;
        protected ToolStripMenuItem operationManualToolStripMenuItem;
        protected LeakMeterWrapper leakMeterWrapper;
        protected MenuGroupBox testPanelGroupBox;
        protected ScrollPanel panel1;
        protected ToolStripMenuItem changePasswordToolStripMenuItem;
        protected ToolStripMenuItem unlockProtectionToolStripMenuItem;
        protected MenuStripExtender menuStripExtender1;
        protected ZenveNo.UI.TableLayoutPanel tableLayoutPicturePanel;
        protected ProgressIndicator progressIndicator1;
        protected MenuGroupBox menuGroupBox2;
        protected ZenveNo.UI.ComboBox comboBoxAgeSelection;
        protected IconButton iconButtonAbsorbanceExamples;
        protected ZenveNo.UI.TableLayoutPanel manualTableLayoutPanel;
        private ZenveNo.UI.Label labelWBTCombobox;
        private ToolStripMenuItem additionalInformationToolStripMenuItem;
        private ToolStripMenuItem generalSetupToolStripMenuItem1;
        private MenuGroupBox menuGroupBox4;
        private MenuStrip menuStrip1;

        #endregion

        #region Constructor

        public MainImpControl(Configuration.IConfiguration config)
        {
            // The static configuration and paths are assigned first so that later reads of
            // ImpConfig.ImpConfig.Configuration in this class, such as HasOnlineMode and
            // SessionDate, find them set.
            ImpConfig.ImpConfig.Configuration = config;
            ImpConstants.SuiteName = config.SuiteName;
            ImpDefaultValues.SuiteDataPath = config.SettingsPath;
            ImpDefaultValues.InstallPath = config.InstallPath;

            this.loadedProtocol = "";

            logicManager = LogicManager.Instance();
            manualControlList = new List<UserControl>();
            settingsHolder = ProtocolSettingsHolder.Instance();
            settObs = SettingObserver.Instance();
            strStart = Properties.Resources.str_start;
            strStop = Properties.Resources.str_stop;
            testObs = TestObserver.Instance();
            testViews = new List<TestView>();
            typeList = new List<TestType>();

            // Must run before any control is used. UpdateStartbutton, UpdateControlsByState, the
            // table panels and the tooltip below all need the designer-created controls.
            InitializeComponent();
            // Appends a fixed 250-pixel column to the main layout on top of the designer's
            // columns.
            mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 250));

            UpdateStartbutton();
            // Subscriptions happen only after the controls exist, so a notification delivered
            // straight away finds them created.
            settingsHolder.Subscribe(this);
            testObs.Subscribe(this);
            settObs.Subscribe((ISettingObserver)this);

            // Protocol end and loss of hardware connection reach the control through these
            // handlers. The lost-connection handler may be raised off the UI thread and marshals
            // itself.
            logicManager.protocolEndedEvent += logicManager_protocolEndedEvent;
            logicManager.hwLostConnection += logicManager_hwLostConnection;

            this.Tag = this;

            _ = System.Environment.CurrentDirectory;

            UpdateControlsByState();

            errorHandler = MessageHandler.Instance();
            errorHandler.TitanMessagehandlerEvent += errorHandler_TitanErrorhandlerEvent;

            // The leak meter is built in code and placed in row 1, column 0, spanning all three
            // columns.
            leakMeterWrapper = new LeakMeterWrapper();
            leakMeterWrapper.Dock = DockStyle.Fill;
            manualTableLayoutPanel.Controls.Add(leakMeterWrapper, 0, 1);
            manualTableLayoutPanel.SetColumnSpan(leakMeterWrapper, 3);
            // A row height of 0 keeps the meter collapsed, so it takes no space until the row is
            // given a height.
            manualTableLayoutPanel.RowStyles[1].Height = 0;
            toolTip1.SetToolTip(leakMeterWrapper, Properties.Resources.PressureActualTarget);
            toolTip1.SetToolTip(leakMeterWrapper.LeakMeter, Properties.Resources.PressureActualTarget);
            // At construction, suiteControl is still null, so the selector always starts from the
            // client's own age category. The DiskDatabase override can apply only once Initialize
            // has stored the suite.
            InitializeAgeSelector();
        }

        #endregion

        #region helpers

        private void InitializeAgeSelector()
        {
            // The list is rebuilt from scratch each time, so repeated calls do not duplicate
            // entries.
            comboBoxAgeSelection.Items.Clear();
            AgeCategory ageCat = logicManager.GetClientAgeCategory();
            toolTip1.SetToolTip(comboBoxAgeSelection, Properties.Resources.AgeSelection);
            // The protocol's age category overrides the client's only for the DiskDatabase.
            // Otherwise the client's own category is kept.
            if (null != suiteControl && suiteControl.Database.DatabaseType == DatabaseType.DiskDatabase)
            {
                if (null != logicManager.CurrentSettings)
                {
                    // Every wide-band or classification test writes its category back to the
                    // client. If several match, the last one in TestsList decides the final value.
                    foreach (TestSettings testSettings in logicManager.CurrentSettings.TestsList)
                    {
                        if (testSettings.Testtype == TestType.WideBandTympanometry || testSettings.Testtype == TestType.WideBandAbsorbance || testSettings.Testtype == TestType.WideBandReflex || testSettings.Testtype == TestType.ClassificationPredictors || testSettings.Testtype == TestType.ResearchData)
                        {
                            ageCat = testSettings.GetAgeCategory();
                            logicManager.SetClientAgeCategory(ageCat);
                        }
                    }
                }
            }
            // An entry is selected only when its key equals ageCat. If no key matches, the freshly
            // cleared combo keeps no selection.
            foreach (KeyValuePair<AgeCategory, string> dicItem in WBTAgeGroupDictionary.GetDictionary())
            {
                comboBoxAgeSelection.Items.Add(dicItem.Value);
                if (dicItem.Key == ageCat)
                {
                    comboBoxAgeSelection.SelectedItem = dicItem.Value;
                }
            }
        }

        void logicManager_hwLostConnection()
        {
            // BeginInvoke queues the call on the UI thread and returns at once, so the real work
            // runs later on that thread.
            if (this.InvokeRequired)
            {
                hwLostConnectionDelegate d = logicManager_hwLostConnection;
                BeginInvoke(d);
            }
            else
            {
                // In preview view, the start button is left as it is. The hardware release and the
                // disconnected picture still apply.
                if (logicManager.ViewState != TitanViewState.PreviewView)
                {
                    UpdateStartbutton();
                }

                ReleaseAllHardwareConnections();
                tableLayoutPicturePanel.BackgroundImage = Properties.Resources.Disconnected_200x100;
                progressIndicator1.Active = false;

            }
        }

        /// <summary>
        /// Only stores the code. Initialize applies it to the hidden protocol list when
        /// applyRegionalCode is set, so the code must be stored before Initialize for it to count
        /// there.
        /// </summary>
        public void SetRegionCode(RegionCode regionCode)
        {
            settingsHolder.SelectedRegionCode = regionCode;
        }

        #endregion

        #region IModule Members

        /// <summary>
        /// Used as the key when listing this module's sessions and creating new ones in the
        /// database.
        /// </summary>
        public ModuleId ModuleId
        {
            get { return ModuleId.IMP; }
        }

        public string ModuleName
        {
            get { return "Impedance"; }
        }

        public object MainUi
        {
            get { return this; }
        }

        public string ModuleVersion
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Only IPressureData and IModuleCombined are answered with this control. Any other T,
        /// including other interfaces the class implements, yields null. The cast goes through
        /// object because C# does not allow converting this directly to an unconstrained generic T.
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            var type = typeof(T);

            if (type == typeof(IPressureData))
                return (T)(object)this;

            if (type == typeof(IModuleCombined))
                return (T)(object)this;

            return null;
        }

        #endregion

        #region IPressureData Members

        /// <summary>
        /// Any side other than Left, not only Right, returns the right-ear neutral tympanogram
        /// pressure.
        /// </summary>
        public double MiddleEarPressure(EarSide side)
        {
            //this function will return the pressure of middle ear.
            if (side == EarSide.Left)
                return logicManager.NeutralTympLeft;
            else
                return logicManager.NeutralTympRight;

        }

        #endregion

        #region Load audiometer module

        public void Initialize(ISuite suitecontrol)
        {
            // The suite is stored and handed to TestManager and LogicManager before anything else,
            // because the steps below read it.
            suiteControl = suitecontrol;
            ZALNERO.Titan.Suite.Impedance.ImpTestLogic.TestManager.Instance().SetSuiteControl(suiteControl);
            GenerateLanguageSetup();
            logicManager.SetSuiteControl(suiteControl);

            // Protocols are loaded from XML before the region filter runs, so the filter acts on
            // the loaded list.
            settingsHolder.LoadFromXML();
            if (applyRegionalCode)
                settingsHolder.UpdataHiddenProtocolList(settingsHolder.SelectedRegionCode);

            suiteControl.SuiteLoaded += suiteControl_SuiteLoaded;

            // The result is used without a null check, so the suite must supply
            // IPasswordProtection. PasswordProtect(true) then starts the module in the locked
            // state before any lock event arrives.
            passwordProtection = suiteControl.GetInterface<IPasswordProtection>();
            passwordProtection.PasswordChanged += passwordProtection_PasswordChanged;
            passwordProtection.LockedChanged += passwordProtection_LockedChanged;
            PasswordProtect(true);

            earSettings = suiteControl.GetInterface<IEarSettings>();
            earSettings.CurrentEarSideChanged += earSettings_CurrentEarSideChanged;
            // Pushes the suite's default ear into the logic once. Later changes arrive through
            // CurrentEarSideChanged.
            logicManager.Earside = earSettings.DefaultEarSide;

        }

        private void earSettings_CurrentEarSideChanged(EarSide newEarSide)
        {
            // Ear values other than Left and Right are ignored completely.
            if (newEarSide == EarSide.Left || newEarSide == EarSide.Right)
            {
                logicManager.Earside = newEarSide;

                // The ear side is stored even while inactive. UI and hardware updates run only
                // when the module is active, or at its activation.
                if (!isActivated)
                {
                    earSideChangedWhileInactive = true;
                    return;
                }

                // Passes null for its argument. CheckNewHWMaximalAvailable runs after the UI has
                // switched to the new side.
                ChangeEarSideUpdateUIElements(null);

                CheckNewHWMaximalAvailable();
            }
        }

        private void passwordProtection_LockedChanged(bool locked)
        {
            PasswordProtect(locked);
        }

        protected void suiteControl_SuiteLoaded(object sender, EventArgs e)
        {
            // The handler is detached from the previous client before the swap. This stops an old
            // client's updates from reaching this control and stops a client that loads twice from
            // getting two handlers.
            if (null != currentClient)
                currentClient.SessionListUpdated -= CurrentClient_SessionListUpdated;

            currentClient = suiteControl.Database.CurrentClient;

            // With no current client, no birth date is set, but UpdateUIAfterLoadedSettings still
            // runs.
            if (null != currentClient)
            {
                currentClient.SessionListUpdated += CurrentClient_SessionListUpdated;
                logicManager.SetClientBirthDate(currentClient.BirthDate);
            }

            UpdateUIAfterLoadedSettings();
        }

        public virtual void CurrentClient_SessionListUpdated()
        {
            // Returns before any marshalling, so updates while inactive are dropped, not queued.
            if (!isActivated) return;

            if (InvokeRequired)
            {
                SessionListUpdatedDelegate delg = CurrentClient_SessionListUpdated;
                BeginInvoke(delg);
            }
            else
            {
                // Reads the database's current client rather than the cached currentClient field.
                IEnumerable<ISession> sessions = suiteControl.Database.CurrentClient.GetSessions(ModuleId);

                // Entry 0 is always the current session, followed by one date entry per stored
                // session. The old selection is kept only if the item count is unchanged and the
                // index is still in range. For example, with 4 items and index 2 selected, a
                // refresh that still gives 4 items keeps 2. A new session makes 5 items and resets
                // the selection to 0.
                int selIndex = 0;
                int prevCnt = sessionComboBox.Items.Count;
                if (prevCnt > 0 && 0 <= sessionComboBox.SelectedIndex)
                    selIndex = sessionComboBox.SelectedIndex;

                sessionComboBox.Items.Clear();
                sessionComboBox.Items.Add(Properties.Resources.str_currentSession);
                if (sessions != null)
                {
                    foreach (ISession s in sessions)
                    {
                        sessionComboBox.Items.Add(ImpConfig.ImpConfig.Configuration.SessionDate(s.CreateDate));
                    }
                }
                if (sessionComboBox.Items.Count == prevCnt && selIndex < sessionComboBox.Items.Count)
                    sessionComboBox.SelectedIndex = selIndex;
                else
                    sessionComboBox.SelectedIndex = 0;
            }
        }

        #endregion

        #region Hardware

        public virtual void SetHardware(ZenveNo.GeneralHardware.IGeneralHardware hardware)
        {
            if (this.InvokeRequired)
            {
                // The anonymous method captures hardware and calls SetHardware again on the UI
                // thread.
                MethodInvoker m = delegate
                {
                    SetHardware(hardware);
                };
                this.BeginInvoke(m);

            }
            else
            {
                // Without online mode, the call stops here, so UpdateStartbutton and
                // CheckForLicense at the end are not reached.
                if (!ImpConfig.ImpConfig.Configuration.HasOnlineMode)
                {
                    tableLayoutPicturePanel.BackgroundImage = null;
                    logicManager.SetHardware(hardware);
                    return;
                }
                else
                {

                    if (hardware == null)
                    {
                        logicManager.SetHardware(null);
                        tableLayoutPicturePanel.BackgroundImage = Properties.Resources.Disconnected_200x100;

                    }
                    else
                    {
                        // Inside this branch the condition below is always true, so UseSimulation
                        // becomes true. The user is then asked whether to save results gathered
                        // before the switch.
                        if (hardware.ConnectionType == ZenveNo.GeneralHardware.ConnectionType.Simulated)
                        {
                            logicManager.SetHardware(hardware);
                            logicManager.UseSimulation = hardware.ConnectionType == ZenveNo.GeneralHardware.ConnectionType.Simulated ? true : false;

                            tableLayoutPicturePanel.BackgroundImage = Properties.Resources.Disconnected_200x100;
                            SaveDataBeforeChangingToSimulation();
                        }

                        else
                        {
                            logicManager.SetHardware(hardware);
                            logicManager.UseSimulation = false;

                            // Hardware sub-interfaces are bound only while active. Otherwise only
                            // the logic manager receives the hardware.
                            if (isActivated)
                            {
                                InitMaximalReader(hardware);
                                if (!isDeferoMode)
                                {
                                    InitProbeStatusMonitor(hardware);
                                    InitShoulderBoxButton(hardware);
                                    InitSetTestEarOnHW(hardware);
                                }
                            }

                            tableLayoutPicturePanel.BackgroundImage = Properties.Resources.titan_200x100_new;


                            // A running manual test is stopped, pointed back at the remembered
                            // test, and started again so that it runs on the new hardware.
                            if (logicManager.ManualMode && isManualSelected)
                            {
                                logicManager.StopManualTest();
                                if (0 < currentSettingsIndex && currentSettingsIndex < logicManager.GetNumberOfTests())
                                    logicManager.CurrentSettingsIndex = currentSettingsIndex;
                                else
                                    logicManager.CurrentSettingsIndex = 0;

                                logicManager.RunManualTest(true);
                            }
                        }
                    }
                }

                UpdateStartbutton();
                CheckForLicense();
            }

        }

        private void SaveDataBeforeChangingToSimulation()
        {
            // A prompt appears when the logic is dirty, or when test data exists in edit view.
            if (LogicManager.Instance().IsDirty || (TestDataManager.Instance().HasData() && logicManager.ViewState == TitanViewState.EditView))
            {
                var result = ImpConstants.IMPMessageBox(this, Properties.Resources.TitanWasDisconnectedWantToSave
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                switch (result)
                {
                    case DialogResult.Yes:
                        Save();
                        break;
                    case DialogResult.No:
                        // Choosing No reloads the last protocol name, but only when the protocol
                        // combo has entries. Otherwise nothing changes.
                        if (protocolComboBox.Items != null && 0 < protocolComboBox.Items.Count)
                            logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName());
                        break;
                }
            }
        }

        #endregion

        #region Save

        public virtual void SaveToDatabase()
        {
            // In preview view, the actual session is loaded first, so the saved session holds the
            // current results rather than a historic one.
            if (logicManager.ViewState == TitanViewState.PreviewView)
                logicManager.LoadActualSession();

            // Each save creates a new database session named with sessionPreName followed by the
            // current protocol name under this module's id. The logic writes into the session,
            // then SafeSave stores it.
            ISession session = suiteControl.Database.CurrentClient.NewSession(ImpConstants.sessionPreName + logicManager.CurrentProtocolName, ModuleId);
            logicManager.Save(session);
            SafeSave(session);

            // A save triggered by save-and-exit consumes its flag. A save while inactive also
            // counts as saved, so HasUnsavedData reports false afterwards.
            if (fromSaveAndExitClickEvent)
            {
                dataHasBeenSavedFromSaveAndExit = true;
                fromSaveAndExitClickEvent = false;
            }
            else if (!isActivated)
            {
                dataHasBeenSavedFromSaveAndExit = true;
            }

            // After saving, the last protocol is reloaded when the combo has entries. The report
            // text is then reset.
            if (0 < protocolComboBox.Items.Count)
                logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName());

            TestDataManager.Instance().Report = "";


        }

        #endregion

        #region ISessionObserver Members

        public void ClearActualSession()
        {

        }

        public DateTime ActiveSession 
        {            
            set
            {

            }
        }

        public virtual Boolean HasUnsavedData
        {
            get
            {
                // The checks run in order. With simulation hardware nothing counts as unsaved. In
                // preview view only historic data for the current session counts. Otherwise a
                // save-and-exit save wins over any remaining test data.
                if (logicManager.IsSimulatiomHardware())
                {
                    return false;
                }
                else
                    if (logicManager.ViewState == TitanViewState.PreviewView)
                {
                    return TestDataManager.Instance().CurrentSessionHasDataInHistoric();
                }
                    else
                {
                    if (dataHasBeenSavedFromSaveAndExit)
                        return false;

                    return TestDataManager.Instance().HasData();
                }
            }
        }

        #endregion
        
        #region Close

        public void Close()
        {
            try
            {
                // Leaving manual mode is done through the radio buttons, with autoRadioValideState
                // cleared first, before the logic closes.
                if (radioManual.Checked)
                {
                    autoRadioValideState = false;
                    this.radioAuto.Checked = true;
                }
                // An exception in any step is caught and discarded, so the steps after it do not
                // run.
                logicManager.Close();
                ReleaseAllHardwareConnections();
                // Clearing this makes later ear changes wait for activation and makes session-list
                // updates be ignored.
                isActivated = false;
                CloseReflexZoomForm();
            }
            catch { }
        }

        private void CloseReflexZoomForm()
        {
            // Only the first child of mainPanel is examined, and only when it is a
            // TableLayoutPanel. Only its direct children are searched for reflex matrix controls.
            if (0 < mainPanel.Controls.Count && mainPanel.Controls[0] is ZenveNo.UI.TableLayoutPanel)
            {
                ZenveNo.UI.TableLayoutPanel panel = mainPanel.Controls[0] as ZenveNo.UI.TableLayoutPanel;
                if (panel != null && panel.Controls != null)
                {
                    foreach (var control in panel.Controls)
                    {
                        // Each matching control is deactivated through its ISessionObserver
                        // interface.
                        if (control is ImpUIControls.ReflexMatrixControl.ReflexMatrixControlFinal)
                            (control as ISessionObserver).Deactivate();
                    }
                }
            }   
        }

        #endregion

        #region IModuleCombined Members

        public event TestEndedDelegate TestEnded;

        #endregion

        #region IModuleSync Members

        public IModuleSync ModuleSync
        {
            get { return this; }
        }

        /// <summary>
        /// Each read builds a new one-element array around the session chosen for printing.
        /// </summary>
        public virtual IList<ISession> Sessions
        {
            get
            {
                ISession session = GetSessionToPrint();
                return new ISession[] { session };
            }
        }

        #endregion
    }
}
