/*
 * Holds one measurement session: its tests, protocol settings, report text and hardware platform.
 * It also converts that session to and from the stored session records of the database interface.
 * A session is built empty, copied from another session, or loaded from an ISession, whose
 * Settings stream carries an XML document and whose tests each carry their own XML document.
 * SaveToXML writes the tests back as new test records. The loading and copying constructors keep
 * tests and protocolSettings.Tests index-aligned, so each test's Settings is the object the
 * protocol holds at the same position. TestLineSetting describes one frequency band line, with XML
 * save and load and a display name taken from its centre frequency.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using Extensions;
using ZenveNo.DatabaseInterface;
using ZALNERO.TEOAE.TECommon;
using ZenveNo.XmlTools;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.TEOAE.TETestData
{
    /// <summary>
    /// Sessions order by their ISession creation date through CompareTo, and match by creation date
    /// or GUID through IsEqual.
    /// </summary>
    public class TESession : IDisposable, IComparable
    {

        #region constructors


        /// <summary>
        /// A fresh session gets a new GUID but has no ISession, no protocol settings and no tests,
        /// and its creation time is the moment of construction.
        /// </summary>
        public TESession()
        {
            GUID = System.Guid.NewGuid().ToString();
        }


        /// <summary>
        /// Copy constructor
        /// </summary>
        public TESession( TESession ses, bool forceReadOnly )
        {
            // The copy keeps the source GUID, so IsEqual treats the copy and its source as the
            // same session when either lacks an ISession.
            GUID = ses.GUID;
            HardwareType = ses.HardwareType;
            Name = ses.Name;
            PinSpacing = ses.PinSpacing;
            if ( ses.protocolSettings != null )
                protocolSettings = ses.protocolSettings.Copy;
            // Only the copy is made read-only; the source's protocol settings are left unchanged.
            if ( forceReadOnly && protocolSettings != null )
                protocolSettings.ReadOnly = true;
            SetReport( ses.Report );
            foreach ( TETest test in ses.tests )
                tests.Add( test.Copy );
            // The copied tests keep their settings, and the copied protocol holds those same
            // settings, as SetProtocolSettings links them.
            if ( protocolSettings != null )
                for ( int i = 0; i < tests.Count && i < protocolSettings.Tests.Count; i++ )
                    protocolSettings.Tests[ i ] = tests[ i ].Settings;
            createdate = ses.createdate;
            // The ISession reference is shared, not duplicated, so disposing either the copy or
            // the source disposes the same underlying session object.
            ISession = ses.ISession;


            // Only the first test receives the pin spacing and has its bands recalculated, for the
            // left and the right ear, from the first protocol test settings.
            if ( protocolSettings != null && protocolSettings.Tests.Count > 0 )
            {
                tests[ 0 ].PinSpacing = ses.PinSpacing;
                tests[ 0 ].RecalculateBands( protocolSettings.Tests[ 0 ], EarSide.Left );
                tests[ 0 ].RecalculateBands( protocolSettings.Tests[ 0 ], EarSide.Right );
            }
        }



        /// <summary>
        /// The ISession attribute can not be saved/copied when serialized to XML
        /// </summary>
        public TESession( ISession isession )
        {
            // With a null session the object stays empty: GUID, Name, report and protocol settings
            // stay null, and the test list is empty.
            if ( isession == null )
                return;

            ISession = isession;

            ISession.Load();

            // The platform is chosen in order. A missing Platform string falls back to the
            // AlienModuleID property; otherwise the first case-insensitive substring match among
            // titan, eris and eclipse wins. With no match, HardwareType keeps the enum's default
            // value.
            if ( isession.Platform == null && isession.PropertyExists( "AlienModuleID" ) )
            {
                // Workaround: Hijacking attribute AlienModuleID
                if ( (int)isession[ "AlienModuleID" ] == 1441816 )
                    HardwareType = Platform.Titan;
            }
            else if ( isession.Platform != null && ( isession.Platform.ToLower().Contains( "titan" ) ) )
                HardwareType = Platform.Titan;
            else if ( isession.Platform != null && ( isession.Platform.ToLower().Contains( "eris" ) ) )
                HardwareType = Platform.Eris;
            else if ( isession.Platform != null && ( isession.Platform.ToLower().Contains( "eclipse" ) ) )
                HardwareType = Platform.Eclipse;

            XmlDocument doc = XmlHelper.CreateDocument( "Settings" );
            doc.XmlResolver = null;

            // Position is reset before ReadToEnd runs, so the whole Settings stream is read even
            // if it was left at its end by an earlier read.
            StreamReader st = new StreamReader( ISession.Settings );
            ISession.Settings.Position = 0;
            string content = st.ReadToEnd();

            doc.LoadXml( content );

            XmlElement reportEl = XmlHelper.SelectSingleNode( doc.DocumentElement, "Report" );
            // The report is stored base64-encoded inside the Report element and is decoded before
            // being kept.
            SetReport( XmlHelper.Base64Decode( reportEl.InnerText ) );

            GUID = XmlHelper.ReadValue( doc.DocumentElement, "Guid", "" );

            PinSpacing = XmlHelper.ReadValue<double>( doc.DocumentElement, "PinSpacing", 0 );

            XmlElement psEl = XmlHelper.SelectSingleNode( doc.DocumentElement, "Settings" );

            // Protocol settings are rebuilt from the nested Settings element, and the protocol
            // name is taken from the session name after filtering.
            protocolSettings = new ProtocolSettings();
            protocolSettings.isReadOnly = XmlHelper.ReadValue<bool>( psEl, "ReadOnly", false );
            protocolSettings.printTemplateID = XmlHelper.ReadValue( psEl, "PrintTemplateID", "" );
            protocolSettings.Name = TEStatics.FilterProtocolname( isession.Name );
           

            int hi = 0;
            foreach ( ITest test in ISession.Tests )
            {
                XmlDocument testDoc = new XmlDocument();
                testDoc.XmlResolver = null;

                // Each test stream is rewound before loading so that a stream read earlier still
                // parses from its start.
                test.Data.Position = 0;
                testDoc.Load( test.Data );

                XmlElement testEl = testDoc.DocumentElement;
                if ( testEl != null )
                {
                    // PinSpacing must already be read from the settings document at this point,
                    // because each TETest is built with it.
                    TETest teTest = new TETest( testEl, PinSpacing );
                    tests.Add( teTest );
                    // Adding the settings in the same order as the tests keeps index i of both
                    // lists pointing at the same test.
                    protocolSettings.Tests.Add( teTest.Settings );
                }
                hi++;

            }

            // Get name
            Name = isession.Name;
        }

        #endregion

        #region properties

        private List<TETest> tests = new List<TETest>();


        public ISession ISession
        {
            get;
            private set;
        }


        /// <summary>
        /// After Dispose, Tests and ProtocolSettings return null and the ISession, which a copy may
        /// share, is disposed.
        /// </summary>
        public void Dispose()
        {
            if ( tests != null )
                tests.Clear();
            tests = null;

            protocolSettings = null;

            if ( ISession != null )
                ISession.Dispose();
            ISession = null;
        }


        private Platform hardwareType;

        public Platform HardwareType
        {
            get
            {
                return hardwareType;
            }

            set
            {
                hardwareType = value;
            }
        }

        /// <summary>
        /// Global unique ID for this object
        /// </summary>
        public string GUID { get; set; }


        /// <summary>
        /// Name of the session. Can also be retrieved via the ISession object.
        /// </summary>
        public string Name { get; set; }


        public double PinSpacing
        {
            get
            {
                return pinSpacing;
            }

            set
            {
                pinSpacing = value;

            }
        }

        private string report;

        public string Report
        {
            get { return report; }
        }


        /// <summary>
        /// Sets report. Returns true if the report is unchanged.
        /// </summary>
        public bool SetReport( string str )
        {

            // String equality compares content, so setting an equal but separate string still
            // returns true.
            bool sameAsBefore = ( str == report );

            report = str;

            return sameAsBefore;
        }


        public List<TETest> Tests
        {
            get { return tests; }
        }


        /// <summary>
        /// A null ps leaves everything unchanged, including the pin spacing. Otherwise the existing
        /// tests are discarded and one new TETest is built per entry in ps.Tests, and ps itself is
        /// stored, not a copy.
        /// </summary>
        public void SetProtocolSettings( ProtocolSettings ps, EarSide side, double pinspacing )
        {
            if ( ps == null )
                return;

            PinSpacing = pinspacing;

            tests.Clear();
            foreach ( TestSettings test in ps.Tests )
                tests.Add( new TETest( test ) );

            protocolSettings = ps;

        }


        public ProtocolSettings ProtocolSettings
        {
            get { return protocolSettings; }
        }



        /// <summary>
        /// Set at construction and overwritten by the copy constructor and by SaveToXML.
        /// </summary>
        private DateTime createdate = DateTime.Now;


        public DateTime Created
        {
            get { return createdate; }
        }

        #endregion



        #region functions

        private ProtocolSettings protocolSettings;
        private double pinSpacing;





        /// <summary>
        /// Each test is written into a new XML document with a Test root, then saved into the Data
        /// stream of a new test record that the target session creates under the test's name. The
        /// tracking text goes into the record's Settings property only where that property exists.
        /// </summary>
        public void SaveToXML( ISession session, string tracking, bool update )
        {
            foreach ( TETest test in tests )
            {
                XmlDocument doc = XmlHelper.CreateDocument( "Test" );
                test.SaveToXML( (XmlElement)doc.FirstChild );
                ITest iT = session.NewTest( test.Name );
                if ( iT.PropertyExists( "Settings" ) )
                    iT[ "Settings" ] = tracking;

                doc.Save( iT.Data );
            }

            // With update, the creation time follows the target session's CreateDate, which keeps
            // CompareTo and IsEqual consistent with the stored record; otherwise it becomes the
            // current time.
            if ( update )
                createdate = session.CreateDate;
            else
                createdate = DateTime.Now;


        }

        public TESession Copy()
        {
            return new TESession( this, false );
        }


        /// <summary>
        /// An Offline platform reports no data for any side; otherwise the first test with data on
        /// the side ends the search with true.
        /// </summary>
        public bool HasData( EarSide side )
        {
            if ( HardwareType == Platform.Offline )
                return false;

            bool hasData = false;

            foreach ( ZALNERO.TEOAE.TETestData.TETest test in tests )
                if ( test.HasData( side ) )
                {
                    hasData = true;
                    break;
                }

            return hasData;
        }

        public bool HasDataNoSimulationCheck( EarSide side )
        {
            if ( HardwareType == Platform.Offline )
                return false;

            bool hasData = false;

            foreach ( ZALNERO.TEOAE.TETestData.TETest test in tests )
                if ( test.HasData( side ) )
                {
                    hasData = true;
                    break;
                }

            return hasData;
        }


        /// <summary>
        /// Unlike HasData, this ignores the platform and checks only the tests.
        /// </summary>
        public bool HasDataNoHardwareCheck( EarSide side )
        {
            bool hasData = false;

            foreach ( ZALNERO.TEOAE.TETestData.TETest test in tests )
                if ( test.HasData( side ) )
                {
                    hasData = true;
                    break;
                }

            return hasData;
        }


        public void Clear( EarSide side )
        {
            foreach ( TETest test in tests )
            {
                test.Clear( side );
            }

        }


        public ProtocolSettings GetProtocolSettings()
        {
            if ( protocolSettings != null )
                return protocolSettings;

            return null;
        }

        #endregion


        #region comparison




        /// <summary>
        /// Return true if the same (based on createdate)
        /// </summary>
        public bool IsEqual( TESession tobj )
        {
            // When both sessions have an ISession, only the creation dates decide, even if the
            // GUIDs differ; the GUID is compared only when at least one lacks an ISession.
            if ( tobj.ISession != null && ISession != null )
            {
                if ( tobj.ISession.CreateDate == ISession.CreateDate )
                    return true;

                return false;
            }

            if ( tobj.GUID == GUID )
                return true;

            return false;

        }


        public bool HasOverlayableTests( TETest oTest )
        {
            // Sessions without data for EarSide.Both, checked without regard to platform, are
            // never reported as overlayable.
            if ( !HasDataNoHardwareCheck( EarSide.Both ) )
                return false;

            bool hasOverLayableTests = false;

            foreach ( TETest test in Tests )
            {
                if ( oTest.IsOverlayable( test ) )
                {
                    hasOverLayableTests = true;
                    break;
                }

            }

            return hasOverLayableTests;
        }

        #endregion







        // IComparable

        public int CompareTo( object obj )
        {
            if ( obj == null )
                return 1;

            TESession otherTeSes = obj as TESession;
            // The comparison is reversed, so sorting puts the newest session first: a session
            // created before the other one gets a positive result and sorts after it.
            if ( otherTeSes != null && otherTeSes.ISession != null )
                return otherTeSes.ISession.CreateDate.CompareTo( ISession.CreateDate );
            else
                throw new ArgumentException( "Object is not a TESession" );

        }


    }


    /// <summary>
    /// One band line of a test, given by its start, end and centre frequency, exact start and end
    /// frequency, a minimum SNR and a mandatory flag.
    /// </summary>
    public class TestLineSetting
    {

        private string lineName = "-";


        /// <summary>
        /// Default constructor
        /// </summary>
        public TestLineSetting()
        {

        }


        /// <summary>
        /// Copies the given settings
        /// </summary>
        public TestLineSetting( TestLineSetting tls )
        {
            lineName = tls.lineName;
            startFreq = tls.startFreq;
            endFreq = tls.endFreq;
            centerFreq = tls.centerFreq;
            exactStartFreq = tls.exactStartFreq;
            exactEndFreq = tls.exactEndFreq;
            minSNR = tls.minSNR;
            mandatory = tls.mandatory;

            isSaved = tls.isSaved;
        }


        /// <summary>
        /// Returns a new copy.
        /// </summary>
        public TestLineSetting Copy
        {
            get
            {
                return new TestLineSetting( this );
            }
        }



        public string LineName
        {
            get
            {
                // The default name "-" has length 1, so an unnamed line shows its centre frequency
                // text from ToString instead.
                if ( lineName.Length > 1 )
                    return lineName;
                else
                    return ToString();
            }

            set
            {
                lineName = value;
            }
        }


        /// <summary>
        /// Lowest frequency of band
        /// </summary>
        public int StartFrequency
        {
            get
            {
                return startFreq;
            }

            set
            {
                startFreq = value;
            }
        }


        /// <summary>
        /// Highest frequency of band
        /// </summary>
        public int EndFrequency
        {
            get
            {
                return endFreq;
            }

            set
            {
                endFreq = value;
            }
        }

        public int CenterFrequency
        {
            get
            {
                return centerFreq;
            }

            set
            {
                centerFreq = value;
            }
        }


        public int ExactStartFrequency
        {
            get
            {
                return exactStartFreq;
            }

            set
            {
                exactStartFreq = value;
            }
        }

        public int ExactEndFrequency
        {
            get
            {
                return exactEndFreq;
            }

            set
            {
                exactEndFreq = value;
            }
        }



        public int MinSNR
        {
            get
            {
                return minSNR;
            }

            set
            {
                minSNR = value;
            }
        }

        public bool Mandatory
        {
            get
            {
                return mandatory;
            }

            set
            {
                mandatory = value;
            }
        }




        private int startFreq;


        private int endFreq;

        private int centerFreq;

        private int exactStartFreq;
        private int exactEndFreq;


        /// <summary>
        /// A new line starts with a minimum SNR of 6, while LoadFromXML uses 3 when the MinSNR
        /// element is missing.
        /// </summary>
        private int minSNR = 6;
        private bool mandatory = false;


        public override string ToString()
        {
            // A zero centre is replaced by one computed from the exact start and end frequencies
            // and stored in the field, so later reads and SaveToXML see the computed value.
            if ( centerFreq == 0 )
                centerFreq = (int)ZALNERO.TEOAE.TECommon.TEConstants.GetCenter( exactStartFreq, ExactEndFrequency );

            // The frequency is turned from Hz to kHz, rounded to four decimals; for example, a
            // centre of 1500 gives 1.5 before formatting.
            double centerf = Math.Round( (double)( centerFreq ) / ( 1000 ), 4 );

            return centerf.ToString( TEConstants.bandSummaryDecimals );
        }


        private bool isSaved = false;


        /// <summary>
        /// Saves Frequency settings as a subelement to the given element
        /// </summary>
        public void SaveToXML( XmlElement parent )
        {
            XmlElement element = XmlHelper.AddElement( parent, "LineSettings" );
            XmlHelper.AddElement( element, "Name", lineName );
            XmlHelper.AddElement( element, "StartFrequency", startFreq.ToString() );
            XmlHelper.AddElement( element, "EndFrequency", endFreq.ToString() );
            XmlHelper.AddElement( element, "CenterFrequency", centerFreq.ToString() );
            XmlHelper.AddElement( element, "ExactStartFrequency", exactStartFreq.ToString() );
            XmlHelper.AddElement( element, "ExactEndFrequency", exactEndFreq.ToString() );
            XmlHelper.AddElement( element, "MinSNR", minSNR.ToString() );
            // The boolean is written in lower case as "true" or "false".
            XmlHelper.AddElement( element, "Mandatory", mandatory.ToString().ToLower() );

            isSaved = true;
        }

        /// <summary>
        /// Loads Frequency settings from the given frequency element
        /// </summary>
        /// <returns>True if successfull. False otherwise.</returns>
        public bool LoadFromXML( XmlElement element )
        {
            // An element with any other name is rejected, and the current values are left
            // untouched.
            if ( element.Name != "LineSettings" )
                return false;


            lineName = ZenveNo.XmlTools.XmlHelper.ReadValue( element, "Name", "-" );
            startFreq = XmlHelper.ReadValue<int>( element, "StartFrequency", 0 );
            endFreq = XmlHelper.ReadValue<int>( element, "EndFrequency", 0 );
            centerFreq = XmlHelper.ReadValue<int>( element, "CenterFrequency", 0 );
            exactStartFreq = XmlHelper.ReadValue<int>( element, "ExactStartFrequency", 0 );
            exactEndFreq = XmlHelper.ReadValue<int>( element, "ExactEndFrequency", 0 );
            minSNR = XmlHelper.ReadValue<int>( element, "MinSNR", 3 );
            mandatory = XmlHelper.ReadValue<bool>( element, "Mandatory", false );

            // The line counts as saved after a successful load as well as after a save, and the
            // copy constructor carries this flag over.
            isSaved = true;

            return true;
        }




    }


}
