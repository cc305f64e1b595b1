/*
 * Lets the user light one hardware diode in a color picked from a combo box. Activate fills the
 * combo with the hardware's supported color codes, resolved to Colors by FindColor. Each selection
 * then turns the diode on in that color, or off for Color.Empty. The static constructor builds the
 * ARGB lookup table and sets how EnumWrapper names colors.
 */
using System;
using System.Linq;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using System.Windows.Forms;
using System.Drawing;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Test
{
    public partial class ColoredDiodeTest : CalibrationControl, ICalibrationControl
    {
        private int index;
        private ILedControl ledControl;

        public event ValuesChangedDelegate ValuesChanged = delegate { };

        public ColoredDiodeTest()
        {
            InitializeComponent();
        }

        public void Activate(IGeneralHardware hardware)
        {
            ledControl = hardware.GetInterface<ILedControl>();
            comboBoxColor.Items.Clear();
            foreach(int value in ledControl.SupportedColors)
                comboBoxColor.Items.Add(new EnumWrapper<Color>(FindColor(value)));

            // Uses the last index the hardware lists as a single diode; without that feature,
            // diode 0.
            if (hardware.GetFeatureSupported("ILedControl.SingleDiodeIndexes"))
            {
                int[] indexes = ledControl.SingleDiodeIndexes.ToArray();
                index = indexes.Last<int>();
            }
            else
                index = 0;
            ledControl.SetSingleColoredDiode(index, LedState.Off, 0);
            // Items.Clear reset the selection to -1, so this raises SelectedIndexChanged and
            // lights the first color; it throws if no colors were listed.
            comboBoxColor.SelectedIndex = 0;

            ActivationComplete();
        }

        public override void Deactivate()
        {
            // Hardware errors are ignored so base.Deactivate still runs.
            try
            {
                ledControl.SetSingleColoredDiode(index, LedState.Off, 0);
            }
            catch
            {
            }
            base.Deactivate();
        }

        public override string ToString()
        {
            return "Diode";
        }

        private void comboBoxColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            Color color = (Color) (EnumWrapper<Color>) comboBoxColor.SelectedItem;
            if(color == Color.Empty)
            {
                ledControl.SetSingleColoredDiode(index, LedState.Off, 0);
                return;
            }
            ledControl.SetSingleColoredDiode(index, LedState.On, color.ToArgb());
        }

        static ColoredDiodeTest()
        {
            EnumWrapper<Color>.SetResourceManager(Properties.Resources.ResourceManager);
            EnumWrapper<Color>.NameLookUp = NameLookUp;
            // Aqua and Fuchsia share ARGB values with Cyan and Magenta, and ToDictionary throws on
            // duplicate keys, so they are dropped.
            KnownColors = typeof(KnownColor)
                .GetEnumValues()
                .OfType<KnownColor>()
                .Select(knownColor => new {knownColor, color = Color.FromName(knownColor.ToString())})
                .Where(t => t.color.Name != "Aqua")
                .Where(t => t.color.Name != "Fuchsia")
                .Where(t => !t.color.IsSystemColor)
                .Select(t => t.color)
                .ToDictionary(color => color.ToArgb(), color => color);
        }

        private static string NameLookUp(Color color)
        {
            return "Color_" + color.Name;
        }

        /// <summary>
        /// A matching code returns the named Color; any other code becomes an unnamed
        /// Color.FromArgb value.
        /// </summary>
        private static Color FindColor(int colorCode)
        {
            Color color;
            if(KnownColors.TryGetValue(colorCode, out color))
                return color;
            return Color.FromArgb(colorCode);
        }

        /// <summary>
        /// Static field initializers run before the static constructor body, which replaces this
        /// empty dictionary.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<int, Color> KnownColors = new System.Collections.Generic.Dictionary<int, Color>();
    }
}
