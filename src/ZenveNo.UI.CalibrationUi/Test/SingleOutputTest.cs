/*
 * Shows the controls for one attenuator output and passes each setting straight to that output.
 * Initialize fills the lists from the measurement's supported signals and outputs and from fixed
 * value tables, then picks defaults. Every change handler reads its control and writes one
 * property of the output. Start calls all of these handlers in turn so that the hardware gets the
 * full current state. The row turns green while the output reports that sound is on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralHardware.HardwareCalibration;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Test
{
    [ToolboxItem(false)]
    public partial class SingleOutputTest : UserControlBase 
    {
        /// <summary>
        /// Chooses between the two frequency tables and between steps of 1 and 5 for the level
        /// lists. It is only set by the three-argument constructor.
        /// </summary>
        readonly bool serviceMode;
        /// <summary>
        /// Every handler writes to this field without a null check, so it must be assigned before
        /// any handler runs.
        /// </summary>
        IOutputAttenuator output;

        /// <summary>
        /// The entries must stay in ascending order, because Initialize stops at the first value
        /// above 8000 when high frequencies are off. In that case the list ends at 8000 with 11
        /// entries.
        /// </summary>
        private static readonly int[] Frequencies = new[]
                                                      {
                                                          125,
                                                          250,
                                                          500, 
                                                          750,
                                                          1000,
                                                          1500,
                                                          2000,
                                                          3000,
                                                          4000,
                                                          6000,
                                                          8000,
                                                          9000,
                                                          10000,
                                                          11200,
                                                          12500,
                                                          14000,
                                                          16000,
                                                          18000,
                                                          20000
                                                      };

        /// <summary>
        /// Holds the same values as Frequencies plus one extra entry, 20 in all. It is also kept
        /// ascending for the same cutoff.
        /// </summary>
        private static readonly int[] ServiceFrequencies = new[]
                                                    {
                                                    125,
						                            250,
                                                    500, 
						                            750,
                                                    1000, 
						                            1037,
						                            1500, 
						                            2000,
						                            3000, 
						                            4000,
						                            6000, 
						                            8000,
						                            9000, 
						                            10000,
						                            11200, 
						                            12500,
						                            14000, 
						                            16000,
						                            18000, 
						                            20000
                                                        };

        public SingleOutputTest()
        {
          
            InitializeComponent();
        }

        internal SingleOutputTest(IAttenuatorTest testControl, IOutputAttenuator output, bool serviceMode)
            : this()
        {
            // Set before Initialize because Initialize reads it to choose the tables and steps.
            this.serviceMode = serviceMode;
            Initialize(testControl, output, true);
        }

        public void Initialize(IAttenuatorTest testControl, IOutputAttenuator output, bool highFrequency)
        {

            // Assigned first, because the SelectedItem assignments below raise the change
            // handlers, and those write to the output at once.
            this.Output = output;
            foreach (var ts in testControl.SupportedSignals)
            {
                comboBoxSignal.Items.Add(ts);
            }
            foreach (int f in this.serviceMode ? ServiceFrequencies : Frequencies)
            {
                if (f > 8000 && !highFrequency)
                {
                    break;
                }
                comboBoxFrequency.Items.Add(f);
            }

            // With a step of 5, damping runs 0, 5, …, 140 (29 entries) and fixed runs 0 to 25 (6
            // entries). With a step of 1 they have 141 and 26 entries. The default of 120 is
            // present in both cases.
            int addValue = this.serviceMode ? 1 : 5;
            for (int i = 0; i <= 140; i += addValue)
            {
                comboBoxDamping.Items.Add(i);
            }

            for (int i = 0; i <= 25; i += addValue)
            {
                comboBoxFixed.Items.Add(i);
            }

            // Items are appended, not cleared first, so calling this again would list every entry
            // twice.
            foreach (var i in testControl.SupportedOutputs)
            {
               comboBoxOutput.Items.Add(new EnumWrapper<DirectOutputTransducer>(i));
            }
            // The defaults are matched by equality against the items, so boxed 1000 finds the
            // listed 1000.
            comboBoxSignal.SelectedItem = TestSignal.PureTone;
            comboBoxFrequency.SelectedItem = 1000;
            comboBoxDamping.SelectedItem = 120;
            comboBoxFixed.SelectedItem = 0;
            // Requires at least one supported output, because index 0 must exist.
            this.comboBoxOutput.SelectedIndex = 0;
        }

        public IOutputAttenuator Output
        {
            set
            {
                // Unhooks the previous output so that it no longer recolors this row.
                if (output != null)
                {
                    output.SoundChange -= output_SoundChange;
                }
                output = value;
                // The value must not be null, since the handler is attached at once.
                output.SoundChange += output_SoundChange;
            }
        }

        public void Start()
        {
            // CheckedChanged only fires on a change, so unchecked boxes never reach the output on
            // their own. Calling every handler pushes all current selections. The handlers ignore
            // their arguments.
            checkBoxToneSwitch_CheckedChanged(null, null);
            checkBoxPulse_CheckedChanged(null, null);
            comboBoxSignal_SelectedIndexChanged(null, null);
            comboBoxFrequency_SelectedIndexChanged(null, null);
            comboBoxDamping_SelectedIndexChanged(null, null);
            comboBoxFixed_SelectedIndexChanged(null, null);
            comboBoxOutput_SelectedIndexChanged(null, null);
            checkBoxExtRange_CheckedChanged(null, null);
        }

        void output_SoundChange(bool soundOn)
        {
            // The event may arrive on another thread. BeginInvoke queues the same method on the UI
            // thread and returns without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new GeneralHardware.Audiometer.SoundChangeDelegate(output_SoundChange), new object[] { soundOn });
                return;

            }
            BackColor = soundOn ? Colors.GreenDark : Color.Transparent;
            Invalidate();
        }
         private void checkBoxToneSwitch_CheckedChanged(object sender, EventArgs e)
         {
             output.ToneSwitch = checkBoxToneSwitch.Checked;
         }

         private void checkBoxPulse_CheckedChanged(object sender, EventArgs e)
         {
             output.Pulse = checkBoxPulse.Checked;
         }

         private void comboBoxSignal_SelectedIndexChanged(object sender, EventArgs e)
         {
             output.Signal = (TestSignal) comboBoxSignal.SelectedItem;
         }

         private void comboBoxFrequency_SelectedIndexChanged(object sender, EventArgs e)
         {
             // Unboxing throws if nothing is selected, so every combo box needs a selection before
             // Start.
             output.Frequency = (int) comboBoxFrequency.SelectedItem;
         }

         private void comboBoxDamping_SelectedIndexChanged(object sender, EventArgs e)
         {
             output.AttenuatorLevel = (int) comboBoxDamping.SelectedItem;
         }

         private void comboBoxFixed_SelectedIndexChanged(object sender, EventArgs e)
         {
             output.CalibrationLevel = (int) comboBoxFixed.SelectedItem;
         }

         private void comboBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
         {
             // Unwraps the list item back to the enum value through the wrapper's conversion.
             output.Output = (DirectOutputTransducer) (EnumWrapper<DirectOutputTransducer>) comboBoxOutput.SelectedItem;
         }

         private void checkBoxExtRange_CheckedChanged(object sender, EventArgs e)
         {
             output.ExtentedRange = checkBoxExtRange.Checked;
         }
    }
}
