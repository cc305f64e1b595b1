using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.SymbolEditor.Data;
using ZenveNo.XmlTools;

namespace ZenveNo.SymbolEditor.SVGobjects
{
    /// <summary>
    /// An ellipse given by its centre, width and height, in the editor's 600 x 600 grid. The
    /// editor resizes it by the handles at its right and bottom edge.
    /// </summary>
    public class SVGEllipse : ISVGObject
    {
        public event IASymbol.SVGEvent Redraw;

        /// <summary>
        /// Width and height of a new ellipse: two grid cells.
        /// </summary>
        private const int NewSize = 80;

        public Color Border = Color.Black;
        public int BorderWidth = 30;
        public Color Fill = Color.Transparent;
        public int Width = 0;
        public int Height = 0;
        public Point PointCenter = Point.Empty;
        public int ObjectLayer = 0;

        public SVGEllipse()
        {
        }

        public SVGEllipse(int layer)
        {
            ObjectLayer = layer;
        }

        /// <summary>
        /// Reads the ellipse as Save wrote it.
        /// </summary>
        public SVGEllipse(BinaryReader reader)
        {
            ObjectLayer = reader.ReadInt32();
            Border = Color.FromArgb(reader.ReadInt32());
            Fill = Color.FromArgb(reader.ReadInt32());
            BorderWidth = reader.ReadInt32();
            PointCenter = new Point(reader.ReadInt32(), reader.ReadInt32());
            Width = reader.ReadInt32();
            Height = reader.ReadInt32();
        }

        /// <summary>
        /// Reads the ellipse element as ToXML wrote it.
        /// </summary>
        public SVGEllipse(XmlElement element)
        {
            ObjectLayer = XmlHelper.GetAttribute(element, "Layer", 0);
            Border = XmlHelper.GetAttribute(element, "Border", Color.Black);
            Fill = XmlHelper.GetAttribute(element, "Fill", Color.Transparent);
            BorderWidth = XmlHelper.GetAttribute(element, "BorderWidth", 30);
            PointCenter = XmlHelper.GetAttribute(element, "Center", Point.Empty);
            Width = XmlHelper.GetAttribute(element, "Width", 0);
            Height = XmlHelper.GetAttribute(element, "Height", 0);
        }

        public void DrawObject(Graphics graphics)
        {
            Draw(graphics, Border, Fill);
        }

        public void DrawObject(Graphics graphics, int size)
        {
            GraphicsState state = graphics.Save();
            graphics.ScaleTransform(size / (float)IASymbol.EditorSize, size / (float)IASymbol.EditorSize);
            Draw(graphics, Border, Fill);
            graphics.Restore(state);
        }

        /// <summary>
        /// The override colour stands for the border and, where the shape has a fill, the fill.
        /// </summary>
        public void DrawObject(Graphics graphics, int size, Color @override)
        {
            GraphicsState state = graphics.Save();
            graphics.ScaleTransform(size / (float)IASymbol.EditorSize, size / (float)IASymbol.EditorSize);
            DrawObject(graphics, @override);
            graphics.Restore(state);
        }

        public void DrawObject(Graphics graphics, Color @override)
        {
            Draw(graphics, @override, Fill.A == 0 ? Fill : @override);
        }

        private void Draw(Graphics graphics, Color border, Color fill)
        {
            if (Width <= 0 || Height <= 0)
                return;
            Rectangle bounds = new Rectangle(PointCenter.X - Width / 2, PointCenter.Y - Height / 2, Width, Height);
            if (fill.A > 0)
                using (Brush brush = new SolidBrush(fill))
                    graphics.FillEllipse(brush, bounds);
            using (Pen pen = new Pen(border, BorderWidth))
                graphics.DrawEllipse(pen, bounds);
        }

        /// <summary>
        /// Marks the centre (dragged to move the ellipse) and the handles at the right and bottom
        /// edge (dragged to resize it).
        /// </summary>
        public void DrawPoints(Graphics g)
        {
            g.FillRectangle(Brushes.OrangeRed, PointCenter.X - 4, PointCenter.Y - 4, 8, 8);
            g.FillRectangle(Brushes.RoyalBlue, PointCenter.X + Width / 2 - 4, PointCenter.Y - 4, 8, 8);
            g.FillRectangle(Brushes.RoyalBlue, PointCenter.X - 4, PointCenter.Y + Height / 2 - 4, 8, 8);
        }

        /// <summary>
        /// The first click places a new ellipse with its centre at the point; later clicks leave
        /// it to the editor's dragging.
        /// </summary>
        public void Click(object sender, MouseEventArgs e, Point point)
        {
            if (e.Button == MouseButtons.Left && Width == 0 && Height == 0)
            {
                PointCenter = point;
                Width = NewSize;
                Height = NewSize;
            }
            Refresh();
        }

        public List<Point> GetPointList()
        {
            return new List<Point> { PointCenter };
        }

        public void ReplacePoint(Point old, Point @new)
        {
            if (PointCenter == old)
                PointCenter = @new;
        }

        public bool PointExist(Point point)
        {
            return PointCenter == point;
        }

        public void Refresh()
        {
            if (Redraw != null)
                Redraw();
        }

        public void ToXML(XmlElement parent)
        {
            XmlElement element = parent.AddElement(SVGType());
            XmlHelper.WriteAttribute(element, "Layer", ObjectLayer);
            XmlHelper.WriteAttribute(element, "Border", Border);
            XmlHelper.WriteAttribute(element, "Fill", Fill);
            XmlHelper.WriteAttribute(element, "BorderWidth", BorderWidth);
            XmlHelper.WriteAttribute(element, "Center", PointCenter);
            XmlHelper.WriteAttribute(element, "Width", Width);
            XmlHelper.WriteAttribute(element, "Height", Height);
        }

        public string SVGType()
        {
            return "Ellipse";
        }

        public int Layer()
        {
            return ObjectLayer;
        }

        public ISVGObject Clone()
        {
            SVGEllipse ellipse = new SVGEllipse(ObjectLayer);
            ellipse.Border = Border;
            ellipse.Fill = Fill;
            ellipse.BorderWidth = BorderWidth;
            ellipse.PointCenter = PointCenter;
            ellipse.Width = Width;
            ellipse.Height = Height;
            return ellipse;
        }

        public Color GetColor()
        {
            return Border;
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(ObjectLayer);
            writer.Write(Border.ToArgb());
            writer.Write(Fill.ToArgb());
            writer.Write(BorderWidth);
            writer.Write(PointCenter.X);
            writer.Write(PointCenter.Y);
            writer.Write(Width);
            writer.Write(Height);
        }
    }
}
