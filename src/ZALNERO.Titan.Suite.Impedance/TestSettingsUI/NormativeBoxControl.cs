/*
 * Edits a tympanogram normative box with one check box and four numeric boxes inside a group box.
 * A loading flag lets SetNormativeBoxSettings fill the controls without raising
 * TestPropertyChangedEvent; any later edit raises it through Changed. Save returns a fresh
 * NormativeBoxSettings and leaves the object passed to SetNormativeBoxSettings untouched. The
 * probe tone property only relabels the compliance rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Common_controls;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Edits the normative box of a tympanogram: whether it is shown, and the pressure (daPa) and
    /// compliance range it covers. The compliance is in ml at 226 Hz and in mmho at other
    /// frequencies.
    /// </summary>
    public class NormativeBoxControl : IAUserControl
    {
        private readonly ZenveNo.UI.GroupBox groupBox = new ZenveNo.UI.GroupBox();
        private readonly ZenveNo.UI.CheckBox checkBoxShow = new ZenveNo.UI.CheckBox();
        private readonly NumericUpDown minPressure = new NumericUpDown();
        private readonly NumericUpDown maxPressure = new NumericUpDown();
        private readonly NumericUpDown minVolume = new NumericUpDown();
        private readonly NumericUpDown maxVolume = new NumericUpDown();
        /// <summary>
        /// Kept from AddRow so UpdateUnit can rename these two rows when the probe tone changes.
        /// </summary>
        private ZenveNo.UI.Label labelMinVolume;
        private ZenveNo.UI.Label labelMaxVolume;
        /// <summary>
        /// The default 226 Hz tone gives ml labels until a caller sets another tone.
        /// </summary>
        private WBTSingleTympFrequency frequency = WBTSingleTympFrequency.WBTF226;
        /// <summary>
        /// True only inside SetNormativeBoxSettings, where it keeps Changed silent.
        /// </summary>
        private bool loading;

        public event EventHandler TestPropertyChangedEvent;

        public NormativeBoxControl()
        {
            groupBox.Dock = DockStyle.Fill;
            groupBox.ForeColor = Color.White;
            Controls.Add(groupBox);
            Size = new Size(300, 150);

            checkBoxShow.Location = new Point(10, 20);
            checkBoxShow.Size = new Size(270, 22);
            groupBox.Controls.Add(checkBoxShow);
            // Rows are 24 pixels apart. Pressures run from -600 to 400 daPa in steps of 25 with no
            // decimals. Compliance runs from 0 to 10 in steps of 0.1 with one decimal.
            AddRow("Min. pressure (daPa)", minPressure, -600, 400, 25, 0, 48);
            AddRow("Max. pressure (daPa)", maxPressure, -600, 400, 25, 0, 72);
            labelMinVolume = AddRow("", minVolume, 0, 10, 0.1m, 1, 96);
            labelMaxVolume = AddRow("", maxVolume, 0, 10, 0.1m, 1, 120);
            // Must come after both compliance rows, because it writes into the labels they return.
            UpdateUnit();

            // Handlers are attached last, so the setup above raises nothing. A toggle first
            // enables or disables the four boxes, then reports the change.
            checkBoxShow.CheckedChanged += (s, e) => { EnableFields(); Changed(); };
            foreach (NumericUpDown box in new[] { minPressure, maxPressure, minVolume, maxVolume })
                box.ValueChanged += (s, e) => Changed();
        }

        /// <summary>
        /// Puts the label at x 10, 2 pixels below the row top, and the numeric box at x 160.
        /// </summary>
        private ZenveNo.UI.Label AddRow(string text, NumericUpDown box, decimal min, decimal max, decimal step, int decimals, int top)
        {
            ZenveNo.UI.Label label = new ZenveNo.UI.Label();
            label.Text = text;
            label.Location = new Point(10, top + 2);
            label.Size = new Size(140, 20);
            groupBox.Controls.Add(label);
            box.Minimum = min;
            box.Maximum = max;
            box.Increment = step;
            box.DecimalPlaces = decimals;
            box.Location = new Point(160, top);
            box.Size = new Size(80, 20);
            groupBox.Controls.Add(box);
            return label;
        }

        public string Title
        {
            get { return groupBox.Text; }
            set { groupBox.Text = value; }
        }

        public string CheckBoxText
        {
            get { return checkBoxShow.Text; }
            set { checkBoxShow.Text = value; }
        }

        /// <summary>
        /// Whether the box is shown on the tympanogram.
        /// </summary>
        public bool ShowNormativeData
        {
            get { return checkBoxShow.Checked; }
            // EnableFields is called directly because CheckedChanged does not fire when the value
            // is unchanged. A new control starts unchecked with its boxes enabled, so setting
            // false would otherwise leave them enabled.
            set { checkBoxShow.Checked = value; EnableFields(); }
        }

        /// <summary>
        /// The probe tone of the tympanogram the box is drawn on; it gives the compliance unit.
        /// </summary>
        public WBTSingleTympFrequency wBTSingleTympFrequency
        {
            get { return frequency; }
            set { frequency = value; UpdateUnit(); }
        }

        private void UpdateUnit()
        {
            // Only WBTF226 gives ml; every other tone gives mmho.
            string unit = frequency == WBTSingleTympFrequency.WBTF226 ? "(ml)" : "(mmho)";
            labelMinVolume.Text = "Min. compliance " + unit;
            labelMaxVolume.Text = "Max. compliance " + unit;
        }

        private void EnableFields()
        {
            minPressure.Enabled = maxPressure.Enabled = minVolume.Enabled = maxVolume.Enabled = checkBoxShow.Checked;
        }

        private void Changed()
        {
            // Nothing is raised while loading or when no handler is attached.
            if (!loading && TestPropertyChangedEvent != null)
                TestPropertyChangedEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the given box settings without reporting a change.
        /// </summary>
        public void SetNormativeBoxSettings(NormativeBoxSettings settings)
        {
            loading = true;
            // The CheckedChanged raised here reaches Changed, which stays silent because loading
            // is true.
            ShowNormativeData = settings.NormativeBoxVisable;
            // Clamping keeps out-of-range stored values from throwing in the Value setter. For
            // example, a stored max pressure of 500 shows as 400, and a compliance of 12.5 shows
            // as 10.
            minPressure.Value = Clamp(minPressure, settings.NormativeBoxMinPRessure);
            maxPressure.Value = Clamp(maxPressure, settings.NormativeBoxMaxPressure);
            minVolume.Value = Clamp(minVolume, (decimal)settings.NormativeBoxMinVolume);
            maxVolume.Value = Clamp(maxVolume, (decimal)settings.NormativeBoxMaxVolume);
            loading = false;
        }

        private static decimal Clamp(NumericUpDown box, decimal value)
        {
            return Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }

        /// <summary>
        /// The box as edited.
        /// </summary>
        public NormativeBoxSettings Save()
        {
            NormativeBoxSettings settings = new NormativeBoxSettings();
            settings.NormativeBoxVisable = checkBoxShow.Checked;
            // The int cast truncates any fraction toward zero.
            settings.NormativeBoxMinPRessure = (int)minPressure.Value;
            settings.NormativeBoxMaxPressure = (int)maxPressure.Value;
            // Each call returns a new object. Min is not checked against max, so a reversed range
            // is returned as edited.
            settings.NormativeBoxMinVolume = (double)minVolume.Value;
            settings.NormativeBoxMaxVolume = (double)maxVolume.Value;
            return settings;
        }
    }
}
