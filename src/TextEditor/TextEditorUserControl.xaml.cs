/*
 * Hosts a rich text box with a toolbar for font, size, image import and report templates, and
 * loads either report text or a template's text into it through the shared textEditorComands
 * helpers. The Initialize flag stays true while code fills or sets the toolbar combo boxes, so
 * their selection handlers skip those programmatic changes and only apply user choices. Selection
 * changes in the text box raise the static Now event, and text changes raise the per-instance
 * NotifyParent event. A ReportTemplates.now notification reloads the template combo box and
 * restores the remembered template name from its Tag.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ZenveNo.UI;
using RichTextBox = System.Windows.Controls.RichTextBox;
using TextEditor.Properties;

namespace TextEditor
{
    public partial class TextEditorUserControl : UserControl
    {
        public delegate void TemplateSelectionChanged();
        public delegate void TextWindowChanged();
        public delegate void FormCall(ReportTemplates R);
        public event TemplateSelectionChanged TemplateSelectionChangedEvent;
        /// <summary>
        /// Static, so its subscribers are notified by a selection change in any instance of this
        /// control.
        /// </summary>
        public static event TextWindowChanged Now;
        public event TextWindowChanged NotifyParent;
        private ReportTemplates TemplateList = new ReportTemplates();
        /// <summary>
        /// Checked by the combo box selection handlers, which do nothing while it is true.
        /// </summary>
        private Boolean Initialize = false;
        public RichTextBox MainTextWindow
        {
            get { return TextWindow; }
            set { TextWindow = value; }
        }
        private FormCall showTemplateEditor;
        public System.Windows.Controls.ComboBox TemplateComboBox
        {
            get { return comboBoxTemplates; }
        }
        public TextEditorUserControl(bool TemplateEditor, FormCall f)
        {
            InitializeComponent();
            TextWindow.SetValue(Block.LineHeightProperty, 0.01);
            StartUpUI(TemplateEditor);
            showTemplateEditor = f;
            // The template list is rebuilt whenever ReportTemplates raises now.
            ReportTemplates.now += UpdateTemplateComboBox;
            // Selection changes are routed to TextWindow_LayoutUpdated, which raises the static
            // Now event.
            TextWindow.SelectionChanged += TextWindow_LayoutUpdated;
            TextWindow.TextChanged += DataChanged;
        }

        public string GetReport()
        {
            return textEditorComands.SaveToString(TextWindow);
        }

        public void TextWindow_LayoutUpdated(object sender, object e)
        {
            if (Now != null)
                Now();

        }

        private void DataChanged(object O1, object O2)
        {

            if (NotifyParent != null)
                NotifyParent();
        }

        /// <summary>
        /// Loads the report, or the default template's text when the report is empty. For example,
        /// with Report "" and a default template named "Standard", the Standard text is loaded and
        /// the combo box shows and remembers "Standard". Read-only mode hides the whole toolbar.
        /// </summary>
        public void LoadReport(string Report, bool ReadOnly, ReportTemplates templateList)
        {
            TemplateList = templateList;
            TextWindow.IsReadOnly = ReadOnly;
            // The default is read from the newly assigned list before the combo box is refreshed.
            ReportTemplate R = TemplateList.DefaultTemplate;
            if (ReadOnly)
                toolBar1.Visibility = Visibility.Hidden;
            else
            {
                toolBar1.Visibility = Visibility.Visible;
                Initialize = true;
                // Initialize keeps the refill from triggering comboBoxTemplates_SelectionChanged
                // and switching templates.
                textEditorComands.UpdateTemplateCombobox(TemplateList, comboBoxTemplates, Report,TextWindow);
                Initialize = false;
            }
            if (R != null && Report == "")
            {
                Initialize = true;
                TextWindow.SetValue(Block.LineHeightProperty, 0.01);
                textEditorComands.LoadReport(TextWindow, R.Template);
                // Tag keeps the chosen name so UpdateTemplateComboBox can restore the displayed
                // text after a reload.
                comboBoxTemplates.Tag = comboBoxTemplates.Text = R.Name;
                Initialize = false;
            }
            else
            {
                if (Report == "")
                    TextWindow.SetValue(Block.LineHeightProperty, 0.01);
                textEditorComands.LoadReport(TextWindow, Report);
            }
            TextWindow.Focus();
        }

        /// <summary>
        /// Unlike the overload above, this one leaves TemplateList and the template combo box
        /// untouched.
        /// </summary>
        public void LoadReport(string Report, bool ReadOnly)
        {
            TextWindow.IsReadOnly = ReadOnly;
            if (ReadOnly)
                toolBar1.Visibility = Visibility.Hidden;
            else
                toolBar1.Visibility = Visibility.Visible;
            textEditorComands.LoadReport(TextWindow, Report);
            TextWindow.Focus();
        }


        public void ClearReportWindow()
        {
            TextWindow.Document.Blocks.Clear();
            TextWindow.Focus();
        }

        /// <summary>
        /// Sets the defaults Tahoma and 11 in textEditorComands, fills the font and size lists, and
        /// syncs the toolbar to the text box. When TemplateEditor is true, the template button and
        /// combo box are hidden.
        /// </summary>
        private void StartUpUI(bool TemplateEditor)
        {
            Initialize = true;
            textEditorComands.currentSize = 11d;
            textEditorComands.curentFontFamily = "Tahoma";
            textEditorComands.UpdateFontComboBox(comboBoxfont, TextWindow);
            textEditorComands.UpdateFontSizeComboBox(comboBoxtextSize, TextWindow);
            UpdateToolBarSettings(null, null);
            Initialize = false;
            comboBoxfont.Text = textEditorComands.curentFontFamily;
            comboBoxtextSize.Text = textEditorComands.currentSize.ToString();
            if (TemplateEditor)
            {
                btTemplateEditor.Visibility = Visibility.Hidden;
                comboBoxTemplates.Visibility = Visibility.Hidden;
            }
            TextWindow.Focus();
        }

        /// <summary>
        /// Rebuilds the list from TemplateList and shows the name kept in Tag, if any.
        /// </summary>
        private void UpdateTemplateComboBox()
        {
            Initialize = true;
            textEditorComands.UpdateTemplateCombobox(TemplateList, comboBoxTemplates);
            if (comboBoxTemplates.Tag != null)
                comboBoxTemplates.Text = comboBoxTemplates.Tag.ToString();
            Initialize = false;
        }

        /// <summary>
        /// Copies the formatting from the text box into the combo boxes and the bold, italic and
        /// underline buttons. Initialize stops the combo handlers from reapplying those values to
        /// the text.
        /// </summary>
        private void UpdateToolBarSettings(object sender, object e)
        {
            Initialize = true;
            textEditorComands.SetCurrentSettingsInUi(TextWindow, comboBoxfont, comboBoxtextSize, btBold, btItalic, btUnderline);
            Initialize = false;
        }

        private void importImage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Window2 w2 = new Window2(TextWindow);
                w2.ShowDialog();
            }
            catch
            {

            }
        }

        private void comboBoxtextSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
            // AddedItems[0] throws when nothing was added; the empty catch discards that.
            if (!Initialize)
                textEditorComands.ApplyPropertyValueToSelectedText(TextWindow, Inline.FontSizeProperty, e.AddedItems[0]);
            }
            catch {
            }
        }

        private void comboBoxfont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!Initialize)
                    textEditorComands.ApplyPropertyValueToSelectedText(TextWindow, Inline.FontFamilyProperty, e.AddedItems[0]);
            }
            catch
            {

            }
        }

        private void comboBoxTemplates_SelectionChanged(object sender, object O2)
        {
            // Skips programmatic refills and a cleared selection.
            if (!Initialize && comboBoxTemplates.SelectedItem != null)
            {
                textEditorComands.ChangeTemplate(TextWindow, comboBoxTemplates.SelectedItem.ToString(), TemplateList);
                // Remembered so the name survives a later refresh of the template list.
                comboBoxTemplates.Tag = comboBoxTemplates.SelectedItem.ToString();
                if (TemplateSelectionChangedEvent != null)
                    TemplateSelectionChangedEvent();
            }

        }

        private void btTemplateEditor_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current template list to the callback given to the constructor.
            showTemplateEditor(TemplateList);
        }

        /// <summary>
        /// Returns a separate copy of the content: the whole range is saved as XAML to memory and
        /// loaded into a new FlowDocument, leaving the text box's own document in place.
        /// </summary>
        public FlowDocument GetFlowDocument()
        {
            TextRange tr = new TextRange(TextWindow.Document.ContentStart, TextWindow.Document.ContentEnd);
            MemoryStream stream = new MemoryStream();
            tr.Save(stream, System.Windows.DataFormats.Xaml);
            stream.Position = 0;
            FlowDocument doc = new FlowDocument();
            TextRange textRange2 = new TextRange(doc.ContentStart, doc.ContentEnd);
            textRange2.Load(stream, System.Windows.DataFormats.Xaml);
            return doc;
        }
    }
}
