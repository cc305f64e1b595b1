/*
 * Handles picking a test from the panel of TestButtons, switching between automatic and manual
 * testing, starting or stopping tests, building the language menu, and reacting to a change of ear
 * side. The handlers share state on this control: currentSettingsIndex, isManualSelected,
 * manualControlList, the per-ear manual history flags, hasbeencalledFromEarChange and
 * autoRadioValideState. They also share logicManager and the TestObserver, TestManager and
 * TestDataManager singletons. Selecting a test sets currentSettingsIndex, which the start button
 * then acts on. The ear-change handler sets hasbeencalledFromEarChange and autoRadioValideState
 * before checking radioAuto, so the auto handler skips its save prompt and keeps the manual
 * history.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Reflection;

using ZenveNo.Logic;
using ZenveNo.Logic.Tools;
using ZenveNo.CommonTools;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface.IMP;
using ZenveNo.ModuleControlInterface;
using ZenveNo.UI;
using ZenveNo.GeneralHardware.Auxiliary;

using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ManualSettings;
using Microsoft.Win32;

using ImpUIControls.ReflexMatrixControl;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
	public partial class MainImpControl : GradientUserControl, IModule, ISettingObserver, ISessionObserver, IModuleSync, IPressureData, IModuleCombined
	{
		#region Methods		
		
		/// <summary>
		/// Runs on a test button click, or on a call with a null e. It finds the panel button whose
		/// Tag matches the sender's Tag and parses that tag as the settings index. It passes the
		/// index to TestObserver and logicManager, sizes the auto/manual area for the test type,
		/// then refreshes the buttons and repaints.
		/// </summary>
		public void OnTestClick(object sender, EventArgs e)
		{
			// Only mouse clicks with a button other than left are dropped; a null e or plain
			// EventArgs passes on.
			if (e != null
			    && e.GetType() == typeof(MouseEventArgs)
			    && ((MouseEventArgs)e).Button != MouseButtons.Left)
				return;
			
			// The one-shot testManagerTestStart flag is read and cleared here. The pause dialog
			// below opens only when it was set, and later clicks cannot reuse it.
			bool isTestManagerStarting = this.testManagerTestStart;
			this.testManagerTestStart = false;
			if(this.isManualSelected && e == null) // Return when manual does not start, only changing button
				return;
			
			// A real click in manual mode stops the current manual control's test before
			// switching, and turns off the progress indicator.
			if (logicManager.ManualMode && e != null)
				if (manualControlList[currentSettingsIndex] != null)
				{
					((ManualUserControl)manualControlList[currentSettingsIndex]).TestStop();
					progressIndicator1.Active = false;
				}
			
			foreach (Control c in panel1.Controls) {
                if (c is TestButton)
                {
                    // The sender is cast to TestButton, and the Tags are compared with object ==,
                    // so a match means the same tag object.
                    TestButton button = (TestButton)sender;
                    if (c.Tag == button.Tag) {
                        string text = c.Tag.ToString();
                        // The tag text is the settings index, for example "3" becomes index 3.
                        currentSettingsIndex = Convert.ToInt32(text);
                        TestObserver.Instance().SetTestIndex(currentSettingsIndex);

						// A user click in manual mode restarts the manual test on the new index:
						// stop, set the index, then run.
						if (logicManager.ManualMode && e != null) {
							logicManager.StopManualTest();
							logicManager.CurrentSettingsIndex = currentSettingsIndex;
							logicManager.RunManualTest(true);
						}
						
						logicManager.CurrentSettingsIndex = currentSettingsIndex;
						// Null settings end the handler here, so the button update and repaint
						// below are skipped too.
						TestSettings settings = logicManager.GetTestSettings(currentSettingsIndex);
                        if (settings == null)
                            return;

                        // For a pause test while activated and in auto mode, the pause dialog
                        // opens modally only when the test manager started this call. icloseDialog
                        // refers to the dialog only while it is open.
                        if (settings.Testtype == TestType.Pause
                            && isActivated
                            && isManualSelected == false)
                        {
                            if (isTestManagerStarting == true)
                            {
                                PauseTestDialog pauseTestDialog = new PauseTestDialog((settings as PauseSettings).MediaPath,
                                    ((PauseSettings)settings).Comment);
                                icloseDialog = pauseTestDialog;
                                pauseTestDialog.ShowDialog();
                                icloseDialog = null;
                            }
                        }
						
                        // Outside the combined view, any control past the first three in the
                        // manual menu group box is dropped (index 3) before a manual control is
                        // loaded.
                        if (isCombinedView && runInCombinedView && combinedPanel != null) {
                            SetCombinedViewButton(true);
						}
                        else {
                            if (manuelMenuGroupBox.Controls.Count > 3)
                                manuelMenuGroupBox.Controls.RemoveAt(3);

							if (isManualSelected) {
								LoadManualControl(manualControlList[currentSettingsIndex], settings.Testtype);
							}
                            SetCombinedViewButton(false);
                        }

						// The layout depends on the test type. Tympanometry and the reflex tests
						// show the radios and group box, with row heights of 28/40 and a left row
						// of 70. Wide band absorbance hides the radios, with rows of 0/60 and 60.
						// The types listed below hide both and collapse the left row. Every other
						// type shows both and uses manualGroupBoxHeight.
						if(isManualSelected)
						{
							LoadManualControl(manualControlList[currentSettingsIndex], settings.Testtype);
						}
						else if (settings.Testtype == TestType.Tympanometry
                            || settings.Testtype == TestType.ReflexThreshold
                            || settings.Testtype == TestType.ReflexGrowth)
                        {
                            ShowAutoManualControls(true, true);
                            manualTableLayoutPanel.RowStyles[0].Height = 28;
                            manualTableLayoutPanel.RowStyles[1].Height = 40;
                            leftTableLayoutPanel.RowStyles[1].Height = 70;
                        }
                        else if (settings.Testtype == TestType.WideBandAbsorbance)
                        {
                            ShowAutoManualControls(false, true);
                            manualTableLayoutPanel.RowStyles[0].Height = 0;
                            manualTableLayoutPanel.RowStyles[1].Height = 60;
                            leftTableLayoutPanel.RowStyles[1].Height = 60;
                        }
                        else
                        {
                            manualTableLayoutPanel.RowStyles[0].Height = 28;
                            manualTableLayoutPanel.RowStyles[1].Height = 0;

                            if (settings.Testtype == TestType.ClassificationPredictors
                                || settings.Testtype == TestType.ResearchData
                                || settings.Testtype == TestType.WideBandReflex
                                || settings.Testtype == TestType.NoTest
                                || settings.Testtype == TestType.Pause)
                            {
                                ShowAutoManualControls(false, false);
                                leftTableLayoutPanel.RowStyles[1].Height = 0;
                            }
                            else
                            {
                                ShowAutoManualControls(true, true);

                                leftTableLayoutPanel.RowStyles[1].Height = manualGroupBoxHeight;
                            }
                        }

                        // Only the first matching button is handled.
                        break;
                    }
                }
			}

			if (isManualSelected) {
				SetManualTestButton();
			}

            UpdateTestButtons();

            // The start button is left as it is in preview view.
            if (logicManager.ViewState != TitanViewState.PreviewView)
            {
                UpdateStartbutton();
            }
            // Invalidate only queues repaints; the Update calls below force the three panels to
            // paint at once.
            InvalidateAllControls();
            mainTableLayoutPanel.Invalidate();
            leftTableLayoutPanel.Invalidate();
            panel3.Invalidate();
            tableLayoutPicturePanel.Invalidate();

            leftTableLayoutPanel.Update();
            panel3.Update();
            tableLayoutPicturePanel.Update();
		}

		/// <summary>
		/// Shows or hides the auto/manual radio pair and the manual group box, each under its own
		/// flag, then queues a repaint.
		/// </summary>
		private void ShowAutoManualControls(bool showRadioButtons, bool showGroupBox)
		{
			if(showRadioButtons == true)
			{
				radioAuto.Show();
				radioManual.Show();
			}
			else
			{
				radioAuto.Hide();
				radioManual.Hide();
			}

			if(showGroupBox == true)
				this.manuelMenuGroupBox.Show();
			else
				this.manuelMenuGroupBox.Hide();


			this.Invalidate();
		}

		/// <summary>
		/// Rebuilds the language dropdown with one item per language from languageSupport. Each
		/// item's Tag holds its CultureInfo, which the click handler and MarkSelectedLanguage read.
		/// The dropdown re-marks the selection each time it opens.
		/// </summary>
		public void GenerateLanguageSetup()
		{
			selectedLanguageToolStripMenuItem.DropDownOpening += new EventHandler(selectedLanguageToolStripMenuItem_DropDownOpening);
			selectedLanguageToolStripMenuItem.DropDownItems.Clear();

			foreach (System.Globalization.CultureInfo language in languageSupport.GetListLanguages())
			{
				ToolStripMenuItem toolStripMenuItemLangugage = new ToolStripMenuItem(language.DisplayName);
				toolStripMenuItemLangugage.BackColor = Colors.GreenLight;
				// Item names come from the culture name plus a fixed suffix, for example "en-US"
				// followed by the suffix.
				toolStripMenuItemLangugage.Name = language.Name + "ToolStripMenuItemLangugage";
				toolStripMenuItemLangugage.Tag = language;
				toolStripMenuItemLangugage.Click += new EventHandler(toolStripMenuItemLangugage_Click);

				selectedLanguageToolStripMenuItem.DropDownItems.Add(toolStripMenuItemLangugage);
			}

			MarkSelectedLanguage();
		}

		private void selectedLanguageToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			MarkSelectedLanguage();
		}

		/// <summary>
		/// Acts only for a sender that is exactly a ToolStripMenuItem with a CultureInfo tag. It
		/// stores the culture Name in suiteControl.Language and tells the user to restart. The
		/// running UI language is not changed here.
		/// </summary>
		private void toolStripMenuItemLangugage_Click(object sender, EventArgs e)
		{
			if (sender.GetType() == typeof(ToolStripMenuItem))
				if (((ToolStripMenuItem)sender).Tag != null)
					if (((ToolStripMenuItem)sender).Tag.GetType() == typeof(System.Globalization.CultureInfo))
					{
						suiteControl.Language = ((System.Globalization.CultureInfo)((ToolStripMenuItem)sender).Tag).Name;

						ImpConstants.IMPMessageBox(this, Properties.Resources.textRestartApplicationLanguageChanged,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
		}

		/// <summary>
		/// Checks each item whose culture name equals suiteControl.Language and unchecks the rest.
		/// When nothing matches, the first item is checked as the default. Each Tag is cast to
		/// CultureInfo, as built by GenerateLanguageSetup.
		/// </summary>
		private void MarkSelectedLanguage()
		{
			bool languageIsSelected = false;
			foreach (ToolStripMenuItem menuItem in selectedLanguageToolStripMenuItem.DropDownItems)
			{
				if (((System.Globalization.CultureInfo)menuItem.Tag).Name == suiteControl.Language)
				{
					menuItem.Checked = true;
					languageIsSelected = true;
				}
				else
				{
					menuItem.Checked = false;
				}
			}

			if (!languageIsSelected)
				((ToolStripMenuItem)selectedLanguageToolStripMenuItem.DropDownItems[0]).Checked = true;
		}

		// Event when checking Manual radiobutton
		// *************************************
		private void radioManual_CheckedChanged(object sender, EventArgs e)
		{
			// This hardware check runs on uncheck as well as check, because it comes before the
			// Checked test.
			CheckNewHWMaximalAvailable();

			// End Event if NOT checked
			if (!radioManual.Checked)
				return;

            // An index outside the manual control list ends the handler silently.
            if (manualControlList.Count <= currentSettingsIndex)
                return;
			
			// With no probe connected, the user is told, and checking radioAuto hands control to
			// the auto handler.
			if(probe_Status == ProbeStatus.NotConnected)
            {
				ImpConstants.IMPMessageBox(this, Properties.Resources.err_ProbeNotConnected,
				                           MessageBoxButtons.OK, MessageBoxIcon.Information);
				radioAuto.Checked = true;
				return;
			}
			
			// The manual control for the current index is loaded with NoTest as its type.
			this.LoadManualControl(manualControlList[currentSettingsIndex], TestType.NoTest);
			
			isManualSelected = true;
			TestObserver.Instance().SetManualMode(true);
            LogicManager.Instance().ManualMode = true;
            // The per-ear manual visit is recorded only when the user switches. When the
            // ear-change handler set hasbeencalledFromEarChange, the flag is reset here instead
            // and nothing is recorded.
            if (!this.hasbeencalledFromEarChange)
            {
                this.SetHasBeenInManualMode(true);
                logicManager.HasBeenInManualMode = true;
            }
            else
            {
                this.hasbeencalledFromEarChange = false;
            }           
			
			UpdateStartbutton();
			UpdateTestButtons();
			SetManualTestButton();
			
			// In manual mode every test button is unchecked and its checkbox disabled; afterwards
			// only the current test's button is checked again.
			foreach (Control c in panel1.Controls) {
                if (c is TestButton)
                {
                    ((TestButton)c).Checked = false;
                    ((TestButton)c).CheckboxEnabled = false;
                }
			}

			// The bounds check counts all panel controls, not just test buttons. GetTestButton may
			// still return null.
			if(0 <= currentSettingsIndex && currentSettingsIndex < panel1.Controls.Count)
			{
				TestButton testButton = GetTestButton(currentSettingsIndex);
				if (testButton != null)
				{
					testButton.Checked = true;
				}
			}

			TestObserver.Instance().SetTestIndex(currentSettingsIndex);
			
			CheckForLicense();
			EnabledSaveButton(true);

            // With a temporary dialog box, the next switch back to auto will go through the save
            // prompt.
            if (isTemporaryDialogBox)
            {                
                autoRadioValideState = true;               
            }
		}

		/// <summary>
		/// Records the manual visit for the current ear only; any other Earside value changes
		/// neither flag.
		/// </summary>
		private void SetHasBeenInManualMode(bool value)
		{
			if(this.logicManager.Earside == EarSide.Left)
			{
				this.hasBeenInLeftSideManual = value;
			}
			else if(this.logicManager.Earside == EarSide.Right)
			{
				this.hasBeenInRightSideManual = value;
			}
		}

        /// <summary>
        /// Clears the visit history for both ears and in logicManager, so the next ear change
        /// starts from no visits.
        /// </summary>
        public void ClearHasBeenInManualMode()
        {
            this.hasBeenInLeftSideManual = false;
			this.hasBeenInRightSideManual = false;
			this.logicManager.HasBeenInManualMode = false;
        }

		// Event when checking Auto radiobutton
		// ************************************
		private void radioAuto_CheckedChanged(object sender, EventArgs e)
        {
			// Only the newly checked state acts. All tests, including manual, are stopped, and
			// every test button is checked and enabled again for auto-run.
			if (!radioAuto.Checked)
				return;

			logicManager.StopAllTests();
			logicManager.StopManualTest();

            foreach (Control c in panel1.Controls)
            {
                if (c is TestButton)
                {
                    TestButton tb = (TestButton)c;
                    tb.Checked = true;
                    tb.CheckboxEnabled = true;
                }
            }

			// Simulation hardware reloads the settings without asking.
			if (logicManager.IsSimulatiomHardware())
			{
				LoadCurrentSettingsFromLogicManager();
			}
			else
			{
				// autoRadioValideState is false when the switch was forced, for example by an ear
				// change. Then no prompt appears and the flag is set back to true. Otherwise the
				// user is asked only when there are unsaved changes, or stored data in edit view.
				if (autoRadioValideState)
				{         
					// if no test exist or db state, do not ask for reload because n o changes can exist
					if (LogicManager.Instance().IsDirty == true || (TestDataManager.Instance().HasData() == true &&
						logicManager.ViewState == TitanViewState.EditView))
					{
						DialogResult answer = ImpConstants.IMPMessageBox(this, Properties.Resources.str_SaveAllDataBeforeSwithcingBack, 
							MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
						switch (answer)
						{
							// Cancel puts manual back, which runs the manual handler again. No
							// reloads the settings and drops the changes. Yes saves into a new
							// session named sessionPreName plus the protocol name, then reloads.
							case DialogResult.Cancel:
								radioManual.Checked = true;
								return;
							case DialogResult.No:
								LoadCurrentSettingsFromLogicManager();
								break;
							case DialogResult.Yes:
								ISession session = suiteControl.Database.CurrentClient.NewSession(ImpConstants.sessionPreName + logicManager.CurrentProtocolName, ModuleId.IMP);
								logicManager.Save(session);
								SafeSave(session);
								LoadCurrentSettingsFromLogicManager();
								break;
						}
					}
				}
				else
				{
					autoRadioValideState = true;
				}
			}

            // A temporary dialog box always reloads the settings, except during an ear-change
            // switch.
            if (isTemporaryDialogBox && !(this.hasbeencalledFromEarChange))
            {
                LoadCurrentSettingsFromLogicManager();
            }

			// The fifth control (index 4) of the manual table layout, if any, is removed.
			if (manualTableLayoutPanel.Controls.Count > 4)
			{
				manualTableLayoutPanel.Controls.RemoveAt(4);
			}

			// This default height stays when no settings exist for the index; otherwise the type
			// checks below replace it.
			leftTableLayoutPanel.RowStyles[1].Height = manualGroupBoxHeight;

			TestSettings settings = logicManager.GetTestSettings(currentSettingsIndex);

			if(settings != null)
			{
				// Four types get rows of 40 and 70. Every other type collapses the manual row and
				// uses manualGroupBoxHeight.
				if (settings.Testtype == TestType.Tympanometry
					|| settings.Testtype == TestType.ReflexThreshold
					|| settings.Testtype == TestType.ReflexGrowth
                    || settings.Testtype == TestType.WideBandAbsorbance)
				{
					manualTableLayoutPanel.RowStyles[1].Height = 40;
					leftTableLayoutPanel.RowStyles[1].Height = 70;
				}
				else
				{
					manualTableLayoutPanel.RowStyles[1].Height = 0;
					leftTableLayoutPanel.RowStyles[1].Height = manualGroupBoxHeight;                   
				}
			}

            this.isManualSelected = false;
            
			// A user switch clears ManualMode and both ears' manual history. An ear-change switch
			// keeps them and only resets hasbeencalledFromEarChange.
			if(!this.hasbeencalledFromEarChange)
			{
				LogicManager.Instance().ManualMode = false;
				this.ClearHasBeenInManualMode();
			}
			else
			{
				this.hasbeencalledFromEarChange = false;
			}

			TestObserver.Instance().SetManualMode(false);
			UpdateStartbutton();			
			UpdateTestButtons();
			radioManual.Visible = true;  
			progressIndicator1.Active = false;
			AddAsterixToProtocolName();
			CheckForLicense();
            AddLeakMeterEvents();
		}

        /// <summary>
        /// Reloads the current protocol settings into logicManager, or the last protocol name when
        /// none are held. Then it empties the report path in TestDataManager.
        /// </summary>
        private void LoadCurrentSettingsFromLogicManager()
        {
            if (logicManager.CurrentSettings != null)
            {
                logicManager.LoadSelectedProtocol(logicManager.CurrentSettings);
            }
            else
            {
                // this should really never happen
                logicManager.LoadSelectedProtocol(ProtocolSettingsHolder.Instance().GetLastProtocolName());
            }

			// Reset Report path to avoid some reports are generated with same name (indata\report)
			TestDataManager.Instance().Report = "";
        }

		// Event on startbutton click
		// **************************
		private void startButton_Click(object sender, EventArgs e)
		{
            // The outer try discards only TimeoutException; the inner try around starting discards
            // any exception, and the start button and controls are still refreshed after it.
            try
            {
				if (e != null
				    && e.GetType() == typeof(MouseEventArgs)
				    && ((MouseEventArgs)e).Button != MouseButtons.Left)
					return;

                CheckNewHWMaximalAvailable();

                TestSettings settings;

                // In manual mode the manual control toggles between TestStop and TestStart,
                // depending on whether logicManager is Playing. Its sub index and the manual flag
                // then go to TestManager. A pause test or a missing control returns before
                // anything starts.
                if (isManualSelected)
                {
                    settings = logicManager.GetTestSettings(currentSettingsIndex);

                    if (settings == null)
                        return;

                    if (settings.Testtype == TestType.Pause)
                        return;

                    ManualUserControl muc = (ManualUserControl)manualControlList[currentSettingsIndex];
                    if (muc == null)
                        return;

                    if (logicManager.TestState == TitanTestState.Playing)
                    {						
                        muc.TestStop();
                    }
                    else
                    {
                        muc.TestStart();
                    }
					
					TestManager.Instance().SetSubIndex(currentSettingsIndex , muc.CurrentSubIndex);
                    TestManager.Instance().SetManual(isManualSelected);
                }

                // The rest runs in both modes, but only when logicManager holds current settings.
                if (logicManager.CurrentSettings != null)
                {
                    UpdateStartbutton();
                    try // temporary for removal of TimeoutException - May 2016
                    {
                        // StartTemporary runs first. If logicManager is still not running
                        // afterwards, the branches below decide how Start is reached.
                        logicManager.StartTemporary();
                        UpdateStartbutton();
                        if (!logicManager.IsRunnig())
                        {
                            // When no other auto-run test is selected and an index is set, the
                            // selected test is forced into auto-run. Pause, wide band absorbance
                            // and classification predictors start straight away. Other types start
                            // without asking only when they have no data for the current ear.
                            if (!logicManager.HasMoreSelectedAutoRunTest() && currentSettingsIndex != -1) //No other tests then INFORMATION will run an INFORMATION test
                            {          
                                TestSettings testSettings = logicManager.GetTestSettings(currentSettingsIndex);
                                if (testSettings != null && testSettings.Testtype == TestType.Pause || 
                                    testSettings != null && testSettings.Testtype == TestType.WideBandAbsorbance ||
                                    testSettings != null && testSettings.Testtype == TestType.ClassificationPredictors)
                                {
                                    TestButton myTestButton = GetTestButton(currentSettingsIndex);
                                    if (myTestButton != null)
                                        myTestButton.Checked = true;

                                    logicManager.AutoRunCheckBoxChanged(currentSettingsIndex, true);
                                    logicManager.Start();
                                }
                                else
                                {
                                    // Without any TestData for the index, nothing is started.
                                    TestData testData = TestDataManager.Instance().GetTestData(currentSettingsIndex);
                                    if (testData != null)
                                    {
                                        if (testData.HasData(logicManager.Earside))
                                        {
                                            TestButton myTestButton = GetTestButton(currentSettingsIndex);
                                            if (myTestButton != null)
                                                myTestButton.Checked = true;
                                            ImpICloseDialogBox closeDialog = new ImpICloseDialogBox(Properties.Resources.TestsContainingDataMessage);
                                            icloseDialog = closeDialog;
                                            // OK marks the test for auto-run and starts it. Any
                                            // other answer unchecks the button, stops a non-pause
                                            // manual test and sets TestState to Stoped.
                                            if (closeDialog.ShowDialog() == DialogResult.OK)
                                            {
                                                icloseDialog = null;
                                                logicManager.AutoRunCheckBoxChanged(currentSettingsIndex, true);
                                                logicManager.Start();
                                            }
                                            else
                                            {
                                                if (myTestButton != null)
                                                    myTestButton.Checked = false;

                                                if (isManualSelected)
                                                {
                                                    TestSettings settingsForTest = logicManager.GetTestSettings(currentSettingsIndex);
                                                    if (settingsForTest != null && settingsForTest.Testtype != TestType.Pause)
                                                    {
                                                        ManualUserControl muc = (ManualUserControl)manualControlList[currentSettingsIndex];
                                                        if (muc != null)
                                                        {
                                                            muc.TestStop();
                                                        }
                                                    }
                                                }

                                                logicManager.TestState = TitanTestState.Stoped;
                                            }

                                            icloseDialog = null;
                                        }
                                        else //There is not data for tests not being performed yet
                                        {
                                            TestButton myTestButton = GetTestButton(currentSettingsIndex);
                                            if (myTestButton != null)
                                                myTestButton.Checked = true;

                                            logicManager.AutoRunCheckBoxChanged(currentSettingsIndex, true);
                                            logicManager.Start();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                logicManager.Start();
                            }
                        }
                        else
                        {
                            logicManager.Start();
                        }

                    }
                    catch
                    {
                    }
                    // The start button and state-dependent controls are refreshed even if the
                    // inner start threw.
                    UpdateStartbutton();
                    UpdateControlsByState();
                }
            }
            catch (System.TimeoutException) // Temporary for removal of TimeoutException - May 2016
            {
            }
        }

		/// <summary>
		/// Acts only when no test is running and HWMaximalConvert reports new data. It
		/// reinitialises with maximalReader and the connection type, then clears the flag. Unless
		/// sync listening, it activates each ReflexMatrixControlFinal inside the first control of
		/// mainPanel. Any exception here is discarded.
		/// </summary>
		private void CheckNewHWMaximalAvailable()
		{            
            try
            {
                if (!logicManager.IsRunnig())
                    if (HWMaximalConvert.NewHWMaximalAvailable)
                    {
                        HWMaximalConvert.InitHWMaximaler(maximalReader, logicManager.GetConnectionType());
                        HWMaximalConvert.NewHWMaximalAvailable = false;
                        if (logicManager.TestState != TitanTestState.SyncListening)
                        {
                            ZenveNo.UI.TableLayoutPanel leftTable = (ZenveNo.UI.TableLayoutPanel)mainPanel.Controls[0];
                            if (leftTable != null)
                            {
                                // Every control in that table is cast to ISessionObserver by the
                                // foreach, not only the reflex matrix.
                                foreach (ISessionObserver s in leftTable.Controls)
                                {
                                    if (s is ReflexMatrixControlFinal)
                                    {
                                        s.Activate(0);
                                    }
                                }
                            }
                        }
                    }
            }
            catch { }
		}

		// Event when closing
		// ******************
		private void MainImpForm_FormClosing(object sender, FormClosingEventArgs e)
		{
            // Disconnecting and disposing the tests always happen. Closing the observer and
            // clearing isActivated happen only when mainPanel has controls.
            logicManager.Disconnect();

            TestManager.Instance().DisposeAllTests();
			if (mainPanel.Controls.Count == 0)
				return;

			TestObserver.Instance().Close();
            isActivated = false;
        }
		
		/// <summary>
		/// Only left clicks, or non-mouse events, toggle the ear, and only when settingsHolder is
		/// set.
		/// </summary>
		private void earSelectionButton_Click(object sender, EventArgs e)
		{
			if (e != null
			    && e.GetType() == typeof(MouseEventArgs)
			    && ((MouseEventArgs)e).Button != MouseButtons.Left)
				return;
			
			if (settingsHolder == null)
				return;
			
			earSettings.ToggleEarSide();
		}
		
		/// <summary>
		/// Allow derived classes to also update information if instance has been modified
		/// </summary>
		protected virtual void ChangeEarSideUpdateUIElements(EventArgs e)
		{
			// Calls from another thread are queued onto the UI thread with the same e, and this
			// call returns at once.
			if (this.InvokeRequired) {
				MethodInvoker invoker = delegate { ChangeEarSideUpdateUIElements(e); };
				this.BeginInvoke(invoker);
				return;
			}
			
			// UI Part
			if (logicManager.Earside == EarSide.Left)
            {
				earSelectionButton.BackgroundImage = Properties.Resources.Ear_blue_32x32;
            }else{
				earSelectionButton.BackgroundImage = Properties.Resources.Ear_red_32x32;
			}
									
			UpdateProbeStatusUIElements(probe_Status);
			
            // The manual test is stopped before the observer is told about the new ear.
            if (logicManager.ManualMode)
                logicManager.StopManualTest();

			testObs.ChangeSelectedEar(logicManager.Earside);

			// If Manual has been selected but alternate ear still need reselection
			if(logicManager.ViewState == TitanViewState.EditView){
                // Example: manual was used on the left only, and the user switches to right. Right
                // was not visited, so auto is forced. After switching back to left, left is marked
                // visited, so manual is checked again, which records the visit through the manual
                // handler.
                if (hasBeenInLeftSideManual == true && hasBeenInRightSideManual == true)
                { // If controles have been accessed for both right and left ear
                    if (radioManual.Checked == false)
                        radioManual.Checked = true;
                }
                else
                { // Force manual to change if either right or left has not been visited before
                    switch (logicManager.Earside)
                    {
                        case EarSide.Right:
                            if (hasBeenInRightSideManual == false)
                            {
                                if (logicManager.ManualMode)
                                {
                                    // Both flags must be set before radioAuto is checked. Then the
                                    // auto handler skips its prompt, keeps ManualMode and the
                                    // history, and resets hasbeencalledFromEarChange.
                                    this.hasbeencalledFromEarChange = true;
                                    autoRadioValideState = false;
                                    radioAuto.Checked = true;
                                    logicManager.SetOnlyManualModeToFalse();
                                } // Nothing shall happen because manual will be selected when left is selected
                            }
                            else
                            {
                                if (radioManual.Checked == false)
                                    radioManual.Checked = true;
                            }
                            break;
                        case EarSide.Left:
                            if (hasBeenInLeftSideManual == false)
                            {
                                if (logicManager.ManualMode)
                                {
                                    this.hasbeencalledFromEarChange = true;
                                    autoRadioValideState = false;
                                    radioAuto.Checked = true;
                                    logicManager.SetOnlyManualModeToFalse();
                                } // Nothing shall happen because manual will be selected when right is selected
                            }
                            else
                            {
                                if (radioManual.Checked == false)
                                    radioManual.Checked = true;
                            }
                            break;
                    }
                }
			}

			// Testbuttons enabled/disabled if manual is selected
			foreach (Control c in panel1.Controls) {
				if ( c is TestButton ) {
					((TestButton)c).Checked = !isManualSelected;
				}
			}
			
			// Each manual control in the manual table is told the new ear.
			if (logicManager.ManualMode)
			{
				foreach(Control c in manualTableLayoutPanel.Controls ){
					if ( c is ManualUserControl ) {
						ManualUserControl muc = (ManualUserControl)c;
						muc.ChanceSelectedEar(logicManager.Earside);								
					}
				}
			}
			
			// In manual mode the current test's button is checked again and the manual test runs
			// for the new ear.
			if (isManualSelected)
			{
				TestButton testButton = GetTestButton(currentSettingsIndex);
				if (testButton != null)
				{
					testButton.Checked = true;
				}
				logicManager.RunManualTest(true);
			}
			
			// Sends the ear to the hardware, then refreshes the test buttons and the license
			// state.
			OnSetTestEarOnHW();
            UpdateTestButtons();
			CheckForLicense();
		}
		
		/// <summary>
		/// Searches the panel in order and skips buttons whose tag text is empty. It parses each
		/// tag as an int and returns the first match, or null.
		/// </summary>
		private TestButton GetTestButton(int testIndex)
		{
			foreach(Control c in panel1.Controls ){
				if ( c is TestButton && c.Tag.ToString() != "") {
					int ind = Convert.ToInt32(c.Tag.ToString());
					if(ind == testIndex)
                    {
                        TestButton TB = (TestButton)c;
                        return TB;
                    }
				}
			}
			return null;
		}
		
		/// <summary>
		/// Sends the ear only when a SetTestEarOnHW target exists, the hardware has a connection
		/// type other than None and is connected. EarSide values other than left and right send
		/// nothing, and a timeout is discarded.
		/// </summary>
		private void OnSetTestEarOnHW()
		{
			if (SetTestEarOnHW != null && logicManager.HasGeneralHardware())
				if (logicManager.GetIGeneralHardware().ConnectionType != ZenveNo.GeneralHardware.ConnectionType.None)
					if (logicManager.IsConnected()) {
						try // Temporary for removal of TimeoutException - May 2016
						{
							if (logicManager.Earside == EarSide.Left)
							{
								SetTestEarOnHW.SetTestEarSide(Ear.Left);
							}
							else if (logicManager.Earside == EarSide.Right)
							{
								SetTestEarOnHW.SetTestEarSide(Ear.Right);
							}
						}
						catch (System.TimeoutException)
						{
						}
					}
		}
		#endregion Methods
	}
}
