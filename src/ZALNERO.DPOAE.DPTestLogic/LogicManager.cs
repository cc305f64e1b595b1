using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Configuration;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.OAE;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface.IMP;
using ZenveNo.Logic.Tools;
using ZenveNo.ModuleControlInterface;
using ZenveNo.XmlTools;
using ProbeStatus = ZALNERO.DPOAE.DPCommon.ProbeStatus;

namespace ZALNERO.DPOAE.DPTestLogic
{
    /// <summary>
    /// The module's logic: the hardware and its probe monitor and shoulder box, the loaded
    /// protocol and the ear under test, and the runs of the test manager. One shared instance per
    /// process, obtained through Instance().
    /// </summary>
    public class LogicManager
    {
        private static LogicManager instance;

        private IGeneralHardware hardware;
        private IProbeStatusMonitor probeStatusMonitor;
        private IShoulderBoxButton shoulderBoxButton;
        private ProbeStatus lastProbeStatus = ProbeStatus.Undefined;
        private EarSide earSide = EarSide.Right;
        private bool isSimulated;

        #region Events

        /// <summary>
        /// The connection to the hardware was lost.
        /// </summary>
        public event EventHandler HardwareDisconnected;

        public event ProbeStatusChangedHandler ProbeStatusChanged;

        /// <summary>
        /// The last test of a run has finished.
        /// </summary>
        public event ProtocolEndedHandler ProtocolEnded;

        public event ShoulderBoxStatusDelegate ShoulderBoxChanged;

        public event ShoulderBoxButtonPushedDeletage ShoulderBoxButtonPushed;

        #endregion

        #region Lifetime

        protected LogicManager()
        {
            DefaultEar = EarSide.Right;
            GetTestManager.TestDone += OnTestDone;
            GetTestManager.ProbeStatusChanged += OnTestProbeStatusChanged;
            HardwareConnection.Instance().Disconnected += OnHardwareDisconnected;
        }

        public static LogicManager Instance()
        {
            if (instance == null)
            {
                instance = new LogicManager();
            }
            return instance;
        }

        #endregion

        #region Properties

        public SuiteType SuiteType { get; set; }

        public ISuite SuiteControl { get; set; }

        public TestManager GetTestManager
        {
            get { return TestManager.Instance(); }
        }

        public LicenseHolder GetLicense
        {
            get { return LicenseHolder.Instance(); }
        }

        /// <summary>
        /// The hardware the tests measure with; null without a device. Setting it reads the
        /// device's licences and specifications and hands it to every test.
        /// </summary>
        public IGeneralHardware Hardware
        {
            get { return hardware; }
            set
            {
                if (hardware != null && hardware != value)
                {
                    ClearHardwareConnections();
                }
                hardware = value;
                HardwareConnection.Instance().GeneralHardware = value;
                foreach (var test in GetTestManager)
                {
                    test.Hardware = value;
                }
                LicenseHolder.Instance().InitLicenseManager(value);
                InitDeviceSpecifications();
            }
        }

        /// <summary>
        /// The hardware is the simulated device. As in the other modules, a simulated device that
        /// answers for its licences keeps them (see Hardware); one without a connection gets the
        /// simulation licences.
        /// </summary>
        public bool IsSimulated
        {
            get { return isSimulated; }
            set
            {
                isSimulated = value;
                DpSettingsDefaultValues.IsSimulated = value;
                HardwareConnection.Instance().UseSimulation = value;
                if (value && ConnectionType == ConnectionType.None)
                {
                    LicenseHolder.Instance().InitSimulationLicense();
                }
            }
        }

        public ConnectionType ConnectionType
        {
            get { return hardware == null ? ConnectionType.None : hardware.ConnectionType; }
        }

        /// <summary>
        /// The protocol whose tests the test manager holds.
        /// </summary>
        public ProtocolSettings CurrentProtocol { get; set; }

        /// <summary>
        /// The stored protocol a temporary protocol was made from; null while none is in use.
        /// </summary>
        public ProtocolSettings OriginalProtocol { get; set; }

        /// <summary>
        /// The ear under test; the test manager and its tests follow it.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                earSide = value;
                GetTestManager.EarSide = value;
            }
        }

        public EarSide DefaultEar { get; set; }

        public NormCategory SelectedNormCategory { get; set; }

        public NormDataPercentile UpperPercentile { get; set; }

        public NormDataPercentile LowerPercentile { get; set; }

        public bool ShowSimpleView { get; set; }

        /// <summary>
        /// Middle-ear (tympanometric peak) pressure of the ear under test from the suite's pressure
        /// interface; 0 when there is no suite, no interface or no reading.
        /// </summary>
        public double PeakPressure
        {
            get
            {
                if (SuiteControl == null)
                {
                    return 0;
                }
                IPressureData pressureData = SuiteControl.GetInterface<IPressureData>();
                if (pressureData == null)
                {
                    return 0;
                }
                double pressure = pressureData.MiddleEarPressure(EarSide);
                return pressure.Equals(double.NaN) ? 0 : pressure;
            }
        }

        #endregion

        #region Protocols

        /// <summary>
        /// Makes the protocol the current one and gives the test manager one test per protocol
        /// test, in protocol order; null leaves everything as it is.
        /// </summary>
        public void LoadProtocolToTestManager(ProtocolSettings protocolSettings)
        {
            if (protocolSettings == null)
            {
                return;
            }

            CurrentProtocol = protocolSettings;
            // The protocol becomes the current one of the ear under test (the other ear gets a
            // copy while it has none), as the screens read the protocols per ear.
            if (ProtocolSettingsCollection.Instance() != null)
            {
                ProtocolSettingsCollection.Instance().SetProtocolSettings(protocolSettings, EarSide);
            }

            var tests = new List<Test>();
            int index = 0;
            foreach (TestSettings testSettings in protocolSettings.Tests)
            {
                Test test = TestManager.CreateTest(testSettings.CommonSettings.TestType);
                if (test == null)
                {
                    continue;
                }
                test.SetTestSettings(testSettings);
                test.SetTestData(new DPTestData(false, testSettings, testSettings.CommonSettings.TestType, EarSide));
                test.Hardware = hardware;
                test.TestIndex = index++;
                test.AutoRun = testSettings.CommonSettings.AutoRun;
                tests.Add(test);
            }
            GetTestManager.SetTests(tests);
        }

        /// <summary>
        /// Sets the protocol for one ear; it is loaded into the test manager when that ear is the
        /// one under test.
        /// </summary>
        public void LoadProtocolForSpecificEar(ProtocolSettings protocolSettings, EarSide side)
        {
            ProtocolSettingsCollection.Instance().SetProtocolSettings(protocolSettings, side);
            if (side == EarSide)
            {
                LoadProtocolToTestManager(protocolSettings);
            }
        }

        public void AutoRunCheckBoxChanged(int index, bool isChecked)
        {
            GetTestManager[index].AutoRun = isChecked;
        }

        /// <summary>
        /// True when a test marked for auto run already has data of the ear under test in the
        /// current session.
        /// </summary>
        public bool CheckSelectedTestsForData()
        {
            foreach (var test in GetTestManager)
            {
                if (!test.AutoRun)
                {
                    continue;
                }
                TestRecord record = DpSessionManager.Instance().GetTestRecordByName(test.TestSettings.TestName);
                if (record != null && record.HasData(EarSide))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Test runs

        /// <summary>
        /// Starts a run of the tests marked for auto run; their earlier data of the ear under test
        /// is dropped first.
        /// </summary>
        public void Start()
        {
            foreach (var test in GetTestManager)
            {
                if (!test.AutoRun)
                {
                    continue;
                }
                TestRecord record = DpSessionManager.Instance().GetTestRecordByName(test.TestSettings.TestName);
                if (record == null)
                {
                    continue;
                }
                foreach (RecordedData data in record.Data)
                {
                    if (data.Measured.Earside == EarSide)
                    {
                        data.Measured.TestLines.Clear();
                        data.Measured.TestStatus = (int)TestStatus.None;
                    }
                }
            }
            GetTestManager.Start(true);
        }

        /// <summary>
        /// Measures the points added to the current test, keeping its data.
        /// </summary>
        public void Continue()
        {
            if (GetTestManager.CurrentTest != null)
            {
                GetTestManager.RunTest(GetTestManager.CurrentTest);
            }
        }

        public void Stop()
        {
            GetTestManager.Stop();
        }

        public void Pause()
        {
            if (GetTestManager.IsRunning)
            {
                GetTestManager.CurrentTest.Pause();
            }
        }

        public void Resume()
        {
            if (GetTestManager.IsRunning)
            {
                GetTestManager.CurrentTest.Continue();
            }
        }

        public void NextMeasurepoint()
        {
            if (GetTestManager.IsRunning)
            {
                GetTestManager.CurrentTest.GotoNextMeasurepoint();
            }
        }

        public void ResetLevelExceeded()
        {
            if (GetTestManager.IsRunning)
            {
                GetTestManager.CurrentTest.ResetLevelExceeded();
            }
        }

        public void SetRejectionLevel(int level)
        {
            foreach (var test in GetTestManager)
            {
                test.SetRejectionLevel(level);
            }
        }

        public void SetRejectionLevelOff(bool rejectionLevelOff)
        {
            foreach (var test in GetTestManager)
            {
                test.SetRejectionLevelOff(rejectionLevelOff);
            }
        }

        private void OnTestDone(Test test)
        {
            if (!GetTestManager.HasMoreTestsToRun && ProtocolEnded != null)
            {
                ProtocolEnded(CurrentProtocol);
            }
        }

        #endregion

        #region Hardware

        /// <summary>
        /// Starts watching the probe of the hardware; the first status reported is
        /// HardwareStarting.
        /// </summary>
        public void InitProbeStatusMonitor()
        {
            if (hardware == null || probeStatusMonitor != null)
            {
                return;
            }
            probeStatusMonitor = hardware.GetInterface<IProbeStatusMonitor>();
            if (probeStatusMonitor == null)
            {
                return;
            }
            probeStatusMonitor.ProbeStatusEvent += OnProbeStatus;
            probeStatusMonitor.ShoulderBoxStatusEvent += OnShoulderBoxStatus;
            probeStatusMonitor.ProbeDataReady += OnProbeData;
            lastProbeStatus = ProbeStatus.HardwareStarting;
            InvokeProbeStatusChanged(ProbeStatus.HardwareStarting);
            probeStatusMonitor.Start();
        }

        public void InitShoulderBoxButton()
        {
            if (hardware == null || shoulderBoxButton != null)
            {
                return;
            }
            shoulderBoxButton = hardware.GetInterface<IShoulderBoxButton>();
            if (shoulderBoxButton != null)
            {
                shoulderBoxButton.ShoulderBoxButtonPushed += OnShoulderBoxButtonPushed;
            }
        }

        /// <summary>
        /// Stops the probe monitor and lets go of the shoulder box button.
        /// </summary>
        public void ClearHardwareConnections()
        {
            if (probeStatusMonitor != null)
            {
                probeStatusMonitor.ProbeStatusEvent -= OnProbeStatus;
                probeStatusMonitor.ShoulderBoxStatusEvent -= OnShoulderBoxStatus;
                probeStatusMonitor.ProbeDataReady -= OnProbeData;
                probeStatusMonitor.Stop();
                probeStatusMonitor = null;
            }
            if (shoulderBoxButton != null)
            {
                shoulderBoxButton.ShoulderBoxButtonPushed -= OnShoulderBoxButtonPushed;
                shoulderBoxButton = null;
            }
        }

        public void SetTestEarOnHardware()
        {
            if (hardware == null)
            {
                return;
            }
            ISetTestEar setTestEar = hardware.GetInterface<ISetTestEar>();
            if (setTestEar != null)
            {
                setTestEar.SetTestEarSide(EarSide == EarSide.Left ? Ear.Left : Ear.Right);
            }
        }

        /// <summary>
        /// The device's DPOAE specifications become the module's defaults.
        /// </summary>
        public void InitDeviceSpecifications()
        {
            if (hardware == null)
            {
                return;
            }
            IDeviceSpecs deviceSpecs = hardware.GetInterface<IDeviceSpecs>();
            if (deviceSpecs == null)
            {
                return;
            }
            IDPSpecs specs = deviceSpecs.GetSpecifications<IDPSpecs>();
            if (specs == null)
            {
                return;
            }
            DpSettingsDefaultValues.SamplingFrequency = specs.SamplingFrequency;
            DpSettingsDefaultValues.FftLength = specs.FFTlength;
            DpSettingsDefaultValues.FftLengthProbeCheck = specs.FFTlengthProbeCheck;
            DpSettingsDefaultValues.MinFrequency = specs.MinFrequency;
            DpSettingsDefaultValues.MaxFrequency = specs.MaxFrequency;
            DpSettingsDefaultValues.MinLevel = specs.MinLevel;
            DpSettingsDefaultValues.MaxLevel = specs.MaxLevel;
            DpSettingsDefaultValues.BinWidth = specs.BinWidth;
            DpSettingsDefaultValues.MaximumMeasurementPoints = specs.MaximumMeasurementPoints;
            DpSettingsDefaultValues.Maximals = specs.GetMaximals(1);
        }

        /// <summary>
        /// The specifications a stored session was measured with become the module's defaults,
        /// so its data is shown as it was measured. A session stored without them (no sampling
        /// frequency, as the device sync stores it) keeps the current ones.
        /// </summary>
        public void InitSessionSpecifications(Session session)
        {
            GeneralProtocolSettings settings = session.Settings[0].Settings;
            if (settings.SamplingFrequency <= 0)
                return;
            DpSettingsDefaultValues.SamplingFrequency = settings.SamplingFrequency;
            DpSettingsDefaultValues.FftLength = settings.FFTlength;
            DpSettingsDefaultValues.FftLengthProbeCheck = settings.FFTlengthProbeCheck;
            DpSettingsDefaultValues.MinFrequency = settings.MinFrequency;
            DpSettingsDefaultValues.MaxFrequency = settings.MaxFrequency;
            DpSettingsDefaultValues.MinLevel = settings.MinLevel;
            DpSettingsDefaultValues.MaxLevel = settings.MaxLevel;
            DpSettingsDefaultValues.BinWidth = settings.BinWidth;
        }

        private void OnHardwareDisconnected()
        {
            if (HardwareDisconnected != null)
            {
                HardwareDisconnected(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Passes the probe monitor's status on in the module's terms, and only when it changes. A
        /// level that was too high reports LevelNormal once it is not any more; an unknown status
        /// changes nothing.
        /// </summary>
        private void OnProbeStatus(ZenveNo.GeneralHardware.Auxiliary.ProbeStatus status)
        {
            ProbeStatus probeStatus;
            switch (status)
            {
                case ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.NotConnected:
                    probeStatus = ProbeStatus.HardwareError;
                    break;
                case ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.DetectingStimulus:
                    probeStatus = ProbeStatus.Open;
                    break;
                case ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.ProbeTipInEar:
                case ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.Measuring:
                    probeStatus = ProbeStatus.InEar;
                    break;
                case ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.ProbeTipBlocked:
                case ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.ProbeTipCloggged:
                    probeStatus = ProbeStatus.Blocked;
                    break;
                case ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.ProbeTipLeaking:
                    probeStatus = ProbeStatus.Leaking;
                    break;
                case ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.BackgroundNoiseTooHigh:
                    probeStatus = ProbeStatus.TooNoisy;
                    break;
                case ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.StimulusLevelTooHigh:
                    probeStatus = ProbeStatus.LevelExceeded;
                    break;
                case ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.ProbeTypeDisagree:
                    probeStatus = ProbeStatus.CalibrationMissing;
                    break;
                case ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.Unknown:
                    // An unknown status tells nothing about the probe (the ABRIS module shows it
                    // apart from an open probe), so the last known status stays.
                    return;
                default:
                    probeStatus = ProbeStatus.Undefined;
                    break;
            }

            if (probeStatus == lastProbeStatus)
            {
                return;
            }
            if (lastProbeStatus == ProbeStatus.LevelExceeded)
            {
                InvokeProbeStatusChanged(ProbeStatus.LevelNormal);
            }
            lastProbeStatus = probeStatus;
            InvokeProbeStatusChanged(probeStatus);
        }

        /// <summary>
        /// The probe check spectra of the monitor's two channels (dB SPL a bin of the probe check
        /// FFT) go to the current test as its probe check data for the test ear.
        /// </summary>
        private void OnProbeData(double[] channel1, double[] channel2)
        {
            Test test = GetTestManager.CurrentTest;
            if (test == null)
            {
                return;
            }
            var data = new ProbeCheckData(false, test.TestSettings, EarSide);
            foreach (double[] channel in new[] { channel1, channel2 })
            {
                var line = new PCTestLine();
                for (int i = 0; i < channel.Length; i++)
                {
                    line.MeasurementData.Add(new XYPoint(i * (double)DpSettingsDefaultValues.SamplingFrequency / DpSettingsDefaultValues.FftLengthProbeCheck, channel[i]));
                }
                data.DataSet.Add(line);
            }
            test.InvokeProbeDataReady(data);
        }

        private void OnTestProbeStatusChanged(ProbeStatus status)
        {
            InvokeProbeStatusChanged(status);
        }

        private void InvokeProbeStatusChanged(ProbeStatus status)
        {
            if (ProbeStatusChanged != null)
            {
                ProbeStatusChanged(status);
            }
        }

        private void OnShoulderBoxStatus(ShoulderBoxStatus status)
        {
            if (ShoulderBoxChanged != null)
            {
                ShoulderBoxChanged(status);
            }
        }

        private void OnShoulderBoxButtonPushed()
        {
            if (ShoulderBoxButtonPushed != null)
            {
                ShoulderBoxButtonPushed();
            }
        }

        #endregion

        #region Device sync

        public EarSide ConvertSuiteEarSideToImpEarSide(Side side)
        {
            switch (side)
            {
                case Side.Left:
                    return EarSide.Left;
                case Side.Right:
                    return EarSide.Right;
                case Side.Both:
                    return EarSide.Both;
                default:
                    return EarSide.Undefined;
            }
        }

        /// <summary>
        /// Gives the device protocol one test setup per test of the named protocol, each with the
        /// hardware measurement of its test, and the protocol itself as XML in its setup.
        /// </summary>
        public void GetProtocolSetup(string protocolName, IProtocol protocol)
        {
            if (hardware == null || protocol == null)
            {
                return;
            }
            ProtocolSettings protocolSettings = ProtocolSettingsCollection.Instance().GetNamedProtocolSettings(protocolName);
            if (protocolSettings == null)
            {
                return;
            }

            foreach (TestSettings testSettings in protocolSettings.Tests)
            {
                Test test = TestManager.CreateTest(testSettings.CommonSettings.TestType);
                if (test == null)
                {
                    continue;
                }
                test.SetTestSettings(testSettings);
                test.Hardware = hardware;
                List<IMeasurement> measurements = test.InitHardwareMeasurements(false);
                ITestSetup testSetup = protocol.AddTest((int)testSettings.CommonSettings.TestType);
                testSetup.SetHardwareMeasurements(measurements == null ? new IMeasurement[0] : measurements.ToArray());
            }

            var document = new XmlDocument();
            document.LoadXml(Serializer<ProtocolSettings>.GetXml(protocolSettings));
            protocol.Setup.AppendChild(protocol.Setup.OwnerDocument.ImportNode(document.DocumentElement, true));
        }

        /// <summary>
        /// Gives each test data of the device session the hardware measurements of the test at
        /// the same position, which then replay the recorded data; nothing is given when the
        /// session and the loaded protocol differ in their tests.
        /// </summary>
        public void PrepareSyncData(ZenveNo.GeneralHardware.DeviceSync.ISession session)
        {
            if (hardware == null || session.TestData.Count != GetTestManager.Count)
            {
                return;
            }
            for (int i = 0; i < GetTestManager.Count; i++)
            {
                Test test = GetTestManager[i];
                if (session.TestData[i].TestId != (int)test.TestType)
                {
                    throw new Exception("SyncData Error ");
                }
                List<IMeasurement> measurements = test.InitHardwareMeasurements(true);
                session.TestData[i].SetHardwareMeasurements(measurements == null ? new IMeasurement[0] : measurements.ToArray());
            }
        }

        public void PrepareSyncDataChangeSide(Side side)
        {
            EarSide = ConvertSuiteEarSideToImpEarSide(side);
            foreach (var test in GetTestManager)
            {
                test.PrepareSyncDataChangeSide(EarSide);
            }
        }

        #endregion

        #region Printing

        /// <summary>
        /// Writes the norm data licence, the chosen percentiles and category where the print
        /// elements read them; nothing is written without that folder.
        /// </summary>
        public void CreatePrintNormDataSettings()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Evrovex\\Common\\DPOAENormData\\");
            if (!Directory.Exists(path))
            {
                return;
            }

            try
            {
                XmlDocument doc = XmlHelper.CreateDocument("NormDataSettings");
                XmlHelper.AddElement(doc.DocumentElement, "HasLicense", GetLicense.HasLicenseToNormData.ToString(CultureInfo.InvariantCulture).ToLower());
                XmlHelper.AddElement(doc.DocumentElement, "Lower", LowerPercentile.ToString());
                XmlHelper.AddElement(doc.DocumentElement, "Upper", UpperPercentile.ToString());
                XmlHelper.AddElement(doc.DocumentElement, "Category", SelectedNormCategory.ToString());
                doc.Save(path + "NormDataSettings.xml");
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
