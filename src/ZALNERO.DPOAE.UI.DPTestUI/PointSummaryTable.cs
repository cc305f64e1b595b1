/*
 * Shows one summary row per test point for one ear and fills those rows with measured results.
 * SetTest subscribes to the test's DataReady event and calls Init, which reads the test's common
 * settings and rebuilds the rows: one per level for DPIO, otherwise one per frequency, each keyed
 * by that point's GUID. Live results arrive through TestOnDataReady and stored results through
 * SetData. Both match a result line to a row by level GUID for DPIO or by frequency GUID for
 * DPGram. The side field, set through EarSide, picks which ear's data is accepted and colours the
 * title and rows.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;

using Label=ZenveNo.UI.Label;
using Panel=ZenveNo.UI.Panel;
using TableLayoutPanel=ZenveNo.UI.TableLayoutPanel;

#endregion

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    public partial class PointSummaryTable : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Title colours: red for the right ear, blue for any other side.
        /// </summary>
        private Color blue;
        private Color red;
        /// <summary>
        /// Ear whose results are accepted; it is also given to each row that Init creates.
        /// </summary>
        private EarSide side;
        /// <summary>
        /// Test type captured by the last Init; it decides whether rows are matched on level GUID
        /// or frequency GUID.
        /// </summary>
        private TestType type;

        public PointSummaryTable()
        {
            InitializeComponent();
            blue = Colors.Blue;
            red = Colors.Red;
            // Runs after InitializeComponent because the setter writes to labelTitle; no rows
            // exist yet, so only the title colour changes here.
            EarSide = EarSide.Right;
        }

        /// <summary>
        /// Reads Test, so it is called only from SetTest, after a test has been assigned.
        /// </summary>
        private void Init()
        {
            CommonSettings settings = Test.TestSettings.CommonSettings;
            type = settings.TestType;

            tableLayoutPanel1.SuspendLayout();
            // Rows from an earlier Init are gathered first and removed afterwards, because
            // removing them while enumerating Controls would change the collection in mid-loop.
            List<System.Windows.Forms.Control> deleteControls = new List<System.Windows.Forms.Control>();
            foreach (var control in tableLayoutPanel1.Controls)
            {
                if (control is PointSummaryItem)
                {
                    deleteControls.Add((System.Windows.Forms.Control)control);
                }
            }
            foreach (System.Windows.Forms.Control control in deleteControls)
            {
                tableLayoutPanel1.Controls.Remove(control);
                control.Dispose();
                // Rows 0 and 1 hold the designer's title and header styles, so each removed item
                // drops the first item-row style at index 2; with 4 old items, four styles are
                // removed and the two header styles remain.
                tableLayoutPanel1.RowStyles.RemoveAt(2);
            }

            int rows;
            if (type == TestType.DPIO) rows = settings.Levels.Count;
            else rows = settings.Frequencies.Count;

            // The two header rows take 35 + 50 = 85 pixels and each point takes 30, so 5
            // frequencies give a RowCount of 8 and a height of 235.
            tableLayoutPanel1.RowCount = rows + 3;
            tableLayoutPanel1.Height = 85 + 30*rows;

            {
                // Item rows start below the title (row 0) and the column headers (row 1).
                int index = 2;
                if (type == TestType.DPIO)
                {
                    labelFirstEntry.Text = Properties.Resources.Level;
                    labelFirstEntrySub.Text = "(" + Properties.Resources.dBSPL + ")";
                    foreach (Level level in settings.Levels)
                    {
                        //set first column in table as PointSummaryTable differs for Level and Frequency
                        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30));
                        PointSummaryItem item = new PointSummaryItem(level.Value, level.Guid, false) { Dock = System.Windows.Forms.DockStyle.Fill , EarSide=side };
                        // The final row is flagged by comparing each level with the last element
                        // of the settings list.
                        if (level == settings.Levels.Last()) item.IsLastEntry = true;
                        tableLayoutPanel1.Controls.Add(item, 0, index++);
                        tableLayoutPanel1.SetColumnSpan(item, 6);
                    }
                }
                else
                {
                    labelFirstEntry.Text = Properties.Resources.f2;
                    labelFirstEntrySub.Text = "(" + Properties.Resources.Hz + ")";
                    foreach (Frequency frequency in settings.Frequencies)
                    {
                        //set first column in table as PointSummaryTable differs for Level and Frequency
                        tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30));
                        // Frequency rows carry the frequency's Mandatory flag, whereas level rows
                        // pass false.
                        PointSummaryItem item = new PointSummaryItem(frequency.Value, frequency.Guid, frequency.Mandatory) { Dock = System.Windows.Forms.DockStyle.Fill , EarSide = side};
                        if (frequency == settings.Frequencies.Last()) item.IsLastEntry = true;
                        tableLayoutPanel1.Controls.Add(item, 0, index++);
                        tableLayoutPanel1.SetColumnSpan(item, 6);
                    }
                }
                tableLayoutPanel1.ResumeLayout();
            }
        }

        public EarSide EarSide
        {
            set
            {
                side = value;

                Color titleColor = blue;
                if (value == EarSide.Right) titleColor = red;

                labelTitle.ForeColor = titleColor;

                // Rows that already exist are recoloured at once; rows built later receive side in
                // Init.
                foreach (var control in tableLayoutPanel1.Controls)
                {
                    if (control is PointSummaryItem)
                    {
                        PointSummaryItem item = (PointSummaryItem)control;
                        item.EarSide = value;
                    }
                }
            }
        }

        /// <summary>
        /// Only the rows' values are cleared; the rows themselves stay until the next Init.
        /// </summary>
        public void ClearData()
        {
            foreach (var control in tableLayoutPanel1.Controls)
            {
                if (control is PointSummaryItem)
                {
                    PointSummaryItem item = (PointSummaryItem)control;
                    item.ClearData();
                }
            }
        }
        public IDpTest Test { get; set; }

        public void SetTest(IDpTest testLogic)
        {
            // A null test is ignored, and the current subscription is kept.
            if (testLogic == null) return;
            // The previous test is unhooked before the new one is hooked, so passing the same test
            // again still leaves a single subscription.
            if (Test != null) Test.DataReady -= TestOnDataReady;
            Test = testLogic;
            Test.DataReady += TestOnDataReady;
            Init();
        }

        private void TestOnDataReady(TestData data)
        {
            // Results for the other ear, calibration data, rejected data, probe-check data and
            // sets without a first entry are dropped before any thread switch.
            if (data.DataSet[0] == null || data.EarSide != side || data.Calibrating || data.Rejected || (data is ProbeCheckData)) return;
            // DataReady may be raised off the UI thread; the call is queued onto the control's
            // thread and re-enters this method, which repeats the checks above.
            if (InvokeRequired) 
            {
                System.Windows.Forms.MethodInvoker ud = () => TestOnDataReady(data);
                BeginInvoke(ud);
                return;
            }

            // Only the first entry of DataSet is used, cast to DPTestLine.
            DPTestLine line = (DPTestLine)data.DataSet[0];

            foreach (var control in tableLayoutPanel1.Controls)
            {
                if (control is PointSummaryItem)
                {
                    PointSummaryItem item = (PointSummaryItem)control;
                    // A line updates every row whose GUID matches; for DPIO the key is the level
                    // GUID, and for DPGram it is the frequency GUID.
                    if ((type == TestType.DPIO && item.GUID == line.LevelGuid)
                    || (type == TestType.DPGram && item.GUID == line.FrequencyGuid))
                    {
                        item.SetData(line.DpLevel, line.Noise, line.Reliability, line.DPFound);
                    }
                }
            }
        }

        public void SetData(TestRecord testrecord)
        {
            if (testrecord == null) return;

            // Every measured entry for the current ear is walked, and each of its lines goes to
            // the matching rows in record order, so a row matched by several lines gets SetData
            // once per line.
            foreach (var  data in testrecord.Data)
            {
                if (data.Measured.Earside == side)
                {
                    foreach (DPTestLine line in data.Measured.TestLines)
                    {
                        foreach (var control in tableLayoutPanel1.Controls)
                        {
                            if (control is PointSummaryItem)
                            {
                                PointSummaryItem item = (PointSummaryItem)control;
                                if ( (type == TestType.DPIO && item.GUID == line.LevelGuid)
                                  || (type == TestType.DPGram && item.GUID == line.FrequencyGuid))
                                {
                                    item.SetData(line.DpLevel, line.Noise, line.Reliability, line.DPFound);
                                }
                            }
                        }
                    } 
                }
            }
        }

        private void panel1_Resize(object sender, EventArgs e)
        {
            // When the scroll panel's child at index 1 is visible, the table is kept 12 pixels
            // narrower than the scroll panel; otherwise it takes the full width.
            if (scrollPanel1.Controls[1].Visible)
                tableLayoutPanel1.Width = scrollPanel1.Width - 12;
            else
                tableLayoutPanel1.Width = scrollPanel1.Width;
        }
    }
}
