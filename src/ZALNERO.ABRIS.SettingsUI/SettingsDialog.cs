/*
 * Edits the test protocols held by the shared settings holder. The constructor loads the visible
 * protocols into a working list and fills the controls from the selected one, offering only the
 * choices the installed licenses allow. User edits set the dirty flags through PropertyChanged.
 * AttemptSave, from Apply or OK, checks the name, syncs additions and removals in the working list
 * to the settings holder, and copies the controls back into the protocol with WriteToSettings. The
 * isLoading, indexChanging and discard flags stop events raised by code from counting as edits or
 * causing reloads. The dialog also imports and exports protocol files with their print template
 * and draws the electrode positions on two pictures.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.ABRIS.SettingsUI.Properties;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISTestData;
using ZALNERO.ABRIS.ABRISLogic;
using ZenveNo.XmlTools;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using ZenveNo.PrintWizard;
using Button = ZenveNo.UI.Button;
using CheckBox = ZenveNo.UI.CheckBox;
using ComboBox = ZenveNo.UI.ComboBox;
using GroupBox = ZenveNo.UI.GroupBox;
using Label = ZenveNo.UI.Label;
using Panel = ZenveNo.UI.Panel;
using RadioButton = ZenveNo.UI.RadioButton;
#pragma warning disable 0108



namespace ZALNERO.ABRIS.SettingsUI
{
    /// <summary>
    /// Modal dialog on a gradient form. One protocol at a time is shown in the controls, and the
    /// protocol combo's index matches the working list's index after each rebuild.
    /// </summary>
    public class SettingsDialog : GradientForm
    {
        /// <summary>
        /// True until the constructor finishes. While it is set, PropertyChanged ignores control
        /// events.
        /// </summary>
        private bool isLoading = true;
        /// <summary>
        /// Index in the protocol combo of the protocol whose GUID equals currentGuid, or -1 when
        /// none matches. AttemptSave selects it again when the user refuses a rename.
        /// </summary>
        private int protocolIndex = -1;
        /// <summary>
        /// Index of the protocol last loaded into the controls. Export and remove act on this
        /// entry, and a cancelled protocol switch selects it again.
        /// </summary>
        private int previousProtocolIndex = -1;
        /// <summary>
        /// Set by PropertyChanged on a user edit. It is cleared by a save, by a confirmed discard,
        /// by Cancel's Yes, and when a protocol is removed.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Set when the typed name differs from the stored name. AttemptSave computes it again from
        /// the combo text before it checks anything.
        /// </summary>
        private bool nameChanged;
        /// <summary>
        /// One-shot flag that makes the next testComboBox_SelectedIndexChanged return without
        /// loading anything. The handler clears it itself.
        /// </summary>
        private bool indexChanging;
        /// <summary>
        /// Set by the remove button so Cancel still prompts and AttemptSave still writes. Apply
        /// clears it after a successful save.
        /// </summary>
        private bool protocolDeleted;

        /// <summary>
        /// Set while code changes the narrow band selection, so the handler skips reloading the
        /// other combo.
        /// </summary>
        private bool discardNB1Combo;
        /// <summary>
        /// Same role as discardNB1Combo, for the second narrow band combo.
        /// </summary>
        private bool discardNB2Combo;

        /// <summary>
        /// Identifies the selected protocol across rebuilds of the list.
        /// </summary>
        private string currentGuid = "";
        /// <summary>
        /// The name typed by the user. It is applied to the protocol only on save.
        /// </summary>
        private string pendingName = "";
        /// <summary>
        /// The dialog's working list. New, imported and removed protocols change only this list
        /// until UpdateGlocalProtocolList copies the changes to the settings holder.
        /// </summary>
        private List<ProtocolSettings> protocols;

        /// <summary>
        /// Shared settings from TestManager. It supplies the protocols, electrode pictures and
        /// general settings, and it receives the saves.
        /// </summary>
        private SettingHolder settingHolder;
        /// <summary>
        /// The protocol shown in the controls. After a selection it is the same object as the
        /// working list's entry, so the direct writes in the pass/refer and print template handlers
        /// change that entry before any save.
        /// </summary>
        private ProtocolSettings currentProtocol;
        private TestManager tm;

        /// <summary>
        /// Electrode layouts and images for the two placements. Reset loads them, and the Paint
        /// handlers draw them.
        /// </summary>
        private MainPictureData mastoidData;
        private MainPictureData napeData;
        /// <summary>
        /// Scale from stored electrode coordinates to picture box pixels, computed in Reset.
        /// </summary>
        private double xFactor;
        private double yFactor;
        #region designer code
        /// <summary>
        /// Owns errorProvider1, which marks controls whose stored value needs a missing license.
        /// </summary>
        private IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private GroupBox groupBox1;
        private GroupBox groupBoxTestConditions;
        private CheckBox checkBoxAutoStart;
        private GroupBox groupBoxStimuliType;
        private ComboBox stimuliTypeCombo;
        private GroupBox groupBoxRejectionLevel;
        private ComboBox rejectionComboBox;
        private GroupBox groupBoxGraphicSettings;
        private Label label2;
        private Label label1;
        private Panel panel1;
        private RadioButton radioButtonDetectionCurve;
        private RadioButton radioButtonDetectionBar;
        private RadioButton radioButtonRejectionBar;
        private CheckBox checkBoxShowRejectButtons;
        private RadioButton radioButtonRejectionCurve;
        private GroupBox groupBoxStimuliIntensity;
        private ComboBox intensityCombo;
        private GroupBox groupBoxStopCriteria;
        private Label labelRNoise;
        private ComboBox comboBoxRNoise;
        private Label labelTimeLimit;
        private ComboBox comboBoxTimeLimit;
        private Button printWizardButton;
        private Label label3;
        /// <summary>
        /// Holds the protocol names and also serves as the editable name box for the selected
        /// protocol.
        /// </summary>
        public ComboBox testComboBox;
        private Button removeProtocolButton;
        private Button importButton;
        private Button newButton;
        private Button exportButton;
        private System.Windows.Forms.OpenFileDialog ImportFileDialog;
        private System.Windows.Forms.SaveFileDialog ExportFileDialog;
        private RadioButton radioButtonMastoid;
        private RadioButton radioButtonNape;
        private Label label5;
        private Label label4;
        private PictureBox pictureBoxNape;
        private PictureBox pictureBoxMastoid;
        private Label label7;
        private Label label6;
        private Button buttonApply;
        /// <summary>
        /// Error icons are set in ReadFromSettings for unlicensed stored values and cleared at the
        /// start of each Reset.
        /// </summary>
        private ErrorProvider errorProvider1;
        private Label labelIntensityLo;
        private Label labelIntensityHi;
        /// <summary>
        /// Second intensity, shown only for HILOCHIRP and NBCHIRP. For the other types,
        /// WriteToSettings copies the first intensity into it.
        /// </summary>
        private ComboBox intensityCombo2;
        /// <summary>
        /// Second narrow band frequency. Its text appears in the low intensity label.
        /// </summary>
        private ComboBox comboBoxNB2;
        /// <summary>
        /// First narrow band frequency. Its text appears in the high intensity label.
        /// </summary>
        private ComboBox comboBoxNB1;
        private CheckBox checkBoxEnablePassRefer;
        private CheckBox checkBoxUseWeighting;


        /// <summary>
        /// Builds the controls, applies the localized resources and wires the handlers. Most edits
        /// route to PropertyChanged. radioButtonDetectionBar and radioButtonRejectionCurve have no
        /// handler of their own, but switching within either pair unchecks the wired partner, and
        /// that raises PropertyChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
            this.buttonOK = new ZenveNo.UI.Button();
            this.checkBoxUseWeighting = new ZenveNo.UI.CheckBox();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.label3 = new ZenveNo.UI.Label();
            this.testComboBox = new ZenveNo.UI.ComboBox();
            this.printWizardButton = new ZenveNo.UI.Button();
            this.removeProtocolButton = new ZenveNo.UI.Button();
            this.importButton = new ZenveNo.UI.Button();
            this.newButton = new ZenveNo.UI.Button();
            this.exportButton = new ZenveNo.UI.Button();
            this.groupBoxTestConditions = new ZenveNo.UI.GroupBox();
            this.checkBoxEnablePassRefer = new ZenveNo.UI.CheckBox();
            this.label7 = new ZenveNo.UI.Label();
            this.label6 = new ZenveNo.UI.Label();
            this.label5 = new ZenveNo.UI.Label();
            this.label4 = new ZenveNo.UI.Label();
            this.pictureBoxNape = new System.Windows.Forms.PictureBox();
            this.pictureBoxMastoid = new System.Windows.Forms.PictureBox();
            this.radioButtonNape = new ZenveNo.UI.RadioButton();
            this.radioButtonMastoid = new ZenveNo.UI.RadioButton();
            this.checkBoxAutoStart = new ZenveNo.UI.CheckBox();
            this.groupBoxStimuliType = new ZenveNo.UI.GroupBox();
            this.comboBoxNB2 = new ZenveNo.UI.ComboBox();
            this.comboBoxNB1 = new ZenveNo.UI.ComboBox();
            this.stimuliTypeCombo = new ZenveNo.UI.ComboBox();
            this.groupBoxRejectionLevel = new ZenveNo.UI.GroupBox();
            this.rejectionComboBox = new ZenveNo.UI.ComboBox();
            this.groupBoxGraphicSettings = new ZenveNo.UI.GroupBox();
            this.label2 = new ZenveNo.UI.Label();
            this.label1 = new ZenveNo.UI.Label();
            this.panel1 = new ZenveNo.UI.Panel();
            this.radioButtonDetectionCurve = new ZenveNo.UI.RadioButton();
            this.radioButtonDetectionBar = new ZenveNo.UI.RadioButton();
            this.radioButtonRejectionBar = new ZenveNo.UI.RadioButton();
            this.checkBoxShowRejectButtons = new ZenveNo.UI.CheckBox();
            this.radioButtonRejectionCurve = new ZenveNo.UI.RadioButton();
            this.groupBoxStimuliIntensity = new ZenveNo.UI.GroupBox();
            this.labelIntensityLo = new ZenveNo.UI.Label();
            this.labelIntensityHi = new ZenveNo.UI.Label();
            this.intensityCombo2 = new ZenveNo.UI.ComboBox();
            this.intensityCombo = new ZenveNo.UI.ComboBox();
            this.groupBoxStopCriteria = new ZenveNo.UI.GroupBox();
            this.labelRNoise = new ZenveNo.UI.Label();
            this.comboBoxRNoise = new ZenveNo.UI.ComboBox();
            this.labelTimeLimit = new ZenveNo.UI.Label();
            this.comboBoxTimeLimit = new ZenveNo.UI.ComboBox();
            this.ImportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ExportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.buttonApply = new ZenveNo.UI.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBoxTestConditions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMastoid)).BeginInit();
            this.groupBoxStimuliType.SuspendLayout();
            this.groupBoxRejectionLevel.SuspendLayout();
            this.groupBoxGraphicSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxStimuliIntensity.SuspendLayout();
            this.groupBoxStopCriteria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // checkBoxUseWeighting
            // 
            resources.ApplyResources(this.checkBoxUseWeighting, "checkBoxUseWeighting");
            this.checkBoxUseWeighting.ForeColor = System.Drawing.Color.White;
            this.checkBoxUseWeighting.Name = "checkBoxUseWeighting";
            this.checkBoxUseWeighting.UseVisualStyleBackColor = false;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.Normal;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.testComboBox);
            this.groupBox1.Controls.Add(this.printWizardButton);
            this.groupBox1.Controls.Add(this.removeProtocolButton);
            this.groupBox1.Controls.Add(this.importButton);
            this.groupBox1.Controls.Add(this.newButton);
            this.groupBox1.Controls.Add(this.exportButton);
            this.groupBox1.Controls.Add(this.groupBoxTestConditions);
            this.groupBox1.Controls.Add(this.groupBoxStimuliType);
            this.groupBox1.Controls.Add(this.groupBoxRejectionLevel);
            this.groupBox1.Controls.Add(this.groupBoxGraphicSettings);
            this.groupBox1.Controls.Add(this.groupBoxStimuliIntensity);
            this.groupBox1.Controls.Add(this.groupBoxStopCriteria);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label3
            // 
            this.label3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label3.BorderWidth = 1F;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // testComboBox
            // 
            this.testComboBox.AllowDrop = true;
            this.testComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.testComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.testComboBox, "testComboBox");
            this.testComboBox.Name = "testComboBox";
            this.testComboBox.SelectedIndexChanged += new System.EventHandler(this.testComboBox_SelectedIndexChanged);
            this.testComboBox.TextUpdate += new System.EventHandler(this.testComboBox_TextUpdate);
            // 
            // printWizardButton
            // 
            this.printWizardButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.printWizardButton, "printWizardButton");
            this.printWizardButton.Name = "printWizardButton";
            this.printWizardButton.Click += new System.EventHandler(this.printWizardButton_Click);
            // 
            // removeProtocolButton
            // 
            resources.ApplyResources(this.removeProtocolButton, "removeProtocolButton");
            this.removeProtocolButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.removeProtocolButton.Name = "removeProtocolButton";
            this.removeProtocolButton.Click += new System.EventHandler(this.removeProtocolButton_Click);
            // 
            // importButton
            // 
            this.importButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.importButton, "importButton");
            this.importButton.Name = "importButton";
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // newButton
            // 
            this.newButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.newButton, "newButton");
            this.newButton.Name = "newButton";
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // exportButton
            // 
            resources.ApplyResources(this.exportButton, "exportButton");
            this.exportButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.exportButton.Name = "exportButton";
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // groupBoxTestConditions
            // 
            this.groupBoxTestConditions.CaptionFormat = ZenveNo.UI.Wrap.Normal;
            this.groupBoxTestConditions.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxTestConditions.Controls.Add(this.checkBoxEnablePassRefer);
            this.groupBoxTestConditions.Controls.Add(this.label7);
            this.groupBoxTestConditions.Controls.Add(this.label6);
            this.groupBoxTestConditions.Controls.Add(this.label5);
            this.groupBoxTestConditions.Controls.Add(this.label4);
            this.groupBoxTestConditions.Controls.Add(this.pictureBoxNape);
            this.groupBoxTestConditions.Controls.Add(this.pictureBoxMastoid);
            this.groupBoxTestConditions.Controls.Add(this.radioButtonNape);
            this.groupBoxTestConditions.Controls.Add(this.radioButtonMastoid);
            this.groupBoxTestConditions.Controls.Add(this.checkBoxAutoStart);
            this.groupBoxTestConditions.Controls.Add(this.checkBoxUseWeighting);
            resources.ApplyResources(this.groupBoxTestConditions, "groupBoxTestConditions");
            this.groupBoxTestConditions.MakeRoomForImage = false;
            this.groupBoxTestConditions.Name = "groupBoxTestConditions";
            this.groupBoxTestConditions.TabStop = false;
            // 
            // checkBoxEnablePassRefer
            // 
            resources.ApplyResources(this.checkBoxEnablePassRefer, "checkBoxEnablePassRefer");
            this.checkBoxEnablePassRefer.ForeColor = System.Drawing.Color.White;
            this.checkBoxEnablePassRefer.Name = "checkBoxEnablePassRefer";
            this.checkBoxEnablePassRefer.UseVisualStyleBackColor = true;
            this.checkBoxEnablePassRefer.CheckedChanged += new System.EventHandler(this.checkBoxEnablePassRefer_CheckedChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label7.BorderWidth = 1F;
            this.label7.Name = "label7";
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label6.BorderWidth = 1F;
            this.label6.Name = "label6";
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label5.BorderWidth = 1F;
            this.label5.Name = "label5";
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.BorderWidth = 1F;
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pictureBoxNape
            // 
            this.pictureBoxNape.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.pictureBoxNape, "pictureBoxNape");
            this.pictureBoxNape.Name = "pictureBoxNape";
            this.pictureBoxNape.TabStop = false;
            this.pictureBoxNape.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxNape_Paint);
            // 
            // pictureBoxMastoid
            // 
            this.pictureBoxMastoid.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.pictureBoxMastoid, "pictureBoxMastoid");
            this.pictureBoxMastoid.Name = "pictureBoxMastoid";
            this.pictureBoxMastoid.TabStop = false;
            this.pictureBoxMastoid.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxMastoid_Paint);
            // 
            // radioButtonNape
            // 
            resources.ApplyResources(this.radioButtonNape, "radioButtonNape");
            this.radioButtonNape.ForeColor = System.Drawing.Color.White;
            this.radioButtonNape.Name = "radioButtonNape";
            this.radioButtonNape.UseVisualStyleBackColor = true;
            this.radioButtonNape.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // radioButtonMastoid
            // 
            resources.ApplyResources(this.radioButtonMastoid, "radioButtonMastoid");
            this.radioButtonMastoid.Checked = true;
            this.radioButtonMastoid.ForeColor = System.Drawing.Color.White;
            this.radioButtonMastoid.Name = "radioButtonMastoid";
            this.radioButtonMastoid.TabStop = true;
            this.radioButtonMastoid.UseVisualStyleBackColor = true;
            this.radioButtonMastoid.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // checkBoxAutoStart
            // 
            resources.ApplyResources(this.checkBoxAutoStart, "checkBoxAutoStart");
            this.checkBoxAutoStart.ForeColor = System.Drawing.Color.White;
            this.checkBoxAutoStart.Name = "checkBoxAutoStart";
            this.checkBoxAutoStart.TabStop = false;
            this.checkBoxAutoStart.UseVisualStyleBackColor = true;
            this.checkBoxAutoStart.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // groupBoxStimuliType
            // 
            this.groupBoxStimuliType.CaptionFormat = ZenveNo.UI.Wrap.Normal;
            this.groupBoxStimuliType.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxStimuliType.Controls.Add(this.comboBoxNB2);
            this.groupBoxStimuliType.Controls.Add(this.comboBoxNB1);
            this.groupBoxStimuliType.Controls.Add(this.stimuliTypeCombo);
            resources.ApplyResources(this.groupBoxStimuliType, "groupBoxStimuliType");
            this.groupBoxStimuliType.MakeRoomForImage = false;
            this.groupBoxStimuliType.Name = "groupBoxStimuliType";
            this.groupBoxStimuliType.TabStop = false;
            // 
            // comboBoxNB2
            // 
            this.comboBoxNB2.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxNB2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxNB2, "comboBoxNB2");
            this.comboBoxNB2.FormattingEnabled = true;
            this.comboBoxNB2.Name = "comboBoxNB2";
            this.comboBoxNB2.SelectedIndexChanged += new System.EventHandler(this.comboBoxNB2_SelectedIndexChanged);
            // 
            // comboBoxNB1
            // 
            this.comboBoxNB1.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxNB1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxNB1, "comboBoxNB1");
            this.comboBoxNB1.FormattingEnabled = true;
            this.comboBoxNB1.Name = "comboBoxNB1";
            this.comboBoxNB1.SelectedIndexChanged += new System.EventHandler(this.comboBoxNB1_SelectedIndexChanged);
            // 
            // stimuliTypeCombo
            // 
            this.stimuliTypeCombo.BackColor = System.Drawing.SystemColors.Control;
            this.stimuliTypeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.stimuliTypeCombo, "stimuliTypeCombo");
            this.stimuliTypeCombo.FormattingEnabled = true;
            this.stimuliTypeCombo.Name = "stimuliTypeCombo";
            this.stimuliTypeCombo.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            this.stimuliTypeCombo.SelectionChangeCommitted += new System.EventHandler(this.stimuliTypeCombo_SelectionChangeCommitted);
            // 
            // groupBoxRejectionLevel
            // 
            this.groupBoxRejectionLevel.CaptionFormat = ZenveNo.UI.Wrap.Normal;
            this.groupBoxRejectionLevel.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxRejectionLevel.Controls.Add(this.rejectionComboBox);
            resources.ApplyResources(this.groupBoxRejectionLevel, "groupBoxRejectionLevel");
            this.groupBoxRejectionLevel.MakeRoomForImage = false;
            this.groupBoxRejectionLevel.Name = "groupBoxRejectionLevel";
            this.groupBoxRejectionLevel.TabStop = false;
            // 
            // rejectionComboBox
            // 
            this.rejectionComboBox.BackColor = System.Drawing.SystemColors.Control;
            this.rejectionComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.rejectionComboBox, "rejectionComboBox");
            this.rejectionComboBox.FormattingEnabled = true;
            this.rejectionComboBox.Name = "rejectionComboBox";
            this.rejectionComboBox.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // groupBoxGraphicSettings
            // 
            this.groupBoxGraphicSettings.CaptionFormat = ZenveNo.UI.Wrap.Normal;
            this.groupBoxGraphicSettings.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxGraphicSettings.Controls.Add(this.label2);
            this.groupBoxGraphicSettings.Controls.Add(this.label1);
            this.groupBoxGraphicSettings.Controls.Add(this.panel1);
            this.groupBoxGraphicSettings.Controls.Add(this.radioButtonRejectionBar);
            this.groupBoxGraphicSettings.Controls.Add(this.checkBoxShowRejectButtons);
            this.groupBoxGraphicSettings.Controls.Add(this.radioButtonRejectionCurve);
            resources.ApplyResources(this.groupBoxGraphicSettings, "groupBoxGraphicSettings");
            this.groupBoxGraphicSettings.MakeRoomForImage = false;
            this.groupBoxGraphicSettings.Name = "groupBoxGraphicSettings";
            this.groupBoxGraphicSettings.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonDetectionCurve);
            this.panel1.Controls.Add(this.radioButtonDetectionBar);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // radioButtonDetectionCurve
            // 
            resources.ApplyResources(this.radioButtonDetectionCurve, "radioButtonDetectionCurve");
            this.radioButtonDetectionCurve.Checked = true;
            this.radioButtonDetectionCurve.ForeColor = System.Drawing.Color.White;
            this.radioButtonDetectionCurve.Name = "radioButtonDetectionCurve";
            this.radioButtonDetectionCurve.TabStop = true;
            this.radioButtonDetectionCurve.UseVisualStyleBackColor = true;
            this.radioButtonDetectionCurve.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // radioButtonDetectionBar
            // 
            resources.ApplyResources(this.radioButtonDetectionBar, "radioButtonDetectionBar");
            this.radioButtonDetectionBar.ForeColor = System.Drawing.Color.White;
            this.radioButtonDetectionBar.Name = "radioButtonDetectionBar";
            this.radioButtonDetectionBar.TabStop = true;
            this.radioButtonDetectionBar.UseVisualStyleBackColor = true;
            // 
            // radioButtonRejectionBar
            // 
            resources.ApplyResources(this.radioButtonRejectionBar, "radioButtonRejectionBar");
            this.radioButtonRejectionBar.ForeColor = System.Drawing.Color.White;
            this.radioButtonRejectionBar.Name = "radioButtonRejectionBar";
            this.radioButtonRejectionBar.TabStop = true;
            this.radioButtonRejectionBar.UseVisualStyleBackColor = true;
            this.radioButtonRejectionBar.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // checkBoxShowRejectButtons
            // 
            resources.ApplyResources(this.checkBoxShowRejectButtons, "checkBoxShowRejectButtons");
            this.checkBoxShowRejectButtons.Checked = true;
            this.checkBoxShowRejectButtons.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowRejectButtons.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowRejectButtons.Name = "checkBoxShowRejectButtons";
            this.checkBoxShowRejectButtons.UseVisualStyleBackColor = true;
            this.checkBoxShowRejectButtons.CheckedChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // radioButtonRejectionCurve
            // 
            resources.ApplyResources(this.radioButtonRejectionCurve, "radioButtonRejectionCurve");
            this.radioButtonRejectionCurve.Checked = true;
            this.radioButtonRejectionCurve.ForeColor = System.Drawing.Color.White;
            this.radioButtonRejectionCurve.Name = "radioButtonRejectionCurve";
            this.radioButtonRejectionCurve.TabStop = true;
            this.radioButtonRejectionCurve.UseVisualStyleBackColor = true;
            // 
            // groupBoxStimuliIntensity
            // 
            this.groupBoxStimuliIntensity.CaptionFormat = ZenveNo.UI.Wrap.Normal;
            this.groupBoxStimuliIntensity.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxStimuliIntensity.Controls.Add(this.labelIntensityLo);
            this.groupBoxStimuliIntensity.Controls.Add(this.labelIntensityHi);
            this.groupBoxStimuliIntensity.Controls.Add(this.intensityCombo2);
            this.groupBoxStimuliIntensity.Controls.Add(this.intensityCombo);
            resources.ApplyResources(this.groupBoxStimuliIntensity, "groupBoxStimuliIntensity");
            this.groupBoxStimuliIntensity.MakeRoomForImage = false;
            this.groupBoxStimuliIntensity.Name = "groupBoxStimuliIntensity";
            this.groupBoxStimuliIntensity.TabStop = false;
            // 
            // labelIntensityLo
            // 
            this.labelIntensityLo.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelIntensityLo.BorderWidth = 1F;
            resources.ApplyResources(this.labelIntensityLo, "labelIntensityLo");
            this.labelIntensityLo.Name = "labelIntensityLo";
            this.labelIntensityLo.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelIntensityHi
            // 
            this.labelIntensityHi.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelIntensityHi.BorderWidth = 1F;
            resources.ApplyResources(this.labelIntensityHi, "labelIntensityHi");
            this.labelIntensityHi.Name = "labelIntensityHi";
            this.labelIntensityHi.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // intensityCombo2
            // 
            this.intensityCombo2.BackColor = System.Drawing.SystemColors.Control;
            this.intensityCombo2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.intensityCombo2, "intensityCombo2");
            this.intensityCombo2.FormattingEnabled = true;
            this.intensityCombo2.Items.AddRange(new object[] {
            resources.GetString("intensityCombo2.Items"),
            resources.GetString("intensityCombo2.Items1"),
            resources.GetString("intensityCombo2.Items2")});
            this.intensityCombo2.Name = "intensityCombo2";
            this.intensityCombo2.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // intensityCombo
            // 
            this.intensityCombo.BackColor = System.Drawing.SystemColors.Control;
            this.intensityCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.intensityCombo, "intensityCombo");
            this.intensityCombo.FormattingEnabled = true;
            this.intensityCombo.Items.AddRange(new object[] {
            resources.GetString("intensityCombo.Items"),
            resources.GetString("intensityCombo.Items1"),
            resources.GetString("intensityCombo.Items2")});
            this.intensityCombo.Name = "intensityCombo";
            this.intensityCombo.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // groupBoxStopCriteria
            // 
            this.groupBoxStopCriteria.CaptionFormat = ZenveNo.UI.Wrap.Normal;
            this.groupBoxStopCriteria.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxStopCriteria.Controls.Add(this.labelRNoise);
            this.groupBoxStopCriteria.Controls.Add(this.comboBoxRNoise);
            this.groupBoxStopCriteria.Controls.Add(this.labelTimeLimit);
            this.groupBoxStopCriteria.Controls.Add(this.comboBoxTimeLimit);
            resources.ApplyResources(this.groupBoxStopCriteria, "groupBoxStopCriteria");
            this.groupBoxStopCriteria.MakeRoomForImage = false;
            this.groupBoxStopCriteria.Name = "groupBoxStopCriteria";
            this.groupBoxStopCriteria.TabStop = false;
            // 
            // labelRNoise
            // 
            this.labelRNoise.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelRNoise.BorderWidth = 1F;
            resources.ApplyResources(this.labelRNoise, "labelRNoise");
            this.labelRNoise.Name = "labelRNoise";
            this.labelRNoise.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxRNoise
            // 
            this.comboBoxRNoise.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxRNoise.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxRNoise, "comboBoxRNoise");
            this.comboBoxRNoise.FormattingEnabled = true;
            this.comboBoxRNoise.Items.AddRange(new object[] {
            resources.GetString("comboBoxRNoise.Items"),
            resources.GetString("comboBoxRNoise.Items1"),
            resources.GetString("comboBoxRNoise.Items2"),
            resources.GetString("comboBoxRNoise.Items3"),
            resources.GetString("comboBoxRNoise.Items4"),
            resources.GetString("comboBoxRNoise.Items5"),
            resources.GetString("comboBoxRNoise.Items6"),
            resources.GetString("comboBoxRNoise.Items7"),
            resources.GetString("comboBoxRNoise.Items8")});
            this.comboBoxRNoise.Name = "comboBoxRNoise";
            this.comboBoxRNoise.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // labelTimeLimit
            // 
            this.labelTimeLimit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelTimeLimit.BorderWidth = 1F;
            resources.ApplyResources(this.labelTimeLimit, "labelTimeLimit");
            this.labelTimeLimit.Name = "labelTimeLimit";
            this.labelTimeLimit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxTimeLimit
            // 
            this.comboBoxTimeLimit.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxTimeLimit.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxTimeLimit, "comboBoxTimeLimit");
            this.comboBoxTimeLimit.FormattingEnabled = true;
            this.comboBoxTimeLimit.Name = "comboBoxTimeLimit";
            this.comboBoxTimeLimit.SelectedIndexChanged += new System.EventHandler(this.PropertyChanged);
            // 
            // ImportFileDialog
            // 
            resources.ApplyResources(this.ImportFileDialog, "ImportFileDialog");
            this.ImportFileDialog.RestoreDirectory = true;
            // 
            // ExportFileDialog
            // 
            resources.ApplyResources(this.ExportFileDialog, "ExportFileDialog");
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // SettingsDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBoxTestConditions.ResumeLayout(false);
            this.groupBoxTestConditions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMastoid)).EndInit();
            this.groupBoxStimuliType.ResumeLayout(false);
            this.groupBoxRejectionLevel.ResumeLayout(false);
            this.groupBoxGraphicSettings.ResumeLayout(false);
            this.groupBoxGraphicSettings.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxStimuliIntensity.ResumeLayout(false);
            this.groupBoxStopCriteria.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        //!--------------------------------------------------------------------------
        // Constructors -->
        //!--------------------------------------------------------------------------





        //!--------------------------------------------------------------------------

		public SettingsDialog(string guid)
        {

            // The controls must exist before anything below touches them.
            InitializeComponent();

            // Every protocol lookup and save in the dialog goes through this TestManager instance
            // and its settings holder.
            tm = TestManager.Instance();
            settingHolder = tm.SettingHolderObj;
            // The GUID picks the protocol to show first. ReloadProtocols treats an unknown GUID as
            // a request for a new protocol.
            currentGuid = guid;


            #region NB Frequency drop down
            // GetNBFreq and SetNBFreq read the frequency from the first character, so every item
            // must start with its kHz digit.
            comboBoxNB1.Items.Add("1 " + Resources.String_kHz);
            comboBoxNB1.Items.Add("2 " + Resources.String_kHz);
            comboBoxNB1.Items.Add("4 " + Resources.String_kHz);

            // The second combo starts with the same three items. Loading the protocol then removes
            // from each combo the frequency chosen in the other one.
            comboBoxNB2.Items.Add("1 " + Resources.String_kHz);
            comboBoxNB2.Items.Add("2 " + Resources.String_kHz);
            comboBoxNB2.Items.Add("4 " + Resources.String_kHz);

            // isLoading is still true here, so the controls filled during this load do not mark
            // the protocol dirty.
            ReloadProtocols(true);
            // OK stays disabled until an edit or a deletion enables it.
            this.buttonOK.Enabled = false;

            #endregion


            // From here on, control changes count as user edits.
            isLoading = false;
        }
        //!--------------------------------------------------------------------------
        // Methods -->
        //!--------------------------------------------------------------------------

        /// <summary>
        /// Clears contents of fields
        /// </summary>
        private void Reset()
        {

            // Layout is suspended while every combo is rebuilt, and resumed at the end.
            this.SuspendLayout();
            // Error icons from the previously shown protocol would otherwise stay on the rebuilt
            // controls.
            errorProvider1.Clear();


            #region Stimuli Type
            // The list is rebuilt from the licenses in the fixed order CLICK, CHIRP, HILOCHIRP,
            // NBCHIRP. ReadFromSettings and WriteToSettings find a type by its text, not by its
            // index.
            stimuliTypeCombo.Items.Clear();
            if(tm.HasLicense(LicenseType.CLICK))
                   stimuliTypeCombo.Items.Add(ABRISConstants.GetStimuliTypeString(StimuliType.CLICK, true));
            if(tm.HasLicense(LicenseType.CHIRP))
                   stimuliTypeCombo.Items.Add(ABRISConstants.GetStimuliTypeString(StimuliType.CHIRP, true));
            if(tm.HasLicense(LicenseType.HILOCHIRP))
                   stimuliTypeCombo.Items.Add(ABRISConstants.GetStimuliTypeString(StimuliType.HILOCHIRP, true));
            if(tm.HasLicense(LicenseType.NB_CHIRP))
                   stimuliTypeCombo.Items.Add(ABRISConstants.GetStimuliTypeString(StimuliType.NBCHIRP, true));
            // The placeholder is used only for a new protocol. An existing one gets its stored
            // type added as invalid in ReadFromSettings instead.
            if (stimuliTypeCombo.Items.Count == 0 && currentProtocol.isNew == true)
                   stimuliTypeCombo.Items.Add(Resources.String_NoStimuliLicenses);

            // WriteToSettings also stores useWeighting as false without the license, so the hidden
            // box has no effect.
            if (!tm.HasLicense(LicenseType.WEIGHTING))
            {
                   // This is the only place the box's visibility is set.
                   checkBoxUseWeighting.Visible = false;
            }




            #endregion
            #region Intensity
            // Without the license the only entry is the default intensity, at index 0.
            intensityCombo.Items.Clear();
            // ITENSITY is the license that unlocks the protocol's full list of intensity choices.
            if (tm.HasLicense(LicenseType.ITENSITY))
            {
                for (int i = 0; i < currentProtocol.IntensityChoices.Length; ++i)
                {
                    // Each entry is the value in invariant form followed by the unit, e.g. 60
                    // gives "60" plus String_DBnHL. WriteToSettings rebuilds the same text to find
                    // the value.
                    intensityCombo.Items.Add(currentProtocol.IntensityChoices[i].ToString(CultureInfo.InvariantCulture) + Resources.String_DBnHL);
                }
            }
            else
                intensityCombo.Items.Add(ABRISConstants.defaultStimulusIntensity.ToString(CultureInfo.InvariantCulture) + Resources.String_DBnHL);

            #endregion


            #region RNoise
            // This combo is cleared and refilled on every load, so invalid entries added for an
            // earlier protocol do not carry over.
            comboBoxRNoise.Items.Clear();
            // "Off" always sits at index 0, so licensed values begin at index 1. ReadFromSettings
            // selects i+1 for that reason, and WriteToSettings maps index 0 to a limit of 0.
            comboBoxRNoise.Items.Add(Resources.String_Off);
            if (tm.HasLicense(LicenseType.RESIDUAL_NOISE))
            {
                for (int i = 0; i < currentProtocol.ResidualNoiseChoices.Length; ++i)
                {
                    comboBoxRNoise.Items.Add(currentProtocol.ResidualNoiseChoices[i].ToString(CultureInfo.InvariantCulture) + Resources.String_nV);
                }
            }

            #endregion
            #region Time limit
            comboBoxTimeLimit.Items.Clear();
            if (tm.HasLicense(LicenseType.TIME_LIMIT))
            {
                for (int i = 0; i < currentProtocol.TimeoutChoices.Length; ++i)
                {
                    // Timeouts are stored in seconds and shown in whole minutes, e.g. 90 s shows
                    // as "1 min".
                    int minutes = currentProtocol.TimeoutChoices[i] / 60;
                    // Integer division drops the remainder, so 90 and 60 seconds both show as 1
                    // min.
                    string timeChoice = minutes.ToString(CultureInfo.InvariantCulture) + Resources.String_min;
                    comboBoxTimeLimit.Items.Add(timeChoice);
                }
            }
            else
                comboBoxTimeLimit.Items.Add((ABRISConstants.defaultTimeLimit / 60).ToString(CultureInfo.InvariantCulture) + Resources.String_min);
            #endregion

            #region Rejection

            // Rejection levels need no license, so all of the protocol's choices are always
            // listed.
            rejectionComboBox.Items.Clear();
            for (int i = 0; i < currentProtocol.RejectionLevelChoices.Length; ++i)
            {
                
                // WriteToSettings takes the number back out of this text by position, so the parts
                // and spaces must stay in this order.
                string levelChoice = Resources.String_PlusMinus + " " +
                    currentProtocol.RejectionLevelChoices[i].ToString(CultureInfo.InvariantCulture) + " " +
                    Resources.String_µV;
                rejectionComboBox.Items.Add(levelChoice);
            }
            #endregion

            #region Set picture
            // One factor is used for both axes so the markers keep their proportions. For a
            // 180-pixel-high box the factor is 2.0.
            xFactor =1.0* pictureBoxMastoid.Height / 90.0;
            // Both axes use the mastoid box's height, so the nape picture is scaled the same way.
            yFactor = xFactor;

            // The pictures come from the settings holder on every Reset, so they are reloaded with
            // each protocol.
            mastoidData = settingHolder.GetMainPictureData(ImageType.Mastoid);
            napeData = settingHolder.GetMainPictureData(ImageType.Nape);

            // The images are set here, and the electrode markers are painted over them by the
            // Paint handlers.
            pictureBoxMastoid.Image = mastoidData.Image;
            pictureBoxNape.Image = napeData.Image;

            #endregion


            // Layout resumes after all combos have been refilled.
            this.ResumeLayout();
        }
        //!--------------------------------------------------------------------------

        /// <summary>
        /// Load protocols from file
        /// </summary>

        private void ReloadProtocols(bool selectprotocol)
        {
            // Only visible protocols are listed, while AttemptSave checks for duplicate names
            // against all protocols.
            protocols = settingHolder.GetVisibleProtocols();
            // triggerChange is true, so when the selection changes, the selection handler loads
            // the matching entry into the controls.
            UpdateProtocolList(true);
            // Remembers the selection as the last loaded protocol, so export, remove and a
            // cancelled switch use it.
            previousProtocolIndex = testComboBox.SelectedIndex;

            // With false, only the list and the selection are refreshed, and currentProtocol is
            // kept.
            if (selectprotocol == false)
                return;

            // An unknown GUID gives a new default protocol with an empty name, which must be named
            // before it can be saved.
            currentProtocol = settingHolder.GetProtocol(currentGuid);
            if (currentProtocol == null)
            {
                currentProtocol = new ProtocolSettings();
                currentProtocol.LoadDefault();
                currentProtocol.testname = "";
                currentProtocol.isNew = true;
            }

            // Refills every control from currentProtocol while the dirty flag is held off.
            ReadFromSettings();
        }

        //!--------------------------------------------------------------------------

        /// <summary>
        /// Check if a shift of protocol occured discarding 
        /// unsaved changes made by the user
        /// </summary>
        private bool CheckforChangesPromptAndReload()
        {

            // Only isDirty triggers the prompt. Returning false means the user chose to keep the
            // unsaved changes. On OK the list is fetched again from settingHolder, which drops
            // protocols added or removed in the dialog but not yet saved.
            if (isDirty == true)
            {
                // The question asks whether the unsaved changes may be discarded.
                if (ABRISMessage.Show(this, Resources.String_CheckDiscardChange,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question) == DialogResult.Cancel)
                    return false;

                // Reload from file
                isDirty = false;
                // The dirty flag is cleared first, so the reload's selection does not prompt a
                // second time.
                ReloadProtocols(true);
            }

            // True means the caller may go on, either because nothing was unsaved or because the
            // user agreed to discard it.
            return true;
        }
        //!--------------------------------------------------------------------------

        /// <summary>
        /// Draw electrodes on graphics object
        /// </summary>
        private void PaintElectrodes(Graphics g, PictureBox pb, MainPictureData mpd)
        {
            // Each electrode is drawn as a 4-pixel square centred on its scaled position. With a
            // factor of 2.0, VertexPos (30, 20) fills (58, 38) to (62, 42). Positions with X or Y
            // of 0 or less are not drawn.
            int l = 4;
            // Half the marker size, used to centre the marker on the scaled point.
            int l2 = l / 2;
            int x, y;

            // Vertex is drawn white, ground red, left or mastoid blue, and right black.
            Pen redPen = new Pen(Color.Red, 1F);
            Pen bluePen = new Pen(Color.Blue, 1F);
            Pen whitePen = new Pen(Color.White, 1F);
            Pen blackPen = new Pen(Color.Black, 1F);
            Point[] points, points2, points3, points4;


            // A scaled position is truncated to whole pixels before the half size is subtracted.
            if (mpd.VertexPos.X > 0 && mpd.VertexPos.Y > 0)
            {
               
                x = (int)(xFactor * mpd.VertexPos.X) - l2;
                y = (int)(yFactor * mpd.VertexPos.Y) - l2;

                points = new Point[]
				{
					new Point(x, y),
					new Point(x, y + l),
					new Point(x + l , y + l),
					new Point(x + l , y),
				};

                // FillClosedCurve draws a closed cardinal spline through the four corners. With
                // tension 1.0 the marker comes out as a small rounded shape within the square.
                g.FillClosedCurve(whitePen.Brush, points, System.Drawing.Drawing2D.FillMode.Winding, 1.0F);
            }

            // Ground marker, same size and offsets as the vertex marker.
            if (mpd.GroundPos.X > 0 && mpd.GroundPos.Y > 0)
            {
               
                x = (int)(xFactor * mpd.GroundPos.X) - l2;
                y = (int)(yFactor * mpd.GroundPos.Y) - l2;

                points2 = new Point[]
				{
					new Point(x, y),
					new Point(x, y + l),
					new Point(x + l , y + l),
					new Point(x + l , y),
				};


                g.FillClosedCurve(redPen.Brush, points2, System.Drawing.Drawing2D.FillMode.Winding, 1.0F);
            }

            // Left or mastoid marker. The data object for the current placement decides which
            // position this holds.
            if (mpd.LeftOrMastoidPos.X > 0 && mpd.LeftOrMastoidPos.Y > 0)
            {
               
                x = (int)(xFactor * mpd.LeftOrMastoidPos.X) - l2;
                y = (int)(yFactor * mpd.LeftOrMastoidPos.Y) - l2;

                points3 = new Point[]
				{
					new Point(x, y),
					new Point(x, y + l),
					new Point(x + l , y + l),
					new Point(x + l , y),
				};

                g.FillClosedCurve(bluePen.Brush, points3, System.Drawing.Drawing2D.FillMode.Winding, 1.0F);
            }
            // Right marker, drawn last, so it covers an earlier marker that overlaps it.
            if (mpd.RightPos.X > 0 && mpd.RightPos.Y > 0)
             {

                 x = (int)(xFactor * mpd.RightPos.X) - l2;
                 y = (int)(yFactor * mpd.RightPos.Y) - l2;

                 points4 = new Point[]
				{
					new Point(x, y),
					new Point(x, y + l),
					new Point(x + l , y + l),
					new Point(x + l , y),
				};

                 g.FillClosedCurve(blackPen.Brush, points4, System.Drawing.Drawing2D.FillMode.Winding, 1.0F);
             }
		}

		//!--------------------------------------------------------------------------

		/// <summary>
		/// Update a global list of protocols
		/// </summary>
		private void UpdateGlocalProtocolList()
		{
			// Brings settingHolder's list in line with the dialog's list: protocols missing there
			// are added as no longer new, and protocols gone from the dialog are removed.
			List<ProtocolSettings> oldProtocols = tm.SettingHolderObj.GetVisibleProtocols();

			//	Check for new protocols
			foreach (ProtocolSettings p in protocols)
			{
				// Membership is decided by the settings holder's ContainsProtocol. A protocol
				// found only in the dialog's list is treated as added.
				if (!tm.SettingHolderObj.ContainsProtocol(oldProtocols ,p))
				{
					p.isNew = false;
					// isNew is cleared before the add, so AttemptSave and WriteToSettings no
					// longer treat the protocol as new.
					tm.SettingHolderObj.AddProtocol(p);
				}
			}

			//	Check for deleted protocols
			foreach (ProtocolSettings p in oldProtocols)
			{
				// A protocol the dialog no longer lists is removed from the settings holder.
				// Protocols in both lists are left unchanged here.
				if (!tm.SettingHolderObj.ContainsProtocol(protocols, p))
				{
					tm.SettingHolderObj.RemoveProtocol(p);
				}
			}
		}

		//!--------------------------------------------------------------------------

		/// <summary>
		/// Update protocol list
		/// </summary>
		/// <param name="triggerChange"></param>
		private void UpdateProtocolList(bool triggerChange)
		{
            // -1 means the current GUID is not in the list. With an empty list, the method returns
            // before selecting anything.
            protocolIndex = -1;

            // Items are rebuilt from the working list in its order, which keeps the combo's
            // indexes equal to the list's indexes.
            testComboBox.Items.Clear();
            for (int i = 0; i < protocols.Count; ++i)
            {
                testComboBox.Items.Add(protocols[i].testname);
                // The GUID, not the name, finds the selection again, because names can be edited
                // or repeated before a save.
                if (currentGuid == protocols[i].GUID)
                    protocolIndex = i;
            }


            // When triggerChange is false, the selection made below is swallowed by
            // testComboBox_SelectedIndexChanged and the protocol is not reloaded into the
            // controls. When it is true, the handler loads the selected protocol.
            indexChanging = !triggerChange;

            

            // Select next choice
            if (protocolIndex >= 0)
            {
                // Remove and export are enabled here even for a programmed protocol. ReadOnly,
                // below, turns them off again when currentProtocol is set.
                testComboBox.SelectedIndex = protocolIndex;
                exportButton.Enabled = true;
                removeProtocolButton.Enabled = true;
            }
            else if (protocols.Count > 0)
            {
                // Falls back to the first protocol when the current GUID is gone, for example
                // after the shown protocol was removed.
                protocolIndex = 0;
                testComboBox.SelectedIndex = 0;
            }
            else
                return;


            // A read-only protocol's name cannot be edited in the combo.
            if (protocols[testComboBox.SelectedIndex].isReadOnly)
            {
                // A drop-down list style blocks typing a new name into the combo.
                testComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            else
            {
                testComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }

            // currentProtocol is still null on the first call from ReloadProtocols, and ReadOnly
            // reads currentProtocol.type.
            if(currentProtocol!=null)
                  ReadOnly(protocols[testComboBox.SelectedIndex].type == ProtocolType.FACTORY);
		}

		//!--------------------------------------------------------------------------

		/// <summary>
		/// Reads values from 
		/// </summary>
		private void ReadFromSettings()
		{
			// Reset rebuilds the items first, so the selections below pick from the current
			// license and choice lists.
			Reset();
			// Control changes made while loading must not mark the protocol dirty. The previous
			// flag is restored at the end, so during construction the dialog stays in loading mode
			// until the constructor finishes.
			bool wasLoading = isLoading;
	        isLoading = true;
			// A name typed but not saved is thrown away when a protocol is loaded.
			pendingName = currentProtocol.testname;

            //Integer value for general purpose.
            int i = 0;

            #region stimuli

            // Insert stimuli type
            stimuliTypeCombo.SelectedIndex = -1;
            // The stored type is found by comparing the display text of each item.
            foreach (String s in stimuliTypeCombo.Items)
            {
                if (s == ABRISConstants.GetStimuliTypeString(currentProtocol.Stimulitype, true))
                {
                    stimuliTypeCombo.SelectedIndex = i;
                }
                ++i;
            }
            // A stored type that is not licensed is shown with the invalid suffix and an error
            // icon. That text matches no type in WriteToSettings, so saving is refused until
            // another type is chosen.
            if (stimuliTypeCombo.SelectedIndex == -1)
            {
                // Items.Add returns the new item's index, which is then selected.
                i = stimuliTypeCombo.Items.Add(ABRISConstants.GetStimuliTypeString(currentProtocol.Stimulitype, true) + Resources.String_Invalid);

                errorProvider1.SetError(stimuliTypeCombo, Resources.String_MissingLicense);
                stimuliTypeCombo.SelectedIndex = i;
            }
            

            // NB1 is set first, and then NB2 is rebuilt without NB1's frequency. For stored 2000
            // and 4000, NB1 selects "2 kHz", NB2 then holds 1 and 4 kHz, NB2 selects "4 kHz", and
            // NB1 is rebuilt to 1 and 2 kHz.
            SetNBFreq(1, currentProtocol.NBFrequency1, true);
            // These combos are not cleared in Reset, so their items stay from the previous
            // protocol until these calls rebuild them.
            SetNBFreq(2, currentProtocol.NBFrequency2, true);

            // SelectionChangeCommitted fires only on user changes, so it is called directly here
            // to set which intensity and frequency controls are visible.
            stimuliTypeCombo_SelectionChangeCommitted(null, null); 

            #endregion


            #region Intensity

            // Without the license, index 0 is the default intensity. A stored value that differs
            // is added with the invalid suffix and selected in both intensity combos.
            if (!tm.HasLicense(LicenseType.ITENSITY))
            {
                //Insert intensity
                i = 0;
                if (currentProtocol.intensity1 != ABRISConstants.defaultStimulusIntensity)
                {
                    // The stored value is shown as it is, with the invalid suffix. WriteToSettings
                    // then finds no choice with that text and refuses the save.
                    i = intensityCombo.Items.Add(currentProtocol.intensity1.ToString(CultureInfo.InvariantCulture) +
                                                  Resources.String_DBnHL + Resources.String_Invalid);
                    errorProvider1.SetError(intensityCombo, Resources.String_MissingLicense);
                }
                // Both intensity combos get the same index, the default or the invalid entry.
                intensityCombo.SelectedIndex = i;
                intensityCombo2.SelectedIndex = i;
            }
            else
            {
                for (i = 0; i < currentProtocol.IntensityChoices.Length; ++i)
                {
                    // Both stored intensities are matched against the same choice list. A value
                    // that is not among the choices leaves its combo without a selection.
                    if (currentProtocol.intensity1 == currentProtocol.IntensityChoices[i])
                        intensityCombo.SelectedIndex = i;
                    if (currentProtocol.intensity2 == currentProtocol.IntensityChoices[i])
                        intensityCombo2.SelectedIndex = i;
                }

                //Default assignement. Only for lower tomantic protokolls.
                if (intensityCombo2.SelectedIndex < 0)
                {
                    // When the second intensity matches nothing, it takes the first intensity's
                    // index.
                    intensityCombo2.SelectedIndex = intensityCombo.SelectedIndex;
                }
            }
            #endregion


            #region rejectionLevel
            // A stored level that is not among the choices leaves no selection, because Reset
            // cleared the items.
            for (i = 0; i < currentProtocol.RejectionLevelChoices.Length; ++i)
            {
                // Values are compared exactly as doubles from the protocol's choice list.
                if (currentProtocol.rejectionLevel == currentProtocol.RejectionLevelChoices[i])
                    rejectionComboBox.SelectedIndex = i;
            }

            #endregion

           
            // These boxes copy the stored flags directly. Nothing here depends on a license.
            checkBoxShowRejectButtons.Checked = currentProtocol.allowRejectionLevelChange;
            checkBoxUseWeighting.Checked = currentProtocol.useWeighting;
            checkBoxEnablePassRefer.Checked = currentProtocol.enablePassRefer;
            // The nape placement is stored as simultaneous testing.
            radioButtonNape.Checked = currentProtocol.testSimultaniously;
            // Setting both radios keeps the pair consistent even when the new value equals the
            // current check state.
            radioButtonMastoid.Checked = !currentProtocol.testSimultaniously;
            #region AutoStart
            // Cleared first, so a hidden box never keeps the previous protocol's value.
            checkBoxAutoStart.Checked = false;

            // Auto start is shown only when a bone conductor is fitted on either side. Otherwise
            // it stays unchecked, and a save stores autoStart as false.
            if (settingHolder.GeneralSettings.LeftTransducer.transducer == TransducerType.B71 ||
                settingHolder.GeneralSettings.RightTransducer.transducer == TransducerType.B71)
            {
                // B71 on either side is enough to show the box.
                checkBoxAutoStart.Visible = true;
                checkBoxAutoStart.Checked = currentProtocol.autoStart;
            }
            else
            {
                checkBoxAutoStart.Visible = false;
            } 
            #endregion

            #region RNoise

            // A limit of 0 means Off.
            if (currentProtocol.residualNoiseLimit == 0)
            {       
                    // Index 0 is the Off entry that Reset always adds first.
                    comboBoxRNoise.SelectedIndex = 0;
            }
            else if (!tm.HasLicense(LicenseType.RESIDUAL_NOISE))
            {
                // Without the license the list holds only Off, so the stored limit is appended as
                // an invalid entry and selected.
                i = comboBoxRNoise.Items.Add(currentProtocol.residualNoiseLimit.ToString(CultureInfo.InvariantCulture) +
                                                 Resources.String_nV + Resources.String_Invalid);
                comboBoxRNoise.SelectedIndex = i;

                errorProvider1.SetError(comboBoxRNoise, Resources.String_MissingLicense);
            }
            else
            {
                for (i = 0; i < currentProtocol.ResidualNoiseChoices.Length; ++i)
                {
                    // The offset skips Off. For choices {20, 30} and a stored limit of 30, index 2
                    // is selected.
                    if (currentProtocol.residualNoiseLimit == currentProtocol.ResidualNoiseChoices[i])
                        comboBoxRNoise.SelectedIndex = i+1;
                }
            }
            #endregion


            #region TimeoutSec
            if (!tm.HasLicense(LicenseType.TIME_LIMIT))
            {
                i = 0;
                if (currentProtocol.timeOutSec != ABRISConstants.defaultTimeLimit)
                {
                    // The stored seconds are shown in whole minutes, e.g. 300 seconds shows as "5"
                    // with the minute unit and the invalid suffix.
                    string time = (currentProtocol.timeOutSec/60).ToString(CultureInfo.InvariantCulture) +
                                  Resources.String_min + Resources.String_Invalid;
                    i = comboBoxTimeLimit.Items.Add(time);
                    errorProvider1.SetError(comboBoxTimeLimit, Resources.String_MissingLicense);
                    // The icon is moved to the left of this combo.
                    errorProvider1.SetIconAlignment(comboBoxTimeLimit, ErrorIconAlignment.MiddleLeft);
                }
                comboBoxTimeLimit.SelectedIndex = i;
            }
            else
            {
                for (i = 0; i < currentProtocol.TimeoutChoices.Length; ++i)
                {
                    // Stored seconds must equal a choice exactly. Otherwise the time combo keeps
                    // no selection.
                    if (currentProtocol.timeOutSec == currentProtocol.TimeoutChoices[i])
                        comboBoxTimeLimit.SelectedIndex = i;
                }
            }
            #endregion

            #region curve and bar
            // Checking one radio of a pair unchecks the other, so each pair needs only one
            // assignment.
            if (currentProtocol.showDetectionAsCurve)
                radioButtonDetectionCurve.Checked = true;
            else
                radioButtonDetectionBar.Checked = true;
            if (currentProtocol.showEEGAsCurve)
                radioButtonRejectionCurve.Checked = true;
            else
                radioButtonRejectionBar.Checked = true;
            #endregion

            #region nabandlabels
            // The labels are set here as well, from the selected text, after the selection handler
            // has run.
            if (stimuliTypeCombo.Items[stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.HILOCHIRP, true))
            {
                labelIntensityLo.Text = Resources.String_Low;
                labelIntensityHi.Text = Resources.String_High;

                this.labelIntensityHi.Visible = true;
                this.labelIntensityLo.Visible = true;
            }
            else if (stimuliTypeCombo.Items[stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.NBCHIRP, true))
            {
                // NB1's frequency labels the high intensity and NB2's the low, the same mapping
                // the NB combo handlers use.
                labelIntensityHi.Text = comboBoxNB1.Items[comboBoxNB1.SelectedIndex].ToString();
                labelIntensityLo.Text = comboBoxNB2.Items[comboBoxNB2.SelectedIndex].ToString();
                       

                this.labelIntensityHi.Visible = true;
                this.labelIntensityLo.Visible = true;

            }
            else
            {

                this.labelIntensityHi.Visible = false;
                this.labelIntensityLo.Visible = false;
            }
            #endregion
            #region ReadOnly

            // Programmed protocols end up locked even when isReadOnly is false, because ReadOnly
            // also checks the type.
            ReadOnly(currentProtocol.isReadOnly);
            #endregion

            // Restoring the saved flag, instead of clearing it, keeps the constructor in loading
            // mode until it finishes.
            isLoading = wasLoading;
		}

		//!--------------------------------------------------------------------------

		/// <summary>
		/// Reads data from dialog and put it in current settings
		/// </summary>
		private bool WriteToSettings(string name)
		{
			// Set uniq id
			currentProtocol.GUID = System.Guid.NewGuid().ToString();
			// A new GUID is made on every save, and currentGuid follows it so the list reselects
			// this protocol. This is why Apply compares GUIDs before it saves.
			currentGuid = currentProtocol.GUID;

			// The name and GUID are written before any check below, so they stay changed even when
			// a later check returns false.
			currentProtocol.testname = name;

            // The type is chosen by matching the selected text. An entry with the invalid suffix
            // matches none, so the method returns false.
            if (stimuliTypeCombo.Items[stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.CHIRP, true))
                currentProtocol.Stimulitype = StimuliType.CHIRP;
            else if (stimuliTypeCombo.Items[stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.HILOCHIRP, true))
                currentProtocol.Stimulitype = StimuliType.HILOCHIRP;
            else if (stimuliTypeCombo.Items[stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.CLICK, true))
                currentProtocol.Stimulitype = StimuliType.CLICK;
            else if (stimuliTypeCombo.Items[stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.NBCHIRP, true))
                currentProtocol.Stimulitype = StimuliType.NBCHIRP;
            else
                return false;

            // 0 is stored when a combo has no selection.
            currentProtocol.NBFrequency1 = GetNBFreq(1);
            currentProtocol.NBFrequency2 = GetNBFreq(2);

            // 0 marks "not found". An invalid or unmatched intensity refuses the save. intensity2
            // is not reset, so without a match it keeps its previous value.
            currentProtocol.intensity1 = 0;
            foreach (int v in currentProtocol.IntensityChoices)
            {
                // The selected text is compared with each choice rebuilt as value plus unit, the
                // same format Reset uses.
                if (intensityCombo.Items[intensityCombo.SelectedIndex].ToString() == v.ToString(CultureInfo.InvariantCulture) + Resources.String_DBnHL)
                    currentProtocol.intensity1 = v;
                if (intensityCombo2.Items[intensityCombo2.SelectedIndex].ToString() == v.ToString(CultureInfo.InvariantCulture) + Resources.String_DBnHL)
                    currentProtocol.intensity2 = v;
            }
			
            // 0 stays when the first intensity is not among the choices, including an invalid
            // entry.
            if (currentProtocol.intensity1 == 0)
                return false;
            //!FIX for that users can change intensity fixed value
            if (currentProtocol.Stimulitype != StimuliType.HILOCHIRP && currentProtocol.Stimulitype != StimuliType.NBCHIRP)
            {
                // Single-intensity types store the first intensity twice, whatever intensityCombo2
                // shows.
                currentProtocol.intensity2 = currentProtocol.intensity1;
            }


			// The rejection text is built in Reset as plus-minus sign, space, value, space, unit.
			// Removing the first two and the last three characters leaves the number, e.g. "± 40
			// µV" becomes "40 µV" and then "40". This only works while the sign resource is one
			// character and the unit resource is two.
			string strValue = rejectionComboBox.Text;
            // With no selection the text is empty, so this is skipped and rejectionLevel keeps its
            // previous value.
            if (strValue.Length > 5)
            {
				//Remove unit and first two chars
				strValue = strValue.Substring(2, strValue.Length - 2);
				// After the first cut "± 40 µV" becomes "40 µV", and after this cut it becomes
				// "40".
				strValue = strValue.Substring(0, strValue.Length - 3);

                currentProtocol.rejectionLevel = Convert.ToDouble(strValue, CultureInfo.InvariantCulture);
            }

            // Without the license, weighting is always stored as off.
            currentProtocol.useWeighting = false;
            // Only the licensed case reads the box.
            if (tm.HasLicense(LicenseType.WEIGHTING))
                currentProtocol.useWeighting = checkBoxUseWeighting.Checked;
            
            currentProtocol.allowRejectionLevelChange = checkBoxShowRejectButtons.Checked;
            // The mastoid radio is stored as false.
            currentProtocol.testSimultaniously = radioButtonNape.Checked;
            // A hidden auto start box was left unchecked by ReadFromSettings, so false is stored.
            currentProtocol.autoStart = checkBoxAutoStart.Checked;

            // -1 marks "not found". The Off entry stores 0, and any other unmatched entry, such as
            // one marked invalid, refuses the save.
            currentProtocol.residualNoiseLimit = -1;
            foreach (int v in currentProtocol.ResidualNoiseChoices)
            {
                // The Off text is not built as a value plus unit, so it matches no choice in this
                // loop.
                if (comboBoxRNoise.Items[comboBoxRNoise.SelectedIndex].ToString() == v.ToString(CultureInfo.InvariantCulture) + Resources.String_nV)
                    currentProtocol.residualNoiseLimit = v;
            }
            if (currentProtocol.residualNoiseLimit == -1)
            {
                // Off is recognised by its index, 0, since no choice matched its text.
                if(comboBoxRNoise.SelectedIndex == 0)
                     currentProtocol.residualNoiseLimit = 0;
                else
                    return false;
            }

            // Choices are compared by their minute text, so when two choices round to the same
            // minute the later one is stored.
            currentProtocol.timeOutSec = 0;
            foreach (int v in currentProtocol.TimeoutChoices)
            {
                // Each choice is shown again as whole minutes and compared as text.
                strValue = (v / 60).ToString(CultureInfo.InvariantCulture) + Resources.String_min;
                if (comboBoxTimeLimit.Items[comboBoxTimeLimit.SelectedIndex].ToString() == strValue)
                    currentProtocol.timeOutSec = v;
            }
            // 0 means no choice matched, for example an invalid entry, so the save is refused.
            if (currentProtocol.timeOutSec==0)
               return false;
            


            // Each radio pair stores one flag, taken from its curve button.
            currentProtocol.showDetectionAsCurve = radioButtonDetectionCurve.Checked;
            currentProtocol.showEEGAsCurve = radioButtonRejectionCurve.Checked;


			// A new protocol is registered with settingHolder once and from then on is no longer
			// treated as new.
			if (currentProtocol.isNew)
			{
				currentProtocol.isNew = false;
				// Registers the protocol with the settings holder. UpdateGlocalProtocolList
				// already clears isNew for protocols it adds during AttemptSave.
				settingHolder.AddProtocol(currentProtocol);
			}


			// Clears the pending state and disables Apply, so the next selection change does not
			// prompt.
			isDirty = false;
			nameChanged = false;
			buttonApply.Enabled = false;
			// This reselects by the new GUID. Since isDirty is already false, the selection
			// handler reloads the controls without a prompt.
			UpdateProtocolList(true);

            // True means every value matched and was stored.
            return true;
		}

        //!--------------------------------------------------------------------------

        private int GetNBFreq(int index)
        {
            // Index 1 means comboBoxNB1. Any other value means comboBoxNB2 only when it is 2, and
            // otherwise falls back to NB1.
            ComboBox cb = comboBoxNB1;
            if (index == 2)
                cb = comboBoxNB2;

            // No selection returns 0, which matches none of the 1000, 2000 or 4000 checks in
            // ReloadNBCombo.
            if (cb.SelectedItem == null)
                return 0;

            // The frequency is taken from the first character of the item text, read as kHz, so "4
            // kHz" gives 4000. A first character that is not a digit makes Convert.ToInt16 throw.
            string nd = new string(cb.SelectedItem.ToString()[0], 1);
            // Convert.ToInt16("4") gives 4, and multiplying by 1000 gives 4000.
            return 1000 * Convert.ToInt16(nd);
        }

        //!--------------------------------------------------------------------------

        private void SetNBFreq(int index, int freq, bool reload)
        {
            // Calculate index to set
            int kiloHertz = freq / 1000;

            // Same index rule as GetNBFreq.
            ComboBox cb = comboBoxNB1;
            if (index == 2)
                cb = comboBoxNB2;

            for (int i = 0; i < cb.Items.Count; ++i)
            {

                // Each item's kHz value is read from its first character, as in GetNBFreq.
                string nd = new string(cb.Items[i].ToString()[0], 1);
                int itemKiloHertz = Convert.ToInt16(nd);
                // Integer division means 2500 Hz looks for the 2 kHz item. A frequency with no
                // matching item leaves the selection unchanged.
                if (kiloHertz == itemKiloHertz)
                {
                    // The discard flags make the combo handler update only its label, so a
                    // programmatic selection does not reload the other combo or mark the protocol
                    // dirty.
                    if (index == 1)
                        discardNB1Combo = true;
                    if (index == 2)
                        discardNB2Combo = true;
                    // This selection raises the combo's SelectedIndexChanged, which updates the
                    // intensity label even while the discard flag is set.
                    cb.SelectedIndex = i;
                    if (index == 1)
                        discardNB1Combo = false;
                    if (index == 2)
                        discardNB2Combo = false;
                    // Only the first matching item is selected.
                    break;
                }
            }

            // With reload, the other combo is rebuilt without the frequency just selected.
            if (index == 1)
            {
                if (reload == true)
                    ReloadNBCombo(2);
            }
            if (index == 2)
            {
                if (reload == true)
                    ReloadNBCombo(1);
            }
        }

        //!--------------------------------------------------------------------------

        private void ReloadNBCombo(int index)
        {
            // index == 1   - load 1'th combo
            // index == 2   - load 2'th combo

            //Get from other combo
            int idx = 1;
            // idx is the other combo, whose frequency must not appear in this one.
            if (index == 1)
                idx = 2;
            // Both frequencies are read before the Clear below, because clearing drops this
            // combo's selection.
            int j = GetNBFreq(idx);


            // cb is the combo being rebuilt.
            ComboBox cb = comboBoxNB1;
            if (index == 2)
                cb = comboBoxNB2;
            // This combo's own frequency is read before Clear, so SetNBFreq can select it again
            // afterwards.
            int i = GetNBFreq(index);

            // The other combo's frequency is left out, so the two narrow band frequencies can
            // never be equal. For example, NB1 at 2 kHz leaves NB2 with 1 and 4 kHz. If this
            // combo's old frequency was the one removed, it ends with no selection.
            cb.Items.Clear();

            // Each of the three frequencies is added unless the other combo holds it, so the
            // rebuilt combo has two items when the other combo has a selection.
            if (j != 1000)
                cb.Items.Add("1 " + Resources.String_kHz);
            if (j != 2000)
                cb.Items.Add("2 " + Resources.String_kHz);
            if (j != 4000)
                cb.Items.Add("4 " + Resources.String_kHz);

            // The flag is set around the reselection. SetNBFreq also sets and clears it around its
            // own selection.
            if (index == 1)
                discardNB1Combo = true;
            if (index == 2)
                discardNB2Combo = true;

            // reload is false here so the two combos don't keep reloading each other.
            SetNBFreq(index, i, false);

            // Both flags are clear again once the rebuild is done.
            if (index == 1)
                discardNB1Combo = false;
            if (index == 2)
                discardNB2Combo = false;
        }


		//!--------------------------------------------------------------------------

		public void ReadOnly(bool readOnly)
		{
			// Programmed protocols are always locked, whatever readOnly says.
			bool enable = true;
            // A read-only protocol and a programmed protocol lock the same controls.
            if (currentProtocol.type == ProtocolType.FACTORY || readOnly)
				enable = false;

            stimuliTypeCombo.Enabled = enable;
            intensityCombo.Enabled = enable;
            intensityCombo2.Enabled = enable;
            comboBoxRNoise.Enabled = enable;
            comboBoxTimeLimit.Enabled = enable;

            comboBoxNB1.Enabled = enable;
            comboBoxNB2.Enabled = enable;
            // The auto start box is locked along with the other settings, whether it is visible or
            // not.
            checkBoxAutoStart.Enabled = enable;



            radioButtonNape.Enabled = enable;
            radioButtonMastoid.Enabled = enable;

            checkBoxUseWeighting.Enabled = enable;

            checkBoxEnablePassRefer.Enabled = enable;
            checkBoxShowRejectButtons.Enabled = enable;
            rejectionComboBox.Enabled = enable;

            radioButtonRejectionBar.Enabled = enable;
            radioButtonRejectionCurve.Enabled = enable;
            radioButtonDetectionBar.Enabled = enable;
            radioButtonDetectionCurve.Enabled = enable;

            // A locked protocol cannot change its print template.
            printWizardButton.Enabled = enable;

            // Remove and export stay available for read-only protocols, but not for programmed
            // ones.
            if (currentProtocol.type != ProtocolType.FACTORY)
                enable = true;
            removeProtocolButton.Enabled = enable;
            exportButton.Enabled = enable;
		}

		//!--------------------------------------------------------------------------



        //!--------------------------------------------------------------------------
        #region Event handlers

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Clicks with any button other than the left mouse button are ignored. Keyboard
            // activation still passes.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // The save stores the protocol under a new GUID. When it is the active protocol, or the
            // active one was removed and no other took its place, the shown protocol's stored copy
            // becomes the active one, as on OK.
            bool isActive = settingHolder.ProtocolSettings.GUID == currentProtocol.GUID;
            // The active check must happen before the save, because the save gives currentProtocol
            // a new GUID.
            if (AttemptSave())
			{
				// The flags are cleared again after the save. protocolDeleted is cleared only
				// here, on Apply.
				isDirty = false;
				protocolDeleted = false;
				buttonApply.Enabled = false;
				if (isActive || settingHolder.GetProtocol(settingHolder.ProtocolSettings.GUID) == null)
					settingHolder.SetProtocolSettings(currentProtocol.Copy, true);
			}
		}

        //!--------------------------------------------------------------------------

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
            // Same left-button check as the other buttons.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
				return;

			// Deleted or renamed protocols count as unsaved, just like edited settings.
			if (isDirty || nameChanged || protocolDeleted)
			{
                // Yes discards the unsaved changes and closes. No keeps the dialog open with the
                // edits in place.
                DialogResult dialogResult = ABRISMessage.Show(this, Resources.String_CancelUnsavedSettings,
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question);
				switch (dialogResult)
				{
					case DialogResult.Yes:
						// Setting DialogResult on a modal form closes it. None keeps the dialog
						// open.
						this.DialogResult = DialogResult.Cancel;
						// Nothing is written, so the settings holder keeps its last saved state.
						isDirty = false;
						break;

					case DialogResult.No:
						this.DialogResult = DialogResult.None;
						break;
				}
			}
			else
			{

				// With nothing pending, the dialog closes without asking.
				this.DialogResult = DialogResult.Cancel;
                this.Close();
			}
		}

        //!--------------------------------------------------------------------------

		private void buttonOK_Click(object sender, EventArgs e)
		{
            // Same left-button check as the other buttons.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

			// A refused save leaves the dialog open with the user's edits kept.
			if (!AttemptSave())
				return;

			// After a successful save, a copy of the current protocol becomes the active protocol
			// settings.
			settingHolder.SetProtocolSettings(currentProtocol.Copy, true);
            // Closes only after the save and the activation have both run.
            this.Close();
		}

        //!--------------------------------------------------------------------------

		private bool AttemptSave()
		{
			// The name saved is the one in the box, also after it was typed back to the stored name
			// and after a refused rename put the old name back.
			pendingName = testComboBox.Text.Trim();
			// Comparing trimmed strings means leading or trailing spaces alone do not count as a
			// rename.
			nameChanged = currentProtocol.testname.Trim() != pendingName;

			// With nothing pending, the save succeeds without writing anything.
			if (!isDirty && !nameChanged && !protocolDeleted)
                return true;

			// An empty or all-space name is refused, and the focus returns to the name box.
			if (testComboBox.Text.Trim().Length == 0)
			{
                ABRISMessage.Show(this, Resources.String_NameMissing,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// The name box gets the focus so the user can type a name straight away.
				testComboBox.Focus();
				return false;
			}

			// Chagne of name confirm asking
			if (currentProtocol.isNew == false && nameChanged == true && currentProtocol.testname.Trim() != pendingName.Trim())
			{
				// Cleared before asking, so a confirmed rename with no other change does not reach
				// WriteToSettings. The new name is still stored at the assignment below and saved.
				nameChanged = false;

				// The question is built from two resource parts, with the old and new names in
				// quotes.
				string renameQuestion = Resources.String_ChangeProtocolname1 + "\"" + currentProtocol.testname.Trim() +
							  "\"" + Resources.String_ChangeProtocolname2 + "\"" + pendingName.Trim() + "\"? ";
				// New protocols skip this question, since they have no stored name.
				DialogResult res = ABRISMessage.Show(this, renameQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				// On No, the previously loaded protocol is selected again and nothing is saved.
				if (res == DialogResult.No)
				{
					// Reselecting protocolIndex raises the selection handler. With nameChanged
					// already cleared, it reloads the stored protocol without a prompt.
					testComboBox.SelectedIndex = protocolIndex;
                    return false;
				}

				// The list is rebuilt without triggering a reload, so the typed edits stay in the
				// controls.
				UpdateProtocolList(false);
			}

            // Duplicate names are checked against all protocols, not just the visible ones, and a
            // protocol does not clash with itself.
            foreach (ProtocolSettings p in settingHolder.GetProtocols())
            {
                // The comparison is case-sensitive and exact after trimming.
                if (p.testname == pendingName.Trim() && p.GUID != currentProtocol.GUID)
                {
                    ABRISMessage.Show(this, Resources.String_ProtocolExist, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    testComboBox.Focus();
                    return false;
                }
            }
			// The new name is stored before the protocol lists are synced and the settings are
			// saved.
			currentProtocol.testname = pendingName;

			// Additions and removals made in the dialog are applied to settingHolder before the
			// current protocol is written.
			UpdateGlocalProtocolList();
			// Update values if needed
			if (isDirty || nameChanged || currentProtocol.isNew || (settingHolder.ProtocolSettings != currentProtocol))
			{
				// WriteToSettings runs only for edits, renames or new protocols. Otherwise only
				// the list sync and the file save happen.
				if (isDirty || nameChanged || currentProtocol.isNew)
				{
					// A false result leaves the earlier list sync already applied to the settings
					// holder, and SaveSettings is not reached.
					if (!WriteToSettings(pendingName.Trim()))
                        return false;
				}
			}

			// Writes the settings holder's state out. Apply and OK act on it only after this
			// returns.
			settingHolder.SaveSettings(null);
            return true;
		}

        //!--------------------------------------------------------------------------

        private void testComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Check if local fields are out of bound
            if (indexChanging == true)
            {
                // The flag is consumed by one event only, so the next user selection loads
                // normally.
                indexChanging = false;
                return;

            }


            // A typed name counts as unsaved here as well as edited settings.
            if (isDirty || nameChanged)
            {

                // The target index is saved because a confirmed reload rebuilds the list. It is
                // reapplied afterwards, and on Cancel the last loaded protocol is selected again.
                int origIndex = testComboBox.SelectedIndex;
                // The flag covers the selection made while the list is reloaded.
                indexChanging = true;

                if (!CheckforChangesPromptAndReload())
                {
                    // Going back to the previous index must not load it again, since its edits are
                    // still in the controls.
                    indexChanging = true;
                    // Reverts the combo to the protocol whose edits are kept.
                    testComboBox.SelectedIndex = previousProtocolIndex;
                    testComboBox.Focus();
                    return;

                }
                // The original target is selected again after the reload. The flag makes that
                // nested event return, and loading continues below with this index.
                indexChanging = true;
                // This index may point to a different protocol if the reload changed the list.
                testComboBox.SelectedIndex = origIndex;

            }

            // -1 happens when the typed text matches no item or the list is empty.
            if (testComboBox.SelectedIndex < 0)
            {
                if (testComboBox.Items.Count == 0)
                {
                    // With no protocols, remove and export have nothing to act on.
                    removeProtocolButton.Enabled = false;
                    exportButton.Enabled = false;
                    indexChanging = false;
                    return;
                }
                else
                {
                    // Setting index 0 raises this handler again. The flag makes that nested call
                    // return early, and loading continues below.
                    indexChanging = true;
                    testComboBox.SelectedIndex = 0;
                }
            }

            // Same read-only rule as UpdateProtocolList.
            if (protocols[testComboBox.SelectedIndex].isReadOnly)
            {
                testComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
            else
            {
                testComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }
            // Remove and export follow the protocol type here. ReadFromSettings then calls
            // ReadOnly, which sets them again.
            if (protocols[testComboBox.SelectedIndex].type == ProtocolType.FACTORY)
            {
                removeProtocolButton.Enabled = false;
                exportButton.Enabled = false;
            }
            else
            {
                removeProtocolButton.Enabled = true;
                exportButton.Enabled = true;
            }

            // protocolIndex, currentGuid and currentProtocol are updated together before loading,
            // so all later code sees one selected protocol.
            protocolIndex = testComboBox.SelectedIndex;
            currentGuid = protocols[testComboBox.SelectedIndex].GUID;
            // The list entry itself becomes currentProtocol, not a copy.
            currentProtocol = protocols[testComboBox.SelectedIndex];

            // Loads the controls without marking the protocol dirty.
            ReadFromSettings();
            indexChanging = false;
            // Recorded after a successful load, so a cancelled switch later returns here.
            previousProtocolIndex = testComboBox.SelectedIndex;
        }

        //!--------------------------------------------------------------------------

        private void importButton_Click(object sender, System.EventArgs e)
        {
            // Same left-button check as the other buttons.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
			return;

		// Unsaved edits must be kept or discarded before the imported protocol replaces the
		// controls.
		if(!CheckforChangesPromptAndReload())
			return;

        // The wildcard file name together with the filter shows only protocol files.
        ImportFileDialog.FileName = "*.ptc";
        ImportFileDialog.Filter = "ABRIS protocol (*.ptc)|*.ptc";
        ImportFileDialog.FilterIndex = 1;
        ImportFileDialog.RestoreDirectory = true;
		ImportFileDialog.Multiselect = false;
		// The file dialog checks that the chosen file exists before returning.
		ImportFileDialog.CheckFileExists = true;

		// Nothing happens when the file dialog is cancelled.
		if(ImportFileDialog.ShowDialog() == DialogResult.OK)
		{
            try
            {
                // A document with the import root is created, and Load below replaces its content
                // with the file.
                XmlDocument importDocument = XmlHelper.CreateDocument("ABRISImport");
                // External resources referenced by the imported file are not resolved.
                importDocument.XmlResolver = null;
                // A file that cannot be read or parsed throws into the outer catch and shows the
                // import error.
                importDocument.Load(ImportFileDialog.FileName);
                ProtocolSettings ps = new ProtocolSettings();
                // Only the first Protocol element is read. With none, the indexer returns null and
                // the cast leads to an exception that the outer catch reports.
                XmlElement protocolElement = (XmlElement)importDocument.DocumentElement.GetElementsByTagName("Protocol")[0];
                ps.LoadFromXML(protocolElement);
                // Marked new so that UpdateGlocalProtocolList adds it to the settings holder on
                // the next save.
                ps.isNew = true;
                // A new GUID keeps the import from colliding with an existing protocol.
                ps.GUID = System.Guid.NewGuid().ToString();

                // The template text stays empty if the element or the wizard is missing.
                string printTemplate = "";
                // The print template is optional. A missing element or any failure while adding it
                // still lets the protocol import. Texts of 10 characters or fewer are not added.
                try
                {
                    // A missing PrintTemplate element gives null here, and the inner catch
                    // swallows the error.
                    XmlElement templateElement = (XmlElement)importDocument.DocumentElement.GetElementsByTagName("PrintTemplate")[0];
                    printTemplate = templateElement.InnerText;

                    IPrintWizard printWizard = TestManager.Instance().SuiteControl.GetInterface<IPrintWizard>();
                    // The template is added to the print wizard at once, even if the protocol
                    // itself is never saved.
                    if (printTemplate.Length > 10)
                    { printWizard.AddTemplate(printTemplate); }
                }
                catch (Exception)
                { }

                // A read-only protocol that already exists is not imported a second time.
                if (ps.isReadOnly && tm.SettingHolderObj.ProtocolExists(ps))
                {
                    // The protocol name is formatted into the message, and the import stops.
                    ABRISMessage.Show(this, string.Format(Resources.String_ImportReadOnly, ps.testname), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The imported protocol is loaded into the controls before it is added to the
                // list.
                currentProtocol = ps;
                ReadFromSettings();
                // The protocol lives only in the dialog's list until AttemptSave syncs it.
                protocols.Add(ps);
                currentGuid = ps.GUID;
                // The list is rebuilt and the new GUID selected, which loads the protocol again
                // through the selection handler.
                UpdateProtocolList(true);
                // Applied after the reload, so a read-only import is locked.
                ReadOnly(ps.isReadOnly);

                // Marks the import as unsaved, so it reaches settingHolder only through
                // AttemptSave.
                PropertyChanged(null, null);

            }
            catch
            {
                // Any failure in reading, parsing or loading the file ends here. A failure before
                // the list add leaves the list unchanged.
                ABRISMessage.Show(this, Resources.String_importerror, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

	}



        private bool IsValidFilename(string testName)
        {
            // Builds a character class from the platform's invalid file name characters, escaped
            // so none of them acts as a regex operator.
            Regex containsABadCharacter = new Regex("[" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]");
            // A single invalid character anywhere in the name is enough to reject it.
            if (containsABadCharacter.IsMatch(testName)) 
                return false; 
            else 
                return true;
        }

        //!--------------------------------------------------------------------------

        private void exportButton_Click(object sender, System.EventArgs e)
        {
            // Same left-button check as the other buttons.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // previousProtocolIndex is the index of the protocol last loaded into the controls.
            ProtocolSettings p = protocols[previousProtocolIndex];

            // The protocol name is offered as the default file name.
            string filename = p.testname;
            // Names with characters not allowed in file names fall back to the GUID as the
            // suggested file name.
            if (!IsValidFilename(filename))
                filename = p.GUID;

            // Only the written file is read-only; the protocol keeps its own flag.
            bool wasReadOnly = p.isReadOnly;
            // The answer sets the read-only flag only while the file is written.
            if (ABRISMessage.Show(this, Resources.String_SaveReadOnly, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // SaveToXML writes this flag with the protocol, so the exported copy is read-only.
                p.isReadOnly = true;
            }
            // The suggested name is either the protocol name or its GUID.
            ExportFileDialog.FileName = filename;
            ExportFileDialog.Filter = "ABRIS protocol (*.ptc)|*.ptc";
            ExportFileDialog.FilterIndex = 1;
            ExportFileDialog.RestoreDirectory = true;

            if (ExportFileDialog.ShowDialog() == DialogResult.OK)
            {
                // A fresh document with the export root, into which the protocol and template are
                // written.
                XmlDocument exportDocument = XmlHelper.CreateDocument("ABRISExport");
                // The protocol is written under the document root, where import looks for the
                // Protocol element.
                p.SaveToXML(exportDocument.DocumentElement);

                // The template is looked up by the protocol's template ID. Without a print wizard
                // the file holds only the protocol.
                IPrintWizard printWizard = TestManager.Instance().SuiteControl.GetInterface<IPrintWizard>();
                string printTemplate = "";
                if (printWizard != null)
                    printTemplate = printWizard.GetTemplate(p.printTemplateID);

                // An empty template is not written, so import finds no PrintTemplate element.
                if (printTemplate != "")
                    XmlHelper.AddElement(exportDocument.DocumentElement, "PrintTemplate", printTemplate);

                // Save overwrites an existing file. The file dialog's own overwrite prompt handles
                // that case.
                exportDocument.Save(ExportFileDialog.FileName);
            }
            // Restored whether or not the file dialog was confirmed.
            p.isReadOnly = wasReadOnly;
        }

        //!--------------------------------------------------------------------------

        private void newButton_Click(object sender, System.EventArgs e)
        {

            // Same left-button check as the other buttons.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // Unsaved edits must be resolved before the new protocol replaces the controls.
            if (!CheckforChangesPromptAndReload())
                return;

            // Unlocks the controls, since a new protocol can be edited even when the previous one
            // was locked.
            ReadOnly(false);
            // Allows typing a name for the new protocol.
            testComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            //Clone running protocol
            if (currentGuid != "" && (
                ABRISMessage.Show(this, Resources.String_CreateCopy, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
            {
                // The copy is edited, not the original, so the original list entry is untouched.
                currentProtocol = currentProtocol.Copy;
                // A copy of a programmed protocol becomes a user protocol and so can be edited.
                currentProtocol.type = ProtocolType.USER;
                // The copy gets its own GUID so it does not collide with the original.
                currentProtocol.GUID = System.Guid.NewGuid().ToString();
                currentProtocol.testname += Resources.String_Copy;
                // For example "Test" becomes "Test" plus the copy suffix, and a number is added if
                // that name already exists.
                currentProtocol.testname = GetNextCopyName(currentProtocol.testname);
                // The name is inserted without raising the load in the selection handler. The list
                // is rebuilt from protocols below in any case.
                indexChanging = true;
                // The inserted item moves the other items by one. The rebuild below puts the
                // indexes back in line with the list.
                testComboBox.Items.Insert(0, currentProtocol.testname);
                testComboBox.SelectedIndex = 0;
                // Points at the inserted item until the rebuild below.
                previousProtocolIndex = 0;
                indexChanging = false;

            }
            else
            {
                //Create virgin protocol
                testComboBox.Text = "";
                // A protocol built from scratch, with default values, typed as a user protocol.
                currentProtocol = new ProtocolSettings();
                currentProtocol.type = ProtocolType.USER;
                currentProtocol.GUID = System.Guid.NewGuid().ToString();
                currentProtocol.LoadDefault();
            }
            // A new protocol is always editable and is saved as new.
            currentProtocol.isReadOnly = false;
            currentProtocol.isNew = true;

            // Lets the rebuild below find and select the new protocol.
            currentGuid = currentProtocol.GUID;
            // Added only to the dialog's list. AttemptSave adds it to the settings holder.
            protocols.Add(currentProtocol);
            // The focus goes to the name box for typing the new protocol's name.
            testComboBox.Focus();

            // The controls are loaded before the rebuild so they show the new protocol's values.
            ReadFromSettings();
            // The rebuild selects the new protocol by its GUID.
            UpdateProtocolList(true);
            // Remove and export stay off until the new protocol has been saved.
            removeProtocolButton.Enabled = false;
            exportButton.Enabled = false;
            // The new protocol starts dirty, which enables OK and Apply.
            PropertyChanged(null, null);
        }

        //!--------------------------------------------------------------------------
        private string GetNextCopyName(string name)
        {
            // Counts the attempts and becomes the number in the parentheses.
            int i = 0;

            // Only the visible protocols in settingHolder are checked, not unsaved ones in the
            // dialog. For example, if "A Copy" exists, the result is "A Copy (1)".
            while (ProtocolNameExist(name))
            {
                // The first collision gives " (1)", the next " (2)", and so on.
                i++;
                // Any earlier number in parentheses is cut off before the next one is added.
                name = RemoveParatheses(name);
                name = name + " (" + i + ")";
            }
            return name;
        }

        //!--------------------------------------------------------------------------
        private bool ProtocolNameExist(string name)
        {
            // The names are compared exactly, with case and spaces counting.
            foreach (ProtocolSettings p in settingHolder.GetVisibleProtocols())
            {
                if (p.testname == name)
                {
                    return true;
                }

            }
            return false;
        }

        private string RemoveParatheses(string name)
        {
            // Becomes true once a ")" has been seen while scanning from the end.
            bool isCopy = false;
            // Scans from the end and cuts at the "(" that belongs to the last ")". A name without
            // ")" is returned unchanged.
            for (int i = name.Length - 1; i >= 0; i--)
            {

                // Only the last ")" in the name starts the search.
                if (isCopy == false && name[i] == ')')
                    isCopy = true;
                // Everything from this "(" on is dropped, and the text before it is returned.
                if (isCopy == true && name[i] == '(')
                    return name.Substring(0, i);
            }
            return name;
        }
        //!--------------------------------------------------------------------------

		private void removeProtocolButton_Click(object sender, System.EventArgs e)
		{
            // Same left-button check as the other buttons.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
				return;

			// Only the dialog's list changes here. settingHolder is updated when AttemptSave runs.
			protocols.Remove(protocols[previousProtocolIndex]);

			// The removed protocol's GUID is no longer found, so the rebuild selects the first
			// remaining protocol.
			UpdateProtocolList(true);
			// Edits to the removed protocol no longer matter.
			isDirty = false;
            // protocolDeleted keeps Cancel prompting and AttemptSave writing, even though isDirty
            // is cleared.
            protocolDeleted = buttonOK.Enabled = buttonApply.Enabled = true;
		}
        //!--------------------------------------------------------------------------
        private void printWizardButton_Click(object sender, System.EventArgs e)
        {
            // Same left-button check as the other buttons.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;


            // The print wizard comes from the suite's interfaces, and may be missing.
            IPrintWizard printWizard = TestManager.Instance().SuiteControl.GetInterface<IPrintWizard>();
            // Without a print wizard there is no template to choose; export and import skip the
            // template alike.
            if (printWizard == null)
                return;
            // The wizard opens with the protocol's current template selected.
            printWizard.TemplateId = currentProtocol.printTemplateID;
            // Opens the wizard for choosing a template. The chosen ID is read back from the wizard
            // afterwards.
            printWizard.Print(PrintMode.SelectTemplate);

            // The protocol is marked dirty only if the wizard changed the template.
            if (currentProtocol.printTemplateID != printWizard.TemplateId)
            {
                // The new template ID is written straight into currentProtocol.
                currentProtocol.printTemplateID = printWizard.TemplateId;
                PropertyChanged(null,null);
            }
        }

        /// <summary>
        /// Shared handler for most controls. The handlers that call it with null arguments use it
        /// to mark the protocol unsaved from code.
        /// </summary>
        private void PropertyChanged(object sender, EventArgs e)
        {
            // Changes made while loading are ignored, so only user edits enable OK and Apply.
            if(isLoading == true)
                return;
            // Sets the dirty state and enables Apply and OK together, so they always agree.
            isDirty = true;
            buttonApply.Enabled = true;
            buttonOK.Enabled = true;
        }

        private void pictureBoxNape_Paint(object sender, PaintEventArgs e)
        {
            // Draws the nape electrodes over the nape image.
            PaintElectrodes(e.Graphics, pictureBoxNape, napeData);
        }

        private void pictureBoxMastoid_Paint(object sender, PaintEventArgs e)
        {
            // Draws the mastoid electrodes over the mastoid image, with the same scale factors as
            // the nape picture.
            PaintElectrodes(e.Graphics, pictureBoxMastoid, mastoidData); 
        }

        /// <summary>
        /// Shows the second intensity combo for ThreeKHz and NarrowBand, and the frequency combos
        /// only for NarrowBand.
        /// </summary>
        private void stimuliTypeCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The type is told by the selected item's text, the same way as in ReadFromSettings
            // and WriteToSettings.
            if (stimuliTypeCombo.Items[stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.HILOCHIRP, true))
            {
                // HILOCHIRP uses two intensities but no narrow band frequencies, so the labels
                // read low and high.
                comboBoxNB1.Visible = false;
                comboBoxNB2.Visible = false;
                intensityCombo2.Visible = true;

                labelIntensityLo.Text = Resources.String_Low;
                labelIntensityHi.Text = Resources.String_High;
                labelIntensityHi.Visible = true;
                labelIntensityLo.Visible = true;
            }
            else if (stimuliTypeCombo.Items[stimuliTypeCombo.SelectedIndex].ToString() == ABRISConstants.GetStimuliTypeString(StimuliType.NBCHIRP, true))
            {
                // NBCHIRP shows both frequency combos, and each label names the frequency its
                // intensity applies to.
                comboBoxNB1.Visible = true;
                comboBoxNB2.Visible = true;
                intensityCombo2.Visible = true;

                // Reads Items at SelectedIndex, so both narrow band combos need a selection when
                // this runs.
                labelIntensityHi.Text = comboBoxNB1.Items[comboBoxNB1.SelectedIndex].ToString();
                labelIntensityLo.Text = comboBoxNB2.Items[comboBoxNB2.SelectedIndex].ToString();
                labelIntensityHi.Visible = true;
                labelIntensityLo.Visible = true;

            }
            else
            {
                // Single-intensity types hide the second intensity and the frequency controls.
                comboBoxNB1.Visible = false;
                comboBoxNB2.Visible = false;
                intensityCombo2.Visible = false;
                labelIntensityHi.Visible = false;
                labelIntensityLo.Visible = false;
            }
        }

        /// <summary>
        /// Runs both for user changes and for selections made by code.
        /// </summary>
        private void comboBoxNB1_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The label is updated even when the change came from code, so it always shows the
            // current frequency.
            labelIntensityHi.Text = comboBoxNB1.Items[comboBoxNB1.SelectedIndex].ToString();
            // A selection made by code ends here, so it neither reloads the other combo nor marks
            // the protocol dirty.
            if (discardNB1Combo || isLoading)
                return;

            //Reload other combo with other options
            ReloadNBCombo(2);

            // The new frequency is an unsaved edit.
            PropertyChanged(null, null);
        }


        /// <summary>
        /// Mirror of the NB1 handler. NB2's text labels the low intensity.
        /// </summary>
        private void comboBoxNB2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The label is updated before the discard check, so selections made by code also show
            // their frequency.
            labelIntensityLo.Text = comboBoxNB2.Items[comboBoxNB2.SelectedIndex].ToString();
            // A selection made by code ends here.
            if (discardNB2Combo || isLoading)
                return;

            //Reload other combo with other options
            ReloadNBCombo(1);

            // The new frequency is an unsaved edit.
            PropertyChanged(null, null);
        }

        /// <summary>
        /// The disclaimer is created on every change but shown only when the user turns the option
        /// on.
        /// </summary>
        private void checkBoxEnablePassRefer_CheckedChanged(object sender, EventArgs e)
        {
            Disclaimer d = new Disclaimer(Resources.String_PassReferDisclaimer);
            // The disclaimer appears only when the user turns the option on. Declining unchecks
            // the box, which runs this handler again with Checked false.
            if (isLoading == false && checkBoxEnablePassRefer.Checked == true && d.ShowDialog(this) != DialogResult.OK)
            {
                // Unchecking runs this handler again, which stores false and marks the protocol
                // dirty.
                checkBoxEnablePassRefer.Checked = false;
                return;
            }

            // This is written straight into the protocol, not through WriteToSettings.
            currentProtocol.enablePassRefer = checkBoxEnablePassRefer.Checked;
            // Returns early while loading, so a value set by ReadFromSettings does not count as an
            // edit.
            PropertyChanged(null, null);
        }

        //!--------------------------------------------------------------------------
        #endregion
        //!--------------------------------------------------------------------------
        //!--------------------------------------------------------------------------

        private void testComboBox_TextUpdate(object sender, EventArgs e)
        {
            // TextUpdate fires only on user typing. The new name is kept in pendingName, and the
            // protocol's name changes only on save.
            if (currentProtocol.testname.Trim() != testComboBox.Text.Trim())
            {

                // pendingName follows the typed text, and AttemptSave reads it from the combo
                // again before saving.
                pendingName = testComboBox.Text.Trim();
                // A name differing only by spaces does not reach here, because both sides are
                // trimmed.
                nameChanged = true;
                // The rename enables OK and Apply like any other edit.
                PropertyChanged(null, null);
            }
        }


    }
}
#pragma warning restore 0108
