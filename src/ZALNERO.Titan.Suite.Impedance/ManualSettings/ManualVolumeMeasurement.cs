using System;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// The pressure of a manual reflex, decay or latency measurement: the operator picks the ear
    /// pressure (daPa) the reflexes are measured at with the given probe tone; it is written into
    /// the test settings of CurrentIndex and is locked while a measurement runs.
    /// </summary>
    public class ManualVolumeMeasurement : UserControl
    {
        private readonly ZenveNo.UI.Label labelPressure = new ZenveNo.UI.Label();
        private readonly NumericUpDown pressure = new NumericUpDown();
        private int currentIndex = -1;
        private int probeFrequency = 226;
        private bool loading;

        public ManualVolumeMeasurement()
        {
            Size = new Size(240, 30);
            labelPressure.Location = new Point(3, 6);
            labelPressure.Size = new Size(150, 20);
            labelPressure.ForeColor = Color.White;
            pressure.Minimum = -600;
            pressure.Maximum = 300;
            pressure.Increment = 25;
            pressure.Location = new Point(158, 3);
            pressure.Size = new Size(70, 20);
            pressure.ValueChanged += pressure_ValueChanged;
            Controls.Add(labelPressure);
            Controls.Add(pressure);
            UpdateLabel();
        }

        /// <summary>
        /// The test whose settings get the pressure; the pressure shown is read from them.
        /// </summary>
        public int CurrentIndex
        {
            get { return currentIndex; }
            set
            {
                currentIndex = value;
                ReflexSettings settings = Settings;
                if (settings != null)
                {
                    loading = true;
                    pressure.Value = Math.Max(pressure.Minimum, Math.Min(pressure.Maximum, (decimal)settings.TestPressure));
                    loading = false;
                }
            }
        }

        /// <summary>
        /// The probe tone (Hz) of the measurement.
        /// </summary>
        public int ProbeFrequency
        {
            get { return probeFrequency; }
            set { probeFrequency = value; UpdateLabel(); }
        }

        public bool EnablePressureSelection
        {
            get { return pressure.Enabled; }
            set { pressure.Enabled = value; }
        }

        private ReflexSettings Settings
        {
            get
            {
                if (currentIndex < 0)
                    return null;
                return LogicManager.Instance().GetTestSettings(currentIndex) as ReflexSettings;
            }
        }

        private void UpdateLabel()
        {
            labelPressure.Text = Properties.Resources.daPa + " (" + probeFrequency + " " + Properties.Resources.Hz + ")";
        }

        private void pressure_ValueChanged(object sender, EventArgs e)
        {
            ReflexSettings settings = Settings;
            if (!loading && settings != null)
                settings.TestPressure = (double)pressure.Value;
        }
    }
}
