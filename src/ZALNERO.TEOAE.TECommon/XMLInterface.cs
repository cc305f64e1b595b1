using System.Xml;


namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The xml file interface.
    /// </summary>
    public interface XMLInterface
    {
        /// <summary>
        /// To read an element of an xml file.
        /// </summary>
        /// <param name="element">The interesting element </param>
        void LoadFromXML(XmlElement element);

        /// <summary>
        /// To write content into an element of an xml node.
        /// </summary>
        /// <param name="parent">To write content into this node.</param>
        void SaveToXML(XmlElement parent);
    }
}
