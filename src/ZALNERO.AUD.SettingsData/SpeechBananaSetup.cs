/*
 * Keeps two speech banana curves, an upper one in slot 0 and a lower one in slot 1, together with
 * two visibility flags. The XML constructor fills the curves from SpeechBanana/Top/XYData and
 * SpeechBanana/Bottom/XYData and reads the ShowSpeechBanana flag; SaveToXML writes the same layout
 * back. ShowSpeechBananaGUI is not saved; it lives in memory and raises NotifyVisbilityChanged on
 * every set. Loading never falls back to the static default curves; a caller must pass them to
 * SetSpeechBananValues.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.SettingsData
{
    public class SpeechBananaSetup
    {
        public delegate void visbilityChanged();
        public event visbilityChanged NotifyVisbilityChanged;
        /// <summary>
        /// Both getters return the stored array itself, not a copy, and either may be null when
        /// nothing was loaded or set.
        /// </summary>
        public XYPoint[] GetSpeechBananaValuesBottom { get { return speechBanana[1]; } }
        public XYPoint[] GetSpeechBananaValuesTop { get { return speechBanana[0]; } }
        private bool showSpeechBanana = false;
        public bool ShowSpeechBanana { get { return showSpeechBanana; } set { showSpeechBanana = value; }}
        private bool showSpeechBananaGUI = false;
        public bool ShowSpeechBananaGUI { get { return showSpeechBananaGUI; }
            // The event fires on every assignment, even when the value does not change, and only
            // when at least one handler is attached.
            set
            {
                showSpeechBananaGUI = value; if (NotifyVisbilityChanged != null) NotifyVisbilityChanged();
            }
        }
        /// <summary>
        /// Slot 0 is the top curve and slot 1 the bottom curve; both start null.
        /// </summary>
        private XYPoint[][] speechBanana = new XYPoint[2][];

        /// <summary>
        /// Used by Clone, which fills every field itself.
        /// </summary>
        private SpeechBananaSetup()
        {
            //do nothing just wait for cloned Data
        }

        public SpeechBananaSetup(XmlElement parent)
        {
            // A null parent leaves both curves null and ShowSpeechBanana false.
            if (parent == null) return;

            XmlNodeList speechBananaTop = XmlHelper.SelectNodes(parent, "SpeechBanana/Top/XYData");
            // The array slot is passed by ref so the loader can put a new array into it.
            if (speechBananaTop != null) LoadSpeechBananCurve(speechBananaTop, ref speechBanana[0]);

            XmlNodeList speechBananaBottom = XmlHelper.SelectNodes(parent, "SpeechBanana/Bottom/XYData");
            if (speechBananaBottom != null) LoadSpeechBananCurve(speechBananaBottom, ref speechBanana[1]);

            // A missing ShowSpeechBanana element means the banana is hidden.
            if (XmlHelper.SelectSingleNode(parent, "ShowSpeechBanana") != null)
                showSpeechBanana = Boolean.Parse(XmlHelper.SelectSingleNode(parent, "ShowSpeechBanana").InnerText);
            else
                showSpeechBanana = false;
        }

        public void SaveToXML(XmlElement parent)
        {
            // Curves are written only when both exist, so a setup with just one curve saves no
            // SpeechBanana element, and a new setup loaded from that XML has both curves null.
            if (speechBanana[0] != null && speechBanana[1] != null)
            {
                XmlElement speechBananaElem = XmlHelper.AddElement(parent, "SpeechBanana");
                XmlElement topElem = XmlHelper.AddElement(speechBananaElem, "Top");
                foreach (XYPoint p in speechBanana[0])
                {
                    XmlElement xyData = XmlHelper.AddElement(topElem, "XYData");
                    XmlHelper.AddElement(xyData, "X", XmlConvert.ToString(p.X));
                    XmlHelper.AddElement(xyData, "Y", XmlConvert.ToString(p.Y));
                }
                XmlElement bottomElem = XmlHelper.AddElement(speechBananaElem, "Bottom");
                foreach (XYPoint p in speechBanana[1])
                {
                    XmlElement xyData = XmlHelper.AddElement(bottomElem, "XYData");
                    XmlHelper.AddElement(xyData, "X", XmlConvert.ToString(p.X));
                    XmlHelper.AddElement(xyData, "Y", XmlConvert.ToString(p.Y));
                }
            }
            // Written in lower case; Boolean.Parse in the constructor accepts any case.
            XmlHelper.AddElement(parent, "ShowSpeechBanana", showSpeechBanana.ToString().ToLower());
        }

        /// <summary>
        /// Stores both arrays by reference without copying; a null for either curve is accepted and
        /// stops SaveToXML from writing either curve.
        /// </summary>
        public void SetSpeechBananValues(XYPoint[] top, XYPoint[] bottom)
        {
            speechBanana[0] = top;
            speechBanana[1] = bottom;
        }

        public static XYPoint[] GetSpeechBananaValuesBottomDefault()
        {
            // Both default curves have 11 points on the same X values, from 125 to 8000. At each X
            // the top Y is above the bottom Y, for example 30 over 3 at X 125 and 63 over 23 at X
            // 1000.
            return new List<XYPoint>()
            {
                new XYPoint(125, 3),
                new XYPoint(250, 12),
                new XYPoint(500, 20),
                new XYPoint(750, 22),
                new XYPoint(1000, 23),
                new XYPoint(1500, 22),
                new XYPoint(2000, 20),
                new XYPoint(3000, 17),
                new XYPoint(4000, 14),
                new XYPoint(6000, 11),
                new XYPoint(8000, 9)
            }.ToArray();
        }

        public static XYPoint[] GetSpeechBananaValuesTopDefault()
        {
            return new List<XYPoint>()
            {
                new XYPoint(125, 30),
                new XYPoint(250, 46),
                new XYPoint(500, 57),
                new XYPoint(750, 62),
                new XYPoint(1000, 63),
                new XYPoint(1500, 62),
                new XYPoint(2000, 60),
                new XYPoint(3000, 56),
                new XYPoint(4000, 53),
                new XYPoint(6000, 48),
                new XYPoint(8000, 44)
            }.ToArray();
        }
        
        private void LoadSpeechBananCurve(XmlNodeList curveNodes, ref XYPoint[] curve)
        {
            int i = 0;
            // An empty node list leaves curve untouched, so the slot stays null rather than
            // becoming an empty array.
            if (curveNodes != null && curveNodes.Count > 0)
            {
                curve = new XYPoint[curveNodes.Count];
                foreach (XmlElement elem in curveNodes)
                {
                    // Each XYData element must hold both X and Y; points keep their document
                    // order.
                    curve[i] = new XYPoint(XmlConvert.ToDouble(XmlHelper.SelectSingleNode(elem, "X").InnerText), System.Xml.XmlConvert.ToDouble(XmlHelper.SelectSingleNode(elem, "Y").InnerText));
                    i++;
                }
            }
        }

        internal SpeechBananaSetup Clone()
        {
            // The clone shares the same curve arrays as this setup, so writing a point into one
            // array shows in both.
            SpeechBananaSetup clone = new SpeechBananaSetup();
            clone.SetSpeechBananValues(this.GetSpeechBananaValuesTop, this.GetSpeechBananaValuesBottom);
            clone.ShowSpeechBanana = this.ShowSpeechBanana;
            // This raises the clone's own event, which has no handlers yet, so nothing is
            // notified.
            clone.ShowSpeechBananaGUI = this.ShowSpeechBananaGUI;

            return clone;
        }
    }
}
