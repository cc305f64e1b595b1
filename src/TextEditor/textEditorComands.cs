/*
 * Static helpers that drive a WPF RichTextBox editor from its ribbon: filling the font, size and
 * template combo boxes, showing the selection's formatting in those controls, applying formatting,
 * inserting images, and loading or saving the document as RTF. The static fields are shared by
 * every editor in the process. SizeList feeds the size box, currentSize and curentFontFamily
 * remember the last size and family picked at an empty caret, and id numbers inserted image
 * paragraphs. UpdateFontSizeComboBox seeds SizeList on its first call, and SetCurrentSettingsInUi
 * grows it when a selection carries a size not yet listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.IO;
using System.Windows.Media;
using TextEditor.Properties;
using System.Xml;
using ZenveNo.XmlTools;

namespace TextEditor
{
    public class textEditorComands
    {
        /// <summary>
        /// Starts empty. The first UpdateFontSizeComboBox call fills it from the default array, and
        /// SetCurrentSettingsInUi extends it.
        /// </summary>
        static List<double> SizeList = new List<double>();
        public static double currentSize = 0;
        public static string curentFontFamily = "";
        public static int id=0;
        #region Font
        /// <summary>
        /// Lists the font families installed on the machine through System.Drawing; the RichTextBox
        /// argument is not read. The shown text is the last family applied at an empty caret, which
        /// is empty before any.
        /// </summary>
        public static void UpdateFontComboBox(ComboBox c, RichTextBox r) // UPDATES THE FONT COMBOBOX
        {

            c.Items.Clear();
            foreach (System.Drawing.FontFamily oneFontFamily in System.Drawing.FontFamily.Families) // ADDS THE FONTFAMILIES AVAILABLE IN THE PC TO THE COMBOBOX
            {
                c.Items.Add(oneFontFamily.Name);
            }
            c.Text = curentFontFamily; // SETS THE TEXT OF THE COMBOBOX TO THE NAME OF THE CURRENT FONTFAMILY

        }

        #endregion

        #region FontSize
        public static void UpdateFontSizeComboBox(ComboBox c, RichTextBox r) // updates the value of the fonsize combobox
        {
            c.Items.Clear(); // clears all items
            double[] fontsize = { /*Tiny*/3,/*Tiny*/4,/*Tiny*/5,/*Micro*/6,6.5,/*Micro*/7,7.5,/*Micro*/8,8.5,/*Micro*/9,9.5,/*Small*/10,10.5,/*Small*/11,11.5,
                /*Small*/12,12.5,/*Small*/13,13.5,/*Small*/14,15,/*Medium*/16,17,/*Medium*/18,19,/*Medium*/20,22,/*Medium*/24,/*Medium*/26,/*Medium*/28,/*Large*/30,
                /*Large*/32,/*Large*/34,/*Large*/36,/*Huge*/38,/*Huge*/40,/*Huge*/44,/*Huge*/48,/*Huge*/52,/*Enormous*/56,/*Enormous*/60,/*Gigantic*/64,/*Gigantic*/68,
                /*Gigantic*/72,/*Gigantic*/76,/*Gigantic*/80,/*Gigantic*/88,/*Gigantic*/96,/*Gigantic*/104,/*Gigantic*/112,/*Gigantic*/120,/*Gigantic*/128,/*Gigantic*/136,/*Gigantic*/144
            }; // default values
            // The default array is copied only while SizeList is empty, so sizes added later
            // survive and later calls show SizeList instead.
            if (SizeList.Count == 0) //if we dont have any custom Font sizes we will just add the default ones to the combobox.
            {
                foreach (double x in fontsize)
                {
                    double d = x;
                    c.Items.Add(d);
                    SizeList.Add(d);
                }
            }
            else //Else we will add the sorted list of sizes.
            {
                // Re-sorting places added sizes in order. For example, after 23 is added it is
                // listed between 22 and 24.
                SizeList.Sort((x, y) => x.CompareTo(y)); // we will sort the list of sizes, including the custom ones we have added.
                foreach (double x in SizeList) //and then for each item in the size list
                {
                    double d = x;
                    c.Items.Add(d); // we will add it to the combobox.
                }
            }
            // Shows "0" until a size has been applied at an empty caret.
            c.Text = currentSize.ToString(); // shows the value of the size in the combobox.

        }

        #endregion

        #region Template
        /// <summary>
        /// Index 0 is always the no-template entry, so template names start at index 1. When Report
        /// is non-empty, each template flagged as default replaces the document content, so with
        /// several flagged the last one wins. The box still ends on the no-template entry.
        /// </summary>
        public static void UpdateTemplateCombobox(ReportTemplates templateList, ComboBox c, string Report, RichTextBox r)
        {
            c.Items.Clear();
            c.Items.Add(TextEditor.Properties.Resources.textNoTemplate);
            foreach (ReportTemplate R in templateList.Templates)
            {
                c.Items.Add(R.Name);
                if ((R.CurrentTemplate == true) && Report != "")
                {
                    LoadReport(r, R.Template);
                }
            }
            c.SelectedIndex = 0;
        }

        public static void UpdateTemplateCombobox(ReportTemplates templateList, ComboBox c)
        {
            c.Items.Clear();
            c.Items.Add(TextEditor.Properties.Resources.textNoTemplate);
            foreach (ReportTemplate R in templateList.Templates)
            {
                c.Items.Add(R.Name);
            }
            c.SelectedIndex = 0;

        }
        #endregion

        #region ribbon

        #region Getters
        /// <summary>
        /// Mirrors the selection's formatting into the ribbon controls. Any exception is swallowed,
        /// which can leave the controls partly updated.
        /// </summary>
        public static void SetCurrentSettingsInUi(RichTextBox r, ComboBox font, ComboBox size, System.Windows.Controls.Primitives.ToggleButton bold, System.Windows.Controls.Primitives.ToggleButton italic, System.Windows.Controls.Primitives.ToggleButton underlined)
        {
            // Get current values for selected text
            try
            {
                // For a selection with mixed values, GetPropertyValue returns
                // DependencyProperty.UnsetValue, whose text is neither a family name nor a number.
                // The font box is then cleared and the size is not added to SizeList.
                var fontFamilyVal = r.Selection.GetPropertyValue(TextElement.FontFamilyProperty).ToString();
                var fontsizeVal = r.Selection.GetPropertyValue(TextElement.FontSizeProperty).ToString();

                if (font.Items.Contains(fontFamilyVal))
                {
                    font.Text = fontFamilyVal;
                }
                else
                {
                    font.Text = "";
                }

                // A new numeric size, for example 23, is added and the size box is rebuilt sorted,
                // so the text set next matches a listed item.
                if (IsNumber(fontsizeVal) && (SizeList.Contains(Convert.ToDouble(fontsizeVal)) == false))
                {
                    SizeList.Add(Convert.ToDouble(fontsizeVal));
                    UpdateFontSizeComboBox(size, r);
                }

                size.Text = fontsizeVal.ToString();
                bold.IsChecked = CheckedState(r, TextElement.FontWeightProperty, FontWeights.Bold);
                italic.IsChecked = CheckedState(r, TextElement.FontStyleProperty, FontStyles.Italic);
                underlined.IsChecked = CheckedState(r, Inline.TextDecorationsProperty, TextDecorations.Underline);
            }
            catch { }
        }

        /// <summary>
        /// Mixed or unset values never equal the expected value, so the toggle shows unchecked.
        /// </summary>
        static bool CheckedState(RichTextBox r, DependencyProperty formattingProperty, object expectedValue)
        {
            var obj = r.Selection.GetPropertyValue(formattingProperty);
            return obj.Equals(expectedValue);
        }
        #endregion

        #region image

        /// <summary>
        /// Appends the image in its own paragraph at the end of the document, not at the caret.
        /// Names come from the shared counter, for example ID0 then ID1, so they stay distinct
        /// across editors in the process.
        /// </summary>
        public static void InsertImage(RichTextBox r, System.Windows.Controls.Image image)
        {
            Paragraph newP = new Paragraph();
            newP.Inlines.Add(image);
            newP.Name = "ID"+id++;
            r.Document.Blocks.Add(newP);
        }
        #endregion

        #region Formatting
        /// <summary>
        /// A null value is ignored. The value is applied to the selection first; an empty selection
        /// then needs the extra handling below so the next typed text carries the size and family.
        /// </summary>
        public static void ApplyPropertyValueToSelectedText(RichTextBox r, DependencyProperty formattingProperty, object value)
        {

            if (value == null)
                return;
            r.Selection.ApplyPropertyValue(formattingProperty, value);
            r.Focus();
            if (r.Selection != null)
            {
                #region empty
                if (r.Selection.IsEmpty)
                {
                    // The caret is outside any paragraph, so a new paragraph holding both the
                    // chosen value and the remembered other value is appended.
                    if (r.Selection.Start.Paragraph == null)
                    {
                        Paragraph block = new Paragraph();

                        // Size and family are always set together, taking the missing one from the
                        // static fields, and the chosen one is remembered for the next call.
                        if (formattingProperty == TextElement.FontSizeProperty)
                        {
                            block.FontSize = Convert.ToDouble(value);
                            block.FontFamily = new FontFamily(textEditorComands.curentFontFamily);
                            textEditorComands.currentSize = Convert.ToDouble(value);
                        }

                        if (formattingProperty == TextElement.FontFamilyProperty)
                        {
                            block.FontFamily = new FontFamily(value.ToString());
                            block.FontSize = Convert.ToDouble(currentSize);

                            textEditorComands.curentFontFamily = value.ToString();
                        }

                        r.Document.Blocks.Add(block);
                    }
                    else
                    {
                        var curCaret = r.CaretPosition;
                        // Picks the block whose content strictly surrounds the caret. At a block's
                        // exact start or end, or outside all blocks, nothing matches and no run is
                        // added.
                        var block = r.Document.Blocks
                                        .Where(x => x.ContentStart.CompareTo(curCaret) == -1 &&
                                                    x.ContentEnd.CompareTo(curCaret) == 1)
                                        .FirstOrDefault();

                        if (block is Paragraph)
                        {
                            Paragraph p = (block as Paragraph);
                            // An empty run carrying both font values is appended at the end of the
                            // paragraph, and the caret is moved into it so typing uses them.
                            Run run = new Run();
                            if (formattingProperty == TextElement.FontSizeProperty)
                            {
                                run.FontSize = Convert.ToDouble(value);
                                run.FontFamily = new FontFamily(textEditorComands.curentFontFamily);
                                textEditorComands.currentSize = Convert.ToDouble(value);
                            }

                            if (formattingProperty == TextElement.FontFamilyProperty)
                            {
                                run.FontFamily = new FontFamily(value.ToString());
                                run.FontSize = Convert.ToDouble(currentSize);
                                textEditorComands.curentFontFamily = value.ToString();
                            }

                            p.Inlines.Add(run);
                            r.CaretPosition = run.ElementStart;


                        }
                    }


                }
                #endregion
                else
                {

                    // The selection is non-empty, so the value is applied over its whole range.
                    var selection = new TextRange(r.Selection.Start, r.Selection.End);
                    selection.ApplyPropertyValue(formattingProperty, value);
                }
            }
            r.Focus();
        }
        #endregion

        #endregion
        #region Templates
        /// <summary>
        /// An empty selection or a No answer leaves the document unchanged. The no-template entry
        /// passes empty data, which LoadFromString ignores, so the current content stays.
        /// </summary>
        public static void ChangeTemplate(RichTextBox r, string SelectedItem, ReportTemplates TemplateList)
        {
            if (SelectedItem != "" && ZenveNo.UI.MessageBox.Show(TextEditor.Properties.Resources.textConfirm_InsertTemplate, TextEditor.Properties.Resources.textWarning, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                if (SelectedItem == TextEditor.Properties.Resources.textNoTemplate)
                {
                    LoadReport(r, "");
                }
                else
                {
                    LoadReport(r, TemplateList.GetTemplate(SelectedItem).Template);
                }
            }
        }
        /// <summary>
        /// Converts with the current culture, and any conversion exception counts as not a number.
        /// </summary>
        private static Boolean IsNumber(String X)
        {

            bool isValid = false;
            try
            {
                double type = Convert.ToDouble(X);
                isValid = true;
            }
            catch
            { }
            return isValid;
        }

        #endregion
        #region core

        /// <summary>
        /// Replaces the whole document content with the given RTF text.
        /// </summary>
        public static void LoadReport(RichTextBox r, string data)
        {
            LoadFromString(r, data);
        }

        private static void LoadFromString(RichTextBox r, string data)
        {
            // Empty data is ignored, leaving the document as it was.
            if (data != "")
            {
                TextRange range = new TextRange(r.Document.ContentStart, r.Document.ContentEnd);
            
                var stream = GetMemoryStreamFromString(data);
            
                range.Load(stream, DataFormats.Rtf);
            }
        }

        /// <summary>
        /// Does the same whole-document replacement as LoadFromString, but reads XAML and has no
        /// empty-data check.
        /// </summary>
        private static void LoadFromXaml(RichTextBox r, string data)
        {
            TextRange range = new TextRange(r.Document.ContentStart, r.Document.ContentEnd);
            var stream = GetMemoryStreamFromString(data);
            range.Load(stream, DataFormats.Xaml);
        }

        public static string SaveToString(RichTextBox r)
        {
            TextRange range = new TextRange(r.Document.ContentStart,r.Document.ContentEnd);
            MemoryStream stream = new MemoryStream();
            range.Save(stream, DataFormats.Rtf);
            // Converts the RTF bytes back to a string with the system default encoding.
            return System.Text.Encoding.Default.GetString(stream.ToArray());
        }

        /// <summary>
        /// Returns null for null or empty input. The text is written with StreamWriter's default
        /// UTF-8 encoding, then flushed so the buffered characters reach the stream, and rewound so
        /// Load reads from the start. The writer is left open because disposing it would close the
        /// stream.
        /// </summary>
        static MemoryStream GetMemoryStreamFromString(string s)
        {
            if (s == null || s.Length == 0)
                return null;
            MemoryStream target = new MemoryStream();
            var writer = new StreamWriter(target);
            writer.Write(s);
            writer.Flush();
            target.Position = 0;
            return target;
        }
        #endregion

    }
}
