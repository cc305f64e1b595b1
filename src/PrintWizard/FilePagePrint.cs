/*
 * Renders the pages of a loaded template into a PDF file. Print gets one list of positioned images
 * per page from ExtractContent, draws each list on its own A4 page, then picks a file name that
 * clashes with no existing file and saves. ExtractContent renders each page element to a 96 dpi
 * bitmap, shrinks it by ScaleFactor and hands it to PDFsharp as a PNG stream, disposing the
 * element once it has been rendered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// Klasa za stampu u fajl
    /// </summary>
    class FilePagePrint
    {
        struct PDFItemStruct
        {
            public XPoint Position;
            public XImage Image;
        }

        /// <summary>
        /// Offsets in inches, added after the element position has been converted from pixels to
        /// inches.
        /// </summary>
        private const double OffsetX = 0.3;
        private const double OffsetY = 0.3;
        /// <summary>
        /// Shrinks both the element position and its bitmap size.
        /// </summary>
        private const double ScaleFactor = 0.93;

        private readonly XpsConverter converter;

        private readonly string path;
        private string fileName;
        private readonly FileType fileType;

        public FilePagePrint(string path, string filename, FileType type, bool isbeta)
        {
            this.path = path;
            this.fileName = filename;
            this.fileType = type;

            converter = new XpsConverter(Path.GetTempPath(), isbeta);
        }

        #region OVERIDE METODE
        
        /// <summary>
        /// Returns the full path of the saved PDF. Images are drawn in list order, so later items
        /// cover earlier ones.
        /// </summary>
        public string Print(Logic.Template.PageCollection pages)
        {
            //// **********   PDF METODA ZA PRINT **********/////
            var document = new PdfDocument();
            IEnumerable<List<PDFItemStruct>> pdfPages= ExtractContent(pages);
            PdfPage page;
            XGraphics graph;
            foreach (var item in pdfPages)
            {
                page = document.AddPage();
                page.Size = PdfSharp.PageSize.A4;
                graph = XGraphics.FromPdfPage(page);
                foreach (var pElement in item)
                {
                    // The PNG carries no resolution (libgdiplus writes none), and PDFsharp then takes
                    // a pixel for a point; the bitmaps are 96 dpi, so the size is given in points.
                    graph.DrawImage(pElement.Image, pElement.Position.X, pElement.Position.Y, pElement.Image.PixelWidth * 72 / 96.0, pElement.Image.PixelHeight * 72 / 96.0);
                }
            }

            // The name is chosen before the folder is created; when the folder does not exist yet,
            // nothing clashes and the cleaned name is used as is.
            fileName = CreateFileName(fileName);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            var outputFilename = string.Format("{0}\\{1}.pdf", path, fileName);
            document.Save(outputFilename);
            return outputFilename;
        }

        #endregion

        #region Extract
        /// <summary>
        /// Controls are walked from the last index down to 0. Disposing an element takes it out of
        /// the container, which in a forward walk would shift the indices still to visit. Index 0
        /// is the front of the WinForms z-order, so the frontmost element comes last in the list
        /// and is drawn on top.
        /// </summary>
        private static IEnumerable<List<PDFItemStruct>> ExtractContent(IEnumerable<UI.Page> pages)
        {
            var result = new List<List<PDFItemStruct>>();
            foreach (var page in pages)
            {
                var pdfElements = new List<PDFItemStruct>();
                for (var i = page.DesignContainer.Controls.Count -1; i >=0; i--)
                {
                    Control ctrl = page.DesignContainer.Controls[i];
                    ctrl.BackColor = Color.White;
                    if (ctrl is UI.PageElement)
                    {
                        var pageElement = (UI.PageElement)ctrl;

                        // Pixels are scaled, turned into inches by the bitmap's resolution,
                        // offset, and turned into points: with Location.X = 100 at 96 dpi, 93 / 96
                        // = 0.96875 in, plus 0.3 gives 1.26875 in, about 91.35 points.
                        double pointX = ScaleFactor * (pageElement.Location.X);
                        double pointY = ScaleFactor * (pageElement.Location.Y);

                        Bitmap bmp = ConvertElementToBitmap(pageElement);
                        pageElement.Dispose();
                        XPoint posInGrid = new XPoint(XUnit.FromInch(pointX / bmp.HorizontalResolution + OffsetX).Point, XUnit.FromInch(pointY / bmp.VerticalResolution + OffsetY).Point);
                        // Convert.ToInt32 rounds halves to even, so a 150 pixel height gives 0.93
                        // × 150 = 139.5, which becomes 140.
                        int width = System.Convert.ToInt32(bmp.Width * ScaleFactor);
                        int height = System.Convert.ToInt32(bmp.Height * ScaleFactor);

                        Bitmap resized = ScaleImage(width, height, bmp);
                        // PDFsharp takes the bitmap as an image stream, here PNG.
                        MemoryStream png = new MemoryStream();
                        resized.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                        png.Position = 0;
                        pdfElements.Add(new PDFItemStruct { Position = posInGrid, Image = XImage.FromStream(png) });


                    }

                }
                result.Add(pdfElements);
            }
            return result;
        }
        private static Bitmap ConvertElementToBitmap(UI.PageElement pageElement)
        {
            Bitmap bmp = new Bitmap(pageElement.Width, pageElement.Height);
            // The page lays its elements out at 96 dpi (Page); a new bitmap takes the screen's
            // resolution, or none at all where the graphics library has no screen (libgdiplus).
            bmp.SetResolution(96, 96);
            // The flag is cleared before drawing and never restored; the caller disposes the
            // element right after.
            pageElement.DesignMode = false;
            pageElement.DrawToBitmap(bmp, new Rectangle(0,0,pageElement.Width + 2, pageElement.Height + 2));

            return bmp;
        }
        /// <summary>
        /// Stretches image into a new bitmap of the given size with bicubic interpolation; the
        /// source is not changed.
        /// </summary>
        private static Bitmap ScaleImage(int newWidth, int newHeight, Image image)
        {
            var bitmap = new Bitmap(newWidth, newHeight);
            // The image goes into the PDF at this resolution (see ConvertElementToBitmap).
            bitmap.SetResolution(96, 96);
            using (var gBig = Graphics.FromImage(bitmap))
            {
                gBig.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                gBig.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                gBig.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                gBig.DrawImage(image, new Rectangle(0, 0, newWidth, newHeight));
            }
            return bitmap;
        }
        #endregion

        #region GenerateNames

        /// <summary>
        /// Appends (1), (2) and so on to the cleaned name until no file with that name plus
        /// Extension() exists in path. With Report.pdf and Report(1).pdf present it returns
        /// Report(2), without an extension.
        /// </summary>
        private string CreateFileName(string desiredFileName)
        {
            int number = 0;

            desiredFileName = GetSafeString(desiredFileName);

            string testFileName = desiredFileName;
            string testPath = path + @"\" + testFileName + Extension();

            while (File.Exists(testPath))
            {
                number++;
                testFileName = desiredFileName + "(" + number + ")";
                testPath = path + @"\" + testFileName + Extension();
            }

            return testFileName;
        }

        /// <summary>
        /// Removes every '.' and '/', so a.b/c becomes abc; backslashes and other characters stay.
        /// </summary>
        private static string GetSafeString(string str)
        {
            const string invalidStr = "./";

            foreach (char c in invalidStr)
            {
                int index = str.IndexOf(c);
                while (index >= 0)
                {
                    str = str.Remove(index, 1);
                    index = str.IndexOf(c);
                }
            }
            return str;   
        }

        #endregion

        #region EXTENSION

        /// <summary>
        /// Any file type other than PDF and XPS maps to .xml.
        /// </summary>
        private string Extension()
        {
            if (fileType == FileType.PDF)
                return ".pdf";
            else if (fileType == FileType.XPS)
                return ".xps";
            return ".xml";
        }
        #endregion
    }
}
