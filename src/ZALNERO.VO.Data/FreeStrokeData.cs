/*
 * Keeps the list of freehand strokes drawn on one image and moves it to and from XML. SaveToXML
 * writes a FreeStrokeData element holding each stroke's color, width and points. LoadFromXML reads
 * the same layout back. Both sides drop strokes with fewer than two points, so a round trip keeps
 * only drawable strokes. Clone gives RotateFreeStroke a copy it can rotate without touching the
 * source strokes.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Xml;

using ZenveNo.XmlTools;
using ZALNERO.VO.SettingsData;

namespace ZALNERO.VO.Data
{
    [Serializable]
    public class FreeStrokeData : List<FreeStroke>, ICloneable
    {
        public FreeStroke Current
        {
            get
            {
                // The last stroke in the list is the one being drawn, and an empty list gives null
                // rather than throwing.
                if (Count <= 0)
                    return null;
                return this[Count - 1];
            }
        }

        internal void SaveToXML(XmlElement toneElement) {

            // When the list is empty, no FreeStrokeData element is written. On load, ImageData
            // then finds no element and leaves its stroke data unset.
            if (Count <= 0)
                return;

            // The parameter is reassigned to the new child element, so every FreeStroke element is
            // nested under FreeStrokeData rather than directly under the image element.
            toneElement = XmlHelper.AddElement(toneElement, "FreeStrokeData");
            XmlElement strokeElement;
            foreach (FreeStroke stroke in this)
            {
                if (stroke.Count > 1)
                {
                    strokeElement = XmlHelper.AddElement(toneElement, "FreeStroke");
                    // The color is stored as its signed ARGB integer; for example, opaque red
                    // (0xFFFF0000) is written as -65536. Color.FromArgb on load reverses this.
                    XmlHelper.AddElement(strokeElement, "LineColor", stroke.LineColor.ToArgb().ToString());
                    XmlHelper.AddElement(strokeElement, "LineWidth", stroke.Width.ToString());

                    strokeElement = XmlHelper.AddElement(strokeElement, "Points");
                    XmlElement pointElement;
                    foreach (Point point in stroke)
                    {
                        pointElement = XmlHelper.AddElement(strokeElement, "Point");
                        XmlHelper.AddElement(pointElement, "X", point.X.ToString());
                        XmlHelper.AddElement(pointElement, "Y", point.Y.ToString());
                    }
                }
            }
        }

        internal void LoadFromXML(XmlElement Stroke) {

            // Loaded strokes are appended to whatever the list already holds, and the list is not
            // cleared first.
            XmlNodeList freeStorkeNodeList = XmlHelper.SelectNodes(Stroke, "FreeStroke");
            try
            {
                // Any parse error ends the loop and is swallowed. Strokes added before the failure
                // stay in the list, and the partly read stroke is dropped.
                foreach (XmlNode strokeNode in freeStorkeNodeList)
                {
                    int width = Convert.ToInt32(XmlHelper.SelectSingleNode((XmlElement)strokeNode, "LineWidth").InnerText);
                    Color lineColor = Color.FromArgb(Convert.ToInt32(XmlHelper.SelectSingleNode((XmlElement)strokeNode, "LineColor").InnerText)); 
                    FreeStroke stroke = new FreeStroke(lineColor, width);
                    XmlNodeList pointList = XmlHelper.SelectNodes((XmlElement)strokeNode, "Points/Point");
                    foreach (XmlNode point in pointList)
                    {
                        Point p = new Point();
                        p.X = Convert.ToInt32(XmlHelper.SelectSingleNode((XmlElement)point, "X").InnerText);
                        p.Y = Convert.ToInt32(XmlHelper.SelectSingleNode((XmlElement)point, "Y").InnerText);
                        stroke.Add(p);
                    }
                    // only add a stroke if it has a proper length.
                    if(stroke.Count > 1)
                        this.Add(stroke);
                }     
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Make a deep copy of this object.
        /// </summary>
        public object Clone()
        {
            FreeStrokeData final = new FreeStrokeData();
            foreach (FreeStroke stroke in this)
            {
                // Null entries are kept as null, so the copy has the same count and positions as
                // the source.
                if (stroke == null)
                {
                    final.Add(null);
                    continue;
                }
                FreeStroke copy = new FreeStroke(stroke.LineColor, stroke.Width);
                // Point is a value type, so AddRange copies the coordinates. Rotating the copy
                // therefore leaves the original's points unchanged.
                copy.AddRange(stroke);
                final.Add(copy);
            }

            return final;
        }
    }
}
