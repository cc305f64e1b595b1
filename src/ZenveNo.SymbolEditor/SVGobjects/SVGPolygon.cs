/*
 * Stores a closed shape through the points kept by SVGPointObject and moves it between three
 * forms: drawn on a Graphics, an XML element and a binary stream. The binary constructor reads
 * fields in the same order Save writes them (layer, border ARGB, fill ARGB, border width, then the
 * point count and pairs), so the two must change together. On the XML path only Fill is read here;
 * the rest comes from the base constructors.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZenveNo.SymbolEditor.SVGobjects
{
    /// <summary>
    /// A closed, filled shape through a list of points, in the editor's 600 x 600 grid.
    /// </summary>
    public class SVGPolygon : SVGPointObject
    {
        public Color Fill = Color.Transparent;

        public SVGPolygon()
        {
        }

        public SVGPolygon(int layer)
            : base(layer)
        {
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
            ReadPoints(reader);
        }

        /// <summary>
        /// Reads the polygon element as ToXML wrote it.
        /// </summary>
        public SVGPolygon(XmlElement element)
            : base(element)
        {
            Fill = XmlHelper.GetAttribute(element, "Fill", Color.Transparent);
        }

        /// <summary>
        /// SVGObject.DrawObject reads this to choose the fill colour, and keeps a fill whose alpha
        /// is 0 transparent even when an override colour is given.
        /// </summary>
        protected override Color FillColor
        {
            get { return Fill; }
        }

        protected override void Draw(Graphics graphics, Color border, Color fill)
        {
            if (PointList.Count < 2)
                return;
            using (Pen pen = RoundPen(border))
            {
                // Two points enclose no area to fill, so the pair is drawn as a single segment
                // with the round pen.
                if (PointList.Count == 2)
                {
                    graphics.DrawLines(pen, PointList.ToArray());
                    return;
                }
                // The fill is painted before the outline so the border lies on top of it; a fill
                // with alpha 0 is skipped.
                if (fill.A > 0)
                    using (Brush brush = new SolidBrush(fill))
                        graphics.FillPolygon(brush, PointList.ToArray());
                graphics.DrawPolygon(pen, PointList.ToArray());
            }
        }

        public override void ToXML(XmlElement parent)
        {
            XmlElement element = parent.AddElement(SVGType());
            XmlHelper.WriteAttribute(element, "Layer", ObjectLayer);
            XmlHelper.WriteAttribute(element, "Border", Border);
            XmlHelper.WriteAttribute(element, "Fill", Fill);
            XmlHelper.WriteAttribute(element, "BorderWidth", BorderWidth);
            WritePoints(element);
        }

        public override string SVGType()
        {
            return "Polygon";
        }

        public override ISVGObject Clone()
        {
            SVGPolygon polygon = new SVGPolygon(ObjectLayer);
            polygon.Border = Border;
            polygon.Fill = Fill;
            polygon.BorderWidth = BorderWidth;
            // A new list is made so that moving a point in the clone leaves this polygon's points
            // unchanged.
            polygon.PointList = new List<Point>(PointList);
            return polygon;
        }

        public override void Save(BinaryWriter writer)
        {
            writer.Write(ObjectLayer);
            writer.Write(Border.ToArgb());
            writer.Write(Fill.ToArgb());
            writer.Write(BorderWidth);
            WritePoints(writer);
        }
    }
}
