/*
 * Hosts the DPOAE module as a user control inside a suite, linking the suite's ear, password,
 * client and database events to the singleton LogicManager, TestManager and DpSessionManager, and
 * mirroring their state on screen. The constructor reads persisted settings, subscribes to logic
 * and test events and builds the designer controls, and the Load handler then creates the
 * in-memory current session. Initialize(suite) records the suite, copies the suite's default ear
 * into the logic, loads protocols and test buttons, and subscribes to suite-loaded and password
 * events. SetHardware switches the logic between no instrument, a simulated instrument and a real
 * one. Many private flags are shared across handlers so that one handler can tell what another is
 * doing.
 */
using ZALNERO.Titan.SuiteControls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.Logic.Tools;
using ZenveNo.ModuleControlInterface;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using ZenveNo.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ProbeStatus = ZALNERO.DPOAE.DPCommon.ProbeStatus;
using ZALNERO.DPOAE.DPMainUI.Properties;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.UI.DPTestUI;
using MessageBox = ZenveNo.UI.MessageBox;
using Resources = ZALNERO.DPOAE.DPMainUI.Properties.Resources;
using Timer = System.Windows.Forms.Timer;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// The main DPOAE main user interface
    /// </summary>
    [Guid("8D244355-31C9-4A02-B11E-917560580D95")]
    public partial class DPMainUI : GradientUserControl, IModule, IModuleSync, IModuleCombined
    {
        #region Private data
        private readonly LanguageSupport languageSupport;
        private ISuite suiteControl;
        private readonly LogicManager logicManager;
        private readonly DpSessionManager dpSessionManager;
        private DPGraphsSimple simpleView;

        private bool cancellingSelectProtocol;
        private bool loadProtocolActive;
        private bool selectSessionIsActive;
        private bool selectProtocolIsActive;
        private bool selectCheckBoxActive;
        private bool addingMeasurePoint;
        private bool changingToSimuliation;
        private bool quickStart;
        private bool saveIsActive;
        private bool protocolChanged;
        private bool updateTestButtonsIsActive;
        private bool roundButtonEarClicked;
        private bool dataHasBeenSavedFromSaveAndExit;
        private bool freezeCurentView;
        private bool probeCalibrationMissing;
        private bool toggleTestsChecked;
        private bool paused;
        private bool ignoreTestButtonClick;
        private readonly TestInfo testInfo;
        private readonly Timer hoverTimer;
        private ProbeStatus probeStatus;
        private bool rejectionLevelHasChanged;
        private readonly List<bool> buttonStates;
        private int buttonStatesIndex;
        private bool probeConnectedStatus;
        private LevelExceededDialog levelExceededDialog;
        private IClient currentClient;
        private IPasswordProtection passwordProtection;
        private IEarSettings earSettings;
        private Splash splash;
        private RegionCode regioncode;
        private bool closed;
        private TimeSpan lastLeftTestTime;
        private TimeSpan lastRightTestTime;
        private bool hasAddedPointsLeft;
        private bool hasAddedPointsRight;
        private bool ignoreResize;
        private int lastDragHeight;
        private bool ignoreExpandEvents;
        private bool sessionlistDrag;
        private int sessionlistDragYPosBase;
        private int sessionlistDragYPos;
        private bool sessionlistChanging;
        private TestEndedDelegate testEnded;
        private bool initializing = true;
        private LicenseHolder licenseholder = LicenseHolder.Instance();
        private PrintToFileSettings printToFileSettings = new PrintToFileSettings();
        private double xFactor = 1.0;
        private ColorStack colorStack = new ColorStack();
        private List<PrintSession> overlaySessions = new List<PrintSession>();
        private int pressureOffset = 50;
        private int initialGroupBoxHeight = 46;
        #endregion

        #region Designer controls
        private IContainer components;
        private ContentFrame contentFrame1;
        private StartButton startButton1;
        private MenuPanel menuPanel1;
        private MenuGroupBox menuGroupBox1;
        private MenuGroupBox menuGroupBox3;
        private MenuGroupBox menuGroupBox4;
        private RoundButton roundButtonEar;
        private ZenveNo.UI.Panel labelInstrumentImage;
        private MenuGroupBox menuGroupBox6;
        private ScrollPanel scrollPanelTests;
        private ProgressIndicator progressIndicatorTest;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem menuToolStripMenuItem;
        private ToolStripMenuItem setupToolStripMenuItem;
        private ToolStripMenuItem protocolSetupToolStripMenuItem;
        private ToolStripMenuItem temporarySetupToolStripMenuItem;
        private ToolStripMenuItem templateSetupToolStripMenuItem;
        private ToolStripMenuItem showHideProtocolsToolStripMenuItem;
        private ToolStripMenuItem generalSetupToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem1;
        private ToolStripMenuItem printPreviewToolStripMenuItem;
        private ToolStripMenuItem printTemplateToolStripMenuItem;
        private IconButton iconButtonExit;
        private IconButton iconButtonSave;
        private IconButton iconButtonPrint;
        private ZenveNo.UI.ComboBox comboBoxProtocols;
        private IconButton iconButtonSetup;
        private ZenveNo.UI.Label labelProbeStatus;
        private StatusLED statusLED1;
        private ZenveNo.UI.CheckBox checkBoxRLOff;
        private VUSlider vuSliderRejectionLevel;
        private ZenveNo.UI.CheckBox checkBoxDualView;
        private ZenveNo.UI.Label labelRejectionLevel;
        private DPGraphs dpGraphs1;
        private ToolStripMenuItem operationToolStripMenuItem;
        private ToolStripMenuItem changePasswordToolStripMenuItem;
        private IconButton iconButtonReport;
        private ZenveNo.UI.ToolTip toolTip1;
        private ToolStripMenuItem languageToolStripMenuItem;
        private IconButton iconButtonGuide;
        private ToolStripMenuItem unlockProtectionToolStripMenuItem;
        private MenuGroupBox menuGroupBox5;
        private ToolStripMenuItem userGuideSetupToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private MenuStripExtender menuStripExtender1;
        private ToolStripMenuItem printToPDFToolStripMenuItem;
        private MenuGroupBox menuGroupBox7;
        private ZenveNo.UI.RadioButton radioButtonPeak;
        private ZenveNo.UI.RadioButton radioButtonAmbient;
        private ToolStripMenuItem additionalInformationToolStripMenuItem;
        private PauseButton pauseButton1;
        private LeakMeter leakMeter1;
        private ZenveNo.UI.CheckBox checkBoxSummary;
        private ErrorProvider errorProvider1;
        private SessionListControl sessionListControl1;
        #endregion

        #region Properties

        /// <summary>
        /// Graph view
        /// </summary>
        public IGraph Graphs { get; set; }

        /// <summary>
        /// Module is the active module
        /// </summary>
        public bool Activated { get; set; }

        /// <summary>
        /// Writing through this property also refreshes the start button via DisplayStartButton;
        /// the constructor assigns the field directly, so no refresh happens there.
        /// </summary>
        private bool ProbeConnectedStatus
        {
            get { return probeConnectedStatus; }
            set
            {
                probeConnectedStatus = value;
                DisplayStartButton();
            }
        }

        /// <summary>
        /// Keeps one elapsed time per ear, chosen by earSettings.CurrentEarSide; any side other
        /// than Left uses the right slot. earSettings is only assigned in Initialize, so it must
        /// have run before this is read or written.
        /// </summary>
        private TimeSpan CurrentTimeSpan
        {
            get
            {
                if (earSettings.CurrentEarSide == EarSide.Left)
                {
                    return lastLeftTestTime;
                }
                return lastRightTestTime;
            }
            set
            {
                if (earSettings.CurrentEarSide == EarSide.Left)
                {
                    lastLeftTestTime = value;
                    return;
                }
                lastRightTestTime = value;
            }
        }

        /// <summary>
        /// Tracks per ear whether points were added, using the same Left-or-else-right choice as
        /// CurrentTimeSpan, and it likewise needs earSettings from Initialize.
        /// </summary>
        private bool HasAddedPoints
        {
            get
            {
                if (earSettings.CurrentEarSide == EarSide.Left)
                {
                    return hasAddedPointsLeft;
                }
                return hasAddedPointsRight;
            }
            set
            {
                if (earSettings.CurrentEarSide == EarSide.Left)
                {
                    hasAddedPointsLeft = value;
                    return;
                }
                hasAddedPointsRight = value;
            }
        }
        #endregion

        #region Constructor and Load event

        /// <summary>
        /// Constructor 
        /// </summary>
        public DPMainUI(Configuration.IConfiguration config)
        {
            // save config
            DPConfig.DPConfig.Configuration = config;

            // set static suitename
            DPStatic.SuiteName = config.SuiteName;

            // Suspend layout while building UI
            initializing = true;
            // Paired with ResumeLayout(false) and PerformLayout at the end of the constructor, so
            // the controls built in between are laid out once.
            SuspendLayout();

            // Hardware connected status
            probeConnectedStatus = false;

            // Timer for hover effect
            hoverTimer = new Timer {Interval = 1000, Enabled = false};
            // One-second interval, starting disabled; the tick only fires after the timer is
            // enabled elsewhere.
            hoverTimer.Tick += new EventHandler(OnHoverTimerTick);

            // Initialize os and suite settings
            InitializeSettings();
            // Runs before any Properties.Settings.Default value is read below, so values carried
            // over from an earlier settings store are already in place.
            DpSettingsDefaultValues.SuiteDataPath = config.SettingsPath;
            DpSettingsDefaultValues.SuiteName = config.SuiteName;

            logicManager = LogicManager.Instance();
            logicManager.SuiteType = config.SuiteType;

            dpSessionManager = DpSessionManager.Instance();
            // Any session save failure shows the same warning box; the event arguments are
            // ignored.
            dpSessionManager.SaveError += (param0, param1) =>
                                          MessageBox.Show(this, Resources.ErrorSavingSession,
                                                          DPStatic.MessageCaption,
                                                          MessageBoxButtons.OK, MessageBoxIcon.Warning);

            languageSupport = new LanguageSupport();

            // The logic and session objects come from Instance() singletons, so these
            // subscriptions attach this control to shared objects rather than to private ones.
            logicManager.GetTestManager.TestStopped += TestManagerTestStopped;
            logicManager.GetTestManager.TestStarted += TestManagerTestStarted;
            logicManager.GetTestManager.TestDone += TestManagerTestDone;
            logicManager.HardwareDisconnected += LogicManagerHardwareDisconnected;
            logicManager.ProtocolEnded += LogicManagerProtocolEnded;
            logicManager.ProbeStatusChanged += ProbeStatusChangedGeneral;
            logicManager.ShoulderBoxChanged += ShoulderBoxChangedGeneral;
            logicManager.GetTestManager.UpdateTime += UpdateProgressIndicator;
            logicManager.GetTestManager.NoiseLevelChanged += UpdateNoiseLevel;
            logicManager.GetTestManager.LevelExceeded += GetTestManagerLevelExceeded;
            // Every message from the handler is shown as an information box with OK only; the
            // content and priority arguments are not used.
            MessageHandler.Instance().MessageEvent += (content, message, priority, e) =>
                                                      MessageBox.Show(this,
                                                                      message,
                                                                      DPStatic.MessageCaption,
                                                                      MessageBoxButtons.OK,
                                                                      MessageBoxIcon.Information);

            DpSettingsDefaultValues.ShowTimeoutIcons = Properties.Settings.Default.ShowTimeoutIcons;
            DpSettingsDefaultValues.ShowAllSessions = Properties.Settings.Default.ShowAllSessions;
            DpSettingsDefaultValues.ShowResidualNoiseReachedIcons =
                Properties.Settings.Default.ShowResidualNoiseReachedIcons;
            DpSettingsDefaultValues.ShowNoiseStabilityIcons = Properties.Settings.Default.ShowNoiseStabilityIcons;
            DpSettingsDefaultValues.ShowDisclaimer = Properties.Settings.Default.ShowDisclaimer;
            DpSettingsDefaultValues.ShowDPCheckmarks = Properties.Settings.Default.ShowDPCheckmarks;
            // Whichever default setting changes, only ShowDisclaimer is copied back and saved to
            // user settings.
            DpSettingsDefaultValues.SettingChanged += (param0, param1) =>
                {
                    Properties.Settings.Default.ShowDisclaimer = DpSettingsDefaultValues.ShowDisclaimer;
                    Properties.Settings.Default.Save();
                };

            // Init norm data preferences from settings
            logicManager.SelectedNormCategory = Properties.Settings.Default.SelectedNormCategory;
            logicManager.UpperPercentile = Properties.Settings.Default.SelectedUpperPercentile;
            logicManager.LowerPercentile = Properties.Settings.Default.SelectedLowerPercentile;
            logicManager.ShowSimpleView = Properties.Settings.Default.ShowSimpleView;

            // Designer controls exist only from here on, so every line above must avoid touching
            // them and every line below may use them.
            InitializeComponent();
            labelInstrumentImage.BackgroundImage = config.HardwareImageDisconnected;

            // Base Y for dragging the session list, taken as its bottom edge minus 9; for example,
            // Y 200 and height 150 give 341.
            sessionlistDragYPosBase = sessionListControl1.Location.Y + sessionListControl1.Height - 9;
            
            // Needs dpGraphs1, so it must follow InitializeComponent.
            InitializeNormData();

            Tag = this;

            InitializeSimpleView();
            
            buttonStates = new List<bool>();

            // Initialize GUI Language
            InitializeLanguage();
            testInfo = new TestInfo();

            rejectionLevelHasChanged = false;

            ResumeLayout(false);
            PerformLayout();

            cancellingSelectProtocol = false;
            loadProtocolActive = false;
            selectSessionIsActive = false;
            selectProtocolIsActive = false;
            roundButtonEarClicked = false;
            changingToSimuliation = false;

            // The leak meter is centred on zero; with pressureOffset at 50 it spans -50 to 50.
            leakMeter1.Minimum = -pressureOffset;
            leakMeter1.Maximum = pressureOffset;
        }


        /// <summary>
        /// On Load event
        /// </summary>
		private void DPMainUI_Load(object sender, EventArgs e)
        {
            //
            // Save dpi based size factor
            //
            IntPtr intPtr = Handle;
            // Computes a scale factor against 96 DPI; at 144 DPI the factor is 96/144 ≈ 0.667, so
            // the progress font becomes 16 × 0.667 ≈ 10.7 points. At 96 DPI the factor stays 1.0
            // and the font is left unchanged.
            Graphics gfx = Graphics.FromHwnd(intPtr);
            float dpi = gfx.DpiX;
            double xFactorNew = 96.0 / dpi;
            if (xFactor != xFactorNew)
            {
                xFactor = xFactorNew;
                float fSize = (float)(16 * xFactor);

                progressIndicatorTest.Font = new Font("Tahoma", fSize, FontStyle.Bold);
            }

            // Create current session 
            var session = new Session {IsCurrent = true};
            // The session marked IsCurrent is added, selected and given test records before
            // initializing is cleared, so every later handler finds a current session in
            // SessionList.
            dpSessionManager.SessionList.Add(session);
            dpSessionManager.SetSelectedSession(session);

            dpSessionManager.CreateTestRecords();
            initializing = false;
        }

        private void InitializeSimpleView()
        {
            simpleView = new DPGraphsSimple { Dock = DockStyle.Fill };
        }

        private static void InitializeSettings()
        {
            // Settings are upgraded only while UpgradeRequired is set; clearing and saving the
            // flag makes this a one-time step, and Reload then rereads the stored values.
            if (!Properties.Settings.Default.UpgradeRequired)
            {
                return;
            }
            Properties.Settings.Default.Upgrade();
            Properties.Settings.Default.UpgradeRequired = false;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }

        /// <summary>
        /// Initialize logic instances
        /// </summary>
        private void InitializeLogic()
        {
            //Update earselection
            roundButtonEar.Image = Resources.Ear_blue_32x32;
            // Resets the active ear to the default, which Initialize has just set from the suite's
            // ear settings.
            logicManager.EarSide = logicManager.DefaultEar;

            // Update protocol ComboBox views
            comboBoxProtocols.DataSource = ProtocolSettingsCollection.Instance().GetStandardProtocolBindingList();

            // Select protocol
            ProtocolSettings lastProtocol = ProtocolSettingsCollection.Instance().GetLastSelectedSettings();
            // If the last selected protocol is not in the list, IndexOf yields -1 and nothing is
            // selected; an empty list also leaves the selection at -1.
            if (comboBoxProtocols.Items.Count > 0)
            {
                comboBoxProtocols.SelectedIndex = lastProtocol != null
                                               ? comboBoxProtocols.Items.IndexOf(lastProtocol)
                                               : 0;
            }
            else
            {
                comboBoxProtocols.SelectedIndex = -1;
            }

            // The rejection-slider state persisted in user settings is applied to the logic before
            // the protocol and its tests are loaded.
            logicManager.SetRejectionLevelOff(Properties.Settings.Default.RejectionSliderOff);
            logicManager.GetTestManager.TestChanged += TestManagerTestChanged;
            // The selected protocol is loaded into the test manager first, because the lines below
            // read Tests[0] of the current protocol and so need it to hold at least one test.
            LogicManager.Instance().LoadProtocolToTestManager((ProtocolSettings)comboBoxProtocols.SelectedItem);
            LoadTestButtons();
            // Graph visibility follows the first test's common settings, and the norm-data
            // percentiles and category follow the saved user settings, matching the values given
            // to the logic manager in the constructor.
            dpGraphs1.ShowResponse = logicManager.CurrentProtocol.Tests[0].CommonSettings.ResponseVisible;
            dpGraphs1.ShowProbeCheck = logicManager.CurrentProtocol.Tests[0].CommonSettings.ProbeCheckVisible;
            dpGraphs1.UpperNormDataPercentile = Properties.Settings.Default.SelectedUpperPercentile;
            dpGraphs1.LowerNormDataPercentile = Properties.Settings.Default.SelectedLowerPercentile;
            dpGraphs1.SelectedNormCategory = Properties.Settings.Default.SelectedNormCategory;

            UpdateLayout();

            checkBoxDualView.Checked = Properties.Settings.Default.ShowDualView;
            // The graph events are subscribed here, not in the constructor, so they only begin
            // reaching this control once the protocol and test buttons exist.
            dpGraphs1.FrequencyAddedToTest += OnFrequencyAddedToTest;
            dpGraphs1.LevelAddedToTest += OnLevelAddedToTest;
            dpGraphs1.ReTestMeasurepointEvent += OnReTestMeasurepoint;
            dpGraphs1.MeasurePointClicked += DpGraphs1OnMeasurePointClicked;
            DisplayLogic();

            // Display response graph as default on startup
            dpGraphs1.TurnResponseGraphOn();

            // Selects the first test and then builds test records for the selected session.
            logicManager.GetTestManager.Index = 0;
            dpSessionManager.CreateTestRecords();
        }

        private void InitializeNormData()
        {
            // Looks up the norm data set saved in settings; when none is found nothing is shown,
            // saved or copied, and no print settings are created.
            var tm = TestManager.Instance();
            tm.NormDataGuid = Properties.Settings.Default.SelectedNormDataSetGuid;
            var normData = tm.GetNormData(string.Empty);
            if (normData != null)
            {
                dpGraphs1.NormData = normData;

                // save in general location for printing
                var generalPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    @"Evrovex\Common\DPOAENormData\");
                if (!Directory.Exists(generalPath)) Directory.CreateDirectory(generalPath);
                normData.Save(generalPath + @"CurrentPrintSet.xml");

                // copy xsd file for validation

                // path
                var settingsDataPath = Path.Combine(DPConfig.DPConfig.Configuration.SettingsPath, @"DPOAE\NormData\");

                // filename
                var normDataFileName = @"NormData.xsd";

                // first time
                if (!File.Exists(generalPath + normDataFileName))
                {
                    // The schema is copied only when the target is absent, so an existing copy is
                    // never replaced; File.Copy throws if the source schema is missing from the
                    // settings path.
                    File.Copy(settingsDataPath + normDataFileName, generalPath + normDataFileName);
                }

                // Runs only after the print copy has been written.
                logicManager.CreatePrintNormDataSettings();
            }
        }

        public void SetRegionCode(RegionCode regionCode)
        {
            // Only stores the code; nothing else in this control reads it.
            regioncode = regionCode;
        }

        /// Moduleid
        public ModuleId ModuleId => ModuleId.DPOAE;

        /// <summary>
        /// Get module name
        /// </summary>
        public string ModuleName => "DPOAE";

        /// <summary>
        /// Get module interface
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            // Only IModuleCombined is served, by returning this control; any other requested type
            // gets null.
            var type = typeof(T);


            if (type == typeof(IModuleCombined))
            {
                return this as T;
            }

            return default(T);
        }

        /// <summary>
        /// Get ui interface
        /// </summary>
        public object MainUi => this;

        /// <summary>
        /// Module initallization. Called before Module.IntializControl(...) and after Module.Connect(...)
        /// </summary>
        public void Initialize(ISuite suite)
        {

            // Order matters: the suite and ear settings are stored, and the suite's default ear is
            // copied into the logic, before InitializeLogic, which applies DefaultEar as the
            // active ear.
            suiteControl = suite;

            logicManager.SuiteControl = suite;


            // Get settings interface and handling event
            earSettings = suiteControl.GetInterface<IEarSettings>();
            earSettings.CurrentEarSideChanged += earSettings_CurrentEarSideChanged;
            
            // update logicmanager
            LogicManager.Instance().DefaultEar = LogicManager.Instance().EarSide = earSettings.DefaultEarSide;

            // Initialize logic instances
            InitializeLogic();

            // Register event listener, we want to know for suite changes
            // suite loaded events, is triggered when Database.SetNewClient(...) is invoked
            suiteControl.SuiteLoaded += SuiteControl_SuiteLoaded;

            // Handling password protections
            passwordProtection = suiteControl.GetInterface<IPasswordProtection>();
            passwordProtection.PasswordChanged += passwordProtection_PasswordChanged;
			passwordProtection.LockedChanged += passwordProtection_LockedChanged;
            // Protection starts switched on whatever the suite's current password state; the two
            // handlers below adjust it as the suite reports changes.
            PasswordProtect(true);
        }

        /// <summary>
        /// User changed the current ear in one of the other modules
        /// </summary>
        /// <param name="newEarSide">current earside</param>
        void earSettings_CurrentEarSideChanged(EarSide newEarSide)
        {
            // Ear changes from other modules are acted on only while this module is active. The
            // flag is set around SetEar and cleared in finally, even if SetEar throws, so code
            // running inside SetEar can tell the change came from outside; sides other than Left
            // and Right are ignored.
            if (Activated)
            {
                roundButtonEarClicked = true;
                try
                {
                    if (newEarSide == EarSide.Left || newEarSide == EarSide.Right)
                    {
                        // set ear (left or right)
                        SetEar(newEarSide);
                    }
                }
                finally
                {
                    roundButtonEarClicked = false;
                }
            }
        }

		private void passwordProtection_LockedChanged(bool locked)
		{
			// Forwards the suite's lock state unchanged.
			PasswordProtect(locked);
		}

		/// <summary>
        /// Suite password changed
        /// </summary>
        /// <param name="password">new password</param>
        void passwordProtection_PasswordChanged(string password)
        {
            // A non-empty suite password turns protection on and an empty one turns it off; the
            // event's own password argument is not used.
            if (suiteControl.Password.Length > 0)
            {
                PasswordProtect(true);
            }
            else
            {
                PasswordProtect(false);
            }
        }

		/// <summary>
        /// Suite loaded event.
        /// </summary>
        /// <param name="sender">object that fired event</param>
        /// <param name="e">arguments</param>
        private void SuiteControl_SuiteLoaded(object sender, EventArgs e)
        {
            // Detaching from the previous client before attaching to the new one keeps exactly one
            // list-updated subscription, on the current client only.
            if (currentClient != null)
            {
                currentClient.SessionListUpdated -= CurrentClient_SessionListUpdated;
            }

            currentClient = suiteControl.Database.CurrentClient;
            currentClient.SessionListUpdated += CurrentClient_SessionListUpdated;
            
			// Age is a span from birth date to now and, together with gender, picks the norm data
			// set for the newly loaded client.
			TimeSpan age = DateTime.Now.Subtract(suiteControl.Database.CurrentClient.BirthDate);
			Gender gender = suiteControl.Database.CurrentClient.Gender;

			SetNormDataSetOnAgeGender(age, gender);
			// Only when the client has no current session does the list jump to the first entry.
			if (currentClient.CurrentSession == null)
			{
				// Without a session on the client we goto the default current session
				sessionListControl1.SelectedIndex = 0;
			}
		}

		private void CurrentClient_SessionListUpdated()
        {
            // Updates arriving while another module is active are ignored.
            if (!Activated)
            {
                return;
            }
            // Rebuilds the session list while keeping the in-memory current session. If several
            // are marked IsCurrent, the last one found is kept. It is added again before the
            // database sessions are loaded, so it comes first in SessionList.
            IEnumerable<ISession> dbSessions = suiteControl.Database.CurrentClient.GetSessions(ModuleId.DPOAE);

            Session currentSession = null;
            // Clear session
            foreach (Session sessionEntry in dpSessionManager.SessionList)
            {
                if (sessionEntry.IsCurrent)
                {
                    currentSession = sessionEntry;
                }
            }

            dpSessionManager.ClearAll();

            // Update session
            if (currentSession != null)
            {
                dpSessionManager.SessionList.Add(currentSession);
                dpSessionManager.SetSelectedSession(currentSession);
            }
            else
            {                
				// Recreate current session 
                currentSession = new Session {IsCurrent = true};
                dpSessionManager.SessionList.Add(currentSession);
                dpSessionManager.SetSelectedSession(currentSession);
                // Test records are only created for a freshly made current session; a kept session
                // retains its records.
                dpSessionManager.CreateTestRecords();
            }
			dpSessionManager.LoadSessions(dbSessions);

			// update ui
			UpdateSessionCombo();
        }
        #endregion
        #region IModuleSync

        /// <summary>
        /// Close the module
        /// </summary>
        public void Close()
        {
            // The closed flag makes repeated calls do nothing until SetHardware clears it.
            if (closed)
            {
                return;
            }
            closed = true;

            // Reset the current session when it is selected
            if (sessionListControl1.SelectedIndex == 0)
            {
                // When the current session is the one shown, its data is cleared, fresh records
                // are made and the graphs emptied.
                dpSessionManager.ClearSession();
                dpSessionManager.CreateTestRecords();
                Graphs.ClearTest();
            }

            ProtocolSettingsCollection.Instance().Save();
            // Setting -1 before 0 makes the assignment of 0 a change even when the index was
            // already 0.
            logicManager.GetTestManager.Index = -1;
            logicManager.GetTestManager.Index = 0;

            // Restore the original protocol when a temporary one is in use
            var protocol = logicManager.CurrentProtocol;
            // Only a temporary protocol is swapped back, and only when an original protocol is
            // recorded.
            if (protocol != null && protocol.Temporary && logicManager.OriginalProtocol != null)
            {
                logicManager.CurrentProtocol = logicManager.OriginalProtocol;
            }
        }

        /// <summary>
        /// Save current data to the database
        /// </summary>
        public void SaveToDatabase()
        {
            // The current session is selected first so that SaveSession stores it; the flag then
            // makes HasUnsavedData report false.
            SelectCurrentSession();
            SaveSession();
            dataHasBeenSavedFromSaveAndExit = true;
        }

        public void ClearActualSession()
        {
        }

        public DateTime ActiveSession
        {
            set { }
        }

        /// <summary>
        /// This module has unsaved data
        /// </summary>
        public bool HasUnsavedData
        {
            // Reports unsaved data only when the current test holds data and the instrument is not
            // simulated; for example, data on a simulated instrument gives false, as does no data
            // on real hardware.
            get
            {
                if (dataHasBeenSavedFromSaveAndExit)
                {
                    return false;
                }

                bool currentTestHasData = dpSessionManager.CurrentTestHasData();
                bool hardwareOk = !logicManager.IsSimulated;

                if (currentTestHasData)
                {
                    return hardwareOk;//Not simulated
                }

                return false;
            }
        }

        /// <summary>
        /// Get module sync interface
        /// </summary>
        public IModuleSync ModuleSync => this;

        #endregion

        /// <summary>
        /// Set hardware
        /// </summary>
        public void SetHardware(IGeneralHardware hardware)
        {
            // Calls from other threads are re-posted to the UI thread with BeginInvoke and return
            // at once, before the hardware is applied.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => SetHardware(hardware)));
                return;
            }

            // Reopening through new hardware clears the closed flag so a later Close runs again.
            closed = false;

            // Without online mode the hardware is stored with no image, and the method returns
            // before simulation handling, connection-lost handling, pressure controls and test
            // button reloading.
            if (DPConfig.DPConfig.Configuration.HasOnlineMode == false)
            {
                labelInstrumentImage.BackgroundImage = null;
                logicManager.Hardware = hardware;
                return;
            }

            // A null instrument clears the logic's hardware and shows the disconnected image.
            if (hardware == null)
            {
                logicManager.Hardware = null;
                labelInstrumentImage.BackgroundImage = DPConfig.DPConfig.Configuration.HardwareImageDisconnected;
            }
			// Simulated instrument connected
            else if (hardware.ConnectionType == ConnectionType.Simulated)
            {
				// Used to block button clicks during changing to simulation
				changingToSimuliation = true;
				try
				{
					// if current test has data and we change to simulation -> make sure to save data to current session
					if (dpSessionManager.CurrentTestHasData())
					{
						// Existing test data is moved into the current session before the logic
						// switches to simulated hardware.
						SelectCurrentSession();
					}

					logicManager.Hardware = hardware;
					labelInstrumentImage.BackgroundImage = DPConfig.DPConfig.Configuration.HardwareImageSimulation;
					logicManager.IsSimulated = true;
				}
				finally
				{
					// Allow for following button click
					changingToSimuliation = false;
				}
			}
			// One of the real instruments connected
            else if (hardware != null)
            {
                // A real instrument shows the connected image and clears the simulated state.
                labelInstrumentImage.BackgroundImage = DPConfig.DPConfig.Configuration.HardwareImageConnected;
                logicManager.Hardware = hardware;
                // subscribe to connection lost event
                hardware.ConnectionLost -= Hardware_ConnectionLost;
                hardware.ConnectionLost += Hardware_ConnectionLost;
                logicManager.IsSimulated = false;
                // Init probe monitoring if form is activated.
				// If not, the Initialize method below will take care
				// of the initialization later
                if (Activated)
                {
                    // Probe and shoulder-box monitoring start only while the module is active.
                    logicManager.InitProbeStatusMonitor();
					logicManager.InitShoulderBoxButton();
				}
            }
            // Runs for the null, simulated and real instrument cases alike, but not for the
            // offline case above.
            UpdatePressureControls(null);
            LoadTestButtons();
        }

		/// <summary>
		/// Connection to hardware lost
		/// </summary>
		private void Hardware_ConnectionLost()
		{
			// Only the image changes; the logic keeps its hardware reference.
			labelInstrumentImage.BackgroundImage = DPConfig.DPConfig.Configuration.HardwareImageDisconnected;
		}

		/// <summary>
		/// Reports the version of the assembly that contains this control.
		/// </summary>
		public string ModuleVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }
}
