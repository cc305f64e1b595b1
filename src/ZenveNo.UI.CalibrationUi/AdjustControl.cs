/*
 * A user control that edits a double value with a horizontal slider and a small vertical scroll
 * bar working as up/down arrows, and shows it in a formatted label. The slider holds integer
 * positions, and Value converts them by multiplying by a scale derived from StepSize and the sign
 * of Maximum minus Minimum. Changing Minimum, Maximum or StepSize rebuilds both controls' ranges
 * through UpdateScale. Keys pressed on the control or either child all reach OnKeyDown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI.CalibrationUi
{
    [ToolboxItem(false)]
    public partial class AdjustControl : UserControl
    {
        double minimum;
        double maximum = 100, stepSize = 10;
        double largeStep = 20;
        string labelString = "Value = {0}";
        public AdjustControl()
        {
            // UpdateScale runs after the child controls exist, so their ranges match the default 0
            // to 100 in steps of 10 (slider positions 0 to 10).
            InitializeComponent();
            DoubleBuffered = true;
            SetStyle(ControlStyles.Selectable, true);
            UpdateScale();
            // With the children out of the tab order, the control itself, made selectable above,
            // takes focus and handles the keys.
            sliderAdjust.TabStop = false;
            vScrollBar.TabStop = false;
        }

        /// <summary>
        /// Multiplier from slider position to Value; it is negative when Minimum is above Maximum.
        /// </summary>
        double scale = 1;

        [DefaultValue("Value = {0}")]
        [Bindable(true)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Behavior")]
        public override string Text
        {
            get
            {
                return labelString;
            }
            set
            {
                labelString = value;
                // Calling the value handler reformats the label with the new pattern and also
                // raises ValueChanged, here with a null sender and null args.
                sliderAdjust_ValueChanged(null, null);
            }
        }

        [Category("Behavior"), Bindable(true)]
        public double Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                minimum = value;
                UpdateScale();
            }
        }

        [Category("Behavior"), Bindable(true)]
        public double Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                maximum = value;
                UpdateScale();
            }
        }

        [Category("Behavior"), Bindable(true)]
        public double StepSize
        {
            get
            {
                return stepSize;
            }
            set
            {
                stepSize = value;
                UpdateScale();
            }
        }

        [Category("Behavior"), Bindable(true)]
        public double LargeStep
        {
            get
            {
                return largeStep;
            }
            set
            {
                largeStep = value;
                // The slider's large change counts steps, not units: largeStep 20 and stepSize 10
                // give 2.
                sliderAdjust.LargeChange = Convert.ToInt32(largeStep/stepSize);
            }
        }


        /// <summary>Gets or sets a numeric value that represents the current position of the scroll box on the scroll bar control.</summary>
        [Category("Behavior"), Bindable(true)]
        [Description("Gets or sets a numeric value that represents the current position of the scroll box on the scroll bar control.")]
        public double Value
        {
            get
            {
                // For example, position 3 with scale 10 reads as 30.
                return sliderAdjust.Value*scale;
            }
            set
            {
                // Convert.ToInt32 rounds half to even, so with scale 10 a value of 25 gives 2.5,
                // becomes position 2 and reads back as 20.
                sliderAdjust.Value = Convert.ToInt32((value) / scale);
            }
        }

        /// <summary>Occurs when the Value property is changed, either by a UI event or programmatically.</summary>
        [Category("Action"), Description("Occurs when the Value property is changed, either by a UI event or programmatically.")]
        public event EventHandler ValueChanged;

        void UpdateScale()
        {
            // A negative scale lets a reversed range still map to ascending slider positions:
            // Minimum 100 and Maximum 0 with step 10 give positions -10 to 0.
            if (this.minimum < this.maximum)
                scale = stepSize;
            else
                scale = -stepSize;

            int maximum = Convert.ToInt32(this.maximum / scale);
            int minimum = Convert.ToInt32(this.minimum / scale);
            int largeChange = Convert.ToInt32(largeStep / stepSize);

            // Both bounds are written twice, so each ends at its computed value whatever the
            // setters do with the other bound's old value.
            sliderAdjust.Minimum = minimum;
            sliderAdjust.Maximum = maximum;
            sliderAdjust.Minimum = minimum;
            sliderAdjust.Maximum = maximum;
            sliderAdjust.SmallChange = 1;
            sliderAdjust.LargeChange = largeChange;

            // The arrow bar is widened by one large change on each side (-2 to 12 for the
            // defaults), leaving it room to move past the slider's own limits.
            vScrollBar.Minimum = minimum - largeChange;
            vScrollBar.Maximum = maximum + largeChange;
            vScrollBar.Minimum = minimum - largeChange;
            vScrollBar.Maximum = maximum + largeChange;
            vScrollBar.SmallChange = 1;
            vScrollBar.LargeChange = 1;
        }

        void sliderAdjust_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Placeholder {0} takes Value and {1} takes Tag; a pattern that fails to format is
                // shown as it is.
                label.Text = string.Format(labelString, Value, Tag);
            }
            catch (FormatException)
            {
                label.Text = labelString;
            }
            // Keeps the arrow bar's position in step with the slider so vScrollBar_Scroll can
            // measure the next move against it.
            vScrollBar.Value = sliderAdjust.Value;
            if (ValueChanged != null) ValueChanged(sender, e);
        }

        void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // The move is applied with its sign flipped, so the upper arrow, which lowers the
            // bar's value, raises the slider; the result is clamped to the slider's range.
            int diff = e.NewValue - vScrollBar.Value;
            int newValue = sliderAdjust.Value - diff;
            if (newValue > sliderAdjust.Maximum) newValue = sliderAdjust.Maximum;
            else
                if (newValue < sliderAdjust.Minimum) newValue = sliderAdjust.Minimum;
            sliderAdjust.Value = newValue;
            // The bar keeps the slider's value (the scroll bar takes NewValue after this event).
            e.NewValue = newValue;
        }

        void AdjustControl_Load(object sender, EventArgs e)
        {
            // The design-time background is replaced at run time so the parent shows through.
            BackColor = Color.Transparent;
            Invalidate();
        }

        void sliderAdjust_Scroll(object sender, ScrollEventArgs e)
        {
            sliderAdjust.Value = sliderAdjust.Value;
        }

        private void AdjustControl_Enter(object sender, EventArgs e)
        {
            // A translucent black tint on the panel marks that the control has focus.
            panel.BackColor = Color.FromArgb(30, Color.Black);
        }

        private void AdjustControl_Leave(object sender, EventArgs e)
        {
            panel.BackColor = Color.Transparent;
        }

        private void panel_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks on the panel or label move focus to the control so its keys start working.
            Select();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Returning true keeps the arrow and page keys from being used for focus navigation,
            // so they reach OnKeyDown.
            switch (keyData)
            {
                case Keys.Right:
                case Keys.Up:
                case Keys.Left:
                case Keys.Down:
                case Keys.PageUp:
                case Keys.PageDown:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            double sign;
            // The sign makes Right and Up always move toward Maximum: with Minimum 100, Maximum 0
            // and step 10, Right adds -10.
            if (minimum < maximum) sign = 1;
            else sign = -1;

            e.Handled = true;
            switch (e.KeyCode)
            {
                case Keys.Right:
                    Value += stepSize * sign;
                    break;
                case Keys.Up:
                case Keys.PageUp:
                    Value += largeStep * sign;
                    break;
                case Keys.Left:
                    Value -= stepSize * sign;
                    break;
                case Keys.Down:
                case Keys.PageDown:
                    Value -= largeStep * sign;
                    break;
                default:
                    // Any other key is left unhandled and passed to the base handler.
                    e.Handled = false;
                    base.OnKeyDown(e);
                    break;
            }
        }

        void ChildKeyDown(object sender, KeyEventArgs e)
        {
            // Keys pressed in either child go through the control's own key handling, so arrows
            // act the same whichever part has focus.
            OnKeyDown(e);
        }

        private void sliderAdjust_KeyDown(object sender, KeyEventArgs e)
        {

        }
    }
}
