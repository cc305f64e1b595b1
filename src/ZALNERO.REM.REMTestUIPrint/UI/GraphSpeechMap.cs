using System.Drawing;
using System.Windows.Forms;

using REMCommon;

namespace ZALNERO.REM.REMTestUIPrint.UI
{
    /// <summary>
    /// Dialog of the speech map element: the ear, whether the example pictures are shown and
    /// which speech map test to print (0: all; n: the n-th found in the sessions). The element
    /// prints speech map tests (TestTypes).
    /// </summary>
    public class GraphSpeechMap : GraphSpeechBase
    {
        private readonly NumericUpDown numericSpeechmap = new NumericUpDown();

        public GraphSpeechMap()
        {
            InitializeComponent();
        }

        public REMTestType TestTypes
        {
            get { return REMTestType.SpeechMap; }
        }

        public int TestIndexSpeechmap
        {
            get { return (int)numericSpeechmap.Value; }
            set { numericSpeechmap.Value = value; }
        }

        private void InitializeComponent()
        {
            AddRows();
            Label label = new Label { Text = "SpeechMap", Location = new Point(16, 118), Size = new Size(120, 20) };
            numericSpeechmap.Minimum = 0;
            numericSpeechmap.Maximum = 99;
            numericSpeechmap.Location = new Point(140, 116);
            numericSpeechmap.Size = new Size(64, 20);
            Controls.Add(label);
            Controls.Add(numericSpeechmap);
            AddButtons("GraphSpeechMap", 150);
        }
    }
}
