/*
 * Prints the stored ABRIS report as one page element, treating the report text as MHT-packaged
 * HTML or as XAML. The session constructor picks the ABRIS session and converts an HTML report to
 * plain HTML through a temporary folder. It then loads that HTML into an off-screen WebBrowser and
 * pumps messages until the document completes or about 5 seconds pass. Print draws a snapshot of
 * that browser, or renders the XAML to a cached image that is rebuilt only when the target size
 * changes and the timer has re-armed CanLoad. The PrintType setter applies a one-off rotation or
 * border toggle to ElementSettings, which the IControl Print overload reads.
 */
#region UsingDirectives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Text;
using ZALNERO.ABRIS.ABRISTestData;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using System.Windows.Media;
using System.Drawing.Drawing2D;
using XamlToImage = ZenveNo.PrintWizard.XamlToImage;
using Timer = System.Windows.Forms.Timer;
using MessageBox = ZenveNo.UI.MessageBox;
#endregion

namespace ZALNERO.ABRIS.ABRISTestUIPrint
{
    public class PrintUIABRISReport : ABRISTestUIPrint.PrintElementBase, IPrintable
    {
        #region Constantes

        private const string DefaultType = "default";
        private const string PrintBorder = "Border";
        private const string RotateText = "Rotate";

        #endregion

        /// <summary>
        /// Gate for XAML rendering: Print clears it after each render and ImageTimerClick sets it
        /// again, so at most one render happens per timer period.
        /// </summary>
        private bool CanLoad = true;

        private ABRISTestData.Session abrisSession;

        /// <summary>
        /// Started by Print after each XAML render; its tick re-enables rendering through
        /// ImageTimerClick.
        /// </summary>
        private Timer imageTimer = new Timer();

        private readonly IContainer components;
        private string printElementName = ZALNERO.ABRIS.ABRISTestUIPrint.Properties.Resources.String_ABRISreport;
        /// <summary>
        /// Report text after conversion: plain HTML for an HTML report, otherwise the raw report,
        /// and "" when there is no ABRIS session.
        /// </summary>
        private readonly string xReport;
        /// <summary>
        /// Set only for non-HTML reports; it stays null in the HTML path and is passed to
        /// XamlToImage as the markup.
        /// </summary>
        private readonly string Xaml;

        /// <summary>
        /// True while the constructor pumps messages for the browser; cleared by DocumentCompleted
        /// or by the 5 second timeout tick.
        /// </summary>
        private bool wait;
        private bool isHtml;
        /// <summary>
        /// Last XAML rendering; OldHeigth and OldWidth hold the size it was rendered for, and Print
        /// compares them with the requested size.
        /// </summary>
        private Image buffer;
        private int OldHeigth, OldWidth;
        /// <summary>
        /// Off-screen browser that holds the HTML report; Print resizes it to the print area and
        /// copies it into a bitmap.
        /// </summary>
        private WebBrowser browser;

        #region Constructors

        public PrintUIABRISReport()
        {
            
            components = new Container();
            imageTimer.Tick += ImageTimerClick;
            browser = new WebBrowser();
            // Without scroll bars the captured bitmap shows only page content.
            browser.ScrollBarsEnabled = false;
            PrintName = printElementName;
            PrintDisplayName = printElementName;
            // Only the first entry is a real view; the Border and Rotate entries act as commands
            // that the PrintType setter runs when chosen.
            SetPrintTypes = new PageElementTypeCollection(new[]
                                                              {
                                                                  new PageElementType(DefaultType, printElementName,
                                                                                      true),
                                                                  new PageElementType(
                                                                      PrintBorder,
                                                                      Properties.Resources.String_ToggleBorder, false),
                                                                  new PageElementType(
                                                                      RotateText,
                                                                      Properties.Resources.String_Rotate, false)
                                                              });
            // Assigned through base so the command switch in this class's PrintType setter does
            // not run during construction.
            base.PrintType = GetPrintTypes[0];
        }

        public PrintUIABRISReport(IEnumerable<ISession> currentSessions) : this()
        {
            //set the sessions
            if (currentSessions != null)
            {
                // Every ABRIS session overwrites abrisSession, so with several ABRIS sessions the
                // last one in the sequence is used.
                foreach (ISession session in currentSessions)
                    if (session.Module == ModuleId.ABRIS)
                        abrisSession = new ABRISTestData.Session(session);
            }
            if (abrisSession != null)
            {
                xReport = abrisSession.Report;
                // Any occurrence of "<html" marks the report as HTML; an empty report contains
                // none, so it takes the XAML branch.
                isHtml = xReport.IndexOf("<html") >= 0;
                // An HTML report is unpacked by MhtToHtml, which itself returns "" on failure, so
                // xReport is never null here.
                xReport = xReport == string.Empty ? "" : isHtml ? MhtToHtml(xReport) : xReport;
            }
            else
            {
                xReport = "";
                                   }
            if (isHtml)
            {
                // Loading is asynchronous, so the constructor blocks until DocumentCompleted
                // clears wait or the timer gives up.
                browser.DocumentCompleted += BrowserDocumentCompleted;
                Timer t = new Timer();
                t.Interval = 100;
                int counter = 0;
                wait = true;
                // Each tick adds 100 to counter and re-arms the timer while still waiting; after
                // 50 ticks counter reaches 5000 and the tick clears wait.
                t.Tick += (s1, s2) =>
                              {
                                  t.Enabled = false;
                                  counter += 100;
                                  if (wait && counter < 5000)
                                  {
                                      t.Enabled = true;
                                      return;
                                  }
                                  wait = false;
                                  
                              };
                // Assigning DocumentText starts the load; completion is only reported once
                // messages are processed.
                browser.DocumentText = xReport;
                t.Enabled = true;
                // Application.DoEvents lets the browser events and the timer ticks run on this
                // thread; without it wait would never change.
                while(wait)
                {
                    Thread.Sleep(200);
                    Application.DoEvents();
                }
                // Detached so later navigation cannot touch wait after construction.
                browser.DocumentCompleted -= BrowserDocumentCompleted;


            }
            else
            {
                Xaml = xReport;
            }
        }

        /// <summary>
        /// Tick handler of imageTimer: stopping it makes each Start in Print produce a single tick,
        /// after which a new XAML render is allowed.
        /// </summary>
        private void ImageTimerClick(object O1, object O2)
        {
           imageTimer.Stop();
           CanLoad = true;
        }

        private void BrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            wait = false;
        }

        /// <summary>
        /// Unpacks an MHT string into a temporary folder and returns the text of the main HTML
        /// file, or "" if unlocking or unpacking fails.
        /// </summary>
        private static string MhtToHtml(string htmlstring)
        {
            Chilkat.Mht mht = new Chilkat.Mht();
            bool success = mht.UnlockComponent("YOUR_CHILKAT_UNLOCK_CODE");
            if (!success)
            {
                MessageBox.Show(ABRIS.ABRISTestUIPrint.Properties.Resources.String_UnlockFailed);
                    return string.Empty;
            }
            // A fixed folder under the system temp path, reused by every call.
            string tempPath = Path.GetTempPath() + "\\ZALNERO\\PW\\AUD\\";
            DirectoryInfo dir;
            // The folder is emptied by deleting it with its contents; Directory.Delete throws
            // DirectoryNotFoundException, an IOException, when it is absent, and the catch still
            // creates it.
            try
            {
                Directory.Delete(tempPath, true);
                dir = Directory.CreateDirectory(tempPath);
            }
            catch (IOException)
            {
                dir = Directory.CreateDirectory(tempPath);
            }
            // Writes report.htm and its related parts into the same folder, so relative references
            // in the HTML resolve to the unpacked files.
            success = mht.UnpackMHTString(htmlstring, dir.FullName, "report.htm", dir.FullName);
            if (!success)
            {
                return string.Empty;
            }
            string content;
            // Reads the unpacked main page back as text; it is then loaded through DocumentText.
            using (StreamReader sr = File.OpenText(dir.FullName + @"\report.htm"))
            {
                content = sr.ReadToEnd();
                sr.Close();
            }

            return content;
        }
        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                {
                    components.Dispose();
                }

            base.Dispose(disposing);
        }

        public new PageElementType PrintType
        {
            get { return base.PrintType; }

            // The value is not stored; each selection runs its action and the getter keeps
            // returning the base value.
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case DefaultType: // Nothing to do
                            break;

                        // Rotation cycles in quarter turns, e.g. 270 + 90 = 360 wraps to 0, so it
                        // stays within 0, 90, 180 or 270.
                        case RotateText:
                            // Rotate the element
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                                ElementSettings.Rotation = 0;
                            SetData();
                            break;

                        case PrintBorder: // toggle the border
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;

                    }
                }
            }
        }

        /// <summary>
        /// Entry used with a page control: takes the control's print bounds, applies the element's
        /// rotation and border, and draws through Print(Graphics, Rectangle).
        /// </summary>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = Rectangle.Truncate(controlRef.PrintBounds);
            bool border = ElementSettings.Border;
            // Shapes.Rotate takes r by ref, so the drawing below uses whatever rectangle it leaves
            // for the rotated space.
            Shapes.Rotate(content, ref r, ElementSettings.Rotation);
            Print(content, r);
            
            // Drawn after the content so the border lies on top, using the same rectangle as the
            // content.
            if (border)
                DrawBorder(content, r);
        }

        /// <summary>
        /// Draws into a given rectangle with no rotation and no border.
        /// </summary>
        public void Print(Graphics content, Rectangle r, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle R = r;
            Shapes.Rotate(content, ref R, 0);
            Print(content, R);
        }

        /// <summary>
        /// Core drawing step shared by both public overloads.
        /// </summary>
        protected void Print(Graphics content, Rectangle rect)
        {
            // The browser's Location plus the target origin gives the drawing point, e.g. browser
            // at (0,0) and rect at (40,60) draws at (40,60).
            Point Point1 = browser.Location;
            Point1.Offset(rect.Location);

            if (isHtml)
            {
                // Resizing reflows the page to the print width, so the snapshot matches the target
                // area.
                if (browser.Size != rect.Size)
                    browser.Size = new Size(rect.Width, rect.Height);
                // The bitmap is created from content, so it uses that surface's resolution.
                using (Bitmap bitmap = new Bitmap(rect.Width, rect.Height, content))
                {
                    browser.DrawToBitmap(bitmap, browser.ClientRectangle);
                    content.DrawImage(bitmap, new Rectangle(Point1, browser.Size));
                }
            }
            else
            {
                if (this.CanLoad)
                {
                    // Re-render only when there is no image yet or the size changed, e.g. 200x100
                    // then 300x150 triggers a second render once CanLoad is true again.
                    if (buffer == null || OldHeigth != rect.Height || OldWidth != rect.Width)
                    {

                        new XamlToImage(rect.Height, rect.Width, content.DpiX, content.DpiY, PixelFormats.Pbgra32, Xaml,
                                        ref buffer);
                        OldHeigth = rect.Height;
                        OldWidth = rect.Width;
                        // Blocks further renders until imageTimer ticks.
                        this.CanLoad = false;
                        imageTimer.Start();
                    }
                }
                {
                    // Draws at the cached size, so while CanLoad is false a size change still
                    // shows the earlier image at its old size.
                    content.DrawImage(buffer, new Rectangle(Point1.X, Point1.Y, OldWidth, OldHeigth));
                }
            }
        }

        
        #endregion

        #region "HelperMethods"

        /// <summary>
        /// Draws a square-cornered black outline around bounds using a rectangle path from Shapes.
        /// </summary>
        public void DrawBorder(Graphics g, Rectangle bounds)
        {
            using (GraphicsPath p = Shapes.GetRectanglePath(bounds, Corners.All, 0))
            {
                g.DrawPath(Pens.Black, p);
            }
        }
        #endregion
    }
}
