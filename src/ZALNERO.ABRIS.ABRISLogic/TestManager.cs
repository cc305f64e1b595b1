using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISTestData;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.License;
using ZenveNo.License.Enumerators;
using ZenveNo.ModuleControlInterface;
using ZenveNo.XmlTools;
using Hw = ZenveNo.GeneralHardware.ABRIS;

namespace ZALNERO.ABRIS.ABRISLogic
{
    /// <summary>
    /// Singleton - the module's logic: the settings, the hardware and its licences, the running
    /// test and the session it fills, and the sessions stored in the suite's database.
    /// </summary>
    public class TestManager
    {
        private static TestManager instance;

        private IGeneralHardware hardware;
        private ABRISTest test;
        private Session currentSession = new Session();
        private EarSide earSide = EarSide.Right;
        private int[] lastImpedances = new int[4];
        /// <summary>
        /// The ears whose end the running test still waits for (2 for both ears).
        /// </summary>
        private int earsRunning;
        /// <summary>
        /// The test has ended: the device's next electrode check is the reading after the test.
        /// </summary>
        private bool electrodesAfterTest;
        private readonly Dictionary<LicenseType, bool> licenses = new Dictionary<LicenseType, bool>();

        public event ABRISTest.ElectrodeCheckDelegate ElectrodeCheck;
        public event ABRISTest.ProbeCheckDelegate ProbeCheck;
        public event ABRISTest.DataReadyDelegate DataReady;
        public event ABRISTest.EndTestDelegate EarTestEnded;
        public event ABRISTest.MessageDelegate Message;
        public event ABRISTest.TransducerChangeDelegate TransducerChange;
        public event ABRISTest.EegDelegate Eeg;
        /// <summary>
        /// Raised when the test has ended on every ear it ran on.
        /// </summary>
        public event EventHandler TestEnded;

        private TestManager()
        {
        }

        public static TestManager Instance()
        {
            if (instance == null)
            {
                instance = new TestManager();
            }
            return instance;
        }

        #region Settings, suite and hardware

        public SettingHolder SettingHolderObj
        {
            get { return SettingHolder.Instance(); }
        }

        public ISuite SuiteControl { get; set; }

        public ABRISHardware HardwareType
        {
            get { return SettingHolderObj.GeneralSettings.HardwareType; }
        }

        public bool IsSimulated
        {
            get { return hardware != null && hardware.ConnectionType == ConnectionType.Simulated; }
        }

        /// <summary>
        /// The device (or its simulation). Setting it ends the test and monitoring of the previous
        /// one and reads the device's ABRIS licences; without hardware nothing is licensed.
        /// </summary>
        public IGeneralHardware Hardware
        {
            get { return hardware; }
            set
            {
                CloseTest();
                hardware = value;
                SettingHolderObj.GeneralSettings.HardwareType = value == null ? ABRISHardware.Undefined : ABRISHardware.Titan;
                ReadLicenses();
            }
        }

        private void ReadLicenses()
        {
            licenses.Clear();
            ILicense license = hardware == null ? null : hardware.GetInterface<ILicense>();
            foreach (LicenseType type in Enum.GetValues(typeof(LicenseType)))
            {
                licenses[type] = license != null && license.IsLicensedGeneral(GeneralTypes.ABRIS, ToGeneralType(type));
            }
        }

        /// <summary>
        /// Whether the device licenses the ABRIS feature (NONE: the ABRIS module itself).
        /// </summary>
        public bool HasLicense(LicenseType type)
        {
            bool licensed;
            return licenses.TryGetValue(type, out licensed) && licensed;
        }

        private static GeneralTypes ToGeneralType(LicenseType type)
        {
            switch (type)
            {
                case LicenseType.CLICK: return GeneralTypes.ABRIS_CLICK;
                case LicenseType.CHIRP: return GeneralTypes.ABRIS_CHIRP;
                case LicenseType.HILOCHIRP: return GeneralTypes.ABRIS_HILOCHIRP;
                case LicenseType.RESIDUAL_NOISE: return GeneralTypes.ABRIS_RESIDUAL_NOISE;
                case LicenseType.WEIGHTING: return GeneralTypes.ABRIS_WEIGHTING;
                case LicenseType.ITENSITY: return GeneralTypes.ABRIS_INTENSITY;
                case LicenseType.TIME_LIMIT: return GeneralTypes.ABRIS_TIME_LIMIT;
                case LicenseType.PC_CONTROLLED: return GeneralTypes.ABRIS_PC_CONTROLLED;
                case LicenseType.NB_CHIRP: return GeneralTypes.ABRIS_NB_CHIRP;
                default: return GeneralTypes.None;
            }
        }

        /// <summary>
        /// Sets both ears to the transducer chosen in the transducer choice dialog and saves the
        /// settings.
        /// </summary>
        public void SetTransducer(TransducerChoiceEnum choice)
        {
            TransducerType transducer;
            switch (choice)
            {
                case TransducerChoiceEnum.TDH39: transducer = TransducerType.TDH39; break;
                case TransducerChoiceEnum.EARTONE3A: transducer = TransducerType.EARABR; break;
                case TransducerChoiceEnum.IOW: transducer = TransducerType.IOW; break;
                case TransducerChoiceEnum.EARMUFFIN: transducer = TransducerType.EarMuffin; break;
                default: transducer = TransducerType.Unknown; break;
            }
            GeneralSettings gs = SettingHolderObj.GeneralSettings;
            gs.LeftTransducer = gs.GetTransducerObj(transducer, EarSide.Left);
            gs.RightTransducer = gs.GetTransducerObj(transducer, EarSide.Right);
            SettingHolderObj.SaveSettings(null);
        }

        #endregion

        #region Test

        public Session CurrentSession
        {
            get { return currentSession; }
        }

        /// <summary>
        /// The ear tested next: Left, Right or Both.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set { earSide = value; }
        }

        public bool IsRunning
        {
            get { return earsRunning > 0; }
        }

        public bool IsMonitoring
        {
            get { return test != null && test.IsMonitoring; }
        }

        /// <summary>
        /// The last electrode impedances (Ohm) measured.
        /// </summary>
        public int[] LastImpedances
        {
            get { return (int[])lastImpedances.Clone(); }
        }

        private ABRISTest Test
        {
            get
            {
                if (test == null && hardware != null)
                {
                    Hw.IABRISMeasurement measurement = hardware.CreateMeasurement<Hw.IABRISMeasurement>();
                    if (measurement != null)
                    {
                        test = new ABRISTest(measurement);
                        test.ElectrodeCheck += OnElectrodeCheck;
                        test.ProbeCheck += OnProbeCheck;
                        test.DataReady += OnDataReady;
                        test.EndTest += OnEndTest;
                        test.Message += OnMessage;
                        test.TransducerChange += OnTransducerChange;
                        test.Eeg += OnEeg;
                    }
                }
                return test;
            }
        }

        /// <summary>
        /// Starts the electrode (and probe) check with the current protocol, or renews its
        /// settings while it runs. False when there is no hardware.
        /// </summary>
        public bool StartMonitor()
        {
            ABRISTest t = Test;
            if (t == null)
            {
                return false;
            }
            if (!IsRunning)
            {
                t.EarSide = earSide;
                t.Setup(SettingHolderObj.ProtocolSettings, SettingHolderObj.GeneralSettings, SettingHolderObj.GetMainPictureData());
            }
            t.StartMonitor();
            return true;
        }

        public void StopMonitor()
        {
            if (test != null && !IsRunning)
            {
                test.StopMonitor();
            }
        }

        /// <summary>
        /// Runs the current protocol on the chosen ear(s); the ear's earlier data in the current
        /// session is replaced. False when no test could start.
        /// </summary>
        public bool StartTest()
        {
            if (IsRunning || !StartMonitor())
            {
                return false;
            }

            GeneralSettings gs = SettingHolderObj.GeneralSettings;
            currentSession.Clear(earSide);
            currentSession.SetProtocolSettings(SettingHolderObj.ProtocolSettings, earSide);
            currentSession.SetTransducers(gs.LeftTransducer.transducer, gs.RightTransducer.transducer);
            currentSession.SetElectrodes(earSide, true, lastImpedances);

            earsRunning = earSide == EarSide.Both ? 2 : 1;
            test.Start();
            return true;
        }

        /// <summary>
        /// Stops the running test by hand. An ear that has no data yet gives no result.
        /// </summary>
        public void StopTest()
        {
            if (!IsRunning)
            {
                return;
            }
            test.Stop(true);
            if (IsRunning)
            {
                earsRunning = 0;
                if (TestEnded != null)
                {
                    TestEnded(this, EventArgs.Empty);
                }
            }
        }

        public void PauseTest(bool pause)
        {
            if (IsRunning)
            {
                test.Pause = pause;
            }
        }

        /// <summary>
        /// A rejection level chosen during the test; it holds for this test only.
        /// </summary>
        public void SetRejectionLevel(double level)
        {
            if (test != null)
            {
                test.SetRejectionLevel(level);
            }
        }

        /// <summary>
        /// Ends test and monitoring; the measurement is made again for the next test.
        /// </summary>
        public void CloseTest()
        {
            if (test == null)
            {
                return;
            }
            StopTest();
            test.StopMonitor();
            test.ElectrodeCheck -= OnElectrodeCheck;
            test.ProbeCheck -= OnProbeCheck;
            test.DataReady -= OnDataReady;
            test.EndTest -= OnEndTest;
            test.Message -= OnMessage;
            test.TransducerChange -= OnTransducerChange;
            test.Eeg -= OnEeg;
            test = null;
        }

        /// <summary>
        /// Starts a new, empty current session.
        /// </summary>
        public void NewSession()
        {
            if (!IsRunning)
            {
                currentSession = new Session();
            }
        }

        private void OnElectrodeCheck(int[] impedances, ElectrodeStatus[] status)
        {
            lastImpedances = (int[])impedances.Clone();
            if (electrodesAfterTest && !IsRunning)
            {
                electrodesAfterTest = false;
                currentSession.SetElectrodes(earSide, false, lastImpedances);
            }
            if (ElectrodeCheck != null)
            {
                ElectrodeCheck(impedances, status);
            }
        }

        private void OnProbeCheck(ABRISProbeStatus status, string message)
        {
            if (ProbeCheck != null)
            {
                ProbeCheck(status, message);
            }
        }

        private void OnDataReady(ReadyData data)
        {
            if (!IsRunning)
            {
                return;
            }
            EarSide side = (EarSide)data.side;
            currentSession.AddData(side, data.isLow, data.time, data.value);
            currentSession.SetResidualNoise(side, data.residual);
            if (DataReady != null)
            {
                DataReady(data);
            }
        }

        private void OnEndTest(ABRISTestResult result, EarSide side)
        {
            if (!IsRunning)
            {
                return;
            }
            currentSession.SetResult(side, result);
            electrodesAfterTest = true;
            earsRunning--;
            if (EarTestEnded != null)
            {
                EarTestEnded(result, side);
            }
            if (earsRunning == 0 && TestEnded != null)
            {
                TestEnded(this, EventArgs.Empty);
            }
        }

        private void OnMessage(string message)
        {
            if (Message != null)
            {
                Message(message);
            }
        }

        private void OnEeg(EarSide side, double[] samples, Hw.NoiseState noise)
        {
            if (IsRunning && Eeg != null)
            {
                Eeg(side, samples, noise);
            }
        }

        private void OnTransducerChange(List<TransducerChoiceEnum> choices, string message)
        {
            if (TransducerChange != null)
            {
                TransducerChange(choices, message);
            }
        }

        #endregion

        #region Sessions

        /// <summary>
        /// Writes the current session into a database session: the settings (with the protocol
        /// named as the last active one) and one test holding the session's data. The caller saves
        /// the database session.
        /// </summary>
        public void SaveCurrentSession(ISession session)
        {
            GeneralSettings gs = SettingHolderObj.GeneralSettings;
            string lastProtocol = gs.lastLoadedProtocolGUID;
            ProtocolSettings ps = currentSession.GetProtocolSettings();
            if (ps != null && ps.GUID.Length > 0)
            {
                gs.lastLoadedProtocolGUID = ps.GUID;
            }
            SettingHolderObj.SaveSettings(session);
            gs.lastLoadedProtocolGUID = lastProtocol;

            XmlDocument data = XmlHelper.CreateDocument("ABRISSession");
            currentSession.SaveToXML(data.DocumentElement);
            ITest t = session.NewTest("ABRIS");
            data.Save(t.Data);
        }

        /// <summary>
        /// The ABRIS sessions of the suite's current client, oldest first.
        /// </summary>
        public List<ISession> GetStoredSessions()
        {
            List<ISession> list = new List<ISession>();
            if (SuiteControl == null || SuiteControl.Database == null || SuiteControl.Database.CurrentClient == null)
            {
                return list;
            }
            list.AddRange(SuiteControl.Database.CurrentClient.GetSessions(ModuleId.ABRIS));
            list.Sort((a, b) => a.CreateDate.CompareTo(b.CreateDate));
            return list;
        }

        #endregion
    }
}
