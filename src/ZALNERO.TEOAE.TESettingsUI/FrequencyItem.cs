using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.TESettingsUI
{
    /// <summary>
    /// One band in the band list of the TEOAE settings: a selection box, the band, the SNR it needs
    /// and whether it must pass. The SNR and mandatory values are kept in the band's line setting;
    /// a user edit is also reported, so the settings can copy it to the other selected bands.
    /// </summary>
    public partial class FrequencyItem : UserControl
    {
        public delegate void OnMandatoryChanged(bool mandatory);
        public delegate void OnSNRChanged(int snr);
        public delegate void OnCheckedChanged();

        public event OnMandatoryChanged onMandatoryChanged;
        public event OnSNRChanged onSNRChanged;
        public event OnCheckedChanged onCheckedChanged;

        /// <summary>
        /// The band this item edits.
        /// </summary>
        public TestLineSetting testLineSetting;

        private readonly int index;

        /// <summary>
        /// Set while a value is written from code, so only user edits are reported.
        /// </summary>
        private bool updating;

        public FrequencyItem(int index, TestLineSetting tls)
        {
            this.index = index;
            testLineSetting = tls;
            InitializeComponent();
            BackColor = Color.Transparent;

            updating = true;
            labelBand.Text = string.Format(CultureInfo.InvariantCulture, "{0} kHz  ({1} - {2} Hz)",
                tls.ToString(), tls.StartFrequency, tls.EndFrequency);
            numericUpDownSNR.Value = Math.Max(numericUpDownSNR.Minimum, Math.Min(numericUpDownSNR.Maximum, tls.MinSNR));
            checkBoxMandatory.Checked = tls.Mandatory;
            updating = false;
        }

        public override string Text
        {
            get { return labelBand.Text; }
            set { labelBand.Text = value; }
        }

        public bool Checked
        {
            get { return checkBoxSelected.Checked; }
            set { checkBoxSelected.Checked = value; }
        }

        public int MinSNR
        {
            get { return testLineSetting.MinSNR; }
            set
            {
                testLineSetting.MinSNR = value;
                updating = true;
                numericUpDownSNR.Value = Math.Max(numericUpDownSNR.Minimum, Math.Min(numericUpDownSNR.Maximum, value));
                updating = false;
            }
        }

        public bool Mandatory
        {
            get { return testLineSetting.Mandatory; }
            set
            {
                testLineSetting.Mandatory = value;
                updating = true;
                checkBoxMandatory.Checked = value;
                updating = false;
            }
        }

        /// <summary>
        /// A band outside the licensed frequency range is shown in red.
        /// </summary>
        public bool Licensed
        {
            set { labelBand.ForeColor = value ? SystemColors.ControlText : Color.Red; }
        }

        private void checkBoxSelected_CheckedChanged(object sender, EventArgs e)
        {
            if (onCheckedChanged != null)
                onCheckedChanged();
        }

        private void numericUpDownSNR_ValueChanged(object sender, EventArgs e)
        {
            if (updating)
                return;
            testLineSetting.MinSNR = (int)numericUpDownSNR.Value;
            if (onSNRChanged != null)
                onSNRChanged(testLineSetting.MinSNR);
        }

        private void checkBoxMandatory_CheckedChanged(object sender, EventArgs e)
        {
            if (updating)
                return;
            testLineSetting.Mandatory = checkBoxMandatory.Checked;
            if (onMandatoryChanged != null)
                onMandatoryChanged(testLineSetting.Mandatory);
        }
    }
}
