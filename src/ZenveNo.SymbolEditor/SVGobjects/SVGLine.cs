using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZenveNo.SymbolEditor.SVGobjects
{
    /// <summary>
    /// An open line through a list of points (a polyline), in the editor's 600 x 600 grid.
    /// </summary>
    public class SVGLine : SVGPointObject
    {
        public SVGLine()
        {
        }

        public SVGLine(int layer)
            : base(layer)
        {
        }

        /// <summary>
        /// Reads the line as Save wrote it.
        /// </summary>
        public SVGLine(BinaryReader reader)
        {
            ObjectLayer = reader.ReadInt32();
            Border = Color.FromArgb(reader.ReadInt32());
            BorderWidth = reader.ReadInt32();
            ReadPoints(reader);
        }

        /// <summary>
        /// Reads the line element as ToXML wrote it.
        /// </summary>
        public SVGLine(XmlElement element)
            : base(element)
        {
        }

        /// <summary>
        /// A line has no fill.
        /// </summary>
        protected override void Draw(Graphics graphics, Color border, Color fill)
        {
            if (PointList.Count < 2)
                return;
            using (Pen pen = RoundPen(border))
                graphics.DrawLines(pen, PointList.ToArray());
        }

        public override void ToXML(XmlElement parent)
        {
            XmlElement element = parent.AddElement(SVGType());
            XmlHelper.WriteAttribute(element, "Layer", ObjectLayer);
            XmlHelper.WriteAttribute(element, "Border", Border);
            XmlHelper.WriteAttribute(element, "BorderWidth", BorderWidth);
            WritePoints(element);
        }

        public override string SVGType()
        {
            return "Line";
        }

        public override ISVGObject Clone()
        {
            SVGLine line = new SVGLine(ObjectLayer);
            line.Border = Border;
            line.BorderWidth = BorderWidth;
            line.PointList = new List<Point>(PointList);
            return line;
        }

        public override void Save(BinaryWriter writer)
        {
            writer.Write(ObjectLayer);
            writer.Write(Border.ToArgb());
            writer.Write(BorderWidth);
            WritePoints(writer);
        }
    }
}
