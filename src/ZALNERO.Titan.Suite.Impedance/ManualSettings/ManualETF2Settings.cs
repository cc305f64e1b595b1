/*
 * Manual panel for one stored setting: a start pressure chosen on a slider and snapped to the
 * nearest multiple of 50. Slider moves write the snapped value to the ETF2Settings returned by
 * GetSettings, then notify TestObserver and LogicManager. Setting CurrentIndex loads that stored
 * value back into the slider. The slider is locked between TestStart and TestStop.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    public partial class ManualETF2Settings : ManualUserControl
    {
        public ManualETF2Settings()
        {
            InitializeComponent();
            this.Width = System.Convert.ToInt32(250);

            this.controlHeight = 0;
            this.Visible = false;

            slider1.Value = 300;
        }


        #region Event Handlers

        private void slider1_ValueChanged(object sender, EventArgs e)
        {
            // Rounds to the nearest 50 using the two multiples around the value; for 120 these are
            // 100 and 150, and 150-120=30 is greater than 120-100=20, so 100 is picked.
            int steppart = (int)Math.Floor(slider1.Value / 50.0);
            int steppart1 = steppart * 50;
            int steppart2 = steppart1 + 50;
            int startPressure = 0;
            // On a tie the upper multiple wins: -125 lies between -150 and -100, 25 from each, so
            // -100 is picked.
            if ((steppart2 - slider1.Value) > (slider1.Value - steppart1))
            {
                startPressure = steppart1;
            }
            else
            {
                startPressure = steppart2;
            }
            this.label2.Text = startPressure.ToString();
            label2.Update();

            TestSettings subSettings = GetSettings();
            if (subSettings == null)
                return;
            ETF2Settings etf2Settings = (ETF2Settings)subSettings;
            etf2Settings.StartPressure = startPressure;



             TestObserver.Instance().SettingsChanged(currentIndex, 0);
            LogicManager.Instance().SetManualTestInfo(currentIndex, 0);
        }
        #endregion

        public override void TestStart()
        {
            base.TestStart();
            slider1.Enabled = false;
        }

        public override void TestStop()
        {
            base.TestStop();
            slider1.Enabled = true;
        }

        public override int CurrentIndex
        {
            get
            {
                return base.CurrentIndex;
            }
            set
            {
                // Set before GetSettings so the settings read next belong to the new index.
                base.CurrentIndex = value;
                TestSettings subSettings = GetSettings();
                if (subSettings == null)
                    return;
                ETF2Settings etf2Settings = (ETF2Settings)subSettings;
                slider1.Value = etf2Settings.StartPressure;

            }
        }
    }
}
