using System.Drawing;
using ZenveNo.PrintWizard.Properties;

namespace ZenveNo.PrintWizard.Logic
{
    public static class GeneralCategory
    {
        /// <summary>
        /// Any category without a case gets a blank 16x16 bitmap. Abr uses the Aud image.
        /// </summary>
        public static Bitmap GetBitmap(Category cat)
        {
            // Each resource access is expected to return a new Bitmap, so the caller owns the
            // result and should dispose it.
            Bitmap result = new Bitmap(16, 16);
            switch (cat)
            {
                case Category.Abr:
                    result = Resources.Aud;
                    break;
                case Category.Dp:
                    result = Resources.Dp;
                    break;
                case Category.General:
                    result = Resources.General;
                    break;
                case Category.Hit:
                    result = Resources.Hit;
                    break;
                case Category.Imp:
                    result = Resources.Imp;
                    break;
                case Category.Rem:
                    result = Resources.Rem;
                    break;
                case Category.Te:
                    result = Resources.Te;
                    break;
                case Category.Vng:
                    result = Resources.Vng;
                    break;
                case Category.Wbr:
                    result = Resources.Wbr;
                    break;
                case Category.Vo:
                    result = Resources.VO;
                    break;
                case Category.Abris:
                    result = Resources.Abris;
                break;
            }
            return result;
        }

        /// <summary>
        /// Unlisted categories return an empty string. Abr maps to the Aud name, and Dp and Te map
        /// to the DPOAE and TEOAE names.
        /// </summary>
        public static string GetDisplayName(Category cat)
        {
            string displayName = string.Empty;
            switch (cat)
            {
                case Category.Abr:
                    displayName = Resources.AudCategory;
                    break;
                case Category.Dp:
                    displayName = Resources.DpoaeCategory;
                    break;
                case Category.General:
                    displayName = Resources.GeneralCategory;
                    break;
                case Category.Hit:
                    displayName = Resources.HitCategory;
                    break;
                case Category.Imp:
                    displayName = Resources.ImpCategory;
                    break;
                case Category.Rem:
                    displayName = Resources.RemCategory;
                    break;
                case Category.Te:
                    displayName = Resources.TeoaeCategory;
                    break;
                case Category.Vng:
                    displayName = Resources.VngCategory;
                    break;
                case Category.Wbr:
                    displayName = Resources.WbrCategory;
                    break;
                case Category.Vo:
                    displayName = Resources.VOCategory;
                    break;
                case Category.Abris:
                    displayName = Resources.AbrisCategory;
                break;
            }
            return displayName;
        }
    }
}
