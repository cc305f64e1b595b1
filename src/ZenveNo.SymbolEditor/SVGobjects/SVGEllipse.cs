using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZenveNo.SymbolEditor.SVGobjects
{
    /// <summary>
    /// An ellipse given by its centre, width and height, in the editor's 600 x 600 grid. The
    /// editor resizes it by the handles at its right and bottom edge.
    /// </summary>
    public class SVGEllipse : SVGObject
    {
        /// <summary>
        /// Width and height of a new ellipse: two grid cells.
        /// </summary>
        private const int NewSize = 80;

        public Color Fill = Color.Transparent;
        public int Width = 0;
        public int Height = 0;
        public Point PointCenter = Point.Empty;

        public SVGEllipse()
        {
        }

        public SVGEllipse(int layer)
            : base(layer)
        {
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
            : base(element)
        {
            Fill = XmlHelper.GetAttribute(element, "Fill", Color.Transparent);
            PointCenter = XmlHelper.GetAttribute(element, "Center", Point.Empty);
            Width = XmlHelper.GetAttribute(element, "Width", 0);
            Height = XmlHelper.GetAttribute(element, "Height", 0);
        }

        protected override Color FillColor
        {
            get { return Fill; }
        }

        protected override void Draw(Graphics graphics, Color border, Color fill)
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
        public override void DrawPoints(Graphics g)
        {
            g.FillRectangle(Brushes.OrangeRed, PointCenter.X - 4, PointCenter.Y - 4, 8, 8);
            g.FillRectangle(Brushes.RoyalBlue, PointCenter.X + Width / 2 - 4, PointCenter.Y - 4, 8, 8);
            g.FillRectangle(Brushes.RoyalBlue, PointCenter.X - 4, PointCenter.Y + Height / 2 - 4, 8, 8);
        }

        /// <summary>
        /// The first click places a new ellipse with its centre at the point; later clicks leave
        /// it to the editor's dragging.
        /// </summary>
        public override void Click(object sender, MouseEventArgs e, Point point)
        {
            if (e.Button == MouseButtons.Left && Width == 0 && Height == 0)
            {
                PointCenter = point;
                Width = NewSize;
                Height = NewSize;
            }
            Refresh();
        }

        public override List<Point> GetPointList()
        {
            return new List<Point> { PointCenter };
        }

        public override void ReplacePoint(Point old, Point @new)
        {
            if (PointCenter == old)
                PointCenter = @new;
        }

        public override bool PointExist(Point point)
        {
            return PointCenter == point;
        }

        public override void ToXML(XmlElement parent)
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

        public override string SVGType()
        {
            return "Ellipse";
        }

        public override ISVGObject Clone()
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

        public override void Save(BinaryWriter writer)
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
