/*
 * Coordinates an impedance test module as one process-wide instance. It takes the hardware handle
 * and suite reference, loads protocols or stored sessions into the shared TestManager and
 * TestDataManager (rebuilt through SystemCreator), and runs, stops and switches tests between
 * automatic and manual mode. A test-state field and a view-state field (edit, preview, sync)
 * decide which requests act; the two sync states block start requests and hardware end-of-test
 * callbacks. Each load path puts ProtocolSettings into currentSettings, rebuilds the tests,
 * attaches hardware, initialises them and resets per-session values. Save paths write the report
 * and settings as XML into a session stream, and a local snapshot lets an edit session be restored
 * after a preview or sync.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZenveNo.GeneralHardware;
using ZenveNo.DatabaseInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZenveNo.UI;


namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Raised by allTestStoped after the test state has been set to stopped, so handlers already
    /// see the stopped state.
    /// </summary>
    public delegate void ProtocolEnded();
    /// <summary>
    /// Raised by the HWlostConnection method after StopAllTests has run.
    /// </summary>
    public delegate void HWlostConnection();
    
    // For client age category change!
    public delegate void AgeCategoryChanged(AgeCategory age);

    /// <summary>
    /// Holds the session-wide test and view state; the private constructor and Instance() allow
    /// only one object, and the TestManager and TestDataManager instances captured at field
    /// initialisation are shared by every operation here.
    /// </summary>
    public class LogicManager
    {
        /*
         * LogicManager uses the singleton pattern to make sure there only can be one instance of itself.
         */

        private const int ImpedanceModuleId = 131072;

        /// <summary>
        /// Volatile so that the unlocked first check in Instance() sees a fully constructed object
        /// once another thread has published it.
        /// </summary>
        private static volatile LogicManager instance = null;
        private static object syncRoot = new Object();
        /// <summary>
        /// Passed by ref to SystemCreator, so CreateSystem, ChangeToManualMode and PrepareSyncData
        /// may replace the reference held here; later lines in each caller use whatever reference
        /// comes back.
        /// </summary>
        private TestManager testManager = TestManager.Instance();
        /// <summary>
        /// Stays null until SetHardware gets a non-null handle. Start, StartTemporary,
        /// RunManualTest, RunManualTympanometryTest, ChangeManualMode, Close, GetProtocolSetup and
        /// PrepareSyncData use it without a null check, so hardware has to be set before they are
        /// called.
        /// </summary>
        private Connection con;
        private TestDataManager testDataManager = TestDataManager.Instance();
        private SystemCreator systemCreator = new SystemCreator();
        /// <summary>
        /// True while tests run in manual mode; every load path and SetOnlyManualModeToFalse reset
        /// it to false.
        /// </summary>
        private bool isManualMode;
        /// <summary>
        /// Cleared after each protocol load and each successful Save; only the IsDirty setter turns
        /// it on.
        /// </summary>
        private bool isDirty;

        private bool useSimulation;
        private string currentProtocolName = "";
        private ISuite suiteControl;
        private ProtocolSettings currentSettings;
        /// <summary>
        /// Snapshot clone of the settings, taken by SaveActualSessionLocal or SaveTransferSession
        /// and restored by LoadActualSession; null means there is nothing to restore, and ClearAll
        /// resets it.
        /// </summary>
        private ProtocolSettings savedActualSessionSettings;

        /// <summary>
        /// Exposed both as public fields and through the NeutralTympLeft/Right properties;
        /// ClearMembers sets both back to 0.
        /// </summary>
        public double neutralTympLeft;
        public double neutralTympRight;
        /// <summary>
        /// Null until SetClientBirthDate is called; the three age accessors below then create one
        /// from the current time instead of failing.
        /// </summary>
        private Age clientAge;

        /// <summary>
        /// -1 means no test is selected; ChangeManualMode skips both its rebuild and its automatic
        /// start while the index is -1.
        /// </summary>
        private int currentSettingsIndex = -1;

        /// <summary>
        /// Starts as Right and is pushed onto testManager after every system rebuild, because a
        /// rebuilt manager does not carry the side over.
        /// </summary>
        private EarSide earSide = EarSide.Right;
        private TitanTestState testState;
        private TitanSettingState settingState;
        private TitanViewState viewState;
        /// <summary>
        /// Cache of reflex levels found so far, kept free of duplicates by AddDetectedReflex and
        /// emptied by ClearMembers.
        /// </summary>
        private List<DetectedReflexInfo> detectedReflexList = new List<DetectedReflexInfo>();
        /// <summary>
        /// When true, Load cleans up the views of the old tests and all observer controls before it
        /// replaces currentSettings; Close sets it back to false.
        /// </summary>
        private bool disposeAllControlls = false;
        private bool hasBeenInManualMode = false;
        /// <summary>
        /// When true, Load does not call session.Load() and LoadSelectedProtocol(string) does not
        /// initialise the tests.
        /// </summary>
        public bool isTransferSession = false;
        /// <summary>
        /// Overlay flag: while true the TestState getter returns temporaryTestState instead of
        /// testState. StartTemporary sets it; any assignment through the TestState setter clears
        /// it.
        /// </summary>
        private bool temporaryChangedTestState = false;
        private TitanTestState temporaryTestState;
        /// <summary>
        /// When true, LoadSelectedProtocol(ProtocolSettings) does not tell SettingObserver about
        /// the load; the CombinedProtocol setter also forwards the value to testManager.
        /// </summary>
        private bool isCombinedProtocol = false;

        // For client age category change!
        #region ClientAge Changed Event
        public event AgeCategoryChanged ageCategoryChanged;
        #endregion

        

        #region Events
        /// <summary>
        /// Raised each time the TestManager reports that all tests have stopped, including a plain
        /// stop after a run.
        /// </summary>
        public event ProtocolEnded protocolEndedEvent;
        /// <summary>
        /// Raised after a lost-connection notice from the Connection instance once running tests
        /// have been stopped.
        /// </summary>
        public event HWlostConnection hwLostConnection;
        #endregion


        #region Constructor
        /// <summary>
        /// Subscribes once, for the life of the singleton, so each allTestStoped from the
        /// TestManager sets the state to stopped and raises protocolEndedEvent.
        /// </summary>
        private LogicManager()
        {
            // Subscribed to the TestManager captured at construction; if SystemCreator later
            // replaces testManager, the new manager is not subscribed here.
            testManager.allTestStoped += new AllTestsStoped( allTestStoped );
        }
        #endregion


        #region Methods
        #region PublicMethods
        /// <summary>
        /// A null handle only clears the hardware in testManager and reinitialises the tests; the
        /// Connection instance, con and the license are left untouched.
        /// </summary>
        public void SetHardware( IGeneralHardware hardware )
        {
            if( hardware == null )
            {
                testManager.SetIGeneralHardware( hardware );
                InitAllTests();
                return;
            }

            Connection.Instance().SetIGeneralHardware( hardware );

            // The lost-connection handler is attached only when con is still null, so repeated
            // SetHardware calls do not add duplicate handlers.
            if( con == null )
            {
                con = Connection.Instance();
                con.lostConnection += new LostConnection( HWlostConnection );
            }

            con = Connection.Instance();
            testManager.SetIGeneralHardware( hardware );

            // Tests are initialised only after the new hardware is stored in testManager, so they
            // start against it.
            InitAllTests();

            // The license is set up last, once the connection and tests already hold the new
            // hardware.
            InitLicenseManager( hardware );
        }

        /// <summary>
        /// Does nothing for a null handle. A handle whose ConnectionType is None gets the
        /// simulation license, any other gets a real one; in both cases the license UI is refreshed
        /// afterwards.
        /// </summary>
        public void InitLicenseManager( IGeneralHardware hardware )
        {
            if( hardware != null )
            {
                if( hardware.ConnectionType != ConnectionType.None )
                {
                    LicenseHolder.Instance().InitLicenseManager( hardware );
                }
                else
                {
                    LicenseHolder.Instance().InitSimulationLicense();
                }

                LicenseHolder.Instance().UpdateUI();
            }
        }

        public void SetSuiteControl( ISuite suiteCon )
        {
            suiteControl = suiteCon;
        }

       

        public void SetClientBirthDate( DateTime ClientBirth )
        {
            // The age is computed against DateTime.Now at the time of this call and is not
            // recomputed later.
            this.clientAge = new Age( ClientBirth , DateTime.Now );
        }

        public Age GetClientAge()
        {
            // If the current age is null by error a new instance will be craeted.
            if( this.clientAge == null )
            {
                // Fallback built from the current time only, so callers always get an Age object
                // even before a birth date was set.
                this.clientAge = new Age( DateTime.Now );
            }
            return this.clientAge;
        }

        /// <summary>
        /// Returns the client's age category.
        /// </summary>
        /// <returns>AgeCategory</returns>
        public AgeCategory GetClientAgeCategory()
        {
            // If the current age is null by error a new instance will be craeted.
            if ( this.clientAge == null )
            {
                // Same fallback as GetClientAge, so the category is available before any birth
                // date was set.
                this.clientAge = new Age( DateTime.Now );
            }
            return clientAge.AgeCategory;
        }

        // For client age category change!
        /// <summary>
        /// Sets the client's age category.
        /// </summary>
        /// <param name="newAgeCategory">AgeCategory</param>
        public void SetClientAgeCategory( AgeCategory newAgeCategory )
        {
            // If the current age is null by error a new instance will be craeted.
            if ( this.clientAge == null )
            {
                // Same fallback, so a category can be set before any birth date is known.
                this.clientAge = new Age( DateTime.Now );
            }
            // Update age category.
            this.clientAge.UpdateAgeCategory( newAgeCategory );

            // Update calculated normative values depending on the age category.
            if ( this.ageCategoryChanged != null )
            {
                // Raised after clientAge has been updated, so a handler that calls
                // GetClientAgeCategory already sees the new value.
                this.ageCategoryChanged( newAgeCategory );
            }
        }

        /// <summary>
        /// Gets a list of only one session (latest session) .
        /// </summary>
        /// <returns>List ISession-Iterfaces</returns>
        public IList<ISession> GetISessionList()
        {
            // Creates the list.
            IList<ISession> list = new List<ISession>();

            // Creates the latest session.
            ISession iSession = this.suiteControl.Database.CurrentClient.NewSession( 
                null , (ModuleId)ImpedanceModuleId );
            // Adds the latest session to the list.
            list.Add( iSession );
            // Gets the real sessions from the database.
            this.testDataManager.GetISessions( iSession  );
            // The returned list holds one entry, the session created from the current client; the
            // return value of GetISessions is not used, so callers see only what that call did to
            // iSession. suiteControl must be set, or this fails.
            return list;
        }

        /// <summary>
        /// Returns the reference to the module suite.
        /// </summary>
        /// <returns>ISuite</returns>
        public ISuite GetSuiteControl()
        {
            return suiteControl;
        }

        /// <summary>
        /// Method for LogicManager singelton. 
        /// </summary>
        /// <returns>Instance of the LogicManager</returns>
        public static LogicManager Instance()
        {
            // Double-checked locking: the lock is taken only while no instance exists, and the
            // second check stops two threads that both passed the first check from creating two
            // instances.
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new LogicManager();
                }
            }
            return instance;
        }

        /// <summary>
        /// calls the event if there has been a lost connection to the hardware.
        /// </summary>
        public void HWlostConnection()
        {
            // Stopping first makes the state stopped before subscribers run; StopAllTests does
            // nothing when no hardware is attached.
            StopAllTests();

            if( hwLostConnection != null )
                hwLostConnection();
        }


        /// <summary>
        /// Sets which test is the current test.
        /// </summary>
        /// <param name="index">the index of the current test</param>
        public void CurrentTestIndex(int index)
        {
            // Stores the index in TestDataManager only; CurrentSettingsIndex is a separate value.
            testDataManager.CurrentTestIndex = index;
        }


        /// <summary>
        /// Loads the test belonging to the specified protocol name.
        /// </summary>
        /// <param name="protocolName">name of protocol to be loaded</param>
        public void LoadSelectedProtocol( string protocolName )
        {
            // An empty name is ignored entirely and no state changes.
            if( protocolName != "" )
            {
                // Running tests are stopped only in edit view; in preview or sync view they are
                // not stopped here.
                if ( viewState == TitanViewState.EditView )
                {                    
                    testManager.Stop();
                }

                // Recorded before the lookup, so after a failed lookup the name still points to a
                // protocol whose settings are null.
                currentProtocolName = protocolName;

                if( ProtocolSettingsHolder.Instance().GetProtocolSettings( protocolName ) != null )
                {
                    // A clone, so edits to currentSettings do not change the copy kept in
                    // ProtocolSettingsHolder.
                    ProtocolSettings newSettings = ProtocolSettingsHolder.Instance().GetProtocolSettings( protocolName ).Clone();
                    // Records the selection in the holder as the last chosen protocol.
                    ProtocolSettingsHolder.Instance().nameOfLastSelectedProtocol = protocolName;
                    newSettings.name = protocolName;
                    currentSettings = newSettings;

                    if ( newSettings != null )
                    {
                        // Rebuilds tests and test data from the settings; the ref arguments let it
                        // replace testManager and testDataManager, which the following lines then
                        // use.
                        systemCreator.CreateSystem( ref newSettings , ref testManager , ref testDataManager );
                    }

                    // The rebuilt manager gets the ear side kept here.
                    testManager.EarSide = earSide;

                    // Without a connection the tests keep whatever hardware the rebuild gave them.
                    if( con != null )
                    {
                        testManager.SetIGeneralHardware( con.GetIGeneralHardware() );
                    }

                    // A transfer session keeps its tests uninitialised at this point.
                    if( !isTransferSession )
                    {
                        InitAllTests();
                    }

                    // Neutral tympanogram values, reflexes and reports are cleared before
                    // SettingObserver loads the protocol, so it starts from an empty session.
                    ClearMembers();
                    isManualMode = false;
                    hasBeenInManualMode = false;
                    viewState = TitanViewState.EditView;
                    testState = TitanTestState.Stoped;
                    // Observers are told about the protocol only after the system, hardware and
                    // state are all in place.
                    SettingObserver.Instance().LoadProtocol( protocolName );

                    isDirty = false;
                }
                else
                {
                    // A name that is not in the holder leaves currentSettings null while all other
                    // state stays as it was.
                    currentSettings = null;
                }
            }
        }

        /// <summary>
        /// Loads the specified protocolsettings
        /// </summary>
        /// <param name="protocolSettings">the protocolsettings</param>
        public void LoadSelectedProtocol( ProtocolSettings protocolSettings )
        {
            // Unlike the string overload, the given object is used without cloning, so later edits
            // to currentSettings change the caller's object, and the tests are always initialised,
            // even for a transfer session.
            if( protocolSettings != null )
            {
                currentProtocolName = protocolSettings.name;

                currentSettings = protocolSettings;

                if( protocolSettings != null )
                {
                    systemCreator.CreateSystem( ref protocolSettings, ref testManager, ref testDataManager );
                }

                testManager.EarSide = earSide;

                if( con != null )
                {
                    testManager.SetIGeneralHardware( con.GetIGeneralHardware() );
                }

                InitAllTests();

                ClearMembers();

                isManualMode = false;
                hasBeenInManualMode = false;
                viewState = TitanViewState.EditView;
                testState = TitanTestState.Stoped;


                // Combined protocols do not notify SettingObserver here.
                if( !isCombinedProtocol )
                {
                    SettingObserver.Instance().LoadProtocol( currentProtocolName );
                }

                // A fresh load counts as unchanged until the IsDirty setter is used.
                isDirty = false;
            }
            else
            {
                currentSettings = null;
            }
        }

        /// <summary>
        /// Loads the session corressponding to the settings and storeage in the database
        /// i.e. the session chosen by user from Open Session dialog.
        /// </summary>
        /// <param name="session">the session</param>
        public void Load( ISession session )
        {
            // A null session is ignored. Otherwise the stored data is loaded first, then the tests
            // are built from it, and finally the settings XML is parsed.
            if ( session != null )
            {
                // Loads settings.
                if ( !isTransferSession )
                    session.Load();

                // Test data must be loaded before CreateSystem-free CreateTests runs, since the
                // tests are built from what TestDataManager now holds.
                testDataManager.Load( session );

                testManager.CreateTests();

                XmlDocument doc = XmlHelper.CreateDocument( "Settings" );

                // The stream is rewound before each reader, since reading it to the end leaves the
                // position at the end and doc.Load needs it at the start.
                session.Settings.Position = 0;
                StreamReader sr = new StreamReader( session.Settings );
                session.Settings.Position = 0;
                string x = sr.ReadToEnd();
                session.Settings.Position = 0;
                doc.Load( session.Settings );



                // Old views are cleaned up through the old currentSettings, which is possible only
                // before it is replaced below.
                if ( this.disposeAllControlls )
                {
                    if ( currentSettings != null )
                    {
                        foreach ( TestSettings tSetting in currentSettings.TestsList )
                        {
                            tSetting.testView.CleanUp();
                        }
                    }

                    TestObserver.Instance().DisposeAllControlls();
                }

                // The new settings take their name from the session name with the edit-session
                // prefix removed, their values from the XML root, and their test list from the
                // loaded test data.
                currentSettings = new ProtocolSettings();
                currentSettings.name = FilterProtocolname( session.Name );
                currentSettings.LoadSettingsFromXML( doc.DocumentElement );
                currentSettings.TestsList = testDataManager.GetTestSettings();

                //Prints out the reports previously saved.
                XmlElement reportNode = XmlHelper.SelectSingleNode( doc.DocumentElement, "Report" );
                string report = reportNode.InnerText;

                // An empty Report element leaves testDataManager.Report as it was before the load.
                if ( report != string.Empty )
                {
                    // A report that cannot be decoded leaves Report null instead of stopping the
                    // load.
                    try
                    {
                        // Gets the report to be added to the testsettings.
                        testDataManager.Report = XmlHelper.Base64Decode( XmlHelper.SelectSingleNode( doc.DocumentElement, "Report" ).InnerText );
                    }
                    catch
                    {
                        //if nothing is saved, it will just be empty.
                        testDataManager.Report = null;
                    }
                }

                isManualMode = false;

                hasBeenInManualMode = false;
                // Stored sessions open in preview view; testState is not changed here.
                viewState = TitanViewState.PreviewView;
            }
        }

        /// <summary>
        /// Drops the first sessionPreName.Length characters when the name contains the prefix; for
        /// a 5-character prefix and the name prefix + "Tymp" the result is "Tymp". Other names are
        /// returned as they are, and a null name throws.
        /// </summary>
        private String FilterProtocolname(String name)
        {
            //name is 'Edit session : protocol name' filter off "'Edit session : '"
            int len = ImpConstants.sessionPreName.Length;

            if( name.Contains( ImpConstants.sessionPreName ) )
            {
                return name.Substring( len );
            }
            else
            {
                return name;
            }
        }

        /// <summary>
        /// Saves the current session into the database through the ISession-interface.
        /// </summary>
        /// <param name="session">the session</param>
        public void Save( ISession session )
        {
            // Nothing is written, and isDirty stays as it is, when either the session or
            // currentSettings is null.
            if( session != null && currentSettings != null )
            {
                XmlDocument doc = XmlHelper.CreateDocument("Settings");

                // The Report element is always written; it stays empty when there is no report,
                // which Load then treats as nothing to decode.
                XmlElement repNode = XmlHelper.AddElement(doc.DocumentElement,"Report");
                //Saves the report in the session
                if ( testDataManager.Report != null )
                {
                    repNode.InnerText = XmlHelper.base64Encode(testDataManager.Report);
                }

                // The protocol GUID is stored beside the report so the session can be matched to
                // its settings.
                XmlHelper.AddElement( doc.DocumentElement , "Guid" , currentSettings.GUID );

                // Settings go into their own child element under the root.
                XmlElement settingsNode = XmlHelper.AddElement(doc.DocumentElement, "Settings" );
                currentSettings.SaveSettingsToXML(settingsNode);

                // Written at the stream's current position; the stream is not truncated or rewound
                // here, unlike in UpdateHistoricSession.
                doc.Save(session.Settings);

                // Test data is saved after the settings, through the same session.
                testDataManager.Save( session );

                isDirty = false;
            }
        }

        /// <summary>
        /// Saves the current test data and test settings into the temporary session.
        /// </summary>
        /// <param name="session">the session</param>
        public void SaveTemporary( ISession session )
        {
            testDataManager.SaveTemporary( session );
        }

        /// <summary>
        /// Rewrites the report and settings of an existing session: the stream is truncated and
        /// rewound before the new XML goes in, then session.Save persists it. Any exception, such
        /// as one from a null currentSettings, is only reported as an info message and not
        /// rethrown.
        /// </summary>
        public void UpdateHistoricSession( ISession session )
        {
            try
            {
                XmlDocument doc = XmlHelper.CreateDocument( "Settings" );

                XmlElement repNode = XmlHelper.AddElement( doc.DocumentElement, "Report" );
                //Saves the report in the session
                repNode.InnerText = XmlHelper.base64Encode( testDataManager.Report );

                XmlHelper.AddElement( doc.DocumentElement , "Guid" , currentSettings.GUID );

                XmlElement settingsNode = XmlHelper.AddElement( doc.DocumentElement , "Settings" );
                currentSettings.SaveSettingsToXML( settingsNode );

                Stream os = session.Settings;
                // Truncating first makes sure no bytes of a longer old document stay behind the
                // new one.
                os.SetLength( 0 );
                session.Settings.Position = 0;
                doc.Save( os );

                // Without this call the rewritten stream would not be stored back to the session.
                session.Save();
            }
            catch( Exception e )
            {
                // Failure is shown to the user but does not stop the caller.
                MessageHandler.Instance().Report( "Unable to save report", MessagePriority.Info, e );
            }
        }

        /// <summary>
        /// Loads the test data from the xmleleement into the corresponding tests.
        /// </summary>
        /// <param name="element">The xmlelement with the test data.</param>
        public void LoadXML( XmlElement element )
        {
            // A null element is ignored. The element must contain a ProtocolName child; the tests
            // are built from the loaded data but get no hardware and are not initialised, and the
            // state ends stopped in preview view.
            if( element != null )
            {

                XmlElement protocol = XmlHelper.SelectSingleNode( element, "ProtocolName" );

                // The name comes from the XML, not from a lookup in ProtocolSettingsHolder.
                currentProtocolName = protocol.InnerText;

                testDataManager.LoadXML(element);

                testManager.CreateTests();

                currentSettings = new ProtocolSettings();
                currentSettings.name = currentProtocolName;
                // The test list comes from the loaded data; no other settings are parsed here.
                currentSettings.TestsList = testDataManager.GetTestSettings();
                isManualMode = false;
                hasBeenInManualMode = false;
                testState = TitanTestState.Stoped;
                viewState = TitanViewState.PreviewView;
            }
        }


        /// <summary>
        /// Gets number of test associated with the current protocol.
        /// </summary>
        /// <returns>number of tests</returns>
        public int GetNumberOfTests()
        {            
            // Counts the tests in the current TestManager, which reflects the latest system
            // rebuild.
            return testManager.TestList.Count;
        }

        /// <summary>
        /// Initializes all tests.
        /// </summary>
        private void InitAllTests()
        {

            // Every test in the current TestManager is initialised, in list order.
            foreach( Test test in testManager.TestList )
            {
                test.InitTest();
            }
        }

        /// <summary>
        /// Runs after the ManualMode setter has stored the new flag. Switching to automatic with a
        /// test selected stops the manual test and rebuilds through
        /// SystemCreator.ChangeToManualMode; the flag is then copied to every test, and entering
        /// manual mode while stopped with a test selected starts the selected test at once.
        /// </summary>
        public void ChangeManualMode()
        {            
            if( isManualMode==false && currentSettingsIndex != -1 )
            {
                // StopManualTest also sets the state to stopped when hardware is attached.
                StopManualTest();

                // Without a protocol name there is nothing to rebuild, so only the flag is passed
                // on below.
                if( currentProtocolName!="" )
                {
                    if ( currentSettings != null )
                    {
                        systemCreator.ChangeToManualMode( ref currentSettings, ref testManager, ref testDataManager );
                    }
                    else
                    {
                        // Fallback uses the holder's stored settings directly, without a clone.
                        ProtocolSettings newSettings = ProtocolSettingsHolder.Instance().GetProtocolSettings( currentProtocolName );
                        systemCreator.ChangeToManualMode( ref newSettings, ref testManager, ref testDataManager );
                    }

                    testManager.EarSide = earSide;

                    // Requires con to be set; the rebuilt tests need the hardware again.
                    testManager.SetIGeneralHardware( con.GetIGeneralHardware() );

                    InitAllTests();

                    // The rebuild starts the automatic run with empty per-session values.
                    ClearMembers();
                }
            }

            // The flag is copied to every test whether or not a rebuild happened.
            foreach( Test test in testManager.TestList )
            {
                test.IsManualMode = isManualMode;
            }

            // Passes true as startAutomatic, so entering manual mode runs the selected test right
            // away.
            if( isManualMode && testState == TitanTestState.Stoped && currentSettingsIndex != -1 )
            {
                RunManualTest( true );
            }
        }

        public bool HasGeneralHardware()
        {
            // Requires both a Connection instance and hardware inside it.
            return ( con != null ) && ( con.HasGeneralHardware() );
        }

        /// <summary>
        /// Only tests, test data and both settings references are cleared; protocol name, states
        /// and per-session values stay.
        /// </summary>
        public void ClearAll()
        {
            testManager.ClearAll();
            testDataManager.ClearAll();
            currentSettings = null;
            savedActualSessionSettings = null;
        }

        /// <summary>
        /// Predicts the state that Start would produce without starting or stopping anything: in
        /// automatic mode a stopped state shows as Playing and any other state as stopped through
        /// the TestState getter. Manual mode and the early returns leave the overlay unchanged.
        /// Requires con to be set.
        /// </summary>
        public void StartTemporary()
        {
            if( !con.Connected() )
            {
                return;
            }


            // In the sync states the device drives the test, so local start requests are ignored.
            if( this.testState == TitanTestState.SyncPlaying || this.testState == TitanTestState.SyncListening )
            {
                return;
            }
            // No hardware or a suite that forbids hardware control also blocks the request.
            if( !HasGeneralHardware() || !suiteControl.AllowHardwareControl )
            {
                return;
            }

            if( !IsManualMode )
            {
                if( con.Connected() )
                {
                    if( testState == TitanTestState.Stoped )
                    {
                        temporaryChangedTestState = true;
                        temporaryTestState = TitanTestState.Playing;
                    }
                    else
                    {
                        temporaryChangedTestState = true;
                        temporaryTestState = TitanTestState.Stoped;
                    }
                }
                else
                {
                    temporaryChangedTestState = true;
                    temporaryTestState = TitanTestState.Stoped;
                }
            }
        }

        /// <summary>
        /// Start/stop test sequence.
        /// </summary>
        public void Start()
        {
            // Toggles the run: requires con to be set, and returns without change when not
            // connected, in a sync state, without hardware or without suite permission.
            if ( !con.Connected() )
            {
                return;
            }
            if ( ( this.testState == TitanTestState.SyncPlaying || this.testState == TitanTestState.SyncListening ) )
            {
                return;
            }
            if ( !HasGeneralHardware() || !suiteControl.AllowHardwareControl )
            {
                return;
            }

            // No manual mode.
            if( !isManualMode )
            {
                if( con.Connected() )
                {
                    if( testState == TitanTestState.Stoped )
                    {
                        // The state is set before starting so testManager already sees Playing
                        // when Start runs; a later allTestStoped sets it back to stopped.
                        TestState = TitanTestState.Playing;
                        testManager.Start();
                    }
                    else
                    {
                        // Any state other than stopped counts as running, so the same call stops
                        // the run.
                        TestState = TitanTestState.Stoped;
                        testManager.Stop();
                    }
                }
                else
                {
                    TestState = TitanTestState.Stoped;
                    testManager.Stop();
                }
            }
            else
            {
                //Manual mode
                if( testState == TitanTestState.Stoped )
                {
                    // Passes false as startAutomatic, unlike the automatic start in
                    // ChangeManualMode.
                    RunManualTest(false);
                }
                else
                {
                    // In manual mode a second call stops the selected manual test.
                    StopManualTest();
                }
            }
        }


        /// <summary>
        /// Closes the engine.
        /// </summary>
        public void Close()
        {
            
            // Stops running tests, lets the holder save the current protocol, and detaches the
            // hardware from the Connection instance. Requires con to be set; con itself and its
            // lost-connection handler stay in place.
            StopAllTests();

            ProtocolSettingsHolder.Instance().SaveOnClose(currentProtocolName);
            con.SetIGeneralHardware( null );
            ClearMembers();
            // The next Load will not dispose controls unless this is set again.
            disposeAllControlls = false;
        }

        /// <summary>
        /// Resets per-session values; the report becomes an empty string, not null, so a later Save
        /// writes an empty Report element.
        /// </summary>
        private void ClearMembers()
        {
            neutralTympLeft = 0;
            neutralTympRight = 0;
            detectedReflexList.Clear();
            testDataManager.Report = "";
            testDataManager.LocaCopyOfsessionReport = "";
        }

        /// <summary>
        /// Does nothing without hardware. Otherwise, when playing or in manual mode, it stops both
        /// the automatic run and the selected manual test and sets the state to stopped.
        /// </summary>
        public void StopAllTests()
        {
            if( !HasGeneralHardware() )
            {
                return;
            }

            // ManualMode reads the same flag as isManualMode.
            if( testState == TitanTestState.Playing || ManualMode )
            {
                testManager.Stop();
                StopManualTest();
                TestState = TitanTestState.Stoped;
            }
        }


        /// <summary>
        /// Test if any tests are running.
        /// </summary>
        /// <returns>true if any tests are running, otherwise false</returns>
        public bool IsRunnig()
        {
            // Forwards to the current TestManager.
            return testManager.IsRunning();
        }

        /// <summary>
        /// Test if the test with the specified index are running.
        /// </summary>
        /// <returns>true if the specified test is running, otherwise false</returns>
        public bool IsRunnig( int testIndex )
        {
            // Forwards the index as given; range handling is left to TestManager.
            return testManager.IsRunning( testIndex );
        }


        /// <summary>
        /// Test if any tests, including groups of tests and setups, are running.
        /// </summary>
        /// <returns>true if any tests are running, otherwise false</returns>
        public bool HasRunningTest()
        {
            // Unlike IsRunnig, this also covers groups of tests and setups.
            return testManager.HasRunningTest();
        }

        public void allTestStoped()
        {
            // Goes through the setter, so testManager's state is updated and any temporary overlay
            // is dropped.
            TestState = TitanTestState.Stoped;

            if ( protocolEndedEvent != null )
                protocolEndedEvent();
        }


        #endregion

        #region Get/Set

        /// <summary>
        /// The setter keeps the field and testManager in step; PrepareSyncDataChangeSide writes the
        /// field directly instead.
        /// </summary>
        public EarSide Earside
        {
            get
            {
                return earSide;
            }
            set
            {
                earSide = value;
                testManager.EarSide = value;
            }
        }
 
        /// <summary>
        /// Handles the change of selections from the autorun test check boxes.
        /// </summary>
        /// <param name="index">the index</param>
        /// <param name="value">the bool</param>
        public void AutoRunCheckBoxChanged( int index , bool value )
        {
            // An index outside the AutoRunList is ignored.
            if ( 0 <= index && index < testManager.AutoRunList.Count )
            {
                testManager.AutoRunList[index] = value;
            }
        }

        /// <summary>
        /// Test if any test is selected in the AutoRunList.
        /// </summary>
        /// <returns>true if any test is selected, otherwise false</returns>
        public bool HasMoreSelectedAutoRunTest()
        {
            // Returns at the first selected entry; an empty list gives false.
            if (testManager == null)
            {
                return false;
            }
            for ( int n = 0; n < testManager.AutoRunList.Count; n++)
            {
                if ( testManager.AutoRunList[n] )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Requires CurrentSettings to be set and to hold as many entries as there are tests, or it
        /// throws. Each test then gets a clone of the settings entry at its position; with three
        /// tests, test 1 gets a clone of entry 1.
        /// </summary>
        public void UpdateFromTemporarySettings()
        {
            if ( this.testManager.TestList.Count != this.CurrentSettings.TestsList.Count )
            {
                throw new Exception( "Invalid testlistcount and settingscount" );
            }

            for ( int n = 0; n < this.testManager.TestList.Count; n++ )
            {
                this.testManager.TestList[n].SetTestSettings( this.CurrentSettings.TestsList[n].Clone() );
            }
        }

        /// <summary>
        /// Walks tests from 0 up to testIndex and returns the last panel that has any child
        /// controls. With testIndex 2 and controls only in panels 0 and 1, it returns panel 1. An
        /// index past the end walks all tests; no panel with controls gives null.
        /// </summary>
        public TableLayoutPanel GetActiveView( int testIndex )
        {
            TableLayoutPanel view = null;
            for ( int i = 0; i < testManager.TestList.Count; i++ )
            {
                TableLayoutPanel tempView = testManager.TestList[i].GetTestSettings().testView.Panel;
                if ( tempView.Controls.Count > 0 )
                {
                    view = tempView;
                }
                if ( testIndex == i )
                {
                    break;
                }
            }
            return view;

        }

        public TestSettings GetTestSettings( int index )
        {
            // Out-of-range indexes give null rather than throwing.
            TestSettings testSetting = null;
            if ( 0 <= index && index < testManager.TestList.Count )
            {
                testSetting = testManager.TestList[index].GetTestSettings();
            }
            return testSetting;
        }

        public TestSettings GetTestSettings( int index , EarSide side)
        {
            // Uses the same range check and lookup as the one-argument overload.
            TestSettings testSetting = null;
            if ( 0 <= index && index < testManager.TestList.Count )
            {
                testSetting = testManager.TestList[index].GetTestSettings();
            }
            return testSetting;
        }

        public void SetManualTestInfo( int index, object ob )
        {
            // Forwards to TestManager; index and object checks are left to it.
            testManager.SetManualTestInfo( index, ob );
        }

        public void SetTestInfo( int index, object ob )
        {
            // Forwards to TestManager in the same way as SetManualTestInfo.
            testManager.SetTestInfo( index, ob );
        }

        /// <summary>
        /// Requires con to be set. When connected and stopped it runs the test at
        /// CurrentSettingsIndex; when connected and already running it does nothing; when not
        /// connected it stops that test and sets the state to stopped.
        /// </summary>
        public void RunManualTest( bool startAutomatic )
        {
            if ( con.Connected() )
            {
                if( testState==TitanTestState.Stoped )
                {
                    // Playing is set first so testManager sees it during the run; the state it
                    // returns then replaces it.
                    TestState = TitanTestState.Playing;
                    TestState = testManager.RunManualTest( CurrentSettingsIndex , startAutomatic );
                }
            }
            else
            {
                testManager.StopManualTest( currentSettingsIndex );
                TestState = TitanTestState.Stoped;
            }
        }

        /// <summary>
        /// Does nothing, not even a state change, when no hardware is attached.
        /// </summary>
        public void StopManualTest()
        {
            if( !HasGeneralHardware() )
            {
                return;
            }
            testManager.StopManualTest( CurrentSettingsIndex );
            TestState = TitanTestState.Stoped;
        }
        public bool IsConnected()
        {
            // Safe to call before any hardware is set, since a null con gives false.
            return con != null && con.Connected();
        }

        public void Disconnect()
        {
        }

        /// <summary>
        /// If end message from hardware when a test has finished.
        /// </summary>
        /// <param name="testID"></param>
        public void EndOfTest( int testID )
        {
            // End-of-test messages from the hardware are ignored while the device runs a sync
            // session.
            if ( testState == TitanTestState.SyncPlaying || testState == TitanTestState.SyncListening )
            {
                    return;
            }
            testManager.EndOfTest( testID );
        }

        public void EndOfSubTest( int testIndexs, int subTestIndex)
        {
            if (testState == TitanTestState.SyncPlaying || testState == TitanTestState.SyncListening )
            {
                return;
            }
            // Passes the current manual-mode flag so TestManager can treat the end of a subtest by
            // mode.
            testManager.EndOfSubTest( testIndexs, subTestIndex, IsManualMode );
        }

        /// <summary>
        /// Continue test with the selected index
        /// </summary>
        /// <param name="testIndex">index of test to be continued</param>
        public void ContinueTest( int testIndex )
        {
            // Ignored during sync, like the end-of-test messages.
            if (testState == TitanTestState.SyncPlaying || testState == TitanTestState.SyncListening )
            {
                return;
            }
            // Passes the current manual-mode flag along with the index.
            testManager.ContinueTest( testIndex , isManualMode );
        }

        public void NotContinueTest( int testIndex, int subtestIndex )
        {
            // Ignored during sync, like ContinueTest.
            if( testState == TitanTestState.SyncPlaying || testState == TitanTestState.SyncListening )
            {
                return;
            }
            testManager.NotContinueTest( testIndex, subtestIndex, isManualMode );
        }


        /// <summary>
        /// Method for adding new DetectedReflex to list
        /// </summary>
        /// <param name="dri">the detectedreflex struct to add</param>
        public void AddDetectedReflex(DetectedReflexInfo dri)
        {
            // An entry already present, as judged by HasDetectedReflex over ear side, output,
            // stimulus, stop criteria, increase level and start level, is not added again.
            bool contains = false;

            // The loop runs to the end after a match; the result is the same.
            foreach( DetectedReflexInfo tdri in detectedReflexList )
            {                
                if( tdri.HasDetectedReflex( dri.EarSide, dri.Output, dri.Stimulus, dri.TestStopCriteria, dri.IncreaseLevel, dri.StartLevel ) )
                {
                    contains = true;
                }
            }

            if( contains==false )
            {
                detectedReflexList.Add(dri);
            }
        }

        /// <summary>
        /// Method for giving the type of connection to the simulation.
        /// </summary>
        /// <returns>The type of connection.</returns>
        public ConnectionType GetConnectionType()
        {
            // Without a connection or hardware the type reported is None.
            if( con != null && con.GetIGeneralHardware() != null )
            {
                return con.GetIGeneralHardware().ConnectionType;
            }
            else
            {
                return ConnectionType.None;
            }
        }

        /// <summary>
        /// Method for removing detectedreflex
        /// </summary>
        /// <param name="dri">the struct with content for location in removal</param>
        public void RemoveDetectedReflex(DetectedReflexInfo dri)
        {
            // Removes only the first entry that IsEqual matches on the six fields; no match leaves
            // the list unchanged.
            int index = -1;

            for (int i = 0; i < detectedReflexList.Count; i++)
            {
                if (detectedReflexList[i].IsEqual(dri.EarSide, dri.Output, dri.Stimulus, dri.TestStopCriteria, dri.IncreaseLevel, dri.StartLevel))
                {
                    index = i;
                    break;

                }
            }

            if (index != -1)
            {
                detectedReflexList.RemoveAt(index);
            }
        }

        public int GetDetectedReflex( EarSide ear, Output outp, Stimulus stim, TestStopCriteria tStopCriteria, int increasLevel, int startLevel)
        {
            // Returns the level of the first stored reflex that CanUseDetectedReflex accepts for
            // these six values.
            int level;

            foreach( DetectedReflexInfo dri in detectedReflexList )
            {
                if( dri.CanUseDetectedReflex( ear, outp, stim, tStopCriteria, increasLevel, startLevel ) )
                {
                    level = dri.DetectedReflexLevel;
                    return level;
                }
            }

            // -1 marks that no stored reflex fits, so callers must check for it before using the
            // level.
            return -1;
        }

        /// <summary>
        /// Method for initializing a manual tympanometry test.
        /// </summary>
        /// <param name="nvd">function used to send back new data</param>
        /// <param name="thsd">function for when test has stopped</param>
        public void InitManualTympanometryTest( NewVolumeData nvd , TestHasStoppedDe thsd)
        {
            // Handlers are added with +=, so calling this again for the same test adds the same
            // handlers a second time.
            testManager.GetManualVolumeMeasurementTest().Hardware = GetIGeneralHardware();
            testManager.GetManualVolumeMeasurementTest().newVolumeDataEvent += nvd;
            testManager.GetManualVolumeMeasurementTest().TestHasStoppedEvent += thsd;
        }

        /// <summary>
        /// Method for getting the testsettings are used in manual mode.
        /// </summary>
        /// <returns>the testsettings list</returns>
        public List<TestSettings> GetTestSettingsList()
        {
            // Forwards to TestManager.
            return testManager.GetTestSettingsList();
        }

        /// <summary>
        /// Method for starting the manual tympanometry test
        /// </summary>
        public void RunManualTympanometryTest()
        {
            // Ignored outside manual mode.
            if (IsManualMode == false)
            {
                return;
            }

            // Requires con to be set; a lost connection stops the test instead of running it.
            if (con.Connected())
            {
                TestState = TitanTestState.Playing;
                testManager.GetManualVolumeMeasurementTest().RunTest();
            }
            else
            {
                testManager.GetManualVolumeMeasurementTest().Stop();
                TestState = TitanTestState.Stoped;
            }
        }

        /// <summary>
        /// Method for stopping the manual volume measurement test
        /// </summary>
        public void StopManualTympanometryTest()
        {
            // Stops the test and sets the state without checking connection or mode.
            testManager.GetManualVolumeMeasurementTest().Stop();
            TestState = TitanTestState.Stoped;
        }

        /// <summary>
        /// Method for giving out if the manual volume measurement test is running.
        /// </summary>
        /// <returns>true if yes, false if no</returns>
        public bool IsManualVolumeMeasurementTestRunning()
        {
            // Forwards to TestManager.
            return testManager.IsManualVolumeMeasurementTestRunning();
        }

        /// <summary>
        /// Method for getting the Manual volume measurement test.
        /// </summary>
        /// <returns></returns>
        public ManualTympanometryTest GetManualTympanometryTest()
        {
            // Forwards to TestManager; the same test object that InitManualTympanometryTest
            // attaches handlers to.
            return testManager.GetManualVolumeMeasurementTest();
        }

        /// <summary>
        /// Method for searching the setup structure of the protocol
        /// </summary>
        /// <param name="protocolName">the protocol to find the setup in</param>
        /// <param name="protocol">the Generic protocol</param>
        public void GetProtocolSetup( String protocolName, ZenveNo.GeneralHardware.DeviceSync.IProtocol protocol )
        {
            // Requires con to be set; the hardware is handed to SystemCreator together with the
            // protocol name.
            systemCreator.GetProtocolSetup( protocolName, protocol, con.GetIGeneralHardware() );
        }

        /// <summary>
        /// Method for saving actual local session
        /// </summary>
        public void SaveActualSessionLocal()
        {
            // Takes a snapshot only in edit view with settings loaded: a clone of the settings,
            // the test data and a copy of the report, which LoadActualSession puts back later.
            if( viewState == TitanViewState.EditView )
            {
                if( currentSettings != null )
                {
                    savedActualSessionSettings = currentSettings.Clone();

                    testDataManager.SavedActualSessionTestData();
                    
                    testDataManager.LocaCopyOfsessionReport = testDataManager.Report;
                }
            }
        }

        /// <summary>
        /// Method for saving actual local transfer session
        /// </summary>
        public void SaveTransferSession()
        {
            // Same snapshot as SaveActualSessionLocal() but without the edit-view condition.
            if( currentSettings != null )
            {
                savedActualSessionSettings = currentSettings.Clone();

                testDataManager.SavedActualSessionTestData();
                
                testDataManager.LocaCopyOfsessionReport = testDataManager.Report;
            }
        }

        /// <summary>
        /// Method for saving actual local
        /// </summary>
        /// <param name="protocolName">protocol name</param>
        public void SaveActualSessionLocal(string protocolName)
        {
            // An empty name does nothing. A known protocol rebuilds the system from the holder's
            // settings, without cloning them first, moves to preview and stopped, and takes a
            // snapshot; an unknown name only cleans up the views of the current tests.
            if( protocolName != "" )
            {
                ProtocolSettings newSettings = ProtocolSettingsHolder.Instance().GetProtocolSettings(protocolName);

                if ( newSettings != null )
                {
                    viewState = TitanViewState.PreviewView;
                    testState = TitanTestState.Stoped;
                    systemCreator.CreateSystem( ref newSettings , ref testManager , ref testDataManager );
                    testManager.EarSide = earSide;

                    // The snapshot is a clone, so later changes through the holder's object do not
                    // reach it.
                    savedActualSessionSettings = newSettings.Clone();

                    testDataManager.SavedActualSessionTestData();
                    
                    testDataManager.LocaCopyOfsessionReport = testDataManager.Report;
                }
                else
                {
                    if ( currentSettings != null )
                    {
                        foreach( TestSettings tSetting in currentSettings.TestsList )
                        {
                            tSetting.testView.CleanUp();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Method for searching the local actual session
        /// </summary>
        /// <returns>true if found, fals if not</returns>
        public bool LoadActualSession()
        {
            // In a sync state, a preview with no snapshot goes back to edit view with the last
            // protocol and returns false.
            if( testState == TitanTestState.SyncListening || testState == TitanTestState.SyncPlaying )
            {
                if( viewState == TitanViewState.PreviewView && savedActualSessionSettings == null )
                {
                    viewState = TitanViewState.EditView;
                    testState = TitanTestState.Stoped;
                    LoadSelectedProtocol( ProtocolSettingsHolder.Instance().GetLastProtocolName() );
                    return false;
                }
            }

            // From here on the session is back in edit view and stopped.
            viewState = TitanViewState.EditView;
            testState = TitanTestState.Stoped;
            if (savedActualSessionSettings != null)
            {
                // currentSettings now refers to the snapshot object itself, not a copy, so later
                // edits also change the snapshot.
                currentSettings = savedActualSessionSettings;
                currentProtocolName = savedActualSessionSettings.name;

                systemCreator.CreateSystem( ref currentSettings , ref testManager , ref testDataManager );

                // Earside returns the stored field, so the rebuilt manager keeps the current ear
                // side.
                testManager.EarSide = Earside;

                if( con != null )
                {
                    testManager.SetIGeneralHardware( con.GetIGeneralHardware() );
                }

                InitAllTests();

                isManualMode = false;
                hasBeenInManualMode = false;
                viewState = TitanViewState.EditView;
                // Observers are told about the restored protocol before its test data is reloaded.
                SettingObserver.Instance().LoadProtocol( currentSettings.name );

                testDataManager.LoadSavedActualSessiontestData();

                // Test n gets the stored data at index n, so the rebuilt test order has to match
                // the order of the snapshot.
                for( int n = 0 ; n < testManager.TestList.Count ; n++ )
                {
                    testManager.TestList[n].SetTestDataFromActual( testDataManager.GetTestData( n ) );
                }

                // The report copy taken with the snapshot becomes the current report again.
                testDataManager.Report = testDataManager.LocaCopyOfsessionReport;
                return true;
            }
            else
            {
                viewState = TitanViewState.EditView;
                testState = TitanTestState.Stoped;
                // Without a snapshot the last protocol is loaded fresh, and false tells the caller
                // nothing was restored.
                LoadSelectedProtocol( ProtocolSettingsHolder.Instance().GetLastProtocolName() );
            }
            return false;
        }

        /// <summary>
        /// Method for Preparing sync data.
        /// </summary>
        /// <param name="session">the generic session</param>
        public void PrepareSyncData( ZenveNo.GeneralHardware.DeviceSync.ISession session )
        {
            // Preview and SyncListening are set before any check, so a null session, missing
            // hardware or another module's session still leave the state in sync listening.
            // Requires con to be set.
            viewState = TitanViewState.PreviewView;
            testState = TitanTestState.SyncListening;
            if( con.GetIGeneralHardware() != null && session != null )
            {
                // Sessions with any other module id are ignored.
                if( (int)session.ModuleId != ImpedanceModuleId )
                {
                    return;
                }

                if( viewState == TitanViewState.EditView )
                {
                    testManager.Stop();
                }

                // Builds the system from the session's setup and hands the session to
                // SystemCreator.
                PrepareSyncDataSystem( session );
            }
        }

        /// <summary>
        /// Method for preparing a sync data for a change side command.
        /// </summary>
        /// <param name="suiteEarSide">the suite earside</param>
        public void PrepareSyncDataChangeSide( ZenveNo.GeneralHardware.DeviceSync.Side suiteEarSide )
        {
            // Writes the field directly, bypassing the Earside setter; testManager gets the side
            // through its own sync method.
            earSide = ConvertSuiteEarSideToImpEarSide( suiteEarSide );
            testManager.PrepareSyncDataChangeSide( earSide );
        }

        /// <summary>
        /// Used by PrepareSyncData to setup the protocol with settings and session settings.
        /// </summary>
        /// <param name="session">the generic session</param>
        private void PrepareSyncDataSystem( ZenveNo.GeneralHardware.DeviceSync.ISession session )
        {
            // The protocol comes from the Protocol element of the session setup, parsed into fresh
            // settings that become currentSettings without a clone.
            XmlElement elem = XmlHelper.SelectSingleNode( session.Setup, "Protocol" );
            ProtocolSettings protocolSettings = new ProtocolSettings();

            protocolSettings.LoadFromXML( elem );

            currentSettings = protocolSettings;

            currentProtocolName = protocolSettings.name;

            earSide = ConvertSuiteEarSideToImpEarSide( session.Side );
            // Both is mapped to Left, so the system is built for the left ear; Undefined is passed
            // on as it is.
            if( earSide == EarSide.Both )
            {
                earSide = EarSide.Left;
            }

            systemCreator.CreateSystem( ref protocolSettings , ref testManager , ref testDataManager );
            testManager.EarSide = earSide;

            // Without a connection the system is built but gets no hardware and no sync data.
            if( con!=null )
            {
                testManager.SetIGeneralHardware( con.GetIGeneralHardware() );
                systemCreator.PrepareSyncData( session, ref testManager, con.GetIGeneralHardware() );

            }
        }

        /// <summary>
        /// Method for preparing an online session
        /// </summary>
        /// <param name="session">the generic session</param>
        public void PrepareOnlineSession( ZenveNo.GeneralHardware.DeviceSync.ISession session )
        {
            // Runs the same preparation, then marks the session as playing instead of listening;
            // the state changes even when the session was rejected.
            PrepareSyncData( session );
            testState = TitanTestState.SyncPlaying;
            viewState = TitanViewState.PreviewView;
        }

        /// <summary>
        /// Method for disposing everything used between sessions.
        /// </summary>
        public void DisposeAll()
        {
            // Cleans up the views of the current tests, all observer controls and the holder's
            // data; currentSettings itself is kept.
            if( currentSettings!=null && currentSettings.TestsList!=null )
            {
                foreach( TestSettings tSetst in currentSettings.TestsList )
                {
                    tSetst.testView.CleanUp();
                }
            }

            if( TestObserver.Instance()!=null )
            {
                TestObserver.Instance().DisposeAllControlls();
            }

            if( ProtocolSettingsHolder.Instance()!=null )
            {
                ProtocolSettingsHolder.Instance().DisposeAll();
            }
        }

        /// <summary>
        /// changes only the manualmode, then init the tests.
        /// </summary>
        public void SetOnlyManualModeToFalse()
        {
            // Unlike the ManualMode setter, there is no rebuild and no stop of a running manual
            // test; only the flag changes and the tests are reinitialised.
            this.isManualMode = false;

            foreach( Test test in testManager.TestList )
            {
                test.IsManualMode = isManualMode;
            }

            InitAllTests();
        }

        /// <summary>
        /// Method for starting a calibration verification test
        /// </summary>
        public void StartCalibrationVerificationTest()
        {
            // Regular tests are stopped before the calibration check starts.
            StopAllTests();

            // Set on the field directly, so testManager's state is not updated and a temporary
            // overlay stays in effect.
            testState = TitanTestState.Playing;

            CalibrationVerificationTest.Instance().Start();
        }

        /// <summary>
        /// Method for stopping a calibration verification test
        /// </summary>
        public void StopCalibrationVerificationTest()
        {
            // Also bypasses the setter, like the start.
            testState = TitanTestState.Stoped;
            CalibrationVerificationTest.Instance().Stop();
        }

        /// <summary>
        /// Method for converting a suite ear side to a imp ear side
        /// </summary>
        /// <param name="eSide">the earside from suite</param>
        /// <returns>the earside for imp</returns>
        public EarSide ConvertSuiteEarSideToImpEarSide( ZenveNo.GeneralHardware.DeviceSync.Side eSide )
        {
            // Maps each device side to the matching ear side; None and any value not listed give
            // Undefined.
            switch( eSide )
            {
                case ZenveNo.GeneralHardware.DeviceSync.Side.None:
                    return EarSide.Undefined;
                case ZenveNo.GeneralHardware.DeviceSync.Side.Left:
                    return EarSide.Left;
                case ZenveNo.GeneralHardware.DeviceSync.Side.Right:
                    return EarSide.Right;
                case ZenveNo.GeneralHardware.DeviceSync.Side.Both:
                    return EarSide.Both;
                default:
                    return EarSide.Undefined;
            }
        }
        #endregion

        #region Get/Sets

        public string CurrentProtocolName
        {
            get
            {
                // Holds the last name set by a load, restore or sync preparation, even one whose
                // lookup failed.
                return currentProtocolName;
            }
        }

        public IGeneralHardware GetIGeneralHardware()
        {
            // Null when SetHardware has never received a real handle.
            if (con != null)
            {
                return con.GetIGeneralHardware();
            }
            return null;
        }

        /// <summary>
        /// Method for checking if the user is using simulation.
        /// </summary>
        /// <returns>true if yes, false if no</returns>
        public bool IsSimulatiomHardware()
        {
            // No connection counts as simulation.
            if( con == null )
            {
                return true;
            }
            return con.UseSimulation;
        }

        public TitanTestState TestState
        {
            get
            {
                // Returns the predicted state from StartTemporary until the next assignment
                // through this setter.
                if (temporaryChangedTestState)
                {
                    return temporaryTestState;
                }
                else
                {
                    return testState;
                }
            }
            set
            {
                // The setter drops the overlay and mirrors the value to testManager; direct writes
                // to testState elsewhere do neither.
                temporaryChangedTestState = false;
                testState = value;
                testManager.TestState = value;
            }
        }

        public TitanSettingState SettingState
        {

            get
            {
                return settingState;
            }
            set
            {
                // Only stored; nothing in this class reads the value.
                settingState = value;
            }
        }

        public TitanViewState ViewState
        {
            get
            {
                return viewState;
            }
            set
            {
                // Only stored, with no further effect; it does not stop or rebuild tests.
                viewState = value;

            }

        }

        public bool ManualMode
        {
            get
            {
                return isManualMode;
            }
            set
            {
                // ChangeManualMode runs on every assignment, even when the value does not change.
                isManualMode = value;
                ChangeManualMode();
            }
        }

        /// <summary>
        /// Gets whether manual mode is active.
        /// </summary>
		/// <returns>true if in manual mode</returns>
        public bool IsManualMode
        {
            get
            {             
                // Read-only access to the same flag the ManualMode property sets.
                return isManualMode;
            }
        }

        /// <summary>
        /// Sets and gets the index of the current session settings.
        /// </summary>
        public int CurrentSettingsIndex
        {
            get
            {
                return currentSettingsIndex;
            }
            set
            {
                // No range check; -1 is the value for no selection.
                currentSettingsIndex = value;
            }
        }

        /// <summary>
        /// Sets and gets the reference to the current settings.
        /// </summary>
        public ProtocolSettings CurrentSettings
        {
            get
            {
                return currentSettings;
            }
            set
            {
                // Assigning here does not rebuild or reinitialise the tests.
                currentSettings = value;
            }
        }

        public bool IsDirty
        {
            get{
                // Reports whether the session changed since its last load or save.
                return isDirty;
            }
            set{
                isDirty=value;                
            }
        }

        public double NeutralTympLeft
        {
            get
            {
                // Reads the same field as the public neutralTympLeft.
                return neutralTympLeft;
            }
            set
            {
                neutralTympLeft = value;
            }
        }

        public double NeutralTympRight
        {
            get
            {
                // Reads the same field as the public neutralTympRight.
                return neutralTympRight;
            }
            set
            {
                neutralTympRight = value;
            }
        }

        public bool UseSimulation
        {
            get
            {
                // A separate value from the connection's UseSimulation, which IsSimulatiomHardware
                // reads.
                return useSimulation;
            }
            set
            {
                useSimulation = value;
            }
        }

        public bool DisposeAllControlls
        {
            get
            {
                // Read by Load to decide whether old controls are disposed first.
                return disposeAllControlls;
            }
            set
            {
                disposeAllControlls = value;
            }
        }

        public bool HasBeenInManualMode
        {
            get
            {
                // Every load path sets this back to false.
                return hasBeenInManualMode;
            }
            set
            {
                hasBeenInManualMode = value;
            }
        }

        public bool CombinedProtocol
        {
            get
            {
                return isCombinedProtocol;
            }
            set
            {
                // Forwarded to testManager, which sees the combined state as well.
                isCombinedProtocol = value;
                testManager.CombinedProtocol = value;
            }
        }
        #endregion

        #endregion
    }
}
