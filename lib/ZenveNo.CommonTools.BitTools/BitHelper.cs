namespace ZenveNo.CommonTools.BitTools
{
    /// <summary>
    /// Bit mask helpers.
    /// </summary>
    public static class BitHelper
    {
        /// <summary>
        /// The mask with the bit of the (zero-based) index set: 0 gives 1, 3 gives 8.
        /// </summary>
        public static int GetBitmask(int index)
        {
            return 1 << index;
        }
    }
}
