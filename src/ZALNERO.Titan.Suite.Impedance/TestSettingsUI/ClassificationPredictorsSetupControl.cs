/*
 * Edits one classification predictors test: the constructor loads the passed settings into the
 * name box, three check boxes and three combo boxes, and Save copies them back. Until the
 * constructor sets doneInitializing, every change handler is ignored, so filling the controls from
 * the settings does not count as a user edit. After that, any check box change, committed combo
 * choice or name edit raises TestPropertyChangedEvent and sets the flag that ControlChanged
 * reports. Name edits also raise NameChanged with the new text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Common user interface control component for setup of Classification Predictors validations tests.
    /// </summary>
    public class ClassificationPredictorsSetupControl : ZALNERO.Titan.Suite.Impedance.Common_controls.IAUserControl, SetupFormInterface
    {
        #region Member Variables
        /// <summary>
        /// Flag indicating whether initialization of component has been done or not.
        /// </summary>
        private Boolean doneInitializing = false;

        /// <summary>
        /// Boolean flag that indicates whether or not that settings on this control have been
        /// changed.
        /// </summary>
        private Boolean settingsChanged = false;

        /// <summary>
        /// Classification predictors setup settings.
        /// </summary>
        private ClassificationPredictorsSettings classificationPredictorsSettings;
        #endregion

        #region Interface Events
        /// <summary>
        /// Event that can be subscribed to by any control that requires updating when
        /// the settings gets changed.
        /// </summary>
        public event System.EventHandler TestPropertyChangedEvent;

        /// <summary>
        /// Event that notifies of a name change. This is used by the parent control to know
        /// if the name changed for the purpose of setting the title of the contol.
        /// </summary>
        public event NameChangedDelegate NameChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for the classification predictors setup control.
        /// </summary>
        /// <param name="cfSettings"></param>
        public ClassificationPredictorsSetupControl(TestSettings cfSettings)
        {
            // Builds the child controls and wires their change handlers, so every later assignment
            // to them can reach PropertyChanged.
            InitializeComponent();

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Defaults each combo box to its first item before the stored article names are
            // applied.
            InitializeUIElements();
            
            // The cast throws InvalidCastException if the caller passes any other TestSettings
            // type.
            this.classificationPredictorsSettings = (ClassificationPredictorsSettings)cfSettings;
            // This raises TextChanged, but PropertyChanged returns early because doneInitializing
            // is still false, and no handler can be attached to NameChanged yet.
            this.nameOfSelectedTestTextBox.Text = classificationPredictorsSettings.TestName;

            this.SetupUserInterface();
            
            // Set last: from here on, changes in the child controls mark the settings as changed.
            this.doneInitializing = true;
        }
        #endregion
        
        #region User Interface Editors
        /// <summary>
        /// Runs only from the constructor, while change handling is still off, so loading these
        /// values does not mark the control as changed.
        /// </summary>
        private void SetupUserInterface()
        {
            this.checkBoxConductiveHearingLoss.Checked = this.classificationPredictorsSettings.UseConductiveHearingLoss;
            this.checkBoxMiddleEarWithEffusion.Checked = this.classificationPredictorsSettings.UseMiddleEarWithEffusion;
            this.checkBoxOscicularDysfunction.Checked = this.classificationPredictorsSettings.UseOscicularDysfunction;

            // Picks the combo box entry equal to the stored name; a name not in the list cannot
            // become the selection.
            this.comboBoxFirstArticle.SelectedItem = this.classificationPredictorsSettings.FirstArticleName;
            this.comboBoxSecondArticle.SelectedItem = this.classificationPredictorsSettings.SecondArticleName;
            this.comboBoxThirdArticle.SelectedItem = this.classificationPredictorsSettings.ThirdArticleName;
        }

        private void InitializeUIElements()
        {
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so these
            // defaults never reach PropertyChanged.
            this.comboBoxFirstArticle.SelectedIndex = 0;
            this.comboBoxSecondArticle.SelectedIndex = 0;
            this.comboBoxThirdArticle.SelectedIndex = 0;
        }
        #endregion

        #region SetupFormInterface Members
        /// <summary>
        /// Save settings.
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {            
            // Copies each control value back into the settings object passed to the constructor,
            // so the caller sees the edits in that same object.
            this.classificationPredictorsSettings.TestName = this.nameOfSelectedTestTextBox.Text;

            this.classificationPredictorsSettings.UseConductiveHearingLoss = this.checkBoxConductiveHearingLoss.Checked;
            this.classificationPredictorsSettings.UseMiddleEarWithEffusion = this.checkBoxMiddleEarWithEffusion.Checked;
            this.classificationPredictorsSettings.UseOscicularDysfunction = this.checkBoxOscicularDysfunction.Checked;

            // The selected entry's text becomes the stored article name.
            this.classificationPredictorsSettings.FirstArticleName = this.comboBoxFirstArticle.SelectedItem.ToString();
            this.classificationPredictorsSettings.SecondArticleName = this.comboBoxSecondArticle.SelectedItem.ToString();
            this.classificationPredictorsSettings.ThirdArticleName = this.comboBoxThirdArticle.SelectedItem.ToString();

            // Returns true on every call, and settingsChanged is not cleared.
            return true;
        }

        /// <summary>
        /// Determine wether or not the general control settings have been changed.
        /// </summary>
        /// <returns></returns>
        public bool ControlChanged()
        {
            // True from the first user edit after construction; nothing in this class sets it back
            // to false.
            return settingsChanged;
        }

        /// <summary>
        /// Make the control readonly based on the boolean parameter. True - make it readonly
        /// False - Make read/write.
        /// </summary>
        /// <param name="isReadOnly">True if we want to change control to readonly. False
        /// otherwise.</param>
        public void SetReadOnly(bool isReadOnly)
        {
            // Disabling this control also disables every child control, so none of their change
            // handlers can fire while it is read-only.
            this.Enabled = !isReadOnly;
        }
        #endregion

        #region Control Event Handlers
        private void checkBoxConductiveHearingLoss_CheckedChanged(object sender, EventArgs e)
        {
            this.PropertyChanged();
        }

        private void checkBoxMiddleEarWithEffusion_CheckedChanged(object sender, EventArgs e)
        {
            this.PropertyChanged();
        }

        private void checkBoxOscicularDysfunction_CheckedChanged(object sender, EventArgs e)
        {
            this.PropertyChanged();
        }

        /// <summary>
        /// NameChanged is raised even during construction, but subscribers can only attach after
        /// the constructor returns.
        /// </summary>
        private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
        {
            if (NameChanged != null)
            {
                NameChanged(this.nameOfSelectedTestTextBox.Text);
            }

            this.PropertyChanged();
        }

        /// <summary>
        /// Shared by every change handler: it drops changes made during construction, then notifies
        /// subscribers and records that something changed.
        /// </summary>
        private void PropertyChanged()
        {
            if (!doneInitializing)
            {
                return;
            }

            if (TestPropertyChangedEvent != null)
            {
                // The sender is this control; null is passed instead of EventArgs, so handlers
                // must not read their args.
                TestPropertyChangedEvent(this, null);
            }
            // Stays true for the rest of the control's life.
            this.settingsChanged = true;
        }
        #endregion

        /// <summary>
        /// SelectionChangeCommitted fires only when the user picks an item, not when code sets the
        /// selection.
        /// </summary>
        private void comboBoxThirdArticle_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.PropertyChanged();
        }

        private void comboBoxSecondArticle_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.PropertyChanged();
        }

        private void comboBoxFirstArticle_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.PropertyChanged();
        }

        #region Component Code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed when called from Dispose(), not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClassificationPredictorsSetupControl));
            this.groupBoxClassifications = new ZenveNo.UI.GroupBox();
            this.comboBoxThirdArticle = new ZenveNo.UI.ComboBox();
            this.comboBoxSecondArticle = new ZenveNo.UI.ComboBox();
            this.checkBoxOscicularDysfunction = new ZenveNo.UI.CheckBox();
            this.labelDiagnoseEnabled = new ZenveNo.UI.Label();
            this.checkBoxMiddleEarWithEffusion = new ZenveNo.UI.CheckBox();
            this.checkBoxConductiveHearingLoss = new ZenveNo.UI.CheckBox();
            this.comboBoxFirstArticle = new ZenveNo.UI.ComboBox();
            this.labelBasedOnArticle = new ZenveNo.UI.Label();
            this.nameOfSelectedTestLabel = new ZenveNo.UI.Label();
            this.nameOfSelectedTestTextBox = new ZenveNo.UI.TextBox();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.groupBoxClassifications.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxClassifications
            // 
            this.groupBoxClassifications.CaptionFormat = ZenveNo.UI.Wrap.BoldSentenceCase;
            this.groupBoxClassifications.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxClassifications.Controls.Add(this.comboBoxThirdArticle);
            this.groupBoxClassifications.Controls.Add(this.comboBoxSecondArticle);
            this.groupBoxClassifications.Controls.Add(this.checkBoxOscicularDysfunction);
            this.groupBoxClassifications.Controls.Add(this.labelDiagnoseEnabled);
            this.groupBoxClassifications.Controls.Add(this.checkBoxMiddleEarWithEffusion);
            this.groupBoxClassifications.Controls.Add(this.checkBoxConductiveHearingLoss);
            this.groupBoxClassifications.Controls.Add(this.comboBoxFirstArticle);
            this.groupBoxClassifications.Controls.Add(this.labelBasedOnArticle);
            resources.ApplyResources(this.groupBoxClassifications, "groupBoxClassifications");
            this.groupBoxClassifications.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxClassifications.Name = "groupBoxClassifications";
            this.groupBoxClassifications.TabStop = false;
            // 
            // comboBoxThirdArticle
            // 
            this.comboBoxThirdArticle.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxThirdArticle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxThirdArticle, "comboBoxThirdArticle");
            this.comboBoxThirdArticle.FormattingEnabled = true;
            this.comboBoxThirdArticle.Items.AddRange(new object[] {
            resources.GetString("comboBoxThirdArticle.Items")});
            this.comboBoxThirdArticle.Name = "comboBoxThirdArticle";
            this.comboBoxThirdArticle.SelectionChangeCommitted += new System.EventHandler(this.comboBoxThirdArticle_SelectionChangeCommitted);
            // 
            // comboBoxSecondArticle
            // 
            this.comboBoxSecondArticle.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxSecondArticle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxSecondArticle, "comboBoxSecondArticle");
            this.comboBoxSecondArticle.FormattingEnabled = true;
            this.comboBoxSecondArticle.Items.AddRange(new object[] {
            resources.GetString("comboBoxSecondArticle.Items")});
            this.comboBoxSecondArticle.Name = "comboBoxSecondArticle";
            this.comboBoxSecondArticle.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSecondArticle_SelectionChangeCommitted);
            // 
            // checkBoxOscicularDysfunction
            // 
            resources.ApplyResources(this.checkBoxOscicularDysfunction, "checkBoxOscicularDysfunction");
            this.checkBoxOscicularDysfunction.ForeColor = System.Drawing.Color.White;
            this.checkBoxOscicularDysfunction.Image = null;
            this.checkBoxOscicularDysfunction.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxOscicularDysfunction.Name = "checkBoxOscicularDysfunction";
            this.checkBoxOscicularDysfunction.UseVisualStyleBackColor = true;
            this.checkBoxOscicularDysfunction.CheckedChanged += new System.EventHandler(this.checkBoxOscicularDysfunction_CheckedChanged);
            // 
            // labelDiagnoseEnabled
            // 
            resources.ApplyResources(this.labelDiagnoseEnabled, "labelDiagnoseEnabled");
            this.labelDiagnoseEnabled.Name = "labelDiagnoseEnabled";
            this.labelDiagnoseEnabled.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBoxMiddleEarWithEffusion
            // 
            resources.ApplyResources(this.checkBoxMiddleEarWithEffusion, "checkBoxMiddleEarWithEffusion");
            this.checkBoxMiddleEarWithEffusion.ForeColor = System.Drawing.Color.White;
            this.checkBoxMiddleEarWithEffusion.Image = null;
            this.checkBoxMiddleEarWithEffusion.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxMiddleEarWithEffusion.Name = "checkBoxMiddleEarWithEffusion";
            this.checkBoxMiddleEarWithEffusion.UseVisualStyleBackColor = true;
            this.checkBoxMiddleEarWithEffusion.CheckedChanged += new System.EventHandler(this.checkBoxMiddleEarWithEffusion_CheckedChanged);
            // 
            // checkBoxConductiveHearingLoss
            // 
            resources.ApplyResources(this.checkBoxConductiveHearingLoss, "checkBoxConductiveHearingLoss");
            this.checkBoxConductiveHearingLoss.ForeColor = System.Drawing.Color.White;
            this.checkBoxConductiveHearingLoss.Image = null;
            this.checkBoxConductiveHearingLoss.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxConductiveHearingLoss.Name = "checkBoxConductiveHearingLoss";
            this.checkBoxConductiveHearingLoss.UseVisualStyleBackColor = true;
            this.checkBoxConductiveHearingLoss.CheckedChanged += new System.EventHandler(this.checkBoxConductiveHearingLoss_CheckedChanged);
            // 
            // comboBoxFirstArticle
            // 
            this.comboBoxFirstArticle.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxFirstArticle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxFirstArticle, "comboBoxFirstArticle");
            this.comboBoxFirstArticle.FormattingEnabled = true;
            this.comboBoxFirstArticle.Items.AddRange(new object[] {
            resources.GetString("comboBoxFirstArticle.Items")});
            this.comboBoxFirstArticle.Name = "comboBoxFirstArticle";
            this.comboBoxFirstArticle.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFirstArticle_SelectionChangeCommitted);
            // 
            // labelBasedOnArticle
            // 
            resources.ApplyResources(this.labelBasedOnArticle, "labelBasedOnArticle");
            this.labelBasedOnArticle.Name = "labelBasedOnArticle";
            this.labelBasedOnArticle.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // nameOfSelectedTestLabel
            // 
            resources.ApplyResources(this.nameOfSelectedTestLabel, "nameOfSelectedTestLabel");
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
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
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxClassifications, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // ClassificationPredictorsSetupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ClassificationPredictorsSetupControl";
            this.groupBoxClassifications.ResumeLayout(false);
            this.groupBoxClassifications.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #region Control Declarations
        /// <summary>
        /// The table holds the name label, the name box and the group box in rows 0, 1 and 2 of
        /// column 0.
        /// </summary>
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.TextBox nameOfSelectedTestTextBox;
        private ZenveNo.UI.Label nameOfSelectedTestLabel;
        private ZenveNo.UI.GroupBox groupBoxClassifications;
        private ZenveNo.UI.CheckBox checkBoxOscicularDysfunction;
        private ZenveNo.UI.Label labelDiagnoseEnabled;
        private ZenveNo.UI.CheckBox checkBoxMiddleEarWithEffusion;
        private ZenveNo.UI.CheckBox checkBoxConductiveHearingLoss;
        /// <summary>
        /// Each article combo box is loaded with one entry from the resources, which
        /// InitializeUIElements selects by default.
        /// </summary>
        private ZenveNo.UI.ComboBox comboBoxFirstArticle;
        private ZenveNo.UI.Label labelBasedOnArticle;
        private ZenveNo.UI.ComboBox comboBoxSecondArticle;
        private ZenveNo.UI.ComboBox comboBoxThirdArticle;
        #endregion
        #endregion
    }
}
