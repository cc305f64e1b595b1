/*
 * Shows one ear's test-line results for a TE test as rows of BandSummaryItem controls under a
 * fixed title and header. FillTable is the main entry point. It sets the ear, and if the test has
 * data for that ear it rebuilds the rows from the settings, recalculates and evaluates the test,
 * then writes signal, noise and pass state into the rows. The Settings setter must run before the
 * Data setter, because Data only fills rows that already exist and matches them to line indexes by
 * their order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;

namespace ZALNERO.TEOAE.UI.TETestUI
{
    /// <summary>
    /// TableLayoutPanel for TE test results of a band and a specific ear
    /// </summary>
    public partial class BandSummaryTable : UserControl
    {
        #region Members
        /// <summary>
        /// Title colours: red for the right ear, blue for any other side.
        /// </summary>
        Color blue, red;
        /// <summary>
        /// Read by the Settings and Data setters, so rows that are created or refreshed follow the
        /// current ear.
        /// </summary>
        EarSide side;
        #endregion

        /// <summary>
        /// Ctor
        /// </summary>
        public BandSummaryTable()
        {
            InitializeComponent();
            blue = Colors.Blue;
            red = Colors.Red;
            // This runs after InitializeComponent so that labelTitle exists; there are no item
            // rows yet, so only the title colour changes.
            EarSide = EarSide.Right;
        }

        /// <summary>
        /// Ear
        /// </summary>
        public EarSide EarSide
        {
            set
            {
                side = value;
                Color c = blue;
                // Any value other than Right, such as Left, keeps blue.
                if (value == EarSide.Right) c = red;
                labelTitle.ForeColor = c;
                foreach (Control ctrl in tableLayoutPanel1.Controls)
                {
                    if (ctrl is BandSummaryItem)
                    {
                        BandSummaryItem bsi = (BandSummaryItem)ctrl;
                        bsi.EarSide = value;
                    }
                }
            }
        }

        #region Exposed Properties
        /// <summary>
        /// clear data
        /// </summary>
        public void ClearData()
        {
            foreach (Control c in tableLayoutPanel1.Controls)
            {
                if (c is BandSummaryItem)
                {
                    BandSummaryItem tsi = (BandSummaryItem)c;
                    tsi.ClearData();
                }
            }
        }

        /// <summary>
        /// fill table
        /// </summary>
        public void FillTable(TETest test, EarSide earSide, double pinSpacing)
        {
            // The ear is set first because HasData, the Settings setter and the Data setter all
            // read side.
            EarSide = earSide;
            if (test.HasData(side))
            {
                Settings = test.Settings;               // create table
                // The test is recalculated and evaluated before Data reads the signal, noise and
                // line results, so those results reflect this ear.
                test.RecalculateBands(test.Settings, earSide);
                test.Evaluate(earSide, TestStatus.Stopped, true);
                Data = test;                            // fill table with data
            }
            else
            {
                // Without data, the existing rows are kept and only emptied; their number is left
                // unchanged.
                ClearData();
            }
        }

        /// <summary>
        /// Settings
        /// </summary>
        public TestSettings Settings
        { 
            set
            {
                tableLayoutPanel1.SuspendLayout();
                // Items are collected into a separate list first, because removing them while
                // enumerating Controls would change that collection mid-loop.
                List<Control> oldItems = new List<Control>();
                foreach (Control c in tableLayoutPanel1.Controls)
                {
                    if (c is BandSummaryItem)
                    {
                        oldItems.Add(c);            // remove existing items
                    }
                }
                foreach (Control c in oldItems)
                {
                    tableLayoutPanel1.Controls.Remove(c);
                    // Rows 0 and 1 hold the title and header, so each removed item drops the style
                    // at index 2. For example, four old items bring RowStyles back to its two
                    // header entries.
                    tableLayoutPanel1.RowStyles.RemoveAt(2);
                    c.Dispose();
                }
                // For example, 6 lines give a RowCount of 9 and a height of 85 + 180 = 265 pixels,
                // with 30 pixels per item row to match the row style below.
                tableLayoutPanel1.RowCount = value.TestLineData.Count + 3;     // create new items, +3 for header, footer and 1 line column
                tableLayoutPanel1.Height = 85 + value.TestLineData.Count * 30;
                int row = 2;
                foreach (TestLineSetting tls in value.TestLineData)
                {
                    tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
                    BandSummaryItem tsi = new BandSummaryItem(tls.LineName, tls.Mandatory);
                    tsi.Dock = DockStyle.Fill;
                    tsi.EarSide = side;
                    tableLayoutPanel1.Controls.Add(tsi, 0, row++);                
                    tableLayoutPanel1.SetColumnSpan(tsi, 5);
                    // row has already been incremented by the Add call, so it equals Count + 2
                    // only after the final item. For example, 3 lines fill rows 2, 3 and 4, and
                    // row then becomes 5.
                    if (row == (value.TestLineData.Count + 2)) tsi.IsLastEntry = true;
                }
                tableLayoutPanel1.ResumeLayout();
            }
        }

        /// <summary>
        /// Data
        /// </summary>
        public TETest Data
        {
            set
            {
                // Only BandSummaryItem controls advance line. This relies on Controls keeping the
                // order in which the Settings setter added them, so the nth item shows line n.
                int line = 0;
                foreach (Control c in tableLayoutPanel1.Controls)
                {
                    if (c is BandSummaryItem)
                    {
                        BandSummaryItem tsi = (BandSummaryItem)c;
                        tsi.EarSide = side;
                        double signal = value.GetSignal(line, side);
                        double noise = value.GetNoise(line, side);
                        ScreenerStatus result = value.GetLineResult(line, side);
                        // Only ScreenerStatus.Pass marks the row as passed; every other status
                        // passes false.
                        tsi.SetData(signal, noise, result == ScreenerStatus.Pass);
                        line++;
                    }
                }
            }
        }
        #endregion
        #region Event handler
        private void panel1_Resize(object sender, EventArgs e)
        {
            // The second child of scrollPanel1 is treated as the scrollbar. While it is visible,
            // the table is narrowed by 12 pixels.
            if (scrollPanel1.Controls[1].Visible)
                tableLayoutPanel1.Width = scrollPanel1.Width - 12;  // scrollbar present
            else tableLayoutPanel1.Width = scrollPanel1.Width;      // scrollbar not visible
        }
        #endregion
    }
}
