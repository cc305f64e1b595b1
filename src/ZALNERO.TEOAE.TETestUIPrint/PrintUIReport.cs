/*
 * Prints a TEOAE session's report as a page element. The session-list constructor picks the report
 * text, unpacks an MHT archive to HTML and loads it into an off-screen WebBrowser, then blocks
 * while pumping messages until DocumentCompleted or a timer clears the shared wait flag. Print
 * hands the target bounds to Shapes.Rotate, then either snapshots the browser into a bitmap or
 * renders the XAML into a cached image that is reused until the bounds change, and last draws the
 * optional border. Setting PrintType to the Rotate or Border entries changes ElementSettings and
 * reserializes them through SetData.
 */
namespace ZALNERO.TEOAE.TETestUIPrint
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Chilkat;
    using ZenveNo.DatabaseInterface;
    using ZenveNo.PrintWizard;
    using ZenveNo.UI;
    using ZALNERO.TEOAE.TETestData;
    using ZALNERO.TEOAE.TETestUIPrint.Properties;

    /// <summary>
    /// Print element of the session's report. An HTML report (stored as MHT) is shown in a browser
    /// and drawn from it; any other report is XAML and is drawn as an image.
    /// </summary>
    public class PrintUIReport : PrintElementBase, IPrintable
    {
        private const string defaultType = "default";
        private const string printBorder = "Border";
        private const string printElementName = "TEOAE Report";
        private const string rotateText = "Rotate";
        /// <summary>
        /// Report text after MHT unpacking; it is empty when no TEOAE session or report exists.
        /// </summary>
        private readonly string xReport;
        private readonly string Xaml;
        /// <summary>
        /// Shared by the constructor's wait loop, the timer tick and BrowserDocumentCompleted; the
        /// loop runs while it is true.
        /// </summary>
        private bool wait;
        private bool isHtml;
        private WebBrowser browser;
        private Image buffer;
        /// <summary>
        /// Size of the image held in buffer; a print at a different size renders the XAML again.
        /// </summary>
        private int OldHeigth;
        private int OldWidth;
        private readonly System.ComponentModel.IContainer components;

        public PrintUIReport()
        {
            this.components = new System.ComponentModel.Container();
            this.browser = new WebBrowser();
            // Scroll bars are turned off so DrawToBitmap captures the page without them.
            this.browser.ScrollBarsEnabled = false;
            this.PrintName = printElementName;
            PrintDisplayName = Resources.String_TEOAEreport;
            SetPrintTypes = new PageElementTypeCollection(new[]{
                new PageElementType(defaultType, Resources.String_TEOAEreport, true),
                new PageElementType(rotateText, Resources.String_Rotate, false),
                new PageElementType(printBorder, Resources.String_ToggleBorder, false),
            });
            // Set through base because this class's PrintType setter never stores a value, and for
            // the "default" name it just returns.
            base.PrintType = GetPrintTypes[0];
        }

        public PrintUIReport(IEnumerable<ISession> currentSessions)
            : this()
        {
            TESession teSession = null;
            if (currentSessions != null)
            {
                foreach (ISession session in currentSessions)
                {
                    // With several TEOAE sessions the last one is printed.
                    if (session.Module == ModuleId.TEOAE)
                        teSession = new TESession(session);
                }
            }
            xReport = teSession != null && teSession.Report != null ? teSession.Report : "";
            // A report containing "<html" is an MHT archive and is unpacked to HTML; anything else
            // is kept as XAML markup.
            this.isHtml = xReport.IndexOf("<html") >= 0;
            if (isHtml)
                xReport = MhtToHtml(xReport);

            if (isHtml)
            {
                this.browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.BrowserDocumentCompleted);

                // Each tick adds 100 ms, so after 50 ticks counter reaches 5000 and wait is
                // cleared even if the page has not completed.
                var t = new System.Windows.Forms.Timer { Interval = 100 };
                var counter = 0;
                wait = true;
                t.Tick += (s, ee) =>
                {
                    // The timer stops itself and restarts only while still waiting, so no tick
                    // runs after wait is cleared.
                    t.Enabled = false;
                    counter += 100;
                    // Gives up after 5 seconds if the document has not completed by then.
                    if (wait && counter < 5000)
                    {
                        t.Enabled = true;
                        return;
                    }
                    wait = false;
                };
                browser.DocumentText = xReport;
                t.Enabled = true;
                // DocumentText loads asynchronously; messages are pumped so DocumentCompleted and
                // the timer can run on this thread.
                while (wait)
                {
                    System.Threading.Thread.Sleep(200);
                    Application.DoEvents();
                }

                // Unhooked so that later document loads in the browser do not touch the wait flag.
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
            if (!ml.UnlockComponent("CHILKAT-MHT-UNLOCK-CODE"))
            {
                ZenveNo.UI.MessageBox.Show(Resources.UnlockFailed);
                // An empty string leaves the element with an empty report.
                return string.Empty;
            }
            string path = Path.GetTempPath() + @"\ZALNERO\PW\TEOAE\";
            DirectoryInfo mainPath;
            try
            {
                // The folder is emptied first so files from an earlier report are not left beside
                // the new one; when it does not exist, Delete throws DirectoryNotFoundException,
                // which is an IOException, and the catch just creates it.
                Directory.Delete(path, true);
                mainPath = Directory.CreateDirectory(path);
            }
            catch (IOException)
            {
                mainPath = Directory.CreateDirectory(path);
            }
            // The archive is unpacked as report.htm, and that file is then read back as the HTML
            // text.
            if (!ml.UnpackMHTString(htmlstring, mainPath.FullName, "report.htm", mainPath.FullName))
                return string.Empty;
            using (StreamReader reader = File.OpenText(mainPath.FullName + @"\report.htm"))
            {
                return reader.ReadToEnd();
            }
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
        /// Hides the base property, and because the class lists IPrintable again, interface callers
        /// reach this one. The setter never stores the value; for example a Rotation of 270 becomes
        /// 360 and is wrapped to 0.
        /// </summary>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                // Rotate and Border act as commands on the element settings.
                if (value == null) return;
                switch (value.Name)
                {
                    case rotateText:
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

        /// <summary>
        /// Like PrintType, this replaces the base Print for interface callers, so the base
        /// background and display name are not drawn.
        /// </summary>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            // rect is passed by ref, so the drawing and the border below use whatever bounds
            // Rotate leaves in it.
            Shapes.Rotate(content, ref rect, this.ElementSettings.Rotation);
            this.Print(content, rect);

            if (this.ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        protected void Print(Graphics content, Rectangle rect)
        {
            // The image is placed at the browser's Location moved by the print bounds; with the
            // browser at (0,0) and bounds at (20,30), it lands at (20,30).
            Point position = browser.Location;
            position.Offset(rect.Location);
            if (isHtml)
            {
                // The browser is resized to the bounds so the page lays out at the printed size
                // before the snapshot.
                if (browser.Size != rect.Size) browser.Size = new Size(rect.Width, rect.Height);
                // The temporary bitmap takes its resolution from the target Graphics and is
                // disposed after each draw.
                using (var bmp = new Bitmap(rect.Width, rect.Height, content))
                {
                    browser.DrawToBitmap(bmp, browser.ClientRectangle);
                    content.DrawImage(bmp, new Rectangle(position, browser.Size));
                }
            }
            else if (!string.IsNullOrEmpty(Xaml))
            {
                // The XAML is rendered only on first use or when the bounds change; printing twice
                // at 400x300 renders it once.
                if (buffer == null || OldHeigth != rect.Height || OldWidth != rect.Width)
                {
                    RenderXaml(content, rect);
                }
                // Checked again because rendering may leave buffer null; the image is drawn at the
                // size it was made for.
                if (buffer != null)
                    content.DrawImage(this.buffer, new Rectangle(position.X, position.Y, OldWidth, OldHeigth));
            }
        }

        /// <summary>
        /// Draws the XAML report into the buffer; kept apart so that the WPF assemblies are loaded
        /// only for a XAML report.
        /// </summary>
        private void RenderXaml(Graphics content, Rectangle rect)
        {
            // Height is passed before width, and XamlToImage fills buffer through the ref
            // argument.
            new XamlToImage(rect.Height, rect.Width, content.DpiX, content.DpiY,
                System.Windows.Media.PixelFormats.Pbgra32, Xaml, ref buffer);
            OldHeigth = rect.Height;
            OldWidth = rect.Width;
        }
    }
}
