using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Xml;

namespace ZenveNo.XmlTools
{
    /// <summary>
    /// Reads and writes the settings, protocol and session documents. Documents made here have
    /// their root in the data namespace; elements are added in their parent's namespace, and the
    /// plain XPath expressions given to the Select and Read methods are taken in the namespace of
    /// the node they start from, so "Settings/Name" finds the elements of a namespaced document.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// The namespace of the documents that CreateDocument makes (and of their schemas).
        /// </summary>
        private const string DataNamespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab";

        private const string SchemaInstanceNamespace = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// The prefix that the plain names of an XPath expression get, bound to the namespace of
        /// the node the expression starts from.
        /// </summary>
        private const string ContextPrefix = "xh";

        private static readonly XmlNamespaceManager nsManager = CreateNamespaceManager(null);

        /// <summary>
        /// Binds the prefix "ns" to the data namespace, for XPath expressions written with it
        /// (for example "../../../ns:TestName").
        /// </summary>
        public static XmlNamespaceManager NsManager
        {
            get { return nsManager; }
        }

        /// <summary>
        /// Creates a document with an empty root element in the data namespace.
        /// </summary>
        public static XmlDocument CreateDocument(string rootName)
        {
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateElement(rootName, DataNamespace));
            return document;
        }

        /// <summary>
        /// Creates a document whose root names its schema (xsi:schemaLocation) and carries the
        /// Version attribute.
        /// </summary>
        public static XmlDocument CreateDocument(string rootName, string schemaName, string version)
        {
            XmlDocument document = CreateDocument(rootName);
            XmlElement root = document.DocumentElement;
            root.SetAttribute("xmlns:xsi", SchemaInstanceNamespace);
            root.SetAttribute("schemaLocation", SchemaInstanceNamespace, DataNamespace + " " + schemaName);
            root.SetAttribute("Version", version);
            return document;
        }

        /// <summary>
        /// Loads a document from a file.
        /// </summary>
        public static XmlDocument Load(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            return document;
        }

        /// <summary>
        /// Appends an empty child element in the parent's namespace.
        /// </summary>
        public static XmlElement AddElement(this XmlNode parent, string name)
        {
            XmlDocument document = parent as XmlDocument ?? parent.OwnerDocument;
            string namespaceUri = parent is XmlDocument ? DataNamespace : parent.NamespaceURI;
            XmlElement element = document.CreateElement(name, namespaceUri);
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// Appends a child element holding the value as XML text (numbers invariant, booleans
        /// "true"/"false", enums by member name).
        /// </summary>
        public static XmlElement AddElement<T>(this XmlNode parent, string name, T value)
        {
            XmlElement element = AddElement(parent, name);
            element.InnerText = ToXmlString(value);
            return element;
        }

        /// <summary>
        /// Adds (or replaces) an attribute without namespace.
        /// </summary>
        public static XmlAttribute AddAttribute(this XmlNode element, string name, string value)
        {
            XmlAttribute attribute = element.OwnerDocument.CreateAttribute(name);
            attribute.Value = value;
            element.Attributes.SetNamedItem(attribute);
            return attribute;
        }

        /// <summary>
        /// Writes the value as XML text into an attribute without namespace.
        /// </summary>
        public static void WriteAttribute<T>(XmlElement element, string name, T value)
        {
            element.SetAttribute(name, ToXmlString(value));
        }

        /// <summary>
        /// Reads an attribute, or gives the default when it is missing or unreadable.
        /// </summary>
        public static T GetAttribute<T>(XmlElement element, string name, T defaultValue)
        {
            XmlAttribute attribute = element.GetAttributeNode(name);
            if (attribute == null)
            {
                return defaultValue;
            }

            return FromXmlString(attribute.Value, defaultValue);
        }

        /// <summary>
        /// The first element the expression selects, or null.
        /// </summary>
        public static XmlElement SelectSingleNode(XmlNode node, string xpath)
        {
            return SelectNode(node, xpath) as XmlElement;
        }

        /// <summary>
        /// All nodes the expression selects.
        /// </summary>
        public static XmlNodeList SelectNodes(XmlNode node, string xpath)
        {
            string namespaceUri = ContextNamespace(node);
            if (namespaceUri.Length == 0)
            {
                return node.SelectNodes(xpath, nsManager);
            }

            return node.SelectNodes(QualifyXPath(xpath), CreateNamespaceManager(namespaceUri));
        }

        /// <summary>
        /// Gets the element at the path, creating every missing element on the way.
        /// </summary>
        public static XmlElement AutoGetElement(XmlElement parent, string path)
        {
            XmlElement current = parent;
            foreach (string name in path.Split('/'))
            {
                XmlElement next = SelectSingleNode(current, name);
                if (next == null)
                {
                    next = AddElement(current, name);
                }

                current = next;
            }

            return current;
        }

        /// <summary>
        /// Writes the value as the text of the element at the path, creating the path as needed.
        /// </summary>
        public static void WriteValue<T>(XmlElement parent, string path, T value)
        {
            AutoGetElement(parent, path).InnerText = ToXmlString(value);
        }

        /// <summary>
        /// Reads the text of the element or attribute ("@Name") at the path ("" for the node
        /// itself) as the type of the default value, or gives the default when the node is missing
        /// or its text cannot be read as that type.
        /// </summary>
        public static T ReadValue<T>(this XmlNode node, string xpath, T defaultValue)
        {
            XmlNode valueNode = SelectNode(node, xpath);
            if (valueNode == null)
            {
                return defaultValue;
            }

            string text = valueNode is XmlElement ? valueNode.InnerText : valueNode.Value;
            return FromXmlString(text, defaultValue);
        }

        /// <summary>
        /// Reads the node's own text as T; throws when the text cannot be read as T.
        /// </summary>
        public static T ReadValue<T>(this XmlNode node)
        {
            string text = node is XmlElement ? node.InnerText : node.Value;
            return (T)ConvertFromXml(text, typeof(T));
        }

        /// <summary>
        /// Encodes a string (UTF-8) as base64 text.
        /// </summary>
        public static string base64Encode(string text)
        {
            return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        /// <summary>
        /// Decodes base64 text made by base64Encode.
        /// </summary>
        public static string Base64Decode(string base64)
        {
            return Encoding.UTF8.GetString(System.Convert.FromBase64String(base64));
        }

        /// <summary>
        /// The bytes of the element's hexBinary text.
        /// </summary>
        public static byte[] ToHexBinary(XmlElement element)
        {
            string text = element.InnerText.Trim();
            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(text.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }

            return bytes;
        }

        /// <summary>
        /// The bytes as hexBinary text.
        /// </summary>
        public static string ToStringFromHexBinary(byte[] buffer)
        {
            return ToStringFromHexBinary(buffer, buffer.Length);
        }

        /// <summary>
        /// The first length bytes as hexBinary text.
        /// </summary>
        public static string ToStringFromHexBinary(byte[] buffer, int length)
        {
            StringBuilder text = new StringBuilder(2 * length);
            for (int i = 0; i < length; i++)
            {
                text.Append(buffer[i].ToString("X2", CultureInfo.InvariantCulture));
            }

            return text.ToString();
        }

        /// <summary>
        /// The node the expression selects ("" selects the node itself), or null; nothing is
        /// selected below a missing node (a synced session's setup without a Settings element).
        /// </summary>
        private static XmlNode SelectNode(XmlNode node, string xpath)
        {
            if (string.IsNullOrEmpty(xpath) || node == null)
            {
                return node;
            }

            string namespaceUri = ContextNamespace(node);
            if (namespaceUri.Length == 0)
            {
                return node.SelectSingleNode(xpath, nsManager);
            }

            return node.SelectSingleNode(QualifyXPath(xpath), CreateNamespaceManager(namespaceUri));
        }

        /// <summary>
        /// The namespace in which the plain names of an expression are taken: the node's own, a
        /// document's root's, an attribute's element's.
        /// </summary>
        private static string ContextNamespace(XmlNode node)
        {
            XmlDocument document = node as XmlDocument;
            if (document != null)
            {
                return document.DocumentElement != null ? document.DocumentElement.NamespaceURI : string.Empty;
            }

            XmlAttribute attribute = node as XmlAttribute;
            if (attribute != null && attribute.OwnerElement != null)
            {
                return attribute.OwnerElement.NamespaceURI;
            }

            return node.NamespaceURI;
        }

        private static XmlNamespaceManager CreateNamespaceManager(string contextNamespace)
        {
            XmlNamespaceManager manager = new XmlNamespaceManager(new NameTable());
            manager.AddNamespace("ns", DataNamespace);
            if (contextNamespace != null)
            {
                manager.AddNamespace(ContextPrefix, contextNamespace);
            }

            return manager;
        }

        /// <summary>
        /// Gives every unprefixed element name test of the expression the context prefix;
        /// attribute names, functions, axes, literals, operators and names that already have a
        /// prefix stay as they are.
        /// </summary>
        private static string QualifyXPath(string xpath)
        {
            StringBuilder result = new StringBuilder(xpath.Length + 16);
            // True after something that ends an operand, where a following name is an operator
            // (and, or, div, mod) and a following '*' multiplies.
            bool afterOperand = false;
            bool attributeNext = false;
            int i = 0;
            while (i < xpath.Length)
            {
                char c = xpath[i];
                if (c == '\'' || c == '"')
                {
                    int end = xpath.IndexOf(c, i + 1);
                    end = end < 0 ? xpath.Length - 1 : end;
                    result.Append(xpath, i, end - i + 1);
                    i = end + 1;
                    afterOperand = true;
                    attributeNext = false;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i < xpath.Length && (char.IsLetterOrDigit(xpath[i]) || xpath[i] == '_' || xpath[i] == '-' || xpath[i] == '.'))
                    {
                        i++;
                    }

                    string name = xpath.Substring(start, i - start);
                    int next = i;
                    while (next < xpath.Length && char.IsWhiteSpace(xpath[next]))
                    {
                        next++;
                    }

                    char following = next < xpath.Length ? xpath[next] : '\0';
                    bool isAxis = following == ':' && next + 1 < xpath.Length && xpath[next + 1] == ':';
                    bool isOperator = afterOperand && (name == "and" || name == "or" || name == "div" || name == "mod");

                    if (isAxis)
                    {
                        result.Append(name).Append("::");
                        i = next + 2;
                        attributeNext = name == "attribute" || name == "namespace";
                        afterOperand = false;
                        continue;
                    }

                    if (following == ':')
                    {
                        // Already prefixed: copy prefix, colon and local name.
                        result.Append(name).Append(':');
                        i = next + 1;
                        int localStart = i;
                        while (i < xpath.Length && (char.IsLetterOrDigit(xpath[i]) || xpath[i] == '_' || xpath[i] == '-' || xpath[i] == '.' || xpath[i] == '*'))
                        {
                            i++;
                        }

                        result.Append(xpath, localStart, i - localStart);
                        afterOperand = true;
                        attributeNext = false;
                        continue;
                    }

                    if (isOperator)
                    {
                        result.Append(name);
                        afterOperand = false;
                    }
                    else if (following == '(' || attributeNext)
                    {
                        // A function, a node type test (text(), node()) or an attribute name.
                        result.Append(name);
                        afterOperand = following != '(';
                    }
                    else
                    {
                        result.Append(ContextPrefix).Append(':').Append(name);
                        afterOperand = true;
                    }

                    attributeNext = false;
                }
                else if (char.IsDigit(c))
                {
                    while (i < xpath.Length && (char.IsDigit(xpath[i]) || xpath[i] == '.'))
                    {
                        result.Append(xpath[i]);
                        i++;
                    }

                    afterOperand = true;
                    attributeNext = false;
                }
                else
                {
                    result.Append(c);
                    i++;
                    if (c == '@')
                    {
                        attributeNext = true;
                        afterOperand = false;
                    }
                    else if (c == '*')
                    {
                        afterOperand = !afterOperand;
                        attributeNext = false;
                    }
                    else if (!char.IsWhiteSpace(c))
                    {
                        afterOperand = c == ')' || c == ']' || c == '.';
                        attributeNext = false;
                    }
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// The value as XML text: numbers in the invariant culture, booleans "true"/"false",
        /// dates in round-trip form, enums by member name.
        /// </summary>
        private static string ToXmlString(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value is string)
            {
                return (string)value;
            }

            if (value is bool)
            {
                return XmlConvert.ToString((bool)value);
            }

            if (value is double)
            {
                return XmlConvert.ToString((double)value);
            }

            if (value is float)
            {
                return XmlConvert.ToString((float)value);
            }

            if (value is DateTime)
            {
                return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
            }

            if (value is TimeSpan)
            {
                return XmlConvert.ToString((TimeSpan)value);
            }

            if (value is Enum)
            {
                return value.ToString();
            }

            IFormattable formattable = value as IFormattable;
            if (formattable != null)
            {
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            }

            return TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
        }

        /// <summary>
        /// Reads XML text as the type of the default value; text that does not read as that type
        /// gives the default.
        /// </summary>
        private static T FromXmlString<T>(string text, T defaultValue)
        {
            try
            {
                return (T)ConvertFromXml(text, typeof(T));
            }
            catch (FormatException)
            {
                return defaultValue;
            }
            catch (ArgumentException)
            {
                return defaultValue;
            }
            catch (OverflowException)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Reads XML text as the type: numbers in the invariant culture (or XML's INF/NaN),
        /// booleans as true/false/1/0, enums by member name or number.
        /// </summary>
        private static object ConvertFromXml(string text, Type targetType)
        {
            Type type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (type == typeof(string))
            {
                return text;
            }

            text = text.Trim();
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }

            if (type == typeof(bool))
            {
                return text == "1" || (text != "0" && bool.Parse(text));
            }

            if (type == typeof(double) || type == typeof(float))
            {
                double number;
                if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    number = XmlConvert.ToDouble(text);
                }

                return type == typeof(float) ? (object)(float)number : number;
            }

            if (type == typeof(DateTime))
            {
                return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
            }

            if (type == typeof(TimeSpan))
            {
                return XmlConvert.ToTimeSpan(text);
            }

            if (type == typeof(Guid))
            {
                return new Guid(text);
            }

            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }

            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }
    }
}
