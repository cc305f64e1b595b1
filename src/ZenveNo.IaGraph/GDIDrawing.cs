/*
 * Draws charts with GDI+ onto a supplied Graphics instead of a Direct3D device, turning the same
 * vertex buffers, lines, bitmaps and text into 2D GDI+ calls by dropping each vertex's Z. Render
 * fills the background and then hands control to the chart, which calls back into the drawing
 * methods here. A single solid brush and a single pen are recolored and reused on every call,
 * while gradient brushes made for two-colored triangles are kept in a list until Dispose. The clip
 * rectangles come from ClientRectangle and CoordinateRectangle, and Dispose restores the Graphics
 * state saved in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;
using System.Windows.Forms;
namespace ZenveNo.IaGraph
{
    //==============================================================================
    /// <summary>
    /// GDI Mode rendering
    /// </summary>
    internal class GdiDrawing : IDrawingStrategy, IDisposable
    {
        /// <summary>
        /// Static dash arrays shared by every instance and handed to the pen by reference through
        /// GetDashStyle; each pair of values is a dash length followed by a gap length, in units of
        /// pen width.
        /// </summary>
        protected internal static readonly float[] dashPattern = new float[] { 4, 4 };
        protected internal static readonly float[] dotPattern = new float[] { 1, 3 };
        protected internal static readonly float[] dashDotDotPattern = new float[] { 4, 4, 1, 3, 1, 3 };

        protected Graphics graphics;
        /// <summary>
        /// Set on each Render call; not read elsewhere in this class.
        /// </summary>
        Chart chart;
        /// <summary>
        /// Gradient brushes built in FindBrush, kept here so Dispose can release them; the list
        /// grows with each gradient triangle until then.
        /// </summary>
        List<Brush> brushes = new List<Brush>();
        Rectangle clientRectangle;
        Rectangle coordinateRectangle;
        /// <summary>
        /// CoordinateRectangle, possibly widened and heightened by one pixel; used when Clipping is
        /// switched on.
        /// </summary>
        Rectangle scissorRectangle;
        /// <summary>
        /// Captured in the constructor and restored in Dispose, so the antialias mode set here does
        /// not outlive this object.
        /// </summary>
        GraphicsState graphicsState;
        /// <summary>
        /// Shared brush returned by FindSolidBrush and recolored on every call; callers must use it
        /// before asking for another color.
        /// </summary>
        SolidBrush solidBrush = new SolidBrush(Color.Transparent);
        /// <summary>
        /// Shared pen returned by FindPen and updated in place on every call, like the solid brush.
        /// </summary>
        Pen pen = new Pen(Color.Transparent);

        //==========================================================================
        public GdiDrawing(Graphics graphics)
        {
            // A null Graphics is accepted: CanRender then reports false and MeasureString falls
            // back to TextRenderer.
            this.graphics = graphics;
            if (graphics != null)
            {
                // Saved before the smoothing mode changes so Dispose can put the caller's settings
                // back.
                graphicsState = graphics.Save();
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
            }
        }

        //==========================================================================
        public bool CanRender
        {
            get { return graphics != null; }
        }

        //==========================================================================
        public void Render(Chart chart)
        {
            this.chart = chart;
            // Inflating by one pixel on every side (a 100x50 client becomes 102x52 from -1,-1)
            // keeps the background fill covering the edge pixels.
            Rectangle rectangle = clientRectangle;
            rectangle.Inflate(1, 1);
            // FindSolidColor blends any translucent back color over white, so the fill is opaque.
            Brush brush = FindSolidBrush(FindSolidColor(chart.BackColor));

            // A failed background fill is swallowed so the chart is still asked to draw itself.
            try
            {
                graphics.FillRectangle(brush, rectangle);
            }
            catch (Exception)
            {
                ;
            }
            // The chart drives the rest of the drawing by calling back into this object's methods.
            chart.RenderInternal(this);
        }

        //==========================================================================
        public bool Clipping
        {
            set
            {
                // True clips to the scissor rectangle derived from CoordinateRectangle, false to
                // the whole client area; any GDI+ failure leaves the previous clip in place.
                try
                {
                    if (value)
                    {
                        graphics.Clip = new Region(scissorRectangle);
                    }
                    else
                    {
                        graphics.Clip = new Region(clientRectangle);
                    }
                }
                catch (Exception)
                {
                    ;
                }
            }
        }

        //==========================================================================
        public Rectangle ClientRectangle
        {
            get { return clientRectangle; }
            set
            {
                clientRectangle = value;
            }
        }

        //==========================================================================
        public Rectangle CoordinateRectangle
        {
            get { return coordinateRectangle; }
            set
            {
                // The scissor copy gets one more pixel of width and height, but only while it is
                // still smaller than the client area, so the clip never grows past the client
                // size. For example, a 400x300 plot in a 500x300 client clips at 401x300.
                coordinateRectangle = value;
                scissorRectangle = value;
                if (scissorRectangle.Width < clientRectangle.Width) scissorRectangle.Width++;
                if (scissorRectangle.Height < clientRectangle.Height) scissorRectangle.Height++;
            }
        }

        //==========================================================================
        public virtual void DrawVertexes(VertexesBase vertexes)
        {
            // Screen positions come from each vertex's X and Y only; Z is ignored. A null vertex
            // array draws nothing.
            CustomVertex.PositionColored[] vertexArray = vertexes.VertexArray;
            short[] indexArray = vertexes.IndexArray;

            if (vertexArray != null)
            {
                // With an index array the primitives are built from indices; without one,
                // consecutive vertices are used in order.
                if (indexArray != null)
                {
                    switch (vertexes.PrimitiveType)
                    {
                        case PrimitiveType.LineList:
                            PointF[] pointArrayL = Convert(vertexArray);
                            // Every line in the list takes the first vertex's color; per-vertex
                            // colors after it are not used.
                            Color colorL = Color.FromArgb(vertexArray[0].Color);
                            // Indices are read in pairs, each pair giving one segment's start and
                            // end.
                            for (short index = 0; index < indexArray.Length; index += 2)
                            {
                                DrawLine(pointArrayL, indexArray[index], indexArray[index + 1], colorL);
                            }
                            break;
                        case PrimitiveType.LineStrip:
                            throw new NotSupportedException();
                        case PrimitiveType.TriangleList:
                            // Every three indices form one independent triangle.
                            for (short index = 0; index < indexArray.Length; index += 3)
                            {
                                DrawTriangle(vertexArray, indexArray[index], indexArray[index + 1], indexArray[index + 2]);
                            }
                            break;
                        case PrimitiveType.TriangleStrip:
                            // Each index starts a triangle with the next two, so n indices give n
                            // - 2 overlapping triangles; 5 indices give (0,1,2), (1,2,3), (2,3,4).
                            for (short index = 0; index < indexArray.Length - 2; index++)
                            {
                                DrawTriangle(vertexArray, indexArray[index], indexArray[index + 1], indexArray[index + 2]);
                            }
                            break;
                        default:
                            throw new ArgumentException("Type " + vertexes.PrimitiveType + " is not supported");
                    }
                }
                else
                {
                    switch (vertexes.PrimitiveType)
                    {
                        case PrimitiveType.LineList:
                            PointF[] pointArrayL = Convert(vertexArray);
                            Color colorL = Color.FromArgb(vertexArray[0].Color);
                            // Without indices, vertices 0-1, 2-3 and so on are joined; the counter
                            // is a short, as is the parameter it feeds.
                            for (short index = 0; index < vertexArray.Length; index += 2)
                            {
                                DrawLine(pointArrayL, index, (short)(index + 1), colorL);
                            }
                            break;
                        case PrimitiveType.LineStrip:
                            throw new NotSupportedException();
                        case PrimitiveType.TriangleList:
                            for (short index = 0; index < vertexArray.Length; index += 3)
                            {
                                DrawTriangle(vertexArray, index, index + 1, index + 2);
                            }
                            break;
                        case PrimitiveType.TriangleStrip:
                            // Same strip rule as above applied to the vertices themselves: 5
                            // vertices give 3 triangles.
                            for (short index = 0; index < vertexArray.Length - 2; index++)
                            {
                                DrawTriangle(vertexArray, index, index + 1, index + 2);
                            }
                            break;
                        default:
                            throw new ArgumentException("Type " + vertexes.PrimitiveType + " is not supported");
                    }
                }
            }
        }

        //==========================================================================
        public virtual void DrawBitmap(BitmapVertexes vertexes, Vector3 center, Vector3 position, double scale)
        {
            // The bitmap's top-left corner goes at center plus position, rounded to whole pixels,
            // and is drawn at its natural size.
            Vector3 v = center + position;
            Point r = Point.Round(Convert(v));

            try
            {
                graphics.DrawImageUnscaled(vertexes.Bitmap, r);
            }
            catch (Exception)
            {
                ;
            }
        }

        //==========================================================================
        public void BeginSprite()
        {
            // Empty
        }

        //==========================================================================
        public Rectangle MeasureString(FontWrapper font, String text, ContentAlignment alignment)
        {
            // Empty or null text measures as a 1x0 rectangle at the origin.
            if ((text == null) || (text.Length == 0))
            {
                return new Rectangle(0, 0, 1, 0);
            }
            else if (text == " ")
            {
                // A lone space gets a fixed 5x17 size rather than a measured one.
                return new Rectangle(0, 0, 5, 17);
            }
            else
            {
                // NoClip is set here but not in DrawText, so measurement is not limited by a
                // layout box.
                StringFormat format = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
                format.Alignment = ConvertVertical(alignment);
                format.LineAlignment = ConvertHorizontal(alignment);
                Size size;
                // Without a Graphics the size comes from TextRenderer (GDI) and is rounded up;
                // with one it comes from GDI+ and is rounded to nearest.
                if (graphics == null)
                {
                    size = Size.Ceiling(TextRenderer.MeasureText(text, font.Font));
                }
                else
                {
                    size = Size.Round(graphics.MeasureString(text, font.Font, 0, format));
                }
                // One extra pixel of width is added to every measured string.
                size.Width += 1;
                // The returned rectangle's origin is offset from the anchor point according to the
                // alignment; see GetOffsetPoint.
                Point point = GetOffsetPoint(alignment, size);

                return new Rectangle(point, size);
            }
        }

        //==========================================================================
        public virtual void DrawText(FontWrapper font, String text, ContentAlignment alignment, Rectangle rect, Color color)
        {
            // The shared solid brush is recolored for this string.
            Brush brush = FindSolidBrush(color);
            // NoWrap keeps the text on one line inside rect; alignment within rect follows the
            // same mapping MeasureString uses.
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.Alignment = ConvertVertical(alignment);
            format.LineAlignment = ConvertHorizontal(alignment);

            try
            {
                graphics.DrawString(text, font.Font, brush, rect, format);
            }
            catch (Exception)
            {
                ;
            }
        }

        //==========================================================================
        public void EndSprite()
        {
            // Empty
        }

        //==========================================================================
        public virtual void DrawLine(LineWrapper line, Vector3[] linePoints, Color color, LineStyle lineStyle)
        {
            // Points are flattened to X and Y; those whose X is infinite are dropped, so gaps in
            // the data join the remaining points directly rather than breaking the line.
            List<PointF> pointList = new List<PointF>(linePoints.Length);
            for (int i = 0; i < linePoints.Length; i++)
            {
                PointF point = Convert(linePoints[i]);
                if (!Single.IsInfinity(point.X))
                {
                    pointList.Add(point);
                }
            }

            // Width comes from the wrapper; color and style set the shared pen's color and dash
            // pattern.
            Pen drawPen = FindPen(color, line.Width, lineStyle);

            // Any exception from the drawing call is swallowed, so a bad point list draws nothing
            // rather than stopping the render.
            try
            {
                graphics.DrawLines(drawPen, pointList.ToArray());
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Disegna la linea corrispondente agli estremi memorizzati in array PointArray. Gli estremi da utilizzare
        /// sono quelli indicizzati da i1 e i2
        /// </summary>
        protected virtual void DrawLine(PointF[] pointArray, short i1, short i2, Color color)
        {
            try
            {
                if (pointArray != null)
                {
                    // An Int32.MinValue coordinate on the first endpoint marks a point that should
                    // not be drawn, and the segment is skipped.
                    if (pointArray[i1].X == Int32.MinValue || pointArray[i1].Y == Int32.MinValue)
                    {
                        return;
                    }
                }
                // Always drawn as a solid one-pixel line. A null array is not checked here; the
                // resulting exception is swallowed by the catch.
                graphics.DrawLine(FindPen(color, 1, LineStyle.Continuous), pointArray[i1], pointArray[i2]);
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Seleziona un brush a seconda dei colori dei vertici. Possono essere solo due colori diversi. Per 
        /// distinguere il colore del brush calcola anche la proiezione dei vertici mancanti.
        /// </summary>
        /// <param name="v1">Il primo vertice</param>
        /// <param name="v2">Il secondo vertice</param>
        /// <param name="v3">Il terzo vertice</param>
        /// <returns>Ritorna il colore di fill del triangolo.</returns>
        protected virtual Brush FindBrush(CustomVertex.PositionColored v1, CustomVertex.PositionColored v2, CustomVertex.PositionColored v3)
        {
            // Expects SortVertexes to have run, so v2 and v3 share a color and v1 holds the odd
            // one; equal v1 and v2 therefore means all three match.
            if (v1.Color == v2.Color)
            {
                return FindSolidBrush(Color.FromArgb(v1.Color));
            }
            else
            {
                PointF point = Convert(v1);
                // The gradient runs from v1 to the foot of the perpendicular from v1 onto the edge
                // v2-v3, so colors change across the triangle from v1 toward that edge.
                PointF projection = Convert(ProjectVertex(v1.Position, v2.Position, v3.Position));
                float deltaX = Math.Abs(point.X - projection.X);
                float deltaY = Math.Abs(point.Y - projection.Y);
                Color c1 = Color.FromArgb(v1.Color);
                Color c2 = Color.FromArgb(v2.Color);
                
                // When v1 lies within one pixel of that edge on both axes, a gradient would have
                // no length, so the triangle is filled with the edge color instead.
                if((deltaX < 1.0f) && (deltaY < 1.0f))
                {
                    return FindSolidBrush(c2);
                }

                // New brush per call; kept in the list until Dispose since GDI+ needs the brush
                // alive only during the fill but this class does not release it sooner.
                LinearGradientBrush brush = new LinearGradientBrush(point, projection, c1, c2);
                brushes.Add(brush);

                return brush;
            }
        }

        /// <summary>
        /// Reorders the three vertices so the one whose color differs comes first and the two
        /// matching ones follow. If v1 matches v2, v3 is the odd one and is swapped in; if v1
        /// matches v3, v2 is swapped in; if v2 matches v3, v1 already is first. All three equal
        /// passes through, three distinct colors throw.
        /// </summary>
        protected void SortVertexes(ref CustomVertex.PositionColored v1, ref CustomVertex.PositionColored v2, ref CustomVertex.PositionColored v3)
        {
            if (v1.Color == v2.Color)
            {
                Swap(ref v1, ref v3);
            }
            else if (v1.Color == v3.Color)
            {
                Swap(ref v1, ref v2);
            }
            else if (v2.Color != v3.Color)
            {
                throw new ArgumentException("Three different colors are not supported");
            }
        }

        /// <summary>
        /// Recolors the single shared brush; if the assignment throws ArgumentException the brush
        /// is replaced with a new one of the requested color.
        /// </summary>
        protected virtual Brush FindSolidBrush(Color color)
        {
            try
            {
                solidBrush.Color = color;
            }
            catch (ArgumentException)
            {  // When the color is read-only
                solidBrush.Dispose();
                solidBrush = new SolidBrush(color);
            }
            return solidBrush;
        }

        //==========================================================================
        protected PointF Convert(Vector3 vertor)
        {
            // Drops Z; X and Y are used as GDI+ coordinates as they stand.
            return new PointF(vertor.X, vertor.Y);
        }

        //==========================================================================
        protected PointF Convert(CustomVertex.PositionColored vertex)
        {
            return new PointF(vertex.X, vertex.Y);
        }

        //==========================================================================
        protected static Color FindSolidColor(Color color)
        {
            // Opaque colors pass through unchanged.
            if (color.A == 255) return color;

            // alpha here is the transparent fraction, so each channel is moved that far toward
            // 255, as if the color lay over white. For A = 51 and R = 0: alpha = 0.8 and R becomes
            // 204; a channel already at 255 stays 255.
            double alpha = (255 - color.A) / 255.0;
            int r = FindSolidComponent(alpha, color.R);
            int g = FindSolidComponent(alpha, color.G);
            int b = FindSolidComponent(alpha, color.B);

            return Color.FromArgb(r, g, b);
        }

        //==========================================================================
        private void DrawTriangle(CustomVertex.PositionColored[] vertexArray, int i1, int i2, int i3)
        {
            CustomVertex.PositionColored v1 = vertexArray[i1];
            CustomVertex.PositionColored v2 = vertexArray[i2];
            CustomVertex.PositionColored v3 = vertexArray[i3];
            // Sorting must come first because FindBrush relies on v1 holding the odd color.
            SortVertexes(ref v1, ref v2, ref v3);
            Brush brush = FindBrush(v1, v2, v3);

            // FindBrush as written here never returns null, but an override may.
            if (brush != null)
            {
                PointF[] pointArray = new PointF[]{ Convert(v1), Convert(v2), Convert(v3) };

                try
                {
                    graphics.FillPolygon(brush, pointArray);
                }
                catch (Exception)
                {
                    ;
                }
            }
        }

        //==========================================================================
        private static void Swap(ref CustomVertex.PositionColored v1, ref CustomVertex.PositionColored v2)
        {
            // Plain value swap; the vertices are structs copied through the ref parameters.
            CustomVertex.PositionColored t = v1;
            v1 = v2;
            v2 = t;
        }

        //==========================================================================
        private Pen FindPen(Color color, float width, LineStyle lineStyle)
        {
            float[] pattern;
            // pattern is null for solid and None styles, otherwise one of the shared static
            // arrays.
            DashStyle dashStyle = GetDashStyle(lineStyle, out pattern);

            try
            {
                // Only properties that differ are assigned, so repeated calls with the same
                // arguments leave the pen untouched.
                if (pen.Color != color)
                {
                    pen.Color = color;
                } 

                if (pen.Width != width)
                {
                    pen.Width = width;
                }

                if (pen.DashStyle != dashStyle)
                {
                    pen.DashStyle = dashStyle;
                    // A dash pattern is assigned only when the dash style changes.
                    if (pattern != null)
                    {
                        pen.DashPattern = pattern;
                    }
                }
            }
            catch (ArgumentException)
            {  
                // When the pen is read-only
                pen.Dispose();
                // The replacement pen gets all three settings at once.
                pen = new Pen(color, width);
                pen.DashStyle = dashStyle;
                if (pattern != null)
                {
                    pen.DashPattern = pattern;
                }
            }
            return pen;
        }

        //==========================================================================
        private DashStyle GetDashStyle(LineStyle lineStyle, out float[] pattern)
        {
            switch (lineStyle)
            {
                case LineStyle.Continuous:
                    pattern = null;
                    return DashStyle.Solid;
                case LineStyle.Dashed:
                    pattern = dashPattern;
                    return DashStyle.Dash;
                case LineStyle.Dotted:
                    pattern = dotPattern;
                    return DashStyle.Dot;
                case LineStyle.DashDotDotDash:
                    pattern = dashDotDotPattern;
                    return DashStyle.DashDotDot;
                case LineStyle.None:
                    // Grid lines given None draw as the device draws its bit pattern, a long
                    // dash (curves given None draw no line at all, see LineCurve).
                    pattern = null;
                    // No pattern is set, so the pen uses the standard GDI+ dash.
                    return DashStyle.Dash;
            }
            // Any LineStyle not listed above is rejected.
            throw new NotSupportedException();
        }

        //==========================================================================
        private Vector3 ProjectVertex(Vector3 point, Vector3 v1, Vector3 v2)
        {
            // A vertical edge gives the point's Y on that edge, and a horizontal edge the point's
            // X; both avoid dividing by zero below.
            if (v1.X == v2.X) return new Vector3(v1.X, point.Y, 0);
            if (v1.Y == v2.Y) return new Vector3(point.X, v1.Y, 0);

            //  The line equation
            // y = a * x + b;
            float a = (v1.Y - v2.Y) / (v1.X - v2.X);
            float b = v1.Y - a * v1.X;

            // The perpendicular bisector equation
            // y = k * x + p;
            float k = -1 / a;
            float p = point.Y - k * point.X;

            // The intersection between the line and the perpendicular bisector
            float x = (p - b) / (a - k);
            float y = k * x + p;

            return new Vector3(x, y, 0);
        }

        //==========================================================================
        protected PointF[] Convert(CustomVertex.PositionColored[] vertexArray)
        {
            // Builds a parallel array, so index i still addresses vertex i after conversion.
            int count = vertexArray.Length;
            PointF[] pointArray = new PointF[count];
            for (int i = 0; i < count; i++)
            {
                pointArray[i] = Convert(vertexArray[i]);
            }
            return pointArray;
        }

        //==========================================================================
        private StringAlignment ConvertVertical(ContentAlignment alignment)
        {
           // Maps the Left, Center and Right columns of ContentAlignment to Near, Center and Far;
           // StringFormat.Alignment receives this value.
           switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    return StringAlignment.Near;

                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    return StringAlignment.Center;

                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    return StringAlignment.Far;

                default:
                    // Any value that is not one of the nine named positions is rejected.
                    throw new ArgumentException();
            }
        }

        //==========================================================================
        private StringAlignment ConvertHorizontal(ContentAlignment alignment)
        {
            // Maps the Top, Middle and Bottom rows of ContentAlignment to Near, Center and Far;
            // StringFormat.LineAlignment receives this value.
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                   return StringAlignment.Near;

                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    return StringAlignment.Center;

                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    return StringAlignment.Far;

                default:
                    throw new ArgumentException();
            }
        }

        //==========================================================================
        private Point GetOffsetPoint(ContentAlignment alignment, Size size)
        {
            Point point = new Point();

            // The row decides Y: top keeps the text below the anchor, middle centers it, bottom
            // puts it above. A MiddleCenter string of 40x16 gets origin (-20, -8).
            StringAlignment yAlignment = ConvertHorizontal(alignment);
            switch (yAlignment)
            {
                case StringAlignment.Near:
                    point.Y = 0;
                    break;

                case StringAlignment.Center:
                    point.Y = -size.Height / 2;
                    break;

                case StringAlignment.Far:
                    point.Y = -size.Height;
                    break;
            }

            // The column decides X the same way: left starts at the anchor, right ends at it.
            StringAlignment xAlignment = ConvertVertical(alignment);
            switch (xAlignment)
            {
                case StringAlignment.Near:
                    point.X = 0;
                    break;

                case StringAlignment.Center:
                    point.X = -size.Width / 2;
                    break;

                case StringAlignment.Far:
                    point.X = -size.Width;
                    break;
            }
            return point;
        }

        //==========================================================================
        private static int FindSolidComponent(double scale, int component)
        {
            // Moves the channel toward 255 by the given fraction; Convert.ToInt32 rounds the
            // result to the nearest integer.
            double delta = (255 - component);
            double result = scale * delta + component;
            return System.Convert.ToInt32(result);
        }

        //==========================================================================
        public void Dispose()
        {
            // The shared brush and pen are nulled, so no drawing method may be called after
            // Dispose.
            solidBrush.Dispose();
            solidBrush = null;
            pen.Dispose();
            pen = null;

            // Releases every gradient brush created by FindBrush over the object's life.
            foreach (Brush brush in brushes)
            {
                brush.Dispose();
            }
            brushes.Clear();

            // Restores the state saved in the constructor, undoing the antialias setting.
            if (graphics != null) 
                graphics.Restore(graphicsState);
        }
    }
}
