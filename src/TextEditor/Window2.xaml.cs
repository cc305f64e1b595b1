/*
 * Opens a file dialog as soon as it is constructed and inserts the chosen picture into the target
 * rich text box; a slider then scales the inserted image relative to its loaded size. Cancelling,
 * or choosing a path that does not exist, closes the window, and a load failure shows a warning
 * before closing.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using ZenveNo.UI;
using RichTextBox = System.Windows.Controls.RichTextBox;
using TextEditor.Properties;

namespace TextEditor
{
    /// <summary>
    /// Interaction logic for Window2.xaml
    /// </summary>
    public partial class Window2 : Window
    {
        /// <summary>
        /// Static fields, so every instance shares the target box and the last loaded size.
        /// </summary>
        private static double BaseWidth = 0;
        private static double BaseHeight = 0;
        private static RichTextBox Target;
        Image CurrentImage = new Image();

        public Window2(RichTextBox R)
        {
            InitializeComponent();
            Target = R;
            Button_Click(null, null);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.ShowDialog();
                if (File.Exists(dlg.FileName))
                {
                    System.Windows.Media.Imaging.BitmapImage source = new System.Windows.Media.Imaging.BitmapImage(new Uri(dlg.FileName));
                    CurrentImage.Source = source;
                    // Only Width is set on the image; the height is just recorded as the base for
                    // scaling.
                    BaseWidth = CurrentImage.Width = source.Width;
                    BaseHeight =  source.Height;
                    labelImageUrl.Content = dlg.FileName;
                    textEditorComands.InsertImage(Target, CurrentImage);
                }
                else
                    CloseWindow(sender, e);
            }
            catch
            {
                ZenveNo.UI.MessageBox.Show(Properties.Resources.KEYWORD_NOT_A_VALID_PICTURE, Properties.Resources.textWarning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                CloseWindow(sender, e);
            }

        }

        private void slider1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value is a percentage added to the base size. For example, a 200-wide
            // image becomes 300 at 50 and 100 at -50.
            CurrentImage.Width = BaseWidth + BaseWidth * slider1.Value / 100;
            CurrentImage.Height = BaseHeight + BaseHeight * slider1.Value / 100;
        }

        private void CloseWindow(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
