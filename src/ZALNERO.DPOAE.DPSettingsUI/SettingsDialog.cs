using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPSettingsUI.Properties;
using Button = ZenveNo.UI.Button;
using ListBox = ZenveNo.UI.ListBox;
using ListView = ZenveNo.UI.ListView;
using MessageBox = ZenveNo.UI.MessageBox;
using RadioButton = ZenveNo.UI.RadioButton;
using TabPage = ZenveNo.UI.TabPage;
using TableLayoutPanel = ZenveNo.UI.TableLayoutPanel;
using TextBox = ZenveNo.UI.TextBox;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    /// <summary>
    /// Dialog for viewing and editing test settings.
    /// </summary>
    public class SettingsDialog : GradientForm
    {
        #region fields

        /// <summary>
        /// The protocol model.
        /// </summary>
        private readonly ProtocolSettings protocolSettings;

        /// <summary>
        /// The dp gram control.
        /// </summary>
        private readonly DPGramControl dpGramControl;

        /// <summary>
        /// THe dpio control
        /// </summary>
        private readonly DPIOControl dpIoControl;

        /// <summary>
        /// Whether all controls are forced to be read-only.
        /// </summary>
        private bool forceReadonly;

        #endregion

        #region properties

        /// <summary>
        /// Gets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        public bool IsDirty { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsDialog"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="selectedTest">The selected test.</param>
        /// <param name="forcereadonly">if set to <c>true</c> all controls are read-only.</param>
        public SettingsDialog(ProtocolSettings settings, TestSettings selectedTest, bool forcereadonly)
        {
            forceReadonly = forcereadonly;

            protocolSettings = settings;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // create the test list
            foreach (TestSettings test in protocolSettings.Tests)
            {
                ListView.ListViewItemCollection items = testListView.Items;
                var item = new ListViewItem(test.TestName);
                item.Tag = test;
                ListViewItem listViewItem = items.Add(item);
                if (test.Equals(selectedTest))
                        listViewItem.Selected = true;
            }

            // init the dialog state
            buttonOK.Enabled = false;

            // initialize the other panels
            dpGramControl = new DPGramControl
                                {
                                    Dock = DockStyle.None,
                                    Location = new Point(0, 0)
                                };
            // Any edit in either editor marks the dialog dirty and re-evaluates the OK button.
            dpGramControl.PropertyChanged += TestPropertyChanged;

            dpIoControl = new DPIOControl
                              {
                                  Dock = DockStyle.None,
                                  Location = new Point(0, 0)
                              };
            dpIoControl.PropertyChanged += TestPropertyChanged;

            // hide top button
            menuGroupBox2.Controls.Remove(buttonCommonSettings);
            // The list is moved up to take the space left by the removed button.
            testListView.Location = new Point(3, 3); 
            testListView.Size = new Size(169, 503);
        }

        /// <summary>
        /// Handles the PropertyChanged event of the test controls.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void TestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsDirty = true;
            // Because && binds tighter than ||, this is (not factory and not read-only) or
            // temporary. A temporary protocol therefore allows OK even when it is factory or
            // read-only.
            buttonOK.Enabled = !protocolSettings.FactoryProtocol && !protocolSettings.ReadOnly || protocolSettings.Temporary;

            // special treatment for changed test name - update it in the listview
            if (e.PropertyName == "TestName" && testListView.SelectedIndices.Count != 0)
            {
                // The edited test is the selected one, so its list entry takes the new name
                // straight from the model.
                testListView.SelectedItems[0].Text = ((TestSettings)testListView.SelectedItems[0].Tag).TestName;
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the testListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void testListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection is cleared, so with no selection
            // the current editor stays as it is.
            if (testListView.SelectedIndices.Count == 0)
                return;

            // The designer sets MultiSelect off, so item 0 is the only selection.
            TestType testType = ((TestSettings)testListView.SelectedItems[0].Tag).CommonSettings.TestType;

            // select whether a DPGram or DPIO is shown
            UpdateLayout(testType);
        }

        /// <summary>
        /// Handles the Click event of the buttonCommonSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonCommonSettings_Click(object sender, EventArgs e)
        {
            // The panel is emptied before the selection is cleared. The SelectedIndexChanged
            // raised by clearing then returns early and shows nothing.
            UpdateLayout(TestType.Undefined);
            testListView.SelectedItems.Clear();
        }

        /// <summary>
        /// Handles the Click event of the buttonOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With nothing changed, the dialog closes with the OK result the button already
            // assigned, and no checks are run.
            if (!IsDirty)
            {
                return;
            }

            // The checks run in this order, and only the first failing one is reported.
            if (HasUnconfiguredTests())
            {
                MessageBox.Show(this, Resources.UnconfiguredTests, Resources.Unconfigured);
                // The OK button's DialogResult is OK, and WinForms copies that to the form before
                // Click runs. Resetting it to None keeps the dialog open so the user can correct
                // the protocol.
                DialogResult = DialogResult.None;
                return;
            }

            if (TestContainesIlligalValues())
            {
                MessageBox.Show(this, Resources.IlligalDPIOSettings, Resources.Unconfigured);
                DialogResult = DialogResult.None;
                return;
            }

            if (TestContainesEmptyNames())
            {
                MessageBox.Show(this, Resources.String_EnterName, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                DialogResult = DialogResult.None;
                return;
            }

            // accept the new settings
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles the Click event of the buttonCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Clearing the flag tells the caller that nothing is to be saved.
            IsDirty = false;
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Enables the controls.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        private void EnableControls(Control control, bool enabled)
        {
            // special cases for subcontrols
            if (forceReadonly)
            {
                // forceReadonly wins over the requested state at every level of the recursion.
                enabled = false;
            }
            // These special cases match designer control names, so renaming those controls
            // silently bypasses them.
            if (control.Name == "commonDPSettingsControl1")
            {
                ((CommonDPSettingsControl)control).Enabled = enabled;
                return;
            }
            if (control.Name == "listBoxFrequencies")
            {
                // This assumes listBoxFrequencies sits exactly three parents below a
                // DPGramControl. A different nesting makes this cast throw.
                ((DPGramControl)control.Parent.Parent.Parent).EnableListView = enabled;
                return;
            }
            if (control.Name == "listBoxLevels")
            {
                ((DPIOControl)control.Parent.Parent.Parent).EnableListView = enabled;
                return;
            }

            // unfortunately, there is no easy native .Net-method to decode which controls should be disabled
            if (control is TabPage || control is ListBox || control is Button ||
                control is TextBox || control is RadioButton)
            {
                control.Enabled = enabled;
            }

            // recursively do this for all children
            if (control.HasChildren && (control.Enabled != enabled))
            {
                foreach (Control child in control.Controls)
                {
                    EnableControls(child, enabled);
                }
            }
        }

        /// <summary>
        /// Tests the protocol integrity.
        /// </summary>
        private bool HasUnconfiguredTests()
        {
            // Without protocol settings there is nothing to check, so this reports no failure.
            bool failure = false;

            // if there are protocol settings to test
            if (protocolSettings != null)
            {

                // check all tests
                foreach (TestSettings test in protocolSettings.Tests)
                {
                    // A DPGRAM must have frequencies and a DPIO must have levels. Tests of other
                    // types always pass here.
                    if ((test.CommonSettings.Frequencies.Count == 0 && test.CommonSettings.TestType == TestType.DPGram) ||
                        (test.CommonSettings.Levels.Count == 0 && test.CommonSettings.TestType == TestType.DPIO))
                    {
                        // a dpgram has no frequencies or a dpio has no levels
                        failure = true;
                        break;
                    }
                }
            }

            return failure;
        }

        /// <summary>
        /// Checks if a DPIO has a combination of f2 and L2 that can't be generated by the hardware
        /// </summary>
        /// <returns><c>true</c> if such a combination exists; otherwise, <c>false</c>.</returns>
        private bool TestContainesIlligalValues()
        {
            if (protocolSettings == null)
                return false;

            foreach (TestSettings settings in protocolSettings.Tests)
                if (settings.CommonSettings.TestType == TestType.DPIO)
                    foreach (Level level in settings.CommonSettings.Levels)
                        if (DPIOControl.GetMaximal(settings.CommonSettings.Frequency.Value) < level.Value)
                            return true;

            return false;
        }

        /// <summary>
        /// Tests the comtent of the test list for empty names
        /// </summary>
        /// <returns><c>true</c> if a test has an empty name; otherwise, <c>false</c>.</returns>
        private bool TestContainesEmptyNames()
        {
            if (protocolSettings == null)
                return false;

            foreach (TestSettings settings in protocolSettings.Tests)
                if (settings.TestName.Trim().Length <= 0)
                    return true;

            return false;
        }

        /// <summary>
        /// Update the layout depending on the test type.
        /// </summary>
        /// <param name="type">The test type.</param>
        private void UpdateLayout(TestType type)
        {
            // Layout is suspended so that removing and adding the editor triggers a single layout
            // pass.
            panel1.SuspendLayout();

            // The two editors are created once and reused. Only the one matching the test type is
            // attached to the panel.
            panel1.Clear();

            switch (type)
            {
                case TestType.DPGram:
                    panel1.Controls.Add(dpGramControl);
                    // SelectedItems[0] exists here because DPGRAM and DPIO are only passed from
                    // the selection handler after its count check.
                    dpGramControl.SetTest(((TestSettings)testListView.SelectedItems[0].Tag));
                    // A factory protocol is locked unless it is temporary. forceReadonly overrides
                    // this inside EnableControls.
                    EnableControls(dpGramControl, !protocolSettings.FactoryProtocol || protocolSettings.Temporary);
                    break;
                case TestType.DPIO:
                    panel1.Controls.Add(dpIoControl);
                    dpIoControl.SetTest(((TestSettings)testListView.SelectedItems[0].Tag));
                    EnableControls(dpIoControl, !protocolSettings.FactoryProtocol || protocolSettings.Temporary);
                    break;
                case TestType.Undefined:
                    break;
            }
            panel1.ResumeLayout(true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.menuGroupBox2 = new ZenveNo.UI.MenuGroupBox();
            this.buttonCommonSettings = new ZenveNo.UI.Button();
            this.testListView = new ZenveNo.UI.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.TestTypeImages = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new ZenveNo.UI.ScrollPanel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.menuGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.menuGroupBox2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // menuGroupBox2
            // 
            this.menuGroupBox2.CanToggle = false;
            this.menuGroupBox2.CaptionAlignment = System.Drawing.StringAlignment.Center;
            this.menuGroupBox2.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.LeftAligned;
            this.menuGroupBox2.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Caption;
            this.menuGroupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox2.Controls.Add(this.buttonCommonSettings);
            this.menuGroupBox2.Controls.Add(this.testListView);
            resources.ApplyResources(this.menuGroupBox2, "menuGroupBox2");
            this.menuGroupBox2.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox2.HideControlsInCaption = false;
            this.menuGroupBox2.Name = "menuGroupBox2";
            this.menuGroupBox2.RoundedCorners = ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight | ZenveNo.UI.Corners.BottomLeft | ZenveNo.UI.Corners.BottomRight;
            // 
            // buttonCommonSettings
            // 
            resources.ApplyResources(this.buttonCommonSettings, "buttonCommonSettings");
            this.buttonCommonSettings.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCommonSettings.Name = "buttonCommonSettings";
            this.buttonCommonSettings.Click += new System.EventHandler(this.buttonCommonSettings_Click);
            // 
            // testListView
            // 
            resources.ApplyResources(this.testListView, "testListView");
            this.testListView.BackColor = System.Drawing.SystemColors.Window;
            this.testListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.testListView.CausesValidation = false;
            this.testListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.testListView.HideSelection = false;
            this.testListView.MultiSelect = false;
            this.testListView.Name = "testListView";
            this.testListView.Scrollable = false;
            this.testListView.ShowGroups = false;
            this.testListView.SmallImageList = this.TestTypeImages;
            this.testListView.UseCompatibleStateImageBehavior = false;
            this.testListView.SelectedIndexChanged += new System.EventHandler(this.testListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // TestTypeImages
            // 
            this.TestTypeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TestTypeImages.ImageStream")));
            this.TestTypeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.TestTypeImages.Images.SetKeyName(0, "dsl_logo.bmp");
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.ScrollPaintType = ZenveNo.UI.HScrollBar.PaintTypes.Begin;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            // 
            // SettingsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.menuGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        private System.ComponentModel.IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private TableLayoutPanel tableLayoutPanel1;
        private MenuGroupBox menuGroupBox2;
        private ImageList TestTypeImages;
        private ListView testListView;
        private ColumnHeader columnHeader1;
        private ImageList imageList1;
        private ScrollPanel panel1;
        private Button buttonCommonSettings;
    }
}
