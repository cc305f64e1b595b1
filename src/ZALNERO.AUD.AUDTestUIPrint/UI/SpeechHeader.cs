using System.Windows.Forms;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// Edits the header text of a speech graph; an empty header lets the graph title itself.
    /// </summary>
    public partial class SpeechHeader : Form
    {
        public SpeechHeader()
        {
            InitializeComponent();
        }

        public string Header
        {
            get { return textBoxHeader.Text; }
            set { textBoxHeader.Text = value; }
        }
    }
}
