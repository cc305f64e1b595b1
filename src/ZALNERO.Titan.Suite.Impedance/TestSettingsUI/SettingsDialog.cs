/*
 * Shows a modal editor for one protocol's tests: a list of test names on the left and, on the
 * right, the settings editor for the selected test. The constructor builds one editor control per
 * test in the same order as the list rows, so a row index is also that test's editor index in
 * controlList. Editors raise TestPropertyChangedEvent to mark the dialog dirty and enable Apply
 * and OK. Apply and OK reject blank test names and then call Save on every editor. OK and Cancel
 * close the form by setting DialogResult. When the setup state is Completed, the editors and the
 * protocol-level dialog are made read-only.
 */
using System;
using System.Windows.Forms;

using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZenveNo.UI;

using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.Properties;
using ZALNERO.Titan.Suite.Impedance.Common_controls;
using Resources = ZALNERO.Titan.Suite.Impedance.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Creates form's controls and associates them with the given settings.
    /// </summary>
    public class SettingsDialog : GradientForm
    {
        /// <summary>
        /// SettingsDialog Constructor
        /// </summary>
        public SettingsDialog()
        {
            // This constructor builds only the designer controls, so protocolSettings stays null
            // and controlList stays empty.
            InitializeComponent();            
        }

        /// <summary>
        /// SettingsDialog Constructor
        /// </summary>
        /// <param name="settings">given Titan settings</param>
        public SettingsDialog(ImpSettingsData.ProtocolSettings settings, int startupIndex, string protocolname, TitanSetupState setupstate, bool isTemporaryDialogBox)
        {
            InitializeComponent();

            // The list is the same object as settings.TestsList, so each editor works on the
            // TestSettings instances owned by the protocol.
            protocolSettings = settings;
            listTestSetup = settings.TestsList;
            protocolName = protocolname;
            setupState = setupstate;

            // Must run before the row selection below, because selecting a row looks up its editor
            // in controlList by the same index.
            InitializeUserControlList();

            if (0 < testListView.Items.Count)
            {
                // Selecting the row raises SelectedIndexChanged, which places that row's editor in
                // the panel.
                testListView.Items[startupIndex].Selected = true;
            }

            if (!isTemporaryDialogBox)
            {
                this.Text = Resources.str_testSetup;
            }
            else
            {
                this.Text = Resources.str_tmpSetup;
                // A temporary setup starts with OK disabled; it is enabled again only by
                // TestPropertyChanged or by accepting the protocol settings dialog.
                buttonOK.Enabled = false;
            }

            foreach (SetupFormInterface userControl in controlList)
            {
                // Each editor is already hooked to OnSettingsChanged, so a change runs both
                // handlers; only this one also enables OK.
                userControl.TestPropertyChangedEvent += TestPropertyChanged;
                if (setupState == TitanSetupState.Completed) userControl.SetReadOnly(true);
            }
        }

        private void TestPropertyChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
            buttonApply.Enabled = true;
            buttonOK.Enabled = true;
        }

        private bool Save()
        {
            bool result = true;
            // Runs Save on every editor in list order, so no editor is skipped after an earlier
            // one reports a change.
            foreach (SetupFormInterface control in controlList)
            {
                if (control.Save())
                {
                    // a modification was made
                    result = true;
                }
            }

            return result;
        }

        private void InitializeUserControlList()
        {
            int i = 0;
            controlList.Clear();

            // Rows and editors are appended together in one pass, which keeps row i and
            // controlList[i] pointing at listTestSetup[i].
            foreach (ImpSettingsData.TestSettings settings in listTestSetup)
            {
                //Add entry to list
                ListViewItem item = new ListViewItem(settings.TestName);
                // The row's Tag keeps the TestSettings object so the selection handler can read it
                // back from the row.
                item.Tag = settings;
                testListView.Items.Add(item);

                //Create controls
                UserControl newControl;
               
                // Reflex threshold and reflex growth share one editor type; NoTest and any
                // unlisted test type get an empty IAUserControl.
                switch ((int)settings.Testtype)
                {
                    case (int)Titan.Suite.Impedance.Enums.TestType.Tympanometry:
                        newControl = new TympanometrySetupControl(listTestSetup[i]);
                        break;  
                    case (int)Titan.Suite.Impedance.Enums.TestType.ReflexThreshold:
                        newControl = new ReflexSetupControl(listTestSetup[i]);                        
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.ReflexGrowth:
                        newControl = new ReflexSetupControl(listTestSetup[i]);                        
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.ReflexDecay:
                        newControl = new ReflexDecaySetupControl(listTestSetup[i]);
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.ReflexLatency:
                        newControl = new ReflexLatencySetupControl(listTestSetup[i]);
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.Etf1:
                        newControl = new ETF1SetupControl(listTestSetup[i]);
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.Etf2:
                        newControl = new ETF2SetupControl(listTestSetup[i]);
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.Etf3:
                        newControl = new ETF3SetupControl(listTestSetup[i]);
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.SweptProbeTone:
                        newControl = new SweptProbeToneSetupControl(listTestSetup[i]);
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.Pause:
                        newControl = new PauseSetupControl(listTestSetup[i]);
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.WideBandTympanometry:
                        newControl = new WideBandTympanometrySetupControl2(listTestSetup[i], this);
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.WideBandAbsorbance:
                        newControl = new WideBandAbsorbanceSetupControl(listTestSetup[i], this);
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.WideBandReflex:
                        newControl = new WideBandReflexSetupControl(listTestSetup[i]);
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.ClassificationPredictors:
                        newControl = new ClassificationPredictorsSetupControl(listTestSetup[i]);
                        break;
                    case (int)Titan.Suite.Impedance.Enums.TestType.NoTest:
                        newControl = new IAUserControl();
                            break;
                    default:
                        newControl = new IAUserControl();
                        break;
                }

                newControl.SuspendLayout();
                controlList.Add(newControl);

                // Every control created by the switch is cast here, so each editor type used above
                // must implement SetupFormInterface or this cast throws.
                SetupFormInterface setupForm = (SetupFormInterface)newControl;
                setupForm.TestPropertyChangedEvent += OnSettingsChanged;

                i++;
                newControl.ResumeLayout();
            }
            // The list scrolls only past 25 tests: with 26 tests Scrollable is true, with 25 it is
            // false.
            if (listTestSetup.Count > 25) testListView.Scrollable = true;
            else testListView.Scrollable = false;
        }

        private void OnSettingsChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
            buttonApply.Enabled = true;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Blank names are checked on the row texts, which NameChanged keeps in step with the
            // shown editor.
            if (TestContainesEmptyNames())
            {
                ImpCommon.ImpConstants.IMPMessageBox(this, Resources.StringEnterName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Apply keeps the dialog open, so the dirty flag and the Apply button are reset here
            // for the next round of edits.
            changesWasMade = Save();
            settingsChanged = false;
            buttonApply.Enabled = false;

            int index = 0;
            // Rows are renamed from each test's TestName after Save, using the shared row and test
            // index.
            foreach (ImpSettingsData.TestSettings test in listTestSetup)
            {
                testListView.Items[index].Text = test.TestName;
                index++;
            }

            // With 3 tests index ends at 3 and rows 0 to 2 are redrawn; an empty list skips the
            // redraw, since the range would end at -1.
            if (index > 0)
            {
                testListView.RedrawItems(0, index - 1, false);
            }

        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The confirmation is asked only when there are edits since the last Apply or since
            // the dialog opened.
            if (settingsChanged)
            {
                // Answering No leaves the dialog open with its edits intact.
                if (DialogResult.No == ImpCommon.ImpConstants.IMPMessageBox(this, Resources.str_AreYouSureCancel, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return;
                }
            }

            // changesWasMade keeps the result of any earlier Apply, since those settings are already saved.
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.Cancel;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (TestContainesEmptyNames())
            {
                ImpCommon.ImpConstants.IMPMessageBox(this, Resources.StringEnterName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Editors are saved before DialogResult is set, because setting DialogResult closes
            // the modal form.
            changesWasMade = Save();
            DialogResult = DialogResult.OK;
        }

        private bool TestContainesEmptyNames()
        {
            // With the parameterless constructor there is no protocol, so the name check always
            // passes.
            if (protocolSettings == null)
            {
                return false;
            }

            foreach (ListViewItem item in testListView.Items)
            {
                // A name made only of spaces counts as empty, since the text is trimmed first.
                if (item.Text.Trim().Length == 0)
                {
                    return true;
                }
            }

            return false;
        }

        private void SettingsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // After closing, the ControlList property returns an empty list.
            controlList.Clear();
            listTestSetup = null;
        }

        #region Utilities

        private void testsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Determine the selected item
            if (testListView.SelectedIndices.Count == 0)
            {
                return;
            }

            int index = testListView.SelectedIndices[0];

            ImpSettingsData.TestSettings selectedTest = (ImpSettingsData.TestSettings)testListView.Items[index].Tag;

            // The previous editor is taken out of the panel and unhooked from NameChanged, so only
            // the shown editor can rename a row.
            if (lastSettingsUserControl != null)
            {                
                lastSettingsUserControl.SuspendLayout();
                panel1.Controls.Remove(lastSettingsUserControl);
                SetupFormInterface oldSetupForm = (SetupFormInterface)lastSettingsUserControl;
                oldSetupForm.NameChanged -= new NameChangedDelegate(NameChanged);
            }
            
            // The editor is placed at the panel's top-left corner without docking.
            controlList[index].Dock = DockStyle.None;
            controlList[index].Location = new System.Drawing.Point(0, 0);

            // Display the new settings dialog
            panel1.Controls.Add(controlList[index]);

            SetupFormInterface newSetupForm = (SetupFormInterface)controlList[index];
            newSetupForm.NameChanged += new NameChangedDelegate(NameChanged);

            lastSettingsUserControl = controlList[index];
            panel1.Controls[2].ResumeLayout();
        }

        private void NameChanged(string name)
        {
            // This handler is hooked only on the shown editor, and editors share their index
            // with the rows, so the shown editor's index gives the row being edited.
            int index = controlList.IndexOf(lastSettingsUserControl);
            // The bounds check keeps a rename from reaching a row when the shown editor is no
            // longer found in controlList.
            if (index >= 0 && index < testListView.Items.Count)
            {
                testListView.Items[index].Text = name;
            }
        }

        private void SettingsDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so Escape reaches this handler even when a child
            // control has focus, and it takes the same confirmation path as the Cancel button.
            if (e.KeyCode == Keys.Escape)
            {
                buttonCancel_Click(null, null);                
            }
        }

        #endregion

        #region Properties 

        /// <summary>
        /// The list of editors in row order; it is empty after the form has closed.
        /// </summary>
        public System.Collections.Generic.List<UserControl> ControlList
        { get { return controlList; } }

        #endregion

        private void button1_Click(object sender, EventArgs e)
        {
            // Mouse clicks with any button but the left one are ignored; clicks raised without
            // MouseEventArgs, such as from the keyboard, go through.
            if( e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left )                
                return;

            // The protocol-level dialog edits the same protocolSettings object that this dialog
            // was given.
            GeneralProtocolSettings dialog = new GeneralProtocolSettings(protocolSettings);

            if (setupState == TitanSetupState.Completed) dialog.SetReadOnly();

            // Only an OK result marks the dialog dirty, which also re-enables OK for a temporary
            // setup.
            if (DialogResult.OK == dialog.ShowDialog())
            {
                settingsChanged = true;
                buttonApply.Enabled = true;
                buttonOK.Enabled = true;
            }
        }

       

        #region variables

        /// <summary>
        /// Holds the result of Save from the most recent Apply or OK; Cancel does not change it.
        /// </summary>
        public bool changesWasMade;
        
        /// <summary>
        /// True while there are edits not yet applied; it drives the Cancel confirmation and is
        /// cleared by Apply.
        /// </summary>
        private bool settingsChanged = false;
        private System.Collections.Generic.List<ImpSettingsData.TestSettings> listTestSetup;
        ZALNERO.Titan.Suite.Impedance.Enums.TitanSetupState setupState;
        
        
        /// <summary>
        /// Editors in the same order as the list rows, filled by InitializeUserControlList.
        /// </summary>
        private System.Collections.Generic.List<UserControl> controlList = new System.Collections.Generic.List<UserControl>();

        private String protocolName;
        /// <summary>
        /// The editor now shown in panel1 and hooked to NameChanged; it is null until the first row
        /// is selected.
        /// </summary>
        private UserControl lastSettingsUserControl = null;
        /// <summary>
        /// Stays null when the parameterless constructor is used, which turns off the blank-name
        /// check.
        /// </summary>
        private ZALNERO.Titan.Suite.Impedance.ImpSettingsData.ProtocolSettings protocolSettings = null;

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; base.Dispose handles the form's
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Method required for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
            buttonOK = new ZenveNo.UI.Button();
            buttonCancel = new ZenveNo.UI.Button();
            buttonApply = new ZenveNo.UI.Button();
            tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            menuGroupBox2 = new ZenveNo.UI.MenuGroupBox();
            testListView = new ZenveNo.UI.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            TestTypeImages = new System.Windows.Forms.ImageList(components);
            panel1 = new ZenveNo.UI.ScrollPanel();
            imageList1 = new System.Windows.Forms.ImageList(components);
            buttonProtocolSettings = new ZenveNo.UI.Button();
            tableLayoutPanel1.SuspendLayout();
            menuGroupBox2.SuspendLayout();
            base.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(buttonOK, "buttonOK");
            buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            buttonOK.Name = "buttonOK";
            buttonOK.Click += new System.EventHandler(buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(buttonApply, "buttonApply");
            buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
            buttonApply.Name = "buttonApply";
            buttonApply.Click += new System.EventHandler(buttonApply_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(menuGroupBox2, 0, 0);
            tableLayoutPanel1.Controls.Add(panel1, 1, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // menuGroupBox2
            // 
            menuGroupBox2.CanToggle = false;
            menuGroupBox2.CaptionAlignment = System.Drawing.StringAlignment.Center;
            menuGroupBox2.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.NoWrap;
            menuGroupBox2.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Standard;
            menuGroupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            menuGroupBox2.Controls.Add(testListView);
            resources.ApplyResources(menuGroupBox2, "menuGroupBox2");
            menuGroupBox2.ForeColor = System.Drawing.Color.White;
            menuGroupBox2.HideControlsInCaption = false;
            menuGroupBox2.Name = "menuGroupBox2";
            menuGroupBox2.RoundedCorners = ZenveNo.UI.Corners.All;
            // 
            // testListView
            // 
            testListView.BackColor = System.Drawing.SystemColors.Window;
            testListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            testListView.CausesValidation = false;
            testListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1 });
            resources.ApplyResources(testListView, "testListView");
            testListView.HideSelection = false;
            testListView.MultiSelect = false;
            testListView.Name = "testListView";
            testListView.Scrollable = false;
            testListView.ShowGroups = false;
            testListView.SmallImageList = TestTypeImages;
            testListView.UseCompatibleStateImageBehavior = false;
            testListView.SelectedIndexChanged += new System.EventHandler(testsListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(columnHeader1, "columnHeader1");
            // 
            // TestTypeImages
            // 
            TestTypeImages.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("TestTypeImages.ImageStream");
            TestTypeImages.TransparentColor = System.Drawing.Color.Transparent;
            TestTypeImages.Images.SetKeyName(0, "dsl_logo.bmp");
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            panel1.ScrollPaintType = ZenveNo.UI.HScrollBar.PaintTypes.Rectangle;
            // 
            // imageList1
            // 
            imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = System.Drawing.Color.Transparent;
            imageList1.Images.SetKeyName(0, "");
            imageList1.Images.SetKeyName(1, "");
            imageList1.Images.SetKeyName(2, "");
            imageList1.Images.SetKeyName(3, "");
            imageList1.Images.SetKeyName(4, "");
            imageList1.Images.SetKeyName(5, "");
            imageList1.Images.SetKeyName(6, "");
            imageList1.Images.SetKeyName(7, "");
            imageList1.Images.SetKeyName(8, "");
            // 
            // buttonProtocolSettings
            // 
            buttonProtocolSettings.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(buttonProtocolSettings, "buttonProtocolSettings");
            buttonProtocolSettings.Name = "buttonProtocolSettings";
            buttonProtocolSettings.Click += new System.EventHandler(button1_Click);
            // 
            // SettingsDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(buttonProtocolSettings);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            Controls.Add(buttonApply);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(SettingsDialog_FormClosing);
            KeyDown += new System.Windows.Forms.KeyEventHandler(SettingsDialog_KeyDown);
            tableLayoutPanel1.ResumeLayout(false);
            menuGroupBox2.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        #endregion

        #region controls

        private System.ComponentModel.IContainer components;

        #region MenuPanel
        private ZenveNo.UI.Button buttonOK;
		private ZenveNo.UI.Button buttonCancel;
        private ZenveNo.UI.Button buttonApply;

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private MenuGroupBox menuGroupBox2;
        /// <summary>
        /// Holds the small images used by testListView.
        /// </summary>
        private ImageList TestTypeImages;
        private ZenveNo.UI.ListView testListView;

        private System.Windows.Forms.ColumnHeader columnHeader1;
        private ImageList imageList1;

        /// <summary>
        /// Hosts the editor of the selected test, which is swapped in by the selection handler.
        /// </summary>
        private ScrollPanel panel1;
        private ZenveNo.UI.Button buttonProtocolSettings;
        #endregion

        #endregion
    }
}
