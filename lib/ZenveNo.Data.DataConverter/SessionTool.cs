using System.IO;
using System.Text;
using System.Xml;
using ZenveNo.XmlTools;

namespace ZenveNo.Data.DataConverter
{
    /// <summary>
    /// The inverse of SessionConverter: fills a session from a session document (SaData with one
    /// Session element).
    /// </summary>
    public static class SessionTool
    {
        /// <summary>
        /// Writes the Settings element (tag included) into the session's settings stream and adds
        /// one test per Test element, named by its TestName, whose data is the Test element (tag
        /// included). Both streams are left at position 0.
        /// </summary>
        // ZenveNo.Data holds an ISession of its own, so the database's is named in full.
        public static void Convert(XmlDocument document, ZenveNo.DatabaseInterface.ISession session)
        {
            XmlElement sessionElement = XmlHelper.SelectSingleNode(document.DocumentElement, "Session");

            XmlElement settingsElement = XmlHelper.SelectSingleNode(sessionElement, "Settings");
            if (settingsElement != null)
            {
                Stream settings = session.Settings;
                settings.SetLength(0);
                Write(settings, settingsElement.OuterXml);
            }

            foreach (XmlElement testElement in XmlHelper.SelectNodes(sessionElement, "Test"))
            {
                ZenveNo.DatabaseInterface.ITest test = session.NewTest(XmlHelper.ReadValue(testElement, "TestName", ""));
                Write(test.Data, testElement.OuterXml);
            }
        }

        private static void Write(Stream stream, string xml)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(xml);
            stream.Write(bytes, 0, bytes.Length);
            stream.Position = 0;
        }
    }
}
