/*
 * Windows message identifiers for key and left-button input, a key-data mask, and three ulong key
 * values held as mutable static fields instead of constants.
 */
namespace REMCommon
{
    public static class SystemConstants
    {
        public const int WM_KEYDOWN = 0x100;
        public const int WM_KEYUP = 0x101;
        public const int WM_CHAR = 0x102;
        public const int WM_SYSKEYDOWN = 0x0104;
        public const int WM_SYSKEYUP = 0x0105;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int PROCESSKEY_MASK = 0x0FFFFFFF;

        public static ulong LControlKey = unchecked(1900545);
        public static ulong RControlKey = 18677761;
        public static ulong Space = 3735553;
    }
}
