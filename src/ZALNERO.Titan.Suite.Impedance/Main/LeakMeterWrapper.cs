using System;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    /// <summary>
    /// The leak meter of the manual reflex modes: a reflex test reports the pressure it aims at
    /// (StartReflexPressureLevelDe) and then the pressure measured in the ear
    /// (NewReflexPressureLevelDe); the meter shows how far the ear pressure is from the target,
    /// which grows when the probe leaks. The calls may come from the measurement thread.
    /// </summary>
    public class LeakMeterWrapper : UserControl
    {
        /// <summary>
        /// A difference of this many daPa or more fills the meter.
        /// </summary>
        private const int FullScale = 100;

        private readonly ZenveNo.UI.LeakMeter leakMeter = new ZenveNo.UI.LeakMeter();
        private int targetPressure;
        private int earPressure;

        public LeakMeterWrapper()
        {
            BackColor = System.Drawing.Color.Transparent;
            leakMeter.Dock = DockStyle.Fill;
            leakMeter.Minimum = 0;
            leakMeter.Maximum = FullScale;
            Controls.Add(leakMeter);
            NewReflexPressureLevelDe = OnNewPressure;
            StartReflexPressureLevelDe = OnStartPressure;
        }

        public ZenveNo.UI.LeakMeter LeakMeter
        {
            get { return leakMeter; }
        }

        public NewReflexPressureLevelDelegate NewReflexPressureLevelDe { get; private set; }

        public StartReflexPressureLevelDelegate StartReflexPressureLevelDe { get; private set; }

        private void OnStartPressure(int startPressureLevel)
        {
            targetPressure = startPressureLevel;
            earPressure = startPressureLevel;
            UpdateMeter();
        }

        private void OnNewPressure(int pressureLevel)
        {
            earPressure = pressureLevel;
            UpdateMeter();
        }

        private void UpdateMeter()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateMeter));
                return;
            }
            leakMeter.Value = Math.Min(FullScale, Math.Abs(earPressure - targetPressure));
        }
    }
}
