using System.Drawing;
using System.Windows.Forms;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.TESettingsUI
{
    /// <summary>
    /// One band in the short band list of the settings: a selection box and the band's centre in
    /// kHz. The tag names the band kind and frequency ("Center1000", "HalfOctave1000"), which the
    /// centre and half octave boxes look the band up by.
    /// </summary>
    public partial class FrequencyItemSmall : UserControl
    {
        public FrequencyItemSmall(int index, TestLineSetting tls, BandInformation bi)
        {
            InitializeComponent();
            BackColor = Color.Transparent;
            checkBoxSelected.Text = tls.LineName;

            if (bi == BandInformation.CENTER)
                Tag = "Center" + tls.CenterFrequency;
            else if (bi == BandInformation.HALFOCTAVE)
                Tag = "HalfOctave" + tls.StartFrequency;
            else
                Tag = "Band" + index;
        }

        public override string Text
        {
            get { return checkBoxSelected.Text; }
            set { checkBoxSelected.Text = value; }
        }

        public bool Checked
        {
            get { return checkBoxSelected.Checked; }
            set { checkBoxSelected.Checked = value; }
        }

        /// <summary>
        /// A band outside the licensed frequency range is shown in red.
        /// </summary>
        public bool Licensed
        {
            set { checkBoxSelected.ForeColor = value ? SystemColors.ControlText : Color.Red; }
        }
    }
}
