/*
 * Shows one set of percentile analysis data in two graph controls: one for raw or ordered data,
 * one for percent versus dB. The data is handed to both controls in the constructor. The frequency
 * combo box, the graph type radio buttons and the reference/measurement radio buttons then push
 * their selections into both controls, and each change refreshes the graph titles with the
 * selected frequency.
 */
using System;
using System.Windows.Forms;
using ZenveNo.UI;

namespace ZenveNo.HitRemCommon.PercentileAnalysis.UI
{
    public partial class PercentileAnalysisRawDataForm : GradientForm
    {
        /// <summary>
        /// Kept so the frequency list can be built from the data; stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private PercentileAnalysisData percentileAnalysisData;

        #region Constructor

        public PercentileAnalysisRawDataForm()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="percentileAnalysisData"></param>
        public PercentileAnalysisRawDataForm(PercentileAnalysisData percentileAnalysisData)
        {
            this.InitializeComponent();

            // Both graph controls get the data before any frequency or flag is set on them.
            this.percentileAnalysisRawDataUserControl.PercentileAnalysisData = percentileAnalysisData;
            this.percentileAnalysisRawDataUserControlPercentVsdB.PercentileAnalysisData = percentileAnalysisData;

            this.percentileAnalysisData = percentileAnalysisData;

            // Setting SelectedIndex here raises ComboBoxFrequencySelectedIndexChanged, so the
            // first frequency reaches both controls before the form is shown.
            this.InitializeFrequencyComboBox();
            // Called directly to apply the designer's default choice (percent vs dB checked), so
            // only that control is visible and docked at start.
            this.RadioButtonCheckedChanged(null, null);

        }
        #endregion

        #region Frequency

        /// <summary>
        /// Initialize the frequency combo box.
        /// </summary>
        void InitializeFrequencyComboBox()
        {
            // Add all the frequencies to the combo box.
            double[] frequencies = this.percentileAnalysisData.AvailableFrequencies;
            foreach (double frequency in frequencies)
            {
                // Frequencies are truncated to whole numbers for display, e.g. 1032.5 becomes
                // "1032", and later parsed back as that integer.
                this.comboBoxFrequency.Items.Add(((int)frequency).ToString());
            }

            // Preferred frequency is 1000.
            int defaultFrequencyIndex = this.comboBoxFrequency.FindString("1000");
            // FindString matches the start of an item's text. If "1000" is absent, "1032" is tried
            // next, then the first item.
            if (defaultFrequencyIndex == -1)
            {
                defaultFrequencyIndex = this.comboBoxFrequency.FindString("1032");
            }
            if (defaultFrequencyIndex == -1)
            {
                defaultFrequencyIndex = 0;
            } 
           
            this.comboBoxFrequency.SelectedIndex = defaultFrequencyIndex; // Assigns 0 if no prefered is found.

            this.UpdateFrequencylabel();
        }

        /// <summary>
        /// SelectionIndexChanged event for the frequency dropdown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxFrequencySelectedIndexChanged(object sender, EventArgs e)
        {
            // The item text is converted back to an int and sent to both controls, so they always
            // show the same frequency.
            String selection = this.comboBoxFrequency.SelectedItem.ToString();
            this.percentileAnalysisRawDataUserControl.Frequency = Convert.ToInt32(selection);
            this.percentileAnalysisRawDataUserControlPercentVsdB.Frequency = Convert.ToInt32(selection);

            this.UpdateFrequencylabel();
        }

        /// <summary>
        /// Updates the frequency title of all the plotter user controls.
        /// </summary>
        private void UpdateFrequencylabel()
        {
            // Re-queues itself on the form's UI thread when called from another thread, because it
            // touches controls.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => { this.UpdateFrequencylabel(); })); 
                return;
            }

            String selection = "";

            // With nothing selected, the titles are left unchanged.
            if (this.comboBoxFrequency.SelectedItem != null)
            {
                selection = this.comboBoxFrequency.SelectedItem.ToString();
                this.percentileAnalysisRawDataUserControl.SetTitle(selection);
                this.percentileAnalysisRawDataUserControlPercentVsdB.SetTitle(selection);
            }
        }

        #endregion Frequency

        #region RadioButtonEvents
        /// <summary>
        /// Shared by all three graph type buttons; it runs for both the button being unchecked and
        /// the one being checked, and each run gives the same result for the final state.
        /// </summary>
        private void RadioButtonCheckedChanged(object sender, EventArgs e)
        {
            // Raw and ordered data use the same control; ShowRawData chooses between them.
            // Otherwise the percent vs dB control is shown.
            if (this.radioButtonRawData.Checked || this.radioButtonOrderedData.Checked)
            {
                this.percentileAnalysisRawDataUserControl.ShowRawData = this.radioButtonRawData.Checked;
                this.percentileAnalysisRawDataUserControl.Visible = true;
                this.percentileAnalysisRawDataUserControl.Dock = DockStyle.Fill;
                this.percentileAnalysisRawDataUserControlPercentVsdB.Visible = false;
            }
            else
            {
                this.percentileAnalysisRawDataUserControl.Visible = false;
                this.percentileAnalysisRawDataUserControlPercentVsdB.Dock = DockStyle.Fill;
                this.percentileAnalysisRawDataUserControlPercentVsdB.Visible = true;
            }
            UpdateFrequencylabel();
        }

        /// <summary>
        /// Both controls get the same reference flag, so switching graph type keeps the reference
        /// or measurement choice.
        /// </summary>
        private void RadioButtonAidedUnaidedCheckedChanged(object sender, EventArgs e)
        {
            this.percentileAnalysisRawDataUserControl.ShowReference = this.radioButtonReference.Checked;
            this.percentileAnalysisRawDataUserControlPercentVsdB.ShowReference = this.radioButtonReference.Checked;
            this.UpdateFrequencylabel();
        }
        #endregion

        private void PercentileAnalysisRawDataForm_Load(object sender, EventArgs e)
        {

        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
