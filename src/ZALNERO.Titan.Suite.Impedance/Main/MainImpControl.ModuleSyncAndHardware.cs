/*
 * Runs the impedance module's lifecycle, its suite sync and combined-test entry points, its
 * hardware wiring and its reflex, pause and error popups. Activate re-reads session state and
 * print settings and then calls InitAllHardwareConnections. That method fetches each hardware
 * interface only while its field is still null and subscribes to its events. RequestDeactivate and
 * OnClose call ReleaseAllHardwareConnections, which unsubscribes and nulls those fields so the
 * next activation fetches them again. The showingPopup and icloseDialog fields are shared:
 * hardware button handlers ignore presses while a popup is up, or use a press to close the open
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI;
using ZenveNo.ModuleControlInterface;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.DatabaseInterface;
using ISession = ZenveNo.DatabaseInterface.ISession;
using ZenveNo.UI;

using System.Xml.Serialization;
using ImpUIControls;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using DisplayWizard;
using System.IO;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    public partial class MainImpControl : GradientUserControl, IModule, ISettingObserver, ISessionObserver, IModuleSync, ZenveNo.GeneralSuiteAndModuleInterface.IMP.IPressureData, IModuleCombined
    {

        #region ISuiteModule Members
        /// <summary>
        /// Activates this module.
        /// </summary>
        public virtual void Activate()
        {
            // BeginInvoke queues the call on the UI thread and returns at once, so callers on
            // other threads do not wait for activation to finish.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Activate));
                return;
            }

            // In the sync-listening state the session and settings are reloaded before the UI is
            // refreshed. SelectedIndex 0 is set unconditionally, so UpdateSessionsComboBox must
            // leave at least one entry.
            if (logicManager.TestState == TitanTestState.SyncListening)
            {
                logicManager.LoadActualSession();
                LoadSettings();
                UpdateSessionsComboBox();
                UpdateTestButtons();

                sessionComboBox.SelectedIndex = 0;
            }
            else if (logicManager.ViewState != TitanViewState.EditView)
            {
                UpdateSessionsComboBox();
                UpdateTestButtons();
                CheckNewHWMaximalAvailable();
            }

            // Runs on every activation. Each Init method skips an interface whose field is already
            // set, so repeated activations do not subscribe handlers twice.
            InitAllHardwareConnections();

            // An ear change made while the module was inactive only sets this flag. The matching
            // UI update is done here, once, and the flag is cleared first.
            if (earSideChangedWhileInactive)
            {
                earSideChangedWhileInactive = false;
                ChangeEarSideUpdateUIElements(null);
            }

            isActivated = true;

            dataHasBeenSavedFromSaveAndExit = false;

            // Print-to-file options are copied from the suite control on each activation, so
            // changes made in the suite while the module was inactive take effect here.
            printToFileSettings.Path = suiteControl.PrintFilePath;
            printToFileSettings.Enabled = suiteControl.PrintToFileEnable;
            printToFileSettings.OpenAfterCreation = suiteControl.PrintToFileOpenAfterCreation;

            if (suiteControl.PrintToFileEnable)
                printButton.Image = printToFileSettings.PrintIcon;
            else
                printButton.Image = ZenveNo.UI.Properties.Resources.Print_24x24;

            Invalidate();
        }

        private void InitAllHardwareConnections()
        {
            // Hardware is wired only when it exists, reports Connected and has a ConnectionType
            // other than None. Otherwise the background image and start button are left as they
            // were.
            if (logicManager.HasGeneralHardware() == true)
            {
                IGeneralHardware generalHardware = logicManager.GetIGeneralHardware();

                if (generalHardware != null && generalHardware.Connected == true && generalHardware.ConnectionType != ConnectionType.None)
                {
                    InitProbeStatusMonitor(generalHardware);
                    InitShoulderBoxButton(generalHardware);
                    InitSetTestEarOnHW(generalHardware);
                    InitMaximalReader(generalHardware);

                    tableLayoutPicturePanel.BackgroundImage = ZALNERO.Titan.Suite.Impedance.Properties.Resources.titan_200x100_new;
                    UpdateStartbutton();
                }
            }
        }
        /// <summary>
        /// Deactivates this module.
        /// </summary>
        /// <returns></returns>
        public bool RequestDeactivate()
        {
            if (InvokeRequired)
            {
                bool retVal = false;
                // Invoke, unlike BeginInvoke, blocks until the UI thread has run the call, so
                // retVal holds the real answer before it is returned.
                Invoke(new MethodInvoker(delegate() { retVal = RequestDeactivate(); }));
                return retVal;
            }

            bool canDeactivate;
            // Deactivation is refused while a test runs or plays back. Only the accepted path
            // stops all tests and releases the hardware. Focus is requested in both cases.
            if (logicManager.IsRunnig() || (logicManager.TestState == TitanTestState.Playing))
            {
                canDeactivate = false;
            }
            else
            {
                canDeactivate = true;
                logicManager.StopAllTests();
                ReleaseAllHardwareConnections();
            }

            this.Focus();
            return canDeactivate;
        }

        #region IModuleSync Members

        public void GetProtocolSetup(string protocolName, IProtocol protocol)
        {
            logicManager.GetProtocolSetup(protocolName, protocol);
        }

        public void PrepareSyncData(ZenveNo.GeneralHardware.DeviceSync.ISession session)
        {
            // The local save happens only while isActualSessionSaved is false, and the flag is set
            // first. Later calls skip the save and only prepare the sync data.
            if (isActualSessionSaved == false)
            {
                isActualSessionSaved = true;
                logicManager.SaveActualSessionLocal();
            }

            logicManager.PrepareSyncData(session);
        }

        public void PrepareOnlineSession(ZenveNo.GeneralHardware.DeviceSync.ISession session)
        {
            // Unlike PrepareSyncData, this path saves the local session every time and then
            // reloads the settings.
            logicManager.SaveActualSessionLocal();
            logicManager.PrepareSyncData(session);
            LoadSettings();
        }


        /// <summary>
        /// Write-only: setting a side forwards it to the sync preparation and keeps no value here.
        /// </summary>
        public Side CurrentSide
        {
            set
            {
                logicManager.PrepareSyncDataChangeSide(value);
            }
        }


        public void SaveToDatabase(IClient client, DateTime createDate)
        {
            // Nothing is written when no test data exists. After a save, CleanAll empties the test
            // data, so a second call without new measurements creates no session.
            if (TestDataManager.Instance().HasData())
            {
                // The session name is ImpConstants.sessionPreName followed by the current protocol
                // name.
                ZenveNo.DatabaseInterface.ISession session = client.NewSession(ImpConstants.sessionPreName + logicManager.CurrentProtocolName, ModuleId.IMP, createDate);
                logicManager.Save(session);
                session.Save();

                TestDataManager.Instance().CleanAll();
            }
        }

        public IEnumerable<Guid> ProtocolList
        {
            // Iterator: the settings are read when the sequence is enumerated, not when the
            // property is read. new Guid throws FormatException if a stored GUID string is
            // malformed.
            get
            {
                foreach (ProtocolSettings protocol in settingsHolder.ProtocolSettinsgList.Values)
                {
                    if (protocol.IsVisable && !protocol.ContainsWideBand) // only normal protocols  
                        yield return new Guid(protocol.GUID);
                }
            }
        }

        public string GetProtocolName(Guid guid)
        {
            ProtocolSettings protocol = settingsHolder.FindProtocolByGuid(guid);
            // An unknown GUID raises ArgumentException instead of returning null.
            if (protocol == null)
                throw new ArgumentException(guid + " not found");
            return protocol.name;
        }

        public IEnumerable<string> GetTestList(Guid guid)
        {
            // Unlike GetProtocolName, the lookup result is not checked. Because this is an
            // iterator, the lookup and any failure happen only when the caller enumerates the
            // result.
            ProtocolSettings protocol = settingsHolder.FindProtocolByGuid(guid);

            foreach (TestSettings test in protocol.TestsList)
            {
                yield return test.NameSw;
            }
        }

        public void StartTest(Side side, Guid protocolGuid, int testIndex)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate() { StartTest(side, protocolGuid, testIndex); }));
                return;
            }

            // The protocol is looked up on every call but only loaded on the first combined start.
            ProtocolSettings protocol = settingsHolder.FindProtocolByGuid(protocolGuid);

            // Combined runs always use automatic mode, so a manual selection is switched off
            // first.
            if (!radioAuto.Checked)
                radioAuto.Checked = true;


            logicManager.Earside = logicManager.ConvertSuiteEarSideToImpEarSide(side);

            // The first combined start sets up the hardware, ear UI and protocol once and marks
            // the protocol as combined. firstCombinedStart then stays false, so later calls only
            // set the ear and start.
            if (firstCombinedStart == true)
            {
                InitAllHardwareConnections();
                ChangeEarSideUpdateUIElements(null);
                logicManager.LoadSelectedProtocol(protocol);
                logicManager.CombinedProtocol = true;
                firstCombinedStart = false;
            }

            startButton_Click(this, null);
        }

        public void StopTest()
        {
            // StopTest reuses the click handler StartTest uses. Whether it starts or stops depends
            // on the state startButton_Click finds.
            startButton_Click(this, null);
        }

        public bool HasData(int testIndex)
        {
            TestButton button = GetTestButton(testIndex);
            // An index with no button reports no data instead of failing.
            return button == null ? false : button.HasDataChecked;
        }

        public void SendMessageToControls(Object obj)
        {
        }
        public void ClearControl(int testIndex, int subIndex)
        {
        }
        public void OnStartTest(int testIndex, int subIndex)
        {
            MessageHandler.Instance().Report("Running " + testIndex, MessagePriority.Info);
            // Records that the test manager started the test before the start delegate is called.
            testManagerTestStart = true;
            OnStartDelegate(testIndex);
        }
        public void OnDataReady(int p)
        {
        }
        public void OnSubTestStart(int testIndex)
        {
        }

        public void OnTestDone(int testIndex, int subIndex)
        {
            if (InvokeRequired == true)
            {
                BeginInvoke(new MethodInvoker(delegate() { OnTestDone(testIndex, subIndex); }));
                return;
            }

            // onTestDone is true while the done handling runs, including the manual-mode stop
            // below.
            onTestDone = true;

            OnDoneDelegate(testIndex);
            if (isManualSelected)
            {
                // Manual mode stops the matching manual control. A missing setting, a reflex
                // growth test or a null control ends the handling early.
                TestSettings settings = logicManager.GetTestSettings(currentSettingsIndex);

                if (settings == null)
                    return;

                if (settings.Testtype == TestType.ReflexGrowth)
                    return;

                // The list is indexed by currentSettingsIndex, the same index as the settings
                // above, and the cast assumes that slot holds a ManualUserControl.
                ManualSettings.ManualUserControl manUserControl = (ManualSettings.ManualUserControl)manualControlList[currentSettingsIndex];
                if (manUserControl == null)
                    return;

                manUserControl.TestStop();
            }

            onTestDone = false;
        }

        public void OnSubTestDone(int testIndex)
        {
            OnSubTestDoneDelegate(testIndex);
        }
        public void OnTestChange(int testIndex)
        {
        }
        public void OnSettingsChanged(int testIndex, int subIndex)
        {
        }

        #endregion
        #region IModule Members
        /// <summary>
        /// Initializes the usercontrol.
        /// </summary>
        public void InitializeUsercontrol()
        {
        }

        /// <summary>
        /// Called when the module is closed.
        /// </summary>
        public void OnClose()
        {
            // The logic manager is closed before the hardware is released. Clearing isActivated
            // stops shoulder-box presses from starting tests, because that handler checks the
            // flag.
            logicManager.Close();
            ReleaseAllHardwareConnections();
            isActivated = false;
        }

        public void OnChangeSelectedEar(EarSide side)
        {
        }

        #endregion

        #region IModuleCombined Members

        public void Activate(int testIndex)
        {

        }

        public void Deactivate()
        {
            // Only stops tests: the hardware subscriptions stay active, unlike RequestDeactivate
            // and OnClose.
            logicManager.StopAllTests();
        }
        #endregion

        #region Old Serial
        public void SetManualMode(bool isManual)
        {
        }
        public void SetTestIndex(int testIndex)
        {
        }

        public void ShowWarning(int subIndex, string text, int level)
        {
            // Calls from other threads are queued with their three arguments and return at once.
            // The dialog is shown on the UI thread.
            if (this.InvokeRequired)
            {
                ShowWarningDelegate myDel = new ShowWarningDelegate(ShowWarning);
                this.BeginInvoke(myDel, new object[] { subIndex, text, level });
            }
            else
            {
                // While showingPopup is true the F3, ear-change and shoulder-box handlers ignore
                // presses. For test types other than reflex latency and decay no dialog is shown,
                // and the flag is only toggled.
                showingPopup = true;

                int index = subIndex;
                TestSettings settings = logicManager.GetTestSettings(currentSettingsIndex);

                DialogResult diagRetVal = DialogResult.None;

                switch (settings.Testtype)
                {
                    case TestType.ReflexLatency:
                        ReflexLatencySettings reflexLatSett = (ReflexLatencySettings)settings;
                        int detectedLevel = -1;
                        // A subIndex of -1 means no sub-reflex entry, so detectedLevel stays -1.
                        // Otherwise a detected reflex is looked up, and a result of -1 falls back
                        // to the reported level: for example, level 95 and no detection gives
                        // detectedLevel 95.
                        if (index != -1)
                        {
                            detectedLevel = LogicManager.Instance().GetDetectedReflex(logicManager.Earside,
                            reflexLatSett.SubReflexSettingsList[index].Output,
                            reflexLatSett.SubReflexSettingsList[index].Stimulus, TestStopCriteria.Repeatability,
                            5, 80);
                            if (detectedLevel == -1)
                                detectedLevel = level;
                        }

                        // When subIndex is -1 there is no sub-reflex entry, so the reported level
                        // serves as the maximum level.
                        ReflexWarninigDialog warningDialog = new ReflexWarninigDialog(detectedLevel,
                            index != -1 ? StimulusDictionary.GetMaxLevel(reflexLatSett.SubReflexSettingsList[index].Output, reflexLatSett.SubReflexSettingsList[index].Stimulus) : level, TestType.ReflexLatency);

                        warningDialog.SetReflexLevel(level);
                        // icloseDialog holds the open dialog so a shoulder-box press can close it
                        // through CloseDialog. It is cleared once ShowDialog returns.
                        icloseDialog = warningDialog;
                        diagRetVal = warningDialog.ShowDialog();
                        icloseDialog = null;

                        // On OK the chosen intensity goes to the logic manager as a
                        // "SetNewIntensity" info before the test continues. Any other result stops
                        // it, passing the sub index.
                        if (diagRetVal == DialogResult.OK)
                        {
                            ManualReflexDecayTestInfo outinfo = new ManualReflexDecayTestInfo();
                            outinfo.ReflexValue = warningDialog.GetIntensityLevel();
                            outinfo.Description = "SetNewIntensity";
                            logicManager.SetManualTestInfo(currentSettingsIndex, outinfo);
                            logicManager.ContinueTest(currentSettingsIndex);
                        }
                        else
                        {
                            logicManager.NotContinueTest(currentSettingsIndex, index);
                        }
                        break;

                    // Mirrors the latency case with decay settings. Switch sections share one
                    // scope, so detectedLevel, declared in the latency case, is reassigned here.
                    case TestType.ReflexDecay:
                        ReflexDecaySettings decaySett = (ReflexDecaySettings)settings;

                        detectedLevel = -1;
                        if (index != -1)
                        {
                            detectedLevel = LogicManager.Instance().GetDetectedReflex(logicManager.Earside,
                            decaySett.SubReflexSettingsList[index].Output,
                            decaySett.SubReflexSettingsList[index].Stimulus, TestStopCriteria.Repeatability,
                            5, 80);
                            if (detectedLevel == -1)
                                detectedLevel = level;
                        }
                        
                        ReflexWarninigDialog warningDialog2 = new ReflexWarninigDialog(detectedLevel,
                            index != -1 ? StimulusDictionary.GetMaxLevel(decaySett.SubReflexSettingsList[index].Output, decaySett.SubReflexSettingsList[index].Stimulus) : level, TestType.ReflexDecay);

                        warningDialog2.SetReflexLevel(level);
                        icloseDialog = warningDialog2;
                        diagRetVal = warningDialog2.ShowDialog();
                        icloseDialog = null;

                        if (diagRetVal == DialogResult.OK)
                        {
                            ManualReflexDecayTestInfo outinfo = new ManualReflexDecayTestInfo();
                            outinfo.ReflexValue = warningDialog2.GetIntensityLevel();
                            outinfo.Description = "SetNewIntensity";
                            logicManager.SetManualTestInfo(currentSettingsIndex, outinfo);
                            logicManager.ContinueTest(currentSettingsIndex);
                        }
                        else
                        {
                            logicManager.NotContinueTest(currentSettingsIndex, index);
                        }
                        break;
                }
                showingPopup = false;
            }
        }
        #endregion

        #region Inprogress

        public void DoPause(int testIndex, int subtest, int value)
        {
            if (this.InvokeRequired)
            {
                DoPauseDelegate myDel = new DoPauseDelegate(DoPause);
                this.BeginInvoke(myDel, new object[] { testIndex, subtest, value });
            }
            else
            {
                showingPopup = true;
                // CheckForInternalPauseDialogs decides between continuing and stopping.
                // icloseDialog is cleared on both outcomes so later shoulder-box presses no longer
                // target that dialog.
                if (CheckForInternalPauseDialogs(testIndex, subtest, value) == DialogResult.OK)
                {
                    this.icloseDialog = null;
                    logicManager.ContinueTest(testIndex);
                }
                else
                {
                    this.icloseDialog = null;
                    logicManager.NotContinueTest(testIndex, subtest);
                }
                showingPopup = false;
            }
        }

        void ISettingObserver.SettingsChanged()
        {
        }

        #region UpdateControls

        public void LoadProtocol(string selectedTestName)
        {
            // Leak-meter events are removed before the settings are reloaded and added again
            // afterwards, so their registration follows the newly loaded tests.
            ReadProtocolCombo();
            RemoveLeakMeterEvents();
            LoadSettings();

            UpdateControlsByState();
            UpdateEarSelectionButton();
            testObs.ChangeSelectedEar(logicManager.Earside);
            CheckForLicense();
            InitializeAgeSelector();
            UpdateAgeSelection();

            AddLeakMeterEvents();
        }

        private void AddLeakMeterEvents()
        {
            if (logicManager.CurrentSettings == null)
                return;

            // Leak-meter info is registered only in the edit view, and only for reflex growth,
            // reflex threshold, reflex decay and wide-band absorbance tests.
            if (logicManager.ViewState == TitanViewState.EditView)
            {
                for (int i = 0; i < logicManager.CurrentSettings.TestsList.Count; i++)
                {
                    if (logicManager.CurrentSettings.TestsList[i].Testtype == TestType.ReflexGrowth || logicManager.CurrentSettings.TestsList[i].Testtype == TestType.ReflexThreshold || logicManager.CurrentSettings.TestsList[i].Testtype == TestType.ReflexDecay || logicManager.CurrentSettings.TestsList[i].Testtype == TestType.WideBandAbsorbance)
                    {
                        AddLeakMeterEvents(i);
                    }
                }

            }
        }

        private void AddLeakMeterEvents(int currentTIndex)
        {
            if (logicManager.CurrentSettings == null)
                return;

            // The index is range-checked against the tests list, so an out-of-range index does
            // nothing.
            if ((logicManager.ViewState == TitanViewState.EditView) && (currentTIndex >= 0) && (currentTIndex < logicManager.CurrentSettings.TestsList.Count))
            {
                if (logicManager.CurrentSettings.TestsList[currentTIndex].Testtype == TestType.ReflexGrowth || logicManager.CurrentSettings.TestsList[currentTIndex].Testtype == TestType.ReflexThreshold || logicManager.CurrentSettings.TestsList[currentTIndex].Testtype == TestType.ReflexDecay || logicManager.CurrentSettings.TestsList[currentTIndex].Testtype == TestType.WideBandAbsorbance)
                {
                    // The "Add" info carries the leak meter's start and new reflex pressure
                    // levels. It is passed through the LogicManager singleton rather than the
                    // logicManager field.
                    ReflexGrowthTestInfo outinfo = new ReflexGrowthTestInfo();
                    outinfo.TaskDescription = "Add";
                    outinfo.NewReflexPressureLevelDe = leakMeterWrapper.NewReflexPressureLevelDe;
                    outinfo.StartReflexPressureLevelDe = leakMeterWrapper.StartReflexPressureLevelDe;
                    LogicManager.Instance().SetTestInfo(currentTIndex, outinfo);
                }
            }
        }

        private void InitSetTestEarOnHW(IGeneralHardware hardware)
        {
            if (hardware == null)
            {
                return;
            }

            // The ear-setting interface is fetched only once per connection. A hardware without it
            // leaves the field null, so the next activation tries again.
            if (hardware.ConnectionType != ConnectionType.None && this.SetTestEarOnHW == null)
            {
                SetTestEarOnHW = (ISetTestEar)hardware.GetInterface<ISetTestEar>();

                if (SetTestEarOnHW == null) return;

                // Only Right and Left are sent to the hardware. Any other EarSide value sends
                // nothing.
                if (logicManager.Earside == EarSide.Right)
                {
                    SetTestEarOnHW.SetTestEarSide(Ear.Right);
                }
                else if (logicManager.Earside == EarSide.Left)
                {
                    SetTestEarOnHW.SetTestEarSide(Ear.Left);
                }
            }

        }

        private void InitShoulderBoxButton(IGeneralHardware hardware)
        {
            if (hardware == null)
            {
                return;
            }

            if (hardware.ConnectionType != ConnectionType.None)
            {
                // A missing shoulder-box interface returns from the whole method, so the Titan
                // buttons are not fetched on that call either.
                if (this.shoulderBoxButton == null)
                {
                    this.shoulderBoxButton = (IShoulderBoxButton)hardware.GetInterface<IShoulderBoxButton>();

                    if (this.shoulderBoxButton == null) return;

                    this.shoulderBoxButton.ShoulderBoxButtonPushed += new ShoulderBoxButtonPushedDeletage(this.shoulderBoxButton_ShoulderBoxButtonPushed);

                }

                if (this.titanButtons == null)
                {
                    this.titanButtons = (ITitanButtons)hardware.GetInterface<ITitanButtons>();

                    if (this.titanButtons == null) return;

                    this.titanButtons.TitanButtonEarChanged += new TitanButtonEarSidePushedDelegate(this.titanButtons_TitanButtonEarChanged);
                    this.titanButtons.TitanF3ButtonPushed += new TitanF3ButtonPushedDelegate(titanButtons_TitanStartButtonPushed);
                }
            }
        }

        void titanButtons_TitanStartButtonPushed(TitanF3Text textEnum)
        {
            // Manual mode and open popups are checked on the calling thread, before marshalling,
            // so such presses are dropped without touching the UI thread.
            if (this.logicManager.ManualMode || this.showingPopup == true)
                return;

            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(new MethodInvoker(delegate() { titanButtons_TitanStartButtonPushed(textEnum); }));
                return;
            }

            startButton_Click(null, null);
        }

        private void titanButtons_TitanButtonEarChanged(ZenveNo.GeneralHardware.Ear earSide)
        {
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(new MethodInvoker(delegate() { titanButtons_TitanButtonEarChanged(earSide); }));
                return;
            }

            // Ear presses are ignored during playback, while the ear button is disabled, or while
            // a popup is shown.
            if (logicManager.TestState == TitanTestState.Playing || this.earSelectionButton.Enabled == false || showingPopup == true)
                return;


            // The ear toggles only when the hardware's ear differs from the current one. For
            // example, current Right and hardware Left toggles once. The second check then finds
            // the two sides equal and does nothing.
            if (logicManager.Earside == EarSide.Right && earSide == Ear.Left)
            {
                earSelectionButton_Click(null, null);
            }

            if (logicManager.Earside == EarSide.Left && earSide == Ear.Right)
            {
                earSelectionButton_Click(null, null);
            }
        }


        private void shoulderBoxButton_ShoulderBoxButtonPushed()
        {
            if (this.InvokeRequired == true)
            {
                shoulderBoxButtonDelegate myDel = new shoulderBoxButtonDelegate(shoulderBoxButton_ShoulderBoxButtonPushed);
                this.BeginInvoke(myDel);
                return;
            }

            if (showingPopup == true)
                return;

            // With the probe in the ear, measuring, or reporting a stimulus or noise level too
            // high, a press closes an open dialog. With no dialog open, and only while activated,
            // it pushes the ear to the hardware and triggers the start button.
            if (this.probe_Status == ProbeStatus.ProbeTipInEar || this.probe_Status == ProbeStatus.Measuring || this.probe_Status == ProbeStatus.StimulusLevelTooHigh || this.probe_Status == ProbeStatus.BackgroundNoiseTooHigh)
            {
                if (this.icloseDialog == null)
                {
                    if (isActivated == true)
                    {
                        this.OnSetTestEarOnHW();
                        startButton_Click(null, null);
                    }
                }
                else
                {
                    icloseDialog.CloseDialog();
                }
            }
            else if (this.probe_Status == ProbeStatus.NotConnected && !logicManager.IsRunnig())
            {
                if (this.icloseDialog == null)
                {
                    earSelectionButton_Click(null, null);
                }
                else
                {
                    icloseDialog.CloseDialog();
                }
            }
            else if (this.probe_Status == ProbeStatus.NotConnected && logicManager.IsRunnig() == true && isActivated == true)
            {
                startButton_Click(null, null);
            }
        }

        private void InitProbeStatusMonitor(IGeneralHardware hardware)
        {
            if (hardware == null)
            {
                return;
            }


            if (hardware.ConnectionType != ConnectionType.None)
            {
                // The LED interface is only stored. It is not checked for null and is not cleared
                // by ReleaseAllHardwareConnections.
                if (this.ledControl == null)
                {
                    this.ledControl = (ILedControl)hardware.GetInterface<ILedControl>();
                }

                if (this.probeStatusMonitor == null)
                {
                    this.probeStatusMonitor = (IProbeStatusMonitor)hardware.GetInterface<IProbeStatusMonitor>();

                    if (this.probeStatusMonitor == null) return;
                    // The handler is attached and the type set before Start, so status events
                    // raised once monitoring begins reach this control.
                    this.probeStatusMonitor.ProbeStatusEvent += new ProbeStatusDelegate(MainImpControl_ProbeStatusEvent);
                    this.probeStatusMonitor.Type = ProbeStatusType.Standard;
                    this.probeStatusMonitor.Start();
                }
            }
        }

        private void InitMaximalReader(IGeneralHardware hardware)
        {
            if (hardware == null)
            {
                return;
            }

            if (hardware.ConnectionType != ConnectionType.None)
            {
                if (this.maximalReader == null)
                {
                    this.maximalReader = (IMaximalReader)hardware.GetInterface<IMaximalReader>();

                    if (this.maximalReader == null) return;
                    this.maximalReader.NewMaximalsAvailebel += new NewMaximalsAvailebelDelegate(maximalReader_NewMaximalsAvailebel);
                    // HWMaximalConvert is initialised with the reader and the logic manager's
                    // connection type only when the reader is first fetched.
                    HWMaximalConvert.InitHWMaximaler(this.maximalReader, logicManager.GetConnectionType());
                }
            }
        }

        private void maximalReader_NewMaximalsAvailebel(ShoulderBoxStatus ShoulderBoxStatus)
        {
            // Only records the status and raises the flag. Nothing here touches controls, so the
            // handler runs on whichever thread raises the event.
            HWMaximalConvert.NewHWMaximalAvailable = true;
            this.shoulderBoxStatus = ShoulderBoxStatus;
        }

        /// <summary>
        /// Delegates compare equal by target and method, so removing a new delegate instance
        /// detaches the handler added earlier. Each field is nulled so the next
        /// InitAllHardwareConnections fetches it again.
        /// </summary>
        private void ReleaseAllHardwareConnections()
        {
            try
            {
                if (this.probeStatusMonitor != null)
                {
                    this.probeStatusMonitor.Stop();
                    this.probeStatusMonitor.ProbeStatusEvent -= new ProbeStatusDelegate(MainImpControl_ProbeStatusEvent);
                    this.probeStatusMonitor = null;
                }

                if (this.shoulderBoxButton != null)
                {
                    this.shoulderBoxButton.ShoulderBoxButtonPushed -= new ShoulderBoxButtonPushedDeletage(this.shoulderBoxButton_ShoulderBoxButtonPushed);
                    this.shoulderBoxButton = null;
                }

                if (this.maximalReader != null)
                {
                    this.maximalReader.NewMaximalsAvailebel -= new NewMaximalsAvailebelDelegate(maximalReader_NewMaximalsAvailebel);
                    this.maximalReader = null;
                }

                if (this.titanButtons != null)
                {
                    // The F3 text is set back to the module-control start text before the Titan
                    // button handlers are detached.
                    this.titanButtons.F3Text = TitanF3Text.ConductModuleControlStart;
                    this.titanButtons.TitanButtonEarChanged -= new TitanButtonEarSidePushedDelegate(this.titanButtons_TitanButtonEarChanged);
                    this.titanButtons.TitanF3ButtonPushed -= new TitanF3ButtonPushedDelegate(titanButtons_TitanStartButtonPushed);
                    this.titanButtons = null;
                }

                this.SetTestEarOnHW = null;
            }
            catch (System.TimeoutException)
            { }
        }

        void errorHandler_TitanErrorhandlerEvent(Error e)
        {
            if (this.InvokeRequired)
            {
                TitanErrorhandler myDel = new TitanErrorhandler(errorHandler_TitanErrorhandlerEvent);
                this.BeginInvoke(myDel, new object[] { e });
                return;
            }

            showingPopup = true;

            if (e.messagePriority == MessagePriority.UserNotify)
            {
                ImpConstants.IMPMessageBox(this, e.messageString, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Tests are stopped and the message text is translated when there is an error code
                // or the priority is numerically below Error. For example, errorCode 0 at exactly
                // Error skips this block: the box shows the original text and OnTestDone still
                // runs.
                if (e.errorCode != 0 || (int)e.messagePriority < (int)MessagePriority.Error)
                {
                    logicManager.StopAllTests();
                    progressIndicator1.Active = false;
                    UpdateStartbutton();
                    e.messageString = GetErrorTxt(e.errorCode, e.messageString);
                }

                // Only priorities at or below Error show the box and run the test-done handling.
                // Higher values with errorCode 0 show nothing.
                if ((int)e.messagePriority <= (int)MessagePriority.Error)
                {
                    ImpConstants.IMPMessageBox(this, e.messageString, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    OnTestDone(0, 0);
                }
            }

            // Cleared only after the message box closes, so hardware presses stay ignored while it
            // is open.
            showingPopup = false;
        }
        #endregion

        #region ToolStripe Temp
        private void customToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TestProtocolDesignerDialog protocolDesigner = new TestProtocolDesignerDialog(logicManager.GetSuiteControl());
            // The panel exports are passed into the designer and copied back only on OK. A
            // protocol is loaded by name only when the designer's combo box text is not empty.
            protocolDesigner.panelExports = this.PanelExports;
            if (protocolDesigner.ShowDialog() == DialogResult.OK)
            {
                PanelExports = protocolDesigner.panelExports;
                if (protocolDesigner.testComboBox.Text != "")
                    LogicManager.Instance().LoadSelectedProtocol(protocolDesigner.testComboBox.Text);
            }
        }
        #endregion
        #endregion
        #endregion
    }

}
