/*
 * Band selection and confirmation for the TEOAE settings control. Checkbox handlers for the fixed
 * center and half-octave bands add BandItem entries to the sorted lists centerBands and
 * halfOctaveBands and rebuild the UI from that list. When a box is unchecked, they flag the
 * matching FrequencyItemSmall and call RemoveFrequencyItems. The band-method combo chooses which
 * panel fills the bands group box and sets testsettings.BandInformation. OnOK checks the name and
 * band count, then copies each FrequencyItem's line setting into testsettings.TestLineData. Most
 * handlers return early while the initializing flag is set, so loading state in code adds no bands
 * and raises no change events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace ZALNERO.TEOAE.TESettingsUI
{
    using global::TESettingsUI;
    using ZenveNo.UI;
    using TECommon;
    using ZALNERO.TEOAE.TETestData;
    using Extensions;

    /// <summary>
    /// A UserControlthat represents the TEOAE test Settings. To be used in conjunction with Atlas
    /// </summary>
    public partial class TEOAEControl : UserControl, TestControlInterface
    {
        #region checks if specifiel frequency is within limits
        /// <summary>
        /// Parses the text and hands the number to the int overload. A parse failure shows the
        /// invalid-number warning and returns false, even while initializing.
        /// </summary>
        private bool ValidateFrequency(string input, int min, int max)
        {
            int output = 0;
            try
            {
                output = Convert.ToInt32(input);
            }
            catch (Exception)
            {
                TEMessageBox.Show(this, Properties.Resources.String_InvalidNumber, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return ValidateFrequency(output, min, max);
        }

        /// <summary>
        /// Both bounds are inclusive: with min 500 and max 8000, both 500 and 8000 pass but 499
        /// fails. While initializing, the warning is suppressed but the result is still false.
        /// </summary>
        private bool ValidateFrequency(int input, int min, int max)
        {
            if (input < min || input > max)
            {
                String str = String.Format(CultureInfo.InvariantCulture, Properties.Resources.String_InvalidFrequency2, input, min, max);
                if (!initializing)
                {
                    TEMessageBox.Show(this, str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Called when the user hits OK.
        /// </summary>
        /// <returns>True if all is ok</returns>
        /// 
        public bool OnOK()
        {
            // The name must contain at least one non-whitespace character. On failure OnOK returns
            // before TestLineData is touched.
            if (nameOfSelectedTestTextBox.Text.Trim().Length < 1)
            {
                TEMessageBox.Show(this, Properties.Resources.String_SpecifyName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // The number of passes may not exceed the number of frequency items. For example, 3
            // passes with 2 bands is rejected.
            if (numericUpDownNumberOfPasses.Value > flowLayoutPanelFrequency.Controls.Count)
            {
                TEMessageBox.Show(this, Properties.Resources.String_BandCountSmall, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The list is cleared first so that TestLineData ends up holding exactly the panel's
            // items, in panel order.
            testsettings.TestLineData.Clear();
            // The foreach casts every child to FrequencyItem, so a child of any other type would
            // throw InvalidCastException.
            foreach (FrequencyItem control in flowLayoutPanelFrequency.Controls)
            {
                testsettings.TestLineData.Add(control.testLineSetting);                
            }

            return true;
        }

        /// <summary>
        /// Gets or sets the tab index of the subcontrol
        /// </summary>
        int global::TESettingsUI.TestControlInterface.TabIndex
        {
            // The interface's TabIndex maps to the selected page of the Test tab control, not to
            // the control's focus order.
            get
            {
                return Test.SelectedIndex;
            }
            set
            {
                Test.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Gets whether the number of bands is within the limit of the handheld unit.
        /// </summary>

        public bool IsHHUCompatible
        {
            // The getter is recomputed from the panel count on every read. A value given to the
            // setter is stored in isHHUCompatible, which this getter does not read.
            get
            {
                if (flowLayoutPanelFrequency.Controls.Count > TEConstants.HHUBandLimit)
                {
                    return false;
                }
                return true;
            }
            set
            {
                isHHUCompatible = value;
            }
        }

        /// <summary>
        /// Gets whether the current settings are valid
        /// </summary>
        public bool IsValid
        {
            // Valid as soon as at least one item exists in flowLayoutPanelSmall.
            get { return (flowLayoutPanelSmall.Controls.Count > 0); }
        }

        /// <summary>
        /// Returns a fixed 10000 when durations are in seconds, otherwise the slider's current
        /// value.
        /// </summary>
        private int GetSweepLimit()
        {
            if (testsettings.DurationAsSeconds)
                return 10000;
            return sliderMaxDurationSweep.Value;
        }

        /// <summary>
        /// Updates UI from center -> custom when the user changes the UI dropdown
        /// </summary>
        private void comboBoxBandMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This flag lets code change the selection without triggering a rebuild.
            if (disregardBandComboChange) return;
            // Clearing removes every child, so the combo is re-added immediately and the chosen
            // panel is added after it.
            groupBoxBands.Controls.Clear();
            groupBoxBands.Controls.Add(comboBoxBandMethod);
            panelCenter.Visible = false;
            panelHalfOctave.Visible = false;
            panelCostum.Visible = false;

            // Index 0 selects center bands and index 1 selects custom bands. Any other index
            // leaves all three panels hidden and BandInformation unchanged.
            if (comboBoxBandMethod.SelectedIndex == 0)
            {
                panelCenter.Visible = true;
                groupBoxBands.Controls.Add(panelCenter);
                panelCenter.Dock = DockStyle.Fill;
                testsettings.BandInformation = TECommon.BandInformation.CENTER;
                UpdateUIFromCustomList(centerBands);
            }
            else if (comboBoxBandMethod.SelectedIndex == 1)
            {
                panelCostum.Visible = true;
                groupBoxBands.Controls.Add(panelCostum);
                panelCostum.Dock = DockStyle.Fill;
                this.buttonCostumAdd.Focus();
                testsettings.BandInformation = TECommon.BandInformation.USER;
                UpdateUIFromCustomList(costumBands);
            }
            // The license is rechecked after the panel and band list have been switched.
            ValidateLicense();
        }

        #region Keydown event handlers

        private void textBoxFrequency2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter)
            {
                // Enter behaves like the Add button, which is called with null arguments. Focus
                // then returns to the text box for the next entry.
                buttonAdd_Click(null, null);
                textBoxFrequency2.Focus();
            }
        }

        private void textBoxFrequency_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter)
            {
                buttonAdd_Click(null, null);
                textBoxFrequency.Focus();
            }
        }

        #endregion
        #region Center

        /// <summary>
        /// Add a center frequency band to the flowlayoutpanelfrequency group of controls, with a line setting
        /// </summary>
        /// <param name="lineSetting"></param>
        private void AddCenter(TestLineSetting lineSetting)
        {
            // Copies the line setting's frequencies, SNR and mandatory flag into a BandItem so it
            // takes the same path as bands added in the UI.
            BandItem band = new BandItem
            {
                center = lineSetting.CenterFrequency,
                start = lineSetting.StartFrequency,
                exactstart = lineSetting.ExactStartFrequency,
                end = lineSetting.EndFrequency,
                exactend = lineSetting.ExactEndFrequency,
                snr = lineSetting.MinSNR,
                mandatory = lineSetting.Mandatory
            };
            AddCenter(band);
        }

        /// <summary>
        /// Add a center frequency band to the flowlayoutpanelfrequency group of controls
        /// </summary>
        /// <param name="band"></param>
        private void AddCenter(BandItem band)
        {
            // The list is sorted after every add, so the UI rebuilt from it shows bands in
            // BandItem's sort order.
            centerBands.Add(band);
            centerBands.Sort();
            UpdateUIFromCustomList(centerBands);
        }
        private void AddHalfOctave(int start, int end, int exactstart, int exactend, int snr, bool mandatory, bool update)
        {
            // The band is rejected when its largest overlap with the existing half-octave bands
            // reaches MaxBandOverlap. In that case the warning shows the nominal range and the
            // list stays unchanged.
            double overlap = GetMaxOverlap(halfOctaveBands, start, end);
            if (overlap >= TECommon.TEConstants.MaxBandOverlap)
            {
                string bs = "(" + start + Properties.Resources.String_Hz + " - " + end + Properties.Resources.String_Hz + ")";
                string str = string.Format(CultureInfo.InvariantCulture, Properties.Resources.String_OverlapWarning, bs);
                TEMessageBox.Show(this, str, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            halfOctaveBands.Add(new BandItem(start, end, exactstart, exactend, 0, snr, mandatory, BandInformation.USER));
            halfOctaveBands.Sort();
            // Passing update as false lets a caller add several bands and rebuild the UI once at
            // the end.
            if (update)
                UpdateUIFromCustomList(halfOctaveBands);
        }

        /// <summary>
        /// Handles the adding and removing of the fixed center frequency bands.
        /// </summary>
        private void checkBoxCenter1000_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxCenter_CheckedChanged(sender, 1000);
        }

        private void checkBoxCenter1500_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxCenter_CheckedChanged(sender, 1500);
        }

        private void checkBoxCenter2000_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxCenter_CheckedChanged(sender, 2000);
        }

        private void checkBoxCenter3000_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxCenter_CheckedChanged(sender, 3000);
        }

        private void checkBoxCenter4000_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxCenter_CheckedChanged(sender, 4000);
        }

        private void checkBoxCenter5600_CheckedChanged(object sender, EventArgs e)
        {
            // The 5600 checkbox passes 5660, so its tag becomes "Center5660" and the license check
            // below tests for 5660.
            checkBoxCenter_CheckedChanged(sender, 5660);
        }
        private void checkBoxCenter_CheckedChanged(object sender, int frequency)
        {
            // Ignored while initializing so that setting checkboxes from stored settings does not
            // add duplicate bands.
            if (initializing) return;

            System.Windows.Forms.CheckBox c = (System.Windows.Forms.CheckBox)sender;
            if (c.Checked)
            {
                // Checking a box adds the default band for that frequency from
                // GetDefaultCenterBand.
                AddCenter(GetDefaultCenterBand(frequency));
            }
            else
            {
                // On uncheck, the small item whose tag matches is marked Checked before
                // RemoveFrequencyItems is called.
                foreach (FrequencyItemSmall item in flowLayoutPanelSmall.Controls)
                {
                    // The tag is formed from the frequency, for example 1000 gives "Center1000".
                    string tag = "Center" + frequency;
                    if (item.Tag.Equals(tag))
                    {
                        item.Checked = true;
                        // When the 5660 band is removed under a license with MaxFrequency below
                        // 6730, the visible checkbox is disabled and its error text cleared, so it
                        // cannot be checked again.
                        if (frequency == 5660 && license.MaxFrequency < 6730 && checkBoxCenter5600.Visible)
                        {
                            checkBoxCenter5600.Enabled = false;
                            errorProviderLicense.SetError(checkBoxCenter5600, "");
                        }
                    }
                }
                RemoveFrequencyItems(null, null);
            }
            // The change notification is raised for both adding and removing.
            OnHasChanged(new PropertyChangedEventArgs("CenterFrequencyChange"));
        }
        #endregion
        #region Half octave
        private void checkBoxHO500_CheckedChanged(object sender, EventArgs e)
        {
            // Each half-octave handler passes the nominal start and end, then the exact start and
            // end. For example, 1000 to 1410 is nominal and 1000 to 1413 is exact.
            checkBoxHalfOctave_CheckedChanged(sender, 500, 710, 501, 708);
        }
        private void checkBoxHO710_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxHalfOctave_CheckedChanged(sender, 710, 1000, 708, 1000);
        }
        private void checkBoxHO1000_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxHalfOctave_CheckedChanged(sender, 1000, 1410, 1000, 1413);
        }
        private void checkBoxHO1410_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxHalfOctave_CheckedChanged(sender, 1410, 2000, 1413, 1995);
        }
        private void checkBoxHO2000_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxHalfOctave_CheckedChanged(sender, 2000, 2820, 1995, 2818);
        }
        private void checkBoxHO2820_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxHalfOctave_CheckedChanged(sender, 2820, 4000, 2818, 3981);
        }

        private void checkBoxHalfOctave_CheckedChanged(object sender, int start, int end, int exactstart, int exactend)
        {
            if (initializing)
                return;
            System.Windows.Forms.CheckBox c = (System.Windows.Forms.CheckBox)sender;
            if (c.Checked)
            {
                // Adds the band with SNR 6, not mandatory, and rebuilds the UI immediately.
                AddHalfOctave(start, end, exactstart, exactend, 6, false, true);
            }
            else
            {
                foreach (FrequencyItemSmall item in flowLayoutPanelSmall.Controls)
                {
                    // The tag uses the nominal start, for example "HalfOctave710", which must
                    // match the tag given to the small item.
                    string tag = "HalfOctave" + start;
                    if (item.Tag.Equals(tag))
                    {
                        item.Checked = true;
                    }
                }
                RemoveFrequencyItems(null, null);
            }

            OnHasChanged(new PropertyChangedEventArgs("HalfOctaveFrequencyChange"));
        }


        #endregion

        private void checkBoxAutorun_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while initializing so that loading AutoRun does not raise a change event.
            if (initializing) return;
            System.Windows.Forms.CheckBox c = (System.Windows.Forms.CheckBox)sender;
            testsettings.AutoRun = c.Checked;
            OnHasChanged(new PropertyChangedEventArgs("AutoRunChange"));
        }

        private void SetClickRate()
        {
            // Uses floating-point division: an end value of 20 gives 500.0, and 0 gives infinity
            // rather than an exception.
            double clickrate = 10000.0 / setupScrollBarRecordingWindowsEnd.Value;
            labelClickrate.Text = clickrate.ToString(1) + " " + Properties.Resources.String_ClickRateUnit;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, then the base class
            // finishes cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
