/*
 * Hands out curve colors in a fixed rotating order, with one sequence for the left ear and one for
 * the right. A single shared Instance holds both positions, so every caller advances the same
 * sequence until ResetAutoColor restarts one side. Each list has 14 entries, and the two differ in
 * a few slots, such as Red for the left ear and Blue for the right in the second slot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZALNERO.HIT.TestData
{
    /// <summary>
    /// Provides automatic curve colors for left and right ear sides
    /// </summary>
    public class AutocolorProvider
    {
        #region Static interface

        /// <summary>
        /// The constructor is private, so this is the only instance and its indices are shared by
        /// all users.
        /// </summary>
        public static readonly AutocolorProvider Instance = new AutocolorProvider();

        #endregion

        #region Private member data

        private int leftIndex;
        private int rightIndex;
        private List<Color> leftColors = new List<Color>();
        private List<Color> rightColors = new List<Color>();
        /// <summary>
        /// Wrap limit for both indices. It equals the 14 colors added to each list in the
        /// constructor.
        /// </summary>
        int maxIndex = 14;

        #endregion

        #region Constructor

        private AutocolorProvider()
        {

            leftColors.Add(Color.Black);
            leftColors.Add(Color.Red);
            leftColors.Add(Color.Green);
            leftColors.Add(Color.DarkRed);
            leftColors.Add(Color.FromArgb(32, 6, 16));
            leftColors.Add(Color.FromArgb(48, 80, 113));
            leftColors.Add(Color.MediumSlateBlue);
            leftColors.Add(Color.DeepPink);
            leftColors.Add(Color.DarkTurquoise);
            leftColors.Add(Color.Purple);
            leftColors.Add(Color.FromArgb(59, 19, 15));
            leftColors.Add(Color.FromArgb(106, 18, 0));
            leftColors.Add(Color.FromArgb(117, 0, 25));
            leftColors.Add(Color.IndianRed);

            rightColors.Add(Color.Black);
            rightColors.Add(Color.Blue);
            rightColors.Add(Color.Green);
            rightColors.Add(Color.DarkRed);
            rightColors.Add(Color.FromArgb(32, 6, 16));
            rightColors.Add(Color.FromArgb(48, 80, 113));
            rightColors.Add(Color.MediumSlateBlue);
            rightColors.Add(Color.DeepPink);
            rightColors.Add(Color.DarkTurquoise);
            rightColors.Add(Color.Purple);
            rightColors.Add(Color.FromArgb(59, 19, 15));
            rightColors.Add(Color.DarkViolet);
            rightColors.Add(Color.FromArgb(117, 0, 25));
            rightColors.Add(Color.FromArgb(48, 80, 113));
        }

        #endregion

        #region Misc Methods

        /// <summary>
        /// Gets the next color for the given side as ARGB value
        /// </summary>
        /// <param name="right">True for the right side</param>
        /// <returns>ARGB color value</returns>
        public int GetNextColor(bool right)
        {
            // Returns the color at the current position and then advances, wrapping at maxIndex.
            // The first right-side call gives Black, the second Blue, and the fifteenth Black
            // again.
            Color color;
            if (right)
            {
                color = rightColors[rightIndex];
                rightIndex++;
                if (rightIndex >= maxIndex)
                    rightIndex = 0;
            }
            else
            {
                color = leftColors[leftIndex];
                leftIndex++;
                if (leftIndex >= maxIndex)
                    leftIndex = 0;
            }
            return color.ToArgb();
        }

        /// <summary>
        /// Restarts the color sequence for the given side
        /// </summary>
        /// <param name="right">True for the right side</param>
        public void ResetAutoColor(bool right)
        {
            // Only the chosen side restarts at Black; the other side keeps its position.
            if (right)
                rightIndex = 0;
            else
                leftIndex = 0;
        }

        #endregion

        #region RGB Function

        /// <summary>
        /// Convert HSL to RGB
        /// </summary>
        /// <param name="h">hue (0-360 degrees)</param>
        /// <param name="s">saturation (0-1)</param>
        /// <param name="l">lightness (0-1)</param>
        /// <returns> Color corresponding to the HSL value</returns>
        private Color RGB(double h, double s, double l)
        {
            // Standard HSL to RGB conversion. Example: h 0, s 1, l 0.5 gives temp2 1, temp1 0 and
            // t3 {1/3, 0, 2/3 after wrapping}. That yields red 1, green 0 and blue 0, so the
            // result is (255, 0, 0).
            double r = 0;
            double g = 0;
            double b = 0;

            double temp1;
            double temp2;
        
            h = h / 360;

            // Zero lightness is black and zero saturation is a gray of value l, so only the
            // remaining case needs the hue work.
            if (l == 0)
            {
                r = g = b = 0;
            }
            else
            {
                if (s == 0)
                {
                    r = g = b = l;
                }
                else
                {
                    // temp2 is the upper channel bound and temp1 the lower. Each channel's hue
                    // offset, wrapped into [0, 1], picks a rising ramp, the top, a falling ramp or
                    // the bottom.
                    temp2 = (l <= 0.5) ? l * (1 + s) : l + s - (l * s);
                    temp1 = 2 * l - temp2;

                    double[] t3 = new double[] { h + 1 / 3d, h, h - 1 / 3d };

                    double[] clr = new double[3];

                    for (int i = 0; i < 3; i++)
                    {
                        if (t3[i] < 0)
                            t3[i] += 1.0;
                        if (t3[i] > 1)
                            t3[i] -= 1.0;

                        if (6.0 * t3[i] < 1)
                            clr[i] = temp1 + (temp2 - temp1) * t3[i] * 6.0;
                        
                        else if (2.0 * t3[i] < 1)
                            clr[i] = temp2;
                        
                        else if (3.0 * t3[i] < 2.0)
                            clr[i] = (temp1 + (temp2 - temp1) * ((2.0 / 3.0) - t3[i]) * 6.0);
                        
                        else
                            clr[i] = temp1;
                    }
                    r = clr[0];
                    g = clr[1];
                    b = clr[2];
                }
            }
            // Scales each channel from 0..1 to 0..255, truncating the fraction.
            return Color.FromArgb((int)(255 * r), (int)(255 * g), (int)(255 * b));
        }

        #endregion
    }
}
