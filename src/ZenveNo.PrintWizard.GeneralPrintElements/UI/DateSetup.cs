/*
 * A dialog for choosing the font, the date format and the culture of a date element, showing the
 * current time in that format as a live example. The constructor fills the format list with the
 * DateTimeFormat values and the culture list with specific culture names, then selects a default
 * format, which raises the selection handler and draws the first example. Each check or list
 * change runs ShowExample again. The properties read and write the controls directly, so the
 * dialog holds no state of its own.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using ZenveNo.UI;

namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// Setup of a date element (date/time, session date): font, the date format and the culture
    /// it is written in. The format list shows each format with today's date as example.
    /// </summary>
    public partial class DateSetup : GradientForm
    {
        public DateSetup()
        {
            InitializeComponent();

            // The items are the enum values themselves, so Format can cast SelectedItem straight
            // back to DateTimeFormat.
            foreach (DateTimeFormat format in Enum.GetValues(typeof(DateTimeFormat)))
                comboBoxFormat.Items.Add(format);

            // The list holds culture names, not CultureInfo objects; GetCultureInfo turns a chosen
            // name back into a culture.
            foreach (CultureInfo culture in System.Globalization.CultureInfo.GetCultures(CultureTypes.SpecificCultures))
                comboBoxCulture.Items.Add(culture.Name);
            // Setting Sorted after filling the list sorts the items already added.
            comboBoxCulture.Sorted = true;

            // Selecting a format raises SelectedIndexChanged, so the example label is filled
            // before the dialog first shows.
            comboBoxFormat.SelectedItem = DateTimeFormat.GeneralDateLongTime;
        }

        /// <summary>
        /// The format string of a date format (the standard date and time format of the same
        /// meaning).
        /// </summary>
        public static string GetFormat(DateTimeFormat format)
        {
            switch (format)
            {
                case DateTimeFormat.ShortDate:
                    return "d";
                case DateTimeFormat.LongDate:
                    return "D";
                case DateTimeFormat.ShortTime:
                    return "t";
                case DateTimeFormat.LongTime:
                    return "T";
                case DateTimeFormat.FullDateShortTime:
                    return "f";
                case DateTimeFormat.FullDateLongTime:
                    return "F";
                case DateTimeFormat.GeneralDateShortTime:
                    return "g";
                case DateTimeFormat.Month:
                    return "M";
                case DateTimeFormat.Year:
                    return "Y";
                // GeneralDateLongTime, the constructor's default, falls back to G here, as does
                // any value not listed above.
                default:
                    return "G";
            }
        }

        /// <summary>
        /// The culture of the stored name.
        /// </summary>
        public static CultureInfo GetCultureInfo(string name)
        {
            return new CultureInfo(name);
        }

        public bool EnableTextWrap
        {
            get { return fontEditor.EnableWrap; }
            set { fontEditor.EnableWrap = value; }
        }

        public Font TextFont
        {
            get { return fontEditor.GetFont(); }
            set { fontEditor.SetFont(value); }
        }

        public bool FitToSize
        {
            get { return fontEditor.FitToSize; }
            set { fontEditor.FitToSize = value; }
        }

        public bool TextWrap
        {
            get { return fontEditor.Wrap; }
            set { fontEditor.Wrap = value; }
        }

        /// <summary>
        /// The name of the culture chosen in the list; used when UseCurrentCulture is off.
        /// </summary>
        public string CultureInfo
        {
            get { return comboBoxCulture.SelectedItem == null ? "" : (string)comboBoxCulture.SelectedItem; }
            set { comboBoxCulture.SelectedItem = value; }
        }

        public bool UseCurrentCulture
        {
            get { return checkBoxCurrentCulture.Checked; }
            set { checkBoxCurrentCulture.Checked = value; }
        }

        public DateTimeFormat Format
        {
            get { return (DateTimeFormat)comboBoxFormat.SelectedItem; }
            set { comboBoxFormat.SelectedItem = value; }
        }

        private void checkBoxCurrentCulture_CheckedChanged(object sender, EventArgs e)
        {
            // The chosen culture only counts when the current culture is off, so the list is
            // enabled just then.
            comboBoxCulture.Enabled = !checkBoxCurrentCulture.Checked;
            ShowExample();
        }

        private void Selection_Changed(object sender, EventArgs e)
        {
            ShowExample();
        }

        private void ShowExample()
        {
            if (comboBoxFormat.SelectedItem == null)
                return;
            // With the current culture off but no culture picked yet, the thread's culture is used
            // for the example.
            CultureInfo culture = UseCurrentCulture || comboBoxCulture.SelectedItem == null
                ? Thread.CurrentThread.CurrentCulture
                : GetCultureInfo(CultureInfo);
            // Each call reads DateTime.Now afresh, so the example shows the time of the last
            // change, not a running clock.
            labelExample.Text = System.DateTime.Now.ToString(GetFormat(Format), culture);
        }
    }
}
