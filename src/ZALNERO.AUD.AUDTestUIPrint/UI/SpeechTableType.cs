using System.Windows.Forms;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// Chooses the kind of speech table: word recognition or speech reception threshold, each in
    /// the normal or the US layout.
    /// </summary>
    public partial class SpeechTableType : Form
    {
        public SpeechTableType()
        {
            InitializeComponent();
        }

        public TableType TestType
        {
            get
            {
                if (radioButtonSRT.Checked)
                    return TableType.SRT;
                if (radioButtonWRUS.Checked)
                    return TableType.WR_US;
                if (radioButtonSRTUS.Checked)
                    return TableType.SRT_US;
                return TableType.WR;
            }
            set
            {
                radioButtonWR.Checked = value == TableType.WR || value == TableType.Undefined;
                radioButtonSRT.Checked = value == TableType.SRT;
                radioButtonWRUS.Checked = value == TableType.WR_US;
                radioButtonSRTUS.Checked = value == TableType.SRT_US;
            }
        }
    }
}
