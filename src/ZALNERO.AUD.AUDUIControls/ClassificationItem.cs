/*
 * Edits one classification entry, made of a name, a Min and a Max value and an ARGB color, and
 * mirrors every edit into its ClassificationSetupItem. Each constructor builds the controls, links
 * a setup item, subscribes the change handlers and registers the control in the shared list and
 * the flow panel. The first two constructors append a new setup item to setupDataClone; the third
 * reuses one already there. SettingsChanged copies all four values into the setup item and raises
 * the static NotifyDataChanged. The close button undoes the registration and raises both events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.AUD.SettingsData;
using ZenveNo.UI;

namespace ZALNERO.AUD.AUDUIControls
{
    public partial class ClassificationItem : UserControl
    {
        private readonly ClassificationSetup classificationData;
        private readonly ClassificationSetupItem thisItem;
        private readonly List<ClassificationItem> listOfClassifications;
        private readonly FlowPanel current;
        /// <summary>
        /// Hides the inherited Control.Name and reads or writes the name text box, so setting Name
        /// changes the shown text.
        /// </summary>
        public string Name
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }
        /// <summary>
        /// The setter throws if the value lies outside the control's designer Minimum and Maximum;
        /// the getter truncates the decimal to int.
        /// </summary>
        public int MinValue
        {
            get { return (int)numericUpDownMin.Value; }
            set { numericUpDownMin.Value = value; }
        }
        public int MaxValue
        {
            get { return (int)numericUpDownMax.Value; }
            set { numericUpDownMax.Value = value; }
        }

        /// <summary>
        /// Held as the ARGB integer of the color label's background, the form the chart overlay
        /// passes to Color.FromArgb.
        /// </summary>
        public int Color
        {
            get { return colorDisplay.BackColor.ToArgb(); }
            set { colorDisplay.BackColor = System.Drawing.Color.FromArgb(value); }
        }

        public ClassificationItem(List<ClassificationItem> listOfClassifications, ClassificationSetup classificationData, FlowPanel flowPanel)
        {
            InitializeComponent();
            // The new setup item takes whatever values the designer gave the controls.
            thisItem = new ClassificationSetupItem(this.Name, MaxValue, MinValue, Color);
            current = flowPanel;
            this.classificationData = classificationData;
            this.listOfClassifications = listOfClassifications;

            // ValueCanged is subscribed before SettingsChanged, so a raised Max is already set
            // before the values are copied.
            numericUpDownMax.ValueChanged += ValueCanged;
            numericUpDownMin.ValueChanged += ValueCanged;
            txtName.TextChanged += SettingsChanged;
            numericUpDownMax.ValueChanged += SettingsChanged;
            numericUpDownMin.ValueChanged += SettingsChanged;
            colorDisplay.BackColorChanged += SettingsChanged;
            // The click also runs ColorDisplayClick, which InitializeComponent subscribes first;
            // together with BackColorChanged, one color pick can raise NotifyDataChanged twice.
            colorDisplay.Click += SettingsChanged;

            classificationData.setupDataClone.Add(thisItem);
            listOfClassifications.Add(this);
            flowPanel.Controls.Add(this);


        }

        public ClassificationItem(List<ClassificationItem> listOfClassifications, ClassificationSetup classificationData, FlowPanel flowPanel, string name, int min, int max, int selectedColor)
        {
            InitializeComponent();
            current = flowPanel;

            // Values are set before any handler is subscribed, so loading them raises no change
            // events and no Max adjustment.
            Name = name;
            MinValue = min;
            MaxValue = max;
            Color = selectedColor;


            thisItem = new ClassificationSetupItem(name, MaxValue, MinValue, Color);
            this.classificationData = classificationData;
            this.listOfClassifications = listOfClassifications;

            numericUpDownMax.ValueChanged += ValueCanged;
            numericUpDownMin.ValueChanged += ValueCanged;
            txtName.TextChanged += SettingsChanged;
            numericUpDownMax.ValueChanged += SettingsChanged;
            numericUpDownMin.ValueChanged += SettingsChanged;
            colorDisplay.BackColorChanged += SettingsChanged;
            colorDisplay.Click += SettingsChanged;

            classificationData.setupDataClone.Add(thisItem);
            listOfClassifications.Add(this);
            flowPanel.Controls.Add(this);

        }


        public ClassificationItem(List<ClassificationItem> listOfClassifications, ClassificationSetup classificationData, FlowPanel flowPanel, ClassificationSetupItem classificationSetupItem)
        {
            InitializeComponent();
            current = flowPanel;

            Name = classificationSetupItem.Name;
            MinValue = classificationSetupItem.Min;
            MaxValue = classificationSetupItem.Max;
            Color = classificationSetupItem.Color;
            // Reuses the caller's setup item, so edits write straight into it; unlike the other
            // constructors, this one does not add the item to setupDataClone.
            thisItem = classificationSetupItem;
            this.classificationData = classificationData;
            this.listOfClassifications = listOfClassifications;

            numericUpDownMax.ValueChanged += ValueCanged;
            numericUpDownMin.ValueChanged += ValueCanged;
            txtName.TextChanged += SettingsChanged;
            numericUpDownMax.ValueChanged += SettingsChanged;
            numericUpDownMin.ValueChanged += SettingsChanged;
            colorDisplay.BackColorChanged += SettingsChanged;
            colorDisplay.Click += SettingsChanged;

            listOfClassifications.Add(this);
            flowPanel.Controls.Add(this);
        }




        private void ColorDisplayClick(object sender, EventArgs e)
        {
            colorDialog1.FullOpen = true;
            colorDialog1.Color = colorDisplay.BackColor;
            // The dialog result is not checked; the label takes whatever Color the dialog holds
            // afterwards.
            colorDialog1.ShowDialog();
            colorDisplay.BackColor = colorDialog1.Color;
        }

        private void BtnCloseClick(object sender, EventArgs e)
        {
            // Removes the entry from the setup data, the shared list and the panel, then Notify
            // lets the container re-enable its add button, since Count has dropped below 8.
            classificationData.setupDataClone.Remove(thisItem);
            listOfClassifications.Remove(this);
            current.Controls.Remove(this);
            if (Notify != null)
            {
                Notify();
            }
            if (NotifyDataChanged != null)
            {
                NotifyDataChanged();
            }
        }

        private void ValueCanged(object o1, object o2)
        {

            // Only a Min above Max is handled, by raising Max; for example, Min 50 with Max 40
            // sets Max to 50, which fires Max's ValueChanged again.
            if (numericUpDownMin.Value > numericUpDownMax.Value)
            {
                numericUpDownMax.Value = numericUpDownMin.Value;
            }
        }

        /// <summary>
        /// Copies all four current values into thisItem, whichever control changed.
        /// </summary>
        private void SettingsChanged(object o1, object o2)
        {
            thisItem.Color = Color;
            thisItem.Max = MaxValue;
            thisItem.Min = MinValue;
            thisItem.Name = Name;
            if (NotifyDataChanged != null)
            {
                NotifyDataChanged();
            }
        }

        /// <summary>
        /// Per-instance event; the container subscribes UpdateContainer to it.
        /// </summary>
        public event Observer Notify;
        /// <summary>
        /// Notifies the data has changed
        /// </summary>
        public static event Observer NotifyDataChanged;
        public delegate void Observer();




    }
}
