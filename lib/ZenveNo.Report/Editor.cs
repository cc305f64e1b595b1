using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.Report
{
    /// <summary>
    /// The text editor of comments and reports: a multi-line text box whose text is the document.
    /// While Closing is set the editor takes no input.
    /// </summary>
    public class Editor : UserControl
    {
        private readonly System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox();
        private FontSize fontSize = FontSize.Small;
        private bool closing;

        public Editor()
        {
            textBox.Multiline = true;
            textBox.ScrollBars = ScrollBars.Vertical;
            textBox.Dock = DockStyle.Fill;
            textBox.TextChanged += (s, e) => DataChanged = true;
            Controls.Add(textBox);
        }

        /// <summary>
        /// The document: the text in the editor.
        /// </summary>
        public string DocumentText
        {
            get { return textBox.Text; }
            set
            {
                textBox.Text = value ?? string.Empty;
                DataChanged = false;
            }
        }

        /// <summary>
        /// The body of the document as HTML; null when none was given.
        /// </summary>
        public string BodyHtml { get; set; }

        /// <summary>
        /// The body of the document as plain text; null when none was given.
        /// </summary>
        public string BodyText { get; set; }

        public bool CanSave { get; set; }

        public bool CanLoadTemplate { get; set; }

        /// <summary>
        /// The text changed since it was last set.
        /// </summary>
        public bool DataChanged { get; set; }

        /// <summary>
        /// The editor is being closed; it takes no input meanwhile.
        /// </summary>
        public bool Closing
        {
            get { return closing; }
            set
            {
                closing = value;
                textBox.ReadOnly = value;
            }
        }

        public Color EditorBackColor
        {
            get { return textBox.BackColor; }
            set { textBox.BackColor = value; }
        }

        public Color EditorForeColor
        {
            get { return textBox.ForeColor; }
            set { textBox.ForeColor = value; }
        }

        public FontSize FontSize
        {
            get { return fontSize; }
            set
            {
                fontSize = value;
                textBox.Font = new Font(textBox.Font.FontFamily, 8.25f);
            }
        }

        /// <summary>
        /// Empties the document.
        /// </summary>
        public void Clear()
        {
            DocumentText = string.Empty;
        }
    }
}
