/*
 * A Windows Forms panel that edits one wide-band absorbance test's settings. The constructor
 * copies the stored settings into the controls. User edits go through PropertyChanged, which
 * raises TestPropertyChangedEvent and sets the dirty flag that ControlChanged reports. Save copies
 * the control values back into the same settings object, fixes the frequency range, and flags the
 * object as just changed. Edits to the test name are also pushed to NameChanged subscribers as
 * they are typed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;

using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    public partial class WideBandAbsorbanceSetupControl : Common_controls.IAUserControl, SetupFormInterface
    {
        /// <summary>
        /// Stays false while the constructor fills the controls, so PropertyChanged ignores the
        /// change events that setup fires.
        /// </summary>
        bool doneInitializing = false;
        /// <summary>
        /// Dirty flag returned by ControlChanged; it is set by PropertyChanged after setup and
        /// directly by the folder browser.
        /// </summary>
        bool settingsChanged = false;

        private     WideBandAbsorbanceSettings wbaSettings;

        SettingsDialog parentControl = null;
        /// <summary>
        /// Order matters: InitializeUIElements adds the normative item that SetupUserInterface then
        /// selects with index 0. The cast throws if tSettings is not a WideBandAbsorbanceSettings.
        /// doneInitializing is set last so setup raises no change events.
        /// </summary>
        public WideBandAbsorbanceSetupControl(TestSettings tSettings, SettingsDialog settingsDialog)
        {            
            InitializeComponent();
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            parentControl = settingsDialog;

            this.BackColor = System.Drawing.Color.Transparent;

            InitializeUIElements();
            wbaSettings = (WideBandAbsorbanceSettings)tSettings;
            SetupUserInterface();
            InitializeAgeSelector();

            doneInitializing = true;
        }

        /// <summary>
        /// Lists every display string from the age dictionary and selects the one whose key equals
        /// the stored AgeCategory; if no key matches, nothing is selected.
        /// </summary>
        private void InitializeAgeSelector()
        {
            comboBoxDefaultAge.Items.Clear();
            foreach (KeyValuePair<AgeCategory, string> kvp in WBTAgeGroupDictionary.GetDictionary())
            {
                comboBoxDefaultAge.Items.Add(kvp.Value);
                if (kvp.Key == wbaSettings.AgeCategory)
                {
                    comboBoxDefaultAge.SelectedItem = kvp.Value;
                }
            }
        }

        /// <summary>
        /// Adds the single normative data set; SetupUserInterface depends on this item existing at
        /// index 0.
        /// </summary>
        private void InitializeUIElements()
        {
            comboBoxNormativeData.Items.Add(Properties.Resources.LiuSanfordNorms);
        }

        private void pCtrl_PredictorControlChanged()
        {
            PropertyChanged();
        }

        private void SetupUserInterface()
        {
            this.nameOfSelectedTestTextBox.Text = wbaSettings.TestName;

            this.checkBoxRunTestAtPeakPressure.Checked = wbaSettings.RunTestAtPeakPressure;

            this.comboBoxNormativeData.SelectedIndex = 0; // to be safe. There is only one option right now.
            this.checkBoxShowNormDataFor_10_90_Range.Checked = wbaSettings.ShowNormDataFor_10_To_90_Percent_Range;
            this.checkBoxcheckBoxShowNormDataFor_5_95_Range.Checked = wbaSettings.ShowNormDataFor_5_To_95_Percent_Range;
            this.checkBoxShowWBAExamples.Checked = wbaSettings.ShowWBAExamples;

            this.checkBoxSaveAbsCurve.Checked = wbaSettings.SaveAbsorbanceCurve;
            this.textBoxDirectory.Text = wbaSettings.SaveDirectory;

        }


        /// <summary>
        /// Copies every control back into wbaSettings and always returns true. Save writes to the
        /// object passed to the constructor, not to a copy.
        /// </summary>
        public bool Save()
        {
            wbaSettings.TestName = nameOfSelectedTestTextBox.Text;
            
            wbaSettings.RunTestAtPeakPressure = checkBoxRunTestAtPeakPressure.Checked;

            // The range is written as 226 to 8000 on every save, whatever the scroll bars show.
            wbaSettings.StartFrequency = 226;  // Hardcoded.
            wbaSettings.StopFrequency = 8000;
                                                
            wbaSettings.NormDataSetName = comboBoxNormativeData.SelectedItem.ToString();
            wbaSettings.ShowNormDataFor_10_To_90_Percent_Range = checkBoxShowNormDataFor_10_90_Range.Checked;
            wbaSettings.ShowNormDataFor_5_To_95_Percent_Range = checkBoxcheckBoxShowNormDataFor_5_95_Range.Checked;

            wbaSettings.ShowWBAExamples = checkBoxShowWBAExamples.Checked;

            wbaSettings.SaveAbsorbanceCurve = checkBoxSaveAbsCurve.Checked;
            wbaSettings.SaveDirectory = textBoxDirectory.Text;

            // Maps the selected display string back to its AgeCategory through the same dictionary
            // that filled the combo box.
            wbaSettings.AgeCategory = WBTAgeGroupDictionary.GetAgeCategoryEnum(comboBoxDefaultAge.SelectedItem.ToString());

            wbaSettings.SettingsJustChanged = true;

            return true;

        }
        public bool ControlChanged()
        {
            return settingsChanged;
        }

        /// <summary>
        /// Disabling the control also disables all of its child controls at once.
        /// </summary>
        public void SetReadOnly(bool isReadOnly)
        {
            Enabled = !isReadOnly;
        }

        /// <summary>
        /// Does nothing until construction finishes; after that it raises the event with null
        /// arguments and then marks the panel dirty.
        /// </summary>
        private void PropertyChanged()
        {
            if (doneInitializing == false)
                return;
            if (TestPropertyChangedEvent != null)
                TestPropertyChangedEvent(this, null);
            settingsChanged = true;
        }

        #region IImpedanceTest Members
        public event EventHandler TestPropertyChangedEvent;

        private NameChangedDelegate nameChangedDelegate;
        /// <summary>
        /// The handlers are stored in a private field so the name text box handler can invoke them
        /// directly with the new text.
        /// </summary>
        public event NameChangedDelegate NameChanged
        {
            add { nameChangedDelegate = (NameChangedDelegate)Delegate.Combine(nameChangedDelegate, value); }

            remove { nameChangedDelegate = (NameChangedDelegate)Delegate.Remove(nameChangedDelegate, value); }
        }

        private void groupBoxAnalysis_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on every text change, so subscribers see each intermediate name while the user
        /// types.
        /// </summary>
        private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
        {
            if (nameChangedDelegate != null)
            {
                nameChangedDelegate(nameOfSelectedTestTextBox.Text);
            }

            PropertyChanged();
        }

        /// <summary>
        /// A value below 0 is set to 0 and the handler calls itself again; the second pass takes
        /// the else branch. For example, -5 becomes 0, and then PropertyChanged runs if sender is
        /// not null.
        /// </summary>
        private void stopFrequencySelectorScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            int minWidth = 0;
            if (e.NewValue < minWidth)
            {
                e.NewValue = minWidth;
                stopFrequencySelectorScrollBar_Scroll(sender, e);
            }
            else if (sender != null)
            {
                PropertyChanged();
            }
        }

        /// <summary>
        /// Any value above 0 is set back to 0. For example, 10 becomes 0 and the recursive call
        /// then raises PropertyChanged, so this bar stays at 0.
        /// </summary>
        private void startFrequencySelectorScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            int minWidth = 0;
            if (e.NewValue > minWidth)
            {
                e.NewValue = minWidth;
                startFrequencySelectorScrollBar_Scroll(sender, e);
            }
            else if (sender != null)
            {
                PropertyChanged();
            }
        }

     
        private void checkBoxRunTestAtPeakPressure_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }


        private void checkBoxShowNormDataFor_10_90_Range_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void checkBoxcheckBoxShowNormDataFor_5_95_Range_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void comboBoxNormativeData_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }



        private void checkBoxSaveAbsCurve_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void groupBoxNormativeData_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Mouse clicks with any button other than left are ignored; keyboard activation carries
        /// plain EventArgs and passes. The current directory is saved first because browsing may
        /// change it.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            string currentDir = Directory.GetCurrentDirectory();
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            DialogResult result = folderBrowserDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.textBoxDirectory.Text = folderBrowserDialog.SelectedPath;
                settingsChanged = true;
            }

            // Restores the working directory whether or not the dialog was confirmed.
            Directory.SetCurrentDirectory(currentDir);
        }

        private void radioButtonYoungAgeCategory_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void comboBoxDefaultAge_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the selection from code and raises PropertyChanged regardless of whether p matched
        /// an item.
        /// </summary>
        public void SetDefaultAge(string p)
        {
            this.comboBoxDefaultAge.SelectedItem = p;
            PropertyChanged();
        }

        private void checkBoxShowWBAExamples_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// SelectionChangeCommitted fires only for user selections, so the selection made in
        /// InitializeAgeSelector does not reach this handler.
        /// </summary>
        private void comboBoxDefaultAge_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void textBoxDirectory_TextChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }
        #endregion
    }
}
