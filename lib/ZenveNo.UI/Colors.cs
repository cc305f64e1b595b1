/*
 * Fixed screen and print colours are given as static properties, and each read builds a new Color
 * value.
 */
using System.Drawing;

namespace ZenveNo.UI
{
    /// <summary>
    /// The colours of the maker's screens and print-outs (right ear red, left ear blue).
    /// </summary>
    public static class Colors
    {
        public static Color Red { get { return Color.FromArgb(220, 30, 30); } }

        public static Color LightRed { get { return Color.FromArgb(255, 185, 185); } }

        public static Color Blue { get { return Color.FromArgb(30, 80, 200); } }

        public static Color LightBlue { get { return Color.FromArgb(180, 205, 245); } }

        public static Color GreenDark { get { return Color.FromArgb(0, 110, 40); } }

        /// <summary>
        /// A second dark green with less green and more blue than GreenDark (0,90,60 against
        /// 0,110,40).
        /// </summary>
        public static Color GreenDarkB { get { return Color.FromArgb(0, 90, 60); } }

        public static Color GreenMedium { get { return Color.FromArgb(60, 170, 70); } }

        public static Color GreenLight { get { return Color.FromArgb(150, 215, 140); } }

        public static Color LightGreen { get { return Color.FromArgb(205, 240, 200); } }

        public static Color LightOrange { get { return Color.FromArgb(255, 205, 130); } }

        public static Color LightYellow { get { return Color.FromArgb(255, 250, 190); } }

        public static Color BackgroundColorDark { get { return Color.FromArgb(45, 60, 80); } }

        /// <summary>Half-transparent black for drop shadows.</summary>
        public static Color Shadow { get { return Color.FromArgb(60, Color.Black); } }

        /// <summary>
        /// Alpha 128 of 255 makes white about half opaque, as Shadow does with alpha 60 for black.
        /// </summary>
        public static Color WhiteTransparent { get { return Color.FromArgb(128, Color.White); } }
    }
}
