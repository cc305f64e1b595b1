/*
 * A user control that edits one test's settings: the auto-run flag, test name, frequency,
 * rejection level, descending order, advanced features and a list of levels. SetTest binds a
 * TestSettings object and loads its values into the controls while initializing is true, so the
 * change handlers still write back but OnHasChanged neither notifies nor marks the control dirty.
 * After that, each handler writes its control's value into the bound settings and calls
 * OnHasChanged. OnHasChanged raises PropertyChanged, sets IsDirty, copies the advanced feature
 * values and checks the frequency against the highest level. Level edits go through the levels
 * binding list, and UpdateCommonDPSettingsControl then passes the whole settings to the common
 * control and caps the Add button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPSettingsUI.Properties;
using ZALNERO.DPOAE.Data.DPSettings;
using MessageBox = ZenveNo.UI.MessageBox;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    public partial class DPIOControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Settings being edited; it stays null until SetTest, so handlers that dereference it
        /// expect SetTest to have run.
        /// </summary>
        private TestSettings testSettings;
        /// <summary>
        /// Wraps the settings' level collection and is the list box's data source, so adding to or
        /// removing from it updates the list box.
        /// </summary>
        private SortedBindingList<Level> levels;
        /// <summary>
        /// While true, OnHasChanged returns before notifying, marking dirty or writing back; it is
        /// set during construction and SetTest.
        /// </summary>
        private bool initializing;
        /// <summary>
        /// While true, selection changes in the list box leave the Remove button as it is.
        /// </summary>
        private bool ignoreSelection;

        /// <summary>
        /// Property that indicates if the settings have changed
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Delegate to indicate any changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Write-only switch for the level list box.
        /// </summary>
        public bool EnableListView
        {
            // With more than 9 levels and value false, the list stays enabled so a level can still
            // be selected for removal, but ignoreSelection is set; for example, 10 levels and
            // false leave the box enabled with ignoreSelection true.
            set
            {
                // when there are more than 9 levels than it must be possible to select one level to be able to remove it
                if ((listBoxLevels.Items.Count > 9) && (false == value))
                {
                    ignoreSelection = true;
                    listBoxLevels.Enabled = true;
                }
                else
                {
                    ignoreSelection = false;
                    listBoxLevels.Enabled = value;
                }
            }
        }

        public DPIOControl()
        {
            IsDirty = false;

            //This call is required by the Windows Form Designer.
            initializing = true;
            // initializing stays true from here until SetTest finishes, so changes made before a
            // test is bound raise no notifications.
            InitializeComponent();
            BackColor = System.Drawing.Color.Transparent;

            // The common control's dirty flag is ORed in, so a clean child never clears this
            // control's IsDirty.
            commonDPSettingsControl1.PropertyChanged += (sender, e) => 
            { 
                IsDirty |= commonDPSettingsControl1.IsDirty; 
                OnHasChanged(e);
            };

            advancedFeaturesControl1.PropertyChanged += (sender, e) => OnHasChanged(e);

            // A positive configured maximum replaces the slider's designer maximum; zero or less
            // keeps it.
            if (DpSettingsDefaultValues.MaxFrequency > 0)
            {
                // restrict maximum frequency if neccessary
                sliderFrequency.Maximum = DpSettingsDefaultValues.MaxFrequency;
            }
        }

        public void SetTest(TestSettings settings)
        {
            testSettings = settings;

            // Set before any control is assigned so the change handlers store values without
            // raising PropertyChanged or marking dirty.
            initializing = true;

            checkBoxAutoRun.Checked = this.testSettings.CommonSettings.AutoRun;
            nameOfSelectedTestTextBox.Text = this.testSettings.TestName;

            sliderFrequency.Value = this.testSettings.CommonSettings.Frequency.Value;

            sliderRejectionLevel.Value = this.testSettings.CommonSettings.RejectionLevel;
            checkBoxRejectionLevelOff.Checked = this.testSettings.CommonSettings.RejectionLevelOff;
            checkBoxRunDescending.Checked = this.testSettings.CommonSettings.RunDescending;

            advancedFeaturesControl1.SetValues(this.testSettings.CommonSettings.LevelRelation, testSettings.CommonSettings.FrequencyRatio,
                                                                          testSettings.CommonSettings.DpPressureType, testSettings.CommonSettings.Tolerance);

            // A new binding list is created for each test and bound to the list box, replacing the
            // previous test's list.
            levels = new SortedBindingList<Level>(settings.CommonSettings.Levels);
            listBoxLevels.DataSource = levels;

            UpdateCommonDPSettingsControl();

            // Clears any dirty state that loading the values may have set.
            IsDirty = false;
            initializing = false;

            // Called again here because OnHasChanged skipped the check while initializing, and it
            // also keeps the frequency label current when the slider value did not change.
            CheckMaximals(sliderFrequency.Value);
        }

        private void sliderFrequency_ValueChanged(object sender, EventArgs e)
        {
            // The slider can change before a test is bound, so the settings are written only when
            // present; the caption is updated either way.
            if (null != testSettings)
            {
                testSettings.CommonSettings.Frequency.Value = sliderFrequency.Value;
            }

            groupBoxDPIOSettings.Text = string.Format(Resources.DPIOSettings, sliderFrequency.Value + " " + Resources.Hz);

            // notify only for frequency since the other two are automatically triggered by the sliders
            OnHasChanged(new PropertyChangedEventArgs("Frequency"));
        }

        private void textBoxLevel_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts like Add, but only while Add is enabled, that is, while levels remain
            // below the measurement point limit.
            if ((e.KeyCode == Keys.Return) && buttonAdd.Enabled)
            {
                // Null event arguments skip the mouse button check in buttonAdd_Click.
                buttonAdd_Click(this, null);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Only mouse clicks with a button other than left are rejected; keyboard activation
            // and null arguments continue.
            if ((null != e) && (e.GetType() == typeof(MouseEventArgs)))
            {
                if ((e as MouseEventArgs).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            int newLevel;

            // try to parse the text
            if (!int.TryParse(textBoxLevel.Text, out newLevel))
            {
                // if not possible to parse, then reset to 0
                ResetLevelTextBox();
                // Unparsable text is reset to 0 without a message here; textBoxLevel_Validated
                // shows the message when focus leaves.
                return;
            }

            // The range check includes both ends: MinLevel and MaxLevel themselves are accepted.
            if ((newLevel < DpSettingsDefaultValues.MinLevel) || (newLevel > DpSettingsDefaultValues.MaxLevel))
            {
                // value is out of allowed range, so reset.
                MessageBox.Show(this,
                 string.Format(Resources.NotInValidRange,DpSettingsDefaultValues.MinLevel, DpSettingsDefaultValues.MaxLevel) + " " + Resources.dB, 
                 DPStatic.MessageCaption,
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Exclamation);
                ResetLevelTextBox();
                return;
            }

            // create new level
            Level level;
            level = new Level {Value = newLevel};

            // add level only if it is not in the list already
            foreach (Level existingLevel in levels)
            {
                // Returns without change and without resetting the text box if any listed level
                // Equals the parsed value.
                if (existingLevel.Equals(newLevel))
                {
                    return;
                }
            }

            levels.Add(level);
            // Sorting after each add keeps the list ordered, which CheckMaximals uses when it
            // reads the last item.
            levels.Sort();

            // automatically select the newly added level
            listBoxLevels.SelectedItem = level;

            ResetLevelTextBox();

            // Notify about change
            OnHasChanged(new PropertyChangedEventArgs("Levels"));
            UpdateCommonDPSettingsControl();
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if ((null != e) && (e.GetType() == typeof(MouseEventArgs)))
            {
                if ((e as MouseEventArgs).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // Uses the list box selection; the Remove button is enabled only while an item is
            // selected.
            levels.Remove((Level)listBoxLevels.SelectedItem);
            ResetLevelTextBox();

            // Notify about change
            OnHasChanged(new PropertyChangedEventArgs("Levels"));
            UpdateCommonDPSettingsControl();
        }

        private void listBoxLevels_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While EnableListView has forced the list on, selecting a level does not change the
            // Remove button.
            if (ignoreSelection)
            {
                return;
            }

            // enable or disable the remove button
            if (listBoxLevels.SelectedIndex == -1)
            {
                buttonRemove.Enabled = false;
            }
            else
            {
                buttonRemove.Enabled = true;
            }
        }

        private void AutoRunEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // These handlers dereference testSettings without a null check, so they need SetTest
            // to have run first.
            testSettings.CommonSettings.AutoRun = checkBoxAutoRun.Checked;
            OnHasChanged(new PropertyChangedEventArgs("AutoRun"));
        }

        private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
        {
            testSettings.TestName = nameOfSelectedTestTextBox.Text;
            OnHasChanged(new PropertyChangedEventArgs("TestName"));
        }

        private void sliderRejectionLevel_ValueChanged(object sender, EventArgs e)
        {
            testSettings.CommonSettings.RejectionLevel = sliderRejectionLevel.Value;
            labelRejectionLevelValue.Text = sliderRejectionLevel.Value + " " + Resources.dBSPL;

            OnHasChanged(new PropertyChangedEventArgs("RejectionLevel"));
        }

        private void textBoxLevel_Validated(object sender, EventArgs e)
        {
            try
            {
                // Any text that int.Parse rejects, such as empty, non-numeric or too large a
                // number, shows a message and resets to 0; the range is checked only by Add.
                int.Parse(textBoxLevel.Text);
            }
            catch
            {
                // if not possible to parse, show message and reset to 0
                MessageBox.Show(this, 
                    Resources.NAN,
                    DPStatic.MessageCaption,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Exclamation);
                ResetLevelTextBox();
            }
        }

        private void checkBoxRunDescending_CheckedChanged(object sender, EventArgs e)
        {
            testSettings.CommonSettings.RunDescending = checkBoxRunDescending.Checked;
            OnHasChanged(new PropertyChangedEventArgs("RunDescending"));
        }

        private void checkBoxRejectionLevelOff_CheckedChanged(object sender, EventArgs e)
        {
            testSettings.CommonSettings.RejectionLevelOff = checkBoxRejectionLevelOff.Checked;
            OnHasChanged(new PropertyChangedEventArgs("RejectionLevelOff"));
        }

        private void buttonAuto_Click(object sender, EventArgs e)
        {
            if ((null != e) && (e.GetType() == typeof(MouseEventArgs)))
            {
                if ((e as MouseEventArgs).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            AutoLevels autoLevels = new AutoLevels();
            // The dialog may generate only the remaining capacity; for example, a limit of 20
            // points with 12 levels allows 8.
            autoLevels.Maximum = DpSettingsDefaultValues.MaximumMeasurementPoints - levels.Count;
            DialogResult result = autoLevels.ShowDialog(this);

            if (DialogResult.OK != result)
            {
                return;
            }

            foreach (int l in autoLevels.GeneratedList)
            {
                Level newlevel;
                bool levelAlreadyInList;

                newlevel = new Level();
                newlevel.Value = l;

                levelAlreadyInList = false;

                foreach (Level level in levels)
                {
                    // Generated values already in the list are skipped, so the result has no
                    // duplicates.
                    if (level.Equals(l))
                    {
                        levelAlreadyInList = true;
                        break;
                    }
                }

                if (!levelAlreadyInList)
                {
                    levels.Add(newlevel);
                    // Enables Remove as soon as any level has been added, without waiting for a
                    // selection.
                    buttonRemove.Enabled = true;
                }
            }

            levels.Sort();

            // Refreshes the bound list box after the batch of adds and the sort.
            levels.ResetBindings();
            // Notify about change
            OnHasChanged(new PropertyChangedEventArgs("Levels"));
            UpdateCommonDPSettingsControl();
        }

        protected virtual void OnHasChanged(PropertyChangedEventArgs e)
        {
            // During initializing, nothing below runs: no event, no dirty flag, no write-back.
            if ((null != PropertyChanged) && (!initializing))
            {
                PropertyChanged(this, e);
            }

            if (initializing)
            {
                return;
            }

            IsDirty = true;

            // Advanced values are copied into the settings only while the advanced control reports
            // itself dirty.
            if (advancedFeaturesControl1.IsDirty)
            {
                testSettings.CommonSettings.LevelRelation = advancedFeaturesControl1.Relation;
                testSettings.CommonSettings.FrequencyRatio = advancedFeaturesControl1.Ratio;
                testSettings.CommonSettings.Tolerance = advancedFeaturesControl1.Tolerance;
                testSettings.CommonSettings.DpPressureType = advancedFeaturesControl1.DpPressureType;
            }

            // Check if frequency > max
            if ((e.PropertyName == "Levels") || (e.PropertyName == "Frequency"))
            {
                // Both a new level and a new frequency can change whether the highest level
                // exceeds the frequency's maximum.
                CheckMaximals(sliderFrequency.Value);
            }

            // frequency has changed, so update frequency dependend buttons
            if (e.PropertyName == "Frequency")
            {
                // The common control gets the frequency object only when the frequency itself has
                // changed.
                commonDPSettingsControl1.SetFrequency(testSettings.CommonSettings.Frequency);
            }
        }

        private void CheckMaximals(int sliderValue)
        {
            int[] maximals = DpSettingsDefaultValues.Maximals;

            // Without a table of maximals, the label and tooltip are left unchanged.
            if (null == maximals)
            {
                return;
            }

            if (listBoxLevels.Items.Count > 0)
            {
                // Only the last item is compared, since the list is sorted after each change.
                Level l = (Level)listBoxLevels.Items[listBoxLevels.Items.Count - 1];

                // If the maximum for this frequency is below that level, the label gets a trailing
                // asterisk and a warning tooltip; otherwise the plain text is shown and the
                // tooltip cleared.
                if (GetMaximal(sliderValue) < l.Value)
                {
                    labelFrequencyValue.Text = string.Format(sliderValue + " " + Resources.Hz) + "*";
                    labelFrequencyValue.Invalidate();
                    toolTip1.SetToolTip(labelFrequencyValue, Resources.MaximalsExceededIO);
                    return;
                }
            }

            labelFrequencyValue.Text = string.Format(sliderValue + " " + Resources.Hz);
            labelFrequencyValue.Invalidate();
            toolTip1.SetToolTip(labelFrequencyValue, "");
        }

        /// <summary>
        /// Returns the approriate maximum level regarding the frequency
        /// </summary>
        /// <param name="frequency">frequency for which to return maximum</param>
        /// <returns>maximum based on frequency</returns>
        public static int GetMaximal(int frequency)
        {
            int i;

            // Finds the first frequency at or above the given one; if none is found, i ends at the
            // array length, so Maximals needs one more entry than MaximalFrequencies. For example,
            // with frequencies {1000, 4000}, 2000 gives index 1 and 5000 gives index 2.
            for (i = 0; i < DpSettingsDefaultValues.MaximalFrequencies.Length; i++)
            {
                if (DpSettingsDefaultValues.MaximalFrequencies[i] >= frequency)
                {
                    break;
                }
            }

            return DpSettingsDefaultValues.Maximals[i];
        }

        /// <summary>
        /// Initializes the level text box with 0 and puts the focus.
        /// </summary>
        private void ResetLevelTextBox()
        {
            textBoxLevel.Text = 0.ToString();
            textBoxLevel.Focus();
        }

        /// <summary>
        /// Updates the common DP settings control.
        /// </summary>
        private void UpdateCommonDPSettingsControl()
        {
            commonDPSettingsControl1.SetValues(testSettings);

            // Add is disabled once the count reaches the limit; for example, a limit of 20 and 20
            // levels disables it.
            buttonAdd.Enabled = levels.Count < DpSettingsDefaultValues.MaximumMeasurementPoints;
        }
    }
}
