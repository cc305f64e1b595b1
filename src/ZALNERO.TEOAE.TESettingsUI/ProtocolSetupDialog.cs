/*
 * Lets the user pick, create, copy, import, export, rename and delete test protocols and edit each
 * protocol's list of tests, persisting changes only through AttemptSave, which OK and Apply call.
 * ReLoadProtocols fills the local protocols list and the combo box from the settings holder, and
 * LoadProtocol takes a copy of one stored protocol as currentProtocol. UpdateProtocolList rebuilds
 * the combo box and protocolGuids so that both stay index-aligned with the local list. New and
 * imported protocols go into the local list as currentProtocol itself rather than as a copy. The
 * selectedProtocolComboBoxChange flag lets code move the combo box selection without the change
 * handler prompting or reloading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZenveNo.XmlTools;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TELogic;
using ZenveNo.PrintWizard;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.TEOAE.TESettingsUI
{
    public partial class ProtocolSetupDialog : GradientForm
    {
        /// <summary>
        /// Shared TestManager; its SettingHolderObj is the store this dialog reads protocols from
        /// and writes them back to.
        /// </summary>
        TestManager tm = TestManager.Instance();
        List<string> protocolNames = new List<string>();
        /// <summary>
        /// GUIDs in combo box order, so protocolGuids[i] belongs to the entry shown at combo box
        /// index i.
        /// </summary>
        List<string> protocolGuids = new List<string>();
        /// <summary>
        /// When set, the next run of selectedProtocolComboBox_SelectedIndexChanged only clears it
        /// and returns, so a selection made by code does not prompt or reload.
        /// </summary>
        bool selectedProtocolComboBoxChange = false;
        /// <summary>
        /// Local working list; deletions, new protocols and imports change only this list until
        /// AttemptSave syncs the store to it.
        /// </summary>
        List<ProtocolSettings> protocols;
        bool isDirty = false;
        /// <summary>
        /// Combo box index shown before the latest switch; the change handler returns to it when
        /// the user keeps unsaved edits, and ValidateCurrentProtocol skips it in its duplicate-name
        /// check.
        /// </summary>
        int previousProtocolIndex = -1;
        /// <summary>
        /// The protocol being edited: a copy of a stored protocol after LoadProtocol, or the local
        /// list's own entry for new and imported ones.
        /// </summary>
        ProtocolSettings currentProtocol = new ProtocolSettings();
        /// <summary>
        /// An empty string means no protocol is loaded, and most handlers then return early.
        /// </summary>
        string currentGuid = "";
        /// <summary>
        /// Name the protocol had when loaded; UpdateProtocolList writes it back into the local
        /// entry when currentProtocol is null during a discard.
        /// </summary>
        string lastProtocolName = "";

        /// <summary>
        /// Setting this also enables or disables Apply and OK, so they follow the dirty state;
        /// assigning the field directly bypasses that.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                isDirty = value;
                buttonApply.Enabled = value;
                buttonOk.Enabled = value;
            }
        }

        // delete
        bool protocolDeleted = false;

        public delegate void CancelEventHandler(object sender, CancelEventArgs e);

        /// <summary>
        /// The starting GUID is only chosen here; the protocol itself is loaded in
        /// ProtocolSetupDialog_Load once the form exists.
        /// </summary>
        public ProtocolSetupDialog()
        {
            InitializeComponent();

            // A temporary current protocol is not in the store, so the last loaded GUID is used
            // instead.
            if (tm.SettingHolderObj.CurrentProtocol != null && !tm.SettingHolderObj.CurrentProtocol.Temporary)
                currentGuid = tm.SettingHolderObj.CurrentProtocol.GUID;
            else
                currentGuid = tm.SettingHolderObj.GeneralSettings.LastLoadedProtocolGUID;

            // TEOAE is the only test type offered, and AddTest accepts only that type.
            TEObject tObj = new TEObject(TestType.TEOAE, TEStatics.TestTypeString(TestType.TEOAE));
            ListViewItem item = new ListViewItem(tObj.ToString());
            item.Tag = tObj;
            testSelectionListView.Items.Add(item);
        }

        /// <summary>
        /// Order matters: ReLoadProtocols must fill protocols and protocolGuids before LoadProtocol
        /// can select the combo box row, and UpdateTestList then adds the unconfigured marks to the
        /// test rows.
        /// </summary>
        private void ProtocolSetupDialog_Load(object sender, EventArgs e)
        {
            ReLoadProtocols();
            LoadProtocol(currentGuid);
            UpdateTestList();
        }

        private void settingsButton_Click(object sender, EventArgs e)
        {
            // Click arrives with MouseEventArgs for mouse clicks, and any button other than the
            // left one is ignored; plain EventArgs, as from the keyboard or direct calls, pass.
            // The same guard opens most handlers here.
            if ((e != null && e.GetType() == typeof(MouseEventArgs) &&
                ((MouseEventArgs)e).Button != MouseButtons.Left) || currentGuid == "")
                return;

            // With no test row selected, the settings dialog opens on the first test.
            int testIndex = 0;

            if (selectedListView.SelectedIndices.Count > 0)
            {
                testIndex = selectedListView.SelectedIndices[0];
            }

            // SettingsDialog edits currentProtocol in place, so a copy is kept for Cancel. A saved
            // protocol without earlier unsaved edits is then reloaded from the store. A new one
            // exists only in memory, and the store lacks those edits, so there the copy is all
            // there is.
            ProtocolSettings prevProtocol = currentProtocol.Copy;

            Cursor = Cursors.WaitCursor;
            SettingsDialog settingsDlg = new SettingsDialog(currentProtocol, testIndex);
            Cursor = Cursors.Arrow;
            // The settings dialog edits currentProtocol directly, which is why the copy above
            // exists.
            DialogResult result = settingsDlg.ShowDialog();

            // On OK the dialog's own dirty flag replaces this dialog's state.
            if (result == DialogResult.OK)
                IsDirty = settingsDlg.IsDirty;
            else if (result == DialogResult.Cancel)
            {
                // A new protocol is the local list's own entry, which AttemptSave stores, so the
                // entry is put back to the copy too.
                int index = protocols.IndexOf(currentProtocol);
                if (index >= 0)
                    protocols[index] = prevProtocol;
                currentProtocol = prevProtocol;

                if (!currentProtocol.IsNew && !isDirty)
                    LoadProtocol(currentGuid);
            }

            UpdateTestList();
            UpdateButtons();
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            if ((e != null && e.GetType() == typeof(MouseEventArgs) &&
              ((MouseEventArgs)e).Button != MouseButtons.Left))
                return;

            // Assumes a test type is selected; UpdateButtons enables addButton only then, and the
            // double-click path checks addButton.Enabled first.
            ListViewItem currentselection = testSelectionListView.SelectedItems[0];
            TestType ttype = default(TestType);

            //se o item selecionado for tio, adicionar tio, se for teoae, ... 
            if (currentselection.Text == TEStatics.TestTypeString(TestType.SOAE))
            {
                ttype = TestType.SOAE;
            }
            else if (currentselection.Text == TEStatics.TestTypeString(TestType.TEOAE))
            {
                ttype = TestType.TEOAE;
            }
            else if (currentselection.Text == TEStatics.TestTypeString(TestType.CEOAE))
            {
                ttype = TestType.CEOAE;
            }
            // Text that matches no type leaves the default TestType, and AddTest ignores any type
            // other than TEOAE.
            AddTest(ttype);
            UpdateButtons();

            IsDirty = true;
        }

        private void testSelectionListView_DoubleClick(object sender, EventArgs e)
        {
            if (addButton.Enabled)
            {
                addButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Returns p, or p with the lowest free " (n)" suffix, comparing case-insensitively against
        /// the current tests. Example: with tests "TEOAE" and "teoae (2)", i=1 and i=2 match, i=3
        /// does not, the loop leaves with i=4, and the result is "TEOAE (3)". With no match at all
        /// the result is p unchanged.
        /// </summary>
        private string CreateTestName(string p)
        {
            int i = 1;
            bool findOther = true;
            while (findOther)
            {
                findOther = false;
                foreach (TestSettings test in currentProtocol.Tests)
                {
                    if (test.Name.ToLower() == p.ToLower() + (i > 1 ? (" (" + i + ")") : ""))
                    {
                        findOther = true;
                        break;
                    }
                }
                i++;
            }
            p += (i - 1) > 1 ? (" (" + (i - 1) + ")") : "";
            return p;
        }

        /**********************/
        private void AddTest(TestType type)
        {
            // Without a loaded protocol there is nothing to add to, and only TEOAE tests are
            // created.
            if (currentGuid == "" || type != TestType.TEOAE)
                return;

            TestSettings testset = new TestSettings();
            testset.CreateDefault();
            testset.Testtype = type;
            testset.IsNew = true;
            // The new test is named by the enum name, so several added tests can share that name.
            testset.Name = Enum.GetName(typeof(TestType), type);
            currentProtocol.Tests.Add(testset);
            selectedListView.Items.Add((ListViewItem)testSelectionListView.SelectedItems[0].Clone());

            // UpdateTestList rebuilds selectedListView from Tests, replacing the row cloned just
            // above.
            UpdateTestList();
            UpdateButtons();
        }

        /// <summary>
        /// Rows are built in Tests order, so a row index is also the Tests index; settings, remove
        /// and the move buttons rely on this. Tests with no TestLineData get an unconfigured mark.
        /// </summary>
        private void UpdateTestList()
        {
            selectedListView.Items.Clear();

            foreach (TestSettings testset in currentProtocol.Tests)
            {
                string name = testset.Name;
                if (testset.TestLineData.Count == 0)
                    name += " (" + TESettingsUI.Properties.Resources.String_Unconfigured + ")";
                ListViewItem item = new ListViewItem(name);
                selectedListView.Items.Add(item);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if ((e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left))
                return;

            // A pending deletion counts as an unsaved change here, just as edits do.
            if (IsDirty || protocolDeleted)
            {
                DialogResult result = TEMessageBox.Show(this, TESettingsUI.Properties.Resources.AreYouSureCancel,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                switch (result)
                {
                    case DialogResult.Yes:
                        // Setting DialogResult to a value other than None closes the modal dialog;
                        // nothing has been written to the store.
                        DialogResult = DialogResult.Cancel;
                        IsDirty = false;
                        break;
                    case DialogResult.No:
                        // None keeps the dialog open with its edits.
                        DialogResult = DialogResult.None;
                        break;
                }
            }
            else
                DialogResult = DialogResult.Cancel;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if ((e != null && e.GetType() == typeof(MouseEventArgs) &&
                ((MouseEventArgs)e).Button != MouseButtons.Left))
                return;

            // On a failed check the combo box text goes back to the protocol's current name.
            if (!ValidateCurrentProtocol())
            {
                selectedProtocolComboBox.Text = currentProtocol.Name;
                return;
            }

            // The dialog closes only when the save checks pass.
            if (AttemptSave())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Returns false and shows a message when a check fails. The name is checked for
        /// duplicates, then, while any protocol remains, for being empty, then the protocol must
        /// have tests and be valid. When no protocol remains, currentProtocol is set to null and
        /// the deletion alone is saved.
        /// </summary>
        private bool AttemptSave()
        {
            // Exact, case-sensitive match on the trimmed text; the protocol's own entry is skipped
            // by GUID.
            foreach (ProtocolSettings xProtocol in protocols)
            {
                if (xProtocol.Name == selectedProtocolComboBox.Text.Trim() && xProtocol.GUID != currentGuid)
                {
                    TEMessageBox.Show(this, TESettingsUI.Properties.Resources.String_SameProtocolName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    selectedProtocolComboBox.Focus();
                    return false;
                }
            }
            // No combo box entries and not new means every protocol was deleted, and the else
            // branch sets currentProtocol to null.
            if (selectedProtocolComboBox.Items.Count > 0 || currentProtocol.IsNew)
            {
                if (selectedProtocolComboBox.Text.Trim() == "")
                {
                    TEMessageBox.Show(this, TESettingsUI.Properties.Resources.String_ProtocolName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    selectedProtocolComboBox.Focus();
                    return false;
                }

                if (selectedProtocolComboBox.Text.Trim() != currentProtocol.Name)
                {
                    // A changed name alone marks the dialog dirty so the save below runs.
                    currentProtocol.Name = selectedProtocolComboBox.Text.Trim();
                    IsDirty = true;
                }

                if (currentProtocol.Tests.Count <= 0)
                {
                    TEMessageBox.Show(this, TESettingsUI.Properties.Resources.String_AddTestBefore,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                if (!currentProtocol.IsValid)
                {
                    TEMessageBox.Show(this, TESettingsUI.Properties.Resources.UnconfiguredTests, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return false;
                }
            }
            else
                currentProtocol = null;

            //If ISDIRTY save!! :) 
            if (isDirty || protocolDeleted)
            {
                // The edited protocol is stored first, then the store's list is made to match the
                // local list, the combo box is rebuilt without the handler running, and everything
                // is saved.
                tm.SettingHolderObj.UpdateProtocol(currentProtocol);

                UpdateGlocalProtocolList();
                UpdateProtocolList(false);

                tm.SettingHolderObj.SaveSettings(null);
            }

            // True also when nothing was dirty, so OK simply closes.
            return true;
        }

        private void removeTestButton_Click(object sender, EventArgs e)
        {
            if ((e != null && e.GetType() == typeof(MouseEventArgs) &&
                ((MouseEventArgs)e).Button != MouseButtons.Left) ||
                currentGuid == "" || selectedListView.SelectedItems.Count == 0)
                return;

            int index = selectedListView.SelectedIndices[0];
            // The row index doubles as the Tests index because UpdateTestList builds rows in Tests
            // order; MultiSelect is off, so one row is removed.
            currentProtocol.Tests.RemoveAt(index);

            foreach (ListViewItem currentItem in selectedListView.SelectedItems)
            {
                selectedListView.Items.Remove(currentItem);
            }

            IsDirty = true;
            UpdateButtons();
        }

        private void displayWizButton_Click(object sender, EventArgs e)
        {
        }

        private void printWizButton_Click(object sender, EventArgs e)
        {
            if ((e != null && e.GetType() == typeof(MouseEventArgs) &&
                ((MouseEventArgs)e).Button != MouseButtons.Left))
                return;

            IPrintWizard PW = tm.SuiteControl.GetInterface<IPrintWizard>();
            // Without a print wizard there is no template to choose, and the template stays.
            if (PW == null)
                return;
            // backup old print template
            string oldPrintTemplateGuid = currentProtocol.printTemplateID;

            // The wizard opens with the protocol's current template chosen and reports the choice
            // back through TemplateId.
            PW.TemplateId = oldPrintTemplateGuid;
            PW.Print(PrintMode.SelectTemplate);

            // An unchanged template leaves the dirty state alone.
            if (oldPrintTemplateGuid == PW.TemplateId)
                return;

            currentProtocol.printTemplateID = PW.TemplateId;
            IsDirty = true;
        }

        private void newButton_Click(object sender, EventArgs e)
        {
            if ((e != null && e.GetType() == typeof(MouseEventArgs) &&
                 ((MouseEventArgs)e).Button != MouseButtons.Left))
                return;

            // Unsaved edits must be discarded or the action is cancelled.
            if (!CheckforChangesPromptAndReload())
                return;

            selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;

            // With a protocol loaded the user may copy it; otherwise, or on No, a blank protocol
            // is started.
            if (currentGuid != "" && TEMessageBox.Show(this,
                TESettingsUI.Properties.Resources.String_CreateProtocolCopy,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                selectedProtocolComboBoxChange = true;
                // The copy gets its own GUID so it does not replace the original, a name suffix,
                // and an undefined region.
                currentProtocol = currentProtocol.Copy;
                currentProtocol.GUID = Guid.NewGuid().ToString();
                currentProtocol.Name += TESettingsUI.Properties.Resources.String_Copy;
                currentProtocol.Region = RegionCode.Undefined;
            }

            else
            {
                selectedListView.Items.Clear();
                selectedProtocolComboBox.Text = "";
                currentProtocol = new ProtocolSettings();
            }
            currentProtocol.IsNew = true;
            currentProtocol.ReadOnly = false;
            currentGuid = currentProtocol.GUID;
            // The local list holds this same object, so later edits reach the entry AttemptSave
            // stores.
            protocols.Add(currentProtocol);
            // false makes UpdateProtocolList set the suppress flag, so selecting the new entry
            // does not reload it from the store, where it does not exist.
            UpdateProtocolList(false);
            UpdateButtons();
            selectedProtocolComboBox.Focus();
            IsDirty = true;
            // Cleared in case no handler run consumed the flag, so the user's next selection is
            // handled normally.
            selectedProtocolComboBoxChange = false;
            // A refused switch later returns to the new entry.
            previousProtocolIndex = selectedProtocolComboBox.SelectedIndex;
        }

        /// <summary>
        /// Looks the GUID up among the stored protocols, not the local list, so unsaved new or
        /// imported protocols are not found.
        /// </summary>
        private void LoadProtocol(string guid)
        {
            List<ProtocolSettings> xProtocols = tm.SettingHolderObj.GetVisibleProtocols();

            currentGuid = "";
            foreach (ProtocolSettings xProtocol in xProtocols)
            {
                if (xProtocol.GUID == guid)
                {
                    // A copy, so edits stay out of the stored object until AttemptSave.
                    currentProtocol = xProtocol.Copy;
                    currentGuid = guid;
                    lastProtocolName = currentProtocol.Name;
                    break;
                }
            }

            // When the GUID is not found, currentGuid stays empty and currentProtocol keeps its
            // previous object; the error shows only when the store holds any protocol.
            if (currentGuid != "")
            {
                for (int i = 0; i < protocolGuids.Count; i++)
                {
                    if (protocolGuids[i] == currentGuid)
                    {
                        // A changed SelectedIndex raises the combo box change handler unless the
                        // suppress flag is set.
                        selectedProtocolComboBox.SelectedIndex = i;
                        break;
                    }
                }
                selectedListView.Items.Clear();
                foreach (TestSettings item in currentProtocol.Tests)
                {
                    ListViewItem sitem = new ListViewItem(item.Name);
                    selectedListView.Items.Add(sitem);
                }
            }
            else if (xProtocols.Count > 0)
                TEMessageBox.Show(this, TESettingsUI.Properties.Resources.String_ErrorLoadingProtocol,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            
            // Selecting the first rows enables the buttons that need a selection.
            if (selectedListView.Items.Count > 0)
                selectedListView.SelectedIndices.Add(0);

            if (testSelectionListView.Items.Count > 0)
                testSelectionListView.SelectedIndices.Add(0);

            UpdateButtons();
        }

        /// <summary>
        /// Replaces the local list with the store's visible protocols and refills the combo box.
        /// protocolGuids is appended to here; after the call from CheckforChangesPromptAndReload,
        /// UpdateProtocolList clears and rebuilds it.
        /// </summary>
        private void ReLoadProtocols()
        {
            protocols = tm.SettingHolderObj.GetVisibleProtocols();
            if (protocols.Count > 0)
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;

            selectedProtocolComboBox.Items.Clear();
            foreach (ProtocolSettings xProtocol in protocols)
            {
                selectedProtocolComboBox.Items.Add(xProtocol.Name);
                protocolNames.Add(xProtocol.Name);
                protocolGuids.Add(xProtocol.GUID);
            }
        }

        private void selectedProtocolComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Consumes the flag set by code that moved the selection itself.
            if (selectedProtocolComboBoxChange)
            {
                selectedProtocolComboBoxChange = false;
                return;
            }

            if (isDirty)
            {
                // The target is kept because the discard below rebuilds the combo box and moves
                // the selection.
                int toIndex = selectedProtocolComboBox.SelectedIndex;
                if (!CheckforChangesPromptAndReload())
                {
                    selectedProtocolComboBoxChange = true;
                    // The user kept the edits, so the selection returns to the earlier protocol
                    // without running this handler again.
                    selectedProtocolComboBox.SelectedIndex = previousProtocolIndex;
                    selectedProtocolComboBox.Focus();
                    return;
                }
                else  
                {
                    selectedProtocolComboBoxChange = true;
                    // After the discard the requested entry is selected again silently; the load
                    // below then uses it. Example: editing at index 0 and choosing index 2 ends
                    // with protocolGuids[2] loaded.
                    selectedProtocolComboBox.SelectedIndex = toIndex;
                }

            }

            int i = selectedProtocolComboBox.SelectedIndex;
            if (i >= 0 && i < protocolGuids.Count)
                LoadProtocol(protocolGuids[i]);

            selectedProtocolComboBox.Focus();

            previousProtocolIndex = selectedProtocolComboBox.SelectedIndex;

            // Read-only protocols get a non-editable list style, so their name cannot be typed
            // over.
            if (protocols[selectedProtocolComboBox.SelectedIndex].isReadOnly == true)
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            else
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;

            // The settings holder's current protocol takes the selected GUID unless the loaded
            // protocol is temporary.
            if (currentProtocol != null && !currentProtocol.Temporary)
            {
                currentGuid = currentProtocol.GUID;
                tm.SettingHolderObj.CurrentProtocol.GUID = currentGuid;
            }
        }

        /// <summary>
        /// Returns false only when there are unsaved edits and the user cancels; otherwise any
        /// edits are discarded and true is returned.
        /// </summary>
        private bool CheckforChangesPromptAndReload()
        {
            if (isDirty)
            {
                if (TEMessageBox.Show(this, TESettingsUI.Properties.Resources.String_DiscardUnsavedSettings,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    return false;

                // Discarding means reloading the local list from the store. With currentProtocol
                // null, UpdateProtocolList restores lastProtocolName on the matching entry, and the
                // stored protocol is then loaded again. If the current GUID is gone, as for an
                // unsaved new protocol, it falls back to the first protocol.
                ReLoadProtocols();
                currentProtocol = null;
                UpdateProtocolList(false);
                if (currentProtocol == null)
                    LoadProtocol(currentGuid);
                // Going through the property also disables OK and Apply.
                IsDirty = false;
            }
            return true;
        }

        #region selectedListView

        private void selectedListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }
        #endregion

        #region testSelectionListView

        private void testSelectionListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        #endregion

        /// <summary>
        /// Double-clicking a test row opens its settings.
        /// </summary>
        private void selectedListView_DoubleClick(object sender, EventArgs e)
        {
            settingsButton_Click(sender, e);
        }

        private void upButton_Click(object sender, EventArgs e)
        {
            if ((e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left) ||
                currentGuid == "" || selectedListView.SelectedItems.Count == 0)
                return;

            int selectedIndex = selectedListView.SelectedIndices[0];
            if (selectedIndex <= 0)
                return;
            // update view if selection ok
            ListViewItem item = selectedListView.SelectedItems[0];
            // View and data are moved the same way. Example: with row 2 selected, row 2 becomes
            // row 1 and Tests[2] moves to index 1; row 0 cannot move up.
            selectedListView.Items.RemoveAt(selectedIndex);
            selectedListView.Items.Insert(selectedIndex - 1, item);

            // update the data list
            if (selectedIndex < currentProtocol.Tests.Count)
            {
                TestSettings currData = currentProtocol.Tests[selectedIndex];
                currentProtocol.Tests.RemoveAt(selectedIndex);
                currentProtocol.Tests.Insert(selectedIndex - 1, currData);
            }
            IsDirty = true;
        }

        private void downButton_Click(object sender, EventArgs e)
        {
            if ((e != null && e.GetType() == typeof(MouseEventArgs) &&
                ((MouseEventArgs)e).Button != MouseButtons.Left) ||
                currentGuid == "" || selectedListView.SelectedItems.Count == 0)
                return;


            int selectedIndex = selectedListView.SelectedIndices[0];
            // The last row cannot move down.
            if (selectedIndex >= selectedListView.Items.Count - 1)
                return;

            // update view if selection ok
            ListViewItem item = selectedListView.SelectedItems[0];
            selectedListView.Items.RemoveAt(selectedIndex);
            selectedListView.Items.Insert(selectedIndex + 1, item);

            // update the data list
            if (selectedIndex + 1 < currentProtocol.Tests.Count)
            {
                // Example: row 1 of 3 moves to row 2, and Tests[1] to index 2.
                TestSettings currData = currentProtocol.Tests[selectedIndex];
                currentProtocol.Tests.RemoveAt(selectedIndex);
                currentProtocol.Tests.Insert(selectedIndex + 1, currData);
            }
            IsDirty = true;

            selectedListView.Focus();
        }

        /// <summary>
        /// True when the name holds none of the characters the platform forbids in file names.
        /// </summary>
        private bool IsValidFilename(string testName)
        {
            Regex containsABadCharacter = new Regex("[" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]");
            if (containsABadCharacter.IsMatch(testName))
                return false;

            return true;
        }

        private void exportButton_Click(object sender, EventArgs e)
        {
            if ((e != null && e.GetType() == typeof(MouseEventArgs) &&
               ((MouseEventArgs)e).Button != MouseButtons.Left))
                return;

            string fileName = currentProtocol.Name;

            // A name that cannot be a file name falls back to the GUID.
            if (!IsValidFilename(fileName))
                fileName = currentProtocol.GUID;

            // Set on currentProtocol for the written file only, and put back once the export ends.
            bool wasReadOnly = currentProtocol.isReadOnly;
            // The user's answer goes into the written file only; the flag is put back after the
            // export.
            if (TEMessageBox.Show(this, TESettingsUI.Properties.Resources.String_saveAsReadOnly,
                 MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                currentProtocol.isReadOnly = true;
            else
                currentProtocol.isReadOnly = false;

            exportFileDialog.FileName = fileName;
            exportFileDialog.Filter = string.Format("TE protocol (*.{0})|*.{0}", TEConstants.sessionExtension);
            exportFileDialog.FilterIndex = 1;
            exportFileDialog.RestoreDirectory = true;

            if (exportFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The protocol is written under a new root element; a write error shows a warning
                // instead of throwing.
                XmlDocument xDoc = XmlHelper.CreateDocument("TEOAEExport");
                currentProtocol.SaveToXML(xDoc.DocumentElement);
                try
                {
                    xDoc.Save(exportFileDialog.FileName);
                }
                catch (Exception)
                {
                    TEMessageBox.Show(this, TESettingsUI.Properties.Resources.String_ErrorSavingFile,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            currentProtocol.isReadOnly = wasReadOnly;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            if ((e != null && e.GetType() == typeof(MouseEventArgs) &&
              ((MouseEventArgs)e).Button != MouseButtons.Left))
                return;

            if (!ValidateCurrentProtocol())
            {
                selectedProtocolComboBox.Text = currentProtocol.Name;
                return;
            }

            if (AttemptSave())
            {
                // Stays open; the field is set directly, so only Apply is disabled here and OK
                // keeps its state.
                isDirty = false;
                protocolDeleted = false;
                buttonApply.Enabled = false;
            }
        }

        private void importButton_Click(object sender, EventArgs e)
        {
            if ((e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left))
                return;

            // Unsaved edits must be discarded first, as the import replaces the current protocol.
            if (!CheckforChangesPromptAndReload())
                return;

            ImportFileDialog.FileName = "*." + TEConstants.sessionExtension;
            ImportFileDialog.Filter = string.Format("TE Protocol (*.{0})|*.{0}", TEConstants.sessionExtension);
            ImportFileDialog.FilterIndex = 1;
            ImportFileDialog.RestoreDirectory = true;
            ImportFileDialog.Multiselect = false;
            ImportFileDialog.CheckFileExists = true;

            if (ImportFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    XmlDocument xDoc = XmlHelper.CreateDocument("TEOAEImport");
                    // With no resolver, external DTDs and entities in the file are not fetched.
                    xDoc.XmlResolver = null;
                    xDoc.Load(ImportFileDialog.FileName);
                    ProtocolSettings import = new ProtocolSettings();
                    // Takes the first Protocol element anywhere under the root; any failure while
                    // loading or parsing ends in the import error message.
                    XmlElement xElem = (XmlElement)xDoc.DocumentElement.GetElementsByTagName("Protocol")[0];
                    import.LoadFromXML(xElem);
                    import.IsNew = true;
                    import.GUID = Guid.NewGuid().ToString();

                    // A read-only protocol that already exists is refused and nothing is added.
                    if (import.isReadOnly && tm.SettingHolderObj.ProtocolExists(import))
                    {
                        TEMessageBox.Show(this, string.Format(TESettingsUI.Properties.Resources.String_ImportReadOnly, import.Name),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                        return;
                    }

                    // As with a new protocol, the local entry and currentProtocol are the same
                    // object, under a fresh GUID that cannot clash with stored ones.
                    protocols.Add(import);
                    currentGuid = import.GUID;
                    currentProtocol = import;

                    IsDirty = true;
                    UpdateProtocolList(false);
                    UpdateTestList();
                }
                catch
                {
                    TEMessageBox.Show(this,
                        TESettingsUI.Properties.Resources.String_importerror,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // A later refused switch returns to the imported entry.
                previousProtocolIndex = selectedProtocolComboBox.SelectedIndex;
            }
            UpdateButtons();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if ((e != null && e.GetType() == typeof(MouseEventArgs) &&
              ((MouseEventArgs)e).Button != MouseButtons.Left))
                return;

            if (currentGuid == "")
                return;

            for (int i = 0; i < protocols.Count; i++)
            {
                if (currentGuid == protocols[i].GUID)
                {
                    // Only the local list changes; the store loses the protocol when AttemptSave
                    // syncs it.
                    protocols.Remove(protocols[i]);
                    break;
                }
            }
            // true leaves the suppress flag clear, so the selection change in the rebuilt list
            // loads the next protocol.
            UpdateProtocolList(true);
            // Unsaved edits of the deleted protocol are dropped; protocolDeleted keeps OK and
            // Apply enabled and makes Cancel ask first.
            isDirty = false;
            protocolDeleted = buttonOk.Enabled = buttonApply.Enabled = true;
        }

        /// <summary>
        /// Rebuilds the combo box and protocolGuids from the local list and reselects the current
        /// protocol, or the first one when it is gone. triggerUpdate false sets the suppress flag,
        /// so the handler skips the resulting selection change.
        /// </summary>
        private void UpdateProtocolList(bool triggerUpdate)
        {
            selectedProtocolComboBoxChange = !triggerUpdate;
            
            int selectedIndex = -1;
            selectedProtocolComboBox.Items.Clear();
            protocolGuids.Clear();

            for (int i = 0; i < protocols.Count; i++)
            {
                protocolGuids.Add(protocols[i].GUID);
                // The matching entry takes the edited name. Example: with A(g1), B(g2),
                // currentGuid g2 and name "B2", the list shows A, B2 with index 1 selected.
                if (currentGuid == protocols[i].GUID)
                {
                    selectedIndex = i;
                    if (currentProtocol != null)
                        protocols[i].Name = currentProtocol.Name;
                    else
                        protocols[i].Name = lastProtocolName;
                }
                selectedProtocolComboBox.Items.Add(protocols[i].Name);
            }

            if (selectedIndex >= 0)
                selectedProtocolComboBox.SelectedIndex = selectedIndex;
            else
            {
                // Fallback: the first entry becomes current, as the local list's own object until
                // a load replaces it with a copy.
                if (protocols.Count > 0)
                {
                    currentGuid = protocols[0].GUID;
                    currentProtocol = protocols[0];
                    selectedProtocolComboBox.SelectedIndex = 0;
                }
                else
                {
                    // With no protocols left the name cannot be edited, the test list empties and
                    // most buttons are disabled.
                    selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    selectedListView.Items.Clear();
                    currentGuid = "";
                    UpdateButtons();
                    return;
                }
            }
            if (protocols[selectedProtocolComboBox.SelectedIndex].isReadOnly == true)
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            else
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            UpdateButtons();
        }

        private void UpdateGlocalProtocolList()
        {
            List<ProtocolSettings> visibleSavedProtocols = tm.SettingHolderObj.GetVisibleProtocols();

            foreach (ProtocolSettings protocol in protocols)
            {
                if (!tm.SettingHolderObj.ContainsProtocol(visibleSavedProtocols, protocol))
                {
                    protocol.IsNew = false;
                    tm.SettingHolderObj.AddProtocol(protocol);
                }
            }

            foreach (ProtocolSettings curProtocol in visibleSavedProtocols)
            {
                if (!tm.SettingHolderObj.ContainsProtocol(protocols, curProtocol))
                {
                    tm.SettingHolderObj.RemoveProtocol(curProtocol);
                }
            }
        }

        /// <summary>
        /// Derives button states from currentProtocol, currentGuid and the two list selections;
        /// with currentProtocol null it counts as not new, with no tests and type 0.
        /// </summary>
        private void UpdateButtons()
        {
            int testsCount = 0;
            bool isNew = false;
            ProtocolType protocolType = 0;
            if (currentProtocol != null)
            {
                isNew = currentProtocol.IsNew;
                testsCount = currentProtocol.Tests.Count;
                protocolType = currentProtocol.type;
            }

            // No loaded protocol disables every protocol action, OK and Apply included.
            if (currentGuid == "")
            {
                exportButton.Enabled = false;
                deleteButton.Enabled = false;
                printWizButton.Enabled = false;
                settingsButton.Enabled = false;
                buttonOk.Enabled = false;
                buttonApply.Enabled = false;
            }
            else
            {
                if (selectedProtocolComboBox.SelectedIndex >= 0)
                {
                    // New and factory protocols cannot be deleted or exported, and their tests
                    // cannot be reordered or removed.
                    if (isNew || (protocols.Count > 0 && protocols[selectedProtocolComboBox.SelectedIndex].type == ProtocolType.Factory))
                    {
                        deleteButton.Enabled = false;
                        exportButton.Enabled = false;
                        printWizButton.Enabled = false;
                        displayWizButton.Enabled = false;
                        upButton.Enabled = downButton.Enabled = false;
                        removeTestButton.Enabled = false;
                    }
                    else
                    {
                        deleteButton.Enabled = true;
                        exportButton.Enabled = true;
                        printWizButton.Enabled = true;
                        displayWizButton.Enabled = true;
                        upButton.Enabled = downButton.Enabled = true;
                        removeTestButton.Enabled = true;
                    }
                }
                // Test settings need at least one test.
                if (testsCount > 0)
                {
                    settingsButton.Enabled = true;
                }
                else
                {
                    settingsButton.Enabled = false;
                }
            }
            // Moving or removing needs a selected test row.
            if (selectedListView.SelectedIndices.Count == 0)
            {
                upButton.Enabled = downButton.Enabled = false;
                removeTestButton.Enabled = false;
            }
            // Adding tests is allowed when a test type is selected, for non-factory protocols and
            // always for a new protocol.
            if (testSelectionListView.SelectedIndices.Count > 0 &&
                ((protocols.Count > 0 && protocolType != ProtocolType.Factory) || isNew))
            {
                addButton.Enabled = true;
            }
            else
            {
                addButton.Enabled = false;
            }

            // This only enables OK and Apply; the IsDirty setter and the no-protocol branch
            // disable them.
            if (currentProtocol != null && currentProtocol.IsValid && (isDirty || protocolDeleted))
            {
                buttonOk.Enabled = true;
                buttonApply.Enabled = true;
            }
        }

        /// <summary>
        /// Returns false after a message when the typed name is empty or matches another entry. A
        /// changed name is confirmed first: Yes renames currentProtocol, No restores the old text.
        /// </summary>
        private bool ValidateCurrentProtocol()
        {
            // With every protocol deleted there is no name to check, and AttemptSave stores the
            // deletion.
            if (selectedProtocolComboBox.Items.Count == 0)
                return true;

            if (selectedProtocolComboBox.Text.Trim().Length == 0)
            {
                TEMessageBox.Show(this, TESettingsUI.Properties.Resources.EmptyText,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                selectedProtocolComboBoxChange = true;
                selectedProtocolComboBox.Focus();

                return false;
            }

            string newName = selectedProtocolComboBox.Text.Trim();
            string message;
            // A protocol with an empty name, such as a new blank one, takes the typed name without
            // this question.
            if ((currentProtocol.Name != newName) && (currentProtocol.Name.Length > 0))
            {
                message = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                    TESettingsUI.Properties.Resources.String_ChangeProtocolname, currentProtocol.Name, newName);
                if (TEMessageBox.Show(this, message, MessageBoxButtons.YesNo, MessageBoxIcon.Question) !=
                    DialogResult.Yes)
                {
                    selectedProtocolComboBoxChange = true;
                    selectedProtocolComboBox.Text = currentProtocol.Name;
                }
                else
                    currentProtocol.Name = newName;
            }

            // The selected entry and the one before the last switch are skipped. Example: items
            // "A", "B", with "B" selected and previous, typing "A" matches index 0 and fails.
            int xIndex = 0;
            foreach (string item in selectedProtocolComboBox.Items)
            {
                if (item == selectedProtocolComboBox.Text.Trim() &&
                    xIndex != selectedProtocolComboBox.SelectedIndex &&
                    xIndex != previousProtocolIndex)
                {
                    TEMessageBox.Show(this, TESettingsUI.Properties.Resources.String_SameProtocolName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    selectedProtocolComboBoxChange = true;
                    selectedProtocolComboBox.Focus();
                    return false;
                }
                xIndex++;
            }
            return true;
        }

        private void ProtocolSetupDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Typing a name that differs from the protocol's name marks the dialog dirty.
        /// </summary>
        private void selectedProtocolComboBox_TextUpdate(object sender, EventArgs e)
        {
            if (selectedProtocolComboBox.Text.Trim() != currentProtocol.Name.Trim())
                IsDirty = true;
        }
    }
}
