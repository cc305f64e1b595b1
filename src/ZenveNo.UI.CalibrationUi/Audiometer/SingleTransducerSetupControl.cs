/*
 * Provides one row that edits the type and serial numbers of one transducer. SetupTransducerTypes
 * fills the type list. SetupTransducerOutputs then binds a left setup and an optional right one,
 * and copies their values into the controls. After that, each user edit is written straight into
 * the bound setups. ValuesChanged is raised only when the edited value differs from the one
 * already stored. The combo and text-box handlers dereference the left setup, so
 * SetupTransducerOutputs must run before the user can edit anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZenveNo.GeneralHardware.Audiometer;
using ZenveNo.GeneralHardware.Audiometer.Calibration;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Audiometer
{
    [ToolboxItem(false)]
    public sealed partial class SingleTransducerSetupControl : UserControl
    {
        #region Construction

        /// <summary>
        /// Double buffering keeps the row from flickering when Stereo or the selection forces a
        /// repaint.
        /// </summary>
        public SingleTransducerSetupControl()
        {
            InitializeComponent();
            DoubleBuffered = true;
        }

        #endregion

        #region Public

        /// <summary>
        /// The value is only stored here. It takes effect the next time Stereo is assigned, so set
        /// it before SetupTransducerOutputs.
        /// </summary>
        public bool SupportsSerialNumbers { set { supportsSerialNumbers = value; } }

        /// <summary>
        /// Lock-free subscription: each pass snapshots the field and builds a combined delegate.
        /// CompareExchange installs it only if no other thread changed the field in the meantime;
        /// otherwise the loop retries with the new value.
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
            // Same retry loop as add, using Delegate.Remove to build the new list.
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

        /// <summary>
        /// The designer shows the row with a Teal background; at run time it becomes transparent so
        /// the parent shows through.
        /// </summary>
        private void SingleTransducerSetupControl_Load(
            object sender,
            EventArgs e)
        {
            BackColor = System.Drawing.Color.Transparent;
            Invalidate();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads and writes the caption label, so the designer's Text setting becomes the row
        /// heading.
        /// </summary>
        [DefaultValue("Transducer:")]
        [Category("Behavior")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Bindable(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text { get { return labelTransducerName.Text; } set { labelTransducerName.Text = value; } }

        [DefaultValue("True")]
        [Category("Appearance")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Bindable(true)]
        [Browsable(true)]
        public bool Stereo
        {
            get { return stereo; }
            // Shows the left/right serial boxes for stereo and the single mono box otherwise. When
            // serial numbers are unsupported, all three are hidden.
            set
            {
                stereo = value;
                textBoxSerialLeft.Visible = stereo && supportsSerialNumbers;
                textBoxSerialRight.Visible = stereo && supportsSerialNumbers;
                textBoxSerialMono.Visible = (!stereo) && supportsSerialNumbers;
                Invalidate();
            }
        }

        #endregion

        #region Internal

        internal void SetupTransducerTypes(IEnumerable<TransducerType> transducerTypes)
        {
            comboBoxType.Items.Clear();

            foreach (var transducerType in transducerTypes)
            {
                comboBoxType.Items.Add(new EnumWrapper<TransducerType>(transducerType));
            }
        }

        /// <summary>
        /// A null right setup means mono. Assigning a serial text fires the matching TextChanged
        /// handler, but that handler finds the text equal to the setup's Serial and raises nothing.
        /// </summary>
        internal void SetupTransducerOutputs(ITransducerSetup newTransducerSetupLeft, ITransducerSetup newTransducerSetupRight)
        {
            transducerSetupLeft = newTransducerSetupLeft;
            transducerSetupRight = newTransducerSetupRight;

            Stereo = newTransducerSetupRight != null;

            UpdateTransducerType();

            if (newTransducerSetupLeft != null)
            {
                textBoxSerialLeft.Text = newTransducerSetupLeft.Serial;
                // The mono box mirrors the left setup, so switching Stereo later shows the same
                // serial.
                textBoxSerialMono.Text = newTransducerSetupLeft.Serial;
            }

            if (newTransducerSetupRight != null)
            {
                textBoxSerialRight.Text = newTransducerSetupRight.Serial;
            }
        }

        #endregion

        #region Misc

        /// <summary>
        /// Does nothing until a left setup is bound. The right setup is assumed to share the left
        /// one's type.
        /// </summary>
        private void UpdateTransducerType()
        {
            if (transducerSetupLeft != null)
            {
                comboBoxType.SelectedItem = transducerSetupLeft.TransducerType;
            }
        }

        private void comboBoxType_SelectedIndexChanged(
            object sender,
            EventArgs e)
        {
            // The combo holds EnumWrapper items, so the selection is unwrapped through the
            // wrapper's explicit conversion.
            TransducerType transducerType = (TransducerType)(EnumWrapper<TransducerType>)comboBoxType.SelectedItem;

            if (transducerType != transducerSetupLeft.TransducerType)
            {
                transducerSetupLeft.TransducerType = transducerType;

                if (transducerSetupRight != null)
                {
                    // A stereo pair always receives the same type as the left side.
                    transducerSetupRight.TransducerType = transducerType;
                }

                valuesChanged();
            }
        }

        private void textBoxSerialMono_TextChanged(
            object sender,
            EventArgs e)
        {
            string newValue = textBoxSerialMono.Text;

            // Mono and left both edit the left setup's Serial.
            if (newValue != transducerSetupLeft.Serial)
            {
                transducerSetupLeft.Serial = newValue;

                valuesChanged();
            }
        }

        private void textBoxSerialLeft_TextChanged(
            object sender,
            EventArgs e)
        {
            string newValue = textBoxSerialLeft.Text;

            if (newValue != transducerSetupLeft.Serial)
            {
                transducerSetupLeft.Serial = newValue;

                valuesChanged();
            }
        }

        private void textBoxSerialRight_TextChanged(
            object sender,
            EventArgs e)
        {
            string newValue = textBoxSerialRight.Text;

            if (newValue != transducerSetupRight.Serial)
            {
                transducerSetupRight.Serial = newValue;

                valuesChanged();
            }
        }

        /// <summary>
        /// Re-applies the left setup's type to the combo whenever the enabled state changes.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            UpdateTransducerType();

            base.OnEnabledChanged(e);
        }

        private ValuesChangedDelegate valuesChanged;

        private bool stereo = true;
        private bool supportsSerialNumbers = true;
        private ITransducerSetup transducerSetupLeft;
        private ITransducerSetup transducerSetupRight;

        #endregion
    }
}
