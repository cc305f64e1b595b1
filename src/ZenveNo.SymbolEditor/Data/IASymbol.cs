using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Xml;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.SymbolEditor.SVGobjects;
using ZenveNo.XmlTools;

namespace ZenveNo.SymbolEditor.Data
{
    /// <summary>
    /// One chart symbol: the shapes drawn at a threshold point and the style of the curve line
    /// that joins the points. The shapes are drawn on the editor's 600 x 600 grid and scaled to
    /// the size asked for.
    /// </summary>
    public class IASymbol
    {
        /// <summary>
        /// Raised by a shape when it has to be drawn again.
        /// </summary>
        public delegate void SVGEvent();

        /// <summary>
        /// Width and height of the editor's drawing area, in which the shapes are stored.
        /// </summary>
        public const int EditorSize = 600;

        private string symbolKey = "";
        private List<ISVGObject> svgObjects = new List<ISVGObject>();
        private Color lineColor = Color.Black;
        private LineTypes lineType = LineTypes.Solid;
        private double lineThickness = 1;

        /// <summary>
        /// An empty symbol.
        /// </summary>
        public IASymbol()
        {
        }

        /// <summary>
        /// Reads one symbol from the binary symbol list file at the stream's position, in the
        /// layout SaveData writes. The stream stays open for the next symbol.
        /// </summary>
        public IASymbol(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            symbolKey = reader.ReadString();
            lineColor = Color.FromArgb(reader.ReadInt32());
            lineType = (LineTypes)reader.ReadInt32();
            lineThickness = reader.ReadDouble();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string type = reader.ReadString();
                switch (type)
                {
                    case "Line":
                        svgObjects.Add(new SVGLine(reader));
                        break;
                    case "Polygon":
                        svgObjects.Add(new SVGPolygon(reader));
                        break;
                    case "Ellipse":
                        svgObjects.Add(new SVGEllipse(reader));
                        break;
                    default:
                        throw new InvalidDataException("Unknown SVG object: " + type);
                }
            }
        }

        /// <summary>
        /// Reads one symbol element of the old XML symbol list (.iasym): the Key, LineColor,
        /// LineType and LineThickness attributes, and one child element a shape.
        /// </summary>
        public IASymbol(XmlNode node)
        {
            XmlElement element = (XmlElement)node;
            symbolKey = XmlHelper.GetAttribute(element, "Key", "");
            lineColor = XmlHelper.GetAttribute(element, "LineColor", Color.Black);
            lineType = XmlHelper.GetAttribute(element, "LineType", LineTypes.Solid);
            lineThickness = XmlHelper.GetAttribute(element, "LineThickness", 1.0);
            foreach (XmlNode child in element.ChildNodes)
            {
                XmlElement shape = child as XmlElement;
                if (shape == null)
                    continue;
                switch (shape.LocalName)
                {
                    case "Line":
                        svgObjects.Add(new SVGLine(shape));
                        break;
                    case "Polygon":
                        svgObjects.Add(new SVGPolygon(shape));
                        break;
                    case "Ellipse":
                        svgObjects.Add(new SVGEllipse(shape));
                        break;
                    default:
                        throw new InvalidDataException("Unknown SVG object: " + shape.LocalName);
                }
            }
        }

        /// <summary>
        /// The key made by SymbolManager.CreateKey from the threshold's properties.
        /// </summary>
        public string SymbolKey
        {
            get { return symbolKey; }
            set { symbolKey = value; }
        }

        /// <summary>
        /// The shapes of the symbol. The editor works on this list itself.
        /// </summary>
        public List<ISVGObject> SVGObjects
        {
            get { return svgObjects; }
            set { svgObjects = value; }
        }

        /// <summary>
        /// Colour of the curve line between the points drawn with this symbol.
        /// </summary>
        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; }
        }

        /// <summary>
        /// Style of the curve line between the points drawn with this symbol.
        /// </summary>
        public LineTypes LineType
        {
            get { return lineType; }
            set { lineType = value; }
        }

        /// <summary>
        /// Width of the curve line between the points drawn with this symbol.
        /// </summary>
        public double LineThickness
        {
            get { return lineThickness; }
            set { lineThickness = value; }
        }

        /// <summary>
        /// Writes the symbol to the binary symbol list file at the stream's position; the
        /// stream stays open for the next symbol.
        /// </summary>
        public void SaveData(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(symbolKey);
            writer.Write(lineColor.ToArgb());
            writer.Write((int)lineType);
            writer.Write(lineThickness);
            writer.Write(svgObjects.Count);
            foreach (ISVGObject svgObject in svgObjects)
            {
                writer.Write(svgObject.SVGType());
                svgObject.Save(writer);
            }
            writer.Flush();
        }

        /// <summary>
        /// The symbol drawn in its own colours on a transparent square bitmap of the size.
        /// </summary>
        public Bitmap GetBitmap(int size)
        {
            return GetBitmap(size, Color.Empty);
        }

        /// <summary>
        /// The symbol drawn in the one colour (Color.Empty: its own colours) on a transparent
        /// square bitmap of the size.
        /// </summary>
        public Bitmap GetBitmap(int size, Color @override)
        {
            Bitmap bitmap = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.Transparent);
                foreach (ISVGObject svgObject in svgObjects.OrderBy(o => o.Layer()))
                {
                    if (@override.IsEmpty)
                        svgObject.DrawObject(g, size);
                    else
                        svgObject.DrawObject(g, size, @override);
                }
            }
            return bitmap;
        }
    }
}
