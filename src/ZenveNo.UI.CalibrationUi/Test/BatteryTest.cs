/*
 * Drives a battery simulator measurement from a voltage and an impedance adjuster and shows the
 * reported current on a meter. Activate creates the measurement from the hardware, sends it the
 * adjusters' present values, subscribes to current readings and starts it. After that, each
 * adjuster change is written straight to the measurement. Deactivate unsubscribes, stops and drops
 * the measurement. The change handlers use the measurement directly, so they rely on Activate
 * having run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.HitRem;
using ZenveNo.GeneralHardware.HitRem.Calibration;

namespace ZenveNo.UI.CalibrationUi.Test
{
    [ToolboxItem(false)]
    public class BatteryTest : UserControlBase, ICalibrationControl
    {
        /// <summary>
        /// Null until Activate and again after Deactivate; both adjuster handlers write to it.
        /// </summary>
        IBatterySimulatorCalibration measurement;

        public BatteryTest()
        {
            InitializeComponent();
        }

        #region Implementation of ICalibrationControl

        public void Activate(IGeneralHardware hardware)
        {
            measurement = hardware.CreateMeasurement<IBatterySimulatorCalibration>();
            // Sent before Start so the measurement begins with the values the adjusters already
            // show.
            measurement.TestVoltage = adjustControlVoltage.Value;
            measurement.TestImpedance = adjustControlImpedance.Value;
            // Subscribed before Start so readings that arrive right after starting reach the
            // meter.
            measurement.BatteryCurrent += measurement_BatteryCurrent;
            measurement.Start();
        }

        public void Deactivate()
        {
            
            // Valid only after Activate; a second call finds measurement null and throws.
            measurement.BatteryCurrent -= measurement_BatteryCurrent;
            measurement.Stop();
            measurement = null;
        }

        /// <summary>
        /// The page shown for this calibration is the control itself.
        /// </summary>
        public Control Ui
        {
            get { return this; }
        }

        #endregion


        public event ValuesChangedDelegate ValuesChanged;

        public override string ToString()
        {
            return "Battery";
        }


        private void adjustControlVoltage_ValueChanged(object sender, EventArgs e)
        {
            // Passed through unchanged; the adjuster is set up for 0 to 2 in 0.01 steps, the
            // impedance one for 0 to 25 in 0.1 steps.
            measurement.TestVoltage = adjustControlVoltage.Value;
        }

        private void adjustControlImpedance_ValueChanged(object sender, EventArgs e)
        {
            measurement.TestImpedance = adjustControlImpedance.Value;
        }

        void measurement_BatteryCurrent(int frequency, double current)
        {
            // The frequency argument is ignored; the meter spans 0 to 100 at 0.01 resolution.
            meterControlCurrent.Value = current;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each adjuster's Value is set before its ValueChanged handler is attached, so building
        /// the controls calls no handler while measurement is still null.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatteryTest));
            this.adjustControlVoltage = new AdjustControl();
            this.adjustControlImpedance = new AdjustControl();
            this.meterControlCurrent = new MeterControl();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // adjustControlVoltage
            // 
            resources.ApplyResources(this.adjustControlVoltage, "adjustControlVoltage");
            this.adjustControlVoltage.BackColor = System.Drawing.Color.Transparent;
            this.adjustControlVoltage.LargeStep = 0.1;
            this.adjustControlVoltage.Maximum = 2;
            this.adjustControlVoltage.MaximumSize = new System.Drawing.Size(50000, 43);
            this.adjustControlVoltage.Minimum = 0;
            this.adjustControlVoltage.MinimumSize = new System.Drawing.Size(0, 43);
            this.adjustControlVoltage.Name = "adjustControlVoltage";
            this.adjustControlVoltage.StepSize = 0.01;
            this.adjustControlVoltage.Value = 0;
            this.adjustControlVoltage.ValueChanged += new System.EventHandler(this.adjustControlVoltage_ValueChanged);
            // 
            // adjustControlImpedance
            // 
            resources.ApplyResources(this.adjustControlImpedance, "adjustControlImpedance");
            this.adjustControlImpedance.BackColor = System.Drawing.Color.Transparent;
            this.adjustControlImpedance.LargeStep = 1;
            this.adjustControlImpedance.Maximum = 25;
            this.adjustControlImpedance.MaximumSize = new System.Drawing.Size(50000, 43);
            this.adjustControlImpedance.Minimum = 0;
            this.adjustControlImpedance.MinimumSize = new System.Drawing.Size(0, 43);
            this.adjustControlImpedance.Name = "adjustControlImpedance";
            this.adjustControlImpedance.StepSize = 0.1;
            this.adjustControlImpedance.Value = 0;
            this.adjustControlImpedance.ValueChanged += new System.EventHandler(this.adjustControlImpedance_ValueChanged);
            // 
            // meterControlCurrent
            // 
            resources.ApplyResources(this.meterControlCurrent, "meterControlCurrent");
            this.meterControlCurrent.BackColor = System.Drawing.Color.Transparent;
            this.meterControlCurrent.Maximum = 100D;
            this.meterControlCurrent.Minimum = 0D;
            this.meterControlCurrent.Name = "meterControlCurrent";
            this.meterControlCurrent.Resolution = 0.01D;
            this.meterControlCurrent.Value = 50D;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.CaptionFormat = Wrap.NRWordsInsteadOfRWords;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.adjustControlVoltage);
            this.groupBox1.Controls.Add(this.adjustControlImpedance);
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.CaptionFormat = Wrap.NRWordsInsteadOfRWords;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.meterControlCurrent);
            this.groupBox2.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // BatteryTest
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "BatteryTest";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// InitializeComponent never creates this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AdjustControl adjustControlVoltage;
        private AdjustControl adjustControlImpedance;
        private MeterControl meterControlCurrent;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
    }
}
