using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZenveNo.GeneralHardware.TEOAE;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;

namespace ZALNERO.TEOAE.UI.TETestUI
{
    using Extensions;

    /// <summary>
    /// The summary of the current test on the main screen: one row a value of the running data of
    /// the ear under test (time, sweeps, stimulus, reproducibility, response and the bands that
    /// passed). Clear shows dashes.
    /// </summary>
    public partial class TestSummaryTable : UserControl
    {
        private static readonly string[] captions =
        {
            "Test time", "Accepted sweeps", "Rejected sweeps", "Stimulus level", "Stimulus stability",
            "Reproducibility", "Total OAE response", "A & B mean", "A - B difference", "Pressure", "Bands passed"
        };

        private readonly ZenveNo.UI.Label[] values = new ZenveNo.UI.Label[captions.Length];

        public TestSummaryTable()
        {
            InitializeComponent();
            Clear(true);
        }

        /// <summary>
        /// Shows dashes in every row; with resetTitle the title loses the ear it named.
        /// </summary>
        public void Clear(bool resetTitle)
        {
            foreach (ZenveNo.UI.Label label in values)
                label.Text = "-";
            if (resetTitle)
                labelTitle.Text = "Test summary";
        }

        /// <summary>
        /// Shows one ear of a test: its running data and the number of bands that passed.
        /// </summary>
        public void SetData(TETest test, EarSide side)
        {
            if (test == null || !test.HasData(side) || (side != EarSide.Left && side != EarSide.Right))
            {
                Clear(true);
                return;
            }
            RunningData rd = side == EarSide.Left ? test.LeftRunningData : test.RightRunningData;
            labelTitle.Text = "Test summary " + (side == EarSide.Left ? "left" : "right");
            SetRunningData(rd);
            values[10].Text = (side == EarSide.Left ? test.LeftPassCount : test.RightPassCount).ToString(CultureInfo.InvariantCulture)
                + " / " + test.GetCalcLinesCount(side).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Shows the running data sent while a test runs.
        /// </summary>
        public void SetRunningData(RunningData rd)
        {
            values[0].Text = rd.time.ToString(0) + " s";
            values[1].Text = rd.accepted.ToString(CultureInfo.InvariantCulture);
            values[2].Text = rd.rejected.ToString(CultureInfo.InvariantCulture);
            values[3].Text = rd.stimLevel.ToString(CultureInfo.InvariantCulture) + " dB SPL";
            values[4].Text = rd.stabilityPCT.ToString(CultureInfo.InvariantCulture) + " %";
            values[5].Text = rd.waverepro.ToString(CultureInfo.InvariantCulture) + " %";
            // The device marks a response it did not compute with INVALID (in tenths).
            if (System.Math.Abs(TEConstants.INVALID - rd.totalOAEResponse * 10) < 1)
                values[6].Text = "-- dB";
            else
                values[6].Text = rd.totalOAEResponse.ToString(1) + " dB";
            values[7].Text = rd.ABMean.ToString(1) + " dB";
            values[8].Text = rd.ABDiff.ToString(1) + " dB";
            values[9].Text = rd.pressure.ToString(CultureInfo.InvariantCulture) + " daPa";
        }

        private void InitializeComponent()
        {
            this.labelTitle = new ZenveNo.UI.Label();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.labelTitle.Location = new Point(4, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(220, 20);
            this.Controls.Add(this.labelTitle);
            for (int i = 0; i < captions.Length; i++)
            {
                ZenveNo.UI.Label caption = new ZenveNo.UI.Label();
                caption.Location = new Point(4, 28 + 20 * i);
                caption.Name = "labelCaption" + i;
                caption.Size = new Size(130, 18);
                caption.Text = captions[i];
                this.Controls.Add(caption);
                values[i] = new ZenveNo.UI.Label();
                values[i].Location = new Point(136, 28 + 20 * i);
                values[i].Name = "labelValue" + i;
                values[i].Size = new Size(90, 18);
                values[i].TextAlign = ContentAlignment.MiddleRight;
                this.Controls.Add(values[i]);
            }
            // 
            // TestSummaryTable
            // 
            this.BackColor = Color.Transparent;
            this.ForeColor = Color.White;
            this.Name = "TestSummaryTable";
            this.Size = new Size(230, 28 + 20 * captions.Length);
            this.ResumeLayout(false);
        }

        private ZenveNo.UI.Label labelTitle;
    }
}
