/*
 * Manual panel that switches between three probe-tone modes, pre tymp, swept and post tymp,
 * recorded as CurrentSubIndex 1, 2 or 3. Each mode shows or hides the sweep and tymp panels and
 * resizes their table rows. The frequency combo and the two stimulus-step radios write into the
 * SweptProbeToneSettings returned by GetSettings and then notify SettingObserver; they do nothing
 * while GetSettings returns null. Load runs the pre-tymp handler so the first layout matches the
 * radio checked by default.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    public partial class ManualSweptProbeSettings : ManualUserControl
    {
        public ManualSweptProbeSettings()
        {
            InitializeComponent();
            this.Width = Convert.ToInt32(250);
            this.controlHeight = 30;

            this.Visible = false;
        }

        /// <summary>
        /// Holds the last settings cast from GetSettings; every handler reassigns it before use.
        /// </summary>
        SweptProbeToneSettings sweptSettings = null;

        #region Event Handlers
        private void radioPreTymp_Click(object sender, EventArgs e)
        {
            // Set before GetSettings so the lookup uses the pre-tymp sub-index.
            this.CurrentSubIndex = 1;
            this.sweepPanel.Visible = false;
            this.tympPanel.Visible = true;
            // Each row height is in the units of that row's SizeType: row 1 is an absolute row and
            // row 2 is a percent row.
            this.tableLayoutPanel1.RowStyles[1].Height = 0;
            this.tableLayoutPanel1.RowStyles[2].Height = 54;
            this.radio50Hz.Enabled = false;
            this.radioOctave.Enabled = false;
            TestSettings subSettings = GetSettings();
            if (subSettings != null)
            {
                this.sweptSettings = (SweptProbeToneSettings)subSettings;
                // The stored frequency is shown as its number plus " Hz", so 678 becomes "678 Hz",
                // matching the item text.
                this.comboFrequency.Text = sweptSettings.PreProbeToneFrequency + " Hz";
            }
            else
            {
                //第一次进入，还没有数据时，默认取第0项
                this.comboFrequency.Text = this.comboFrequency.Items[0].ToString();
            }
        }
        private void radioSweeped_Click(object sender, EventArgs e)
        {
            this.CurrentSubIndex = 2;
            this.sweepPanel.Visible = true;
            this.tympPanel.Visible = false;
            this.tableLayoutPanel1.RowStyles[1].Height = 75;
            this.tableLayoutPanel1.RowStyles[2].Height = 0;
            this.radio50Hz.Enabled = true;
            this.radioOctave.Enabled = true;
            TestSettings subSettings = GetSettings();
            if (subSettings != null)
            {
                this.sweptSettings = (SweptProbeToneSettings)subSettings;
                // OctaveTones checks the 1/6 octave radio; any other interval checks the 50 Hz
                // radio.
                if (sweptSettings.SweptProbeToneFreqInterval == SweptProbeToneFreqInterval.OctaveTones)
                {
                    this.radio50Hz.Checked = false;
                    this.radioOctave.Checked = true;
                }
                else
                {
                    this.radio50Hz.Checked = true;
                    this.radioOctave.Checked = false;
                }
                this.comboFrequency.Text = sweptSettings.PreProbeToneFrequency + " Hz";
            }
        }
        private void radioPostTymp_Click(object sender, EventArgs e)
        {
            // Post tymp hides both panels and, unlike the other modes, reads no settings.
            this.CurrentSubIndex = 3;
            this.sweepPanel.Visible = false;
            this.tympPanel.Visible = false;
            this.tableLayoutPanel1.RowStyles[1].Height = 0;
            this.tableLayoutPanel1.RowStyles[2].Height = 54;
            this.radio50Hz.Enabled = false;
            this.radioOctave.Enabled = false;

        }
        #endregion
        private void ManualSweptProbeSettings_Load(object sender, EventArgs e)
        {
            // Passing a null sender and null args is enough because the handler uses neither.
            radioPreTymp_Click(null, null);

        }
        private void comboFrequency_SelectedIndexChanged(object sender, EventArgs e)
        {
            TestSettings subSettings = this.GetSettings();
            if (subSettings == null)
                return;
            this.sweptSettings = (SweptProbeToneSettings)subSettings;
            // Item text such as "800 Hz" goes through the enum lookup and is converted back to an
            // int before it is stored.
            this.sweptSettings.PreProbeToneFrequency = ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(ProbeToneFrequencyDictionary.
                GetProbeToneFrequencyEnum(this.comboFrequency.Items[this.comboFrequency.SelectedIndex].ToString()));
            SettingObserver.Instance().SettingsChanged();
        }

        private void radioOctave_CheckedChanged(object sender, EventArgs e)
        {
            TestSettings subSettings = this.GetSettings();
            if (subSettings == null)
                return;
            this.sweptSettings = (SweptProbeToneSettings)subSettings;
            this.sweptSettings.SweptProbeToneFreqInterval = SweptProbeToneFreqInterval.OctaveTones;
            SettingObserver.Instance().SettingsChanged();
        }

        private void radio50Hz_CheckedChanged(object sender, EventArgs e)
        {
            TestSettings subSettings = this.GetSettings();
            if (subSettings == null)
                return;
            this.sweptSettings = (SweptProbeToneSettings)subSettings;
            this.sweptSettings.SweptProbeToneFreqInterval = SweptProbeToneFreqInterval.LinearTones;
            SettingObserver.Instance().SettingsChanged();
        }
    }

}
