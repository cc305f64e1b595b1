/*
 * Acts as the print wizard's entry object, reachable from other application domains. Callers set
 * the database, session data and a template id, then call Print with a mode, or PrintToFile. Print
 * waits for the printer settings and checks that a printer is installed. It then prints the
 * template through PagePrint in preview, through a print dialog or silently, or opens a
 * TemplateSelector. PrintToFile hands the template to the PrintToFile helper, which writes a PDF.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.DatabaseInterface;
using ZenveNo.Data.DataConverter;
using ZenveNo.Logic.Tools;
using ZenveNo.PrintWizard.DataBase;
using ZenveNo.PrintWizard.Logic;
using ZenveNo.UI;
using ZenveNo.XmlTools;
using ZALNERO.Database.TemporaryDatabase;
using MessageBox = ZenveNo.UI.MessageBox;
using Resources = ZenveNo.PrintWizard.Properties.Resources;
using Settings = ZenveNo.PrintWizard.Properties.Settings;

namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// Calls from another application domain reach this single instance through a proxy.
    /// </summary>
    public class PrintManager : MarshalByRefObject, IPrintWizard
    {
        #region Fileds

        private readonly Splash splash;
        private string templateId;
        private ISession[] sessionData;
        private IDatabase database;

        private bool readonlyMode;
        private PrintToFile printToFile;

        #endregion

        #region Constructor

        /// <summary>
        /// When UpgradeRequired is still true, user settings are copied once from the previous
        /// application version and the flag is saved as false. PagePrint is initialized here,
        /// before anything prints.
        /// </summary>
        public PrintManager()
        {
            splash = new Splash(null, Resources.GeneratePrint);
            templateId = "";
            if(Settings.Default.UpgradeRequired)
            {
                Settings.Default.Upgrade();
                Settings.Default.UpgradeRequired = false;
                Settings.Default.Save();
                Settings.Default.Reload();
            }
            PagePrint.Initialize();
            printToFile = new PrintToFile(this);

            AppDomain.CurrentDomain.DomainUnload += DomainUnload;
        }
        public PrintManager(IDatabase database)
            : this()
        {
            this.database = database;
        }


        #endregion

        /// <summary>
        /// A null lease means the remote object never expires while its domain lives.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        #region IPrintWizard

        public IDatabase Database
        {
            get { return database; }
            set { database = value; }
        }


        /// <summary>
        /// typeId 0, 1 or 2 selects the initializer, and any other value throws ArgumentException;
        /// type 1 receives the current database, so that must be set first.
        /// </summary>
        public void SetDatabase(int typeId, object main)
        {
            IDatabaseInitializer initializer;
            switch (typeId)
            {
                case 0: initializer = new StandaloneInitializer(); break;
                case 1: initializer = new MiaInitializer(database); break;
                case 2: initializer = new NoahInitializer(); break;
                default: throw new ArgumentException();
            }

            initializer.Init(main);
            database = initializer.Database;
        }

        /// <summary>
        /// Each string must be an XML document whose root has a Session child. ProtocolName and
        /// Platform default to empty, and Module defaults to Undefined and is matched
        /// case-insensitively against ModuleId. Sessions are collected first and assigned at the
        /// end, so one failing string leaves the previous data in place.
        /// </summary>
        public string[] CurrentSessionsList
        {
            set
            {
				List<ISession> sessionNames = new List<ISession>();
                foreach (var item in value)
                {
                    XmlDocument currSessStr = new XmlDocument();
                    currSessStr.LoadXml(item);
                    XmlElement currSess = XmlHelper.SelectSingleNode(currSessStr.DocumentElement, "Session");
                    string name = XmlHelper.ReadValue(currSess, "ProtocolName", "");
                    string module = XmlHelper.ReadValue(currSess, "Module", "Undefined");
                    string platform = XmlHelper.ReadValue(currSess, "Platform", "");
                    var moduleId = (ModuleId)Enum.Parse(typeof(ModuleId), module, true);
                    DateTime time = XmlConvert.ToDateTime(XmlHelper.SelectSingleNode(currSess, "Created").InnerText, XmlDateTimeSerializationMode.Local);

					ISession iSess = new Session(name, moduleId, time, platform);
					SessionTool.Convert(currSessStr, iSess);
					sessionNames.Add(iSess);
                }
                sessionData = sessionNames.ToArray();
            }
        }

		/// <summary>
		/// Lista iSession data iz PrintProperties objekta
		/// </summary>
		public ISession[] CurrentISessionsList
		{
			get
			{
				return sessionData;
			}
			set
			{
				sessionData = value;			
			}
		}

        /// <summary>
        /// The three printing modes go to the private Print with the current templateId; any mode
        /// other than those and SelectTemplate opens the selector for printing.
        /// </summary>
        public void Print(PrintMode mode)
        {
            // The printers are read once PagePrint's settings thread (started with this manager)
            // is done: Mono's list of installed printers breaks when two threads fill it at once.
            PagePrint.settingsReady.WaitOne(20000, false);
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                MessageBox.Show(Resources.NoInstalledPrintersFound);
                return;
            }
            switch (mode)
            {
                case PrintMode.SilentPrint: Print(PrintMode.SilentPrint, templateId); break;
                case PrintMode.Printer: Print(PrintMode.Printer, templateId); break;
                case PrintMode.PrintPreview: Print(PrintMode.PrintPreview, templateId); break;
                case PrintMode.SelectTemplate: SelectTemplate(); break;
                default: PrintLayout(); break;
            }
        }

        public string TemplateId
        {
            get { return templateId; }
            set { templateId = value; }
        }


        public bool AddTemplate(string template)
        {
            return Data.TemplateManager.SaveTemplate(template);
        }

        /// <summary>
        /// Returns null for an unknown id. Otherwise a deep copy of the stored node is placed in a
        /// fresh document for the configured TemplateVersion; ImportNode is needed because a node
        /// cannot be appended to another document directly.
        /// </summary>
        public string GetTemplate(string id)
        {
            XmlNode templateNode = Data.TemplateManager.LoadTemplate(id);
            if (templateNode == null) return null;
            XmlDocument document = Data.TemplateManager.CreateTemplate(Settings.Default.TemplateVersion);
            XmlNode node = document.ImportNode(templateNode, true);
            if (document.DocumentElement != null) document.DocumentElement.AppendChild(node);
            return document.OuterXml;
        }

        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Category("Behavior")]
        public bool ReadonlyMode
        {
            get { return readonlyMode; }
            set { readonlyMode = value; }
        }

        #endregion

        #region IStdInterface

        /// <summary>
        /// Returns null for every interface type.
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            return null;
        }

        #endregion

        #region Privte metods
        private void PrintLayout()
        {
            ShowTemplateSelector();
        }


        private void ShowTemplateSelector()
        {
            var selector = new TemplateSelector(this, TemplateSelector.DialogMode.Print) { ReadonlyMode = readonlyMode };
            selector.ShowDialog();
        }

        /// <summary>
        /// If no template is stored under templateId, the selector opens instead. Preview keeps the
        /// splash up until the dialog closes, while Printer mode closes it before asking for a
        /// printer.
        /// </summary>
        private void Print(PrintMode printMode, string id)
        {
            if (Data.TemplateManager.LoadTemplate(templateId) != null)
            {
                splash.Show();
                var template = new Template();
                template.Load(new PageElementFactory(this), id);
                using (var print = new PagePrint(template.Pages, printMode, splash))
                {
                    switch (printMode)
                    {
                        case PrintMode.PrintPreview:
                            using (var printPreviewDialog = new PrintPreviewDialog())
                            {
                                printPreviewDialog.Document = print;
                                printPreviewDialog.WindowState = FormWindowState.Maximized;
                                printPreviewDialog.ShowInTaskbar = true;
                                printPreviewDialog.TopMost = true;
                                printPreviewDialog.ShowDialog();
                            }
                            break;
                        case PrintMode.Printer:
                            splash.Close();
                            using (PrintDialog printDialog = new PrintDialog())
                            {
                                printDialog.Document = print;
                                if (printDialog.ShowDialog() == DialogResult.OK)
                                {
                                    // The chosen printer is copied onto the document before
                                    // printing.
                                    printDialog.Document.PrinterSettings = printDialog.PrinterSettings;
                                    printDialog.Document.Print();
                                }
                            }
                            break;
                        case PrintMode.SilentPrint:
                            // Silent printing never shows the dialog; it takes the dialog's
                            // PrinterSettings and prints at once.
                            using (PrintDialog printDialog = new PrintDialog {Document = print})
                            {
                                printDialog.Document.PrinterSettings = printDialog.PrinterSettings;
                                printDialog.Document.Print();
                            }
                            break;
                    }
                }
            }
            else
                using (var selector = new TemplateSelector(this, TemplateSelector.DialogMode.Print) { ReadonlyMode = readonlyMode })
                {
                    selector.ShowDialog();
                }
            // Reached after every branch that completes, so the splash is closed after the
            // selector path too.
            splash.Close();
        }


        /// <summary>
        /// PrintToFile treats Cancel as abort.
        /// </summary>
        private DialogResult SelectTemplate()
        {
            var selector = new TemplateSelector(this, TemplateSelector.DialogMode.Select) { ReadonlyMode = readonlyMode };
            return selector.ShowDialog();
        }

        /// <summary>
        /// Shows the first 100 characters of the current template's XML, and nothing when the id
        /// matches no template.
        /// </summary>
        private void Export()
        {
            string xml = GetTemplate(templateId);
            if (xml != null)
            {
                MessageBox.Show(xml.Substring(0,100));
            }
        }

        /// <summary>
        /// The whole file is read as text and stored through AddTemplate, whose result is ignored.
        /// </summary>
        private void Import()
        {
            OpenFileDialog open = new OpenFileDialog
            {
                Multiselect = false,
                DefaultExt = "xml",
                Filter = string.Format(CultureInfo.CurrentCulture, @"{0}(*.xml)|*.xml|{1}|*.*", Resources.XmlFiles,
                                Resources.AllFiles)
            };
            if (open.ShowDialog() == DialogResult.OK)
            {
                System.IO.TextReader reader = System.IO.File.OpenText(open.FileName);
                string xml = reader.ReadToEnd();
                AddTemplate(xml);
            }
        }

        #endregion

        /// <summary>
        /// Being static, the handler keeps no reference to the manager; it runs AutoDispose.Cleanup
        /// when the domain unloads.
        /// </summary>
        private static void DomainUnload(object sender, EventArgs e)
        {
            AutoDispose.Cleanup();
        }


        /// <summary>
        /// The selector is shown only when the stored template is missing; cancelling it returns an
        /// empty string, and otherwise DoPrintToFile's result is returned.
        /// </summary>
        public string PrintToFile(string path, string filename, FileType type, bool isbeta)
        {
            if (Data.TemplateManager.LoadTemplate(templateId) == null && SelectTemplate() == DialogResult.Cancel)
            {
                return "";
            }
            return printToFile.DoPrintToFile(path, filename, type, templateId, isbeta);
        }
    }
}
