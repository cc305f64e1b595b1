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
    /// An open line through a list of points (a polyline), in the editor's 600 x 600 grid.
    /// </summary>
    public class SVGLine : ISVGObject
    {
        public event IASymbol.SVGEvent Redraw;

        public Color Border = Color.Black;
        public int BorderWidth = 30;
        public int ObjectLayer = 0;
        public List<Point> PointList = new List<Point>();

        public SVGLine()
        {
        }

        public SVGLine(int layer)
        {
            ObjectLayer = layer;
        }

        /// <summary>
        /// Reads the line as Save wrote it.
        /// </summary>
        public SVGLine(BinaryReader reader)
        {
            ObjectLayer = reader.ReadInt32();
            Border = Color.FromArgb(reader.ReadInt32());
            BorderWidth = reader.ReadInt32();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                PointList.Add(new Point(reader.ReadInt32(), reader.ReadInt32()));
        }

        /// <summary>
        /// Reads the line element as ToXML wrote it.
        /// </summary>
        public SVGLine(XmlElement element)
        {
            ObjectLayer = XmlHelper.GetAttribute(element, "Layer", 0);
            Border = XmlHelper.GetAttribute(element, "Border", Color.Black);
            BorderWidth = XmlHelper.GetAttribute(element, "BorderWidth", 30);
            foreach (XmlNode point in XmlHelper.SelectNodes(element, "Point"))
                PointList.Add(point.ReadValue<Point>());
        }

        public void DrawObject(Graphics graphics)
        {
            Draw(graphics, Border);
        }

        public void DrawObject(Graphics graphics, int size)
        {
            DrawObject(graphics, size, Border);
        }

        public void DrawObject(Graphics graphics, int size, Color @override)
        {
            GraphicsState state = graphics.Save();
            graphics.ScaleTransform(size / (float)IASymbol.EditorSize, size / (float)IASymbol.EditorSize);
            Draw(graphics, @override);
            graphics.Restore(state);
        }

        public void DrawObject(Graphics graphics, Color @override)
        {
            Draw(graphics, @override);
        }

        private void Draw(Graphics graphics, Color color)
        {
            if (PointList.Count < 2)
                return;
            using (Pen pen = new Pen(color, BorderWidth))
            {
                pen.StartCap = pen.EndCap = LineCap.Round;
                pen.LineJoin = LineJoin.Round;
                graphics.DrawLines(pen, PointList.ToArray());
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
        /// The left button adds the point at the end of the line, the right button takes it away.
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
            XmlHelper.WriteAttribute(element, "BorderWidth", BorderWidth);
            foreach (Point p in PointList)
                element.AddElement("Point", p);
        }

        public string SVGType()
        {
            return "Line";
        }

        public int Layer()
        {
            return ObjectLayer;
        }

        public ISVGObject Clone()
        {
            SVGLine line = new SVGLine(ObjectLayer);
            line.Border = Border;
            line.BorderWidth = BorderWidth;
            line.PointList = new List<Point>(PointList);
            return line;
        }

        public Color GetColor()
        {
            return Border;
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(ObjectLayer);
            writer.Write(Border.ToArgb());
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
