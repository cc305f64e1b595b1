using System.Collections.Generic;
using System.Windows.Forms;
using ZenveNo.Logic.Tools;

namespace ZenveNo.CommonTools.UiTools
{
    /// <summary>
    /// Fills combo boxes with EnumWrapper items and reads them back.
    /// </summary>
    public static class ComboBoxExtensions
    {
        /// <summary>
        /// Replaces the items by an EnumWrapper of each value, in the order given.
        /// </summary>
        public static void SetEnumWrappers<T>(this ComboBox comboBox, IEnumerable<T> values)
        {
            comboBox.Items.Clear();
            foreach (T value in values)
            {
                comboBox.Items.Add(new EnumWrapper<T>(value));
            }
        }

        /// <summary>
        /// The value of the selected EnumWrapper item, or null when no item is selected.
        /// </summary>
        public static T? GetSelectedEnumWrapperItem<T>(this ComboBox comboBox) where T : struct
        {
            EnumWrapper<T> selected = comboBox.SelectedItem as EnumWrapper<T>;
            if (selected == null)
            {
                return null;
            }

            return selected.Value;
        }
    }
}
