using System;
using ZenveNo.PrintWizard;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.TestData;
using ZALNERO.HIT.HITTestUIPrint.Properties;
using System.Drawing;
using System.IO;
using Chilkat;
using ZenveNo.DatabaseInterface;
using ZenveNo.UI.Logic;

namespace ZALNERO.HIT.HITTestUIPrint
{
    /// <summary>
    /// Defines the print instructions for an HTML report
    /// </summary>
    public class PrintUIReport : PrintElementBase
    {
        /// <summary>
        /// Constant for the print elemennt type default
        /// </summary>
        private const string defaultType = "default";

        /// <summary>
        /// Constant for the print elemennt type printBorder
        /// </summary>
        private const string printBorder = "Border";

        /// <summary>
        /// Constant for the print elemennt name Report
        /// </summary>
        private const string printElementName = "Report";

        /// <summary>
        /// Constant for the print elemennt type rotateText
        /// </summary>
        private const string rotateText = "Rotate";

        /// <summary>
        /// The html code for an empty report part I
        /// </summary>
        private const string emptyHtmlA = "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/><title></title></head><body><table bgcolor=\"white\" height=\"100%\" width=\"100%\"><tr><td align=\"center\" valign=\"middle\"><font style=\"font-size: 8.25pt; color: black; font-family: Tahoma, Verdana, Arial\" face=\"Tahoma\" size=\"3\">";

        /// <summary>
        /// The html code for an empty report part II
        /// </summary>
        private const string emptyHtmlB = "</font></td></tr></table></body></html>";

        /// <summary>
        /// The html report as a string
        /// </summary>
        private readonly string htmlReport;

        /// <summary>
        /// The raw report content used for rendering as XAML
        /// </summary>
        private readonly string Xaml;

        /// <summary>
        /// The session data that contains the HIT report
        /// </summary>
        private SessionData sessionData = null;

        /// <summary>
        /// True if the session data contains html
        /// </summary>
        private bool isHtml = false;

        /// <summary>
        /// Stores the rendered image of the report
        /// </summary>
        private Image buffer = null;

        /// <summary>
        /// Timer that allows the report image to be reloaded
        /// </summary>
        private System.Windows.Forms.Timer imageTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// A Value indicates if you are allowed to load the report from the XAML
        /// </summary>
        private bool CanLoad = true;

        /// <summary>
        /// the old heigth of the report
        /// </summary>
        private int OldHeigth = 0;

        /// <summary>
        /// The old width of the report
        /// </summary>
        private int OldWidth = 0;

        /// <summary>
        /// Executes all necessary instructions for creating a printed representation
        /// of the print object.
        /// </summary>
        public PrintUIReport()
        {
            //  required for Windows Form Designer support
            InitializeComponent();
            // Initializes the print element
            PrintName = PrintUIReport.printElementName;
            PrintDisplayName = Resources.HITReport;
            // Sets the supported print types
            SetPrintTypes = new PageElementTypeCollection(
                    new PageElementType[] {
                        new PageElementType(PrintUIReport.defaultType, Resources.HITReport, true),
                        new PageElementType(PrintUIReport.rotateText, Resources.Rotate),
                        new PageElementType(PrintUIReport.printBorder, Resources.ToggleBorder)});
            base.PrintType = GetPrintTypes[0];           
        }

        /// <summary>
        /// Executes all necessary instructions for creating a printed representation
        /// of the print object.
        /// </summary>
        /// <param name="currentSessions">
        /// Defines the collection of sessions which will be printed.
        /// </param>
        public PrintUIReport(IEnumerable<ZenveNo.DatabaseInterface.ISession> currentSessions) : this()
        {
            imageTimer.Interval = 100;
            imageTimer.Start();
            imageTimer.Tick += new EventHandler(ImageTimerClick);
            // Get all sessions received      
            int SessionCount = 0;
            if (currentSessions != null)
                foreach (ISession session in currentSessions)
                {
                    if (session != null && session.Module == ModuleId.HIT)
                    {
                        sessionData = new SessionData(session);
                        SessionCount++;
                    }
                }
            // Load the html
            if (sessionData != null && SessionCount == 1)
            {
                this.Xaml = htmlReport = sessionData.Report;
                htmlReport = htmlReport == string.Empty ? NoDataString : MhtToHtml(htmlReport);
            }
            else
                htmlReport = NoDataString;
            isHtml = htmlReport.IndexOf("<html") >= 0;
            if (isHtml)
            {
                this.browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_DocumentCompleted);
                Timer t = new Timer();
                t.Interval = 100;
                int counter = 0;
                t.Tick += delegate
                {
                    t.Enabled = false;
                    counter += 100;
                    if (wait && counter < 5000)
                        t.Enabled = true;
                    else
                        wait = false;
                };
                wait = true;
                browser.DocumentText = htmlReport;
                t.Enabled = true;
                while (wait)
                {
                    System.Threading.Thread.Sleep(200);
                    Application.DoEvents();
                }
                this.browser.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(browser_DocumentCompleted);
            }
        }

        /// <summary>
        /// Returns an empty html report
        /// </summary>
        private static string NoDataString
        {
            get
            {
                return emptyHtmlA + Resources.NoData + emptyHtmlB;
            }
        }

        /// <summary>
        /// Eventhandler that allowes you to load the report
        /// </summary>
        private void ImageTimerClick(Object O1, Object O2)
        {
            this.CanLoad = true;
        }

        /// <summary>
        /// A value indicates if the constructor still waits for the report document to load
        /// </summary>
        private bool wait = false;

        /// <summary>
        /// Eventhandler for finishing the showing of the report
        /// </summary>
        private void browser_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            wait = false;
         }
        
        /// <summary>
        /// From the IPrintable interface. Provides the main selector
        /// for the Print method.
        /// </summary>
        public override PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                if (value == null)
                    return;
                switch (value.Name)
                {
                    case PrintUIReport.rotateText:
                        ElementSettings.Rotation += 90;
                        if (ElementSettings.Rotation >= 360)
                            ElementSettings.Rotation = 0;
                        SetData();                          
                        break;
                    case PrintUIReport.printBorder:
                        ElementSettings.Border = !ElementSettings.Border;
                        SetData();
                        break;
                }
            }
        }

        /// <summary>
        /// From the IPrintable interface. Prints the contents of the Report to
        /// the specified graphics surface and respects the rotation requested by
        /// the user.
        /// </summary>
        /// <param name="content">
        /// The graphics context for the report preview
        /// </param>
        /// <param name="controlRef">Defines a reference to the control object
        /// making the request. This reference can be used to access the
        /// printable bounds, control container, etc.</param>
        /// <param name="designMode">Defines the designMode. If not set, the content is only
        /// stretched to the width of the page.</param>
        public override void Print(Graphics content, ZenveNo.PrintWizard.IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Rectangle RectangleToDrawIn = Rectangle.Truncate(controlRef.PrintBounds);
            if (this.Size != RectangleToDrawIn.Size)
                this.Size = RectangleToDrawIn.Size;
            ZenveNo.UI.Shapes.Rotate(content, ref RectangleToDrawIn, ElementSettings.Rotation);
            Print(content, RectangleToDrawIn);            
            if (ElementSettings.Border)
                DrawBorder(content, RectangleToDrawIn);
        }

        /// <summary>
        /// A method to convert a mht into html
        /// </summary>
        /// <param name="htmlstring">String of the mht</param>
        /// <returns>A String with the html code of the report</returns>
        private static string MhtToHtml(string htmlstring)
        {
            Mht m = new Mht();
            bool success = m.UnlockComponent("YOUR_CHILKAT_UNLOCK_CODE");
            if (!success)
            {
                ZenveNo.UI.MessageBox.Show(Resources.UnlockFailed);
                return string.Empty;
            }
            string TempFolder = System.IO.Path.GetTempPath() + "ZALNERO\\PW" + "\\HIT" + "\\";
            DirectoryInfo directory;
            try
            {
                if (Directory.Exists(TempFolder))
                    Directory.Delete(TempFolder, true);
                directory = Directory.CreateDirectory(TempFolder);
            }
            catch (IOException)
            {
                directory = new DirectoryInfo(TempFolder);
            }
            success = m.UnpackMHTString(htmlstring, directory.FullName, "report.htm", directory.FullName);
            if (!success)
                return string.Empty;
            string html;
            using (StreamReader sr = File.OpenText(directory.FullName + @"\report.htm"))
            {
                html = sr.ReadToEnd();
                sr.Close();
            }
            return html;
        }

        /// <summary>
        /// Print the Report in the passed rectangle
        /// </summary>        
        protected void Print(System.Drawing.Graphics content, Rectangle rect)
        {
            Point RenderPoint = browser.Location;
            RenderPoint.Offset(rect.Location);
            if (isHtml)
            {
                using (Bitmap bitmap = new Bitmap(rect.Width, rect.Height, content))
                {
                    browser.DrawToBitmap(bitmap, browser.ClientRectangle);
                    content.DrawImage(bitmap, new Rectangle(RenderPoint, browser.Size));
                }
            }
            else
            {
                if (CanLoad)
                    if (buffer == null || OldHeigth != rect.Height || OldWidth != rect.Width)
                    {
                    ZenveNo.PrintWizard.XamlToImage img = new ZenveNo.PrintWizard.XamlToImage(rect.Height,
                    rect.Width, content.DpiX, content.DpiY, System.Windows.Media.PixelFormats.Pbgra32, Xaml, ref buffer);
                        OldHeigth = rect.Height;
                        OldWidth = rect.Width;
                        CanLoad = false;
                    }
                content.DrawImage(buffer, new Rectangle(RenderPoint, browser.Size));
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                if (imageTimer != null)
                {
                    imageTimer.Stop();
                    imageTimer.Tick -= new EventHandler(ImageTimerClick);
                    imageTimer = null;
                }
                sessionData = null;
            }
            base.Dispose(disposing);
        }
        #region Designer Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The browser that renders the html report
        /// </summary>
        private System.Windows.Forms.WebBrowser browser;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
