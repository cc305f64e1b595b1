namespace ZALNERO.HIT.HITCommon
{
    public static class SystemConstants
    {
        // Message defines 
        public const int WM_KEYDOWN = 0x100;
        public const int WM_KEYUP = 0x101;
        public const int WM_CHAR = 0x102;
        public const int WM_SYSKEYDOWN = 0x0104;
        public const int WM_SYSKEYUP = 0x0105;
        public const int WM_LBUTTONDOWN = 0x0201;
        
        /// <summary>
        /// Compared with the lParam of key messages after masking with PROCESSKEY_MASK. The right
        /// control key differs from the left only in bit 24.
        /// </summary>
        public static ulong LControlKey = 0x1D0001;
        public static ulong RControlKey = 0x11D0001;
        
        public static ulong Space = 0x390001;

        /// <summary>
        /// Only the lower 28 bits are used. WM_KEYDOWN sets the upper 4 bits (which are not used)
        /// and thus processkeys does not match with these without masking.
        /// See the following URL for explanation:
        /// http://msdn.microsoft.com/en-us/library/ms646301(VS.85).aspx
        /// </summary>
        public const int PROCESSKEY_MASK = 0x0FFFFFFF;
    }
}
