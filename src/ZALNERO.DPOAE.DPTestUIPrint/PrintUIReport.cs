/*
 * Prints the stored report of a DPOAE session as one element of a printed page. The constructor
 * that takes sessions loads the last DPOAE session it finds, with its settings and test records,
 * and reads the report text from the first settings entry. Text containing "<html" is unpacked
 * from MHT to HTML and loaded into a hidden WebBrowser, and the constructor pumps messages until
 * the page completes or a five-second count runs out. Other text is kept as XAML and turned into a
 * cached bitmap when printing, with rebuilds spaced out by a timer. The PrintType setter applies
 * the Rotate and Border actions, and each Print overload sets smoothing and draws the element into
 * its rectangle.
 */
namespace ZALNERO.DPOAE.DPTestUIPrint
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Chilkat;
    using ZenveNo.DatabaseInterface;
    using ZenveNo.Logic.Tools;
    using ZenveNo.PrintWizard;
    using ZenveNo.UI;
    using ZALNERO.DPOAE.Data.DPSettings;
    using ZALNERO.DPOAE.Data.DPTestData;
    using ZALNERO.DPOAE.DPTestUIPrint.Properties;
    using System.Threading;

    public class PrintUIReport : PrintElementBase, IPrintable
    {
        private const string defaultType = "default";
        private const string printBorder = "Border";
        private const string printElementName = "DPOAE Report";
        private const string rotateText = "Rotate";
        private Session dpSession;
        private readonly string xReport;
        private readonly string Xaml;
        private bool wait;
        private bool isHtml;
        private WebBrowser browser;
        /// <summary>
        /// Cached XAML image; OldHeigth and OldWidth hold the size it was built at, and it is
        /// redrawn at that size.
        /// </summary>
        private System.Drawing.Image buffer;
        private int OldHeigth;
        private int OldWidth;
        private readonly System.ComponentModel.IContainer components;

		  #region Delay Painting

		  /// <summary>
		  /// Cleared after each XAML rebuild and set again by the next imageTimer tick, so size
		  /// changes during a burst of repaints start at most one rebuild per tick.
		  /// </summary>
		  bool CanLoad = true;

		  /// <summary>
		  /// No Interval is set, so the Windows Forms default of 100 ms applies.
		  /// </summary>
		  private System.Windows.Forms.Timer imageTimer = new System.Windows.Forms.Timer();

        private void ImageTimerClick(object O1, object O2)
		  {
			  imageTimer.Stop();
			  CanLoad = true;
		  }

		  #endregion

        public PrintUIReport()
        {
           this.components = new System.ComponentModel.Container();
           this.imageTimer.Tick += this.ImageTimerClick;
           this.browser = new WebBrowser();
           this.browser.ScrollBarsEnabled = false;
           this.PrintName = printElementName;
           PrintDisplayName = Resources.DPOAEReport;
           SetPrintTypes = new PageElementTypeCollection(new[]{
                                              new PageElementType(defaultType, Resources.DPOAEReport, true), 
                                              new PageElementType(rotateText, Resources.Rotate, false), new PageElementType(printBorder, Resources.ToggleBorder, false), 
                                              });
            // The default entry is first in the list, so it becomes the starting PrintType.
            base.PrintType = GetPrintTypes[0];
        }

        private void LoadSession()
        {
            try
            {
                this.dpSession.GetISession.Load();
                // The protocol name is the session name with the Resources.DPOAE text removed.
                this.dpSession.ProtocolName = this.dpSession.GetISession.Name.Replace(Resources.DPOAE, "");
                // Rewound so that ReadToEnd reads the whole settings stream, wherever earlier
                // reads left it.
                this.dpSession.GetISession.Settings.Position = 0L;
                StreamReader reader = new StreamReader(this.dpSession.GetISession.Settings);
                ProtocolSession session = Serializer<ProtocolSession>.LoadFromString(reader.ReadToEnd(), true);
                this.dpSession.Settings.Clear();
                this.dpSession.Settings.Add(session);
                foreach (ITest test in this.dpSession.GetISession.Tests)
                {
                    // Compressed data is unpacked into a fresh MemoryStream, and each stream is
                    // rewound before ReadToEnd, which is the first read through its reader.
                    bool compressed = IsCompressed(test.Data);
                    StreamReader reader2;
                    if (compressed)
                    {
                        Stream s = new MemoryStream();
                        DecompressWithHeader(test.Data, s, Compressor);
                        reader2 = new StreamReader(s);
                        s.Position = 0L;
                    }
                    else
                    {
                        reader2 = new StreamReader(test.Data);
                        test.Data.Position = 0L;
                    }
                    TestRecord record = Serializer<TestRecord>.LoadFromString(reader2.ReadToEnd(), true);
                    this.dpSession.Test.Add(record);
                }
            }
            catch (Exception)
            {
            }
        }

        public PrintUIReport(IEnumerable<ISession> currentSessions)
            : this()
        {
            if (currentSessions != null)
            {
                // Each DPOAE session replaces dpSession, so with several matches the last one is
                // the one printed.
                foreach (ISession session in currentSessions)
                {
                    if (session.Module == ModuleId.DPOAE)
                    {
                        this.dpSession = new Session(session);
                        this.LoadSession();
                    }
                }
            }
            if (dpSession != null)
            {
                xReport = dpSession.Settings[0].Report;
                this.isHtml = (this.xReport.IndexOf("<html") >= 0);
                // When unpacking fails, MhtToHtml returns an empty string, and the browser then
                // loads an empty page while isHtml stays true.
                xReport = string.IsNullOrEmpty(this.xReport) ? "" : this.isHtml ? MhtToHtml(xReport) : this.xReport;
            }
            else xReport = "";
            if (isHtml)
            {
                this.browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.BrowserDocumentCompleted);

                #region Wait

                var waitTimer = new System.Windows.Forms.Timer { Interval = 100 };
                var counter = 0;
                wait = true;

                // Each tick handled adds 100 to counter, so the wait ends after 50 ticks even if
                // DocumentCompleted never fires.
                waitTimer.Tick += (s, ee) =>
                    {
                        waitTimer.Enabled = false;
                        counter += 100;
                        if (wait && counter < 5000) // 5 seconds
                        {
                            waitTimer.Enabled = true;
                            return;
                        }
                        wait = false;
                    };
                browser.DocumentText = xReport;
                waitTimer.Enabled = true;
                // The timer and DocumentCompleted run only while messages are pumped, so DoEvents
                // is needed here; without it wait would never be cleared.
                while (wait)
                {
                    System.Threading.Thread.Sleep(200);
                    Application.DoEvents();
                }

                #endregion

                // Detached once loading ends, so later navigation does not touch wait.
                this.browser.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(this.BrowserDocumentCompleted);
            }
            else Xaml = xReport;
        }

        private void BrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.wait = false;
        }

        private static string MhtToHtml(string htmlstring)
        {
            Mht ml = new Mht();
            // On failure the user is shown a message and the caller gets an empty report.
            bool flag = ml.UnlockComponent("CHILKAT-MHT-UNLOCK-CODE");
            if (!flag)
            {
                ZenveNo.UI.MessageBox.Show(Resources.UnlockFailed);
                return string.Empty;
            }
            string path = Path.GetTempPath() + @"\ZALNERO\PW\AUD\";
            DirectoryInfo mainPath;
            try
            {
                // Clearing the folder first keeps files from an earlier unpack from being read
                // back. DirectoryNotFoundException is an IOException, so a missing folder also
                // lands in the catch, where it is created.
                Directory.Delete(path, true);
                mainPath = Directory.CreateDirectory(path);
            }
            catch (IOException)
            {
                mainPath = Directory.CreateDirectory(path);
            }
            // The same folder receives both the page file and the parts it links to.
            flag = ml.UnpackMHTString(htmlstring, mainPath.FullName, "report.htm", mainPath.FullName);
            if (!flag)
            {
                return string.Empty;
            }
            string result;
            // The HTML text is read back from report.htm in the unpack folder.
            using (StreamReader reader = File.OpenText(mainPath.FullName + @"\report.htm"))
            {
                result = reader.ReadToEnd();
                reader.Close();
            }
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rotate and Border act each time they are assigned rather than being kept as a selection;
        /// the default name and unknown names change nothing.
        /// </summary>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {

                if (value == null) return;
                switch (value.Name)
                {
                    case defaultType:
                        break;
                    case rotateText:
                        // Rotation steps by 90 and wraps: 270 + 90 = 360, which is reset to 0.
                        this.ElementSettings.Rotation = this.ElementSettings.Rotation + 90;
                        if (this.ElementSettings.Rotation >= 360) this.ElementSettings.Rotation = 0;
                        this.SetData();
                        return;
                    case printBorder:
                        this.ElementSettings.Border = !this.ElementSettings.Border;
                        this.SetData();
                        return;
                    default:
                        return;
                }
            }
        }

		  public void Print(Graphics content, IControl controlRef, bool designMode)
		  {
			  content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			  content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			  Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
			  // rect is passed by reference, and the later drawing uses whatever value
			  // Shapes.Rotate leaves in it for the stored rotation.
			  Shapes.Rotate(content, ref rect, this.ElementSettings.Rotation);
			  this.Print(content, rect);

			  // The border is drawn after the content so it sits on top.
			  if (this.ElementSettings.Border)
			  {
				  DrawBorder(content, rect);
			  }
		  }

		  public void Print(Graphics content, Rectangle r, bool designMode)
		  {
			  content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			  content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			  Rectangle rect = r;
			  // This overload uses a rotation of 0 and draws no border, whatever ElementSettings
			  // holds.
			  Shapes.Rotate(content, ref rect, 0);
			  this.Print(content, rect);
		  }


		  protected void Print(Graphics content, Rectangle rect)
        {
            // The browser's own location is added to the target rectangle, and drawing starts at
            // that point.
            Point position = browser.Location;
            position.Offset(rect.Location);
            if (isHtml)
            {
                // The browser is resized only when the target size changes, so its page is laid
                // out again only then.
                if (browser.Size != rect.Size) browser.Size = new Size(rect.Width, rect.Height);
                using (var bmp = new Bitmap(rect.Width, rect.Height, content))
                {
                    browser.DrawToBitmap(bmp, browser.ClientRectangle);
                    content.DrawImage(bmp, new System.Drawing.Rectangle(position, browser.Size));
                }
            }
            else
            {
                if (CanLoad)
                {
                    // A rebuild happens only when no image exists yet or the target size changed.
                    // When CanLoad is false, the last image is drawn at its old size.
                    if (buffer == null || OldHeigth != rect.Height || OldWidth != rect.Width)
                    {
                        new XamlToImage(rect.Height, rect.Width, content.DpiX, content.DpiY,
                            System.Windows.Media.PixelFormats.Pbgra32, Xaml, ref buffer);
                        OldHeigth = rect.Height;
                        OldWidth = rect.Width;
                        CanLoad = false;
                        imageTimer.Start();
                    }
                }
                content.DrawImage(this.buffer, new System.Drawing.Rectangle(position.X, position.Y, OldWidth, OldHeigth));
            }
        }
    }
}
