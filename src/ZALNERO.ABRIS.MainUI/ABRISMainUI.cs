/*
 * Wraps the singleton test manager in a suite module tab. The constructor subscribes to the
 * manager's measurement events, and every handler moves its work onto the UI thread through OnUi
 * before it touches labels, progress controls or the probe LED. The suite then calls Initialize,
 * SetHardware and Activate, and later RequestDeactivate and Close. Initialize must come before
 * saving or printing, because both go through the stored suite. A set of flags (initiated,
 * activated, the two loading guards, paused and sessionSaved) ties button state, combo refills and
 * monitor restarts together. The session combo switches the display between the current session
 * and stored sessions, and the print path gathers the sessions of every module in the suite.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.ABRIS.ABRISTestData;
using ZALNERO.ABRIS.ABRISUIControls;
using ZALNERO.ABRIS.SettingsUI;
using ZALNERO.ABRIS.TestUI;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using HudResources = ZALNERO.ABRIS.HUD.Properties.Resources;
using Resources = ZALNERO.ABRIS.MainUI.Properties.Resources;

namespace ZALNERO.ABRIS.MainUI
{
    /// <summary>
    /// The ABRIS module: its tab in the suite (the control keeps itself in Tag as the IModule) with
    /// the test screen: protocol and ear (left, right or both at once), start and stop, the
    /// electrode impedances and the probe before and during the test, the progress and the
    /// pass/refer result per ear, the sessions (save, and show a stored one) and printing.
    /// </summary>
    public partial class ABRISMainUI : GradientUserControl, IModule
    {
        #region Private data
        /// <summary>
        /// The instance returned by TestManager.Instance(). Every event hooked on it in the
        /// constructor is unhooked again in Dispose.
        /// </summary>
        private readonly TestManager testManager;
        private ISuite suiteControl;
        private IEarSettings earSettings;
        /// <summary>
        /// Only takes effect in Initialize, and only when applyRegionCode was set first, so
        /// SetRegionCode and ApplyRegionCode have to be called before Initialize.
        /// </summary>
        private RegionCode regionCode = RegionCode.Undefined;
        private bool applyRegionCode;
        /// <summary>
        /// Set on the first Activate, so the protocol combo is filled once and not on every return
        /// to the tab.
        /// </summary>
        private bool initiated;
        /// <summary>
        /// True between Activate and a successful RequestDeactivate. The handlers use it so that
        /// the electrode monitor is only restarted while the tab is shown.
        /// </summary>
        private bool activated;
        /// <summary>
        /// Set while the protocol combo is refilled, so that the SelectedIndexChanged events raised
        /// by Clear and SelectedIndex do not load a protocol.
        /// </summary>
        private bool loadingProtocols;
        /// <summary>
        /// Does the same job for the session combo, so a refill does not switch the session being
        /// shown.
        /// </summary>
        private bool loadingSessions;
        /// <summary>
        /// Flipped by the pause button. StartTest and TestEnded clear it, so a new test never
        /// starts paused.
        /// </summary>
        private bool paused;
        /// <summary>
        /// The current session's data is stored (or there is none).
        /// </summary>
        private bool sessionSaved = true;
        /// <summary>
        /// Entry i of this list appears at index i+1 in the session combo, because index 0 is the
        /// current session.
        /// </summary>
        private List<ISession> storedSessions = new List<ISession>();
        /// <summary>
        /// The stored session shown, or null while the current session is shown.
        /// </summary>
        private ISession historicSession;
        /// <summary>
        /// Built from historicSession when a stored session is picked, and always set or cleared
        /// together with it. Display and printing read this Session rather than the database
        /// object.
        /// </summary>
        private Session historicData;
        /// <summary>
        /// Electrode picture data for the current protocol. The paint handler draws nothing while
        /// it or its image is null.
        /// </summary>
        private MainPictureData pictureData;
        /// <summary>
        /// The level shown on the rejection label. ShowProtocol sets it from the protocol and
        /// ChangeRejectionLevel steps it. The stepping looks for it by exact equality in the
        /// protocol's choices array.
        /// </summary>
        private double rejectionLevel;
        #endregion

        #region Constructor

        /// <summary>
        /// Sets the static configuration and suite paths before InitializeComponent, so that
        /// anything created there can already read them.
        /// </summary>
        public ABRISMainUI(Configuration.IConfiguration config)
        {
            // The module's configuration and the suite's paths, read by the settings and dialogs.
            ABRISConfig.ABRISConfig.Configuration = config;
            ABRISConstants.SuiteName = config.SuiteName;
            ABRISConstants.SuiteDataPath = config.SettingsPath;

            testManager = TestManager.Instance();

            InitializeComponent();
            labelInstrumentImage.BackgroundImage = config.HardwareImageDisconnected;
            // Both progress controls need Init before any test data or result is drawn on them.
            abrisProgressControlRight.Init();
            abrisProgressControlLeft.Init();

            Tag = this;

            // These events can fire on the measurement's thread, so each handler goes through
            // OnUi.
            testManager.ElectrodeCheck += testManager_ElectrodeCheck;
            testManager.ProbeCheck += testManager_ProbeCheck;
            testManager.DataReady += testManager_DataReady;
            testManager.EarTestEnded += testManager_EarTestEnded;
            testManager.TestEnded += testManager_TestEnded;
            testManager.Message += ShowMessage;
            testManager.TransducerChange += testManager_TransducerChange;
            testManager.Eeg += testManager_Eeg;
            // Errors reported by the shared message handler end up on the same message label as
            // the test manager's messages.
            MessageHandler.Instance().ErrorHandlerEvent_str += MessageHandler_ErrorHandlerEvent_str;
        }

        /// <summary>
        /// The module stops listening to the (singleton) test manager and message handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on an explicit dispose. Without the unhooking, the singleton test manager and
            // message handler would keep calling handlers on this disposed control.
            if (disposing)
            {
                testManager.ElectrodeCheck -= testManager_ElectrodeCheck;
                testManager.ProbeCheck -= testManager_ProbeCheck;
                testManager.DataReady -= testManager_DataReady;
                testManager.EarTestEnded -= testManager_EarTestEnded;
                testManager.TestEnded -= testManager_TestEnded;
                testManager.Message -= ShowMessage;
                testManager.TransducerChange -= testManager_TransducerChange;
                testManager.Eeg -= testManager_Eeg;
                MessageHandler.Instance().ErrorHandlerEvent_str -= MessageHandler_ErrorHandlerEvent_str;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void MessageHandler_ErrorHandlerEvent_str(string message, ErrorPriority priority)
        {
            ShowMessage(message);
        }

        /// <summary>
        /// Sets the button states before the first activation, for example a disabled Start while
        /// there is no hardware.
        /// </summary>
        private void ABRISMainUI_Load(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        #endregion

        #region IModule Members

        public ModuleId ModuleId
        {
            get { return ModuleId.ABRIS; }
        }

        public string ModuleName
        {
            get { return Resources.String_ABRIS; }
        }

        /// <summary>
        /// Returns null for every T, so the module offers no extra interfaces to the suite.
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            return null;
        }

        /// <summary>
        /// Stores the suite for the database, print and ear-side calls, and passes it to the test
        /// manager.
        /// </summary>
        public void Initialize(ISuite suite)
        {
            suiteControl = suite;
            testManager.SuiteControl = suite;

            if (applyRegionCode)
            {
                testManager.SettingHolderObj.UpdateRegion(regionCode);
            }

            // Refreshes the stored-session list whenever the suite reports it has loaded. OnUi is
            // used because the event may come from another thread.
            suiteControl.SuiteLoaded += (sender, e) => OnUi(UpdateSessionCombo);

            earSettings = suiteControl.GetInterface<IEarSettings>();
            if (earSettings != null)
            {
                // When the suite changes the current ear, the radio buttons follow; SetEar does
                // nothing while a test runs.
                earSettings.CurrentEarSideChanged += side => OnUi(() => SetEar(side));
                SetEar(earSettings.DefaultEarSide);
            }
        }

        /// <summary>
        /// Called from another thread, the method queues itself with BeginInvoke and returns before
        /// the hardware is set. The picture shows disconnected for null hardware, simulation for a
        /// simulated connection, and connected otherwise.
        /// </summary>
        public void SetHardware(IGeneralHardware hardware)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => SetHardware(hardware)));
                return;
            }

            testManager.Hardware = hardware;
            Configuration.IConfiguration config = ABRISConfig.ABRISConfig.Configuration;
            if (hardware == null)
                labelInstrumentImage.BackgroundImage = config.HardwareImageDisconnected;
            else if (hardware.ConnectionType == ConnectionType.Simulated)
                labelInstrumentImage.BackgroundImage = config.HardwareImageSimulation;
            else
                labelInstrumentImage.BackgroundImage = config.HardwareImageConnected;

            // Switching hardware restarts the electrode and probe monitor, but only while the tab
            // is active.
            if (activated)
            {
                StartMonitor();
            }
            UpdateButtons();
        }

        public void SetRegionCode(RegionCode region)
        {
            regionCode = region;
        }

        public bool ApplyRegionCode
        {
            set { applyRegionCode = value; }
        }

        public void Activate()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Activate));
                return;
            }

            // The protocol list is filled on the first activation only. Later changes come through
            // the setup dialog, which refills it itself.
            if (!initiated)
            {
                ReloadProtocolCombo();
                initiated = true;
            }
            activated = true;

            // The stored sessions may have changed while the tab was hidden, so the list is
            // refreshed on every activation.
            UpdateSessionCombo();
            ShowProtocol();
            // The electrode (and probe) check runs while the module is active, before, during and
            // after the tests.
            StartMonitor();
            UpdateButtons();
        }

        public bool RequestDeactivate()
        {
            // Leaving is refused while a test runs.
            if (testManager.IsRunning)
            {
                // Puts focus back on this tab while the suite is refused.
                Focus();
                return false;
            }
            activated = false;
            // The monitor started in Activate is stopped whenever the tab is left.
            testManager.StopMonitor();
            return true;
        }

        public void SaveToDatabase()
        {
            SaveSession();
        }

        /// <summary>
        /// Both conditions are needed. A test that started and was then stopped with no data leaves
        /// sessionSaved false, but there is still nothing to save.
        /// </summary>
        public bool HasUnsavedData
        {
            get { return !sessionSaved && testManager.CurrentSession.HasData(EarSide.Both); }
        }

        /// <summary>
        /// The session shown: a stored one, or the current one made into an unstored database
        /// session; none when the current session has no data.
        /// </summary>
        public IList<ISession> Sessions
        {
            // On each call without a stored session shown, this builds a new, unsaved database
            // session from the current one through the export helpers. PreparePrintWizard reads it
            // for every module.
            get
            {
                List<ISession> list = new List<ISession>();
                if (historicSession != null)
                {
                    list.Add(historicSession);
                }
                else if (testManager.CurrentSession.HasData(EarSide.Both) && suiteControl != null)
                {
                    IExportHelpers exports = suiteControl.Database.GetInterface<IExportHelpers>();
                    ISession session = exports.NewSession(SessionName, ModuleId.ABRIS);
                    testManager.SaveCurrentSession(session);
                    list.Add(session);
                }
                return list;
            }
        }

        public IModuleSync ModuleSync
        {
            get { return null; }
        }

        public void Close()
        {
            // Ends any test and writes the settings back before the module closes.
            testManager.CloseTest();
            testManager.SettingHolderObj.SaveSettings(null);
        }

        #endregion

        #region Test

        private EarSide SelectedEar
        {
            // Right is the fallback whenever neither the left nor the both radio button is
            // checked.
            get
            {
                if (radioButtonLeft.Checked) return EarSide.Left;
                if (radioButtonBoth.Checked) return EarSide.Both;
                return EarSide.Right;
            }
        }

        /// <summary>
        /// Checking a radio button also raises radioButtonEar_CheckedChanged. That handler does not
        /// write the ear back to the suite, because the suite already has it as its current ear. A
        /// side other than the three listed leaves the radios as they are, but the test manager is
        /// still given the checked one.
        /// </summary>
        private void SetEar(EarSide side)
        {
            if (testManager.IsRunning)
            {
                return;
            }
            if (side == EarSide.Left)
                radioButtonLeft.Checked = true;
            else if (side == EarSide.Right)
                radioButtonRight.Checked = true;
            else if (side == EarSide.Both)
                radioButtonBoth.Checked = true;
            testManager.EarSide = SelectedEar;
        }

        /// <summary>
        /// Monitoring needs both a device and a loaded protocol; without either, the call is
        /// skipped quietly.
        /// </summary>
        private void StartMonitor()
        {
            if (testManager.Hardware != null && testManager.SettingHolderObj.ProtocolSettings != null)
            {
                testManager.StartMonitor();
            }
        }

        /// <summary>
        /// Whether the device licenses running a test from the PC with the protocol's stimulus.
        /// </summary>
        private bool TestLicensed
        {
            // Two licenses are needed: PC control, and the one that matches the stimulus. A
            // stimulus type not listed counts as unlicensed.
            get
            {
                ProtocolSettings ps = testManager.SettingHolderObj.ProtocolSettings;
                if (ps == null || !testManager.HasLicense(LicenseType.PC_CONTROLLED))
                {
                    return false;
                }
                switch (ps.Stimulitype)
                {
                    case StimuliType.CLICK: return testManager.HasLicense(LicenseType.CLICK);
                    case StimuliType.CHIRP: return testManager.HasLicense(LicenseType.CHIRP);
                    case StimuliType.HILOCHIRP: return testManager.HasLicense(LicenseType.HILOCHIRP);
                    case StimuliType.NBCHIRP: return testManager.HasLicense(LicenseType.NB_CHIRP);
                    default: return false;
                }
            }
        }

        /// <summary>
        /// One button starts and stops, depending on whether a test runs.
        /// </summary>
        private void startButton1_Click(object sender, EventArgs e)
        {
            if (testManager.IsRunning)
            {
                testManager.StopTest();
                return;
            }
            StartTest();
        }

        /// <summary>
        /// Steps run in order: hardware check, transducer choice, intro guidance, overwrite
        /// confirmation, then start. Cancelling the transducer choice or the overwrite question
        /// leaves nothing started.
        /// </summary>
        private void StartTest()
        {
            if (testManager.Hardware == null)
            {
                ABRISMessage.Show(this, Resources.Str_NoHardware, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            GeneralSettings gs = testManager.SettingHolderObj.GeneralSettings;

            // Without a known transducer the user chooses one first.
            if (gs.LeftTransducer.transducer == TransducerType.Unknown || gs.RightTransducer.transducer == TransducerType.Unknown)
            {
                List<TransducerChoiceEnum> choices = new List<TransducerChoiceEnum>
                {
                    TransducerChoiceEnum.TDH39,
                    TransducerChoiceEnum.EARTONE3A,
                    TransducerChoiceEnum.IOW,
                    TransducerChoiceEnum.EARMUFFIN
                };
                if (!ChooseTransducer(choices))
                {
                    return;
                }
            }

            // The intro guidance before the test.
            if (gs.showIntroductionDialog)
            {
                ShowGuidance();
            }

            EarSide ear = SelectedEar;
            // The user is only asked to overwrite when the chosen ear already holds data. Cancel
            // or closing the box returns without starting.
            if (testManager.CurrentSession.HasData(ear) &&
                ABRISMessage.Show(this, Resources.Str_OverwriteData, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }

            testManager.EarSide = ear;
            if (!testManager.StartTest())
            {
                ABRISMessage.Show(this, Resources.Str_FailedToStart, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // The session now counts as unsaved. UpdateButtons locks the setup controls and turns
            // Start into Stop.
            sessionSaved = false;
            paused = false;
            labelMessage.Text = Resources.Str_Testing;
            ShowSession(testManager.CurrentSession);
            UpdateButtons();
        }

        /// <summary>
        /// Shows the transducer choice; false when nothing was chosen.
        /// </summary>
        private bool ChooseTransducer(List<TransducerChoiceEnum> choices)
        {
            // The lambda sets chosen when the dialog reports a click. ShowDialog blocks, so chosen
            // is read only after the dialog has closed.
            bool chosen = false;
            TransducerChoice dialog = new TransducerChoice();
            dialog.Parent = FindForm();
            dialog.ChoiceList = choices;
            dialog.onTransducerClick += item =>
            {
                testManager.SetTransducer(item);
                chosen = true;
            };
            dialog.ShowDialog(this);
            if (chosen)
            {
                // The monitor is restarted so that it uses the transducer just chosen.
                StartMonitor();
            }
            return chosen;
        }

        private void ShowGuidance()
        {
            GeneralSettings gs = testManager.SettingHolderObj.GeneralSettings;
            IntroDialog intro = new IntroDialog();
            intro.ShowGuidance();
            // The settings are saved when the guidance has left them marked as unsaved.
            if (!gs.isSaved)
            {
                testManager.SettingHolderObj.SaveSettings(null);
            }
        }

        /// <summary>
        /// The button text shows the next action: Resume while paused, Pause while running.
        /// </summary>
        private void pauseButton1_Click(object sender, EventArgs e)
        {
            paused = !paused;
            testManager.PauseTest(paused);
            pauseButton1.Text = paused ? Resources.Str_Resume : Resources.Str_Pause;
        }

        private void iconButtonGuide_Click(object sender, EventArgs e)
        {
            ShowGuidance();
        }

        private void radioButtonEar_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being unchecked as well, so only the newly
            // checked one acts.
            if (((System.Windows.Forms.RadioButton)sender).Checked)
            {
                testManager.EarSide = SelectedEar;
                // A chosen ear is the suite's current ear; one that came from the suite is already it.
                if (earSettings != null && SelectedEar != EarSide.Both && earSettings.CurrentEarSide != SelectedEar)
                {
                    earSettings.CurrentEarSide = SelectedEar;
                }
                if (activated)
                {
                    StartMonitor();
                }
            }
        }

        /// <summary>
        /// The left half (arrow up) raises the rejection level to the protocol's next choice, the
        /// right half (arrow down) lowers it; the new level holds for the running test.
        /// </summary>
        private void centerButtonRejection_ButtonLeftClick(object sender, MouseEventArgs e)
        {
            ChangeRejectionLevel(1);
        }

        private void centerButtonRejection_ButtonRightClick(object sender, MouseEventArgs e)
        {
            ChangeRejectionLevel(-1);
        }

        /// <summary>
        /// Steps through the protocol's array of choices. With choices {10, 20, 40} and level 20,
        /// +1 gives index 2, which is 40; a further +1 gives 3, which is out of range, so nothing
        /// changes. A level that is not in the array gives IndexOf -1, so +1 jumps to the first
        /// choice and -1 is ignored.
        /// </summary>
        private void ChangeRejectionLevel(int step)
        {
            double[] choices = testManager.SettingHolderObj.ProtocolSettings.RejectionLevelChoices;
            int index = Array.IndexOf(choices, rejectionLevel) + step;
            if (index < 0 || index >= choices.Length)
            {
                return;
            }
            rejectionLevel = choices[index];
            testManager.SetRejectionLevel(rejectionLevel);
            ShowRejectionLevel();
        }

        private void ShowRejectionLevel()
        {
            // The label reads the resource text, then ": ± ", the level in invariant format, and
            // µV, for example 40 gives ": ± 40 µV".
            labelRejection.Text = Resources.Str_Rejection + ": \u00b1 " + rejectionLevel.ToString(CultureInfo.InvariantCulture) + " \u00b5V";
        }

        #endregion

        #region Test events (raised on the measurement's thread)

        /// <summary>
        /// Off the UI thread, BeginInvoke queues the method and returns at once. On the UI thread,
        /// the method runs immediately.
        /// </summary>
        private void OnUi(MethodInvoker method)
        {
            if (InvokeRequired)
                BeginInvoke(method);
            else
                method();
        }

        private void ShowMessage(string message)
        {
            OnUi(() => labelMessage.Text = message);
        }

        /// <summary>
        /// Expects at least three entries in each array: index 0 is vertex, 1 is ground and 2 is
        /// mastoid. Invalidate repaints the head picture with the new electrode state.
        /// </summary>
        private void testManager_ElectrodeCheck(int[] impedances, ElectrodeStatus[] status)
        {
            OnUi(() =>
            {
                ShowElectrode(labelElectrode1, Resources.Str_ElectrodeVertex, impedances[0], status[0]);
                ShowElectrode(labelElectrode2, Resources.Str_ElectrodeGround, impedances[1], status[1]);
                ShowElectrode(labelElectrode3, Resources.Str_ElectrodeMastoid, impedances[2], status[2]);
                pictureBoxHead.Invalidate();
            });
        }

        /// <summary>
        /// The value is taken as ohms and shown in kilo-ohms to one decimal, so 5230 becomes "5.2"
        /// followed by the kilo-ohm unit. Zero or below shows "-". A status not listed is shown in
        /// gray.
        /// </summary>
        private static void ShowElectrode(ZenveNo.UI.Label label, string name, int impedance, ElectrodeStatus status)
        {
            string value = impedance > 0
                ? (0.001 * impedance).ToString("0.0", CultureInfo.InvariantCulture) + " " + HudResources.String_KOhm
                : "-";
            label.Text = name + ": " + value;
            switch (status)
            {
                case ElectrodeStatus.Good: label.ForeColor = ABRISConstants.PassColor; break;
                case ElectrodeStatus.High: label.ForeColor = ABRISConstants.WarningColor; break;
                case ElectrodeStatus.Bad: label.ForeColor = Colors.Red; break;
                default: label.ForeColor = Color.Gray; break;
            }
        }

        /// <summary>
        /// Green means the probe is fine, orange means the probe is on the left or right, gray
        /// means unknown, and red is used for any other status. A message from the device is added
        /// after the status text.
        /// </summary>
        private void testManager_ProbeCheck(ABRISProbeStatus status, string message)
        {
            OnUi(() =>
            {
                string text;
                switch (status)
                {
                    case ABRISProbeStatus.OK:
                        statusLEDProbe.StatusColor = StatusLED.StatusColors.Green;
                        text = Resources.Str_ProbeOK;
                        break;
                    case ABRISProbeStatus.LEFT:
                        statusLEDProbe.StatusColor = StatusLED.StatusColors.Orange;
                        text = Resources.Str_ProbeLeft;
                        break;
                    case ABRISProbeStatus.RIGHT:
                        statusLEDProbe.StatusColor = StatusLED.StatusColors.Orange;
                        text = Resources.Str_ProbeRight;
                        break;
                    case ABRISProbeStatus.UNKNOWN:
                        statusLEDProbe.StatusColor = StatusLED.StatusColors.Gray;
                        text = Resources.Str_ProbeUnknown;
                        break;
                    default:
                        statusLEDProbe.StatusColor = StatusLED.StatusColors.Red;
                        text = Resources.Str_ProbeFail;
                        break;
                }
                labelProbeStatus.Text = string.IsNullOrEmpty(message) ? text : text + " - " + message;
            });
        }

        /// <summary>
        /// Any side other than Left goes to the right-ear controls. Elapsed time is the test's
        /// global time in seconds.
        /// </summary>
        private void testManager_DataReady(ReadyData data)
        {
            OnUi(() =>
            {
                EarSide side = (EarSide)data.side;
                ABRISProgressControl progress = side == EarSide.Left ? abrisProgressControlLeft : abrisProgressControlRight;
                progress.SetABRISValue(data.value, data.isLow, data.results);
                (side == EarSide.Left ? labelLeftTime : labelRightTime).Text =
                    Resources.Str_Time + ": " + data.globalTestTime.ToString(CultureInfo.InvariantCulture) + " " + Resources.Str_Seconds;
            });
        }

        /// <summary>
        /// What the EEG of the running test shows: clean (Ok) or the noise that rejected it.
        /// </summary>
        private void testManager_Eeg(EarSide side, double[] samples, ZenveNo.GeneralHardware.ABRIS.NoiseState noise)
        {
            // The noise state is shown through its ToString value.
            OnUi(() => labelEeg.Text = Resources.Str_EEG + ": " + noise);
        }

        /// <summary>
        /// Only the ended ear's result is redrawn. Buttons and the rest of the screen wait for
        /// TestEnded.
        /// </summary>
        private void testManager_EarTestEnded(ABRISTestResult result, EarSide side)
        {
            OnUi(() => ShowResult(side, testManager.CurrentSession));
        }

        /// <summary>
        /// Resets the pause state and its button text, clears the running-test texts, and redraws
        /// both ears from the finished session before the buttons are unlocked.
        /// </summary>
        private void testManager_TestEnded(object sender, EventArgs e)
        {
            OnUi(() =>
            {
                paused = false;
                pauseButton1.Text = Resources.Str_Pause;
                labelMessage.Text = "";
                labelEeg.Text = "";
                ShowSession(testManager.CurrentSession);
                UpdateButtons();
            });
        }

        /// <summary>
        /// The device asks for the transducer among the choices it found.
        /// </summary>
        private void testManager_TransducerChange(List<TransducerChoiceEnum> choices, string message)
        {
            // With one choice it is applied without asking, several open the choice dialog, and an
            // empty list only shows the message.
            OnUi(() =>
            {
                ShowMessage(message);
                if (choices.Count == 1)
                    testManager.SetTransducer(choices[0]);
                else if (choices.Count > 1)
                    ChooseTransducer(choices);
            });
        }

        #endregion

        #region Display

        /// <summary>
        /// Start stays enabled while a test runs so that it can stop the test. Otherwise it needs
        /// the current session shown, hardware and the licenses. While a stored session is shown,
        /// protocol, ear and save are locked.
        /// </summary>
        private void UpdateButtons()
        {
            bool running = testManager.IsRunning;
            bool current = historicSession == null;

            startButton1.Text = running ? Resources.Str_Stop : Resources.Str_Start;
            startButton1.Enabled = running || (current && testManager.Hardware != null && TestLicensed);
            pauseButton1.Enabled = running;
            progressIndicatorTest.Active = running;

            comboBoxProtocols.Enabled = !running && current;
            iconButtonSetup.Enabled = !running;
            radioButtonRight.Enabled = radioButtonLeft.Enabled = radioButtonBoth.Enabled = !running && current;
            comboBoxSessions.Enabled = !running;
            iconButtonSave.Enabled = !running && current && HasUnsavedData;
            iconButtonPrint.Enabled = !running;
            iconButtonGuide.Enabled = !running;
            menuStrip1.Enabled = !running;

            // The rejection arrows only work during a test and only when the protocol allows the
            // level to change.
            bool changeRejection = running && testManager.SettingHolderObj.ProtocolSettings.allowRejectionLevelChange;
            centerButtonRejection.ButtonLeftEnabled = changeRejection;
            centerButtonRejection.ButtonRightEnabled = changeRejection;
        }

        /// <summary>
        /// Shows the protocol of the session shown (a stored session's own, else the current
        /// protocol): name, intensity, rejection level; and the current protocol's electrode picture.
        /// </summary>
        private void ShowProtocol()
        {
            // The details come from a stored session's own protocol when one is shown and it has
            // one, otherwise from the current protocol. With neither, nothing is updated.
            ProtocolSettings ps = (historicData != null ? historicData.GetProtocolSettings() : null) ?? testManager.SettingHolderObj.ProtocolSettings;
            if (ps == null)
            {
                return;
            }
            labelProtocolName.Text = ps.testname;

            string intensity = ps.intensity1.ToString(CultureInfo.InvariantCulture);
            // Two-band stimuli show both intensities when they differ: 35 and 45 become "35/45".
            // Equal values show once.
            if ((ps.Stimulitype == StimuliType.HILOCHIRP || ps.Stimulitype == StimuliType.NBCHIRP) && ps.intensity1 != ps.intensity2)
            {
                intensity += "/" + ps.intensity2.ToString(CultureInfo.InvariantCulture);
            }
            labelIntensity.Text = Resources.Str_Intensity + ": " + intensity + " " + HudResources.String_dBnHL;

            // Reloading the protocol puts back its rejection level, replacing any level changed
            // during a test.
            rejectionLevel = ps.rejectionLevel;
            ShowRejectionLevel();
            centerButtonRejection.Visible = ps.allowRejectionLevelChange;

            pictureData = testManager.SettingHolderObj.GetMainPictureData();
            pictureBoxHead.Image = pictureData.Image;

            // A stored session is drawn by the session combo handler, so only the current session
            // is redrawn here.
            if (historicSession == null)
            {
                ShowSession(testManager.CurrentSession);
            }
        }

        /// <summary>
        /// Shows a session's progress and results per ear, with the stimulus of its protocol (of
        /// the current protocol while the session has none).
        /// </summary>
        private void ShowSession(Session session)
        {
            // A session without its own protocol is drawn with the current protocol's stimulus and
            // bands. With no protocol at all, the controls stay as they are.
            ProtocolSettings ps = session.GetProtocolSettings() ?? testManager.SettingHolderObj.ProtocolSettings;
            if (ps == null)
            {
                return;
            }
            ShowEar(EarSide.Right, session, ps, abrisProgressControlRight, labelRightTime);
            ShowEar(EarSide.Left, session, ps, abrisProgressControlLeft, labelLeftTime);
        }

        /// <summary>
        /// Each ear is cleared and then redrawn from the last point of its data. The last high-band
        /// point gives both its value and the elapsed time, and the low band is added only when it
        /// has points.
        /// </summary>
        private void ShowEar(EarSide side, Session session, ProtocolSettings ps, ABRISProgressControl progress, ZenveNo.UI.Label labelTime)
        {
            progress.InitControl(ps.Stimulitype, ps.NBFrequency1, ps.NBFrequency2, ps.enablePassRefer);
            progress.Clear();
            labelTime.Text = "";

            if (session.HasData(side))
            {
                List<XYPoint> hi = side == EarSide.Left ? session.DataLeftHi : session.DataRightHi;
                List<XYPoint> lo = side == EarSide.Left ? session.DataLeftLo : session.DataRightLo;
                ABRISTestResult result = side == EarSide.Left ? session.LeftResult : session.RightResult;
                progress.SetABRISValue(hi[hi.Count - 1].Y, false, result);
                if (lo.Count > 0)
                {
                    progress.SetABRISValue(lo[lo.Count - 1].Y, true, result);
                }
                labelTime.Text = Resources.Str_Time + ": " + hi[hi.Count - 1].X.ToString(CultureInfo.InvariantCulture) + " " + Resources.Str_Seconds;
            }
            ShowResult(side, session);
        }

        /// <summary>
        /// The ear's result: PASS when every band passed, REFER when a band referred (in the
        /// conditional colour when the other band passed), INCOMPLETE for a stopped test; with
        /// pass/refer turned off in the protocol only that the test is complete.
        /// </summary>
        private void ShowResult(EarSide side, Session session)
        {
            // The panel starts gray and empty, so an ear with no data or an unused result stays
            // blank.
            ZenveNo.UI.Label label = side == EarSide.Left ? labelLeftResult : labelRightResult;
            ZenveNo.UI.Panel panel = side == EarSide.Left ? panelLeftResult : panelRightResult;
            ABRISTestResult result = side == EarSide.Left ? session.LeftResult : session.RightResult;
            ProtocolSettings ps = session.GetProtocolSettings() ?? testManager.SettingHolderObj.ProtocolSettings;

            label.Text = "";
            panel.BackColor = Color.Gray;
            if (!session.HasData(side) || result.Hi_or_both == TestResult.NOT_USED)
            {
                return;
            }

            // Only the HILOCHIRP and NBCHIRP stimuli have two bands. A pass needs both bands to
            // pass, while a refer or incomplete result in either band counts.
            bool twoBands = ps.Stimulitype == StimuliType.HILOCHIRP || ps.Stimulitype == StimuliType.NBCHIRP;
            bool passed = result.Hi_or_both == TestResult.PASS && (!twoBands || result.Lo == TestResult.PASS);
            bool referred = result.Hi_or_both == TestResult.REFER || (twoBands && result.Lo == TestResult.REFER);
            bool incomplete = result.Hi_or_both == TestResult.INCOMPLETE || (twoBands && result.Lo == TestResult.INCOMPLETE);

            // With pass/refer turned off, a finished test shows only the done text, on gray.
            if (!ps.enablePassRefer)
            {
                label.Text = Resources.Str_TestDone;
                return;
            }
            if (passed)
            {
                label.Text = Resources.Str_PASS;
                panel.BackColor = ABRISConstants.PassColor;
            }
            else if (referred)
            {
                label.Text = Resources.Str_REFER;
                // Example: HILOCHIRP with the high band PASS and the low band REFER gives REFER in
                // the conditional colour. Both bands REFER, or any single-band refer, gives the
                // refer colour.
                bool onePassed = twoBands && (result.Hi_or_both == TestResult.PASS || result.Lo == TestResult.PASS);
                panel.BackColor = onePassed ? ABRISConstants.ConditionalPassColor : ABRISConstants.ReferColor;
            }
            else if (incomplete)
            {
                label.Text = Resources.Str_Incomplete;
            }
        }

        /// <summary>
        /// Electrodes are only drawn over a loaded picture.
        /// </summary>
        private void pictureBoxHead_Paint(object sender, PaintEventArgs e)
        {
            if (pictureData == null || pictureData.Image == null)
            {
                return;
            }
            // The electrode positions are on the 70x90 picture; they are drawn on the stretched one.
            e.Graphics.ScaleTransform(pictureBoxHead.Width / 70f, pictureBoxHead.Height / 90f);
            GraphicHelper.PaintElectrodes(pictureData, e.Graphics);
            // The transform is reset so that it does not carry over into later drawing on the same
            // Graphics.
            e.Graphics.ResetTransform();
        }

        #endregion

        #region Protocols

        /// <summary>
        /// Lists only visible protocols. The loaded protocol's index is taken as its position in
        /// that list, and it is selected only when within range; otherwise nothing is selected.
        /// </summary>
        private void ReloadProtocolCombo()
        {
            loadingProtocols = true;
            comboBoxProtocols.Items.Clear();
            SettingHolder settingHolder = testManager.SettingHolderObj;
            foreach (ProtocolSettings ps in settingHolder.GetVisibleProtocols())
            {
                comboBoxProtocols.Items.Add(ps.testname);
            }
            if (settingHolder.ProtocolSettings != null)
            {
                int index = settingHolder.GetProtocolIndex(settingHolder.ProtocolSettings.GUID);
                if (index < comboBoxProtocols.Items.Count)
                {
                    comboBoxProtocols.SelectedIndex = index;
                }
            }
            loadingProtocols = false;
        }

        /// <summary>
        /// The combo index and the visible-protocol list share positions, so the protocol loaded is
        /// the one whose GUID sits at the same index.
        /// </summary>
        private void comboBoxProtocols_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loadingProtocols || comboBoxProtocols.SelectedIndex < 0)
            {
                return;
            }
            SettingHolder settingHolder = testManager.SettingHolderObj;
            settingHolder.LoadProtocol(settingHolder.GetVisibleProtocols()[comboBoxProtocols.SelectedIndex].GUID);
            ShowProtocol();
            if (activated)
            {
                StartMonitor();
            }
            UpdateButtons();
        }

        private void protocolSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingHolder settingHolder = testManager.SettingHolderObj;
            // With no protocol loaded, the dialog is given an empty GUID.
            string guid = settingHolder.ProtocolSettings != null ? settingHolder.ProtocolSettings.GUID : "";
            SettingsDialog dialog = new SettingsDialog(guid);
            dialog.ShowDialog(this);
            // The dialog may have added, hidden or changed protocols, so the list, the details and
            // the monitor are all rebuilt after it closes.
            ReloadProtocolCombo();
            ShowProtocol();
            if (activated)
            {
                StartMonitor();
            }
            UpdateButtons();
        }

        /// <summary>
        /// The monitor is restarted after this setup dialog closes.
        /// </summary>
        private void userGuideSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserGuideSetup dialog = new UserGuideSetup();
            dialog.ShowDialog(this);
            if (activated)
            {
                StartMonitor();
            }
        }

        #endregion

        #region Sessions

        /// <summary>
        /// The name is a fixed prefix followed by the session's protocol name, or the current
        /// protocol's name; with neither, it is the prefix alone.
        /// </summary>
        private string SessionName
        {
            get
            {
                ProtocolSettings ps = testManager.CurrentSession.GetProtocolSettings() ?? testManager.SettingHolderObj.ProtocolSettings;
                return ABRISConstants.sessionPreName + (ps != null ? ps.testname : "");
            }
        }

        /// <summary>
        /// Index 0 is always the current session, and each stored session is listed by its creation
        /// date. If the shown stored session is no longer in the refreshed list, IndexOf gives -1,
        /// the index becomes 0, and the display falls back to the current session.
        /// </summary>
        private void UpdateSessionCombo()
        {
            loadingSessions = true;
            storedSessions = testManager.GetStoredSessions();
            comboBoxSessions.Items.Clear();
            comboBoxSessions.Items.Add(Resources.Str_CurrentSession);
            Configuration.IConfiguration config = ABRISConfig.ABRISConfig.Configuration;
            foreach (ISession session in storedSessions)
            {
                comboBoxSessions.Items.Add(config.SessionDate(session.CreateDate));
            }
            int index = historicSession != null ? storedSessions.IndexOf(historicSession) + 1 : 0;
            // Because loadingSessions is set, this selection does not run the change handler, so
            // the screen is not redrawn here.
            comboBoxSessions.SelectedIndex = index;
            if (index == 0)
            {
                historicSession = null;
                historicData = null;
            }
            loadingSessions = false;
        }

        /// <summary>
        /// The first entry is the current session; the others are the client's stored ABRIS
        /// sessions, shown read-only.
        /// </summary>
        private void comboBoxSessions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the selection events raised by UpdateSessionCombo and by a cleared
            // selection.
            if (loadingSessions || comboBoxSessions.SelectedIndex < 0)
            {
                return;
            }
            if (comboBoxSessions.SelectedIndex == 0)
            {
                historicSession = null;
                historicData = null;
                ShowProtocol();
                ShowSession(testManager.CurrentSession);
            }
            else
            {
                // Subtract 1 because the combo's first entry is the current session.
                historicSession = storedSessions[comboBoxSessions.SelectedIndex - 1];
                historicData = new Session(historicSession);
                ShowProtocol();
                ShowSession(historicData);
            }
            UpdateButtons();
        }

        private void iconButtonSave_Click(object sender, EventArgs e)
        {
            SaveSession();
        }

        /// <summary>
        /// Stores the current session with the suite's current client and starts a new one.
        /// </summary>
        private void SaveSession()
        {
            // Does nothing when the data is already stored, while a test runs, or when the session
            // has no data.
            if (sessionSaved || testManager.IsRunning || !testManager.CurrentSession.HasData(EarSide.Both))
            {
                return;
            }

            // The session is created under the suite's current client, filled from the current
            // test data, and then written.
            IClient client = suiteControl.Database.CurrentClient;
            ISession session = client.NewSession(SessionName, ModuleId.ABRIS, DateTime.Now);
            testManager.SaveCurrentSession(session);
            session.Save();

            sessionSaved = true;
            // After saving, a fresh current session is started and shown, and the save button is
            // disabled again.
            testManager.NewSession();
            historicSession = null;
            historicData = null;
            UpdateSessionCombo();
            ShowSession(testManager.CurrentSession);
            UpdateButtons();
        }

        #endregion

        #region Print

        private Session ShownSession
        {
            // A stored session shown takes priority over the current one.
            get { return historicData ?? testManager.CurrentSession; }
        }

        /// <summary>
        /// The print entries are enabled only when the session shown has data. The template entry
        /// stays enabled.
        /// </summary>
        private void printToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            bool hasData = ShownSession.HasData(EarSide.Both);
            printToolStripMenuItem1.Enabled = hasData;
            printPreviewToolStripMenuItem.Enabled = hasData;
            printToPDFToolStripMenuItem.Enabled = hasData;
        }

        private void printToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Print(PrintMode.Printer);
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print(PrintMode.PrintPreview);
        }

        private void printTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print(PrintMode.PrintLayout);
        }

        private void printToPDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintToFile();
        }

        /// <summary>
        /// The toolbar icon prints without a dialog, or to a PDF file when the suite is set to
        /// print to file.
        /// </summary>
        private void iconButtonPrint_Click(object sender, EventArgs e)
        {
            Print(PrintMode.SilentPrint);
        }

        /// <summary>
        /// Hands the sessions of every module to the print wizard with the template of the shown
        /// session's protocol; a silent print goes to a PDF file when the suite prints to file.
        /// </summary>
        private void Print(PrintMode mode)
        {
            // Nothing is printed before Initialize has stored the suite.
            if (suiteControl == null)
            {
                return;
            }
            if (mode == PrintMode.SilentPrint && suiteControl.PrintToFileEnable)
            {
                PrintToFile();
                return;
            }
            IPrintWizard printWizard = PreparePrintWizard();
            printWizard.Print(mode);
        }

        /// <summary>
        /// Collects the Sessions of every module in the suite, this one included. For this module
        /// that call builds a temporary database session when current data is shown. The template
        /// comes from the shown session's protocol, and is empty when there is no protocol.
        /// </summary>
        private IPrintWizard PreparePrintWizard()
        {
            IPrintWizard printWizard = suiteControl.GetInterface<IPrintWizard>();
            List<ISession> sessions = new List<ISession>();
            foreach (IModule module in suiteControl.Modules)
            {
                if (module.Sessions != null)
                {
                    sessions.AddRange(module.Sessions);
                }
            }
            printWizard.CurrentSessionsList = SessionConverter.ToStringArray(sessions);
            ProtocolSettings ps = ShownSession.GetProtocolSettings() ?? testManager.SettingHolderObj.ProtocolSettings;
            printWizard.TemplateId = ps != null ? ps.printTemplateID : "";
            return printWizard;
        }

        private void PrintToFile()
        {
            if (suiteControl == null)
            {
                return;
            }
            IPrintWizard printWizard = PreparePrintWizard();
            IClient client = suiteControl.Database.CurrentClient;
            // The client name is trimmed so that a missing first or last name leaves no stray
            // space. Without a client, the name is empty.
            string clientName = client != null ? (client.FirstName + " " + client.LastName).Trim() : "";

            // The wait cursor is shown while the PDF is written.
            Cursor.Current = Cursors.WaitCursor;
            string path = printWizard.PrintToFile(suiteControl.PrintFilePath, clientName, FileType.PDF, suiteControl.IsBetaVersion);
            Cursor.Current = Cursors.Default;

            // The file is opened only when the suite asks for it and the wizard returned a path
            // that exists. If the file cannot be opened, a message is shown instead of an
            // exception.
            if (suiteControl.PrintToFileOpenAfterCreation && File.Exists(path))
            {
                try
                {
                    Process.Start(path);
                }
                catch
                {
                    ABRISMessage.Show(this, Resources.Str_UnableToReadPDF, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without a suite, the About entry does nothing.
            if (suiteControl != null)
            {
                suiteControl.AboutSuite();
            }
        }

        #endregion
    }
}
