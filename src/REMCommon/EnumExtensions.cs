using System;

namespace REMCommon
{
    /// <summary>
    /// Provides extension methods for enum types.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Gets the input level for the specified FM mode.
        /// </summary>
        /// <param name="fmMode">The mode for which to obtain the input level.</param>
        /// <returns>The input level for <paramref name="fmMode"/>, or -1 if it has none.</returns>
        public static int InputLevel(this FMMode fmMode)
        {
            // Only Chest and Boom have a level. Disabled and any other mode give -1, so check
            // Enabled or test for -1 before using it.
            switch (fmMode)
            {
                case FMMode.Chest:
                    return 84;

                case FMMode.Boom:
                    return 93;

                default:
                    return -1;
            }
        }

        /// <summary>
        /// Gets the target level for the specific FM mode.
        /// </summary>
        /// <param name="fmMode">The mode for which to obtain the target level.</param>
        /// <returns>The target level for <paramref name="fmMode"/>.</returns>
        public static int TargetLevel(this FMMode fmMode)
        {
            // The same level for every mode, including modes that have no input level.
            return 75;
        }

        /// <summary>
        /// Returns a value indicating whether <paramref name="fmMode"/>
        /// relies on an FM device to facilitate.
        /// </summary>
        /// <param name="fmMode">The FM mode.</param>
        /// <returns>
        /// True if <paramref name="fmMode"/> relies on an FM device to facilitate;
        /// false otherwise.
        /// </returns>
        public static bool Enabled(this FMMode fmMode)
        {
            // True exactly for the modes that InputLevel gives a non-negative level for.
            switch (fmMode)
            {
                case FMMode.Chest:
                case FMMode.Boom:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Chest and Boom text comes from the resource file, while Disabled text is fixed. Any
        /// other value throws.
        /// </summary>
        public static string AsText(this FMMode fmMode)
        {
            switch (fmMode)
            {
                case FMMode.Disabled:
                    return "FM DISABLED";
                case FMMode.Chest:
                    return Properties.Resource.textFMChest;
                case FMMode.Boom:
                    return Properties.Resource.textFMBoom;
                default:
                    throw new ArgumentOutOfRangeException("fmMode");
            }
        }
    }
}
