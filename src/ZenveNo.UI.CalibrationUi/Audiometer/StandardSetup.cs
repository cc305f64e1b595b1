/*
 * Implements the calibration page for audiometer standards. Activate fetches the standard and
 * calibration-setup interfaces from the hardware, fills the tone, speech, method and level combos,
 * and selects the current values. Each combo handler then writes the selection back to the
 * standard object at once. Save therefore has nothing left to do. Tone, speech and method changes
 * raise ValuesChanged only when the value actually differs. A level change is written without
 * raising the event. The two view buttons open StandardForm modally for the tone or speech
 * standard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.CommonTools.UiTools;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Audiometer;
using ZenveNo.GeneralHardware.Audiometer.Calibration;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Audiometer
{
    [ToolboxItem(false)]
    public partial class StandardSetup : UserControlBase, ICalibrationControl
    {
        #region Construction

        /// <summary>
        /// Runs once before the first instance is created. It registers the resource manager that
        /// EnumWrapper&lt;PreferredCalibrationLevel&gt; uses for the level combo's items.
        /// </summary>
        static StandardSetup()
        {
            EnumWrapper<PreferredCalibrationLevel>.SetResourceManager(Properties.Resources.ResourceManager);
        }

        public StandardSetup()
        {
            InitializeComponent();

            // The method combo holds raw LevelMode values rather than wrappers, which is why its
            // handler casts SelectedItem straight to LevelMode.
            comboBoxMethod.Items.Add(LevelMode.Hl);
            comboBoxMethod.Items.Add(LevelMode.Spl);
        }

        #endregion

        #region ICalibrationControl Members

        public void Activate(IGeneralHardware hardware)
        {
            // The hardware and standard fields are assigned before any combo is filled. Filling
            // and selecting fire the SelectedIndexChanged handlers, and those handlers read these
            // fields.
            this.hardware = hardware;

            standard = hardware.GetInterface<IAudiometerStandard>();
            calibrationSetup = hardware.GetInterface<ICalibrationSetup>();

            // A standard kind with no entries hides its whole row. Speech is handled the same way
            // further down.
            panelTone.Visible = standard.ToneStandards.Any();

            comboBoxToneStandard.Items.Clear();

            foreach (string name in standard.ToneStandards)
            {
                comboBoxToneStandard.Items.Add(name);
            }

            // Selecting the current value makes the handler find no difference, so activation
            // alone raises no ValuesChanged.
            comboBoxToneStandard.SelectedItem = standard.CurrentToneStandard;

            bool preferredCalibrationLevelOn = hardware.GetFeatureSupported("IAudiometerStandard.PreferredCalibrationLevel");

            panelLevel.Visible = preferredCalibrationLevelOn;

            // With the feature on, the user can choose Maximum or Zero. With it off, only Maximum
            // is offered and selected by index, and the level handler returns before writing to
            // the standard.
            if (preferredCalibrationLevelOn)
            {
                comboBoxLevel.SetEnumWrappers(new[] { PreferredCalibrationLevel.Maximum, PreferredCalibrationLevel.Zero });
                comboBoxLevel.SelectedItem = standard.PreferredCalibrationLevel;
            }
            else
            {
                comboBoxLevel.SetEnumWrappers(new[] { PreferredCalibrationLevel.Maximum });
                comboBoxLevel.SelectedIndex = 0;
            }

            panelSpeech.Visible = standard.SpeechStandards.Any();

            comboBoxSpeechStandard.Items.Clear();

            foreach (string name in standard.SpeechStandards)
            {
                comboBoxSpeechStandard.Items.Add(name);
            }

            comboBoxSpeechStandard.SelectedItem = standard.CurrentSpeechStandard;

            comboBoxMethod.SelectedItem = standard.CalibrationMethod;
        }

        /// <summary>
        /// Only the hardware reference is cleared; standard and calibrationSetup keep their last
        /// values.
        /// </summary>
        public void Deactivate()
        {
            hardware = null;
        }

        /// <summary>
        /// Empty on purpose, because every selection is already written into the standard object as
        /// it changes.
        /// </summary>
        public void Save()
        {
            
        }

        #endregion

        #region Public

        public Control Ui { get { return this; } }

        /// <summary>
        /// Same compare-exchange retry loop as in SingleTransducerSetupControl: a combined or
        /// reduced delegate is installed only if the field is unchanged since it was read.
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged
        {
            add
            {
                ValuesChangedDelegate original;
                ValuesChangedDelegate tempChanged;
                do
                {
                    original = valuesChanged;
                    tempChanged = original;
                    ValuesChangedDelegate temp = (ValuesChangedDelegate)Delegate.Combine(tempChanged, value);
                    tempChanged = System.Threading.Interlocked.CompareExchange(ref valuesChanged, temp, original);
                }
                while (tempChanged != original);
            }
            remove
            {
                ValuesChangedDelegate original;
                ValuesChangedDelegate tempChanged;
                do
                {
                    original = valuesChanged;
                    tempChanged = original;
                    ValuesChangedDelegate temp = (ValuesChangedDelegate)Delegate.Remove(tempChanged, value);
                    tempChanged = System.Threading.Interlocked.CompareExchange(ref valuesChanged, temp, original);
                }
                while (tempChanged != original);
            }
        }
        #endregion

        #region  ToString()

        /// <summary>
        /// Returns the fixed page name "Standard" whenever this control is shown as text.
        /// </summary>
        public override string ToString()
        {
            return "Standard";
        }

        #endregion

        #region Misc

        private void comboBoxToneStandard_SelectedIndexChanged(
            object sender,
            EventArgs e)
        {
            var newToneStandard = (string)comboBoxToneStandard.SelectedItem;

            if (standard.CurrentToneStandard != newToneStandard)
            {
                standard.CurrentToneStandard = newToneStandard;

                valuesChanged();
            }
        }

        private void comboBoxSpeechStandard_SelectedIndexChanged(
            object sender,
            EventArgs e)
        {
            var newSpeechStandard = (string)comboBoxSpeechStandard.SelectedItem;

            if (standard.CurrentSpeechStandard != newSpeechStandard)
            {
                standard.CurrentSpeechStandard = newSpeechStandard;

                valuesChanged();
            }
        }

        private void comboBoxMethod_SelectedIndexChanged(
            object sender,
            EventArgs e)
        {
            LevelMode newMethod = (LevelMode)comboBoxMethod.SelectedItem;

            if (newMethod != standard.CalibrationMethod)
            {
                standard.CalibrationMethod = newMethod;

                valuesChanged();
            }
        }

        private void buttonViewToneStandard_Click(
            object sender,
            EventArgs e)
        {
            // The third argument is true for the tone standard; the speech button passes false.
            // Both pass the phone transducer types and the free-field setup.
            var form = new StandardForm(
                GetSupportedTransducerTypes(),
                standard,
                true,
                calibrationSetup.FreeFieldSetup);

            form.ShowDialog();
        }

        private void buttonViewSpeechStandard_Click(
            object sender,
            EventArgs e)
        {
            var form = new StandardForm(
                GetSupportedTransducerTypes(),
                standard,
                false,
                calibrationSetup.FreeFieldSetup);

            form.ShowDialog();
        }

        private IEnumerable<TransducerType> GetSupportedTransducerTypes()
        {
            // Only the transducer types supported for phones are passed to the standard view.
            return calibrationSetup.GetSupportedTransducerTypes(OutputTransducer.Phones);
        }

        private void comboBoxLevel_SelectedIndexChanged(
            object sender,
            EventArgs e)
        {
            // Guards against writing a level when the feature is off, including the forced Maximum
            // selection made in Activate.
            if (!hardware.GetFeatureSupported("IAudiometerStandard.PreferredCalibrationLevel"))
            {
                return;
            }

            standard.PreferredCalibrationLevel = (PreferredCalibrationLevel)(EnumWrapper<PreferredCalibrationLevel>)comboBoxLevel.SelectedItem;
        }

        private IGeneralHardware hardware;
        private IAudiometerStandard standard;
        private ICalibrationSetup calibrationSetup;
        /// <summary>
        /// Starts as a no-op delegate so the handlers can invoke it without a null check, even when
        /// no one has subscribed.
        /// </summary>
        private ValuesChangedDelegate valuesChanged = () => { };

        #endregion
    }
}
