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
    /// What every shape has: a border colour and width, a layer, the Redraw event, and drawing at
    /// the editor's 600 x 600 grid or scaled to a size.
    /// </summary>
    public abstract class SVGObject : ISVGObject
    {
        public event IASymbol.SVGEvent Redraw;

        public Color Border = Color.Black;
        public int BorderWidth = 30;
        public int ObjectLayer = 0;

        protected SVGObject()
        {
        }

        protected SVGObject(int layer)
        {
            ObjectLayer = layer;
        }

        /// <summary>
        /// Reads the layer, border and border width of the shape element as ToXML wrote them.
        /// </summary>
        protected SVGObject(XmlElement element)
        {
            ObjectLayer = XmlHelper.GetAttribute(element, "Layer", 0);
            Border = XmlHelper.GetAttribute(element, "Border", Color.Black);
            BorderWidth = XmlHelper.GetAttribute(element, "BorderWidth", 30);
        }

        /// <summary>
        /// The colour the shape is filled with; a line has none.
        /// </summary>
        protected virtual Color FillColor
        {
            get { return Color.Transparent; }
        }

        public void DrawObject(Graphics graphics)
        {
            Draw(graphics, Border, FillColor);
        }

        public void DrawObject(Graphics graphics, int size)
        {
            GraphicsState state = graphics.Save();
            graphics.ScaleTransform(size / (float)IASymbol.EditorSize, size / (float)IASymbol.EditorSize);
            DrawObject(graphics);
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
            Draw(graphics, @override, FillColor.A == 0 ? FillColor : @override);
        }

        protected abstract void Draw(Graphics graphics, Color border, Color fill);

        public abstract void DrawPoints(Graphics g);

        public abstract void Click(object sender, MouseEventArgs e, Point point);

        public abstract List<Point> GetPointList();

        public abstract void ReplacePoint(Point old, Point @new);

        public abstract bool PointExist(Point point);

        public void Refresh()
        {
            if (Redraw != null)
                Redraw();
        }

        public abstract void ToXML(XmlElement parent);

        public abstract string SVGType();

        public int Layer()
        {
            return ObjectLayer;
        }

        public abstract ISVGObject Clone();

        public Color GetColor()
        {
            return Border;
        }

        public abstract void Save(BinaryWriter writer);
    }
}
