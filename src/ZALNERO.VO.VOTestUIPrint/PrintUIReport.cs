/*
 * Renders the report from a single VO session as a print element. The session constructor picks
 * the text to show. An HTML report is unpacked with Chilkat into a temp folder, loaded into the
 * hosted WebBrowser, and then waited on until it has loaded or timed out. Any other text is kept
 * as XAML. Print sizes and rotates the drawing area, then either snapshots the browser into a
 * bitmap or draws a cached XAML image. Rebuilds of that image are throttled by imageTimer through
 * CanLoad. Picking the Rotate or Border print type changes ElementSettings rather than switching
 * type.
 */
namespace ZALNERO.VO.VOTestUIPrint
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using System.Windows.Media;

    using ZenveNo.UI;
    using ZenveNo.DatabaseInterface;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZenveNo.PrintWizard;
    using ZALNERO.VO.Data;

    using Timer = System.Windows.Forms.Timer;

    public class PrintUIReport : PrintElementBase, IPrintable
    {
        #region fields
        /// <summary>
        /// Ends up as one of three things: the NoData resource text, the unpacked HTML, or the raw
        /// report text. Xaml receives a copy of it only in the non-HTML case.
        /// </summary>
        private readonly string htmlReport;
        private readonly string Xaml;
        private readonly SessionData sessionData;

        private const string emptyHtmlA = 
            "<html>" +
            "<head>" +
            "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/>" +
            "<title></title>" +
            "</head>" +
            "<body>" +
            "<table bgcolor=\"white\" height=\"100%\" width=\"100%\">" +
            "<tr>" +
            "<td align=\"center\" valign=\"middle\">" +
            "<font style=\"font-size: 8.25pt; color: black; font-family: Tahoma, Verdana, Arial\" face=\"Tahoma\" size=\"3\">";
        private const string emptyHtmlB = "</font></td></tr></table></body></html>";

        /// <summary>
        /// Once started, this timer sets CanLoad back to true every 100 ms. Print clears CanLoad
        /// after each XAML render, so a rebuild happens at most once per tick.
        /// </summary>
        Timer imageTimer = new Timer();
        bool CanLoad = true;

        /// <summary>
        /// Set by the constructor before loading the browser. It is cleared by
        /// BrowserDocumentCompleted or by the five second timeout.
        /// </summary>
        private bool wait;
        private bool isHtml = false;

        private const string DefaultType = "default";
        private const string PrintBorder = "Border";
        private const string PrintElementName = "Report";
        private const string RotateText = "Rotate";

        /// <summary>
        /// Holds the last rendered XAML image. OldHeigth and OldWidth record the size it was
        /// rendered at, and they also set the size it is drawn at.
        /// </summary>
        private Image buffer;
        private int OldHeigth;
        private int OldWidth;
        #endregion
        /// <summary>
        /// NIET VERWIJDEREN
        /// </summary>
        public PrintUIReport()
        {
            // Builds only the control and its print types. This is the path PrintElements.Create
            // takes when no sessions are wanted.
            InitializeComponent();
        
            this.PrintName = PrintUIReport.PrintElementName;
            this.PrintDisplayName = global::VOTestUIPrint.Properties.Resource.VOReport;

            // This is the begin print settings or default settings
            this.SetPrintTypes = new PageElementTypeCollection(
                new PageElementType[] {
                    new PageElementType(
                        PrintUIReport.DefaultType,
                        global::VOTestUIPrint.Properties.Resource.VOReport, true),
                    new PageElementType(
                        PrintUIReport.RotateText, 
                        global::VOTestUIPrint.Properties.Resource.Rotate,
                        false),
                    new PageElementType(
                        PrintUIReport.PrintBorder,                        
                        global::VOTestUIPrint.Properties.Resource.ToggleBorder,
                        false)
                    }
                );
            // Starts on the first entry, the default report type.
            base.PrintType = this.GetPrintTypes[0];
        }

        /// <summary>
        /// Nodig voor de wizard
        /// </summary>
        public PrintUIReport(IEnumerable<ISession> currentSessions) : this()
        {
            imageTimer.Interval = 100;
            imageTimer.Start();
            imageTimer.Tick += new EventHandler(ImageTimerClick);

            Int32 sessionCount = 0;

            if (currentSessions != null)
            {
                foreach (ISession session in currentSessions)
                {
                    // Only sessions of the VO module are counted. If there are several,
                    // sessionData keeps the last one found.
                    if (session != null && session.Module == ModuleId.VO)
                    {
                        sessionData = new SessionData(session);
                        sessionCount++;
                    }
                }
            }

            // With two VO sessions the count is 2, so NoData is shown even though sessionData is
            // set.
            if (sessionData != null && sessionCount == 1)
            {
                this.htmlReport = sessionData.Report;
                // The report counts as HTML only when it contains the exact lowercase text
                // "<html".
                isHtml = htmlReport.IndexOf("<html") >= 0;

                // An empty report becomes the NoData text. An HTML report is replaced by its
                // unpacked form, which is empty when the unlock or the unpack fails.
                this.htmlReport = this.htmlReport == string.Empty
                ? global::VOTestUIPrint.Properties.Resource.NoData : isHtml
                ? MhtToHtml(htmlReport)
                : htmlReport;
            }
            else
            {
                this.htmlReport = global::VOTestUIPrint.Properties.Resource.NoData;
            }

            if (isHtml)
            {
                browser.DocumentCompleted += BrowserDocumentCompleted;
                Timer t = new Timer();
                t.Interval = 100;
                Int32 counter = 0;
                wait = true;
                // Each tick disables the timer and adds 100 to counter. It re-enables the timer
                // while still waiting. Once counter reaches 5000, after 50 ticks, the timer stays
                // off and wait is cleared.
                t.Tick += new EventHandler(delegate
                {
                    t.Enabled = false;
                    counter += 100;
                    if (wait && counter < 5000)
                    {
                        t.Enabled = true;
                        return;
                    }
                    wait = false;
                });

                // To wait until loaded we use t and a counter with a max of 5s
                browser.DocumentText = htmlReport;
                t.Enabled = true;
                // The loop can only end through the tick handler or the DocumentCompleted handler,
                // and both run on this thread during DoEvents.
                while (wait)
                {
                    Thread.Sleep(200); // wait untill browser has the time to load data
                    Application.DoEvents();  // needed to process system messages, otherwise
                    // document complete event will not be processed
                }
                // Detached after loading, so later document loads no longer touch wait.
                browser.DocumentCompleted -= BrowserDocumentCompleted;
            }
            else Xaml = this.htmlReport;
        }

        private static string NoDataString
        {
            // Wraps the NoData text in a white page that centres it in a small Tahoma font.
            get { return emptyHtmlA + global::VOTestUIPrint.Properties.Resource.NoData + emptyHtmlB; }
        }

        /// <summary>
        /// Re-enables the XAML rebuild in Print.
        /// </summary>
        private void ImageTimerClick(object O1, object O2)
        {
            CanLoad = true;
        }

        private void BrowserDocumentCompleted(
            object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.wait = false;
        }

        /// <summary>
        /// Property for the print type for whether to print with
        /// or without rotation or border.
        /// </summary>
        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                // A null value is ignored, and so is any name other than Rotate or Border,
                // including the default type.
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case PrintUIReport.RotateText:
                            // Rotation steps by 90 degrees and wraps around: for example 270 plus
                            // 90 gives 360, which is reset to 0.
                            this.ElementSettings.Rotation = this.ElementSettings.Rotation + 90;

                            if (this.ElementSettings.Rotation >= 360)
                            {
                                this.ElementSettings.Rotation = 0;
                            }

                            this.SetData();
                            break;

                        case PrintUIReport.PrintBorder:
                            this.ElementSettings.Border = !this.ElementSettings.Border;
                            this.SetData();
                            break;
                    }
                }
            }
        }

        public void Print(
           Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = 
                System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            // Truncating drops the fractions of the float print bounds, so 10.7 becomes 10.
            Rectangle drawRect = Rectangle.Truncate(controlRef.PrintBounds);

            // Keeps the control, and with it the browser layout, the same size as the area being
            // printed.
            if (this.Size != drawRect.Size) this.Size = drawRect.Size;
            // Rotate takes drawRect by reference. The content and the border are drawn into the
            // rectangle it leaves behind.
            Shapes.Rotate(content, ref drawRect, this.ElementSettings.Rotation);
            Print(content, drawRect);
            
            // The border is drawn after the content so that it lies on top.
            if (this.ElementSettings.Border)
            {
                DrawBorder(content, drawRect);
            }
        }
        
        private static string MhtToHtml(string htmlstring)
        {
            // If the Chilkat component fails to unlock, a message is shown and an empty string is
            // returned.
            Chilkat.Mht m = new Chilkat.Mht();
            Boolean unlocked = m.UnlockComponent("CHILKAT_UNLOCK_CODE");
            if (!unlocked)
            {
                ZenveNo.UI.MessageBox.Show(global::VOTestUIPrint.Properties.Resource.UnlockFailed);
                return string.Empty;
            }

            // A fixed folder under the user's temp path, so each unpack reuses the same location.
            string outputDir = Path.GetTempPath() + "\\" + "ZALNERO" + "\\" + "PW" + "\\" + "VO" + "\\";

            DirectoryInfo info1;
            try
            {
                // Removes everything left by an earlier unpack. On an IOException the folder is kept,
                // or created if it is missing.
                Directory.Delete(outputDir, true);
                info1 = Directory.CreateDirectory(outputDir);
            }
            catch(IOException)
            {
                info1 = Directory.CreateDirectory(outputDir);
            }

            // Unpacks the MHT text into the folder with report.htm as the main file. The variable
            // unlocked is reused to hold the unpack result.
            unlocked = m.UnpackMHTString(htmlstring, info1.FullName, "report.htm", info1.FullName);

            if (!unlocked) return string.Empty;

            string htmlToConvert;
            // Reads the unpacked page back as a string so it can be given to the browser's
            // DocumentText.
            using (StreamReader tempReader = File.OpenText(info1.FullName + @"\report.htm"))
            {
                htmlToConvert = tempReader.ReadToEnd();
                tempReader.Close();
            }

            return htmlToConvert;
        }

        protected void Print(Graphics content, Rectangle rect)
        {
            if (isHtml)
            {
                 // HTML path: the browser is drawn into a bitmap the size of rect, which is then
                 // painted at the browser's position shifted by rect's origin.
                 Point p = browser.Location;
                p.Offset(rect.Location);
               using (Bitmap b = new Bitmap(rect.Width, rect.Height, content))
               {
                 browser.DrawToBitmap(b, browser.ClientRectangle);
                 content.DrawImage(b, new Rectangle(p, browser.Size));                                                      
               } 
            }
            else
            {
                Point p = browser.Location;
                p.Offset(rect.Location);
                // XAML path: the image is rebuilt only when CanLoad is set and the cache is
                // missing or was rendered at another size. For example, a 300 by 200 rect after a
                // 300 by 200 render reuses buffer.
                if (CanLoad)
                {
                    if (buffer == null ||
                        OldHeigth != rect.Height ||
                        OldWidth != rect.Width)
                    {
                        // XamlToImage renders at the target's DPI and hands the result back
                        // through buffer by reference.
                        new XamlToImage(rect.Height, rect.Width, content.DpiX, content.DpiY, PixelFormats.Pbgra32, Xaml, ref buffer);
                        OldHeigth = rect.Height;
                        OldWidth = rect.Width;
                        CanLoad = false;
                    }
                }
                // The image is drawn at its recorded render size, not at rect's current size.
                content.DrawImage(buffer, new Rectangle(p.X, p.Y, OldWidth, OldHeigth));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Detaches and stops the image timer so it no longer fires after disposal.
            this.imageTimer.Tick -= new EventHandler(ImageTimerClick);
            this.imageTimer.Stop();            
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser browser;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIReport));
            this.browser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // browser
            // 
            resources.ApplyResources(this.browser, "browser");
            this.browser.Name = "browser";
            this.browser.ScrollBarsEnabled = false;
            this.Controls.Add(this.browser);
            // 
            // PrintUIReport
            // 
            this.Name = "PrintUIReport";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion
    }
}
