/*
 * Builds a settings dialog for upper and lower norm-data percentiles, the norm category, result
 * icons, the default ear and print-to-file options, and writes each choice into shared state as
 * soon as it is made. Percentiles, category and ear go to the LogicManager singleton, and the icon
 * flags go to the static DpSettingsDefaultValues. Print-to-file values stay on the form until
 * PrintToFileSettings is read. The constructor fills the controls from that shared state while the
 * initializing flag suppresses notification. After construction, each settings handler raises
 * PropertyChanged with a fixed name and marks the dialog dirty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.Logic.Tools;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.DPOAE.Data.DPSettings;
using GroupBox = ZenveNo.UI.GroupBox;
using CheckBox = ZenveNo.UI.CheckBox;
using RadioButton = ZenveNo.UI.RadioButton;
using Label = ZenveNo.UI.Label;
using ComboBox = ZenveNo.UI.ComboBox;
using Button = ZenveNo.UI.Button;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    public class GeneralSetupDialog : GradientForm, INotifyPropertyChanged
    {
        /// <summary>
        /// Because it is readonly, only the constructor can change it. It is true from the
        /// constructor's first step to its last, and false for the rest of the dialog's life.
        /// </summary>
        readonly bool initializing;
        private IEarSettings earSettings;

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBoxIcons;
        private CheckBox checkBoxShowDP;
        private CheckBox checkBoxTimeout;
        private CheckBox checkBoxResidualNoiseReached;
        private GroupBox groupBox1;
        private GroupBox groupBox3;
        private RadioButton radioButtonUpperOff;
        private RadioButton radioButtonUpper90;
        private RadioButton radioButtonUpper95;
        private RadioButton radioButtonUpper99;
        private GroupBox groupBox2;
        private RadioButton radioButtonLowerOff;
        private RadioButton radioButtonLower10;
        private RadioButton radioButtonLower5;
        private RadioButton radioButtonLower1;
        private Label label1;
        private ComboBox comboBoxSelectedNormCategory;
        private Button buttonOK;
        private Button buttonCancel;
        private GroupBox groupBox4;
        private RadioButton radioButtonRight;
        private RadioButton radioButtonLeft;
        private ZenveNo.PrintWizard.GeneralPrintElements.UI.GeneralPrintToFileControl generalPDFControl1;

        /// <summary>
        /// Starts as a fresh instance so the getter works even if the setter was never called.
        /// </summary>
        private PrintToFileSettings printToFileSettings=new PrintToFileSettings();

        public bool IsDirty { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public PrintToFileSettings PrintToFileSettings
        {
            // Each read copies the control's current state into the held instance and returns that
            // same object.
            get
            {
                printToFileSettings.Enabled = generalPDFControl1.PDFPrintEnabled;
                printToFileSettings.Path = generalPDFControl1.PDFPrintPath;
                printToFileSettings.OpenAfterCreation =
                    generalPDFControl1.OpenPDFAfterCreation;
                return printToFileSettings;
            }
            set
            {
                // The caller's object is kept by reference, so later reads of the getter overwrite
                // its fields. A null value throws.
                printToFileSettings = value;
                generalPDFControl1.PDFPrintEnabled =
                    printToFileSettings.Enabled;
                generalPDFControl1.PDFPrintPath = printToFileSettings.Path;
                generalPDFControl1.OpenPDFAfterCreation =
                    printToFileSettings.OpenAfterCreation;
            }
        }

        /// <summary>
        /// Null until the setter runs. The dialog only reads DefaultEarSide from this object and
        /// never writes back to it.
        /// </summary>
        public IEarSettings EarSettings
        {
            get { return earSettings; }
            // After construction this raises "EarSide" and sets IsDirty whenever the checked side
            // changes. Any side other than Left selects Right. A null value throws.
            set
            {
                earSettings = value;
                if (earSettings.DefaultEarSide == EarSide.Left)
                    radioButtonLeft.Checked = true;
                else radioButtonRight.Checked = true;
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because the Load calls and the combo fill set state
        /// on controls it creates.
        /// </summary>
        public GeneralSetupDialog()
        {
            // While this is true, OnPropertyChanged raises nothing and leaves IsDirty alone. The
            // handlers below still write their values into LogicManager and
            // DpSettingsDefaultValues during construction.
            this.initializing = true;

            this.InitializeComponent();

            this.LoadNormDataSettings();
            this.LoadIconSettings();

            // This is a static call on the closed generic type, so it applies to every
            // EnumWrapper<NormCategory>, not only the items added here.
            EnumWrapper<NormCategory>.SetResourceManager(
                Properties.Resources.ResourceManager);

            var categoryItem = new EnumWrapper<NormCategory>(
                NormCategory.Male);
            this.comboBoxSelectedNormCategory.Items.Add(categoryItem);

            categoryItem = new EnumWrapper<NormCategory>(
                NormCategory.Female);
            this.comboBoxSelectedNormCategory.Items.Add(categoryItem);

            categoryItem = new EnumWrapper<NormCategory>(
                NormCategory.Newborn);
            this.comboBoxSelectedNormCategory.Items.Add(categoryItem);

            categoryItem = new EnumWrapper<NormCategory>(
                NormCategory.None);
            this.comboBoxSelectedNormCategory.Items.Add(categoryItem);

            // The indices must follow the order the four items were added above. Any category
            // other than the first three selects the PTA entry.
            switch (LogicManager.Instance().SelectedNormCategory)
            {
                case NormCategory.Male:
                    this.comboBoxSelectedNormCategory.SelectedIndex = 0;
                    break;
                case NormCategory.Female:
                    this.comboBoxSelectedNormCategory.SelectedIndex = 1;
                    break;
                case NormCategory.Newborn:
                    this.comboBoxSelectedNormCategory.SelectedIndex = 2;
                    break;
                default:
                    // SelectedIndex starts at -1 once the items are added, so each branch changes
                    // it and runs the combo handler, which writes the item's value back. For an
                    // unlisted category, LogicManager therefore ends up holding None.
                    this.comboBoxSelectedNormCategory.SelectedIndex = 3;
                    break;
            }
            // This runs while initializing, so LogicManager.DefaultEar is set to Left here without
            // notifying anyone. The EarSettings setter can change it later.
            radioButtonLeft.Checked = true;
            initializing = false;
        }

        private void LoadNormDataSettings()
        {
            // There is no default case. An unlisted value leaves the designer's choice (P95 upper,
            // P5 lower) checked, and that choice is not written back.
            switch (LogicManager.Instance().UpperPercentile)
            {
                case NormDataPercentile.Off:
                    this.radioButtonUpperOff.Checked = true;
                    break;
                case NormDataPercentile.Percentile90:
                    this.radioButtonUpper90.Checked = true;
                    break;
                case NormDataPercentile.Percentile95:
                    this.radioButtonUpper95.Checked = true;
                    break;
                case NormDataPercentile.Percentile99:
                    this.radioButtonUpper99.Checked = true;
                    break;
            }

            switch (LogicManager.Instance().LowerPercentile)
            {
                case NormDataPercentile.Percentile1:
                    this.radioButtonLower1.Checked = true;
                    break;
                case NormDataPercentile.Percentile5:
                    this.radioButtonLower5.Checked = true;
                    break;
                case NormDataPercentile.Percentile10:
                    this.radioButtonLower10.Checked = true;
                    break;
                case NormDataPercentile.Off:
                    this.radioButtonLowerOff.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// The designer leaves all three boxes checked with handlers already attached. A stored
        /// false unchecks a box, and its handler writes that same false back. The images are set
        /// afterwards and do not touch the flags.
        /// </summary>
        private void LoadIconSettings()
        {
            this.checkBoxTimeout.Checked =
                DpSettingsDefaultValues.ShowTimeoutIcons;
            this.checkBoxResidualNoiseReached.Checked =
                DpSettingsDefaultValues.ShowResidualNoiseReachedIcons;
            this.checkBoxShowDP.Checked =
                DpSettingsDefaultValues.ShowDPCheckmarks;

            this.checkBoxResidualNoiseReached.Image =
                Properties.Resources.Bounds_15x15;
            this.checkBoxTimeout.Image = Properties.Resources.Time_15x15;
            this.checkBoxShowDP.Image = Properties.Resources.Check_Green_15x15;
        }

        /// <summary>
        /// Shared by all four lower buttons. Enum.Parse accepts any integer string, so a Tag such
        /// as "7" yields an undefined NormDataPercentile instead of failing. A missing Tag throws
        /// when ToString is called.
        /// </summary>
        private void radioButtonLower_CheckedChanged(object sender,
            EventArgs e)
        {
            // Enum.Parse reads the numeric Tag ("0", "1", "5", "10") as the enum's underlying
            // value. NormDataPercentile members must carry exactly these numbers, e.g. Tag "10"
            // gives P10 only if P10 == 10.
            LogicManager.Instance().LowerPercentile =
                (NormDataPercentile)Enum.Parse(typeof(NormDataPercentile),
                    ((RadioButton)sender).Tag.ToString());
            // Listeners match on these exact strings, including the spelling "LowerPercentil" and
            // "UpperPercentil".
            this.OnPropertyChanged(new PropertyChangedEventArgs("LowerPercentil"));
        }

        /// <summary>
        /// Same scheme for the upper buttons, with Tags "0", "90", "95" and "99". Both Off buttons
        /// carry Tag "0", so NormDataPercentile.Off must be 0 for LoadNormDataSettings to recognise
        /// the value they store.
        /// </summary>
        private void radioButtonUpper_CheckedChanged(object sender,
            EventArgs e)
        {
            LogicManager.Instance().UpperPercentile =
                (NormDataPercentile)Enum.Parse(typeof(NormDataPercentile),
                    ((RadioButton)sender).Tag.ToString());
            this.OnPropertyChanged(new PropertyChangedEventArgs("UpperPercentil"));
        }

        private void comboBoxSelectedNormDataSet_SelectedIndexChanged(
            object sender, EventArgs e)
        {
            // The cast assumes every item in the list is an EnumWrapper<NormCategory>, as the
            // constructor adds.
            var selectedCategory = (EnumWrapper<NormCategory>)
                this.comboBoxSelectedNormCategory.SelectedItem;
            // This expects a selection. If the index is set to -1, SelectedItem is null and
            // reading Value throws.
            LogicManager.Instance().SelectedNormCategory =
                selectedCategory.Value;
            this.OnPropertyChanged(new PropertyChangedEventArgs("NormCategory"));
        }

        private void checkBoxResidualNoiseReached_CheckStateChanged(
            object sender, EventArgs e)
        {
            // The shared static value changes at once, not when OK is pressed.
            DpSettingsDefaultValues.ShowResidualNoiseReachedIcons =
                this.checkBoxResidualNoiseReached.Checked;
            this.OnPropertyChanged(new PropertyChangedEventArgs("ResidualNoiseReached"));
        }

        private void checkBoxTimeout_CheckStateChanged(object sender,
            EventArgs e)
        {
            DpSettingsDefaultValues.ShowTimeoutIcons =
                this.checkBoxTimeout.Checked;
            this.OnPropertyChanged(new PropertyChangedEventArgs("Timeout"));
        }

        private void checkBoxShowDP_CheckStateChanged(object sender,
            EventArgs e)
        {
            DpSettingsDefaultValues.ShowDPCheckmarks =
                this.checkBoxShowDP.Checked;
            this.OnPropertyChanged(new PropertyChangedEventArgs("DPCheckmarks"));
        }

        /// <summary>
        /// Each handler has already written its change to the shared settings. Closing here only
        /// ends the dialog, whose DialogResult comes from the button.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void radioButtonEarSide_CheckedChanged(Object sender,
            EventArgs e)
        {
            // Guards the cast below. A sender of any other type is ignored and raises nothing.
            if (!(sender is RadioButton))
            {
                return;
            }
            // Convert.ToInt32 turns a null Tag into 0, so an untagged button counts as Right. A
            // non-numeric Tag throws FormatException.
            var radioButton = (RadioButton)sender;
            // Tag "0" is Right; every other tag, such as "1", is Left.
            LogicManager.Instance().DefaultEar =
                Convert.ToInt32(radioButton.Tag) == 0
                    ? EarSide.Right
                    : EarSide.Left;
            // The name is "EarSide" although the value stored is LogicManager.DefaultEar.
            // Listeners must match this string.
            this.OnPropertyChanged(new PropertyChangedEventArgs("EarSide"));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // IsDirty is only ever set to true here. Resetting it is left to the owner.
            if (this.initializing) return;
            // Listeners run before IsDirty is set. A listener that reads IsDirty during the event
            // on the first change still sees false.
            this.PropertyChanged?.Invoke(this, e);
            this.IsDirty = true;
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null unless container-owned parts are created. The child controls
            // are disposed by base.Dispose through the Controls collection.
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each Checked default (the three check boxes, Upper95, Lower5 and Right) is set before
        /// its handler is attached, so these defaults write nothing to shared state. The upper,
        /// lower and ear buttons each sit in their own GroupBox, so the three sets toggle
        /// independently. AcceptButton and CancelButton map Enter and Esc to OK and Cancel, and
        /// ControlBox is false. Cancel has no Click handler, so closing through it leaves the
        /// handlers' earlier writes in place.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources =
                new ComponentResourceManager(typeof(GeneralSetupDialog));
            this.groupBoxIcons = new GroupBox();
            this.checkBoxShowDP = new CheckBox();
            this.checkBoxTimeout = new CheckBox();
            this.checkBoxResidualNoiseReached = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.radioButtonUpperOff = new RadioButton();
            this.radioButtonUpper90 = new RadioButton();
            this.radioButtonUpper95 = new RadioButton();
            this.radioButtonUpper99 = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.radioButtonLowerOff = new RadioButton();
            this.radioButtonLower10 = new RadioButton();
            this.radioButtonLower5 = new RadioButton();
            this.radioButtonLower1 = new RadioButton();
            this.label1 = new Label();
            this.comboBoxSelectedNormCategory = new ComboBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.groupBox4 = new GroupBox();
            this.radioButtonRight = new RadioButton();
            this.radioButtonLeft = new RadioButton();
            this.generalPDFControl1 =
                new ZenveNo.PrintWizard.GeneralPrintElements.UI.GeneralPrintToFileControl();
            this.groupBoxIcons.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxIcons
            // 
            this.groupBoxIcons.CaptionFormat = Wrap.Capitalize;
            this.groupBoxIcons.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBoxIcons.Controls.Add(this.checkBoxShowDP);
            this.groupBoxIcons.Controls.Add(this.checkBoxTimeout);
            this.groupBoxIcons.Controls.Add(this.checkBoxResidualNoiseReached);
            resources.ApplyResources(this.groupBoxIcons, "groupBoxIcons");
            this.groupBoxIcons.MakeRoomForImage = false;
            this.groupBoxIcons.Name = "groupBoxIcons";
            this.groupBoxIcons.TabStop = false;
            // 
            // checkBoxShowDP
            // 
            resources.ApplyResources(this.checkBoxShowDP, "checkBoxShowDP");
            this.checkBoxShowDP.Checked = true;
            this.checkBoxShowDP.CheckState = CheckState.Checked;
            this.checkBoxShowDP.ForeColor = Color.White;
            this.checkBoxShowDP.Name = "checkBoxShowDP";
            this.checkBoxShowDP.UseVisualStyleBackColor = true;
            this.checkBoxShowDP.CheckStateChanged +=
                this.checkBoxShowDP_CheckStateChanged;
            // 
            // checkBoxTimeout
            // 
            resources.ApplyResources(this.checkBoxTimeout, "checkBoxTimeout");
            this.checkBoxTimeout.Checked = true;
            this.checkBoxTimeout.CheckState = CheckState.Checked;
            this.checkBoxTimeout.ForeColor = Color.White;
            this.checkBoxTimeout.Name = "checkBoxTimeout";
            this.checkBoxTimeout.UseVisualStyleBackColor = true;
            this.checkBoxTimeout.CheckStateChanged +=
                this.checkBoxTimeout_CheckStateChanged;
            // 
            // checkBoxResidualNoiseReached
            // 
            resources.ApplyResources(this.checkBoxResidualNoiseReached,
                "checkBoxResidualNoiseReached");
            this.checkBoxResidualNoiseReached.Checked = true;
            this.checkBoxResidualNoiseReached.CheckState = CheckState.Checked;
            this.checkBoxResidualNoiseReached.ForeColor = Color.White;
            this.checkBoxResidualNoiseReached.Name =
                "checkBoxResidualNoiseReached";
            this.checkBoxResidualNoiseReached.UseVisualStyleBackColor = true;
            this.checkBoxResidualNoiseReached.CheckStateChanged +=
                this.checkBoxResidualNoiseReached_CheckStateChanged;
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = Wrap.Capitalize;
            this.groupBox1.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBoxSelectedNormCategory);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.CaptionFormat = Wrap.Capitalize;
            this.groupBox3.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.radioButtonUpperOff);
            this.groupBox3.Controls.Add(this.radioButtonUpper90);
            this.groupBox3.Controls.Add(this.radioButtonUpper95);
            this.groupBox3.Controls.Add(this.radioButtonUpper99);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.MakeRoomForImage = false;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // radioButtonUpperOff
            // 
            resources.ApplyResources(this.radioButtonUpperOff, "radioButtonUpperOff");
            this.radioButtonUpperOff.ForeColor = Color.White;
            this.radioButtonUpperOff.Name = "radioButtonUpperOff";
            this.radioButtonUpperOff.TabStop = true;
            this.radioButtonUpperOff.Tag = "0";
            this.radioButtonUpperOff.UseVisualStyleBackColor = true;
            this.radioButtonUpperOff.CheckedChanged +=
                this.radioButtonUpper_CheckedChanged;
            // 
            // radioButtonUpper90
            // 
            resources.ApplyResources(this.radioButtonUpper90, "radioButtonUpper90");
            this.radioButtonUpper90.ForeColor = Color.White;
            this.radioButtonUpper90.Name = "radioButtonUpper90";
            this.radioButtonUpper90.TabStop = true;
            this.radioButtonUpper90.Tag = "90";
            this.radioButtonUpper90.UseVisualStyleBackColor = true;
            this.radioButtonUpper90.CheckedChanged +=
                this.radioButtonUpper_CheckedChanged;
            // 
            // radioButtonUpper95
            // 
            resources.ApplyResources(this.radioButtonUpper95, "radioButtonUpper95");
            this.radioButtonUpper95.Checked = true;
            this.radioButtonUpper95.ForeColor = Color.White;
            this.radioButtonUpper95.Name = "radioButtonUpper95";
            this.radioButtonUpper95.TabStop = true;
            this.radioButtonUpper95.Tag = "95";
            this.radioButtonUpper95.UseVisualStyleBackColor = true;
            this.radioButtonUpper95.CheckedChanged +=
                this.radioButtonUpper_CheckedChanged;
            // 
            // radioButtonUpper99
            // 
            resources.ApplyResources(this.radioButtonUpper99, "radioButtonUpper99");
            this.radioButtonUpper99.ForeColor = Color.White;
            this.radioButtonUpper99.Name = "radioButtonUpper99";
            this.radioButtonUpper99.TabStop = true;
            this.radioButtonUpper99.Tag = "99";
            this.radioButtonUpper99.UseVisualStyleBackColor = true;
            this.radioButtonUpper99.CheckedChanged +=
                this.radioButtonUpper_CheckedChanged;
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = Wrap.Capitalize;
            this.groupBox2.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.radioButtonLowerOff);
            this.groupBox2.Controls.Add(this.radioButtonLower10);
            this.groupBox2.Controls.Add(this.radioButtonLower5);
            this.groupBox2.Controls.Add(this.radioButtonLower1);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.MakeRoomForImage = false;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // radioButtonLowerOff
            // 
            resources.ApplyResources(this.radioButtonLowerOff, "radioButtonLowerOff");
            this.radioButtonLowerOff.ForeColor = Color.White;
            this.radioButtonLowerOff.Name = "radioButtonLowerOff";
            this.radioButtonLowerOff.TabStop = true;
            this.radioButtonLowerOff.Tag = "0";
            this.radioButtonLowerOff.UseVisualStyleBackColor = true;
            this.radioButtonLowerOff.CheckedChanged +=
                this.radioButtonLower_CheckedChanged;
            // 
            // radioButtonLower10
            // 
            resources.ApplyResources(this.radioButtonLower10, "radioButtonLower10");
            this.radioButtonLower10.ForeColor = Color.White;
            this.radioButtonLower10.Name = "radioButtonLower10";
            this.radioButtonLower10.TabStop = true;
            this.radioButtonLower10.Tag = "10";
            this.radioButtonLower10.UseVisualStyleBackColor = true;
            this.radioButtonLower10.CheckedChanged +=
                this.radioButtonLower_CheckedChanged;
            // 
            // radioButtonLower5
            // 
            resources.ApplyResources(this.radioButtonLower5, "radioButtonLower5");
            this.radioButtonLower5.Checked = true;
            this.radioButtonLower5.ForeColor = Color.White;
            this.radioButtonLower5.Name = "radioButtonLower5";
            this.radioButtonLower5.TabStop = true;
            this.radioButtonLower5.Tag = "5";
            this.radioButtonLower5.UseVisualStyleBackColor = true;
            this.radioButtonLower5.CheckedChanged +=
                this.radioButtonLower_CheckedChanged;
            // 
            // radioButtonLower1
            // 
            resources.ApplyResources(this.radioButtonLower1, "radioButtonLower1");
            this.radioButtonLower1.ForeColor = Color.White;
            this.radioButtonLower1.Name = "radioButtonLower1";
            this.radioButtonLower1.TabStop = true;
            this.radioButtonLower1.Tag = "1";
            this.radioButtonLower1.UseVisualStyleBackColor = true;
            this.radioButtonLower1.CheckedChanged +=
                this.radioButtonLower_CheckedChanged;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = Color.FromArgb(((int)(((byte)(60)))),
                ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign =
                System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxSelectedNormCategory
            // 
            this.comboBoxSelectedNormCategory.BackColor =
                SystemColors.Control;
            this.comboBoxSelectedNormCategory.DrawMode =
                DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxSelectedNormCategory, "comboBoxSelectedNormCategory");
            this.comboBoxSelectedNormCategory.FormattingEnabled = true;
            this.comboBoxSelectedNormCategory.Name =
                "comboBoxSelectedNormCategory";
            this.comboBoxSelectedNormCategory.SelectedIndexChanged +=
                this.comboBoxSelectedNormDataSet_SelectedIndexChanged;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.ImageTransparentColor = Color.Empty;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += this.buttonOK_Click;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // groupBox4
            // 
            this.groupBox4.CaptionFormat = Wrap.Capitalize;
            this.groupBox4.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBox4.Controls.Add(this.radioButtonRight);
            this.groupBox4.Controls.Add(this.radioButtonLeft);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.MakeRoomForImage = false;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // radioButtonRight
            // 
            resources.ApplyResources(this.radioButtonRight, "radioButtonRight");
            this.radioButtonRight.Checked = true;
            this.radioButtonRight.ForeColor = Color.White;
            this.radioButtonRight.Name = "radioButtonRight";
            this.radioButtonRight.TabStop = true;
            this.radioButtonRight.Tag = "0";
            this.radioButtonRight.UseVisualStyleBackColor = true;
            this.radioButtonRight.CheckedChanged +=
                this.radioButtonEarSide_CheckedChanged;
            // 
            // radioButtonLeft
            // 
            resources.ApplyResources(this.radioButtonLeft, "radioButtonLeft");
            this.radioButtonLeft.ForeColor = Color.White;
            this.radioButtonLeft.Name = "radioButtonLeft";
            this.radioButtonLeft.Tag = "1";
            this.radioButtonLeft.UseVisualStyleBackColor = true;
            this.radioButtonLeft.CheckedChanged +=
                this.radioButtonEarSide_CheckedChanged;
            // 
            // generalPDFControl1
            // 
            this.generalPDFControl1.BackColor =
                System.Drawing.Color.Transparent;
            resources.ApplyResources(this.generalPDFControl1, "generalPDFControl1");
            this.generalPDFControl1.Name = "generalPDFControl1";
            this.generalPDFControl1.OpenPDFAfterCreation = false;
            this.generalPDFControl1.PaintType = 0;
            this.generalPDFControl1.PDFPrintEnabled = false;
            this.generalPDFControl1.PDFPrintPath = "";
            // 
            // GeneralSetupDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.generalPDFControl1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxIcons);
            this.Name = "GeneralSetupDialog";
            this.ShowIcon = false;
            this.groupBoxIcons.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
