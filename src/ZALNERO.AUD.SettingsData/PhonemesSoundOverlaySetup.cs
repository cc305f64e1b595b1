/*
 * Holds the phoneme and sound overlay settings: display flags, a font size, and two lists of
 * items, each with a frequency, a level, an image string and a text-only flag. The XML constructor
 * reads the flags from attributes of the parent element. It sorts the child items into the
 * phonemes list when they are text-only and into the sound list otherwise, and it skips items
 * without an image. SaveDataXML first raises the static Save event, then writes a
 * PhonemesSoundOverlay element using the same attribute names the constructor reads. Clone copies
 * the flags and builds new lists over the same item objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.SettingsData
{
    public class PhonemesSoundOverlaySetup
    {
        #region Delegate declarations

        public delegate void SaveDelegate();

        #endregion

        #region Delegate event definitions

        /// <summary>
        /// Static, so one subscriber list serves every instance; it is raised by FireSaveEvent and
        /// at the start of SaveDataXML.
        /// </summary>
        public static event SaveDelegate Save;

        #endregion

        #region Instance field declarations

        private bool showPhonemes;

        private bool showSound;

        private bool showPhonemesData;

        private bool showSoundData;

        /// <summary>
        /// Kept when there is no settings element or when the element has no attributes.
        /// </summary>
        private int fontSize = 20;
        private List<PhonemesSoundOverlaySetupItem> dataPhonemes = new List<PhonemesSoundOverlaySetupItem>();
        private List<PhonemesSoundOverlaySetupItem> dataSound = new List<PhonemesSoundOverlaySetupItem>();

        #endregion

        /// <summary>
        /// Used only by Clone, which fills the fields itself.
        /// </summary>
        private PhonemesSoundOverlaySetup()
        {
        }

        public PhonemesSoundOverlaySetup(System.Xml.XmlElement parent)
        {
            if (parent == null) //If no settings saved, use default settings
                return;

            var attributes = parent.Attributes;

            // Attributes are read only when at least one exists. In that case ShowPhonemes,
            // ShowSound and FontSize must all be present, because a missing one yields null from
            // the indexer.
            if (attributes.Count > 0)
            {
                // Each flag is copied into both the Show and ShowData pair, but SaveDataXML writes
                // back only the Data flags.
                showPhonemesData = ShowPhonemes = Convert.ToBoolean(attributes["ShowPhonemes"].InnerText);
                showSoundData = ShowSound =Convert.ToBoolean(attributes["ShowSound"].InnerText);
                FontSize = Convert.ToInt32(attributes["FontSize"].InnerText);
            }


            var allChildren = parent.ChildNodes;

            for (var i = 0; i < allChildren.Count; i++)
            {
                var item = new PhonemesSoundOverlaySetupItem(allChildren[i]);
                // Items with no image string are dropped. Sound items saved with includeImages
                // false therefore vanish when that XML is read back.
                if (!string.IsNullOrEmpty(item.imagestring))
                {
                    if (item.textOnly)
                        dataPhonemes.Add(item);
                    else
                        dataSound.Add(item);
                }
            }
        }

        public List<PhonemesSoundOverlaySetupItem> DataPhonemes
        {
            get { return this.dataPhonemes; }
            set { this.dataPhonemes = value; }
        }

        public List<PhonemesSoundOverlaySetupItem> DataSound
        {
            get { return this.dataSound; }
            set { this.dataSound = value; }
        }

        public bool ShowPhonemes
        {
            get { return showPhonemes; }
            set { showPhonemes = value; }
        }

        public bool ShowSound
        {
            get { return showSound; }
            set { showSound = value; }
        }

        public bool ShowPhonemesData
        {
            get { return showPhonemesData; }
            set { showPhonemesData = value; }
        }

        public bool ShowSoundData
        {
            get { return showSoundData; }
            set { showSoundData = value; }
        }

        public int FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        public void FireSaveEvent()
        {
            if (Save != null)
                Save();
        }


        /// <summary>
        /// Raises Save first, then writes one PhonemesSoundOverlay element under parent, with one
        /// item child per list entry. includeImages affects only sound items, whose Image attribute
        /// becomes empty when it is false.
        /// </summary>
        public void SaveDataXML(System.Xml.XmlElement parent, bool includeImages)
        {
            if (Save != null)
                Save();

            var topElement = XmlHelper.AddElement(parent, "PhonemesSoundOverlay");
            topElement.SetAttribute("ShowPhonemes", ShowPhonemesData.ToString());
            topElement.SetAttribute("ShowSound", ShowSoundData.ToString());
            topElement.SetAttribute("FontSize", FontSize.ToString());

            foreach (var item in dataPhonemes)
            {
                var child = XmlHelper.AddElement(topElement, "PhonemesSoundOverlayItem");
                child.SetAttribute("Hz", item.hz.ToString());
                child.SetAttribute("dB", item.db.ToString());
                child.SetAttribute("Image", item.imagestring);
                child.SetAttribute("TextOnly", item.textOnly.ToString());
            }

            foreach (var item in dataSound)
            {
                var child = XmlHelper.AddElement(topElement, "PhonemesSoundOverlayItem");
                child.SetAttribute("Hz", item.hz.ToString());
                child.SetAttribute("dB", item.db.ToString());
                child.SetAttribute("Image", includeImages ? item.imagestring : "");
                child.SetAttribute("TextOnly", item.textOnly.ToString());
            }
        }

        /// <summary>
        /// Makes a copy that shares the overlay items with this instance
        /// </summary>
        internal PhonemesSoundOverlaySetup Clone()
        {
            // The new lists hold the same item objects. Adding or removing items in one copy
            // leaves the other unchanged, but edits to an item show in both.
            var newPhonemesSoundOverlaySetup = new PhonemesSoundOverlaySetup();
            foreach (var item in this.dataPhonemes)
                newPhonemesSoundOverlaySetup.dataPhonemes.Add(item);//The object is intentionally not cloned
            foreach (var item in this.dataSound)
                newPhonemesSoundOverlaySetup.dataSound.Add(item);//The object is intentionally not cloned
            newPhonemesSoundOverlaySetup.fontSize = this.FontSize;
            newPhonemesSoundOverlaySetup.showPhonemes = this.showPhonemes;
            newPhonemesSoundOverlaySetup.showPhonemesData = this.showPhonemesData;
            newPhonemesSoundOverlaySetup.showSound = this.showSound;
            newPhonemesSoundOverlaySetup.showSoundData = this.showSoundData;
            return newPhonemesSoundOverlaySetup;
        }
    }

    public class PhonemesSoundOverlaySetupItem
    {
        public int hz;
        public int db;
        public bool textOnly;
        public string imagestring;

        public PhonemesSoundOverlaySetupItem()
        {
        }

        /// <summary>
        /// A null node leaves the fields at zero, false and null. Otherwise all four attributes
        /// must exist, with Hz and dB holding integers and TextOnly holding a boolean.
        /// </summary>
        public PhonemesSoundOverlaySetupItem(System.Xml.XmlNode parent)
        {
            if (parent == null) //If no settings saved, use default settings
                return;

            var attributes = parent.Attributes;

            hz = Convert.ToInt32(attributes["Hz"].InnerText);
            db = Convert.ToInt32(attributes["dB"].InnerText);
            imagestring = attributes["Image"].InnerText;
            textOnly = Convert.ToBoolean(attributes["TextOnly"].InnerText);

        }
    }
}
