/*
 * Lets the user build a combined protocol from the protocols of several modules, one protocol per
 * module, and save it into mainData. The constructor builds the controls, tags each module's
 * ProtocolSelectControl, and fills the combos through LoadLists. Choosing an entry in the
 * combined-protocol combo sets combinedLogic.Master. combinedLogic then calls back
 * UpdateCurrentCombined to rebuild the test list and switch each module's buttons. The module
 * controls raise ProtocolAdded and ProtocolRemoved, which feed tests into combinedLogic. Apply,
 * OK, New, a combo change and closing with Cancel all lead through buttonApply_Click, which names,
 * applies, registers and saves the protocol.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenveNo.GeneralHardware.DeviceSync;
using ModuleId = ZenveNo.DatabaseInterface.ModuleId;
using ZenveNo.ModuleControlInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Logic;
using ZALNERO.Titan.SuiteData;
using ZALNERO.Titan.Suite.UI.Properties;
using ZALNERO.Titan.SuiteControls;

namespace ZALNERO.Titan.Suite.UI.CombinedProtocols
{
  /// <summary>
  /// Dialog for editing combined protocols. combinedLogic holds the protocol being edited as Master
  /// and raises events whenever its test list changes.
  /// </summary>
  public sealed class ProtocolManagerForm : GradientForm
  {
    /// <summary>
    /// Source of the module list, each module's protocols and the combined protocol list, and the
    /// object whose Save persists them after every Apply.
    /// </summary>
    private readonly MainData mainData;
    /// <summary>
    /// Used only by printWizardButton_Click to pick a print template for the protocol being edited.
    /// </summary>
    private readonly ZenveNo.PrintWizard.IPrintWizard printWizard;
    private System.ComponentModel.IContainer components;
    private ZenveNo.UI.Label label1;
    private ZenveNo.UI.Button button1;
    private ZenveNo.UI.GroupBox groupBox5;
    private ZenveNo.UI.ListView SelectionListView;
    private ZenveNo.UI.Label label2;
    private ZenveNo.UI.GroupBox groupBox6;
    private ZenveNo.UI.Button buttonUp;
    private ZenveNo.UI.Button buttonDown;
    private ZenveNo.UI.ListView listCurrentProtocols;
    private ZenveNo.UI.Button buttonDelete;
    private ZenveNo.UI.Button buttonNew;
    private ZenveNo.UI.GroupBox groupBox7;
    private ZenveNo.UI.ComboBox comboBoxCombinedProtocols;
    private ZenveNo.UI.Button buttonExport;
    private ZenveNo.UI.Button buttonImport;
    private ZenveNo.UI.Button button5;
    private ZenveNo.UI.Button button6;
    private ZenveNo.UI.ListBox listBox1;
    private ZenveNo.UI.Button button7;
    private ZenveNo.UI.ListView listView1;
    private ZenveNo.UI.Button buttonApply;
    private ZenveNo.UI.Button buttonOK;
    private ZenveNo.UI.Button buttonCancel;
    private ProtocolSelectControl protocolsDpoae;
    private ProtocolSelectControl protocolsImp;
    private ProtocolSelectControl protocolsAbris;
    private ZenveNo.UI.TableLayoutPanel tableLayoutPanelProtocols;
    private ProtocolSelectControl protocolsTeoae;
    private System.Windows.Forms.ColumnHeader columnHeaderName;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private ZenveNo.UI.Button printWizardButton;
    /// <summary>
    /// One instance serves the form for its whole life. Switching protocols replaces its Master,
    /// not the object, so the event handlers attached in LoadLists stay attached.
    /// </summary>
    readonly CombinedProtocolLogic combinedLogic = new CombinedProtocolLogic();

    public ProtocolManagerForm(MainData mainData, IPrintWizard printWizard)
      : base()
    {
      this.mainData = mainData;
      this.printWizard = printWizard;

      // Must run before the loop below, because GetProtocolControl returns the control fields and
      // these stay null until InitializeComponent creates them.
      InitializeComponent();
      DoubleBuffered = true;

      // Each selection control is tagged with its module. Modules for which GetProtocolControl
      // returns null get no control.
      foreach (IModule module in mainData.Modules)
      {
        ProtocolSelectControl selectControl = GetProtocolControl(module.ModuleId);
        if (selectControl != null)
        {
          selectControl.Tag = module;
        }
      }

      listCurrentProtocols.Items.Clear();
      // LoadLists appends to the combos without clearing them and attaches the combinedLogic
      // handlers with +=. A second call would therefore duplicate entries and make every list
      // change rebuild twice.
      LoadLists();
    }

    /// <summary>
    /// Fills each module's protocol combo from mainData.GetModuleProtocols and fills the
    /// combined-protocol combo from mainData.CombinedProtocols. It then connects combinedLogic to
    /// the form and opens the first combined protocol, if any.
    /// </summary>
    internal void LoadLists()
    {
      foreach (IModule module in mainData.Modules)
      {
        if (module.ModuleId == ZenveNo.DatabaseInterface.ModuleId.None)
          continue;

        ProtocolSelectControl protocolSelect = GetProtocolControl(module.ModuleId);
        if (protocolSelect != null)
        {//add the protocols
          foreach (CombinedProtocol protocol in mainData.GetModuleProtocols(module.ModuleId))
          {
            // Each module protocol is wrapped in a CombinedProtocol, and the combo lists the
            // protocol of its first test. That wrapper must therefore hold at least one test.
            Protocol prot = protocol.Tests.First.Value.Protocol;
            protocolSelect.ComboBox.Items.Add(prot);
          }
          // Preselects the first protocol of each module. A module with no protocols is left with
          // nothing selected.
          if (protocolSelect.ComboBox.Items.Count > 0)
          {
            protocolSelect.ComboBox.SelectedIndex = 0;
          }
        }
      }

      foreach (CombinedProtocol combprot in mainData.CombinedProtocols)
      {
        comboBoxCombinedProtocols.Items.Add(combprot);
      }

      // From here on, every change in combinedLogic rebuilds the test list through
      // UpdateCurrentCombined.
      combinedLogic.UpdateAddButton += UpdateAddButton;
      combinedLogic.UpdateItemList += UpdateCurrentCombined;
      // Master is assigned directly, then SelectedIndex is set. The index change also raises
      // comboBoxCombinedProtocols_SelectedIndexChanged, which may prompt through RequestSave
      // before calling SetCurrentCombined.
      if (comboBoxCombinedProtocols.Items.Count > 0)
      {
        combinedLogic.Master = (CombinedProtocol)comboBoxCombinedProtocols.Items[0];
        comboBoxCombinedProtocols.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// When the combo has no selected item, SelectedItem is null and Master becomes null.
    /// </summary>
    private void SetCurrentCombined()
    {
      combinedLogic.Master = (CombinedProtocol)comboBoxCombinedProtocols.SelectedItem;
    }

    /// <summary>
    /// Rebuilds the test list from combinedLogic.Items and keeps the selection by Test reference.
    /// Rows whose module matches the selected test are marked. Each module's add and remove buttons
    /// are then switched so that a module can contribute only one protocol.
    /// </summary>
    private void UpdateCurrentCombined()
    {
      int selIndex;
      // The selected test is read before the list is cleared, because Clear removes the selected
      // rows and the selection would be lost.
      Test currentView = GetSelectedTest(out selIndex);

      listCurrentProtocols.Items.Clear();

      // Distinct module ids in list order. For example, tests IMP, DPOAE, IMP give [IMP, DPOAE].
      // The IMP and DPOAE controls then get ChangeActiveButtons(false, true), and the ABRIS and
      // TEOAE controls get ChangeActiveButtons(true, false).
      List<ModuleId> moduleIds = new List<ModuleId>();
      foreach (Test test in combinedLogic.Items)
      {
        ModuleId moduleId = test.ModuleId;
        if (!moduleIds.Contains(moduleId))
        {
          moduleIds.Add(moduleId);
        }

        // The Tag holds the Test itself. GetSelectedTest, ProtocolAdded, ProtocolRemoved and the
        // selection handler all read it back with "as Test".
        MarkedListViewItem item = new MarkedListViewItem(test.ToString())
        {
          Tag = test
        };
        // Fills the second column (columnHeader2) with the module id of the test.
        ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem
        {
          Text = moduleId.ToString()
        };
        item.SubItems.Add(subItem);
        listCurrentProtocols.Items.Add(item);
        
        // With no prior selection, every row is unmarked and the up and down buttons keep their
        // previous state.
        if (currentView != null)
        {
          item.Marked = currentView.ModuleId == moduleId;
          if (currentView == test)
          {
            // Clearing first leaves exactly one selected row, the one that matches the earlier
            // selection.
            listCurrentProtocols.SelectedItems.Clear();
            item.Selected = true;
            UpdateUpDownButtons(test);
          }
        }
        else
        {
          item.Marked = false;
        }
      }

      // The foreach casts each control, so the table may hold only ProtocolSelectControl
      // instances.
      foreach (ProtocolSelectControl pselect in tableLayoutPanelProtocols.Controls)
      {
        if (moduleIds.Contains(pselect.ModuleId))
        {//disabled
          pselect.ChangeActiveButtons(false, true);
        }
        else
        {//enabled
          pselect.ChangeActiveButtons(true, false);
        }
      }
    }

    /// <summary>
    /// Enables the arrows according to combinedLogic.CanMoveDown and CanMoveUp for the given test,
    /// so the enabled state follows the test's position as combinedLogic sees it.
    /// </summary>
    private void UpdateUpDownButtons(Test selection)
    {
      buttonDown.Enabled = combinedLogic.CanMoveDown(selection);
      buttonUp.Enabled = combinedLogic.CanMoveUp(selection);
    }

    /// <summary>
    /// Convenience overload for callers that need only the test and not its row index.
    /// </summary>
    private Test GetSelectedTest()
    {
      int selIndex;
      return GetSelectedTest(out selIndex);
    }

    /// <summary>
    /// Returns null and sets index to -1 when nothing is selected.
    /// </summary>
    private Test GetSelectedTest(out int index)
    {
      if (listCurrentProtocols.SelectedItems.Count > 0)
      {
        // With several rows selected, only the first selected row is used for both the index and
        // the test.
        index = listCurrentProtocols.SelectedIndices[0];
        return listCurrentProtocols.SelectedItems[0].Tag as Test;
      }
      else
      {
        index = -1;
        return null;
      }
    }

    private void UpdateAddButton()
    {
    }

    /// <summary>
    /// Runs on every index change, including those caused in code by LoadLists, buttonNew_Click and
    /// UpdateComboBox.
    /// </summary>
    private void comboBoxCombinedProtocols_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (combinedLogic == comboBoxCombinedProtocols.SelectedItem)
        return;

      // Choosing Cancel in the save prompt leaves Master unchanged.
      if (combinedLogic != null && combinedLogic.Changed && !RequestSave())
        return;

      SetCurrentCombined();
    }

    /// <summary>
    /// The list is not rebuilt here. The refresh relies on combinedLogic raising UpdateItemList
    /// after the move.
    /// </summary>
    private void buttonUp_Click(object sender, EventArgs e)
    {
      combinedLogic.MoveUp(GetSelectedTest());
    }

    private void buttonDown_Click(object sender, EventArgs e)
    {
      combinedLogic.MoveDown(GetSelectedTest());
    }

    private void buttonImport_Click(object sender, EventArgs e)
    {
      throw new Exception("The method or operation is not implemented.");
    }

    private void buttonExport_Click(object sender, EventArgs e)
    {
      throw new Exception("The method or operation is not implemented.");
    }

    /// <summary>
    /// Creates an unnamed combined protocol and makes it the current Master. The user names it by
    /// typing in the editable combo, and Apply stores it.
    /// </summary>
    private void buttonNew_Click(object sender, EventArgs e)
    {
      if (combinedLogic.Changed && !RequestSave())
        return;
      // Pending changes were saved or discarded above, so the old Master is dropped before the
      // blank protocol is selected.
      combinedLogic.Master = null;

      // The blank name is replaced by the combo text when Apply runs.
      CombinedProtocol combprot = new CombinedProtocol("", ModuleId.None);
      // Adding and selecting the item raises SelectedIndexChanged. Master was just set to null, so
      // that handler switches to the new item.
      comboBoxCombinedProtocols.Items.Add(combprot);
      comboBoxCombinedProtocols.SelectedItem = combprot;

      SetCurrentCombined();
      // Until Apply runs, the new protocol exists only in the combo and not in mainData.
      combinedLogic.IsNew = true;

      comboBoxCombinedProtocols.Focus();
    }

    /// <summary>
    /// Returns true when the caller may go on (No, or Yes after saving) and false on Cancel. A
    /// YesNoCancel box returns only these three results.
    /// </summary>
    private bool RequestSave()
    {
      DialogResult dlgRes = TitanMessageBox.Show(this, Resources.DoYouWantToSaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
      switch (dlgRes)
      {
        case DialogResult.Cancel:
          return false;
        case DialogResult.No:
          return true;
        case DialogResult.Yes:
          // Apply is called directly. The null sender and arguments are never read by
          // buttonApply_Click.
          buttonApply_Click(null, null);
          return true;
        default:
          throw new ArgumentException("Invalid dialog result.");
      }
    }

    /// <summary>
    /// Deletes the current Master from mainData only after the user confirms with Yes, then
    /// rebuilds the combo so the next protocol becomes current.
    /// </summary>
    private void buttonDelete_Click(object sender, EventArgs e)
    {
      if (DialogResult.Yes == TitanMessageBox.Show(this, ZALNERO.Titan.Suite.UI.Properties.Resources.Str_Deleteprotocols, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
      {
        mainData.CombinedProtocols.Remove(combinedLogic.Master);
        UpdateComboBox();
      }
    }

    /// <summary>
    /// Rebuilds the combo from mainData.CombinedProtocols and tries to reselect the current Master.
    /// The selection changes raise SelectedIndexChanged, so they can also change Master.
    /// </summary>
    private void UpdateComboBox()
    {
      comboBoxCombinedProtocols.Items.Clear();
      foreach (CombinedProtocol combprot in mainData.CombinedProtocols)
      {
        comboBoxCombinedProtocols.Items.Add(combprot);
      }

      // A deleted Master is no longer in the list, so SelectedIndex becomes -1 and the first entry
      // is chosen. An empty list leaves nothing selected.
      comboBoxCombinedProtocols.SelectedItem = combinedLogic.Master;

      if (comboBoxCombinedProtocols.SelectedIndex == -1 && comboBoxCombinedProtocols.Items.Count > 0)
      {
        comboBoxCombinedProtocols.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Maps each of the four supported module ids to its selection control. The constructor and
    /// LoadLists rely on the null result to skip every other module.
    /// </summary>
    private ProtocolSelectControl GetProtocolControl(ZenveNo.DatabaseInterface.ModuleId moduleId)
    {
      switch (moduleId)
      {
        case ZenveNo.DatabaseInterface.ModuleId.IMP:
          return protocolsImp;
        case ZenveNo.DatabaseInterface.ModuleId.DPOAE:
          return protocolsDpoae;
        case ZenveNo.DatabaseInterface.ModuleId.ABRIS:
          return protocolsAbris;
        case ZenveNo.DatabaseInterface.ModuleId.TEOAE:
          return protocolsTeoae;
        default:
          return null;
      }
    }

    private void comboBoxCombinedProtocols_TextChanged(object sender, EventArgs e)
    {
      CombinedProtocol current = combinedLogic.Master;
      object selectedItem = comboBoxCombinedProtocols.SelectedItem;
    }

    /// <summary>
    /// Copies the typed name into combinedLogic, applies the edit, registers a new protocol once
    /// and persists everything. OK, RequestSave, CloseOk and CloseCancel call it directly.
    /// </summary>
    private void buttonApply_Click(object sender, EventArgs e)
    {
      // The combo is an editable DropDown, so any typed text becomes the protocol name.
      combinedLogic.Name = comboBoxCombinedProtocols.Text;
      // Name is set before Apply so that Apply works with the text currently in the combo.
      combinedLogic.Apply();
      // A new protocol is added to mainData only once. IsNew is cleared so that later Applies do
      // not add a duplicate.
      if (combinedLogic.IsNew)
      {
        mainData.CombinedProtocols.Add(combinedLogic.Master);
        combinedLogic.IsNew = false;
      }
      // The combo is rebuilt so it shows the new name or entry before saving.
      UpdateComboBox();
      // Saving runs on every Apply, so each path into this handler also writes mainData.
      mainData.Save();
    }

    private void listCurrentProtocols_SelectedIndexChanged(object sender, EventArgs e)
    {
      lock (this)
      {
        // The handler is detached while marks are updated, so any SelectedIndexChanged raised
        // during the update is not handled recursively.
        listCurrentProtocols.SelectedIndexChanged -= listCurrentProtocols_SelectedIndexChanged;

        if (listCurrentProtocols.SelectedItems.Count > 0)
        {
          Test selection = listCurrentProtocols.SelectedItems[0].Tag as Test;
          UpdateUpDownButtons(selection);
          // Every item's Tag must be a Test. Otherwise selection is null here.
          ModuleId moduleId = selection.ModuleId;
          // Marks every row of the selected test's module. For example, selecting one DPOAE test
          // marks all DPOAE rows and unmarks every IMP, ABRIS and TEOAE row.
          foreach (MarkedListViewItem item in listCurrentProtocols.Items)
          {
            Test test = item.Tag as Test;
            item.Marked = (moduleId == test.ModuleId);
          }
          // Repaints the list and its children so the new marks are drawn.
          listCurrentProtocols.Invalidate(true);
        }
        else
        {
          foreach (MarkedListViewItem item in listCurrentProtocols.Items)
          {
            item.Marked = false;
          }
        }

        listCurrentProtocols.SelectedIndexChanged += listCurrentProtocols_SelectedIndexChanged;
      }
    }

    /// <summary>
    /// DialogResult is set by the DialogResult property of buttonOK or buttonCancel, so closing
    /// through either button chooses its branch here. Any other close does nothing here.
    /// </summary>
    private void ProtocolManagerForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      switch (DialogResult)
      {
        case DialogResult.Cancel:
          CloseCancel(e);
          break;
        case DialogResult.OK:
          CloseOk();
          break;
        default:
          break;
      }
    }

    private void CloseOk()
    {
      buttonApply_Click(null, null);
    }

    /// <summary>
    /// e is the FormClosingEventArgs from ProtocolManagerForm_FormClosing, passed as its
    /// CancelEventArgs base so that Cancel can stop the close.
    /// </summary>
    private void CloseCancel(System.ComponentModel.CancelEventArgs e)
    {
      // An enabled Apply button is taken to mean there are unsaved changes.
      if (!buttonApply.Enabled)
      { //no changes
        return;
      }

      DialogResult dres = TitanMessageBox.Show(this, Resources.DoYouWantToSaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
      switch (dres)
      {
        case DialogResult.Cancel:
          // Keeps the dialog open.
          e.Cancel = true;
          break;
        case DialogResult.Yes:
          buttonApply_Click(null, null);
          break;
        case DialogResult.No:
        default:
          break;
      }
    }

    private void listCurrentProtocols_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      // Reverts every check-state change, so users cannot toggle the check boxes.
      e.NewValue = e.CurrentValue;
    }

    /// <summary>
    /// Ignored when the module already has a test in the list, which keeps one protocol per module.
    /// A null protocol adds nothing. Tests are added one by one, and the list refreshes through
    /// UpdateItemList.
    /// </summary>
    private void ProtocolAdded(ModuleId moduleId, Protocol protocol)
    {
      //check if the protocol has already been added.
      foreach (ListViewItem item in listCurrentProtocols.Items)
      {
        Test test = item.Tag as Test;
        if (test.ModuleId == moduleId)
        {
          return;
        }
      }

      //Add the protocol
      if (protocol != null)
      {
        // Adds every test of the chosen protocol. For module protocols loaded in LoadLists, that
        // is the protocol taken from the wrapper's first test.
        foreach (Test test in protocol.Tests)
        {
          combinedLogic.Add(test);
        }
      }
    }

    /// <summary>
    /// Removes every listed test that belongs to the module.
    /// </summary>
    private void ProtocolRemoved(ModuleId moduleId)
    {
      foreach (ListViewItem item in listCurrentProtocols.Items)
      {
        Test test = item.Tag as Test;
        if (test.ModuleId == moduleId)
        {
          combinedLogic.Remove(test);
        }
      }
    }

    /// <summary>
    /// Applies and then closes. Because buttonOK has DialogResult OK, the close runs FormClosing,
    /// whose OK branch calls CloseOk, which runs Apply again.
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e)
    {
      buttonApply_Click(null, null);
      Close();
    }

    /// <summary>
    /// buttonCancel has DialogResult Cancel, so this close goes through CloseCancel, and the user
    /// may still save or stay in the dialog.
    /// </summary>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void listCurrentProtocols_SizeChanged(object sender, EventArgs e)
    {
      // The name column fills the remaining width, less a 5 px margin. For example, with a list
      // width of 294 and the default column width of 60, the result is 294 - 60 - 5 = 229.
      columnHeaderName.Width = listCurrentProtocols.Width - columnHeader2.Width - 5;
    }

    private void printWizardButton_Click(object sender, EventArgs e)
    {
      // The template id round-trips: the wizard opens on the stored template, and the one chosen
      // there is written back.
      printWizard.TemplateId = combinedLogic.PrintTempletId;
      printWizard.Print(PrintMode.SelectTemplate);
      combinedLogic.PrintTempletId = printWizard.TemplateId;
    }

    /// <summary>
    /// Disposes the designer component container, if one was created, before the base form is
    /// disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and wires the layout. It places the IMP, DPOAE, ABRIS and TEOAE selection controls in
    /// rows 0 to 3 of tableLayoutPanelProtocols, the panel whose children UpdateCurrentCombined
    /// casts to ProtocolSelectControl. It connects their ProtocolAdded and ProtocolRemoved events
    /// to this form and sets buttonOK and buttonCancel as the accept and cancel buttons.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolManagerForm));
      this.label2 = new ZenveNo.UI.Label();
      this.groupBox6 = new ZenveNo.UI.GroupBox();
      this.printWizardButton = new ZenveNo.UI.Button();
      this.buttonUp = new ZenveNo.UI.Button();
      this.buttonDown = new ZenveNo.UI.Button();
      this.listCurrentProtocols = new ZenveNo.UI.ListView();
      this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.buttonDelete = new ZenveNo.UI.Button();
      this.buttonNew = new ZenveNo.UI.Button();
      this.groupBox7 = new ZenveNo.UI.GroupBox();
      this.tableLayoutPanelProtocols = new ZenveNo.UI.TableLayoutPanel();
      this.protocolsImp = new ProtocolSelectControl();
      this.protocolsTeoae = new ProtocolSelectControl();
      this.protocolsAbris = new ProtocolSelectControl();
      this.protocolsDpoae = new ProtocolSelectControl();
      this.comboBoxCombinedProtocols = new ZenveNo.UI.ComboBox();
      this.buttonExport = new ZenveNo.UI.Button();
      this.buttonImport = new ZenveNo.UI.Button();
      this.label1 = new ZenveNo.UI.Label();
      this.button1 = new ZenveNo.UI.Button();
      this.groupBox5 = new ZenveNo.UI.GroupBox();
      this.SelectionListView = new ZenveNo.UI.ListView();
      this.button5 = new ZenveNo.UI.Button();
      this.button6 = new ZenveNo.UI.Button();
      this.listBox1 = new ZenveNo.UI.ListBox();
      this.button7 = new ZenveNo.UI.Button();
      this.listView1 = new ZenveNo.UI.ListView();
      this.buttonApply = new ZenveNo.UI.Button();
      this.buttonOK = new ZenveNo.UI.Button();
      this.buttonCancel = new ZenveNo.UI.Button();
      this.groupBox6.SuspendLayout();
      this.groupBox7.SuspendLayout();
      this.tableLayoutPanelProtocols.SuspendLayout();
      this.groupBox5.SuspendLayout();
      this.SuspendLayout();
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
      this.label2.BorderWidth = 1F;
      this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label2.Location = new System.Drawing.Point(13, 16);
      this.label2.Name = "label2";
      this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      this.label2.Size = new System.Drawing.Size(142, 14);
      this.label2.TabIndex = 34;
      this.label2.Text = "Selected combined protocol";
      // 
      // groupBox6
      // 
      this.groupBox6.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.groupBox6.CaptionFormat = ZenveNo.UI.Wrap.None;
      this.groupBox6.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.groupBox6.Controls.Add(this.printWizardButton);
      this.groupBox6.Controls.Add(this.buttonUp);
      this.groupBox6.Controls.Add(this.buttonDown);
      this.groupBox6.Controls.Add(this.listCurrentProtocols);
      this.groupBox6.Font = new System.Drawing.Font("Tahoma", 12F);
      this.groupBox6.ForeColor = System.Drawing.Color.White;
      this.groupBox6.Location = new System.Drawing.Point(376, 76);
      this.groupBox6.Margin = new System.Windows.Forms.Padding(10);
      this.groupBox6.MinimumSize = new System.Drawing.Size(0, 0);
      this.groupBox6.Name = "groupBox6";
      this.groupBox6.Size = new System.Drawing.Size(350, 398);
      this.groupBox6.TabIndex = 33;
      this.groupBox6.TabStop = false;
      this.groupBox6.Text = "Selected tests";
      // 
      // printWizardButton
      // 
      this.printWizardButton.ImageTransparentColor = System.Drawing.Color.Empty;
      this.printWizardButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.printWizardButton.Location = new System.Drawing.Point(212, 355);
      this.printWizardButton.Name = "printWizardButton";
      this.printWizardButton.Size = new System.Drawing.Size(120, 28);
      this.printWizardButton.TabIndex = 35;
      this.printWizardButton.Text = "&Print wizard";
      this.printWizardButton.Click += new System.EventHandler(this.printWizardButton_Click);
      // 
      // buttonUp
      // 
      this.buttonUp.Image = (System.Drawing.Image)resources.GetObject("buttonUp.Image");
      this.buttonUp.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonUp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.buttonUp.Location = new System.Drawing.Point(9, 47);
      this.buttonUp.Name = "buttonUp";
      this.buttonUp.Size = new System.Drawing.Size(26, 33);
      this.buttonUp.TabIndex = 25;
      this.buttonUp.Text = "";
      this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
      // 
      // buttonDown
      // 
      this.buttonDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.buttonDown.Image = (System.Drawing.Image)resources.GetObject("buttonDown.Image");
      this.buttonDown.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.buttonDown.Location = new System.Drawing.Point(9, 80);
      this.buttonDown.Name = "buttonDown";
      this.buttonDown.Size = new System.Drawing.Size(26, 33);
      this.buttonDown.TabIndex = 26;
      this.buttonDown.Text = "";
      this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
      // 
      // listCurrentProtocols
      // 
      this.listCurrentProtocols.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.listCurrentProtocols.AutoArrange = false;
      this.listCurrentProtocols.CausesValidation = false;
      this.listCurrentProtocols.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeader2});
      this.listCurrentProtocols.FullRowSelect = true;
      this.listCurrentProtocols.HideSelection = false;
      this.listCurrentProtocols.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.listCurrentProtocols.Location = new System.Drawing.Point(38, 47);
      this.listCurrentProtocols.Name = "listCurrentProtocols";
      this.listCurrentProtocols.ShowGroups = false;
      this.listCurrentProtocols.Size = new System.Drawing.Size(294, 305);
      this.listCurrentProtocols.TabIndex = 12;
      this.listCurrentProtocols.TileSize = new System.Drawing.Size(168, 30);
      this.listCurrentProtocols.UseCompatibleStateImageBehavior = false;
      this.listCurrentProtocols.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listCurrentProtocols_ItemCheck);
      this.listCurrentProtocols.SelectedIndexChanged += new System.EventHandler(this.listCurrentProtocols_SelectedIndexChanged);
      this.listCurrentProtocols.SizeChanged += new System.EventHandler(this.listCurrentProtocols_SizeChanged);
      // 
      // columnHeaderName
      // 
      this.columnHeaderName.Width = 230;
      // 
      // columnHeader2
      // 
      this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // buttonDelete
      // 
      this.buttonDelete.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonDelete.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.buttonDelete.Location = new System.Drawing.Point(635, 38);
      this.buttonDelete.Name = "buttonDelete";
      this.buttonDelete.Size = new System.Drawing.Size(91, 28);
      this.buttonDelete.TabIndex = 30;
      this.buttonDelete.Text = "Delete";
      this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
      // 
      // buttonNew
      // 
      this.buttonNew.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonNew.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.buttonNew.Location = new System.Drawing.Point(544, 38);
      this.buttonNew.Name = "buttonNew";
      this.buttonNew.Size = new System.Drawing.Size(91, 28);
      this.buttonNew.TabIndex = 29;
      this.buttonNew.Text = "New";
      this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
      // 
      // groupBox7
      // 
      this.groupBox7.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.groupBox7.CaptionFormat = ZenveNo.UI.Wrap.None;
      this.groupBox7.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.groupBox7.Controls.Add(this.tableLayoutPanelProtocols);
      this.groupBox7.Font = new System.Drawing.Font("Tahoma", 12F);
      this.groupBox7.ForeColor = System.Drawing.Color.White;
      this.groupBox7.Location = new System.Drawing.Point(13, 76);
      this.groupBox7.MinimumSize = new System.Drawing.Size(0, 0);
      this.groupBox7.Name = "groupBox7";
      this.groupBox7.Size = new System.Drawing.Size(350, 398);
      this.groupBox7.TabIndex = 9;
      this.groupBox7.TabStop = false;
      this.groupBox7.Text = "Protocols from individual modules";
      // 
      // tableLayoutPanelProtocols
      // 
      this.tableLayoutPanelProtocols.CellSpacing = 0F;
      this.tableLayoutPanelProtocols.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanelProtocols.Controls.Add(this.protocolsImp, 0, 0);
      this.tableLayoutPanelProtocols.Controls.Add(this.protocolsTeoae, 0, 3);
      this.tableLayoutPanelProtocols.Controls.Add(this.protocolsAbris, 0, 2);
      this.tableLayoutPanelProtocols.Controls.Add(this.protocolsDpoae, 0, 1);
      this.tableLayoutPanelProtocols.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelProtocols.Location = new System.Drawing.Point(15, 48);
      this.tableLayoutPanelProtocols.Name = "tableLayoutPanelProtocols";
      this.tableLayoutPanelProtocols.RowCount = 4;
      this.tableLayoutPanelProtocols.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelProtocols.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelProtocols.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelProtocols.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanelProtocols.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanelProtocols.Size = new System.Drawing.Size(320, 335);
      this.tableLayoutPanelProtocols.TabIndex = 0;
      // 
      // protocolsImp
      // 
      this.protocolsImp.BackColor = System.Drawing.Color.Transparent;
      this.protocolsImp.Location = new System.Drawing.Point(3, 3);
      this.protocolsImp.MaximumSize = new System.Drawing.Size(1000, 54);
      this.protocolsImp.MinimumSize = new System.Drawing.Size(300, 54);
      this.protocolsImp.ModuleId = ModuleId.IMP;
      this.protocolsImp.Name = "protocolsImp";
      this.protocolsImp.Size = new System.Drawing.Size(314, 54);
      this.protocolsImp.TabIndex = 0;
      this.protocolsImp.Tag = "";
      this.protocolsImp.Text = "IMP";
      this.protocolsImp.ProtocolAdded += new ProtocolAddedDelegate(this.ProtocolAdded);
      this.protocolsImp.ProtocolRemoved += new ProtocolRemovedDelegate(this.ProtocolRemoved);
      // 
      // protocolsTeoae
      // 
      this.protocolsTeoae.BackColor = System.Drawing.Color.Transparent;
      this.protocolsTeoae.Location = new System.Drawing.Point(3, 183);
      this.protocolsTeoae.MaximumSize = new System.Drawing.Size(1000, 54);
      this.protocolsTeoae.MinimumSize = new System.Drawing.Size(300, 54);
      this.protocolsTeoae.ModuleId = ModuleId.TEOAE;
      this.protocolsTeoae.Name = "protocolsTeoae";
      this.protocolsTeoae.Size = new System.Drawing.Size(314, 54);
      this.protocolsTeoae.TabIndex = 3;
      this.protocolsTeoae.Tag = "";
      this.protocolsTeoae.Text = "TEOAE";
      this.protocolsTeoae.ProtocolAdded += new ProtocolAddedDelegate(this.ProtocolAdded);
      this.protocolsTeoae.ProtocolRemoved += new ProtocolRemovedDelegate(this.ProtocolRemoved);
      // 
      // protocolsAbris
      // 
      this.protocolsAbris.BackColor = System.Drawing.Color.Transparent;
      this.protocolsAbris.Location = new System.Drawing.Point(3, 123);
      this.protocolsAbris.MaximumSize = new System.Drawing.Size(1000, 54);
      this.protocolsAbris.MinimumSize = new System.Drawing.Size(300, 54);
      this.protocolsAbris.ModuleId = ModuleId.ABRIS;
      this.protocolsAbris.Name = "protocolsAbris";
      this.protocolsAbris.Size = new System.Drawing.Size(314, 54);
      this.protocolsAbris.TabIndex = 2;
      this.protocolsAbris.Tag = "";
      this.protocolsAbris.Text = "ABRIS";
      this.protocolsAbris.ProtocolAdded += new ProtocolAddedDelegate(this.ProtocolAdded);
      this.protocolsAbris.ProtocolRemoved += new ProtocolRemovedDelegate(this.ProtocolRemoved);
      // 
      // protocolsDpoae
      // 
      this.protocolsDpoae.BackColor = System.Drawing.Color.Transparent;
      this.protocolsDpoae.Location = new System.Drawing.Point(3, 63);
      this.protocolsDpoae.MaximumSize = new System.Drawing.Size(1000, 54);
      this.protocolsDpoae.MinimumSize = new System.Drawing.Size(300, 54);
      this.protocolsDpoae.ModuleId = ModuleId.DPOAE;
      this.protocolsDpoae.Name = "protocolsDpoae";
      this.protocolsDpoae.Size = new System.Drawing.Size(314, 54);
      this.protocolsDpoae.TabIndex = 1;
      this.protocolsDpoae.Tag = "";
      this.protocolsDpoae.Text = "DPOAE";
      this.protocolsDpoae.ProtocolAdded += new ProtocolAddedDelegate(this.ProtocolAdded);
      this.protocolsDpoae.ProtocolRemoved += new ProtocolRemovedDelegate(this.ProtocolRemoved);
      // 
      // comboBoxCombinedProtocols
      // 
      this.comboBoxCombinedProtocols.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.comboBoxCombinedProtocols.BackColor = System.Drawing.SystemColors.Control;
      this.comboBoxCombinedProtocols.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.comboBoxCombinedProtocols.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
      this.comboBoxCombinedProtocols.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.comboBoxCombinedProtocols.FormattingEnabled = true;
      this.comboBoxCombinedProtocols.IntegralHeight = false;
      this.comboBoxCombinedProtocols.Location = new System.Drawing.Point(181, 13);
      this.comboBoxCombinedProtocols.Name = "comboBoxCombinedProtocols";
      this.comboBoxCombinedProtocols.Size = new System.Drawing.Size(351, 22);
      this.comboBoxCombinedProtocols.TabIndex = 6;
      this.comboBoxCombinedProtocols.SelectedIndexChanged += new System.EventHandler(this.comboBoxCombinedProtocols_SelectedIndexChanged);
      this.comboBoxCombinedProtocols.TextChanged += new System.EventHandler(this.comboBoxCombinedProtocols_TextChanged);
      // 
      // buttonExport
      // 
      this.buttonExport.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonExport.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonExport.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.buttonExport.Location = new System.Drawing.Point(635, 10);
      this.buttonExport.Name = "buttonExport";
      this.buttonExport.Size = new System.Drawing.Size(91, 28);
      this.buttonExport.TabIndex = 7;
      this.buttonExport.Text = "Export";
      this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
      // 
      // buttonImport
      // 
      this.buttonImport.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonImport.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonImport.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.buttonImport.Location = new System.Drawing.Point(544, 10);
      this.buttonImport.Name = "buttonImport";
      this.buttonImport.Size = new System.Drawing.Size(91, 28);
      this.buttonImport.TabIndex = 8;
      this.buttonImport.Text = "Import";
      this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
      this.label1.BorderWidth = 1F;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label1.Location = new System.Drawing.Point(18, 57);
      this.label1.Name = "label1";
      this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      this.label1.Size = new System.Drawing.Size(90, 13);
      this.label1.TabIndex = 34;
      this.label1.Text = "Selected protocol";
      // 
      // button1
      // 
      this.button1.ImageTransparentColor = System.Drawing.Color.Empty;
      this.button1.Location = new System.Drawing.Point(301, 256);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(45, 41);
      this.button1.TabIndex = 0;
      this.button1.Text = "Add";
      // 
      // groupBox5
      // 
      this.groupBox5.CaptionFormat = ZenveNo.UI.Wrap.None;
      this.groupBox5.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.groupBox5.Controls.Add(this.SelectionListView);
      this.groupBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.groupBox5.ForeColor = System.Drawing.Color.White;
      this.groupBox5.Location = new System.Drawing.Point(18, 119);
      this.groupBox5.MinimumSize = new System.Drawing.Size(0, 0);
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.Size = new System.Drawing.Size(267, 492);
      this.groupBox5.TabIndex = 0;
      this.groupBox5.TabStop = false;
      // 
      // SelectionListView
      // 
      this.SelectionListView.CausesValidation = false;
      this.SelectionListView.HideSelection = false;
      this.SelectionListView.Location = new System.Drawing.Point(15, 47);
      this.SelectionListView.Name = "SelectionListView";
      this.SelectionListView.ShowGroups = false;
      this.SelectionListView.Size = new System.Drawing.Size(237, 430);
      this.SelectionListView.TabIndex = 0;
      this.SelectionListView.UseCompatibleStateImageBehavior = false;
      this.SelectionListView.View = System.Windows.Forms.View.SmallIcon;
      // 
      // button5
      // 
      this.button5.ImageTransparentColor = System.Drawing.Color.Empty;
      this.button5.Location = new System.Drawing.Point(9, 47);
      this.button5.Name = "button5";
      this.button5.Size = new System.Drawing.Size(26, 33);
      this.button5.TabIndex = 0;
      this.button5.Text = ZALNERO.Titan.Suite.UI.Properties.Resources.String_BetaText;
      // 
      // button6
      // 
      this.button6.ImageTransparentColor = System.Drawing.Color.Empty;
      this.button6.Location = new System.Drawing.Point(9, 80);
      this.button6.Name = "button6";
      this.button6.Size = new System.Drawing.Size(26, 33);
      this.button6.TabIndex = 0;
      this.button6.Text = ZALNERO.Titan.Suite.UI.Properties.Resources.String_BetaText;
      // 
      // listBox1
      // 
      this.listBox1.BackColor = System.Drawing.Color.Transparent;
      this.listBox1.CausesValidation = false;
      this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.listBox1.ForeColor = System.Drawing.Color.Black;
      this.listBox1.FormatString = "M: n";
      this.listBox1.Location = new System.Drawing.Point(38, 47);
      this.listBox1.Name = "listBox1";
      this.listBox1.Size = new System.Drawing.Size(237, 355);
      this.listBox1.TabIndex = 0;
      // 
      // button7
      // 
      this.button7.ImageTransparentColor = System.Drawing.Color.Empty;
      this.button7.Location = new System.Drawing.Point(197, 415);
      this.button7.Name = "button7";
      this.button7.Size = new System.Drawing.Size(81, 28);
      this.button7.TabIndex = 0;
      this.button7.Text = "Remove";
      // 
      // listView1
      // 
      this.listView1.Location = new System.Drawing.Point(15, 42);
      this.listView1.MultiSelect = false;
      this.listView1.Name = "listView1";
      this.listView1.OwnerDraw = false;
      this.listView1.Size = new System.Drawing.Size(238, 405);
      this.listView1.TabIndex = 0;
      this.listView1.TileSize = new System.Drawing.Size(230, 15);
      this.listView1.UseCompatibleStateImageBehavior = false;
      this.listView1.View = System.Windows.Forms.View.Tile;
      // 
      // buttonApply
      // 
      this.buttonApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonApply.Location = new System.Drawing.Point(453, 484);
      this.buttonApply.Name = "buttonApply";
      this.buttonApply.Size = new System.Drawing.Size(91, 28);
      this.buttonApply.TabIndex = 0;
      this.buttonApply.Text = "&Apply";
      this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
      // 
      // buttonOK
      // 
      this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.buttonOK.Location = new System.Drawing.Point(544, 484);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(91, 28);
      this.buttonOK.TabIndex = 1;
      this.buttonOK.Text = "&OK";
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
      this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.buttonCancel.Location = new System.Drawing.Point(635, 484);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(91, 28);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "&Cancel";
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // ProtocolManagerForm
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.BackColor = System.Drawing.Color.Teal;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(736, 522);
      this.Controls.Add(this.buttonApply);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.buttonDelete);
      this.Controls.Add(this.buttonNew);
      this.Controls.Add(this.comboBoxCombinedProtocols);
      this.Controls.Add(this.buttonExport);
      this.Controls.Add(this.buttonImport);
      this.Controls.Add(this.groupBox7);
      this.Controls.Add(this.groupBox6);
      this.Font = new System.Drawing.Font("Tahoma", 12F);
      this.ForeColor = System.Drawing.Color.White;
      this.Margin = new System.Windows.Forms.Padding(10);
      this.MinimumSize = new System.Drawing.Size(650, 560);
      this.Name = "ProtocolManagerForm";
      this.Padding = new System.Windows.Forms.Padding(10);
      this.Text = "Combined Protocols";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProtocolManagerForm_FormClosing);
      this.groupBox6.ResumeLayout(false);
      this.groupBox7.ResumeLayout(false);
      this.tableLayoutPanelProtocols.ResumeLayout(false);
      this.groupBox5.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
