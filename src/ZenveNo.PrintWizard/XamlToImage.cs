/*
 * Renders plain or RTF text to a bitmap by loading it into an off-screen WPF window's rich text
 * box, pumping the dispatcher until the box has loaded, and capturing it with RenderTargetBitmap.
 * The constructor does the whole job synchronously. It sizes the window from the requested size
 * scaled by dpi/96, shows the window and waits. It then writes the captured image to the buffer
 * parameter and closes the window. The file overload of GetImage can instead save the rendering as
 * gif, png or jpg.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using System.Windows.Threading;

namespace ZenveNo.PrintWizard
{
  /// <summary>
  /// Window that uses FlowDocument and WPF functionality to render itself.
  /// </summary>
  public partial class XamlToImage : Window
  {
    public enum ImageFile
    {
      gif,
      jpg,
      png
    };

    private bool Ready = false;

    double DpiX = 96.0;
    double FactorX = 1;
    double DpiY = 96.0;
    double FactorY = 1;

    int aHeight, aWidth;
    System.Windows.Media.PixelFormat pixelFormat;
    public XamlToImage(int height, int width, double dpiX, double dpiY, System.Windows.Media.PixelFormat p, string Xaml, ref System.Drawing.Image buffer)
    {
      InitializeComponent();
      ShowInTaskbar = false;
      ShowActivated = false;

      // In preview the capture uses screen resolution, so both factors become 1 and the window
      // takes the given height and width unchanged.
      if (CurrentPrintMode.Instance().IsPreView)
      {
        dpiX = 96;
        dpiY = 96;
      }

      // At 300 dpi FactorX is 3.125, so a width of 200 gives a 625-pixel-wide window.
      FactorX = dpiX / 96;
      FactorY = dpiY / 96;
      // Placed to the right of the primary screen's width so the shown window stays out of view.
      this.Left = SystemParameters.PrimaryScreenWidth+5000;
      this.Height = aHeight = (int)(height * FactorY);
      this.Width = aWidth = (int)(width * FactorX);
      DpiX = dpiX;
      DpiY = dpiY;
      this.pixelFormat = p;

      richTextBox1.Loaded += this.ReadyNow;
      if (Xaml != null && Xaml != "")
      {
        TextRange range = new TextRange(richTextBox1.Document.ContentStart, richTextBox1.Document.ContentEnd);
        System.IO.MemoryStream fileStream = GetMemoryStreamFromString(Xaml);
        // Text starting with the RTF header loads as RTF; anything else loads as plain text.
        range.Load(fileStream, Xaml.StartsWith("{\\rtf", StringComparison.Ordinal) ? System.Windows.DataFormats.Rtf : System.Windows.DataFormats.Text);
        // Only non-RTF text longer than five characters gets the default font, size and
        // justification; shorter plain text keeps the control's defaults.
        if (Xaml.Length > 5 && Xaml.Substring(0, 5) != "{\\rtf")
        {
          range.ApplyPropertyValue(TextElement.FontFamilyProperty, "Tahoma");
          range.ApplyPropertyValue(TextElement.FontSizeProperty, 11.0);
          range.ApplyPropertyValue(Block.TextAlignmentProperty, TextAlignment.Justify);
        }
        this.richTextBox1.Margin = new Thickness(0, 0, -12, -12);
        this.richTextBox1.Document.PageWidth = width;
      }

      Show();

      // Runs queued dispatcher work at Background priority until the Loaded handler sets Ready;
      // without this loop the capture would happen before the control has loaded.
      do
      {
        Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
      } while (!this.IsReady);

      buffer = GetImage();
      this.Close();
    }

    private static MemoryStream GetMemoryStreamFromString(string s)
    {
      if (s == null || s.Length == 0)
        return null;

      MemoryStream stream = new MemoryStream();
      StreamWriter writer = new StreamWriter(stream);
      writer.Write(s);
      writer.Flush();
      stream.Position = 0;
      return stream;
    }

    private void ReadyNow(object O, object C)
    {
      this.Ready = true;
    }

    public bool IsReady
    {
      get { return Ready; }
    }

    public System.Drawing.Image GetImage()
    {
      // Always captures as Pbgra32 and round-trips through PNG into a new Bitmap copy, so the
      // returned image does not depend on the disposed stream.
      RenderTargetBitmap renderTarget = new RenderTargetBitmap(aWidth, aHeight, DpiX, DpiY, PixelFormats.Pbgra32);
      renderTarget.Render(richTextBox1);
      BitmapEncoder encoder = new PngBitmapEncoder();
      encoder.Frames.Add(BitmapFrame.Create(renderTarget));
      using (MemoryStream m = new MemoryStream())
      {
        encoder.Save(m);
        using (System.Drawing.Image img = System.Drawing.Image.FromStream(m))
        {
          return new System.Drawing.Bitmap(img);
        }
      }
    }

    public void GetImage(string filename)
    {
      // Uses the pixel format given to the constructor; an extension other than .gif, .png or
      // .jpg, in any letter case, writes nothing.
      RenderTargetBitmap renderTarget = new RenderTargetBitmap(aWidth, aHeight, DpiX, DpiY, pixelFormat);
      renderTarget.Render(richTextBox1);

      string destination = filename;
      string ext = System.IO.Path.GetExtension(destination).ToLower();
      BitmapEncoder encoder;
      if (ext == ".gif")
      {
        encoder = new GifBitmapEncoder();
      }
      else if (ext == ".png")
      {
        encoder = new PngBitmapEncoder();
      }
      else if (ext == ".jpg")
      {
        encoder = new JpegBitmapEncoder();
      }
      else
      {
        return;
      }

      encoder.Frames.Add(BitmapFrame.Create(renderTarget));
      using (Stream stm = File.Create(filename))
      {
        encoder.Save(stm);
      }
    }
  }
}
