/*
 * Creates three Tahoma fonts once, in static fields, and hands out those same instances to every
 * caller, so no caller may dispose one without breaking the others.
 */
using System.Drawing;

namespace ZenveNo.UI
{
    /// <summary>
    /// The fonts of the maker's screens and print-outs.
    /// </summary>
    public static class Fonts
    {
        private static readonly Font normal = new Font("Tahoma", 8.25f, FontStyle.Regular);
        private static readonly Font header2 = new Font("Tahoma", 12f, FontStyle.Bold);
        private static readonly Font header5 = new Font("Tahoma", 8.25f, FontStyle.Bold);

        public static Font Normal { get { return normal; } }

        public static Font Header2 { get { return header2; } }

        public static Font Header5 { get { return header5; } }
    }
}
