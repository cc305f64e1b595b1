/*
 * Maps a Category value to its icon and its display name, both taken from the project resources.
 * The two methods are separate switch lookups with no shared state, and each has its own fallback
 * for values without a case. Both switches list the same eleven categories. A new category needs a
 * case in each, or it shows a blank icon and an empty name.
 */
using System.Drawing;
using ZenveNo.PrintWizard.Properties;

namespace ZenveNo.PrintWizard.Logic
{
    public static class GeneralCategory
    {
        /// <summary>
        /// Any category without a case gets a blank 16x16 bitmap.
        /// </summary>
        public static Bitmap GetBitmap(Category cat)
        {
            // Each resource access is expected to return a new Bitmap, so the caller owns the
            // result and should dispose it.
            Bitmap result = new Bitmap(16, 16);
            // Each case replaces the blank default with the matching resource image. For example,
            // Category.DPOAE selects Resources.Dp, whose name is shorter than the enum member, so
            // each pairing has to be read case by case.
            switch (cat)
            {
                case Category.AUD:
                    result = Resources.Aud;
                    break;
                case Category.DPOAE:
                    result = Resources.Dp;
                    break;
                case Category.General:
                    result = Resources.General;
                    break;
                case Category.HIT:
                    result = Resources.Hit;
                    break;
                case Category.IMP:
                    result = Resources.Imp;
                    break;
                case Category.REM:
                    result = Resources.Rem;
                    break;
                case Category.TEOAE:
                    result = Resources.Te;
                    break;
                case Category.VNG:
                    result = Resources.Vng;
                    break;
                case Category.WBR:
                    result = Resources.Wbr;
                    break;
                case Category.VO:
                    result = Resources.VO;
                    break;
                // ABRIS is the last case here and in GetDisplayName. Keep the two switches in step
                // when adding a category.
                case Category.ABRIS:
                    result = Resources.Abris;
                break;
            }
            return result;
        }

        /// <summary>
        /// Unlisted categories return an empty string.
        /// </summary>
        public static string GetDisplayName(Category cat)
        {
            // Starting from the empty string means an unmatched value leaves the switch unchanged
            // and is returned as "".
            string displayName = string.Empty;
            // Each case takes a localized resource string. For example, Category.TEOAE reads
            // Resources.TeoaeCategory, so the text shown depends on the resource culture, not on
            // the enum name.
            switch (cat)
            {
                case Category.AUD:
                    displayName = Resources.AudCategory;
                    break;
                case Category.DPOAE:
                    displayName = Resources.DpoaeCategory;
                    break;
                case Category.General:
                    displayName = Resources.GeneralCategory;
                    break;
                case Category.HIT:
                    displayName = Resources.HitCategory;
                    break;
                case Category.IMP:
                    displayName = Resources.ImpCategory;
                    break;
                case Category.REM:
                    displayName = Resources.RemCategory;
                    break;
                case Category.TEOAE:
                    displayName = Resources.TeoaeCategory;
                    break;
                case Category.VNG:
                    displayName = Resources.VngCategory;
                    break;
                case Category.WBR:
                    displayName = Resources.WbrCategory;
                    break;
                case Category.VO:
                    displayName = Resources.VOCategory;
                    break;
                case Category.ABRIS:
                    displayName = Resources.AbrisCategory;
                break;
            }
            return displayName;
        }
    }
}
