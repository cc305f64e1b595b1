using System;
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;

namespace REMCommon.Overlay
{
    /// <summary>
    /// The phoneme and picture overlays of the speech map, read from the "Overlays" element of the
    /// factory and user settings. Overlays marked FactoryDefined in the factory file stay there;
    /// the user's own (made or imported) are written back to the user settings.
    /// </summary>
    public class OverlayManager
    {
        private readonly List<Overlay> overlays = new List<Overlay>();

        /// <summary>
        /// Reads the overlays under settingsHead/Overlays; an overlay whose Guid is already known
        /// replaces the known one, so the user file's version wins over the factory file's.
        /// </summary>
        public void LoadFromXML(XmlElement settingsHead)
        {
            XmlElement overlaysElement = XmlHelper.SelectSingleNode(settingsHead, "Overlays");
            if (overlaysElement == null)
            {
                return;
            }
            foreach (XmlElement element in XmlHelper.SelectNodes(overlaysElement, "Overlay"))
            {
                Overlay overlay = new Overlay();
                overlay.LoadFromXML(element);
                overlay.FactoryDefined = bool.Parse(XmlHelper.ReadValue(element, "FactoryDefined", "false"));
                int index = overlays.FindIndex(o => o.Guid == overlay.Guid);
                if (index >= 0)
                {
                    overlays[index] = overlay;
                }
                else
                {
                    overlays.Add(overlay);
                }
            }
        }

        /// <summary>
        /// Writes the user's overlays into settingsHead/Overlays (replacing what was there).
        /// </summary>
        public void GetAsXML(XmlElement settingsHead)
        {
            XmlElement overlaysElement = XmlHelper.SelectSingleNode(settingsHead, "Overlays");
            if (overlaysElement == null)
            {
                overlaysElement = XmlHelper.AddElement(settingsHead, "Overlays");
            }
            overlaysElement.RemoveAll();
            foreach (Overlay overlay in overlays)
            {
                if (!overlay.FactoryDefined)
                {
                    overlay.GetAsXML(overlaysElement);
                }
            }
        }

        /// <summary>
        /// Adds the overlays of an imported protocol that are not known yet (by Guid).
        /// </summary>
        public void Import(List<Overlay> importedOverlays)
        {
            foreach (Overlay overlay in importedOverlays)
            {
                if (!overlays.Exists(o => o.Guid == overlay.Guid))
                {
                    overlay.FactoryDefined = false;
                    overlays.Add(overlay);
                }
            }
        }

        /// <summary>
        /// The known overlays with the given Guids, in the order of the Guids; unknown Guids are
        /// skipped.
        /// </summary>
        public List<Overlay> GetOverlays(List<Guid> guids)
        {
            List<Overlay> result = new List<Overlay>();
            foreach (Guid guid in guids)
            {
                Overlay overlay = overlays.Find(o => o.Guid == guid);
                if (overlay != null)
                {
                    result.Add(overlay);
                }
            }
            return result;
        }
    }
}
