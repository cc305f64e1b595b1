/*
 * Carries a result as an opaque XElement Blob and round-trips it through a CDATA section: SaveData
 * writes it under a new HoertechOldenburger/Blob element, and LoadData parses the Blob text back
 * into an element.
 */
using System.Xml;
using System.Xml.Linq;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.AUD.AUDData
{
    public class HoertechOldenburgerData : TestData
    {
        public XElement Blob { get; set; }

        #region Constructor

        public HoertechOldenburgerData(bool readOnly) : base(readOnly)
        {
        }

        #endregion

        #region Public Properties

        public override TestType TestType
        {
            get
            {
                return TestType.HoertechOldenburger;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Nothing is written when Blob is null. Assigning the XCData's string form
        /// "&lt;![CDATA[...]]&gt;" to InnerXml creates a CDATA child, so the blob markup stays text
        /// rather than becoming elements of the document.
        /// </summary>
        public override XmlElement SaveData(XmlElement root)
        {
            if (Blob != null)
            {
                var element = XmlHelper.AddElement(root, "HoertechOldenburger");
                var elementBlob = XmlHelper.AddElement(element, "Blob");
                var data = new XCData(Blob.ToString());
                elementBlob.InnerXml = data.ToString();
            }
            return root;
        }

        /// <summary>
        /// Looks up the Blob node under the given element through XmlHelper; InnerText yields the
        /// CDATA content, and XElement.Parse throws if that text is not well-formed XML.
        /// </summary>
        public override void LoadData(XmlElement root)
        {
            var element = XmlHelper.SelectSingleNode(root, "Blob");
            Blob = XElement.Parse(element.InnerText);
        }
        #endregion
    }
}
