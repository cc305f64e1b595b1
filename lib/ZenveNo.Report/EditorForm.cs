using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.UI;

namespace ZenveNo.Report
{
    /// <summary>
    /// The editor of an HTML report: the report's HTML is edited as text. OK keeps the edited
    /// report, Cancel the report as it was; a read-only report cannot be changed.
    /// </summary>
    public class EditorForm : GradientForm
    {
        private readonly string originalReport;
        private readonly System.Windows.Forms.TextBox textBoxReport;
        private readonly ZenveNo.UI.Button buttonOk;
        private readonly ZenveNo.UI.Button buttonCancel;

        /// <param name="templates">The report templates; HTML reports use none.</param>
        /// <param name="report">The report's HTML.</param>
        /// <param name="readOnly">The report cannot be changed.</param>
        /// <param name="lockTemplates">Templates cannot be applied.</param>
        public EditorForm(XmlElement templates, string report, bool readOnly, bool lockTemplates)
        {
            originalReport = report ?? string.Empty;
            Report = originalReport;

            Text = "Report";
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;

            textBoxReport = new System.Windows.Forms.TextBox
            {
                Multiline = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                ReadOnly = readOnly,
                Text = originalReport,
                Location = new Point(12, 12),
                Size = new Size(600, 380),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
            };
            buttonOk = new ZenveNo.UI.Button
            {
                Text = "OK",
                Size = new Size(90, 30),
                Location = new Point(424, 404),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                DialogResult = DialogResult.OK,
                Enabled = !readOnly,
            };
            buttonCancel = new ZenveNo.UI.Button
            {
                Text = "Cancel",
                Size = new Size(90, 30),
                Location = new Point(522, 404),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                DialogResult = DialogResult.Cancel,
            };
            buttonOk.Click += (sender, e) => Report = textBoxReport.Text;

            Controls.Add(textBoxReport);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// The report after editing.
        /// </summary>
        public string Report { get; private set; }
    }
}
