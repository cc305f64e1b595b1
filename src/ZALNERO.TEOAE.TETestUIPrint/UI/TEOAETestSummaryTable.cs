/*
 * A user control that lays out one ear's results for one test of a session as a table, and marks
 * which pass criteria were met. PopulateSessions stores the session and calls LoadData. Setting
 * Earside stores the ear and reloads from the same stored session. LoadData colors the value
 * labels by ear, fills each row, recalculates bands and pass counts on the test, then hands off to
 * LoadCriteriaInfo for the check-or-threshold column. SetShow only changes row heights and never
 * touches the data, so it can be called before or after loading.
 */
using System;
using System.Drawing;

using ZenveNo.UI;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TETestUIPrint.Properties;
using ZenveNo.GeneralHardware.TEOAE;
using ZALNERO.TEOAE.TECommon;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.TEOAE.TETestUIPrint.UI
{
    using Extensions;

    public partial class TEOAETestSummaryTable : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Kept by PopulateSessions so the Earside setter can redraw without being given the
        /// session again.
        /// </summary>
        private TESession teSession;
        /// <summary>
        /// A 1-based position into session.Tests. The default 0 makes LoadData return without
        /// changing anything until TestIndex is set.
        /// </summary>
        private int index;

        /// <summary>
        /// The control starts on the right ear, so a first load without setting Earside shows
        /// right-ear data.
        /// </summary>
        private EarSide side = EarSide.Right;

        public TEOAETestSummaryTable()
        {
            InitializeComponent();
            // Replaces the dark gray title color the designer resources assign.
            labelTestSummary.ForeColor = Color.Black;
        }

        public EarSide Earside
        {
            get { return side; }
            set
            {
                side = value;
                // Before PopulateSessions has run, teSession is null and LoadData returns at its
                // first check, so setting the ear early only stores it.
                this.LoadData(teSession);
            }
        }

        public int TestIndex
        {
            get { return index; }
            // Setting the index does not redraw. Set it before PopulateSessions or Earside, or the
            // table keeps showing the previous test.
            set { index = value; }
        }

        public void SetShow(bool stimulusLevel, bool stimulusType, bool stimulusStability, bool acceptedSweeps, bool rejectedSweeps, bool resposeRepro, bool totalOAE, bool abMean, bool abDiff, bool testTime, bool mep, bool bands)
        {
            // Every row is first reset to its designer height so that a row hidden by an earlier
            // call shows again when its flag is now true. Row 0 is the title and is never hidden.
            this.layoutPanel.RowStyles[0].Height = 45;
            this.layoutPanel.RowStyles[1].Height = 25;
            this.layoutPanel.RowStyles[2].Height = 25;
            this.layoutPanel.RowStyles[3].Height = 25;
            this.layoutPanel.RowStyles[4].Height = 25;
            this.layoutPanel.RowStyles[5].Height = 25;
            this.layoutPanel.RowStyles[6].Height = 25;
            this.layoutPanel.RowStyles[7].Height = 25;
            this.layoutPanel.RowStyles[8].Height = 25;
            this.layoutPanel.RowStyles[9].Height = 25;
            this.layoutPanel.RowStyles[10].Height = 25;
            this.layoutPanel.RowStyles[11].Height = 25;
            this.layoutPanel.RowStyles[12].Height = 25;

            // Rows are hidden by giving them zero height, so the other rows keep their indexes.
            // Rows 1 to 12 hold, in order: level, type, stability, accepted, rejected,
            // reproducibility, total OAE, A/B mean, A/B difference, time, MEP and passes. The
            // bands flag controls the passes row.
            if (!stimulusLevel)
                this.layoutPanel.RowStyles[1].Height = 0;
            if (!stimulusType)
                this.layoutPanel.RowStyles[2].Height = 0;
            if (!stimulusStability)
                this.layoutPanel.RowStyles[3].Height = 0;
            if (!acceptedSweeps)
                this.layoutPanel.RowStyles[4].Height = 0;
            if (!rejectedSweeps)
                this.layoutPanel.RowStyles[5].Height = 0;
            if (!resposeRepro)
                this.layoutPanel.RowStyles[6].Height = 0;
            if (!totalOAE)
                this.layoutPanel.RowStyles[7].Height = 0;
            if (!abMean)
                this.layoutPanel.RowStyles[8].Height = 0;
            if (!abDiff)
                this.layoutPanel.RowStyles[9].Height = 0;
            if (!testTime)
                this.layoutPanel.RowStyles[10].Height = 0;
            if (!mep)
                this.layoutPanel.RowStyles[11].Height = 0;
            if (!bands)
                this.layoutPanel.RowStyles[12].Height = 0;
        }

        public void PopulateSessions(TESession session)
        {
            // The session must be stored before the load, because later Earside changes reload
            // from this field.
            teSession = session;
            this.LoadData(teSession);
        }

        /// <summary>
        /// Load data for TE Hearing Test summary table.
        /// If there is no result for either right or left ear, dashes will be printed out.
        /// </summary>
        /// <param name="session">TESession containing TETests</param>
        public void LoadData(TESession session)
        {
            // A null or empty session returns early and leaves whatever the labels showed before.
            if (session == null || session.Tests.Count == 0) return;
            // Valid indexes run from 1 to Count. With 3 tests, index 3 reads Tests[2], while index
            // 0 or 4 returns without change.
            if (index > session.Tests.Count || index < 1) return;

            Color barColor;
            TETest test = session.Tests[index - 1];
            // Red for the right ear and blue for the left. The same side also chooses the running
            // data below.
            if (side == EarSide.Right)
            {
                barColor = Color.FromArgb(174, 27, 27); //Red
            }
            else
            {
                barColor = Color.FromArgb(0, 89, 157); //Blue
            }

            RunningData rd = null;
            if (side == EarSide.Right)
            {
                rd = test.RightRunningData;
            }
            else
            {
                rd = test.LeftRunningData;
            }

            // Starting to put together the table...
            labelTestSummary.Font = new Font("Tahoma", 14.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)(0));
            // The title is the summary caption followed by the localized ear name.
            labelTestSummary.Text = Resources.String_TestSummaryName + " " + ((side == EarSide.Right) ? Resources.String_Right : Resources.String_Left);

            this.labelStimulusLevel.ForeColor = barColor;
            this.labelStimulusType.ForeColor = barColor;
            this.labelAcceptedSweeps.ForeColor = barColor;
            this.labelRejectionSweep.ForeColor = barColor;
            this.labelWaveFormResponseRep.ForeColor = barColor;
            this.labelTotalOAEResponse.ForeColor = barColor;
            this.labelABMean.ForeColor = barColor;
            this.labelABDiff.ForeColor = barColor;
            this.labelTestTime.ForeColor = barColor;
            this.labelStimulusStability.ForeColor = barColor;
            this.labelPasses.ForeColor = barColor;
            this.labelMEP.ForeColor = barColor;

            // Only this check decides between filled values and dashes. rd is read only on the
            // data branch.
            if (session.HasDataNoHardwareCheck(side))
            {
                labelStimulusLevel.Text = rd.stimLevel + " " + Resources.String_dB + " " + Resources.String_SPL;
                labelStimulusType.Text = TEConstants.StimuliTypeString(test.Settings.Stimulustype);
                labelAcceptedSweeps.Text = rd.accepted.ToString(System.Globalization.CultureInfo.InvariantCulture);
                labelRejectionSweep.Text = rd.rejected.ToString(System.Globalization.CultureInfo.InvariantCulture);
                labelWaveFormResponseRep.Text = rd.waverepro + " %";

                // The response is scaled by 10 and compared with TEConstants.INVALID using a
                // tolerance of 1 rather than equality. Any response within 0.1 of INVALID/10
                // therefore shows as dashes.
                if (Math.Abs(TEConstants.INVALID - rd.totalOAEResponse * 10) < 1)
                {
                    labelTotalOAEResponse.Text = "-- " + Resources.String_dB;
                }
                else
                {
                    labelTotalOAEResponse.Text = rd.totalOAEResponse.ToString(1) + " " + Resources.String_dB;
                }
                labelABMean.Text = rd.ABMean.ToString(1) + " " + Resources.String_dB;
                labelABDiff.Text = rd.ABDiff.ToString(1) + " " + Resources.String_dB;
                labelTestTime.Text = rd.time.ToString(0) + " " + Resources.String_Seconds;
                labelStimulusStability.Text = rd.stabilityPCT + " %";
                labelMEP.Text = rd.pressure.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + Resources.String_daPa;

                // The test object is changed here. It takes the session's pin spacing, has its
                // bands recalculated with that spacing, and then has its pass count recounted. The
                // counts must be recomputed before they are read on the next lines and in
                // LoadCriteriaInfo.
                test.PinSpacing = session.PinSpacing;
                test.RecalculateBands(test.Settings, side);
                test.CalculatePassCount(side);
                if (side == EarSide.Right) labelPasses.Text = test.RightPassCount.ToString(System.Globalization.CultureInfo.InvariantCulture);
                if (side == EarSide.Left) labelPasses.Text = test.LeftPassCount.ToString(System.Globalization.CultureInfo.InvariantCulture);

                // Runs last, because the passes criterion reads the pass count that was just
                // computed.
                this.LoadCriteriaInfo(test, rd);
            }
            else  // Have no results for the corresponding ear (either right or left)
            {
                // With no data for this ear, every value becomes a dash. The criteria indicators
                // are cleared and hidden so a check or threshold left over from the other ear or
                // test does not stay on screen.
                labelStimulusLevel.Text = "-";
                labelStimulusType.Text = "-";
                labelAcceptedSweeps.Text = "-";
                labelRejectionSweep.Text = "-";
                labelWaveFormResponseRep.Text = "-";
                labelTotalOAEResponse.Text = "-";
                labelABMean.Text = "-";
                labelABDiff.Text = "-";
                labelTestTime.Text = "-";
                labelStimulusStability.Text = "-";
                labelMEP.Text = "-";
                labelPasses.Text = "-";

                lblCriteriaResponseReproducibility.Image = null;
                lblCriteriaResponseReproducibility.Text = "";
                lblCriteriaResponseReproducibility.Visible = false;

                lblCriteriaAccptedSweeps.Image = null;
                lblCriteriaAccptedSweeps.Text = "";
                lblCriteriaAccptedSweeps.Visible = false;

                lblCriteriaTotalOAE.Image = null;
                lblCriteriaTotalOAE.Text = "";
                lblCriteriaTotalOAE.Visible = false;

                lblCriteriaPasses.Image = null;
                lblCriteriaPasses.Text = "";
                lblCriteriaPasses.Visible = false;
            }
        }

        /// <summary>
        /// Each of the four criteria follows the same pattern. If the criterion is enabled, the
        /// label shows the check image when the result meets the threshold, or shows the threshold
        /// in parentheses when it does not. If the criterion is disabled, the label is cleared and
        /// hidden. For example, MinSweepCount 200 with 150 accepted sweeps shows "(200)".
        /// </summary>
        private void LoadCriteriaInfo(TETest test, RunningData rd)
        {
            // A reproducibility threshold of zero or less disables this criterion. A value equal
            // to the threshold counts as met.
            if (test.Settings.WaveReproducability > 0)
            {
                if (rd.waverepro >= test.Settings.WaveReproducability)
                {
                    lblCriteriaResponseReproducibility.AutoSize = false;
                    lblCriteriaResponseReproducibility.Image = Resources.Check_White_10x10;
                    lblCriteriaResponseReproducibility.Text = "";
                }
                else
                {
                    lblCriteriaResponseReproducibility.Image = null;
                    lblCriteriaResponseReproducibility.Text = "(" + test.Settings.WaveReproducability + ")";
                }
                lblCriteriaResponseReproducibility.ForeColor = System.Drawing.Color.Black;
                lblCriteriaResponseReproducibility.Visible = true;
            }
            else
            {
                lblCriteriaResponseReproducibility.Image = null;
                lblCriteriaResponseReproducibility.Text = "";
                lblCriteriaResponseReproducibility.Visible = false;
            }

            // A minimum sweep count of zero or less disables this criterion. The comparison is
            // against accepted sweeps only.
            if (test.Settings.MinSweepCount > 0)
            {
                if (rd.accepted >= test.Settings.MinSweepCount)
                {
                    lblCriteriaAccptedSweeps.Image = Resources.Check_White_10x10;
                    lblCriteriaAccptedSweeps.Text = "";
                }
                else
                {
                    lblCriteriaAccptedSweeps.Image = null;
                    lblCriteriaAccptedSweeps.Text = "(" + test.Settings.MinSweepCount + ")";
                }
                lblCriteriaAccptedSweeps.ForeColor = System.Drawing.Color.Black;
                lblCriteriaAccptedSweeps.Visible = true;
            }
            else
            {
                lblCriteriaAccptedSweeps.Image = null;
                lblCriteriaAccptedSweeps.Text = "";
                lblCriteriaAccptedSweeps.Visible = false;
            }

            // A minimum of -30 or lower disables this criterion. For example, -30 hides the
            // indicator and -29 shows it.
            if (test.Settings.MinTotalOAE > -30)
            {
                if (rd.totalOAEResponse >= test.Settings.MinTotalOAE)
                {
                    lblCriteriaTotalOAE.Image = Resources.Check_White_10x10;
                    lblCriteriaTotalOAE.Text = "";
                }
                else
                {
                    lblCriteriaTotalOAE.Image = null;
                    lblCriteriaTotalOAE.Text = "(" + test.Settings.MinTotalOAE + ")";
                }
                lblCriteriaTotalOAE.ForeColor = System.Drawing.Color.Black;
                lblCriteriaTotalOAE.Visible = true;
            }
            else
            {
                lblCriteriaTotalOAE.Image = null;
                lblCriteriaTotalOAE.Text = "";
                lblCriteriaTotalOAE.Visible = false;
            }
            // Uses the pass count that LoadData stored on the test for this ear. The right-ear
            // count is the default and is replaced only for the left ear.
            if (test.Settings.PassReferEnable)
            {
                int passCount = test.RightPassCount;
                if (side == EarSide.Left) passCount = test.LeftPassCount;
                // Meeting the minimum number of bands exactly counts as a pass. For example, 3
                // passing bands against a minimum of 3 shows the check.
                if (passCount >= test.Settings.MinNumberBandsToPass)
                {
                    lblCriteriaPasses.Image = Resources.Check_White_10x10;
                    lblCriteriaPasses.Text = "";
                }
                else
                {
                    lblCriteriaPasses.Image = null;
                    lblCriteriaPasses.Text = "(" + test.Settings.MinNumberBandsToPass + ")";
                }
                lblCriteriaPasses.ForeColor = System.Drawing.Color.Black;
                lblCriteriaPasses.Visible = true;
            }
            else
            {
                lblCriteriaPasses.Image = null;
                lblCriteriaPasses.Text = "";
                lblCriteriaPasses.Visible = false;
            }
        }
    }
}
