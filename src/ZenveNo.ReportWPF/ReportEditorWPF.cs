using System;
using System.Windows.Forms;
using System.Xml;

using TextEditor;

namespace ZenveNo.ReportWPF
{
    /// <summary>
    /// The report editor behind the modules' Report buttons: the WPF text editor (TextEditor) in a
    /// form, with the module's report templates (the templates element of its settings document)
    /// to start a report from and to edit in TemplateEditorWPF. The report is RTF text; GetReport
    /// gives the edited report once the form is closed.
    /// </summary>
    public class ReportEditorWPF : Form
    {
        private readonly ReportTemplates reportTemplates = new ReportTemplates();
        private readonly TextEditorUserControl editor;
        private System.Windows.Forms.Integration.ElementHost elementHost1;

        /// <summary>
        /// An empty report starts from the default template; templates written with the old HTML
        /// editor are left out.
        /// </summary>
        public ReportEditorWPF(XmlElement templatesElement, string report, bool readOnly)
        {
            InitializeComponent();

            reportTemplates.LoadWithoutOldHtmlBasedTemplates(templatesElement);

            editor = new TextEditorUserControl(false, ShowTemplateEditor);
            elementHost1.Child = editor;
            editor.LoadReport(report, readOnly, reportTemplates);

            Text = readOnly ? TextEditor.Properties.Resources.textReportEditorReadOnly : TextEditor.Properties.Resources.textReportEditor;
        }

        /// <summary>
        /// The report as the editor holds it (RTF).
        /// </summary>
        public string GetReport()
        {
            return editor.GetReport();
        }

        /// <summary>
        /// The editor's template button: the templates are edited, and saved into the templates
        /// element, in the template editor.
        /// </summary>
        private void ShowTemplateEditor(ReportTemplates templates)
        {
            using (TemplateEditorWPF templateEditor = new TemplateEditorWPF(templates))
            {
                templateEditor.ShowDialog(this);
            }
        }

        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(784, 561);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Child = null;
            // 
            // ReportEditorWPF
            // 
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.elementHost1);
            this.Name = "ReportEditorWPF";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
