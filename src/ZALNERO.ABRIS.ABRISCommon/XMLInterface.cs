/*
 * Base for types loading from and saving to XmlElement nodes.
 */
using System.Xml;

namespace ZALNERO.ABRIS.ABRISCommon
{
	public abstract class XMLInterface
	{
		public abstract void LoadFromXML( XmlElement element );
		public abstract void SaveToXML( XmlElement parent );
	}
}
