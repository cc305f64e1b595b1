/*
 * Stores print templates as XML. Built-in ones come from an embedded resource string, and user
 * ones come from .xml files in the Templates folder under the common application data folder.
 * Reads (GetTemplates, LoadTemplate, Contains) search the resource first, then each folder file
 * that passes validation against Templates.xsd, skipping files whose path contains global.xml or
 * teprinttemplates.xml. Saving serializes a Template's pages and page elements into the file
 * picked by its type, replacing any element with the same Id. Imports validate incoming XML, stage
 * it in the temp folder and merge each template into the folder files, asking before an overwrite.
 * Deletes and overwrites save to the path in an element's BaseURI, so they act on elements loaded
 * from files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.PrintWizard.Logic;
using ZenveNo.PrintWizard.UI;
using ZenveNo.XmlTools;
using MessageBox = ZenveNo.UI.MessageBox;
using Template=ZenveNo.PrintWizard.Logic.Template;

namespace ZenveNo.PrintWizard.Data
{
    /// <summary>
    /// The instance only holds a TemplateCollection; every file and XML operation is static and
    /// needs no instance.
    /// </summary>
    internal class TemplateManager
    {
        private readonly TemplateCollection templates;
        public TemplateCollection Templates { get { return templates; } }

        public TemplateManager()
        {
            templates = new TemplateCollection();
            
        }

        /// <summary>
        /// The folder is built by string concatenation with backslashes, and GetSchemaPath builds
        /// the Templates.xsd path in this same folder.
        /// </summary>
        public static string TemplatePath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Evrovex\\Print Wizard\\Templates";
        }

        /// <summary>
        /// Runs lazily: nothing is read until enumeration, and the folder is listed only after
        /// every built-in template has been yielded, so a missing folder makes GetFiles throw at
        /// that point of the enumeration.
        /// </summary>
        public static IEnumerable<XmlElement> GetTemplates()
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(Properties.Resources.GlobalTemplates);
            foreach (XmlElement templateNode in XmlHelper.SelectNodes(xml.DocumentElement, "Template"))
                {
                string hidden = templateNode.GetAttribute("Hidden");
                    // An empty Hidden attribute means visible; bool.Parse accepts True or False in
                    // any letter case and throws FormatException on other text such as 1.
                    if (hidden.Length > 0 && bool.Parse(hidden))
                        continue;
                    yield return templateNode;
                }
            foreach (FileInfo file in new DirectoryInfo(TemplatePath()).GetFiles("*.xml"))
                {
                    // The exclusion is a substring test on the lowercased full path, so a file
                    // such as myglobal.xml is skipped too; files failing schema validation are
                    // skipped silently.
                    if (Validate(file.FullName) && !file.FullName.ToLower().Contains("global.xml")&&!file.FullName.ToLower().Contains("teprinttemplates.xml"))
                    {
                        // Each file is loaded into a document of its own, so every yielded
                        // element's OwnerDocument (and its BaseURI) stays the file it came from.
                        xml = new XmlDocument();
                        xml.Load(file.FullName);
                        foreach (XmlElement templateNode in XmlHelper.SelectNodes(xml.DocumentElement, "Template"))
                        {
                        string hidden = templateNode.GetAttribute("Hidden");
                        if (hidden.Length > 0 && bool.Parse(hidden))
                        continue;
                        yield return templateNode;
                        }
                    }
                }
        }

        /// <summary>
        /// Removes every template with this Id that the enumeration reaches, and each removal saves
        /// its own file.
        /// </summary>
        public static void DeleteTemplate(string guid)
        {
            foreach (XmlElement template in GetTemplates())
                if (template.GetAttribute("Id") == guid)
                    DeleteTemplate(template);
        }

        /// <summary>
        /// The save path is the local path of the owner document's BaseURI, so the node must come
        /// from a document loaded from a file; the file is rewritten right after the removal.
        /// </summary>
        public static void DeleteTemplate(XmlNode templateNode)
        {
            XmlDocument xmlDoc = templateNode.OwnerDocument;
            templateNode.ParentNode.RemoveChild(templateNode);
            Uri uri = new Uri(xmlDoc.BaseURI);
            xmlDoc.Save(uri.LocalPath);
        }

        /// <summary>
        /// Hidden templates and templates in excluded or invalid files are not found, because the
        /// search goes through GetTemplates.
        /// </summary>
        public static bool Contains(string guid)
        {
            foreach (XmlElement template in GetTemplates())
                if (template.GetAttribute("Id") == guid)
                    return true;
            return false;
        }

        public static void SaveTemplate(Template template)
        {
            // The target file comes from GetXmlPath, so Special templates go to Special.xml and
            // all others go to User.xml.
            SaveTemplate(template, GetXmlPath(template.Type));
        }

        public static void SaveTemplate(Template template, string xmlPath)
        {
            // OpenOrCreate keeps an existing file's bytes; a new file has length zero, which the
            // stream overload treats as a fresh document.
            using (Stream fileStream = File.Open(xmlPath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                SaveTemplate(template, fileStream, false);
            }
        }

        public static void SaveTemplate(Template template, Stream fileStream, bool append)
        {
            // An empty stream starts a new document with a Templates root; any other content is
            // parsed as an existing templates document, so a non-XML stream throws here.
            XmlDocument xml = fileStream.Length == 0 ? XmlHelper.CreateDocument("Templates", "Templates.xsd", "1") : new XmlDocument();
            if (fileStream.Length > 0)
                xml.Load(fileStream);
            // Saving an Id that is already present drops the old element and appends the new one
            // at the end of the root, so a file keeps one entry per Id.
            XmlElement templateNode = XmlHelper.SelectSingleNode(xml.DocumentElement, "Template[@Id='" + XmlConvert.ToString(template.Id) + "']");
            if (templateNode != null && xml.DocumentElement != null)
            {
                xml.DocumentElement.RemoveChild(templateNode);
            }
            templateNode = XmlHelper.AddElement(xml.DocumentElement, "Template");
            templateNode.SetAttribute("Id", XmlConvert.ToString(template.Id));
            templateNode.SetAttribute("Name", template.Name);
            templateNode.SetAttribute("Type", XmlConvert.ToString((int)template.Type));
            templateNode.SetAttribute("Readonly", XmlConvert.ToString(template.Readonly));
            XmlElement imageNode = XmlHelper.AddElement(templateNode,"Image");
            // The icon is stored as the text produced by Logic.Convert, inside a CDATA section.
            imageNode.AppendChild(xml.CreateCDataSection(Logic.Convert.ToString(template.Icon)));
            XmlElement pagesNode = XmlHelper.AddElement(templateNode, "Pages");
            templateNode.AppendChild(pagesNode);
            foreach (Page page in template.Pages)
            {
                // A page with no controls on its design container is left out, so reloading such a
                // template gives fewer pages.
                if (page.DesignContainer.Controls.Count == 0)
                    continue;
                XmlElement pageNode = XmlHelper.AddElement(pagesNode, "Page");
                pageNode.SetAttribute("Name", page.Name);
                pageNode.SetAttribute("Zoom", XmlConvert.ToString(page.Zoom));
                pageNode.SetAttribute("Width", XmlConvert.ToString(page.SizeInDip.Width));
                pageNode.SetAttribute("Height", XmlConvert.ToString(page.SizeInDip.Height));
                XmlElement marginNode = XmlHelper.AddElement(pageNode, "Margin");
                marginNode.SetAttribute("Left", XmlConvert.ToString(page.PaperMargin.Left));
                marginNode.SetAttribute("Top", XmlConvert.ToString(page.PaperMargin.Top));
                marginNode.SetAttribute("Right", XmlConvert.ToString(page.PaperMargin.Right));
                marginNode.SetAttribute("Bottom", XmlConvert.ToString(page.PaperMargin.Bottom));
                if (page.DesignContainer.Controls.Count == 0)
                    continue;
                XmlElement pageElementsNode = XmlHelper.AddElement(pageNode, "PageElements");
                // GetControls flattens nested PageElements into one list; X and Y come from each
                // control's Location, which WinForms measures relative to that control's own
                // parent.
                foreach (PageElement pageElement in GetControls(page.DesignContainer))
                {
                    PageElement pe = pageElement;
                    XmlElement pageElementNode = XmlHelper.AddElement(pageElementsNode, "PageElement");
                    pageElementNode.SetAttribute("Name", pageElement.Name);
                    pageElementNode.SetAttribute("X", XmlConvert.ToString(pageElement.Location.X));
                    pageElementNode.SetAttribute("Y", XmlConvert.ToString(pageElement.Location.Y));
                    pageElementNode.SetAttribute("Width", XmlConvert.ToString(System.Convert.ToInt32(pageElement.Width)));
                    pageElementNode.SetAttribute("Height", XmlConvert.ToString(System.Convert.ToInt32(pageElement.Height)));
                    pageElementNode.SetAttribute("Locked", XmlConvert.ToString(pe.Locked));
                    pageElementNode.SetAttribute("PrintName", pe.Element.PrintName);
                    pageElementNode.SetAttribute("PrintTypename", pe.Element.PrintType.Name);
                    // PrintTypename stores only the short name of PrintType, while PrintType
                    // stores the full name of the element's runtime type.
                    pageElementNode.SetAttribute("PrintType", pe.Element.GetType().ToString());
                    XmlElement settingsNode = XmlHelper.AddElement(pageElementNode, "Settings");
                    // The settings text is stored unchanged inside CDATA.
                    XmlCDataSection settingsCData = xml.CreateCDataSection(pe.Element.PrintSettings);
                    settingsNode.AppendChild(settingsCData);
                }
            }
            // Without append the stream is truncated, so the new document replaces the old content
            // instead of being written after it.
            if (!append)
                fileStream.SetLength(0);
            xml.Save(fileStream);
        }

        /// <summary>
        /// Imports each named file that exists. It must validate against Templates.xsd, or else the
        /// first validation error is shown and the file is skipped. A valid file is copied into the
        /// temp folder under its own name, replacing an earlier copy, and the copy is merged by
        /// SaveTemplate(FileInfo).
        /// </summary>
        public static void SaveTemplates(string[] files)
        {
            string tempFolder = Path.GetTempPath();
            foreach (string file in files)
            {
                string tempPath;
                if (!File.Exists(file)) continue;
                XmlValidator xmlValidator = new XmlValidator(file, GetSchemaPath());
                if (!xmlValidator.Validate())
                {
                    MessageBox.Show(Properties.Resources.XmlNotValid + (string) (xmlValidator.GetErrors())[0],
                        Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    continue;
                }
                FileInfo fi = new FileInfo(file);
                // GetTempPath ends in a directory separator, so plain concatenation gives a path
                // inside the temp folder.
                tempPath = tempFolder + fi.Name;
                try
                {
                    if (File.Exists(tempPath))
                        File.Delete(tempPath);
                    File.Copy(file, tempPath, false);
                }
                catch (IOException ex)
                {
                    // A failed copy is reported in a dialog, and the merge below still runs on
                    // tempPath.
                    MessageBox.Show(Properties.Resources.FaliedOperation + ex.Message, Properties.Resources.FileOperation, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                SaveTemplate(new FileInfo(tempPath));
            }
        }

        /// <summary>
        /// If an imported template's Id already exists in a templates file, the user is asked
        /// whether to overwrite it.
        /// New templates are appended to the file chosen by their Type.
        /// </summary>
        public static void SaveTemplate(FileInfo file)
        {
            XmlNodeList templateNodes = LoadTemplates(file);
            foreach (XmlElement xmlElement in templateNodes)
            {
                // LoadTemplate looks in the built-in resource before the folder files; an element
                // found in the resource has an empty BaseURI.
                XmlElement existingTemplate = LoadTemplate(GetId(xmlElement));
                if (existingTemplate != null)
                {
                    // Only a Yes answer leads to the replace. The dialog offers Yes, No and
                    // Cancel, and No or Cancel keeps the existing template. A built-in template
                    // has no file to replace it in and is kept without asking.
                    if (existingTemplate.BaseURI.Length > 0 && MessageBox.Show(Properties.Resources.Overwrite, Properties.Resources.PrintWizard, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        XmlDocument xml = new XmlDocument();
                        // An element read from a file carries that file's URI as its BaseURI, and
                        // LocalPath turns it into a file system path to reload and save.
                        string path = new Uri(existingTemplate.BaseURI).LocalPath;
                        xml.Load(path);
                        XmlNode importNode = xml.ImportNode(xmlElement, true);
                        if (xml.DocumentElement != null)
                            xml.DocumentElement.ReplaceChild(importNode, XmlHelper.SelectSingleNode(xml.DocumentElement, "Template[@Id='" + GetId(xmlElement) + "']"));
                        xml.Save(path);
                    }
                    continue;
                }
                // Type holds the enum's integer value, as SaveTemplate writes it, and selects the
                // target file through GetXmlPath.
                Template.TemplateType type =
                    (Template.TemplateType) XmlConvert.ToInt32(xmlElement.GetAttribute("Type"));
                XmlDocument templateDoc = new XmlDocument();
                // The target file for the type must already exist, since XmlDocument.Load throws
                // on a missing file.
                templateDoc.Load(GetXmlPath(type));
                XmlNode templateNode = templateDoc.ImportNode(xmlElement, true);
                if (templateDoc.DocumentElement != null)
                    templateDoc.DocumentElement.AppendChild(templateNode);
                // BaseURI is the path just loaded, so the file is saved in place.
                templateDoc.Save(new Uri(templateDoc.BaseURI).LocalPath);
            }
        }

        /// <summary>
        /// Takes the text of a whole templates document, writes it to a temp file, validates it and
        /// merges it. Returns false only when validation fails, after showing the first error.
        /// </summary>
        public static bool SaveTemplate(string template)
        {
            string tempFolder = Path.GetTempPath();
            // A new Guid on each call gives each import its own temp file name.
            string tempPath = Path.Combine(tempFolder, Guid.NewGuid() + ".xml");
            if (File.Exists(tempPath))
                File.Delete(tempPath);
            using (TextWriter textWriter = new StreamWriter(tempPath, false))
            {
                textWriter.Write(template);
                textWriter.Flush();
                textWriter.Close();
            }
            XmlValidator xmlValidator = new XmlValidator(tempPath, GetSchemaPath());
            if (!xmlValidator.Validate())
            {
                MessageBox.Show(Properties.Resources.XmlNotValid + (string)(xmlValidator.GetErrors())[0], Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return (false);
            }
            SaveTemplate(new FileInfo(tempPath));
            return true;
        }

        /// <summary>
        /// Walks the control tree depth-first, yielding a PageElement before its children and still
        /// descending into it. Example: a container holding a panel with elements A and B, followed
        /// by element C, yields A, B, C.
        /// </summary>
        public static IEnumerable<PageElement> GetControls(Control control)
        {
            Control childControl;
            if (control is PageElement)
            {
                yield return (PageElement)control;
            }
            if(control.HasChildren)
            {
                foreach (Control contrl in control.Controls)
                {
                    childControl = contrl;
                    foreach (var pageElement in GetControls(childControl))
                    {
                        yield return pageElement;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first element with this Id: built-in resource first, then folder files in
        /// GetFiles order. Unlike GetTemplates, it does not skip Hidden templates. Null means no
        /// match.
        /// </summary>
        public static XmlElement LoadTemplate(string guid)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(Properties.Resources.GlobalTemplates);
            XmlElement templateNode = XmlHelper.SelectSingleNode(xml.DocumentElement, "Template[@Id='" + guid + "']");
            if (templateNode != null)
                return templateNode;
            foreach (FileInfo file in new DirectoryInfo(TemplatePath()).GetFiles("*.xml"))
            {
                if (Validate(file.FullName) && !file.FullName.ToLower().Contains("global.xml") && !file.FullName.ToLower().Contains("teprinttemplates.xml"))
                {
                    // The same document is reused; each Load replaces its contents, so a returned
                    // element belongs to the file loaded last.
                    xml.Load(file.FullName);
                    templateNode = XmlHelper.SelectSingleNode(xml.DocumentElement, "Template[@Id='" + guid + "']");
                    if (templateNode != null)
                        return templateNode;
                }
            }
            return null;
        }

        public static XmlNodeList LoadTemplates(FileInfo file)
        {
            // The file is not validated here; both callers in this class validate before the
            // merge.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(file.FullName);
            return XmlHelper.SelectNodes(xmlDoc.DocumentElement, "Template");
        }

        public static bool Validate(string file)
        {
            XmlValidator xmlValidator = new XmlValidator(file, GetSchemaPath());
            return xmlValidator.Validate();
        }

        /// <summary>
        /// Builds an empty Templates document and adds the resource comment as a document-level
        /// node after the root element.
        /// </summary>
        public static XmlDocument CreateTemplate(string ver)
        {
            XmlDocument template = XmlHelper.CreateDocument("Templates", "Templates.xsd", "1");
            XmlComment comment = template.CreateComment(ZenveNo.PrintWizard.Properties.Resources.TemplateComment);
            template.AppendChild(comment);
            return template;
        }

        public static void CreateTemplate(string filename, string ver)
        {
            XmlDocument xml = CreateTemplate(ver);
            xml.Save(filename);
        }

        /// <summary>
        /// The embedded global templates cannot be written, so Global templates map to User.xml.
        /// Special maps to Special.xml. Every other type falls through to User.xml.
        /// </summary>
        public static string GetXmlPath(Template.TemplateType type)
        {
            string path = TemplatePath();

            switch (type)
            {
                case Template.TemplateType.Global:
                    path += @"\User.xml";
                    break;
                case Template.TemplateType.Special:
                    path += @"\Special.xml";
                    break;
                default:
                    path += @"\User.xml";
                    break;
            }
            return path;
        }

        private static string GetSchemaPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Evrovex\\Print Wizard\\Templates\\Templates.xsd";
        }

        /// <summary>
        /// Returns an empty string when the element has no Id attribute, as GetAttribute does.
        /// </summary>
        public static string GetId(XmlElement templateNode)
        {
            return templateNode.GetAttribute("Id");
        }

    }
}
