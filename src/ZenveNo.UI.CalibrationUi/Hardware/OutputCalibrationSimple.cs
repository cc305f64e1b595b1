/*
 * A calibration panel for the outputs of a hardware device. Activate gets an IOutputCalibration
 * from the hardware, and Init starts it, lists one entry per channel and selects the first channel
 * and the 0 dB level. Choosing a channel writes it to the measurement, resets the level to 0 dB
 * and loads that channel's offset, THD and gain into the adjusters. The level radio buttons decide
 * which adjusters are enabled. Each adjuster edit is written back to the measurement and raises
 * ValuesChanged. Pressing Return moves the user from the THD adjuster to the -60 dB level, and
 * from the channel list to the next channel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.HardwareCalibration;

namespace ZenveNo.UI.CalibrationUi.Hardware
{
    public class OutputCalibrationSimple : CalibrationControl, ICalibrationControl
    {
        private IOutputCalibration measurement;
        /// <summary>
        /// Keeps the designer text of instructionsControl as an unformatted template, so each
        /// channel change can format it again rather than reformat text that is already filled in.
        /// </summary>
        private readonly string instructionText;

        private List<RadioButton> levels;

        public OutputCalibrationSimple()
        {
            InitializeComponent();
            instructionText = instructionsControl.Text;
            // The Tags hold the level in dB that radioButtonlevel_CheckedChanged casts to int.
            // This must run after InitializeComponent, which sets an empty-string Tag on
            // radioButton60db; that would fail the int cast.
            radioButton60db.Tag = -60;
            radioButton0db.Tag = 0;
            levels = new List<RadioButton>();
            levels.Add(radioButton0db);
            levels.Add(radioButton60db);
        }


        public void Activate(IGeneralHardware hardware)
        {
            // Init calls measurement.Start, so it has to run only after the measurement has been
            // fetched here.
            measurement = Activate<IOutputCalibration>(hardware);

            Init();
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }


        private void Init()
        {
            Enabled = true;
            
            measurement.Start();
            comboBoxOutput.Items.Clear();
            for (var i = 0; i < measurement.ChannelCount; i++)
            {
                comboBoxOutput.Items.Add(string.Format("Channel {0}",i+1));
            }
            // Setting SelectedIndex raises comboBoxOutput_SelectedIndexChanged, which sends
            // channel 0 to the measurement and loads its stored values into the adjusters.
            comboBoxOutput.SelectedIndex = 0;
            
            
            radioButton0db.Select(); // this will change presentation level of the device to 0dB, this is needed to allow sound on the device!
            // Puts focus on the offset adjuster, which is one of the two adjusters enabled at the
            // 0 dB level.
            adjustControlOffset.Select();
        }

        #region Implementation of ICalibrationControl

        public event ValuesChangedDelegate ValuesChanged;

        #endregion


        public override string ToString()
        {
            return "Output";
        }


        private void adjustControlOffset_ValueChanged(object sender, EventArgs e)
        {
            // The comparison keeps ValuesChanged from firing when
            // comboBoxOutput_SelectedIndexChanged writes the measurement's own value back into the
            // control.
            var value = (short)adjustControlOffset.Value;
            if (value != measurement.Offset)
            {
                measurement.Offset = value;

                if (ValuesChanged != null) ValuesChanged();
            }
        }

        private void adjustControlThd_ValueChanged(object sender, EventArgs e)
        {
            var value = (short)adjustControlThd.Value;
            if (value != measurement.Thd)
            {
                measurement.Thd = value;
                if (ValuesChanged != null) ValuesChanged();
            }
        }

        private void adjustControlGain_ValueChanged(object sender, EventArgs e)
        {
            // Gain is a float on the measurement, while the adjuster works on the same 0 to 4095
            // range as offset and THD.
            var value = (float)adjustControlGain.Value;
            if (value != measurement.Gain)
            {
                measurement.Gain = value;
                if (ValuesChanged != null) ValuesChanged();
            }
        }

        private void comboBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
        {

            var index = comboBoxOutput.SelectedIndex;
            // The channel must be set before Offset, Thd and Gain are read, so the adjusters show
            // the values of the newly chosen channel.
            measurement.Channel = index;

            radioButton0db.Select();

            adjustControlOffset.Value = measurement.Offset;
            adjustControlThd.Value = measurement.Thd;
            adjustControlGain.Value = measurement.Gain;

            // Placeholder 0 gets the one-based channel number. OutputMps is indexed by the
            // zero-based index, so it needs an entry for every channel. For example, index 1 shows
            // "2" and uses OutputMps[1].
            instructionsControl.Text = string.Format(instructionText,index+1,HardwareNames.OutputMps[index],HardwareNames.OutputVoltage);
        }

        protected override void OnEventKeyDown(object sender, KeyEventArgs e)
        {
            base.OnEventKeyDown(sender, e);


        }

        /// <summary>
        /// this will set the output level of the device and enable the adjusters that apply to that level
        /// </summary>
        private void radioButtonlevel_CheckedChanged(object sender, EventArgs e)
        {
             
                // Tag -60 enables only gain, and Tag 0 enables offset and THD. Any other value
                // sets the level but leaves the adjusters as they were.
                var level = (int)((Control)sender).Tag;
                measurement.Level = level;
                switch (level)
                {
                    case -60: // gain adjustment
                        adjustControlGain.Enabled = true;
                        adjustControlOffset.Enabled = false;
                        adjustControlThd.Enabled = false;
                        adjustControlGain.Select();
                        break;
                    case 0: // offset and thd adjustment
                        
                        adjustControlGain.Enabled = false;
                        adjustControlOffset.Enabled = true;
                        adjustControlThd.Enabled = true;
                        adjustControlOffset.Select();
                        break;
                }
            
        }

        private void adjustControlThd_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a bare Return counts; Shift+Return and other modified keys do nothing.
            if (e.KeyCode == Keys.Return && e.Modifiers == 0)
            {
                // Once offset and THD are done at 0 dB, this moves to the -60 dB level for the
                // gain adjustment.
                radioButton60db.Select();
                
            }
        }

        private void radioButton120db_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && e.Modifiers == 0)
            {
                // Wired to comboBoxOutput.KeyDown. Return moves to the next channel, and that
                // change reloads its values; 0 dB is then selected again.
                SelectNextComboItem(comboBoxOutput);
                radioButton0db.Select();
            }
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
        /// Each adjuster gets its Value of 2000 before its ValueChanged handler is attached, so the
        /// handlers, which read measurement, do not run during construction.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutputCalibrationSimple));
            this.comboBoxOutput = new ComboBox();
            this.adjustControlOffset = new AdjustControl();
            this.adjustControlThd = new AdjustControl();
            this.adjustControlGain = new AdjustControl();
            this.instructionsControl = new InstructionsControl();
            this.radioButton60db = new RadioButton();
            this.radioButton0db = new RadioButton();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // comboBoxOutput
            // 
            this.comboBoxOutput.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxOutput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxOutput, "comboBoxOutput");
            this.comboBoxOutput.FormattingEnabled = true;
            this.comboBoxOutput.Name = "comboBoxOutput";
            this.comboBoxOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxOutput_SelectedIndexChanged);
            this.comboBoxOutput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButton120db_KeyDown);
            // 
            // adjustControlOffset
            // 
            resources.ApplyResources(this.adjustControlOffset, "adjustControlOffset");
            this.adjustControlOffset.BackColor = System.Drawing.Color.Transparent;
            this.adjustControlOffset.LargeStep = 10;
            this.adjustControlOffset.Maximum = 4095;
            this.adjustControlOffset.MaximumSize = new System.Drawing.Size(50000, 43);
            this.adjustControlOffset.Minimum = 0;
            this.adjustControlOffset.MinimumSize = new System.Drawing.Size(0, 43);
            this.adjustControlOffset.Name = "adjustControlOffset";
            this.adjustControlOffset.StepSize = 1;
            this.adjustControlOffset.Value = 2000;
            this.adjustControlOffset.ValueChanged += new System.EventHandler(this.adjustControlOffset_ValueChanged);
            // 
            // adjustControlThd
            // 
            resources.ApplyResources(this.adjustControlThd, "adjustControlThd");
            this.adjustControlThd.BackColor = System.Drawing.Color.Transparent;
            this.adjustControlThd.LargeStep = 10;
            this.adjustControlThd.Maximum = 4095;
            this.adjustControlThd.MaximumSize = new System.Drawing.Size(50000, 43);
            this.adjustControlThd.Minimum = 0;
            this.adjustControlThd.MinimumSize = new System.Drawing.Size(0, 43);
            this.adjustControlThd.Name = "adjustControlThd";
            this.adjustControlThd.StepSize = 1;
            this.adjustControlThd.Value = 2000;
            this.adjustControlThd.ValueChanged += new System.EventHandler(this.adjustControlThd_ValueChanged);
            this.adjustControlThd.KeyDown += new System.Windows.Forms.KeyEventHandler(adjustControlThd_KeyDown);
            // 
            // adjustControlGain
            // 
            resources.ApplyResources(this.adjustControlGain, "adjustControlGain");
            this.adjustControlGain.BackColor = System.Drawing.Color.Transparent;
            this.adjustControlGain.LargeStep = 10;
            this.adjustControlGain.Maximum = 4095;
            this.adjustControlGain.MaximumSize = new System.Drawing.Size(50000, 43);
            this.adjustControlGain.Minimum = 0;
            this.adjustControlGain.MinimumSize = new System.Drawing.Size(0, 43);
            this.adjustControlGain.Name = "adjustControlGain";
            this.adjustControlGain.StepSize = 1;
            this.adjustControlGain.Value = 2000;
            this.adjustControlGain.ValueChanged += new System.EventHandler(this.adjustControlGain_ValueChanged);
            // 
            // instructionsControl
            // 
            resources.ApplyResources(this.instructionsControl, "instructionsControl");
            this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
            this.instructionsControl.MinimumSize = new System.Drawing.Size(394, 205);
            this.instructionsControl.Name = "instructionsControl";
            this.instructionsControl.TabStop = false;
            // 
            // radioButton60db
            // 
            resources.ApplyResources(this.radioButton60db, "radioButton60db");
            this.radioButton60db.ForeColor = System.Drawing.Color.White;
            this.radioButton60db.Image = null;
            this.radioButton60db.Name = "radioButton60db";
            this.radioButton60db.TabStop = true;
            this.radioButton60db.Tag = "";
            this.radioButton60db.UseVisualStyleBackColor = true;
            this.radioButton60db.CheckedChanged += new System.EventHandler(this.radioButtonlevel_CheckedChanged);
            // 
            // radioButton0db
            // 
            resources.ApplyResources(this.radioButton0db, "radioButton0db");
            this.radioButton0db.ForeColor = System.Drawing.Color.White;
            this.radioButton0db.Image = null;
            this.radioButton0db.Name = "radioButton0db";
            this.radioButton0db.TabStop = true;
            this.radioButton0db.UseVisualStyleBackColor = true;
            this.radioButton0db.CheckedChanged += new System.EventHandler(this.radioButtonlevel_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // OutputCalibrationSimple
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radioButton0db);
            this.Controls.Add(this.radioButton60db);
            this.Controls.Add(this.instructionsControl);
            this.Controls.Add(this.comboBoxOutput);
            this.Controls.Add(this.adjustControlOffset);
            this.Controls.Add(this.adjustControlGain);
            this.Controls.Add(this.adjustControlThd);
            this.Name = "OutputCalibrationSimple";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private ComboBox comboBoxOutput;
        private AdjustControl adjustControlOffset;
        private AdjustControl adjustControlThd;
        private AdjustControl adjustControlGain;
        private InstructionsControl instructionsControl;
        private RadioButton radioButton60db;
        private RadioButton radioButton0db;
        private Label label1;
    }
}
