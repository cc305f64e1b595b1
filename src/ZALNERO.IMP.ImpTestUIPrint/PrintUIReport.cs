/*
 * Builds a print-page element that shows the report text stored in IMP session settings. The
 * session constructor reads and base64-decodes the Report node of each IMP session's settings XML.
 * Text containing "<html" is treated as MHT, unpacked to HTML in a temp folder and loaded into a
 * hidden WebBrowser; other text is kept as XAML. Print rotates the page rectangle and then either
 * snapshots the browser into a bitmap or renders the XAML into a cached image that is redrawn only
 * when the target size changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using Chilkat;
using ZALNERO.IMP.ImpTestUIPrint.Properties;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    public class PrintUIReport : PrintElementBase, IPrintable
    {
        #region Attributs

        private const string defaultType = "default";
        private const string printBorder = "Border";
        private const string printElementName = "IMPReport";
        private const string rotateText = "Rotate";

        /// <summary>
        /// Off-screen browser used as a renderer for HTML reports. Scroll bars are turned off so
        /// they do not appear in the snapshot.
        /// </summary>
        private readonly WebBrowser browser;

        private readonly IContainer components;
        private readonly string ReportText = "";

        /// <summary>
        /// Render cache for XAML reports: buffer holds the last image, OldWidth and OldHeigth hold
        /// the size it was made for, and CanLoad forces the first render.
        /// </summary>
        private bool CanLoad = true;
        /// <summary>
        /// Set while an HTML document is loading, and cleared either by DocumentCompleted or by the
        /// timeout timer.
        /// </summary>
        private bool wait;
        private readonly string Xaml;
        private Image buffer;
        private int OldHeigth;
        private int OldWidth;
        private bool isHtml;

        #endregion Attributs

        public PrintUIReport()
        {
            components = new Container();
            browser = new WebBrowser();
            browser.ScrollBarsEnabled = false;
            PrintName = printElementName;

            PrintDisplayName = Resources.IMPReport;

            SetPrintTypes = new PageElementTypeCollection(new[]
                {
                    new PageElementType(defaultType, Resources.IMPReport, true),
                    new PageElementType(rotateText, Resources.Rotate, false),
                    new PageElementType(printBorder, Resources.ToggleBorder, false)
                });

            base.PrintType = GetPrintTypes[0];
        }

        public PrintUIReport(IEnumerable<ISession> currentSessions)
            : this()
        {
            // Any exception while reading the settings is swallowed, and the element keeps
            // whatever state was set up to that point.
            try
            {
                XmlElement reportChoiceNode = null;

                if (currentSessions != null)
                {
                    foreach (ISession currentSession in currentSessions)
                    {
                        if (currentSession.Module == ModuleId.IMP)
                        {
                            XmlDocument document = new XmlDocument();
                            document.XmlResolver = null;
                            // The position is reset before ReadToEnd, the reader's first read, so
                            // the whole settings stream is read.
                            StreamReader sr = new StreamReader(currentSession.Settings);
                            currentSession.Settings.Position = 0;
                            string content = sr.ReadToEnd();
                            document.LoadXml(content);
                            reportChoiceNode = XmlHelper.SelectSingleNode(document.DocumentElement, "Report");
                            if (reportChoiceNode != null)
                            {
                                string base64 = reportChoiceNode.InnerText;
                                if (base64 != string.Empty)
                                {
                                    ReportText = XmlHelper.Base64Decode(base64);
                                }
                                // An empty Report node leaves ReportText unchanged. Text that is
                                // still empty becomes the String_NoData message and goes down the
                                // XAML branch, because it contains no <html.
                                isHtml = ReportText.IndexOf("<html") >= 0;
                                ReportText = ReportText == string.Empty ? Resources.String_NoData : isHtml ? MhtToHtml(ReportText) : ReportText;
                                if (isHtml)
                                {
                                    browser.DocumentCompleted += browser_DocumentCompleted;
                                    // The timer bounds the wait. Each 100 ms tick adds 100 to
                                    // counter and re-arms itself while wait is true, so after 50
                                    // ticks (5000 ms) wait is cleared even if the page never
                                    // completes.
                                    var t = new System.Windows.Forms.Timer {Interval = 100};
                                    var counter = 0;
                                    wait = true;
                                    t.Tick += delegate
                                        {
                                            t.Enabled = false;
                                            counter += 100;
                                            if (wait && counter < 5000)
                                            {
                                                t.Enabled = true;
                                            }
                                            else
                                            {
                                                wait = false;
                                            }
                                        };
                                    browser.DocumentText = ReportText;
                                    t.Enabled = true;
                                    // Blocks the constructor until loading ends.
                                    // Application.DoEvents lets the browser and timer events run
                                    // on this thread in the meantime.
                                    while (wait)
                                    {
                                        Thread.Sleep(200);
                                        Application.DoEvents();
                                    }
                                    // The handler is detached so that later document loads do not
                                    // change wait.
                                    browser.DocumentCompleted -= browser_DocumentCompleted;
                                }
                                else
                                {
                                    Xaml = ReportText;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            wait = false;
        }

        /// <summary>
        /// Unpacks an MHT string into report.htm in a temp folder and returns the HTML read back
        /// from it. An unlock or unpack failure returns an empty string, and an unlock failure also
        /// shows a message.
        /// </summary>
        private static string MhtToHtml(string htmlstring)
        {
            var obj = new Mht();
            var unlocked = obj.UnlockComponent("CHILKAT_MHT_UNLOCK_CODE");
            if (!unlocked)
            {
                ZenveNo.UI.MessageBox.Show(Resources.UnlockFailed, "Imp Print", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return string.Empty;
            }
            string fileName = "report.htm";
            string str = Path.GetTempPath() + "\\ZALNERO\\PW\\AUD\\";
            DirectoryInfo directoryInfo;
            try
            {
                // Deletes old files first so files from a previous report are not mixed in. An
                // IOException, such as a file still in use, falls back to the existing folder,
                // which is created if it does not exist yet.
                Directory.Delete(str, true);
                directoryInfo = Directory.CreateDirectory(str);
            }
            catch (IOException)
            {
                directoryInfo = Directory.CreateDirectory(str);
            }
            // The main file is named report.htm, and its parts are unpacked into the same folder.
            bool success = obj.UnpackMHTString(htmlstring, directoryInfo.FullName, fileName, directoryInfo.FullName);
            if (!success)
            {
                return string.Empty;
            }
            string report;
            using (StreamReader sr = File.OpenText(directoryInfo.FullName + @"\" + fileName))
            {
                report = sr.ReadToEnd();
                sr.Close();
            }
            return report;
        }

        #region IDispose members

        /// <summary>
        /// The component container is disposed only on explicit disposal, but the browser is
        /// disposed whenever it is still alive, and exceptions from that call are ignored.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            if ((browser != null) && !browser.IsDisposed)
            {
                try
                {
                    browser.Dispose();
                }
                catch (Exception)
                {
                }
            }
            base.Dispose(disposing);
        }

        #endregion IDispose members

        #region Implementation of IPrintable

        public PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                // A menu choice arrives as an assignment and runs its action without storing the
                // value. Rotation wraps from 270 back to 0.
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case defaultType:
                            break;
                        case rotateText:
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }
                            SetData();
                            break;
                        case printBorder:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                    }
                }
            }
        }

        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;

            // There is no designMode branch here, so the report itself is drawn in design mode as
            // well.
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);

            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            Print(content, rect);

            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        #endregion Implementation of IPrintable

        protected void Print(Graphics content, Rectangle rect)
        {
            // The drawing point is the browser's own location shifted by the rectangle's top-left
            // corner.
            Point p = browser.Location;
            p.Offset(rect.Location);
            if (isHtml)
            {
                if (browser.Size != rect.Size)
                {
                    browser.Size = new Size(rect.Width, rect.Height);
                }
                // The bitmap takes the resolution of the page Graphics. DrawToBitmap captures the
                // browser's client area, which is then drawn at the browser's size.
                using (var bmp = new Bitmap(rect.Width, rect.Height, content))
                {
                    browser.DrawToBitmap(bmp, browser.ClientRectangle);
                    content.DrawImage(bmp, new Rectangle(p, browser.Size));
                }
            }
            else
            {
                // CanLoad becomes false after the first render. Later size changes render the
                // buffer again at the new size.
                if (CanLoad || (OldHeigth != rect.Height) || (OldWidth != rect.Width))
                {
                    // A cached buffer of the right size is reused. Printing at 400x300 twice
                    // renders once; a later print at 500x300 renders again and updates OldWidth to
                    // 500.
                    if ((buffer == null) || (OldHeigth != rect.Height) || (OldWidth != rect.Width))
                    {
                        new XamlToImage(rect.Height, rect.Width, content.DpiX, content.DpiY,
                                        System.Windows.Media.PixelFormats.Pbgra32, Xaml, ref buffer);
                        OldHeigth = rect.Height;
                        OldWidth = rect.Width;
                        CanLoad = false;
                    }
                }
                // The image is drawn at the size it was rendered for.
                content.DrawImage(buffer, new Rectangle(p.X, p.Y, OldWidth, OldHeigth));
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // PrintUIReport
            // 
            Name = "PrintUIReport";
            ResumeLayout(false);
        }
    }
}
