/*
 * Menu, toolbar-button and device-event handlers for the main DPOAE control, as one part of a
 * partial class. Menu handlers open settings dialogs and copy the accepted values into persisted
 * application settings, the graph control and the suite's print-to-file options. Every print
 * request goes through Print, which collects sessions from all suite modules before handing them
 * to the print wizard. Handlers raised by the logic manager or probe hardware may run off the UI
 * thread, so each one re-posts itself with BeginInvoke before touching controls. Shared bool flags
 * such as protocolChanged and selectProtocolIsActive make comboBoxProtocols_SelectedIndexChanged
 * ignore selection changes that another path makes in code.
 */
namespace ZALNERO.DPOAE.DPMainUI
{
    using ZenveNo.DatabaseInterface;
    using ZenveNo.GeneralHardware;
    using ZenveNo.GeneralHardware.Auxiliary;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZenveNo.ModuleControlInterface;
    using ZenveNo.PrintWizard;
    using ZenveNo.Report;
    using ZenveNo.ReportWPF;
    using ZenveNo.UI;
    using ZenveNo.XmlTools;
    using ZALNERO.DPOAE.Data.DPNormData;
    using ZALNERO.DPOAE.Data.DPSettings;
    using ZALNERO.DPOAE.Data.DPTestData;
    using ZALNERO.DPOAE.DPCommon;
    using ProbeStatus = ZALNERO.DPOAE.DPCommon.ProbeStatus;
    using ZALNERO.DPOAE.DPMainUI.Properties;
    using ZALNERO.DPOAE.DPTestLogic;
    using ZALNERO.DPOAE.DPUserGuide;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;

    public partial class DPMainUI : GradientUserControl, IModule, IModuleSync, IModuleCombined
    {
        /// <summary>
        /// Opens the protocol setup dialog. If the current, non-simulated session already holds
        /// data, the user is asked first: Yes saves, No calls CreateTestRecords, and Cancel returns
        /// without opening the dialog. Otherwise, if a temporary protocol is active, the combo box
        /// is moved back to a stored protocol so the dialog does not edit the temporary one.
        /// </summary>
        private void protocolSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result;

            if ((dpSessionManager.AnyTestHasData()) && (dpSessionManager.IsSelectedCurrent()) && (!logicManager.IsSimulated))
            {
                result = ZenveNo.UI.MessageBox.Show(this,
                    Resources.SaveAllDataMessage, DPStatic.MessageCaption,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                if (result == DialogResult.Yes)
                {
                    Save();
                }
                else if (result == DialogResult.No)
                {
                    dpSessionManager.CreateTestRecords();
                }
                else
                {
                    return;
                }
            }
            else if ((LogicManager.Instance().CurrentProtocol != null) && (LogicManager.Instance().CurrentProtocol.Temporary))
            {
                // we need to change to original because we do not want to change temporary protocol
                if (logicManager.OriginalProtocol != null)
                {
                    // Setting SelectedIndex raises comboBoxProtocols_SelectedIndexChanged. If the
                    // original protocol is not in the list, IndexOf gives -1, which clears the
                    // selection, and that handler returns early on -1.
                    comboBoxProtocols.SelectedIndex = comboBoxProtocols.Items.IndexOf(logicManager.OriginalProtocol);
                }
                else
                {
                    comboBoxProtocols.SelectedIndex = 0;
                }
            }

            ZALNERO.DPOAE.DPSettingsUI.ProtocolSetupDialog protocolSetupDialog = new ZALNERO.DPOAE.DPSettingsUI.ProtocolSetupDialog();
            // The dialog result is not checked, so SelectedProtocol is applied below whether or
            // not the dialog was accepted.
            protocolSetupDialog.ShowDialog();
            // protocolChanged makes comboBoxProtocols_SelectedIndexChanged return at once while
            // ProtocolChangedCommonPart updates the combo box, so the change is not handled a
            // second time as a user selection.
            protocolChanged = true;
            ProtocolChangedCommonPart(protocolSetupDialog.SelectedProtocol);
            protocolChanged = false;
        }

        /// <summary>
        /// Opens general setup with the current ear and print-to-file settings. On OK it reloads
        /// norm data and pushes the print-to-file options to the suite. The graph is then refreshed
        /// from the logic manager's norm category and percentiles whatever the result.
        /// </summary>
        private void generalSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ZALNERO.DPOAE.DPSettingsUI.GeneralSetupDialog dialog = new ZALNERO.DPOAE.DPSettingsUI.GeneralSetupDialog();
            dialog.EarSettings = earSettings;
            dialog.PrintToFileSettings = printToFileSettings;
            DialogResult result = dialog.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                InitializeNormData();
                printToFileSettings = dialog.PrintToFileSettings;
                suiteControl.PrintFilePath = printToFileSettings.Path;
                suiteControl.PrintToFileEnable = printToFileSettings.Enabled;
                suiteControl.PrintToFileOpenAfterCreation = printToFileSettings.OpenAfterCreation;

                if (printToFileSettings.Enabled)
                {
                    // The print toolbar button shows the print-to-file icon while printing to file
                    // is enabled, and the normal printer icon otherwise.
                    iconButtonPrint.Image = printToFileSettings.PrintIcon;
                }
                else
                {
                    iconButtonPrint.Image = Resources.Print_24x24;
                }
            }

            // Only an accepted and changed dialog is persisted: the runtime values in
            // DpSettingsDefaultValues and logicManager are written into the saved settings. In
            // every other case the saved settings are copied back, so runtime values changed while
            // the dialog was open are reverted.
            if ((result == DialogResult.OK) && (dialog.IsDirty))
            {
                Properties.Settings.Default.ShowTimeoutIcons = DpSettingsDefaultValues.ShowTimeoutIcons;
                Properties.Settings.Default.ShowAllSessions = DpSettingsDefaultValues.ShowAllSessions;
                Properties.Settings.Default.ShowResidualNoiseReachedIcons = DpSettingsDefaultValues.ShowResidualNoiseReachedIcons;
                Properties.Settings.Default.ShowNoiseStabilityIcons = DpSettingsDefaultValues.ShowNoiseStabilityIcons;
                Properties.Settings.Default.ShowDPCheckmarks = DpSettingsDefaultValues.ShowDPCheckmarks;
                Properties.Settings.Default.SelectedNormCategory = logicManager.SelectedNormCategory;
                Properties.Settings.Default.SelectedUpperPercentile = logicManager.UpperPercentile;
                Properties.Settings.Default.SelectedLowerPercentile = logicManager.LowerPercentile;
                earSettings.DefaultEarSide = logicManager.DefaultEar;
                // The chosen default ear also becomes the current ear at once.
                earSettings.CurrentEarSide = earSettings.DefaultEarSide;
                Properties.Settings.Default.Save();
                CurrentClient_SessionListUpdated();
            }
            else
            {
                DpSettingsDefaultValues.ShowTimeoutIcons = Properties.Settings.Default.ShowTimeoutIcons;
                DpSettingsDefaultValues.ShowAllSessions = Properties.Settings.Default.ShowAllSessions;
                DpSettingsDefaultValues.ShowResidualNoiseReachedIcons = Properties.Settings.Default.ShowResidualNoiseReachedIcons;
                DpSettingsDefaultValues.ShowNoiseStabilityIcons = Properties.Settings.Default.ShowNoiseStabilityIcons;
                DpSettingsDefaultValues.ShowDPCheckmarks = Properties.Settings.Default.ShowDPCheckmarks;
                logicManager.SelectedNormCategory = Properties.Settings.Default.SelectedNormCategory;
                logicManager.UpperPercentile = Properties.Settings.Default.SelectedUpperPercentile;
                logicManager.LowerPercentile = Properties.Settings.Default.SelectedLowerPercentile;
            }

            // Both branches above end here, so the graph always shows the percentiles and norm
            // category the logic manager now holds.
            dpGraphs1.UpperNormDataPercentile = logicManager.UpperPercentile;
            dpGraphs1.LowerNormDataPercentile = logicManager.LowerPercentile;
            dpGraphs1.SelectedNormCategory = logicManager.SelectedNormCategory;
            dpGraphs1.UpdateCurve();
        }

        private void printTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print(PrintMode.PrintLayout);
        }

        private void printToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Print(PrintMode.Printer);
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print(PrintMode.PrintPreview);
        }

        private void printToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Printer, preview and PDF entries are enabled only when at least one test has data.
            // The PDF entry is hidden in every case.
            printToPDFToolStripMenuItem.Enabled = printToolStripMenuItem1.Enabled = printPreviewToolStripMenuItem.Enabled = dpSessionManager.AnyTestHasData();
            printToPDFToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// Gathers the sessions of every suite module, skipping modules with a null list, and gives
        /// them to the print wizard as strings. The template ID comes from the running protocol
        /// when the selected session is current, or else from the first settings entry stored with
        /// the selected session. Nothing happens when suiteControl is null.
        /// </summary>
        private void Print(PrintMode mode)
        {
            if (suiteControl != null)
            {
                IPrintWizard _printWizard = suiteControl.GetInterface<IPrintWizard>();
                List<ISession> sessions = new List<ISession>();

                foreach (IModule module in suiteControl.Modules)
                {
                    if (module.Sessions != null)
                    {
                        sessions.AddRange(module.Sessions);
                    }
                }

                _printWizard.CurrentSessionsList = SessionConverter.ToStringArray(sessions);

                if (DpSessionManager.Instance().IsSelectedCurrent())
                {
                    _printWizard.TemplateId = logicManager.CurrentProtocol.GeneralProtocolSettings.PrintTemplateID;
                }
                else
                {
                    _printWizard.TemplateId = DpSessionManager.Instance().SelectedSession.Settings[0].Settings.PrintTemplateID;
                }

                // Only SilentPrint, sent by the toolbar print button, writes a PDF directly. Every
                // other mode, and SilentPrint when print-to-file is off, goes to the wizard's
                // Print.
                if ((suiteControl.PrintToFileEnable) && (mode == PrintMode.SilentPrint))
                {
                    Cursor.Current = Cursors.WaitCursor;

                    string sessionId = string.Empty;

                    if (currentClient.PropertyExists("Id"))
                    {
                        sessionId = currentClient["Id"].ToString();
                    }

                    // The file name is the client Id and last name, or the Id and first name for a
                    // disk database. With no Id property the string starts with a space, which
                    // Trim removes, leaving only the name.
                    string clientName = sessionId + " " + currentClient.LastName;

                    if (suiteControl.Database.DatabaseType == DatabaseType.DiskDatabase)
                    {
                        clientName = sessionId + " " + currentClient.FirstName;
                    }

                    string path = _printWizard.PrintToFile(suiteControl.PrintFilePath, clientName.Trim(), FileType.PDF, suiteControl.IsBetaVersion);
                    Cursor.Current = Cursors.Arrow;

                    // The PDF is opened with the program the shell associates with it, and only
                    // when the file exists. If no program can open it, the exception becomes an
                    // information message.
                    if ((suiteControl.PrintToFileOpenAfterCreation) && (File.Exists(path)))
                    {
                        try
                        {
                            Process.Start(path);
                        }
                        catch
                        {
                            ZenveNo.UI.MessageBox.Show(
                                this,
                                Resources.String_UnableToReadPDF,
                                DPStatic.MessageCaption,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }
                    }
                }
                else
                {
                    _printWizard.Print(mode);
                }
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogicManager.Instance().SuiteControl.AboutSuite();
        }

        private void temporarySetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnterTemporarySetup();
        }

        /// <summary>
        /// After an accepted norm data dialog, saves the Guid of the collection TestManager now
        /// returns for the empty key, or an empty string if it returns none. The graph gets the
        /// current norm data even when the dialog is cancelled.
        /// </summary>
        private void normDataSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ZALNERO.DPOAE.DPSettingsUI.NormDataSetupDialog dialog = new ZALNERO.DPOAE.DPSettingsUI.NormDataSetupDialog();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string normDataSet = string.Empty;
                DPNormDataCollection testNormData = (DPNormDataCollection)TestManager.Instance().GetNormData(string.Empty);

                if (testNormData != null)
                {
                    normDataSet = testNormData.Guid;
                }

                Properties.Settings.Default.SelectedNormDataSetGuid = normDataSet;
                Properties.Settings.Default.Save();
                Properties.Settings.Default.Reload();
            }

            dpGraphs1.NormData = TestManager.Instance().GetNormData(string.Empty);
        }

        private void changePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            passwordProtection.ShowPasswordDialog();
        }

        private void unlockProtectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            passwordProtection.ShowUnlockDialog();
        }

        private void menuToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Template setup is shown only when the license allows viewing template data and the
            // configuration has online mode.
            templateSetupToolStripMenuItem.Visible = LogicManager.Instance().GetLicense.HasLicenseToViewTemplateData && DPConfig.DPConfig.Configuration.HasOnlineMode;
        }
        
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Export();
        }

        private void iconButtonGuide_Click(object sender, EventArgs e)
        {
            // Toolbar icon handlers ignore clicks with any mouse button other than the left one. A
            // null e, as sent by code, or a non-mouse EventArgs, as sent by the keyboard, passes
            // through.
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && ((e as MouseEventArgs).Button != MouseButtons.Left))
            {
                return;
            }

            UserGuideDialog guide = new UserGuideDialog()
            {
                ShowUserGuideAtStartup = Properties.Settings.Default.ShowUserGuide
            };

            guide.ShowDialog(this);
            // Persists the user's choice about showing the guide at startup, then reloads the
            // settings.
            Properties.Settings.Default.ShowUserGuide = guide.ShowUserGuideAtStartup;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }

        private void iconButtonCurrentSession_Click(object sender, EventArgs e)
        {
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && ((e as MouseEventArgs).Button != MouseButtons.Left))
            {
                return;
            }

            SelectCurrentSession();
        }

        /// <summary>
        /// Opens the report of the selected session in an editor, using the first settings entry.
        /// The template XML is loaded from the module data path, then from the working directory,
        /// and otherwise starts as an empty ReportTemplate root.
        /// </summary>
        private void iconButtonReport_Click(object sender, EventArgs e)
        {
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && ((e as MouseEventArgs).Button != MouseButtons.Left))
            {
                return;
            }

            XmlDocument document = XmlHelper.CreateDocument("ReportTemplate");

            if (File.Exists(DpSettingsDefaultValues.ModuleDataPath + "Templates.xml"))
            {
                document.Load(DpSettingsDefaultValues.ModuleDataPath + "Templates.xml");
            }
            else if (File.Exists("Templates.xml"))
            {
                document.Load("Templates.xml");
            }

            Session session = DpSessionManager.Instance().SelectedSession;
            // A null report is treated as empty, so the HTML test below and the editors always get
            // a string.
            string report = session.Settings[0].Report;
            
            if (report == null)
            {
                report = string.Empty;
            }

            bool isReadOnlyReport = IsReadOnlyReport();

            string newReport;

            // A report with HTML markup anywhere, including the start, opens in the legacy editor.
            // Anything else opens in the WPF editor.
            if (report.ToLower().IndexOf("<html", 0) >= 0)
            {
                EditorForm editor = new EditorForm((XmlElement)null, report, isReadOnlyReport, isReadOnlyReport);
                editor.ShowDialog();
                newReport = editor.Report;
                editor.Dispose();
            }
            else
            {
                // Only the WPF editor gets the template document, so template changes made there
                // are saved with the document below.
                ReportEditorWPF editor = new ReportEditorWPF(document.DocumentElement, report, isReadOnlyReport);
                editor.ShowDialog();
                newReport = editor.GetReport();
            }

            // update report in session if not current session
            if (!DpSessionManager.Instance().SelectedSession.IsCurrent)
            {
                // For a stored session the database Platform and PlatformVersion are set to the
                // session's values during UpdateSession, and the database's own values are put
                // back afterwards. The session is written only when the report text changed.
                string sessionPlatform = session.GetISession.Platform;
                string sessionFirmwareVersion = session.GetISession.FirmwareVersion;

                string databasePlatform = suiteControl.Database.Platform;
                string databasePlatformVersion = suiteControl.Database.PlatformVersion;

                suiteControl.Database.Platform = sessionPlatform;
                suiteControl.Database.PlatformVersion = sessionFirmwareVersion;

                if (session.Settings[0].Report != newReport)
                {
                    session.Settings[0].Report = newReport;
                    DpSessionManager.Instance().UpdateSession(session);
                }

                suiteControl.Database.Platform = databasePlatform;
                suiteControl.Database.PlatformVersion = databasePlatformVersion;
            }
            else
            {
                // For the current session the report is changed only in memory and is stored with
                // the rest of the session when it is saved.
                DpSessionManager.Instance().SelectedSession.Settings[0].Report = newReport;
            }

            // The template document is always written to the module data path, even when it was
            // read from the working directory or newly created.
            document.Save(DpSettingsDefaultValues.ModuleDataPath + "Templates.xml");
            iconButtonReport.Enabled = true;
        }

        private void iconButtonExit_Click(object sender, EventArgs e)
        {
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && ((e as MouseEventArgs).Button != MouseButtons.Left))
            {
                return;
            }

            suiteControl.SaveAndExit();
        }
       
        private void iconButtonSave_Click(object sender, EventArgs e)
        {
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && ((e as MouseEventArgs).Button != MouseButtons.Left))
            {
                return;
            }

            Save();
        }

        private void iconButtonPrint_Click(object sender, EventArgs e)
        {
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && ((e as MouseEventArgs).Button != MouseButtons.Left))
            {
                return;
            }

            Print(PrintMode.SilentPrint);
        }

        private void progressIndicatorTest_Click(object sender, EventArgs e)
        {
            // Clicking the progress indicator during a running test calls DisengageTimer on it. At
            // other times the click does nothing.
            if ((TestManager.Instance().CurrentTest != null) && TestManager.Instance().CurrentTest.IsRunning())
            {
                TestManager.Instance().CurrentTest.DisengageTimer();
           }
        }

        /// <summary>
        /// Runs when a protocol ends: puts the start button back to Start, disables pause and moves
        /// the rejection level slider to its minimum.
        /// </summary>
        private void LogicManagerProtocolEnded(ProtocolSettings protocolSettings)
        {
            if (InvokeRequired)
            {
                MethodInvoker del = delegate()
                {
                    LogicManagerProtocolEnded(protocolSettings);
                };
                BeginInvoke(del);

                return;
            }

            startButton1.Text = Resources.Start;
            pauseButton1.Enabled = false;
            vuSliderRejectionLevel.ValueOutput = vuSliderRejectionLevel.Minimum;
        }

        /// <summary>
        /// Handles the shoulder box button. With the probe in the ear it sets the test ear on the
        /// hardware and acts as a start-button click. While a test runs it also acts as a
        /// start-button click. Otherwise it acts as an ear-button click. probeStatus is the last
        /// value stored by ProbeStatusChangedGeneral.
        /// </summary>
        private void ShoulderBoxButtonPushed()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    ShoulderBoxButtonPushed();
                }));
                return;
            }

            if (probeStatus == ProbeStatus.InEar)
            {
                logicManager.SetTestEarOnHardware();
                startButton1_Click(this, null);
            }
            else if (logicManager.GetTestManager.IsRunning)
            {
                startButton1_Click(this, null);
            }
            else
            {
                roundButtonEar_Click(this, null);
            }
        }

        /// <summary>
        /// Shows probe state with the LED and label. While the probe is not marked connected, every
        /// status except HardwareStarting only shows no-probe and is not stored. This makes
        /// HardwareStarting the only way back to a connected state.
        /// </summary>
        private void ProbeStatusChangedGeneral(ProbeStatus probeMonitorStatus)
        {
            if (InvokeRequired)
            {
                MethodInvoker del = delegate()
                {
                    ProbeStatusChangedGeneral(probeMonitorStatus);
                };
                BeginInvoke(del);

                return;
            }

            if (!ProbeConnectedStatus && probeMonitorStatus != ProbeStatus.HardwareStarting)
            {
                DisplayStartButton();
                statusLED1.StatusColor = ZenveNo.UI.StatusLED.StatusColors.Red;
                labelProbeStatus.Text = Resources.ProbeNoProbe;
                return;
            }

            // Stored before the switch so ShoulderBoxButtonPushed acts on the latest status.
            probeStatus = probeMonitorStatus;

            switch (probeMonitorStatus)
            {
                case ProbeStatus.Open:
                    // Open, HardwareStarting and unknown statuses show blue for the left ear and
                    // green for any other ear side.
                    statusLED1.StatusColor = logicManager.EarSide == EarSide.Left ? ZenveNo.UI.StatusLED.StatusColors.Blue : ZenveNo.UI.StatusLED.StatusColors.Green;
                    labelProbeStatus.Text = Resources.ProbeOpen;
                    break;

                case ProbeStatus.Blocked:
                    statusLED1.StatusColor = ZenveNo.UI.StatusLED.StatusColors.Orange;
                    labelProbeStatus.Text = Resources.ProbeBlocking;
                    break;

                case ProbeStatus.Leaking:
                    statusLED1.StatusColor = ZenveNo.UI.StatusLED.StatusColors.Orange;
                    labelProbeStatus.Text = Resources.ProbeLeaking;
                    break;

                case ProbeStatus.InEar:
                    statusLED1.StatusColor = ZenveNo.UI.StatusLED.StatusColors.Yellow;
                    labelProbeStatus.Text = Resources.ProbeInEar;
                    break;

                case ProbeStatus.HardwareError:
                    // A hardware error clears both the connected and the calibration-missing
                    // flags, so a later HardwareStarting can mark the probe connected again.
                    ProbeConnectedStatus = false;
                    probeCalibrationMissing = false;
                    statusLED1.StatusColor = ZenveNo.UI.StatusLED.StatusColors.Red;
                    labelProbeStatus.Text = Resources.ProbeNoProbe;
                    OnNoProbe();
                    break;

                case ProbeStatus.TooNoisy:
                    statusLED1.StatusColor = ZenveNo.UI.StatusLED.StatusColors.Orange;
                    labelProbeStatus.Text = Resources.TooNoisy;
                    break;

                case ProbeStatus.HardwareStarting:
                    // After CalibrationMissing, HardwareStarting does not mark the probe
                    // connected; only HardwareError clears that flag again.
                    if (!probeCalibrationMissing)
                    {
                        ProbeConnectedStatus = true;
                        statusLED1.StatusColor = logicManager.EarSide == EarSide.Left ? ZenveNo.UI.StatusLED.StatusColors.Blue : ZenveNo.UI.StatusLED.StatusColors.Green;
                        labelProbeStatus.Text = Resources.ProbeOpen;
                    }

                    break;

                case ProbeStatus.LevelExceeded:
                    // Shows the modal level-exceeded dialog; the LevelNormal case closes it.
                    GetTestManagerLevelExceeded();
                    break;

                case ProbeStatus.LevelNormal:
                    statusLED1.StatusColor = ZenveNo.UI.StatusLED.StatusColors.Red;
                    labelProbeStatus.Text = string.Empty;
                    hideExceededDialog();
                    break;

                case ProbeStatus.CalibrationMissing:
                    statusLED1.StatusColor = ZenveNo.UI.StatusLED.StatusColors.Red;
                    labelProbeStatus.Text = Resources.ProbeNoProbe;
                    probeCalibrationMissing = true;
                    break;

                default:
                    statusLED1.StatusColor = logicManager.EarSide == EarSide.Left ? ZenveNo.UI.StatusLED.StatusColors.Blue : ZenveNo.UI.StatusLED.StatusColors.Green;
                    labelProbeStatus.Text = Resources.ProbeOpen;
                    break;
            }
        }

        private void radioButtonPressure_CheckedChanged(object sender, EventArgs e)
        {
            // Runs for the button that was unchecked as well as for the one that was checked. Only
            // the checked one sets the pressure type on the current test, and every button not
            // named radioButtonAmbient maps to Peak. SetPermissions runs for both calls.
            errorProvider1.SetError(radioButtonPeak, string.Empty);

            ZenveNo.UI.RadioButton button = sender as ZenveNo.UI.RadioButton;

            if (button == null)
            {
                return;
            }

            if (button.Checked)
            {
                if (button.Name == "radioButtonAmbient")
                {
                    TestManager.Instance().CurrentTest.TestSettings.CommonSettings.DpPressureType = EarPressureType.Ambient;
                }
                else
                {
                    TestManager.Instance().CurrentTest.TestSettings.CommonSettings.DpPressureType = EarPressureType.Peak;
                }
            }

            SetPermissions();
        }

        /// <summary>
        /// The field is set before the modal ShowDialog, so hideExceededDialog, posted from a later
        /// status change, can close the dialog while this call is still blocked. The null check
        /// keeps a second dialog from opening on top of the first.
        /// </summary>
        private void showExceededDialog()
        {
            if (levelExceededDialog == null)
            {
                levelExceededDialog = new LevelExceededDialog(this);
                levelExceededDialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Closes and forgets the level-exceeded dialog and resets the level-exceeded state. Does
        /// nothing when no dialog is open.
        /// </summary>
        private void hideExceededDialog()
        {
            if (levelExceededDialog != null)
            {
                levelExceededDialog.Close();
                levelExceededDialog = null;
                ResetLevelExceeded();
            }
        }

        /// <summary>
        /// Shoulder box status changes cause no action here.
        /// </summary>
        private static void ShoulderBoxChangedGeneral(ShoulderBoxStatus status)
        {
        }

        /// <summary>
        /// Shows elapsed or remaining time and stores the measured duration. When the control is
        /// not activated, the limit and record come from the first test of the selected session.
        /// Otherwise they come from the running test and the record that has its name.
        /// </summary>
        private void UpdateProgressIndicator(long testtime)
        {
            if (InvokeRequired)
            {
                MethodInvoker del = delegate()
                {
                    UpdateProgressIndicator(testtime);
                };
                BeginInvoke(del);
                return;
            }

            TestManager testManager = TestManager.Instance();
            int maxTime = 0;
            TestRecord record;

            if (Activated == false)
            {
                maxTime = dpSessionManager.SelectedSession.Test[0].Settings.MaxTestTime;
                record = dpSessionManager.SelectedSession.Test[0];
            }
            else
            {
                maxTime = testManager.CurrentTest.TestSettings.CommonSettings.MaxTestTime;
                string testName = testManager.CurrentTest.TestSettings.TestName;
                record = dpSessionManager.GetTestRecordByName(testName);
            }

            // Elapsed time is CurrentTimeSpan plus testtime, rounded to whole seconds. For
            // example, 20 s plus 5 s with a 60 s maximum gives 25, so the display counts down and
            // shows 35 s.
            double elapsedSeconds = CurrentTimeSpan.TotalSeconds + testtime;
            int dbCurrentTimeSpan = (int)Math.Round(elapsedSeconds, 0);

            if ((testManager.CurrentTest != null) && testManager.CurrentTest.IsRunning())
            {
                // The display counts up instead of down once points have been added, or when no
                // positive maximum time is set.
                if (HasAddedPoints || maxTime <= 0)
                {
                    progressIndicatorTest.Text = FormatTime(dbCurrentTimeSpan);
                }
                else
                {
                    progressIndicatorTest.Text = FormatTime(maxTime - dbCurrentTimeSpan);
                }
            }

            if (record != null)
            {
                // Only the first recorded entry for the logic manager's ear side is updated. When
                // not activated it gets testtime alone; otherwise it gets the rounded total from
                // above.
                RecordedData data = record.Data.Where((d) => { return (d.Measured.Earside == logicManager.EarSide); }).FirstOrDefault();

                if (data != null)
                {
                    if (Activated == false)
                    {
                        data.Measured.Duration = TimeSpan.FromSeconds(testtime);
                    }
                    else
                    {
                        data.Measured.Duration = TimeSpan.FromSeconds(dbCurrentTimeSpan);
                    }
                }
            }
        }

        private void UpdateNoiseLevel(int level, int currentL1, int currentL2)
        {
            if (InvokeRequired)
            {
                MethodInvoker del = delegate()
                {
                    UpdateNoiseLevel(level, currentL1, currentL2);
                };
                BeginInvoke(del);

                return;
            }

            // The noise level is divided by ten and rounded to even, so 347 gives 35 and 345 gives
            // 34. currentL1 and currentL2 are not used.
            vuSliderRejectionLevel.ValueOutput = (int)Math.Round(level / 10.0F, 0);
        }

        private void GetTestManagerLevelExceeded()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(GetTestManagerLevelExceeded));
                return;
            }

            showExceededDialog();
        }

        /// <summary>
        /// On a hardware disconnect, updates the button state, stops the progress indicator if it
        /// is active and resets the start and pause buttons.
        /// </summary>
        private void LogicManagerHardwareDisconnected(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                MethodInvoker del = delegate()
                {
                    LogicManagerHardwareDisconnected(sender, e);
                };
                BeginInvoke(del);

                return;
            }

            UpdateButtonState(true);

            if (progressIndicatorTest.Active)
            {
                progressIndicatorTest.Active = false;
            }

            startButton1.Text = Resources.Start;
            pauseButton1.Enabled = false;
        }

        private void comboBoxProtocols_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns at once while a session, protocol, checkbox, save or protocol-change
            // operation is setting the selection in code, and before activation.
            if (!Activated || selectSessionIsActive || selectProtocolIsActive || selectCheckBoxActive || saveIsActive || protocolChanged)
            {
                return;
            }

            if ((comboBoxProtocols.SelectedIndex == -1) || initializing ||
                cancellingSelectProtocol || loadProtocolActive || updateTestButtonsIsActive)
            {
                return;
            }

            // Choosing the protocol that is already current does nothing unless an original
            // protocol is stored, which is the temporary-protocol case.
            if ((logicManager.CurrentProtocol != null) && (comboBoxProtocols.SelectedIndex == comboBoxProtocols.Items.IndexOf(logicManager.CurrentProtocol)) && (logicManager.OriginalProtocol == null))
            {
                return;
            }

            // Protocols can be changed only while the current session is selected. Stored sessions
            // keep their protocol.
            if (!dpSessionManager.IsSelectedCurrent())
            {
                return;
            }

            // selectProtocolIsActive blocks nested selection changes raised by the calls below.
            // The finally block clears it even if they throw.
            selectProtocolIsActive = true;
            rejectionLevelHasChanged = false;

            try
            {
                bool testHasData = dpSessionManager.AnyTestHasData();
                // The test manager's Index is reset to 0 before the change is applied, with or
                // without existing data.
                logicManager.GetTestManager.Index = 0;

                if (testHasData)
                {
                    ProtocolChangedRegularModeWithData();
                }
                else
                {
                    ProtocolChangedRegularModeNoData();
                }

                UpdateSessionListCheckboxes(true);
            }
            finally
            {
                selectProtocolIsActive = false;
            }
        }

        private void comboBoxProtocols_KeyDown(object sender, KeyEventArgs e)
        {
            // disable changing protocol with keyboard
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Right || e.KeyCode == Keys.Left)
            {
                e.Handled = true;
            }
        }
    }
}
