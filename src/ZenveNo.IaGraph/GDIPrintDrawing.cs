/*
 * Prints the chart through the GDI path with antialiasing off and every colour made opaque by
 * blending towards white before it reaches the base drawing code. Triangle meshes are filled as
 * one path in a single flat colour, the vertex colour with the lowest brightness score, instead of
 * a gradient per triangle. Line primitives fall through to the base class and pick up opaque
 * colours through the overridden line and brush hooks. Bitmaps are drawn scaled rather than at
 * their pixel size.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace ZenveNo.IaGraph
{
    //==============================================================================
    /// <summary>
    /// GDI Mode rendering for printing
    /// </summary>
    internal class GdiPrintDrawing : GdiDrawing
    {
        public GdiPrintDrawing(Graphics graphics) : base(graphics)
        {
            if (graphics != null)
            {
                // Runs after the base constructor, which saved the state and switched antialiasing
                // on, so this overrides it.
                graphics.SmoothingMode = SmoothingMode.None;
            }
        }

        public override void DrawVertexes(VertexesBase vertexes)
        {
            // Only the two triangle types are handled here; every other type, LineList included,
            // goes to the base, whose line drawing calls back into the overridden DrawLine and so
            // also gets opaque colours.
            switch (vertexes.PrimitiveType)
            {
                case PrimitiveType.TriangleList:
                case PrimitiveType.TriangleStrip:
                    {
                        CustomVertex.PositionColored[] vertexArray = vertexes.VertexArray;
                        short[] indexArray = vertexes.IndexArray;
                        // The whole mesh takes its darkest vertex colour; fully transparent
                        // results skip the draw.
                        Brush brush = FindBrush(vertexArray);
                        
                        // A null brush comes from a null vertex array, an empty array or a fully
                        // transparent chosen colour; in each case nothing is drawn.
                        if(brush == null)
                        {
                            return;
                        }

                        // Points are converted once and shared by every triangle; Z is dropped.
                        PointF[] pointArray = Convert(vertexArray);
                        // All triangles go into one path so the mesh is filled in one call without
                        // seams where triangles meet.
                        GraphicsPath path = new GraphicsPath();

                        try
                        {
                            if (vertexArray != null)
                            {
                                if (indexArray != null)
                                {
                                    switch (vertexes.PrimitiveType)
                                    {
                                        case PrimitiveType.TriangleList:
                                            // Indices are taken three at a time; a count that is
                                            // not a multiple of three reads past the end and
                                            // throws, and the finally block still disposes the
                                            // path.
                                            for (short index = 0; index < indexArray.Length; index += 3)
                                            {
                                                AddTriangle(path, pointArray, indexArray[index], indexArray[index + 1], indexArray[index + 2]);
                                            }
                                            break;

                                        case PrimitiveType.TriangleStrip:
                                            // A strip of n indices adds n - 2 triangles, each
                                            // reusing the last two points of the one before; fewer
                                            // than three indices add none and FillPath draws
                                            // nothing.
                                            for (short index = 0; index < indexArray.Length - 2; index++)
                                            {
                                                AddTriangle(path, pointArray, indexArray[index], indexArray[index + 1], indexArray[index + 2]);
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (vertexes.PrimitiveType)
                                    {
                                        case PrimitiveType.TriangleList:
                                            for (short index = 0; index < vertexArray.Length; index += 3)
                                            {
                                                AddTriangle(path, pointArray, index, index + 1, index + 2);
                                            }
                                            break;

                                        case PrimitiveType.TriangleStrip:
                                            for (short index = 0; index < vertexArray.Length - 2; index++)
                                            {
                                                AddTriangle(path, pointArray, index, index + 1, index + 2);
                                            }
                                            break;
                                    }
                                }
                            }
                            // FillPath uses the alternate fill mode, so overlapping triangles can
                            // leave holes.
                            graphics.FillPath(brush, path);
                        }
                        finally
                        {
                          if(path != null) path.Dispose();
                        }
                        break;
                    }
                default:
                    base.DrawVertexes(vertexes);
                    break;
            }
        }

        public override void DrawBitmap(BitmapVertexes vertexes, Vector3 center, Vector3 position, double scale)
        {
            Vector3 v = center + position;
            // The anchor is rounded to whole pixels before the centring offsets are added, so the
            // scaled image can still land on fractional coordinates.
            Point r = Point.Round(Convert(v));

            try
            {
                Image image = vertexes.Bitmap;
                // The image is shrunk by scale and kept centred on where the unscaled image would
                // sit; scale 2 on 100 by 60 draws 50 by 30 offset by 25 and 15.
                float w = (float) (vertexes.Bitmap.Width / scale);
                float h = (float) (vertexes.Bitmap.Height / scale);
                float dx = (float) (vertexes.Bitmap.Width / 2.0);
                float dy = (float) (vertexes.Bitmap.Height / 2.0);
                graphics.DrawImage(image, r.X + (dx - (w / 2)), r.Y + (dy - (h / 2)), w, h);
            }
            catch (Exception)
            {
                // Any failure while drawing is swallowed, leaving the image out.
                ;
            }
        }

        public override void DrawText(FontWrapper font, string text, ContentAlignment alignment, Rectangle rect, Color color)
        {
            // Text colour is made opaque here, and base.DrawText passes it through the overridden
            // FindSolidBrush again, which leaves an already opaque colour unchanged; for example
            // red (255, 0, 0) at alpha 128 prints as (255, 127, 127).
            base.DrawText(font, text, alignment, rect, FindSolidColor(color));
        }

        public override void DrawLine(LineWrapper line, Vector3[] linePoints, Color color, LineStyle lineStyle)
        {
            // Only the colour changes; width, style and the skipping of infinite-X points stay as
            // in the base.
            base.DrawLine(line, linePoints, FindSolidColor(color), lineStyle);
        }

        protected override void DrawLine(PointF[] pointArray, short i1, short i2, Color color)
        {
            // Reached from the base LineList drawing, so indexed line segments are printed opaque
            // too.
            base.DrawLine(pointArray, i1, i2, FindSolidColor(color));
        }

        protected override Brush  FindBrush(CustomVertex.PositionColored v1, CustomVertex.PositionColored v2, CustomVertex.PositionColored v3)
        {
            // v1 and v3 differ after sorting, so comparing them picks the darker of the two
            // colours.
            Color c1 = Color.FromArgb(v1.Color);
            Color c2 = Color.FromArgb(v3.Color);
            // On equal brightness c1, the colour of the odd vertex, is kept.
            if (GetBrightness(c1) > GetBrightness(c2))
            {
                c1 = c2;
            }
            // A null result makes the base DrawTriangle skip the fill, so a triangle whose chosen
            // colour is fully transparent leaves no mark.
            if (c1.A == 0)
            {
                return null;
            }
            return FindSolidBrush(c1);
        }

        protected override Brush FindSolidBrush(Color color)
        {
            // Every solid brush, the background fill in Render included, is made opaque here
            // before the shared brush colour is set.
            return base.FindSolidBrush(FindSolidColor(color));
        }

        private  Brush FindBrush(CustomVertex.PositionColored[] vertexArray)
        {
            if (vertexArray == null) return null;

            // Starting above any possible score makes the first vertex win the first compare;
            // later vertices replace it only when strictly lower, so ties keep the earlier one.
            float brightness = Single.MaxValue;
            Color color = Color.Transparent;

            foreach (CustomVertex.PositionColored v in vertexArray)
            {
                Color c = Color.FromArgb(v.Color);
                float b = GetBrightness(c);
                if (brightness > b)
                {
                    brightness = b;
                    color = c;
                }
            }

            // An empty array leaves the colour Transparent, so it also returns null.
            if (color.A == 0) return null;
            return FindSolidBrush(color);
        }

        /// <summary>
        /// Scores run from 0 for opaque black to 1 for transparent white; transparent black scores
        /// 0.25 and opaque white 0.75, so a transparent black vertex is chosen over opaque white
        /// and the mesh is then not drawn.
        /// </summary>
        private static float GetBrightness(Color color)
        {
            // Adds transparency to the colour sum, so a more transparent colour counts as
            // brighter than an opaque one of the same shade.
            return (255 - color.A + color.R + color.G + color.B) / 1020F;
        }

        private void AddTriangle(GraphicsPath path, PointF[] points, int i1, int i2, int i3)
        {
            // Each triangle becomes its own closed subpath, as AddPolygon joins the last point
            // back to the first.
            path.AddPolygon(new PointF[] { points[i1], points[i2], points[i3] });
        }
    }
}
