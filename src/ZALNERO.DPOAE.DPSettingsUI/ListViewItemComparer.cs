/*
 * Compares list view items by the integer in their first column, so "10" sorts after "9" rather
 * than before it as plain text would.
 */
using System;
using System.Collections;
using System.Windows.Forms;
namespace ZALNERO.DPOAE.DPSettingsUI
{
    class ListViewItemComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Text that is not an integer makes Convert.ToInt32 throw a FormatException, while
            // null text becomes 0.
            int xValue = Convert.ToInt32(((ListViewItem)x).SubItems[0].Text);
            int yValue = Convert.ToInt32(((ListViewItem)y).SubItems[0].Text);
            if (xValue > yValue)
            {
                return 1;
            }
            if (xValue == yValue)
            {
                return 0;
            }
            return -1;
        }
    }
}
