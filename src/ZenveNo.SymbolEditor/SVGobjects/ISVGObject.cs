/*
 * Declares what every drawable shape in a symbol must support: drawing itself onto a Graphics,
 * with an optional size, an optional override color or both. It must also expose, test and replace
 * its points, take mouse clicks, report its layer and color, clone itself, and write itself to an
 * XML element or a binary stream.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.SymbolEditor.Data;

namespace ZenveNo.SymbolEditor.SVGobjects
{
    public interface ISVGObject
    {
        event IASymbol.SVGEvent Redraw;

        void DrawObject(Graphics graphics);
        void DrawObject(Graphics graphics, int size);
        void DrawObject(Graphics graphics, int size, Color @override);
        void DrawObject(Graphics graphics, Color @override);
        void DrawPoints(Graphics g);
        void Click(object sender, MouseEventArgs e, Point point);

        List<Point> GetPointList();
        void ReplacePoint(Point old, Point @new);
        bool PointExist(Point point);
        void Refresh();
        void ToXML(XmlElement parent);
        string SVGType();
        int Layer();
        ISVGObject Clone();
        Color GetColor();

        void Save(BinaryWriter writer);
    }
}
