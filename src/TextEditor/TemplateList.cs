/*
 * Keeps an in-memory list of named report templates and mirrors it into an XML element. Load or
 * LoadWithoutOldHtmlBasedTemplates fills the list from the element's children and remembers that
 * element. Add then rewrites the remembered element through the parameterless Save, so a load has
 * to happen before adds are written to XML. Each save raises the static now event, which reaches
 * subscribers of every ReportTemplates instance. Template content passes through
 * XmlHelper.base64Encode on save and XmlHelper.Base64Decode on load, so the two calls must stay
 * paired.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using ZenveNo.XmlTools;
using ZenveNo.UI;
using System.Windows.Forms;
using TextEditor.Properties;
using System.Xml.Linq;

namespace TextEditor
{
    /// <summary>
    /// One named template: its content string and the flag marking it as the default. Names serve
    /// as the lookup key in ReportTemplates.
    /// </summary>
    public class ReportTemplate
    {
        private bool currentTemplate = false;
        private string name = "";
        private string template = "";
        

        public ReportTemplate(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Template
        {
            get { return template; }
            set { template = value; }
        }

        public bool CurrentTemplate
        {
            get { return currentTemplate; }
            set { currentTemplate = value; }
        }
    }

    public class ReportTemplates
    {
        public delegate void Observer();
        /// <summary>
        /// Static, so one subscription hears Save calls from every ReportTemplates instance.
        /// </summary>
        public static event Observer now;
        /// <summary>
        /// Holds templates in insertion order. Add keeps names unique, but Load takes entries as
        /// they are stored.
        /// </summary>
        List<ReportTemplate> templates = new List<ReportTemplate>();
        public ReportTemplates()
        {
        }
        public bool Contains(string name)
        {
            foreach (ReportTemplate rt in templates)
            {
                if (rt.Name == name)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// When the name already exists, only the content is copied into the existing entry, so its
        /// default flag and position stay and the passed object is not stored. Either way the list
        /// is written back through Save().
        /// </summary>
        public void Add(ReportTemplate R)
        {
            if(Contains(R.Name))
            {
                foreach(ReportTemplate Re in templates)
                {
                    if(Re.Name==R.Name)
                    {
                        Re.Template = R.Template;
                        R = Re;
                    }
                }
                Save();
                return;
            }
            templates.Add(R);
            Save();
        }
        /// <summary>
        /// Removes by name without saving, so the XML keeps the entry until the next save.
        /// </summary>
        public bool Remove(string name)
        {
            ReportTemplate t = this.GetTemplate(name);
            if (t == null)
            {
                return false;
            }
            return templates.Remove(t);
        }
        public ReportTemplate GetTemplate(string name)
        {
            foreach (ReportTemplate rt in templates)
            {
                if (rt.Name == name)
                {
                    return rt;
                }
            }
            return null;
        }
        /// <summary>
        /// Same lookup as CurrentTemplate: the first entry flagged as default, or null when none
        /// is.
        /// </summary>
        public ReportTemplate DefaultTemplate
        {
            get
            {
                foreach (ReportTemplate rt in templates)
                {
                    if (rt.CurrentTemplate)
                    {
                        return rt;
                    }
                }
                return null;
            }
            
        }
        public List<ReportTemplate> Templates
        {
            get { return templates; }
        }

        public ReportTemplate CurrentTemplate
        {
            get 
            {
                foreach(ReportTemplate R in templates)
                {
                    if (R.CurrentTemplate == true)
                    {
                     return R;   
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Compares by name, so R need not be a list member. Every entry with that name becomes
        /// default and all others lose the flag. Nothing is saved here.
        /// </summary>
        public void setDefaultTemplate(ReportTemplate R)
        {
            foreach(ReportTemplate Re in this.Templates)
            {
                Re.CurrentTemplate = Re.Name == R.Name;
            }
        }

        /// <summary>
        /// Removes by reference and, like Remove, does not save.
        /// </summary>
        public void deleteTemplate(ReportTemplate R)
        {
            if (templates.Contains(R))
            {
                templates.Remove(R);
            }
        }

        /// <summary>
        /// Element from the last Load, reused by the parameterless Save. It is null until a load
        /// happens.
        /// </summary>
        private XmlElement xmltemplatesElement;

        /// <summary>
        /// Clears the list first, so a load replaces rather than merges. Each child element must
        /// carry Name, IsDefault and Content. IsDefault goes through Boolean.Parse, which accepts
        /// the "true"/"false" that Save writes and throws FormatException on other text.
        /// </summary>
        public bool Load(XmlElement templatesElement)
        {
            xmltemplatesElement = templatesElement;
            XmlNodeList list = XmlHelper.SelectNodes(templatesElement, "*");
            templates.Clear();
            foreach (XmlElement element in list)
            {
                string name = XmlHelper.SelectSingleNode(element, "Name").InnerText;
                ReportTemplate reportTemplate = new ReportTemplate(name);
                reportTemplate.CurrentTemplate = Boolean.Parse(XmlHelper.SelectSingleNode(element, "IsDefault").InnerText);
                reportTemplate.Template = XmlHelper.Base64Decode(XmlHelper.SelectSingleNode(element, "Content").InnerText);
                templates.Add(reportTemplate);
            }

            return true;
        }

        public bool LoadWithoutOldHtmlBasedTemplates(XmlElement templatesElement)
        {
            xmltemplatesElement = templatesElement;
            XmlNodeList list = XmlHelper.SelectNodes(templatesElement, "*");
            
            templates.Clear();
            
            foreach (XmlElement element in list)
            {
                string name = XmlHelper.SelectSingleNode(element, "Name").InnerText;
                ReportTemplate reportTemplate = new ReportTemplate(name);
                reportTemplate.CurrentTemplate = Boolean.Parse(XmlHelper.SelectSingleNode(element, "IsDefault").InnerText);
                reportTemplate.Template = XmlHelper.Base64Decode(XmlHelper.SelectSingleNode(element, "Content").InnerText);
                // Skips entries whose decoded content contains "<html>" in any case. For example,
                // "<HTML><body>..." is dropped while "{\rtf1..." is kept. Skipped entries are not
                // in the list, so the next Save rewrites the element without them.
                if(reportTemplate.Template.ToLower().IndexOf("<html>")==-1)
                   templates.Add(reportTemplate);
            }
            
            return true;
        }
        /// <summary>
        /// Writes to the given element but leaves the remembered element unchanged, so later Add
        /// calls still target the loaded one.
        /// </summary>
        public bool Save(XmlElement templatesElement)
        {
            if (templatesElement != null)
            {
                templatesElement.RemoveAll();
            }

            foreach (ReportTemplate R in templates)
            {
                XmlElement elem = XmlHelper.AddElement(templatesElement, "Template");
                XmlHelper.AddElement(elem, "Name", R.Name);
                // A null content is stored as the encoding of an empty string, so every Template
                // element has a Content child.
                if (R.Template == null)
                {
                    XmlHelper.AddElement(elem, "Content", XmlHelper.base64Encode(string.Empty));
                }
                else
                {
                    XmlHelper.AddElement(elem, "Content", XmlHelper.base64Encode(R.Template));
                }
                // Lowercase, so the text matches what Boolean.Parse reads back in Load.
                XmlHelper.AddElement(elem, "IsDefault", R.CurrentTemplate.ToString().ToLower());
            }

            Notify();
            return true;
        }

        /// <summary>
        /// Clears the remembered element and rewrites one Template child per entry, in list order.
        /// </summary>
        public bool Save()
        {
            if (xmltemplatesElement != null)
            {
                xmltemplatesElement.RemoveAll();
            }

            foreach (ReportTemplate R in templates)
            {
                XmlElement elem = XmlHelper.AddElement(xmltemplatesElement, "Template");
                XmlHelper.AddElement(elem, "Name", R.Name);
                if (R.Template == null)
                {
                    XmlHelper.AddElement(elem, "Content", XmlHelper.base64Encode(string.Empty));
                }
                else
                {
                    XmlHelper.AddElement(elem, "Content", XmlHelper.base64Encode(R.Template));
                }
                XmlHelper.AddElement(elem, "IsDefault", R.CurrentTemplate.ToString().ToLower());
            }

            Notify();
            return true;
        }

        /// <summary>
        /// Invokes the static event only when it has subscribers.
        /// </summary>
        private void Notify()
        {
            if (now != null)
            {
                now();
            }
        }
    }
}
