/*
 * Edits the set of test protocols in a modal dialog. The user picks a protocol in the combo box,
 * fills an ordered list of tests from a fixed palette of test types, and can reorder, remove or
 * configure those tests, lay out displays, choose a print template, and import or export a
 * protocol as a zip archive. The working state is a local copy of the protocol list, kept
 * index-aligned with the combo items, plus currentProtocol, which points into that list so edits
 * change it in place. Dirty flags track unsaved work. AttemptSave (OK or Apply) merges the local
 * list back into the shared settings holder and saves. Switching, New and Import first go through
 * CheckforChangesPromptAndReload, which discards unsaved work by reloading from the holder.
 */
namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    #region USING DIRECTIVES

    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Drawing;
    using System.Linq;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
    using ZALNERO.Titan.Suite.Impedance.TestsSettings;
    using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
    using ZALNERO.Titan.Suite.Impedance.Enums;
    using ZenveNo.UI;
    using ZenveNo.ModuleControlInterface;
    using ZenveNo.PrintWizard;
    using ZenveNo.XmlTools;
    using REMCommon;
    using ZALNERO.Titan.Suite.Impedance.ImpCommon;
    using DWTestType = ZALNERO.Titan.Suite.Impedance.Enums.TestType;
    using Convert = System.Convert;
    #endregion

    public partial class TestProtocolDesignerDialog : GradientForm
    {
        #region Private

        /// <summary>
        /// Fetches the print wizard interface from the suite on first use and caches it in
        /// printWizard. If the suite has none, a NullReferenceException is thrown on each access.
        /// Inside the export and import handlers that exception ends up in their catch blocks and
        /// message boxes, but printWizardButton_Click has no catch around it.
        /// </summary>
        IPrintWizard PrintWizard
        {            
            get
            {
                if (printWizard == null)
                {
                    printWizard = suite.GetInterface<IPrintWizard>();

                    if (printWizard == null)
                        throw new NullReferenceException("PrintWizard not found");
                }

                return printWizard;
            }
        }

        /// <summary>
        /// Filled by ImportProtocol when the archive's XML holds a Protocol element.
        /// importButton_Click clears it before the call and reads it afterwards, so a file with no
        /// protocol leaves it null.
        /// </summary>
        private ImpSettingsData.ProtocolSettings importSettings;
        /// <summary>
        /// Local working copy of the visible protocols. The combo items are added in the same
        /// order, so combo index i stands for protocols[i]. Any code that inserts into or removes
        /// from this list must rebuild the combo, for example through UpdateProtocols, or the two
        /// drift apart.
        /// </summary>
        private List<ProtocolSettings> protocols;
        /// <summary>
        /// Maps a test type to the string put in the Tag of rows built from saved tests. Rows added
        /// from the palette carry the enum value itself instead, because they are clones of palette
        /// items.
        /// </summary>
        private Dictionary<DWTestType, string> tagTestTypeDictionary;
        /// <summary>
        /// Display layouts of the current protocol. It is null until the first LoadProtocol and is
        /// rebuilt from the protocol's stored views on each load. Whenever it is non-empty,
        /// removing or moving a test first asks the user to clear it, because single layouts refer
        /// to tests by position.
        /// </summary>
        public List<DisplayWizard.PanelExport> panelExports;
        private ISuite suite;
        /// <summary>
        /// Name of the protocol as last loaded or saved. It is compared with the trimmed combo text
        /// to notice typed edits and renames.
        /// </summary>
        private string currentProtocolName;
        /// <summary>
        /// Set only when the display wizard returns OK. AttemptSave rewrites the tests' views when
        /// this is set, and it also forces it on whenever a combined layout exists.
        /// </summary>
        private bool displayIsDirty = false;
        /// <summary>
        /// Lets Cancel and AttemptSave see a deletion as a change even though the delete handler
        /// clears isDirty.
        /// </summary>
        private bool protocolDeleted = false;
        private bool applyHasBeenPressed = false;
        /// <summary>
        /// Backing field for IsDirty. Assigning the field directly, as AttemptSave, the delete
        /// handler and CheckforChangesPromptAndReload do, skips the setter's enabling or disabling
        /// of Apply and OK.
        /// </summary>
        private bool isDirty = false;
        private IPrintWizard printWizard;

        #endregion

        #region Public
        /// <summary>
        /// Stays true after the first successful Apply, even if the dialog is later cancelled. A
        /// caller can use it to tell that settings were written although the result is Cancel.
        /// </summary>
        public bool HasApplyBeenPressed
        {
            get { return applyHasBeenPressed; }
        }

        // Returns whether the user has made a change in this ui. Setting it also
        // enables or disables the apply and OK buttons.
        public bool IsDirty
        {
            get
            {
                return this.isDirty;
            }
            set
            {
                this.isDirty = value;
                applyButton.Enabled = value;
                okButton.Enabled = value;
            }
        }
        #endregion

        /// <summary>
        /// Starts as an empty protocol so handlers have an object before the first load. After
        /// loading it refers to an element of protocols, not to a copy.
        /// </summary>
        private ProtocolSettings currentProtocol = new ProtocolSettings();
        private ProtocolSettingsHolder settingsHolder = ProtocolSettingsHolder.Instance();
        /// <summary>
        /// Holds the previous name while a confirmed rename of an existing protocol is waiting to
        /// reach the holder. UpdateGlocalProtocolList applies the rename and resets it to empty,
        /// which means no rename is pending.
        /// </summary>
        private string oldProtocolName = "";
        /// <summary>
        /// Fills the palette in a fixed order. WideBandTympanometry is item 0, which Load and New
        /// select. ReflexThreshold, SweptProbeTone, WideBandReflex and ClassificationPredictors
        /// have icons and dictionary entries, but they are not offered in the palette.
        /// </summary>
        public TestProtocolDesignerDialog(ISuite suite)
        {
            this.suite = suite;
            InitializeComponent();
            this.InitDictionary();
            AddTestType(Properties.Resources.WideBandTympanometry, DWTestType.WideBandTympanometry);
            AddTestType(Properties.Resources.WideBandAbsorbance, DWTestType.WideBandAbsorbance);
            AddTestType(Properties.Resources.Tympanometry, DWTestType.Tympanometry);
            AddTestType(Properties.Resources.Reflex, DWTestType.ReflexGrowth);
            AddTestType(Properties.Resources.ReflexDecay, DWTestType.ReflexDecay);
            AddTestType(Properties.Resources.ReflexLatency, DWTestType.ReflexLatency);
            AddTestType(Properties.Resources.ETFNonPerforatedEardrum, DWTestType.Etf1);
            AddTestType(Properties.Resources.ETFPerforatedEardrum, DWTestType.Etf2);
            AddTestType(Properties.Resources.ETFPatulousEustachianTube, DWTestType.Etf3);
            AddTestType(Properties.Resources.Pause, DWTestType.Pause);
            // Undoes the designer's Cancel result on the button, so a click does not close the
            // form by itself. Cancel_Click decides by setting DialogResult.
            cancelButton.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Order matters: ReloadProtocols must fill the list and the combo selection before
        /// LoadProtocol reads protocols[SelectedIndex]. Selecting palette item 0 first means Add
        /// has something to add.
        /// </summary>
        void TestProtocolDesignerDialog_Load( object sender, EventArgs e )
        {
            testSelectionListView.Items[0].Selected = true;
            this.ReloadProtocols();

            this.LoadProtocol();
        }

        /// <summary>
        /// Replaces the local list with a fresh one from the holder, so any unsaved inserts or
        /// deletions in it are dropped. It then reselects the holder's last selected protocol by
        /// name. For example, with protocols A, B, C and "B" last selected, the result is index 1.
        /// An unknown name gives index 0. With no protocols the combo stays unselected and
        /// previousProtocolIndex becomes -1.
        /// </summary>
        private void ReloadProtocols()
        {
            this.protocols = this.settingsHolder.GetVisibleProtocols();

            currentProtocolName = settingsHolder.nameOfLastSelectedProtocol;

            testComboBox.Items.Clear();
            int index = -1;
            // If two protocols share the name, the later one wins, because index is overwritten on
            // each match.
            for ( int i = 0; i < this.protocols.Count; i++ )
            {
                testComboBox.Items.Add( protocols[i].name );

                if ( protocols[i].name == this.currentProtocolName )
                    index = i;
            }

            if ( index < 0 )
                index = 0;

            if ( testComboBox.Items.Count > 0 && index > -1 )
                testComboBox.SelectedIndex = index;
            
            // Recorded so that a switch the user cancels can return to this selection.
            this.previousProtocolIndex = this.testComboBox.SelectedIndex;
        }

        /// <summary>
        /// Same combo rebuild as ReloadProtocols, but it keeps the local list and
        /// currentProtocolName. Callers use it after inserting, removing or renaming protocols
        /// locally.
        /// </summary>
        private void UpdateProtocols()
        {
            testComboBox.Items.Clear();
            int index = -1;
            for ( int i = 0; i < this.protocols.Count; i++ )
            {
                testComboBox.Items.Add( protocols[i].name );

                if ( protocols[i].name == this.currentProtocolName )
                    index = i;
            }

            if ( index < 0 )
                index = 0;

            if ( testComboBox.Items.Count > 0 && index > -1 )
                testComboBox.SelectedIndex = index;

            this.previousProtocolIndex = this.testComboBox.SelectedIndex;
        }

        /// <summary>
        /// Merges the dialog's local list into the holder. Protocols the holder lacks are added,
        /// holder protocols missing locally are removed, a pending rename is applied, and the
        /// current protocol and its name are recorded. Membership is whatever ContainsProtocol
        /// decides.
        /// </summary>
        private void UpdateGlocalProtocolList()
        {
            List<ProtocolSettings> localSettings = this.settingsHolder.GetVisibleProtocols();

            foreach(ProtocolSettings settings in this.protocols)
            {
                if(!this.settingsHolder.ContainsProtocol(localSettings, settings))
                {
                    // Once a protocol is in the holder it no longer counts as new, so a later name
                    // change of it asks for confirmation in AttemptSave.
                    settings.IsNew = false;
                    this.settingsHolder.AddProtocol(settings);
                }

            }

            // A holder protocol with no local counterpart was deleted in this dialog, so it is
            // removed by name.
            foreach(ProtocolSettings settings in localSettings)
            {
                if(!this.settingsHolder.ContainsProtocol(this.protocols, settings))
                {
                    this.settingsHolder.Remove(settings.name);
                }
            }
            // RenameProtocol receives the new name from the combo text and the old name held since
            // AttemptSave's confirmation.
            if(this.oldProtocolName != "")
                this.settingsHolder.RenameProtocol( this.testComboBox.Text.Trim(), this.oldProtocolName);
            // Storing the name here lets the next ReloadProtocols reselect this protocol.
            this.settingsHolder.CurrentProtocolSettings = currentProtocol;
            this.settingsHolder.nameOfLastSelectedProtocol = currentProtocolName;
            this.oldProtocolName = "";
        }

        /// <summary>
        /// Builds a palette row with the type's icon. The Tag holds the enum value, which
        /// AddItemsToSelectedListBox casts back when it clones the row into the protocol.
        /// </summary>
        private void AddTestType(string name, DWTestType tag)
        {
            ListViewItem label = new ListViewItem(new string[] { name }, FindIconIndex(tag), Color.Black, Color.White,
                new System.Drawing.Font("Tahoma", 11, FontStyle.Bold, GraphicsUnit.Pixel));

            label.Tag = tag;

            this.testSelectionListView.Items.Add(label);
        }

        // Creates a dictionary and fills it up, since items don't seem to like storing 
        // enums in thier tag. <summary>
        /// Creates the dictionary used to translate TestType enum into string. 
        /// </summary>
        private void InitDictionary()
        {
            // The capacity is only a starting size; fourteen entries are added. A test type with no
            // entry here makes CreateTestListViewItem and AddListViewItem throw
            // KeyNotFoundException. Distortion shares the Reflex string.
            this.tagTestTypeDictionary = new Dictionary<DWTestType, string>(10);
            this.tagTestTypeDictionary[DWTestType.WideBandTympanometry] = "WideBandTympanometry";
            this.tagTestTypeDictionary[DWTestType.WideBandAbsorbance] = "WideBandAbsorbance";
            this.tagTestTypeDictionary[DWTestType.Tympanometry] = "Tympanometry";
            this.tagTestTypeDictionary[DWTestType.ReflexLatency] = "ReflexLatency";
            this.tagTestTypeDictionary[DWTestType.ReflexDecay] = "ReflexDecay";
            this.tagTestTypeDictionary[DWTestType.ReflexGrowth] = "Reflex";
            this.tagTestTypeDictionary[DWTestType.ReflexThreshold] = "Reflex";
            this.tagTestTypeDictionary[DWTestType.Etf1] = "ETFNonPerforated";
            this.tagTestTypeDictionary[DWTestType.Etf2] = "ETFPerforated";
            this.tagTestTypeDictionary[DWTestType.Etf3] = "ETFTube";
            this.tagTestTypeDictionary[DWTestType.SweptProbeTone] = "SweepedProbeTone";
            this.tagTestTypeDictionary[DWTestType.Pause] = "Pause";
            this.tagTestTypeDictionary[DWTestType.WideBandReflex] = "WideBandReflex";
            this.tagTestTypeDictionary[DWTestType.ClassificationPredictors] = "ClassificationPredictors";
        }

        // Handles the add button. Grabs all selected items from test selection list view and adds
        // a clone of them to the selected list box. <summary>
        /// Handles the add button. Grabs all selected items from test selection list view and adds
        /// a clone of them to the selected list box. 
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            // Left-button filter shared by the click handlers. When the event arrives as
            // MouseEventArgs with any other button, nothing happens. Plain EventArgs and the null
            // arguments used by internal calls pass through.
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            this.AddItemsToSelectedListBox();
            // The protocol is marked changed even when no palette item was selected and nothing
            // was added.
            this.IsDirty = true;
        }

        /// <summary>
        /// Appends a checked clone of each selected palette row and the matching test to
        /// currentProtocol. AddTest is relied on to append, so the new test is last and row i stays
        /// paired with TestsList[i], whose name and AutoRun are then set from the row. Afterwards
        /// the palette selection moves past the last selected index, wrapping to 0. With ten
        /// palette items, a selection at index 3 moves to 4 and one at index 9 moves to 0.
        /// </summary>
        private void AddItemsToSelectedListBox()
        {
            int index = -1;
            //Add each chosen protocol
            if (testSelectionListView.SelectedIndices.Count > 0)
            {
                index = testSelectionListView.SelectedIndices[testSelectionListView.SelectedIndices.Count - 1];
                foreach (ListViewItem listViewItem in testSelectionListView.SelectedItems)
                {
                    // The clone keeps the text, icon and enum Tag, so the row matches what the
                    // palette shows.
                    ListViewItem testListViewItem = (ListViewItem)listViewItem.Clone();

                    // default the case for adding tests to be 'Auto Run' checked
                    testListViewItem.Checked = true;

                    // Added before the test so both collections grow together; the test is added
                    // right after.
                    selectedListView.Items.Add(testListViewItem);

                    //Add item to current protocol                                     
                    currentProtocol.AddTest((DWTestType)(testListViewItem.Tag));
                    //Get the actual name of the added test
                    currentProtocol.TestsList[currentProtocol.TestsList.Count - 1].TestName = testListViewItem.Text;
                    //Set the default as Auto Run checked
                    currentProtocol.TestsList[currentProtocol.TestsList.Count - 1].AutoRun = testListViewItem.Checked;

                    //Deselect the item in the add test list
                    listViewItem.Selected = false;
                }

                // Advances while a next row exists; from the final row it wraps to the first.
                if (testSelectionListView.Items.Count - 1 > index)
                {
                    testSelectionListView.Items[index + 1].Selected = true;
                    testSelectionListView.Items[index + 1].Focused = true;
                    testSelectionListView.Select();
                }
                else
                {
                    testSelectionListView.Items[0].Selected = true;
                    testSelectionListView.Items[0].Focused = true;
                    testSelectionListView.Select();
                }

                // Highlights the newest test and moves focus to the protocol's list.
                if (selectedListView.Items.Count > 0)
                    selectedListView.Items[selectedListView.Items.Count - 1].Selected = true;                
                selectedListView.Select();
            }

            // Enabled only when the palette has a selection, which is true here whenever tests
            // were added.
            settingsButton.Enabled = removeTestButton.Enabled = testSelectionListView.SelectedIndices.Count > 0;
            this.IsDirty = true;
        }

        /// <summary>
        /// Only ReadOnly blocks a double-click add; FactorySetting is not checked here. The add
        /// marks the dialog dirty itself.
        /// </summary>
        private void testSelectionListView_DoubleClick(object sender, EventArgs e)
        {
            if(this.currentProtocol.ReadOnly)
                return;
            this.AddItemsToSelectedListBox();
        }
        
        // Handles the presses of the Settings button. The method will open up the 
        // setting dialog and pass it the selected test in ths 'selectedListView'. 
        /// <summary>
        /// Handles the presses of the Settings button. The method will open up the 
        /// setting dialog and pass it the selected test in ths 'selectedListView'. 
        /// </summary>
        private void settingsButton_Click(object sender, EventArgs e)
        {
            // Same left-button filter as the add handler. selectedListView_DoubleClick calls this
            // with null arguments, which pass it.
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            // With no row selected, the settings dialog opens on the first test.
            int index = 0;
            // A read-only protocol opens its settings dialog in the Completed state, otherwise in
            // the resume state.
            TitanSetupState testState = TitanSetupState.ResumtSetup;            
            
            if (this.currentProtocol.ReadOnly)
                testState = TitanSetupState.Completed;
            
            if (selectedListView.SelectedIndices.Count > 0)
                index = selectedListView.SelectedIndices[0];

            // The check boxes are taken into AutoRun first, so the rebuilt list below keeps them.
            for (int i = 0; i < selectedListView.Items.Count; i++)
                this.currentProtocol.TestsList[i].AutoRun = selectedListView.Items[i].Checked;

            // The dialog gets the live currentProtocol, so any test edits it makes land directly
            // in the protocol.
            SettingsDialog setupDialogTest = new SettingsDialog(currentProtocol, index, this.currentProtocolName, testState, false);

            DialogResult result = setupDialogTest.ShowDialog();
            
            // Only an OK result marks the dialog dirty; other results still rebuild the rows
            // below.
            if (result == DialogResult.OK)
                IsDirty = true;

            // Rebuilds the rows from TestsList so names, types and AutoRun changed in the dialog
            // show. The rebuilt rows have string Tags and no selection.
            this.selectedListView.Items.Clear();
            foreach (TestSettings tempTestSettings in this.currentProtocol.TestsList)
            {
                this.selectedListView.Items.Add(this.CreateTestListViewItem(tempTestSettings.TestName, tempTestSettings.Testtype, tempTestSettings.AutoRun));
            }
        }

        /// <summary>
        /// Builds a row just as AddListViewItem does, but returns it instead of adding it. The icon
        /// comes from FindIconIndex and the Tag from the dictionary.
        /// </summary>
        private ListViewItem CreateTestListViewItem(string itemName, DWTestType testType, bool check)
        {
            ListViewItem item = new ListViewItem(itemName, FindIconIndex(testType));
            item.Tag = this.tagTestTypeDictionary[testType];
            item.Checked = check;
            return item;
        }

        // Handles the presses of the remove test button. It removes the test from the current
        // protocol and removes the 'childs' listview item from the 'selectedListView'.
        /// <summary>
        /// Handles the presses of the remove test button. It removes the test from the current
        /// protocol and removes the 'childs' listview item from the 'selectedListView'.
        /// </summary>
        private void removeTestButton_Click(object sender, EventArgs e)
        {
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            // Without a selected row there is nothing to remove.
            if (selectedListView.SelectedIndices.Count == 0)
                return;

            // Single layouts hold test positions, so removing a test would shift them. Yes clears
            // all layouts before the removal; No abandons it.
            if (this.panelExports.Count != 0)
            {
                if (ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.removeDisplayWizardQuestion,
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.panelExports.Clear();
                }
                else
                    return;
            }

            // The designer sets MultiSelect to false, so at most one row is selected and only that
            // test is removed from the protocol.
            if ( selectedListView.Items.Count > 0 && selectedListView.SelectedIndices.Count > 0 )
                this.currentProtocol.RemoveTest( this.selectedListView.SelectedIndices[0] );

            foreach (ListViewItem item in selectedListView.SelectedItems)
                this.selectedListView.Items.Remove(item);

            // Selects the last remaining row so the next press has a target.
            if (selectedListView.Items.Count > 0)
                selectedListView.Items[selectedListView.Items.Count - 1].Selected = true;
            selectedListView.Select();

            // Enabling follows the palette's selection, not the protocol list's.
            settingsButton.Enabled = removeTestButton.Enabled = testSelectionListView.SelectedIndices.Count > 0;
            this.IsDirty = true;
        }

        // Handles the up button presses. Moves the items in 'selectedListView' up or down one 
        // depending of the parameter 'up'. All items will be moved 
        // up/down one on all items selected in selectedListView and all in the current.protocol.
        /// <summary>
        /// Handles the up button presses. Moves the items in 'selectedListView' up or down one 
        /// depending of the parameter 'up'. All items will be moved 
        /// up/down one on all items selected in selectedListView and all in the current.protocol.
        /// </summary>
        private void upButton_Click(object sender, EventArgs e)
        {
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            // Moves the selected test one place toward the top.
            this.Swap(true);
        }

        /// <summary>
        /// Swaps the selected row with its neighbour by removing both rows and inserting clones in
        /// the opposite order. It then swaps the same two tests in currentProtocol, so row i stays
        /// paired with TestsList[i]. Up at index 0 or down at the last index does nothing and
        /// leaves the dirty state alone. Layouts must be cleared first because they refer to
        /// positions.
        /// </summary>
        private void Swap(bool upDirection)
        {
            // if a display wizard exists, need to alert user and clear it
            if (this.panelExports.Count != 0)
            {
                if (ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.removeDisplayWizardQuestion,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    this.panelExports.Clear();
                else
                    return;
            }

            System.Windows.Forms.ListView.SelectedIndexCollection selectedItems = selectedListView.SelectedIndices;

            foreach (int selectedItem in selectedItems)
            {
                if (upDirection)
                {
                    // Index 0 cannot move up; the upper bound keeps the two reads in range.
                    if ( selectedItem > 0 && selectedItem < selectedListView.Items.Count )
                    {
                        ListViewItem listViewItem1 = selectedListView.Items[selectedItem - 1];
                        ListViewItem listViewItem2 = selectedListView.Items[selectedItem];
                        ListViewItem temp1 = (ListViewItem)selectedListView.Items[selectedItem - 1].Clone();
                        ListViewItem temp2 = (ListViewItem)selectedListView.Items[selectedItem].Clone();
                        selectedListView.Items.Remove( listViewItem1 );
                        selectedListView.Items.Remove( listViewItem2 );
                        // Inserting the clone of row i at i-1 and then the clone of row i-1 at i
                        // swaps them. For rows [A,B,C] with index 2 selected, removal leaves [A],
                        // and the inserts give [A,C,B].
                        selectedListView.Items.Insert( selectedItem - 1, temp2 );
                        selectedListView.Items.Insert( selectedItem, temp1 );

                        // The moved row is reselected, so repeated presses keep moving the same
                        // test.
                        selectedListView.Items[selectedItem - 1].Selected = true;
                        currentProtocol.Swap(selectedItem - 1, selectedItem);
                        IsDirty = true;
                    }
                }
                else
                {
                    // The last row cannot move down.
                    if (selectedItem + 1 < selectedListView.Items.Count)
                    {
                        ListViewItem listViewItem1 = selectedListView.Items[selectedItem + 1];
                        ListViewItem listViewItem2 = selectedListView.Items[selectedItem];
                        ListViewItem temp1 = (ListViewItem)selectedListView.Items[selectedItem + 1].Clone();
                        ListViewItem temp2 = (ListViewItem)selectedListView.Items[selectedItem].Clone();
                        selectedListView.Items.Remove(listViewItem2);
                        selectedListView.Items.Remove(listViewItem1);
                        // For rows [A,B,C] with index 0 selected, removal leaves [C], inserting B
                        // at 0 gives [B,C], and inserting A at 1 gives [B,A,C].
                        selectedListView.Items.Insert(selectedItem, temp1);
                        selectedListView.Items.Insert(selectedItem + 1, temp2);

                        selectedListView.Items[selectedItem + 1].Selected = true;
                        // Swaps the same two positions in the protocol as in the rows.
                        currentProtocol.Swap(selectedItem + 1, selectedItem);
                        IsDirty = true;
                    }                    
                }
                selectedListView.Select();
            }
        }

        private void downButton_Click(object sender, EventArgs e)
        {
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            // Moves the selected test one place toward the bottom.
            this.Swap(false);
        }
        
        // Loads a protocol with a selected name from the combobox and displays that protocols 
        // testes in a listview. It clear the previouse ones before adding any. It gets the 
        // protocols from the 'Combo-Box'.
        /// <summary>
        /// Loads a protocol with a selected name from the combobox and displays that protocols 
        /// testes in a listview. It clear the previouse ones before adding any. It gets the 
        /// protocols from the 'Combo-Box'.
        /// </summary>
        private void LoadProtocol()
        {   
            // Creates the layout list on the first load and empties it on later ones. It is then
            // refilled from the stored views of the selected protocol.
            if ( this.panelExports == null )
                this.panelExports = new List<DisplayWizard.PanelExport>();
            else
                this.panelExports.Clear();

            // With no combo selection, the current protocol and its rows stay as they are; only
            // the button states below are recomputed.
            if (testComboBox.SelectedIndex >= 0)
            {
                currentProtocol = protocols[testComboBox.SelectedIndex];
                currentProtocolName = currentProtocol.name;

                // A stored combined view becomes one combined layout.
                if ( currentProtocol.combinedView != null )
                {
                    DisplayWizard.PanelExport panel = new DisplayWizard.PanelExport();
                    panel.panel = this.currentProtocol.combinedView.Panel;
                    panel.Type = DisplayWizard.DisplayType.CombinedDisplay;
                    panel.dockingInfo = this.currentProtocol.combinedView.DockingInfo;
                    this.panelExports.Add( panel );
                }
                //Clear the selected test list box

                selectedListView.Items.Clear();                
                //loop over all tests in the protocol and add to the selected test list box
                for (int i = 0; i < currentProtocol.TestsList.Count; i++)
                {
                    TestSettings test = this.currentProtocol.TestsList[i];
                    // A single-view panel shared by several tests is exported once, from the test
                    // whose index comes first in associatedTests. For example, tests 2 and 3
                    // sharing associatedTests [2,3] export the panel only at i = 2. Views with an
                    // empty panel are skipped.
                    if( test.testView != null && test.testView.Panel.Controls.Count > 0 && test.testView.associatedTests.Count > 0 && test.testView.associatedTests[0] == i )
                    {
                        DisplayWizard.PanelExport panel = new DisplayWizard.PanelExport();
                        panel.panel = test.testView.Panel;
                        panel.Type = DisplayWizard.DisplayType.SingleDisplay;
                        panel.dockingInfo = test.testView.DockingInfo;
                        panel.associatedDisplays = test.testView.associatedTests;
                        this.panelExports.Add( panel );
                    }

                    // Rows are added in TestsList order, keeping row i paired with test i.
                    AddListViewItem(currentProtocol.TestsList[i].TestName, currentProtocol.TestsList[i].Testtype, FindIconIndex(currentProtocol.TestsList[i].Testtype), currentProtocol.TestsList[i].AutoRun);
                }
                    //Select the first item
                if ( 0 < this.selectedListView.Items.Count )
                    this.selectedListView.Items[0].Selected = true;
            }

            if (this.currentProtocol != null)
            {
                // Factory and read-only protocols cannot be edited, but only factory ones block
                // Delete, so a read-only protocol can still be deleted. DropDownList stops a new
                // name from being typed for non-editable protocols.
                bool editable = !this.currentProtocol.FactorySetting && !this.currentProtocol.ReadOnly;

                this.addButton.Enabled = editable;
                this.upButton.Enabled = editable;
                this.downButton.Enabled = editable;
                this.exportButton.Enabled = editable;
                this.deleteButton.Enabled = !this.currentProtocol.FactorySetting;
                this.displayWizardButton.Enabled = editable;
                this.printWizardButton.Enabled = editable;

                if (editable)
                {
                    this.testComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                }
                else
                {
                    this.testComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                }
            }
        }

        // Finds the index of the testType in the tagTestTypeDictionary to the corresponding
        // testType image specified in 'imageList1'.
        /// <summary>
        /// Finds the index of the testType in the tagTestTypeDictionary to the corresponding
        /// testType image specified in 'imageList1'.
        /// </summary>
        private int FindIconIndex(DWTestType testType)
        {
            // Maps a test type to its image in imageList1, which holds images 0 to 12. Both reflex
            // types share image 7. Any type without a case gets image 0, the Tympanometry icon.
            switch ( testType )
            {
                case DWTestType.Tympanometry:
                    return 0;
                case DWTestType.ReflexThreshold:
                case DWTestType.ReflexGrowth:
                    return 7;
                case DWTestType.ReflexDecay:
                    return 1;
                case DWTestType.ReflexLatency:
                    return 5;
                case DWTestType.Etf1:
                    return 2;
                case DWTestType.Etf2:
                    return 4;
                case DWTestType.Etf3:
                    return 3;
                case DWTestType.SweptProbeTone:
                    return 8;
                case DWTestType.Pause:
                    return 6;
                case DWTestType.WideBandTympanometry:
                    return 9;
                case DWTestType.WideBandAbsorbance:
                    return 10;
                case DWTestType.WideBandReflex:
                    return 11;
                case DWTestType.ClassificationPredictors:
                    return 12;
            }
            return 0;
        }

        // Add items to the ListView class.
        /// <summary>
        /// Add items to the ListView class.
        /// </summary>
        private void AddListViewItem(string itemName, DWTestType testType, int ImageIndex, bool check)
        {
            // The Tag is the dictionary string, so a type missing from the dictionary throws here.
            ListViewItem item = new ListViewItem(itemName, ImageIndex);
            item.Tag = this.tagTestTypeDictionary[testType];
            item.Checked = check;
            this.selectedListView.Items.Add(item);
        }
        
        // Occurs when the display wizard button is pressed
        /// <summary>
        /// Occurs when the display wizard button is pressed
        /// </summary>
        private void displayWizardButton_Click(object sender, EventArgs e)
        {
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            // Builds two lists. One holds the controls offered to the wizard, one per distinct
            // test kind. The other holds one entry per test in protocol order, Pause included.
            List<DisplayWizard.UserControlClass> availableDisplayControlsList = new List<DisplayWizard.UserControlClass>();
            List<DisplayWizard.TestEntry> testList = new List<DisplayWizard.TestEntry>();
            // Existing layouts will be replaced, so Cancel aborts before anything is built; OK
            // continues.
            if (this.panelExports != null && this.panelExports.Count > 0)
            {
                DialogResult result = ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.ClearDisplayWizard,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                    return;
            }

            // An empty protocol opens no wizard and is not marked dirty.
            if (this.currentProtocol.TestsList.Count == 0)
                return;

            if (currentProtocol != null)
            {
                List<TestSettings> testsList = this.currentProtocol.TestsList;

                // One flag per control kind stops a kind from being offered twice. Slot 0 is
                // Tympanometry, 1 both reflex types, 4 decay, 5 latency, 6 to 8 the three ETF
                // tests, 9 swept probe tone, 10 wide-band absorbance, and 14 to 17 the four
                // wide-band tympanometry controls.
                bool[] added = new bool[18];

                for (int i = 0; i < testsList.Count; ++i)
                {
                    DisplayWizard.TestEntry testEntry = new DisplayWizard.TestEntry();
                    testEntry.testName = testsList[i].TestName;
                    
                    if (testsList[i].Testtype == Enums.TestType.Pause)
                    {
                        // A Pause becomes an entry with the value -1 and offers no control.
                        testEntry.testType = (DisplayWizard.DWTestType)(-1);
                        testList.Add(testEntry);
                        continue;
                    }

                    // Converts by numeric value, so the wizard's enum is read at the same number
                    // as the test type.
                    testEntry.testType = (DisplayWizard.DWTestType)testsList[i].Testtype;

                    testList.Add(testEntry);

                    switch (testsList[i].Testtype)
                    {
                        case DWTestType.Tympanometry:
                            if (added[0])
                                continue;
                            ImpUIControls.TympControl tympControl = new ImpUIControls.TympControl(DWTestType.Tympanometry);
                            availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(tympControl, ImpCommon.Resources.Tympanometry));
                            added[0] = true;
                            continue;
                        case DWTestType.ReflexThreshold:
                        case DWTestType.ReflexGrowth:
                            if (added[1])
                                continue;
                            ImpUIControls.ReflexMatrixControl.ReflexMatrixControlFinal reflexControl =
                                new ImpUIControls.ReflexMatrixControl.ReflexMatrixControlFinal();
                            // The reflex control is set up from the first reflex test's
                            // sub-settings and level increase; later reflex tests reuse it
                            // unchanged.
                            reflexControl.InitControlData(((ReflexSettings)(StandardReflexSettings)testsList[i]).SubReflexSettingsList, null,
                                ((StandardReflexSettings)(StandardReflexSettings)testsList[i]).LevelIncrease);
                            availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(reflexControl, ImpCommon.Resources.Reflex));
                            added[1] = true;
                            continue;
                        case DWTestType.ReflexDecay:
                            if (added[4])
                                continue;
                            availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(
                                new ImpUIControls.ReflexDecayControl(), ImpCommon.Resources.Decay));
                            added[4] = true;
                            continue;
                        case DWTestType.ReflexLatency:
                            if (added[5])
                                continue;
                            availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(
                                new ImpUIControls.ReflexLatencyControl(), ImpCommon.Resources.Latency));
                            added[5] = true;
                            continue;
                        case DWTestType.Etf1:
                            if (added[6])
                                continue;
                            availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(
                                new ImpUIControls.ETF1Control(), ImpCommon.Resources.ETF1));
                            added[6] = true;
                            continue;
                        case DWTestType.Etf2:
                            if (added[7])
                                continue;
                            availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(
                                new ImpUIControls.ETF2Control(), ImpCommon.Resources.ETF2));
                            added[7] = true;
                            continue;
                        case DWTestType.Etf3:
                            if (added[8])
                                continue;
                            availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(
                                new ImpUIControls.ETF3Control(), ImpCommon.Resources.ETF3));
                            added[8] = true;
                            continue;
                        case DWTestType.SweptProbeTone:
                            if (added[9])
                                continue;
                            availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(
                                new ImpUIControls.SweptProbeControl(), ImpCommon.Resources.SPT));
                            added[9] = true;
                            continue;
                        case DWTestType.WideBandAbsorbance:
                            if (added[10])
                                continue;
                            availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(
                                new ImpUIControls.WideBandAbsorbanceControl(), ImpCommon.Resources.WBA));
                            added[10] = true;
                            continue;
                        // Only WideBandTympanometry leaves the switch, to reach the four guarded
                        // additions below. Every other case continues the loop. Types without a
                        // case, such as WideBandReflex, get an entry but no control.
                        case DWTestType.WideBandTympanometry:
                            break;
                        default:
                            continue;
                    }

                    if (!added[14])
                    {
                        availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(
                            new ImpUIControls.WideBandTympanometryControl(), ImpCommon.Resources.WBT));
                        added[14] = true;
                    }

                    if (!added[15])
                    {
                        availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(
                            new ImpUIControls.WideBandTymp3DGraphControl(), ImpCommon.Resources.WBT3DControl));
                        added[15] = true;
                    }

                    if (!added[16])
                    {
                        availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(
                            new ImpUIControls.WideBandTympTripleTympControl(), ImpCommon.Resources.WBTTripleTympControl));
                        added[16] = true;
                    }

                    if (!added[17])
                    {
                        availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(
                            new ImpUIControls.WideBandTympDualAbsorbanceControl(), ImpCommon.Resources.WBTAbsorbance));
                        added[17] = true;
                    }
                }
                // The entertainment control is offered once, whatever the tests are.
                availableDisplayControlsList.Add(new DisplayWizard.UserControlClass(new ImpUIControls.EntertainmentControl(), ImpCommon.Resources.Entertainment));
            }

            // object used to place all controls into the displaywizard when user Apply's changes
            // created from the UIControlSetting xml when user creates a new test protocol in the case
            // when the user has defined a display wizard prior to
            foreach (DisplayWizard.PanelExport panel in this.panelExports)
            {
                ZenveNo.UI.TableLayoutPanel display = panel.panel;
                TableLayoutControlCollection controls = display.Controls;
                if (!(controls[0] is DisplayWizard.IDockingControl))
                {
                    List<int> columns = new List<int>();
                    List<int> rows = new List<int>();
                    List<int> columnSpans = new List<int>();
                    List<int> rowSpans = new List<int>();
                    List<UserControl> newControls = new List<UserControl>();
                    foreach (UserControl uc in controls)
                    {
                        TableLayoutPanelCellPosition cell = display.GetCellPosition(uc);
                        columns.Add(cell.Column);
                        rows.Add(cell.Row);
                        columnSpans.Add(display.GetColumnSpan(uc));
                        rowSpans.Add(display.GetRowSpan(uc));
                        UserControl tucUc = this.CreateFromTestSettings(uc);
                        newControls.Add(tucUc);
                    }

                    display.Controls.Clear();
                    for (int i = 0; i < newControls.Count; i++)
                    {
                        display.Controls.Add(newControls[i], columns[i], rows[i]);
                        display.SetRowSpan(newControls[i], rowSpans[i]);
                        display.SetColumnSpan(newControls[i], columnSpans[i]);
                        newControls[i].Dock = DockStyle.Fill;
                    }
                }
            }
            // The wizard starts from an empty list of existing displays.
            List<DisplayWizard.PanelExport> availableDisplays = new List<DisplayWizard.PanelExport>();

                var dWizard = new DisplayWizard.DisplayWizardForm( availableDisplays, availableDisplayControlsList, testList, false, false);
                dWizard.SetDesktopLocation( 5, 5 );

                if (dWizard.ShowDialog() == DialogResult.OK)
                {
                    // On OK the layouts are replaced by the wizard's panels and its combined-view
                    // choices go into the protocol. displayIsDirty makes AttemptSave write the
                    // views.
                    this.panelExports = dWizard.Panels;
                    currentProtocol.runTestInCombinedView = dWizard.ShowInCombinedView;
                    currentProtocol.endWithCombinedView = dWizard.EndWithCombinedView;
                    this.displayIsDirty = true;              
                }
                
                // The offered controls are disposed once the wizard closes, whatever its result;
                // the kept layouts come from dWizard.Panels.
                foreach (DisplayWizard.UserControlClass source in availableDisplayControlsList)
                {
                    Control disposeObj = (Control)(object)source.UserControl; // avoid COMException error by casting first
                    disposeObj.Dispose();
                }
                availableDisplayControlsList.Clear();

                // The protocol is marked changed even when the wizard was cancelled.
                this.IsDirty = true;            
        }

        /// <summary>
        /// Makes a new control of the same kind by comparing uc.Name with the control names in
        /// ImpConstants. Twelve names are recognised; any other throws UnknownControlException,
        /// which nothing in displayWizardButton_Click catches. The old control's xmlControl
        /// settings are then handed to the new one, so both casts must hold.
        /// </summary>
        private UserControl CreateFromTestSettings( UserControl uc )
        {
            UserControl newUC = null;
            if ( ImpCommon.ImpConstants.TympControlName == uc.Name )
                newUC = new ImpUIControls.TympControl( DWTestType.Tympanometry );
            else if ( ImpCommon.ImpConstants.ReflexControlName == uc.Name )
                newUC = new ImpUIControls.ReflexMatrixControl.ReflexMatrixControlFinal();
            else if ( ImpCommon.ImpConstants.ReflexDecayControlName == uc.Name )
                newUC = new ImpUIControls.ReflexDecayControl();
            else if ( ImpCommon.ImpConstants.ReflexLatencyControlName == uc.Name )
                newUC = new ImpUIControls.ReflexLatencyControl();
            else if ( ImpCommon.ImpConstants.ETF1ControlName == uc.Name )
                newUC = new ImpUIControls.ETF1Control();
            else if ( ImpCommon.ImpConstants.ETF2ControlName == uc.Name )
                newUC = new ImpUIControls.ETF2Control();
            else if ( ImpCommon.ImpConstants.ETF3ControlName == uc.Name )
                newUC = new ImpUIControls.ETF3Control();
            else if ( ImpCommon.ImpConstants.SweptProbeToneControlName == uc.Name )
                newUC = new ImpUIControls.SweptProbeControl();
            else if ( ImpCommon.ImpConstants.CommentControlName == uc.Name )
                newUC = new ImpUIControls.CommentControl();
            else if( ImpCommon.ImpConstants.EntertainmentControlName == uc.Name )
                newUC = new ImpUIControls.EntertainmentControl();
            else if (ImpCommon.ImpConstants.WideBandAbsorbanceControlName == uc.Name)
                newUC = new ImpUIControls.WideBandAbsorbanceControl();
            else if (ImpCommon.ImpConstants.WideBandTympanometryControlName == uc.Name)
                newUC = new ImpUIControls.WideBandTympanometryControl();
            else
                throw new ImpUIControls.UnknownControlException( uc.Name );

            // The old control must be a UIControlSettings and the new one a
            // ControlTransferInterface, or the cast throws InvalidCastException.
            ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ControlSettings settings = 
                (ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.ControlSettings)((ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.UIControlSettings)uc).xmlControl;
            ((ControlTransferInterface)newUC).SetControlSettings( settings );

            return newUC;
        }
                        
        // Handles the OK button pressed.
        /// <summary>
        /// Handles the OK button pressed. 
        /// </summary>
        private void OK_Click(object sender, EventArgs e)
        {
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            // The dialog closes only after a successful save. On failure AttemptSave has already
            // shown why and the dialog stays open.
            if (AttemptSave())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        // Attempts to save the current protocol to the setting observer and to the xml. If the
        // saving was sucessful the method will return true, otherwise false.
        /// <summary>
        /// Attempts to save the current protocol to the setting observer and to the xml. If the
        /// saving was sucessful the method will return true, otherwise false. 
        /// </summary>
        /// <returns>true on sucess, else false</returns>
        private bool AttemptSave()
        {

            //Test if the name of the protocol is missing/blank
            if (testComboBox.Text.Trim().Length == 0)
            {
                // The combo is made typeable even for factory protocols so the user can enter a
                // name.
                ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.missingNameOfProtocolQuestion,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                testComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                testComboBox.Focus();
                return false;
            }
            //Test if a protocol with that name exsist
            if (this.settingsHolder.ProtocolSettingsExist3( testComboBox.Text.Trim(), currentProtocol.GUID ))
            {
                // Asks the holder whether the trimmed name is taken, passing the current
                // protocol's GUID along with it.
                ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.protocolByThatNameExsist,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                testComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                testComboBox.Focus();
                return false;
            }            
            // A protocol with no tests is refused.
            if (this.currentProtocol.TestsList.Count == 0)
            {
                ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.AddTest, 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            
            // With nothing changed and nothing deleted, OK and Apply succeed without writing
            // anything. A check box that differs from its test's AutoRun is a change.
            if(!isDirty && !this.protocolDeleted && this.selectedListView.Items.Cast<ListViewItem>().Select(item => item.Checked).SequenceEqual(this.currentProtocol.TestsList.Select(test => test.AutoRun)))
                return true;

            // Any combined layout forces the views to be rewritten below, even when the wizard was
            // not used this time.
            foreach(DisplayWizard.PanelExport panel in this.panelExports.Where(panel => panel.Type == DisplayWizard.DisplayType.CombinedDisplay) )
                this.displayIsDirty = true;

            // Clean out any past 
            if (this.panelExports == null || panelExports.Count == 0 )
            {
                // With no layouts, the combined view is dropped and every control in each test's
                // view panel is unsubscribed and disposed. Controls[0] is read on each pass
                // because disposing a child removes it from its parent, so cnt passes empty the
                // panel. Failures while unsubscribing, such as a control lacking either interface,
                // are ignored so disposal still happens.
                currentProtocol.combinedView = null;
                for ( int i = 0; i < currentProtocol.TestsList.Count; ++i )
                {
                    TestSettings test = this.currentProtocol.TestsList[i];
                    if ( test.testView != null )
                    {
                        if ( test.testView.Panel != null )
                        {
                            int cnt = test.testView.Panel.Controls.Count;
                            for ( int j = 0; j < cnt; ++j )
                            {

                                Control ctrl = test.testView.Panel.Controls[0];
                                try
                                {
                                    ImpSettingsData.SettingObserver.Instance().UnSubscribe( (ISettingObserver)ctrl );
                                    TestObserver.Instance().Unsubscribe( (ISessionObserver)ctrl );
                                }
                                catch ( Exception )
                                {
                                    // ignore
                                }
                                ctrl.Dispose();
                            }
                        }
                    }
                }
            }
            else if ( this.displayIsDirty )
            {   
                // Rebuilds the views from the layouts. A combined layout becomes the combined
                // view; with several, the last one wins. Each single layout's panel, associated
                // positions and docking info go to the view of every test it names. Positions that
                // GetTest returns null for are skipped.
                currentProtocol.combinedView = null;
                List<int> associatedTests = new List<int>();
                for ( int i = 0; i < this.panelExports.Count; ++i )
                {
                    if (this.panelExports[i].Type == DisplayWizard.DisplayType.CombinedDisplay)
                    {
                        if (this.currentProtocol.combinedView == null)
                            this.currentProtocol.combinedView = new TestsSettings.TestView();
                        this.currentProtocol.combinedView.Panel = this.panelExports[i].panel;
                        this.currentProtocol.combinedView.DockingInfo = this.panelExports[i].dockingInfo;
                        this.currentProtocol.combinedView.isCombined = true;
                    }
                    else
                    {
                        for (int j = 0; j < this.panelExports[i].associatedDisplays.Count; ++j)
                        {
                            associatedTests.Add(this.panelExports[i].associatedDisplays[j]);
                            if (this.currentProtocol.GetTest(this.panelExports[i].associatedDisplays[j]) != null)
                            {
                                TestView view = this.currentProtocol.GetTest(this.panelExports[i].associatedDisplays[j]).testView;
                                view.Panel = this.panelExports[i].panel;
                                view.associatedTests = this.panelExports[i].associatedDisplays;
                                view.DockingInfo = this.panelExports[i].dockingInfo;
                            }

                        }
                    }
                }

                // Tests that no single layout names get a fresh, empty view.
                for ( int i = 0; i < this.currentProtocol.TestsList.Count; ++i )
                    if ( !associatedTests.Contains( i ) )
                    {
                        this.currentProtocol.TestsList[i].testView = new TestView();
                    }
            }
            
            // Copies each check box into its test's AutoRun by position, which relies on rows and
            // tests being paired.
            int z = 0;
            foreach (ListViewItem item in selectedListView.Items)
            {
                this.currentProtocol.TestsList[z].AutoRun = item.Checked;
                z++;
            }
             
            // A changed name on an existing protocol needs confirmation; on No the old name stays,
            // and UpdateProtocols reselects it, putting it back into the combo. A new protocol
            // takes the typed name without asking. Example: renaming saved "Std" to "Std2" asks,
            // then stores "Std" as oldProtocolName for the holder's rename.
            if(currentProtocolName != this.testComboBox.Text.Trim())
            {
                if ( !currentProtocol.IsNew )
                {
                    if(ImpCommon.ImpConstants.IMPMessageBox(this, string.Format(Properties.Resources.ChangeProtocolName,
                        currentProtocolName, this.testComboBox.Text.Trim()), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                            == DialogResult.Yes)
                    {
                        this.oldProtocolName = currentProtocolName;
                        this.currentProtocolName = this.testComboBox.Text.Trim();
                        this.currentProtocol.name = this.currentProtocolName;
                    }
                }
                else
                {
                    this.currentProtocolName = this.testComboBox.Text.Trim();
                    this.currentProtocol.name = this.currentProtocolName;
                }

                // Rebuilds the combo so it shows the protocol's current name and stays aligned
                // with protocols.
                this.UpdateProtocols();
            }
            
            this.UpdateGlocalProtocolList();

            // Saves under the trimmed combo text, which after any rename above names the current
            // protocol.
            this.settingsHolder.SaveProtocol( this.testComboBox.Text.Trim() );
            
            // The flags are reset through the fields, so Apply and OK keep their current enabled
            // state; Apply disables itself in its own handler.
            this.displayIsDirty = false;
            this.protocolDeleted = false;
            this.isDirty = false;
            this.exportButton.Enabled = deleteButton.Enabled = false;

            // Export and Delete follow FactorySetting alone after a save.
            if (currentProtocol != null)
                this.exportButton.Enabled = this.deleteButton.Enabled = !currentProtocol.FactorySetting;

            return true;
        }
        
        // Handles the new button pressed. It the user press new the combobox and currentprotocol will be cleared
        /// <summary>
        /// Handles the new button pressed. It the user press new the combobox and currentprotocol will be cleared
        /// </summary>
        
        private void newButton_Click(object sender, EventArgs e)
        {
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            // Unsaved work must be discarded before a new protocol is made; Cancel aborts.
            if (!CheckforChangesPromptAndReload())
                return;

            testComboBox.DropDownStyle = ComboBoxStyle.DropDown;

            // currentProtocol is null after a discard, which skips the copy question and makes a
            // blank protocol.
            if ( currentProtocol != null && ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.String_CreateCopy, 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
            {
                // A copy keeps the source's tests, rows and layouts, and gets the copy suffix on
                // its name.
                currentProtocol = this.currentProtocol.Clone();
                currentProtocol.name += Properties.Resources.String_Copy;
                this.settingsButton.Enabled = true;
            }
            else
            {
                // A blank protocol also clears the rows and layouts so nothing of the previous one
                // remains.
                currentProtocol = new ProtocolSettings();
                this.selectedListView.Items.Clear();
                this.panelExports.Clear();
                this.settingsButton.Enabled = false;
            }

            // Inserted at the head of both the local list and the combo, so index 0 pairs them.
            protocols.Insert(0, currentProtocol);
            // Mono's insert keeps the selected index, so SelectedIndex = 0 would not show the new name.
            testComboBox.SelectedIndex = -1;
            // The combo gets the protocol object itself rather than a name string; UpdateProtocols
            // later replaces it with the name.
            testComboBox.Items.Insert(0, currentProtocol);
            testComboBox.SelectedIndex = 0;
            previousProtocolIndex = 0;
            currentProtocolName = currentProtocol.name;

            // Gives the new protocol its own identity. IsNew lets AttemptSave rename it without
            // asking; the new GUID sets it apart from its source, and it is neither read-only nor
            // factory.
            currentProtocol.IsNew = true;
            currentProtocol.GUID = Guid.NewGuid().ToString();
            currentProtocol.ReadOnly = false;
            currentProtocol.Marked = ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.Undefined;
            currentProtocol.FactorySetting = false;

            // Delete and Export stay off until the new protocol is saved.
            deleteButton.Enabled = exportButton.Enabled = false;
            addButton.Enabled = true;
            if (selectedListView.SelectedItems.Count > 0)
                upButton.Enabled = downButton.Enabled = true;
            testSelectionListView.Items[0].Selected = true;
            this.testComboBox.Focus();
            this.IsDirty = true;
        }
        
        // Handles the cancel button pressed
        /// <summary>
        /// Handles the cancel button pressed 
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            // Any change, deletion or layout edit asks first. Yes sets Cancel, which closes the
            // modal dialog; No sets None to keep it open. With nothing changed it closes at once.
            if(IsDirty || protocolDeleted || this.displayIsDirty )
            {
                DialogResult result = ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.str_AreYouSureCancel,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                switch(result)
                {
                    case DialogResult.Yes:
                        this.DialogResult = DialogResult.Cancel;
                        this.IsDirty = false;
                        break;
                    case DialogResult.No:
                        this.DialogResult = DialogResult.None;
                        break;
                }
            }
            else
                this.DialogResult = DialogResult.Cancel;
        }

        //Remove/delete the selected protocol
        private void removeProtocolButton_Click(object sender, EventArgs e)
        {
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            // Removes the current protocol from the local list only; the holder loses it when
            // AttemptSave merges. UpdateProtocols cannot find the removed name and falls back to
            // index 0, which is then loaded as a user pick would be, including the unsaved-changes
            // prompt while isDirty is set. Example: deleting B from [A,B,C] leaves [A,C] with A
            // loaded.
            if (this.testComboBox.Text.Trim() != "" )
            {
                this.protocols.Remove(currentProtocol);
                this.UpdateProtocols();
                testComboBox_SelectionChangeCommitted(null, null);
                if (testComboBox.SelectedIndex >= 0)
                {
                    currentProtocol = protocols[testComboBox.SelectedIndex];
                    currentProtocolName = currentProtocol.name;
                }
                // Apply and OK are enabled directly because the IsDirty setter is bypassed;
                // protocolDeleted carries the change.
                this.isDirty = false;
                this.protocolDeleted = this.applyButton.Enabled =
                        this.okButton.Enabled = true;
            }
            else
                ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.missingNameOfProtocolQuestion, 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        
        // Open the setting dislog when a test is seletected
        /// <summary>
        /// Open the setting dislog when a test is seletected
        /// </summary>
        private void selectedListView_DoubleClick(object sender, EventArgs e)
        {
            // Flips the check of the double-clicked row and opens the settings dialog on it.
            // settingsButton_Click first copies the checks into AutoRun. With no selection the
            // dialog is only marked dirty.
            System.Windows.Forms.ListView.SelectedListViewItemCollection items = this.selectedListView.SelectedItems;
            bool check = true;
            if (items.Count > 0)
            {
                //Toggle the check on the double clicked item.
                check = items[0].Checked;
                items[0].Checked = !check;

                // Null arguments pass the left-button filter. ReadOnly is not checked here; a
                // read-only protocol opens its settings in the Completed state.
                this.settingsButton_Click(null, null);
            }
            this.IsDirty = true;
        }

        void ApplyButton_Click( object sender, EventArgs e )
        {
            if ( e != null )
            {
                if ( e.GetType() == typeof( MouseEventArgs ) )
                {
                    if ( ( (MouseEventArgs)e ).Button != MouseButtons.Left )
                    {
                        return;
                    }
                }
            }
            // Saves as OK does but keeps the dialog open. Apply is disabled and the save recorded;
            // OK stays enabled.
            if ( AttemptSave() )
            {
                this.applyButton.Enabled = false;
                this.applyHasBeenPressed = true;
            }
        }

        /// <summary>
        /// Combo index of the last committed selection, restored when the user cancels a switch.
        /// </summary>
        int previousProtocolIndex = -1;
        // Occurs when the user selects a diffrent protocol from the combobox
        private void testComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (this.isDirty)
            {
                // CheckforChangesPromptAndReload rebuilds the combo without the unsaved protocols
                // and moves its selection, so the protocol the user picked is found again by its
                // name (an unsaved one keeps the reload's selection). On cancel the previous
                // protocol is reselected.
                string picked = Convert.ToString(testComboBox.SelectedItem);

                if (!CheckforChangesPromptAndReload())
                {
                    testComboBox.SelectedIndex = previousProtocolIndex;
                    testComboBox.Focus();
                    return;
                }

                if (testComboBox.Items.Contains(picked))
                    testComboBox.SelectedIndex = testComboBox.Items.IndexOf(picked);
            }

            // Loads the selected protocol; with no selection the previous protocol stays current.
            if (0 <= this.testComboBox.SelectedIndex)
            {
                currentProtocol = protocols[testComboBox.SelectedIndex];
                currentProtocolName = currentProtocol.name;
                this.LoadProtocol();
            }

            previousProtocolIndex = this.testComboBox.SelectedIndex;

            // Runs after LoadProtocol and decides on FactorySetting alone, so a read-only protocol
            // that is not factory ends with a typeable combo.
            if (currentProtocol.FactorySetting)
                this.testComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            else
                this.testComboBox.DropDownStyle = ComboBoxStyle.DropDown;
        }

        /// <summary>
        /// Returns true when nothing is unsaved or the user agrees to discard, and false on Cancel.
        /// A discard reloads the list from the holder, dropping unsaved new, imported or deleted
        /// entries. It sets currentProtocol to null to tell callers nothing is loaded, and clears
        /// isDirty through the field. protocolDeleted is not checked here.
        /// </summary>
        private bool CheckforChangesPromptAndReload()
        {
            //Check for changes
            if (isDirty)
            {
                DialogResult result = ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.String_DiscardUnsavedSettings,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                if (result == DialogResult.Cancel)
                    return false;
                else
                {
                    ReloadProtocols();

                    currentProtocol = null;
                    UpdateProtocols();
                    isDirty = false;
                }
            }
            return true;
        }

        // Export the selected protocol to a file.
        private void exportButton_Click(object sender, EventArgs e)
        {
            // The read-only flag is set just for the export and put back however the export ends
            // (done, cancelled or failed).
            bool wasReadOnly = this.currentProtocol.ReadOnly;
            try
            {
                if (e != null)
                {
                    if (e.GetType() == typeof(MouseEventArgs))
                    {
                        if (((MouseEventArgs)e).Button != MouseButtons.Left)
                        {
                            return;
                        }
                    }
                }
                // The name becomes the default file name and, through ExportProtocol, the exported
                // protocol's name, so it must be a valid file name; it is checked again after each
                // answer.
                if (!CheckForValideName(this.testComboBox.Text.Trim()))
                    return;

                string message =  Properties.Resources.CanOnly_ImportedIntoVersion + "\n\n" + Properties.Resources.TurnInto_readOnlyQuestion;

                if ( ImpCommon.ImpConstants.IMPMessageBox( this, message, MessageBoxButtons.YesNo, MessageBoxIcon.Question )
                    == DialogResult.Yes )
                {
                    if (!CheckForValideName(this.testComboBox.Text.Trim()))
                        return;
                    // Set only so SaveToXML writes it; the finally block restores the earlier
                    // value.
                    this.currentProtocol.ReadOnly = true;
                }
                else
                {
                    if (!CheckForValideName(this.testComboBox.Text.Trim()))
                        return;
                    this.currentProtocol.ReadOnly = false;
                }

                // The filter limits the choice to the archive extension ExportProtocol expects to
                // strip.
                this.ExportFileDialog.FileName = this.testComboBox.Text.Trim();
                this.ExportFileDialog.Filter = "IMP protocol (*.iaTIMP)|*.iaTIMP";
                this.ExportFileDialog.FilterIndex = 1;
                ExportFileDialog.RestoreDirectory = true;

                if ( this.testComboBox.Text.Trim() == "" )
                {
                    ImpCommon.ImpConstants.IMPMessageBox( this, Properties.Resources.str_ChooseName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
                    this.testComboBox.Focus();
                    return;
                }
                string name = this.testComboBox.Text.Trim();
                ExportFileDialog.FileName = this.testComboBox.Text.Trim();
                if ( ExportFileDialog.ShowDialog() == DialogResult.OK )
                {
                    if (!CheckForValideName(this.testComboBox.Text.Trim()))
                        return;
                    // PrintWizard throws if the suite has none, and the catch below then reports
                    // the export as failed.
                    string printTemplateString = "";

                    // The template is the exported protocol's own.
                    printTemplateString = PrintWizard.GetTemplate( currentProtocol.PrintTempletId );

                    this.ExportProtocol( this.ExportFileDialog.FileName, name, printTemplateString );
                }
            }
            catch
            {
                // Any exception in this flow, the zip step included, gives the same message. XML
                // save errors are reported inside ExportProtocol instead.
                ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.CanNotExportTheProtocol,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                this.currentProtocol.ReadOnly = wasReadOnly;
            }
        }

        private void ExportProtocol( string fileName, string protocolName, string printTemplateString )
        {
            // Writes the protocol as XML under a root element, with an optional PrintTemplate
            // child. The XML and the tests' media files are zipped into the chosen archive, and
            // the temporary XML is then deleted.
            XmlDocument doc = XmlHelper.CreateDocument( "ImpedanceExportImportDocument" );
            XmlElement pNode = XmlHelper.AddElement((XmlElement)doc.FirstChild, "Protocol" );
            // The in-memory protocol takes the export name, even though it is not saved to the
            // holder here.
            currentProtocol.name = protocolName;
            currentProtocol.SaveToXML(pNode);

            // An empty template adds no element, so the import finds none and returns an empty
            // template.
            if ( printTemplateString != "" )
                XmlHelper.AddElement( pNode, "PrintTemplate", printTemplateString );

            // Strips the 7-character extension to name the XML beside the archive. For example,
            // "C:\out\Std.iaTIMP" gives "C:\out\Std.xml".
            string basePath = fileName.Remove( fileName.Length - 7, 7 );
            string file = basePath + ".xml";
            try
            {
                // A save failure is reported as critical but not rethrown, so zipping still goes
                // ahead.
                doc.Save( file );
            }
            catch ( Exception e )
            {
                ImpCommon.MessageHandler.Instance().Report(Properties.Resources.String_ExportError + Environment.NewLine + e.Message,
                    MessagePriority.Critical, null);
            }

            // Media files go into the archive: two instruction files for ETF1, one pause file each
            // for ETF2 and ETF3, and the Pause test's own file. Empty paths are skipped and other
            // test types add nothing.
            List<string> filesToZip = new List<string>() { file };
            foreach ( TestSettings test in currentProtocol.TestsList )
                switch ( test.Testtype )
                {
                    case DWTestType.Etf1:
                        if ( ( (ETF1Settings)test ).PauseSettingsInstruction1.MediaPath != "" )
                            filesToZip.Add( ( (ETF1Settings)test ).PauseSettingsInstruction1.MediaPath );
                        if ( ( (ETF1Settings)test ).PauseSettingsInstruction2.MediaPath != "" )
                            filesToZip.Add( ( (ETF1Settings)test ).PauseSettingsInstruction2.MediaPath );
                        break;
                    case DWTestType.Etf2:
                        if ( ( (ETF2Settings)test ).PauseSettings.MediaPath != "" )
                            filesToZip.Add( ( (ETF2Settings)test ).PauseSettings.MediaPath );
                        break;
                    case DWTestType.Etf3:
                        if ( ( (ETF3Settings)test ).PauseSettings.MediaPath != "" )
                            filesToZip.Add( ( (ETF3Settings)test ).PauseSettings.MediaPath );
                        break;
                    case DWTestType.Pause:
                        if ( ( (PauseSettings)test ).MediaPath != "" )
                            filesToZip.Add( ( (PauseSettings)test ).MediaPath );
                        break;
                }

            // The archive is written at the chosen path; the temporary XML is then removed.
            ZipUtil.ZipFiles( filesToZip.ToArray(), fileName );
            if ( File.Exists( file ) )
                File.Delete( file );
        }

        /// <summary>
        /// Shows a message and puts focus on the combo when the name fails the file-name check.
        /// </summary>
        private bool CheckForValideName( string fileName )
        {
            if ( ImpCommon.PathMethods.IsValidFilename( fileName ) == false )
            {
                ImpCommon.ImpConstants.IMPMessageBox( this, Properties.Resources.FileNameNotValid, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
                this.testComboBox.Focus();
                return false;
            }
            return true;
        }

        //Import a new protocol
        private void importButton_Click(object sender, EventArgs e)
        {
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            // Unsaved work must be discarded first; Cancel aborts the import.
            if (!CheckforChangesPromptAndReload())
                return;
            // A discard leaves the reloaded selection unloaded; it is loaded as a pick loads it.
            if (currentProtocol == null)
                testComboBox_SelectionChangeCommitted(null, null);

            // The dialog allows one existing archive.
            ImportFileDialog.FileName = "*.iaTIMP";
            ImportFileDialog.Filter = "IMP protocol (*.iaTIMP)|*.iaTIMP";
            ImportFileDialog.FilterIndex = 1;
            ImportFileDialog.RestoreDirectory = true;
            ImportFileDialog.Multiselect = false;
            ImportFileDialog.CheckFileExists = true;


            if (ImportFileDialog.ShowDialog() == DialogResult.OK)
            {

                string filePath = ImportFileDialog.FileName;
                // The extension must be exactly ".iaTIMP", compared ordinally, so "a.IATIMP" is
                // refused; a path with no dot is refused too.
                if (filePath.LastIndexOf(".") > 0)
                {
                    if (filePath.Substring(filePath.LastIndexOf(".")) != ".iaTIMP")
                    {
                        ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.InvalidTitanProtocolFile,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else
                {
                    ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.InvalidTitanProtocolFile,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                try
                {
                    // A file that holds no protocol leaves it null, so the catch reports it.
                    this.importSettings = null;
                    // Returns the template text and fills importSettings. Any failure, a null
                    // importSettings included, lands in the catch below.
                    string printTempletString = this.ImportProtocol( filePath );
                    // A read-only protocol whose name already exists is refused. A writable one
                    // with a taken name is still added, and AttemptSave's name check applies
                    // before it can be saved.
                    if ( this.importSettings.ReadOnly && 
                        this.settingsHolder.ProtocolSettingsExist( this.importSettings.name ) )
                    {
                        ImpCommon.ImpConstants.IMPMessageBox( this, String.Format(Properties.Resources.String_ImportReadOnly, this.importSettings.name), 
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // The imported protocol goes to the head of the local list and becomes
                    // current; UpdateProtocols then selects it by name.
                    this.protocols.Insert( 0, this.importSettings );
                    this.currentProtocol = this.importSettings;
                    currentProtocolName = currentProtocol.name;
                    this.UpdateProtocols();
                    // Loads the imported protocol's tests and button states, as a pick does.
                    testComboBox_SelectionChangeCommitted(null, null);
                    
                    // A carried template is added to the print wizard and its id selected, so the
                    // protocol and the wizard agree.
                    if ( printTempletString != "" )
                    {
                        PrintWizard.AddTemplate( printTempletString );
                        PrintWizard.TemplateId = currentProtocol.PrintTempletId;
                    }
                    this.testComboBox.Focus();
                    // The import is only in the local list until saved, so the dialog is marked
                    // dirty.
                    this.IsDirty = true;
                }
                catch
                {
                    ImpCommon.ImpConstants.IMPMessageBox(this, Properties.Resources.CanotLoadTheProtocol,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Unzips the archive into a scratch Import folder, loads the protocol from the XML named
        /// after the archive, and moves every extracted file into a per-protocol folder under
        /// ImportImages. Media paths are then pointed into that folder. The template text is
        /// returned, or an empty string when there is none or the XML is not found.
        /// </summary>
        public string ImportProtocol( string protocolPath )
        {
            string printTempletString = "";
            // Used by plain concatenation, so the data path must end with a separator. For
            // example, "C:\data\" gives "C:\data\Import\".
            string path = ImpDefaultValues.SuiteDataPath;
            bool fileExsist = File.Exists( protocolPath );
            if ( fileExsist )
            {
                string imageDirectory = path + "ImportImages";
                string importDirectory = path + "Import\\";
                bool imageDirectoryExists = Directory.Exists(imageDirectory);
                if (!imageDirectoryExists )
                    Directory.CreateDirectory(imageDirectory);
                
                // Creating a folder that already exists does nothing, so an earlier scratch folder
                // is reused.
                Directory.CreateDirectory(importDirectory);
                ZipUtil.UnZipFile( protocolPath, importDirectory );

                XmlDocument doc = XmlHelper.CreateDocument("ImpedanceExportImportDocument");

                // The archive's file name, minus its 7-character ".iaTIMP" extension, names the
                // XML inside it, as ExportProtocol wrote it. For example, "C:\in\Std.iaTIMP" gives
                // "Std", so the file read is "<SuiteDataPath>Import\Std.xml". The path is cut at the
                // platform's separator, as the file dialog gives it.
                string nameAndExtension = protocolPath.Substring( protocolPath.LastIndexOf( Path.DirectorySeparatorChar ) );
                string fileAndExtension = nameAndExtension.Remove( 0, 1 );
                string file = fileAndExtension.Remove( fileAndExtension.Length - 7, 7 );
                string filePath = importDirectory + file + ".xml";
                // Without the expected XML, importSettings stays null and the caller's catch
                // reports it.
                if ( !File.Exists( filePath ) )
                    return "";

                doc.Load( filePath );

                XmlNodeList childNodes = doc.DocumentElement.ChildNodes;
                // Each Protocol element replaces the previous one, so the last wins. It is marked
                // new with a fresh GUID so it is not taken for an existing protocol.
                foreach ( XmlNode n in childNodes )
                {
                    if ( n.Name == "Protocol" )
                    {
                        this.importSettings = new ProtocolSettings();
                        this.importSettings.LoadFromXML( (XmlElement)n );
                        this.importSettings.IsNew = true;
                        this.importSettings.GUID = Guid.NewGuid().ToString();
                    }
                }

                XmlElement templetNode = XmlHelper.SelectSingleNode((XmlElement)doc.FirstChild.FirstChild, "PrintTemplate" );

                if ( templetNode != null )
                    printTempletString = templetNode.InnerText;

                // The protocol name becomes a folder name, so a name resolving outside
                // ImportImages, such as "..\x", throws and the import is reported as failed.
                string folder1 = imageDirectory + "\\" + this.importSettings.name;
                if ( !IsInsideFolder( imageDirectory, folder1 ) )
                    throw new InvalidDataException( "Invalid protocol name: " + this.importSettings.name );
                bool folder1Exsist = Directory.Exists( folder1 );

                // If the folder exists, "1" is appended. For example, "Std" becomes "Std1", and a
                // later import of "Std" shares "Std1".
                if ( !folder1Exsist )
                    Directory.CreateDirectory( folder1 );
                else
                {
                    Directory.CreateDirectory( folder1 + "1" );
                    folder1 = folder1 + "1";
                }

                // Moves each extracted file, the protocol XML included, into the protocol folder.
                // A file already there with the same name is kept, and the extracted copy is
                // deleted.
                foreach (string file1 in  Directory.GetFiles(importDirectory))
                {
                    string targetFile = folder1 + file1.Substring( file1.LastIndexOf( "\\" ) );
                    if ( !File.Exists( targetFile ) )
                        File.Move( file1, targetFile );
                    else
                        File.Delete( file1 );
                }

                // Removes the emptied scratch folder.
                Directory.Delete(importDirectory);

                string pauseInstruction1 = "";
                string pauseInstruction2 = "";
                string pauseInstructionName = "";
                {
                    // Stored media paths point at the exporting machine, so each is rewritten to
                    // the same file name inside folder1. For example, "D:\media\intro.wav" becomes
                    // "<folder1>\intro.wav". Each stored path is cut at the platform's separator.
                    foreach ( TestSettings item in this.importSettings.TestsList )
                    {
                        switch ( item.Testtype )
                        {
                            // ETF1 holds two instruction media paths; each non-empty one is
                            // rewritten on its own.
                            case DWTestType.Etf1:
                                {
                                    ETF1Settings etf1 = (ETF1Settings)item;
                                    pauseInstruction1 = etf1.PauseSettingsInstruction1.MediaPath;
                                    pauseInstruction2 = etf1.PauseSettingsInstruction2.MediaPath;
                                    if ( pauseInstruction1 != "" )
                                    {
                                        pauseInstructionName = folder1 + pauseInstruction1.Substring( pauseInstruction1.LastIndexOf( Path.DirectorySeparatorChar ) );
                                        etf1.PauseSettingsInstruction1.MediaPath = pauseInstructionName;
                                    }
                                    if ( pauseInstruction2 != "" )
                                    {
                                        pauseInstructionName = folder1 + pauseInstruction2.Substring( pauseInstruction2.LastIndexOf( Path.DirectorySeparatorChar ) );
                                        etf1.PauseSettingsInstruction2.MediaPath = pauseInstructionName;
                                    }
                                }
                                break;
                            case DWTestType.Etf2:
                                {
                                    ETF2Settings etf2 = (ETF2Settings)item;
                                    pauseInstruction1 = etf2.PauseSettings.MediaPath;
                                    if ( pauseInstruction1 != "" )
                                    {
                                        pauseInstructionName = folder1 + pauseInstruction1.Substring( pauseInstruction1.LastIndexOf( Path.DirectorySeparatorChar ) );
                                        etf2.PauseSettings.MediaPath = pauseInstructionName;
                                    }
                                }
                                break;
                            case DWTestType.Etf3:
                                {
                                    ETF3Settings etf3 = (ETF3Settings)item;
                                    pauseInstruction1 = etf3.PauseSettings.MediaPath;
                                    if ( pauseInstruction1 != "" )
                                    {
                                        pauseInstructionName = folder1 + pauseInstruction1.Substring( pauseInstruction1.LastIndexOf( Path.DirectorySeparatorChar ) );
                                        etf3.PauseSettings.MediaPath = pauseInstructionName;
                                    }
                                }
                                break;
                            case DWTestType.Pause:
                                {
                                    PauseSettings pause = (PauseSettings)item;
                                    pauseInstruction1 = pause.MediaPath;
                                    if ( pauseInstruction1 != "" )
                                    {
                                        pauseInstructionName = folder1 + pauseInstruction1.Substring( pauseInstruction1.LastIndexOf( Path.DirectorySeparatorChar ) );
                                        pause.MediaPath = pauseInstructionName;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            return printTempletString;
        }

        /// <summary>
        /// Normalises both paths and requires the path to start with the base plus a separator,
        /// ignoring case. With base "C:\d\ImportImages", "C:\d\ImportImages\Std" passes but
        /// "C:\d\ImportImagesStd" fails, because the added separator stops a plain prefix match.
        /// </summary>
        private static bool IsInsideFolder( string baseFolder, string path )
        {
            string root = Path.GetFullPath( baseFolder ).TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar )
                + Path.DirectorySeparatorChar;
            return Path.GetFullPath( path ).StartsWith( root, StringComparison.OrdinalIgnoreCase );
        }

        private void printWizardButton_Click(object sender, EventArgs e)
        {
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs))
                {
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    {
                        return;
                    }
                }
            }
            // The protocol's template id goes in, the wizard lets the user choose, and the chosen
            // id is read back into the protocol. The dialog is marked dirty even if the id is
            // unchanged.
            PrintWizard.TemplateId = currentProtocol.PrintTempletId;
            PrintWizard.Print( PrintMode.SelectTemplate);

            currentProtocol.PrintTempletId = PrintWizard.TemplateId;

            this.IsDirty = true;
        }

        private void testComboBox_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Add is enabled only for a protocol that is neither factory nor read-only and only while
        /// a palette item is selected.
        /// </summary>
        private void testSelectionListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enableButton = false;
            if (currentProtocol != null)
                enableButton = !currentProtocol.FactorySetting && !currentProtocol.ReadOnly &&
                    this.testSelectionListView.SelectedItems.Count > 0;
            this.addButton.Enabled = enableButton;
        }

        /// <summary>
        /// Remove, Up and Down need an editable protocol and a selected row. Settings is enabled
        /// whenever rows exist, so read-only protocols can still show their settings.
        /// </summary>
        private void selectedListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enableButton = false;
            if (currentProtocol != null)
                enableButton = !currentProtocol.FactorySetting && !currentProtocol.ReadOnly && this.selectedListView.SelectedItems.Count > 0;
            this.removeTestButton.Enabled = this.upButton.Enabled = this.downButton.Enabled = enableButton;
            this.settingsButton.Enabled = this.selectedListView.Items.Count > 0;

        }

        /// <summary>
        /// Any typed name that differs from the loaded one marks the dialog dirty; typing the
        /// original name back does not clear it.
        /// </summary>
        private void testComboBox_TextUpdate(object sender, EventArgs e)
        {
            if (this.testComboBox.Text.Trim() != this.currentProtocolName.Trim())
                this.IsDirty = true;
        }
    }
}
