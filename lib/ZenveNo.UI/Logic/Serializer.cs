using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ZenveNo.UI.Logic
{
    /// <summary>
    /// Turns fonts and settings objects into strings for storing (print element settings) and back.
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// The font as an invariant string ("Tahoma, 8.25pt, style=Bold").
        /// </summary>
        public static string ToString(Font font)
        {
            if (font == null)
                return null;
            return TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(font);
        }

        /// <summary>
        /// The font written by ToString.
        /// </summary>
        public static Font ToFont(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            return (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(text);
        }

        /// <summary>
        /// The object as XML.
        /// </summary>
        public static string XmlSerialize(object value)
        {
            if (value == null)
                return null;
            XmlSerializer serializer = new XmlSerializer(value.GetType());
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
                serializer.Serialize(writer, value);
            return sb.ToString();
        }

        /// <summary>
        /// The object of the type read from XML written by XmlSerialize.
        /// </summary>
        public static object XmlDeserialize(string xml, Type type)
        {
            if (string.IsNullOrEmpty(xml))
                return null;
            XmlSerializer serializer = new XmlSerializer(type);
            using (StringReader reader = new StringReader(xml))
                return serializer.Deserialize(reader);
        }
    }
}
