using System.Windows.Forms;

using REMCommon;

namespace ZALNERO.REM.REMTestUIPrint.UI
{
    /// <summary>
    /// Dialog of the visible speech element: the ear, whether the aided and the unaided curves
    /// are printed, and whether the example pictures are shown. The element prints visible
    /// speech tests (TestTypes).
    /// </summary>
    public class GraphSpeech : GraphSpeechBase
    {
        private readonly CheckBox checkBoxAided = new CheckBox();
        private readonly CheckBox checkBoxUnAided = new CheckBox();

        public GraphSpeech()
        {
            InitializeComponent();
        }

        public REMTestType TestTypes
        {
            get { return REMTestType.VisibleSpeech; }
        }

        public bool Aided
        {
            get { return checkBoxAided.Checked; }
            set { checkBoxAided.Checked = value; }
        }

        public bool UnAided
        {
            get { return checkBoxUnAided.Checked; }
            set { checkBoxUnAided.Checked = value; }
        }

        private void InitializeComponent()
        {
            checkBoxAided.Text = "Aided";
            checkBoxUnAided.Text = "Unaided";
            AddRows(checkBoxAided, checkBoxUnAided);
            AddButtons("GraphSpeech", 172);
        }
    }
}
