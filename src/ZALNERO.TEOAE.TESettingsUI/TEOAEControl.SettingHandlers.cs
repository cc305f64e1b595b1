using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

using ZALNERO.TEOAE.TECommon;
using TESettingsUI;
using ZALNERO.TEOAE.TETestData;
using ZenveNo.UI;
namespace ZALNERO.TEOAE.TESettingsUI
{
    /// <summary>
    /// User control used for TEOAE parameter settings and license handling.
    /// </summary>
    public partial class TEOAEControl : UserControl, TestControlInterface
    {
        #region Rejection level
        void sliderRejectionLevel_ValueChanged(object sender, EventArgs e)
        {
            testsettings.MaxNoiseLevel = sliderNoiseLevel.Value;
            labelNoise.Text = sliderNoiseLevel.Value.ToString(CultureInfo.InvariantCulture) + " " +
                                TEOAE.TESettingsUI.Properties.Resources.String_dBSPL;

            OnHasChanged(new PropertyChangedEventArgs("RejectionLevel"));
        }
        #endregion

        #region Hi Pass CutOff 
        void sliderHiPass_ValueChanged(object sender, EventArgs e)
        {
            // Rounds the slider value to the nearest multiple of 50 Hz, with a remainder of
            // exactly 25 rounding down. For example, 1237 gives mod 37 and base 1200, so the
            // result is 1250, while 1225 stays at 1200.
            int mod = sliderHiPass.Value % 50;
            double d = 1 * (double)sliderHiPass.Value / 50;
            int cutOff = (int)(d) * 50;

            if (mod > 25)
                cutOff += 50;

            // The rounded value is stored and shown, but the slider itself keeps its raw position.
            testsettings.HiPassCutOff = cutOff;

            labelHiPass.Text = cutOff.ToString(CultureInfo.InvariantCulture) + " " +
                                    TEOAE.TESettingsUI.Properties.Resources.String_Hz;

            OnHasChanged(new PropertyChangedEventArgs("HiPassCutOff"));
        }
        #endregion

        #region Pressure tolerance
        void sliderPressureTolerance_ValueChanged(object sender, EventArgs e)
        {
            labelPressureTolerance.Text = sliderPressureTolerance.Value.ToString(CultureInfo.InvariantCulture) + " " +
                                            TEOAE.TESettingsUI.Properties.Resources.String_daPa;
            testsettings.PressureTolerance = sliderPressureTolerance.Value;

            OnHasChanged(new PropertyChangedEventArgs("PressureTolerance"));
        }
        #endregion

        #region Custom bands edit methods

        /// <summary>
        /// Add a new test band
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void buttonAdd_Click(object sender, EventArgs e)
        {
            // A click raised from code or the keyboard arrives without MouseEventArgs and always
            // proceeds. Only a mouse click with a button other than the left one is ignored.
            if (e != null && e.GetType() == typeof(MouseEventArgs)) //check if it was a right click, ignore if it was
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;
            if (!ValidateFrequency(textBoxFrequency.Text, license.MinFrequency, license.MaxFrequency))
                return;
            if (!ValidateFrequency(textBoxFrequency2.Text, license.MinFrequency, license.MaxFrequency))
                return;

            // Both texts have already passed ValidateFrequency against the license range.
            // Convert.ToInt16 still throws on values outside the Int16 range.
            int startFreq = Convert.ToInt16(textBoxFrequency.Text);
            int endFreq = Convert.ToInt16(textBoxFrequency2.Text);
            int range = endFreq - startFreq;

            // Equal start and end are rejected too, so every band has a positive width.
            if (startFreq >= endFreq)
            {
                TEMessageBox.Show(this, TESettingsUI.Properties.Resources.String_FirstFrequencyLowest, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Bands may overlap, but only by less than TEConstants.MaxBandOverlap, measured as a
            // resolution by GetMaxOverlap.
            if (GetMaxOverlap(costumBands, startFreq, endFreq) >= TEOAE.TECommon.TEConstants.MaxBandOverlap)
            {
                string st = "(" + startFreq + TESettingsUI.Properties.Resources.String_Hz +
                            " - " + endFreq + TESettingsUI.Properties.Resources.String_Hz + ")";
                string output = String.Format(CultureInfo.InvariantCulture, TESettingsUI.Properties.Resources.String_OverlapWarning, st);
                TEMessageBox.Show(this, output, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Custom bands use the typed limits as both the plain and the exact range.
            costumBands.Add(new BandItem(startFreq, endFreq, startFreq, endFreq, 0, 6, false, BandInformation.USER));
            // Sorting keeps custom bands in list order, so the index x in RemoveFrequencyItems
            // matches the panel order.
            costumBands.Sort();

            // The next band is proposed to start at this band's end and keep the same width. For
            // example, 1000-1500 proposes 1500-2000.
            textBoxFrequency.Text = endFreq.ToString(CultureInfo.InvariantCulture);
            textBoxFrequency2.Text = (endFreq + range).ToString(CultureInfo.InvariantCulture);

            UpdateUIFromCustomList(costumBands);

            // The proposal is replaced here, leaving only the start filled in.
            textBoxFrequency.Text = endFreq.ToString(CultureInfo.InvariantCulture);
            textBoxFrequency2.Text = "";

            ValidateLicense();
        }

        private void textBoxFrequency_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Update the UI from the list. Can also be used to clear the UI comp
        /// </summary>
        /// <param name="freqs">List of band options</param>
        private void UpdateUIFromCustomList(List<BandItem> freqs)
        {
            // While initializing, neither the list nor the controls are rebuilt, so
            // testsettings.TestLineData keeps its loaded content.
            if (initializing)
                return;

            ClearLineControls();
            // The test lines are rebuilt from the list in full, so the list is the only source of
            // the band setup.
            testsettings.TestLineData.Clear();

            for (int i = 0; i < freqs.Count; i++)
            {
                TestLineSetting tls = new TestLineSetting();

                tls.StartFrequency = freqs[i].start;
                tls.EndFrequency = freqs[i].end;
                tls.CenterFrequency = freqs[i].center;
                tls.MinSNR = freqs[i].snr;
                tls.Mandatory = freqs[i].mandatory;

                // The setting is added before its exact limits are set, so it must stay the same
                // object that the next lines change.
                testsettings.TestLineData.Add(tls);

                // Exact limits are used only when both are positive. Otherwise the plain start and
                // end stand in for them.
                if (freqs[i].exactstart > 0 && freqs[i].exactend > 0)
                {
                    tls.ExactStartFrequency = freqs[i].exactstart;
                    tls.ExactEndFrequency = freqs[i].exactend;
                }
                else
                {
                    tls.ExactStartFrequency = freqs[i].start;
                    tls.ExactEndFrequency = freqs[i].end;
                }
                AddFrequencyItem(tls, testsettings.BandInformation);
            }

            // Scrolling is shown only for more than three bands.
            if (freqs.Count > 3)
            {
                flowLayoutPanelFrequency.VerticalScroll.Enabled = true;
                flowLayoutPanelFrequency.VerticalScroll.Visible = true;
            }
            else
            {
                flowLayoutPanelFrequency.VerticalScroll.Enabled = false;
                flowLayoutPanelFrequency.VerticalScroll.Visible = false;
            }

            flowLayoutPanelFrequency.Enabled = true;

            // The number of passes needed can never exceed the number of bands. With no bands the
            // maximum is left as it was.
            if (flowLayoutPanelFrequency.Controls.Count > 0)
                numericUpDownNumberOfPasses.Maximum = (decimal)Math.Max(flowLayoutPanelFrequency.Controls.Count, 1);

        }

        /// <summary>
        /// Add a frequency band item to the list
        /// </summary>
        /// <param name="tls">Testline object</param>
        /// <param name="bi">Bandinformation-enum</param>
        private void AddFrequencyItem(TestLineSetting tls, BandInformation bi)
        {
            // The index of the new item is its position in the small panel, so both panels must be
            // filled in step and in list order.
            FrequencyItem myFreqItem = new FrequencyItem(flowLayoutPanelSmall.Controls.Count, tls);
            myFreqItem.onMandatoryChanged += new FrequencyItem.OnMandatoryChanged(item_onMandatoryChanged);
            myFreqItem.onSNRChanged += new FrequencyItem.OnSNRChanged(item_onSNRChanged);
            myFreqItem.onCheckedChanged += new FrequencyItem.OnCheckedChanged(item_onCheckedChanged);

            FrequencyItemSmall myFreqItemSmall = new FrequencyItemSmall(flowLayoutPanelSmall.Controls.Count, tls, bi);

            // Bands outside the licensed frequency range are still added, but both items are
            // marked as unlicensed.
            if (tls.StartFrequency<license.MinFrequency || tls.EndFrequency>license.MaxFrequency)
            {
                myFreqItem.Licensed = false;
                myFreqItemSmall.Licensed = false;
            }

            // The clear and delete buttons are enabled only when the first band arrives.
            // ClearLineControls disables them again.
            if (flowLayoutPanelSmall.Controls.Count == 0) //the first item added
            {
                // clear the tooltip of the band method comboBox
                toolTip1.SetToolTip(comboBoxBandMethod, "");
                buttonCustomClear.Enabled = true;
                buttonCostumDel.Enabled = true;

            }

            flowLayoutPanelSmall.Controls.Add(myFreqItemSmall);
            flowLayoutPanelFrequency.Controls.Add(myFreqItem);

            OnHasChanged(new PropertyChangedEventArgs("Band added"));
        }

        /// <summary>
        /// Remove selected items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveFrequencyItems(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs)) //check if it was a right click, ignore if it was
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;
            int count = 0;
            int x = 0;

            // x is the list index of the current control. It is stepped back after each RemoveAt,
            // so later controls still map to the right list entry. This relies on the panel and
            // the list having the same order.
            foreach (FrequencyItemSmall frq in flowLayoutPanelSmall.Controls)
            {
                if (frq.Checked)
                {
                    if (testsettings.BandInformation == BandInformation.USER)
                        costumBands.RemoveAt(x--);
                    if (testsettings.BandInformation == BandInformation.THIRDOCTAVE)
                        centerBands.RemoveAt(x--);
                    if (testsettings.BandInformation == BandInformation.HALFOCTAVE)
                        halfOctaveBands.RemoveAt(x--);
                }
                else
                    count++;
                x++;
            }

            if (testsettings.BandInformation == BandInformation.USER)
                UpdateUIFromCustomList(costumBands);
            if (testsettings.BandInformation == BandInformation.THIRDOCTAVE)
                UpdateUIFromCustomList(centerBands);
            if (testsettings.BandInformation == BandInformation.HALFOCTAVE)
                UpdateUIFromCustomList(halfOctaveBands);
            // count holds the bands left unchecked. When none are left, all license errors and the
            // selection are reset.
            if (count == 0)
            {
                errorProviderLicense.SetError(nameOfSelectedTestTextBox, "");
                errorProviderLicense.SetError(checkBoxMeasureAtAmbientPressure, "");
                errorProviderLicense.SetError(labelSBandFrequency, "");
                errorProviderLicense.SetError(textBoxFrequency, "");
                errorProviderLicense.SetError(radioButtonAdvancedView, "");
                errorProviderLicense.SetError(checkBoxMeasureAtAmbientPressure, "");
                selectedFrequencyItems.Clear();
                buttonCustomClear.Enabled = false;
            }

            ValidateLicense();
        }

        /// <summary>
        /// Remove all the test lines ie. clear the UI and the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void buttonClear_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs)) //check if it was a right click, ignore if it was
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                    return;

            //Clear errorporoviders
            errorProviderLicense.SetError(nameOfSelectedTestTextBox, "");
            errorProviderLicense.SetError(checkBoxMeasureAtAmbientPressure, "");
            errorProviderLicense.SetError(labelSBandFrequency, "");
            errorProviderLicense.SetError(textBoxFrequency, "");
            errorProviderLicense.SetError(radioButtonAdvancedView, "");
            errorProviderLicense.SetError(checkBoxMeasureAtAmbientPressure, "");

            // Only the custom list is emptied, even when another band method is active.
            costumBands.Clear();
            ClearLineControls();
            UpdateUIFromCustomList(costumBands);
            selectedFrequencyItems.Clear();
            buttonCustomClear.Enabled = false;
            ValidateLicense();
        }

        #endregion

        private void sItem_onLabelChanged(int index, string txt)
        {
            // Keeps the large panel's label in step with the small panel at the same index. Both
            // panels must hold the same number of items.
            flowLayoutPanelFrequency.Controls[index].Text = txt;
        }

        /// <summary>
        /// Triggered if the label of a FrequencyItem has been changed
        /// </summary>
        /// <param name="index">Line Index</param>
        /// <param name="txt">New label text</param>
        private void item_onLabelChanged(int index, string txt)
        {
            flowLayoutPanelSmall.Controls[index].Text = txt;
        }

        private void item_onCheckedChanged()
        {
            // Rebuilds the selection from the check states, stored as panel indexes.
            buttonCustomClear.Enabled = false;
            selectedFrequencyItems.Clear();
            int count = 0;
            foreach (FrequencyItem frq in flowLayoutPanelFrequency.Controls)
            {
                if (frq.Checked)
                    selectedFrequencyItems.Add(count);
                count++;
            }
            if (selectedFrequencyItems.Count > 0)
                buttonCustomClear.Enabled = true;
        }

        /// <summary>
        /// Sets the new SNR value for all selected bands.
        /// </summary>
        /// <param name="snr">New SNR value.</param>
        void item_onSNRChanged(int snr)
        {
            // A changed SNR value is copied to every checked band, so one edit can set several
            // bands.
            foreach (FrequencyItem frq in flowLayoutPanelFrequency.Controls)
                if (frq.Checked)
                    frq.MinSNR = snr;

            OnHasChanged(new PropertyChangedEventArgs("itemSNR"));
        }

        /// <summary>
        /// Sets the new mandatory value for all selected bands.
        /// </summary>
        /// <param name="mandatory">New mandatory value.</param>
        void item_onMandatoryChanged(bool mandatory)
        {
            foreach (FrequencyItem frq in flowLayoutPanelFrequency.Controls)
                if (frq.Checked)
                    frq.Mandatory = mandatory;

            OnHasChanged(new PropertyChangedEventArgs("itemMandatory"));
        }

        /// <summary>
        /// Clear all testline controls
        /// </summary>
        private void ClearLineControls()
        {
            // Handlers are detached before the controls are removed, so removed items no longer
            // reach this control.
            foreach (FrequencyItem frq in flowLayoutPanelFrequency.Controls)
            {
                frq.onMandatoryChanged -= new FrequencyItem.OnMandatoryChanged(item_onMandatoryChanged);
                frq.onSNRChanged -= new FrequencyItem.OnSNRChanged(item_onSNRChanged);
                frq.onCheckedChanged -= new FrequencyItem.OnCheckedChanged(item_onCheckedChanged);
            }

            // The scroll position is reset before clearing, so the rebuilt list starts at the top.
            flowLayoutPanelFrequency.VerticalScroll.Value = 0;
            flowLayoutPanelFrequency.Controls.Clear();
            flowLayoutPanelSmall.VerticalScroll.Value = 0;
            flowLayoutPanelSmall.Controls.Clear();

            OnHasChanged(new PropertyChangedEventArgs("Bands cleared"));
            buttonCustomClear.Enabled = false;
            buttonCostumDel.Enabled = false;
        }

        /// <summary>
        /// Check if all items should be checked or unchecked.
        /// </summary>
        /// <param name="sender">A checkbox.</param>
        /// <param name="e">Event arguments.</param>
        void checkBoxSelected_Click(object sender, EventArgs e)
        {
            // updatingCheckbox is set while the check state is changed from code, to keep that
            // change from toggling all items.
            if (updatingCheckbox) return; //do not allow the event to modify the check states if the state wasn't changed directly by the user
            Checked = !Checked;
            checkBoxSelected.Checked = Checked;

            // Loop through all items and set them to selected
            foreach (FrequencyItem frq in flowLayoutPanelFrequency.Controls)
            {
                frq.Checked = Checked;
            }
        }

        #region Test Name

        private void nameOfSelectedTestTextBox_TextChanged(object sender, EventArgs e)
        {
            testsettings.Name = nameOfSelectedTestTextBox.Text;
            if (this.onProtocolNameChanged != null)
                this.onProtocolNameChanged(testsettings.Name);
            OnHasChanged(new PropertyChangedEventArgs("Name"));
        }
        #endregion

        #region Recording window settings

        /// <summary>
        /// Handles settings changes for the ScrollBar -> Recording parameters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void setupScrollBarRecordingWindowsStart_ValueChanged(object sender, EventArgs e)
        {
            if (initializing)
                return;
            // Recording start may not pass the reproducibility start. The reproducibility window
            // has to lie within the recording window.
            if (setupScrollBarRecordingWindowsStart.Value > setupScrollBarWaveReproducabilityStart.Value) //Max largest value for t0 is the Wave reproducability t0
                setupScrollBarRecordingWindowsStart.Value = setupScrollBarWaveReproducabilityStart.Value;

            // Scrollbar units are tenths of a millisecond, so the minimum range is multiplied by
            // 10. For example, with a minimum of 2 ms and an end at 120, the start is held at 100
            // or below.
            if (setupScrollBarRecordingWindowsEnd.Value - setupScrollBarRecordingWindowsStart.Value < TEConstants.MinRecordingWindowRange * 10) //scrollbar values are 10 times the value in ms
                setupScrollBarRecordingWindowsStart.Value = (int)(setupScrollBarRecordingWindowsEnd.Value - 10 * TEConstants.MinRecordingWindowRange);
            // Setting .Value above can raise this handler again. Each run only stores and shows
            // the clamped value.
            testsettings.RecordingWindowStart = (double)setupScrollBarRecordingWindowsStart.Value / 10;
            labelRecord.Text = string.Format(CultureInfo.InvariantCulture, "{0:0.0} - {1:0.0} ms",
                testsettings.RecordingWindowStart, testsettings.RecordingWindowEnd);
            OnHasChanged(new PropertyChangedEventArgs("RecordingWindowStart"));
        }

        /// <summary>
        /// Handles settings changes for the ScrollBar -> Recording parameters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void setupScrollBarRecordingWindowsEnd_ValueChanged(object sender, EventArgs e)
        {
            if (initializing)
                return;
            // Recording end may not fall below the reproducibility end.
            if (setupScrollBarRecordingWindowsEnd.Value < setupScrollBarWaveReproducabilityEnd.Value) //Must be largest than wR t1
                setupScrollBarRecordingWindowsEnd.Value = setupScrollBarWaveReproducabilityEnd.Value;

            if (setupScrollBarRecordingWindowsEnd.Value - setupScrollBarRecordingWindowsStart.Value < TEConstants.MinRecordingWindowRange * 10)
                setupScrollBarRecordingWindowsEnd.Value = (int)(setupScrollBarRecordingWindowsStart.Value + 10 * TEConstants.MinRecordingWindowRange);
            testsettings.RecordingWindowEnd = (double)setupScrollBarRecordingWindowsEnd.Value / 10;
            labelRecord.Text = string.Format(CultureInfo.InvariantCulture, "{0:0.0} - {1:0.0} ms",
                testsettings.RecordingWindowStart, testsettings.RecordingWindowEnd);
            // Only a change of the recording end updates the click rate.
            SetClickRate();
            OnHasChanged(new PropertyChangedEventArgs("RecordingWindowEnd"));
        }

        private void setupScrollBarWaveReproducabilityStart_ValueChanged(object sender, EventArgs e)
        {
            if (initializing)
                return;
            // The reproducibility window is kept at least one unit, 0.1 ms, wide and starts no
            // earlier than the recording start.
            if (setupScrollBarWaveReproducabilityStart.Value > setupScrollBarWaveReproducabilityEnd.Value - 1) // Must be smaller than end
                setupScrollBarWaveReproducabilityStart.Value = setupScrollBarWaveReproducabilityEnd.Value - 1;
            if (setupScrollBarWaveReproducabilityStart.Value < setupScrollBarRecordingWindowsStart.Value)
                setupScrollBarWaveReproducabilityStart.Value = setupScrollBarRecordingWindowsStart.Value;
            testsettings.WaveReproducabilityStart = (double)setupScrollBarWaveReproducabilityStart.Value / 10;
            labelWaveRep.Text = string.Format(CultureInfo.InvariantCulture, "{0:0.0} - {1:0.0} ms",
                testsettings.WaveReproducabilityStart, testsettings.WaveReproducabilityEnd);
            OnHasChanged(new PropertyChangedEventArgs("WaveReproducabilityStart"));
        }

        /// <summary>
        /// The wave reproducability window which must always fall within the recording window
        /// </summary>
        /// <param name="sender">Scrollbar</param>
        /// <param name="e">Argument</param>
        private void setupScrollBarWaveReproducabilityEnd_ValueChanged(object sender, EventArgs e)
        {
            if (initializing)
                return;
            // The reproducibility end is clamped to the recording end first, then pushed above
            // start + 1. The second rule wins when they conflict.
            if (setupScrollBarWaveReproducabilityEnd.Value > setupScrollBarRecordingWindowsEnd.Value)
                setupScrollBarWaveReproducabilityEnd.Value = setupScrollBarRecordingWindowsEnd.Value;
            if (setupScrollBarWaveReproducabilityEnd.Value < setupScrollBarWaveReproducabilityStart.Value + 1)//Must be larger than start
                setupScrollBarWaveReproducabilityEnd.Value = setupScrollBarWaveReproducabilityStart.Value + 1;
            testsettings.WaveReproducabilityEnd = (double)setupScrollBarWaveReproducabilityEnd.Value / 10;
            labelWaveRep.Text = string.Format(CultureInfo.InvariantCulture, "{0:0.0} - {1:0.0} ms",
                testsettings.WaveReproducabilityStart, testsettings.WaveReproducabilityEnd);
            OnHasChanged(new PropertyChangedEventArgs("WaveReproducabilityEnd"));
        }
        #endregion

        #region Noise rejection
        /// <summary>
        /// Check if Noise rejection is checked and force check for noise level
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void checkBoxRejection_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxRejection.Checked)
            {
                // A checked box turns noise rejection off, so the noise level controls are
                // disabled.
                sliderNoiseLevel.Enabled = labelRejectionLevel.Enabled = labelNoise.Enabled = false;
            }
            else
            {
                sliderNoiseLevel.Enabled = labelRejectionLevel.Enabled = labelNoise.Enabled = true;
            }
            testsettings.NoiseRejectionOff = checkBoxRejection.Checked;

            OnHasChanged(new PropertyChangedEventArgs("NoiseOff"));
        }
        #endregion

        #region FMP
        /// <summary>
        /// Changes the measured FMP for estimated derived bands.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void sliderFMP_ValueChanged(object sender, EventArgs e)
        {
            testsettings.Fmp = sliderFMP.Value;
            labelFMP.Text = sliderFMP.Value.ToString();
            OnHasChanged(new PropertyChangedEventArgs("FMP"));
        }
        #endregion

        #region Reproducability
        /// <summary>
        /// Turns the Reproducability requirement off if the slider value is less than 50%.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void sliderWave_ValueChanged(object sender, EventArgs e)
        {

            // Values below 50 turn the requirement off. The stored value is TEConstants.OFF, not
            // the slider value.
            if (sliderWave.Value < 50)
            {
                testsettings.WaveReproducability = TEConstants.OFF;
                labelWave.Text = Properties.Resources.String_Off;
            }
            else
            {
                testsettings.WaveReproducability = sliderWave.Value;
                labelWave.Text = (sliderWave.Value.ToString() + "%");

            }
            OnHasChanged(new PropertyChangedEventArgs("Reproducability"));
        }
        #endregion

        #region Min sweeps
        /// <summary>
        /// Changes the value of Minimum sweeps parameter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void sliderMinSweeps_ValueChanged(object sender, EventArgs e)
        {
            // Setting Value re-raises this handler, and the store happens in that second run.
            if (sliderMinSweeps.Value > GetSweepLimit())
            {
                sliderMinSweeps.Value = GetSweepLimit();
                return;
            }

            // Rounds down to a multiple of 10. For example, 47 becomes 40. This set re-raises the
            // handler, which then finds the value unchanged.
            sliderMinSweeps.Value = (sliderMinSweeps.Value / 10) * 10;
            labelMinSweeps.Text = sliderMinSweeps.Value.ToString();
            testsettings.MinSweepCount = sliderMinSweeps.Value;
            OnHasChanged(new PropertyChangedEventArgs("MinSweeps"));
        }
        #endregion

        #region Min total OAE

        /// <summary>
        /// Changes the minimum total OAE level required, negative values turn the requirement off
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void sliderTotalOAE_ValueChanged(object sender, EventArgs e)
        {
            // Negative slider values mean off and are stored as TEConstants.OFF.
            if (sliderTotalOAE.Value < 0)
            {

                labelTotalOAE.Text = TEOAE.TESettingsUI.Properties.Resources.String_Off;
                testsettings.MinTotalOAE = TEConstants.OFF;
            }
            else
            {
                labelTotalOAE.Text = sliderTotalOAE.Value + " " + TEOAE.TESettingsUI.Properties.Resources.String_dB;
                testsettings.MinTotalOAE = sliderTotalOAE.Value;
            }
            OnHasChanged(new PropertyChangedEventArgs("MinTotalOAE"));
        }
        #endregion

        #region Min OAE Requirement

        /// <summary>
        /// Changes the label and the setting for the minimum TE level
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void sliderMinTE_ValueChanged(object sender, EventArgs e)
        {
            labelMinTE.Text = sliderMinTE.Value + " " + TEOAE.TESettingsUI.Properties.Resources.String_dBSPL;
            testsettings.MinOAE = sliderMinTE.Value;
            OnHasChanged(new PropertyChangedEventArgs("MinOAE"));
        }
        #endregion

        /// <summary>
        /// Disclaimer when user enables Pass/Refer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void checkBoxPassRefer_CheckedChanged(object sender, EventArgs e)
        {
            Disclaimer disclaim = new Disclaimer(Properties.Resources.PassReferDisclaimer);
            // The disclaimer is shown only on a user change to checked. Declining unchecks the box
            // and returns, and the nested event then stores false.
            if (!initializing)
                if (checkBoxEnablePassRefer.Checked)
                    if (disclaim.ShowDialog(this) != DialogResult.OK)
                    {
                        checkBoxEnablePassRefer.Checked = false;
                        return;
                    }

            testsettings.PassReferEnable = checkBoxEnablePassRefer.Checked;
            numericUpDownNumberOfPasses.Enabled = checkBoxEnablePassRefer.Checked;

            OnHasChanged(new PropertyChangedEventArgs("EnablePassRefer"));
        }

        #region Stop criteria
        /// <summary>
        /// If the stop criteria is checked then the Pass/Refer feature is enabled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void checkBoxStopCriteria_CheckedChanged(object sender, EventArgs e)
        {

            // During initialization the box is set back from the stored setting and no further
            // state is changed.
            if (!initializing)
                testsettings.EnableStopCriteria = checkBoxStopCriteria.Checked;
            else
            {
                checkBoxStopCriteria.Checked = testsettings.EnableStopCriteria;
                return;
            }
            if (checkBoxStopCriteria.Checked)
            {
                checkBoxEnablePassRefer.Enabled = true;
            }
            else
            {
                // Without stop criteria, Pass/Refer is forced off and cannot be switched on.
                checkBoxEnablePassRefer.Checked = false;
                checkBoxEnablePassRefer.Enabled = false;
            }

            OnHasChanged(new PropertyChangedEventArgs("EnableStopCriteria"));
        }
        #endregion

        #region Ambient Pressure
        /// <summary>
        /// Notifies TesettingsControl that the user has chahnge the ambient pressure setting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void checkBoxMeasureAtAmbientPressure_CheckedChanged(object sender, EventArgs e)
        {
            testsettings.MeasureAtAmbPressure = checkBoxMeasureAtAmbientPressure.Checked;
            ValidateLicense();
            OnHasChanged(new PropertyChangedEventArgs("AmbientPressure"));
        }
        #endregion

        #region Show SNR labels
        /// <summary>
        /// If labels are checked then SNR values are displayed in each band item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void checkShowSNRLabels_CheckedChanged(object sender, EventArgs e)
        {
            testsettings.ShowSnrLabels = this.checkShowSNRLabels.Checked;
            OnHasChanged(new PropertyChangedEventArgs("ShowSnrLabels"));
        }
        #endregion

        #region Minimum required passes

        /// <summary>
        /// Changing the minimum number of bands that should pass before prompting test completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void numericUpDownNumberOfPasses_ValueChanged(object sender, EventArgs e)
        {
            testsettings.MinNumberBandsToPass = (int)numericUpDownNumberOfPasses.Value;
            OnHasChanged(new PropertyChangedEventArgs("MinimumPasses"));
        }
        #endregion

        #region Stimulus type ie click 80 or 60dB peSPL
        /// <summary>
        /// Select click 60 or 80 dB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboxStimulusType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the non-linear click and index 1 the linear click. Any other index leaves the
            // stimulus unchanged.
            if (comboxStimulusType.SelectedIndex == 0)
                testsettings.Stimulustype = StimulusType.NewClickNonLinear;
            else if (comboxStimulusType.SelectedIndex == 1)
                testsettings.Stimulustype = StimulusType.NewClickLinear;

            OnHasChanged(new PropertyChangedEventArgs("StimulusType"));
        }
        #endregion

        #region Contra lateral masking
        /// <summary>
        /// Changes in Contra lateral mask off, Magnitude Calibration, Reference Noise
        /// </summary>
        /// <param name="sender">Comboox</param>
        /// <param name="e">Argument</param>
        private void comboBoxMasking_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo box order must match the MaskingSignal enum values.
            testsettings.Masking = (MaskingSignal)comboBoxMasking.SelectedIndex;

            OnHasChanged(new PropertyChangedEventArgs("Masking"));
        }
        #endregion

        #region Default view selection
        /// <summary>
        /// Updates UI so that default ear is indicated if changed by the user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonDefaultEar_CheckedChanged(object sender, EventArgs e)
        {
            testsettings.ViewBothEar = radioButtonBothEar.Checked;
            checkBoxSummaryView.Enabled = !testsettings.ViewBothEar;
            OnHasChanged(new PropertyChangedEventArgs("DefaultEar"));
        }

        /// <summary>
        /// Disable the Both ears radiobutton if Overview is checked and check the single ear radiobutton.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSummaryView_CheckedChanged(object sender, EventArgs e)
        {
            // The summary view works only with a single ear, so both-ear viewing is disabled while
            // it is shown.
            if (checkBoxSummaryView.Checked)
                radioButtonSingleEar.Checked = true;
            testsettings.ShowSummaryView = checkBoxSummaryView.Checked;

            radioButtonBothEar.Enabled = !checkBoxSummaryView.Checked;

            OnHasChanged(new PropertyChangedEventArgs("SummaryView"));
        }
        #endregion

        #region TE view options
        /// <summary>
        /// Changes between the two ViewType groups, if it says basic then the first ViewType is set as active
        /// If the user says Advanced se set the EchoType to be the second on in the group.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonView_CheckedChanged(object sender, EventArgs e)
        {
            // The basic view clears and locks the advanced display options.
            if (radioButtonBasicView.Checked) //Simple TE view
            {
                testsettings.EchoViewType = EchoViewType.Basic;
                checkShowSNRLabels.Checked = false;
                checkShowSNRLabels.Enabled = false;

                checkBoxTEandClick.Checked = false;
                checkBoxTEandClick.Enabled = false;
                checkBoxWaveform.Checked = false;
                checkBoxWaveform.Enabled = false;
            }
            else
            {
                testsettings.EchoViewType = EchoViewType.Advanced;

                checkShowSNRLabels.Enabled = true;
                checkBoxTEandClick.Enabled = true;
                checkBoxWaveform.Enabled = true;
            }

            // This error is set on every view change. ValidateLicense runs right after it.
            errorProviderLicense.SetError(checkBoxMeasureAtAmbientPressure, TEOAE.TESettingsUI.Properties.Resources.String_MissingLicense);

            ValidateLicense();

            OnHasChanged(new PropertyChangedEventArgs("TEView"));
        }

        /// <summary>
        /// Displays TE and Click or combined with wave form if checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxTEandClick_CheckedChanged(object sender, EventArgs e)
        {
            if (initializing) //this event will get triggered upon switching test types
                return;
            // The two check boxes map to one ViewType: each one alone, both, or none.
            if (checkBoxTEandClick.Checked && !checkBoxWaveform.Checked)
            {
                testsettings.ViewType = ViewType.ClickAndProbe;
            }
            else if (!checkBoxTEandClick.Checked && checkBoxWaveform.Checked)
            {
                testsettings.ViewType = ViewType.ResponseWaveform;
            }
            else if (checkBoxTEandClick.Checked && checkBoxWaveform.Checked)
            {
                testsettings.ViewType = ViewType.ClickAndResponse;
            }
            else
            {
                testsettings.ViewType = ViewType.None;
            }
            OnHasChanged(new PropertyChangedEventArgs("AdvancedView"));
        }
        #endregion

        #region HasChanged
        /// <summary>
        /// Sets the UI direty if any parameter has changed.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnHasChanged(PropertyChangedEventArgs e)
        {
            // No change is reported during initialization or without a subscriber, and IsDirty is
            // not set then either.
            if (onPropertyChanged != null && !initializing)
            {
                IsDirty = true;
                onPropertyChanged(this, e);
            }
        }
        #endregion

    }

}
