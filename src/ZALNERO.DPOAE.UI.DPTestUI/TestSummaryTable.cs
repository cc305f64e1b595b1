/*
 * Shows one ear's test settings and a count of passed test lines. SetTest subscribes to the test's
 * DataReady event and calls Init, which fills the settings labels and picks which of two rows is
 * visible. During a live test, each DPFound line for this ear raises the count; SetData instead
 * recounts from a stored record. In both cases, once the count reaches the minimum with pass/refer
 * enabled, a check picture replaces the criterion label. The EarSide setter recolors the value
 * labels.
 */
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.UI;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    public partial class TestSummaryTable : UserControl
    {
        public IDpTest Test { get; set; }
        private Color blue;
        private Color red;
        /// <summary>
        /// Set only by Init; until SetTest runs, it stays 0 and passReferEnabled stays false, so
        /// the check picture cannot appear.
        /// </summary>
        private int minPassCount;
        private int passCount;
        private bool passReferEnabled;
        /// <summary>
        /// Filter for incoming data: events and recorded data for the other ear are ignored.
        /// </summary>
        private EarSide earside;

        public TestSummaryTable()
        {
            InitializeComponent();
            // The colors must be assigned before the EarSide setter runs, because the setter reads
            // them.
            blue = Colors.Blue;
            red = Colors.Red;
            Clear();
            EarSide = EarSide.Right;
        }

        /// <summary>
        /// Write-only. Only Left and Right recolor the labels; any other value is stored as the
        /// filter but leaves the colors unchanged.
        /// </summary>
        public EarSide EarSide 
        { 
            set 
            {
                earside = value;
                if (value == EarSide.Left)
                {
                    labelTitle.ForeColor = blue;
                    labelGRAMStimLevel.ForeColor = blue;
                    labelIOFrequency.ForeColor = blue;
                    labelRatio.ForeColor = blue;
                    labelReliabilityCriteria.ForeColor = blue;
                    labelPasses.ForeColor = blue;
                }
                if (value == EarSide.Right)
                {
                    labelTitle.ForeColor = red;
                    labelGRAMStimLevel.ForeColor = red;
                    labelIOFrequency.ForeColor = red;
                    labelRatio.ForeColor = red;
                    labelReliabilityCriteria.ForeColor = red;
                    labelPasses.ForeColor = red;
                }
            } 
        }

        /// <summary>
        /// Resets the displayed values and the live count, but keeps the subscription, minPassCount
        /// and passReferEnabled.
        /// </summary>
        public void Clear()
        {
            labelGRAMStimLevel.Text = "-";
            labelIOFrequency.Text = "-";
            labelRatio.Text = "-";
            labelReliabilityCriteria.Text = "-";            
            labelPasses.Text = "-";
            passCount = 0;
            pictureBoxPasses.Visible = false;
            labelPassCriteria.Visible = true;
        }

        /// <summary>
        /// Requires Test to be set. Row 1 (stimulus level) and row 2 (IO frequency) are exclusive:
        /// the unused one gets height 0. For example, Level 65 with LevelRelation 10 shows "65/55"
        /// followed by the dBSPL resource text.
        /// </summary>
        private void Init()
        {
            var s = Test.TestSettings.CommonSettings;
            labelReliabilityCriteria.Text = Trim(DPStatic.ToString(s.Reliability, 2)) + "%";
            labelRatio.Text = DPStatic.ToString(s.FrequencyRatio, 2); ;
            passReferEnabled = s.EnablePassRefer;
            minPassCount = s.MinPasses;
            passCount = 0;
            if (passReferEnabled)
            {
                labelPassCriteria.Text = "(" + s.MinPasses + ")";                
                pictureBoxPasses.Visible = false;
                labelPassCriteria.Visible = true;
            }
            else
            {
                labelPassCriteria.Text = "";
                pictureBoxPasses.Visible = false;
                labelPassCriteria.Visible = false;
            }
            if (s.TestType == TestType.DPIO)
            {
                labelIOFrequency.Text = s.Frequency.Value + " " + Properties.Resources.Hz;
                tableLayoutPanel1.RowStyles[1].Height = 0;
                tableLayoutPanel1.RowStyles[2].Height = 30;
            }
            else
            {
                labelGRAMStimLevel.Text = s.Level.Value + "/" + (s.Level.Value - s.LevelRelation) + " " + Properties.Resources.dBSPL;
                tableLayoutPanel1.RowStyles[1].Height = 30;
                tableLayoutPanel1.RowStyles[2].Height = 0;
            }
        }

        /// <summary>
        /// Drops a trailing ".00" or a single trailing "0": "95.00" becomes "95", "95.50" becomes
        /// "95.5", and "95.55" is unchanged. The input needs at least three characters for the
        /// first Substring.
        /// </summary>
        private string Trim(string rel)
        {
            string s = rel;
            if (rel.Substring(rel.Length - 3, 3) == ".00")
            {
                return rel.Substring(0, rel.Length - 3);
            }
            if (rel.Substring(rel.Length - 1, 1) == "0")
            {
                return rel.Substring(0, rel.Length - 1);
            }
            return s;
        }

        public void SetTest(IDpTest testLogic)
        {
            if (testLogic == null) return;
            if (Test != null) Test.DataReady -= TestOnDataReady;
            Test = testLogic;
            // The handler on the previous test is removed first, so only one handler stays
            // subscribed.
            Test.DataReady += TestOnDataReady;
            Init();
        }

        private void TestOnDataReady(TestData data)
        {
            // The filter runs before marshalling, so data from the other ear, calibration,
            // rejected data and probe-check data never reach the UI thread.
            if (data.DataSet[0] == null || data.EarSide != earside || data.Calibrating || data.Rejected || (data is ProbeCheckData)) return;
            if (InvokeRequired)
            {
                // Reposts the call to the UI thread; there the filter passes again and the labels
                // are updated.
                BeginInvoke((MethodInvoker)(() => TestOnDataReady(data)));
                return;
            }
            DPTestLine testLine = (DPTestLine)data.DataSet[0];
            if (testLine.DPFound) passCount++;
            labelPasses.Text = passCount.ToString(CultureInfo.CurrentCulture);
            // With MinPasses 3, the check picture takes the criterion label's place on the third
            // DPFound line and stays while the count holds.
            if (passCount >= minPassCount && passReferEnabled)
            {
                pictureBoxPasses.Location = labelPassCriteria.Location;
                pictureBoxPasses.Visible = true;
                labelPassCriteria.Visible = false;
            }
            else
            {
                pictureBoxPasses.Visible = false;
                labelPassCriteria.Visible = true;
            }
        }

        /// <summary>
        /// Recounts DPFound lines for this ear across all recorded data. It does not write
        /// passCount, so later live events continue from the old count.
        /// </summary>
        public void SetData(TestRecord testrecord)
        {
            if (testrecord == null) return;
            int i = 0;
            foreach (RecordedData data in testrecord.Data)
            {
                if (data.Measured.Earside == earside)
                {
                    foreach (DPTestLine line in data.Measured.TestLines)
                    {
                        if (line.DPFound) i++;
                    }
                }
            }
            labelPasses.Text = i.ToString(CultureInfo.CurrentCulture);
            // Uses minPassCount and passReferEnabled from the last Init.
            if (i >= minPassCount && passReferEnabled)
            {
                pictureBoxPasses.Location = labelPassCriteria.Location;
                pictureBoxPasses.Visible = true;
                labelPassCriteria.Visible = false;
            }
            else
            {
                pictureBoxPasses.Visible = false;
                labelPassCriteria.Visible = true;
            }
        }
    }
}
