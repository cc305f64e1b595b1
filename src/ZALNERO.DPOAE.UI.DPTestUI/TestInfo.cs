/*
 * Shows a borderless, topmost popup summarising a test's settings without taking focus from the
 * active window. The constructor turns on double-buffered user painting and then builds the
 * designer controls, which SetSettings relies on. OnPaint draws only a translucent rounded
 * rectangle, and each time the form becomes visible a timer fades it in. SetSettings fills the
 * value labels from TestSettings, then rebuilds the table rows according to the test type, and
 * finally writes the stop criteria.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.UI.DPTestUI.Properties;

namespace ZALNERO.DPOAE.UI.DPTestUI {
    public partial class TestInfo : Form {
        /// <summary>
        /// Returning true keeps focus in the window that was active when the popup appears.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        public TestInfo() {
            // Disable canvas flickering.
            SetStyle(
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.UserPaint,
                true);
            // The styles are set before the designer controls are built.
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e) {
            // base.OnPaint is not called; only the rounded rectangle, at alpha 60 of 255, is
            // painted over the client area.
            Shapes.DrawRectangle(e.Graphics, ClientRectangle, Corners.All, 5, Color.FromArgb(60, Color.DarkGoldenrod));
        }

        protected override void OnVisibleChanged(EventArgs e) {
            if (Visible) {
                Opacity = 0.0;
                // Each 10 ms tick raises Opacity by 0.05, and the timer is switched off during the
                // tick and back on only while Opacity is at most 0.9. Starting from 0, this stops
                // after about 19 ticks, at roughly 0.95.
                Timer t = new Timer { Interval = 10, Enabled = true };
                t.Tick += (sender, args) => {
                    t.Enabled = false;
                    Opacity += 0.05;
                    if (Opacity <= 0.9) t.Enabled = true;
                };
            }
            base.OnVisibleChanged(e);
        }

        public void SetSettings(TestSettings settings) {
            var commonSettings = settings.CommonSettings;

            // format everything
            foreach (Control c in Controls) {
                if (c is ZenveNo.UI.Label && c.Name.EndsWith("Value"))
                    c.Text = "";
            }

            // Names longer than 64 characters are cut to their first 64.
            labelNameValue.Text = settings.TestName.Length > 64 ? settings.TestName.Substring(0, 64) : settings.TestName;

            // decide which levels and frequencies to show
            if (commonSettings.TestType == TestType.DPGram) {
                // The first and last entries are read by index, so Frequencies (and Levels in the
                // other branch) must hold at least one item.
                labelFrequenciesValue.Text = commonSettings.Frequencies.Count.ToString();
                labelStartFrequencyValue.Text = commonSettings.Frequencies[0].Value.ToString();
                labelStopFrequencyValue.Text = commonSettings.Frequencies[commonSettings.Frequencies.Count - 1].Value.ToString();
                labelFrequencies.Text = Resources.Frequencies;
                labelLevels.Text = Resources.Level;
                labelLevelsValue.Text = commonSettings.Level.ToString();
            }
            else {
                // Any type other than DPGram takes this branch and shows the count and first and
                // last of Levels plus the single Frequency.
                labelLevelsValue.Text = commonSettings.Levels.Count.ToString();
                labelStartLevelValue.Text = commonSettings.Levels[0].ToString();
                labelStopLevelValue.Text = commonSettings.Levels[commonSettings.Levels.Count - 1].ToString();
                labelLevels.Text = Resources.Levels;
                labelFrequencies.Text = Resources.Frequency;
                labelFrequenciesValue.Text = commonSettings.Frequency.ToString();
            }

            tableLayoutPanel2.SuspendLayout(); // prevent flicker

            // add labels and adjust number of rows
            tableLayoutPanel2.Controls.Clear();
            // DPGram gives name, frequencies, start, stop, level and stop criteria rows, which is
            // 6. DPIO gives 6 as well, and any other type fills 4.
            tableLayoutPanel2.RowCount = 6; // update count
            int row = 0;
            tableLayoutPanel2.Controls.Add(labelName, 0, row);
            tableLayoutPanel2.Controls.Add(labelNameValue, 1, row++);
            tableLayoutPanel2.Controls.Add(labelFrequencies, 0, row);
            tableLayoutPanel2.Controls.Add(labelFrequenciesValue, 1, row++);
            if (commonSettings.TestType == TestType.DPGram) {
                tableLayoutPanel2.Controls.Add(labelStartFrequency, 0, row);
                tableLayoutPanel2.Controls.Add(labelStartFrequencyValue, 1, row++);
                tableLayoutPanel2.Controls.Add(labelStopFrequency, 0, row);
                tableLayoutPanel2.Controls.Add(labelStopFrequencyValue, 1, row++);
            }
            tableLayoutPanel2.Controls.Add(labelLevels, 0, row);
            tableLayoutPanel2.Controls.Add(labelLevelsValue, 1, row++);
            if (commonSettings.TestType == TestType.DPIO) {
                tableLayoutPanel2.Controls.Add(labelStartLevel, 0, row);
                tableLayoutPanel2.Controls.Add(labelStartLevelValue, 1, row++);
                tableLayoutPanel2.Controls.Add(labelStopLevel, 0, row);
                tableLayoutPanel2.Controls.Add(labelStopLevelValue, 1, row++);
            }
            tableLayoutPanel2.Controls.Add(labelStopCriteria, 0, row);
            tableLayoutPanel2.Controls.Add(labelStopCriteriaValue, 1, row);

            tableLayoutPanel2.ResumeLayout();

            // StopCondition is a bit set; each flag is tested separately, so any combination can
            // be shown.
            bool dp = (commonSettings.StopCondition & StopCondition.DPFound) != 0;
            bool rn = (commonSettings.StopCondition & StopCondition.ResidualNoise) != 0;
            bool ns = (commonSettings.StopCondition & StopCondition.NoiseStability) != 0;
            labelStopCriteriaValue.Text = dp ? Resources.DP + " " : "";
            // When rn is false, a single space is still appended, so with DP and NS set the text
            // is DP, two spaces, then NS.
            labelStopCriteriaValue.Text += rn ? Resources.RN + " " : " ";
            labelStopCriteriaValue.Text += ns ? Resources.NS : "";
        }
    }    
}
