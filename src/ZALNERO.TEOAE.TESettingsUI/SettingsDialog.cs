/*
 * Lets the user edit a ProtocolSettings object, with one editor control built per test and listed
 * in testListView; selecting an item swaps that editor into panel1. Editors report back through
 * two events, which mark the dialog dirty, rename the selected list item, and enable OK only while
 * every editor reports valid. OK asks each editor to commit through OnOK and closes only if all
 * agree. The HHU check box pushes one compatibility flag to all editors.
 */
namespace ZALNERO.TEOAE.TESettingsUI
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;

  using ZenveNo.UI;
  using ZALNERO.TEOAE.TECommon;
  using ZALNERO.TEOAE.TELogic;
  using ZALNERO.TEOAE.TETestData;
  using global::TESettingsUI;

  /// <summary>ProtocolSettings dialog.</summary>
  public partial class SettingsDialog : GradientForm
  {
    #region Private Members

    private ProtocolSettings protocolSettings;
    /// <summary>
    /// Editors in the same order as ps.Tests and the list items, so a list index selects its editor
    /// directly.
    /// </summary>
    private List<Control> controlList = new List<Control>();
    /// <summary>
    /// Editor currently shown in panel1; it is removed before the next one is added.
    /// </summary>
    private Control lastSelectedControl = null;

    #endregion Private Members

    #region Construction

    /// <summary>Creates an instance of SettingsDialog.</summary>
    /// <param name="ps">ProtocolSettings come to be modified.</param>
    public SettingsDialog(ProtocolSettings ps, int selectedIndex)
    {
      IsDirty = false;
      protocolSettings = ps;
      InitializeComponent();
      if (ps.Temporary == true) {
        this.Text = Properties.Resources.String_TemporarySettings;
        protocolSettings.ReadOnly = false;
      }
      // Runs after the temporary branch, so in historic mode the settings are marked read-only.
      if (TestManager.Instance().IsHistoric) {
        protocolSettings.isReadOnly = true;          
      }
      checkBoxHHU.Enabled = !ps.ReadOnly;
      buttonOK.Enabled = false; // first enable OK option when somewhere a change has happened.
      this.testListView.Items.Clear();
      foreach (TestSettings ts in ps.Tests) {
        this.testListView.Items.Add(new ListViewItem(ts.Name));
        TestControlInterface tci = null;
        if (ts.Testtype == TestType.TEOAE) {
          tci = new TEOAEControl(ts, ps.ReadOnly);
        }
        tci.onProtocolNameChanged += new onProtocolNameChangedDelegate(control_onProtocolNameChanged);
        tci.onPropertyChanged += new onPropertyChangedDelegate(control_onPropertyChanged);
        controlList.Add((Control)tci);
      }
      // Setting Checked raises checkBoxHHU_CheckedChanged, which may warn and uncheck, then pushes
      // the flag to every editor.
      checkBoxHHU.Checked = ps.IsHHUCompatible;
      if (ps.IsNew) {
        checkBoxHHU.Checked = ps.HHUCompatible;
      }
      // Because the ListView might set SelectedIndex to 0 when adding
      // elements, we need to re-set it here to the original value.
      if (selectedIndex >= 0 && selectedIndex < this.testListView.Items.Count) {
        this.testListView.Items[selectedIndex].Selected = true;
      }
    }

    public bool IsDirty
    {
      get;
      set;
    }

    private void control_onPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      IsDirty = true;
      this.buttonOK.Enabled = true;
      // Any invalid editor disables OK; with three editors and one invalid, OK stays disabled.
      foreach (TestControlInterface tci in this.controlList) {
        if (!tci.IsValid) {
          this.buttonOK.Enabled = false;
        }
      }
    }

    private void control_onProtocolNameChanged(string name)
    {
      // The new name goes to the selected item, since only the editor for that item is displayed.
      if (this.testListView.SelectedIndices.Count > 0) {
        this.testListView.Items[this.testListView.SelectedIndices[0]].Text = name;
      }
    }

    private void SettingsDialog_Load(object sender, EventArgs e)
    {

    }

    #endregion Construction

    private void testListView_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.testListView.SelectedItems.Count == 0) {
        return;
      }
      this.SuspendLayout();
      
      // Carries a tab index from panel1's current contents over to the new editor; FirstOrDefault
      // yields 0 when nothing matches.
      int tabIndex = this.panel1.Controls.Cast<Control>().Where(c => typeof(TestControlInterface) == c.GetType()).
                                                          Select(c => (TestControlInterface)c).
                                                          Select(tci => tci.TabIndex).FirstOrDefault();

      if (this.lastSelectedControl != null) {
        this.panel1.Controls.Remove(this.lastSelectedControl);
      }

      int index = this.testListView.SelectedIndices[0];
      lastSelectedControl = this.controlList[index];
      // Undocked and placed at the origin so the scroll panel works from the editor's own size.
      lastSelectedControl.Dock = DockStyle.None;
      lastSelectedControl.Location = new Point(0, 0);
      this.panel1.Controls.Add(this.lastSelectedControl);

      TestControlInterface selectedTCI = (TestControlInterface)this.lastSelectedControl;
      selectedTCI.TabIndex = tabIndex;

      this.ResumeLayout();
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      // Mouse clicks with any button but the left are ignored; other event args pass through.
      if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left) {
        return;
      }
      foreach (TestControlInterface tci in this.controlList) {
        // The first editor that refuses stops the loop, so editors earlier in the list have
        // already run OnOK while the dialog stays open.
        if (tci.OnOK() == false) {
          return;
        }
      }
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left) {
        return;
      }
      // Cleared so callers reading IsDirty after Cancel see no pending change.
      this.IsDirty = false;
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    private void checkBoxHHU_CheckedChanged(object sender, EventArgs e)
    {
      // Checking requires every editor to be compatible already; otherwise the band-limit warning
      // shows and the box is reverted, which re-enters this handler unchecked and clears the flag
      // on all editors.
      if (checkBoxHHU.Checked) {
        foreach (TestControlInterface tci in this.controlList) {
          if (tci.IsHHUCompatible == false) {
            TEMessageBox.Show(this,
                              Properties.Resources.String_TooManyBands + TEConstants.HHUBandLimit + " )",
                              MessageBoxButtons.OK, 
                              MessageBoxIcon.Warning);
            this.checkBoxHHU.Checked = false;
            return;
          }
        }
      }
      foreach (TestControlInterface tci in this.controlList) {
        tci.IsHHUCompatible = checkBoxHHU.Checked;
      }
    }

    #region Dispose

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null)) {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion Dispose
	}
}
