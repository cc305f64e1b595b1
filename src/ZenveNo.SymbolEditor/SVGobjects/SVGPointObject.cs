using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZenveNo.SymbolEditor.SVGobjects
{
    /// <summary>
    /// A shape through a list of points (the line and the polygon), each point of which can be
    /// dragged.
    /// </summary>
    public abstract class SVGPointObject : SVGObject
    {
        public List<Point> PointList = new List<Point>();

        protected SVGPointObject()
        {
        }

        protected SVGPointObject(int layer)
            : base(layer)
        {
        }

        /// <summary>
        /// Reads the shape element and its Point elements as ToXML wrote them.
        /// </summary>
        protected SVGPointObject(XmlElement element)
            : base(element)
        {
            foreach (XmlNode point in XmlHelper.SelectNodes(element, "Point"))
                PointList.Add(point.ReadValue<Point>());
        }

        /// <summary>
        /// A pen of the border width with round ends and corners.
        /// </summary>
        protected Pen RoundPen(Color border)
        {
            Pen pen = new Pen(border, BorderWidth);
            pen.StartCap = pen.EndCap = LineCap.Round;
            pen.LineJoin = LineJoin.Round;
            return pen;
        }

        /// <summary>
        /// Reads the points as WritePoints wrote them.
        /// </summary>
        protected void ReadPoints(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                PointList.Add(new Point(reader.ReadInt32(), reader.ReadInt32()));
        }

        protected void WritePoints(BinaryWriter writer)
        {
            writer.Write(PointList.Count);
            foreach (Point p in PointList)
            {
                writer.Write(p.X);
                writer.Write(p.Y);
            }
        }

        protected void WritePoints(XmlElement element)
        {
            foreach (Point p in PointList)
                element.AddElement("Point", p);
        }

        /// <summary>
        /// Marks the points, so they can be dragged.
        /// </summary>
        public override void DrawPoints(Graphics g)
        {
            foreach (Point p in PointList)
                g.FillRectangle(Brushes.OrangeRed, p.X - 4, p.Y - 4, 8, 8);
        }

        /// <summary>
        /// The left button adds the point as the shape's last one, the right button takes it away.
        /// </summary>
        public override void Click(object sender, MouseEventArgs e, Point point)
        {
            if (e.Button == MouseButtons.Left && PointList.Contains(point) == false)
                PointList.Add(point);
            if (e.Button == MouseButtons.Right)
                PointList.Remove(point);
            Refresh();
        }

        public override List<Point> GetPointList()
        {
            return PointList;
        }

        public override void ReplacePoint(Point old, Point @new)
        {
            int index = PointList.IndexOf(old);
            if (index >= 0)
                PointList[index] = @new;
        }

        public override bool PointExist(Point point)
        {
            return PointList.Contains(point);
        }
    }
}
