using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;

namespace ZALNERO.AUD.AUDTestUIPrint
{
	using DrawingImage = System.Drawing.Image;

	/// <summary>
	/// IPrintable user control used to display a XAML report or HTML.
	/// </summary>
	public class PrintUIReport : PrintElementBase, ZenveNo.PrintWizard.IPrintable
	{
		/// <summary>
		/// These names are matched in the PrintType setter and must equal the names given to the
		/// PageElementType entries in the constructor.
		/// </summary>
		private const string DefaultType = "default";
		private const string PrintBorder = "Border";
		private const string PrintElementName = "Report";
		private const string RotateText = "Rotate";

		private System.ComponentModel.IContainer components;
		// Old browser. If the report isn't an html isn't used.
		private WebBrowser browser;
		private readonly string htmlReport;
		private readonly string Xaml;
		private readonly ZALNERO.AUD.AUDData.Session session;
		/// <summary>
		/// Once started, each tick sets CanLoad again, so the XAML image is rendered at most once
		/// per 100 ms tick.
		/// </summary>
		private Timer imageTimer = new Timer();
		private Timer htmlTimer = new Timer();
		private bool CanLoad = true;
		private bool wait;
		private bool isHtml;
		private DrawingImage buffer;
		private int OldHeigth;
		private int OldWidth;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PrintUIReport()
		{
			InitializeComponent();
			PrintName = PrintElementName;
			PrintDisplayName = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.AUDReport;
			// Types controll how the object will print.
			SetPrintTypes = new ZenveNo.PrintWizard.PageElementTypeCollection(new ZenveNo.PrintWizard.PageElementType[] {
					new ZenveNo.PrintWizard.PageElementType(DefaultType, Properties.Resources.AUDReport, true),
					new ZenveNo.PrintWizard.PageElementType(RotateText, Properties.Resources.Rotate, false),
                    new ZenveNo.PrintWizard.PageElementType(PrintBorder, Properties.Resources.ToggleBorder, false) });
			// The default type is the first in the array.
			base.PrintType = GetPrintTypes[0];
		}

		/// <summary>
		/// Test constructor.
		/// </summary>
		/// <param name="currentSessions"></param>
		public PrintUIReport(System.Collections.Generic.IEnumerable<ZenveNo.DatabaseInterface.ISession> currentSessions) :
			this()
		{
			imageTimer.Interval = 100;
			imageTimer.Start();
			imageTimer.Tick += ImageTimerClick;
			if (currentSessions != null)
			{
				foreach (var ses in currentSessions)
				{
					if (ses != null && ses.Module == ZenveNo.DatabaseInterface.ModuleId.AUD)
					{
	                    session = new AUDData.Session(ses);
						break;
					}
				}
			}
			if (session != null)
			{
				htmlReport = session.Report;
				// The HTML test runs on the raw stored report before conversion and is a
				// case-sensitive substring match.
				isHtml = htmlReport.IndexOf("<html") >= 0;
				// An empty report becomes the NoData text; it has no "<html", so it takes the XAML
				// path.
				htmlReport = htmlReport == string.Empty ? Properties.Resources.NoData : isHtml ? MhtToHtml(htmlReport) : htmlReport;
			}
			else
			{
				htmlReport = Properties.Resources.NoData;
			}
			if (isHtml)
			{
				// The handler is attached before DocumentText is set so that a fast completion
				// still ends the wait.
				browser.DocumentCompleted += BrowserDocumentCompleted;
				htmlTimer = new Timer();
				htmlTimer.Interval = 100;
				int counter = 0;
				wait = true;

				// This is a fallback in case DocumentCompleted never fires: after 50 ticks the
				// counter reaches 5000 and waiting stops.
				htmlTimer.Tick += delegate {
					// Disabling first keeps a tick from firing again while this handler runs.
					htmlTimer.Enabled = false;
					counter += 100;
					if (wait && counter < 5000)
					{
						htmlTimer.Enabled = true;
					}
					else
					{
						wait = false;
					}
				};

				browser.DocumentText = htmlReport;
				htmlTimer.Enabled = true;

				// The browser load and the timer ticks need this thread's message loop, so without
				// DoEvents the wait flag would never clear.
				while (wait)
				{
					System.Threading.Thread.Sleep(200);
					Application.DoEvents();
				}

				// The handler is detached so that later document loads no longer touch the wait
				// flag.
				browser.DocumentCompleted -= BrowserDocumentCompleted;
			}
			else
			{
				// Non-HTML reports are kept as XAML source and rendered to an image in Print.
				Xaml = htmlReport;
			}
		}

		private void ImageTimerClick(object O1, object O2)
		{
			CanLoad = true;
		}

		/// <summary>
		/// Wraps the NoData text in a white page that centres it.
		/// </summary>
		private static string NoDataString
		{
			get {
				return emptyHtmlA + ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.NoData + emptyHtmlB;
			}
		}
		#region IDisposable Members

		/// <summary>
		/// Releases the unmanaged resources used and optionally the managed resources.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			// Timers are stopped whether or not disposing is set.
			if (imageTimer != null)
			{
				imageTimer.Stop();
				imageTimer.Tick -= ImageTimerClick;
				imageTimer = null;
			}

			if (htmlTimer != null)
			{
				htmlTimer.Stop();
				htmlTimer.Dispose();
				htmlTimer = null;
			}

			// Exceptions from the base disposal are swallowed.
			try
			{
				base.Dispose(disposing);
			}
			catch { }
		}

		#endregion

		#region Component Designer generated code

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

		private void BrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			wait = false;
		}

		/// <summary>
		/// This hopefully transnlates the <see cref="PrintUIReport" /> object's type to line up with this objects PrintType delegate.
		/// </summary>
		public new ZenveNo.PrintWizard.PageElementType PrintType
		{
			get {
				return base.PrintType;
			}

			set {
				if (value != null)
				{
					switch (value.Name)
					{
						case PrintBorder:
							// Choosing Border or Rotate acts as a one-shot command; base.PrintType
							// is never reassigned here.
							ElementSettings.Border = !ElementSettings.Border;
							SetData();
							break;

						case RotateText:
							// The rotation steps through 0, 90, 180, 270 and then back to 0.
							ElementSettings.Rotation = ElementSettings.Rotation + 90;
							if (ElementSettings.Rotation >= 360)
							{
								ElementSettings.Rotation = 0;
							}
							SetData();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Imposed by the <see cref="IPrintable" /> interface.
		/// </summary>
		/// <param name="content"></param>
        /// <param name="controlRef"></param>
        /// <param name="designMode"></param>
        public void Print(Graphics content, ZenveNo.PrintWizard.IControl controlRef, bool designMode)
		{
			content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			// Truncate drops fractions, e.g. a width of 200.8 becomes 200.
			Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);

			// The control is sized from the bounds before Rotate may alter rect.
			if (Size != rect.Size)
			{
				Size = rect.Size;
			}

            ZenveNo.UI.Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

			Print(content, rect);

			if (ElementSettings.Border)
			{
				PrintElementBase.DrawBorder(content, rect);
			}
		}



		/// <summary>
		/// This converts a mht file into an html file.
		/// </summary>
		/// <param name="htmlstring">file to be converted</param>
		/// <returns>fixed format string</returns>
		private static string MhtToHtml(string htmlstring)
		{
			Chilkat.Mht mht = new Chilkat.Mht();
			// The component must be unlocked before unpacking; on failure the user is told and an
			// empty string is returned.
			bool success = mht.UnlockComponent("CHILKAT_MHT_UNLOCK_CODE");
			if (!success)
			{
				ZenveNo.UI.MessageBox.Show(ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.UnlockFailed);
				return string.Empty;
			}
			string tempDirPath = Path.GetTempPath() + @"\ZALNERO\PW\AUD\";
			DirectoryInfo TempDir;
			try
			{
				// The folder is deleted and recreated so that files from an earlier report are not
				// read back; on an IOException the folder is kept, or created if missing.
				Directory.Delete(tempDirPath, true);
				TempDir = Directory.CreateDirectory(tempDirPath);
			}
			catch (IOException)
			{
				TempDir = Directory.CreateDirectory(tempDirPath);
			}
			// The HTML is written as report.htm, with its parts in the same folder, and read back
			// below.
			success = mht.UnpackMHTString(htmlstring, TempDir.FullName, "report.htm", TempDir.FullName);
			if (!success)
			{
				return string.Empty;
			}
			string htmlout;
			using (StreamReader sr = File.OpenText(TempDir.FullName + @"\report.htm"))
			{
				htmlout = sr.ReadToEnd();
				sr.Close();
			}
			return htmlout;
		}

		const string emptyHtmlA = "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/><title></title></head><body><table bgcolor=\"white\" height=\"100%\" width=\"100%\"><tr><td align=\"center\" valign=\"middle\"><font style=\"font-size: 8.25pt; color: black; font-family: Tahoma, Verdana, Arial\" face=\"Tahoma\" size=\"3\">";
		const string emptyHtmlB = "</font></td></tr></table></body></html>";

		/// <summary>
		/// Prints after Rotations and white space are determined.
		/// Is shared by the control and working libs.
		/// </summary>
		/// <param name="content">What the object gets printed onto</param>
		/// <param name="rect">The bounds of the object</param>
		/// <remarks>Private virtual functions are not allowed</remarks>
		protected void Print(Graphics content, Rectangle rect)
		{
			// The browser's position is shifted by rect so the image lands inside the print
			// bounds.
			Point location = browser.Location;
			location.Offset(rect.Location);
			if (isHtml)
			{
				// The bitmap takes its resolution from the target Graphics.
				using (var bm = new Bitmap(rect.Width, rect.Height, content))
				{
					// This causes the browser to load its contents into the bitmap.
					browser.DrawToBitmap(bm, browser.ClientRectangle);
					content.DrawImage(bm, new Rectangle(location, browser.Size));
				}
			}
			else
			{
				if (CanLoad)
				{
					// The XAML is rendered again only when allowed by the timer and when there is
					// no buffer or the size changed; CanLoad is then cleared until the next tick.
					if (buffer == null || OldHeigth != rect.Height || OldWidth != rect.Width)
					{
						new ZenveNo.PrintWizard.XamlToImage(rect.Height, rect.Width, content.DpiX, content.DpiY, System.Windows.Media.PixelFormats.Pbgra32, Xaml, ref buffer);
						OldHeigth = rect.Height;
						OldWidth = rect.Width;
						CanLoad = false;
					}
				}
				// The image is drawn at the size it was last rendered at, not at the current rect
				// size.
				content.DrawImage(buffer, new Rectangle(location.X, location.Y, OldWidth, OldHeigth));
			}
		}
	}
}
