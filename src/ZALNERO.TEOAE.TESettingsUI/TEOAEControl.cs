/*
 * Settings editor control for a TEOAE test protocol. The constructor stores the given TestSettings
 * and sets up the designer controls. It derives scroll-bar and slider minimums from TEConstants,
 * fills the stimulus and masking combo boxes, and then calls ReadFromSettings. Afterwards it
 * enables or disables the control according to the read-only flag and caps custom-band adding at
 * the HHU limit. Band selection is kept in three lists: center, half-octave and custom. ResetBand
 * rebuilds the first two from fixed frequency edges and clears the custom list and the selected
 * frequency items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;

using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TESettingsUI.Properties;
using ZALNERO.TEOAE.TELogic;
using TESettingsUI;
using LicenseManager = ZALNERO.TEOAE.TECommon.LicenseManager;

namespace ZALNERO.TEOAE.TESettingsUI
{
    public partial class TEOAEControl : UserControl, TestControlInterface
    {
        #region variables

        private bool Checked;
        private bool updatingCheckbox;
        private int testtime;
        /// <summary>
        /// Copied from the constructor argument; the constructor uses it to disable the whole
        /// control and each FrequencyItem in the frequency panel.
        /// </summary>
        private bool readOnly;
        private bool disregardBandComboChange;
        /// <summary>
        /// Settings object handed to the constructor; it is assigned before InitializeComponent and
        /// ReadFromSettings, so both already see it.
        /// </summary>
        private TestSettings testsettings;
        /// <summary>
        /// Singleton taken from LicenseManager.Instance() in the constructor; its MinFrequency
        /// seeds the first frequency text box.
        /// </summary>
        private LicenseManager license;

        #endregion

        #region controls

        private System.ComponentModel.IContainer components;
        private ZenveNo.UI.Label nameOfSelectedTestLabel;
        private ZenveNo.UI.TextBox nameOfSelectedTestTextBox;
        private ZenveNo.UI.GroupBox groupBoxTESettings;
        private ZenveNo.UI.Label labelNoise;
        private ZenveNo.UI.Label labelRejectionLevel;
        private ZenveNo.UI.Slider sliderNoiseLevel;
        private ZenveNo.UI.Label labelStimulus;
        private ZenveNo.UI.Slider sliderStimulusLevel;
        private ZenveNo.UI.Label labelLevel;
        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.TextBox textBoxFrequency;
        private ZenveNo.UI.Button buttonCostumAdd;
        private ZenveNo.UI.Button buttonCustomClear;
        private ZenveNo.UI.CheckBox checkBoxSelected;
        private ZenveNo.UI.CheckBox checkBox1;
        private ZenveNo.UI.CheckBox checkBox2;
        private ZenveNo.UI.CheckBox checkBox3;
        private ZenveNo.UI.Label label10;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private ZenveNo.UI.Label label11;
        private ZenveNo.UI.Slider slider1;
        private ZenveNo.UI.ComboBox comboxStimulusType;
        private ZenveNo.UI.Label labelType;
        private ZenveNo.UI.TrackBar trackBar1;
        private ZenveNo.UI.Label label14;
        private ZenveNo.UI.Label label15;
        private ZenveNo.UI.Label label16;
        private ZenveNo.UI.Label label17;
        private ZenveNo.UI.TextBox textBoxFrequency2;
        private ZenveNo.UI.CheckBox checkBoxRejection;
        private ZenveNo.UI.CheckBox checkBoxMeasureAtAmbientPressure;
        private ZenveNo.UI.ComboBox comboBoxMasking;
        private ZenveNo.UI.Label label8;
        private ZenveNo.UI.TabControl Test;
        private ZenveNo.UI.Label label18;
        private ZenveNo.UI.CheckBox checkBoxEnablePassRefer;
        private ZenveNo.UI.Label labelMinbandtoPass;
        private System.Windows.Forms.NumericUpDown numericUpDownNumberOfPasses;
        private ZenveNo.UI.Label labelMaxTestTimeValue;
        private ZenveNo.UI.Slider sliderMaxDurationTime;
        private System.Windows.Forms.TabPage tabPageWindow;
        private ZenveNo.UI.Label label31;
        private ZenveNo.UI.Label label28;
        private ZenveNo.UI.Label labelReproducabilityStart;
        private ZenveNo.UI.Label labelRecordingWindowStart;
        private ZenveNo.UI.Label label30;
        private ZenveNo.UI.Label label29;
        private ZenveNo.UI.Label label27;
        private ZenveNo.UI.Label label26;
        private ZenveNo.UI.SetupScrollBar setupScrollBarRecordingWindowsStart;
        private ZenveNo.UI.Label labelWaveRep;
        private ZenveNo.UI.Label label22;
        private ZenveNo.UI.SetupScrollBar setupScrollBarWaveReproducabilityEnd;
        private ZenveNo.UI.SetupScrollBar setupScrollBarWaveReproducabilityStart;
        private ZenveNo.UI.Label labelRecord;
        private ZenveNo.UI.Label label25;
        private ZenveNo.UI.SetupScrollBar setupScrollBarRecordingWindowsEnd;
        private ZenveNo.UI.TabPage tabPageDisplay;
        private ZenveNo.UI.GroupBox groupBox4;
        private ZenveNo.UI.CheckBox checkBoxTEandClick;
        private ZenveNo.UI.CheckBox checkBoxWaveform;
        private ZenveNo.UI.GroupBox groupBox2;
        private ZenveNo.UI.RadioButton radioButtonAdvancedView;
        private ZenveNo.UI.RadioButton radioButtonBasicView;
        private ZenveNo.UI.GroupBox groupBox3;
        private ZenveNo.UI.RadioButton radioButtonSingleEar;
        private ZenveNo.UI.RadioButton radioButtonBothEar;
        private ZenveNo.UI.CheckBox checkShowSNRLabels;
        private ZenveNo.UI.Label label20;
        private ZenveNo.UI.Label labelHiPass;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Slider sliderHiPass;
        private ZenveNo.UI.RadioButton radioButtonSweeps;
        private ZenveNo.UI.RadioButton radioButtonSeconds;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Slider sliderPressureTolerance;
        private ZenveNo.UI.Label labelPressureTolerance;
        private System.Windows.Forms.ErrorProvider errorProviderLicense;
        private ZenveNo.UI.Label label37;
        private ZenveNo.UI.Label label38;
        private ZenveNo.UI.Label label40;
        private ZenveNo.UI.Label label39;
        /// <summary>
        /// The constructor walks this panel's children and sets Enabled only on those whose exact
        /// type is FrequencyItem.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelFrequency;
        private ZenveNo.UI.Label label9;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelSmall;
        private ZenveNo.UI.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPageStopCriteria;
        private System.Windows.Forms.TabPage tabPageTECriteria;
        private ZenveNo.UI.Slider sliderMaxDurationSweep;
        private ZenveNo.UI.Label labelMaxTestSweepValue;
        private ZenveNo.UI.Label label32;
        private ZenveNo.UI.Label label4;
        private ZenveNo.UI.CheckBox checkBoxStopCriteria;
        private ZenveNo.UI.Label labelSBandFrequency;
        private ZenveNo.UI.CheckBox checkBoxSummaryView;
        private ZenveNo.UI.ToolTip toolTip1;
        private ZenveNo.UI.Label labelTotalOAE;
        private ZenveNo.UI.Label label33;
        private ZenveNo.UI.Slider sliderTotalOAE;
        private ZenveNo.UI.Label labelMinSweeps;
        private ZenveNo.UI.Label label7;
        private ZenveNo.UI.Slider sliderMinSweeps;
        private ZenveNo.UI.Label labelFMP;
        private ZenveNo.UI.Label labelWave;
        private ZenveNo.UI.Label label19;
        private ZenveNo.UI.Label label12;
        private ZenveNo.UI.Slider sliderFMP;
        private ZenveNo.UI.Slider sliderWave;
        private ZenveNo.UI.ComboBox comboBoxBandMethod;
        private ZenveNo.UI.Panel panelCostum;
        private ZenveNo.UI.Panel panelHalfOctave;
        private ZenveNo.UI.Panel panelCenter;
        private ZenveNo.UI.GroupBox groupBoxBands;
        private ZenveNo.UI.Label labelProbeWarning;
        private ZenveNo.UI.Label labelCommonTabError;
        private ZenveNo.UI.Label labelAdvancedTabError;
        private ZenveNo.UI.Button buttonCostumDel;
        private ZenveNo.UI.Label label1;
        private System.Windows.Forms.NumericUpDown numericLevelTolerance;
        private ZenveNo.UI.Label labelTolerance;
        private FrequencyItem frequencyItem1;
        private ZenveNo.UI.Label label5;
        private ZenveNo.UI.Label label21;
        private ZenveNo.UI.CheckBox checkBoxHO2000;
        private ZenveNo.UI.CheckBox checkBoxHO1410;
        private ZenveNo.UI.CheckBox checkBoxHO1000;
        private ZenveNo.UI.CheckBox checkBoxHO710;
        private ZenveNo.UI.CheckBox checkBoxHO500;
        private ZenveNo.UI.Label label6;
        private ZenveNo.UI.CheckBox checkBoxCenter4000;
        private ZenveNo.UI.CheckBox checkBoxCenter3000;
        private ZenveNo.UI.CheckBox checkBoxCenter2000;
        private ZenveNo.UI.CheckBox checkBoxCenter1500;
        private ZenveNo.UI.CheckBox checkBoxCenter1000;
        private ZenveNo.UI.CheckBox checkBoxCenter5600;
        private ZenveNo.UI.CheckBox checkBoxAutorun;
        private ZenveNo.UI.Label label23;
        private ZenveNo.UI.Label labelClickrate;
        private ZenveNo.UI.Label labelMinTE;
        private ZenveNo.UI.Label label34;
        private ZenveNo.UI.Slider sliderMinTE;
        private ZenveNo.UI.CheckBox checkBoxHO2820;

        #endregion

        #region Events

        #endregion

        #region public

        /// <summary>
        /// Order matters here: paint styles first, then the settings reference, then designer
        /// controls, then minimums and combo items, and only then ReadFromSettings. Doing it this
        /// way means every control and list item exists before values are loaded into them.
        /// </summary>
        public TEOAEControl(TestSettings settings, bool readOnly)
        {
            this.readOnly = readOnly;

            // These styles give double-buffered, user-drawn painting. SupportsTransparentBackColor
            // is what lets the later BackColor = Color.Transparent assignment succeed; WinForms
            // rejects a transparent back color on a control without that style.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            testsettings = settings;

            InitializeComponent();

            // The recording and reproducibility scroll bars count in tenths of the unit of
            // TEConstants.MinRecordingWindow. Math.Round to one decimal followed by the int cast
            // truncates, so a minimum of 2.57 gives 25.7, then 25, shown as 2.5.
            int minSec = (int)Math.Round(10.0 * TEConstants.MinRecordingWindow, 1);

            // Start and end scroll bars share the same minimum, so neither end of the window can
            // be set below the smallest recording window.
            setupScrollBarRecordingWindowsStart.Minimum = minSec;
            setupScrollBarRecordingWindowsEnd.Minimum = minSec;

            setupScrollBarWaveReproducabilityStart.Minimum = minSec;
            setupScrollBarWaveReproducabilityEnd.Minimum = minSec;

            // Maximum-duration sliders get separate lower bounds for the seconds mode and the
            // sweeps mode.
            sliderMaxDurationTime.Minimum = TEConstants.MinMeasurementSeconds;
            sliderMaxDurationSweep.Minimum = TEConstants.MinMeasurementSweeps;

            // Converts the tenths back to display units with the invariant culture, so the decimal
            // separator is a dot whatever the user's locale; 25 shows as "2.5".
            labelRecordingWindowStart.Text
                = (0.1 * minSec).ToString(System.Globalization.CultureInfo.InvariantCulture);
            labelReproducabilityStart.Text
                = (0.1 * minSec).ToString(System.Globalization.CultureInfo.InvariantCulture);

            BackColor = Color.Transparent;

            license = LicenseManager.Instance();
            // The first frequency box starts at the licensed minimum frequency, formatted with the
            // invariant culture. The second frequency box starts empty.
            textBoxFrequency.Text = license.MinFrequency.ToString(System.Globalization.CultureInfo.InvariantCulture);
            textBoxFrequency2.Text = "";

            // Stimulus type
            comboxStimulusType.Items.Add(TEConstants.StimuliTypeString(StimulusType.NewClickNonLinear));
            // Item order matters: index 0 is the non-linear click and index 1 is the linear click, and any code mapping
            // the selected index to a stimulus type depends on this order.
            comboxStimulusType.Items.Add(TEConstants.StimuliTypeString(StimulusType.NewClickLinear));

            // Masking
            comboBoxMasking.Items.Insert(0, Resources.String_MaskingOff);
            // Explicit Insert positions fix the masking list at indexes 0 to 5, with "off" at 0.
            // The combo is filled before ReadFromSettings runs, so the items are present when it
            // runs.
            comboBoxMasking.Items.Insert(1, Resources.String_MaskingWhiteNoise);
            comboBoxMasking.Items.Insert(2, Resources.String_MaskingPinkNoise);
            comboBoxMasking.Items.Insert(3, Resources.String_MaskingLowBandNoise);
            comboBoxMasking.Items.Insert(4, Resources.String_MaskingHighBandNoise);
            comboBoxMasking.Items.Insert(5, Resources.String_MaskingNBN);

            // Runs after every minimum and combo item above is in place, so values loaded here
            // fall within prepared ranges and lists.
            ReadFromSettings();

            // Disables the whole control in read-only mode; the frequency panel and its items are
            // then set explicitly below.
            Enabled = !readOnly;

            flowLayoutPanelFrequency.Enabled = true;
            foreach (Control c in flowLayoutPanelFrequency.Controls)
            {
                // Exact type comparison: a control derived from FrequencyItem would not match and
                // would keep its current Enabled state.
                if (c.GetType() == typeof(FrequencyItem))
                {
                    c.Enabled = !readOnly;
                }
            }

            // Are we at HHU band max capacity.
            if (isHHUCompatible && (costumBands.Count >= TEConstants.HHUBandLimit))
            {
                // With HHU compatibility on (the field starts true), reaching or passing
                // TEConstants.HHUBandLimit custom bands stops further adding. For example, with a
                // limit of 8 and 8 custom bands, the Add button is disabled.
                buttonCostumAdd.Enabled = false;
            }
        }

        /// <summary>
        /// Forces the control height to 515 pixels on load, overriding whatever height the designer
        /// or parent gave it.
        /// </summary>
        private void TEOAEControl_Load(object sender, EventArgs e)
        {
            Height = 515;
        }

        #endregion

        #region private

        /// <summary>
        /// Builds a new default BandItem for a center band each time it is called, so callers can
        /// change the result without affecting later defaults. The 1000 Hz band passes 8 as its SNR
        /// argument, while the other bands use defaultSnr of 6. Adjacent bands share an edge (1189,
        /// 1682, 2379, 3365), so together they cover 840 to 4759 without gaps. Any CenterBand value
        /// not listed throws.
        /// </summary>
        private BandItem GetDefaultCenterBand(CenterBand band)
        {
            // Center bands pass -1 in the third and fourth constructor arguments, where
            // half-octave bands pass a second pair of frequencies.
            const int dummyParam = -1;
            const int defaultSnr = 6;
            // Bitwise complement: every flag bit is set except USER.
            const BandInformation bandInfo = ~BandInformation.USER;

            switch (band)
            {
                case CenterBand._1000:
                    return new BandItem(840, 1189, dummyParam, dummyParam, 1000, 8, false, bandInfo);
                case CenterBand._1500:
                    return new BandItem(1189, 1682, dummyParam, dummyParam, 1500, defaultSnr, false, bandInfo);
                case CenterBand._2000:
                    return new BandItem(1682, 2379, dummyParam, dummyParam, 2000, defaultSnr, false, bandInfo);
                case CenterBand._3000:
                    return new BandItem(2379, 3365, dummyParam, dummyParam, 3000, defaultSnr, false, bandInfo);
                case CenterBand._4000:
                    return new BandItem(3365, 4759, dummyParam, dummyParam, 4000, defaultSnr, false, bandInfo);

                default:
                    throw new Exception("Wrong center band selection");
            }
        }

        /// <summary>
        /// Maps a frequency to its default center band. It accepts both the nominal value and a
        /// nearby alternate: 1415 maps to 1500, 2001 to 2000, 2830 to 3000 and 4002 to 4000. For
        /// example, 2830 returns the 2379–3365 band. Any other number, including 5600, returns
        /// null, so callers get no band rather than an exception.
        /// </summary>
        private BandItem GetDefaultCenterBand(int centerFrequency)
            {
            switch (centerFrequency)
                {
                case 1000:
                return GetDefaultCenterBand(CenterBand._1000);
            case 1500:
            case 1415:
                return GetDefaultCenterBand(CenterBand._1500);
            case 2000:
            case 2001:
                return GetDefaultCenterBand(CenterBand._2000);
            case 3000:
            case 2830:
                return GetDefaultCenterBand(CenterBand._3000);
            case 4000:
            case 4002:
                    return GetDefaultCenterBand(CenterBand._4000);
                }

            return null;
            }

        /// <summary>
        /// Restores factory band selection: five center bands and six half-octave bands, each
        /// rebuilt in ascending order. Each checkbox is set from ValidateCheckBoxFrequency using
        /// the same edges as its band. Custom bands and selected frequency items are emptied.
        /// </summary>
        private void ResetBand()
        {
            // Reset the center band
            centerBands.Clear();
            // Cleared first, so repeated resets never duplicate entries; list order follows
            // ascending frequency, 1000 through 4000.
            centerBands.Add(GetDefaultCenterBand(CenterBand._1000));
            centerBands.Add(GetDefaultCenterBand(CenterBand._1500));
            centerBands.Add(GetDefaultCenterBand(CenterBand._2000));
            centerBands.Add(GetDefaultCenterBand(CenterBand._3000));
            centerBands.Add(GetDefaultCenterBand(CenterBand._4000));

            // The frequency pairs passed here repeat the edges in GetDefaultCenterBand, so each
            // checkbox is checked against exactly its own band.
            checkBoxCenter1000.Checked = ValidateCheckBoxFrequency(null, 840, 1189);
            checkBoxCenter1500.Checked = ValidateCheckBoxFrequency(null, 1189, 1682);
            checkBoxCenter2000.Checked = ValidateCheckBoxFrequency(null, 1682, 2379);
            checkBoxCenter3000.Checked = ValidateCheckBoxFrequency(null, 2379, 3365);
            checkBoxCenter4000.Checked = ValidateCheckBoxFrequency(null, 3365, 4759);

            // Reset the half octave band
            halfOctaveBands.Clear();
            // Each half-octave band carries two frequency pairs, such as 500–710 and 501–708.
            // ~(USER | CENTER) sets every flag bit except USER and CENTER, which keeps these bands
            // apart from center-band defaults.
            halfOctaveBands.Add(new BandItem(500, 710, 500 + 1, 708, 0, 6, false, ~(BandInformation.USER | BandInformation.CENTER)));
            halfOctaveBands.Add(new BandItem(710, 1000, 708, 1000, 0, 6, false, ~(BandInformation.USER | BandInformation.CENTER)));
            halfOctaveBands.Add(new BandItem(1000, 1410, 1000, 1413, 0, 6, false, ~(BandInformation.USER | BandInformation.CENTER)));
            halfOctaveBands.Add(new BandItem(1410, 2000, 1413, 1995, 0, 6, false, ~(BandInformation.USER | BandInformation.CENTER)));
            halfOctaveBands.Add(new BandItem(2000, 2820, 1995, 2818, 0, 6, false, ~(BandInformation.USER | BandInformation.CENTER)));
            halfOctaveBands.Add(new BandItem(2820, 4000, 2818, 3981, 0, 6, false, ~(BandInformation.USER | BandInformation.CENTER)));

            // Half-octave checkboxes are validated against the second frequency pair of each band
            // (501–708, 708–1000, and so on), not the first.
            checkBoxHO500.Checked = ValidateCheckBoxFrequency(null, 500 + 1, 708);
            checkBoxHO710.Checked = ValidateCheckBoxFrequency(null, 708, 1000);
            checkBoxHO1000.Checked = ValidateCheckBoxFrequency(null, 1000, 1413);
            checkBoxHO1410.Checked = ValidateCheckBoxFrequency(null, 1413, 1995);
            checkBoxHO2000.Checked = ValidateCheckBoxFrequency(null, 1995, 2818);
            checkBoxHO2820.Checked = ValidateCheckBoxFrequency(null, 2818, 3981);

            // Clear all other bands
            costumBands.Clear();
            selectedFrequencyItems.Clear();
        }

        #endregion

        public event onProtocolNameChangedDelegate onProtocolNameChanged;
        public event onPropertyChangedDelegate onPropertyChanged;

        public bool IsDirty { get; set; }

        private bool initializing = true;
        /// <summary>
        /// Field initializers run before the constructor body, so this list is already non-null
        /// when the constructor reads costumBands.Count.
        /// </summary>
        private List<BandItem> costumBands = new List<BandItem>();
        /// <summary>
        /// Integer entries, cleared by ResetBand together with the custom bands.
        /// </summary>
        private List<int> selectedFrequencyItems = new List<int>();
        private List<BandItem> centerBands = new List<BandItem>();
        private List<BandItem> halfOctaveBands = new List<BandItem>();

        /// <summary>
        /// Starts true, so the constructor's custom-band limit check applies by default.
        /// </summary>
        private bool isHHUCompatible = true;

        /// <summary>
        /// Taken from TestManager.Instance() during field initialization, before the constructor
        /// body runs.
        /// </summary>
        private TestManager tm = TestManager.Instance();

    } // class TEOAEControl
} // namespace IA.TEOAE.TESettingsUI
