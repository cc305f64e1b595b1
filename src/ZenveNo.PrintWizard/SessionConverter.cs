/*
 * Turns sessions into XML documents rooted at SaData. Each session becomes a Session element:
 * platform, firmware version, dates, module, name and settings are child elements, and each test's
 * stored XML is copied into a Test element. ToStringArray runs Convert on each non-null session
 * and keeps each document's outer XML in input order. Convert returns null for a null session.
 * Settings and test data are read as whole streams and parsed, so each must hold a well-formed XML
 * document.
 */
using System;
using Microsoft.Win32;
using System.Xml;
using System.Collections.Generic;

using ZenveNo.DatabaseInterface;
using ZenveNo.XmlTools;

namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// Static class for conversion between different types of session interfaces.
    /// </summary>
    public static class SessionConverter
    {
        /// <summary>
        /// Vonverts a session to sting array representation.
        /// Used for printing different sessions.
        /// </summary>
        public static string[] ToStringArray(IEnumerable<ISession> sessions)
        {
            List<string> stringArray = new List<string>();

            foreach (ISession session in sessions)
            {
                // Null entries are skipped, so the result can be shorter than the input.
                if (session != null)
                {
                    XmlDocument doc = Convert(session);
                    stringArray.Add(doc.OuterXml);
                }
            }
            return stringArray.ToArray();
        }

        /// <summary>
        /// converts the session to an xmlDocument.
        /// </summary>
        /// <param name="session">the session to convert</param>
        /// <returns>The resulting xmlDocument</returns>
        public static XmlDocument Convert(ISession session)
        {
            if (session == null)
            {
                return null;
            }

            XmlDocument document = XmlHelper.CreateDocument("SaData", "SaData.xsd", "2");
            XmlElement rootNode = document.DocumentElement;

            // If XmlHelper gives no root element, the document is returned without any session
            // content.
            if (rootNode != null)
            {
                XmlElement sessionElement = XmlHelper.AddElement(rootNode, "Session");
                XmlElement platformElement = XmlHelper.AddElement(sessionElement, "Platform", session.Platform);
                platformElement.SetAttribute("FirmwareVersion", session.FirmwareVersion);
                XmlElement createdElement = XmlHelper.AddElement(sessionElement, "Created");
                // Local mode writes the time with the machine's UTC offset appended.
                createdElement.InnerText = XmlConvert.ToString(session.CreateDate, XmlDateTimeSerializationMode.Local);
                XmlElement changedElement = XmlHelper.AddElement(sessionElement, "Changed");
                changedElement.InnerText = XmlConvert.ToString(session.LastModifiedDate, XmlDateTimeSerializationMode.Local);
                XmlElement moduleElement = XmlHelper.AddElement(sessionElement, "Module", session.Module.ToString());
                moduleElement.SetAttribute("Version", session.ModuleVersion);
                XmlHelper.AddElement(sessionElement, "ProtocolName", session.Name);
                XmlElement settingsElement = XmlHelper.AddElement(sessionElement, "Settings");
                XmlDocument settingsDoc = new XmlDocument();
                settingsDoc.XmlResolver = null;
                System.IO.StreamReader settingsReader = new System.IO.StreamReader(session.Settings);
                // The reader reads nothing until ReadToEnd, so rewinding here still makes it read
                // the settings from the start, even if an earlier read left the stream at its end.
                session.Settings.Position = 0;
                // LoadXml throws on empty or malformed text, so a session whose settings stream
                // holds no XML cannot be converted.
                settingsDoc.LoadXml(settingsReader.ReadToEnd());

                if (settingsDoc.DocumentElement != null)
                {
                    // Only the children of the settings root are copied, so that root's own name
                    // and attributes are dropped.
                    settingsElement.InnerXml = settingsDoc.DocumentElement.InnerXml;
                }

                foreach (ITest test in session.Tests)
                {
                    XmlDocument testDoc = new XmlDocument();
                    testDoc.XmlResolver = null;
                    // The stream is rewound before the reader is created, so each conversion reads
                    // the whole test data.
                    test.Data.Position = 0;
                    System.IO.StreamReader testReader = new System.IO.StreamReader(test.Data);
                    testDoc.LoadXml(testReader.ReadToEnd());
                    XmlElement testElement = XmlHelper.AddElement(sessionElement, "Test");
                    // As with settings, only the content of the test's root element is kept.
                    testElement.InnerXml = testDoc.DocumentElement.InnerXml;
                    XmlElement tNameEl = XmlHelper.SelectSingleNode(testElement, "TestName");

                    // When the test XML has no TestName, one is created in the fixed namespace and
                    // put first. In both cases its text is then set to test.Name, so the test's
                    // own name replaces any name stored in its data.
                    if (tNameEl == null)
                    {
                        tNameEl =
                            document.CreateElement("", "TestName",
                            "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab");
                        testElement.PrependChild(tNameEl);
                    }

                    tNameEl.InnerText = test.Name;
                }
            }

            return document;
        }

    }
}
