/*
 * A dialog asking which replaced cable to re-assign. It shows one radio button per cable type
 * found among the given transducers and closes as soon as it loads when none are given. Left and
 * right transducers of a cable share a button, and checking a button replaces SelectedTransducers
 * with every transducer of that cable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.GeneralHardware.Audiometer;

namespace ZenveNo.UI.CalibrationUi.Audiometer
{
    public partial class ProgramCableForm : GradientForm
    {
        public ProgramCableForm()
        {
            InitializeComponent();
            // Starts empty, so a dialog with no button checked returns no transducers.
            SelectedTransducers = new OutputTransducer[0];
        }

        public ProgramCableForm(IEnumerable<OutputTransducer> invalidTransducers) : this()
        {
            // The input is materialized once so checking for items and the loop below do not
            // enumerate it twice.
            var outputTransducers = invalidTransducers as OutputTransducer[] ?? invalidTransducers.ToArray();
            if (!outputTransducers.Any())
                Load += (sender, e) => Close();

            foreach (var transducer in outputTransducers)
            {
                // Any transducer besides the five mapped below throws from FindRadioButton, so
                // such input fails construction.
                FindRadioButton(transducer).Visible = true;
            }
        }

        public OutputTransducer[] SelectedTransducers { get; private set; }

        RadioButton FindRadioButton(OutputTransducer outputTransducer)
        {
            switch (outputTransducer)
            {
                case OutputTransducer.HDA200_Left:
                case OutputTransducer.HDA200_Right:
                    return radioButtonPhone;
                case OutputTransducer.Insert_Left:
                case OutputTransducer.Insert_Right:
                    return radioButtonInsert;
                case OutputTransducer.Bone:
                    return radioButtonBone;
            }

            throw new ArgumentOutOfRangeException("outputTransducer");
        }

        void radioButtonPhone_CheckedChanged(object sender, EventArgs e)
        {
            // Runs whenever this button's checked state changes, and sets the selection to both
            // phone sides.
            SelectedTransducers = new[]
                {
                    OutputTransducer.HDA200_Left,
                    OutputTransducer.HDA200_Right
                };
        }

        void radioButtonInsert_CheckedChanged(object sender, EventArgs e)
        {
            SelectedTransducers = new[]
                {
                    OutputTransducer.Insert_Left,
                    OutputTransducer.Insert_Right
                };
        }

        void radioButtonBone_CheckedChanged(object sender, EventArgs e)
        {
            SelectedTransducers = new[]
                {
                    OutputTransducer.Bone
                };
        }
    }
}
