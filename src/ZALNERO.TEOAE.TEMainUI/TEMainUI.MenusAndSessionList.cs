/*
 * Handles the main control's menus, its protocol list and its session list. The show/hide
 * protocols command rebuilds `comboBoxProtocols` and `activeProtocolGuids` together from the
 * setting holder. Picking an entry in the session list moves between the live session at index 0
 * and a stored session at a higher index. Doing so switches `testManager.IsHistoric`, stores or
 * restores the current session, and adds or removes a temporary protocol entry in the combo.
 * Dragging, collapsing and expanding the session list resize it and shift the side panel group
 * boxes, and the resulting heights are saved in `GeneralSettings`.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using ZenveNo.Data;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.Logic.Tools;
using ZenveNo.ModuleControlInterface;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;
using TEConfig;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TESettingsUI;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.UI.TEUserGuide;
using ZALNERO.TEOAE.UI.TETestUI;
using ZALNERO.Titan.SuiteControls;
using ShowHideProtocolsDialog = ZALNERO.TEOAE.TESettingsUI.ShowHideProtocolsDialog;


namespace ZALNERO.TEOAE.TEMainUI
{
    /// <summary>
    /// Transient Evoked Otoacoustic Emission main UI control
    /// </summary>
    public partial class TEMainUI : GradientUserControl, IModule, IModuleSync, IModuleCombined
    {
        /// <summary>
        /// Opens the show/hide dialog on the grouped protocol list. On OK it stores the hidden
        /// GUIDs, rebuilds the combo and `activeProtocolGuids` from the visible protocols, and sets
        /// each protocol's `isVisible` flag. Cancel leaves everything as it was.
        /// </summary>
        private void showHideProtocolsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Protocol visibility cannot change while the current session has data for
            // EarSide.Both.
            if (testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both))
            {
                TEMessageBox.Show(this, Properties.Resources.Str_CannotEnterShowHideProtocol, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            SettingHolder settingHolder = testManager.SettingHolderObj;

            ShowHideProtocolsDialog showHideProtocolsDialog = new ShowHideProtocolsDialog(settingHolder.GetGroupedProtocolList());

            if (showHideProtocolsDialog.ShowDialog() == DialogResult.OK)
            {
                // The hidden list is stored before the loop, which reads it back from
                // `settingHolder` to decide each protocol's visibility.
                settingHolder.HiddenProtocolGUIDs = showHideProtocolsDialog.HiddenGUIDList;
                List<ProtocolSettings> protocols = settingHolder.GetProtocols();


                // Both lists are cleared and refilled in the same loop, so combo index n and
                // `activeProtocolGuids[n]` refer to the same protocol.
                this.comboBoxProtocols.Items.Clear();
                this.activeProtocolGuids.Clear();

                // Counts only visible protocols. For example, with A hidden and B, C visible, B
                // gets combo index 0 and C gets index 1.
                int i = 0;//actual protocol index for this.comboBoxProtocols
                foreach (ProtocolSettings protocol in protocols)
                {
                    

                    if (settingHolder.HiddenProtocolGUIDs.Contains(protocol.GUID))
                    {
                        protocol.isVisible = false;
                    }
                    else
                    {
                        this.activeProtocolGuids.Add(protocol.GUID);
                        this.comboBoxProtocols.Items.Add(protocol.Name);
                        // Reselects the current protocol if it is still visible. Setting
                        // `SelectedIndex` raises the combo's `SelectedIndexChanged` when the index
                        // changes.
                        if (settingHolder.CurrentProtocol != null && settingHolder.CurrentProtocol.GUID == protocol.GUID)
                        {
                            this.comboBoxProtocols.SelectedIndex = i;
                        }
                        i++;
                        protocol.isVisible = true;
                    }
                }



                // With every protocol hidden, no protocol is loaded and the start button is
                // refreshed. The method returns before any index is selected.
                if (this.comboBoxProtocols.Items.Count == 0)
                {
                    testManager.SettingHolderObj.LoadProtocol(null);                                        
                    this.UpdateStartButton();
                    return;
                }
                // Falls back to the first visible protocol when the current one was hidden or none
                // was set.
                if (this.comboBoxProtocols.SelectedIndex < 0)
                    this.comboBoxProtocols.SelectedIndex = 0;
                

 
            }

        }

        /// <summary>
        /// Forwards to the temporary setup button handler with null arguments.
        /// </summary>
        private void temporarySetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.iconButtonTempSetup_Click(null, null);
        }

        /// <summary>
        /// Switches the current test to measurement at ambient pressure, then sets the pressure to
        /// 0, rechecks the pressure license and refreshes the test buttons. It does nothing when no
        /// protocol is loaded or the protocol has no tests.
        /// </summary>
        private void radioButtonAmbientPressure_Click(object sender, EventArgs e)
        {
            if (testManager.SettingHolderObj.CurrentProtocol == null
                || testManager.SettingHolderObj.CurrentProtocol.Tests.Count == 0)
                return;

            // The flag is written on the current session's protocol settings at
            // `CurrentTestIndex`, not on `SettingHolderObj.CurrentProtocol`.
            testManager.DataManagerObj.CurrentSession.ProtocolSettings.Tests[testManager.CurrentTestIndex].MeasureAtAmbPressure = true;
            testManager.AdjustPressure(0);
            ValidatePressureLicense();
            UpdateTestButtonsData(true);
        }

        /// <summary>
        /// Switches the current test to peak-pressure measurement and moves the pressure to
        /// `testManager.NeutralPressure`. It uses the same guard as the ambient handler.
        /// </summary>
        private void radioButtonPeakPressure_Click(object sender, EventArgs e)
        {
            if (testManager.SettingHolderObj.CurrentProtocol == null
                || testManager.SettingHolderObj.CurrentProtocol.Tests.Count == 0)
                return;

            testManager.DataManagerObj.CurrentSession.ProtocolSettings.Tests[testManager.CurrentTestIndex].MeasureAtAmbPressure = false;

            int pressure = (int)testManager.NeutralPressure;
            testManager.AdjustPressure(pressure);
        }
 
        /// <summary>
        /// Refreshes the menu each time it opens. Setup is removed from the layout in historic
        /// view, and template setup needs the `NormData` license plus online mode. Print and print
        /// preview are enabled while viewing a stored session or when the live session has data for
        /// `EarSide.Both`.
        /// </summary>
        private void menuToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            setupToolStripMenuItem.Available = !testManager.IsHistoric;

            templateSetupToolStripMenuItem.Visible = testManager.HasLicense(LicenseType.NormData) && TEConfig.TEConfig.Configuration.HasOnlineMode;

            if (testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both) || testManager.IsHistoric)
            {
                printToolStripMenuItem1.Enabled = true;
                printPreviewToolStripMenuItem.Enabled = true;
            }
            else
            {
                printToolStripMenuItem1.Enabled = false;
                printPreviewToolStripMenuItem.Enabled = false;
            }
        }



        #region operations menu

        
        /// <summary>
        /// Shows the instructions for the region held by `testManager`.
        /// </summary>
        void operationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            suiteControl.ShowInstructions(testManager.Region);
        }  

        #endregion

        #region help menu

        private void additionalInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            suiteControl.ShowAdditionalInformation();
        }

        /// <summary>
        /// Builds one language menu item per culture from `languageSupport`. Each item keeps its
        /// `CultureInfo` in `Tag`, which `MarkSelectedLanguage` and
        /// `languageToolStripMenuItem_Click` read. The `DropDownOpening` handler re-marks the
        /// selection every time the menu opens.
        /// </summary>
        private void InitializeLanguage()
        {
            this.languageToolStripMenuItem.DropDownOpening += delegate { MarkSelectedLanguage(); };
            this.languageToolStripMenuItem.DropDownItems.Clear();

            foreach (CultureInfo cultureInfo in this.languageSupport.GetListLanguages())
            {
                var toolStripMenuItem = new ToolStripMenuItem(cultureInfo.DisplayName)
                {
                    BackColor = Colors.GreenLight,
                    Name = cultureInfo.Name + "ToolStripMenuItemLangugage",
                    Tag = cultureInfo
                };

                toolStripMenuItem.Click += this.languageToolStripMenuItem_Click;

                this.languageToolStripMenuItem.DropDownItems.Add(toolStripMenuItem);
            }

            // Marks the selection once right away, so the check mark is correct before the menu is
            // ever opened.
            this.MarkSelectedLanguage();

        }

        /// <summary>
        /// Checks the item whose culture name equals `suiteControl.Language` and unchecks all
        /// others. While `suiteControl` is null nothing matches. It casts every drop-down entry to
        /// `ToolStripMenuItem` and reads its `Tag` as `CultureInfo`, so it assumes the menu holds
        /// only items built by `InitializeLanguage`.
        /// </summary>
        private void MarkSelectedLanguage()
        {
            bool found = false;

            foreach (ToolStripMenuItem toolStripItem in this.languageToolStripMenuItem.DropDownItems)
            {
                if (this.suiteControl != null && ((CultureInfo)toolStripItem.Tag).Name == this.suiteControl.Language)
                {
                    toolStripItem.Checked = true;
                    found = true;
                }
                else
                {
                    toolStripItem.Checked = false;
                }
            }

            // When no culture matched, the first item is checked as the default. This assumes the
            // menu holds at least one item.
            if (!found)
            {
                ((ToolStripMenuItem)this.languageToolStripMenuItem.DropDownItems[0]).Checked = true;
            }
        }

        /// <summary>
        /// Acts only when the sender is exactly a `ToolStripMenuItem` whose `Tag` is a
        /// `CultureInfo`. It saves that culture's name on `suiteControl` and tells the user a
        /// restart is needed. The UI is not relocalized here.
        /// </summary>
        private void languageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(ToolStripMenuItem) && ((ToolStripMenuItem)sender).Tag != null && ((ToolStripMenuItem)sender).Tag.GetType() == typeof(CultureInfo))
            {
                this.suiteControl.Language = ((CultureInfo)((ToolStripMenuItem)sender).Tag).Name;
                TEMessageBox.Show(this, Properties.Resources.Str_RestartApplication, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region IModule Members

        /// <summary>
        /// Write-only; the value is kept in `applyRegionCode`.
        /// </summary>
        public bool ApplyRegionCode
        {
            set
            {
                this.applyRegionCode = value;
            }
        }

        public void ShowTest(ZenveNo.GeneralHardware.DeviceSync.Side side, Guid protocolGuid, int testIndex)
        {
        }

        /// <summary>
        /// The live session is never read-only. For a stored session, the result depends on the
        /// database type and, for `DiskDatabase`, on the creation date.
        /// </summary>
        public bool IsReadOnlyReport()
        {
            if (!testManager.IsHistoric)
                return false;

            // For None and RemoteDatabase databases, stored reports stay editable.
            if (suiteControl.Database.DatabaseType == ZenveNo.DatabaseInterface.DatabaseType.None || suiteControl.Database.DatabaseType == ZenveNo.DatabaseInterface.DatabaseType.RemoteDatabase)
                return false;

            if (suiteControl.Database.DatabaseType == ZenveNo.DatabaseInterface.DatabaseType.DiskDatabase)
            {
                DateTime sessionTime = testManager.DataManagerObj.LoadedSession.ISession.CreateDate;
                // Only the date parts are compared. A session created at 23:50 is read-only from
                // 00:00 the next day.
                DateTime sessionDate = sessionTime.Date;
                // On a DiskDatabase, a session stays editable only on the local calendar day
                // it was created.
                if (sessionDate.Equals(DateTime.Now.Date))
                    return false;
            }

            // Any other database type, or an older DiskDatabase session, is read-only.
            return true;
        }

        #endregion

        /// <summary>
        /// Forwards subscriptions to the private `testEnded` delegate field.
        /// </summary>
        public event TestEndedDelegate TestEnded
        {
            add
            {
                this.testEnded += value;
            }
            remove
            {
                this.testEnded -= value;
            }
        }

        /// <summary>
        /// Session list index 0 is the live session, and index n &gt; 0 loads `SessionList[n - 1]`.
        /// Reselecting the same index is ignored unless `saving` is set. `sessionChanging` stays
        /// true for the whole switch and is reset in `finally`, even when a step throws.
        /// </summary>
        void sessionListControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!saving && lastSelectedSession == sessionListControl1.SelectedIndex)
                return;

            try
            {
                this.sessionChanging = true;

                // Removes the protocol name appended for the previously viewed stored session,
                // which is always the last combo item.
                if (this.viewProtocolAdded)
                    comboBoxProtocols.Items.RemoveAt(this.comboBoxProtocols.Items.Count - 1);

                if (sessionListControl1.SelectedIndex == 0)
                {
                    testManager.IsHistoric = false;
                    viewProtocolAdded = false;
                    this.comboBoxProtocols.Enabled = true;
                    this.checkBoxRLOff.Enabled = true;
                    vuSliderRejectionLevel.Enabled = true;
                    roundButtonEar.Enabled = true;

                    // Returns from a stored session to the live one. It restores the protocol
                    // selection and the stored live session, reloads that session's protocol,
                    // calls `LoadSession(-1)` and clears the overlay.
                    if (lastSelectedSession != 0)
                    {
                        // Guards against an empty combo, where setting `SelectedIndex` would
                        // throw.
                        if (this.comboBoxProtocols.Items.Count > 0)
                            this.comboBoxProtocols.SelectedIndex = lastSelectedProtocol;
                        testManager.SettingHolderObj.UpdateLoadedProtocol();
                        testManager.DataManagerObj.RestoreCurrentSession(false);
                        testManager.SettingHolderObj.LoadProtocol(testManager.DataManagerObj.CurrentSession.ProtocolSettings);
                        testManager.DataManagerObj.LoadSession(-1);
                        overlaySession = null;
                        echoView1.UpdateOverlay(this.overlaySession);
                    }
                    else
                    {
                        testManager.SettingHolderObj.UpdateLoadedProtocol();
                    }
                    // Save and print are enabled only while the live session has data for
                    // `EarSide.Both`.
                    if (testManager.DataManagerObj.CurrentSession.HasData(EarSide.Both))
                    {
                        iconButtonSave.Enabled = true;
                        iconButtonPrint.Enabled = true;
                        printPreviewToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        iconButtonSave.Enabled = false;
                        iconButtonPrint.Enabled = false;
                        printPreviewToolStripMenuItem.Enabled = false;
                    }
                }
                else if (sessionListControl1.SelectedIndex > 0)
                {
                    comboBoxProtocols.Enabled = false;
                    iconButtonSave.Enabled = false;
                    checkBoxRLOff.Enabled = false;
                    vuSliderRejectionLevel.Enabled = false;

                    testManager.IsHistoric = true;

                    // The live session is stored only when leaving index 0. Moving from one stored
                    // session to another does not store it again.
                    if (lastSelectedSession == 0)
                        testManager.DataManagerObj.StoreCurrentSession(false);

                    // For example, `SelectedIndex` 3 loads `SessionList` entry 2.
                    testManager.DataManagerObj.LoadSession(sessionListControl1.SelectedIndex - 1);

                    viewProtocolAdded = true;
                    // Appends the loaded session's protocol name as a temporary combo item and
                    // selects it. `activeProtocolGuids` gets no matching entry, so while
                    // `viewProtocolAdded` is true the combo holds one item more than that list.
                    int i = this.comboBoxProtocols.Items.Add(testManager.DataManagerObj.LoadedSession.GetProtocolSettings().Name);
                    this.comboBoxProtocols.SelectedIndex = i;

                    iconButtonPrint.Enabled = true;
                    printPreviewToolStripMenuItem.Enabled = true;
                }

                // Records the index for the next change's early return and restore logic. It then
                // resets to test 0 and refreshes the overlay, the test buttons and the start
                // button.
                lastSelectedSession = sessionListControl1.SelectedIndex;
                testManager.SetTestIndex(0, false);
                this.echoView1.UpdateOverlay(this.overlaySession);
                this.UpdateTestButtonsData(false);

                this.UpdateStartButton();

            }
            finally
            {
                this.sessionChanging = false;
            }

        }


        /// <summary>
        /// Sets or clears the overlay session shown on `echoView1` from a list item's check box.
        /// `sessionlistChanging` blocks re-entry while the overlay is updated.
        /// </summary>
        private void sessionListControl1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.sessionlistChanging)
                return;

            this.sessionlistChanging = true;

            SessionListItem sli = (SessionListItem)sender;

            // `Tag` 0 means the session being shown: the historic current session or the live one.
            // A `Tag` n > 0 selects `SessionList[n - 1]`.
            int sessionIndex = Convert.ToInt16(sli.Tag);
            TESession tESession = null;
            if (testManager.IsHistoric)
            {
                tESession = testManager.DataManagerObj.CurrentSessionInHistoric;
            }
                
            else
                tESession = testManager.DataManagerObj.CurrentSession;

            if (sessionIndex > 0)
                tESession = testManager.DataManagerObj.SessionList[sessionIndex - 1];           

             if (sli.Checked)
                 overlaySession = tESession;
             else
                 overlaySession = null;

            this.echoView1.UpdateOverlay(this.overlaySession);

            this.sessionlistChanging = false;
        }

        /// <summary>
        /// Converts by subtracting the client origin's screen position. For example, with the
        /// origin at (100, 200), the screen point (150, 260) becomes (50, 60).
        /// </summary>
        private Point ScreenToClient(Point screenPoint)
        {
            Point clientOrigin = base.PointToScreen(base.ClientRectangle.Location);
            return new Point(screenPoint.X - clientOrigin.X, screenPoint.Y - clientOrigin.Y);
        }

        /// <summary>
        /// Starts a drag and records the pointer's client Y position as the reference point for
        /// `sessionListControl1_DragMouseMove`.
        /// </summary>
        private void sessionListControl1_DragMouseDown(object sender, EventArgs e)
        {
            this.sessionlistDrag = true;

            this.sessionlistDragYPos = this.ScreenToClient(Control.MousePosition).Y;
        }

        /// <summary>
        /// Shifts the side panel group boxes down by `move` pixels (up when negative) and can
        /// resize the session list by the same amount. Growth is capped at the free space below the
        /// lowest box, but shrinking is not capped. For example, a move of 80 with 50 free becomes
        /// 50.
        /// </summary>
        private void UpdateSidePanel(int move, bool updateOwnGroupbox)
        {
            if (move == 0)
                return;

            if (move > 0)
                move = Math.Min(move, SessionListExpandSpace);

            // With protocol access, four group boxes sit below the session list; without it, only
            // `menuGroupBox5` is shifted.
            if (TEConfig.TEConfig.Configuration.HasProtocolAccess)
            {
                this.menuGroupBox7.Location = new Point(this.menuGroupBox7.Location.X, this.menuGroupBox7.Location.Y + move);
                this.menuGroupBox5.Location = new Point(this.menuGroupBox5.Location.X, this.menuGroupBox5.Location.Y + move);
                this.menuGroupBox4.Location = new Point(this.menuGroupBox4.Location.X, this.menuGroupBox4.Location.Y + move);

                this.menuGroupBox3.Location = new Point(this.menuGroupBox3.Location.X, this.menuGroupBox3.Location.Y + move);
            }
            else
            {
                this.menuGroupBox5.Location = new Point(this.menuGroupBox5.Location.X, this.menuGroupBox5.Location.Y + move);
            }

            if (updateOwnGroupbox)
                this.sessionListControl1.Expand(this.sessionListControl1.Height + move, false);



            // Repaints invalidated areas at once, so the layout follows the pointer during a drag.
            Update();

        }

        /// <summary>
        /// Resizes the session list while dragging. The list's height minus 46 is the part that can
        /// shrink, and it is never taken below zero. Dragging stops when there is no space left to
        /// grow into, or when that part is already negative and the list would shrink.
        /// </summary>
        private void sessionListControl1_DragMouseMove(object sender, EventArgs e)
        {
            if (!this.sessionlistDrag)
                return;

            int posYnew = this.ScreenToClient(Control.MousePosition).Y;
            int deltaY = posYnew - sessionlistDragYPos;
            int sessionlistHeightFiltered = this.sessionListControl1.Height - 46;
            // A move that would leave exactly 46 returns early without advancing the reference
            // position.
            if (sessionlistHeightFiltered + deltaY == 0)
                return;


            // Clamps a shrink to what remains. For example, at height 100 that part is 54, so a
            // delta of -80 becomes -80 - (54 - 80) = -54.
            if (sessionlistHeightFiltered + deltaY < 0)
                deltaY = deltaY - (sessionlistHeightFiltered + deltaY);            

            // Advances the reference by the applied delta so the next move event measures from
            // here.
            this.sessionlistDragYPos += deltaY;

            if (this.SessionListExpandSpace < 0 && deltaY > 0)
            {
                this.sessionlistDrag = false;
                    return;
            }

            // Nothing has been resized yet at this point, so this equals
            // `sessionlistHeightFiltered`.
            int curHeightFiltered = this.sessionListControl1.Height - 46;
            if (curHeightFiltered < 0 && deltaY < 0)
            {
                this.sessionlistDrag = false;
                return;
            }

            this.UpdateSidePanel(deltaY, true);

            
        }

        /// <summary>
        /// Saves the final height as both the current and the expand position, so a later expand
        /// returns to it.
        /// </summary>
        private void sessionListControl1_DragMouseUp(object sender, EventArgs e)
        {
            this.testManager.SettingHolderObj.GeneralSettings.SidePanelPosition = this.sessionListControl1.Height;
            this.testManager.SettingHolderObj.GeneralSettings.SidePanelExpandPosition = this.sessionListControl1.Height;

            this.sessionlistDrag = false;
        }

        /// <summary>
        /// Shrinks the list by its height minus 46 and moves the boxes up by the same amount; for
        /// example, height 200 gives a move of -154. `SidePanelPosition` 0 records the collapsed
        /// state, while the expand position is kept.
        /// </summary>
        private void sessionListControl1_Collapsed(object sender, EventArgs e)
        {
            int destinationPos = -(this.sessionListControl1.Height - 46);

            UpdateSidePanel(destinationPos, true);

            this.testManager.SettingHolderObj.GeneralSettings.SidePanelPosition = 0;
        }

        /// <summary>
        /// Grows the list from its collapsed height by the saved expand height minus 46, at least
        /// 0; `UpdateSidePanel` caps the growth at the free space. During initialization the saved
        /// current position is left unchanged.
        /// </summary>
        private void sessionListControl1_Expanded(object sender, EventArgs e)
        {
            int destinationPos = this.testManager.SettingHolderObj.GeneralSettings.SidePanelExpandPosition - 46;

            destinationPos = Math.Max(0, destinationPos);

            UpdateSidePanel(destinationPos, true);

            if (!this.initializing)
                this.testManager.SettingHolderObj.GeneralSettings.SidePanelPosition = this.testManager.SettingHolderObj.GeneralSettings.SidePanelExpandPosition;
        }

        /// <summary>
        /// Free vertical space between an upper anchor and the bottom of the lowest moving box.
        /// Without protocol access it uses `menuGroupBox6` and `menuGroupBox5`, with a 6-pixel
        /// margin. For example, an anchor at 500 and a box bottom at 440 give 60; a negative value
        /// means the box already overlaps.
        /// </summary>
        private int SessionListExpandSpace
        {
            get
            {
                int upperPos;
                int lowerPos;

                upperPos = this.labelInstrumentImage.Location.Y;
                lowerPos = menuGroupBox7.Location.Y + menuGroupBox7.Height;

                if (!TEConfig.TEConfig.Configuration.HasProtocolAccess)
                {
                    upperPos = this.menuGroupBox6.Location.Y;
                    lowerPos = this.menuGroupBox5.Location.Y + menuGroupBox5.Height + 6;
                }

                return upperPos - lowerPos;

            }
        }


        /// <summary>
        /// Reloads the protocol settings from XML through the setting holder. The protocol combo is
        /// not rebuilt here.
        /// </summary>
        public void ReloadProtocols()
        {
            this.testManager.SettingHolderObj.LoadFromXML();
        }   

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
