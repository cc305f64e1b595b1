using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ZenveNo.MathTools;
using System.Windows.Media.Media3D;

namespace ZenveNo.PelviLio
{
    internal class ColorMapping
    {
        public DiffuseMaterial Material;

        private Color[] mappedColors;
        
        /// <summary>
        /// Points containing cached coordinates
        /// </summary>
        private readonly Point[] positionCache = new Point[4096];
        
        /// <summary>
        /// Bytes which are used to create the legend image are stored here
        /// </summary>
        private byte[] reversedColorBytes = new byte[64 * 64 * 4];
        
        /// <summary>
        /// Whether a new image needs to be created after color selection change
        /// </summary>
        private bool mappedColorsChanged = true;

        #region Initialization
        /// <summary>
        /// Constructor
        /// </summary>
        public ColorMapping()
        {
            //Calculate cache of points
            CalculatePositionCache();

            //Create default colors
            mappedColors = MapColors(new[] { 
                Color.FromRgb(0, 0, 255), 
                Color.FromRgb(0, 255, 255), 
                Color.FromRgb(0, 255, 0), 
                Color.FromRgb(255, 255, 0), 
                Color.FromRgb(255, 0, 0) 
            });
            mappedColorsChanged = true;

            //Create default material
            CreateSolidMaterial(mappedColors);
        }

        public ColorMapping(Color[] colors)
        {
            //Calculate cache of points
            CalculatePositionCache();

            mappedColors = MapColors(colors);
            mappedColorsChanged = true;

            CreateTransparentMaterial(mappedColors);
        }
        #endregion 

        /// <summary>
        /// Get point which is used to find colors for line from center
        /// </summary>
        /// <param name="k">Parameter of position (from 0 to 1)</param>
        /// <returns></returns>
        public Point GetMappingPosition(double k)
        {
            //Calculate the position of X in cached dimensions
            int cachedPosition = (int)(k * 4095);

            //Enforce from and to limitations
            if (cachedPosition < 0)
                cachedPosition = 0;
            if (cachedPosition > 4095)
                cachedPosition = 4095;

            return positionCache[cachedPosition];
        }

        public Color[] MappedColors
        {
            get { return mappedColors; }
        }

        #region Private methods
        /// <summary>
        /// Straightforward cache calculation - it's just the position in [0, 1] x [0, 1]
        /// </summary>
        private void CalculatePositionCache()
        {
            for (int index = 0; index < positionCache.Length; index++)
            {
                double x = index % 64;
                double y = index / 64;

                positionCache[index] = new Point(x / 64, y / 64);
            }
        }

        /// <summary>
        /// Creates non-transparent material
        /// </summary>
        /// <param name="colors"></param>
        private void CreateSolidMaterial(Color[] colors)
        {
            //Create writeable bitmap
            WriteableBitmap wb = new WriteableBitmap(64, 64, 96, 96, PixelFormats.Bgr24, null);

            //Lock it
            wb.Lock();

            //Create, fill buffer
            byte[] colorBytes = new byte[64 * 64 * 4];

            // Bgr24 uses 3 bytes per pixel with no alpha, so this material is always opaque.
            int stride = wb.BackBufferStride;
            //Convert to bytes
            for (int y = 0; y < 64; y++)
            {
                for (int x = 0; x < 64; x++)
                {
                    //Translate points to indexes
                    int i = y * 64 + x;
                    // The 4096 mapped colours fill the 64x64 bitmap row by row, so colours must
                    // hold at least 4096 entries.
                    Color c = colors[i];

                    colorBytes[(y * stride) + (x * 3) + 0] = c.B;
                    colorBytes[(y * stride) + (x * 3) + 1] = c.G;
                    colorBytes[(y * stride) + (x * 3) + 2] = c.R;
                }
            }

            //Write it
            Int32Rect rect = new Int32Rect(0, 0, 64, 64);
            wb.WritePixels(rect, colorBytes, stride, 0);
            wb.AddDirtyRect(rect);

            //Unlock the surface
            wb.Unlock();

            //Create brush
            ImageBrush brush = new ImageBrush(wb);
            brush.ViewportUnits = BrushMappingMode.Absolute;

            //Create material            
            Material = new DiffuseMaterial();
            Material.Brush = brush;
        }

        /// <summary>
        /// Creates transparent version of material - with transparency in brush
        /// </summary>
        /// <param name="colors"></param>
        private void CreateTransparentMaterial(Color[] colors)
        {
            //Create writeable bitmap
            WriteableBitmap wb = new WriteableBitmap(64, 64, 96, 96, PixelFormats.Bgra32, null);

            //Lock it
            wb.Lock();

            //Create, fill buffer
            byte[] colorBytes = new byte[64 * 64 * 4];

            // Bgra32 keeps each colour's alpha byte, so transparency in the source colours carries
            // into the brush.
            int stride = wb.BackBufferStride;
            //Convert to bytes
            for (int y = 0; y < 64; y++)
            {
                for (int x = 0; x < 64; x++)
                {
                    //Translate points to indexes
                    int i = y * 64 + x;
                    Color c = colors[i];

                    colorBytes[(y * stride) + (x * 4) + 0] = c.B;
                    colorBytes[(y * stride) + (x * 4) + 1] = c.G;
                    colorBytes[(y * stride) + (x * 4) + 2] = c.R;
                    colorBytes[(y * stride) + (x * 4) + 3] = c.A;
                }
            }

            //Write it
            Int32Rect rect = new Int32Rect(0, 0, 64, 64);
            wb.WritePixels(rect, colorBytes, stride, 0);
            wb.AddDirtyRect(rect);

            //Unlock the surface
            wb.Unlock();

            //Create brush
            ImageBrush brush = new ImageBrush(wb);
            brush.ViewportUnits = BrushMappingMode.Absolute;

            //Create material            
            Material = new DiffuseMaterial();
            Material.Brush = brush;
        }

        /// <summary>
        /// Spreads the given colours evenly over 4096 samples, one interpolator per channel. With
        /// five colours the interval is 1024, so the key points sit at 0, 1024, 2048, 3072 and
        /// 4096. At least two colours are needed, or the interval divides by zero.
        /// </summary>
        private static Color[] MapColors(Color[] colors)
        {
            Interpolation interA = new Interpolation(colors.Length, 1);
            Interpolation interR = new Interpolation(colors.Length, 1);
            Interpolation interG = new Interpolation(colors.Length, 1);
            Interpolation interB = new Interpolation(colors.Length, 1);

            double interval = 4096.0 / (colors.Length - 1);

            for (int i = 0; i < colors.Length; i++)
            {
                double x = i * interval;
                Color c = colors[i];
                interA.AddValue(x, c.A);
                interR.AddValue(x, c.R);
                interG.AddValue(x, c.G);
                interB.AddValue(x, c.B);
            }

            Color[] mappedColors = new Color[4096];

            // The end samples are copied straight from the inputs so the first and last mapped
            // colours match them exactly.
            mappedColors[0] = colors[0];
            for (int i = 1; i < mappedColors.Length - 1; i++)
            {
                // Convert.ToByte rounds, and throws OverflowException if an interpolated value
                // falls outside 0 to 255.
                byte a = Convert.ToByte(interA[i]);
                byte r = Convert.ToByte(interR[i]);
                byte g = Convert.ToByte(interG[i]);
                byte b = Convert.ToByte(interB[i]);
                mappedColors[i] = Color.FromArgb(a, r, g, b);
            }
            mappedColors[mappedColors.Length - 1] = colors.Last();

            return mappedColors;
        }

        /// <summary>
        /// Builds a 1x4096 strip for the legend. The colours are written in reverse so the last
        /// mapped colour is in the top row, which pairs the top of the image with the axis maximum.
        /// </summary>
        internal ImageSource CreateLegendImage()
        {
            //Create writeable bitmap
            WriteableBitmap wb = new WriteableBitmap(1, 4096, 96, 96, PixelFormats.Bgr24, null);

            //Lock it
            wb.Lock();

            int stride = wb.BackBufferStride;

            int row = 0;

            // The byte buffer is kept between calls and refilled only after the colours change.
            // Otherwise the earlier bytes are written again.
            if (mappedColorsChanged)
            {
                //Cycle through all bytes, change them to be suitable for 
                foreach (Color c in Enumerable.Reverse(mappedColors))
                {
                    reversedColorBytes[row * stride] = c.B;
                    reversedColorBytes[row * stride + 1] = c.G;
                    reversedColorBytes[row * stride + 2] = c.R;

                    row++;
                }
            }

            // Cleared after filling so later calls reuse the buffer without reversing the colours
            // again.
            mappedColorsChanged = false;

            //Write it
            Int32Rect rect = new Int32Rect(0, 0, 1, 4096);
            wb.WritePixels(rect, reversedColorBytes, stride, 0);
            wb.AddDirtyRect(rect);

            //Unlock the surface
            wb.Unlock();
            return wb;
        }
        #endregion
    }
}
