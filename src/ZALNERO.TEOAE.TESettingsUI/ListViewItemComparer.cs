/*
 * Sorts ListView items by the integer in their first subitem, so values 2 and 10 order as 2, 10
 * rather than as text would.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ZALNERO.TEOAE.TESettingsUI
{
    class ListViewItemComparer : IComparer
    {
        public ListViewItemComparer()
        {
        }

        public int Compare(Object x, Object y)
        {
            // Throws unless both first subitems parse as integers.
            int a = Int32.Parse(((ListViewItem)x).SubItems[0].Text);
            int b = Int32.Parse(((ListViewItem)y).SubItems[0].Text);

            if (a > b)
                return 1;
            else if(a == b)
                return 0;

            return -1;
        }
    }
}
