using System;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    /// <summary>
    /// Asks for the stimulus intensity of a reflex decay or latency measurement, up to the highest
    /// level the output gives at the stimulus; it starts at the given level (the detected reflex
    /// threshold), or at 80 dB when none is known.
    /// </summary>
    public class ReflexIntensitySelectionDialog : ZenveNo.UI.GradientForm, IClose
    {
        private readonly NumericUpDown intensity = new NumericUpDown();
        private readonly ZenveNo.UI.Label description;

        public ReflexIntensitySelectionDialog(int currentLevel, int maxLevel, TestType testType, string stimulusName)
        {
            Text = testType == TestType.ReflexLatency ? Properties.Resources.str_LatencyIntensity : Properties.Resources.str_DecayIntensity;
            description = ImpDialogLayout.AddMessage(this, "", 15, 40);
            ImpDialogLayout.AddMessage(this, Properties.Resources.str_Intensityofstimulus + " (" + stimulusName + ", " + Properties.Resources.dB + ")", 62, 20);
            intensity.Minimum = 0;
            intensity.Maximum = Math.Max(0, maxLevel);
            intensity.Increment = 5;
            intensity.Value = Math.Max(intensity.Minimum, Math.Min(intensity.Maximum, currentLevel < 0 ? 80 : currentLevel));
            intensity.Location = new System.Drawing.Point(15, 88);
            intensity.Width = 80;
            Controls.Add(intensity);
            ImpDialogLayout.AddButtons(this, 125, true);
        }

        /// <summary>
        /// Why the intensity is asked for (reflex not found, level too high).
        /// </summary>
        public void SetDescription(string text)
        {
            description.Text = text;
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
