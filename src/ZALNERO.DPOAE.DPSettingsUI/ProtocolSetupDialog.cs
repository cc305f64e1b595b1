/*
 * A dialog for editing test protocols. The user picks a protocol in the name box and adds, orders,
 * removes and configures its tests, and sets each test's auto-run check box. Protocols can also be
 * created, copied, deleted, imported and exported. Edits work on the list that
 * ProtocolSettingsCollection.GetVisibleProtocolsListClone returns. OK and Apply check the tests
 * with ValidateSelectedProtocol and the name with ValidateCurrentProtocol, merge the box's
 * protocols back into the collection through UpdateGlocalProtocolList, then save. The handlers
 * share selectedProtocol, isDirty (through IsDirty, which also toggles Apply and OK),
 * deletedProtocol, and several flags that stop event handlers from marking changes while the code
 * itself refills the controls.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Drawing;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.Logic.Tools;
using ZenveNo.UI;

using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestLogic;

using MessageBox = ZenveNo.UI.MessageBox;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    /// <summary>
    /// Form on a GradientForm base. InitializeComponent wires the controls to the handlers below,
    /// and the Load handler fills the protocol box.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506")]
    [SuppressMessage("Microsoft.Naming", "CA2204")]
    [SuppressMessage("Microsoft.Naming", "CA2103")]
    public class ProtocolSetupDialog : GradientForm
	{
		public ProtocolSetupDialog()
		{
			// initializing stays true until the Load handler ends, so SelectedListView_ItemChecked
			// does not mark the dialog dirty while the test list is first filled.
			initializing = true;
            validating = false;
            InitializeComponent();
            // Cancel closes the form only once buttonCancel_Click confirms it.
            buttonCancel.DialogResult = DialogResult.None;

            // Set before FillInTestTypes, which builds its item texts from
            // EnumWrapper<TestType>.ToString.
            EnumWrapper<TestType>.SetResourceManager(ZALNERO.DPOAE.DPSettingsUI.Properties.Resources.ResourceManager);

            // The left list always holds the two addable test types, whatever protocol is
            // selected.
            FillInTestTypes();
		}

		/// <summary>
		/// The selected protocol.
		/// </summary>
		public ProtocolSettings SelectedProtocol { get { return selectedProtocol; } }

		/// <summary>
		/// Runs once when the form is first shown. It loads the protocols, sets the name box style,
		/// hooks the check handler and fills the test list and button states.
		/// </summary>
		private void ProtocolSetupDialog_Load(object sender, EventArgs e)
		{
			initializing = true;			
			
            ReloadProtocols();

            // DropDownList lets the user only pick entries, so the name of a read-only protocol
            // cannot be typed over. DropDown allows renaming.
            if (selectedProtocol != null && selectedProtocol.ReadOnly)
            {
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            else
            {
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }

			// Subscribed before UpdateLayout adds the test items. Any ItemChecked raised while
			// they are added finds initializing true and leaves IsDirty alone.
			selectedListView.ItemChecked += SelectedListView_ItemChecked;

            // The flag is cleared before UpdateLayout, so the first item checks depend on
            // initializing alone.
            selectedProtocolChanging = false;
            UpdateLayout();
            initializing = false;
		}

		/// <summary>
		/// Copies an item's check state into its test's AutoRun and switches the icon (imageList1
		/// index 1 is the checked image, 0 the unchecked one). Only a real change counts as an
		/// edit. wasdirty compares before the write, so a check event that restates the current
		/// AutoRun value does not mark the dialog dirty.
		/// </summary>
		private void SelectedListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
            // Set while a protocol is removed, so refilling the list then writes nothing into the
            // tests.
            if (disregardListViewCheck) { return; }
			bool wasdirty = ((TestSettings)e.Item.Tag).CommonSettings.AutoRun != e.Item.Checked;
			((TestSettings)e.Item.Tag).CommonSettings.AutoRun = e.Item.Checked;
            e.Item.ImageIndex = e.Item.Checked ? 1 : 0;

            if (!initializing)
            { 
				// During a protocol switch the checks only mirror the loaded tests and are not
				// user edits.
				if (wasdirty && !selectedProtocolChanging)
				{
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Checks the name typed in the box against the selected protocol and, on success, stores
		/// the trimmed text as its Name. A refused rename writes the stored name back into the box.
		/// </summary>
		private bool ValidateCurrentProtocol()
		{
            // After the empty-name or duplicate-name failure sets validating, the next call fails
            // at once with no message, clears the flag and refocuses the box. The call after that
            // checks again.
            if (validating) 
            {
                validating = false; 
                selectedProtocolComboBox.Focus(); 
                return false;
            }

            // Unlike ValidateSelectedProtocol, a null protocol fails here, so OK and Apply stop
            // while no protocol is selected.
            if (selectedProtocol == null)
            {
                return false;
            }

            if (selectedProtocolComboBox.Text.Trim().Length == 0)
			{
                MessageBox.Show(this, Properties.Resources.EmptyText, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                validating = true;
                selectedProtocolComboBox.Focus();
				return false;
			}

            // The duplicate check covers only stored protocols, and only while no deletion is
            // pending. New protocols are checked for duplicate names in ValidateSelectedProtocol.
            if (ProtocolSettingsCollection.Instance().CheckProtocolNameExist(selectedProtocolComboBox.Text.Trim(), selectedProtocol.Guid) && 
                !selectedProtocol.IsNew &&
                !deletedProtocol)
            {
                MessageBox.Show(this, Properties.Resources.NameExists, DPStatic.MessageCaption, MessageBoxButtons.OK);
                selectedProtocolComboBox.Text = selectedProtocol.Name;
                validating = true;
                selectedProtocolComboBox.Focus();
                return false;
            }

            // A new protocol has an empty Name, so its first name is taken without a prompt. Any
            // other change of text counts as a rename.
            if (selectedProtocolComboBox.Text.Trim() != selectedProtocol.Name && selectedProtocol.Name.Length > 0)
			{
				// Factory protocols keep their name: the box is reset with no chance to confirm.
				if (selectedProtocol.FactoryProtocol)
				{
					MessageBox.Show(this, Properties.Resources.String_FactoryProtocolName, DPStatic.MessageCaption, MessageBoxButtons.OK);
                    selectedProtocolComboBox.Text = selectedProtocol.Name;
					return false;
				}

				DialogResult dr = MessageBox.Show(this, String.Format(Properties.Resources.ChangeProtocolName, selectedProtocol.Name, selectedProtocolComboBox.Text.Trim()), DPStatic.MessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				
                // Any answer other than Yes, including closing the message box, restores the old
                // name.
                if (dr != DialogResult.Yes)
				{
                    selectedProtocolComboBox.Text = selectedProtocol.Name;
					return false;
				}
			}
            // Example: a typed "  Screen " is stored and shown as "Screen", so the box and the
            // protocol hold the same text.
            selectedProtocol.Name = selectedProtocolComboBox.Text.Trim();
            selectedProtocolComboBox.Text = selectedProtocol.Name;

            return true;
		}

        /// <summary>
        /// Writes the flag straight into the selected protocol without marking it dirty.
        /// DisplayLogic then enables or disables the editing buttons to match.
        /// </summary>
        private void checkBoxReadonly_CheckedChanged(object sender, EventArgs e)
        {
            selectedProtocol.ReadOnly = checkBoxReadonly.Checked;
            
            DisplayLogic();
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so Alt+Home reaches the form from any control
        /// and shows or hides the read-only check box.
        /// </summary>
        private void ProtocolSetupDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt && e.KeyCode == Keys.Home)
            {
                checkBoxReadonly.Visible = !checkBoxReadonly.Visible;
            }
        }

        private void settingsButton_Click(object sender, System.EventArgs e)
        {
            // Clicks by the right or middle mouse button are ignored. Calls with a null e, as
            // FormClosing passes, or with plain EventArgs pass through. The other button handlers
            // repeat this check.
            if (e!=null) 
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }
            
            // The settings button is disabled with no protocol, but a double-click in the test
            // list calls this handler directly.
            if (selectedProtocol == null)
            {
                return;
            }

            TestSettings selectedTest = null;
            if (selectedListView.SelectedItems.Count == 1)
            {
                selectedTest = (TestSettings)selectedListView.SelectedItems[0].Tag;
            }


            // SettingsDialog edits a clone. selectedProtocol takes the clone only when that dialog
            // returns OK, so Cancel leaves the shown protocol as it was.
            ProtocolSettings deepCopy = (ProtocolSettings)selectedProtocol.Clone();

            using (SettingsDialog settDlg = new SettingsDialog(deepCopy, selectedTest, false))
            {
                if (settDlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                selectedProtocol = deepCopy;

                // The OR only raises the dirty state and never clears earlier edits.
                IsDirty |= settDlg.IsDirty;
                
                // Rebuilt because selectedProtocol is now another object. The item that was
                // selected before is then selected again if a list item still holds that same test
                // object.
                AddTestsToList();
                SetSelectedTest(selectedTest);
            }
		}

		private void addButton_Click(object sender, System.EventArgs e)
		{
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // Nothing happens unless at least one test type is picked and a protocol is selected.
            if (testSelectionListView.SelectedItems.Count == 0 || selectedProtocol == null)
			{
				return;
			}

			// Each picked type adds one test, and its Tag holds the TestType as an int (see
			// FillInTestTypes). CreateTestName numbers repeats, e.g. a second test of a type is
			// named "<type> (2)".
			foreach(ListViewItem item in testSelectionListView.SelectedItems)
			{
                if ((int)item.Tag == (int)TestType.DPGram) // TEOAE
                {
                    EnumWrapper<TestType> tt = new EnumWrapper<TestType>(TestType.DPGram);
                    selectedProtocol.Tests.Add(new TestSettings(TestType.DPGram) { TestName = CreateTestName(tt.ToString())});
                }
                else if ((int)item.Tag == (int)TestType.DPIO) // DPG
                {
                    EnumWrapper<TestType> tt = new EnumWrapper<TestType>(TestType.DPIO);
                    selectedProtocol.Tests.Add(new TestSettings(TestType.DPIO) { TestName = CreateTestName(tt.ToString())});
                }
			}

 			// The test list is rebuilt from selectedProtocol.Tests, so the new tests appear in
 			// order at the end.
 			AddTestsToList();
			IsDirty = true;
			DisplayLogic();
		}

		private void newButton_Click(object sender, System.EventArgs e)
		{
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // Unsaved edits must be discarded first. If the prompt is cancelled, nothing is
            // created.
            if (!CheckforChangesPromptAndReload())
            {
                return;
            }

            // The current protocol must have configured tests and a name before the user may leave
            // it.
            if (!ValidateSelectedProtocol(false)) 
            { 
				return; 
			}

            selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
 			
			// Yes copies the shown protocol. No, or no protocol selected, starts an empty protocol
			// whose name the user types into the box.
			if (selectedProtocol != null && MessageBox.Show(Properties.Resources.String_CopyProtocol, DPStatic.MessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				ProtocolSettings newProt = (ProtocolSettings)selectedProtocol.Clone();

				// The copy gets its own Guid and the user-defined flags, so it is stored as a
				// separate user protocol. The resource suffix is appended to its name.
				newProt.Guid = Guid.NewGuid();
				newProt.FactoryProtocol = false;
                newProt.Temporary = false;
                newProt.ReadOnly = false;
                newProt.Region = RegionCode.UserDefined;

				newProt.Name += Properties.Resources.String_Copy;
                newProt.IsNew = true;
				AddProtocol(newProt);
			}
			else
			{
				ProtocolSettings newProt = new ProtocolSettings();
                newProt.IsNew = true;
                newProt.FactoryProtocol = false;
                newProt.Name = "";
				AddProtocol(newProt);
			}

            // Focus goes to the name box so the new protocol can be named at once.
            selectedProtocolComboBox.Focus();

			IsDirty = true;
			UpdateLayout();
            // Records the new row as the one a declined switch returns to.
            previousProtocolIndex = selectedProtocolComboBox.SelectedIndex;
        }

		
		/// <summary>
		/// Appends the protocol to the box and selects it. The collection learns of it only on OK
		/// or Apply through UpdateGlocalProtocolList. Setting SelectedItem from code does not raise
		/// SelectionChangeCommitted, so callers refresh the test list themselves.
		/// </summary>
		private void AddProtocol(ProtocolSettings newProtocol)
		{
			selectedProtocol = newProtocol;
			selectedProtocolComboBox.Items.Add(selectedProtocol);
			selectedProtocolComboBox.SelectedItem = selectedProtocol;
		}

		/// <summary>
		/// Removes the selected protocol from the box only. The stored list drops it when OK or
		/// Apply merges the box back.
		/// </summary>
		private void removeProtocolButton_Click(object sender, System.EventArgs e)
		{
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }
 
            if (selectedProtocol == null)
			{
				return;
			}

            // Factory protocols cannot be removed.
            if(selectedProtocol.FactoryProtocol)
			{
				return;			
			}

			// Matched by Guid. The break leaves the loop before the enumerator would see the
			// changed Items collection.
			foreach (ProtocolSettings ps in selectedProtocolComboBox.Items)
			{
                if (ps.Guid == selectedProtocol.Guid)
				{
                    selectedProtocolComboBox.Items.Remove(ps);
					break;
				}
			}
			
			// With selectedProtocol null, UpdateLayout selects the first remaining protocol, or
			// none if the box is empty.
			selectedProtocol = null;

            disregardListViewCheck = true;
			UpdateLayout();

            // Other pending edits are dropped. deletedProtocol now marks the change, and Apply and
            // OK are enabled here, since IsDirty is bypassed.
            isDirty = false;
            buttonApply.Enabled = true;
            buttonOk.Enabled = true;

            deletedProtocol = true;

            disregardListViewCheck = false;
		}

		/// <summary>
		/// Writes the selected protocol, plus its print template when there is one, to a gzip .dp
		/// file. The button is disabled when no protocol is selected.
		/// </summary>
		private void exportButton_Click(object sender, System.EventArgs e)
		{
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            string exportName = selectedProtocol.Name;
            bool readOnly = selectedProtocol.ReadOnly;

            try
			{
                // A name that cannot be a file name falls back to the Guid in "N" form: 32 hex
                // digits without hyphens.
                if(!PathMethods.IsValidFilename(exportName))
				{
                    exportName = selectedProtocol.Guid.ToString("N");
				}

                // Yes exports the protocol as read-only. The flag is set only for writing the
                // file, and the finally block restores it, even when the save dialog is cancelled.
                if (MessageBox.Show(this, Properties.Resources.ReadOnlyFile, DPStatic.MessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    selectedProtocol.ReadOnly = true;
                }

                // Temporary is cleared and is not restored afterwards.
                selectedProtocol.Temporary = false;

				// save settings and print template
                SaveFileDialog sfd = new SaveFileDialog();
				sfd.OverwritePrompt = true;
                sfd.Filter = String.Format("{0} (*.dp)|*.dp", Properties.Resources.DpFiles);
				sfd.AddExtension = true;
                sfd.FileName = exportName;
				sfd.ValidateNames = true;

				if (sfd.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}

                // The file holds the protocol XML, then the separator and the template text if
                // there is one. importButton_Click splits it on the same separator.
                StringBuilder content = new StringBuilder();
                
                content.Append(selectedProtocol.GetXml());

                // add the template
                // to identify it we need a suite control
                // otherwise no printhandlers
                IPrintWizard pr = LogicManager.Instance().SuiteControl.GetInterface<IPrintWizard>();
                // The template is written only when a print wizard exists and the protocol names a
                // template.
                if (pr != null && selectedProtocol.PrintTemplateID.Length > 0)
                {
                    content.Append(separator);
                    content.Append(pr.GetTemplate(selectedProtocol.PrintTemplateID));
                }

                Compress(content.ToString(), sfd.FileName);
            }
			catch
            {
                // Any failure in naming, writing or compressing ends here with the name as shown.
                MessageBox.Show(this, Properties.Resources.ErrorSavingFile + exportName, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
            finally
            {
                selectedProtocol.ReadOnly = readOnly;
            }
		}

		private void importButton_Click(object sender, System.EventArgs e)
		{
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // Unsaved edits must be discarded before a protocol is imported.
            if (!CheckforChangesPromptAndReload())
            {
                return;
            }

            OpenFileDialog importFileDialog = new OpenFileDialog();
            // dpFileExtension starts the dialog with "*.dp" as its file name pattern.
            importFileDialog.FileName = "*" + dpFileExtension;
            importFileDialog.Filter = String.Format("{0} (*.dp)|*.dp", Properties.Resources.DpFiles);
			importFileDialog.Multiselect = false;
			importFileDialog.CheckFileExists = true;
			importFileDialog.FilterIndex = 1;
			importFileDialog.RestoreDirectory = true;

			if (importFileDialog.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}

            // Checks again that the chosen file exists before opening it.
            if (!File.Exists(importFileDialog.FileName))
            {
                MessageBox.Show(this, Properties.Resources.Information, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string templateContent;
            ProtocolSettings ps;

            try
			{
                string content = Decompress(importFileDialog.FileName);
                // The separator has no regex metacharacters, so the split is literal. Part 0 is
                // the protocol XML, part 1 the template, and any further parts are ignored.
                string[] protocolContent = Regex.Split(content, separator);

                templateContent = protocolContent.Length > 1 ? protocolContent[1] : "";

                string protocolText = protocolContent[0];


				// A null result ends the import with no message.
				ps = Serializer<ProtocolSettings>.LoadFromString(protocolText);
				if (ps == null)
				{
					return;
				}

				// A fresh Guid means an import never replaces an existing protocol. A clashing
				// name is caught by ValidateSelectedProtocol when the import is saved.
				ps.IsNew = true;
                ps.Guid = Guid.NewGuid();
			}
			catch
            {
                MessageBox.Show(this, Properties.Resources.ErrorImportingFile, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
			}

            // A read-only protocol cannot be renamed in this dialog, so it is refused when its
            // trimmed name is already in the box.
            if (ps.ReadOnly)
            {
                if (ProtocolExists(ps))
                {
                    MessageBox.Show(String.Format(Properties.Resources.String_ImportreadOnly, ps.Name), DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            // Factory protocols are refused.
            if (ps.FactoryProtocol)
            {
                MessageBox.Show(this, Properties.Resources.ProtocolIsFactory, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The name box takes the imported protocol's style, as a pick gives it.
            selectedProtocolComboBox.DropDownStyle = ps.ReadOnly ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            // The imported protocol goes into the box only. It reaches the stored list on OK or
            // Apply.
            AddProtocol(ps);

            // Add the template
            IPrintWizard pr = LogicManager.Instance().SuiteControl.GetInterface<IPrintWizard>();
            // The template goes to the print wizard at once, whether the dialog later ends with OK
            // or Cancel.
            if (pr != null && templateContent.Length > 0)
            {
                pr.AddTemplate(templateContent);
            }
			IsDirty = true;
			UpdateLayout();
            // Keeps the imported protocol as the one to return to if a later switch is declined.
            previousProtocolIndex = selectedProtocolComboBox.SelectedIndex;
		}


		/// <summary>
		/// Moves the selected test one place up in the list, then rebuilds Tests from the list
		/// order so both keep the same sequence. Example: A, B, C with C selected becomes A, C, B.
		/// </summary>
		private void upButton_Click(object sender, System.EventArgs e)
		{
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            if (selectedProtocol == null || selectedListView.SelectedItems.Count == 0)
			{
				return;
			}

			int ind = selectedListView.SelectedIndices[0];

			// The top item cannot move up.
			if (ind <= 0)
			{
				return;
			}

			ListViewItem item = selectedListView.SelectedItems[0];

            selectedListView.Items.RemoveAt(ind);
			selectedListView.Items.Insert(ind - 1, item);

            selectedProtocol.Tests.Clear();
			
            foreach (ListViewItem i in selectedListView.Items)
			{
                selectedProtocol.Tests.Add((TestSettings)i.Tag);
			}

			// Selects the moved item and marks the dialog dirty in one statement.
			IsDirty = item.Selected = true;
		}

		/// <summary>
		/// Moves the selected test one place down in the list, then rebuilds Tests from the list
		/// order.
		/// </summary>
		private void downButton_Click(object sender, System.EventArgs e)
		{
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            if (selectedProtocol == null || selectedListView.SelectedItems.Count == 0)
			{
				return;
			}

			int ind = selectedListView.SelectedIndices[0];

			// The last item cannot move down.
			if (ind >= selectedListView.Items.Count - 1)
			{
				return;
			}

			ListViewItem item = selectedListView.SelectedItems[0];

			selectedListView.Items.RemoveAt(ind);
			selectedListView.Items.Insert(ind + 1, item);
            
			selectedProtocol.Tests.Clear();
			
			foreach (ListViewItem i in selectedListView.Items)
			{
                selectedProtocol.Tests.Add((TestSettings)i.Tag);
			}
			
			IsDirty = item.Selected = true;
		}

		/// <summary>
		/// Removes the selected test from the protocol by reference and from the list by index.
		/// </summary>
		private void removeTestButton_Click(object sender, System.EventArgs e)
		{
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            if (selectedProtocol == null || selectedListView.SelectedItems.Count == 0)
			{
				return;
			}

			int index = selectedListView.SelectedIndices[0];

            if (index > selectedListView.Items.Count - 1)
			{
				return;
			}

            // Tests loses the object the item holds, so the list and Tests stay in step.
            selectedProtocol.Tests.Remove((TestSettings)selectedListView.SelectedItems[0].Tag);

			selectedListView.Items.RemoveAt(index);

			IsDirty = true;
			// DisplayLogic disables the settings button once the last test is gone.
			DisplayLogic();
		}

		/// <summary>
		/// Lets the print wizard pick a template for the selected protocol and stores the new
		/// template ID.
		/// </summary>
		private void printWizardButton_Click(object sender, System.EventArgs e)
		{
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            IPrintWizard interf = LogicManager.Instance().SuiteControl.GetInterface<IPrintWizard>();
            // Without a print wizard there is no template to choose; export and import skip the
            // template alike.
            if (interf == null)
            {
                return;
            }

            // squirrel away old ID in case the user cancels the PW
            string id = selectedProtocol.GeneralProtocolSettings.PrintTemplateID;
            // The wizard opens with the protocol's current template.
            interf.TemplateId = id;

            interf.Print(PrintMode.SelectTemplate);

            // see if it changed
            if (id == interf.TemplateId)
            {
                return;
            }

            selectedProtocol.GeneralProtocolSettings.PrintTemplateID = interf.TemplateId;

            // The dialog becomes dirty only when the wizard returned a different ID.
            IsDirty = true;
		}

        private void buttonCancel_Click(object sender, System.EventArgs e)
		{
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // The constructor clears this button's DialogResult, so the form closes only with the
            // Cancel set here; No sets None and keeps the form open. The flag comes first, as Mono
            // raises FormClosing as soon as DialogResult is set.
            closebuttonpressed = true;
            // The prompt appears only when edits or a deletion are pending. Otherwise the dialog
            // cancels at once.
            if (IsDirty || deletedProtocol)
			{
                switch (MessageBox.Show(this, Properties.Resources.AreYouSureCancel, DPStatic.MessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					case DialogResult.Yes:
                        DialogResult = DialogResult.Cancel;
                        {
                            // Clearing IsDirty also disables Apply and OK.
                            IsDirty = false;
                        }
						break;

					case DialogResult.No:
						DialogResult = DialogResult.None;
						break;
				}
			}
            else
                DialogResult = DialogResult.Cancel;
        }

        private void buttonOk_Click(object sender, System.EventArgs e)
		{
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // With nothing pending the dialog returns OK at once, without validation or saving.
			if (!isDirty && !deletedProtocol)
			{
                closebuttonpressed = true;
                DialogResult = DialogResult.OK;
				return;
			}

            // Order matters: test checks first, then the name, then the global list is updated and
            // saved. Any failure returns before isDirty is cleared, with DialogResult None, so the
            // dialog stays open for the correction.
            if (!ValidateSelectedProtocol(true)) { return; }
            // ValidateSelectedProtocol returns true for a null protocol, so
            // ValidateCurrentProtocol is the check that stops OK while no protocol is selected.
            if (!ValidateCurrentProtocol()) { return; }
            UpdateGlocalProtocolList();

            // A failed save keeps the dialog open with no message. The collection has already been
            // updated by then.
            if (!ProtocolSettingsCollection.Instance().Save())
            {                
                return;
            }

            // Mono raises FormClosing as soon as DialogResult is set, so the flag that spares OK
            // the cancel prompt is set first.
            closebuttonpressed = true;
            DialogResult = DialogResult.OK;
            isDirty = false;
            // Only reached with a protocol selected, because ValidateCurrentProtocol fails on
            // null.
            selectedProtocol.IsNew = false;
        }

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
            if (e != null)
            {
                if (e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // Apply does nothing while there is nothing to save.
            if (!isDirty && !deletedProtocol)
            {
                return;
            }

            // The same order as OK, except that the box is reloaded before saving.
            if (!ValidateSelectedProtocol(true)) { return; }
            if (!ValidateCurrentProtocol()) { return; }
            UpdateGlocalProtocolList();
            // Rebuilds the box from the updated collection and selects the last-selected protocol,
            // so selectedProtocol becomes a new list entry.
            ReloadProtocols();

            if( ! ProtocolSettingsCollection.Instance().Save())
            {
                // Unlike OK, a failed save is reported as a read-only file.
                MessageBox.Show(this, Properties.Resources.String_FileIsReadOnly, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            selectedProtocol.IsNew = false;
            isDirty = false;
            deletedProtocol = false;
            // The tests, buttons and the row a declined switch returns to follow the protocol the
            // box shows, as a pick of it loads them.
            selectedProtocolComboBox_SelectionChangeCommitted(null, null);

            DisplayLogic();

            // Only Apply is disabled; OK keeps its state.
            buttonApply.Enabled = false;
		}

        /// <summary>
        /// Fills the combo box from the visible protocols and selects the last selected one by
        /// Guid, or the first one when it is not found. The protocol shown is the box's copy, so
        /// its edits reach the stored protocols only on OK or Apply. An empty list leaves nothing
        /// selected.
        /// </summary>
        private void ReloadProtocols()
        {
            List<ProtocolSettings> protocolList = ProtocolSettingsCollection.Instance().GetVisibleProtocolsListClone();
            // Only this protocol's Guid is used. If the list is not empty, selectedProtocol is
            // replaced further down by the list entry with that Guid.
            selectedProtocol = ProtocolSettingsCollection.Instance().GetLastSelectedSettings();

            if (protocolList.Count > 0)
            {
                // Removes any DropDownList style a read-only protocol set. Callers set the style
                // again afterwards.
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }

			selectedProtocolComboBox.Items.Clear();
            int index = 0;
            // Stays 0 when no entry matches. Example: three protocols with the last-selected Guid
            // on the second give index 1. With duplicate Guids, the last match wins.
            int foundIndex = 0;
			foreach (ProtocolSettings ps in protocolList)
			{
                selectedProtocolComboBox.Items.Add(ps);

                if ((selectedProtocol != null) && (ps.Guid == selectedProtocol.Guid))
                {
                    foundIndex = index;
                }
                index++;
            }
            if (protocolList.Count > 0)
            {
                selectedProtocolComboBox.SelectedIndex = foundIndex;
                selectedProtocol = protocolList[foundIndex];
            }
        }

        /// <summary>
        /// Compares trimmed names case-sensitively, against the protocols in the box only.
        /// </summary>
        private bool ProtocolExists(ProtocolSettings ps)
        {
            foreach (ProtocolSettings loopPs in selectedProtocolComboBox.Items)
            {
                if (loopPs.Name.Trim() == ps.Name.Trim())
                {
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// Double-clicking a test type adds it only when adding is allowed for the selected
		/// protocol.
		/// </summary>
		private void testSelectionListView_DoubleClick(object sender, System.EventArgs e)
		{
            if (addButton.Enabled)
            {
                addButton_Click(sender, e);
            }
		}

		/// <summary>
		/// Opens the settings of the selected test, even when settingsButton is disabled.
		/// </summary>
		private void selectedListView_DoubleClick(object sender, System.EventArgs e)
		{
			settingsButton_Click(sender, e);
		}

		/// <summary>
		/// Row a declined protocol switch returns to. It is -1 until a switch, new or import
		/// records one.
		/// </summary>
		private int previousProtocolIndex = -1;

		/// <summary>
		/// Runs when the user picks a protocol in the box, and from Apply with null arguments.
		/// Example: while index 0 is dirty, picking 2 prompts; OK discards the edits, and the
		/// reload resets the box to 0, so newIndex puts back 2; Cancel returns to
		/// previousProtocolIndex.
		/// </summary>
		private void selectedProtocolComboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			if (isDirty)
			{
                int newIndex = selectedProtocolComboBox.SelectedIndex;

                if (!CheckforChangesPromptAndReload())
                {
                    selectedProtocolComboBox.SelectedIndex = previousProtocolIndex;
                    selectedProtocolComboBox.Focus();
                    return;
                }

                selectedProtocolComboBox.SelectedIndex = newIndex;
 			}

			// Keeps the item checks raised while the new protocol's tests are listed from marking
			// the dialog dirty.
			selectedProtocolChanging = true;

			try
			{
                if (selectedProtocolComboBox.SelectedIndex == -1) // when removing a protocol
				{ return; }


				// The protocol being left must pass the test checks, otherwise the box reverts to
				// it.
				if (!ValidateSelectedProtocol(false)) 
				{ 
					selectedProtocolComboBox.SelectedItem = selectedProtocol; 
					return; 
				}

                selectedProtocol = (ProtocolSettings)selectedProtocolComboBox.SelectedItem;
				// Tests can be added to any protocol except a factory one; DisplayLogic may then
				// narrow this further.
				addButton.Enabled = !selectedProtocol.FactoryProtocol;
 				AddTestsToList();
				DisplayLogic();
            }
			finally
			{
				selectedProtocolChanging = false;
			}

			previousProtocolIndex = selectedProtocolComboBox.SelectedIndex;

            if (selectedProtocol.ReadOnly)
            {
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            else
            {
                selectedProtocolComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }
		}
		
		#region auxillary functions

		/// <summary>
		/// True when any DPGram test has no frequencies or any DPIO test has no levels. False when
		/// no protocol is selected.
		/// </summary>
		private bool HasUnconfiguredTests()
		{
			bool hasUnconfiguredTest = false;

			if (selectedProtocol != null)
			{
				foreach (TestSettings test in selectedProtocol.Tests)
				{
                    if (
                        (test.CommonSettings.Frequencies.Count == 0 && test.CommonSettings.TestType == TestType.DPGram)
                        ||
                        (test.CommonSettings.Levels.Count == 0 && test.CommonSettings.TestType == TestType.DPIO)
                        )
					{
						hasUnconfiguredTest = true;

						break;
					}
				}
			}

			return hasUnconfiguredTest;
		}

		/// <summary>
		/// Appends the first free " (n)" suffix, compared case-insensitively. Example: with "X" and
		/// "X (2)" present, count 1 and 2 clash, 3 is free, count ends at 4 and the result is "X
		/// (3)". With no clash the name stays bare.
		/// </summary>
		private string CreateTestName(string suggestion)
		{
			int count = 1;
			bool duplicateFound = true;

			while (duplicateFound)
			{
				duplicateFound = false; // We assume this is unique

				foreach (TestSettings ts in selectedProtocol.Tests)
				{
                    if(ts.TestName.ToLower() == (suggestion.ToLower() + (count > 1 ? " (" + count + ")" : "")))
					{
						duplicateFound = true; // We found a dupe!
						break; // Break out
					}
				}			
				count++;
			}

			suggestion += (count - 1 > 1 ? " (" + (count - 1) + ")" : "");

			return suggestion;
		}		

		/// <summary>
		/// The order matters: choose a protocol, list its tests, then set the buttons, which depend
		/// on both.
		/// </summary>
		private void UpdateLayout()
		{
			SetSelectedProtocol();

			AddTestsToList();
			
			DisplayLogic();
		}

        /// <summary>
        /// Does nothing while a protocol is selected. Otherwise it selects the first protocol in
        /// the box, or clears the selection when the box is empty.
        /// </summary>
        private void SetSelectedProtocol()
		{
			if (SelectedProtocol != null)
			{
				return;
			}
			
            if (selectedProtocolComboBox.Items.Count > 0)
			{
                selectedProtocolComboBox.SelectedIndex = 0;
                selectedProtocol = (ProtocolSettings)selectedProtocolComboBox.SelectedItem;
			}
            else
            {
                selectedProtocolComboBox.SelectedIndex = -1;
            }
		}

		/// <summary>
		/// Matches by reference, so only an item holding that same TestSettings object is selected.
		/// A null argument selects nothing.
		/// </summary>
		private void SetSelectedTest(TestSettings settings)
		{
			foreach (ListViewItem item in selectedListView.Items)
			{
				if (settings == item.Tag)
				{
					item.Selected = true;
				}
			}
		}

        #region GUI population
        
        /// <summary>
        /// Lists the selected protocol's tests in order and selects the first one. With no
        /// protocol, the list is left empty.
        /// </summary>
        private void AddTestsToList()
		{
			selectedListView.Items.Clear();

			if (selectedProtocol == null)
			{
				return;
			}

			foreach (TestSettings test in selectedProtocol.Tests)
			{
				AddTestToListView(test);
			}

			if (selectedProtocol.Tests.Count > 0)
			{
                selectedListView.SelectedIndices.Add(0);
			}
		}

		private void AddTestToListView(TestSettings test)
		{
			// Put it in the list
			string name = test.TestName;
			
			// The suffix shows only when both levels and frequencies are empty.
			// HasUnconfiguredTests applies a per-type rule, so a test can fail validation without
			// this label.
			if (test.CommonSettings.Levels.Count == 0 && test.CommonSettings.Frequencies.Count == 0)
			{
                name += " (" + Properties.Resources.Unconfigured + ")";
			}

            // The check box and icon both show AutoRun, using the same index rule as
            // SelectedListView_ItemChecked.
            ListViewItem newItem = new ListViewItem(name) { Tag = test, Checked = test.CommonSettings.AutoRun, ImageIndex = (test.CommonSettings.AutoRun) ? 1 : 0, ToolTipText = Properties.Resources.AutoRun };

            selectedListView.Items.Add(newItem);
		}

        #endregion

        /// <summary>
        /// Enables the buttons for the selected protocol. With none, everything except import and
        /// new is disabled.
        /// </summary>
        private void DisplayLogic()
        {
            if (selectedProtocol == null)
            {
                exportButton.Enabled = false;
                settingsButton.Enabled = false;
                removeProtocolButton.Enabled = false;
                printWizardButton.Enabled = false;
                upButton.Enabled = downButton.Enabled = false;
                addButton.Enabled = removeTestButton.Enabled = false;
                
                return;
            }

            // Setting Checked raises CheckedChanged only when the value changes. That handler
            // writes the same value back and runs this method once more.
            checkBoxReadonly.Checked = selectedProtocol.ReadOnly;
            // Read-only and factory protocols allow no test editing and no template change.
            printWizardButton.Enabled = upButton.Enabled = downButton.Enabled = addButton.Enabled = removeTestButton.Enabled = !selectedProtocol.ReadOnly && !selectedProtocol.FactoryProtocol;
            importButton.Enabled = LicenseHolder.Instance().HasLicenseToImportTemplateData;
            // Export and removal also need a protocol that has been saved at least once. Import
            // and export also depend on the license.
            exportButton.Enabled = LicenseHolder.Instance().HasLicenseToExportTemplateData && !selectedProtocol.FactoryProtocol && !selectedProtocol.IsNew ;
            removeProtocolButton.Enabled = !selectedProtocol.FactoryProtocol && !selectedProtocol.IsNew;
            // Settings stay available for any listed test, so read-only protocols can still open
            // SettingsDialog.
            settingsButton.Enabled = selectedListView.Items.Count > 0;
        }

		/// <summary>
		/// Tags hold the TestType as an int, and addButton_Click compares these ints.
		/// </summary>
		private void FillInTestTypes()
		{
            EnumWrapper<TestType> test = new EnumWrapper<TestType>(TestType.DPGram);
            ListViewItem newItem = new ListViewItem(test.ToString()) { Tag = (int)TestType.DPGram };
            testSelectionListView.Items.Add(newItem);

            test = new EnumWrapper<TestType>(TestType.DPIO);
            newItem = new ListViewItem(test.ToString()) { Tag = (int)TestType.DPIO };
            testSelectionListView.Items.Add(newItem);
		}

        /// <summary>
        /// Checks the tests and the typed name of the selected protocol, showing a message on the
        /// first failure. No protocol counts as valid.
        /// </summary>
        private bool ValidateSelectedProtocol(bool saving)
        {
            if (selectedProtocol == null)
            {
                return true;
            }

            if (selectedProtocol.Tests.Count == 0)
            {
                MessageBox.Show(this, Properties.Resources.AddTest, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            if (HasUnconfiguredTests())
            {
                MessageBox.Show(this, Properties.Resources.UnconfiguredTests, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (TestContainesIlligalValues())
            {
                MessageBox.Show(this, Properties.Resources.IlligalDPIOSettings, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (selectedProtocolComboBox.Text.Trim().Length == 0)
            {
                MessageBox.Show(this,Properties.Resources.EmptyText, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                selectedProtocolComboBox.Focus();
                return false;
            }

            // New protocols must not share a name with any stored protocol except themselves,
            // compared trimmed and case-insensitively. Example: " screen" clashes with "Screen".
            if (selectedProtocol.IsNew)
            {
                List<ProtocolSettings> list = ProtocolSettingsCollection.Instance().AllProtocols;
                foreach (ProtocolSettings ps in list)
                {
                    if (!ps.Equals(selectedProtocol))
                    {
                        if (ps.Name.ToLower().Trim() == selectedProtocolComboBox.Text.ToLower().Trim())
                        {
                            MessageBox.Show(this, Properties.Resources.NameExists, DPStatic.MessageCaption, MessageBoxButtons.OK);
                            selectedProtocolComboBox.Focus();
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// True when any level of a DPIO test is above DPIOControl.GetMaximal for that test's
        /// Frequency.Value. DPGram tests are not checked.
        /// </summary>
        private bool TestContainesIlligalValues()
        {
            if (selectedProtocol == null)
            {
                return false;
            }
            foreach (TestSettings test in selectedProtocol.Tests)
            {
                if (test.CommonSettings.TestType == TestType.DPIO)
                {
                    foreach (Level level in test.CommonSettings.Levels)
                    {
                        if (DPIOControl.GetMaximal(test.CommonSettings.Frequency.Value) < level.Value)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region compression and decompression
        /// <summary>
        /// Writes the text as UTF-8 through gzip. File.Create overwrites an existing file.
        /// leaveOpen is true, so the outer using closes the file after the gzip data is flushed.
        /// </summary>
        private static void Compress(string text, string fileName)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (Stream fs = File.Create(fileName))
            {
                using (GZipStream gzip = new GZipStream(fs, CompressionMode.Compress, true))
                {
                    gzip.Write(data, 0, data.Length);
                    gzip.Flush();
                    gzip.Close();
                }
            }
        }

        /// <summary>
        /// Reads back what Compress writes. StreamReader defaults to UTF-8, which matches the
        /// encoding Compress uses.
        /// </summary>
        private static string Decompress(string fileName)
        {
            using (Stream fs = File.OpenRead(fileName))
            {
                using (GZipStream gzip = new GZipStream(fs, CompressionMode.Decompress))
                {
                    using (StreamReader sr = new StreamReader(gzip))
                    {
                        String text = sr.ReadToEnd();
                        gzip.Close();
                        return text;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Closing in any other way, such as the title bar, goes through the Cancel prompt. OK and
        /// Cancel set closebuttonpressed first to skip it.
        /// </summary>
        private void ProtocolSetupDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!closebuttonpressed)
            {
                buttonCancel_Click(null, null);
            }
        }

        /// <summary>
        /// Returns false only when the user declines to discard edits. A pending deletion alone
        /// does not prompt.
        /// </summary>
        private bool CheckforChangesPromptAndReload()
        {
            if (isDirty)
            {
                if (MessageBox.Show(this, Properties.Resources.String_DiscardUnsavedSettings, DPStatic.MessageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return false;
                }

                // After the reload, the same protocol is selected again by Guid. A new protocol
                // that was never saved is not found, so the protocol ReloadProtocols chose stays
                // selected.
                Guid g = this.selectedProtocol.Guid;

                selectedProtocol = null;
                ReloadProtocols();

                int newIndex = -1;
                for (int i = 0; i < selectedProtocolComboBox.Items.Count; i++)
                {
                    ProtocolSettings ps = (ProtocolSettings)selectedProtocolComboBox.Items[i];
                    if (ps.Guid == g)
                    {
                        newIndex = i;
                        break;
                    }

                }
                if (newIndex > -1)
                {
                    selectedProtocolComboBox.SelectedIndex = newIndex;
                    selectedProtocol = (ProtocolSettings)selectedProtocolComboBox.SelectedItem;
                }
                // Cleared directly, so the Apply and OK button states are left unchanged.
                isDirty = false;
                deletedProtocol = false;
            }
            return true;
        }

        /// <summary>
        /// Merges the box into the collection. Box entries missing from the visible list are added,
        /// visible protocols missing from the box are removed, and the stored entry with the
        /// selected protocol's Guid is replaced by it. Matching uses ContainsProtocol.
        /// </summary>
        private void UpdateGlocalProtocolList()
        {
            ProtocolSettingsCollection collection = ProtocolSettingsCollection.Instance();
            List<ProtocolSettings> localCollectionSorted = collection.GetVisibleProtocolsListClone();
            List<ProtocolSettings> comboList = new List<ProtocolSettings>();

            foreach (ProtocolSettings ps in selectedProtocolComboBox.Items)
            {
                comboList.Add(ps);
                // find protocols in the combobox that are not in the section yet and add them.
                if (!collection.ContainsProtocol(localCollectionSorted, ps))
                {
                    ps.IsNew = false;
                    collection.Protocols.Add(ps);
                }
            }
            foreach (ProtocolSettings ps in localCollectionSorted)
            {
                // find protocols in the collection that have been removed from the combobox and remove them
                if (!collection.ContainsProtocol(comboList, ps))
                {
                    collection.Protocols.Remove(ps);
                }
            }

            // Set before the replacement, so the stored object is no longer marked new.
            selectedProtocol.IsNew = false;

            // update the edited protocol
            for (int i = 0; i < collection.Protocols.Count; i++)
            {
                if (collection.Protocols[i].Guid == selectedProtocol.Guid)
                {
                    collection.Protocols[i] = selectedProtocol;
                    break;
                }
            }
            // A factory protocol is not in Protocols; its tests, the part this dialog lets change,
            // are taken over into the stored one.
            ProtocolSettings stored = collection.FindProtocolByGuid(selectedProtocol.Guid);
            if (stored != null && stored.FactoryProtocol)
                stored.Tests = selectedProtocol.Tests;
        }
        /// <summary>
        /// Typing a name that differs from the stored one marks the dialog dirty. Typing the old
        /// name back does not clear it.
        /// </summary>
        private void selectedProtocolComboBox_TextUpdate(object sender, EventArgs e)
        {
            if (selectedProtocol.Name.Trim() != selectedProtocolComboBox.Text.Trim())
            {
                IsDirty = true;
            }
        }

        #region private variables

		/// <summary>
		/// Marker between the protocol XML and the template in a .dp file. It is written by export
		/// and split on by import.
		/// </summary>
		private const string separator = "<!--SEPARATOR-->";
        private const string dpFileExtension = ".dp";

		/// <summary>
		/// Protocol displayed in the combobox
		/// </summary>
		private ProtocolSettings selectedProtocol = null;

		// set to true if we have unsaved changes in the selected protocol
		private bool isDirty = false;

        /// <summary>
        /// True from construction until the end of the Load handler.
        /// </summary>
        private bool initializing = false;

        /// <summary>
        /// Set once OK or Cancel decides, so FormClosing does not run the Cancel prompt again.
        /// </summary>
        private bool closebuttonpressed = false;

        /// <summary>
        /// True while the selection change handler loads another protocol.
        /// </summary>
        private bool selectedProtocolChanging = false;

        /// <summary>
        /// Set after ValidateCurrentProtocol shows an empty-name or duplicate-name message. Its
        /// next call clears it.
        /// </summary>
        private bool validating = false;

        /// <summary>
        /// True while a removal is pending, until Apply or a discard. It lets OK, Apply and Cancel
        /// act as if edits were pending.
        /// </summary>
        private bool deletedProtocol = false; 

        /// <summary>
        /// Writing through this property also enables or disables Apply and OK. Code that writes
        /// isDirty directly leaves those buttons as they are.
        /// </summary>
        private bool IsDirty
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

        #endregion

        #region Disposing
            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                // Frees the designer container, including imageList1 and contextMenuStrip1.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
        #endregion

        /// <summary>
        /// True only while removeProtocolButton_Click refills the test list.
        /// </summary>
        private bool disregardListViewCheck = false;

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls, applies the localized resources and wires the events. The
        /// constructor then changes buttonCancel's DialogResult from the Cancel set here to None.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolSetupDialog));
            this.importButton = new ZenveNo.UI.Button();
            this.groupBox2 = new ZenveNo.UI.GroupBox();
            this.testSelectionListView = new ZenveNo.UI.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.selectedListView = new ZenveNo.UI.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.labelSelectedProtocol = new ZenveNo.UI.Label();
            this.removeTestButton = new ZenveNo.UI.Button();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.printWizardButton = new ZenveNo.UI.Button();
            this.downButton = new ZenveNo.UI.Button();
            this.upButton = new ZenveNo.UI.Button();
            this.settingsButton = new ZenveNo.UI.Button();
            this.groupBox3 = new ZenveNo.UI.GroupBox();
            this.checkBoxReadonly = new ZenveNo.UI.CheckBox();
            this.addButton = new ZenveNo.UI.Button();
            this.selectedProtocolComboBox = new ZenveNo.UI.ComboBox();
            this.exportButton = new ZenveNo.UI.Button();
            this.newButton = new ZenveNo.UI.Button();
            this.removeProtocolButton = new ZenveNo.UI.Button();
            this.buttonApply = new ZenveNo.UI.Button();
            this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.reflexDialogVersion2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.sweptProbeToneDialogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseDialog3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseDialog2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonOk = new ZenveNo.UI.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.buttonCancel = new ZenveNo.UI.Button();
            this.ImportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new ZenveNo.UI.ToolTip();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();

            this.importButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.importButton, "importButton");
            this.importButton.Name = "importButton";
            this.importButton.Click += new System.EventHandler(this.importButton_Click);

            this.groupBox2.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.testSelectionListView);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;

            resources.ApplyResources(this.testSelectionListView, "testSelectionListView");
            this.testSelectionListView.AllowDrop = true;
            this.testSelectionListView.AutoArrange = false;
            this.testSelectionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.testSelectionListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.testSelectionListView.FullRowSelect = true;
            this.testSelectionListView.HideSelection = false;
            this.testSelectionListView.LargeImageList = this.imageList1;
            this.testSelectionListView.Name = "testSelectionListView";
            this.testSelectionListView.Scrollable = false;
            this.testSelectionListView.ShowGroups = false;
            this.testSelectionListView.ShowItemToolTips = true;
            this.testSelectionListView.SmallImageList = this.imageList1;
            this.testSelectionListView.TileSize = new System.Drawing.Size(250, 22);
            this.testSelectionListView.UseCompatibleStateImageBehavior = false;
            this.testSelectionListView.DoubleClick += new System.EventHandler(this.testSelectionListView_DoubleClick);

            this.columnHeader2.Name = "columnHeader2";
            resources.ApplyResources(this.columnHeader2, "columnHeader2");

            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "UnCheck_green_16x16.png");
            this.imageList1.Images.SetKeyName(1, "Check_green_16x16.png");

            resources.ApplyResources(this.selectedListView, "selectedListView");
            this.selectedListView.AllowDrop = true;
            this.selectedListView.AutoArrange = false;
            this.selectedListView.CheckBoxes = true;
            this.selectedListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.selectedListView.DoubleClickDoesCheck = false;
            this.selectedListView.FullRowSelect = true;
            this.selectedListView.HideSelection = false;
            this.selectedListView.LargeImageList = this.imageList1;
            this.selectedListView.MultiSelect = false;
            this.selectedListView.Name = "selectedListView";
            this.selectedListView.ShowGroups = false;
            this.selectedListView.ShowItemToolTips = true;
            this.selectedListView.SmallImageList = this.imageList1;
            this.selectedListView.TileSize = new System.Drawing.Size(250, 22);
            this.toolTip1.SetToolTip(this.selectedListView, resources.GetString("selectedListView.ToolTip"));
            this.selectedListView.UseCompatibleStateImageBehavior = false;
            this.selectedListView.DoubleClick += new System.EventHandler(this.selectedListView_DoubleClick);

            this.columnHeader1.Name = "columnHeader1";
            resources.ApplyResources(this.columnHeader1, "columnHeader1");

            this.labelSelectedProtocol.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelSelectedProtocol.BorderWidth = 1F;
            resources.ApplyResources(this.labelSelectedProtocol, "labelSelectedProtocol");
            this.labelSelectedProtocol.Name = "labelSelectedProtocol";
            this.labelSelectedProtocol.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;

            this.removeTestButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.removeTestButton, "removeTestButton");
            this.removeTestButton.Name = "removeTestButton";
            this.removeTestButton.Click += new System.EventHandler(this.removeTestButton_Click);

            this.groupBox1.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.printWizardButton);
            this.groupBox1.Controls.Add(this.downButton);
            this.groupBox1.Controls.Add(this.upButton);
            this.groupBox1.Controls.Add(this.selectedListView);
            this.groupBox1.Controls.Add(this.removeTestButton);
            this.groupBox1.Controls.Add(this.settingsButton);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;

            this.printWizardButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.printWizardButton, "printWizardButton");
            this.printWizardButton.Name = "printWizardButton";
            this.printWizardButton.Click += new System.EventHandler(this.printWizardButton_Click);

            resources.ApplyResources(this.downButton, "downButton");
            this.downButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.downButton.Name = "downButton";
            this.downButton.Click += new System.EventHandler(this.downButton_Click);

            resources.ApplyResources(this.upButton, "upButton");
            this.upButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.upButton.Name = "upButton";
            this.upButton.Click += new System.EventHandler(this.upButton_Click);

            this.settingsButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.settingsButton, "settingsButton");
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);

            this.groupBox3.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.checkBoxReadonly);
            this.groupBox3.Controls.Add(this.addButton);
            this.groupBox3.Controls.Add(this.labelSelectedProtocol);
            this.groupBox3.Controls.Add(this.groupBox1);
            this.groupBox3.Controls.Add(this.importButton);
            this.groupBox3.Controls.Add(this.groupBox2);
            this.groupBox3.Controls.Add(this.selectedProtocolComboBox);
            this.groupBox3.Controls.Add(this.exportButton);
            this.groupBox3.Controls.Add(this.newButton);
            this.groupBox3.Controls.Add(this.removeProtocolButton);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;

            resources.ApplyResources(this.checkBoxReadonly, "checkBoxReadonly");
            this.checkBoxReadonly.ForeColor = System.Drawing.Color.White;
            this.checkBoxReadonly.Name = "checkBoxReadonly";
            this.checkBoxReadonly.UseVisualStyleBackColor = true;
            this.checkBoxReadonly.CheckedChanged += new System.EventHandler(this.checkBoxReadonly_CheckedChanged);

            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.addButton.Name = "addButton";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);

            this.selectedProtocolComboBox.AllowDrop = true;
            this.selectedProtocolComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.selectedProtocolComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.selectedProtocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            resources.ApplyResources(this.selectedProtocolComboBox, "selectedProtocolComboBox");
            this.selectedProtocolComboBox.Name = "selectedProtocolComboBox";
            this.selectedProtocolComboBox.SelectionChangeCommitted += new System.EventHandler(this.selectedProtocolComboBox_SelectionChangeCommitted);
            this.selectedProtocolComboBox.TextUpdate += new System.EventHandler(this.selectedProtocolComboBox_TextUpdate);

            this.exportButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.exportButton, "exportButton");
            this.exportButton.Name = "exportButton";
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);

            this.newButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.newButton, "newButton");
            this.newButton.Name = "newButton";
            this.newButton.Click += new System.EventHandler(this.newButton_Click);

            this.removeProtocolButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.removeProtocolButton, "removeProtocolButton");
            this.removeProtocolButton.Name = "removeProtocolButton";
            this.removeProtocolButton.Click += new System.EventHandler(this.removeProtocolButton_Click);

            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);

            this.reflexDialogVersion2ToolStripMenuItem.Name = "reflexDialogVersion2ToolStripMenuItem";
            resources.ApplyResources(this.reflexDialogVersion2ToolStripMenuItem, "reflexDialogVersion2ToolStripMenuItem");

            this.sweptProbeToneDialogToolStripMenuItem.Name = "sweptProbeToneDialogToolStripMenuItem";
            resources.ApplyResources(this.sweptProbeToneDialogToolStripMenuItem, "sweptProbeToneDialogToolStripMenuItem");

            this.pauseDialog3ToolStripMenuItem.Name = "pauseDialog3ToolStripMenuItem";
            resources.ApplyResources(this.pauseDialog3ToolStripMenuItem, "pauseDialog3ToolStripMenuItem");

            this.pauseDialog2ToolStripMenuItem.Name = "pauseDialog2ToolStripMenuItem";
            resources.ApplyResources(this.pauseDialog2ToolStripMenuItem, "pauseDialog2ToolStripMenuItem");

            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);

            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reflexDialogVersion2ToolStripMenuItem,
            this.pauseDialog2ToolStripMenuItem,
            this.pauseDialog3ToolStripMenuItem,
            this.sweptProbeToneDialogToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");

            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

            this.ImportFileDialog.FileName = "openFileDialog1";

            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;

            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProtocolSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProtocolSetupDialog_FormClosing);
            this.Load += new System.EventHandler(this.ProtocolSetupDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProtocolSetupDialog_KeyDown);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private ZenveNo.UI.Button importButton;
        private ZenveNo.UI.GroupBox groupBox2;
        private ZenveNo.UI.ListView testSelectionListView;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ImageList imageList1;
        private ZenveNo.UI.ListView selectedListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private ZenveNo.UI.Label labelSelectedProtocol;
        private ZenveNo.UI.Button removeTestButton;
        private ZenveNo.UI.Button addButton;
        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.Button printWizardButton;
        private ZenveNo.UI.Button downButton;
        private ZenveNo.UI.Button upButton;
        private ZenveNo.UI.Button settingsButton;
        private ZenveNo.UI.GroupBox groupBox3;
        public ZenveNo.UI.ComboBox selectedProtocolComboBox;
        private ZenveNo.UI.Button exportButton;
        private ZenveNo.UI.Button newButton;
        private ZenveNo.UI.Button removeProtocolButton;
        private ZenveNo.UI.Button buttonApply;
        private System.Windows.Forms.SaveFileDialog exportFileDialog;
        private System.Windows.Forms.ToolStripMenuItem reflexDialogVersion2ToolStripMenuItem;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ToolStripMenuItem sweptProbeToneDialogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauseDialog3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauseDialog2ToolStripMenuItem;
        private ZenveNo.UI.Button buttonOk;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private ZenveNo.UI.Button buttonCancel;
        private System.Windows.Forms.OpenFileDialog ImportFileDialog;
        private ZenveNo.UI.CheckBox checkBoxReadonly;
        private ZenveNo.UI.ToolTip toolTip1;
    }
}
