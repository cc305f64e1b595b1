using System;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    /// <summary>
    /// Warns that a reflex decay or latency measurement is about to stimulate at a high level and
    /// lets the operator continue at a chosen intensity (OK) or stop the measurement (Cancel).
    /// The intensity starts at the detected reflex level and goes up to the highest level the
    /// output gives at the stimulus.
    /// </summary>
    public class ReflexWarninigDialog : ZenveNo.UI.GradientForm, IClose
    {
        private readonly NumericUpDown intensity = new NumericUpDown();
        private readonly ZenveNo.UI.Label warning;

        public ReflexWarninigDialog(int detectedLevel, int maxLevel, TestType testType)
        {
            Text = Properties.Resources.Warning;
            warning = ImpDialogLayout.AddMessage(this, "", 15, 40);
            ImpDialogLayout.AddMessage(this, (testType == TestType.ReflexLatency ? Properties.Resources.str_LatencyIntensity : Properties.Resources.str_DecayIntensity)
                + " (" + Properties.Resources.dB + ")", 62, 20);
            intensity.Minimum = 0;
            intensity.Maximum = Math.Max(0, maxLevel);
            intensity.Increment = 5;
            intensity.Value = Math.Max(intensity.Minimum, Math.Min(intensity.Maximum, detectedLevel < 0 ? 80 : detectedLevel));
            intensity.Location = new System.Drawing.Point(15, 88);
            intensity.Width = 80;
            Controls.Add(intensity);
            ImpDialogLayout.AddButtons(this, 125, true);
        }

        /// <summary>
        /// The level that raised the warning.
        /// </summary>
        public void SetReflexLevel(int level)
        {
            warning.Text = string.Format(Properties.Resources.str_Level_Too_High, level);
        }

        public int GetIntensityLevel()
        {
            return (int)intensity.Value;
        }

        public void CloseDialog()
        {
            DialogResult = DialogResult.OK;
        }
    }
}
