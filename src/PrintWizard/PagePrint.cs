using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

using ZenveNo.PrintWizard.Logic;
using ZenveNo.PrintWizard.UI;

namespace ZenveNo.PrintWizard
{
	/// <summary>
	/// This class is responsible for preparing the document based on the current print mode.
	/// </summary>
	internal class PagePrint : PrintDocument
	{

		#region Fields
		/// <summary>
		/// Collection of Pages to print.
		/// </summary>
		private readonly Template.PageCollection pages;
		/// <summary>
		/// Specifies the current page being printed, or previewed.
		/// </summary>
		private int currentPage;
		/// <summary>
		/// Specifies whether the document is printed or previewed.
		/// </summary>
		private readonly PrintMode printMode;
		/// <summary>
		/// Signals that the current settings have been read (if necessary).
		/// </summary>
		internal static readonly ManualResetEvent settingsReady = new ManualResetEvent(false);
		/// <summary>
		/// Stores the default page settings of Guess Printer for a faster performance.
		/// </summary>
		private static PageSettingsCache defaultPageSettings = null;
		/// <summary>
		/// Splash from source app which is shown until the first printing page is drawn.
		/// </summary>
		private ZenveNo.UI.Splash splash;
		#endregion

		#region Properties

		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="p">
		/// Collection of Pages to print.
		/// </param>
		/// <param name="printMode">
		/// Specifies whether the PagePrint is in prepare or preview mode.
		/// </param>
		public PagePrint(Template.PageCollection p, PrintMode printMode, ZenveNo.UI.Splash splash)
		{
			InitializeComponent();

			this.pages = p;
			this.printMode = printMode;
			this.splash = splash;
			// Printing always starts at the first page; the page ranges are applied inside the
			// page handler.
			this.currentPage = 0;

			//Clear the cache from a previous print
			ElementInstance.Clear();
		}

		#endregion

		#region Methods

		/// <summary>
		/// ReadSettings on a separated thread to improve performance.
		/// </summary>
		internal static void Initialize()
		{
			// The printer settings are read on a background thread so the default printer lookup
			// does not hold up startup; PrintPage waits for them.
			Thread thread = new Thread(ReadSettings);
			thread.Name = "PagePrint read settings thread";
			thread.Priority = ThreadPriority.BelowNormal;
			thread.Start();
		}

		/// <summary>
		/// Event to print a page.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="ev">The <see cref="PrintPageEventArgs"/> instance containing the event data.</param>
		private void PagePrint_PrintPage(object sender, PrintPageEventArgs ev)
		{
			//Doesn't need to wait if called from print dialog because it happens when the user click on page setting
			if (!settingsReady.WaitOne(20000, false))
				ReadSettings();

			Page pageToPrint = pages[currentPage];

			PageSettings settings = ev.PageSettings;
			PageSettingsCache settingsCache;
			if (printMode == PrintMode.Printer)
			{
				settingsCache = new PageSettingsCache(settings);
				//If the range of pages to print are specified
				if (settings.PrinterSettings.PrintRange == PrintRange.SomePages &&
					currentPage + 1 < settings.PrinterSettings.FromPage)
				{
					//Has enough pages from the 'from' setting value
					if (pages.Count >= settings.PrinterSettings.FromPage)
					{
						currentPage = settings.PrinterSettings.FromPage - 1;
						pageToPrint = pages[currentPage];
					}
					else
					{
						//Doesn't have enough pages, so it needs to stop
						ev.HasMorePages = false;
						// The range starts past the last page, so the job stops without printing
						// anything.
						ev.Cancel = true;
						return;
					}
				}
			}
			else
			{
				settingsCache = defaultPageSettings;
			}

			// Landscape paper (width greater than height) later makes each element print rotated
			// by -90 degrees.
			bool isLandscape = settingsCache.Bounds.Width > settingsCache.Bounds.Height;
			bool printableAreaIsLandscape = settingsCache.PrintableArea.Width > settingsCache.PrintableArea.Height;

			// The rotation check is just to take account of the amount of space lost using auto-rotation of the page

			float zoomToHeight = (settingsCache.PrintableArea.Height - settingsCache.HardMarginY) / (printableAreaIsLandscape ? pageToPrint.Width : pageToPrint.Height);
			float zoomToWidth = (settingsCache.PrintableArea.Width - settingsCache.HardMarginX) / (printableAreaIsLandscape ? pageToPrint.Height : pageToPrint.Width);

			pageToPrint.Zoom = zoomToHeight < zoomToWidth ? zoomToHeight : zoomToWidth;

			Point loc;

			// Controls are walked from last to first, so the elements at the back of the z-order
			// are drawn first and the ones at the front end up on top.
			for (int i = pageToPrint.DesignContainer.Controls.Count - 1; i >= 0; i--)
			{
				Control c = pageToPrint.DesignContainer.Controls[i];

				if (c is PageElement)
				{
					PageElement currElement = (PageElement)c;
					if ((currElement.Element != null) && (currElement.Element.Visible))
					{
						loc = currElement.Location;
						// The location is pushed past the printer's hard margins and the page's
						// paper margin, both measured in the zoomed space.
						loc.Offset(settingsCache.HardMarginX, settingsCache.HardMarginY);
						loc.Offset((int)(pageToPrint.PaperMargin.Left * pageToPrint.Zoom), (int)(pageToPrint.PaperMargin.Top * pageToPrint.Zoom));
						// Each element draws on the page's own graphics, saved before and restored
						// after it: under libgdiplus a graphics made from a printer page's device
						// context is that page's graphics itself, and disposing it ends the page.
						Graphics scaledG = ev.Graphics;
						GraphicsState pageState = scaledG.Save();
						{
							// The graphics are scaled by the zoom, so the bounds are divided by
							// the zoom to come out at the right device size; for example, a zoom
							// of 0.5 doubles every coordinate.
							float zFactor = (float)(1 / pageToPrint.Zoom);
							// Mono's printer graphics (libgdiplus, PostScript) place and size text
							// by the world transform alone, in points, while shapes also follow
							// the Display page unit (1/100 inch, 0.72 point); in points with 0.72
							// in the transform, text lies where the shapes and the preview put it.
							if (printMode != PrintMode.PrintPreview && System.Type.GetType("Mono.Runtime") != null)
							{
								scaledG.PageUnit = GraphicsUnit.Point;
								scaledG.ScaleTransform(0.72f, 0.72f);
							}
							scaledG.ScaleTransform((float)pageToPrint.Zoom, (float)pageToPrint.Zoom);

							Rectangle bounds2 = new Rectangle((int)(loc.X * zFactor), (int)(loc.Y * zFactor), (int)(currElement.Width * zFactor), (int)(currElement.Height * zFactor));

							currElement.PrintBounds = bounds2;

							// Set up portrait printing if page size is landscape or viceversa
							if (isLandscape)
							{
								//Moved setclips functions after the transformations because they operate over the coordinate system as well
							   	scaledG.TranslateTransform(0, 0);
								scaledG.RotateTransform(-90);
								// After turning by -90 degrees, the drawing is shifted by the
								// scaled page height to bring it back onto the paper.
								scaledG.TranslateTransform(-(int)(settingsCache.Bounds.Height * zFactor), 0);
							}

							// The clip is set after the transform because it is given in the
							// transformed coordinate system.
							scaledG.SetClip(currElement.PrintBounds);

							GraphicsState state = scaledG.Save();
							if (printMode == PrintMode.PrintPreview)
							{
								CurrentPrintMode.Instance().IsPreView = true;
							}

							if (currElement.Element != null)
								currElement.Element.Print(scaledG, currElement, false);

							// The preview flag is global, so it is cleared after every element;
							// otherwise the next real print would still behave as a preview.
							CurrentPrintMode.Instance().IsPreView = false;
							scaledG.Restore(state);

							scaledG.Restore(pageState);
						}
					}
				}
			}

			if (pages.Count > (currentPage + 1))
			{
				// ToPage is one-based; when the next index reaches it, the range is finished and
				// the counter is reset for the next job.
				if (settings.PrinterSettings.PrintRange == PrintRange.SomePages && currentPage + 1 >= settings.PrinterSettings.ToPage)
				{
					ev.HasMorePages = false;
					//Reset to print the next time
					currentPage = 0;
					return;
				}
				else
				{
					ev.HasMorePages = true;
	
					// When elements are cached and at least two pages are still left, printing
					// goes on only if an element overflowed.
					if (ElementInstance.Items.Count > 0 && pages.Count > (currentPage + 2))
					{
						ev.HasMorePages = false;
						foreach (ElementInstance.Item item in ElementInstance.Items)
							if (item.Overflow)
								ev.HasMorePages = true;
					}
				}

				currentPage = currentPage + 1;
			}
			else
			{
				// The last page has been printed; resetting to zero lets the same document be
				// printed or previewed again.
				currentPage = 0;
			}
		}

		/// <summary>
		/// Retrieves the printers' settings using a background thread.
		/// </summary>
		private static void ReadSettings()
		{
			if (PrinterSettings.InstalledPrinters.Count > 0)
			{
				foreach (string printerName in PrinterSettings.InstalledPrinters)
				{
					PrinterSettings ds = new PrinterSettings();
					ds.PrinterName = printerName;
					if (ds.IsDefaultPrinter)
					{
						// Only the default printer's settings are cached, and these are the ones
						// used by preview.
						defaultPageSettings = new PageSettingsCache(ds.DefaultPageSettings);
						break;
					}
				}
			}

			// The event is set even when no printer is installed, so waiting threads are released,
			// but the cached settings then remain null.
			settingsReady.Set();
		}

		/// <summary>
		/// Closes the splash once printing has ended.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEndPrint(PrintEventArgs e)
		{
			base.OnEndPrint(e);

			//It will wait until pages is ready to be printed
			if (splash != null)
			{
				splash.Close();
				//Need to set to null otherwise the preview won't be drawn again
				splash = null;
			}
		}

		#region Code generated by the IDE
		private System.ComponentModel.IContainer components;
		private bool disposed = false;
		protected override void Dispose(bool disposing)
		{
            if (!disposed)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // Page elements are disposed even when disposing is false, and this happens only
                // once because of the disposed flag.
                foreach (Page page in pages)
                {
                    for (int i = page.DesignContainer.Controls.Count - 1; i >= 0; i--)
                    {
                        Control c = page.DesignContainer.Controls[i];

                        if (c is PageElement)
                        {
                            PageElement currElement = (PageElement)c;
                            currElement.Dispose();
                        }
                    }
                }

            }
            disposed = true;
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.PrintPage += new PrintPageEventHandler(this.PagePrint_PrintPage);
		}
		#endregion
		#endregion
	}
}
