/*
 * Loads a test settings object into the TEOAE settings controls, checks those values against the
 * device license, and writes duration, stimulus level and tolerance edits back into the settings.
 * ReadFromSettings fills the controls while the initializing flag is set, so handlers that test
 * the flag do not write back. It then clears the flag, calls the change handlers with null
 * arguments to refresh labels, enabled states and stored values, and finally calls
 * ValidateLicense. ValidateLicense and the Enabled setter decide error marks and which controls
 * can be used, and the setter calls ValidateLicense again when enabling. The maximum test time
 * slider maps positions to seconds or minutes through two conversion helpers, with position 149
 * meaning unlimited.
 */
using System;
using System.Windows.Forms;

namespace ZALNERO.TEOAE.TESettingsUI
{
	public partial class TEOAEControl : UserControl, global::TESettingsUI.TestControlInterface
	{
		/// <summary>
		/// Works in a fixed order: plain values first, then duration, pressure, band lists, passes,
		/// windows and view options. After that it calls the change handlers with initializing
		/// cleared, then sets the click rate and the license marks. It also changes testsettings
		/// itself where a band method is forced.
		/// </summary>
		private void ReadFromSettings()
		{
			// While this is true, handlers that check initializing, such as the time slider's,
			// return early. It stays true until after checkBoxPassRefer_CheckedChanged near the
			// end.
			initializing = true;
			nameOfSelectedTestTextBox.Text = testsettings.Name;
			checkBoxAutorun.Checked = testsettings.AutoRun;
			sliderStimulusLevel.Value = testsettings.StimulusLevel;
			// The stored tolerance is capped at 3 on load, so a saved 5 shows as 3.
			numericLevelTolerance.Value = (decimal)Math.Min(3, testsettings.StimulusTolerance);
			sliderNoiseLevel.Value = testsettings.MaxNoiseLevel;
			checkBoxRejection.Checked = testsettings.NoiseRejectionOff;
			// Only the two new click types map to an item. Any other stimulus type falls back to
			// index 0, the non-linear item.
			if (testsettings.Stimulustype == TECommon.StimulusType.NewClickNonLinear) comboxStimulusType.SelectedIndex = 0;
			else if (testsettings.Stimulustype == TECommon.StimulusType.NewClickLinear) comboxStimulusType.SelectedIndex = 1;
			else comboxStimulusType.SelectedIndex = 0;

			// The masking enum value is used directly as the combo index, so the item order must
			// match the enum.
			comboBoxMasking.SelectedIndex = (int)testsettings.Masking;

			// Both sliders get protocol defaults first, so the one not used by the saved mode
			// still holds a default when the user switches mode.
			sliderMaxDurationTime.Value = TECommon.TEConstants.DefaultProtocolTime;
			sliderMaxDurationSweep.Value = TECommon.TEConstants.DefaultProtocolSweeps;
			if (testsettings.DurationAsSeconds)
			{
				// The maximum is set to 149, the unlimited position, before the value is assigned,
				// so that position lies within range.
				sliderMaxDurationTime.Maximum = 149;
				if (testsettings.TestDuration == TECommon.TEConstants.OFF) sliderMaxDurationTime.Value = 149;
				else sliderMaxDurationTime.Value = GetSliderPosFromSeconds(testsettings.TestDuration);

				// The 6-minute cap (position 124) is applied only when the saved duration is
				// within it. A longer saved duration keeps the full range so it still shows, and
				// ValidateLicense marks it.
				if (!license.HasLicense(TECommon.LicenseType.ExtendedTestTime) && testsettings.TestDuration <= 360)
				{
					sliderMaxDurationTime.Maximum = GetSliderPosFromSeconds(360);
				}
			}
			else
			{
				// 5010 is the sweep slider's unlimited position; the sweep handler shows Unlimited
				// from 5010.
				sliderMaxDurationSweep.Maximum = 5010;
				if (testsettings.TestDuration == TECommon.TEConstants.OFF) sliderMaxDurationSweep.Value = 5010;
				else sliderMaxDurationSweep.Value = testsettings.TestDuration;
				// Same rule as for time: the cap at 4500 sweeps is applied only when the loaded
				// count is within it.
				if (!license.HasLicense(TECommon.LicenseType.ExtendedTestTime) && (sliderMaxDurationSweep.Value <= 4500))
				{
					sliderMaxDurationSweep.Maximum = 4500;
				}
			}
			radioButtonSeconds.Checked = testsettings.DurationAsSeconds;
			radioButtonSweeps.Checked = !testsettings.DurationAsSeconds;

			sliderMinSweeps.Value = testsettings.MinSweepCount;
			sliderTotalOAE.Value = testsettings.MinTotalOAE;
			sliderMinTE.Value = testsettings.MinOAE;
			sliderWave.Value = testsettings.WaveReproducability;
			sliderFMP.Value = testsettings.Fmp;
			sliderHiPass.Value = testsettings.HiPassCutOff;
			checkBoxEnablePassRefer.Checked = testsettings.PassReferEnable;
			checkBoxStopCriteria.Checked = testsettings.EnableStopCriteria;
			checkBoxEnablePassRefer.Enabled = testsettings.EnableStopCriteria;
			checkBoxMeasureAtAmbientPressure.Checked = testsettings.MeasureAtAmbPressure;
			sliderPressureTolerance.Value = testsettings.PressureTolerance;
			// With ambient pressure checked and no Pressurized license reported by tm.HasLicense,
			// the box is locked, so it can't be switched to pressurized measurement.
			if (checkBoxMeasureAtAmbientPressure.Checked && !tm.HasLicense(TECommon.LicenseType.Pressurized))
			{
				checkBoxMeasureAtAmbientPressure.Enabled = false;
			}
			// Center is inserted at index 0. Custom follows at index 1 when band configuration is
			// licensed or the saved test already uses user bands, so an existing custom test can
			// still be shown.
			comboBoxBandMethod.Items.Insert(0, Properties.Resources.String_Center);
			if (license.BandConfiguration || testsettings.BandInformation == TECommon.BandInformation.USER)
			{
				comboBoxBandMethod.Items.Insert(1, Properties.Resources.String_Custom);
			}
			// A new test without the band configuration license is forced to center bands, and
			// testsettings itself is changed.
			if (testsettings.IsNew && !license.BandConfiguration) testsettings.BandInformation = TECommon.BandInformation.CENTER;

			ResetBand();
			bool CenterFreqOK = true;
			// Each saved line is matched to a default center band. A match ticks the center box
			// for that band and adds the line through AddCenter.
			if (testsettings.BandInformation == TECommon.BandInformation.CENTER)
			{
				comboBoxBandMethod.SelectedIndex = 0;

				centerBands.Clear();
				checkBoxCenter1000.Checked = false;
				checkBoxCenter1500.Checked = false;
				checkBoxCenter2000.Checked = false;
				checkBoxCenter3000.Checked = false;
				checkBoxCenter4000.Checked = false;
				checkBoxCenter5600.Checked = false;

                foreach (TETestData.TestLineSetting item in testsettings.TestLineData)
                {
                    TECommon.BandItem tempBand = GetDefaultCenterBand(item.CenterFrequency);

                    if (tempBand != null && tempBand.center == 1000)
                    {
                        checkBoxCenter1000.Checked = true;
                    }
                    if (tempBand != null && tempBand.center == 1500)
                    {
                        checkBoxCenter1500.Checked = true;
                    }
                    if (tempBand != null && tempBand.center == 2000)
                    {
                        checkBoxCenter2000.Checked = true;
                    }
                    if (tempBand != null && tempBand.center == 3000)
                    {
                        checkBoxCenter3000.Checked = true;
                    }
                    if (tempBand != null && tempBand.center == 4000)
                    {
                        checkBoxCenter4000.Checked = true;
                    }
                    // The box named 5600 stands for the band whose center value is 5660.
                    if (tempBand != null && tempBand.center == 5660)
                    {
                        checkBoxCenter5600.Checked = true;
                    }

                    // One line with no matching center band stops the loop, resets the bands and
                    // switches the test to USER. The USER block below is a separate if, not an
                    // else, so the same lines are then loaded as custom bands.
                    if (tempBand == null)
                    {
                        CenterFreqOK = false;
                        ResetBand();
                        testsettings.BandInformation = TECommon.BandInformation.USER;
                        break;
                    }
                    else
                        AddCenter(item);
                }

                if (CenterFreqOK)
                {
                    // 6730 is the upper edge of the highest center band, as in ValidateLicense.
                    // Below that limit a checked box is marked but stays usable so it can be
                    // unchecked, and an unchecked box is disabled.
                    if (license.MaxFrequency < 6730)
                    {
                        if (checkBoxCenter5600.Checked)
                        {
                            errorProviderLicense.SetError(checkBoxCenter5600,Properties.Resources.String_UnlicensedFrequency);
                        }
                        else
                        {
                            checkBoxCenter5600.Enabled = false;
                        }
                    }
                    // set to 'false' in order to avoid a 'mandatory' check for this kind of test
                    initializing = false;
                    UpdateUIFromCustomList(centerBands);
                    initializing = true;
                }
            }

			// Each saved line becomes a BandItem built from its exact edges, minimum SNR and
			// mandatory flag, and also gets a line control. The combo then selects index 1, the
			// Custom item.
			if (testsettings.BandInformation == TECommon.BandInformation.USER)
			{
				ClearLineControls();
				costumBands.Clear();
				foreach (TETestData.TestLineSetting item in testsettings.TestLineData)
				{
					costumBands.Add(new TECommon.BandItem(item.StartFrequency, item.EndFrequency, item.ExactStartFrequency, item.ExactEndFrequency, 0, item.MinSNR, item.Mandatory, testsettings.BandInformation));
					AddFrequencyItem(item, testsettings.BandInformation);
				}
				comboBoxBandMethod.SelectedIndex = 1;
			}

			if (!testsettings.IsNew)
			{
				// For an existing test the pass count can't exceed the number of band lines, with
				// a floor of 1. The maximum is set before the value; a new test keeps the
				// control's current maximum.
				numericUpDownNumberOfPasses.Maximum = Math.Max(testsettings.TestLineData.Count, 1);
			}
			numericUpDownNumberOfPasses.Value = testsettings.MinNumberBandsToPass;
			numericUpDownNumberOfPasses.Enabled = testsettings.PassReferEnable;

			// The scroll bars hold ten times the stored window values as integers, truncated, so
			// 2.57 becomes 25.
			setupScrollBarRecordingWindowsStart.Value = (int)(testsettings.RecordingWindowStart * 10);
			setupScrollBarRecordingWindowsEnd.Value = (int)(testsettings.RecordingWindowEnd * 10);
			setupScrollBarWaveReproducabilityStart.Value = (int)(testsettings.WaveReproducabilityStart * 10);
			setupScrollBarWaveReproducabilityEnd.Value = (int)(testsettings.WaveReproducabilityEnd * 10);

			if (testsettings.ViewBothEar) radioButtonBothEar.Checked = true;
			else radioButtonSingleEar.Checked = true;

			checkBoxSummaryView.Checked = testsettings.ShowSummaryView;

			// Any other echo view type leaves both radio buttons as they were.
			if (testsettings.EchoViewType == TECommon.EchoViewType.Basic) radioButtonBasicView.Checked = true;
			else if (testsettings.EchoViewType == TECommon.EchoViewType.Advanced) radioButtonAdvancedView.Checked = true;

			// Both boxes are cleared first. ClickAndProbe then sets only the first,
			// ResponseWaveform only the second, and ClickAndResponse both.
			checkBoxTEandClick.Checked = false;
			checkBoxWaveform.Checked = false;
			if (testsettings.ViewType == TECommon.ViewType.ClickAndProbe || testsettings.ViewType == TECommon.ViewType.ClickAndResponse)
				checkBoxTEandClick.Checked = true;
			if (testsettings.ViewType == TECommon.ViewType.ResponseWaveform || testsettings.ViewType == TECommon.ViewType.ClickAndResponse)
				checkBoxWaveform.Checked = true;

			checkShowSNRLabels.Checked = testsettings.ShowSnrLabels;
			
			// This handler still runs with initializing set; every call after it runs with the
			// flag cleared.
			checkBoxPassRefer_CheckedChanged(null, null);
			// From here each handler runs as if the user had changed its control, so handlers that
			// write to testsettings store the current control values.
			initializing = false;
			disregardBandComboChange = false;

			// Handlers receive a null sender and null args, so none of them may depend on either.
			sliderStimulusLevel_ValueChanged(null, null);
			numericLevelTolerance_ValueChanged(null, null);
			sliderRejectionLevel_ValueChanged(null, null);
			checkBoxRejection_CheckedChanged(null, null);
			comboxStimulusType_SelectedIndexChanged(null, null);
			comboBoxMasking_SelectedIndexChanged(null, null);
			// Called before the time slider's handler. With initializing now cleared, it writes
			// the duration mode and value, then runs ValidateLicense.
			radioButtonDuration_CheckedChanged(null, null);
			sliderMaxTestTime_ValueChanged(null, null);
			sliderMinSweeps_ValueChanged(null, null);
			sliderTotalOAE_ValueChanged(null, null);
			sliderWave_ValueChanged(null, null);
			sliderMinTE_ValueChanged(null, null);
			sliderFMP_ValueChanged(null, null);
			sliderHiPass_ValueChanged(null, null);
			sliderPressureTolerance_ValueChanged(null, null);
			numericUpDownNumberOfPasses_ValueChanged(null, null);
			setupScrollBarRecordingWindowsStart_ValueChanged(null, null);
			setupScrollBarRecordingWindowsEnd_ValueChanged(null, null);
			setupScrollBarWaveReproducabilityStart_ValueChanged(null, null);
			setupScrollBarWaveReproducabilityEnd_ValueChanged(null, null);

			checkBoxTEandClick_CheckedChanged(null, null);
			radioButtonDefaultEar_CheckedChanged(null, null);
			checkBoxStopCriteria_CheckedChanged(null, null);
			radioButtonView_CheckedChanged(null, null);

			// Both-ear viewing is not offered while the summary view is checked.
			radioButtonBothEar.Enabled = !checkBoxSummaryView.Checked;

			
			SetClickRate();

			// Runs last, so the license marks reflect the final control states.
			ValidateLicense();
		}

		/// <summary>
		/// Recomputes license marks and enabled states from the current controls and testsettings.
		/// Most blocks first clear their mark and then set it again if the condition still holds,
		/// so the method can be called repeatedly.
		/// </summary>
		private void ValidateLicense()
		{
			errorProviderLicense.SetError(nameOfSelectedTestTextBox, "");
			if (!license.HasLicense(TECommon.LicenseType.TEOAE)) errorProviderLicense.SetError(nameOfSelectedTestTextBox, Properties.Resources.String_UnlicensedTestType);

			errorProviderLicense.SetError(labelSBandFrequency, "");
			// More band lines in the small panel than the license allows marks the label and
			// disables the add button. The later check on user bands can change the add button
			// again.
			if (flowLayoutPanelSmall.Controls.Count > license.MaxBandCount)
			{
				errorProviderLicense.SetError(labelSBandFrequency, Properties.Resources.String_UnlicensedBandCount);
				buttonCostumAdd.Enabled = false;
			}
			else if (!readOnly) buttonCostumAdd.Enabled = true;

			// The flag is raised while the band list is cleared and refilled. The earlier
			// selection is restored if that item still exists, otherwise Center is selected: index
			// 1 with no Custom item becomes 0.
			disregardBandComboChange = true;
			int index = comboBoxBandMethod.SelectedIndex;

			comboBoxBandMethod.Items.Clear();
			comboBoxBandMethod.Items.Insert(0, Properties.Resources.String_Center);
			// Custom is also listed when the custom panel is visible, so an unlicensed custom
			// setup can still be shown together with its error mark.
			if (license.BandConfiguration || panelCostum.Visible) comboBoxBandMethod.Items.Insert(1, Properties.Resources.String_Custom);

			if (comboBoxBandMethod.Items.Count > index)
			{
				comboBoxBandMethod.SelectedIndex = index;
			}
			else
			{
				comboBoxBandMethod.SelectedIndex = 0;
			}

			disregardBandComboChange = false;

			errorProviderLicense.SetIconAlignment(comboBoxBandMethod, ErrorIconAlignment.MiddleLeft);
			
			// The combo's mark names the unlicensed method on show, checking the custom panel
			// first and then the half-octave panel.
			if (!license.BandConfiguration && panelCostum.Visible)
			{
				errorProviderLicense.SetError(comboBoxBandMethod, Properties.Resources.String_UnlicensedCustom);
			}
			else if (!license.BandConfiguration && panelHalfOctave.Visible)
			{
				errorProviderLicense.SetError(comboBoxBandMethod, Properties.Resources.String_UnlicencedHalfOctave);
			}
			else errorProviderLicense.SetError(comboBoxBandMethod, "");
			
			errorProviderLicense.SetIconAlignment(textBoxFrequency, ErrorIconAlignment.MiddleLeft);
			if (!license.BandConfiguration && testsettings.BandInformation == TECommon.BandInformation.USER)
			{
				errorProviderLicense.SetError(textBoxFrequency, Properties.Resources.String_UnlicensedCustom);
				buttonCostumAdd.Enabled = false;
			}
			else
			{
				errorProviderLicense.SetError(textBoxFrequency, "");

				if (!readOnly) buttonCostumAdd.Enabled = true;
			}

			// Time mode checks the stored duration against 360 s; sweep mode checks the slider
			// value against 4500.
			if (testsettings.DurationAsSeconds)
			{
				if (!license.HasLicense(TECommon.LicenseType.ExtendedTestTime) && testsettings.TestDuration > 360)
				{
					errorProviderLicense.SetError(labelMaxTestTimeValue, Properties.Resources.String_MissingExtendedTimeLicense);
				}
				else errorProviderLicense.SetError(labelMaxTestTimeValue, "");
			}
			else
			{
				if (!license.HasLicense(TECommon.LicenseType.ExtendedTestTime) && (sliderMaxDurationSweep.Value > 4500))
				{
					errorProviderLicense.SetError(labelMaxTestSweepValue, Properties.Resources.String_MissingExtendedTimeLicense);
				}
				else errorProviderLicense.SetError(labelMaxTestSweepValue, "");
			}

			// Each center and half-octave box is checked against its own band edges; the 5600 box
			// is checked only when visible. The return values are not used here.
			ValidateCheckBoxFrequency(checkBoxCenter1000, 840, 1189);
			ValidateCheckBoxFrequency(checkBoxCenter1500, 1189, 1682);
			ValidateCheckBoxFrequency(checkBoxCenter2000, 1682, 2379);
			ValidateCheckBoxFrequency(checkBoxCenter3000, 2379, 3365);
			ValidateCheckBoxFrequency(checkBoxCenter4000, 3365, 4759);
			if (checkBoxCenter5600.Visible == true) ValidateCheckBoxFrequency(checkBoxCenter5600, 4759, 6730);

			ValidateCheckBoxFrequency(checkBoxHO500, 501, 708);
			ValidateCheckBoxFrequency(checkBoxHO710, 708, 1000);
			ValidateCheckBoxFrequency(checkBoxHO1000, 1000, 1413);
			ValidateCheckBoxFrequency(checkBoxHO1410, 1413, 1995);
			ValidateCheckBoxFrequency(checkBoxHO2000, 1995, 2818);
			ValidateCheckBoxFrequency(checkBoxHO2820, 2818, 3981);

			// A level outside the licensed range gets a mark and keeps the current slider range,
			// so the value still shows. Only a licensed level narrows the slider to the license
			// range.
			if ((sliderStimulusLevel.Value > license.MaxIntensity) || (sliderStimulusLevel.Value < license.MinIntensity))
			{
				errorProviderLicense.SetError(sliderStimulusLevel, Properties.Resources.String_UnlicensedIntensity);
			}
			else
			{
				errorProviderLicense.SetError(sliderStimulusLevel, "");

				sliderStimulusLevel.Minimum = license.MinIntensity;
				sliderStimulusLevel.Maximum = license.MaxIntensity;
			}

			errorProviderLicense.SetError(radioButtonAdvancedView, "");
			// A checked but unlicensed advanced view keeps its enabled state and gets a mark, so
			// it can be changed. When unchecked and unlicensed, it is disabled.
			if (radioButtonAdvancedView.Checked && !license.AdvancedDisplay)
			{
				errorProviderLicense.SetError(radioButtonAdvancedView, Properties.Resources.String_MissingLicense);
			}
			else if (!license.AdvancedDisplay) radioButtonAdvancedView.Enabled = false;
			else if (!readOnly) radioButtonAdvancedView.Enabled = true;

			errorProviderLicense.SetError(checkBoxMeasureAtAmbientPressure, "");
			// Unchecked ambient pressure means a pressurized measurement, which needs the
			// Pressurized license.
			if (!checkBoxMeasureAtAmbientPressure.Checked && !license.Pressurized)
			{
				errorProviderLicense.SetError(checkBoxMeasureAtAmbientPressure, Properties.Resources.String_MissingLicense);
			}
			else if (!license.Pressurized) checkBoxMeasureAtAmbientPressure.Enabled = false;
			else if (!readOnly) checkBoxMeasureAtAmbientPressure.Enabled = true;

			// The tab error labels repeat the advanced view and pressure conditions, so the tab
			// holding a marked item is flagged as a whole.
			errorProviderLicense.SetIconAlignment(labelCommonTabError, ErrorIconAlignment.TopLeft);
			errorProviderLicense.SetError(labelCommonTabError, "");
			if (radioButtonAdvancedView.Checked && !license.AdvancedDisplay)
			{
				errorProviderLicense.SetError(labelCommonTabError, Properties.Resources.String_UnlicencesTabItems);
			}

			errorProviderLicense.SetError(labelAdvancedTabError, "");
			if (!checkBoxMeasureAtAmbientPressure.Checked && !license.Pressurized)
			{
				errorProviderLicense.SetError(labelAdvancedTabError, Properties.Resources.String_UnlicencesTabItems);
			}
		}

		/// <summary>
		/// Validates the entire settings tab and determines if the test meets the licnese for all accepted frequencies.
		/// Adds error symbol for individual checkboxes when the license is exceeded.
		/// </summary>
		/// <param name="cb"> Checkbox containing frequency value</param>
		/// <param name="min">The lowest possible frequency value of the current frequency band.</param>
		/// <param name="max">The highest possible frequency value of the current frequency band.</param>
		private bool ValidateCheckBoxFrequency(CheckBox cb,int min, int max)
		{

			// A band fails when it reaches past either licensed edge; a MaxFrequency of 6000 fails
			// the 4759 to 6730 band. A checked failing box stays enabled with a mark so it can be
			// cleared, and an unchecked one is disabled. A passing band returns true without
			// touching the box's Enabled state or its mark.
			if (license.MaxFrequency < max || license.MinFrequency > min)
			{
				// The null check sits only in the failing branch; a passing band returns true even
				// for a null box.
				if (cb == null) return false;
				if (cb.Checked)
				{
					cb.Enabled = true;
					errorProviderLicense.SetError(cb, Properties.Resources.String_UnlicensedFrequency);

					return false;
				}
				else
				{
					errorProviderLicense.SetError(cb, "");
					cb.Enabled = false;
					return false;
				}

			}
			return true;
		}

		/// <summary>
		/// Determines is the current settings tab is disabled (grayed out)
		/// </summary>
		private bool Enabled
		{
			// Turns the editable controls on or off together, with exceptions where another
			// setting decides.
			set
			{
				buttonCostumAdd.Enabled = value;
				buttonCustomClear.Enabled = value;
				buttonCostumDel.Enabled = value;

				nameOfSelectedTestTextBox.Enabled = value;

				sliderStimulusLevel.Enabled = value;

				numericLevelTolerance.Enabled = value;

				sliderNoiseLevel.Enabled = value;
				// The noise level slider stays disabled whenever the rejection-off box is checked,
				// even when enabling.
				if (checkBoxRejection.Checked) sliderNoiseLevel.Enabled = false;
				checkBoxRejection.Enabled = value;

				comboxStimulusType.Enabled = value;

				comboBoxMasking.Enabled = value;

				radioButtonSeconds.Enabled = value;
				radioButtonSweeps.Enabled = value;

				sliderMinSweeps.Enabled = value;
				sliderTotalOAE.Enabled = value;

				sliderMinTE.Enabled = value;

				sliderWave.Enabled = value;

				sliderFMP.Enabled = value;

				sliderHiPass.Enabled = value;

				checkBoxStopCriteria.Enabled = value;
				checkBoxMeasureAtAmbientPressure.Enabled = value;
				sliderPressureTolerance.Enabled = value;

				// Disabling always applies; enabling applies only when pass/refer is on in
				// testsettings.
				if (!value || testsettings.PassReferEnable)
				{
					numericUpDownNumberOfPasses.Enabled = value;
				}

				setupScrollBarRecordingWindowsStart.Enabled = value;
				setupScrollBarRecordingWindowsEnd.Enabled = value;

				setupScrollBarWaveReproducabilityStart.Enabled = value;
				setupScrollBarWaveReproducabilityEnd.Enabled = value;

				radioButtonSingleEar.Enabled = value;

				radioButtonBasicView.Enabled = value;
				radioButtonAdvancedView.Enabled = value;

				// Same pattern for the display boxes: they are enabled only when the advanced view
				// is checked, and disabled always.
				if (value && radioButtonAdvancedView.Checked || !value)
				{
					checkBoxTEandClick.Enabled = value;
					checkBoxWaveform.Enabled = value;
					checkShowSNRLabels.Enabled = value;
				}

				checkBoxSummaryView.Enabled = value;

				checkBoxSelected.Enabled = value;

				checkBoxEnablePassRefer.Enabled = value;

				flowLayoutPanelSmall.Enabled = value;
				flowLayoutPanelFrequency.Enabled = value;
				groupBoxBands.Enabled = value;

				// Enabling restores which duration slider is active and reapplies the license
				// marks and locks, which may turn some controls back off.
				// radioButtonDuration_CheckedChanged also writes the duration to testsettings when
				// not initializing. Disabling turns both duration sliders off directly.
				if (value)
				{
					radioButtonDuration_CheckedChanged(null, null);
					ValidateLicense();
				}
				else
				{
					sliderMaxDurationTime.Enabled = false;
					sliderMaxDurationSweep.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Positions below 120 are seconds, one to one. Positions 120 to 148 are whole minutes from
		/// 2 to 30, so 124 gives (124 - 118) × 60 = 360. Positions of 149 and above give 0.
		/// </summary>
		private int GetSecondsFromSliderPos(int sliderPos)
		{
			int seconds = 0;
			if (sliderPos < 120)
			{
				seconds = sliderPos;
			}
			else if (sliderPos < 149)
			{
				seconds = (sliderPos - 118) * 60;
			}
			else seconds = 0;
			return seconds;
		}
		private int GetSliderPosFromSeconds(int seconds)
		{
			int pos = 0;
			if (seconds < 120)
			{
				pos = seconds;
			}
			else if (seconds < 60 * 31)
			{
				// This is the inverse of GetSecondsFromSliderPos, truncated to whole minutes: 360
				// s gives 6 + 118 = 124, and 150 s gives 120, which is shown as 2 min. Seconds
				// below 120 map one to one, and 31 minutes or more give 149.
				pos = seconds / 60 + 118;
			}
			else pos = 149;
			return pos;
		}
		private void sliderMaxTestTime_ValueChanged(object sender, EventArgs e)
		{
			//Convert slider pos to seconds
			if (initializing) return;
			// Without the extended time license, a result above 360, or 0 (from position 0 or
			// 149), gets a mark. Otherwise, in seconds mode, the marks are cleared and the maximum
			// is narrowed to 124, so the slider can't pass 6 minutes again.
			testtime = GetSecondsFromSliderPos(sliderMaxDurationTime.Value);
			if (!license.ExtendedTestTime && testtime > 360 || (!license.ExtendedTestTime && testtime == 0))
			{
				errorProviderLicense.SetError(labelMaxTestTimeValue, Properties.Resources.String_MissingExtendedTimeLicense);
			}
			else
			{
				if (radioButtonSeconds.Checked)
				{
					// ErrorProvider.Clear removes the marks on every control of this provider, not
					// only this label. radioButtonDuration_CheckedChanged runs ValidateLicense
					// after this handler, which sets them again.
					errorProviderLicense.Clear();
					if (!license.ExtendedTestTime)
					{
						sliderMaxDurationTime.Maximum = GetSliderPosFromSeconds(360);
					}
				}
			}

			// The label uses the same ranges as the conversion: position 130 gives testtime 720
			// and shows 12 minutes. Position 149 shows Unlimited and stores OFF instead of 0.
			if (sliderMaxDurationTime.Value < 120)
			{
				labelMaxTestTimeValue.Text = sliderMaxDurationTime.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + Properties.Resources.String_Seconds;
			}
			else if (sliderMaxDurationTime.Value < 149)
			{
				labelMaxTestTimeValue.Text = (testtime / 60).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + Properties.Resources.String_Minuttes;
			}
			else
			{
				labelMaxTestTimeValue.Text = Properties.Resources.String_Unlimited;
				testtime = TECommon.TEConstants.OFF;
			}

			if (!initializing) testsettings.TestDuration = testtime;
			this.OnHasChanged(new System.ComponentModel.PropertyChangedEventArgs("Duration"));
		}

		private void sliderMaxDurationSweep_ValueChanged(object sender, EventArgs e)
		{
			int sweeps = sliderMaxDurationSweep.Value;
			// Without the extended license, once the slider is back at or below 4500, the range is
			// narrowed to 4500 and the mark is cleared. A higher loaded value keeps the wider
			// range until then.
			if (!license.ExtendedTestTime && sliderMaxDurationSweep.Maximum > 4500 && sliderMaxDurationSweep.Value <= 4500)
			{
				errorProviderLicense.SetError(labelMaxTestSweepValue, "");
				sliderMaxDurationSweep.Maximum = 4500;
			}

			// Position 5010 means unlimited and is stored as OFF.
			if (sliderMaxDurationSweep.Value < 5010)
			{
				labelMaxTestSweepValue.Text = sweeps.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + Properties.Resources.String_Sweeps;
			}
			else
			{
				labelMaxTestSweepValue.Text = Properties.Resources.String_Unlimited;
				sweeps = TECommon.TEConstants.OFF;
			}

			if (!initializing) testsettings.TestDuration = sweeps;

			// The minimum sweep slider is pulled down to GetSweepLimit() when it exceeds that
			// limit.
			if (GetSweepLimit() < sliderMinSweeps.Value)
			{
				sliderMinSweeps.Value = GetSweepLimit();
			}

			this.OnHasChanged(new System.ComponentModel.PropertyChangedEventArgs("Duration"));
		}

		/// <summary>
		/// The enabling part runs even while initializing, so only the slider of the chosen mode
		/// can be used; the writes below happen only after initialization.
		/// </summary>
		private void radioButtonDuration_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonSeconds.Checked)
			{
				sliderMaxDurationTime.Enabled = true;
				sliderMaxDurationSweep.Enabled = false;
			}
			else
			{
				sliderMaxDurationTime.Enabled = false;
				sliderMaxDurationSweep.Enabled = true;
			}

			if (initializing) return;
			if (radioButtonSeconds.Checked)
			{
				testsettings.DurationAsSeconds = true;
				// The seconds are written first and then the time handler rewrites them: position
				// 149 converts to 0 here and becomes OFF there.
				testsettings.TestDuration = GetSecondsFromSliderPos(sliderMaxDurationTime.Value);
				sliderMaxTestTime_ValueChanged(sender, e);
			}
			else
			{
				testsettings.DurationAsSeconds = false;
				testsettings.TestDuration = sliderMaxDurationSweep.Value;
				sliderMaxDurationSweep_ValueChanged(sender, e);
			}
			// ValidateLicense runs after the slider handler, so any marks removed by its Clear
			// call are set again.
			ValidateLicense();
			this.OnHasChanged(new System.ComponentModel.PropertyChangedEventArgs("DurationInSeconds"));
		}

		/// <summary>
		/// There is no initializing check, so the level is written on every call, including those
		/// made while ReadFromSettings fills the controls.
		/// </summary>
		private void sliderStimulusLevel_ValueChanged(object sender, EventArgs e)
		{
			testsettings.StimulusLevel = sliderStimulusLevel.Value;
			labelStimulus.Text = sliderStimulusLevel.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + Properties.Resources.String_dBpeSPL;
			// Levels at or below MinLevelWithProbeCheck show the probe warning label.
			if (testsettings.StimulusLevel <= TECommon.TEConstants.MinLevelWithProbeCheck)
			{
				labelProbeWarning.Visible = true;
			}
			else
			{
				labelProbeWarning.Visible = false;
			}

			// Same license rule as in ValidateLicense: the slider range is narrowed only when the
			// level is within the licensed range.
			if ((sliderStimulusLevel.Value > license.MaxIntensity) || (sliderStimulusLevel.Value < license.MinIntensity))
			{
				errorProviderLicense.SetError(sliderStimulusLevel, Properties.Resources.String_UnlicensedIntensity);
			}
			else
			{
				errorProviderLicense.SetError(sliderStimulusLevel, "");

				sliderStimulusLevel.Minimum = license.MinIntensity;
				sliderStimulusLevel.Maximum = license.MaxIntensity;
			}
			this.OnHasChanged(new System.ComponentModel.PropertyChangedEventArgs("StimulusLevel"));
		}

		private void numericLevelTolerance_ValueChanged(object sender, EventArgs e)
		{
			// The decimal is truncated to an int, so 2.5 is stored as 2.
			testsettings.StimulusTolerance = (int)numericLevelTolerance.Value;
			this.OnHasChanged(new System.ComponentModel.PropertyChangedEventArgs("Tolerence"));
		}
	}
}
