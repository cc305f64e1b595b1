/*
 * Edits one wideband tympanometry settings object through a WinForms panel of tabs, checkboxes,
 * combos and scroll bars. The constructor builds the controls, binds the combos to text lists, and
 * loads the stored values through SetupUserInterface and InitializeAgeSelector, and only after
 * that does it set doneInitializing. Control events funnel into PropertyChanged. Once that flag is
 * set, PropertyChanged raises TestPropertyChangedEvent and sets settingsChanged, which
 * ControlChanged reports. Save reads the controls back into the same object and maps display texts
 * to enums through the dictionary classes. A new default age is pushed to sibling panels in the
 * parent dialog's ControlList through SetDefaultAge, and externalChanging stops the echo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using ZALNERO.Titan.Suite.Impedance.Common_controls;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Edits a WideBandTympanometrySettings object in place. The constructor copies the stored
    /// settings into the controls, and Save copies them back. Changes are reported through
    /// TestPropertyChangedEvent only after construction has finished.
    /// </summary>
    public class WideBandTympanometrySetupControl2 : IAUserControl, SetupFormInterface
    {
        #region Class members

        /// <summary>
        /// Raised only by PropertyChanged, with this control as sender and null EventArgs, so
        /// subscribers must not read the event arguments.
        /// </summary>
        public event EventHandler TestPropertyChangedEvent;
        /// <summary>
        /// Carries the current name text after each edit of the name box, so the dialog can relabel
        /// the test.
        /// </summary>
        public event NameChangedDelegate NameChanged;

        /// <summary>
        /// Pressure step in daPa, matching the scroll bars' SmallChange and LargeChange of 25. Save
        /// and the labels both round to it.
        /// </summary>
        const Int32 scrollround = 25;

        /// <summary>
        /// Set once in the constructor from the cast argument. Every load step and every Save step
        /// reads or writes through this reference.
        /// </summary>
        private WideBandTympanometrySettings WBTSettings;
        /// <summary>
        /// False from construction until the last constructor step. While false, PropertyChanged
        /// returns at once, so loading stored values is not mistaken for a user edit.
        /// </summary>
        private bool doneInitializing;
        /// <summary>
        /// Set by PropertyChanged and by a confirmed folder choice. It is read by ControlChanged.
        /// </summary>
        private bool settingsChanged;
        /// <summary>
        /// Dialog whose ControlList is walked when the default age changes. It is needed as soon as
        /// InitializeAgeSelector selects an entry.
        /// </summary>
        private SettingsDialog parentControl;
        /// <summary>
        /// True only while SetDefaultAge assigns the age combo's selection. The age handler checks
        /// it to skip re-broadcasting.
        /// </summary>
        private bool externalChanging;

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Label nameOfSelectedTestLabel;
        private ZenveNo.UI.TextBox nameOfSelectedTestTextBox;
        private ZenveNo.UI.GroupBox DefaultViewGroupBox;
        private ZenveNo.UI.RadioButton radioButtonWBT_Tympanograms;
        private ZenveNo.UI.RadioButton radioButtonWBT_3DGraph;
        private ZenveNo.UI.RadioButton WBTAbsorbanceRadioButton;
        private ZenveNo.UI.TabControl tabControl1;
        private ZenveNo.UI.TabPage tabPage1;
        private ZenveNo.UI.TabPage tabPage2;
        private ZenveNo.UI.TabPage tabPage3;
        private ZenveNo.UI.GroupBox groupBox_1_Single;
        private ZenveNo.UI.Label labelNormativeData_1;
        private ZenveNo.UI.ComboBox comboBoxNormativeData_1;
        private ZenveNo.UI.Label labelFrequency_1;
        private ZenveNo.UI.ComboBox comboBoxFrequency_1;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.ComboBox comboBoxFrequency_2;
        private ZenveNo.UI.CheckBox checkBoxShow_2_SingleTymp;
        private NormativeBoxControl normativeBoxControl226Hz;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.ComboBox comboBoxFrequency_3;
        private ZenveNo.UI.CheckBox checkBoxShow_3_SingleTymp;
        private ZenveNo.UI.GroupBox groupBox_PeakPressure_Single_absorbance_parameters;
        private ZenveNo.UI.CheckBox checkBoxShow_PeakPressure_Asorbance_Ggraph;
        private ZenveNo.UI.GroupBox groupBox_AmbientPressure_SingleAbsorbanceParameters;
        private ZenveNo.UI.GroupBox singleAbsorbance_1_NormativeData;
        private ZenveNo.UI.CheckBox checkBox_1_ShowNormDataFor_5_95_Range;
        private ZenveNo.UI.CheckBox checkBox_1_ShowNormDataFor_10_90_Range;
        private ZenveNo.UI.ComboBox comboBox_1_NormativeData;
        private ZenveNo.UI.Label labelNormativeData;
        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.Label pumpSpeedLabel;
        private ZenveNo.UI.SetupScrollBar startPressureScrollBar;
        private ZenveNo.UI.Label stopPressureLabel;
        private ZenveNo.UI.SetupScrollBar stopPressureScrollBar;
        private ZenveNo.UI.ComboBox pumpSpeedComboBox;
        private ZenveNo.UI.Label startPressureLabel;
        private ZenveNo.UI.TabPage tabPage4;
        private ZenveNo.UI.GroupBox groupBox3D;
        private ZenveNo.UI.CheckBox checkBoxMultiColor;
        private ZenveNo.UI.CheckBox checkShow_AmbientPressure_Absorbance_Graph;
        private ZenveNo.UI.Label labelFirstTymp;
        private NormativeBoxControl normativeBoxControl1000Hz;
        private ZenveNo.UI.Button buttonBrowse;
        private ZenveNo.UI.TextBox textBoxDirectory;
        private ZenveNo.UI.Label label6;
        private ZenveNo.UI.CheckBox checkBoxSave3DTCurve;
        private ZenveNo.UI.CheckBox checkBoxOverlayAmbientPressure;
        private ZenveNo.UI.CheckBox checkBoxOverlayPeakPressure;
        private ZenveNo.UI.RadioButton radioButtonPressure;
        private ZenveNo.UI.RadioButton radioButtonCompliance;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Label labelDefaultAgeCategory;
        private ZenveNo.UI.ComboBox comboBoxDefaultAgeCategory;
        private ZenveNo.UI.CheckBox checkBoxShowWBAExamples;
        private ZenveNo.UI.CheckBox checkBoxShowPhase;
        private ZenveNo.UI.CheckBox checkBoxShowB;
        private ZenveNo.UI.CheckBox checkBoxShowG;
        private ZenveNo.UI.CheckBox checkBoxShowY;
        private ZenveNo.UI.Label labelCurves;
        private ZenveNo.UI.GroupBox groupBoxShowWBTympNorm;
        private ZenveNo.UI.CheckBox checkBoxShowWBTympNorm;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// A wbSettings of any other TestSettings type fails the cast with InvalidCastException. A
        /// null wbSettings passes the cast and then fails when TestName is read.
        /// </summary>
        public WideBandTympanometrySetupControl2(TestSettings wbSettings, SettingsDialog parent )
        {
            // Must run first, because every later step reads controls that this call creates.
            InitializeComponent();
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // turn on Control double buffering.

            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // Disables the automatic erasing of the entire label area on resizing.
            this.SetStyle(ControlStyles.UserPaint, true);

            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);// background must be transparent to avoid flickering
            this.DoubleBuffered = true;// so no flickering when radio button selections changed.

            //the colour of the background of this control is the same as that of the tabPage
            this.BackColor = Color.Transparent;
            // InitializeComponent paints the tab control maroon. This overrides it so the parent's
            // background shows through.
            tabControl1.BackColor = Color.Transparent;

            // Replaces the semi-transparent white that InitializeComponent gives each tab page.
            tabPage1.BackColor = Color.Transparent;
            tabPage2.BackColor = Color.Transparent;
            tabPage3.BackColor = Color.Transparent;
            tabPage4.BackColor = Color.Transparent;
            
            //singleAbsorbanceGroupBoxes
            groupBox_1_Single.PaintType = ZenveNo.UI.GroupBox.PaintTypes.TypeOne;
            
            //normativeBoxes
            normativeBoxControl226Hz.Title = Properties.Resources.NormativeBoxParameters + " " + "226" + Properties.Resources.Hz;
            normativeBoxControl226Hz.CheckBoxText = Properties.Resources.ShowNormativeBox;
            normativeBoxControl1000Hz.Title = Properties.Resources.NormativeBoxParameters + " " + "1000" + Properties.Resources.Hz;
            normativeBoxControl1000Hz.CheckBoxText = Properties.Resources.ShowNormativeBox;
            
            // Stored before InitializeAgeSelector runs, because selecting the stored age already
            // walks the parent's ControlList.
            parentControl = parent;

            // InitializeUIElements disables both overlay checkboxes, so it must run before
            // SetupUserInterface. There a stored true ShowAbsorbanceGraph raises CheckStateChanged
            // and re-enables the matching overlay.
            InitializeUIElements();

            //Can only init combos after assignment of enums so that SelectedItem is correctly set
            WBTSettings = (WideBandTympanometrySettings)wbSettings;
            //Name
            nameOfSelectedTestTextBox.Text = WBTSettings.TestName;

            //General
            pumpSpeedComboBox.DataSource = PumpSpeedDictionary.GetPumpSpeedTextListWBT();
            // Gives the combo a selection before SetupUserInterface applies the stored pump speed.
            pumpSpeedComboBox.SelectedIndex = 0;

            //3D
            comboBoxFrequency_1.DataSource = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyTextList();
            // Each combo is bound to the result of its own call. Combos bound to one shared list
            // instance in the same BindingContext share a CurrencyManager and would change
            // selection together.
            comboBoxFrequency_2.DataSource = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyTextList();
            comboBoxFrequency_3.DataSource = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyTextList();

            //1. Normative Box - We link these here in case normative boxes hidden.

            normativeBoxControl226Hz.SetNormativeBoxSettings(WBTSettings.NormativeBoxSettings226Hz);
            // Each box receives its stored settings here. Save later replaces both properties with
            // whatever each box's own Save returns.
            normativeBoxControl1000Hz.SetNormativeBoxSettings(WBTSettings.NormativeBoxSettings1000Hz);
            // The combos need their DataSource set first so that SelectedItem can match an entry.
            SetupUserInterface();

            //Default age category.
            InitializeAgeSelector();

            // This must stay the last step. Anything assigned before it counts as loading, not as
            // a user edit.
            doneInitializing = true;

        }

        /// <summary>
        /// Fills the combo with display texts, and Save maps the chosen text back to an enum.
        /// Selecting the stored category raises SelectedIndexChanged, whose handler already pushes
        /// the age to the panels in parentControl.ControlList. So parentControl must be set before
        /// this runs. If no key matches the stored category, nothing is selected.
        /// </summary>
        private void InitializeAgeSelector()
        {
            // Clearing first keeps a repeated call from adding duplicate entries.
            comboBoxDefaultAgeCategory.Items.Clear();

            // Items appear in the dictionary's enumeration order. The display text is what is
            // stored in the combo, and the key is only compared with the stored category.
            foreach( KeyValuePair<Impedance.Enums.AgeCategory,String> pair in WBTAgeGroupDictionary.GetDictionary())
            {
                comboBoxDefaultAgeCategory.Items.Add(pair.Value);
                if (pair.Key == WBTSettings.AgeCategory)
                {
                    // The selection is set while items are still being added, so the
                    // SelectedIndexChanged handler runs with the matching entry already present.
                    comboBoxDefaultAgeCategory.SelectedItem = pair.Value;
                }
            }


        }

        /// <summary>
        /// Gets the initial values of all the UI elements from the title dictionaries
        /// </summary>
        private void InitializeUIElements()
        {
            // Only one normative set is offered, so index 0 is always valid.
            comboBox_1_NormativeData.Items.Add(Properties.Resources.LiuSanfordNorms);
            comboBox_1_NormativeData.SelectedIndex = 0;
            
            // Each overlay stays disabled until its graph checkbox raises CheckStateChanged while
            // checked.
            checkBoxOverlayAmbientPressure.Enabled = false;
            checkBoxOverlayPeakPressure.Enabled = false;
                      
        }

        /// <summary>
        /// Base disposal also releases the child controls that InitializeComponent added to this
        /// control.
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
        /// Positions, sizes and texts come from the resource file through ApplyResources. The code
        /// here sets types, colours, scroll ranges and event wiring. Both pressure scroll bars run
        /// from -600 to 300 in steps of 25, with defaults of -400 and 200. The frequency and
        /// normative combos use SelectionChangeCommitted, which fires only for user picks. The pump
        /// speed and age combos use SelectedIndexChanged, which also fires for assignments from
        /// code. The two normative boxes are fixed to the 226 and 1000 frequencies.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WideBandTympanometrySetupControl2));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.nameOfSelectedTestLabel = new ZenveNo.UI.Label();
            this.nameOfSelectedTestTextBox = new ZenveNo.UI.TextBox();
            this.DefaultViewGroupBox = new ZenveNo.UI.GroupBox();
            this.WBTAbsorbanceRadioButton = new ZenveNo.UI.RadioButton();
            this.radioButtonWBT_Tympanograms = new ZenveNo.UI.RadioButton();
            this.radioButtonWBT_3DGraph = new ZenveNo.UI.RadioButton();
            this.tabControl1 = new ZenveNo.UI.TabControl();
            this.tabPage1 = new ZenveNo.UI.TabPage();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.labelDefaultAgeCategory = new ZenveNo.UI.Label();
            this.comboBoxDefaultAgeCategory = new ZenveNo.UI.ComboBox();
            this.buttonBrowse = new ZenveNo.UI.Button();
            this.textBoxDirectory = new ZenveNo.UI.TextBox();
            this.label6 = new ZenveNo.UI.Label();
            this.checkBoxSave3DTCurve = new ZenveNo.UI.CheckBox();
            this.pumpSpeedLabel = new ZenveNo.UI.Label();
            this.startPressureScrollBar = new ZenveNo.UI.SetupScrollBar();
            this.stopPressureLabel = new ZenveNo.UI.Label();
            this.stopPressureScrollBar = new ZenveNo.UI.SetupScrollBar();
            this.pumpSpeedComboBox = new ZenveNo.UI.ComboBox();
            this.startPressureLabel = new ZenveNo.UI.Label();
            this.tabPage4 = new ZenveNo.UI.TabPage();
            this.groupBox3D = new ZenveNo.UI.GroupBox();
            this.checkBoxMultiColor = new ZenveNo.UI.CheckBox();
            this.tabPage2 = new ZenveNo.UI.TabPage();
            this.groupBoxShowWBTympNorm = new ZenveNo.UI.GroupBox();
            this.checkBoxShowWBTympNorm = new ZenveNo.UI.CheckBox();
            this.normativeBoxControl1000Hz = new NormativeBoxControl();
            this.groupBox_1_Single = new ZenveNo.UI.GroupBox();
            this.checkBoxShowPhase = new ZenveNo.UI.CheckBox();
            this.checkBoxShowB = new ZenveNo.UI.CheckBox();
            this.checkBoxShowG = new ZenveNo.UI.CheckBox();
            this.checkBoxShowY = new ZenveNo.UI.CheckBox();
            this.labelCurves = new ZenveNo.UI.Label();
            this.radioButtonPressure = new ZenveNo.UI.RadioButton();
            this.radioButtonCompliance = new ZenveNo.UI.RadioButton();
            this.label3 = new ZenveNo.UI.Label();
            this.labelFirstTymp = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            this.labelNormativeData_1 = new ZenveNo.UI.Label();
            this.comboBoxFrequency_3 = new ZenveNo.UI.ComboBox();
            this.label1 = new ZenveNo.UI.Label();
            this.checkBoxShow_3_SingleTymp = new ZenveNo.UI.CheckBox();
            this.comboBoxNormativeData_1 = new ZenveNo.UI.ComboBox();
            this.comboBoxFrequency_2 = new ZenveNo.UI.ComboBox();
            this.labelFrequency_1 = new ZenveNo.UI.Label();
            this.comboBoxFrequency_1 = new ZenveNo.UI.ComboBox();
            this.checkBoxShow_2_SingleTymp = new ZenveNo.UI.CheckBox();
            this.normativeBoxControl226Hz = new NormativeBoxControl();
            this.tabPage3 = new ZenveNo.UI.TabPage();
            this.groupBox_PeakPressure_Single_absorbance_parameters = new ZenveNo.UI.GroupBox();
            this.checkBoxOverlayAmbientPressure = new ZenveNo.UI.CheckBox();
            this.checkBoxShow_PeakPressure_Asorbance_Ggraph = new ZenveNo.UI.CheckBox();
            this.groupBox_AmbientPressure_SingleAbsorbanceParameters = new ZenveNo.UI.GroupBox();
            this.checkBoxOverlayPeakPressure = new ZenveNo.UI.CheckBox();
            this.checkShow_AmbientPressure_Absorbance_Graph = new ZenveNo.UI.CheckBox();
            this.singleAbsorbance_1_NormativeData = new ZenveNo.UI.GroupBox();
            this.checkBoxShowWBAExamples = new ZenveNo.UI.CheckBox();
            this.checkBox_1_ShowNormDataFor_5_95_Range = new ZenveNo.UI.CheckBox();
            this.checkBox_1_ShowNormDataFor_10_90_Range = new ZenveNo.UI.CheckBox();
            this.comboBox_1_NormativeData = new ZenveNo.UI.ComboBox();
            this.labelNormativeData = new ZenveNo.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.DefaultViewGroupBox.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox3D.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBoxShowWBTympNorm.SuspendLayout();
            this.groupBox_1_Single.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox_PeakPressure_Single_absorbance_parameters.SuspendLayout();
            this.groupBox_AmbientPressure_SingleAbsorbanceParameters.SuspendLayout();
            this.singleAbsorbance_1_NormativeData.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.DefaultViewGroupBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tabControl1, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // nameOfSelectedTestLabel
            // 
            resources.ApplyResources(this.nameOfSelectedTestLabel, "nameOfSelectedTestLabel");
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.nameOfSelectedTestLabel.Trim = false;
            // 
            // nameOfSelectedTestTextBox
            // 
            this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.nameOfSelectedTestTextBox, "nameOfSelectedTestTextBox");
            this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
            this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(this.nameOfSelectedTestTextBox_TextChanged);
            // 
            // DefaultViewGroupBox
            // 
            this.DefaultViewGroupBox.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.DefaultViewGroupBox.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.DefaultViewGroupBox.Controls.Add(this.WBTAbsorbanceRadioButton);
            this.DefaultViewGroupBox.Controls.Add(this.radioButtonWBT_Tympanograms);
            this.DefaultViewGroupBox.Controls.Add(this.radioButtonWBT_3DGraph);
            resources.ApplyResources(this.DefaultViewGroupBox, "DefaultViewGroupBox");
            this.DefaultViewGroupBox.Name = "DefaultViewGroupBox";
            this.DefaultViewGroupBox.TabStop = false;
            // 
            // WBTAbsorbanceRadioButton
            // 
            resources.ApplyResources(this.WBTAbsorbanceRadioButton, "WBTAbsorbanceRadioButton");
            this.WBTAbsorbanceRadioButton.ForeColor = System.Drawing.Color.White;
            this.WBTAbsorbanceRadioButton.Name = "WBTAbsorbanceRadioButton";
            this.WBTAbsorbanceRadioButton.TabStop = true;
            this.WBTAbsorbanceRadioButton.UseVisualStyleBackColor = true;
            this.WBTAbsorbanceRadioButton.CheckedChanged += new System.EventHandler(this.WBTAbsorbanceRadioButton_CheckedChanged);
            // 
            // radioButtonWBT_Tympanograms
            // 
            resources.ApplyResources(this.radioButtonWBT_Tympanograms, "radioButtonWBT_Tympanograms");
            this.radioButtonWBT_Tympanograms.ForeColor = System.Drawing.Color.White;
            this.radioButtonWBT_Tympanograms.Name = "radioButtonWBT_Tympanograms";
            this.radioButtonWBT_Tympanograms.TabStop = true;
            this.radioButtonWBT_Tympanograms.UseVisualStyleBackColor = true;
            this.radioButtonWBT_Tympanograms.CheckedChanged += new System.EventHandler(this.radioButtonWBT_Tympanograms_CheckedChanged);
            // 
            // radioButtonWBT_3DGraph
            // 
            resources.ApplyResources(this.radioButtonWBT_3DGraph, "radioButtonWBT_3DGraph");
            this.radioButtonWBT_3DGraph.ForeColor = System.Drawing.Color.White;
            this.radioButtonWBT_3DGraph.Name = "radioButtonWBT_3DGraph";
            this.radioButtonWBT_3DGraph.TabStop = true;
            this.radioButtonWBT_3DGraph.UseVisualStyleBackColor = true;
            this.radioButtonWBT_3DGraph.CheckedChanged += new System.EventHandler(this.radioButtonWBT_3DGraph_CheckedChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.BackColor = System.Drawing.Color.Maroon;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPage1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.labelDefaultAgeCategory);
            this.groupBox1.Controls.Add(this.comboBoxDefaultAgeCategory);
            this.groupBox1.Controls.Add(this.buttonBrowse);
            this.groupBox1.Controls.Add(this.textBoxDirectory);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.checkBoxSave3DTCurve);
            this.groupBox1.Controls.Add(this.pumpSpeedLabel);
            this.groupBox1.Controls.Add(this.startPressureScrollBar);
            this.groupBox1.Controls.Add(this.stopPressureLabel);
            this.groupBox1.Controls.Add(this.stopPressureScrollBar);
            this.groupBox1.Controls.Add(this.pumpSpeedComboBox);
            this.groupBox1.Controls.Add(this.startPressureLabel);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.PaintType = ZenveNo.UI.GroupBox.PaintTypes.TypeOne;
            this.groupBox1.TabStop = false;
            // 
            // labelDefaultAgeCategory
            // 
            resources.ApplyResources(this.labelDefaultAgeCategory, "labelDefaultAgeCategory");
            this.labelDefaultAgeCategory.Name = "labelDefaultAgeCategory";
            this.labelDefaultAgeCategory.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelDefaultAgeCategory.Trim = false;
            // 
            // comboBoxDefaultAgeCategory
            // 
            this.comboBoxDefaultAgeCategory.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxDefaultAgeCategory.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxDefaultAgeCategory, "comboBoxDefaultAgeCategory");
            this.comboBoxDefaultAgeCategory.FormattingEnabled = true;
            this.comboBoxDefaultAgeCategory.Name = "comboBoxDefaultAgeCategory";
            this.comboBoxDefaultAgeCategory.SelectedIndexChanged += new System.EventHandler(this.comboBoxDefaultAgeCategory_SelectedIndexChanged);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxDirectory
            // 
            this.textBoxDirectory.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxDirectory.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxDirectory, "textBoxDirectory");
            this.textBoxDirectory.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxDirectory.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxDirectory.Name = "textBoxDirectory";
            this.textBoxDirectory.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxDirectory.TextChanged += new System.EventHandler(this.textBoxDirectory_TextChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label6.Trim = false;
            // 
            // checkBoxSave3DTCurve
            // 
            resources.ApplyResources(this.checkBoxSave3DTCurve, "checkBoxSave3DTCurve");
            this.checkBoxSave3DTCurve.ForeColor = System.Drawing.Color.White;
            this.checkBoxSave3DTCurve.Name = "checkBoxSave3DTCurve";
            this.checkBoxSave3DTCurve.UseVisualStyleBackColor = true;
            this.checkBoxSave3DTCurve.CheckedChanged += new System.EventHandler(this.checkBoxSave3DTCurve_CheckedChanged);
            // 
            // pumpSpeedLabel
            // 
            resources.ApplyResources(this.pumpSpeedLabel, "pumpSpeedLabel");
            this.pumpSpeedLabel.Name = "pumpSpeedLabel";
            this.pumpSpeedLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.pumpSpeedLabel.Trim = false;
            // 
            // startPressureScrollBar
            // 
            this.startPressureScrollBar.AccessibleDescription = Properties.Resources.Range_795_To_2000;
            this.startPressureScrollBar.AccessibleName = Properties.Resources.Range_795_To_2000;
            this.startPressureScrollBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.startPressureScrollBar, "startPressureScrollBar");
            this.startPressureScrollBar.ForeColor = System.Drawing.Color.White;
            this.startPressureScrollBar.LargeChange = 25;
            this.startPressureScrollBar.Maximum = 300;
            this.startPressureScrollBar.Minimum = -600;
            this.startPressureScrollBar.Name = "startPressureScrollBar";
            this.startPressureScrollBar.SmallChange = 25;
            this.startPressureScrollBar.TabStop = true;
            this.startPressureScrollBar.Value = -400;
            this.startPressureScrollBar.ValueChanged += new System.EventHandler(this.startPressureScrollBar_ValueChanged);
            // 
            // stopPressureLabel
            // 
            resources.ApplyResources(this.stopPressureLabel, "stopPressureLabel");
            this.stopPressureLabel.Name = "stopPressureLabel";
            this.stopPressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stopPressureLabel.Trim = false;
            // 
            // stopPressureScrollBar
            // 
            this.stopPressureScrollBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.stopPressureScrollBar, "stopPressureScrollBar");
            this.stopPressureScrollBar.ForeColor = System.Drawing.Color.White;
            this.stopPressureScrollBar.LargeChange = 25;
            this.stopPressureScrollBar.Maximum = 300;
            this.stopPressureScrollBar.Minimum = -600;
            this.stopPressureScrollBar.Name = "stopPressureScrollBar";
            this.stopPressureScrollBar.SmallChange = 25;
            this.stopPressureScrollBar.TabStop = true;
            this.stopPressureScrollBar.Value = 200;
            this.stopPressureScrollBar.ValueChanged += new System.EventHandler(this.stopPressureScrollBar_ValueChanged);
            // 
            // pumpSpeedComboBox
            // 
            this.pumpSpeedComboBox.BackColor = System.Drawing.Color.Transparent;
            this.pumpSpeedComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.pumpSpeedComboBox, "pumpSpeedComboBox");
            this.pumpSpeedComboBox.Name = "pumpSpeedComboBox";
            this.pumpSpeedComboBox.SelectedIndexChanged += new System.EventHandler(this.pumpSpeedComboBox_SelectedIndexChanged);
            // 
            // startPressureLabel
            // 
            resources.ApplyResources(this.startPressureLabel, "startPressureLabel");
            this.startPressureLabel.Name = "startPressureLabel";
            this.startPressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.startPressureLabel.Trim = false;
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPage4.Controls.Add(this.groupBox3D);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            // 
            // groupBox3D
            // 
            this.groupBox3D.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.groupBox3D.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3D.Controls.Add(this.checkBoxMultiColor);
            resources.ApplyResources(this.groupBox3D, "groupBox3D");
            this.groupBox3D.Name = "groupBox3D";
            this.groupBox3D.PaintType = ZenveNo.UI.GroupBox.PaintTypes.TypeOne;
            this.groupBox3D.TabStop = false;
            // 
            // checkBoxMultiColor
            // 
            resources.ApplyResources(this.checkBoxMultiColor, "checkBoxMultiColor");
            this.checkBoxMultiColor.ForeColor = System.Drawing.Color.White;
            this.checkBoxMultiColor.Name = "checkBoxMultiColor";
            this.checkBoxMultiColor.UseVisualStyleBackColor = true;
            this.checkBoxMultiColor.CheckedChanged += new System.EventHandler(this.checkBoxMultiColor_CheckedChanged);
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPage2.Controls.Add(this.groupBoxShowWBTympNorm);
            this.tabPage2.Controls.Add(this.normativeBoxControl1000Hz);
            this.tabPage2.Controls.Add(this.groupBox_1_Single);
            this.tabPage2.Controls.Add(this.normativeBoxControl226Hz);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBoxShowWBTympNorm
            // 
            this.groupBoxShowWBTympNorm.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.groupBoxShowWBTympNorm.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxShowWBTympNorm.Controls.Add(this.checkBoxShowWBTympNorm);
            resources.ApplyResources(this.groupBoxShowWBTympNorm, "groupBoxShowWBTympNorm");
            this.groupBoxShowWBTympNorm.Name = "groupBoxShowWBTympNorm";
            this.groupBoxShowWBTympNorm.TabStop = false;
            // 
            // checkBoxShowWBTympNorm
            // 
            resources.ApplyResources(this.checkBoxShowWBTympNorm, "checkBoxShowWBTympNorm");
            this.checkBoxShowWBTympNorm.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowWBTympNorm.Name = "checkBoxShowWBTympNorm";
            this.checkBoxShowWBTympNorm.UseVisualStyleBackColor = false;
            this.checkBoxShowWBTympNorm.CheckedChanged += new System.EventHandler(this.checkBoxShowWBTympNorm_CheckedChanged);
            // 
            // normativeBoxControl1000Hz
            // 
            this.normativeBoxControl1000Hz.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.normativeBoxControl1000Hz, "normativeBoxControl1000Hz");
            this.normativeBoxControl1000Hz.Name = "normativeBoxControl1000Hz";
            this.normativeBoxControl1000Hz.ShowNormativeData = false;
            this.normativeBoxControl1000Hz.wBTSingleTympFrequency = Impedance.Enums.WBTSingleTympFrequency.WBTF1000;
            this.normativeBoxControl1000Hz.TestPropertyChangedEvent += new System.EventHandler(this.normativeBoxControl1000Hz_TestPropertyChangedEvent);
            // 
            // groupBox_1_Single
            // 
            this.groupBox_1_Single.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.groupBox_1_Single.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox_1_Single.Controls.Add(this.checkBoxShowPhase);
            this.groupBox_1_Single.Controls.Add(this.checkBoxShowB);
            this.groupBox_1_Single.Controls.Add(this.checkBoxShowG);
            this.groupBox_1_Single.Controls.Add(this.checkBoxShowY);
            this.groupBox_1_Single.Controls.Add(this.labelCurves);
            this.groupBox_1_Single.Controls.Add(this.radioButtonPressure);
            this.groupBox_1_Single.Controls.Add(this.radioButtonCompliance);
            this.groupBox_1_Single.Controls.Add(this.label3);
            this.groupBox_1_Single.Controls.Add(this.labelFirstTymp);
            this.groupBox_1_Single.Controls.Add(this.label2);
            this.groupBox_1_Single.Controls.Add(this.labelNormativeData_1);
            this.groupBox_1_Single.Controls.Add(this.comboBoxFrequency_3);
            this.groupBox_1_Single.Controls.Add(this.label1);
            this.groupBox_1_Single.Controls.Add(this.checkBoxShow_3_SingleTymp);
            this.groupBox_1_Single.Controls.Add(this.comboBoxNormativeData_1);
            this.groupBox_1_Single.Controls.Add(this.comboBoxFrequency_2);
            this.groupBox_1_Single.Controls.Add(this.labelFrequency_1);
            this.groupBox_1_Single.Controls.Add(this.comboBoxFrequency_1);
            this.groupBox_1_Single.Controls.Add(this.checkBoxShow_2_SingleTymp);
            resources.ApplyResources(this.groupBox_1_Single, "groupBox_1_Single");
            this.groupBox_1_Single.Name = "groupBox_1_Single";
            this.groupBox_1_Single.TabStop = false;
            // 
            // checkBoxShowPhase
            // 
            resources.ApplyResources(this.checkBoxShowPhase, "checkBoxShowPhase");
            this.checkBoxShowPhase.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowPhase.Name = "checkBoxShowPhase";
            this.checkBoxShowPhase.UseVisualStyleBackColor = false;
            this.checkBoxShowPhase.CheckedChanged += new System.EventHandler(this.checkBoxShowPhase_CheckedChanged);
            // 
            // checkBoxShowB
            // 
            resources.ApplyResources(this.checkBoxShowB, "checkBoxShowB");
            this.checkBoxShowB.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowB.Name = "checkBoxShowB";
            this.checkBoxShowB.UseVisualStyleBackColor = false;
            this.checkBoxShowB.CheckedChanged += new System.EventHandler(this.checkBoxShowB_CheckedChanged);
            // 
            // checkBoxShowG
            // 
            resources.ApplyResources(this.checkBoxShowG, "checkBoxShowG");
            this.checkBoxShowG.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowG.Name = "checkBoxShowG";
            this.checkBoxShowG.UseVisualStyleBackColor = false;
            this.checkBoxShowG.CheckedChanged += new System.EventHandler(this.checkBoxShowG_CheckedChanged);
            // 
            // checkBoxShowY
            // 
            resources.ApplyResources(this.checkBoxShowY, "checkBoxShowY");
            this.checkBoxShowY.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowY.Name = "checkBoxShowY";
            this.checkBoxShowY.UseVisualStyleBackColor = false;
            this.checkBoxShowY.CheckedChanged += new System.EventHandler(this.checkBoxShowY_CheckedChanged);
            // 
            // labelCurves
            // 
            resources.ApplyResources(this.labelCurves, "labelCurves");
            this.labelCurves.Name = "labelCurves";
            this.labelCurves.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelCurves.Trim = false;
            // 
            // radioButtonPressure
            // 
            resources.ApplyResources(this.radioButtonPressure, "radioButtonPressure");
            this.radioButtonPressure.ForeColor = System.Drawing.Color.White;
            this.radioButtonPressure.Name = "radioButtonPressure";
            this.radioButtonPressure.TabStop = true;
            this.radioButtonPressure.UseVisualStyleBackColor = true;
            this.radioButtonPressure.CheckedChanged += new System.EventHandler(this.radioButtonPressure_CheckedChanged);
            // 
            // radioButtonCompliance
            // 
            resources.ApplyResources(this.radioButtonCompliance, "radioButtonCompliance");
            this.radioButtonCompliance.ForeColor = System.Drawing.Color.White;
            this.radioButtonCompliance.Name = "radioButtonCompliance";
            this.radioButtonCompliance.TabStop = true;
            this.radioButtonCompliance.UseVisualStyleBackColor = true;
            this.radioButtonCompliance.CheckedChanged += new System.EventHandler(this.radioButtonCompliance_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.Trim = false;
            // 
            // labelFirstTymp
            // 
            resources.ApplyResources(this.labelFirstTymp, "labelFirstTymp");
            this.labelFirstTymp.Name = "labelFirstTymp";
            this.labelFirstTymp.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFirstTymp.Trim = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Trim = false;
            // 
            // labelNormativeData_1
            // 
            resources.ApplyResources(this.labelNormativeData_1, "labelNormativeData_1");
            this.labelNormativeData_1.Name = "labelNormativeData_1";
            this.labelNormativeData_1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeData_1.Trim = false;
            // 
            // comboBoxFrequency_3
            // 
            this.comboBoxFrequency_3.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxFrequency_3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxFrequency_3, "comboBoxFrequency_3");
            this.comboBoxFrequency_3.FormattingEnabled = true;
            this.comboBoxFrequency_3.Name = "comboBoxFrequency_3";
            this.comboBoxFrequency_3.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFrequency_3_SelectionChangeCommitted);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Trim = false;
            // 
            // checkBoxShow_3_SingleTymp
            // 
            resources.ApplyResources(this.checkBoxShow_3_SingleTymp, "checkBoxShow_3_SingleTymp");
            this.checkBoxShow_3_SingleTymp.ForeColor = System.Drawing.Color.White;
            this.checkBoxShow_3_SingleTymp.Name = "checkBoxShow_3_SingleTymp";
            this.checkBoxShow_3_SingleTymp.UseVisualStyleBackColor = true;
            this.checkBoxShow_3_SingleTymp.CheckedChanged += new System.EventHandler(this.checkBoxShow_3_SingleTymp_CheckedChanged_1);
            // 
            // comboBoxNormativeData_1
            // 
            this.comboBoxNormativeData_1.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxNormativeData_1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxNormativeData_1, "comboBoxNormativeData_1");
            this.comboBoxNormativeData_1.FormattingEnabled = true;
            this.comboBoxNormativeData_1.Items.AddRange(new object[] {
            resources.GetString("comboBoxNormativeData_1.Items")});
            this.comboBoxNormativeData_1.Name = "comboBoxNormativeData_1";
            this.comboBoxNormativeData_1.SelectionChangeCommitted += new System.EventHandler(this.comboBoxNormativeData_1_SelectionChangeCommitted);
            // 
            // comboBoxFrequency_2
            // 
            this.comboBoxFrequency_2.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxFrequency_2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxFrequency_2, "comboBoxFrequency_2");
            this.comboBoxFrequency_2.FormattingEnabled = true;
            this.comboBoxFrequency_2.Name = "comboBoxFrequency_2";
            this.comboBoxFrequency_2.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFrequency_2_SelectionChangeCommitted);
            // 
            // labelFrequency_1
            // 
            resources.ApplyResources(this.labelFrequency_1, "labelFrequency_1");
            this.labelFrequency_1.Name = "labelFrequency_1";
            this.labelFrequency_1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFrequency_1.Trim = false;
            // 
            // comboBoxFrequency_1
            // 
            this.comboBoxFrequency_1.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxFrequency_1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxFrequency_1, "comboBoxFrequency_1");
            this.comboBoxFrequency_1.FormattingEnabled = true;
            this.comboBoxFrequency_1.Name = "comboBoxFrequency_1";
            this.comboBoxFrequency_1.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFrequency_1_SelectionChangeCommitted);
            // 
            // checkBoxShow_2_SingleTymp
            // 
            resources.ApplyResources(this.checkBoxShow_2_SingleTymp, "checkBoxShow_2_SingleTymp");
            this.checkBoxShow_2_SingleTymp.ForeColor = System.Drawing.Color.White;
            this.checkBoxShow_2_SingleTymp.Name = "checkBoxShow_2_SingleTymp";
            this.checkBoxShow_2_SingleTymp.UseVisualStyleBackColor = true;
            this.checkBoxShow_2_SingleTymp.CheckedChanged += new System.EventHandler(this.checkBoxShow_2_SingleTymp_CheckedChanged_1);
            // 
            // normativeBoxControl226Hz
            // 
            this.normativeBoxControl226Hz.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.normativeBoxControl226Hz, "normativeBoxControl226Hz");
            this.normativeBoxControl226Hz.Name = "normativeBoxControl226Hz";
            this.normativeBoxControl226Hz.ShowNormativeData = false;
            this.normativeBoxControl226Hz.wBTSingleTympFrequency = Impedance.Enums.WBTSingleTympFrequency.WBTF226;
            this.normativeBoxControl226Hz.TestPropertyChangedEvent += new System.EventHandler(this.normativeBoxControl226Hz_TestPropertyChangedEvent);
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.tabPage3.Controls.Add(this.groupBox_PeakPressure_Single_absorbance_parameters);
            this.tabPage3.Controls.Add(this.groupBox_AmbientPressure_SingleAbsorbanceParameters);
            this.tabPage3.Controls.Add(this.singleAbsorbance_1_NormativeData);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox_PeakPressure_Single_absorbance_parameters
            // 
            this.groupBox_PeakPressure_Single_absorbance_parameters.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.groupBox_PeakPressure_Single_absorbance_parameters.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox_PeakPressure_Single_absorbance_parameters.Controls.Add(this.checkBoxOverlayAmbientPressure);
            this.groupBox_PeakPressure_Single_absorbance_parameters.Controls.Add(this.checkBoxShow_PeakPressure_Asorbance_Ggraph);
            resources.ApplyResources(this.groupBox_PeakPressure_Single_absorbance_parameters, "groupBox_PeakPressure_Single_absorbance_parameters");
            this.groupBox_PeakPressure_Single_absorbance_parameters.Name = "groupBox_PeakPressure_Single_absorbance_parameters";
            this.groupBox_PeakPressure_Single_absorbance_parameters.PaintType = ZenveNo.UI.GroupBox.PaintTypes.TypeOne;
            this.groupBox_PeakPressure_Single_absorbance_parameters.TabStop = false;
            // 
            // checkBoxOverlayAmbientPressure
            // 
            resources.ApplyResources(this.checkBoxOverlayAmbientPressure, "checkBoxOverlayAmbientPressure");
            this.checkBoxOverlayAmbientPressure.ForeColor = System.Drawing.Color.White;
            this.checkBoxOverlayAmbientPressure.Name = "checkBoxOverlayAmbientPressure";
            this.checkBoxOverlayAmbientPressure.UseVisualStyleBackColor = true;
            this.checkBoxOverlayAmbientPressure.CheckStateChanged += new System.EventHandler(this.checkBoxOverlayAmbientPressure_CheckStateChanged);
            // 
            // checkBoxShow_PeakPressure_Asorbance_Ggraph
            // 
            resources.ApplyResources(this.checkBoxShow_PeakPressure_Asorbance_Ggraph, "checkBoxShow_PeakPressure_Asorbance_Ggraph");
            this.checkBoxShow_PeakPressure_Asorbance_Ggraph.ForeColor = System.Drawing.Color.White;
            this.checkBoxShow_PeakPressure_Asorbance_Ggraph.Name = "checkBoxShow_PeakPressure_Asorbance_Ggraph";
            this.checkBoxShow_PeakPressure_Asorbance_Ggraph.UseVisualStyleBackColor = true;
            this.checkBoxShow_PeakPressure_Asorbance_Ggraph.CheckStateChanged += new System.EventHandler(this.checkBoxShow_PeakPressure_Asorbance_Ggraph_CheckStateChanged);
            // 
            // groupBox_AmbientPressure_SingleAbsorbanceParameters
            // 
            this.groupBox_AmbientPressure_SingleAbsorbanceParameters.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.groupBox_AmbientPressure_SingleAbsorbanceParameters.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox_AmbientPressure_SingleAbsorbanceParameters.Controls.Add(this.checkBoxOverlayPeakPressure);
            this.groupBox_AmbientPressure_SingleAbsorbanceParameters.Controls.Add(this.checkShow_AmbientPressure_Absorbance_Graph);
            resources.ApplyResources(this.groupBox_AmbientPressure_SingleAbsorbanceParameters, "groupBox_AmbientPressure_SingleAbsorbanceParameters");
            this.groupBox_AmbientPressure_SingleAbsorbanceParameters.Name = "groupBox_AmbientPressure_SingleAbsorbanceParameters";
            this.groupBox_AmbientPressure_SingleAbsorbanceParameters.PaintType = ZenveNo.UI.GroupBox.PaintTypes.TypeOne;
            this.groupBox_AmbientPressure_SingleAbsorbanceParameters.TabStop = false;
            // 
            // checkBoxOverlayPeakPressure
            // 
            resources.ApplyResources(this.checkBoxOverlayPeakPressure, "checkBoxOverlayPeakPressure");
            this.checkBoxOverlayPeakPressure.ForeColor = System.Drawing.Color.White;
            this.checkBoxOverlayPeakPressure.Name = "checkBoxOverlayPeakPressure";
            this.checkBoxOverlayPeakPressure.UseVisualStyleBackColor = true;
            this.checkBoxOverlayPeakPressure.CheckStateChanged += new System.EventHandler(this.checkBoxOverlayPeakPressure_CheckStateChanged);
            // 
            // checkShow_AmbientPressure_Absorbance_Graph
            // 
            resources.ApplyResources(this.checkShow_AmbientPressure_Absorbance_Graph, "checkShow_AmbientPressure_Absorbance_Graph");
            this.checkShow_AmbientPressure_Absorbance_Graph.ForeColor = System.Drawing.Color.White;
            this.checkShow_AmbientPressure_Absorbance_Graph.Name = "checkShow_AmbientPressure_Absorbance_Graph";
            this.checkShow_AmbientPressure_Absorbance_Graph.UseVisualStyleBackColor = true;
            this.checkShow_AmbientPressure_Absorbance_Graph.CheckStateChanged += new System.EventHandler(this.checkShow_AmbientPressure_Absorbance_Graph_CheckStateChanged);
            // 
            // singleAbsorbance_1_NormativeData
            // 
            this.singleAbsorbance_1_NormativeData.CaptionFormat = default(ZenveNo.UI.Wrap);
            this.singleAbsorbance_1_NormativeData.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.singleAbsorbance_1_NormativeData.Controls.Add(this.checkBoxShowWBAExamples);
            this.singleAbsorbance_1_NormativeData.Controls.Add(this.checkBox_1_ShowNormDataFor_5_95_Range);
            this.singleAbsorbance_1_NormativeData.Controls.Add(this.checkBox_1_ShowNormDataFor_10_90_Range);
            this.singleAbsorbance_1_NormativeData.Controls.Add(this.comboBox_1_NormativeData);
            this.singleAbsorbance_1_NormativeData.Controls.Add(this.labelNormativeData);
            resources.ApplyResources(this.singleAbsorbance_1_NormativeData, "singleAbsorbance_1_NormativeData");
            this.singleAbsorbance_1_NormativeData.Name = "singleAbsorbance_1_NormativeData";
            this.singleAbsorbance_1_NormativeData.TabStop = false;
            // 
            // checkBoxShowWBAExamples
            // 
            resources.ApplyResources(this.checkBoxShowWBAExamples, "checkBoxShowWBAExamples");
            this.checkBoxShowWBAExamples.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowWBAExamples.Name = "checkBoxShowWBAExamples";
            this.checkBoxShowWBAExamples.UseVisualStyleBackColor = true;
            this.checkBoxShowWBAExamples.CheckedChanged += new System.EventHandler(this.checkBoxShowWBAExamples_CheckedChanged);
            // 
            // checkBox_1_ShowNormDataFor_5_95_Range
            // 
            resources.ApplyResources(this.checkBox_1_ShowNormDataFor_5_95_Range, "checkBox_1_ShowNormDataFor_5_95_Range");
            this.checkBox_1_ShowNormDataFor_5_95_Range.ForeColor = System.Drawing.Color.White;
            this.checkBox_1_ShowNormDataFor_5_95_Range.Name = "checkBox_1_ShowNormDataFor_5_95_Range";
            this.checkBox_1_ShowNormDataFor_5_95_Range.UseVisualStyleBackColor = true;
            this.checkBox_1_ShowNormDataFor_5_95_Range.CheckedChanged += new System.EventHandler(this.checkBox_1_ShowNormDataFor_5_95_Range_CheckedChanged);
            // 
            // checkBox_1_ShowNormDataFor_10_90_Range
            // 
            resources.ApplyResources(this.checkBox_1_ShowNormDataFor_10_90_Range, "checkBox_1_ShowNormDataFor_10_90_Range");
            this.checkBox_1_ShowNormDataFor_10_90_Range.ForeColor = System.Drawing.Color.White;
            this.checkBox_1_ShowNormDataFor_10_90_Range.Name = "checkBox_1_ShowNormDataFor_10_90_Range";
            this.checkBox_1_ShowNormDataFor_10_90_Range.UseVisualStyleBackColor = true;
            this.checkBox_1_ShowNormDataFor_10_90_Range.CheckedChanged += new System.EventHandler(this.checkBox_1_ShowNormDataFor_10_90_Range_CheckedChanged);
            // 
            // comboBox_1_NormativeData
            // 
            this.comboBox_1_NormativeData.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox_1_NormativeData.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBox_1_NormativeData, "comboBox_1_NormativeData");
            this.comboBox_1_NormativeData.FormattingEnabled = true;
            this.comboBox_1_NormativeData.Name = "comboBox_1_NormativeData";
            this.comboBox_1_NormativeData.SelectionChangeCommitted += new System.EventHandler(this.comboBox_1_NormativeData_SelectionChangeCommitted);
            // 
            // labelNormativeData
            // 
            resources.ApplyResources(this.labelNormativeData, "labelNormativeData");
            this.labelNormativeData.Name = "labelNormativeData";
            this.labelNormativeData.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeData.Trim = false;
            // 
            // WideBandTympanometrySetupControl2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "WideBandTympanometrySetupControl2";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.DefaultViewGroupBox.ResumeLayout(false);
            this.DefaultViewGroupBox.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.groupBox3D.ResumeLayout(false);
            this.groupBox3D.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBoxShowWBTympNorm.ResumeLayout(false);
            this.groupBoxShowWBTympNorm.PerformLayout();
            this.groupBox_1_Single.ResumeLayout(false);
            this.groupBox_1_Single.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.groupBox_PeakPressure_Single_absorbance_parameters.ResumeLayout(false);
            this.groupBox_PeakPressure_Single_absorbance_parameters.PerformLayout();
            this.groupBox_AmbientPressure_SingleAbsorbanceParameters.ResumeLayout(false);
            this.groupBox_AmbientPressure_SingleAbsorbanceParameters.PerformLayout();
            this.singleAbsorbance_1_NormativeData.ResumeLayout(false);
            this.singleAbsorbance_1_NormativeData.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies every control into WBTSettings and always returns true. Each combo read below
        /// must have a selection, because a null SelectedItem makes ToString throw
        /// NullReferenceException.
        /// </summary>
        public bool Save()
        {
            // The name is stored exactly as typed, including an empty string.
            WBTSettings.TestName = nameOfSelectedTestTextBox.Text;
            // Stored pressures are multiples of 25 daPa; a raw -410 is saved as -400.
            WBTSettings.StartPressure = round(startPressureScrollBar.Value, scrollround);
            // Start and stop are rounded independently. Nothing here keeps the start below or
            // above the stop.
            WBTSettings.StopPressure = round(stopPressureScrollBar.Value, scrollround);
            WBTSettings.Save3DTCurve = checkBoxSave3DTCurve.Checked;
            // Holds whatever text the box contains, whether typed or chosen with Browse, and is
            // not checked to exist.
            WBTSettings.SaveDirectory = textBoxDirectory.Text;
            WBTSettings.ShowWithMultiColor = checkBoxMultiColor.Checked;

            // The constructor selects index 0 before loading, so this combo has a selection unless
            // its list came back empty.
            WBTSettings.PumpSpeed = PumpSpeedDictionary.GetPumpSpeedEnum(pumpSpeedComboBox.SelectedItem.ToString());

            // This panel always writes the manual-mode limits as 0.
            WBTSettings.ManualModeMinPressure = 0;
            WBTSettings.ManualModeMaxPressure = 0;
            WBTSettings.Show_First_Tymp1 = true; //This is hard. 1000Hz cannot be deselected.
            WBTSettings.Show_Second_Tymp1 = checkBoxShow_2_SingleTymp.Checked; //Default true, user can deselect.
            WBTSettings.Show_third_Tymp1 = checkBoxShow_3_SingleTymp.Checked; //Default true, user can deselect.

            //Single Tymp 3D
            WBTSettings.Frequency_First_Tymp = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyEnum(comboBoxFrequency_1.SelectedItem.ToString());
            // Each frequency text maps back through the same dictionary. Two combos naming the
            // same frequency are stored as chosen.
            WBTSettings.Frequency_Second_Tymp = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyEnum(comboBoxFrequency_2.SelectedItem.ToString());
            WBTSettings.Frequency_third_Tymp = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyEnum(comboBoxFrequency_3.SelectedItem.ToString());

            // The Y, G, B and phase flags are independent of one another, and all four may be off.
            WBTSettings.ShowY = checkBoxShowY.Checked;
            WBTSettings.ShowG = checkBoxShowG.Checked;
            WBTSettings.ShowB = checkBoxShowB.Checked;

            WBTSettings.ShowPhase = checkBoxShowPhase.Checked;

            //Additional views
            if (radioButtonCompliance.Checked)
            {
                // The compliance radio maps to Gradient.Volume, and SetupUserInterface maps it
                // back the same way.
                WBTSettings.Gradient = Enums.Gradient.Volume;
            }
            else
            {
                WBTSettings.Gradient = Enums.Gradient.Pressure;
            }

            // Writes WbtDefaultView from the three default-view radios.
            SaveWBTDefualtView();

            //1. Single Tymps
            WBTSettings.ShowNormativeWBTympArea = checkBoxShowWBTympNorm.Checked;
            // Replaces the stored normative settings with the object each box's Save returns.
            WBTSettings.NormativeBoxSettings226Hz = normativeBoxControl226Hz.Save();
            WBTSettings.NormativeBoxSettings1000Hz = normativeBoxControl1000Hz.Save();
            
            // If InitializeAgeSelector found no key for the stored category, this combo has no
            // selection and Save throws here unless the user has picked an age.
            WBTSettings.AgeCategory = WBTAgeGroupDictionary.GetAgeCategoryEnum(comboBoxDefaultAgeCategory.SelectedItem.ToString());
            
            //Single Absorbance views
            SaveSingleAbsorbanceParameters_1();
            // Both absorbance sub-settings are written from the same shared norm-range and example
            // checkboxes.
            SaveSingleAbsorbanceParameters_2();

            WBTSettings.SettingsJustChanged = true;//Probably not needed after creation of Settings changed delegate.

            // An exception from a combo read leaves the earlier properties already written,
            // because each assignment above goes straight into WBTSettings.
            return true;
        }

        /// <summary>
        /// Ambient-pressure absorbance settings, with ShowResultAtPeakPressure false. The overlay
        /// flag comes from checkBoxOverlayPeakPressure, which sits in the ambient-pressure group
        /// box. The frequency span is fixed at 226 to 8000.
        /// </summary>
        private void SaveSingleAbsorbanceParameters_1()
        {
            WBTSettings.WbtSubAbsorbanceSettings_1.ShowAbsorbanceGraph = checkShow_AmbientPressure_Absorbance_Graph.Checked;
            WBTSettings.WbtSubAbsorbanceSettings_1.ShowResultAtPeakPressure = false;
            // Reading the overlay box ignores its Enabled state, so a disabled but checked overlay
            // is still saved as true.
            WBTSettings.WbtSubAbsorbanceSettings_1.ShowOverlayGraph = checkBoxOverlayPeakPressure.Checked;
            WBTSettings.WbtSubAbsorbanceSettings_1.ShowNormDataFor_10_To_90_Percent_Range = checkBox_1_ShowNormDataFor_10_90_Range.Checked;
            WBTSettings.WbtSubAbsorbanceSettings_1.ShowNormDataFor_5_To_95_Percent_Range = checkBox_1_ShowNormDataFor_5_95_Range.Checked;
            WBTSettings.WbtSubAbsorbanceSettings_1.ShowWBAExamples = checkBoxShowWBAExamples.Checked;

            // Any other span held in the sub-settings is overwritten by these two values on each
            // Save.
            WBTSettings.WbtSubAbsorbanceSettings_1.StopFrequency = 8000;

            WBTSettings.WbtSubAbsorbanceSettings_1.StartFrequency = 226;
        }

        /// <summary>
        /// Peak-pressure counterpart, taking its overlay flag from checkBoxOverlayAmbientPressure
        /// in the peak-pressure group. The norm-range and example checkboxes are shared, so both
        /// sub-settings always receive the same values for them.
        /// </summary>
        private void SaveSingleAbsorbanceParameters_2()
        {
            WBTSettings.WbtSubAbsorbanceSettings_2.ShowAbsorbanceGraph = checkBoxShow_PeakPressure_Asorbance_Ggraph.Checked;
            // This flag is the only fixed value that separates sub-settings 2 from sub-settings 1.
            WBTSettings.WbtSubAbsorbanceSettings_2.ShowResultAtPeakPressure = true;
            WBTSettings.WbtSubAbsorbanceSettings_2.ShowOverlayGraph = checkBoxOverlayAmbientPressure.Checked;
            WBTSettings.WbtSubAbsorbanceSettings_2.ShowNormDataFor_10_To_90_Percent_Range = checkBox_1_ShowNormDataFor_10_90_Range.Checked;
            WBTSettings.WbtSubAbsorbanceSettings_2.ShowNormDataFor_5_To_95_Percent_Range = checkBox_1_ShowNormDataFor_5_95_Range.Checked;
            WBTSettings.WbtSubAbsorbanceSettings_2.ShowWBAExamples = checkBoxShowWBAExamples.Checked;

            WBTSettings.WbtSubAbsorbanceSettings_2.StopFrequency = 8000;

            WBTSettings.WbtSubAbsorbanceSettings_2.StartFrequency = 226;
        }


        /// <summary>
        /// Absorbance is the fallback. It is chosen whenever neither of the other two radios is
        /// checked, including when none is checked.
        /// </summary>
        private void SaveWBTDefualtView()
        {
            // All three radios sit in DefaultViewGroupBox, so normally at most one is checked. If
            // more than one were checked, the 3D test would win because it comes first.
            if (radioButtonWBT_3DGraph.Checked)
            {
                WBTSettings.WbtDefaultView = Impedance.Enums.WBTDefaultView.Graph3D;
            }
            else if (radioButtonWBT_Tympanograms.Checked)
            {
                WBTSettings.WbtDefaultView = Impedance.Enums.WBTDefaultView.Tympanograms;
            }
            else
            {
                WBTSettings.WbtDefaultView = Impedance.Enums.WBTDefaultView.Absorbances;
            }
        }

        /// <summary>
        /// Lets the dialog ask whether any edit happened after construction finished.
        /// </summary>
        public bool ControlChanged()
        {
            // Once PropertyChanged or the browse dialog sets this, it stays true; nothing in this
            // class clears it.
            return this.settingsChanged;
        }

        /// <summary>
        /// Save still reads disabled controls, so a read-only panel saves back the values it was
        /// loaded with.
        /// </summary>
        public void SetReadOnly(Boolean isReadOnly)
        {
            // Disabling the control disables all of its child controls with it.
            Enabled = !isReadOnly;
        }

        /// <summary>
        /// Copies stored values into the controls, and each assignment raises that control's change
        /// event. PropertyChanged ignores those events because doneInitializing is still false. A
        /// stored text that is missing from a data-bound combo's list leaves that combo's current
        /// selection in place, so the pump speed then stays at index 0.
        /// </summary>
        private void SetupUserInterface()
        {
            //General
            pumpSpeedComboBox.SelectedItem = PumpSpeedDictionary.GetPumpSpeedText(WBTSettings.PumpSpeed);
            //Single Tymps
            checkBoxShow_2_SingleTymp.Checked = WBTSettings.Show_Second_Tymp1;
            // The first tymp has no checkbox to load, and Save writes it as true.
            checkBoxShow_3_SingleTymp.Checked = WBTSettings.Show_third_Tymp1;
            //Single Tymps 3D
            comboBoxFrequency_1.SelectedItem = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyText(WBTSettings.Frequency_First_Tymp);
            // Setting SelectedItem from code does not raise SelectionChangeCommitted, so these
            // assignments reach no handler at all.
            comboBoxFrequency_2.SelectedItem = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyText(WBTSettings.Frequency_Second_Tymp);
            comboBoxFrequency_3.SelectedItem = WBTSingleTympFrequencyDictionary.GetWBTSingleTympFrequencyText(WBTSettings.Frequency_third_Tymp);


            //Default view
            UpdateDefaultViewRadioButton();

            // The scroll bars accept only -600..300, so a stored pressure outside that range
            // throws ArgumentOutOfRangeException here. Setting Value raises ValueChanged, which
            // refreshes the pressure labels.
            startPressureScrollBar.Value = WBTSettings.StartPressure;
            stopPressureScrollBar.Value = WBTSettings.StopPressure;
            // Multi-colour shares the 3D tab; its handler flags a change only for a non-null
            // sender.
            checkBoxMultiColor.Checked = WBTSettings.ShowWithMultiColor;

            checkBoxShowY.Checked = WBTSettings.ShowY;
            checkBoxShowG.Checked = WBTSettings.ShowG;
            checkBoxShowB.Checked = WBTSettings.ShowB;

            checkBoxShowPhase.Checked = WBTSettings.ShowPhase;

            //3D T Curve
            checkBoxSave3DTCurve.Checked = WBTSettings.Save3DTCurve;
            textBoxDirectory.Text = WBTSettings.SaveDirectory;


            //1 Single Tymp

            checkBoxShowWBTympNorm.Checked = WBTSettings.ShowNormativeWBTympArea;

            //Additional views

            if (WBTSettings.Gradient == Impedance.Enums.Gradient.Volume)
            {
                // Any Gradient other than Volume checks the pressure radio, so exactly one of the
                // two ends up checked.
                radioButtonCompliance.Checked = true;
            }
            else
            {
                radioButtonPressure.Checked = true;
            }

            //4. Absorbance Parameters
            UpdateSingleAbsorbanceParameters_1();
            // Runs after sub-settings 1, so the ambient graph box is already loaded when the
            // peak-pressure overlay handler rechecks it.
            UpdateSingleAbsorbanceParameters_2();
        }

        private void UpdateSingleAbsorbanceParameters_1()
        {
            // If the stored value is false, the checkbox does not change and raises no
            // CheckStateChanged. Its overlay then stays disabled as InitializeUIElements left it.
            checkShow_AmbientPressure_Absorbance_Graph.Checked = WBTSettings.WbtSubAbsorbanceSettings_1.ShowAbsorbanceGraph;
            
            // This overlay's own handler only forwards to PropertyChanged, so loading it does not
            // change any Enabled state.
            checkBoxOverlayPeakPressure.Checked = WBTSettings.WbtSubAbsorbanceSettings_1.ShowOverlayGraph;

            checkBox_1_ShowNormDataFor_10_90_Range.Checked = WBTSettings.WbtSubAbsorbanceSettings_1.ShowNormDataFor_10_To_90_Percent_Range;
            checkBox_1_ShowNormDataFor_5_95_Range.Checked = WBTSettings.WbtSubAbsorbanceSettings_1.ShowNormDataFor_5_To_95_Percent_Range;

            // The example and norm-range boxes are loaded only from sub-settings 1. Save then
            // copies them into both sub-settings.
            checkBoxShowWBAExamples.Checked = WBTSettings.WbtSubAbsorbanceSettings_1.ShowWBAExamples;

        }

        /// <summary>
        /// Loads only the graph and overlay flags. The shared norm-range and example checkboxes are
        /// loaded from sub-settings 1.
        /// </summary>
        private void UpdateSingleAbsorbanceParameters_2()
        {
            checkBoxShow_PeakPressure_Asorbance_Ggraph.Checked = WBTSettings.WbtSubAbsorbanceSettings_2.ShowAbsorbanceGraph;

            // A change here runs a handler that sets the ambient overlay's Enabled from the
            // ambient graph box, which was loaded just before.
            checkBoxOverlayAmbientPressure.Checked = WBTSettings.WbtSubAbsorbanceSettings_2.ShowOverlayGraph;

        }

        private void UpdateDefaultViewRadioButton()
        {
            // Each case checks one radio. The shared group box unchecks the others, so one default
            // view is always shown checked.
            switch (WBTSettings.WbtDefaultView)
            {
                case Impedance.Enums.WBTDefaultView.Graph3D:
                    {
                        // Checking a radio raises CheckedChanged on it and on the radio it
                        // replaces, and PropertyChanged discards both during loading.
                        radioButtonWBT_3DGraph.Checked = true;
                        break;
                    }
                case Impedance.Enums.WBTDefaultView.Tympanograms:
                    {
                        radioButtonWBT_Tympanograms.Checked = true;
                        break;
                    }
                case Impedance.Enums.WBTDefaultView.Absorbances:
                    {
                        WBTAbsorbanceRadioButton.Checked = true;
                        break;
                    }
                // An unrecognised stored view is shown as the 3D graph.
                default:
                    {
                        radioButtonWBT_3DGraph.Checked = true;
                        break;
                    }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs for every keystroke and for the Text assignment in the constructor.
        /// </summary>
        private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
        {
            PropertyChanged();

            // No handler can be subscribed during construction, so the initial name is not
            // reported. Each later text change sends the current text.
            if (NameChanged != null)
                NameChanged(nameOfSelectedTestTextBox.Text);

            //Name passed back to Settings dialog for storage in list box.
        }

        private void startPressureScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Dragging can leave any integer, such as -410. The label then shows -400, the value
            // Save stores, so the label and the saved setting agree.
            Int32 roundedNumber = round(startPressureScrollBar.Value, scrollround);
            startPressureLabel.Text = Properties.Resources.startPressure + " = " + roundedNumber.ToString() + " " + Properties.Resources.daPa;

            // A call with a null sender refreshes the label without flagging a change.
            if (sender != null)
                PropertyChanged();
        }

        private void stopPressureScrollBar_ValueChanged(object sender, EventArgs e)
        {
            Int32 roundedNumber = round(stopPressureScrollBar.Value, scrollround);
            // Same rounding as the start label. For example, a raw 213 is shown and saved as 225,
            // because 213 is above the midpoint 212.
            stopPressureLabel.Text = Properties.Resources.stopPressure + " = " + roundedNumber.ToString() + " " + Properties.Resources.daPa;

            if (sender != null)
                PropertyChanged();
        }

        /// <summary>
        /// Raises a change only for a non-null sender. Without that, the call does nothing.
        /// </summary>
        private void setupScrollBarMinPressure_ValueChanged(object sender, EventArgs e)
        {
            if (sender != null)
                PropertyChanged();
        }

        /// <summary>
        /// Same sender guard as the minimum-pressure handler.
        /// </summary>
        private void setupScrollBarMaxPressure_ValueChanged(object sender, EventArgs e)
        {
            if (sender != null)
                PropertyChanged();
        }

        /// <summary>
        /// Snaps a value to the nearest multiple of rounding, and ties go down. C# % keeps the sign
        /// of the dividend, so the remainder is shifted into 0..rounding-1 to make negative
        /// pressures round like positive ones. With 25: -410 % 25 = -10, shifted to 15, giving
        /// neighbours -425 and -400.
        /// </summary>
        private Int32 round(Int32 value, Int32 rounding)
        {
            Int32 remainder = value % rounding;
            if (remainder < 0)
                remainder += rounding;
            Int32 round_downside_number = value - remainder;
            // Within the scroll range of -600 to 300, these sums stay far from the Int32 limits.
            Int32 round_upside_number = round_downside_number + rounding;

            // rounding / 2 is integer division, so for 25 the midpoint is downside + 12, not 12.5.
            // So -410 > -413 rounds up to -400, 12 gives 0 and 13 gives 25.
            float middle_value = round_downside_number + rounding / 2;

            // The int midpoint is promoted to float only for this comparison; the returned values
            // stay whole multiples.
            if (value > middle_value)
            {
                return round_upside_number;
            }
            else
            {
                return round_downside_number;
            }

        }

        private void PropertyChanged()
        {
            // While the constructor loads settings, every Checked, SelectedItem and Value
            // assignment ends up here. This guard stops those from raising
            // TestPropertyChangedEvent or marking the panel as changed.
            if (!doneInitializing)
                return;

            // The null check lets the panel run without subscribers.
            if (TestPropertyChangedEvent != null)
            {
                TestPropertyChangedEvent(this, null);
            }

            // Set after raising the event, and set even when no subscriber is attached.
            settingsChanged = true;
        }

        /// <summary>
        /// Only user picks raise SelectionChangeCommitted, so a pump speed set from code never
        /// reaches this handler.
        /// </summary>
        private void pumpSpeedComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        #endregion

        /// <summary>
        /// Only a user pick reaches this handler; a frequency set from code does not.
        /// </summary>
        private void comboBoxFrequency_3_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// A radio switch raises CheckedChanged on both the radio being cleared and the one being
        /// checked, so one click can call PropertyChanged twice.
        /// </summary>
        private void radioButtonWBT_3DGraph_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void radioButtonWBT_Tympanograms_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }


        private void checkBoxShow_1_SingleTymp_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Normative combo picks flag a change. Save does not read this combo.
        /// </summary>
        private void comboBoxNormativeData_1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void comboBoxNormativeData_2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void comboBoxNormativeData_3_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxShow_2_SingleTymp_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxShow_3_SingleTymp_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Part of the default-view trio, with the same double notification on each switch.
        /// </summary>
        private void WBTAbsorbanceRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void radioButton_2_Show_Result_At_0_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void radioButton_2_Show_Result_At_Peak_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void radioButton_1_Show_Result_At_0_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void radioButton_1_Show_Result_At_Peak_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Scroll events let the handler replace the target value through e.NewValue before the bar
        /// applies it.
        /// </summary>
        private void startFrequencySelectorScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            Int32 minimumFrequency = 0;

            // Caps the new start value at 0 and runs once more, and the second pass takes the else
            // branch. For example, 50 becomes 0.
            if (e.NewValue > minimumFrequency)
            {
                e.NewValue = minimumFrequency;
                // The second pass sees a NewValue of 0, which is not above 0, so the recursion
                // stops after one level.
                startFrequencySelectorScrollBar_Scroll(sender, e);
            }
            else
            {
                // A null sender skips PropertyChanged, so a call from code with no sender only
                // applies the cap.
                if (sender != null)
                    PropertyChanged();
            }
        }

        private void stopFrequencySelectorScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            Int32 minimumFrequency = 0;

            // Floors the stop value at 0, so -50 becomes 0, then runs once more.
            if (e.NewValue < minimumFrequency)
            {
                e.NewValue = minimumFrequency;
                stopFrequencySelectorScrollBar_Scroll(sender, e);
            }
            else
            {
                if (sender != null)
                    PropertyChanged();
            }
        }

        /// <summary>
        /// Same cap at 0 as the first start-frequency handler. For example, 30 becomes 0 before the
        /// second pass.
        /// </summary>
        private void startFrequencySelectorScrollBar_2_Scroll(object sender, ScrollEventArgs e)
        {
            Int32 minimumFrequency = 0;

            if (e.NewValue > minimumFrequency)
            {
                e.NewValue = minimumFrequency;
                startFrequencySelectorScrollBar_2_Scroll(sender, e);
            }
            else
            {
                if (sender != null)
                    PropertyChanged();
            }
        }

        /// <summary>
        /// Same floor at 0 as the first stop-frequency handler. For example, -75 becomes 0 and is
        /// then flagged.
        /// </summary>
        private void stopFrequencySelectorScrollBar_2_Scroll(object sender, ScrollEventArgs e)
        {
            Int32 minimumFrequency = 0;

            if (e.NewValue < minimumFrequency)
            {
                e.NewValue = minimumFrequency;
                stopFrequencySelectorScrollBar_2_Scroll(sender, e);
            }
            else
            {
                if (sender != null)
                    PropertyChanged();
            }
        }

        /// <summary>
        /// A null sender refreshes nothing and flags nothing.
        /// </summary>
        private void checkBoxMultiColor_CheckedChanged(object sender, EventArgs e)
        {
            if( sender != null)
                PropertyChanged();
        }

        /// <summary>
        /// Flags a change to the save-curve option, which Save stores beside the directory text.
        /// </summary>
        private void checkBoxSave3DTCurve_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Only a left mouse button opens the dialog. Keyboard activation passes plain EventArgs
        /// and is not filtered.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // Cope with bad conversion of system data
            if (e != null)
                if (e.GetType() == typeof(MouseEventArgs))
                    if (((MouseEventArgs)e).Button != MouseButtons.Left)
                        return;

            // Saves the process working directory and restores it after the dialog, so relative
            // paths used elsewhere resolve as before.
            string workingDirectory = Directory.GetCurrentDirectory();

            // The dialog opens without a preset path, so its starting folder does not come from
            // textBoxDirectory.
            FolderBrowserDialog directorySelectDlg = new FolderBrowserDialog();

            // ShowDialog blocks until the user closes the folder dialog.
            DialogResult result = directorySelectDlg.ShowDialog();

            // On Cancel, the directory text and the change flag are left as they were.
            if (result == DialogResult.OK)
            {
                textBoxDirectory.Text = directorySelectDlg.SelectedPath;
                // Setting Text has already raised TextChanged and PropertyChanged, and this also
                // marks the change directly.
                settingsChanged = true;
            }

            // Runs after both OK and Cancel, so the process working directory is the same as
            // before the dialog.
            Directory.SetCurrentDirectory(workingDirectory);
        }

        /// <summary>
        /// The two Value assignments below each raise ValueChanged with a non-null sender, which
        /// refreshes the labels and calls PropertyChanged again.
        /// </summary>
        private void radioButtonYoungAgeCategory_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();

            // Preset of start 200 and stop -200 daPa, both multiples of 25 inside the scroll
            // range.
            startPressureScrollBar.Value = 200;
            // Both preset values are exact multiples of 25, so rounding leaves the labels and the
            // saved values unchanged.
            stopPressureScrollBar.Value = -200;
        }

        private void radioButtonOldAgeCategory_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
            // Same start preset as the young category.
            startPressureScrollBar.Value = 200;
            // Same preset with stop -300 daPa.
            stopPressureScrollBar.Value = -300;
        }

       
        /// <summary>
        /// The overlay checkbox is usable only while its graph is shown. Unchecking the graph
        /// disables the overlay but keeps its Checked value, which Save still writes.
        /// </summary>
        private void checkShow_AmbientPressure_Absorbance_Graph_CheckStateChanged(object sender, EventArgs e)
        {
            //This checkbox enables the overlay option of the ambient pressure absorbance graph.

            if (checkShow_AmbientPressure_Absorbance_Graph.Checked == true)
            {
                // Enables the overlay in the ambient-pressure group box.
                checkBoxOverlayPeakPressure.Enabled = true;
            }
            else
            {
                checkBoxOverlayPeakPressure.Enabled = false;
            }

            // The call comes after the Enabled update, so a subscriber sees the overlay's new
            // state.
            PropertyChanged();
        }

        private void checkBoxShow_PeakPressure_Asorbance_Ggraph_CheckStateChanged(object sender, EventArgs e)
        {
            //This checkbox enables the overlay option of the peak pressure absorbance graph.

            if (checkBoxShow_PeakPressure_Asorbance_Ggraph.Checked == true)
            {
                // Enables the overlay box in the peak-pressure group box.
                checkBoxOverlayAmbientPressure.Enabled = true;
            }
            else
            {
                checkBoxOverlayAmbientPressure.Enabled = false;
            }
            // During loading this is discarded like every other change.
            PropertyChanged();
        }

        //These are the overlay checkboxes inside the Single Absorbance UI holding frames
        private void checkBoxOverlayPeakPressure_CheckStateChanged(object sender, EventArgs e)
        {
            // Only flags the change and leaves every Enabled state as it is.
            PropertyChanged();
        }

        private void checkBoxOverlayAmbientPressure_CheckStateChanged(object sender, EventArgs e)
        {
            // Recomputes the ambient group's overlay Enabled state from the ambient graph box, not
            // from this checkbox's own group.
            if (checkShow_AmbientPressure_Absorbance_Graph.Checked == true)
            {
                checkBoxOverlayPeakPressure.Enabled = true;
            }
            else
            {
                checkBoxOverlayPeakPressure.Enabled = false;
            }
            PropertyChanged();
        }

        /// <summary>
        /// Compliance and pressure share groupBox_1_Single, so switching between them raises
        /// CheckedChanged on both.
        /// </summary>
        private void radioButtonCompliance_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Save maps this radio, and any state where compliance is not checked, to
        /// Gradient.Pressure.
        /// </summary>
        private void radioButtonPressure_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// GetType equality matches only these two exact types, so subclasses in ControlList are
        /// skipped. Each matching panel receives the selected display text, not the enum.
        /// </summary>
        private void comboBoxDefaultAgeCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This is set while SetDefaultAge applies an age pushed from another panel. Such a
            // change is not passed on again.
            if (externalChanging)
                return;

            //Iterate all controls and change default age

            foreach (UserControl user_control in parentControl.ControlList)
            {
                //Device 1
                if (user_control.GetType() == typeof(WideBandAbsorbanceSetupControl))
                {
                    (user_control as WideBandAbsorbanceSetupControl).SetDefaultAge(comboBoxDefaultAgeCategory.SelectedItem.ToString());
                   
                    //Expensive casting but no other easy way.
                }

                //Device 3
                if (user_control.GetType() == typeof(WideBandTympanometrySetupControl2))
                {
                    (user_control as WideBandTympanometrySetupControl2).SetDefaultAge(comboBoxDefaultAgeCategory.SelectedItem.ToString());
                    //Expensive casting but no other easy way.
                }


            }


            // Raised after the broadcast, so listeners see the change only once every sibling
            // panel has been updated.
            PropertyChanged();
        }

        /// <summary>
        /// Age must equal one of the combo's display texts exactly, because SelectedItem matches
        /// strings by equality.
        /// </summary>
        public void SetDefaultAge(string Age)
        {
            // The flag stops the SelectedIndexChanged handler from broadcasting again. That
            // handler calls SetDefaultAge on every WideBandTympanometrySetupControl2 in the
            // parent's list, so without the flag the panels would keep calling each other.
            externalChanging = true;
            // Raises SelectedIndexChanged when the selection moves. That handler sees the flag and
            // returns at once.
            comboBoxDefaultAgeCategory.SelectedItem = Age;
            // Cleared right away, so the next user pick on this panel broadcasts again.
            externalChanging = false;


            // The handler returned early, so the change has to be flagged here.
            PropertyChanged();
        }

        /// <summary>
        /// The examples checkbox is shared by both absorbance sub-settings.
        /// </summary>
        private void checkBoxShowWBAExamples_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Also runs when the constructor sets SelectedIndex and SelectedItem. PropertyChanged
        /// ignores those calls.
        /// </summary>
        private void pumpSpeedComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Runs for typed edits and for the path set by Browse.
        /// </summary>
        private void textBoxDirectory_TextChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void comboBoxFrequency_2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// The first tymp's frequency is chosen here, although its display cannot be switched off.
        /// </summary>
        private void comboBoxFrequency_1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxShow_3_SingleTymp_CheckedChanged_1(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxShow_2_SingleTymp_CheckedChanged_1(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Flags a change even though this combo has one entry and Save does not read it.
        /// </summary>
        private void comboBox_1_NormativeData_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// A change to either norm-range box applies to both sub-settings on Save.
        /// </summary>
        private void checkBox_1_ShowNormDataFor_5_95_Range_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBox_1_ShowNormDataFor_10_90_Range_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Forwards a change made inside the 226 box, so edits there count as edits to this panel.
        /// </summary>
        private void normativeBoxControl226Hz_TestPropertyChangedEvent(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Same forwarding for the 1000 box.
        /// </summary>
        private void normativeBoxControl1000Hz_TestPropertyChangedEvent(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// The Y, G, B and phase handlers only flag a change, and Save reads the four boxes
        /// directly.
        /// </summary>
        private void checkBoxShowY_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxShowG_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxShowB_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxShowPhase_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// The WB tymp norm area flag is read directly by Save.
        /// </summary>
        private void checkBoxShowWBTympNorm_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }
    }
}
