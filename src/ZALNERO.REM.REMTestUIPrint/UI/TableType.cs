/*
 * A modal dialog in which the user picks one REM test type and an ear side; callers preset the
 * choice through TestTypes and EarSide and read the same properties back after it closes. The type
 * buttons share one CheckedChanged handler that stores the raising button's Tag as the type, and
 * the three ear buttons share radioEarSide_Check, which derives the side from which button is
 * checked. The setters push values into the buttons, so these handlers can rewrite the stored
 * fields while a setter runs. Cancel does not roll back testTypes or earSide, so the dialog result
 * decides whether to use them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using REMCommon;

namespace ZALNERO.REM.REMTestUIPrint.UI
{
    /// <summary>
    /// Dialog that returns one table type and the ear side.
    /// </summary>
    public class TableType : ZenveNo.UI.GradientForm
    {
        #region Attribut

        /// <summary>
        /// Holds a single type, not a combination: only the TestTypes setter or the last
        /// type-button event assigns it.
        /// </summary>
        REMTestType testTypes;
        /// <summary>
        /// Kept in step with the ear buttons by radioEarSide_Check.
        /// </summary>
        EarSide earSide;
        #endregion

        #region Controls

        /// <summary>
        /// Never assigned, so the null check in Dispose always skips it.
        /// </summary>
        private IContainer components = null;
        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.GroupBox groupBoxEar;
        private ZenveNo.UI.RadioButton radioButtonBoth;
        private ZenveNo.UI.RadioButton radioButtonRight;
        private ZenveNo.UI.RadioButton radioButtonLeft;
        private ZenveNo.UI.Button buttonOk;
        private ZenveNo.UI.Button buttonCancel;
        /// <summary>
        /// These type controls are radio buttons despite their names; the Tag set on each in
        /// InitializeComponent is what the handler stores.
        /// </summary>
        private ZenveNo.UI.RadioButton checkBoxREAR;
        private ZenveNo.UI.RadioButton checkBoxInputOutput;
        private ZenveNo.UI.RadioButton checkBoxRECD;
        private ZenveNo.UI.RadioButton checkBoxREIG;
        private ZenveNo.UI.RadioButton checkBoxREUR;
        private ZenveNo.UI.RadioButton checkBoxOpenFit;
        private ZenveNo.UI.RadioButton checkBoxREAG;
        private ZenveNo.UI.RadioButton checkBoxREUG;
        private ZenveNo.UI.RadioButton checkBoxREOG;
        private ZenveNo.UI.RadioButton checkBoxREOR;
        private ZenveNo.UI.RadioButton checkBoxVisibleSpeech;

        #endregion

        #region Property

        public REMTestType TestTypes
        {
            get { return testTypes; }
            set 
            {
                
                testTypes = value;
                // Assigning the value also updates the type buttons to match.
                SetTypes();
            }
        }

        /// <summary>
        /// If the value is not Left, Right or Both and Left was not already checked, checking Left
        /// can raise radioEarSide_Check and the stored value then becomes Left.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set 
            { 
                earSide = value;
                SetEarSide();
            }
        }

        #endregion

        #region Konstrucktor

        public TableType()
        {
            // The designer sets radioButtonLeft.Checked before wiring its handler, so no handler
            // runs here and the field assignments below decide the initial values.
            InitializeComponent();
            // Fields are set directly, so the controls are not synced here. The designer already
            // checks radioButtonLeft, which matches the Left default.
            testTypes = REMTestType.Undef;
            earSide = EarSide.Left;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Each Checked change that raises CheckedChanged also runs radioEarSide_Check, which
        /// recomputes earSide from the buttons.
        /// </summary>
        private void SetEarSide()
        {
            // Any value other than Left, Right or Both falls back to Left.
            if (earSide == EarSide.Left)
                this.radioButtonLeft.Checked = true;
            else if (earSide == EarSide.Right)
                this.radioButtonRight.Checked = true;
            else if (earSide == EarSide.Both)
                this.radioButtonBoth.Checked = true;
            else
                this.radioButtonLeft.Checked = true;
        }

        private void SetTypes()
        {
            // Each flag is tested on its own, but if the type buttons act as one radio group, only
            // one can stay checked. If a Checked change raises CheckedChanged, the wired handler
            // rewrites testTypes, so the stored value can differ from what was assigned.
            this.checkBoxInputOutput.Checked = (((int)testTypes & (int)REMTestType.InputOutput) == 0) ? false : true;
            // The assignments run in this fixed order, so if several flags are set the last
            // matching button is the one checked last.
            this.checkBoxOpenFit.Checked = (((int)testTypes & (int)REMTestType.OpenFit) == 0) ? false : true;
            this.checkBoxREAG.Checked = (((int)testTypes & (int)REMTestType.REAG) == 0) ? false : true;
            this.checkBoxREAR.Checked = (((int)testTypes & (int)REMTestType.REAR) == 0) ? false : true;
            this.checkBoxRECD.Checked = (((int)testTypes & (int)REMTestType.RECD) == 0) ? false : true;
            this.checkBoxREIG.Checked = (((int)testTypes & (int)REMTestType.REIG) == 0) ? false : true;
            this.checkBoxREOG.Checked = (((int)testTypes & (int)REMTestType.REOG) == 0) ? false : true;
            this.checkBoxREOR.Checked = (((int)testTypes & (int)REMTestType.REOR) == 0) ? false : true;
            this.checkBoxREUG.Checked = (((int)testTypes & (int)REMTestType.REUG) == 0) ? false : true;
            this.checkBoxREUR.Checked = (((int)testTypes & (int)REMTestType.REUR) == 0) ? false : true;
            this.checkBoxVisibleSpeech.Checked = (((int)testTypes & (int)REMTestType.VisibleSpeech) == 0) ? false : true;
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// A Tag that is not an integer string would make Convert.ToInt32 throw FormatException.
        /// </summary>
        private void CheckBoxTypes_CheckedStateChanged(object sender, System.EventArgs e)
        {
            // The handler fires on uncheck as well as check and ignores Checked, so testTypes
            // holds the Tag of whichever button raised the event last. Tags are the strings "2"
            // through "4096", parsed here as ints.
            testTypes = (REMTestType)Convert.ToInt32(((ZenveNo.UI.RadioButton)sender).Tag);
        }

        /// <summary>
        /// buttonOk carries DialogResult.OK and is the AcceptButton, so both Enter and a click end
        /// a modal ShowDialog with OK.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// It reads only the Checked states and ignores sender.
        /// </summary>
        private void radioEarSide_Check(object sender, EventArgs e)
        {
            // When neither Left nor Right is checked, the result is Both. This includes the moment
            // during a switch when no button is checked.
            if (this.radioButtonLeft.Checked)
                earSide = EarSide.Left;
            else if (this.radioButtonRight.Checked)
                earSide = EarSide.Right;
            else
                earSide = EarSide.Both;
        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions, sizes and captions come from the form's resources through ApplyResources;
        /// this code adds colours, Tags and the handler wiring. buttonCancel has no Click handler
        /// and closes only through its DialogResult and the CancelButton setting.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TableType));
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.checkBoxVisibleSpeech = new ZenveNo.UI.RadioButton();
            this.checkBoxREUG = new ZenveNo.UI.RadioButton();
            this.checkBoxREOG = new ZenveNo.UI.RadioButton();
            this.checkBoxREOR = new ZenveNo.UI.RadioButton();
            this.checkBoxREAG = new ZenveNo.UI.RadioButton();
            this.checkBoxREAR = new ZenveNo.UI.RadioButton();
            this.checkBoxInputOutput = new ZenveNo.UI.RadioButton();
            this.checkBoxRECD = new ZenveNo.UI.RadioButton();
            this.checkBoxREIG = new ZenveNo.UI.RadioButton();
            this.checkBoxREUR = new ZenveNo.UI.RadioButton();
            this.checkBoxOpenFit = new ZenveNo.UI.RadioButton();
            this.groupBoxEar = new ZenveNo.UI.GroupBox();
            this.radioButtonBoth = new ZenveNo.UI.RadioButton();
            this.radioButtonRight = new ZenveNo.UI.RadioButton();
            this.radioButtonLeft = new ZenveNo.UI.RadioButton();
            this.buttonOk = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.groupBox1.SuspendLayout();
            this.groupBoxEar.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox1.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.checkBoxVisibleSpeech);
            this.groupBox1.Controls.Add(this.checkBoxREUG);
            this.groupBox1.Controls.Add(this.checkBoxREOG);
            this.groupBox1.Controls.Add(this.checkBoxREOR);
            this.groupBox1.Controls.Add(this.checkBoxREAG);
            this.groupBox1.Controls.Add(this.checkBoxREAR);
            this.groupBox1.Controls.Add(this.checkBoxInputOutput);
            this.groupBox1.Controls.Add(this.checkBoxRECD);
            this.groupBox1.Controls.Add(this.checkBoxREIG);
            this.groupBox1.Controls.Add(this.checkBoxREUR);
            this.groupBox1.Controls.Add(this.checkBoxOpenFit);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MinimumSize = new Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBoxVisibleSpeech
            // 
            resources.ApplyResources(this.checkBoxVisibleSpeech, "checkBoxVisibleSpeech");
            this.checkBoxVisibleSpeech.ForeColor = Color.White;
            this.checkBoxVisibleSpeech.Image = null;
            this.checkBoxVisibleSpeech.Name = "checkBoxVisibleSpeech";
            this.checkBoxVisibleSpeech.Tag = "4096";
            this.checkBoxVisibleSpeech.UseVisualStyleBackColor = true;
            this.checkBoxVisibleSpeech.CheckedChanged += new EventHandler(this.CheckBoxTypes_CheckedStateChanged);
            // 
            // checkBoxREUG
            // 
            resources.ApplyResources(this.checkBoxREUG, "checkBoxREUG");
            this.checkBoxREUG.ForeColor = Color.White;
            this.checkBoxREUG.Image = null;
            this.checkBoxREUG.Name = "checkBoxREUG";
            this.checkBoxREUG.Tag = "1024";
            this.checkBoxREUG.UseVisualStyleBackColor = true;
            this.checkBoxREUG.UseWaitCursor = true;
            this.checkBoxREUG.CheckedChanged += new EventHandler(this.CheckBoxTypes_CheckedStateChanged);
            // 
            // checkBoxREOG
            // 
            resources.ApplyResources(this.checkBoxREOG, "checkBoxREOG");
            this.checkBoxREOG.ForeColor = Color.White;
            this.checkBoxREOG.Image = null;
            this.checkBoxREOG.Name = "checkBoxREOG";
            this.checkBoxREOG.Tag = "512";
            this.checkBoxREOG.UseVisualStyleBackColor = true;
            this.checkBoxREOG.UseWaitCursor = true;
            this.checkBoxREOG.CheckedChanged += new EventHandler(this.CheckBoxTypes_CheckedStateChanged);
            // 
            // checkBoxREOR
            // 
            resources.ApplyResources(this.checkBoxREOR, "checkBoxREOR");
            this.checkBoxREOR.ForeColor = Color.White;
            this.checkBoxREOR.Image = null;
            this.checkBoxREOR.Name = "checkBoxREOR";
            this.checkBoxREOR.Tag = "256";
            this.checkBoxREOR.UseVisualStyleBackColor = true;
            this.checkBoxREOR.UseWaitCursor = true;
            this.checkBoxREOR.CheckedChanged += new EventHandler(this.CheckBoxTypes_CheckedStateChanged);
            // 
            // checkBoxREAG
            // 
            resources.ApplyResources(this.checkBoxREAG, "checkBoxREAG");
            this.checkBoxREAG.ForeColor = Color.White;
            this.checkBoxREAG.Image = null;
            this.checkBoxREAG.Name = "checkBoxREAG";
            this.checkBoxREAG.Tag = "128";
            this.checkBoxREAG.UseVisualStyleBackColor = true;
            this.checkBoxREAG.UseWaitCursor = true;
            this.checkBoxREAG.CheckedChanged += new EventHandler(this.CheckBoxTypes_CheckedStateChanged);
            // 
            // checkBoxREAR
            // 
            resources.ApplyResources(this.checkBoxREAR, "checkBoxREAR");
            this.checkBoxREAR.ForeColor = Color.White;
            this.checkBoxREAR.Image = null;
            this.checkBoxREAR.Name = "checkBoxREAR";
            this.checkBoxREAR.Tag = "64";
            this.checkBoxREAR.UseVisualStyleBackColor = true;
            this.checkBoxREAR.UseWaitCursor = true;
            this.checkBoxREAR.CheckedChanged += new EventHandler(this.CheckBoxTypes_CheckedStateChanged);
            // 
            // checkBoxInputOutput
            // 
            resources.ApplyResources(this.checkBoxInputOutput, "checkBoxInputOutput");
            this.checkBoxInputOutput.ForeColor = Color.White;
            this.checkBoxInputOutput.Image = null;
            this.checkBoxInputOutput.Name = "checkBoxInputOutput";
            this.checkBoxInputOutput.Tag = "32";
            this.checkBoxInputOutput.UseVisualStyleBackColor = true;
            this.checkBoxInputOutput.UseWaitCursor = true;
            this.checkBoxInputOutput.CheckedChanged += new EventHandler(this.CheckBoxTypes_CheckedStateChanged);
            // 
            // checkBoxRECD
            // 
            resources.ApplyResources(this.checkBoxRECD, "checkBoxRECD");
            this.checkBoxRECD.ForeColor = Color.White;
            this.checkBoxRECD.Image = null;
            this.checkBoxRECD.Name = "checkBoxRECD";
            this.checkBoxRECD.Tag = "16";
            this.checkBoxRECD.UseVisualStyleBackColor = true;
            this.checkBoxRECD.UseWaitCursor = true;
            this.checkBoxRECD.CheckedChanged += new EventHandler(this.CheckBoxTypes_CheckedStateChanged);
            // 
            // checkBoxREIG
            // 
            resources.ApplyResources(this.checkBoxREIG, "checkBoxREIG");
            this.checkBoxREIG.ForeColor = Color.White;
            this.checkBoxREIG.Image = null;
            this.checkBoxREIG.Name = "checkBoxREIG";
            this.checkBoxREIG.Tag = "8";
            this.checkBoxREIG.UseVisualStyleBackColor = true;
            this.checkBoxREIG.UseWaitCursor = true;
            this.checkBoxREIG.CheckedChanged += new EventHandler(this.CheckBoxTypes_CheckedStateChanged);
            // 
            // checkBoxREUR
            // 
            resources.ApplyResources(this.checkBoxREUR, "checkBoxREUR");
            this.checkBoxREUR.ForeColor = Color.White;
            this.checkBoxREUR.Image = null;
            this.checkBoxREUR.Name = "checkBoxREUR";
            this.checkBoxREUR.Tag = "4";
            this.checkBoxREUR.UseVisualStyleBackColor = true;
            this.checkBoxREUR.UseWaitCursor = true;
            this.checkBoxREUR.CheckedChanged += new EventHandler(this.CheckBoxTypes_CheckedStateChanged);
            // 
            // checkBoxOpenFit
            // 
            resources.ApplyResources(this.checkBoxOpenFit, "checkBoxOpenFit");
            this.checkBoxOpenFit.ForeColor = Color.White;
            this.checkBoxOpenFit.Image = null;
            this.checkBoxOpenFit.Name = "checkBoxOpenFit";
            this.checkBoxOpenFit.Tag = "2";
            this.checkBoxOpenFit.UseVisualStyleBackColor = true;
            this.checkBoxOpenFit.UseWaitCursor = true;
            this.checkBoxOpenFit.CheckedChanged += new EventHandler(this.CheckBoxTypes_CheckedStateChanged);
            // 
            // groupBoxEar
            // 
            this.groupBoxEar.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBoxEar.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBoxEar.Controls.Add(this.radioButtonBoth);
            this.groupBoxEar.Controls.Add(this.radioButtonRight);
            this.groupBoxEar.Controls.Add(this.radioButtonLeft);
            resources.ApplyResources(this.groupBoxEar, "groupBoxEar");
            this.groupBoxEar.MinimumSize = new Size(0, 0);
            this.groupBoxEar.Name = "groupBoxEar";
            this.groupBoxEar.TabStop = false;
            // 
            // radioButtonBoth
            // 
            resources.ApplyResources(this.radioButtonBoth, "radioButtonBoth");
            this.radioButtonBoth.ForeColor = Color.White;
            this.radioButtonBoth.Image = null;
            this.radioButtonBoth.Name = "radioButtonBoth";
            this.radioButtonBoth.TabStop = true;
            this.radioButtonBoth.UseVisualStyleBackColor = true;
            this.radioButtonBoth.CheckedChanged += new EventHandler(this.radioEarSide_Check);
            // 
            // radioButtonRight
            // 
            resources.ApplyResources(this.radioButtonRight, "radioButtonRight");
            this.radioButtonRight.ForeColor = Color.White;
            this.radioButtonRight.Image = null;
            this.radioButtonRight.Name = "radioButtonRight";
            this.radioButtonRight.TabStop = true;
            this.radioButtonRight.UseVisualStyleBackColor = true;
            this.radioButtonRight.CheckedChanged += new EventHandler(this.radioEarSide_Check);
            // 
            // radioButtonLeft
            // 
            resources.ApplyResources(this.radioButtonLeft, "radioButtonLeft");
            this.radioButtonLeft.Checked = true;
            this.radioButtonLeft.ForeColor = Color.White;
            this.radioButtonLeft.Image = null;
            this.radioButtonLeft.Name = "radioButtonLeft";
            this.radioButtonLeft.TabStop = true;
            this.radioButtonLeft.UseVisualStyleBackColor = true;
            this.radioButtonLeft.CheckedChanged += new EventHandler(this.radioEarSide_Check);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // TableType
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBoxEar);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableType";
            this.ShowIcon = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxEar.ResumeLayout(false);
            this.groupBoxEar.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
