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
    /// A closed, filled shape through a list of points, in the editor's 600 x 600 grid.
    /// </summary>
    public class SVGPolygon : ISVGObject
    {
        public event IASymbol.SVGEvent Redraw;

        public Color Border = Color.Black;
        public Color Fill = Color.Transparent;
        public int BorderWidth = 30;
        public int ObjectLayer = 0;
        public List<Point> PointList = new List<Point>();

        public SVGPolygon()
        {
        }

        public SVGPolygon(int layer)
        {
            ObjectLayer = layer;
        }

        /// <summary>
        /// Reads the polygon as Save wrote it.
        /// </summary>
        public SVGPolygon(BinaryReader reader)
        {
            ObjectLayer = reader.ReadInt32();
            Border = Color.FromArgb(reader.ReadInt32());
            Fill = Color.FromArgb(reader.ReadInt32());
            BorderWidth = reader.ReadInt32();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                PointList.Add(new Point(reader.ReadInt32(), reader.ReadInt32()));
        }

        /// <summary>
        /// Reads the polygon element as ToXML wrote it.
        /// </summary>
        public SVGPolygon(XmlElement element)
        {
            ObjectLayer = XmlHelper.GetAttribute(element, "Layer", 0);
            Border = XmlHelper.GetAttribute(element, "Border", Color.Black);
            Fill = XmlHelper.GetAttribute(element, "Fill", Color.Transparent);
            BorderWidth = XmlHelper.GetAttribute(element, "BorderWidth", 30);
            foreach (XmlNode point in XmlHelper.SelectNodes(element, "Point"))
                PointList.Add(point.ReadValue<Point>());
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
            if (PointList.Count < 2)
                return;
            using (Pen pen = new Pen(border, BorderWidth))
            {
                pen.StartCap = pen.EndCap = LineCap.Round;
                pen.LineJoin = LineJoin.Round;
                if (PointList.Count == 2)
                {
                    graphics.DrawLines(pen, PointList.ToArray());
                    return;
                }
                if (fill.A > 0)
                    using (Brush brush = new SolidBrush(fill))
                        graphics.FillPolygon(brush, PointList.ToArray());
                graphics.DrawPolygon(pen, PointList.ToArray());
            }
        }

        /// <summary>
        /// Marks the points, so they can be dragged.
        /// </summary>
        public void DrawPoints(Graphics g)
        {
            foreach (Point p in PointList)
                g.FillRectangle(Brushes.OrangeRed, p.X - 4, p.Y - 4, 8, 8);
        }

        /// <summary>
        /// The left button adds the point as the polygon's last corner, the right button takes it
        /// away.
        /// </summary>
        public void Click(object sender, MouseEventArgs e, Point point)
        {
            if (e.Button == MouseButtons.Left && PointList.Contains(point) == false)
                PointList.Add(point);
            if (e.Button == MouseButtons.Right)
                PointList.Remove(point);
            Refresh();
        }

        public List<Point> GetPointList()
        {
            return PointList;
        }

        public void ReplacePoint(Point old, Point @new)
        {
            int index = PointList.IndexOf(old);
            if (index >= 0)
                PointList[index] = @new;
        }

        public bool PointExist(Point point)
        {
            return PointList.Contains(point);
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
            foreach (Point p in PointList)
                element.AddElement("Point", p);
        }

        public string SVGType()
        {
            return "Polygon";
        }

        public int Layer()
        {
            return ObjectLayer;
        }

        public ISVGObject Clone()
        {
            SVGPolygon polygon = new SVGPolygon(ObjectLayer);
            polygon.Border = Border;
            polygon.Fill = Fill;
            polygon.BorderWidth = BorderWidth;
            polygon.PointList = new List<Point>(PointList);
            return polygon;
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
            writer.Write(PointList.Count);
            foreach (Point p in PointList)
            {
                writer.Write(p.X);
                writer.Write(p.Y);
            }
        }
    }
}
